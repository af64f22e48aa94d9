/*
 * Prepares the shared popup form for question and request dialogs: a message with a chosen button
 * set, a text request, language lists, a triad request and a registration prompt. Each entry point
 * sets autosizeForm and blanks the caption, then inside a try calls
 * CloseEditorsAndSaveResults(false), sizes pnlBoard, creates a fresh child popup in its own field
 * and calls its Init; ChooseGigaLanguage does these inner steps only for a non-null list. The
 * child is docked into pnlBoard and the shared button bar is set up (visibility of the nine
 * command buttons, their captions, tooltips and DialogResult values) only when Init returns Ok.
 * None of these methods shows the form itself; the user's choice comes back through the
 * DialogResult of the button that is clicked. Exceptions go to GigaTouchGlobal.WriteException, and
 * the code it returns becomes the result.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolTip;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.Package;


namespace GigaTouch.PopupScreen

{
    public partial class frmPopup : Form
    {


        /// <summary>
        /// Shows pMessage with the button set chosen by pButtons. Returns Ok, the code from
        /// QuestionPopup.Init, or the code WriteException gives for a caught exception. When Init
        /// fails, the board stays resized but holds no question, and the buttons keep whatever
        /// state they had before.
        /// </summary>
        public GigaTouchGlobal.RetCodes AskQuestion(string pMessage, GigaTouchGlobal.PopupButtons pButtons)
        {
            // Starts as Ok and is replaced only by Init's code or by WriteException's code, so Ok
            // comes back when nothing threw and Init succeeded.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            // Set before the try, so the sizing mode changes even when a later step throws. This
            // pairs with a board sized from the measured message, unlike the fixed custom sizes
            // used by RequestText and GetTriad.
            autosizeForm = FormSizeMode.adaptToContent;
            // Cleared on every call so a caption from an earlier popup does not carry over.
            this.Text = "";

            try
            {
                // Runs before the board is resized and the new control is built, so whatever
                // editor the shared form held from its previous use is handled first. Every entry
                // point here passes false.
                CloseEditorsAndSaveResults(false);

                // The board is sized from the measured message before the question control is
                // docked into it.
                ResizePnlBoard(GetMessageWidth(pMessage), GetMessageHeight(pMessage));

                // Each call creates a new QuestionPopup and overwrites the reference qstPop held,
                // so only the latest question is tied to that field.
                qstPop = new QuestionPopup();
                // Init gets only the message. The caption stays empty because Text was blanked
                // above, and the title line plays no part in the measured size.
                ret = qstPop.Init(pMessage);

                // Only a successful Init adds the control and sets up buttons; any other code is
                // returned as is.
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Added first and docked second. RequestText and the later methods do it the
                    // other way round, and either order ends with the control filling the resized
                    // board.
                    this.pnlBoard.Controls.Add(qstPop);
                    qstPop.Dock = DockStyle.Fill;

                    // Every case sets all nine button visibilities, so the layout never depends on
                    // an earlier call. A pButtons value not listed here still adds the message but
                    // leaves the buttons, captions and results as they were.
                    switch (pButtons)
                    {
                        // A single confirming button. The negative button is hidden, so this set
                        // offers no cancel choice.
                        case GigaTouchGlobal.PopupButtons.OK:
                            this.cmdForce.Visible = false;
                            this.cmdPositive.Visible = true;
                            this.cmdCancel.Visible = false;
                            this.cmdNegative.Visible = false;
                            this.cmdRetry.Visible = false;
                            this.cmdCopyContent.Visible = false;
                            this.cmdLogLink.Visible = false;
                            this.cmdCreateLink.Visible = false;
                            this.cmdCreateCopy.Visible = false;

                            // In WinForms, a button with a DialogResult closes a modally shown
                            // form with that value when clicked, so no click handler is needed to
                            // report OK.
                            cmdPositive.DialogResult = DialogResult.OK;
                            cmdPositive.Text = cmdName_Ok;
                            // The tooltip text always repeats the button caption.
                            this.ultraToolTipManager1.SetUltraToolTip(this.cmdPositive, new UltraToolTipInfo(cmdName_Ok, ToolTipImage.Info, "", DefaultableBoolean.True));

                            break;

                        // Positive returns OK and negative returns Cancel. These are the same two
                        // buttons that YesNo uses with other results.
                        case GigaTouchGlobal.PopupButtons.OKCancel:
                            this.cmdForce.Visible = false;
                            this.cmdPositive.Visible = true;
                            this.cmdCancel.Visible = false;
                            this.cmdNegative.Visible = true;
                            this.cmdRetry.Visible = false;
                            this.cmdCopyContent.Visible = false;
                            this.cmdLogLink.Visible = false;
                            this.cmdCreateLink.Visible = false;
                            this.cmdCreateCopy.Visible = false;

                            cmdPositive.DialogResult = DialogResult.OK;
                            cmdPositive.Text = cmdName_Ok;
                            this.ultraToolTipManager1.SetUltraToolTip(this.cmdPositive, new UltraToolTipInfo(cmdName_Ok, ToolTipImage.Info, "", DefaultableBoolean.True));
                            cmdNegative.DialogResult = DialogResult.Cancel;
                            cmdNegative.Text = cmdName_Cancel;
                            this.ultraToolTipManager1.SetUltraToolTip(this.cmdNegative, new UltraToolTipInfo(cmdName_Cancel, ToolTipImage.Info, "", DefaultableBoolean.True));
                            break;

                        // Same two visible buttons as OKCancel, but they return Yes and No and
                        // carry the Yes and No captions. A caller that tests for OK gets no match
                        // from this set.
                        case GigaTouchGlobal.PopupButtons.YesNo:
                            this.cmdForce.Visible = false;
                            this.cmdPositive.Visible = true;
                            this.cmdCancel.Visible = false;
                            this.cmdNegative.Visible = true;
                            this.cmdRetry.Visible = false;
                            this.cmdCopyContent.Visible = false;
                            this.cmdLogLink.Visible = false;
                            this.cmdCreateLink.Visible = false;
                            this.cmdCreateCopy.Visible = false;

                            cmdPositive.DialogResult = DialogResult.Yes;
                            cmdPositive.Text = cmdName_Yes;
                            this.ultraToolTipManager1.SetUltraToolTip(this.cmdPositive, new UltraToolTipInfo(cmdName_Yes, ToolTipImage.Info, "", DefaultableBoolean.True));
                            cmdNegative.DialogResult = DialogResult.No;
                            cmdNegative.Text = cmdName_No;
                            this.ultraToolTipManager1.SetUltraToolTip(this.cmdNegative, new UltraToolTipInfo(cmdName_No, ToolTipImage.Info, "", DefaultableBoolean.True));
                            break;

                        // The only set that shows positive, cancel and negative together. Cancel
                        // comes from cmdCancel, so cmdNegative returns No here, not Cancel.
                        case GigaTouchGlobal.PopupButtons.YesNoCancel:
                            this.cmdForce.Visible = false;
                            this.cmdPositive.Visible = true;
                            this.cmdCancel.Visible = true;
                            this.cmdNegative.Visible = true;
                            this.cmdRetry.Visible = false;
                            this.cmdCopyContent.Visible = false;
                            this.cmdLogLink.Visible = false;
                            this.cmdCreateLink.Visible = false;
                            this.cmdCreateCopy.Visible = false;

                            cmdPositive.DialogResult = DialogResult.Yes;
                            cmdPositive.Text = cmdName_Yes;
                            this.ultraToolTipManager1.SetUltraToolTip(this.cmdPositive, new UltraToolTipInfo(cmdName_Yes, ToolTipImage.Info, "", DefaultableBoolean.True));
                            cmdCancel.DialogResult = DialogResult.Cancel;
                            cmdCancel.Text = cmdName_Cancel;
                            this.ultraToolTipManager1.SetUltraToolTip(this.cmdCancel, new UltraToolTipInfo(cmdName_Cancel, ToolTipImage.Info, "", DefaultableBoolean.True));
                            cmdNegative.DialogResult = DialogResult.No;
                            cmdNegative.Text = cmdName_No;
                            this.ultraToolTipManager1.SetUltraToolTip(this.cmdNegative, new UltraToolTipInfo(cmdName_No, ToolTipImage.Info, "", DefaultableBoolean.True));
                            break;

                        // This set is built from Force (Ignore), Retry (Retry) and the negative
                        // button, which returns Abort under the Abort caption.
                        case GigaTouchGlobal.PopupButtons.AbortRetryIgnore:
                            // cmdPositive is hidden, so no button in this set returns OK or Yes.
                            // The result is one of Ignore, Retry or Abort.
                            this.cmdForce.Visible = true;
                            this.cmdPositive.Visible = false;
                            this.cmdCancel.Visible = false;
                            this.cmdNegative.Visible = true;
                            this.cmdRetry.Visible = true;
                            this.cmdCopyContent.Visible = false;
                            this.cmdLogLink.Visible = false;
                            this.cmdCreateLink.Visible = false;
                            this.cmdCreateCopy.Visible = false;

                            cmdForce.DialogResult = DialogResult.Ignore;
                            cmdForce.Text = cmdName_Force;
                            this.ultraToolTipManager1.SetUltraToolTip(this.cmdForce, new UltraToolTipInfo(cmdName_Force, ToolTipImage.Info, "", DefaultableBoolean.True));
                            cmdRetry.DialogResult = DialogResult.Retry;
                            cmdRetry.Text = cmdName_Retry;
                            this.ultraToolTipManager1.SetUltraToolTip(this.cmdRetry, new UltraToolTipInfo(cmdName_Retry, ToolTipImage.Info, "", DefaultableBoolean.True));
                            cmdNegative.DialogResult = DialogResult.Abort;
                            cmdNegative.Text = cmdName_Abort;
                            this.ultraToolTipManager1.SetUltraToolTip(this.cmdNegative, new UltraToolTipInfo(cmdName_Abort, ToolTipImage.Info, "", DefaultableBoolean.True));
                            break;

                        // Here the negative button returns Cancel under the Cancel caption.
                        case GigaTouchGlobal.PopupButtons.RetryCancel:
                            // Two buttons: cmdRetry returns Retry and cmdNegative returns Cancel.
                            // Force and positive stay hidden.
                            this.cmdForce.Visible = false;
                            this.cmdPositive.Visible = false;
                            this.cmdCancel.Visible = false;
                            this.cmdNegative.Visible = true;
                            this.cmdRetry.Visible = true;
                            this.cmdCopyContent.Visible = false;
                            this.cmdLogLink.Visible = false;
                            this.cmdCreateLink.Visible = false;
                            this.cmdCreateCopy.Visible = false;

                            cmdRetry.DialogResult = DialogResult.Retry;
                            cmdRetry.Text = cmdName_Retry;
                            this.ultraToolTipManager1.SetUltraToolTip(this.cmdRetry, new UltraToolTipInfo(cmdName_Retry, ToolTipImage.Info, "", DefaultableBoolean.True));
                            cmdNegative.DialogResult = DialogResult.Cancel;
                            cmdNegative.Text = cmdName_Cancel;
                            this.ultraToolTipManager1.SetUltraToolTip(this.cmdNegative, new UltraToolTipInfo(cmdName_Cancel, ToolTipImage.Info, "", DefaultableBoolean.True));
                            break;

                        // Force reports DialogResult.Yes here, whereas it reports Ignore in
                        // AbortRetryIgnore.
                        case GigaTouchGlobal.PopupButtons.ForceCancel:
                            // Uses cmdCancel for the cancel path while cmdNegative is hidden,
                            // unlike RetryCancel, which cancels through cmdNegative.
                            this.cmdForce.Visible = true;
                            this.cmdPositive.Visible = false;
                            this.cmdCancel.Visible = true;
                            this.cmdNegative.Visible = false;
                            this.cmdRetry.Visible = false;
                            this.cmdCopyContent.Visible = false;
                            this.cmdLogLink.Visible = false;
                            this.cmdCreateLink.Visible = false;
                            this.cmdCreateCopy.Visible = false;

                            cmdForce.DialogResult = DialogResult.Yes;
                            cmdForce.Text = cmdName_Force;
                            this.ultraToolTipManager1.SetUltraToolTip(this.cmdForce, new UltraToolTipInfo(cmdName_Force, ToolTipImage.Info, "", DefaultableBoolean.True));
                            cmdCancel.DialogResult = DialogResult.Cancel;
                            cmdCancel.Text = cmdName_Cancel;
                            this.ultraToolTipManager1.SetUltraToolTip(this.cmdCancel, new UltraToolTipInfo(cmdName_Cancel, ToolTipImage.Info, "", DefaultableBoolean.True));
                            break;

                        // Link and copy are told apart only by DialogResult: Yes means create
                        // link, No means create copy, Cancel means cancel.
                        case GigaTouchGlobal.PopupButtons.LinkCopyCancel :
                            // Only cmdCancel and the two create buttons are visible. The generic
                            // positive and negative buttons stay hidden, so their DialogResults
                            // from earlier calls do not matter.
                            this.cmdForce.Visible = false;
                            this.cmdPositive.Visible = false;
                            this.cmdCancel.Visible = true;
                            this.cmdNegative.Visible = false;
                            this.cmdRetry.Visible = false;
                            this.cmdCopyContent.Visible = false;
                            this.cmdLogLink.Visible = false;
                            this.cmdCreateLink.Visible = true;
                            this.cmdCreateCopy.Visible = true;

                            // Yes here means the link button, so callers must map Yes and No to
                            // link and copy, not to agree and decline.
                            cmdCreateLink.DialogResult = DialogResult.Yes;
                            cmdCreateLink.Text = cmdName_CreateLink;
                            this.ultraToolTipManager1.SetUltraToolTip(this.cmdCreateLink, new UltraToolTipInfo(cmdName_CreateLink, ToolTipImage.Info, "", DefaultableBoolean.True));
                            cmdCreateCopy.DialogResult = DialogResult.No;
                            cmdCreateCopy.Text = cmdName_CreateCopy;
                            this.ultraToolTipManager1.SetUltraToolTip(this.cmdCreateCopy, new UltraToolTipInfo(cmdName_CreateCopy, ToolTipImage.Info, "", DefaultableBoolean.True));
                            cmdCancel.DialogResult = DialogResult.Cancel;
                            cmdCancel.Text = cmdName_Cancel;
                            this.ultraToolTipManager1.SetUltraToolTip(this.cmdCancel, new UltraToolTipInfo(cmdName_Cancel, ToolTipImage.Info, "", DefaultableBoolean.True));
                            break;
                            
                    }


                }
            }
            catch (Exception ex) 
            {
                // Any exception, including one from sizing or Init, is logged and its code is
                // returned. The form may then be only partly set up.
                ret = GigaTouchGlobal.WriteException(ex);
            }
    

            // The returned code reports only whether the popup was prepared. The user's answer is
            // not part of it.
            return ret;
        }

        /// <summary>
        /// Asks for a text value next to a reference value, with OK and Cancel. Uses custom sizing,
        /// starting from standardPnlWidth by 150.
        /// </summary>
        public GigaTouchGlobal.RetCodes RequestText (string pTitle, string pInstructions, string pRefTitle, string pRefValue, string pValTitle, string pValValue)
        {
            // Same outcome rules as AskQuestion: Ok, Init's code, or WriteException's code.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            // Custom mode with a fixed board. Unlike AskQuestion, nothing is measured, so a long
            // instruction text does not change the 150 height.
            autosizeForm = FormSizeMode.custom;
            this.Text = "";

            try
            {
                // Handles the previously hosted editor before reqPop is replaced below.
                CloseEditorsAndSaveResults(false);

                // The width comes from standardPnlWidth and the height is always 150 for this
                // request.
                ResizePnlBoard(standardPnlWidth, 150);

                // A new TextRequestPopup on each call; the previous reference in reqPop is
                // overwritten.
                reqPop = new TextRequestPopup();
                // All six strings go to Init in this order. pTitle goes to the popup, not to
                // this.Text, so the form caption stays blank.
                ret = reqPop.Init(pTitle, pInstructions, pRefTitle, pRefValue, pValTitle, pValValue);

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Same outcome rules as AskQuestion: nothing is added and no buttons change
                    // unless Init returns Ok.
                    reqPop.Dock = DockStyle.Fill;
                    this.pnlBoard.Controls.Add(reqPop);

                    // Same two-button layout as the OKCancel case of AskQuestion: positive returns
                    // OK and negative returns Cancel.
                    this.cmdForce.Visible = false;
                    this.cmdPositive.Visible = true;
                    this.cmdCancel.Visible = false;
                    this.cmdNegative.Visible = true;
                    this.cmdRetry.Visible = false;
                    this.cmdCopyContent.Visible = false;
                    this.cmdLogLink.Visible = false;
                    this.cmdCreateLink.Visible = false;
                    this.cmdCreateCopy.Visible = false;

                    cmdPositive.DialogResult = DialogResult.OK;
                    cmdPositive.Text = cmdName_Ok;
                    this.ultraToolTipManager1.SetUltraToolTip(this.cmdPositive, new UltraToolTipInfo(cmdName_Ok, ToolTipImage.Info, "", DefaultableBoolean.True));
                    cmdNegative.DialogResult = DialogResult.Cancel;
                    cmdNegative.Text = cmdName_Cancel;
                    this.ultraToolTipManager1.SetUltraToolTip(this.cmdNegative, new UltraToolTipInfo(cmdName_Cancel, ToolTipImage.Info, "", DefaultableBoolean.True));
                }
            
            }
            catch (Exception ex)
            {
                // An exception thrown by Init or by sizing ends up here, after the board may
                // already have been resized.
                ret = GigaTouchGlobal.WriteException(ex);
            }
    
            return ret;
        }

        /// <summary>
        /// Lets the user pick languages with OK and Cancel. The board is 550 wide, and its height
        /// follows the number of languages.
        /// </summary>
        public GigaTouchGlobal.RetCodes ChooseLanguage(string pInstructions, bool pIsDatabaseGT, string pActiveTitle, string pVisibleTitle, string pLanguageTitle)
        {
            // Ok unless Init fails or an exception is caught. Reading a language list that is null
            // throws and is turned into WriteException's code.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            // adaptToContent is set even though the board size below is computed from a row count,
            // not measured.
            autosizeForm = FormSizeMode.adaptToContent;
            this.Text = "";
            
            try
            {
                // Closes the current editor before either language list is read for sizing.
                CloseEditorsAndSaveResults(false);

                // pIsDatabaseGT picks which language list sets the height, and the same flag is
                // passed to Init. The height is 36 per language plus 70; for example, 5 languages
                // give 5 * 36 + 70 = 250.
                if (pIsDatabaseGT)
                {
                    // Height comes from the local database's language count. With 3 languages that
                    // gives 3 * 36 + 70 = 178.
                    ResizePnlBoard(550, GigaTouchGlobal.LocalDatabase.Languages.Languages.Count * 36 + 70);
                }
                else
                {
                    // Height comes from the current package's language count instead. With none it
                    // is the base 70.
                    ResizePnlBoard(550, GigaTouchGlobal.CurrentPackage.Languages.Languages.Count * 36 + 70);
                }

                // The lanPop field is shared with ChooseGigaLanguage, so whichever of the two ran
                // last owns it.
                lanPop = new LanguagePopup();
                // The same flag that chose the list for the height goes to Init, so the height and
                // the popup's content are picked by one value.
                ret = lanPop.Init(pInstructions, pIsDatabaseGT, pActiveTitle, pVisibleTitle, pLanguageTitle);

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    lanPop.Dock = DockStyle.Fill;
                    this.pnlBoard.Controls.Add(lanPop);

                    // OK and Cancel, the same layout as RequestText.
                    this.cmdForce.Visible = false;
                    this.cmdPositive.Visible = true;
                    this.cmdCancel.Visible = false;
                    this.cmdNegative.Visible = true;
                    this.cmdRetry.Visible = false;
                    this.cmdCopyContent.Visible = false;
                    this.cmdLogLink.Visible = false;
                    this.cmdCreateLink.Visible = false;
                    this.cmdCreateCopy.Visible = false;

                    cmdPositive.DialogResult = DialogResult.OK;
                    cmdPositive.Text = cmdName_Ok;
                    this.ultraToolTipManager1.SetUltraToolTip(this.cmdPositive, new UltraToolTipInfo(cmdName_Ok, ToolTipImage.Info, "", DefaultableBoolean.True));
                    cmdNegative.DialogResult = DialogResult.Cancel;
                    cmdNegative.Text = cmdName_Cancel;
                    this.ultraToolTipManager1.SetUltraToolTip(this.cmdNegative, new UltraToolTipInfo(cmdName_Cancel, ToolTipImage.Info, "", DefaultableBoolean.True));
                }

            
            }
            catch (Exception ex)
            {
                // Any failure, including a null language list, returns WriteException's code.
                ret = GigaTouchGlobal.WriteException(ex);
            }
    

            return ret;
        }

        /// <summary>
        /// Like ChooseLanguage, but with a list supplied by the caller, a width of 510, and false
        /// passed for pIsDatabaseGT.
        /// </summary>
        public GigaTouchGlobal.RetCodes ChooseGigaLanguage(string pInstructions, string pActiveTitle, string pVisibleTitle, string pLanguageTitle, List<GigaTouch.Localization.GigaTouchLanguageReference> pLanguages)
        {
            // Stays Ok when pLanguages is null, because that path runs no Init.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            // Same sizing mode as ChooseLanguage; only the width differs (510 against 550).
            autosizeForm = FormSizeMode.adaptToContent;
            this.Text = "";
            
            try
            {
                // A null pLanguages returns Ok without closing editors, resizing or adding
                // anything. Ok alone therefore does not prove that content is shown.
                if (pLanguages != null)
                {
                    // Inside the null check, so a null list also leaves the previously hosted
                    // editor in place.
                    CloseEditorsAndSaveResults(false);

                    // Same 36 per row plus 70; an empty list gives a height of 70.
                    ResizePnlBoard(510, pLanguages.Count * 36 + 70);

                    // Reuses the lanPop field, replacing any popup ChooseLanguage placed there.
                    lanPop = new LanguagePopup();
                    // The overload with the list as its sixth argument. The database flag is fixed
                    // to false, so only the supplied list is given to the popup.
                    ret = lanPop.Init(pInstructions, false, pActiveTitle, pVisibleTitle, pLanguageTitle, pLanguages);

                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // Docked before it is added, the same order RequestText uses.
                        lanPop.Dock = DockStyle.Fill;
                        this.pnlBoard.Controls.Add(lanPop);

                        // Button layout matches ChooseLanguage: OK and Cancel only.
                        this.cmdForce.Visible = false;
                        this.cmdPositive.Visible = true;
                        this.cmdCancel.Visible = false;
                        this.cmdNegative.Visible = true;
                        this.cmdRetry.Visible = false;
                        this.cmdCopyContent.Visible = false;
                        this.cmdLogLink.Visible = false;
                        this.cmdCreateLink.Visible = false;
                        this.cmdCreateCopy.Visible = false;

                        cmdPositive.DialogResult = DialogResult.OK;
                        cmdPositive.Text = cmdName_Ok;
                        this.ultraToolTipManager1.SetUltraToolTip(this.cmdPositive, new UltraToolTipInfo(cmdName_Ok, ToolTipImage.Info, "", DefaultableBoolean.True));
                        cmdNegative.DialogResult = DialogResult.Cancel;
                        cmdNegative.Text = cmdName_Cancel;
                        this.ultraToolTipManager1.SetUltraToolTip(this.cmdNegative, new UltraToolTipInfo(cmdName_Cancel, ToolTipImage.Info, "", DefaultableBoolean.True));
                    }
                }            
            }
            catch (Exception ex)
            {
                // An exception from Init or from reading pLanguages.Count ends up here.
                ret = GigaTouchGlobal.WriteException(ex);
            }
    
            return ret;
        }


        /// <summary>
        /// Asks for a selection triad with OK and Cancel, in custom sizing at 510 by
        /// standardPnlHeight.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetTriad(string pTitle, string pInstructions, GigaTouch.Package.KeySelectionInfoList pSelections, List<GigaTouch.Package.SelectionTriadFromFileSystem> pSelectionPictures, TriadRequestPopup.TriadRequestPopupMode pMode, KeySelectionInfoStep initialSelection, int initialTriadId)
        {
            // Ok, Init's code, or WriteException's code, as in the other entry points.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            // Custom sizing with a fixed 510 by standardPnlHeight board, whatever the number of
            // selections.
            autosizeForm = FormSizeMode.custom;
            this.Text = "";

            try
            {
                // Runs before the new TriadRequestPopup is created, so the old editor is handled
                // first.
                CloseEditorsAndSaveResults(false);

                // The height comes from standardPnlHeight, not from pSelections or
                // pSelectionPictures.
                ResizePnlBoard(510, standardPnlHeight);

                // A new popup on each call. The previous selPop reference is overwritten, along
                // with the handler that was wired to it.
                selPop = new TriadRequestPopup();
                // Subscribed before Init so that any EnablePopupCommand raised during Init also
                // reaches the form. The handler stays attached even when Init fails.
                selPop.EnablePopupCommand += new EventHandler<EnablePopupCommandEventArgs>(EnablePopupCommand);
                // All seven arguments go through unchanged and in this order. initialSelection and
                // initialTriadId are passed as given, with no check here.
                ret = selPop.Init(pTitle, pInstructions, pSelections, pSelectionPictures, pMode, initialSelection, initialTriadId);

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Same order as RequestText: docked, then added to the board.
                    selPop.Dock = DockStyle.Fill;
                    this.pnlBoard.Controls.Add(selPop);

                    this.cmdForce.Visible = false;
                    this.cmdPositive.Visible = true;
                    this.cmdCancel.Visible = false;
                    this.cmdNegative.Visible = true;
                    this.cmdRetry.Visible = false;
                    this.cmdCopyContent.Visible = false;
                    this.cmdLogLink.Visible = false;
                    this.cmdCreateLink.Visible = false;
                    this.cmdCreateCopy.Visible = false;

                    // OK and Cancel. Unlike the OK button in the string and menu editors, it is
                    // not disabled here, whatever EnablePopupCommand may later change.
                    cmdPositive.DialogResult = DialogResult.OK;
                    cmdPositive.Text = cmdName_Ok;
                    this.ultraToolTipManager1.SetUltraToolTip(this.cmdPositive, new UltraToolTipInfo(cmdName_Ok, ToolTipImage.Info, "", DefaultableBoolean.True));
                    cmdNegative.DialogResult = DialogResult.Cancel;
                    cmdNegative.Text = cmdName_Cancel;
                    this.ultraToolTipManager1.SetUltraToolTip(this.cmdNegative, new UltraToolTipInfo(cmdName_Cancel, ToolTipImage.Info, "", DefaultableBoolean.True));
                }
            
            }
            catch (Exception ex) 
            {
                // Also catches exceptions from the handler wiring and from Init, so the form may
                // keep a resized board with no child.
                ret = GigaTouchGlobal.WriteException(ex);
            }
    

            return ret;
        }

        /// <summary>
        /// Registration prompt at the fixed standard size. Its two buttons return Yes and No, not
        /// OK and Cancel.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowRegistration(string pInstruction)
        {
            // Same outcome rules as the other entry points.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            // standardSize goes with the no-argument ResizePnlBoard call below.
            autosizeForm = FormSizeMode.standardSize;
            this.Text = "";

            try
            {
                CloseEditorsAndSaveResults(false);

                // The overload with no arguments goes with standardSize, unlike the explicit sizes
                // used by the other entry points.
                ResizePnlBoard();

                // A new RegistrationPopup replaces whatever regPop held.
                regPop = new RegistrationPopup();
                // Only the instruction text goes to Init; the caption stays blank.
                ret = regPop.Init(pInstruction);

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    regPop.Dock = DockStyle.Fill;
                    this.pnlBoard.Controls.Add(regPop);

                    // Same visible pair as OKCancel, but the results set below are Yes and No.
                    this.cmdForce.Visible = false;
                    this.cmdPositive.Visible = true;
                    this.cmdCancel.Visible = false;
                    this.cmdNegative.Visible = true;
                    this.cmdRetry.Visible = false;
                    this.cmdCopyContent.Visible = false;
                    this.cmdLogLink.Visible = false;
                    this.cmdCreateLink.Visible = false;
                    this.cmdCreateCopy.Visible = false;

                    // Callers must test for Yes and No. OK and Cancel never come from this popup's
                    // buttons.
                    cmdPositive.DialogResult = DialogResult.Yes;
                    cmdPositive.Text = cmdName_Yes;
                    this.ultraToolTipManager1.SetUltraToolTip(this.cmdPositive, new UltraToolTipInfo(cmdName_Yes, ToolTipImage.Info, "", DefaultableBoolean.True));
                    cmdNegative.DialogResult = DialogResult.No;
                    cmdNegative.Text = cmdName_No;
                    this.ultraToolTipManager1.SetUltraToolTip(this.cmdNegative, new UltraToolTipInfo(cmdName_No, ToolTipImage.Info, "", DefaultableBoolean.True));
                }
            
            }
            catch (Exception ex)
            {
                // Logged through WriteException, and its code is returned in place of Init's.
                ret = GigaTouchGlobal.WriteException(ex);
            }
    

            // Only a preparation code is returned. Whether the user agreed shows in the
            // DialogResult of the clicked button, not here.
            return ret;
        }
    }
}
