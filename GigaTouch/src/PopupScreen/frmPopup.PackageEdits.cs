/*
 * Builds the content of the shared popup form for a series of edit and choice dialogs. Each public
 * method follows the same path: it switches the form to custom sizing, sets or blanks the title,
 * calls CloseEditorsAndSaveResults(false), sizes pnlBoard, creates a new user control and calls
 * its Init. Only when Init returns Ok is the control docked into pnlBoard and the footer buttons
 * configured for visibility, DialogResult, caption and tooltip. Controls that raise
 * EnablePopupCommand, or in the choice dialogs SourceChosen and DestinationChosen, are wired to
 * the form's own handlers. Any exception is converted by WriteException into the returned
 * RetCodes.
 */
using System;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolTip;

using GigaTouch.GigaTouchEventArgs;
using static GigaTouch.GigaTouchGlobal;

using GigaTouch.Package;
using GigaTouch.XmlConversion;

namespace GigaTouch.PopupScreen
{
    public partial class frmPopup : Form
    {
        #region --------------------------------------- EVENT HANDLERS (SPECIFIC)

        /// <summary>
        /// Sets up an 820 by 480 string preparation board. OK starts disabled and is re-enabled
        /// only through the control's EnablePopupCommand event. cmdNegative receives only a tooltip
        /// here, so its DialogResult and Text keep whatever values the form already holds.
        /// </summary>
        public RetCodes ShowStringPreparation(string pTitle)
        {
            // Starts at Ok, so a call where Init succeeds and nothing throws returns Ok.
            RetCodes retCode = RetCodes.Ok;

            // The custom size mode is set before ResizePnlBoard gives the board explicit
            // dimensions. The same order is used in every method below.
            autosizeForm = FormSizeMode.custom;

            Text = "";
            Text = pTitle;

            try
            {
                // Runs before any new control is created, and is always called with false in this
                // file. Content left from the previous use of the form is therefore handled before
                // the board is refilled.
                CloseEditorsAndSaveResults(false);

                ResizePnlBoard(820, 480);

                // A new instance is created on every call and replaces whatever sprPop referred to
                // before.
                sprPop = new StringPreparationPopup();

                // Init's result gates the rest of the setup. On a non-Ok code the control is never
                // added to pnlBoard, the buttons are left as they were, and that code is returned
                // to the caller.
                retCode = sprPop.Init();
                if (retCode == RetCodes.Ok)
                {
                    sprPop.Dock = DockStyle.Fill;

                    // Subscribed after Init here, so only events raised after initialisation reach
                    // the form's EnablePopupCommand handler.
                    sprPop.EnablePopupCommand += EnablePopupCommand;

                    // Disabled until the control reports, through EnablePopupCommand, that its
                    // content can be confirmed.
                    cmdPositive.Enabled = false;

                    pnlBoard.Controls.Add(sprPop);

                    // Of the nine footer buttons, only cmdPositive and cmdNegative stay visible in
                    // this dialog.
                    cmdForce.Visible = false;
                    cmdPositive.Visible = true;
                    cmdCancel.Visible = false;
                    cmdNegative.Visible = true;
                    cmdRetry.Visible = false;
                    cmdCopyContent.Visible = false;
                    cmdLogLink.Visible = false;
                    cmdCreateLink.Visible = false;
                    cmdCreateCopy.Visible = false;


                    // With DialogResult.OK, a click on this button closes a modally shown form and
                    // reports OK to the caller of ShowDialog.
                    cmdPositive.DialogResult = DialogResult.OK;
                    cmdPositive.Text = cmdName_Ok;
                    ultraToolTipManager1.SetUltraToolTip(cmdPositive,
                        new UltraToolTipInfo(cmdName_Ok, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));

                    // Sets the caption of cmdCopyContent even though the button was hidden just
                    // above.
                    cmdCopyContent.Text = cmdName_CopyContent;
                    // The tooltip uses the Cancel caption, but this method does not assign a
                    // DialogResult to cmdNegative.
                    ultraToolTipManager1.SetUltraToolTip(cmdNegative,
                        new UltraToolTipInfo(cmdName_Cancel, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));
                }
            }
            catch (Exception e)
            {
                // The code returned by WriteException replaces any earlier value, including an Ok
                // already returned by Init.
                retCode = WriteException(e);
            }

            return retCode;
        }

