/// <summary>
/// Form to edit a MMI.
/// </summary>
namespace GigaTouch.Editors
{
    #region Using Directives
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using Infragistics.Win.UltraWinTree;
    using Infragistics.Win.UltraWinToolbars;
    using Infragistics.Win.UltraWinListView;
    using Infragistics.Win.UltraWinGrid;

    using GigaTouch.GTGlobal;
    using GigaTouch.Package;
    using GigaTouch.XmlConversion;
    using static GigaTouchGlobal;

    using GigaTouch.Localization;
    #endregion
    
    /// <summary>
    /// Form to edit a MMI.
    /// </summary>
    public partial class frmMMIEdit : frmGenericEdit
    {
        #region Implemented Interfaces

        #region IEditor
        /// <summary>
        /// Clean-up before closing.
        /// </summary>
        /// <returns>Ok at the end of the procedure, Fail if fails.</returns>
        public override RetCodes ClosePackage()
        {
            // The starting value is replaced by the edit check before it is read. From there rc
            // carries two kinds of codes: Allow or Deny for the close decision, and Ok or failure
            // codes from the individual steps.
            RetCodes rc = RetCodes.Deny;
            DialogResult userAnswer = DialogResult.None;

            string msg2Notify;
            // Reset so that the popup after the try block shows only messages built during this
            // call. A non-null list later means one of the failure branches below filled it.
            errorMessages = null;

            try
            {
                // Both calls come before the edit check and the question popup, so they run even
                // when the user later cancels the close.
                SuspendeFeeding();
                SuspendeTiming();
                // An edited package yields Deny, which leads to the save question. An unedited
                // package yields Allow and goes straight to teardown without asking.
                rc = CurrentPackage.CheckIfEdited() ? RetCodes.Deny : RetCodes.Allow;

                if (rc == RetCodes.Deny)
                {
                    PopupButtons buttonsToShow = PopupButtons.FlagNo | PopupButtons.FlagYes | PopupButtons.FlagCancel;
                    // The popup's own return code says whether it ran, and userAnswer is read only
                    // when that code is Ok. Any other code goes to the else branch and ends as
                    // Deny.
                    rc = PopupManager.ShowQuestionPopup(this, LocalizationManager.GetString("MMIEdited") + ". " + LocalizationManager.GetString("AskSaveBeforeExit") + "?", buttonsToShow, out userAnswer);

                    if (rc == RetCodes.Ok)
                    {
                        switch (userAnswer)
                        {
                            case DialogResult.Yes:
                                // Saving first means the package is torn down only after its
                                // changes are stored. Ok and SaveUnnecessary both count as a
                                // successful save and become Allow.
                                rc = SavePackage();
                                if (rc == RetCodes.Ok || rc == RetCodes.SaveUnnecessary)
                                {
                                    rc = RetCodes.Allow;
                                    break;
                                }
                                // FailButTraced and OperationCancelled add no messages here. Every
                                // other save code builds a three-line report: a headline, then the
                                // problem and solution texts looked up from the code.
                                switch (rc)
                                {
                                    case RetCodes.FailButTraced:
                                        break;
                                    case RetCodes.OperationCancelled:
                                        break;
                                    default:
                                        {
                                            errorMessages = new List<string>();
                                            msg2Notify = LocalizationManager.GetString("MMISaveProblems") + ". " + LocalizationManager.GetString("ExitDenied") + "." + Environment.NewLine;
                                            errorMessages.Add(msg2Notify);
                                            msg2Notify = GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(rc);

                                            errorMessages.Add(msg2Notify);
                                            msg2Notify = GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(rc) + Environment.NewLine;
                                            errorMessages.Add(msg2Notify);
                                        }
                                        break;
                                }
                                // Any save result that gets here keeps the editor open. The
                                // messages built above, if any, are shown after the try block.
                                rc = RetCodes.Deny;
                                break;
                            case DialogResult.No:
                                // Inside this branch rc is always Ok, because the popup succeeded,
                                // so answering No discards the changes and continues to teardown
                                // as Allow.
                                if (rc != RetCodes.Ok)
                                    break;
                                rc = RetCodes.Allow;
                                break;
                            case DialogResult.Cancel:
                                // Cancel keeps the editor open without showing any message.
                                rc = RetCodes.Deny;
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        // Reached when the question popup itself did not return Ok. FailButTraced
                        // and Deny pass silently, and every other code gets the same three-line
                        // report as a failed save.
                        switch (rc)
                        {
                            case RetCodes.FailButTraced:
                                break;
                            case RetCodes.Deny:
                                break;
                            default:
                                {
                                    errorMessages = new List<string>();
                                    msg2Notify = LocalizationManager.GetString("MMISaveProblems") + ". " + LocalizationManager.GetString("ExitDenied") + "." + Environment.NewLine;
                                    errorMessages.Add(msg2Notify);
                                    msg2Notify = GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(rc);

                                    errorMessages.Add(msg2Notify);
                                    msg2Notify = GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(rc) + Environment.NewLine;
                                    errorMessages.Add(msg2Notify);
                                }
                                break;
                        }
                        // Whatever the popup failure was, closing is refused.
                        rc = RetCodes.Deny;
                    }
                }
                // Only Allow reaches teardown. Deny skips straight to the message popup and the
                // final switch, which returns Deny unchanged.
                if (rc == RetCodes.Allow)
                {
                    // The EndWaiting after the try block closes this wait indicator, and it also
                    // runs after a caught exception.
                    BeginWaiting(LocalizationManager.GetString("cmdName_Close"), LocalizationManager.GetString("ClosingMMI") + "..", false);

                    // This value is immediately replaced by the result of CloseAnimations.
                    rc = RetCodes.Ok;

                    // The teardown steps form a chain, and each step runs only if every earlier
                    // step returned Ok. The first non-Ok code stops the rest, leaves the package
                    // open and leads to the force-close question further down.
                    rc = CloseAnimations();
                    if (rc == RetCodes.Ok)
                    {
                        rc = this.CleanChangedMedia();
                    }

                    if (rc == RetCodes.Ok)
                    {
                        // The RSS feeder is disposed only when the MMI declares an RSS feed. The
                        // date timer below follows the same rule, using HasDateTime.
                        if (CurrentPackage != null && CurrentPackage.MMI.HasRssFeed)
                            rc = DisposeRssFeeder();
                    }

                    if (rc == RetCodes.Ok)
                    {
                        if (CurrentPackage.MMI.HasDateTime)
                            rc = DisposeDateTimer();
                    }

                    if (rc == RetCodes.Ok)
                    {
                        // Layout is suspended while the child editors are cleared and disposed.
                        // ResumeLayout is called only inside the frmMain branch below.
                        this.SuspendLayout();

                        // Each child editor is cleared before it is disposed. A null editor is
                        // skipped, so closing still proceeds when an editor was never created.
                        if (msgEditor != null)
                        {
                            msgEditor.Clear();
                            msgEditor.Dispose();
                        }
                        if (selEditor != null)
                        {
                            selEditor.Clear();
                            selEditor.Dispose();
                        }
                        if (bprEditor != null)
                        {
                            bprEditor.Clear();
                            bprEditor.Dispose();
                        }
                        if (picEditor != null)
                        {
                            // The picture and animation editors also get Unload between Clear and
                            // Dispose.
                            picEditor.Clear();
                            picEditor.Unload();
                            picEditor.Dispose();
                        }
                        if (aniEditor != null)
                        {
                            aniEditor.Clear();
                            aniEditor.Unload();
                            aniEditor.Dispose();
                        }
                        if (scrEditor != null)
                        {
                            // The dock configuration is saved before Clear and Dispose, while the
                            // screen editor still holds its layout.
                            scrEditor.SaveDockConfig();
                            scrEditor.Clear();
                            scrEditor.Dispose();
                        }
                        if (scrList != null)
                        {
                            // The screen list is cleared and unloaded but is not disposed here.
                            scrList.Clear();
                            scrList.Unload();
                        }
                        // Oversize is copied to a field before the package is closed and set to
                        // null, because the force-close path further down reuses this field when
                        // it builds its own RepositoryNode.
                        EditedPackageIsOversized = CurrentPackage.Oversize;
                        // The node is built before Close because it reads FullRepositoryPath from
                        // the package. It is then passed, together with deleteFolderOnClose, to
                        // the main form's CloseMMIEditor.
                        RepositoryNode node = new RepositoryNode(ArchiveObject.Package, CurrentPackage.FullRepositoryPath, "", false, EditedPackageIsOversized);
                        if (CurrentPackage != null)
                        {
                            CurrentPackage.Close();
                        }
                        CurrentPackage = null;
                        GigaTouchGlobal.reviewPanelManager.DisposeReviewPanel();

                        // The parent is matched by the string of its full type name before the
                        // cast to frmMain. With any other parent, or with none, the references
                        // below are not cleared and CloseMMIEditor is not called.
                        if (this.MdiParent != null && this.MdiParent.GetType().FullName == "GigaTouch.frmMain")
                        {
                            // The context menu and the cached last-contexted, last-selected and
                            // last screen variable objects are released before the main form is
                            // asked to close the editor.
                            if (contextMenu != null) contextMenu.Dispose();
                            contextMenu = null;

                            errorMessages = null;

                            lastContextedObject = null;
                            lastSelectedObject = null;
                            lastScreenVariableSet = null;
                            ((frmMain)this.MdiParent).CloseMMIEditor(deleteFolderOnClose, node);
                            this.ResumeLayout();


                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The logged exception's code becomes rc. Because it is neither Ok nor Deny, it
                // leads to the force-close question below.
                rc = WriteException(ex);
            }
            EndWaiting();

            // The list exists only when a failure branch above created it, and an empty list shows
            // no popup.
            if (errorMessages != null)
            {
                if (errorMessages.Count > 0)
                {
                    PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PackageClose"), errorMessages, true);
                }
            }

            // Ok and Deny need no further action. Any other code means a teardown step or an
            // exception stopped the close part way, so the user is asked whether to close anyway.
            switch (rc)
            {
                case RetCodes.Ok:
                    break;
                case RetCodes.Deny:
                    break;
                default:
                    {
                        // Only userAnswer is read afterwards; the popup's return code is
                        // discarded.
                        PopupManager.ShowQuestionPopup(this, LocalizationManager.GetString("AskForceClose") + "?", PopupButtons.FlagYes | PopupButtons.FlagNo, out userAnswer);
                        if (userAnswer == DialogResult.Yes)
                        {
                            // Yes forces Ok, which becomes Allow on return. No leaves the failure
                            // code in rc, and that code is returned to the caller.
                            rc = RetCodes.Ok;
                            if (this.MdiParent != null && this.MdiParent.GetType().FullName == "GigaTouch.frmMain")
                            {
                                if (contextMenu != null)
                                    contextMenu.Dispose();
                                contextMenu = null;

                                errorMessages = null;

                                lastContextedObject = null;
                                lastSelectedObject = null;
                                lastScreenVariableSet = null;

                                // The node stays null when GigaTouchGlobal.CurrentPackage is null.
                                // Otherwise it is built with the oversize flag last stored in
                                // EditedPackageIsOversized.
                                RepositoryNode node = null;
                                if (GigaTouchGlobal.CurrentPackage != null)
                                {
                                    node = new RepositoryNode(ArchiveObject.Package, GigaTouchGlobal.CurrentPackage.FullRepositoryPath, "", false, EditedPackageIsOversized);
                                }
                                ((frmMain)this.MdiParent).CloseMMIEditor(deleteFolderOnClose, node);
                                this.ResumeLayout();
                            }
                        }
                    }
                    break;
            }
            // Cleared on every path, so the next command starts with no leftover messages.
            errorMessages = null;
            // Callers therefore see Allow for a normal or forced close, Deny for a refused close,
            // and any other code for a failure the user chose not to override.
            if (rc == RetCodes.Ok)
                rc = RetCodes.Allow;
            return rc;
        }
        #endregion

        #endregion

        #region Control Events

        /// <summary>
        /// Menu event handler (toolbar).
        /// Choose the language to visualize.
        /// </summary>
        public override void cmdChooseDefaultLanguage_Toolbar(object sender, System.EventArgs e)
        {
            try
            {
                // ChooseDefaultLanguage already shows its own error popup and returns that popup's
                // code. The listed cases need nothing more, and any other code shows errorMessages
                // again under the same title.
                RetCodes status = ChooseDefaultLanguage();
                switch (status)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        status = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_VisualizationLanguage"), errorMessages, true);
                        status = RetCodes.FailButMessageAlreadyShown;
                        // Cleared after showing, so later commands do not display these messages a
                        // second time.
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so the event handler always returns
                // normally.
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Menu event handler (context menu).
        /// Choose the language to visualize.
        /// </summary>
        public override void cmdChooseDefaultLanguage_ContextMenu(object sender, System.EventArgs e)
        {
            try
            {
                // Same flow as the toolbar handler; the two differ only in which UI element raises
                // them.
                RetCodes status = ChooseDefaultLanguage();
                switch (status)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        status = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_VisualizationLanguage"), errorMessages, true);
                        status = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Procedure to choose the language to visualize.
        /// </summary>
        /// <returns>Ok in any case.</returns>
        public override RetCodes ChooseDefaultLanguage()
        {
            RetCodes rc = RetCodes.Ok;

            DialogResult result = DialogResult.None;
            // Passed by ref to the popup. When it comes back true, the chosen language is also
            // stored as the package default and the package is marked edited.
            bool isPosteditingChoice = false;
            try
            {
                // After the popup returns, the language to apply is read from the Active flags in
                // the package's language list.
                rc = PopupManager.ShowLanguageChoosePopup(this, LocalizationManager.GetString("DefaultLanguageInstructions") + ".", false, LocalizationManager.GetString("Active"), "", LocalizationManager.GetString("Language"), LocalizationManager.GetString("SaveDefaultLanguage"), out result, ref isPosteditingChoice);

                if (rc == RetCodes.Ok)
                {
                    
                    // Only OK applies a choice. Any other dialog result is reported as
                    // OperationCancelled, which the final switch lets through silently.
                    if (result == DialogResult.OK)
                    {
                        BeginWaiting(LocalizationManager.GetString("cmdName_VisualizationLanguage"), LocalizationManager.GetString("SettingMMILanguage") + "..", false);
                        
                        // The loop stops at the first active language, so if several are flagged,
                        // only the first in list order is applied.
                        foreach (XmlCommon_Language lang in CurrentPackage.Languages.Languages)
                        {
                            if (lang.Active)
                            {
                                // Views are reloaded only when the active language differs from
                                // the current one. Choosing the current language skips every
                                // reload but can still save it as the default.
                                if (CurrentPackage.CurrentLanguageId != lang.Id)
                                {
                                    CurrentPackage.CurrentLanguageId = lang.Id;
                                    // CurrentLanguageId is set first, so each view reloaded below
                                    // reads the new language.
                                    if (scrEditor != null) scrEditor.SetDefaultLanguageId();

                                    BeginWaiting(LocalizationManager.GetString("cmdName_VisualizationLanguage"), LocalizationManager.GetString("SettingMMILanguage") + "..", false);
                                    if (scrList != null)
                                    {
                                        // A non-Ok result from the preview reload does not stop
                                        // the text reloads that follow. It is carried to the final
                                        // switch, which shows the error popup unless the code is
                                        // one of the listed ones.
                                        rc = scrList.ReloadPreviews();
                                    }

                                    BeginWaiting(LocalizationManager.GetString("cmdName_VisualizationLanguage"), LocalizationManager.GetString("SettingMMILanguage") + "..", false);
                                    if (msgEditor != null)
                                        msgEditor.SetDefaultLanguageId(lang.Id);
                                    // Selection names are reloaded from the MMI's drink name text
                                    // ids and texts.
                                    if (selEditor != null)
                                        selEditor.RealoadSelectionNames(CurrentPackage.MMI.DrinkNameTextIds, CurrentPackage.MMI.DrinkNameTextes);
                                    if (bprEditor != null)
                                        bprEditor.ReloadTexts();

                                    if (picEditor != null)
                                    {
                                        // Language-specific picture names are reloaded only when
                                        // the MMI's structure version supports language pictures.
                                        if (GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(CurrentPackage.MMI.StructureVersion))
                                            picEditor.ReloadLanguageNames();
                                    }
                                    if (GigaTouchGlobal.rssManager != null)
                                    {
                                        // When the global RSS manager exists, it receives the
                                        // MMI's offline messages again after the language change.
                                        GigaTouchGlobal.rssManager.OfflineMessages = CurrentPackage.MMI.RssOfflineMessages;
                                    }
                                }
                                if (isPosteditingChoice)
                                {
                                    CurrentPackage.DefaultLanguageId = lang.Id;
                                    // Marking the package edited means ClosePackage will ask to
                                    // save before closing.
                                    CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.GlobalVariable);
                                }
                                break;
                            }
                        }
                    }
                    else
                    {
                        rc = RetCodes.OperationCancelled;
                    }
                }
            }
            catch (Exception ex)
            {
                // A caught exception's code falls into the default branch of the switch below.
                rc = GigaTouchGlobal.WriteException(ex);
            }

            // This closes the wait indicator, which is opened only when the user confirmed with
            // OK.
            EndWaiting();

            switch (rc)
            {
                case RetCodes.Ok:
                    break;
                case RetCodes.OperationCancelled:
                    break;
                case RetCodes.FailButMessageAlreadyShown:
                    break;

                default:
                    // The method then returns whatever the message popup returns, not the original
                    // failure code.
                    rc = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_VisualizationLanguage"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
            return rc;
        }

        /// <summary>
        /// Menu event handler (toolbar).
        /// Shows the rss feed Settings form.
        /// </summary>
        public void cmdShowRssSettings_Toolbar(object sender, System.EventArgs e)
        {
            try
            {
                // ShowRssSettings reports its own failures with a popup. The cases listed here end
                // quietly, and any other code shows errorMessages again under the RSS settings
                // title.
                RetCodes status = ShowRssSettings();
                switch (status)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        status = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_RssFeedSettings"), errorMessages, true);
                        status = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Menu event handler (context menu).
        /// Shows the rss feed Settings form.
        /// </summary>
        public void cmdShowRssSettings_ContextMenu(object sender, System.EventArgs e)
        {
            try
            {
                // Same flow as the toolbar handler for RSS settings.
                RetCodes status = ShowRssSettings();
                switch (status)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        status = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_RssFeedSettings"), errorMessages, true);
                        status = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Shows the rss settings Form
        /// </summary>
        /// <returns>Ok in any case.</returns>
        private RetCodes ShowRssSettings()
        {
            RssFeedSettings settings = null;
            DialogResult result = DialogResult.None;
            RetCodes status = RetCodes.Ok;

            try
            {
                // The dialog starts from the MMI's current URL, its two refresh times in seconds
                // and its enabled flag.
                settings = new RssFeedSettings(CurrentPackage.MMI.RssUrl, CurrentPackage.MMI.RssFeedRefreshTimeSec, CurrentPackage.MMI.RssItemRefreshTimeSec, CurrentPackage.MMI.RssFeedEnabled);
                // settings is passed by ref, so the values compared below are the ones the popup
                // leaves in it.
                status = PopupManager.ShowRssSettingsPopup(this, LocalizationManager.GetString("RssSettingsTitle"), LocalizationManager.GetString("RssSettingsDescription"), ref settings, out result);
                if ((status == RetCodes.Ok) && (result == DialogResult.OK))
                {
                    // Nothing is written unless at least one of the four values differs.
                    // Confirming unchanged settings therefore neither marks the package edited nor
                    // restarts the feeder.
                    if ((CurrentPackage.MMI.RssUrl != settings.Url || CurrentPackage.MMI.RssFeedRefreshTimeSec != settings.FeedTimeout || CurrentPackage.MMI.RssItemRefreshTimeSec != settings.ItemTimeout || CurrentPackage.MMI.RssFeedEnabled != settings.Mode))
                    {
                        CurrentPackage.MMI.RssUrl = settings.Url;
                        CurrentPackage.MMI.RssFeedRefreshTimeSec = settings.FeedTimeout;
                        CurrentPackage.MMI.RssItemRefreshTimeSec = settings.ItemTimeout;
                        CurrentPackage.MMI.RssFeedEnabled = settings.Mode;
                        // Both the package and the MMI's global XML are flagged as edited, and the
                        // package is tagged with the RSS content type.
                        CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.GlobalVariable_Rss);
                        CurrentPackage.MMI.GlobalXml.SetEdited(true);
                        // The feeder is reinitialised with the new settings, and ReFeed runs only
                        // if that succeeds.
                        status = InitRssFeeder(settings);
                        if (status == RetCodes.Ok)
                            status = GigaTouchGlobal.ReFeed();
                    }
                }
            }
            catch (Exception ex)
            {
                // The logged exception's code falls into the default branch below.
                status = GigaTouchGlobal.WriteException(ex);
            }
            switch (status)
            {
                case RetCodes.Ok:
                    break;
                case RetCodes.OperationCancelled:
                    break;
                case RetCodes.FailButMessageAlreadyShown:
                    break;

                default:
                    // The returned code is the popup's, which the calling handlers then check
                    // against their own list.
                    status = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ScpCommSettings"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
            return status;
        }

        /// <summary>
        /// Menu event handler (toolbar).
        /// Make logical checks.
        /// </summary>
        public void cmdLogicalChecks_Toolbar(object sender, System.EventArgs e)
        {
            try
            {
                // LogicalChecks shows its own failure report and test results. The handler adds a
                // message popup for any code it does not list.
                RetCodes status = LogicalChecks();
                switch (status)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        status = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_LogicalChecks"), errorMessages, true);
                        status = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Menu event handler (context menu).
        /// Make logical checks.
        /// </summary>
        public void cmdLogicalChecks_ContextMenu(object sender, System.EventArgs e)
        {
            try
            {
                // Same flow as the toolbar handler for logical checks.
                RetCodes status = LogicalChecks();
                switch (status)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        status = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_LogicalChecks"), errorMessages, true);
                        status = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Make the logical checks.
        /// </summary>
        /// <returns>Ok at the end of the procedure, Operation cancelled if the user renounced, TestNotPassed if there are errors, OperationDenied if the file has been edited elsewhere since last check, fail and ask to check the log in case of failure.</returns>
        private RetCodes LogicalChecks()
        {
            RetCodes rc = RetCodes.Ok;
            List<TestResult> testResults = null;

            try
            {
                // The wait indicator stays up while the check runs and is closed before any
                // results popup.
                BeginWaiting(LocalizationManager.GetString("cmdName_LogicalChecks"));
                // testResults is an out parameter, so it is assigned whenever the call returns
                // normally. It stays null only if an exception occurs first.
                rc = MMI.LogicCheck(GigaTouchGlobal.CurrentPackage.MMI, GigaTouchGlobal.CurrentPackage.MMI.RepositoryPath, true, 0, out testResults);
            }
            catch (Exception ex)
            {
                rc = GigaTouchGlobal.WriteException(ex);
            }

            // Ok, OperationCancelled and TestNotPassed are returned unchanged. The calling
            // handlers do not list TestNotPassed, so for that code they go to their default
            // branch.
            switch (rc)
            {
                case RetCodes.Ok:
                    break;
                case RetCodes.OperationCancelled:
                    break;
                case RetCodes.TestNotPassed:
                    break;

                default:
                    // Any other code builds a three-line report and shows it here. The method then
                    // returns FailButTraced with the list cleared.
                    errorMessages = new List<string>();
                    errorMessages.Add(LocalizationManager.GetString("MMISaveProblems") + "." + Environment.NewLine);
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(rc));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(rc) + Environment.NewLine);

                    rc = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_LogicalChecks"), errorMessages, true);

                    rc = RetCodes.FailButTraced;
                    errorMessages = null;
                    break;
            }

            // The results popup is shown whenever there are results, whatever rc is, even after a
            // reported failure.
            if (testResults != null)
            {
                if (testResults.Count > 0)
                {
                    // The wait indicator is closed before the results popup, and EndWaiting is
                    // called again below for the path without results.
                    EndWaiting();
                    // The title argument is the key itself rather than a string looked up through
                    // LocalizationManager.
                    GigaTouch.GTGlobal.PopupManager.ShowResultsPopup(this, "cmdName_LogicalChecks", testResults);
                }
            }
            EndWaiting();
            
            return rc;
        }

        /// <summary>
        /// Menu event handler (toolbar).
        /// Ungroup all messages.
        /// </summary>
        public void cmdUngroupMessages_Toolbar(object sender, System.EventArgs e)
        {
            RetCodes rc = RetCodes.Ok;
            try
            {
                // Passing false ungroups. GroupMessages shows its own error popup and returns that
                // popup's code, and any code not listed here shows errorMessages again.
                rc = this.GroupMessages(false);
            }
            catch (Exception ex)
            {
                // A logged exception's code goes to the default branch below.
                rc = GigaTouchGlobal.WriteException(ex);
            }
            switch (rc)
            {
                case RetCodes.Ok:
                    break;
                case RetCodes.OperationCancelled:
                    break;
                case RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    rc = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_MessageGroup"), errorMessages, true);
                    rc = RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Menu event handler (context menu).
        /// Ungroup all messages.
        /// </summary>
        public void cmdUngroupMessages_ContextMenu(object sender, System.EventArgs e)
        {
            RetCodes rc = RetCodes.Ok;
            try
            {
                // Same flow as the toolbar ungroup handler.
                rc = this.GroupMessages(false);
            }
            catch (Exception ex)
            {
                rc = GigaTouchGlobal.WriteException(ex);
            }

            switch (rc)
            {
                case RetCodes.Ok:
                    break;
                case RetCodes.OperationCancelled:
                    break;
                case RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    rc = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_MessageGroup"), errorMessages, true);
                    rc = RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Menu event handler (toolbar).
        /// Group all messages.
        /// </summary>
        public void cmdGroupMessages_Toolbar(object sender, System.EventArgs e)
        {
            RetCodes rc = RetCodes.Ok;
            try
            {
                // Passing true groups all messages; otherwise this works like the ungroup
                // handlers.
                rc = this.GroupMessages(true);
            }
            catch (Exception ex)
            {
                rc = GigaTouchGlobal.WriteException(ex);
            }

            switch (rc)
            {
                case RetCodes.Ok:
                    break;
                case RetCodes.OperationCancelled:
                    break;
                case RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    rc = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_MessageGroup"), errorMessages, true);
                    rc = RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Menu event handler (context menu).
        /// Group all messages.
        /// </summary>
        public void cmdGroupMessages_ContextMenu(object sender, System.EventArgs e)
        {
            RetCodes rc = RetCodes.Ok;
            try
            {
                // Same flow as the toolbar grouping handler.
                rc = this.GroupMessages(true);
            }
            catch (Exception ex)
            {
                rc = GigaTouchGlobal.WriteException(ex);
            }

            switch (rc)
            {
                case RetCodes.Ok:
                    break;
                case RetCodes.OperationCancelled:
                    break;
                case RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    rc = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_MessageGroup"), errorMessages, true);
                    rc = RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }



        /// <summary>
        /// Procedure to group or ungroup all messages.
        /// </summary>
        /// <returns>Ok, Fail.</returns>
        private RetCodes GroupMessages(bool stateToSet)
        {
            // rc stays Ok when there is no message editor, so the command then does nothing and
            // reports success.
            RetCodes rc = RetCodes.Ok;
            try
            {
                if (msgEditor != null)
                {
                    // The message editor does the work: stateToSet true groups, false ungroups.
                    rc = msgEditor.Group(stateToSet);
                }
            }
            catch (Exception ex)
            {
                rc = GigaTouchGlobal.WriteException(ex);
            }

            switch (rc)
            {
                case RetCodes.Ok:
                    break;
                case RetCodes.OperationCancelled:
                    break;
                case RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    // The returned code is the popup's, not the editor's failure code.
                    rc = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_MessageGroup"), errorMessages, true);
                    errorMessages = null;
                    break;
            }

            return rc;
        }

        /// <summary>
        /// Menu event handler (Message Editor event).
        /// Ungroup all messages.
        /// </summary>
        private void msgEditor_RequestUngroup(object sender, System.EventArgs e)
        {
            // The return value is ignored because GroupMessages reports its own failures.
            this.GroupMessages(false);
        }

        /// <summary>
        /// Menu event handler (Message Editor event).
        /// Group all messages.
        /// </summary>
        private void msgEditor_RequestGroup(object sender, System.EventArgs e)
        {
            // The return value is ignored because GroupMessages reports its own failures.
            this.GroupMessages(true);
        }

        /// <summary>
        /// Menu event handler (toolbar).
        /// Unfilter all messages.
        /// </summary>
        public void cmdUnfilterMessages_Toolbar(object sender, System.EventArgs e)
        {
            RetCodes rc = RetCodes.Ok;
            try
            {
                // Passing false removes the filter. The result then goes through the same switch
                // pattern as the grouping handlers.
                rc = this.FilterMessages(false);
            }
            catch (Exception ex)
            {
                rc = GigaTouchGlobal.WriteException(ex);
            }
            switch (rc)
            {
                case RetCodes.Ok:
                    break;
                case RetCodes.OperationCancelled:
                    break;
                case RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    // The handler returns nothing, so its outcome is visible only through the
                    // popups it shows.
                    rc = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_MessageFilter"), errorMessages, true);
                    rc = RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Menu event handler (context menu).
        /// Unfilter all messages.
        /// </summary>
        public void cmdUnfilterMessages_ContextMenu(object sender, System.EventArgs e)
        {
            RetCodes rc = RetCodes.Ok;
            try
            {
                // Same flow as the toolbar unfilter handler.
                rc = this.FilterMessages(false);
            }
            catch (Exception ex)
            {
                rc = GigaTouchGlobal.WriteException(ex);
            }

            switch (rc)
            {
                case RetCodes.Ok:
                    break;
                case RetCodes.OperationCancelled:
                    break;
                case RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    rc = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_MessageFilter"), errorMessages, true);
                    rc = RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Menu event handler (toolbar).
        /// Filter all messages.
        /// </summary>
        public void cmdFilterMessages_Toolbar(object sender, System.EventArgs e)
        {
            RetCodes rc = RetCodes.Ok;
            try
            {
                // Passing true applies the filter to all messages.
                rc = this.FilterMessages(true);
            }
            catch (Exception ex)
            {
                rc = GigaTouchGlobal.WriteException(ex);
            }

            switch (rc)
            {
                case RetCodes.Ok:
                    break;
                case RetCodes.OperationCancelled:
                    break;
                case RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    rc = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_MessageFilter"), errorMessages, true);
                    rc = RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Menu event handler (context menu).
        /// Filter all messages.
        /// </summary>
        public void cmdFilterMessages_ContextMenu(object sender, System.EventArgs e)
        {
            RetCodes rc = RetCodes.Ok;
            try
            {
                // Same flow as the toolbar filter handler.
                rc = this.FilterMessages(true);
            }
            catch (Exception ex)
            {
                rc = GigaTouchGlobal.WriteException(ex);
            }

            switch (rc)
            {
                case RetCodes.Ok:
                    break;
                case RetCodes.OperationCancelled:
                    break;
                case RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    rc = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_MessageFilter"), errorMessages, true);
                    rc = RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }
        #endregion
    }
}
