/*
 * Wraps every modal popup of the program in static methods that return a RetCodes and pass results
 * back through out and ref parameters. Each public method hands a lambda to ShowPopup, which
 * creates a frmPopup, runs Init, sizes it against the owner or the primary screen's working area,
 * lets the lambda fill it, shows it modal and disposes it on every path. Most lambdas also store
 * the popup in a local named shown, so the method can read the popup's Result properties after
 * ShowPopup returns. Those reads depend on ShowPopup's return code or on whether the dialog
 * actually ran. File and folder choices skip frmPopup: ShowExplorer hosts an ExplorerPopup in a
 * plain Form built on the spot.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Documents.Excel;

using GigaTouch.PopupScreen;

namespace GigaTouch.GTGlobal
{
    /// <summary>
    /// Opens the program's popups: every Show* builds a frmPopup, lets the matching frmPopup.Show*
    /// fill it, shows it modal over pOwner (or centred on the screen when pOwner is null) and hands
    /// back what the popup saved. ShowQuestionPopup returns Ok once the question was shown, the
    /// answer going to pResult; every other popup returns Ok when closed with OK (or Yes) and
    /// OperationCancelled when closed any other way, its results being read only then.
    /// </summary>
    public static class PopupManager
    {
        #region Messages and questions

        /// <summary>
        /// Plain message on the normal colours: pEmergency is false. Returns Ok when closed with OK
        /// or Yes, and OperationCancelled when closed any other way.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowMessagePopup(Form pOwner, string pTitle, string pMessage)
        {
            // Forwards to the four-argument overload, which does all the work through ShowPopup.
            return ShowMessagePopup(pOwner, pTitle, pMessage, false);
        }

        /// <summary>
        /// List form of the plain message. The lines are joined by the emergency overload below,
        /// with pEmergency false.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowMessagePopup(Form pOwner, string pTitle, List<string> pMessages)
        {
            // Forwards to the list overload with pEmergency false, so every list message goes
            // through one join.
            return ShowMessagePopup(pOwner, pTitle, pMessages, false);
        }

        /// <summary>
        /// The lines are shown one under the other.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowMessagePopup(Form pOwner, string pTitle, List<string> pMessages, bool pEmergency)
        {
            // For example, a list of "a" and "b" becomes "a", a new line, then "b" in a single
            // message. An empty list gives an empty message. A null list makes string.Join throw
            // an ArgumentNullException here, before ShowPopup is reached, so its catch never sees
            // it.
            return ShowMessagePopup(pOwner, pTitle, string.Join(Environment.NewLine, pMessages), pEmergency);
        }

        /// <summary>
        /// pEmergency shows the message on the error colours.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowMessagePopup(Form pOwner, string pTitle, string pMessage, bool pEmergency)
        {
            // The dialog result is not needed: the return code alone tells a confirmation from any
            // other close.
            DialogResult result;
            // Every message overload ends here, so message popups have exactly one path to the
            // screen.
            return ShowPopup(pOwner, popup => popup.ShowMessage(pTitle, pMessage, pEmergency), out result);
        }

        /// <summary>
        /// Adds a check box (pOptionText, checked as pOptionDefault) under the message; pOption
        /// receives its state when the popup closes.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowMessagePopup(Form pOwner, string pTitle, string pMessage, string pOptionText, bool pOptionDefault, ref bool pOption)
        {
            // pOption is a ref parameter and C# lambdas cannot capture ref parameters, so the
            // popup is captured in the local shown and its option value is read after the dialog
            // closes.
            GigaTouchGlobal.RetCodes ret;
            DialogResult result;
            frmPopup shown = null;

            // The fill runs inside ShowPopup, after Init and sizing and before ShowDialog.
            ret = ShowPopup(pOwner, popup =>
            {
                // Always shown on the normal colours: this overload has no emergency form.
                GigaTouchGlobal.RetCodes rc = popup.ShowMessage(pTitle, pMessage, false);
                if (rc == GigaTouchGlobal.RetCodes.Ok)
                {
                    // The option box is added only after the message was set up; a failed
                    // ShowMessage goes straight back, so ShowPopup never shows a popup that is
                    // half built.
                    rc = popup.AddOptionBox(pOptionText, pOptionDefault);
                }
                // shown is set after both steps, whatever they returned, so it is non-null
                // whenever the fill ran at all.
                shown = popup;
                return rc;
            }, out result);

            // result stays None unless ShowDialog returned. The option is therefore read after OK
            // and after a cancel alike, and pOption keeps the caller's value only when the popup
            // never appeared.
            if (shown != null && result != DialogResult.None)
            {
                // The check box state is kept whichever button closed the popup, because the user
                // may change it without confirming the message.
                pOption = shown.GetOptionValue();
            }

            // Ok for OK or Yes, OperationCancelled for any other close, or the failure code from
            // Init, the fill or an exception.
            return ret;
        }

        /// <summary>
        /// pButtons chooses the answer buttons. pResult is the answer itself, such as Yes, No or
        /// Cancel, and is the value callers must test.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowQuestionPopup(Form pOwner, string pMessage, GigaTouchGlobal.PopupButtons pButtons, out DialogResult pResult)
        {
            // pResult comes straight from ShowPopup: None when the question could not be built or
            // shown, otherwise the button that closed it.
            GigaTouchGlobal.RetCodes ret = ShowPopup(pOwner, popup => popup.AskQuestion(pMessage, pButtons), out pResult);

            // Any answer is an answer: only a failure to show the question is reported.
            if (ret == GigaTouchGlobal.RetCodes.OperationCancelled)
            {
                // A fill that itself returned OperationCancelled is turned into Ok here as well,
                // with pResult left at None. A caller that tests only the return code cannot tell
                // that case from a real answer.
                ret = GigaTouchGlobal.RetCodes.Ok;
            }

            // Ok after any answer; any other code means the question never reached the screen.
            return ret;
        }

        /// <summary>
        /// Shows the test results under pTitle. Nothing comes back but the return code.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowResultsPopup(Form pOwner, string pTitle, List<TestResult> pResults)
        {
            DialogResult result;
            // The list is handed to the popup as it is; this method reads nothing back from it.
            return ShowPopup(pOwner, popup => popup.ShowResults(pTitle, pResults), out result);
        }

        /// <summary>
        /// Shows pPicture under pTitle. This method never disposes the image; the caller keeps it.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowPicturePopup(Form pOwner, string pTitle, Image pPicture)
        {
            DialogResult result;
            // Display only: OK and Cancel differ only in the return code.
            return ShowPopup(pOwner, popup => popup.ShowPicture(pTitle, pPicture), out result);
        }

        #endregion

        #region Application

        /// <summary>
        /// The about popup needs no input and gives back only the return code.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowAbout(Form pOwner)
        {
            DialogResult result;
            // No popup state is read after closing.
            return ShowPopup(pOwner, popup => popup.ShowAbout(), out result);
        }

        /// <summary>
        /// pShowChangeLog is the state of the popup's option box, in and out.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowChangeLogPopup(Form pOwner, ref bool pShowChangeLog)
        {
            // Copied into a local because a lambda cannot capture the ref parameter
            // pShowChangeLog.
            bool showChangeLog = pShowChangeLog;
            // Holds the popup for the read after closing. It is set before ShowChangeLog runs, so
            // it is set even when that call fails.
            frmPopup shown = null;
            DialogResult result;
            // The box starts in the caller's state and comes back through GetOptionValue.
            GigaTouchGlobal.RetCodes ret = ShowPopup(pOwner, popup => { shown = popup; return popup.ShowChangeLog(showChangeLog); }, out result);

            // Read after any close, OK or not, as with the message option above. The flag keeps
            // the caller's value when the popup never appeared.
            if (shown != null && result != DialogResult.None)
            {
                pShowChangeLog = shown.GetOptionValue();
            }

            // OperationCancelled here still comes with the option value read back.
            return ret;
        }

        /// <summary>
        /// The subject is not shown; the body is the popup's instruction.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowRegistrationPopup(Form pOwner, string pMailSubject, string pMailBody, out DialogResult pResult)
        {
            // Only pMailBody reaches the popup. pResult is the only result given back.
            return ShowPopup(pOwner, popup => popup.ShowRegistration(pMailBody), out pResult);
        }

        /// <summary>
        /// Only the dialog result comes back; no settings value is read from the popup here.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowNetworkConnectionSettingsPopup(Form pOwner, string pTitle, string pInstructions, out DialogResult pResult)
        {
            // pResult is None when the popup failed before showing.
            return ShowPopup(pOwner, popup => popup.ShowConnectionSettings(pTitle, pInstructions), out pResult);
        }

        public static GigaTouchGlobal.RetCodes ShowRssSettingsPopup(Form pOwner, string pTitle, string pInstructions, ref RssFeedSettings pSettings, out DialogResult pResult)
        {
            // Copied into a local because a lambda cannot capture the ref parameter pSettings.
            RssFeedSettings settings = pSettings;
            frmPopup shown = null;
            // shown is set before ShowRssSettings, so whenever ret ends up Ok it refers to the
            // popup that was confirmed.
            GigaTouchGlobal.RetCodes ret = ShowPopup(pOwner, popup => { shown = popup; return popup.ShowRssSettings(pTitle, pInstructions, settings); }, out pResult);

            // Ok comes only after ShowDialog returned OK or Yes, and by then shown has been set.
            // On cancel or failure pSettings keeps the caller's object.
            if (ret == GigaTouchGlobal.RetCodes.Ok)
            {
                // The caller's settings are replaced by the object the popup gives back, not
                // edited in place by this method.
                pSettings = shown.ResultRssSettings;
            }

            return ret;
        }

        #endregion

        #region Requests and choices

        /// <summary>
        /// pValue is the proposed text in and the text entered out.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowTextRequestPopup(Form pOwner, string pTitle, string pInstructions, string pRefTitle, string pRefValue, string pValTitle, ref string pValue, out DialogResult pResult)
        {
            // Copied into a local because a lambda cannot capture the ref parameter pValue; it is
            // the text proposed to the user.
            string value = pValue;
            frmPopup shown = null;
            // pRefTitle and pRefValue label and show a reference value beside the field titled
            // pValTitle.
            GigaTouchGlobal.RetCodes ret = ShowPopup(pOwner, popup => { shown = popup; return popup.RequestText(pTitle, pInstructions, pRefTitle, pRefValue, pValTitle, value); }, out pResult);

            // The entered text replaces pValue only on confirmation. After a cancel or a failure
            // the proposed text stays, so callers should test the return code before using it.
            if (ret == GigaTouchGlobal.RetCodes.Ok)
            {
                // ResultRequestedName is the popup's text result for this request.
                pValue = shown.ResultRequestedName;
            }

            // OperationCancelled means pValue still holds the proposed text.
            return ret;
        }

        /// <summary>
        /// Language choice without an option box. pResult is the only result, and nothing else is
        /// read after closing.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowLanguageChoosePopup(Form pOwner, string pInstructions, bool pIsDatabaseGT, string pActiveTitle, string pVisibleTitle, string pLanguageTitle, out DialogResult pResult)
        {
            // pIsDatabaseGT goes through to ChooseLanguage unchanged.
            return ShowPopup(pOwner, popup => popup.ChooseLanguage(pInstructions, pIsDatabaseGT, pActiveTitle, pVisibleTitle, pLanguageTitle), out pResult);
        }

        /// <summary>
        /// Adds an option box (pOptionText) checked as pOption; pOption receives its state when the
        /// popup closes.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowLanguageChoosePopup(Form pOwner, string pInstructions, bool pIsDatabaseGT, string pActiveTitle, string pVisibleTitle, string pLanguageTitle, string pOptionText, out DialogResult pResult, ref bool pOption)
        {
            // Copied into a local because a lambda cannot capture the ref parameter pOption.
            bool option = pOption;
            frmPopup shown = null;
            // Built the same way as the message with an option: choose the language first, then
            // add the box only if that worked.
            GigaTouchGlobal.RetCodes ret = ShowPopup(pOwner, popup =>
            {
                GigaTouchGlobal.RetCodes rc = popup.ChooseLanguage(pInstructions, pIsDatabaseGT, pActiveTitle, pVisibleTitle, pLanguageTitle);
                if (rc == GigaTouchGlobal.RetCodes.Ok)
                {
                    rc = popup.AddOptionBox(pOptionText, option);
                }
                // Set after both steps, so shown is non-null whenever the fill ran.
                shown = popup;
                return rc;
            }, out pResult);

            // As with the message option, the box state is read after OK and after a cancel.
            // pOption keeps the caller's value only if the popup never showed.
            if (shown != null && pResult != DialogResult.None)
            {
                pOption = shown.GetOptionValue();
            }

            // The return code follows ShowPopup: Ok only for OK or Yes.
            return ret;
        }

        public static GigaTouchGlobal.RetCodes ShowGigaLanguageChoosePopup(Form pOwner, string pInstructions, string pActiveTitle, string pVisibleTitle, string pLanguageTitle, ref List<GigaTouch.Localization.GigaTouchLanguageReference> pLanguages, out DialogResult pResult)
        {
            // Copied into a local because a lambda cannot capture the ref parameter pLanguages.
            List<GigaTouch.Localization.GigaTouchLanguageReference> languages = pLanguages;
            frmPopup shown = null;
            // The popup starts from the caller's list.
            GigaTouchGlobal.RetCodes ret = ShowPopup(pOwner, popup => { shown = popup; return popup.ChooseGigaLanguage(pInstructions, pActiveTitle, pVisibleTitle, pLanguageTitle, languages); }, out pResult);

            // On confirmation the caller's reference is replaced by ResultGigaLanguages. Otherwise
            // it still points to the list passed in.
            if (ret == GigaTouchGlobal.RetCodes.Ok)
            {
                pLanguages = shown.ResultGigaLanguages;
            }

            // OperationCancelled leaves pLanguages untouched.
            return ret;
        }

        /// <summary>
        /// pLocation is an out parameter, so it must be set on every path; the default enum value
        /// stands for no choice.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowImportSourceChoice(Form pOwner, string pTitle, string pInstructions, out GigaTouchGlobal.ImportLocation pLocation)
        {
            frmPopup shown = null;
            DialogResult result;
            // pOwner is handed to the popup as well as used as the dialog owner.
            GigaTouchGlobal.RetCodes ret = ShowPopup(pOwner, popup => { shown = popup; return popup.ShowImportSourceChoice(pOwner, pTitle, pInstructions); }, out result);

            // Read only on Ok, and shown is always set by then because the lambda ran before
            // ShowDialog.
            pLocation = (ret == GigaTouchGlobal.RetCodes.Ok) ? shown.ResultImportLocation : default(GigaTouchGlobal.ImportLocation);

            return ret;
        }

        /// <summary>
        /// pHasEthernet goes to the popup's destination choice. pSpecificExport is an extra text
        /// result the popup gives with the location.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowExportDestinationChoice(Form pOwner, string pTitle, string pInstructions, bool pHasEthernet, out GigaTouchGlobal.ExportLocation pLocation, out string pSpecificExport)
        {
            frmPopup shown = null;
            DialogResult result;
            GigaTouchGlobal.RetCodes ret = ShowPopup(pOwner, popup => { shown = popup; return popup.ShowExportDestinationChoice(pOwner, pTitle, pInstructions, pHasEthernet); }, out result);

            // No confirmation gives the default location together with an empty pSpecificExport,
            // so both outs are always assigned.
            pLocation = (ret == GigaTouchGlobal.RetCodes.Ok) ? shown.ResultExportLocation : default(GigaTouchGlobal.ExportLocation);
            pSpecificExport = (ret == GigaTouchGlobal.RetCodes.Ok) ? shown.ResultSpecificExport : "";

            return ret;
        }

        /// <summary>
        /// pDatabaseUnallowed, pSubPackages and pManagement shape the popup. Only the package
        /// format comes back.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowExportPackageBuildPopup(Form pOwner, bool pDatabaseUnallowed, GigaTouch.Package.SubPackages pSubPackages, GigaTouchGlobal.MachinePackageManagementType pManagement, out GigaTouchGlobal.PackageFormat pFormat)
        {
            frmPopup shown = null;
            DialogResult result;
            GigaTouchGlobal.RetCodes ret = ShowPopup(pOwner, popup => { shown = popup; return popup.ShowExportPackageBuildPopup(pDatabaseUnallowed, pSubPackages, pManagement); }, out result);

            // pFormat is the default PackageFormat unless the popup was confirmed.
            pFormat = (ret == GigaTouchGlobal.RetCodes.Ok) ? shown.ResultPackageFormat : default(GigaTouchGlobal.PackageFormat);

            return ret;
        }

        /// <summary>
        /// A single popup gathers everything a menu operation needs. All ten outs are filled from
        /// shown only on Ok.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowMenuPreparationPopup(Form pOwner, string pTitle, GigaTouchGlobal.MenuOperation pMenuOperation,
            out int pProjectIndex, out int pMenuIndex, out GigaTouchGlobal.MenuType pMenuType, out int pMMIIndex, out int pLanguageIndex,
            out string pDestination, out WorkbookFormat pFileFormat, out GigaTouch.ConfigurationFile.MenuConfigurationXml pMenu,
            out GigaTouch.ConfigurationFile.ProjectConfigurationXml pProject, out List<ProjectLanguageInfo> pProjectLanguages)
        {
            frmPopup shown = null;
            DialogResult result;
            GigaTouchGlobal.RetCodes ret = ShowPopup(pOwner, popup => { shown = popup; return popup.ShowMenuPreparation(pTitle, pMenuOperation); }, out result);
            // Computed once, so every out below reads the same confirmation.
            bool ok = (ret == GigaTouchGlobal.RetCodes.Ok);

            // The index outs use -1 for "not chosen", the strings use "", the enums their default
            // and the objects null. A caller can test any one of them, but the return code is the
            // plain signal.
            pProjectIndex = ok ? shown.ResultProjectIndexInConfiguration : -1;
            pMenuIndex = ok ? shown.ResultMenuIndexInConfiguration : -1;
            pMenuType = ok ? shown.ResultMenuTypeInConfiguration : default(GigaTouchGlobal.MenuType);
            pMMIIndex = ok ? shown.ResultMMIIndexInConfiguration : -1;
            pLanguageIndex = ok ? shown.ResultLanguageIndexInConfiguration : -1;
            pDestination = ok ? shown.ResultDestination : "";
            pFileFormat = ok ? shown.ResultExcelFormat : default(WorkbookFormat);
            pMenu = ok ? shown.ResultMenu : null;
            pProject = ok ? shown.ResultProject : null;
            // ResultProjectLanguages is handed back as the popup holds it.
            pProjectLanguages = ok ? shown.ResultProjectLanguages : null;

            // OperationCancelled comes with every out set to its empty value.
            return ret;
        }

        /// <summary>
        /// The package browser over pDataSet; pResultDataSet and pNode are what the browser kept
        /// and the node chosen.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowPackagesBrowser(Form pOwner, string pInstructions, string pInitialPath, string pInitialName, DataSet pDataSet, bool pCheckNameAndAddNode,
            out DialogResult pResult, out DataSet pResultDataSet, out GigaTouch.Package.RepositoryNode pNode)
        {
            // pOwner goes to BrowseForMMI as well as to ShowDialog. pCheckNameAndAddNode is passed
            // through unchanged.
            frmPopup shown = null;
            GigaTouchGlobal.RetCodes ret = ShowPopup(pOwner, popup => { shown = popup; return popup.BrowseForMMI(pInstructions, pInitialPath, pInitialName, pDataSet, pCheckNameAndAddNode, pOwner); }, out pResult);

            // Unless confirmed, the caller gets its own pDataSet back, so pResultDataSet is never
            // null just because the popup was cancelled.
            pResultDataSet = (ret == GigaTouchGlobal.RetCodes.Ok) ? shown.ResultDataSet : pDataSet;
            // pNode is null whenever the browser was not confirmed.
            pNode = (ret == GigaTouchGlobal.RetCodes.Ok) ? shown.ResultNode : null;

            return ret;
        }

        #endregion

        #region Playlists and pictures

        /// <summary>
        /// The four flags pStandby, pDisabled, pRotation and pDirect go to the popup unchanged. It
        /// gives back a playlist type and whether the file system is used.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowPlaylistFileSourceChoice(Form pOwner, string pTitle, string pInstructions, bool pStandby, bool pDisabled, bool pRotation, bool pDirect,
            out GigaTouch.Editors.editorPlaylists.PlaylistType pPlaylistType, out bool pUseFileSystem)
        {
            frmPopup shown = null;
            DialogResult result;
            GigaTouchGlobal.RetCodes ret = ShowPopup(pOwner, popup => { shown = popup; return popup.ShowPlaylistFileSourceChoice(pOwner, pTitle, pInstructions, pStandby, pDisabled, pRotation, pDirect); }, out result);

            pPlaylistType = (ret == GigaTouchGlobal.RetCodes.Ok) ? shown.ResultPlaylistType : default(GigaTouch.Editors.editorPlaylists.PlaylistType);
            // With &&, shown is read only when ret is Ok, so pUseFileSystem is false after a
            // cancel or a failure.
            pUseFileSystem = (ret == GigaTouchGlobal.RetCodes.Ok) && shown.ResultUseFS;

            return ret;
        }

        /// <summary>
        /// pAllowVideos and pAllowPictures go to the popup unchanged; the chosen media comes back.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowPlaylistFileGet(Form pOwner, string pTitle, string pInstructions, GigaTouch.Editors.editorPlaylists.PlaylistType pPlaylistType, bool pAllowVideos, bool pAllowPictures,
            out GigaTouch.XmlConversion.XmlPlaylists_Media pMedia)
        {
            frmPopup shown = null;
            DialogResult result;
            GigaTouchGlobal.RetCodes ret = ShowPopup(pOwner, popup => { shown = popup; return popup.ShowPlaylistFileGet(pOwner, pTitle, pInstructions, pPlaylistType, pAllowVideos, pAllowPictures); }, out result);

            // pMedia is null unless confirmed.
            pMedia = (ret == GigaTouchGlobal.RetCodes.Ok) ? shown.ResultPlaylistFile : null;

            return ret;
        }

        /// <summary>
        /// pLanguageTable is passed to the popup as it is. The chosen id comes back.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowPlaylistStepLanguageSelection(Form pOwner, DataTable pLanguageTable, out int pLanguageId)
        {
            frmPopup shown = null;
            DialogResult result;
            GigaTouchGlobal.RetCodes ret = ShowPopup(pOwner, popup => { shown = popup; return popup.ShowPlaylistStepLanguageSelection(pOwner, pLanguageTable); }, out result);

            // -1 means no language was chosen, from a cancel or a failure.
            pLanguageId = (ret == GigaTouchGlobal.RetCodes.Ok) ? shown.ResultLanguageId : -1;

            return ret;
        }

        /// <summary>
        /// Same as the playlist step selection, with pInitialPictureId as the popup's starting
        /// picture.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowPictureLanguageSelection(Form pOwner, DataTable pLanguageTable, int pInitialPictureId, out int pLanguageId)
        {
            frmPopup shown = null;
            DialogResult result;
            GigaTouchGlobal.RetCodes ret = ShowPopup(pOwner, popup => { shown = popup; return popup.ShowPictureLanguageSelection(pOwner, pLanguageTable, pInitialPictureId); }, out result);

            // -1 when not confirmed, as in the playlist step selection.
            pLanguageId = (ret == GigaTouchGlobal.RetCodes.Ok) ? shown.ResultLanguageId : -1;

            return ret;
        }

        #endregion

        #region MMI editing

        /// <summary>
        /// pOptionMessage labels the popup's option. On Ok, pApplyToAllButtonsOfKeyboard becomes
        /// that option's state.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowFontPopup(Form pOwner, GigaTouch.XmlConversion.XmlGlobal_Font pInitialFont, string pOptionMessage, ref GigaTouch.Package.Package pCurrentMMI, ref bool pApplyToAllButtonsOfKeyboard,
            out GigaTouch.XmlConversion.XmlGlobal_Font pFont)
        {
            // Both ref parameters are copied into locals because a lambda cannot capture them.
            // EditFont receives the locals by ref.
            GigaTouch.Package.Package currentMMI = pCurrentMMI;
            bool applyToAll = pApplyToAllButtonsOfKeyboard;
            frmPopup shown = null;
            DialogResult result;
            // EditFont may change currentMMI and applyToAll through its own ref parameters while
            // the popup is filled.
            GigaTouchGlobal.RetCodes ret = ShowPopup(pOwner, popup => { shown = popup; return popup.EditFont(pInitialFont, pOptionMessage, ref currentMMI, ref applyToAll); }, out result);

            // Written back whatever the result, so the caller gets any change EditFont made to the
            // package reference even after a cancel. If the fill never ran, the local still holds
            // the caller's value.
            pCurrentMMI = currentMMI;
            // pFont is an out parameter and is null unless the popup was confirmed.
            pFont = null;
            if (ret == GigaTouchGlobal.RetCodes.Ok)
            {
                pFont = shown.ResultFont;
                // The flag comes from ResultOption after closing, not from the applyToAll local.
                // After a cancel it keeps the caller's value.
                pApplyToAllButtonsOfKeyboard = shown.ResultOption;
            }

            // Callers should use pFont only when this returns Ok.
            return ret;
        }

        /// <summary>
        /// pButtonId says which button the language belongs to. The chosen language id comes back.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowButtonLanguagePopup(Form pOwner, int pInitialLanguageId, int pButtonId, ref GigaTouch.Package.Package pCurrentMMI, out int pLanguageId)
        {
            frmPopup shown = null;
            DialogResult result;
            GigaTouchGlobal.RetCodes ret = ShowPopup(pOwner, popup => { shown = popup; return popup.ChangeButtonLanguage(pInitialLanguageId, pButtonId); }, out result);

            // Falls back to pInitialLanguageId, so a cancel leaves the caller with the language it
            // started from.
            pLanguageId = (ret == GigaTouchGlobal.RetCodes.Ok) ? shown.ResultButtonLanguageId : pInitialLanguageId;

            return ret;
        }

        /// <summary>
        /// pSelectionId says which selection is renamed. The chosen name id comes back.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowChangeSelectionNameIdPopup(Form pOwner, int pInitialNameId, int pSelectionId, ref GigaTouch.Package.Package pCurrentMMI, out int pNameId)
        {
            frmPopup shown = null;
            DialogResult result;
            GigaTouchGlobal.RetCodes ret = ShowPopup(pOwner, popup => { shown = popup; return popup.ChangeSelectionNameId(pInitialNameId, pSelectionId); }, out result);

            // Falls back to pInitialNameId when not confirmed.
            pNameId = (ret == GigaTouchGlobal.RetCodes.Ok) ? shown.ResultSelectionNameId : pInitialNameId;

            return ret;
        }

        /// <summary>
        /// pBrandType goes to ChangeBrand. The chosen brand id comes back.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowBrandPopup(Form pOwner, int pInitialBrandId, GigaTouchGlobal.BrandType pBrandType, out int pBrandId)
        {
            frmPopup shown = null;
            DialogResult result;
            GigaTouchGlobal.RetCodes ret = ShowPopup(pOwner, popup => { shown = popup; return popup.ChangeBrand(pInitialBrandId, pBrandType); }, out result);

            // Falls back to pInitialBrandId when not confirmed.
            pBrandId = (ret == GigaTouchGlobal.RetCodes.Ok) ? shown.ResultBrandId : pInitialBrandId;

            return ret;
        }

        /// <summary>
        /// pMode, pInitialSelection and pInitialTriadId set up the triad request. pNewTriadId says
        /// whether the id returned is a new one.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowGetTriadPopup(Form pOwner, string pTitle, string pInstructions, GigaTouch.Package.KeySelectionInfoList pSelections,
            List<GigaTouch.Package.SelectionTriadFromFileSystem> pSelectionPictures, TriadRequestPopup.TriadRequestPopupMode pMode, GigaTouch.Package.KeySelectionInfoStep pInitialSelection, int pInitialTriadId,
            out DialogResult pResult, out int pTriadId, out bool pNewTriadId)
        {
            frmPopup shown = null;
            GigaTouchGlobal.RetCodes ret = ShowPopup(pOwner, popup => { shown = popup; return popup.GetTriad(pTitle, pInstructions, pSelections, pSelectionPictures, pMode, pInitialSelection, pInitialTriadId); }, out pResult);

            // Falls back to pInitialTriadId when not confirmed.
            pTriadId = (ret == GigaTouchGlobal.RetCodes.Ok) ? shown.ResultTriadId : pInitialTriadId;
            // Short-circuited, so shown is read only on Ok and pNewTriadId is false otherwise.
            pNewTriadId = (ret == GigaTouchGlobal.RetCodes.Ok) && shown.ResultNewTriadId;

            return ret;
        }

        #endregion

        #region Database

        /// <summary>
        /// The time band editor works entirely inside the popup; only the return code comes back.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowEditTimeband(Form pOwner)
        {
            DialogResult result;
            // OK and Cancel differ only in the return code.
            return ShowPopup(pOwner, popup => popup.ShowEditTimeband(), out result);
        }

        /// <summary>
        /// pProdFlag and pCatFlag go to the popup together with the elements to show.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowSynchronizationElements(Form pOwner, int pProdFlag, int pCatFlag, List<DatabaseSyncronizationElement> pElements)
        {
            DialogResult result;
            // Display only: nothing is read back from the popup.
            return ShowPopup(pOwner, popup => popup.ShowSynchronizationElements(pProdFlag, pCatFlag, pElements), out result);
        }

        #endregion

        #region Database editors

        /// <summary>
        /// The out flags are the parts of the product the popup saved, in the order the product
        /// editor's UpdateRow takes them (settings first, then pictures, messages, prices, price
        /// lines and links); pNewCode is the code the product was saved with.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowEditProduct(Form pOwner, bool pGTDB, string pCode, out bool pSettingsEdited, out bool pPicturesEdited, out bool pMessagesEdited,
            out bool pPricesEdited, out bool pPriceLinesEdited, out bool pLinksEdited, out string pNewCode)
        {
            frmPopup shown = null;
            DialogResult result;
            // pCode names the product to edit. pGTDB is passed to the popup after pCode.
            GigaTouchGlobal.RetCodes ret = ShowPopup(pOwner, popup => { shown = popup; return popup.ShowEditProduct(pCode, pGTDB); }, out result);
            // True exactly when ShowDialog returned, whatever button closed the popup. Init, fill
            // or show failures leave it false.
            bool read = (shown != null && result != DialogResult.None);

            // On cancel frmPopup itself clears these results, so they are read whenever the popup was shown.
            pSettingsEdited = read && shown.ResultSettingsEdited;
            // Each flag uses &&, so shown is read only when read is true, and every flag is false
            // when the popup never appeared.
            pPicturesEdited = read && shown.ResultPicturesEdited;
            pMessagesEdited = read && shown.ResultMessagesEdited;
            pPricesEdited = read && shown.ResultPricesEdited;
            pPriceLinesEdited = read && shown.ResultPriceLinesEdited;
            pLinksEdited = read && shown.ResultLinksEdited;
            // pNewCode is empty when the popup never appeared. After a cancel it is whatever
            // ResultCode holds.
            pNewCode = read ? shown.ResultCode : "";

            return ret;
        }

        /// <summary>
        /// Same reading as ShowEditProduct, for the parts a category has.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowEditCategory(Form pOwner, bool pGTDB, string pCode, out bool pSettingsEdited, out bool pPicturesEdited, out bool pMessagesEdited, out string pNewCode)
        {
            // Called like ShowEditProduct, but the popup is the category editor.
            frmPopup shown = null;
            DialogResult result;
            GigaTouchGlobal.RetCodes ret = ShowPopup(pOwner, popup => { shown = popup; return popup.ShowEditCategory(pCode, pGTDB); }, out result);
            // The same condition as in ShowEditProduct: read after OK and after a cancel, not
            // after a failure.
            bool read = (shown != null && result != DialogResult.None);

            pSettingsEdited = read && shown.ResultSettingsEdited;
            pPicturesEdited = read && shown.ResultPicturesEdited;
            pMessagesEdited = read && shown.ResultMessagesEdited;
            // Empty when the popup never appeared.
            pNewCode = read ? shown.ResultCode : "";

            return ret;
        }

        /// <summary>
        /// Same reading as ShowEditProduct, for the parts a promotion has (time bands in place of
        /// links).
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowEditPromotion(Form pOwner, string pCode, out bool pSettingsEdited, out bool pPicturesEdited, out bool pMessagesEdited,
            out bool pPricesEdited, out bool pPriceLinesEdited, out bool pTimeBandsEdited, out string pNewCode)
        {
            // Unlike the product and category editors, this takes no pGTDB argument.
            frmPopup shown = null;
            DialogResult result;
            GigaTouchGlobal.RetCodes ret = ShowPopup(pOwner, popup => { shown = popup; return popup.ShowEditPromotion(pCode); }, out result);
            // The same condition as in ShowEditProduct, so a cancel still reads the popup's flags.
            bool read = (shown != null && result != DialogResult.None);

            pSettingsEdited = read && shown.ResultSettingsEdited;
            pPicturesEdited = read && shown.ResultPicturesEdited;
            pMessagesEdited = read && shown.ResultMessagesEdited;
            pPricesEdited = read && shown.ResultPricesEdited;
            pPriceLinesEdited = read && shown.ResultPriceLinesEdited;
            pTimeBandsEdited = read && shown.ResultTimeBandsEdited;
            // Empty when the popup never appeared.
            pNewCode = read ? shown.ResultCode : "";

            return ret;
        }

        /// <summary>
        /// pPlanogramId and pPositionId name the position to edit.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowEditPosition(Form pOwner, int pPlanogramId, int pPositionId, out bool pSettingsEdited)
        {
            frmPopup shown = null;
            DialogResult result;
            GigaTouchGlobal.RetCodes ret = ShowPopup(pOwner, popup => { shown = popup; return popup.ShowEditPosition(pPlanogramId, pPositionId); }, out result);

            // Unlike the product editors, this flag is read only on Ok, so a cancelled position
            // edit always reports false.
            pSettingsEdited = (ret == GigaTouchGlobal.RetCodes.Ok) && shown.ResultSettingsEdited;

            return ret;
        }

        /// <summary>
        /// The chosen product and category synchronisation flags; -1 when the popup was not
        /// confirmed.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowSyncDatabaseOptions(Form pOwner, out int pProductsFlag, out int pCategoriesFlag)
        {
            frmPopup shown = null;
            DialogResult result;
            GigaTouchGlobal.RetCodes ret = ShowPopup(pOwner, popup => { shown = popup; return popup.ShowSyncDatabaseOptions(); }, out result);

            // Both flags are read only on confirmation.
            pProductsFlag = (ret == GigaTouchGlobal.RetCodes.Ok) ? shown.ResultSyncFlag_Prod : -1;
            pCategoriesFlag = (ret == GigaTouchGlobal.RetCodes.Ok) ? shown.ResultSyncFlag_Cat : -1;

            return ret;
        }

        /// <summary>
        /// pShowInactives is the popup's "show visibility issues" box in and out. On OK pIssues
        /// becomes the list with the actions chosen and pActionChosen says whether any shown issue
        /// got an action, so the caller solves and checks again; otherwise both stay as they were
        /// and pActionChosen is false.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowDatabaseIssues(Form pOwner, out bool pActionChosen, ref bool pShowInactives, ref List<DatabaseIssue> pIssues)
        {
            // Both ref parameters are copied into locals because a lambda cannot capture them.
            bool showInactives = pShowInactives;
            List<DatabaseIssue> issues = pIssues;
            frmPopup shown = null;
            DialogResult result;
            // The popup starts from the caller's issue list and the caller's visibility choice.
            GigaTouchGlobal.RetCodes ret = ShowPopup(pOwner, popup => { shown = popup; return popup.ShowDatabaseIssues(issues, showInactives); }, out result);

            // Cleared first, so a cancel or a failure always reports that no action was chosen.
            pActionChosen = false;
            if (ret == GigaTouchGlobal.RetCodes.Ok)
            {
                // All three results are read together, and only on Ok. The caller's list and flag
                // are never half updated.
                pActionChosen = shown.ResultAtLeastAnAction;
                pShowInactives = shown.ResultShowInactiveIssues;
                // The caller's reference is replaced by ResultIssues, not edited here.
                pIssues = shown.ResultIssues;
            }

            return ret;
        }

        #endregion

        #region Canto categories and battery promotions

        /// <summary>
        /// The popup saves its own edits. Its results are copied by frmPopup on cancel too, so
        /// they are read whenever the popup was shown: the new picture, text and brand offsets, the
        /// enabled state, and which offsets and files were changed.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowEditCantoCategoryPopup(Form pOwner, int pIndex, int pButtonId, int pPictureBase, int pDisabledPictureBase, int pInitialPictureOffset, int pPictureNumber,
            int pBrandBase, int pInitialBrandOffset, int pBrandNumber, int pTextBase, int pInitialTextOffset, int pTextNumber, bool pInitialEnabled,
            out int pTextOffset, out int pPictureOffset, out bool pEnabled, out int pBrandOffset,
            out bool pPictureOffsetEdited, out bool pEnabledEdited, out bool pTextsEdited, out bool pBrandOffsetEdited, out bool pDisabledPicturesEdited, out bool pPicturesEdited,
            out bool pTextOffsetEdited, out bool pBrandsEdited)
        {
            // Every input goes to EditCantoCategory unchanged. Each base with its offset and
            // number describes one range of pictures, brands or texts.
            frmPopup shown = null;
            DialogResult result;
            GigaTouchGlobal.RetCodes ret = ShowPopup(pOwner, popup =>
            {
                // Set before EditCantoCategory runs, so shown is non-null whenever the fill was
                // attempted.
                shown = popup;
                return popup.EditCantoCategory(pIndex, pButtonId, pPictureBase, pDisabledPictureBase, pInitialPictureOffset, pPictureNumber,
                                               pBrandBase, pInitialBrandOffset, pBrandNumber, pTextBase, pInitialTextOffset, pTextNumber, pInitialEnabled);
            }, out result);
            // True after OK and after a cancel, and false only when the popup never appeared.
            bool read = (shown != null && result != DialogResult.None);

            // The four value outs fall back to their initial inputs when the popup never appeared.
            // For example, pInitialTextOffset 3 comes back as 3.
            pTextOffset = read ? shown.ResultMessageId : pInitialTextOffset;
            pPictureOffset = read ? shown.ResultMainId : pInitialPictureOffset;
            pEnabled = read ? shown.ResultEnabled : pInitialEnabled;
            pBrandOffset = read ? shown.ResultBrandId : pInitialBrandOffset;
            // The edited flags use &&, so all of them are false when the popup never appeared.
            pPictureOffsetEdited = read && shown.ResultPictureOffsetEdited;
            pEnabledEdited = read && shown.ResultEnabledEdited;
            pTextsEdited = read && shown.ResultAtLEastATextValuesEdited;
            pBrandOffsetEdited = read && shown.ResultBrandOffsetEdited;
            pDisabledPicturesEdited = read && shown.ResultAtLEastADisabledPictureFileEdited;
            pPicturesEdited = read && shown.ResultAtLEastAPictureFileEdited;
            pTextOffsetEdited = read && shown.ResultTextOffsetEdited;
            // ResultAtLEastABrandFileEdited is used only by the Canto category, which is the only
            // one with brands.
            pBrandsEdited = read && shown.ResultAtLEastABrandFileEdited;

            return ret;
        }

        /// <summary>
        /// Same reading as ShowEditCantoCategoryPopup; a battery promotion has no brand.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowEditBatteryPromoPopup(Form pOwner, int pIndex, int pButtonId, int pPictureBase, int pDisabledPictureBase, int pInitialPictureOffset, int pPictureNumber,
            int pTextBase, int pInitialTextOffset, int pTextNumber, bool pInitialEnabled,
            out int pPictureOffset, out int pTextOffset, out bool pEnabled,
            out bool pPictureOffsetEdited, out bool pEnabledEdited, out bool pDisabledPicturesEdited, out bool pTextsEdited, out bool pPicturesEdited, out bool pTextOffsetEdited)
        {
            // The same inputs as the Canto category, without the brand range.
            frmPopup shown = null;
            DialogResult result;
            GigaTouchGlobal.RetCodes ret = ShowPopup(pOwner, popup =>
            {
                // Set before EditBatteryPromo, so it is non-null whenever the fill was attempted.
                shown = popup;
                return popup.EditBatteryPromo(pIndex, pButtonId, pPictureBase, pDisabledPictureBase, pInitialPictureOffset, pPictureNumber,
                                              pTextBase, pInitialTextOffset, pTextNumber, pInitialEnabled);
            }, out result);
            // The same condition as in the Canto category: read after OK or a cancel, not after a
            // failure.
            bool read = (shown != null && result != DialogResult.None);

            // The value outs fall back to the initial inputs when the popup never appeared.
            pPictureOffset = read ? shown.ResultMainId : pInitialPictureOffset;
            pTextOffset = read ? shown.ResultMessageId : pInitialTextOffset;
            pEnabled = read ? shown.ResultEnabled : pInitialEnabled;
            // The edited flags are false when the popup never appeared.
            pPictureOffsetEdited = read && shown.ResultPictureOffsetEdited;
            pEnabledEdited = read && shown.ResultEnabledEdited;
            pDisabledPicturesEdited = read && shown.ResultAtLEastADisabledPictureFileEdited;
            pTextsEdited = read && shown.ResultAtLEastATextValuesEdited;
            pPicturesEdited = read && shown.ResultAtLEastAPictureFileEdited;
            pTextOffsetEdited = read && shown.ResultTextOffsetEdited;

            return ret;
        }

        #endregion

        #region Properties and options

        /// <summary>
        /// One list of check options and one of texts (with their icons); on OK both lists come
        /// back as edited. pHighlightedOptionKey is the key of the text shown highlighted.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowPropertyPopup(Form pOwner, string pTitle, string pInstructions, bool pUseOptionBoxes, string pHighlightedOptionKey,
            List<Image> pBoolIcons, List<Image> pTextIcons, ref List<DoubleStringAndBool> pBoolOptions, ref List<BannerMessage> pTextOptions)
        {
            // Both ref lists are copied into locals because a lambda cannot capture ref
            // parameters.
            List<DoubleStringAndBool> boolOptions = pBoolOptions;
            List<BannerMessage> textOptions = pTextOptions;
            frmPopup shown = null;
            DialogResult result;
            GigaTouchGlobal.RetCodes ret = ShowPopup(pOwner, popup =>
            {
                shown = popup;
                // The constant false and "" arguments are fixed for this overload; the callers
                // cannot set them.
                return popup.ShowOptions(pTitle, pInstructions, boolOptions, textOptions, pUseOptionBoxes, pBoolIcons, pTextIcons, false, "", pHighlightedOptionKey);
            }, out result);

            // Both lists are replaced together, and only on confirmation. Otherwise the caller
            // keeps its own references.
            if (ret == GigaTouchGlobal.RetCodes.Ok)
            {
                pBoolOptions = shown.ResultBoolOptions;
                // Either result may be a different object from the list passed in, so callers
                // should use the returned references.
                pTextOptions = shown.ResultTextOptions;
            }

            return ret;
        }

        /// <summary>
        /// The same with one tab per message (pIds, with the original text of each in
        /// pOriginalMessages, in the language pDefaultLanguageName).
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowPropertyPopup(Form pOwner, string pTitle, string pInstructions, List<int> pIds, List<string> pOriginalMessages, string pDefaultLanguageName,
            bool pUseOptionBoxes, List<string> pHighlightedOptionKey, List<List<Image>> pBoolIcons, List<List<Image>> pTextIcons,
            ref List<List<DoubleStringAndBool>> pBoolOptions, ref List<List<BannerMessage>> pTextOptions)
        {
            // Copied into locals because a lambda cannot capture ref parameters. The outer list
            // holds one inner list per tab.
            List<List<DoubleStringAndBool>> boolOptions = pBoolOptions;
            List<List<BannerMessage>> textOptions = pTextOptions;
            frmPopup shown = null;
            DialogResult result;
            GigaTouchGlobal.RetCodes ret = ShowPopup(pOwner, popup =>
            {
                shown = popup;
                // pIds, pOriginalMessages, pBoolIcons, pTextIcons and pHighlightedOptionKey are
                // passed through as they are, with one entry per tab.
                return popup.ShowTabbedOptions(pTitle, pInstructions, pIds, pOriginalMessages, pDefaultLanguageName, boolOptions, textOptions, pUseOptionBoxes, pBoolIcons, pTextIcons, pHighlightedOptionKey);
            }, out result);

            if (ret == GigaTouchGlobal.RetCodes.Ok)
            {
                // Both tab lists are replaced together, and only on confirmation.
                pBoolOptions = shown.ResultTabbedBoolOptions;
                pTextOptions = shown.ResultTabbedTextOptions;
            }

            return ret;
        }

        /// <summary>
        /// The user settings that the program reads and that have no editor of their own, as
        /// independent check options named by their setting (the text is the localized string of
        /// that name). Confirmed values are written back and the user configuration saved.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowApplicationOptionsPopup(Form pOwner)
        {
            // Program.UserConfig is changed in place, so the new values are visible to the rest of
            // the program as soon as they are assigned, even if Save then fails.
            GigaTouch.ConfigurationFile.UserConfiguration config = Program.UserConfig;
            // The first string of each option is the key the switch below looks for, and the
            // second is the text shown. Keys must match those cases exactly, including names such
            // as CheckFileSizesAndRetryTransfres and KeepDatabaseModulesTogheterOnNetwork as they
            // are spelled.
            List<DoubleStringAndBool> options = new List<DoubleStringAndBool>();
            // Stays null: this popup has only check options and no text options.
            List<BannerMessage> texts = null;
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                options.Add(new DoubleStringAndBool("CheckForUpgradesOnStartUp", GigaTouch.Localization.LocalizationManager.GetString("CheckForUpgradesOnStartUp"), config.CheckForUpgradesOnStartUp));
                options.Add(new DoubleStringAndBool("ShowChangeLogAtStartUp", GigaTouch.Localization.LocalizationManager.GetString("ShowChangeLogAtStartUp"), config.ShowChangeLogAtStartUp));
                options.Add(new DoubleStringAndBool("LoadThumbsWhileOpening", GigaTouch.Localization.LocalizationManager.GetString("LoadThumbsWhileOpening"), config.LoadThumbsWhileOpening));
                options.Add(new DoubleStringAndBool("CheckFileSizesAndRetryTransfres", GigaTouch.Localization.LocalizationManager.GetString("CheckFileSizesAndRetryTransfres"), config.CheckFileSizesAndRetryTransfres));
                options.Add(new DoubleStringAndBool("AutoCloseTransferIfOk", GigaTouch.Localization.LocalizationManager.GetString("AutoCloseTransferIfOk"), config.AutoCloseTransferIfOk));
                options.Add(new DoubleStringAndBool("ShowVisibilityDatabaseIssues", GigaTouch.Localization.LocalizationManager.GetString("ShowVisibilityDatabaseIssues"), config.ShowVisibilityDatabaseIssues));
                options.Add(new DoubleStringAndBool("KeepDatabaseModulesTogheterOnNetwork", GigaTouch.Localization.LocalizationManager.GetString("KeepDatabaseModulesTogheterOnNetwork"), config.KeepDatabaseModulesTogheterOnNetwork));
                options.Add(new DoubleStringAndBool("WriteFunctionDictionary", GigaTouch.Localization.LocalizationManager.GetString("WriteFunctionDictionary"), config.WriteFunctionDictionary));

                // Uses the single-list property overload: no instructions, no highlighted key,
                // plain check options (pUseOptionBoxes false) and no icons.
                ret = ShowPropertyPopup(pOwner, GigaTouch.Localization.LocalizationManager.GetString("cmdName_Options"), "", false, "", null, null, ref options, ref texts);

                // options can be null after the call, because on Ok it is replaced by the popup's
                // ResultBoolOptions.
                if (ret == GigaTouchGlobal.RetCodes.Ok && options != null)
                {
                    foreach (DoubleStringAndBool option in options)
                    {
                        // An option whose key has no case here is ignored, so a new setting needs
                        // both an Add above and a case here.
                        switch (option.FirstString)
                        {
                            case "CheckForUpgradesOnStartUp": config.CheckForUpgradesOnStartUp = option.BoolValue; break;
                            case "ShowChangeLogAtStartUp": config.ShowChangeLogAtStartUp = option.BoolValue; break;
                            case "LoadThumbsWhileOpening": config.LoadThumbsWhileOpening = option.BoolValue; break;
                            case "CheckFileSizesAndRetryTransfres": config.CheckFileSizesAndRetryTransfres = option.BoolValue; break;
                            case "AutoCloseTransferIfOk": config.AutoCloseTransferIfOk = option.BoolValue; break;
                            case "ShowVisibilityDatabaseIssues": config.ShowVisibilityDatabaseIssues = option.BoolValue; break;
                            case "KeepDatabaseModulesTogheterOnNetwork": config.KeepDatabaseModulesTogheterOnNetwork = option.BoolValue; break;
                            case "WriteFunctionDictionary": config.WriteFunctionDictionary = option.BoolValue; break;
                        }
                    }
                    // Writes only after confirmation. The return code of Save becomes this
                    // method's result, so a failed save reaches the caller.
                    ret = config.Save(GigaTouchGlobal.SaveMode.Overwrite);
                }
                else if (ret == GigaTouchGlobal.RetCodes.OperationCancelled)
                {
                    // A cancel is the user's choice, not a problem: nothing is written and Ok goes back.
                    ret = GigaTouchGlobal.RetCodes.Ok;
                }
            }
            catch (Exception ex)
            {
                // Any exception, from building the list to saving, ends here, and its logged code
                // is returned.
                ret = GigaTouchGlobal.WriteException(ex);
            }

            // Ok after a cancel or a successful save, otherwise the failing code.
            return ret;
        }

        #endregion

        #region Preparations and tests

        /// <summary>
        /// The project root chosen (pProjectPath), the MMI folder of a touch project or the strings
        /// folder of a display project (pSourcePath), the menu type, the destination folder
        /// (pDestination), the language chosen (pLanguageId and its name pLanguageName) and the
        /// workbook format.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowStringPreparationPopup(Form pOwner, string pTitle, out string pProjectPath, out string pSourcePath, out GigaTouchGlobal.MenuType pMenuType,
            out string pDestination, out int pLanguageId, out string pLanguageName, out WorkbookFormat pFormat)
        {
            frmPopup shown = null;
            DialogResult result;
            // The popup gathers every choice. All the outs are read only on Ok.
            GigaTouchGlobal.RetCodes ret = ShowPopup(pOwner, popup => { shown = popup; return popup.ShowStringPreparation(pTitle); }, out result);
            // Computed once, so every out below reads the same confirmation.
            bool ok = (ret == GigaTouchGlobal.RetCodes.Ok);

            pProjectPath = ok ? shown.ResultRootPath : "";
            // The MMI folder wins when it is set. For example, an MMI path of "" with a strings
            // path of C:\P\Strings gives C:\P\Strings.
            pSourcePath = ok ? (shown.ResultMMIPath != "" ? shown.ResultMMIPath : shown.ResultStringsPath) : "";
            pMenuType = ok ? shown.ResultMenuType : default(GigaTouchGlobal.MenuType);
            pDestination = ok ? shown.ResultDestination : "";
            // -1 and "" mean no language when not confirmed.
            pLanguageId = ok ? shown.ResultLanguageId : -1;
            pLanguageName = ok ? shown.ResultLanguageName : "";
            pFormat = ok ? shown.ResultExcelFormat : default(WorkbookFormat);

            return ret;
        }

        /// <summary>
        /// The test files chosen and the name of the package they go to.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowTestFileSend(Form pOwner, out GigaTouch.ReviewPanel.ReviewFiles pFiles, out string pPackageFullName)
        {
            frmPopup shown = null;
            DialogResult result;
            // TestFileSend needs no input. The popup gathers the files and the destination.
            GigaTouchGlobal.RetCodes ret = ShowPopup(pOwner, popup => { shown = popup; return popup.TestFileSend(); }, out result);

            // pFiles is null and pPackageFullName is "" unless confirmed.
            pFiles = (ret == GigaTouchGlobal.RetCodes.Ok) ? shown.ResultItemsToSend : null;
            pPackageFullName = (ret == GigaTouchGlobal.RetCodes.Ok) ? shown.ResultDestination : "";

            return ret;
        }

        #endregion

        #region Explorer

        /// <summary>
        /// Chooses a media file of one of pFormats; pMediaType becomes the media type of the file
        /// chosen. pPreview is not used by the explorer, which always opens in its details view.
        /// Like the question popup this returns Ok once shown, the choice being in pResult.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowExplorerPopup(Form pOwner, string pInstructions, string pInitialPath, string pInitialName, List<ImportExportManager.ImportExportFormat> pFormats, bool pPreview,
            out DialogResult pResult, out string pFullName, ref GigaTouchGlobal.MediaType pMediaType)
        {
            // Starts as unknown and is overwritten by the three-file-argument overload only when a
            // file was confirmed.
            ImportExportManager.ImportExportFormat format = ImportExportManager.ImportExportFormat.unknown;
            // pPreview is not forwarded to the explorer.
            GigaTouchGlobal.RetCodes ret = ShowExplorerPopup(pOwner, pInstructions, pInitialPath, pInitialName, pFormats, out pResult, out pFullName, ref format);

            // ShowExplorer returns Ok after any close, so only pResult tells a confirmed choice
            // from a cancel. pMediaType keeps the caller's value unless both tests pass.
            if (ret == GigaTouchGlobal.RetCodes.Ok && pResult == DialogResult.OK)
            {
                // The media type follows the format taken from the extension of the chosen file.
                pMediaType = ImportExportManager.GetMediaTypeFromFileFormat(format);
            }

            return ret;
        }

        /// <summary>
        /// Chooses a file of one of pFormats (or a folder, when pFormats holds folder); pFormat
        /// becomes the format of what was chosen.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowExplorerPopup(Form pOwner, string pInstructions, string pInitialPath, string pInitialName, List<ImportExportManager.ImportExportFormat> pFormats,
            out DialogResult pResult, out string pFullName, ref ImportExportManager.ImportExportFormat pFormat)
        {
            // Files are always allowed. Folders are allowed only when pFormats contains folder,
            // and a null pFormats allows files with no filter.
            GigaTouchGlobal.RetCodes ret = ShowExplorer(pOwner, pInstructions, JoinPath(pInitialPath, pInitialName), pFormats,
                                                        pFormats != null && pFormats.Contains(ImportExportManager.ImportExportFormat.folder), true, out pResult, out pFullName);

            // After a cancel, pFormat keeps the caller's value.
            if (ret == GigaTouchGlobal.RetCodes.Ok && pResult == DialogResult.OK)
            {
                // GetExtension returns the extension with its dot, so "menu.xlsx" passes ".xlsx",
                // and a name with no extension passes "".
                pFormat = ImportExportManager.GetFileFormatFromFormatName(System.IO.Path.GetExtension(pFullName));
            }

            return ret;
        }

        /// <summary>
        /// Chooses where to save: a file (saveFile; a folder chosen gets pInitialName, with the
        /// extension of pFormat when it has none) or a folder (openFolder). pReplace is true when
        /// a file chosen to save over already exists.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowExplorerPopup(Form pOwner, string pInstructions, string pInitialPath, string pInitialName, GigaTouchGlobal.DialogType pDialogType,
            List<ImportExportManager.ImportExportFormat> pFormats, bool pPreview, out DialogResult pResult, out string pFullName, out bool pReplace, ref ImportExportManager.ImportExportFormat pFormat)
        {
            // Folders are always selectable. Files are selectable only for saveFile, so openFolder
            // can only return a folder.
            bool saveFile = (pDialogType == GigaTouchGlobal.DialogType.saveFile);
            // The explorer starts at pInitialPath joined with pInitialName.
            GigaTouchGlobal.RetCodes ret = ShowExplorer(pOwner, pInstructions, JoinPath(pInitialPath, pInitialName), pFormats, true, saveFile, out pResult, out pFullName);

            // Starts false, so cancel, failure and openFolder always report that nothing is
            // replaced.
            pReplace = false;
            if (ret == GigaTouchGlobal.RetCodes.Ok && pResult == DialogResult.OK && saveFile)
            {
                // Choosing an existing folder means "save into it under pInitialName".
                if (System.IO.Directory.Exists(pFullName))
                {
                    // For example, choosing D:\Out with pInitialName menu gives D:\Out\menu.
                    pFullName = JoinPath(pFullName, pInitialName);
                    // The extension is added only when the name has none and pFormat is a real
                    // file format, neither folder nor unknown.
                    if (System.IO.Path.GetExtension(pFullName) == "" && pFormat != ImportExportManager.ImportExportFormat.folder && pFormat != ImportExportManager.ImportExportFormat.unknown)
                    {
                        // GetFileFormatNameFromFormat gives the bare name, as the filter builder
                        // in ShowExplorer uses it, so a dot is put before it: a format named xlsx
                        // turns D:\Out\menu into D:\Out\menu.xlsx.
                        pFullName += "." + ImportExportManager.GetFileFormatNameFromFormat(pFormat);
                    }
                }
                else
                {
                    // A chosen file path keeps its name as it is, and pFormat is recomputed from
                    // its extension, overriding the caller's format.
                    pFormat = ImportExportManager.GetFileFormatFromFormatName(System.IO.Path.GetExtension(pFullName));
                }
                // Checked on the final name, after any folder join and extension, so it is true
                // only if that exact file exists.
                pReplace = System.IO.File.Exists(pFullName);
            }

            return ret;
        }

        /// <summary>
        /// Chooses a folder, starting from pInitialFullName.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ShowExplorerPopup(Form pOwner, string pInstructions, string pInitialFullName, out DialogResult pResult, out string pFolder)
        {
            // Folder only: no filter, and files are not selectable.
            return ShowExplorer(pOwner, pInstructions, pInitialFullName, null, true, false, out pResult, out pFolder);
        }

        private static string JoinPath(string pPath, string pName)
        {
            // A null or empty path gives just the name, or "" when pName is null. Otherwise
            // trailing backslashes are trimmed before one is added: C:\Data\ with a.txt gives
            // C:\Data\a.txt.
            return (pPath == null || pPath == "") ? (pName ?? "") : pPath.TrimEnd('\\') + "\\" + pName;
        }

        /// <summary>
        /// frmPopup has no board for the explorer, so it is hosted here the way frmPopup hosts its
        /// editors: docked over OK and Cancel, OK following the explorer's EnablePopupCommand, a
        /// double click confirming, and the selection read once confirmed. Returns Ok when shown.
        /// </summary>
        private static GigaTouchGlobal.RetCodes ShowExplorer(Form pOwner, string pInstructions, string pInitialFullName, List<ImportExportManager.ImportExportFormat> pFormats, bool pAllowFolder, bool pAllowFile,
            out DialogResult pResult, out string pSelected)
        {
            // Stays Ok after any close of the host, OK or Cancel; only setup failures change it.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            Form host = null;
            ExplorerPopup explorer = null;
            string filter = "";

            // Both outs are set first, so a failure before the dialog returns None and "".
            pResult = DialogResult.None;
            pSelected = "";

            try
            {
                // The explorer splits its filter on ';'.
                if (pFormats != null)
                {
                    // For example, formats whose names are jpg and png give the filter jpg;png. A
                    // list holding only folder gives "".
                    foreach (ImportExportManager.ImportExportFormat format in pFormats)
                    {
                        // folder is not a file extension, so it is kept out of the filter. Folder
                        // selection is governed by pAllowFolder instead.
                        if (format != ImportExportManager.ImportExportFormat.folder)
                        {
                            filter += (filter != "" ? ";" : "") + ImportExportManager.GetFileFormatNameFromFormat(format);
                        }
                    }
                }

                explorer = new ExplorerPopup();
                explorer.FileSelected += (sender, e) => { };
                // The second argument is always empty here. When Init fails no host is built, so
                // pResult stays None and Init's code is returned.
                ret = explorer.Init(pInstructions, "", filter, pInitialFullName ?? "", pAllowFolder, pAllowFile);

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // The host and its controls exist only for this one dialog and are disposed in
                    // the finally block.
                    host = new Form();
                    Button cmdOk = new Button();
                    Button cmdCancel = new Button();
                    FlowLayoutPanel commands = new FlowLayoutPanel();

                    cmdOk.Text = GigaTouch.Localization.LocalizationManager.GetString("cmdName_Ok");
                    // A button with a DialogResult closes a modal form with that result when
                    // clicked, so neither button needs a click handler.
                    cmdOk.DialogResult = DialogResult.OK;
                    cmdCancel.Text = GigaTouch.Localization.LocalizationManager.GetString("cmdName_Cancel");
                    cmdCancel.DialogResult = DialogResult.Cancel;
                    // Right to left puts Cancel, added first, at the right edge and OK to its
                    // left.
                    commands.FlowDirection = FlowDirection.RightToLeft;
                    commands.Dock = DockStyle.Bottom;
                    commands.Height = 40;
                    commands.Controls.Add(cmdCancel);
                    commands.Controls.Add(cmdOk);

                    // Docking is laid out from the back of the z-order to the front. The panel
                    // docked at the bottom must be placed first, or the filling explorer would
                    // cover it.
                    explorer.Dock = DockStyle.Fill;
                    host.Controls.Add(commands);
                    host.Controls.Add(explorer);
                    // Controls.Add puts the explorer at the back, where it would be laid out first
                    // and fill the whole form; bringing it to the front makes it fill only the
                    // space above the buttons.
                    explorer.BringToFront();

                    // The explorer enables and disables OK as its selection changes. Other command
                    // types are ignored because Cancel is always allowed.
                    explorer.EnablePopupCommand += (sender, e) =>
                    {
                        if (e.CommandToSet == GigaTouch.GigaTouchEventArgs.EnablePopupCommandEventArgs.PopupCommandType.Positive)
                        {
                            cmdOk.Enabled = e.StateToSet;
                        }
                    };
                    // Setting DialogResult on a modal form closes it, so a double click acts like
                    // pressing OK.
                    explorer.ItemDoubleClicked += (sender, e) => { host.DialogResult = DialogResult.OK; };

                    host.Text = pInstructions;
                    // Enter presses OK and Esc presses Cancel.
                    host.AcceptButton = cmdOk;
                    host.CancelButton = cmdCancel;
                    host.ShowInTaskbar = false;
                    host.MinimizeBox = false;
                    host.MaximizeBox = false;
                    // Three quarters of the owner, as frmPopup.SetFormSize measures its popups.
                    host.Size = (pOwner != null) ? new Size(pOwner.Width * 3 / 4, pOwner.Height * 3 / 4) : new Size(800, 600);
                    // Centred on the owner when there is one, otherwise on the screen.
                    host.StartPosition = (pOwner != null) ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;

                    pResult = host.ShowDialog(pOwner);
                    if (pResult == DialogResult.OK)
                    {
                        // Read before the finally block closes the explorer, and only after OK. A
                        // cancel leaves pSelected as "".
                        pSelected = explorer.SelectedItem;
                    }
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }
            finally
            {
                // Runs on every path, shown or failed. The explorer is closed first, then the host
                // holding it is disposed.
                if (explorer != null)
                {
                    explorer.Close();
                }
                if (host != null)
                {
                    host.Dispose();
                }
            }

            // Ok means the dialog was shown; pResult says how it closed.
            return ret;
        }

        #endregion

        #region Showing

        /// <summary>
        /// Builds the popup, lets pFill set it up and shows it modal. pResult is None when the
        /// popup could not be filled or shown.
        /// </summary>
        private static GigaTouchGlobal.RetCodes ShowPopup(Form pOwner, Func<frmPopup, GigaTouchGlobal.RetCodes> pFill, out DialogResult pResult)
        {
            // Stays Ok only if Init, the fill and the dialog all go through.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            frmPopup popup = null;

            // None marks a popup that never got to ShowDialog. Several callers use it to decide
            // whether to read results after a cancel.
            pResult = DialogResult.None;

            try
            {
                popup = new frmPopup();
                // A failing Init skips sizing, fill and showing, and its code is returned.
                ret = popup.Init();

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // The popup sizes itself against its owner, or against the screen when there is none.
                    if (pOwner != null)
                    {
                        // The popup receives the owner's size and location.
                        popup.SetFormSize(pOwner.Size, pOwner.Location);
                    }
                    else
                    {
                        popup.SetFormSize(Screen.PrimaryScreen.WorkingArea.Size, Screen.PrimaryScreen.WorkingArea.Location);
                        // Set only in the ownerless case; with an owner, the popup keeps whatever
                        // start position frmPopup gives it.
                        popup.StartPosition = FormStartPosition.CenterScreen;
                    }
                    // The caller's setup runs here. Callers that need results capture the popup in
                    // this call.
                    ret = pFill(popup);
                }

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    pResult = popup.ShowDialog(pOwner);
                    // Yes counts as a confirmation, like OK. No, Cancel, Abort and the rest become
                    // OperationCancelled, while pResult keeps the actual button.
                    if (pResult != DialogResult.OK && pResult != DialogResult.Yes)
                    {
                        ret = GigaTouchGlobal.RetCodes.OperationCancelled;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from Init, the fill or the dialog is logged, and its code is
                // returned. pResult stays None if ShowDialog never returned.
                ret = GigaTouchGlobal.WriteException(ex);
            }
            finally
            {
                if (popup != null)
                {
                    // Disposed on every path, including after a confirmation. Callers holding the
                    // popup read its Result properties from this disposed instance.
                    popup.Dispose();
                }
            }

            // Ok only when the popup was closed with OK or Yes.
            return ret;
        }

        #endregion
    }
}