        /// <summary>
        /// Follows the same steps as ShowStringPreparation on a taller 820 by 700 board.
        /// pMenuOperation is passed straight to the control's Init.
        /// </summary>
        public RetCodes ShowMenuPreparation(string pTitle, MenuOperation pMenuOperation)
        {
            RetCodes retCode = RetCodes.Ok;

            autosizeForm = FormSizeMode.custom;

            Text = "";
            Text = pTitle;

            try
            {
                CloseEditorsAndSaveResults(false);

                // At 700 the board is 220 taller than the string preparation board, with the same
                // width of 820.
                ResizePnlBoard(820, 700);

                mprPop = new MenuPreparationPopup();

                // The menu operation is the only caller value the control receives, and a failing
                // Init leaves the board without the control.
                retCode = mprPop.Init(pMenuOperation);
                if (retCode == RetCodes.Ok)
                {
                    mprPop.Dock = DockStyle.Fill;

                    // Wired after Init, so OK can only be enabled by events raised once the
                    // control is set up.
                    mprPop.EnablePopupCommand += EnablePopupCommand;

                    // OK stays disabled until mprPop raises EnablePopupCommand.
                    cmdPositive.Enabled = false;

                    pnlBoard.Controls.Add(mprPop);

                    cmdForce.Visible = false;
                    cmdPositive.Visible = true;
                    cmdCancel.Visible = false;
                    cmdNegative.Visible = true;
                    cmdRetry.Visible = false;
                    cmdCopyContent.Visible = false;
                    cmdLogLink.Visible = false;
                    cmdCreateLink.Visible = false;
                    cmdCreateCopy.Visible = false;

                    cmdPositive.DialogResult = DialogResult.OK;
                    cmdPositive.Text = cmdName_Ok;
                    ultraToolTipManager1.SetUltraToolTip(cmdPositive,
                        new UltraToolTipInfo(cmdName_Ok, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));

                    // As in ShowStringPreparation, only the tooltip of cmdNegative is set, and its
                    // DialogResult is not assigned here.
                    cmdCopyContent.Text = cmdName_CopyContent;
                    ultraToolTipManager1.SetUltraToolTip(cmdNegative,
                        new UltraToolTipInfo(cmdName_Cancel, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));
                }
            }
            catch (Exception e)
            {
                retCode = WriteException(e);
            }

            return retCode;
        }

        /// <summary>
        /// Shows a font editor on a board of bigPnlWidth by 450. pCurrentMMI is forwarded by
        /// reference to fntPop.Init. pApplyToAllButtonsOfKeyboard is only read here, to set the
        /// option checkbox. No EnablePopupCommand handler is attached, and OK is left enabled.
        /// </summary>
        public RetCodes EditFont(XmlGlobal_Font pInitialFont, string pOptionMessage, ref Package.Package pCurrentMMI, ref bool pApplyToAllButtonsOfKeyboard)
        {
            RetCodes retCode = RetCodes.Ok;

            autosizeForm = FormSizeMode.custom;

            // The title is blanked rather than taken from a parameter.
            Text = "";

            try
            {
                CloseEditorsAndSaveResults(false);

                ResizePnlBoard(bigPnlWidth, 450);

                fntPop = new FontPopup();

                // Any reassignment of pCurrentMMI made inside Init reaches the caller, because the
                // argument is passed by ref.
                retCode = fntPop.Init(pInitialFont, ref pCurrentMMI);
                if (retCode == RetCodes.Ok)
                {
                    pnlBoard.Controls.Add(fntPop);
                    fntPop.Dock = DockStyle.Fill;

                    // A non-empty message shows the option checkbox. A null message also differs
                    // from "" and takes this branch.
                    if (pOptionMessage != "")
                    {
                        chkOption.Visible = true;
                        chkOption.Text = pOptionMessage;
                        // Starts checked or unchecked from the caller's flag, so the dialog opens
                        // in the state the caller last held.
                        chkOption.Checked = pApplyToAllButtonsOfKeyboard;
                    }
                    else
                    {
                        // Hidden and cleared so that text from an earlier use of the form does not
                        // remain on the checkbox.
                        chkOption.Visible = false;
                        chkOption.Text = "";
                    }

                    cmdForce.Visible = false;
                    cmdPositive.Visible = true;
                    cmdCancel.Visible = false;
                    cmdNegative.Visible = true;
                    cmdRetry.Visible = false;
                    cmdCopyContent.Visible = false;
                    cmdLogLink.Visible = false;
                    cmdCreateLink.Visible = false;
                    cmdCreateCopy.Visible = false;

                    cmdPositive.DialogResult = DialogResult.OK;
                    cmdPositive.Text = cmdName_Ok;
                    ultraToolTipManager1.SetUltraToolTip(cmdPositive,
                        new UltraToolTipInfo(cmdName_Ok, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));

                    // Unlike the preparation dialogs, this dialog gives cmdNegative both a Cancel
                    // result and a caption.
                    cmdNegative.DialogResult = DialogResult.Cancel;
                    cmdNegative.Text = cmdName_Cancel;
                    ultraToolTipManager1.SetUltraToolTip(cmdNegative,
                        new UltraToolTipInfo(cmdName_Cancel, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));
                }
            }
            catch (Exception e)
            {
                retCode = WriteException(e);
            }

            return retCode;
        }

