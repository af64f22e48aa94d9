/*
 * Handles label commands of the MMI editor: importing message texts from a file, editing the
 * multilingual text behind one label or a range of banner messages, and sending category,
 * battery-promo and font changes to shared workers. Toolbar and context-menu handlers call a
 * FromObjectToolbar or FromContextMenu method, which passes lastSelectedObject or
 * lastContextedObject to one worker. Every layer returns a RetCodes value. Ok, OperationCancelled
 * and FailButMessageAlreadyShown need no popup; any other code shows the shared errorMessages
 * list, which is then set to null. Message edits write into the current package's message objects
 * and then notify whichever screen, list, selection, banner and message editors are not null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace GigaTouch.Editors
{
    public partial class frmMMIEdit : frmGenericEdit
    {
        #region Methods

        #region Messages

        /// <summary>
        /// Lets the user pick a file, parses it into rows, hands the rows to msgEditor and then
        /// saves. It does not show errors itself: on a code other than Ok, OperationCancelled or
        /// FailButMessageAlreadyShown it fills errorMessages for the caller to display.
        /// </summary>
        private GigaTouchGlobal.RetCodes ImportMessages()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            string fName = "";
            string fPath = "";
            string fPathName = "";
            List<List<string>> contentList;
            // Default format. ShowExplorerPopup receives it by ref and may change it to the file
            // type the user picked, which selects the branch of the import switch below.
            GigaTouch.GTGlobal.ImportExportManager.ImportExportFormat format = GigaTouch.GTGlobal.ImportExportManager.ImportExportFormat.xls;
            DialogResult dr = DialogResult.None;
            // Stays null unless a msgEditor import call is reached, so a failure in the generic
            // reader adds no warnings to the error list.
            List<string> warningList = null;
            List<GigaTouch.GTGlobal.ImportExportManager.ImportExportFormat> formatList = new List<GigaTouch.GTGlobal.ImportExportManager.ImportExportFormat>();

            try
            {
                // When an earlier import path is stored, the dialog opens in its folder with its
                // name prefilled; an empty setting leaves both blank.
                if (Program.UserConfig.LastMsgImportSourcePath != "")
                {
                    fName = SystemUtil.GetFileName_noExt(Program.UserConfig.LastMsgImportSourcePath);
                    fPath = System.IO.Path.GetDirectoryName(Program.UserConfig.LastMsgImportSourcePath);
                }
                // Only these three formats are offered; any other value returned in format ends in
                // UnknownFileFormat.
                formatList.Add(GigaTouch.GTGlobal.ImportExportManager.ImportExportFormat.xls);
                formatList.Add(GigaTouch.GTGlobal.ImportExportManager.ImportExportFormat.xlsx);
                formatList.Add(GigaTouch.GTGlobal.ImportExportManager.ImportExportFormat.txt);
                retCode = GigaTouch.GTGlobal.PopupManager.ShowExplorerPopup(ParentForm, GigaTouch.Localization.LocalizationManager.GetString("ImportExplorerInstructions") + ".", fPath, fName, formatList, out dr, out fPathName, ref format);
                // A failing popup skips the import and keeps its own code, which then reaches the
                // error list below.
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (dr == DialogResult.OK)
                    {
                        // The wait indicator is closed by EndWaiting after the try block. That
                        // call runs on every path, including cancel and exceptions.
                        GigaTouchGlobal.BeginWaiting(GigaTouch.Localization.LocalizationManager.GetString("cmdName_MessageImport"), GigaTouch.Localization.LocalizationManager.GetString("ImportingMessages") + "..", false);

                        // Save file info
                        if (fPathName != Program.UserConfig.LastMsgImportSourcePath)
                        {
                            Program.UserConfig.LastMsgImportSourcePath = fPathName;
                            Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);
                        }
                        fName = System.IO.Path.GetFileName(fPathName);
                        fPath = System.IO.Path.GetDirectoryName(fPathName);

                        // Do import
                        switch (format)
                        {
                            case GigaTouch.GTGlobal.ImportExportManager.ImportExportFormat.txt:
                                retCode = GigaTouch.GTGlobal.ImportExportManager.ImportFromCsv(fPathName, out contentList);
                                if (retCode != GigaTouchGlobal.RetCodes.Ok) break;
                                retCode = msgEditor.ImportFromCsv(contentList, out warningList);
                                break;
                            case GigaTouch.GTGlobal.ImportExportManager.ImportExportFormat.xls:
                                // Both Excel formats are read by ImportFromXls; only the msgEditor
                                // step differs between xls and xlsx.
                                retCode = GigaTouch.GTGlobal.ImportExportManager.ImportFromXls(fPathName, out contentList);
                                if (retCode != GigaTouchGlobal.RetCodes.Ok) break;
                                retCode = msgEditor.ImportFromXls(contentList, out warningList);
                                break;
                            case GigaTouch.GTGlobal.ImportExportManager.ImportExportFormat.xlsx:
                                retCode = GigaTouch.GTGlobal.ImportExportManager.ImportFromXls(fPathName, out contentList);
                                if (retCode != GigaTouchGlobal.RetCodes.Ok) break;
                                retCode = msgEditor.ImportFromXlsx(contentList, out warningList);
                                break;
                            default:
                                retCode = GigaTouchGlobal.RetCodes.UnknownFileFormat;
                                break;
                        }
                    }
                    else
                    {
                        // Closing the dialog without OK is reported as OperationCancelled, which
                        // skips saving and adds no error text.
                        retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
                    }
                }

                // Messages are saved only after a successful import; a failed save goes through
                // the same error reporting as a failed import.
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    retCode = SaveMessages();
                }
            }
            catch (Exception eLoc)
            {
                // WriteException turns the exception into the RetCodes value that drives the error
                // list.
                retCode = GigaTouchGlobal.WriteException(eLoc);
            }

            GigaTouchGlobal.EndWaiting();

            // These three codes need no message: success, a user cancel, or a failure that has
            // already informed the user.
            switch (retCode)
            {
                case GigaTouch.GigaTouchGlobal.RetCodes.Ok:
                case GigaTouch.GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouch.GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    // A new list replaces any earlier contents. A reader failure gives two lines,
                    // the problem text and the solution text with a trailing line break; a failure
                    // in msgEditor also appends each of its warnings after them.
                    errorMessages = new List<string>();
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                    if (warningList != null)
                    {
                        errorMessages.AddRange(warningList);
                    }
                    break;
            }

            return retCode;
        }

        /// <summary>
        /// Toolbar click handler. Every exception is logged and dropped, so a failure never leaves
        /// the event handler.
        /// </summary>
        public void EditMessage_Toolbar(object sender, EventArgs e)
        {
            try
            {
                // Edits the selected label; that path returns failures here without showing them.
                GigaTouchGlobal.RetCodes r = EditMessageFromObjectToolbar();
                switch (r)
                {
                    case GigaTouch.GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouch.GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouch.GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // Shows the errors collected by the failing call, then clears
                        // errorMessages so the next command starts without stale entries.
                        r = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_LabelEditMessage"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception eLoc)
            {
                GigaTouchGlobal.WriteException(eLoc);
            }
        }

        /// <summary>
        /// Context-menu handler. EditMessageFromContextMenu already shows its own error popup, so
        /// the code checked here is either one of the three quiet codes or the return code of that
        /// popup.
        /// </summary>
        public void EditMessage_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes r = EditMessageFromContextMenu();
                switch (r)
                {
                    case GigaTouch.GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouch.GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouch.GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        r = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_LabelEditMessage"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception eLoc)
            {
                GigaTouchGlobal.WriteException(eLoc);
            }
        }

        /// <summary>
        /// Edits the right-clicked label (lastContextedObject). Unlike the toolbar variant, it
        /// shows the error popup itself.
        /// </summary>
        public GigaTouchGlobal.RetCodes EditMessageFromContextMenu()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                retCode = EditMessage(lastContextedObject);
            }
            catch (Exception eLoc)
            {
                retCode = GigaTouchGlobal.WriteException(eLoc);
            }

            switch (retCode)
            {
                case GigaTouch.GigaTouchGlobal.RetCodes.Ok:
                case GigaTouch.GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouch.GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    // The popup's return code replaces the failure code, and that is what
                    // EditMessage_ContextMenu then checks.
                    retCode = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_LabelEditMessage"), errorMessages, true);
                    errorMessages = null;
                    break;
            }

            return retCode;
        }

        /// <summary>
        /// Edits the selected label (lastSelectedObject); errors go back to EditMessage_Toolbar for
        /// display.
        /// </summary>
        public GigaTouchGlobal.RetCodes EditMessageFromObjectToolbar()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                retCode = EditMessage(lastSelectedObject);
            }
            catch (Exception eLoc)
            {
                retCode = GigaTouchGlobal.WriteException(eLoc);
            }

            return retCode;
        }

        /// <summary>
        /// Sends a label to banner or single-message editing based on its id fields, then marks the
        /// package and review state as changed and rebuilds selection names. It does nothing and
        /// returns Ok when scrEditor is null or its screen is not in the MMI.
        /// </summary>
        private GigaTouchGlobal.RetCodes EditMessage(StateMachineObjectDefinition targetLabel)
        {
            XmlConversion.XmlStateMachine_Label sourceLabel = null;
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (scrEditor != null)
                {
                    if ((GigaTouchGlobal.CurrentPackage.MMI.GetScreen(scrEditor.ScreenId) != null))
                    {
                        // A label that GetLabel does not find leaves retCode at Ok, so the edited
                        // mark and the steps after it still run.
                        sourceLabel = GigaTouchGlobal.CurrentPackage.MMI.GetLabel(targetLabel);
                        if (sourceLabel != null)
                        {
                            // Checked in this order: a banner range (GTLastBannerId not -1), then
                            // a label with GTTextId_Value of -1, then one with a TextId_Value
                            // other than -1. A label with a GTTextId_Value set and TextId_Value of
                            // -1 is refused.
                            if (sourceLabel.GTLastBannerId != -1)
                            {
                                //Banner message
                                retCode = EditBannerMessages(sourceLabel);

                            }
                            else if (sourceLabel.GTTextId_Value == -1)
                            {
                                //Normal message // Label set //DisplayObject addition
                                retCode = EditSingleMessage(sourceLabel);
                            }
                            else if (sourceLabel.TextId_Value != -1)
                            {
                                //Normal message // Label addition
                                retCode = EditSingleMessage(sourceLabel);
                            }
                            else
                            {
                                // ReadOnlyValue is not one of the quiet codes, so the calling
                                // handler shows the error popup.
                                retCode = GigaTouchGlobal.RetCodes.ReadOnlyValue;
                            }
                        }
                        // Only an Ok result marks the message content as edited. Cancels inside
                        // both editors are turned into Ok before this point.
                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.Message);
                        }
                        // When a review package exists, its SetSaved result replaces retCode, and
                        // the selection-name rebuild below depends on that result.
                        if (GigaTouchGlobal.CurrentPackage.ReviewPackage != null)
                        {
                            retCode = GigaTouchGlobal.CurrentPackage.ReviewPackage.SetSaved(false, GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.Messages);
                        }
                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            // Rebuilds selection names from the texts that may have changed.
                            retCode = GigaTouchGlobal.CurrentPackage.MMI.UpdateSelectionNames();
                        }
                    }
                }
            }
            catch (Exception eLoc)
            {
                retCode = GigaTouchGlobal.WriteException(eLoc);
            }

            return retCode;
        }

        /// <summary>
        /// Edits every language version of one message in a property popup and writes the results
        /// back into the message's texts. Rows are built by pairing texts with languages by
        /// position, and the write-back matches them by language id, so the package's language
        /// order matters.
        /// </summary>
        private GigaTouchGlobal.RetCodes EditSingleMessage(XmlConversion.XmlStateMachine_Label baseLbl)
        {
            XmlConversion.XmlCommon_Message message = null;
            XmlConversion.XmlCommon_Languages languages = null;
            List<Image> flags = null;
            List<BannerMessage> messages = null;
            List<DoubleStringAndBool> messageList = null;
            XmlConversion.XmlCommon_MessageText messageText = null;
            string id = "";
            string languageName = "";
            string highlightedOptionKey = "";
            string oldMessage = "";
            int messageTextId = -1;
            bool readOnly = false;
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (baseLbl != null)
                {
                    // A selection-name text id wins over the plain text id. For example,
                    // SelectionNameTextId = -1 and TextId = 42 edits message 42, while
                    // SelectionNameTextId = 7 edits message 7.
                    messageTextId = baseLbl.SelectionNameTextId == -1 ? baseLbl.TextId : baseLbl.SelectionNameTextId;
                    retCode = GigaTouchGlobal.CurrentPackage.GetMessage(messageTextId, out message);
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        if (message != null)
                        {
                            // The current text from GetText appears in the popup header as the
                            // original message.
                            oldMessage = GigaTouchGlobal.CurrentPackage.GetText(messageTextId);
                            // A package with no language list skips the popup entirely and leaves
                            // retCode at Ok.
                            languages = GigaTouchGlobal.CurrentPackage.Languages;
                            if (languages != null)
                            {
                                // Rows are built only when there are at least as many languages as
                                // texts, because languages.Languages[m] is indexed by the text
                                // position m.
                                if (languages.Languages.Count >= message.MessageTextList.Count)
                                {
                                    // The capacities are hints only; both lists grow by one entry
                                    // per row added.
                                    flags = new List<Image>(message.MessageTextList.Count);
                                    messages = new List<BannerMessage>(message.MessageTextList.Count);
                                    for (int m = 0; m < message.MessageTextList.Count; m++)
                                    {
                                        // Row keys are msg_0, msg_1 and so on by position. The
                                        // write-back relies on messages keeping this order.
                                        id = "msg_" + m.ToString();
                                        // Active languages get the pressed flag image and become
                                        // the highlighted row and the header language; with
                                        // several active languages the last one wins.
                                        if (languages.Languages[m].Active)
                                        {
                                            flags.Add(GigaTouchGlobal.CurrentPackage.GetLanguagePressedFlag(languages.Languages[m].Id));
                                            highlightedOptionKey = id;
                                            languageName = GigaTouchGlobal.CurrentPackage.GetLanguageName(languages.Languages[m].Id);
                                        }
                                        else
                                        {
                                            // Inactive languages get the normal flag image.
                                            flags.Add(GigaTouchGlobal.CurrentPackage.GetLanguageFlag(languages.Languages[m].Id));
                                        }
                                        // The text is found by the id of the language at position
                                        // m, not taken from index m of MessageTextList.
                                        messageText = message.MessageTextList.Find(result => result.LanguageId == languages.Languages[m].Id);
                                        if (messageText == null)
                                        {
                                            // A language without a text stops row building, so
                                            // messages can end up shorter than MessageTextList;
                                            // the write-back bounds itself by messages.Count.
                                            break;
                                        }
                                        // I messaggi di default non si possono modificare (adesso anche quelli della newsbox sono readonly)
                                        readOnly = message.ReadOnly;
                                        if (readOnly)
                                        {
                                            // A read-only message becomes editable only on an
                                            // IsDalteno MMI with Program.SuperDalteno, unless
                                            // IgnoreSuperPermissions is set.
                                            if(GigaTouchGlobal.CurrentPackage.MMI.IsDalteno && Program.SuperDalteno && !Program.UserConfig.IgnoreSuperPermissions)
                                            {
                                                readOnly = false;
                                            }
                                        }
                                        // Each row carries the language name, the current text and
                                        // a read-only flag. readOnly is worked out the same way on
                                        // every pass, so all rows of this message share one value.
                                        messages.Add(new BannerMessage(id, GigaTouchGlobal.CurrentPackage.GetLanguageName(languages.Languages[m].Id), messageText.Text, readOnly));
                                    }
                                }
                                // Shown whenever languages is not null. The popup edits messages
                                // by ref, the title and header include messageTextId, and
                                // highlightedOptionKey preselects the active language row.
                                retCode = GigaTouch.GTGlobal.PopupManager.ShowPropertyPopup(ParentForm, GigaTouch.Localization.LocalizationManager.GetString("cmdName_LabelEditMessage") + " " + messageTextId, GigaTouch.Localization.LocalizationManager.GetString("OriginalMessage") + " (Id=" + messageTextId.ToString() + ", " + GigaTouch.Localization.LocalizationManager.GetString("Language") + "=" + languageName + "):" + Environment.NewLine + oldMessage, false, highlightedOptionKey, null, flags, ref messageList, ref messages);
                                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    // Edited is set as soon as the popup returns Ok, before any
                                    // text is compared with its old value.
                                    message.Edited = true;
                                    // Every language is matched against every stored text by
                                    // language id. The edited value is read from messages at the
                                    // same position as the language.
                                    for (int l = 0; l < languages.Languages.Count; l++)
                                    {
                                        // Stops at the first language position beyond the rows
                                        // that were collected.
                                        if (l >= messages.Count)
                                        {
                                            break;
                                        }
                                        for (int m = 0; m < message.MessageTextList.Count; m++)
                                        {
                                            // This write-back check covers IsDalteno with
                                            // SuperDalteno only; it does not consult
                                            // IgnoreSuperPermissions.
                                            if (!message.ReadOnly || (GigaTouchGlobal.CurrentPackage.MMI.IsDalteno && Program.SuperDalteno))
                                            {
                                                // Only the first text with this language id is
                                                // updated; the break below ends the search.
                                                if (message.MessageTextList[m].LanguageId == languages.Languages[l].Id)
                                                {
                                                    // Previews and the related editors are updated only
                                                    // for active languages. Texts of inactive languages
                                                    // are written back without notifications.
                                                    if (languages.Languages[l].Active)
                                                    {
                                                        // The event gets the new row text and the stored
                                                        // text from before the overwrite. This is why the
                                                        // assignment further down comes after these calls.
                                                        if (scrEditor != null)
                                                        {
                                                            scrEditor.PreviewObjectValueEdited(new GigaTouch.GigaTouchEventArgs.PreviewObjectValueChangedEventArgs(messages[l].MessageText, message.MessageTextList[m].Text, message.Id, "Text", new StateMachineObjectDefinition(new StateMachineItemDefinition(baseLbl.Id, GigaTouchGlobal.PreviewableScreenObject.Label, baseLbl.ReadSwitch, baseLbl.ReadCase))));
                                                        }
                                                        if (scrList != null)
                                                        {
                                                            scrList.PreviewObjectValueEdited(new GigaTouch.GigaTouchEventArgs.PreviewObjectValueChangedEventArgs(messages[l].MessageText, message.MessageTextList[m].Text, message.Id, "Text", new StateMachineObjectDefinition(new StateMachineItemDefinition(baseLbl.Id, GigaTouchGlobal.PreviewableScreenObject.Label, baseLbl.ReadSwitch, baseLbl.ReadCase))));
                                                        }
                                                        // selEditor and bprEditor are updated only while
                                                        // retCode is still Ok. A failure stops later
                                                        // notifications, but texts are still written.
                                                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                                        {
                                                            if (selEditor != null)
                                                            {
                                                                // The selection name kept under messageTextId takes
                                                                // the new text of the active language.
                                                                retCode = selEditor.UpdateSelectionName(messageTextId, messages[l].MessageText);
                                                            }
                                                        }
                                                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                                        {
                                                            if (bprEditor != null)
                                                            {
                                                                // The banner/promo editor reloads the texts for this
                                                                // id so its display follows the edit.
                                                                retCode = bprEditor.ReloadTexts(messageTextId);
                                                            }
                                                        }
                                                    }
                                                    // Assigned after the notifications so that they can
                                                    // read the old text.
                                                    message.MessageTextList[m].Text = messages[l].MessageText;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    // Selection names are rebuilt once after all texts are
                                    // written, not once per language.
                                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        retCode = GigaTouchGlobal.CurrentPackage.MMI.UpdateSelectionNames();
                                    }
                                }
                                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    // Refreshes this message's row in the message table, only
                                    // after a successful write-back.
                                    if (msgEditor != null)
                                    {
                                        retCode = msgEditor.UpdateRow(messageTextId, message);
                                    }
                                }
                            }
                        }
                        // A cancelled popup is reported as Ok, so EditMessage still marks the
                        // package as edited.
                        if (retCode == GigaTouchGlobal.RetCodes.OperationCancelled)
                        {
                            retCode = GigaTouchGlobal.RetCodes.Ok;
                        }
                    }
                }
            }
            catch (Exception eLoc)
            {
                retCode = GigaTouchGlobal.WriteException(eLoc);
            }

            return retCode;
        }

        /// <summary>
        /// Edits a consecutive range of banner messages in one popup with a slider, one page per
        /// banner, and writes the results back. Banners are collected into parallel lists
        /// (muliMessages, flagsList, firstId) whose positions must stay aligned so the write-back
        /// finds the right banner.
        /// </summary>
        private GigaTouchGlobal.RetCodes EditBannerMessages(XmlConversion.XmlStateMachine_Label baseLbl)
        {
            XmlConversion.XmlCommon_Languages languages = null;
            List<string> oldMessages = null;
            List<int> firstId = null;
            XmlConversion.XmlCommon_Messages messages = null;
            List<Image> flags = null;
            List<List<Image>> flagsList = null;
            List<BannerMessage> message = null;
            List<List<BannerMessage>> muliMessages = null;
            List<List<DoubleStringAndBool>> messageList = null;
            XmlConversion.XmlCommon_MessageText messageText = null;
            List<string> highlightedOptionKeys = null;
            string id = "";
            string languageName = "";
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (baseLbl != null)
                {
                    // Fetches every message from GTFirstBannerId through GTLastBannerId,
                    // inclusive, into messages.Messages, where offset 0 is GTFirstBannerId.
                    retCode = GigaTouchGlobal.CurrentPackage.GetMessages(baseLbl.GTFirstBannerId, baseLbl.GTLastBannerId, out messages);
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        if (messages != null)
                        {
                            oldMessages = GigaTouchGlobal.CurrentPackage.GetTextes(baseLbl.GTFirstBannerId, baseLbl.GTLastBannerId);
                            languages = GigaTouchGlobal.CurrentPackage.Languages;
                            // A package with no language list skips the popup and the write-back.
                            if (languages != null)
                            {
                                muliMessages = new List<List<BannerMessage>>();
                                flagsList = new List<List<Image>>();
                                highlightedOptionKeys = new List<string>();
                                // From here oldMessages holds the active-language text of each
                                // collected banner, in banner order, and the popup shows it as the
                                // old text.
                                oldMessages = new List<string>();
                                firstId = new List<int>();
                                // Loops over the inclusive range: for GTFirstBannerId = 10 and
                                // GTLastBannerId = 12 the count is 12 - 10 + 1 = 3, so b is 0, 1
                                // and 2 for ids 10, 11 and 12.
                                for (int b = 0; b < baseLbl.GTLastBannerId - baseLbl.GTFirstBannerId + 1; b++)
                                {
                                    // Null banners and banners with more texts than languages are
                                    // skipped. They get no firstId entry, so the list positions of
                                    // later banners shift.
                                    if (messages.Messages[b] != null)
                                    {
                                        if (languages.Languages.Count >= messages.Messages[b].MessageTextList.Count)
                                        {
                                            // Stores the absolute id because skipped banners make
                                            // a list position differ from the banner's offset in
                                            // the range.
                                            firstId.Add(baseLbl.GTFirstBannerId + b);
                                            // Each banner gets new flag and row lists, so pages in
                                            // the popup do not share list objects.
                                            flags = new List<Image>(messages.Messages[b].MessageTextList.Count);
                                            message = new List<BannerMessage>(messages.Messages[b].MessageTextList.Count);
                                            for (int m = 0; m < messages.Messages[b].MessageTextList.Count; m++)
                                            {
                                                // The text is looked up before the row key is built.
                                                // A missing text breaks out, leaving this banner
                                                // with fewer rows, but it is still added to the
                                                // lists.
                                                messageText = messages.Messages[b].MessageTextList.Find(result => result.LanguageId == languages.Languages[m].Id);
                                                if (messageText == null)
                                                {
                                                    break;
                                                }
                                                id = "msg_" + m.ToString();
                                                // Each active language adds one highlighted key and one
                                                // old-message entry per banner. languageName ends up
                                                // as the last active language seen.
                                                if (languages.Languages[m].Active)
                                                {
                                                    flags.Add(GigaTouchGlobal.CurrentPackage.GetLanguagePressedFlag(languages.Languages[m].Id));
                                                    highlightedOptionKeys.Add(id);
                                                    languageName = GigaTouchGlobal.CurrentPackage.GetLanguageName(languages.Languages[m].Id);
                                                    oldMessages.Add(messageText.Text);
                                                }
                                                else
                                                {
                                                    flags.Add(GigaTouchGlobal.CurrentPackage.GetLanguageFlag(languages.Languages[m].Id));
                                                }
                                                // Banner rows take the banner's own ReadOnly flag,
                                                // with no permission override.
                                                message.Add(new BannerMessage(id, GigaTouchGlobal.CurrentPackage.GetLanguageName(languages.Languages[m].Id), messageText.Text, messages.Messages[b].ReadOnly));
                                            }
                                            // One row list and one flag list are added per banner
                                            // given a firstId, keeping muliMessages, flagsList and
                                            // firstId aligned.
                                            muliMessages.Add(message);
                                            flagsList.Add(flags);
                                        }
                                    }
                                }
                                // Shown whenever languages is not null. The popup gets firstId for
                                // its slider, one flag list and one row list per banner, and edits
                                // muliMessages by ref; languageName is the last active language
                                // found.
                                retCode = GigaTouch.GTGlobal.PopupManager.ShowPropertyPopup(ParentForm, GigaTouch.Localization.LocalizationManager.GetString("cmdName_LabelEditMessage"), GigaTouch.Localization.LocalizationManager.GetString("UseSliderToShowBannerMessages"), firstId, oldMessages, languageName, false, highlightedOptionKeys, null, flagsList, ref messageList, ref muliMessages);
                                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    // Offset b indexes muliMessages; firstId maps it back to the
                                    // banner's offset in messages.Messages.
                                    for (int b = 0; b < muliMessages.Count; b++)
                                    {
                                        // Example: range 10 to 12 with banner 11 skipped gives
                                        // firstId [10, 12]; at b = 1, o = 12 - 10 = 2.
                                        int o = firstId[b] - baseLbl.GTFirstBannerId;
                                        // Set for each banner returned by the popup, before the
                                        // read-only check below.
                                        messages.Messages[o].Edited = true;
                                        for (int m = 0; m < languages.Languages.Count; m++)
                                        {
                                            // Stops at the row count of this banner.
                                            if (m >= muliMessages[b].Count)
                                            {
                                                break;
                                            }
                                            for (int l = 0; l < messages.Messages[o].MessageTextList.Count; l++)
                                            {
                                                // Read-only banners keep their texts; none of their
                                                // rows are written back.
                                                if (!messages.Messages[o].ReadOnly)
                                                {
                                                    if (messages.Messages[o].MessageTextList[l].LanguageId == languages.Languages[m].Id)
                                                    {
                                                        // Previews are sent only for the first banner of the
                                                        // range (o == 0) and only for active languages; the
                                                        // property name passed is GTFirstBannerId.
                                                        if (o == 0 && languages.Languages[m].Active)
                                                        {
                                                            if (scrEditor != null)
                                                            {
                                                                scrEditor.PreviewObjectValueEdited(new GigaTouch.GigaTouchEventArgs.PreviewObjectValueChangedEventArgs(muliMessages[b][m].MessageText, messages.Messages[o].MessageTextList[l].Text, messages.Messages[o].Id, "GTFirstBannerId", new StateMachineObjectDefinition(new StateMachineItemDefinition(baseLbl.Id, GigaTouchGlobal.PreviewableScreenObject.Label, baseLbl.ReadSwitch, baseLbl.ReadCase))));
                                                            }
                                                            if (scrList != null)
                                                            {
                                                                scrList.PreviewObjectValueEdited(new GigaTouch.GigaTouchEventArgs.PreviewObjectValueChangedEventArgs(muliMessages[b][m].MessageText, messages.Messages[o].MessageTextList[l].Text, messages.Messages[o].Id, "GTFirstBannerId", new StateMachineObjectDefinition(new StateMachineItemDefinition(baseLbl.Id, GigaTouchGlobal.PreviewableScreenObject.Label, baseLbl.ReadSwitch, baseLbl.ReadCase))));
                                                            }
                                                        }
                                                        // Overwritten after the preview calls, which read
                                                        // the old text from this same entry.
                                                        messages.Messages[o].MessageTextList[l].Text = muliMessages[b][m].MessageText;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        // Each banner's row in the message table is refreshed
                                        // while retCode stays Ok; baseLbl.GTFirstBannerId + o
                                        // equals firstId[b].
                                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                        {
                                            if (msgEditor != null)
                                            {
                                                retCode = msgEditor.UpdateRow(baseLbl.GTFirstBannerId + o, messages.Messages[o]);
                                            }
                                        }
                                    }
                                }
                            }
                            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                            {
                                // Runs before cancel is mapped to Ok below, so a cancelled popup
                                // does not call the change handler, although the method then still
                                // returns Ok.
                                setEditor_RssOfflineMessagesChanged(this, new System.EventArgs());
                            }
                            if (retCode == GigaTouchGlobal.RetCodes.OperationCancelled)
                            {
                                retCode = GigaTouchGlobal.RetCodes.Ok;
                            }
                        }
                    }

                }
            }
            catch (Exception eLoc)
            {
                retCode = GigaTouchGlobal.WriteException(eLoc);
            }

            return retCode;
        }
        #endregion

        #region Category/Label changes

        /// <summary>
        /// Category command, toolbar route: ChangeLabelCategoryFromObjectToolbar passes
        /// lastSelectedObject to ChangeCategory, and codes outside the quiet three show
        /// errorMessages under the change-category title.
        /// </summary>
        public void cmdChangeLabelCategory_Toolbar(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes r = ChangeLabelCategoryFromObjectToolbar();
                switch (r)
                {
                    case GigaTouch.GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouch.GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouch.GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        r = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_LabelChangeCategory"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception eLoc)
            {
                GigaTouchGlobal.WriteException(eLoc);
            }
        }

        /// <summary>
        /// Context-menu route of the category command; same handling, with lastContextedObject as
        /// the target.
        /// </summary>
        public void cmdChangeLabelCategory_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes r = ChangeLabelCategoryFromContextMenu();
                switch (r)
                {
                    case GigaTouch.GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouch.GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouch.GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        r = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_LabelChangeCategory"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception eLoc)
            {
                GigaTouchGlobal.WriteException(eLoc);
            }
        }

        /// <summary>
        /// Wraps ChangeCategory for the right-clicked object and turns exceptions into a RetCodes
        /// value; the calling handler shows any errors.
        /// </summary>
        public GigaTouchGlobal.RetCodes ChangeLabelCategoryFromContextMenu()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                retCode = ChangeCategory(lastContextedObject);
            }
            catch (Exception eLoc)
            {
                retCode = GigaTouchGlobal.WriteException(eLoc);
            }

            return retCode;
        }

        /// <summary>
        /// Wraps ChangeCategory for the selected object; the calling handler shows any errors.
        /// </summary>
        public GigaTouchGlobal.RetCodes ChangeLabelCategoryFromObjectToolbar()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                retCode = ChangeCategory(lastSelectedObject);

            }
            catch (Exception eLoc)
            {
                retCode = GigaTouchGlobal.WriteException(eLoc);
            }

            return retCode;
        }
        #endregion

        #region Battery Promo/Label changes

        /// <summary>
        /// Battery-promo commands follow the category pattern: a handler, then a FromObjectToolbar
        /// or FromContextMenu wrapper, then ChangeBatteryPromo with the chosen object.
        /// </summary>
        public void cmdChangeLabelBatteryPromo_Toolbar(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes r = ChangeLabelBatteryPromoFromObjectToolbar();
                switch (r)
                {
                    case GigaTouch.GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouch.GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouch.GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        r = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_LabelChangeBatteryPromo"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception eLoc)
            {
                GigaTouchGlobal.WriteException(eLoc);
            }
        }

        /// <summary>
        /// Context-menu route; errors are shown under the battery-promo title and errorMessages is
        /// then cleared.
        /// </summary>
        public void cmdChangeLabelBatteryPromo_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes r = ChangeLabelBatteryPromoFromContextMenu();
                switch (r)
                {
                    case GigaTouch.GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouch.GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouch.GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        r = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_LabelChangeBatteryPromo"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception eLoc)
            {
                GigaTouchGlobal.WriteException(eLoc);
            }
        }

        /// <summary>
        /// Wraps ChangeBatteryPromo for the right-clicked object; exceptions become RetCodes
        /// through WriteException.
        /// </summary>
        public GigaTouchGlobal.RetCodes ChangeLabelBatteryPromoFromContextMenu()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                retCode = ChangeBatteryPromo(lastContextedObject);
            }
            catch (Exception eLoc)
            {
                retCode = GigaTouchGlobal.WriteException(eLoc);
            }

            return retCode;
        }

        /// <summary>
        /// Wraps ChangeBatteryPromo for the selected object; exceptions become RetCodes through
        /// WriteException.
        /// </summary>
        public GigaTouchGlobal.RetCodes ChangeLabelBatteryPromoFromObjectToolbar()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                retCode = ChangeBatteryPromo(lastSelectedObject);

            }
            catch (Exception eLoc)
            {
                retCode = GigaTouchGlobal.WriteException(eLoc);
            }

            return retCode;
        }
        #endregion

        #region Font/Label change

        /// <summary>
        /// Label font command, toolbar route. Both label-font routes end in EditFont, and errors
        /// are shown under the label-font title.
        /// </summary>
        public void cmdEditLabelFont_Toolbar(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes r = EditLabelFontFromObjectToolbar();
                switch (r)
                {
                    case GigaTouch.GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouch.GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouch.GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        r = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_LabelEditFont"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception eLoc)
            {
                GigaTouchGlobal.WriteException(eLoc);
            }
        }

        /// <summary>
        /// Context-menu route of the label font command, with the same error handling as the
        /// toolbar route.
        /// </summary>
        public void cmdEditLabelFont_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes r = EditLabelFontFromContextMenu();
                switch (r)
                {
                    case GigaTouch.GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouch.GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouch.GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        r = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_LabelEditFont"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception eLoc)
            {
                GigaTouchGlobal.WriteException(eLoc);
            }
        }

        /// <summary>
        /// Calls EditFont with the right-clicked object; exceptions become RetCodes through
        /// WriteException.
        /// </summary>
        public GigaTouchGlobal.RetCodes EditLabelFontFromContextMenu()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                retCode = EditFont(lastContextedObject);
            }
            catch (Exception eLoc)
            {
                retCode = GigaTouchGlobal.WriteException(eLoc);
            }

            return retCode;
        }

        /// <summary>
        /// Calls EditFont with the selected object; exceptions become RetCodes through
        /// WriteException.
        /// </summary>
        public GigaTouchGlobal.RetCodes EditLabelFontFromObjectToolbar()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                retCode = EditFont(lastSelectedObject);
            }
            catch (Exception eLoc)
            {
                retCode = GigaTouchGlobal.WriteException(eLoc);
            }

            return retCode;
        }
        #endregion

        #region DateTime Font

        /// <summary>
        /// The date/time font commands use the same EditFont worker and the same object fields as
        /// the label-font commands; only the error popup title key, cmdName_DateTimeEditFont,
        /// differs.
        /// </summary>
        public void cmdEditDateTimeFont_Toolbar(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes r = EditDateTimeFontFromObjectToolbar();
                switch (r)
                {
                    case GigaTouch.GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouch.GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouch.GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        r = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_DateTimeEditFont"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception eLoc)
            {
                GigaTouchGlobal.WriteException(eLoc);
            }
        }

        /// <summary>
        /// Context-menu route of the date/time font command, with the same quiet codes and
        /// error-list reset as the other handlers.
        /// </summary>
        public void cmdEditDateTimeFont_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes r = EditDateTimeFontFromContextMenu();
                switch (r)
                {
                    case GigaTouch.GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouch.GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouch.GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        r = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_DateTimeEditFont"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception eLoc)
            {
                GigaTouchGlobal.WriteException(eLoc);
            }
        }

        /// <summary>
        /// Calls EditFont with lastContextedObject, the same as EditLabelFontFromContextMenu.
        /// </summary>
        public GigaTouchGlobal.RetCodes EditDateTimeFontFromContextMenu()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                retCode = EditFont(lastContextedObject);
            }
            catch (Exception eLoc)
            {
                retCode = GigaTouchGlobal.WriteException(eLoc);
            }

            return retCode;
        }

        /// <summary>
        /// Calls EditFont with lastSelectedObject, the same as EditLabelFontFromObjectToolbar.
        /// </summary>
        public GigaTouchGlobal.RetCodes EditDateTimeFontFromObjectToolbar()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                retCode = EditFont(lastSelectedObject);
            }
            catch (Exception eLoc)
            {
                retCode = GigaTouchGlobal.WriteException(eLoc);
            }

            return retCode;
        }

        #endregion

        #endregion
    }
}
