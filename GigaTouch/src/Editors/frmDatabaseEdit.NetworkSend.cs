/*
 * Runs the database editor's promotion and send commands. Toolbar and context-menu handlers call
 * worker methods that return RetCodes. The promotion, time-band, sort and export workers then pass
 * their result through a switch that stays silent for success or cancellation and otherwise turns
 * the code into localized Problem and Solution lines. Those lines collect in the errorMessages
 * form field, which the workers and send handlers share; it is shown through
 * PopupManager.ShowMessagePopup and then set back to null. The send handlers pass a localization
 * key to the public ExportPackageToNetwork, which maps the key to review groups and opens the
 * export review popup. The private overload first checks whether the package is edited, offers to
 * save, and only then offers the package's visible review groups.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using GigaTouch.ReviewPanel;
using GigaTouch.Localization;
using GigaTouch.GTGlobal;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;

namespace GigaTouch.Editors
{
	using RetCodes = GigaTouchGlobal.RetCodes;

	public partial class frmDatabaseEdit : frmGenericEdit
	{
		#region Remove promotions

        /// <summary>
        /// Exceptions go to WriteException so a failing command does not escape the event handler.
        /// The returned code is dropped because RemovePromotion shows its own failures.
        /// </summary>
        private void cmdRemovePromotion_Toolbar(System.Object sender, System.EventArgs e)
        {
            // Passes false for pSkipQuestion, the same value the context-menu handler uses, so
            // both menu paths reach the promotion editor with identical arguments.
            try { RemovePromotion(false); }
            catch (System.Exception ex) { GigaTouchGlobal.WriteException(ex); }
        }

        /// <summary>
        /// Same body as the toolbar handler. The context menu reaches RemovePromotion with false,
        /// and any exception is written by WriteException rather than rethrown from the event.
        /// </summary>
        private void cmdRemovePromotion_ContextMenu(System.Object sender, System.EventArgs e)
        {
            try { RemovePromotion(false); }
            catch (System.Exception ex) { GigaTouchGlobal.WriteException(ex); }
        }

		/// <summary>
		/// Hands removal to the promotion editor, passing pSkipQuestion through, and shows any
		/// failure in a popup titled with the remove command. With no promotion editor nothing
		/// happens and Ok is returned.
		/// </summary>
		private RetCodes RemovePromotion(bool pSkipQuestion)
        {
			// Starting at Ok means that when promEditor is null the switch below takes the silent
			// Ok branch, so no popup appears.
			RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
				// promEditor is a form field that EditTimeband also checks. When it is null, the
				// promotion editor is never called.
				if (promEditor != null)
				{
					// Whatever code the editor returns is fed straight into the switch. Ok and
					// OperationCancelled pass through untouched, and every other code triggers the
					// popup.
					retCode = promEditor.RemovePromotion(pSkipQuestion);
				}
            }
            catch (System.Exception e) { retCode = GigaTouchGlobal.WriteException(e); }
            // OperationCancelled is a user choice, not an error, so no popup is shown.
            switch (retCode)
            {
                // Ok needs no action and is returned unchanged.
                case GigaTouchGlobal.RetCodes.Ok:
                    break;
				// A cancel is returned as OperationCancelled, so callers can tell it apart from
				// both success and a reported failure.
				case GigaTouchGlobal.RetCodes.OperationCancelled:
					break;
                default:
                    // The wait indicator is ended first so it does not stay up while the message
                    // popup is open.
                    GigaTouchGlobal.EndWaiting();
                    // The list is created only when the field is null. If an earlier operation
                    // left lines in it, they appear in this popup before the new ones.
                    if (errorMessages == null)
                        errorMessages = new List<string>();
                    // The Problem line is DefaultString_Problem, then ": ", then the text
                    // RetCodesToString gives for retCode. The Solution line has the same shape and
                    // ends with a newline, which separates it from any block that follows.
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine);
                    // The popup is owned by this form and titled with the localized
                    // cmdName_RemovePromotion string, so the message names the command that
                    // failed.
                    GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_RemovePromotion"), errorMessages, true);
                    // Reset after showing so the next failure starts from an empty list instead of
                    // repeating these lines.
                    errorMessages = null;
                    // Callers receive FailButMessageAlreadyShown so they do not show the same
                    // problem again.
                    retCode = RetCodes.FailButMessageAlreadyShown;
                    // The code returned now differs from the one that caused the failure. The
                    // original code appears only in the popup text.
                    break;
            }
            // After the switch the result can only be Ok, OperationCancelled or
            // FailButMessageAlreadyShown.
            return (retCode);
        }
        #endregion

        #region Edit Timeband

        /// <summary>
        /// Exceptions go to WriteException so a failing command does not escape the event handler.
        /// EditTimeband reports its own failures.
        /// </summary>
        private void cmdEditTimeband_Toolbar(System.Object sender, System.EventArgs e)
        {
            // Takes no arguments, unlike RemovePromotion. The returned code is dropped because
            // EditTimeband shows its own failures.
            try { EditTimeband(); }
            catch (System.Exception ex) { GigaTouchGlobal.WriteException(ex); }
        }

        /// <summary>
        /// Context-menu twin of the toolbar handler. It calls the same method and routes any
        /// exception to WriteException.
        /// </summary>
        private void cmdEditTimeband_ContextMenu(System.Object sender, System.EventArgs e)
        {
            // Any exception that escapes EditTimeband is written and swallowed, so the menu click
            // never throws.
            try { EditTimeband(); }
            catch (System.Exception ex) { GigaTouchGlobal.WriteException(ex); }
        }

        /// <summary>
        /// Asks for the time band in a popup owned by the parent form, then writes it into the
        /// promotion rows. With no promotion editor it does nothing and returns Ok.
        /// </summary>
        private RetCodes EditTimeband()
        {
            // Each later step runs only while retCode is still Ok, so one failure stops the steps
            // after it.
            RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
				if (promEditor != null)
				{
					// retCode is still Ok here. The check keeps this step in the same guarded form
					// as the one that follows.
					if (retCode == RetCodes.Ok)
					{
						// This popup is owned by ParentForm, while the failure popups below pass
						// this form as owner.
						retCode = GTGlobal.PopupManager.ShowEditTimeband(ParentForm);
					}

					// The rows are updated only when the popup returned Ok. A cancelled popup
					// leaves them untouched, and OperationCancelled passes through without a
					// message.
					if (retCode == RetCodes.Ok)
					{
						// The row update's own result replaces the popup's Ok, so a failure while
						// writing the rows reaches the switch and is shown.
						retCode = promEditor.UpdateRowTimebands();
					}
				}
            }
            catch (System.Exception e) { retCode = GigaTouchGlobal.WriteException(e); }
            // Cancel is silent. Anything else ends the wait indicator, is shown once and is
            // returned as FailButMessageAlreadyShown.
            switch (retCode)
            {
                // Success is returned unchanged.
                case GigaTouchGlobal.RetCodes.Ok:
                    break;
				// A cancelled time-band popup is returned silently as OperationCancelled.
				case GigaTouchGlobal.RetCodes.OperationCancelled:
					break;
                default:
                    // Same failure handling as RemovePromotion. Only the popup title key differs.
                    GigaTouchGlobal.EndWaiting();
                    if (errorMessages == null)
                        errorMessages = new List<string>();
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine);
                    // The title comes from the cmdName_EditTimeband key.
                    GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_EditTimeband"), errorMessages, true);
                    // Set back to null so a later failure starts with an empty list.
                    errorMessages = null;
                    retCode = RetCodes.FailButMessageAlreadyShown;
                    break;
            }
            // Returns Ok, OperationCancelled or FailButMessageAlreadyShown, and no other code.
            return (retCode);
        }
        #endregion

        #region Sort promotion

        /// <summary>
        /// Passes false for pSkipQuestion. The result is dropped because SortPromotion reports
        /// failures itself.
        /// </summary>
        private void cmdSortPromotion_Toolbar(System.Object sender, System.EventArgs e)
        {
            // Exceptions are written and swallowed so the toolbar click does not throw.
            try { SortPromotion(false); }
            catch (System.Exception ex) { GigaTouchGlobal.WriteException(ex); }
        }

        /// <summary>
        /// Context-menu twin of the sort toolbar handler, with the same argument and the same
        /// exception handling.
        /// </summary>
        private void cmdSortPromotion_ContextMenu(System.Object sender, System.EventArgs e)
        {
            try { SortPromotion(false); }
            catch (System.Exception ex) { GigaTouchGlobal.WriteException(ex); }
        }

		/// <summary>
		/// Uses the same result mapping as RemovePromotion: silent for Ok and OperationCancelled,
		/// and a popup followed by FailButMessageAlreadyShown for anything else.
		/// </summary>
		private RetCodes SortPromotion(bool pSkipQuestion)
        {
			RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
            }
            catch (System.Exception e) { retCode = GigaTouchGlobal.WriteException(e); }
            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;
				case GigaTouchGlobal.RetCodes.OperationCancelled:
					break;
                default:
                    // The wait indicator is ended before the message popup opens, as in the other
                    // promotion commands.
                    GigaTouchGlobal.EndWaiting();
                    if (errorMessages == null)
                        errorMessages = new List<string>();
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine);
                    // Failures are titled with the cmdName_SortPromotions key. That key is plural,
                    // unlike the method name.
                    GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SortPromotions"), errorMessages, true);
                    errorMessages = null;
                    retCode = RetCodes.FailButMessageAlreadyShown;
                    break;
            }
            // As with the other promotion commands, the caller gets back Ok, OperationCancelled or
            // FailButMessageAlreadyShown.
            return (retCode);
        }
        #endregion

        #region Export package

        /// <summary>
        /// Export Package
        /// </summary>
        public RetCodes ExportPackageToNetwork(string pSpecificExport)
        {
            // Starts as Ok. Only ShowReviewPopup or an exception caught below changes it.
            RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // Cleared first so that lines left by an earlier operation are not shown together
                // with this export's problems.
                errorMessages = null;
                // The keys are the same localization keys that the send handlers pass in and use
                // as popup titles. Each key selects the review groups offered for export.
                switch(pSpecificExport)
                {
                    // Each single-group key gives the review popup exactly one group. For example,
                    // cmdName_ProductSendProductSelectionPictures offers only
                    // ProductSelectionPictures.
                    case "cmdName_ProductSendProductSelectionPictures":
                        retCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, ReviewManager.ReviewGroupType.ProductSelectionPictures);
                        break;
                    // Info pictures alone: the popup offers only the ProductInfoPictures group.
                    case "cmdName_ProductSendProductInfoPictures":
                        retCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, ReviewManager.ReviewGroupType.ProductInfoPictures);
                        break;
                    // Product settings alone, without either kind of picture.
                    case "cmdName_ProductSendProductSettings":
                        retCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, ReviewManager.ReviewGroupType.ProductSettings);
                        break;
                    case "cmdName_ProductSendProducts":
                        // A combined command passes several groups at once. For example, sending
                        // products offers selection pictures, info pictures and product settings
                        // together.
                        retCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, new List<ReviewManager.ReviewGroupType>() { ReviewManager.ReviewGroupType.ProductSelectionPictures, ReviewManager.ReviewGroupType.ProductInfoPictures, ReviewManager.ReviewGroupType.ProductSettings });
                        break;
                    // Category pictures alone: the popup offers one group, CategoryPictures.
                    case "cmdName_CategorySendCategoryPictures":
                        retCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, ReviewManager.ReviewGroupType.CategoryPictures);
                        break;
                    // Category settings alone, without pictures.
                    case "cmdName_CategorySendCategorySettings":
                        retCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, ReviewManager.ReviewGroupType.CategorySettings);
                        break;
                    // Both category groups, pictures first and then settings, in the order of the
                    // list literal.
                    case "cmdName_CategorySendCategories":
                        retCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, new List<ReviewManager.ReviewGroupType>() { ReviewManager.ReviewGroupType.CategoryPictures, ReviewManager.ReviewGroupType.CategorySettings });
                        break;
                    // Promotion pictures alone.
                    case "cmdName_PromotionSendPromotionPictures":
                        retCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, ReviewManager.ReviewGroupType.PromotionPictures);
                        break;
                    // Promotion settings alone.
                    case "cmdName_PromotionSendPromotionSettings":
                        retCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, ReviewManager.ReviewGroupType.PromotionSettings);
                        break;
                    // Both promotion groups, pictures before settings, following the same pattern
                    // as the combined category command.
                    case "cmdName_PromotionSendPromotions":
                        retCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, new List<ReviewManager.ReviewGroupType>() { ReviewManager.ReviewGroupType.PromotionPictures, ReviewManager.ReviewGroupType.PromotionSettings });
                        break;
                    case "cmdName_SendAllEdited":
                        // Sending everything edited passes no group list at all.
                        retCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export);
                        break;
                    // Because the default repeats the send-all call, a key missing from this
                    // switch still opens the review popup instead of failing.
                    default:
                        // An unknown key falls back to the same call as sending all edited items.
                        retCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export);
                        break;
                }
                
            }
            catch (System.Exception e) { retCode = GigaTouchGlobal.WriteException(e); }
            // FailButTraced is what this method returns after showing its own popup, so it is not
            // reported twice. OperationCancelled is the user's choice and shows nothing.
            switch (retCode)
            {
                // Success from the review popup is returned as is.
                case GigaTouchGlobal.RetCodes.Ok:
                    break;
				// FailButTraced passes silently here, so a FailButTraced coming back from
				// ShowReviewPopup is not shown again either.
				case GigaTouchGlobal.RetCodes.FailButTraced:
					break;
				// A cancel in the review popup returns OperationCancelled without a message.
				case GigaTouchGlobal.RetCodes.OperationCancelled:
					break;
                default:
                    // Deny gets no popup. Any other code is shown once under the package-save
                    // title and is then returned as FailButTraced.
                    if (retCode != RetCodes.Deny)
                    {
                        // errorMessages was cleared when the method began, so the list is rebuilt
                        // here from this failure's code.
                        if (errorMessages == null)
                            errorMessages = new List<string>();
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine);
                        // The title is the cmdName_PackageSave key, not the key of the send
                        // command that was passed in.
                        retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PackageSave"), errorMessages, true);
                        retCode = RetCodes.FailButTraced;
                        errorMessages = null;
                    }
                    break;
            }
            // Returns only Ok, OperationCancelled, Deny or FailButTraced. Every other code has
            // been shown and replaced by FailButTraced.
            return (retCode);
        }

        /// <summary>
        /// Export Package
        /// </summary>
        private RetCodes ExportPackageToNetwork()
        {
            RetCodes retCode = RetCodes.Fail;
			// Stays null unless the export goes ahead. It is filled only on the Ok or Allow path.
			List<ReviewManager.ReviewGroupType> availableReviewGroups = null;
            // Receives the button the user pressed through the out argument. It stays None until
            // the question popup runs.
            DialogResult resultSaveAdviseAnswer = DialogResult.None;

            try
            {
                // Both suspend calls come before the edited check, so they are already in effect
                // during the question, the save and the review popup.
                GigaTouchGlobal.SuspendeFeeding();
                GigaTouchGlobal.SuspendeTiming();

                // An edited package is marked Deny until the user answers. Only a successful save
                // or an explicit No turns it into Allow and lets the export go on.
                retCode = (GigaTouchGlobal.CurrentPackage.CheckIfEdited() == true) ? RetCodes.Deny : RetCodes.Allow;
                if (retCode == RetCodes.Deny)
                {
                    // The question text joins two localized strings as first + ". " + second +
                    // "?". The returned code tells whether the popup itself worked; the button the
                    // user chose arrives separately in resultSaveAdviseAnswer.
                    retCode = GTGlobal.PopupManager.ShowQuestionPopup(this, LocalizationManager.GetString("DatabaseEdited") + ". " + LocalizationManager.GetString("AskSaveBeforeExport") + "?", GigaTouchGlobal.PopupButtons.YesNoCancel, out resultSaveAdviseAnswer);
                    switch (retCode)
                    {
                        case RetCodes.Ok:
                            // The answer is read only when the popup returned Ok. An answer other
                            // than Yes, No or Cancel leaves retCode at Ok, and the review step
                            // still runs.
                            switch (resultSaveAdviseAnswer)
                            {
                                case DialogResult.Yes:
                                    // The save's own code decides what happens next. Ok and
                                    // SaveUnnecessary both become Allow.
                                    retCode = SavePackage();
                                    // SaveUnnecessary counts as success, because nothing was left
                                    // to save and the package can be sent as it is.
                                    if ((retCode == GigaTouchGlobal.RetCodes.Ok) || (retCode == GigaTouchGlobal.RetCodes.SaveUnnecessary))
                                    {
                                        // Allow lets the review step below run, just as Ok would.
                                        retCode = GigaTouchGlobal.RetCodes.Allow;
                                    }
                                    else
                                    {
                                        // FailButTraced means the save already reported its
                                        // problem, so no second message list is built. Either way
                                        // the export is denied.
                                        if (retCode != RetCodes.FailButTraced)
                                        {
                                            // A new list replaces any lines already in the field
                                            // rather than adding to them.
                                            errorMessages = new List<string>();
                                            // The final switch adds nothing for Deny, and
                                            // errorMessages is not cleared in this method, so
                                            // these lines are left for whoever shows the list.
                                            errorMessages.Add(LocalizationManager.GetString("DatabaseSaveProblems") + ". " + LocalizationManager.GetString("ExitDenied") + "." + System.Environment.NewLine);
                                            errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                                            errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine);
                                        }
                                        // After a failed save the export stops here. Deny skips
                                        // the review popup.
                                        retCode = RetCodes.Deny;
                                    }
                                    break;
                                case DialogResult.No:
                                    // retCode is still Ok inside this branch, so answering No
                                    // always becomes Allow, and the package is sent without
                                    // saving.
                                    if (retCode == RetCodes.Ok)
                                        retCode = GigaTouchGlobal.RetCodes.Allow;
                                    break;
                                case DialogResult.Cancel:
                                    // Cancel denies the export without queuing any message lines.
                                    retCode = RetCodes.Deny;
                                    break;
                            }
                            break;
                        // Covers any failure of the question popup itself. It is reported like a
                        // failed save, and the export is denied.
                        default:
                            // A FailButTraced from the question popup gets no lines, because it
                            // was already reported.
                            if (retCode != RetCodes.FailButTraced)
                            {
                                // The same three lines as a failed save. The first line speaks of
                                // save problems even though the question popup is what failed.
                                errorMessages = new List<string>();
                                errorMessages.Add(LocalizationManager.GetString("DatabaseSaveProblems") + ". " + LocalizationManager.GetString("ExitDenied") + "." + System.Environment.NewLine);
                                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine);
                            }
                            // Any failure of the question popup ends in Deny, so the review step
                            // is skipped.
                            retCode = RetCodes.Deny;
                            break;
                    }
                }

                // Ok or Allow means either no question was needed or the user chose to go on. Deny
                // skips the review popup.
                if ((retCode == RetCodes.Ok) || (retCode == RetCodes.Allow))
                {
					// The review popup gets only the groups the review package currently shows, in
					// their listed order. With no visible group the list is empty.
					availableReviewGroups = new List<ReviewManager.ReviewGroupType>();
				    // VisibleGroups is read again on each pass and indexed by i. For example,
				    // visible groups CategoryPictures then PromotionSettings give a two-item list
				    // in that order.
				    for (int i = 0; i < (GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups).Count; i++)
				    {
				    	// Only each group's Type is passed on, not the group object.
				    	availableReviewGroups.Add((GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups)[i].Type);
				    }

                    // The review popup's result replaces Allow. Its Ok, FailButTraced and
                    // OperationCancelled codes pass through the switch below without adding lines.
                    retCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, availableReviewGroups);
                }
            }
            catch (System.Exception e) { retCode = GigaTouchGlobal.WriteException(e); }
            // Deny comes from a cancel or from a failed save whose lines were built above, so it
            // adds nothing here. Any other failure appends its problem and solution lines to
            // errorMessages.
            switch (retCode)
            {
                // Success adds no lines.
                case GigaTouchGlobal.RetCodes.Ok:
                    break;
                // FailButTraced adds no lines, because the problem was already reported.
                case GigaTouchGlobal.RetCodes.FailButTraced:
                    break;
				// A cancel in the review popup adds no lines.
				case GigaTouchGlobal.RetCodes.OperationCancelled:
					break;
                default:
                    // Deny leaves errorMessages as it was. After a failed save it still holds the
                    // lines queued above, and after Cancel it is unchanged.
                    if (retCode != RetCodes.Deny)
                    {
                        // This method never shows a popup. The appended lines stay in the field
                        // until a later ShowMessagePopup call displays them.
                        if (errorMessages == null)
                            errorMessages = new List<string>();
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine);
                    }
                    break;
            }
            // This runs after the catch as well, so the wait indicator is ended even when the
            // export threw.
            GigaTouchGlobal.EndWaiting();
            // Returns Ok, OperationCancelled, FailButTraced or Deny, or any other failure code.
            // Those other codes come with two lines added to errorMessages.
            return (retCode);
        }


		public void SendEdited_Toolbar(System.Object sender, System.EventArgs e)
        {
            // The result is not checked here. The overload shows a popup itself for any failure
            // other than Deny.
            ExportPackageToNetwork("cmdName_SendAllEdited");
        }

        /// <summary>
        /// Context-menu twin of SendEdited_Toolbar. It passes the same key and also ignores the
        /// result.
        /// </summary>
        public void SendEdited_Context(System.Object sender, System.EventArgs e)
        {
			ExportPackageToNetwork("cmdName_SendAllEdited");
        }

        /// <summary>
        /// The toolbar and context-menu handlers of each send command share this shape. Only the
        /// key passed on differs between commands.
        /// </summary>
        public void SendProducts_Toolbar(System.Object sender, System.EventArgs e)
        {
            // Ok at the start lets the guarded export call run.
            RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (retCode == RetCodes.Ok)
                {
                    // The same key is used below as the popup title, so the message names the
                    // command that was clicked.
                    retCode = ExportPackageToNetwork("cmdName_ProductSendProducts");
                }
                // No popup for Ok, a cancel or FailButMessageAlreadyShown. Any other result shows
                // the collected errorMessages under the command's title and then clears the list.
                switch (retCode)
                {
                    // Success shows nothing.
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    // A cancel shows nothing.
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    // FailButMessageAlreadyShown is skipped so a problem already displayed is not
                    // shown twice.
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // Any result not listed above reaches this branch and shows the current
                        // errorMessages under the command's localized title.
                        retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductSendProducts"), errorMessages, true);
                        retCode = RetCodes.FailButMessageAlreadyShown;
                        // Cleared so the next command starts from an empty list.
                        errorMessages = null;
                        break;
                }
            }
            catch (System.Exception ex) { GigaTouchGlobal.WriteException(ex); }
        }

        /// <summary>
        /// Same flow as SendProducts_Toolbar. It offers selection pictures, info pictures and
        /// product settings together.
        /// </summary>
        public void SendProducts_Context(System.Object sender, System.EventArgs e)
        {
            RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (retCode == RetCodes.Ok)
                {
                    // The key is the same one the toolbar handler passes, so both paths offer the
                    // same three product groups.
                    retCode = ExportPackageToNetwork("cmdName_ProductSendProducts");
                }
                switch (retCode)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductSendProducts"), errorMessages, true);
                        retCode = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (System.Exception ex) { GigaTouchGlobal.WriteException(ex); }
        }
        /// <summary>
        /// Sends only product selection pictures. The key maps to the single
        /// ProductSelectionPictures group.
        /// </summary>
        public void SendProductSelectionPictures_Toolbar(System.Object sender, System.EventArgs e)
        {
            RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (retCode == RetCodes.Ok)
                {
                    // The key is reused as the popup title in the default branch below.
                    retCode = ExportPackageToNetwork("cmdName_ProductSendProductSelectionPictures");
                }
                switch (retCode)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // Shown only for results other than Ok, a cancel or
                        // FailButMessageAlreadyShown. The field is then cleared.
                        retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductSendProductSelectionPictures"), errorMessages, true);
                        retCode = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (System.Exception ex) { GigaTouchGlobal.WriteException(ex); }
        }

        /// <summary>
        /// Context-menu twin of the selection-pictures toolbar handler, with the same key and
        /// title.
        /// </summary>
        public void SendProductSelectionPictures_Context(System.Object sender, System.EventArgs e)
        {
            RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (retCode == RetCodes.Ok)
                {
                    retCode = ExportPackageToNetwork("cmdName_ProductSendProductSelectionPictures");
                }
                switch (retCode)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductSendProductSelectionPictures"), errorMessages, true);
                        retCode = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (System.Exception ex) { GigaTouchGlobal.WriteException(ex); }
        }

        /// <summary>
        /// Sends only product info pictures, through the single ProductInfoPictures group.
        /// </summary>
        public void SendProductInfoPictures_Toolbar(System.Object sender, System.EventArgs e)
        {
            RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (retCode == RetCodes.Ok)
                {
                    retCode = ExportPackageToNetwork("cmdName_ProductSendProductInfoPictures");
                }
                switch (retCode)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // Titled with the info-pictures key that was passed to the export.
                        retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductSendProductInfoPictures"), errorMessages, true);
                        retCode = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (System.Exception ex) { GigaTouchGlobal.WriteException(ex); }
        }

        /// <summary>
        /// Context-menu twin of the info-pictures toolbar handler.
        /// </summary>
        public void SendProductInfoPictures_Context(System.Object sender, System.EventArgs e)
        {
            RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (retCode == RetCodes.Ok)
                {
                    retCode = ExportPackageToNetwork("cmdName_ProductSendProductInfoPictures");
                }
                switch (retCode)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductSendProductInfoPictures"), errorMessages, true);
                        retCode = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (System.Exception ex) { GigaTouchGlobal.WriteException(ex); }
        }

        /// <summary>
        /// Sends only product settings, through the single ProductSettings group.
        /// </summary>
        public void SendProductSettings_Toolbar(System.Object sender, System.EventArgs e)
        {
            RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (retCode == RetCodes.Ok)
                {
                    retCode = ExportPackageToNetwork("cmdName_ProductSendProductSettings");
                }
                switch (retCode)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // Failures here are titled with cmdName_ProductSendProductSettings.
                        retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductSendProductSettings"), errorMessages, true);
                        retCode = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (System.Exception ex) { GigaTouchGlobal.WriteException(ex); }
        }

        /// <summary>
        /// Context-menu twin of the product-settings toolbar handler.
        /// </summary>
        public void SendProductSettings_Context(System.Object sender, System.EventArgs e)
        {
            RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (retCode == RetCodes.Ok)
                {
                    retCode = ExportPackageToNetwork("cmdName_ProductSendProductSettings");
                }
                switch (retCode)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductSendProductSettings"), errorMessages, true);
                        retCode = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (System.Exception ex) { GigaTouchGlobal.WriteException(ex); }
        }

		/// <summary>
		/// Products are saved before their settings are sent, so nothing is sent after a failed
		/// save. The first result other than Ok is returned.
		/// </summary>
		public RetCodes SendProductsSettings()
		{
			// Ok at the start lets the first guarded step run. Each later step needs every step
			// before it to have returned Ok.
			RetCodes retCode = RetCodes.Ok;
			try
			{
				if (retCode == RetCodes.Ok)
				{
					// A failed save leaves a non-Ok code, which stops the send step below.
					retCode = SaveProducts();
				}
				if (retCode == RetCodes.Ok)
				{
					// Reached only after SaveProducts returned Ok. Its own result becomes the
					// method's result.
					retCode = baseSendProductsSettings();
				}
			}
			catch (System.Exception e)
			{
				// An exception is turned into the code returned by WriteException, so callers
				// always get a RetCodes value instead of an exception.
				retCode = GigaTouchGlobal.WriteException(e);
			}
			// No popup is shown here. The caller receives the raw code and decides how to report
			// it.
			return (retCode);
		}

        /// <summary>
        /// Sends both category groups, pictures and settings, through the combined categories key.
        /// </summary>
        public void SendCategories_Toolbar(System.Object sender, System.EventArgs e)
        {
            RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (retCode == RetCodes.Ok)
                {
                    // The combined key makes the review popup offer CategoryPictures and
                    // CategorySettings together.
                    retCode = ExportPackageToNetwork("cmdName_CategorySendCategories");
                }
                switch (retCode)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_CategorySendCategories"), errorMessages, true);
                        retCode = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (System.Exception ex) { GigaTouchGlobal.WriteException(ex); }
        }

        /// <summary>
        /// Context-menu twin of SendCategories_Toolbar, with the same key and title.
        /// </summary>
        public void SendCategories_Context(System.Object sender, System.EventArgs e)
        {
            RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (retCode == RetCodes.Ok)
                {
                    retCode = ExportPackageToNetwork("cmdName_CategorySendCategories");
                }
                switch (retCode)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_CategorySendCategories"), errorMessages, true);
                        retCode = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (System.Exception ex) { GigaTouchGlobal.WriteException(ex); }
        }

        /// <summary>
        /// Sends only category pictures, through the single CategoryPictures group.
        /// </summary>
        public void SendCategoryPictures_Toolbar(System.Object sender, System.EventArgs e)
        {
            RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (retCode == RetCodes.Ok)
                {
                    retCode = ExportPackageToNetwork("cmdName_CategorySendCategoryPictures");
                }
                switch (retCode)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // Titled with the category-pictures key that was passed to the export.
                        retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_CategorySendCategoryPictures"), errorMessages, true);
                        retCode = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (System.Exception ex) { GigaTouchGlobal.WriteException(ex); }
        }

        /// <summary>
        /// Context-menu twin of the category-pictures toolbar handler.
        /// </summary>
        public void SendCategoryPictures_Context(System.Object sender, System.EventArgs e)
        {
            RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (retCode == RetCodes.Ok)
                {
                    retCode = ExportPackageToNetwork("cmdName_CategorySendCategoryPictures");
                }
                switch (retCode)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_CategorySendCategoryPictures"), errorMessages, true);
                        retCode = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (System.Exception ex) { GigaTouchGlobal.WriteException(ex); }
        }

        /// <summary>
        /// Sends only category settings, through the single CategorySettings group.
        /// </summary>
        public void SendCategorySettings_Toolbar(System.Object sender, System.EventArgs e)
        {
            RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (retCode == RetCodes.Ok)
                {
                    retCode = ExportPackageToNetwork("cmdName_CategorySendCategorySettings");
                }
                switch (retCode)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // Failures are shown under the category-settings title, after which the
                        // list is cleared.
                        retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_CategorySendCategorySettings"), errorMessages, true);
                        retCode = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (System.Exception ex) { GigaTouchGlobal.WriteException(ex); }
        }
        #endregion
	}
}