        /// <summary>
        /// Builds the test file send dialog on a 500 wide board of standardPnlHeight.
        /// EnablePopupCommand is wired, but OK is not disabled first, so it starts enabled.
        /// </summary>
        public RetCodes TestFileSend()
        {
            RetCodes retCode = RetCodes.Ok;

            autosizeForm = FormSizeMode.custom;

            Text = "";

            try
            {
                CloseEditorsAndSaveResults(false);

                // Only the width is fixed here, and the height comes from the shared
                // standardPnlHeight value.
                ResizePnlBoard(500, standardPnlHeight);

                tfsPop = new TestFileSendPopup();

                retCode = tfsPop.Init();
                if (retCode == RetCodes.Ok)
                {
                    pnlBoard.Controls.Add(tfsPop);
                    tfsPop.Dock = DockStyle.Fill;

                    // Lets tfsPop change the state of the form's commands through
                    // EnablePopupCommand.
                    tfsPop.EnablePopupCommand += EnablePopupCommand;

                    cmdForce.Visible = false;
                    cmdPositive.Visible = true;
                    cmdCancel.Visible = false;
                    cmdNegative.Visible = true;
                    cmdRetry.Visible = false;
                    cmdCopyContent.Visible = false;
                    cmdLogLink.Visible = false;
                    cmdCreateLink.Visible = false;
                    cmdCreateCopy.Visible = false;


                    cmdPositive.DialogResult = DialogResult.OK;
                    cmdPositive.Text = cmdName_Ok;
                    ultraToolTipManager1.SetUltraToolTip(cmdPositive,
                        new UltraToolTipInfo(cmdName_Ok, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));

                    cmdNegative.DialogResult = DialogResult.Cancel;
                    cmdNegative.Text = cmdName_Cancel;
                    ultraToolTipManager1.SetUltraToolTip(cmdNegative,
                        new UltraToolTipInfo(cmdName_Cancel, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));
                }
            }
            catch (Exception e)
            {
                retCode = WriteException(e);
            }

            return retCode;
        }

        /// <summary>
        /// Shows a 400 by 160 board where picking an import source confirms the dialog. pOwner is
        /// not used in this method.
        /// </summary>
        public RetCodes ShowImportSourceChoice(Form pOwner, string pTitle, string pInstructions)
        {
            RetCodes retCode = RetCodes.Ok;

            autosizeForm = FormSizeMode.custom;

            Text = "";
            Text = pTitle;

            try
            {
                CloseEditorsAndSaveResults(false);

                // This board size is shared with ShowExportDestinationChoice.
                ResizePnlBoard(400, 160);

                iscPop = new ImportSourceChoicePopup();

                // pInstructions is passed to Init and is not used in any other way here.
                retCode = iscPop.Init(pInstructions);
                if (retCode == RetCodes.Ok)
                {
                    iscPop.Dock = DockStyle.Fill;

                    // The control's SourceChosen event runs the same handler as the OK button, so
                    // choosing a source acts as confirmation.
                    iscPop.SourceChosen += cmdPositive_Click;

                    pnlBoard.Controls.Add(iscPop);

                    cmdForce.Visible = false;
                    // OK is hidden because a choice in the control replaces pressing it, which
                    // leaves Cancel as the only visible footer button.
                    cmdPositive.Visible = false;
                    cmdCancel.Visible = false;
                    cmdNegative.Visible = true;
                    cmdRetry.Visible = false;
                    cmdCopyContent.Visible = false;
                    cmdLogLink.Visible = false;
                    cmdCreateLink.Visible = false;
                    cmdCreateCopy.Visible = false;


                    // Cancel is the only path out of the dialog that does not go through a source
                    // choice.
                    cmdNegative.DialogResult = DialogResult.Cancel;
                    cmdNegative.Text = cmdName_Cancel;
                    ultraToolTipManager1.SetUltraToolTip(cmdNegative,
                        new UltraToolTipInfo(cmdName_Cancel, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));
                }
            }
            catch (Exception e)
            {
                retCode = WriteException(e);
            }

            return retCode;
        }

