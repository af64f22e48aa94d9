/*
 * Handles the database editor's close request, the choice of display and default language, and the
 * group, ungroup and flag-column commands raised from the toolbar, the context menu and the child
 * editors. Every command follows one pattern. A thin handler calls a worker that returns a
 * GigaTouchGlobal.RetCodes value. Any code other than Ok, OperationCancelled and
 * FailButMessageAlreadyShown is shown in a popup built from the shared errorMessages field, which
 * is then set back to null. The workers act on the child editors prodEditor, catEditor and
 * promEditor and skip any that is null, while closing tears those editors down and can fall back
 * to a forced close.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GigaTouchGlobal = GigaTouch.GigaTouchGlobal;
using GigaTouch.GTGlobal;
using GigaTouch.XmlConversion;
using GigaTouch.Localization;
using GigaTouch.Package;


namespace GigaTouch.Editors
{
    public partial class frmDatabaseEdit : frmGenericEdit
    {
        #region CLOSING
        /// <summary>
        /// Decides whether the editor may close and, if so, closes it. Unsaved edits lead to a
        /// Yes/No/Cancel question. The editors, database and review panel are then torn down,
        /// collected errors are shown, and an unexpected code leads to a forced-close question. A
        /// completed close returns Allow. A close refused by the user or by a failed save returns
        /// Deny. Otherwise the code of a failed popup is returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes CloseDatabaseGT()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Deny;
            DialogResult popupRes = DialogResult.None;
            // Stays null unless a forced close runs while a package is open; it then names that
            // package for the main window.
            RepositoryNode nodeToCloseInPackage = null;

            // errorMessages is shared by every command in this class. Clearing it first keeps text
            // left by an earlier command out of this close's report.
            errorMessages = null;
            try
            {
                // Unsaved work anywhere, in the database itself or in any child editor, maps to
                // Deny so the save question is asked. With nothing edited the code is Allow and
                // the flow goes straight to teardown.
                retCode = (GigaTouchGlobal.LocalDatabase.CheckIfEdited() || SomeEditorsEdited()) ? GigaTouchGlobal.RetCodes.Deny : GigaTouchGlobal.RetCodes.Allow;
                if (retCode == GigaTouchGlobal.RetCodes.Deny)
                {
                    // The popup's return code only says whether the question could be shown; the
                    // user's answer comes back separately in popupRes, which is read only when
                    // that code is Ok.
                    retCode = PopupManager.ShowQuestionPopup(this, LocalizationManager.GetString("DatabaseEdited") + ". " + LocalizationManager.GetString("AskSaveBeforeExit") + "?", GigaTouchGlobal.PopupButtons.YesNoCancel, out popupRes);
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        switch (popupRes)
                        {
                            #region YES
                            case System.Windows.Forms.DialogResult.Yes:
                                // Saving before teardown means the editors are only disposed after
                                // their data was written. Ok and SaveUnnecessary both count as
                                // saved, so a save that found nothing to write still lets the
                                // close go on.
                                retCode = SaveDatabaseGT();
                                if (retCode == GigaTouchGlobal.RetCodes.Ok || retCode == GigaTouchGlobal.RetCodes.SaveUnnecessary)
                                    retCode = GigaTouchGlobal.RetCodes.Allow;
                                else
                                {
                                    // FailButTraced and OperationCancelled add no text to the
                                    // report. Any other save code adds three lines: a heading
                                    // saying the exit is denied, the problem text and the
                                    // suggested solution for that code.
                                    switch (retCode)
                                    {
                                        case GigaTouchGlobal.RetCodes.FailButTraced:
                                        case GigaTouchGlobal.RetCodes.OperationCancelled:
                                            break;
                                        default:
                                            errorMessages = new List<string>();
                                            errorMessages.Add(LocalizationManager.GetString("DatabaseSaveProblems") + ". " + LocalizationManager.GetString("ExitDenied") + "." + Environment.NewLine);
                                            errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                                            errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                                            break;
                                    }
                                    // Any save result other than Ok or SaveUnnecessary keeps the
                                    // editor open, so edits that were not written are not lost by
                                    // disposing the editors.
                                    retCode = GigaTouchGlobal.RetCodes.Deny;
                                }
                                break;
                            #endregion
                            #region NO
                            // Choosing No discards the edits. retCode still holds the question
                            // popup's Ok here, so it becomes Allow and teardown runs without
                            // saving.
                            case System.Windows.Forms.DialogResult.No:
                                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                    retCode = GigaTouchGlobal.RetCodes.Allow;
                                break;
                            #endregion
                            #region CANCEL
                            // Cancel keeps the editor open and adds no message; the final switch
                            // treats Deny as a plain refusal.
                            case System.Windows.Forms.DialogResult.Cancel:
                                retCode = GigaTouchGlobal.RetCodes.Deny;
                                break;
                            #endregion
                        }
                    }
                    else
                    {
                        // The question popup itself failed. Deny or FailButTraced add no text, and
                        // any other code gets the same three-line report as a failed save. The
                        // close is refused either way.
                        switch (retCode)
                        {
                            case GigaTouchGlobal.RetCodes.FailButTraced:
                            case GigaTouchGlobal.RetCodes.Deny:
                                break;
                            default:
                                errorMessages = new List<string>();
                                errorMessages.Add(LocalizationManager.GetString("DatabaseSaveProblems") + ". " + LocalizationManager.GetString("ExitDenied") + "." + Environment.NewLine);
                                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                                break;
                        }
                        retCode = GigaTouchGlobal.RetCodes.Deny;
                    }
                }

                // Allow arrives here in three ways: nothing was edited, the user chose No, or the
                // save returned Ok or SaveUnnecessary.
                if (retCode == GigaTouchGlobal.RetCodes.Allow)
                {
                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_Close"), LocalizationManager.GetString("ClosingDatabase") + "..", false);
                    // From here retCode is reset to Ok and each teardown step runs only while the
                    // earlier ones returned Ok. The first other code stops the chain and leads to
                    // the forced-close question below.
                    retCode = GigaTouchGlobal.RetCodes.Ok;

                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        retCode = CleanChangedMedia();

                   
                    // While layout is suspended, each child editor that exists is cleared and then
                    // disposed, the local database is closed and the review panel is disposed, in
                    // that order.
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        SuspendLayout();

                        if (prodEditor != null)
                        {
                            prodEditor.Clear();
                            prodEditor.Dispose();
                        }
                        if (catEditor != null)
                        {
                            catEditor.Clear();
                            catEditor.Dispose();
                        }
                        if (promEditor != null)
                        {
                            promEditor.Clear();
                            promEditor.Dispose();
                        }


                        if (GigaTouchGlobal.LocalDatabase != null)
                            GigaTouchGlobal.LocalDatabase.Close();

                        GigaTouchGlobal.reviewPanelManager.DisposeReviewPanel();

                        // The parent is matched by its full type name before the cast to frmMain.
                        // The cast therefore only runs when the parent really is that form; with
                        // any other parent, or none, the main window is not asked to drop this
                        // editor.
                        if (MdiParent != null && MdiParent.GetType().FullName == "GigaTouch.frmMain")
                        {
                            // contextMenu is a static field of frmGenericEdit and so is shared by
                            // every editor form. It is disposed and set to null before the editor
                            // goes away.
                            if (frmGenericEdit.contextMenu != null)
                                frmGenericEdit.contextMenu.Dispose();
                            frmGenericEdit.contextMenu = null;

                            errorMessages = null;

                            ((frmMain)this.MdiParent).CloseDBGTEditor();
                            ResumeLayout();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // WriteException's return value becomes the result. An exception in any step
                // therefore goes to the switch below and, unless it maps to Ok or Deny, to the
                // forced-close question.
                retCode = GigaTouchGlobal.WriteException(e);
            }
            // EndWaiting runs on every path, including those where BeginWaiting was never called
            // because the close was refused early.
            GigaTouchGlobal.EndWaiting();

            // Messages collected from a failed save or a failed question popup are shown once,
            // after the wait indicator is gone.
            if (errorMessages != null && errorMessages.Count > 0)
                PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Close"), errorMessages, true);

            // Ok means the normal close finished, and Deny means the user or a failed save kept
            // the editor open. Every other code comes from a failed teardown step or an exception,
            // so the user is offered a forced close.
            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.Deny:
                    //Non esco: l'utente potrebbe ancora voler salvare
                    break;

                default:
                    // From here retCode holds this popup's own code rather than the earlier
                    // failure, and popupRes holds the user's answer.
                    retCode = PopupManager.ShowQuestionPopup(this, LocalizationManager.GetString("AskForceClose") + "?", GigaTouchGlobal.PopupButtons.YesNo, out popupRes);
                    // Yes closes by force. No, with a working popup, turns the popup's Ok into
                    // Deny so the editor stays open. If the popup itself failed, its code is
                    // returned unchanged.
                    if (popupRes == System.Windows.Forms.DialogResult.Yes)
                    {
                        // The forced close skips the remaining teardown steps. It hands the main
                        // window deleteFolderOnClose and, when a package is open, a RepositoryNode
                        // built from that package's repository path.
                        if (MdiParent != null && MdiParent.GetType().FullName == "GigaTouch.frmMain")
                        {
                            if (frmGenericEdit.contextMenu != null)
                                frmGenericEdit.contextMenu.Dispose();
                            frmGenericEdit.contextMenu = null;

                            errorMessages = null;

                            if (GigaTouchGlobal.CurrentPackage != null)
                                nodeToCloseInPackage = new RepositoryNode(GigaTouchGlobal.ArchiveObject.Package, GigaTouchGlobal.CurrentPackage.FullRepositoryPath, "", false, false);

                            ((frmMain)this.MdiParent).CloseDatabaseEditor(deleteFolderOnClose, nodeToCloseInPackage);
                            ResumeLayout();
                        }
                    }
                    else if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        retCode = GigaTouchGlobal.RetCodes.Deny;
                    break;
            }

            // Cleared so that the next command starts with an empty list, whatever path was taken
            // above.
            errorMessages = null;

            // Callers get Allow for a completed close. For example, an unedited database goes from
            // Allow to Ok after teardown and then back to Allow here. A forced close whose popup
            // returned Ok also ends as Allow.
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                retCode = GigaTouchGlobal.RetCodes.Allow;

            return retCode;
        }
        #endregion

        #region LANGUAGE
        //BUTTON HANDLERS
        public override void cmdChooseDefaultLanguage_Toolbar(object sender, EventArgs e)
        {
            // This is the toolbar entry for the language choice. ChooseDefaultLanguage shows its
            // own failures and returns that popup's code, so this handler only shows errorMessages
            // again for a code outside Ok, OperationCancelled and FailButMessageAlreadyShown.
            try
            {
                GigaTouchGlobal.RetCodes retCode = ChooseDefaultLanguage();
                switch (retCode)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_VisualizationLanguage"), errorMessages, true);
                        retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception f)
            {
                GigaTouchGlobal.WriteException(f);
            }
        }

        /// <summary>
        /// This is the context-menu entry for the language choice. It has the same handling as the
        /// toolbar entry, and the same shared errorMessages list is read and cleared.
        /// </summary>
        public override void cmdChooseDefaultLanguage_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes retCode = ChooseDefaultLanguage();
                switch (retCode)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_VisualizationLanguage"), errorMessages, true);
                        retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception f)
            {
                GigaTouchGlobal.WriteException(f);
            }
        }

        /// <summary>
        /// Lets the user mark a language as active and, depending on the popup's flag, store it as
        /// the default. The first language flagged Active in the list is taken as the choice. The
        /// result is Ok, OperationCancelled, or the code returned by the failure popup.
        /// </summary>
        public override GigaTouchGlobal.RetCodes ChooseDefaultLanguage()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            DialogResult popupRes = DialogResult.None;
            // Starts true and goes to the popup by ref, so the popup can clear it. When it stays
            // true, the chosen language is also written as the default and the owner is marked
            // edited; when false, only the display language changes.
            bool isChanged = true;
            try
            {

                // isDatabaseGT tells the popup, and the branch below, whether the language list
                // comes from the local database or from the current package.
                retCode = PopupManager.ShowLanguageChoosePopup(this, LocalizationManager.GetString("DefaultLanguageInstructions") + ".", isDatabaseGT, LocalizationManager.GetString("Active"), "", LocalizationManager.GetString("Language"), LocalizationManager.GetString("SaveDefaultLanguage"), out popupRes, ref isChanged);
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Any answer other than OK becomes OperationCancelled, which skips the
                    // RecheckStatus calls and shows no message.
                    if (popupRes == DialogResult.OK)
                    {

                        GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_VisualizationLanguage"), LocalizationManager.GetString("SettingDatabaseLanguage") + "..", false);
                        if (isDatabaseGT)
                        {
                            // Only the first Active language is used, because the loop breaks
                            // after handling it. If no language is Active, nothing changes and the
                            // method still returns Ok.
                            foreach (XmlCommon_Language lang in GigaTouchGlobal.LocalDatabase.Languages.Languages)
                            {
                                if (lang.Active)
                                {
                                    // The display language is switched only when it differs from
                                    // the current one, and only then are the product and category
                                    // editors told to reload their language id. The promotion
                                    // editor is not told in this branch.
                                    if (GigaTouchGlobal.LocalDatabase.CurrentLanguageId != lang.Id)
                                    {
                                        GigaTouchGlobal.LocalDatabase.CurrentLanguageId = lang.Id;
                                        if (prodEditor != null)
                                            prodEditor.SetDefaultLanguageId();
                                        if (catEditor != null)
                                            catEditor.SetDefaultLanguageId();
                                    }
                                    // With isChanged set, the same id also becomes the database's
                                    // stored default. The database is marked Edited, and
                                    // defaultLanguageEdited records the change for other code in
                                    // this class.
                                    if (isChanged)
                                    {
                                        GigaTouchGlobal.LocalDatabase.DefaultLanguageId = lang.Id;
                                        GigaTouchGlobal.LocalDatabase.Edited = true;
                                        defaultLanguageEdited = true;
                                    }
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // The package branch mirrors the database branch, with two
                            // differences. It also refreshes the promotion editor, and instead of
                            // an Edited flag it marks the package's GlobalVariable content as
                            // edited.
                            foreach (XmlCommon_Language lang in GigaTouchGlobal.CurrentPackage.Languages.Languages)
                            {
                                if (lang.Active)
                                {
                                    if (GigaTouchGlobal.CurrentPackage.CurrentLanguageId != lang.Id)
                                    {
                                        GigaTouchGlobal.CurrentPackage.CurrentLanguageId = lang.Id;
                                        if (prodEditor != null)
                                            prodEditor.SetDefaultLanguageId();
                                        if (catEditor != null)
                                            catEditor.SetDefaultLanguageId();
                                        if (promEditor != null)
                                            promEditor.SetDefaultLanguageId();
                                    }
                                    if (isChanged)
                                    {
                                        GigaTouchGlobal.CurrentPackage.DefaultLanguageId = lang.Id;
                                        GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.GlobalVariable);
                                        defaultLanguageEdited = true;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    else
                        retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
                }

                // After any accepted choice, including one that changed nothing, every existing
                // editor rechecks its status so it reflects the language now in use.
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (prodEditor != null)
                        prodEditor.RecheckStatus();
                    if (catEditor != null)
                        catEditor.RecheckStatus();
                    if (promEditor != null)
                        promEditor.RecheckStatus();
                }
            }
            catch (Exception e)
            {
                retCode = GigaTouchGlobal.WriteException(e);
            }
            // EndWaiting runs even when the popup was cancelled or failed and BeginWaiting never
            // ran.
            GigaTouchGlobal.EndWaiting();


            // For other codes, failures are shown under the language title. retCode then becomes
            // that message popup's own code, so callers see it instead of the original failure.
            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;

                default:
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_VisualizationLanguage"), errorMessages, true);
                    errorMessages = null;
                    break;
            }

            return retCode;
        }
        #endregion

        #region GROUPING
        /// <summary>
        /// Product ungroup from the toolbar passes false to GroupProducts, while the group commands
        /// pass true. GroupProducts already shows a popup for a failure and returns that popup's
        /// code, so this switch only shows errorMessages again when that code is also outside the
        /// three quiet codes.
        /// </summary>
        public void cmdUngroupProducts_Toolbar(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retCode = GroupProducts(false);
            }
            catch (Exception retEx)
            {
                retCode = GigaTouchGlobal.WriteException(retEx);
            }

            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;

                default:
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductGroup"), errorMessages, true);
                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Product ungroup from the context menu has the same handling as the toolbar entry and
        /// also passes false.
        /// </summary>
        public void cmdUngroupProducts_ContextMenu(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retCode = GroupProducts(false);
            }
            catch (Exception retEx)
            {
                retCode = GigaTouchGlobal.WriteException(retEx);
            }

            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;

                default:
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductGroup"), errorMessages, true);
                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Product group from the toolbar passes true to GroupProducts; failures are reported under
        /// the product-group title.
        /// </summary>
        public void cmdGroupProducts_Toolbar(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retCode = GroupProducts(true);
            }
            catch (Exception retEx)
            {
                retCode = GigaTouchGlobal.WriteException(retEx);
            }

            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;

                default:
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductGroup"), errorMessages, true);
                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Product group from the context menu has the same handling as the toolbar entry and also
        /// passes true.
        /// </summary>
        public void cmdGroupProducts_ContextMenu(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retCode = GroupProducts(true);
            }
            catch (Exception retEx)
            {
                retCode = GigaTouchGlobal.WriteException(retEx);
            }

            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;

                default:
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductGroup"), errorMessages, true);
                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Raised by the product editor itself. The result is dropped because GroupProducts has
        /// already shown any failure.
        /// </summary>
        private void prodEditor_RequestUngroup(object sender, EventArgs e)
        {
            GroupProducts(false);
        }

        /// <summary>
        /// Group request raised by the product editor. It passes true, and any failure is reported
        /// inside GroupProducts.
        /// </summary>
        private void prodEditor_RequestGroup(object sender, EventArgs e)
        {
            GroupProducts(true);
        }


        //GENERICO
        private GigaTouchGlobal.RetCodes GroupProducts(bool stateToSet)
        {
            // Starting from Ok means that a null prodEditor turns the call into a no-op that
            // reports success and shows nothing.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (prodEditor != null)
                {
                    // stateToSet goes to the editor unchanged: true from the group commands and
                    // false from the ungroup commands.
                    retCode = prodEditor.Group(stateToSet);
                }
            }
            catch (Exception retEx)
            {
                retCode = GigaTouchGlobal.WriteException(retEx);
            }

            // A failure code is shown under the product-group title and the shared list is
            // cleared. The message popup's code replaces the failure code as the result.
            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;

                default:
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductGroup"), errorMessages, true);
                    errorMessages = null;
                    break;
            }

            return retCode;
        }

        //categorie
        public void cmdUngroupCategories_Toolbar(object sender, EventArgs e)
        {
            // Category ungroup from the toolbar passes false to GroupCategories. The category
            // handlers mirror the product ones but use catEditor and the category-group title.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retCode = GroupCategories(false);
            }
            catch (Exception retEx)
            {
                retCode = GigaTouchGlobal.WriteException(retEx);
            }

            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;

                default:
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_CategoryGroup"), errorMessages, true);
                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Category ungroup from the context menu has the same handling as the toolbar entry and
        /// also passes false.
        /// </summary>
        public void cmdUngroupCategories_ContextMenu(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retCode = GroupCategories(false);
            }
            catch (Exception retEx)
            {
                retCode = GigaTouchGlobal.WriteException(retEx);
            }

            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;

                default:
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_CategoryGroup"), errorMessages, true);
                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Category group from the toolbar passes true to GroupCategories.
        /// </summary>
        public void cmdGroupCategories_Toolbar(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retCode = GroupCategories(true);
            }
            catch (Exception retEx)
            {
                retCode = GigaTouchGlobal.WriteException(retEx);
            }

            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;

                default:
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_CategoryGroup"), errorMessages, true);
                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Category group from the context menu has the same handling as the toolbar entry and also
        /// passes true.
        /// </summary>
        public void cmdGroupCategories_ContextMenu(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retCode = GroupCategories(true);
            }
            catch (Exception retEx)
            {
                retCode = GigaTouchGlobal.WriteException(retEx);
            }

            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;

                default:
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_CategoryGroup"), errorMessages, true);
                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Raised by the category editor. The return code is dropped because GroupCategories
        /// reports failures itself.
        /// </summary>
        private void catEditor_RequestUngroup(object sender, EventArgs e)
        {
            GroupCategories(false);
        }

        /// <summary>
        /// Group request raised by the category editor. It passes true, and failures are shown
        /// inside GroupCategories.
        /// </summary>
        private void catEditor_RequestGroup(object sender, EventArgs e)
        {
            GroupCategories(true);
        }


        //GENERICO
        private GigaTouchGlobal.RetCodes GroupCategories(bool stateToSet)
        {
            // Starting from Ok means that a null catEditor makes the command a silent no-op that
            // reports success.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (catEditor != null)
                {
                    // stateToSet is passed through unchanged: true from the group commands and
                    // false from the ungroup commands.
                    retCode = catEditor.Group(stateToSet);
                }
            }
            catch (Exception retEx)
            {
                retCode = GigaTouchGlobal.WriteException(retEx);
            }

            // A failure code is shown under the category-group title, then the list is cleared.
            // The message popup's code becomes the result.
            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;

                default:
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_CategoryGroup"), errorMessages, true);
                    errorMessages = null;
                    break;
            }

            return retCode;
        }

        //PROMOZIONI

        public void cmdUngroupPromotions_Toolbar(object sender, EventArgs e)
        {
            // Promotion ungroup from the toolbar passes false to GroupPromotions. The promotion
            // handlers mirror the product ones but use promEditor and the promotion-group title.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retCode = GroupPromotions(false);
            }
            catch (Exception retEx)
            {
                retCode = GigaTouchGlobal.WriteException(retEx);
            }

            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;

                default:
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PromotionGroup"), errorMessages, true);
                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Promotion ungroup from the context menu has the same handling as the toolbar entry and
        /// also passes false.
        /// </summary>
        public void cmdUngroupPromotions_ContextMenu(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retCode = GroupPromotions(false);
            }
            catch (Exception retEx)
            {
                retCode = GigaTouchGlobal.WriteException(retEx);
            }

            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;

                default:
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PromotionGroup"), errorMessages, true);
                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Promotion group from the toolbar passes true to GroupPromotions.
        /// </summary>
        public void cmdGroupPromotions_Toolbar(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retCode = GroupPromotions(true);
            }
            catch (Exception retEx)
            {
                retCode = GigaTouchGlobal.WriteException(retEx);
            }

            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;

                default:
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PromotionGroup"), errorMessages, true);
                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Promotion group from the context menu has the same handling as the toolbar entry and
        /// also passes true.
        /// </summary>
        public void cmdGroupPromotions_ContextMenu(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retCode = GroupPromotions(true);
            }
            catch (Exception retEx)
            {
                retCode = GigaTouchGlobal.WriteException(retEx);
            }

            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;

                default:
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PromotionGroup"), errorMessages, true);
                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Raised by the promotion editor. The return code is dropped because GroupPromotions
        /// reports failures itself.
        /// </summary>
        private void promEditor_RequestUngroup(object sender, EventArgs e)
        {
            GroupPromotions(false);
        }

        /// <summary>
        /// Group request raised by the promotion editor. It passes true, and failures are shown
        /// inside GroupPromotions.
        /// </summary>
        private void promEditor_RequestGroup(object sender, EventArgs e)
        {
            GroupPromotions(true);
        }


        //GENERICO
        private GigaTouchGlobal.RetCodes GroupPromotions(bool stateToSet)
        {
            // Starting from Ok means that a null promEditor makes the command a silent no-op that
            // reports success.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (promEditor != null)
                {
                    // stateToSet is passed through unchanged: true from the group commands and
                    // false from the ungroup commands.
                    retCode = promEditor.Group(stateToSet);
                }
            }
            catch (Exception retEx)
            {
                retCode = GigaTouchGlobal.WriteException(retEx);
            }

            // A failure code is shown under the promotion-group title, then the list is cleared.
            // The message popup's code becomes the result.
            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;

                default:
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PromotionGroup"), errorMessages, true);
                    errorMessages = null;
                    break;
            }

            return retCode;
        }
        #endregion

        #region COLUMNS_VISIBILITY
        /// <summary>
        /// Hide from the toolbar passes false to ShowColumnsProducts_Flags, while the show commands
        /// pass true. Failures are shown under the product flag-columns title.
        /// </summary>
        public void cmdHideColumnsProducts_Flags_Toolbar(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retCode = ShowColumnsProducts_Flags(false);
            }
            catch (Exception retEx)
            {
                retCode = GigaTouchGlobal.WriteException(retEx);
            }

            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;

                default:
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductShowColumns_Flags"), errorMessages, true);
                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Hide from the context menu has the same handling as the toolbar entry and also passes
        /// false.
        /// </summary>
        public void cmdHideColumnsProducts_Flags_ContextMenu(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retCode = ShowColumnsProducts_Flags(false);
            }
            catch (Exception retEx)
            {
                retCode = GigaTouchGlobal.WriteException(retEx);
            }

            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;

                default:
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductShowColumns_Flags"), errorMessages, true);
                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Show from the toolbar passes true to ShowColumnsProducts_Flags, with the same failure
        /// reporting as the hide commands.
        /// </summary>
        public void cmdShowColumnsProducts_Flags_Toolbar(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retCode = ShowColumnsProducts_Flags(true);
            }
            catch (Exception retEx)
            {
                retCode = GigaTouchGlobal.WriteException(retEx);
            }

            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;

                default:
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductShowColumns_Flags"), errorMessages, true);
                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Show from the context menu has the same handling as the toolbar entry and also passes
        /// true.
        /// </summary>
        public void cmdShowColumnsProducts_Flags_ContextMenu(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retCode = ShowColumnsProducts_Flags(true);
            }
            catch (Exception retEx)
            {
                retCode = GigaTouchGlobal.WriteException(retEx);
            }

            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;

                default:
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductShowColumns_Flags"), errorMessages, true);
                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }
        #region COLUMN VISIBILITY EXECUTIONS

        /// <summary>
        /// Hide request raised by the product editor. It passes false, and the return code is
        /// dropped, so any failure text is left to ShowColumnsProducts_Flags.
        /// </summary>
        private void prodEditor_RequestHideColumns_Flags(object sender, EventArgs e)
        {
            ShowColumnsProducts_Flags(false);
        }

        /// <summary>
        /// Show request raised by the product editor. It passes true, and the return code is
        /// dropped in the same way as for the hide request.
        /// </summary>
        private void prodEditor_RequestShowColumns_Flags(object sender, EventArgs e)
        {
            ShowColumnsProducts_Flags(true);
        }
        #endregion
        #endregion

    }
}
