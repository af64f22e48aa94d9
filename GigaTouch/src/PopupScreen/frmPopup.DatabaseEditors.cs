/*
 * Hosts one of several editor or list controls inside the shared popup form and sets up the form's
 * command buttons for it. Each public method follows the same sequence: it sets the sizing mode
 * and clears the caption, calls CloseEditorsAndSaveResults(false), resizes pnlBoard, creates one
 * popup control, stores it in a form field and calls its Init. Only when Init returns Ok is the
 * control docked into pnlBoard and the shared buttons reconfigured. The popup fields, chkOption
 * and the command buttons are shared with the rest of the partial class. Exceptions are logged
 * through GigaTouchGlobal.WriteException, whose return code becomes the method's result, so
 * callers get a RetCodes value instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.Localization;

namespace GigaTouch.PopupScreen
{
    public partial class frmPopup : Form
    {
        #region Public methods

        /// <summary>
        /// Passes all thirteen arguments to EditCantoCategoryPopup.Init unchanged and in the same
        /// order; this method neither checks nor adjusts them, so any range rules on bases, offsets
        /// or counts belong to Init. Unlike the product, category, promotion, timeband, planogram
        /// and position editors, no EnablePopupCommand handler is attached here, so this popup
        /// cannot reach the form's EnablePopupCommand method through that event.
        /// </summary>
        public GigaTouchGlobal.RetCodes EditCantoCategory(Int32 pIndex, Int32 pButtonId, Int32 pPictureBase, Int32 pDisabledPictureBase, Int32 pInitialPictureOffset,
                                                          Int32 pPictureNumber, Int32 pBrandBase, Int32 pInitialBrandOffset, Int32 pBrandNumber,
                                                          Int32 pTextBase, Int32 pInitialTextOffset, Int32 pTextNumber, Boolean pInitialEnabled)
        {
            // Starts as Ok. It is overwritten by Init's result or by WriteException's result, and
            // whichever was assigned last is returned.
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;

            // Set before the try block, so the sizing mode and empty caption are applied even when
            // Init fails or something throws. Custom is paired with explicit sizes passed to
            // ResizePnlBoard, while ShowChangeLog pairs bigSize with bigPnlWidth and bigPnlHeight.
            this.autosizeForm = FormSizeMode.custom;
            this.Text = "";

            try
            {
                // Called before the popup field below is replaced, so it still sees whichever
                // editor an earlier call left in its field. Every method in this file calls it
                // first with false.
                this.CloseEditorsAndSaveResults(false);
                // 580 wide by 620 high. Because the popup is docked with Fill further down, this
                // size is the space the editor gets.
                this.ResizePnlBoard(580, 620);

                // The field is assigned before Init runs. If Init fails, the field still refers to
                // this instance even though the instance is never added to pnlBoard.
                this.eccPop = new EditCantoCategoryPopup();
                // The assignment inside the condition keeps Init's code in rc. Any non-Ok value
                // skips the whole layout block and is returned to the caller as is.
                if ((rc = this.eccPop.Init(pIndex, pButtonId, pPictureBase, pDisabledPictureBase, pInitialPictureOffset,
                                           pPictureNumber, pBrandBase, pInitialBrandOffset, pBrandNumber,
                                           pTextBase, pInitialTextOffset, pTextNumber, pInitialEnabled)) == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Adding and docking happen only on Ok. After a failed Init, pnlBoard gets no
                    // editor from this call and the buttons are not touched by this method.
                    this.pnlBoard.Controls.Add(this.eccPop);
                    this.eccPop.Dock = DockStyle.Fill;

                    // chkOption is shared by every popup, and ShowChangeLog shows it with its own
                    // text, so it is hidden and its text cleared here.
                    this.chkOption.Visible = false;
                    this.chkOption.Text = "";

                    // Only cmdPositive and cmdNegative stay visible. The other seven shared
                    // buttons are hidden so that none left visible by an earlier setup of the form
                    // remains on screen.
                    this.cmdForce.Visible = false;
                    this.cmdPositive.Visible = true;
                    this.cmdCancel.Visible = false;
                    this.cmdNegative.Visible = true;
                    this.cmdRetry.Visible = false;
                    this.cmdCopyContent.Visible = false;
                    this.cmdLogLink.Visible = false;
                    this.cmdCreateLink.Visible = false;
                    this.cmdCreateCopy.Visible = false;

                    // With DialogResult set, clicking this button on a modally shown form sets the
                    // form's DialogResult to OK and closes it, so the caller reads the choice from
                    // ShowDialog's return value.
                    this.cmdPositive.DialogResult = DialogResult.OK;
                    this.cmdPositive.Text = this.cmdName_Ok;
                    // The tooltip repeats the button caption, using the default image, an empty
                    // title and enabled set to True.
                    this.ultraToolTipManager1.SetUltraToolTip(this.cmdPositive, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(this.cmdName_Ok, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));
                    // Maps the negative button to Cancel, so the caller can tell confirming the
                    // editor from dismissing it.
                    this.cmdNegative.DialogResult = DialogResult.Cancel;
                    this.cmdNegative.Text = this.cmdName_Cancel;
                    this.ultraToolTipManager1.SetUltraToolTip(this.cmdNegative, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(this.cmdName_Cancel, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));
                }
            }
            catch(Exception ex)
            {
                // Any exception from sizing, creating or initialising the popup is logged, and
                // WriteException's return code replaces rc. The exception is not rethrown.
                rc = GigaTouchGlobal.WriteException(ex);
            }

            return rc;
        }

        /// <summary>
        /// Shows ChangeLogPopup with the option checkbox set from pOptionValue. OK is the only
        /// command button shown. Init takes no arguments here.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowChangeLog(Boolean pOptionValue)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;

            // bigSize is the only sizing mode in this file other than custom, and it goes together
            // with the bigPnlWidth and bigPnlHeight passed to ResizePnlBoard below.
            this.autosizeForm = FormSizeMode.bigSize;
            this.Text = "";

            try
            {
                this.CloseEditorsAndSaveResults(false);
                this.ResizePnlBoard(bigPnlWidth, bigPnlHeight);

                this.clpPop = new ChangeLogPopup();
                // On a non-Ok result the checkbox keeps whatever text and state it had before,
                // because all of its setup is inside this block.
                if ((rc = this.clpPop.Init()) == GigaTouchGlobal.RetCodes.Ok)
                {
                    this.pnlBoard.Controls.Add(this.clpPop);
                    this.clpPop.Dock = DockStyle.Fill;

                    // This is the only method here that shows chkOption. Its caption comes from
                    // the localization key ShowChangeLogOnEveryVersionChange and its initial state
                    // from pOptionValue. This method does not read the checkbox back after the
                    // dialog closes.
                    this.chkOption.Visible = true;
                    this.chkOption.Text = LocalizationManager.GetString("ShowChangeLogOnEveryVersionChange");
                    this.chkOption.Checked = pOptionValue;
                    this.cmdForce.Visible = false;
                    this.cmdPositive.Visible = true;
                    this.cmdCancel.Visible = false;
                    // cmdNegative stays hidden here, unlike in most editors in this file, so OK is
                    // the only command button offered.
                    this.cmdNegative.Visible = false;
                    this.cmdRetry.Visible = false;
                    this.cmdCopyContent.Visible = false;
                    this.cmdLogLink.Visible = false;
                    this.cmdCreateLink.Visible = false;
                    this.cmdCreateCopy.Visible = false;

                    this.cmdPositive.DialogResult = DialogResult.OK;
                    this.cmdPositive.Text = this.cmdName_Ok;
                    this.ultraToolTipManager1.SetUltraToolTip(this.cmdPositive, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(this.cmdName_Ok, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));
                }
            }
            catch (Exception ex)
            {
                rc = GigaTouchGlobal.WriteException(ex);
            }

            return rc;
        }

        /// <summary>
        /// Opens EditProductPopup for pProductCode and forwards pGTDB to Init unchanged. It offers
        /// OK and Cancel and wires the popup's EnablePopupCommand event to the form.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowEditProduct(String pProductCode, Boolean pGTDB)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;

            this.autosizeForm = FormSizeMode.custom;
            this.Text = "";

            try
            {
                this.CloseEditorsAndSaveResults(false);
                // 580 by 615, five pixels shorter than the canto-category and promotion editors.
                this.ResizePnlBoard(580, 615);

                this.eProdPop = new EditProductPopup();
                // The handler is attached before Init, so an EnablePopupCommand that the popup
                // raises while initialising already reaches the form. It stays attached even if
                // Init then fails.
                this.eProdPop.EnablePopupCommand += new EventHandler<EnablePopupCommandEventArgs>(this.EnablePopupCommand);
                // pProductCode is passed without a null or empty check; what Init does with such a
                // code is decided there.
                if ((rc = this.eProdPop.Init(pProductCode, pGTDB)) == GigaTouchGlobal.RetCodes.Ok)
                {
                    this.pnlBoard.Controls.Add(this.eProdPop);
                    this.eProdPop.Dock = DockStyle.Fill;

                    this.chkOption.Visible = false;
                    this.chkOption.Text = "";

                    this.cmdForce.Visible = false;
                    this.cmdPositive.Visible = true;
                    this.cmdCancel.Visible = false;
                    this.cmdNegative.Visible = true;
                    this.cmdRetry.Visible = false;
                    this.cmdCopyContent.Visible = false;
                    this.cmdLogLink.Visible = false;
                    this.cmdCreateLink.Visible = false;
                    this.cmdCreateCopy.Visible = false;

                    this.cmdPositive.DialogResult = DialogResult.OK;
                    this.cmdPositive.Text = this.cmdName_Ok;
                    this.ultraToolTipManager1.SetUltraToolTip(this.cmdPositive, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(this.cmdName_Ok, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));
                    this.cmdNegative.DialogResult = DialogResult.Cancel;
                    this.cmdNegative.Text = this.cmdName_Cancel;
                    this.ultraToolTipManager1.SetUltraToolTip(this.cmdNegative, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(this.cmdName_Cancel, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));
                }
            }
            catch (Exception ex)
            {
                rc = GigaTouchGlobal.WriteException(ex);
            }

            return rc;
        }

        /// <summary>
        /// Opens EditCategoryPopup for pCategoryCode with pGTDB forwarded to Init. The layout
        /// matches the product editor, except that the height reuses bigPnlHeight while the width
        /// stays fixed at 580.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowEditCategory(String pCategoryCode, Boolean pGTDB)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;

            this.autosizeForm = FormSizeMode.custom;
            this.Text = "";

            try
            {
                this.CloseEditorsAndSaveResults(false);
                this.ResizePnlBoard(580, bigPnlHeight);

                this.eCatPop = new EditCategoryPopup();
                // Attached before Init for the same reason as in ShowEditProduct, so events raised
                // during initialisation are not missed.
                this.eCatPop.EnablePopupCommand += new EventHandler<EnablePopupCommandEventArgs>(this.EnablePopupCommand);
                // Only an Ok result from Init leads to docking and button setup. Any other code is
                // returned as is.
                if ((rc = this.eCatPop.Init(pCategoryCode, pGTDB)) == GigaTouchGlobal.RetCodes.Ok)
                {
                    this.pnlBoard.Controls.Add(this.eCatPop);
                    this.eCatPop.Dock = DockStyle.Fill;

                    this.chkOption.Visible = false;
                    this.chkOption.Text = "";

                    this.cmdForce.Visible = false;
                    this.cmdPositive.Visible = true;
                    this.cmdCancel.Visible = false;
                    this.cmdNegative.Visible = true;
                    this.cmdRetry.Visible = false;
                    this.cmdCopyContent.Visible = false;
                    this.cmdLogLink.Visible = false;
                    this.cmdCreateLink.Visible = false;
                    this.cmdCreateCopy.Visible = false;

                    this.cmdPositive.DialogResult = DialogResult.OK;
                    this.cmdPositive.Text = this.cmdName_Ok;
                    this.ultraToolTipManager1.SetUltraToolTip(this.cmdPositive, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(this.cmdName_Ok, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));
                    this.cmdNegative.DialogResult = DialogResult.Cancel;
                    this.cmdNegative.Text = this.cmdName_Cancel;
                    this.ultraToolTipManager1.SetUltraToolTip(this.cmdNegative, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(this.cmdName_Cancel, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));
                }
            }
            catch (Exception ex)
            {
                rc = GigaTouchGlobal.WriteException(ex);
            }

            return rc;
        }

        /// <summary>
        /// Opens EditPromotionPopup for pPromotionCode with OK and Cancel. Unlike the product and
        /// category editors, it takes no pGTDB flag.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowEditPromotion(String pPromotionCode)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;

            this.autosizeForm = FormSizeMode.custom;
            this.Text = "";

            try
            {
                this.CloseEditorsAndSaveResults(false);
                this.ResizePnlBoard(580, 620);

                this.ePromPop = new EditPromotionPopup();
                // Subscribing before Init means any command-state event raised during
                // initialisation is handled by the form.
                this.ePromPop.EnablePopupCommand += new EventHandler<EnablePopupCommandEventArgs>(this.EnablePopupCommand);
                if ((rc = this.ePromPop.Init(pPromotionCode)) == GigaTouchGlobal.RetCodes.Ok)
                {
                    this.pnlBoard.Controls.Add(this.ePromPop);
                    this.ePromPop.Dock = DockStyle.Fill;

                    this.chkOption.Visible = false;
                    this.chkOption.Text = "";

                    this.cmdForce.Visible = false;
                    this.cmdPositive.Visible = true;
                    this.cmdCancel.Visible = false;
                    this.cmdNegative.Visible = true;
                    this.cmdRetry.Visible = false;
                    this.cmdCopyContent.Visible = false;
                    this.cmdLogLink.Visible = false;
                    this.cmdCreateLink.Visible = false;
                    this.cmdCreateCopy.Visible = false;

                    this.cmdPositive.DialogResult = DialogResult.OK;
                    this.cmdPositive.Text = this.cmdName_Ok;
                    this.ultraToolTipManager1.SetUltraToolTip(this.cmdPositive, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(this.cmdName_Ok, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));
                    this.cmdNegative.DialogResult = DialogResult.Cancel;
                    this.cmdNegative.Text = this.cmdName_Cancel;
                    this.ultraToolTipManager1.SetUltraToolTip(this.cmdNegative, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(this.cmdName_Cancel, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));
                }
            }
            catch (Exception ex)
            {
                rc = GigaTouchGlobal.WriteException(ex);
            }

            return rc;
        }

        /// <summary>
        /// Takes no arguments, and Init receives no key, so what the timeband editor shows depends
        /// only on EditTimebandPopup itself. It offers OK and Cancel.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowEditTimeband()
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;

            this.autosizeForm = FormSizeMode.custom;
            this.Text = "";

            try
            {
                this.CloseEditorsAndSaveResults(false);
                // 500 by 450, smaller than the product, category and promotion editors.
                this.ResizePnlBoard(500, 450);

                this.eTimePop = new EditTimebandPopup();
                // Wired like the other database editors so the popup can raise EnablePopupCommand
                // to the form, including during Init.
                this.eTimePop.EnablePopupCommand += new EventHandler<EnablePopupCommandEventArgs>(this.EnablePopupCommand);
                if ((rc = this.eTimePop.Init()) == GigaTouchGlobal.RetCodes.Ok)
                {
                    this.pnlBoard.Controls.Add(this.eTimePop);
                    this.eTimePop.Dock = DockStyle.Fill;

                    this.chkOption.Visible = false;
                    this.chkOption.Text = "";

                    this.cmdForce.Visible = false;
                    this.cmdPositive.Visible = true;
                    this.cmdCancel.Visible = false;
                    this.cmdNegative.Visible = true;
                    this.cmdRetry.Visible = false;
                    this.cmdCopyContent.Visible = false;
                    this.cmdLogLink.Visible = false;
                    this.cmdCreateLink.Visible = false;
                    this.cmdCreateCopy.Visible = false;

                    this.cmdPositive.DialogResult = DialogResult.OK;
                    this.cmdPositive.Text = this.cmdName_Ok;
                    this.ultraToolTipManager1.SetUltraToolTip(this.cmdPositive, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(this.cmdName_Ok, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));
                    this.cmdNegative.DialogResult = DialogResult.Cancel;
                    this.cmdNegative.Text = this.cmdName_Cancel;
                    this.ultraToolTipManager1.SetUltraToolTip(this.cmdNegative, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(this.cmdName_Cancel, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));
                }
            }
            catch (Exception ex)
            {
                rc = GigaTouchGlobal.WriteException(ex);
            }

            return rc;
        }

        /// <summary>
        /// Forwards pPlanogramId and pPositionId to EditPlanogramPopup.Init. ShowEditPosition takes
        /// the same two arguments but hosts EditPositionPopup in a separate field, ePosPop.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowEditPlanogram(Int32 pPlanogramId, Int32 pPositionId)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;

            this.autosizeForm = FormSizeMode.custom;
            this.Text = "";

            try
            {
                this.CloseEditorsAndSaveResults(false);
                // Only 130 high, the same as ShowEditPosition. This is the lowest board size in
                // this file.
                this.ResizePnlBoard(580, 130);

                this.ePlanPop = new EditPlanogramPopup();
                this.ePlanPop.EnablePopupCommand += new EventHandler<EnablePopupCommandEventArgs>(this.EnablePopupCommand);
                // The two ids are not range-checked here; whether zero or negative ids are
                // accepted is decided by Init.
                if ((rc = this.ePlanPop.Init(pPlanogramId, pPositionId)) == GigaTouchGlobal.RetCodes.Ok)
                {
                    this.pnlBoard.Controls.Add(this.ePlanPop);
                    this.ePlanPop.Dock = DockStyle.Fill;

                    this.chkOption.Visible = false;
                    this.chkOption.Text = "";

                    this.cmdForce.Visible = false;
                    this.cmdPositive.Visible = true;
                    this.cmdCancel.Visible = false;
                    this.cmdNegative.Visible = true;
                    this.cmdRetry.Visible = false;
                    this.cmdCopyContent.Visible = false;
                    this.cmdLogLink.Visible = false;
                    this.cmdCreateLink.Visible = false;
                    this.cmdCreateCopy.Visible = false;

                    this.cmdPositive.DialogResult = DialogResult.OK;
                    this.cmdPositive.Text = this.cmdName_Ok;
                    this.ultraToolTipManager1.SetUltraToolTip(this.cmdPositive, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(this.cmdName_Ok, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));
                    this.cmdNegative.DialogResult = DialogResult.Cancel;
                    this.cmdNegative.Text = this.cmdName_Cancel;
                    this.ultraToolTipManager1.SetUltraToolTip(this.cmdNegative, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(this.cmdName_Cancel, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));
                }
            }
            catch (Exception ex)
            {
                rc = GigaTouchGlobal.WriteException(ex);
            }

            return rc;
        }

        /// <summary>
        /// Same layout, size and buttons as ShowEditPlanogram, but it builds EditPositionPopup and
        /// stores it in ePosPop, with both ids forwarded to its Init.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowEditPosition(Int32 pPlanogramId, Int32 pPositionId)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;

            this.autosizeForm = FormSizeMode.custom;
            this.Text = "";

            try
            {
                this.CloseEditorsAndSaveResults(false);
                this.ResizePnlBoard(580, 130);

                this.ePosPop = new EditPositionPopup();
                // Subscribed before Init, as in the other editors, so the popup can raise the
                // event while it loads.
                this.ePosPop.EnablePopupCommand += new EventHandler<EnablePopupCommandEventArgs>(this.EnablePopupCommand);
                if ((rc = this.ePosPop.Init(pPlanogramId, pPositionId)) == GigaTouchGlobal.RetCodes.Ok)
                {
                    this.pnlBoard.Controls.Add(this.ePosPop);
                    this.ePosPop.Dock = DockStyle.Fill;

                    this.chkOption.Visible = false;
                    this.chkOption.Text = "";

                    this.cmdForce.Visible = false;
                    this.cmdPositive.Visible = true;
                    this.cmdCancel.Visible = false;
                    this.cmdNegative.Visible = true;
                    this.cmdRetry.Visible = false;
                    this.cmdCopyContent.Visible = false;
                    this.cmdLogLink.Visible = false;
                    this.cmdCreateLink.Visible = false;
                    this.cmdCreateCopy.Visible = false;

                    this.cmdPositive.DialogResult = DialogResult.OK;
                    this.cmdPositive.Text = this.cmdName_Ok;
                    this.ultraToolTipManager1.SetUltraToolTip(this.cmdPositive, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(this.cmdName_Ok, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));
                    this.cmdNegative.DialogResult = DialogResult.Cancel;
                    this.cmdNegative.Text = this.cmdName_Cancel;
                    this.ultraToolTipManager1.SetUltraToolTip(this.cmdNegative, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(this.cmdName_Cancel, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));
                }
            }
            catch (Exception ex)
            {
                rc = GigaTouchGlobal.WriteException(ex);
            }

            return rc;
        }

        /// <summary>
        /// Hosts SyncDbPopup on a 400 by 240 board with OK and Cancel. Init takes no arguments, and
        /// no EnablePopupCommand handler is attached.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowSyncDatabaseOptions()
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;

            this.autosizeForm = FormSizeMode.custom;
            this.Text = "";

            try
            {
                this.CloseEditorsAndSaveResults(false);
                this.ResizePnlBoard(400, 240);

                this.sdbPop = new SyncDbPopup();
                // A failed Init returns its code without adding the popup or changing the buttons.
                if ((rc = this.sdbPop.Init()) == GigaTouchGlobal.RetCodes.Ok)
                {
                    this.pnlBoard.Controls.Add(this.sdbPop);
                    this.sdbPop.Dock = DockStyle.Fill;

                    this.chkOption.Visible = false;
                    this.chkOption.Text = "";

                    this.cmdForce.Visible = false;
                    this.cmdPositive.Visible = true;
                    this.cmdCancel.Visible = false;
                    this.cmdNegative.Visible = true;
                    this.cmdRetry.Visible = false;
                    this.cmdCopyContent.Visible = false;
                    this.cmdLogLink.Visible = false;
                    this.cmdCreateLink.Visible = false;
                    this.cmdCreateCopy.Visible = false;

                    this.cmdPositive.DialogResult = DialogResult.OK;
                    this.cmdPositive.Text = this.cmdName_Ok;
                    this.ultraToolTipManager1.SetUltraToolTip(this.cmdPositive, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(this.cmdName_Ok, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));
                    this.cmdNegative.DialogResult = DialogResult.Cancel;
                    this.cmdNegative.Text = this.cmdName_Cancel;
                    this.ultraToolTipManager1.SetUltraToolTip(this.cmdNegative, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(this.cmdName_Cancel, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));
                }
            }
            catch (Exception ex)
            {
                rc = GigaTouchGlobal.WriteException(ex);
            }

            return rc;
        }

        /// <summary>
        /// Hands pIssues and pShowInactives to DatabaseIssuesPopup.Init without checking them, so
        /// any handling of a null or empty list is left to Init. It offers OK and Cancel.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowDatabaseIssues(List<DatabaseIssue> pIssues, Boolean pShowInactives)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;

            this.autosizeForm = FormSizeMode.custom;
            this.Text = "";

            try
            {
                this.CloseEditorsAndSaveResults(false);
                // 1000 by 500, the widest board in this file. ShowSynchronizationElements uses the
                // same size.
                this.ResizePnlBoard(1000, 500);

                this.dbiPop = new DatabaseIssuesPopup();
                // No EnablePopupCommand handler is attached before this Init, unlike the editors
                // that take product, category or promotion codes.
                if ((rc = this.dbiPop.Init(pIssues, pShowInactives)) == GigaTouchGlobal.RetCodes.Ok)
                {
                    this.pnlBoard.Controls.Add(this.dbiPop);
                    this.dbiPop.Dock = DockStyle.Fill;

                    this.chkOption.Visible = false;
                    this.chkOption.Text = "";

                    this.cmdForce.Visible = false;
                    this.cmdPositive.Visible = true;
                    this.cmdCancel.Visible = false;
                    this.cmdNegative.Visible = true;
                    this.cmdRetry.Visible = false;
                    this.cmdCopyContent.Visible = false;
                    this.cmdLogLink.Visible = false;
                    this.cmdCreateLink.Visible = false;
                    this.cmdCreateCopy.Visible = false;

                    this.cmdPositive.DialogResult = DialogResult.OK;
                    this.cmdPositive.Text = this.cmdName_Ok;
                    this.ultraToolTipManager1.SetUltraToolTip(this.cmdPositive, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(this.cmdName_Ok, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));
                    this.cmdNegative.DialogResult = DialogResult.Cancel;
                    this.cmdNegative.Text = this.cmdName_Cancel;
                    this.ultraToolTipManager1.SetUltraToolTip(this.cmdNegative, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(this.cmdName_Cancel, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));
                }
            }
            catch (Exception ex)
            {
                rc = GigaTouchGlobal.WriteException(ex);
            }

            return rc;
        }

        /// <summary>
        /// Forwards pProdFlag, pCatFlag and pElements to SynchronizationElementsPopup.Init
        /// unchanged, on a 1000 by 500 board. As in ShowChangeLog, OK is the only command button
        /// shown.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowSynchronizationElements(Int32 pProdFlag, Int32 pCatFlag, List<DatabaseSyncronizationElement> pElements)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;

            this.autosizeForm = FormSizeMode.custom;
            this.Text = "";

            try
            {
                this.CloseEditorsAndSaveResults(false);
                this.ResizePnlBoard(1000, 500);

                this.syePop = new SynchronizationElementsPopup();
                if ((rc = this.syePop.Init(pProdFlag, pCatFlag, pElements)) == GigaTouchGlobal.RetCodes.Ok)
                {
                    this.pnlBoard.Controls.Add(this.syePop);
                    this.syePop.Dock = DockStyle.Fill;

                    this.chkOption.Visible = false;
                    this.chkOption.Text = "";

                    this.cmdForce.Visible = false;
                    this.cmdPositive.Visible = true;
                    this.cmdCancel.Visible = false;
                    // Hidden, unlike in ShowDatabaseIssues, so the caller only ever gets
                    // DialogResult.OK from the command buttons of this popup.
                    this.cmdNegative.Visible = false;
                    this.cmdRetry.Visible = false;
                    this.cmdCopyContent.Visible = false;
                    this.cmdLogLink.Visible = false;
                    this.cmdCreateLink.Visible = false;
                    this.cmdCreateCopy.Visible = false;

                    this.cmdPositive.DialogResult = DialogResult.OK;
                    this.cmdPositive.Text = this.cmdName_Ok;
                    this.ultraToolTipManager1.SetUltraToolTip(this.cmdPositive, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(this.cmdName_Ok, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));
                }
            }
            catch (Exception ex)
            {
                // Logged and turned into a return code like every other method here. The popup
                // field may already hold the new instance even when this branch runs.
                rc = GigaTouchGlobal.WriteException(ex);
            }

            // Ok only when Init succeeded and nothing threw. Otherwise it is Init's own code or
            // the code from WriteException.
            return rc;
        }

        #endregion
    }
}