        /// <summary>
        /// Mirrors ShowImportSourceChoice for export. pHasEthernet is handed to Init together with
        /// the instructions.
        /// </summary>
        public RetCodes ShowExportDestinationChoice(Form pOwner, string pTitle, string pInstructions, bool pHasEthernet)
        {
            RetCodes retCode = RetCodes.Ok;

            autosizeForm = FormSizeMode.custom;

            Text = "";
            Text = pTitle;

            try
            {
                CloseEditorsAndSaveResults(false);

                ResizePnlBoard(400, 160);

                edcPop = new ExportDestinationChoicePopup();

                // Both pInstructions and pHasEthernet go only to Init, which can fail with a
                // non-Ok code before anything is shown.
                retCode = edcPop.Init(pInstructions, pHasEthernet);
                if (retCode == RetCodes.Ok)
                {
                    edcPop.Dock = DockStyle.Fill;

                    // DestinationChosen is routed to cmdPositive_Click, so picking a destination
                    // confirms the dialog just as OK would.
                    edcPop.DestinationChosen += cmdPositive_Click;

                    pnlBoard.Controls.Add(edcPop);

                    cmdForce.Visible = false;
                    // OK is hidden because the choice in the control takes its place.
                    cmdPositive.Visible = false;
                    cmdCancel.Visible = false;
                    cmdNegative.Visible = true;
                    cmdRetry.Visible = false;
                    cmdCopyContent.Visible = false;
                    cmdLogLink.Visible = false;
                    cmdCreateLink.Visible = false;
                    cmdCreateCopy.Visible = false;


                    cmdNegative.DialogResult = DialogResult.Cancel;
                    cmdNegative.Text = cmdName_Cancel;
                    ultraToolTipManager1.SetUltraToolTip(cmdNegative,
                        new UltraToolTipInfo(cmdName_Cancel, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));
                }
            }
            catch (Exception e)
            {
                retCode = WriteException(e);
            }

            return retCode;
        }

        /// <summary>
        /// Builds a 530 by 185 export package build board from three caller values. The event is
        /// subscribed before Init, unlike in the other dialogs.
        /// </summary>
        public RetCodes ShowExportPackageBuildPopup(bool pDatabaseUnallowed, SubPackages pSubPackages, MachinePackageManagementType pManagement)
        {
            RetCodes retCode = RetCodes.Ok;

            autosizeForm = FormSizeMode.custom;

            Text = "";

            try
            {
                CloseEditorsAndSaveResults(false);

                ResizePnlBoard(530, 185);

                epbPop = new ExportPackageBuildPopup();

                // Attached before Init runs, so any EnablePopupCommand raised during
                // initialisation already reaches the form. The handler stays attached even if Init
                // then fails.
                epbPop.EnablePopupCommand += EnablePopupCommand;

                // The three parameters are passed unchanged, and a non-Ok result leaves the
                // subscribed control off the board.
                retCode = epbPop.Init(pDatabaseUnallowed, pSubPackages, pManagement);
                if (retCode == RetCodes.Ok)
                {
                    epbPop.Dock = DockStyle.Fill;

                    pnlBoard.Controls.Add(epbPop);

                    cmdForce.Visible = false;
                    cmdPositive.Visible = true;
                    cmdCancel.Visible = false;
                    cmdNegative.Visible = true;
                    cmdRetry.Visible = false;
                    cmdCopyContent.Visible = false;
                    cmdLogLink.Visible = false;
                    cmdCreateLink.Visible = false;
                    cmdCreateCopy.Visible = false;

                    cmdPositive.DialogResult = DialogResult.OK;
                    cmdPositive.Text = cmdName_Ok;
                    ultraToolTipManager1.SetUltraToolTip(cmdPositive,
                        new UltraToolTipInfo(cmdName_Ok, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));

                    cmdNegative.DialogResult = DialogResult.Cancel;
                    cmdNegative.Text = cmdName_Cancel;
                    ultraToolTipManager1.SetUltraToolTip(cmdNegative,
                        new UltraToolTipInfo(cmdName_Cancel, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));
                }
            }
            catch (Exception e)
            {
                retCode = WriteException(e);
            }

            return retCode;
        }

