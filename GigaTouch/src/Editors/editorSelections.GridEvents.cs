/*
 * Event handlers for the selections grid of a selection editor, which ties grid rows to package
 * messages, key selections and triads. A cell button opens a popup that either edits a message's
 * text in each language or picks another name id for the row. Enter and Escape end editing in the
 * Name and Description columns, and Delete asks for the row's triad to be removed. After a cell
 * update, a new name, name id or description is copied to every child-band row that shares the
 * key, the package is marked edited and EditorObjectValueChanged is raised. Double clicks request
 * brand, picture, triad or button changes when permissions allow, and UpdateSelectionName pushes a
 * name into matching rows. The initializing and nameEditCausedByIdChange flags tell
 * AfterCellUpdate which cell writes it should ignore.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Win.UltraWinChart;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using System.Drawing;
using GigaTouch.XmlConversion;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.Package;
using System.Windows.Forms;
using GigaTouch.GTGlobal;

namespace GigaTouch.Editors
{
    public partial class editorSelections : editorGeneric
    {
        /// <summary>
        /// Handles the button in a Name or NameId cell. The row's name id is read with a hard cast,
        /// so a DBNull there throws and ends up in the catch. The base selection id stays -1 when
        /// its cell is DBNull. The switch ignores every other column key.
        /// </summary>
        private void grdSelections_ClickCellButton(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
        {
            GigaTouchGlobal.RetCodes RetCode = GigaTouchGlobal.RetCodes.Ok;
            int NameID = -1, BaseSelectionID = -1, NewNameID;
            string szNewName, szMsgKey = "";
            XmlCommon_Message pSingleMessage = null;
            List<System.Drawing.Image> flagImages = null;
            List<BannerMessage> TextList = null;
            List<DoubleStringAndBool> options = null;
            XmlCommon_Languages pOperatingLanguages = null;
            XmlCommon_MessageText pSingleMessageText = null;

            // These are filled while the language loop runs and feed the popup's header and its
            // preselected entry. When several languages are active, the last active one wins,
            // because each active language overwrites these values.
            string szDefaultLanguageMessageText = "";
            string szDefaultLanguageMessageKey = "";
            string szDefaultLanguageName = "";

            try
            {
                if (e.Cell != null)
                {
                    NameID = (int)(e.Cell.Row.Cells[columnName_NameId].Value);
                    if (e.Cell.Row.Cells[columnName_BaseSelectionId].Value != DBNull.Value)
                    {
                        BaseSelectionID = (int)(e.Cell.Row.Cells[columnName_BaseSelectionId].Value);
                    }
                    switch (e.Cell.Column.Key)
                    {
                        case columnName_Name:
                            // GetMessage returning null means no popup is shown and the cell keeps
                            // its value.
                            if ((pSingleMessage = GigaTouchGlobal.CurrentPackage.MMI.GetMessage(NameID)) != null)
                            {
                                szDefaultLanguageMessageText = GigaTouchGlobal.CurrentPackage.MMI.GetText(NameID);
                                if ((pOperatingLanguages = GigaTouchGlobal.CurrentPackage.Languages) != null)
                                {
                                    // The lists are only built when the package has at least as
                                    // many languages as the message has texts. Otherwise
                                    // flagImages and TextList stay null and are passed to the
                                    // popup as null.
                                    if (pOperatingLanguages.Languages.Count >= pSingleMessage.MessageTextList.Count)
                                    {
                                        flagImages = new List<System.Drawing.Image>(pSingleMessage.MessageTextList.Count);
                                        TextList = new List<BannerMessage>(pSingleMessage.MessageTextList.Count);
                                        // Message texts and languages are paired by position i,
                                        // and each gets the key "msg_" plus the index. For
                                        // example, three texts give the keys msg_0, msg_1 and
                                        // msg_2, with languages[0] to languages[2] supplying the
                                        // flags.
                                        for (int i = 0; i < pSingleMessage.MessageTextList.Count; i++)
                                        {
                                            szMsgKey = "msg_" + i.ToString();
                                            // Active languages get the pressed flag image, and
                                            // their key becomes the popup's preselected entry.
                                            if (pOperatingLanguages.Languages[i].Active)
                                            {
                                                flagImages.Add(GigaTouchGlobal.CurrentPackage.GetLanguagePressedFlag(pOperatingLanguages.Languages[i].Id));
                                                szDefaultLanguageMessageKey = szMsgKey;
                                                szDefaultLanguageName = GigaTouchGlobal.CurrentPackage.GetLanguageName(pOperatingLanguages.Languages[i].Id);
                                            }
                                            else
                                            {
                                                flagImages.Add(GigaTouchGlobal.CurrentPackage.GetLanguageFlag(pOperatingLanguages.Languages[i].Id));
                                            }
                                            // The message text is looked up by language id, not by
                                            // position. If a language has no text, the loop stops
                                            // there, so TextList ends shorter. In that case
                                            // flagImages already holds one more image than
                                            // TextList has entries.
                                            if ((pSingleMessageText = pSingleMessage.MessageTextList.Find(delegate(XmlCommon_MessageText ptxt) { if (ptxt.LanguageId == pOperatingLanguages.Languages[i].Id) return true; else return false; })) != null)
                                            {
                                                TextList.Add( new BannerMessage( szMsgKey, GigaTouchGlobal.CurrentPackage.GetLanguageName(pOperatingLanguages.Languages[i].Id), pSingleMessageText.Text, pSingleMessage.ReadOnly ));
                                            }
                                            else
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    // TextList goes in by ref, so the popup hands the edited texts
                                    // back in the same list. The title and header show the name
                                    // id, plus the default language's name and text as they were
                                    // before editing.
                                    RetCode = GigaTouch.GTGlobal.PopupManager.ShowPropertyPopup(
                                        this.ParentForm,
                                        GigaTouch.Localization.LocalizationManager.GetString("cmdName_LabelEditMessage") + " " + NameID.ToString(),
                                        GigaTouch.Localization.LocalizationManager.GetString("OriginalMessage") + ""
                                        + " (Id=" + NameID.ToString() + ""
                                        + ", " + GigaTouch.Localization.LocalizationManager.GetString("Language") + "=" + szDefaultLanguageName + "):" + Environment.NewLine
                                        + szDefaultLanguageMessageText,
                                        false,
                                        szDefaultLanguageMessageKey,
                                        null,
                                        flagImages,
                                        ref options,
                                        ref TextList);
                                    // Only an Ok result applies the texts. A cancel or an error
                                    // leaves the message and the cell untouched.
                                    if (GigaTouch.GigaTouchGlobal.RetCodes.Ok == RetCode)
                                    {
                                        // A read-only message is never written back, but
                                        // UpdateSelectionNames still runs for it below.
                                        if (pSingleMessage.ReadOnly == false)
                                        {
                                            // Edited is set before the texts are copied back, so
                                            // the message is marked even if the loop finds no
                                            // matching language.
                                            pSingleMessage.Edited = true;
                                            {
                                                int i, j;
                                                // Each language is matched to its text by id. The
                                                // edited value is then read from TextList at the
                                                // language's position i, as TextList was built in
                                                // language order.
                                                for (i = 0; (TextList != null) && (i < TextList.Count) && (i < pOperatingLanguages.Languages.Count); i++)
                                                {
                                                    // A linear search over the message texts for the
                                                    // entry whose language id matches language i. The
                                                    // break stops it at the first match.
                                                    for (j = 0; j < pSingleMessage.MessageTextList.Count; j++)
                                                    {
                                                        if (pSingleMessage.MessageTextList[j].LanguageId == pOperatingLanguages.Languages[i].Id)
                                                        {
                                                            if (pOperatingLanguages.Languages[i].Active)
                                                            {
                                                                // The grid shows only the active language's text.
                                                                // Inactive languages are stored in the message but
                                                                // leave the cell unchanged.
                                                                e.Cell.Value = TextList[i].MessageText;
                                                            }
                                                            // Every matched language gets its edited text,
                                                            // whether it is active or not.
                                                            pSingleMessage.MessageTextList[j].Text = TextList[i].MessageText;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                            
                                        }
                                        if (GigaTouch.GigaTouchGlobal.RetCodes.Ok == RetCode)
                                        {
                                            // Runs on the MMI after every accepted popup,
                                            // read-only messages included, and its return code
                                            // replaces RetCode.
                                            RetCode = GigaTouchGlobal.CurrentPackage.MMI.UpdateSelectionNames();
                                        }
                                    }                                            
                                }
                            }
                            break;
                        // The NameId cell is not typed into; its button opens a chooser for the
                        // new id. The base selection id is passed plus one. For example, base id 4
                        // is passed as 5, and a missing base id (-1) is passed as 0.
                        case columnName_NameId:
                            /*This cell is ready only. I can only select the id*/
                            RetCode = GigaTouch.GTGlobal.PopupManager.ShowChangeSelectionNameIdPopup(
                                this.ParentForm,
                                NameID,
                                BaseSelectionID + 1,
                                ref GigaTouchGlobal.CurrentPackage,
                                out NewNameID);
                            // Nothing changes when the popup fails, is cancelled, or returns the
                            // same id.
                            if ((GigaTouch.GigaTouchGlobal.RetCodes.Ok == RetCode) && (NewNameID != NameID))
                            {
                                szNewName = GigaTouchGlobal.CurrentPackage.GetText(NewNameID);
                                // Raised before the Name cell is written, so that
                                // AfterCellUpdate's Name case skips its own propagation and
                                // message-edited marking for this write.
                                nameEditCausedByIdChange = true;
                                e.Cell.Row.Cells[columnName_Name].Value = szNewName;
                                // The id is stored, and the key selection renamed, only when this
                                // check passes. The flag is cleared on both paths so that later
                                // name edits are handled again.
                                if (e.Cell.Row.Cells[columnName_Name].Value == szNewName)
                                {
                                    // The NameId cell is written after the name, so a NameId
                                    // update sees the new name when it copies both to rows that
                                    // share the base selection id.
                                    e.Cell.Row.Cells[columnName_NameId].Value = NewNameID;
                                    int iSel; 
                                    // GetIndexBySelection returns -1 when no key selection has
                                    // this base id. In that case only the grid changes and no key
                                    // selection is renamed.
                                    if((iSel=GigaTouchGlobal.CurrentPackage.MMI.KeySelections.GetIndexBySelection(BaseSelectionID)) != -1)
                                    {
                                        GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[iSel].Name = szNewName;
                                    }
                                    nameEditCausedByIdChange = false;
                                }
                                else
                                {
                                    nameEditCausedByIdChange = false;
                                }
                            }
                            break;
                    }
                    // A cancelled popup counts as Ok, so closing a dialog is not treated as a
                    // failure.
                    if (RetCode == GigaTouchGlobal.RetCodes.OperationCancelled)
                        RetCode = GigaTouchGlobal.RetCodes.Ok;
                }
            }
            catch (Exception ex)
            {
                // Cleared here too, so an exception in the id path cannot leave later name edits
                // being ignored by AfterCellUpdate.
                nameEditCausedByIdChange = false;
                RetCode = GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Handles keys only when a cell is active. In Name and Description, Enter and Escape end
        /// editing, and Delete asks for triad removal only outside edit mode. In every other
        /// column, Delete always asks for removal. Any exception is logged and the key is not
        /// handled further.
        /// </summary>
        private void grdSelections_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if (grdSelections.ActiveCell != null)
                {
                    if (grdSelections.ActiveCell.Column.Key == columnName_Name)
                    {
                        if (grdSelections.ActiveCell.IsInEditMode)
                        {
                            switch (e.KeyCode)
                            {
                                case Keys.Enter:
                                    // Enter with Ctrl, Alt or Shift held is ignored by this
                                    // handler and left to the grid.
                                    if (!e.Control && !e.Alt && !e.Shift)
                                    {
                                        // The second argument applies the edit on Enter, while
                                        // Escape passes false and discards it. In both cases
                                        // editing is forced to end.
                                        grdSelections.ActiveCell.EditorResolved.ExitEditMode(true, true);
                                    }
                                    break;

                                case Keys.Escape:
                                    if (!e.Control && !e.Alt && !e.Shift)
                                    {
                                        grdSelections.ActiveCell.EditorResolved.ExitEditMode(true, false);
                                    }
                                    break;
                            }
                        }
                        else
                        {
                            switch (e.KeyCode)
                            {
                                case Keys.Delete:
                                    // Delete is only acted on outside edit mode, so inside the
                                    // text editor it still deletes characters. Both the triad id
                                    // and the selection id must be present, because they are read
                                    // with hard int casts.
                                    if ((grdSelections.ActiveRow.Cells[columnName_TriadId].Value != DBNull.Value) && (grdSelections.ActiveRow.Cells[columnName_SelectionId].Value != DBNull.Value))
                                    {
                                        // The selection id is passed minus one. For example, a row
                                        // with selection id 3 requests removal at index 2, and the
                                        // first argument is fixed at -1.
                                        RequestRemoveTriad(this, new GigaTouch.GigaTouchEventArgs.EditorObjectValueChangedEventArgs(-1, (int)(grdSelections.ActiveRow.Cells[columnName_TriadId].Value), (int)(grdSelections.ActiveRow.Cells[columnName_SelectionId].Value) - 1,  GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionTriadId));
                                    }
                                    break;
                            }
                        }
                    }
                    else if (grdSelections.ActiveCell.Column.Key == columnName_Description)
                    {
                        if (grdSelections.ActiveCell.IsInEditMode)
                        {
                            switch (e.KeyCode)
                            {
                                case Keys.Enter:
                                    if (!e.Control && !e.Alt && !e.Shift)
                                    {
                                        grdSelections.ActiveCell.EditorResolved.ExitEditMode(true, true);
                                    }
                                    break;

                                case Keys.Escape:
                                    if (!e.Control && !e.Alt && !e.Shift)
                                    {
                                        grdSelections.ActiveCell.EditorResolved.ExitEditMode(true, false);
                                    }
                                    break;
                            }
                        }
                        else
                        {
                            switch (e.KeyCode)
                            {
                                case Keys.Delete:
                                    if ((grdSelections.ActiveRow.Cells[columnName_TriadId].Value != DBNull.Value) && (grdSelections.ActiveRow.Cells[columnName_SelectionId].Value != DBNull.Value))
                                    {
                                        RequestRemoveTriad(this, new GigaTouch.GigaTouchEventArgs.EditorObjectValueChangedEventArgs(-1, (int)(grdSelections.ActiveRow.Cells[columnName_TriadId].Value), (int)(grdSelections.ActiveRow.Cells[columnName_SelectionId].Value) - 1, GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionTriadId));
                                    }
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // Other columns have no edit-mode check, so Delete in them always requests
                        // triad removal when the two ids are present.
                        switch (e.KeyCode)
                        {
                            case Keys.Delete:
                                if ((grdSelections.ActiveRow.Cells[columnName_TriadId].Value != DBNull.Value) && (grdSelections.ActiveRow.Cells[columnName_SelectionId].Value != DBNull.Value))
                                {
                                    RequestRemoveTriad(this, new GigaTouch.GigaTouchEventArgs.EditorObjectValueChangedEventArgs(-1, (int)(grdSelections.ActiveRow.Cells[columnName_TriadId].Value), (int)(grdSelections.ActiveRow.Cells[columnName_SelectionId].Value) - 1, GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionTriadId));
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Propagates a changed name, name id or description to related rows. It does nothing while
        /// initializing is set. The flag is set for the duration of the run, so this method's own
        /// cell writes and writes made by UpdateSelectionName do not trigger further propagation.
        /// Only the Name, NameId and Description keys are handled.
        /// </summary>
        private void grdSelections_AfterCellUpdate(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
        {
            try
            {
                int NameId = -1, BaseSelId = -1;
                string szNewName="";
                string szNewDescription = "";
                if (!this.initializing)
                {
                    this.initializing = true;
                    switch (e.Cell.Column.Key)
                    {
                        case columnName_Name:
                            // Skipped when the change came from the NameId popup or the row has no
                            // name id. In those cases no rows are synced, no edited flags are set
                            // and no event is raised.
                            if ((!nameEditCausedByIdChange) && (e.Cell.Row.Cells[columnName_NameId].Value != DBNull.Value))
                            {
                                NameId = (int)(e.Cell.Row.Cells[columnName_NameId].Value);
                                // A DBNull name is treated as the empty string.
                                szNewName = e.Cell.Row.Cells[columnName_Name].Value == DBNull.Value ? "" : (string)(e.Cell.Row.Cells[columnName_Name].Value);
                                BaseSelId = -1;
                                if (e.Cell.Row.Cells[columnName_BaseSelectionId].Value != DBNull.Value)
                                {
                                    BaseSelId = (int)(e.Cell.Row.Cells[columnName_BaseSelectionId].Value);
                                }
                                // Only rows inside each top-level row's child bands are visited.
                                // The top-level rows themselves are never compared or written.
                                for (int i = 0; i < grdSelections.Rows.Count; i++)
                                {
                                    if (grdSelections.Rows[i].ChildBands != null)
                                    {
                                        for (int j = 0; j < grdSelections.Rows[i].ChildBands.Count; j++)
                                        {
                                            for (int k = 0; k < grdSelections.Rows[i].ChildBands[j].Rows.Count; k++)
                                            {
                                                // Rows are matched by name id, so every selection
                                                // that uses the same message shows the same text.
                                                if ((grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_NameId].Value != DBNull.Value) && ((int)(grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_NameId].Value) == NameId))
                                                {
                                                    if (grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_Name].Value != DBNull.Value)
                                                    {
                                                        // A row is only written when its text differs, which
                                                        // avoids rewriting cells that already match.
                                                        if (((string)(grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_Name].Value)) != szNewName)
                                                        {
                                                            grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_Name].Value = szNewName;
                                                        }
                                                    }
                                                    else if (szNewName != "")
                                                    {
                                                        grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_Name].Value = szNewName;
                                                    }                                                    
                                                }
                                            }
                                        }
                                    }
                                }
                                // Marks the row, the editor's message flag, the package's message
                                // content and the messages XML as edited, then reports the new and
                                // original values with the name id.
                                e.Cell.Row.Cells[columnName_SelectionEdited].Value = true;
                                msgEdited = true;
                                GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.Message);
                                GigaTouchGlobal.CurrentPackage.MMI.MessagesTSXml.SetEdited(true);
                                EditorObjectValueChanged(this, new GigaTouch.GigaTouchEventArgs.EditorObjectValueChangedEventArgs(e.Cell.Value, e.Cell.OriginalValue, (int)(e.Cell.Row.Cells[columnName_NameId].Value), GigaTouchGlobal.GenericStateMachineObjectAttributes.Text));
                            }
                            break;
                        case columnName_NameId:
                            // Runs even when the change came from the NameId popup, and only needs
                            // the row's name id to be present.
                            if (e.Cell.Row.Cells[columnName_NameId].Value != DBNull.Value)
                            {
                                NameId = (int)(e.Cell.Row.Cells[columnName_NameId].Value);
                                szNewName = e.Cell.Row.Cells[columnName_Name].Value == DBNull.Value ? "" : (string)(e.Cell.Row.Cells[columnName_Name].Value); 
                                BaseSelId = -1;
                                if (e.Cell.Row.Cells[columnName_BaseSelectionId].Value != DBNull.Value)
                                {
                                    BaseSelId = (int)(e.Cell.Row.Cells[columnName_BaseSelectionId].Value);
                                }
                                // Without a base selection id nothing is propagated, but the row
                                // is still marked edited and the event is still raised.
                                if (BaseSelId != -1)
                                {
                                    for (int i = 0; i < grdSelections.Rows.Count; i++)
                                    {
                                        if (grdSelections.Rows[i].ChildBands != null)
                                        {
                                            for (int j = 0; j < grdSelections.Rows[i].ChildBands.Count; j++)
                                            {
                                                for (int k = 0; k < grdSelections.Rows[i].ChildBands[j].Rows.Count; k++)
                                                {
                                                    // Rows are matched by base selection id. Each match
                                                    // gets both the name and the name id
                                                    // unconditionally, including the changed row itself
                                                    // when it sits in a child band.
                                                    if ((grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_BaseSelectionId].Value != DBNull.Value) && ((int)(grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_BaseSelectionId].Value) == BaseSelId))
                                                    {
                                                        grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_Name].Value = szNewName;
                                                        grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_NameId].Value = NameId;
                                                    }                                                    
                                                }
                                            }
                                        }
                                    }
                                }
                                e.Cell.Row.Cells[columnName_SelectionEdited].Value = true;
                                settingsEdited = true;
                                GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.GlobalVariable_Selection);
                                GigaTouchGlobal.CurrentPackage.MMI.GlobalXml.SetEdited(true);
                                // The original name id is read with a hard cast. If the cell had
                                // no original value, the cast throws and the catch logs it instead
                                // of raising the event.
                                EditorObjectValueChanged(this, new GigaTouch.GigaTouchEventArgs.EditorObjectValueChangedEventArgs(NameId, (int)(e.Cell.Row.Cells[columnName_NameId].OriginalValue), BaseSelId, GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionNameId));

                            }
                            break;
                        case columnName_Description:
                            // Descriptions are shared by base selection id. A row without one
                            // changes nothing and raises no event.
                            if (e.Cell.Row.Cells[columnName_BaseSelectionId].Value != DBNull.Value)
                            {
                                BaseSelId = (int)(e.Cell.Row.Cells[columnName_BaseSelectionId].Value);
                                szNewDescription = e.Cell.Row.Cells[columnName_Description].Value == DBNull.Value ? "" : (string)(e.Cell.Row.Cells[columnName_Description].Value);
                                for (int i = 0; i < grdSelections.Rows.Count; i++)
                                {
                                    if (grdSelections.Rows[i].ChildBands != null)
                                    {
                                        for (int j = 0; j < grdSelections.Rows[i].ChildBands.Count; j++)
                                        {
                                            for (int k = 0; k < grdSelections.Rows[i].ChildBands[j].Rows.Count; k++)
                                            {
                                                // Only rows with a selection id and a base selection
                                                // id take part, and their base selection id is read
                                                // as an int.
                                                if ((grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_SelectionId].Value != DBNull.Value) && (grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_BaseSelectionId].Value != DBNull.Value) && ((int)(grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_BaseSelectionId].Value) == BaseSelId))
                                                {
                                                    // Same rules as for names: a differing text is
                                                    // overwritten, and a DBNull description is filled
                                                    // only with a non-empty one.
                                                    if (grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_Description].Value != DBNull.Value)
                                                    {
                                                        if (((string)(grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_Description].Value)) != szNewDescription)
                                                        {
                                                            grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_Description].Value = szNewDescription;
                                                        }
                                                    }
                                                    else if (szNewDescription != "")
                                                    {
                                                        grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_Description].Value = szNewDescription; 
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                e.Cell.Row.Cells[columnName_SelectionEdited].Value = true;
                                // Marks the selection definition content as edited. Unlike the
                                // other two cases, no XML document's edited flag is set here.
                                GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.SelectionDefinition);
                                settingsEdited = true;
                                EditorObjectValueChanged(this, new GigaTouch.GigaTouchEventArgs.EditorObjectValueChangedEventArgs(e.Cell.Value, e.Cell.OriginalValue, BaseSelId, GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionDescription));
                            }
                            break;
                    }
                    // Reset on the normal path; the catch below resets it after a failure.
                    this.initializing = false;                       
                }
            }
            catch (Exception ex)
            {
                // Cleared in the catch as well, so one failed update does not block every later
                // AfterCellUpdate.
                this.initializing = false;
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Disposes the selections grid control and the resources it holds. The grdSelections field
        /// still refers to the disposed control afterwards.
        /// </summary>
        public void Clear()
        {
            this.grdSelections.Dispose();
        }

        private void grdSelections_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {

        }

        /// <summary>
        /// Chooses an action by the double-clicked column. When the super-permission override holds
        /// (the user config does not ignore super permissions, the Program flag is true and the
        /// package MMI flag is true), read-only flags are bypassed. Read-only cells are read with
        /// hard bool casts, so a DBNull there is logged by the catch. Other columns do nothing.
        /// </summary>
        private void grdSelections_DoubleClickCell(object sender, DoubleClickCellEventArgs e)
        {
            bool CanEdit = false;
            try
            {
                switch (e.Cell.Column.Key)
                {
                    case columnName_PicBrandPreview:
                        // The brand preview column requests a brand change with no permission
                        // check.
                        RequestChangeSelectionBrand_DoubleClick(this, new System.EventArgs());
                        break;
                    case columnName_PicPreview:
                        if (Program.UserConfig.IgnoreSuperPermissions == false && Program.SuperDalteno && GigaTouchGlobal.CurrentPackage.MMI.IsDalteno)
                        {
                            CanEdit = true;
                        }
                        else
                        {
                            CanEdit = !((bool)e.Cell.Row.Cells[columnName_ReadOnly_SelTriad].Value);
                        }
                        if (CanEdit)
                        {
                            RequestChangeSelectionPicture_DoubleClick(this, new System.EventArgs());
                        }
                        break;
                    case columnName_TriadId:
                    case columnName_BaseTriadId:
                        if(Program.UserConfig.IgnoreSuperPermissions == false && Program.SuperDalteno && GigaTouchGlobal.CurrentPackage.MMI.IsDalteno)
                        {
                            CanEdit = true;                        
                        }
                        else if((e.Cell.Row.Cells[columnName_BaseKeyId].Value == DBNull.Value) || (e.Cell.Row.Cells[columnName_BaseSelectionId].Value == DBNull.Value))
                        {
                            CanEdit = false;
                        }
                        else if((int)(e.Cell.Row.Cells[columnName_BaseKeyId].Value) == -1 && (int)(e.Cell.Row.Cells[columnName_BaseSelectionId].Value) == -1)
                        {
                            CanEdit = false;
                        }
                        else
                        {
                            CanEdit = !((bool)e.Cell.Row.Cells[columnName_ReadOnly_SelTriad].Value);
                        }
                        
                        if (CanEdit)
                        {
                            RequestChangeTriad(this, new System.EventArgs());
                        }
                        break;
                    case columnName_KeyId:
                    case columnName_BaseKeyId:
                        if (Program.UserConfig.IgnoreSuperPermissions == false && Program.SuperDalteno && GigaTouchGlobal.CurrentPackage.MMI.IsDalteno)
                        {
                            CanEdit = true;
                        }
                        else
                        {
                            CanEdit = !((bool)e.Cell.Row.Cells[columnName_ReadOnly_KeySel].Value);
                        }
                        // A button change also needs operationRow to be set, since its key id
                        // becomes the first argument.
                        if (CanEdit && (operationRow != null))
                        {
                            // The operation row's key id is passed minus one, so key id 5 becomes
                            // 4. The active row's key id is passed as the raw cell value.
                            RequestChangeButton(this, new GigaTouch.GigaTouchEventArgs.EditorObjectValueChangedEventArgs((int)(operationRow.Cells[columnName_KeyId].Value) - 1 /*operation*/, grdSelections.ActiveRow.Cells[columnName_KeyId].Value, -1, GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionButton));
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Writes a new name into every child-band row whose name id matches, without going through
        /// AfterCellUpdate's propagation, because initializing is set for the duration of the loop.
        /// It returns Ok in every case, including when the grid or its rows are null.
        /// </summary>
        public GigaTouchGlobal.RetCodes UpdateSelectionName(int pSelectionNameId, string pNewName)
        {
            GigaTouchGlobal.RetCodes RetCode = GigaTouchGlobal.RetCodes.Ok;

            initializing = true;
            if ((grdSelections != null) && (grdSelections.Rows != null))
            {
                for (int i = 0; i < grdSelections.Rows.Count; i++)
                {
                    if (grdSelections.Rows[i].ChildBands != null)
                    {
                        for (int j = 0; j < grdSelections.Rows[i].ChildBands.Count; j++)
                        {
                            for (int k = 0; k < grdSelections.Rows[i].ChildBands[j].Rows.Count; k++)
                            {
                                // Rows with a DBNull name id are skipped before the hard int cast.
                                if ((grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_NameId].Value != DBNull.Value) 
                                    && ((int)(grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_NameId].Value) == pSelectionNameId))
                                {
                                    grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_Name].Value = pNewName;
                                    // When the row carries a key selection info object, its Name
                                    // is updated too, so the object held in the cell matches the
                                    // grid text.
                                    if(grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_KeySelectionInfo].Value != DBNull.Value)
                                    {
                                        ((GigaTouch.Package.KeySelectionInfoStep)(grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_KeySelectionInfo].Value)).Name = pNewName;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            initializing = false;
            return RetCode;
        }      
    }
}
