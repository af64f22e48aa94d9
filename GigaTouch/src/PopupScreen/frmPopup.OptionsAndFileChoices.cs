/*
 * Turns the shared popup form into one of several dialogs: an about box, option lists, RSS and
 * network settings, tabbed options, package and MMI browsers, a playlist source choice, language
 * pickers and a playlist file picker. Every public method follows the same sequence: set
 * autosizeForm, set the caption, call CloseEditorsAndSaveResults(false), size pnlBoard, create a
 * fresh user control in its own field, then call its Init. Only when Init returns Ok is the
 * control docked into pnlBoard and the command buttons shown, hidden, labelled and given
 * DialogResult values. Any exception is passed to GigaTouchGlobal.WriteException, and its code
 * becomes the return value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using GigaTouch.Editors;
using GigaTouch.Localization;
using GigaTouch.GigaTouchEventArgs;

namespace GigaTouch.PopupScreen
{
	public partial class frmPopup : Form
	{ 
        #region Startups & Shut Down

        /// <summary>
        /// Builds a 510 by 200 about box with a single OK button; returns Ok, the code from
        /// AboutPopup.Init, or the code from WriteException.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowAbout()
		{
			GigaTouchGlobal.RetCodes Rc = GigaTouchGlobal.RetCodes.Ok;
            // custom sizing goes with the explicit sizes passed to ResizePnlBoard here, while the
            // browser methods below use bigSize with the parameterless overload.
            autosizeForm = FormSizeMode.custom;
            this.Text = "";
            
            try
			{
				// Every method here calls this first with false, before the panel is resized or a
				// new control is created.
				CloseEditorsAndSaveResults(false);

                ResizePnlBoard(510, 200);

                // create the custom control
                aboPop = new AboutPopup();
                // If Init returns anything other than Ok, the control is never added to pnlBoard
                // and the button setup is skipped, so the buttons keep their previous state and
                // that code is returned.
                Rc = aboPop.Init();
                if (Rc == GigaTouchGlobal.RetCodes.Ok)
                {
                    // add control to the panel
                    aboPop.Dock = DockStyle.Fill;
                    pnlBoard.Controls.Add(aboPop);

                    // Of the nine command buttons, only cmdPositive stays visible, so the dialog
                    // has one way out.
                    cmdForce.Visible   = false;
                    cmdPositive.Visible = true;
                    cmdCancel.Visible   = false;
                    cmdNegative.Visible = false;
                    cmdRetry.Visible    = false;
                    cmdCopyContent.Visible = false;
                    cmdLogLink.Visible = false;
                    cmdCreateLink.Visible = false;
                    cmdCreateCopy.Visible = false;
                    // On a modal form, a button with a DialogResult closes the form and reports
                    // that result when clicked.
                    cmdPositive.DialogResult = DialogResult.OK;
                    cmdPositive.Text = cmdName_Ok;
                    // The tooltip text is the same cmdName_Ok string used as the button caption.
                    ultraToolTipManager1.SetUltraToolTip(cmdPositive, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(cmdName_Ok, Infragistics.Win.ToolTipImage.Info, "", Infragistics.Win.DefaultableBoolean.True));
                }
			}
			catch(Exception exc)
			{
				Rc = GigaTouchGlobal.WriteException(exc);
			}
			return Rc;
		}

        /// <summary>
        /// Shows a list of boolean and text options, sized to the number of rows, with OK and
        /// Cancel. All display settings are forwarded unchanged to OptionsPopup.Init.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowOptions(string pTitle,
                                                    string pInstructions,
                                                    List<GigaTouch.DoubleStringAndBool> pBoolOptions,
                                                    List<GigaTouch.BannerMessage> pTextOptions,
                                                    bool useOptionBoxes,
                                                    List<Image> pBoolIcons,
                                                    List<Image> pTextIcons,
                                                    bool pShowCopyButton,
                                                    string passwordCharKey,
                                                    string pHighlightedOptionKey)
        {
            GigaTouchGlobal.RetCodes Rc = GigaTouchGlobal.RetCodes.Ok;
            autosizeForm = FormSizeMode.custom;
            // The caption is cleared and then set to pTitle; a null pTitle leaves it as whatever
            // the form's Text setter makes of null.
            this.Text = "";
            this.Text = pTitle;

            try
            {
                CloseEditorsAndSaveResults(false);

                // Each option row takes 33 pixels and each non-null list adds 6, plus a fixed 30.
                // For example, 3 bool options and 2 text options give (3*33+6)+(2*33+6)+5+25 =
                // 105+72+30 = 207. A null list adds nothing, but an empty list still adds 6.
                ResizePnlBoard(standardPnlWidth, (pBoolOptions != null ? pBoolOptions.Count * 33 + 6 : 0) +
                                                 (pTextOptions != null ? pTextOptions.Count * 33 + 6 : 0) + 5 + 25);

                // create the custom control
                optPop = new OptionsPopup();
                Rc = optPop.Init(pInstructions, pBoolOptions, pTextOptions, useOptionBoxes, pBoolIcons, pTextIcons, pShowCopyButton, passwordCharKey, pHighlightedOptionKey);
                if (Rc == GigaTouchGlobal.RetCodes.Ok)
                {
                    // add control to the panel
                    optPop.Dock = DockStyle.Fill;
                    pnlBoard.Controls.Add(optPop);

                    // Both cmdPositive and cmdNegative are shown, and the other seven buttons are
                    // hidden.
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
                    ultraToolTipManager1.SetUltraToolTip(cmdPositive, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(cmdName_Ok, Infragistics.Win.ToolTipImage.Info, "", Infragistics.Win.DefaultableBoolean.True));
                    // cmdNegative closes the modal form with Cancel, so callers can tell
                    // acceptance from dismissal by the dialog result.
                    cmdNegative.DialogResult = DialogResult.Cancel;
                    cmdNegative.Text = cmdName_Cancel;
                    ultraToolTipManager1.SetUltraToolTip(cmdNegative, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(cmdName_Cancel, Infragistics.Win.ToolTipImage.Info, "", Infragistics.Win.DefaultableBoolean.True));
                }
            }
            catch (Exception exc)
            {
                Rc = GigaTouchGlobal.WriteException(exc);
            }
            return Rc;
        }

        /// <summary>
        /// Shows RSS feed settings in a panel of standard width and fixed height 350, with OK and
        /// Cancel.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowRssSettings(string pTitle, string pInstructions, RssFeedSettings pSettings)
        {
            GigaTouchGlobal.RetCodes Rc = GigaTouchGlobal.RetCodes.Ok;
            autosizeForm = FormSizeMode.custom;
            this.Text = "";
            this.Text = pTitle;
            
            try
            {
                 // As in the other methods, this runs before the new RssSettingsPopup replaces the
                 // content of pnlBoard.
                 CloseEditorsAndSaveResults(false);
                
                ResizePnlBoard(standardPnlWidth, 350);

                // create the custom control
                 rssPop = new RssSettingsPopup();
                // pTitle goes both to the form caption and to the control's Init.
                Rc = rssPop.Init(pTitle, pInstructions, pSettings);
                if (Rc == GigaTouchGlobal.RetCodes.Ok)
                {
                    // add control to the panel
                   rssPop.Dock = DockStyle.Fill;
                    pnlBoard.Controls.Add(rssPop);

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
                    ultraToolTipManager1.SetUltraToolTip(cmdPositive, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(cmdName_Ok, Infragistics.Win.ToolTipImage.Info, "", Infragistics.Win.DefaultableBoolean.True));
                    cmdNegative.DialogResult = DialogResult.Cancel;
                    cmdNegative.Text = cmdName_Cancel;
                    ultraToolTipManager1.SetUltraToolTip(cmdNegative, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(cmdName_Cancel, Infragistics.Win.ToolTipImage.Info, "", Infragistics.Win.DefaultableBoolean.True));
                }
             }
            catch (Exception exc)
            {
                Rc = GigaTouchGlobal.WriteException(exc);
            }
            return Rc;
        }

        /// <summary>
        /// Shows network connection settings in a fixed 1024 by 310 panel; only the instructions
        /// are passed to the control.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowConnectionSettings(string pTitle, string pInstructions)
        {
            GigaTouchGlobal.RetCodes Rc = GigaTouchGlobal.RetCodes.Ok;
            autosizeForm = FormSizeMode.custom;
            this.Text = "";
            this.Text = pTitle;
            
            try
            {
                CloseEditorsAndSaveResults(false);

                ResizePnlBoard(1024, 310);

                // create the custom control
                ethPop = new NetworkConnectionPopup();
                // NetworkConnectionPopup.Init receives only pInstructions, and the button setup
                // below depends on its return code.
                Rc = ethPop.Init(pInstructions);
                if (Rc == GigaTouchGlobal.RetCodes.Ok)
                {
                    // add control to the panel
                    ethPop.Dock = DockStyle.Fill;
                    pnlBoard.Controls.Add(ethPop);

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
                    ultraToolTipManager1.SetUltraToolTip(cmdPositive, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(cmdName_Ok, Infragistics.Win.ToolTipImage.Info, "", Infragistics.Win.DefaultableBoolean.True));
                    cmdNegative.DialogResult = DialogResult.Cancel;
                    cmdNegative.Text = cmdName_Cancel;
                    ultraToolTipManager1.SetUltraToolTip(cmdNegative, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(cmdName_Cancel, Infragistics.Win.ToolTipImage.Info, "", Infragistics.Win.DefaultableBoolean.True));
                }
            }
            catch (Exception exc)
            {
                Rc = GigaTouchGlobal.WriteException(exc);
            }
            return Rc;
        }

        /// <summary>
        /// Shows options grouped in tabs, one tab per inner list. The panel is sized for the tab
        /// with the most rows, which is found before any editor is closed.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowTabbedOptions(string pTitle, string pInstructions, List<Int32> pIds, List<String> pOriginalMessages, string pDefaultLanguageName, List<List<GigaTouch.DoubleStringAndBool>> pBoolOptions, List<List<GigaTouch.BannerMessage>> pTextOptions, bool useOptionBoxes, List<List<Image>> pBoolIcons, List<List<Image>> pTextIcons, List<string> pHighlightedOptionKey)
        {
            GigaTouchGlobal.RetCodes Rc = GigaTouchGlobal.RetCodes.Ok;
            autosizeForm = FormSizeMode.custom;
            // maxCount keeps the largest per-tab row count and stays 0 when both option lists are
            // null.
            Int32 maxCount = 0;
            this.Text = "";
            this.Text = pTitle;
            
            try
            {
                // evaluate maximum element count for options
                if (pBoolOptions != null && pTextOptions == null)
                {
                    for (int i = 0; i < pBoolOptions.Count; i++)
                    {
                        if (pBoolOptions[i].Count > maxCount)
                        {
                            maxCount = pBoolOptions[i].Count;
                        }
                    }
                }
                // Only text options: the same scan runs over the text lists.
                if (pTextOptions != null && pBoolOptions == null)
                {
                    for (int i = 0; i < pTextOptions.Count; i++)
                    {
                        if (pTextOptions[i].Count > maxCount)
                        {
                            maxCount = pTextOptions[i].Count;
                        }
                    }
                }
                // Both lists present: rows are summed per tab, indexed by the text list.
                // pBoolOptions must have at least as many entries as pTextOptions, and no inner
                // list may be null; otherwise the exception is routed to WriteException. For
                // example, text counts [2,4] and bool counts [3,1] give sums 5 and 5, so maxCount
                // is 5.
                if (pTextOptions != null && pBoolOptions != null)
                {
                    for (int i = 0; i < pTextOptions.Count; i++)
                    {
                        if ((pTextOptions[i].Count + pBoolOptions[i].Count) > maxCount)
                        {
                            maxCount = pTextOptions[i].Count + pBoolOptions[i].Count;
                        }
                    }
                }
                
                CloseEditorsAndSaveResults(false);

                // The first argument is the constant 60, and the second is maxCount*33 + 36 +
                // standardPnlWidth. With maxCount 5 the second argument is 165 + 36 +
                // standardPnlWidth.
                ResizePnlBoard(60, maxCount * 33 + 6 + 5 + 25 + standardPnlWidth);

                // create the custom control
                tabPop = new TabbedOptionsPopup();
                // The per-tab ids, original messages, icons and highlighted keys are forwarded as
                // parallel lists. Only the option lists are read in this method.
                Rc = tabPop.Init(pInstructions, pIds, pOriginalMessages, pDefaultLanguageName, pBoolOptions, pTextOptions, useOptionBoxes, pBoolIcons, pTextIcons, pHighlightedOptionKey);
                if (Rc == GigaTouchGlobal.RetCodes.Ok)
                {
                    // add control to the panel
                    tabPop.Dock = DockStyle.Fill;
                    pnlBoard.Controls.Add(tabPop);
                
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
                    ultraToolTipManager1.SetUltraToolTip(cmdPositive, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(cmdName_Ok, Infragistics.Win.ToolTipImage.Info, "", Infragistics.Win.DefaultableBoolean.True));
                    cmdNegative.DialogResult = DialogResult.Cancel;
                    cmdNegative.Text = cmdName_Cancel;
                    ultraToolTipManager1.SetUltraToolTip(cmdNegative, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(cmdName_Cancel, Infragistics.Win.ToolTipImage.Info, "", Infragistics.Win.DefaultableBoolean.True));
                }
            }
            catch (Exception exc)
            {
                Rc = GigaTouchGlobal.WriteException(exc);
            }
            return Rc;
        }

        /// <summary>
        /// Opens a package browser at initialPath/initialName in the big size mode, with OK and
        /// Cancel.
        /// </summary>
        public GigaTouchGlobal.RetCodes BrowseForPackage(string pInstructions, string initialPath, string initialName)
		{
			GigaTouchGlobal.RetCodes Rc = GigaTouchGlobal.RetCodes.Ok;
            autosizeForm = FormSizeMode.bigSize;
            this.Text = "";
            
            try
			{
				CloseEditorsAndSaveResults(false);

                // The parameterless overload is used here, matching the bigSize mode set above.
                ResizePnlBoard();

                // create the custom control
                pabPop = new PackagesBrowserPopup();
                // A double-clicked item is handled by cmdPositive_Click, the same handler name as
                // the OK button's. The subscription is made before Init runs.
                pabPop.ItemDoubleClicked += new EventHandler<EventArgs>(cmdPositive_Click);
                Rc = pabPop.Init(pInstructions, initialPath, initialName);
                if (Rc == GigaTouchGlobal.RetCodes.Ok)
                {
                    // add control to the panel
                    pabPop.Dock = DockStyle.Fill;
                    pnlBoard.Controls.Add(pabPop);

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
                    ultraToolTipManager1.SetUltraToolTip(cmdPositive, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(cmdName_Ok, Infragistics.Win.ToolTipImage.Info, "", Infragistics.Win.DefaultableBoolean.True));
                    cmdNegative.DialogResult = DialogResult.Cancel;
                    cmdNegative.Text = cmdName_Cancel;
                    ultraToolTipManager1.SetUltraToolTip(cmdNegative, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(cmdName_Cancel, Infragistics.Win.ToolTipImage.Info, "", Infragistics.Win.DefaultableBoolean.True));
                }
            }
            catch (Exception exc)
            {
                Rc = GigaTouchGlobal.WriteException(exc);
            }
            return Rc;
        }

        /// <summary>
        /// Opens the same PackagesBrowserPopup in a mode that also receives a DataSet, a flag for
        /// checking names and adding nodes, and a form that owns any messages. The control can also
        /// enable or disable popup commands.
        /// </summary>
        public GigaTouchGlobal.RetCodes BrowseForMMI(string pInstructions, string initialPath, string initialName, DataSet pDs, bool checkNameAndAddNode, System.Windows.Forms.Form pOwnerForMessages)
        {
            GigaTouchGlobal.RetCodes Rc = GigaTouchGlobal.RetCodes.Ok;
            autosizeForm = FormSizeMode.bigSize;
            this.Text = "";
            
            try
            {
                CloseEditorsAndSaveResults(false);

                ResizePnlBoard();
                
                // create the custom control
                pabPop = new PackagesBrowserPopup();
                pabPop.ItemDoubleClicked += new EventHandler<EventArgs>(cmdPositive_Click);
                // The control's EnablePopupCommand event is wired to this form's
                // EnablePopupCommand method, so the browser can change the command buttons while
                // it is open.
                pabPop.EnablePopupCommand += new EventHandler<EnablePopupCommandEventArgs>(EnablePopupCommand);
                // This Init overload takes six arguments, unlike BrowseForPackage's three.
                Rc = pabPop.Init(pInstructions, initialPath, initialName, pDs, checkNameAndAddNode, pOwnerForMessages);
                if (Rc == GigaTouchGlobal.RetCodes.Ok)
                {
                    // add control to the panel
                    pabPop.Dock = DockStyle.Fill;
                    pnlBoard.Controls.Add(pabPop);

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
                    ultraToolTipManager1.SetUltraToolTip(cmdPositive, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(cmdName_Ok, Infragistics.Win.ToolTipImage.Info, "", Infragistics.Win.DefaultableBoolean.True));
                    cmdNegative.DialogResult = DialogResult.Cancel;
                    cmdNegative.Text = cmdName_Cancel;
                    ultraToolTipManager1.SetUltraToolTip(cmdNegative, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(cmdName_Cancel, Infragistics.Win.ToolTipImage.Info, "", Infragistics.Win.DefaultableBoolean.True));
                }
            }
            catch (Exception exc)
            {
                Rc = GigaTouchGlobal.WriteException(exc);
            }
            return Rc;
        }

        /// <summary>
        /// Shows a choice of playlist source whose options depend on the four flags. Picking a
        /// source in the control acts as confirmation, so no OK button is shown. pOwner is accepted
        /// but not read here.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowPlaylistFileSourceChoice(Form pOwner, string pTitle, string pInstructions, bool pStandby, bool pDisabled, bool pRotation, bool pDirect)
        {
            GigaTouchGlobal.RetCodes Rc = GigaTouchGlobal.RetCodes.Ok;
            autosizeForm = FormSizeMode.custom;
            this.Text = "";
            this.Text = pTitle;

            try
            {
                CloseEditorsAndSaveResults(false);
                
                // Fixed width 380 and the standard panel height.
                ResizePnlBoard(380, standardPnlHeight);

                // create the custom control
                pscPop = new PlaylistSourceChoicePopup();
                Rc = pscPop.Init(pInstructions, pStandby, pDisabled, pRotation, pDirect);
                if (Rc == GigaTouchGlobal.RetCodes.Ok)
                {
                    // add control to the panel
                    pscPop.Dock = DockStyle.Fill;
                    // SourceChosen is subscribed only after Init succeeds, unlike the browser
                    // methods, which subscribe before Init.
                    pscPop.SourceChosen += new EventHandler<EventArgs>(cmdPositive_Click);
                    pnlBoard.Controls.Add(pscPop);

                    cmdForce.Visible = false;
                    // cmdPositive is hidden, and its DialogResult and text are not set here, so
                    // the only visible button is Cancel on cmdNegative.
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
                    ultraToolTipManager1.SetUltraToolTip(cmdNegative, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(cmdName_Cancel, Infragistics.Win.ToolTipImage.Info, "", Infragistics.Win.DefaultableBoolean.True));
                }
            }
            catch (Exception exc)
            {
                Rc = GigaTouchGlobal.WriteException(exc);
            }
            return Rc;
        }

        /// <summary>
        /// Shows a language picker for a playlist step, filled from pLanguageTable, with OK and
        /// Cancel. pOwner is not read.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowPlaylistStepLanguageSelection(System.Windows.Forms.Form pOwner, DataTable pLanguageTable)
        {
            GigaTouchGlobal.RetCodes Rc = GigaTouchGlobal.RetCodes.Ok;
            autosizeForm = FormSizeMode.custom;
            this.Text = "";
            // The caption comes from LocalizationManager under a fixed key instead of a
            // caller-supplied title.
            this.Text = LocalizationManager.GetString("cmdName_Playlist_SetLanguage");

            try
            {
                CloseEditorsAndSaveResults(false);

                // standardPnlHeight is passed as the first argument and 80 as the second.
                ResizePnlBoard(standardPnlHeight, 80);

                // create the custom control
                pslPop = new PlaylistStepLanguageSelectionPopup();
                // Init receives only the language table; the control holds the selection.
                Rc = pslPop.Init(pLanguageTable);
                if (Rc == GigaTouchGlobal.RetCodes.Ok)
                {
                    // add control to the panel
                    pslPop.Dock = DockStyle.Fill;
                    pnlBoard.Controls.Add(pslPop);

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
                    ultraToolTipManager1.SetUltraToolTip(cmdPositive, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(cmdName_Ok, Infragistics.Win.ToolTipImage.Info, "", Infragistics.Win.DefaultableBoolean.True));
                    cmdNegative.DialogResult = DialogResult.Cancel;
                    cmdNegative.Text = cmdName_Cancel;
                    ultraToolTipManager1.SetUltraToolTip(cmdNegative, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(cmdName_Cancel, Infragistics.Win.ToolTipImage.Info, "", Infragistics.Win.DefaultableBoolean.True));
                }
            }
            catch (Exception exc)
            {
                Rc = GigaTouchGlobal.WriteException(exc);
            }
            return Rc;
        }

        /// <summary>
        /// Same layout and caption as ShowPlaylistStepLanguageSelection, but uses a picture control
        /// that also receives the id of the picture shown first.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowPictureLanguageSelection(System.Windows.Forms.Form pOwner, DataTable pLanguageTable, Int32 pInitialPictureId)
        {
            GigaTouchGlobal.RetCodes Rc = GigaTouchGlobal.RetCodes.Ok;
            autosizeForm = FormSizeMode.custom;
            this.Text = "";
            this.Text = LocalizationManager.GetString("cmdName_Playlist_SetLanguage");

            try
            {
                CloseEditorsAndSaveResults(false);

                ResizePnlBoard(standardPnlHeight, 80);

                // create the custom control
                plsPop = new PictureLanguageSelectionPopup();
                // pInitialPictureId is forwarded unchanged to the control's Init.
                Rc = plsPop.Init(pLanguageTable, pInitialPictureId);
                if (Rc == GigaTouchGlobal.RetCodes.Ok)
                {
                    // add control to the panel
                    plsPop.Dock = DockStyle.Fill;
                    pnlBoard.Controls.Add(plsPop);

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
                    ultraToolTipManager1.SetUltraToolTip(cmdPositive, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(cmdName_Ok, Infragistics.Win.ToolTipImage.Info, "", Infragistics.Win.DefaultableBoolean.True));
                    cmdNegative.DialogResult = DialogResult.Cancel;
                    cmdNegative.Text = cmdName_Cancel;
                    ultraToolTipManager1.SetUltraToolTip(cmdNegative, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(cmdName_Cancel, Infragistics.Win.ToolTipImage.Info, "", Infragistics.Win.DefaultableBoolean.True));
                }
            }
            catch (Exception exc)
            {
                Rc = GigaTouchGlobal.WriteException(exc);
            }
            return Rc;
        }

        /// <summary>
        /// Shows a playlist file picker 740 wide at bigPnlHeight, filtered by playlist type and by
        /// whether videos and pictures are allowed. OK is enabled only while the control has a
        /// result.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowPlaylistFileGet(System.Windows.Forms.Form pOwner, string pTitle, string pInstructions, GigaTouch.Editors.editorPlaylists.PlaylistType pPlaylistType, Boolean pAllowVideos, Boolean pAllowPictures)
        {
            GigaTouchGlobal.RetCodes Rc = GigaTouchGlobal.RetCodes.Ok;
            autosizeForm = FormSizeMode.custom;
            this.Text = "";
            this.Text = pTitle;

            try
            {
                CloseEditorsAndSaveResults(false);

                ResizePnlBoard(740, bigPnlHeight);

                // create the custom control
                pfgPop = new PlaylistFileGetPopup();
                // The type and the two allow flags go only to the control; this method does not
                // read them.
                Rc = pfgPop.Init(pInstructions, pPlaylistType, pAllowVideos, pAllowPictures);
                if (Rc == GigaTouchGlobal.RetCodes.Ok)
                {
                    // add control to the panel
                    pfgPop.Dock = DockStyle.Fill;
                    // Subscribing to EnablePopupCommand lets the control switch command buttons as
                    // its selection changes after this method returns.
                    pfgPop.EnablePopupCommand += new EventHandler<EnablePopupCommandEventArgs>(EnablePopupCommand);
                    // OK starts enabled only if ResultContent is already non-null right after
                    // Init, for example when Init has preselected a file; otherwise it waits for
                    // the control to enable it.
                    cmdPositive.Enabled = (pfgPop.ResultContent != null);
                    pnlBoard.Controls.Add(pfgPop);

                    cmdForce.Visible = false;
                    cmdPositive.Visible = true;
                    cmdCancel.Visible = false;
                    cmdNegative.Visible = true;
                    cmdRetry.Visible = false;
                    cmdCopyContent.Visible = false;
                    cmdLogLink.Visible = false;
                    cmdCreateLink.Visible = false;
                    cmdCreateCopy.Visible = false;
                    // DialogResult.OK is set even while the button is disabled, so it only takes
                    // effect once the control enables the button.
                    cmdPositive.DialogResult = DialogResult.OK;
                    cmdPositive.Text = cmdName_Ok;
                    ultraToolTipManager1.SetUltraToolTip(cmdPositive, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(cmdName_Ok, Infragistics.Win.ToolTipImage.Info, "", Infragistics.Win.DefaultableBoolean.True));
                    cmdNegative.DialogResult = DialogResult.Cancel;
                    cmdNegative.Text = cmdName_Cancel;
                    ultraToolTipManager1.SetUltraToolTip(cmdNegative, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(cmdName_Cancel, Infragistics.Win.ToolTipImage.Info, "", Infragistics.Win.DefaultableBoolean.True));
                }
            }
            catch (Exception exc)
            {
                Rc = GigaTouchGlobal.WriteException(exc);
            }
            return Rc;
        }

        #endregion
    }
}