        /// <summary>
        /// Shows a 500 by 120 board for choosing a button's language. The initial language id and
        /// the button id go only to Init.
        /// </summary>
        public RetCodes ChangeButtonLanguage(int pInitialLanguageId, int pButtonId)
        {
            RetCodes retCode = RetCodes.Ok;

            autosizeForm = FormSizeMode.custom;

            Text = "";

            try
            {
                CloseEditorsAndSaveResults(false);

                ResizePnlBoard(500, 120);

                cblPop = new ChangeButtonLanguagePopup();

                // Both ids are used only here, and a non-Ok result from Init is returned without
                // the control being shown.
                retCode = cblPop.Init(pInitialLanguageId, pButtonId);
                if (retCode == RetCodes.Ok)
                {
                    pnlBoard.Controls.Add(cblPop);
                    cblPop.Dock = DockStyle.Fill;

                    // Hidden and emptied so a checkbox left visible by EditFont does not appear in
                    // this dialog.
                    chkOption.Visible = false;
                    chkOption.Text = "";

                    cmdForce.Visible = false;
                    cmdPositive.Visible = true;
                    cmdCancel.Visible = false;
                    cmdNegative.Visible = true;
                    cmdRetry.Visible = false;
                    cmdCopyContent.Visible = false;
                    cmdLogLink.Visible = false;
                    cmdCreateLink.Visible = false;
                    cmdCreateCopy.Visible = false;

                    cmdPositive.DialogResult = DialogResult.OK;
                    cmdPositive.Text = cmdName_Ok;
                    ultraToolTipManager1.SetUltraToolTip(cmdPositive,
                        new UltraToolTipInfo(cmdName_Ok, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));

                    cmdNegative.DialogResult = DialogResult.Cancel;
                    cmdNegative.Text = cmdName_Cancel;
                    ultraToolTipManager1.SetUltraToolTip(cmdNegative,
                        new UltraToolTipInfo(cmdName_Cancel, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));
                }
            }
            catch (Exception e)
            {
                retCode = WriteException(e);
            }

            return retCode;
        }

        /// <summary>
        /// Same layout as ChangeButtonLanguage, a 500 by 120 board with the checkbox hidden. Here
        /// the popup receives a name id and a selection id.
        /// </summary>
        public RetCodes ChangeSelectionNameId(int pInitialNameId, int pSelectionId)
        {
            RetCodes retCode = RetCodes.Ok;

            autosizeForm = FormSizeMode.custom;

            Text = "";

            try
            {
                CloseEditorsAndSaveResults(false);

                ResizePnlBoard(500, 120);

                csnPop = new ChangeSelectionNameIdPopup();

                // The result of Init decides whether the control is added and the buttons are
                // configured.
                retCode = csnPop.Init(pInitialNameId, pSelectionId);
                if (retCode == RetCodes.Ok)
                {
                    pnlBoard.Controls.Add(csnPop);
                    csnPop.Dock = DockStyle.Fill;

                    // Clears any option text left from an earlier dialog on this form.
                    chkOption.Visible = false;
                    chkOption.Text = "";

                    cmdForce.Visible = false;
                    cmdPositive.Visible = true;
                    cmdCancel.Visible = false;
                    cmdNegative.Visible = true;
                    cmdRetry.Visible = false;
                    cmdCopyContent.Visible = false;
                    cmdLogLink.Visible = false;
                    cmdCreateLink.Visible = false;
                    cmdCreateCopy.Visible = false;


                    cmdPositive.DialogResult = DialogResult.OK;
                    cmdPositive.Text = cmdName_Ok;
                    ultraToolTipManager1.SetUltraToolTip(cmdPositive,
                        new UltraToolTipInfo(cmdName_Ok, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));

                    cmdNegative.DialogResult = DialogResult.Cancel;
                    cmdNegative.Text = cmdName_Cancel;
                    ultraToolTipManager1.SetUltraToolTip(cmdNegative,
                        new UltraToolTipInfo(cmdName_Cancel, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));
                }
            }
            catch (Exception e)
            {
                retCode = WriteException(e);
            }

            return retCode;
        }

        /// <summary>
        /// Same 500 by 120 layout with the option checkbox hidden. The initial brand id and the
        /// brand type are passed to the brand popup's Init.
        /// </summary>
        public RetCodes ChangeBrand(int pInitialBrandId, BrandType pBrandType)
        {
            RetCodes retCode = RetCodes.Ok;

            autosizeForm = FormSizeMode.custom;

            Text = "";

            try
            {
                CloseEditorsAndSaveResults(false);

                ResizePnlBoard(500, 120);

                cbrPop = new ChangeBrandPopup();

                // The brand type is forwarded unchanged, together with the initial id.
                retCode = cbrPop.Init(pInitialBrandId, pBrandType);
                if (retCode == RetCodes.Ok)
                {
                    pnlBoard.Controls.Add(cbrPop);
                    cbrPop.Dock = DockStyle.Fill;

                    // Clears any option checkbox state left from an earlier dialog.
                    chkOption.Visible = false;
                    chkOption.Text = "";

                    cmdForce.Visible = false;
                    cmdPositive.Visible = true;
                    cmdCancel.Visible = false;
                    cmdNegative.Visible = true;
                    cmdRetry.Visible = false;
                    cmdCopyContent.Visible = false;
                    cmdLogLink.Visible = false;
                    cmdCreateLink.Visible = false;
                    cmdCreateCopy.Visible = false;

                    cmdPositive.DialogResult = DialogResult.OK;
                    cmdPositive.Text = cmdName_Ok;
                    ultraToolTipManager1.SetUltraToolTip(cmdPositive,
                        new UltraToolTipInfo(cmdName_Ok, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));

                    cmdNegative.DialogResult = DialogResult.Cancel;
                    cmdNegative.Text = cmdName_Cancel;
                    ultraToolTipManager1.SetUltraToolTip(cmdNegative,
                        new UltraToolTipInfo(cmdName_Cancel, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));
                }
            }
            catch (Exception e)
            {
                retCode = WriteException(e);
            }

            return retCode;
        }

        /// <summary>
        /// Shows a 580 by 620 battery promotion editor. All ten parameters are forwarded in the
        /// same order to EditBatteryPromotionPopup.Init and are not used by this method itself.
        /// </summary>
        public RetCodes EditBatteryPromo(int pIndex, int pButtonId, int pPictureBase, int pDisabledPictureBase, int pInitialPictureOffset, int pPictureNumber,
                                         int pTextBase, int pInitialTextOffset, int pTextNumber, bool pInitialEnabled)
        {
            RetCodes retCode = RetCodes.Ok;

            autosizeForm = FormSizeMode.custom;

            Text = "";

            try
            {
                CloseEditorsAndSaveResults(false);

                // This is the largest fixed-size board in this file apart from the 820 by 700 menu
                // preparation board.
                ResizePnlBoard(580, 620);

                ebpPop = new EditBatteryPromotionPopup();

                // The argument order must match Init's signature exactly, because several int
                // parameters sit next to each other and a swap would still compile.
                retCode = ebpPop.Init(pIndex, pButtonId, pPictureBase, pDisabledPictureBase, pInitialPictureOffset, pPictureNumber,
                                      pTextBase, pInitialTextOffset, pTextNumber, pInitialEnabled);
                if (retCode == RetCodes.Ok)
                {
                    pnlBoard.Controls.Add(ebpPop);
                    ebpPop.Dock = DockStyle.Fill;

                    // Hidden and cleared so an option message from an earlier dialog on this form
                    // is not shown here.
                    chkOption.Visible = false;
                    chkOption.Text = "";

                    cmdForce.Visible = false;
                    cmdPositive.Visible = true;
                    cmdCancel.Visible = false;
                    cmdNegative.Visible = true;
                    cmdRetry.Visible = false;
                    cmdCopyContent.Visible = false;
                    cmdLogLink.Visible = false;
                    cmdCreateLink.Visible = false;
                    cmdCreateCopy.Visible = false;

                    cmdPositive.DialogResult = DialogResult.OK;
                    cmdPositive.Text = cmdName_Ok;
                    ultraToolTipManager1.SetUltraToolTip(cmdPositive,
                        new UltraToolTipInfo(cmdName_Ok, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));

                    cmdNegative.DialogResult = DialogResult.Cancel;
                    cmdNegative.Text = cmdName_Cancel;
                    ultraToolTipManager1.SetUltraToolTip(cmdNegative,
                        new UltraToolTipInfo(cmdName_Cancel, Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));
                }
            }
            catch (Exception e)
            {
                // On an exception the control may be only partly set up, and the code from
                // WriteException is what the caller receives.
                retCode = WriteException(e);
            }

            return retCode;
        }

        #endregion ------------------------------------ EVENT HANDLERS (SPECIFIC)
    }
}
