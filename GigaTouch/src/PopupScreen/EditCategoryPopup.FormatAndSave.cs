/*
 * Formats the category popup's combos and message grid, resets its fields, and writes the edited
 * category back to either the local database or the current package. FormatCombo and
 * FormatCheckCombo run the shared combo standardization, lock every column, localize headers from
 * column keys, choose the visible columns and recolor rows whose Obsolete cell is true; CheckItems
 * then ticks check-combo rows whose Code matches a link. CreateAndFormatMessagesGrid builds one
 * row per language, fills in texts from a message and binds the table to grdMessages. Save first
 * commits any open message or picture edit group, copies the form values into the category, then
 * saves settings, messages and pictures in that order, each step running only while the return
 * code is still Ok. The isDatabaseGT field chooses between the local database and the package
 * throughout.
 */
using Infragistics.Win.UltraWinGrid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using GigaTouch.XmlConversion;

namespace GigaTouch.PopupScreen
{
    public partial class EditCategoryPopup : UserControl
    {
        /// <summary>
        /// Formats a single-select combo that already has its data bound, since every column is
        /// looked up by key. A combo whose control name contains Language needs Id and Name columns
        /// and may have Flag; any other combo needs the category columns, including Obsolete, whose
        /// value is cast to bool, so a null or non-boolean cell throws and the catch logs it.
        /// </summary>
        public GigaTouchGlobal.RetCodes FormatCombo(UltraCombo pCombo)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // The code returned by the method is the one set here: the catch below only logs
                // and does not change ret.
                ret = GigaTouchGlobal.StandardizeCombo(ref pCombo, false, true);

                // The outer index walks bands and the inner index walks columns, despite the
                // names; every column in every band becomes read-only.
                for (int rows = 0; rows < pCombo.DisplayLayout.Bands.Count; rows++)
                {
                    for (int cells = 0; cells < pCombo.DisplayLayout.Bands[rows].Columns.Count; cells++)
                    {
                        pCombo.DisplayLayout.Bands[rows].Columns[cells].CellActivation = Activation.NoEdit;
                    }
                }

                for (int rows = 0; rows < pCombo.DisplayLayout.Bands.Count; rows++)
                {
                    for (int cells = 0; cells < pCombo.DisplayLayout.Bands[rows].Columns.Count; cells++)
                    {
                        // Each column's key doubles as the localization resource name, so renaming
                        // a column key also changes which caption is looked up.
                        pCombo.DisplayLayout.Bands[rows].Columns[cells].Header.Caption = Localization.LocalizationManager.GetString(pCombo.DisplayLayout.Bands[rows].Columns[cells].Key);
                    }
                }

                // The control name decides the layout: language combos show id, name and flag,
                // while category combos show Id, Code, LabelETL and SelectionPicture and hide the
                // rest.
                if (pCombo.Name.Contains("Language"))
                {
                    pCombo.DisplayLayout.Bands[0].Columns[columnName_Id].Hidden = false;
                    pCombo.DisplayLayout.Bands[0].Columns[columnName_Name].Hidden = false;
                    // Flag is optional, so it is checked with Contains before indexing; the other
                    // keys in this method are assumed to exist.
                    if (pCombo.DisplayLayout.Bands[0].Columns.Contains("Flag"))
                    {
                        pCombo.DisplayLayout.Bands[0].Columns["Flag"].Hidden = false;
                    }
                }
                else
                {
                    pCombo.DisplayLayout.Bands[0].Columns[columnName_Id].Hidden = true;
                    pCombo.DisplayLayout.Bands[0].Columns[columnName_Id].Hidden = false;
                    pCombo.DisplayLayout.Bands[0].Columns["Code"].Hidden = false;
                    pCombo.DisplayLayout.Bands[0].Columns["LabelETL"].Hidden = false;
                    pCombo.DisplayLayout.Bands[0].Columns[columnName_Name].Hidden = true;
                    pCombo.DisplayLayout.Bands[0].Columns["Description"].Hidden = true;
                    pCombo.DisplayLayout.Bands[0].Columns["SelectionPicture"].Hidden = false;
                    pCombo.DisplayLayout.Bands[0].Columns["InfoPicture"].Hidden = true;
                    pCombo.DisplayLayout.Bands[0].Columns["Obsolete"].Hidden = true;
                }

                // Only category combos have an Obsolete column, so language combos skip this loop;
                // rows whose Obsolete value is false keep whatever appearance they already had.
                if (!pCombo.Name.Contains("Language"))
                {
                    for (int rows = 0; rows < pCombo.Rows.Count; rows++)
                    {
                        if ((bool)pCombo.Rows[rows].Cells["Obsolete"].Value)
                        {
                            pCombo.Rows[rows].Appearance.BackColor = GigaTouchGlobal.colorBack1_Inactive_Available;
                            pCombo.Rows[rows].Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Inactive_Available;
                            pCombo.Rows[rows].Appearance.ForeColor = GigaTouchGlobal.colorFore_Inactive_Available;
                            pCombo.Rows[rows].Appearance.BorderColor = GigaTouchGlobal.colorBack1_Inactive_Available;
                            pCombo.Rows[rows].Appearance.BorderColor2 = GigaTouchGlobal.colorBack2_Inactive_Available;
                        }
                    }
                }

                // Language combos display the Name column and category combos display Code,
                // matching the columns left visible above.
                if (pCombo.Name.Contains("Language"))
                {
                    pCombo.DisplayMember = columnName_Name;
                }
                else
                {
                    pCombo.DisplayMember = "Code";
                }

                pCombo.Visible = true;
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
            return ret;
        }

        /// <summary>
        /// Formats a multi-select combo whose value is the set of checked items, keyed by Code,
        /// with each row's check state stored in its Checked column; CheckItems writes that column
        /// and Save reads CheckedRows from it, so both rely on this setup. The bound data must
        /// contain every column indexed below.
        /// </summary>
        public GigaTouchGlobal.RetCodes FormatCheckCombo(UltraCombo pCombo)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                ret = GigaTouchGlobal.StandardizeCombo(ref pCombo, false, true);

                // With CheckedItems as the value source the editor value comes from the checked
                // rows instead of a single selected row.
                pCombo.CheckedListSettings.EditorValueSource = Infragistics.Win.EditorWithComboValueSource.CheckedItems;
				pCombo.ValueMember = "Code";
                pCombo.CheckedListSettings.CheckStateMember = "Checked";

                for (int rows = 0; rows < pCombo.DisplayLayout.Bands.Count; rows++)
                {
                    for (int cells = 0; cells < pCombo.DisplayLayout.Bands[rows].Columns.Count; cells++)
                    {
                        pCombo.DisplayLayout.Bands[rows].Columns[cells].CellActivation = Activation.NoEdit;
                    }
                }

                for (int rows = 0; rows < pCombo.DisplayLayout.Bands.Count; rows++)
                {
                    for (int cells = 0; cells < pCombo.DisplayLayout.Bands[rows].Columns.Count; cells++)
                    {
                        pCombo.DisplayLayout.Bands[rows].Columns[cells].Header.Caption = Localization.LocalizationManager.GetString(pCombo.DisplayLayout.Bands[rows].Columns[cells].Key);
                    }
                }

                // Every category column is shown in this combo except Obsolete, which is only used
                // to choose row colors.
                pCombo.DisplayLayout.Bands[0].Columns["Checked"].Hidden = false;
                pCombo.DisplayLayout.Bands[0].Columns[columnName_Id].Hidden = false;
                pCombo.DisplayLayout.Bands[0].Columns["Code"].Hidden = false;
                pCombo.DisplayLayout.Bands[0].Columns["LabelETL"].Hidden = false;
                pCombo.DisplayLayout.Bands[0].Columns[columnName_Name].Hidden = false;
                pCombo.DisplayLayout.Bands[0].Columns["Description"].Hidden = false;
                pCombo.DisplayLayout.Bands[0].Columns["SelectionPicture"].Hidden = false;
                pCombo.DisplayLayout.Bands[0].Columns["InfoPicture"].Hidden = false;
                pCombo.DisplayLayout.Bands[0].Columns["Obsolete"].Hidden = true;

                // Obsolete rows get the disabled palette for both normal and disabled states, plus
                // the standard border colors; only colors change here.
                for (int rows = 0; rows < pCombo.Rows.Count; rows++)
                {
                    if ((bool)pCombo.Rows[rows].Cells["Obsolete"].Value)
                    {
                        pCombo.Rows[rows].Appearance.ForeColor = GigaTouchGlobal.colorFore_None_Disabled;
                        pCombo.Rows[rows].Appearance.ForeColorDisabled = GigaTouchGlobal.colorFore_None_Disabled;
                        pCombo.Rows[rows].Appearance.BackColor = GigaTouchGlobal.colorBack1_None_Disabled;
                        pCombo.Rows[rows].Appearance.BackColor2 = GigaTouchGlobal.colorBack2_None_Disabled;
                        pCombo.Rows[rows].Appearance.BackColorDisabled = GigaTouchGlobal.colorBack1_None_Disabled;
                        pCombo.Rows[rows].Appearance.BackColorDisabled2 = GigaTouchGlobal.colorBack2_None_Disabled;
                        pCombo.Rows[rows].Appearance.BorderColor = GigaTouchGlobal.colorBorder1_Standard_Available;
                        pCombo.Rows[rows].Appearance.BorderColor2 = GigaTouchGlobal.colorBorder2_Standard_Available;
                    }
                }

                pCombo.Visible = true;
            }
            catch (Exception ex)
            {
                // Unlike FormatCombo, an exception here replaces ret with the code returned by
                // WriteException.
                ret = GigaTouchGlobal.WriteException(ex);
            }
            return ret;
        }

        /// <summary>
        /// Ticks the Checked cell of the first row whose Code equals each link's Code. It never
        /// unticks anything, links with no matching row are ignored, and nothing happens when the
        /// combo, its data source or the list is null. For rows A, B, C and links A and C, rows A
        /// and C end up checked and B keeps its old state.
        /// </summary>
        public GigaTouchGlobal.RetCodes CheckItems(UltraCombo pCombo, List<XmlCommon_LinkToProduct> pLinks)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (pCombo != null && pCombo.DataSource != null && pLinks != null)
                {
                    for (int links = 0; links < pLinks.Count; links++)
                    {
                        for (int rows = 0; rows < pCombo.Rows.Count; rows++)
                        {
                            // The cell is cast to string and compared with ==, an exact,
                            // case-sensitive match; a DBNull cell makes the cast throw and the
                            // catch logs it.
                            if ((string)pCombo.Rows[rows].Cells["Code"].Value == pLinks[links].Code)
                            {
                                pCombo.Rows[rows].Cells["Checked"].Value = true;
                                // Stopping at the first match means that if two rows share a code,
                                // only the first one is checked.
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }
            return ret;
        }

        /// <summary>
        /// Builds a table with Id, Picture, Name and Text columns, one row per language of the
        /// active source, and binds it to grdMessages. With a null message the table has no rows,
        /// but the grid is still bound and formatted.
        /// </summary>
        public GigaTouchGlobal.RetCodes CreateAndFormatMessagesGrid(XmlCommon_Message pMessage)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            DataRow newRow = null;
            List<DataColumn> colList = null;
            DataTable messageList = new DataTable();
            try
            {
                colList = new List<DataColumn>();
                colList.Add(new DataColumn(columnName_Id, typeof(int)));
                colList.Add(new DataColumn(columnName_Picture, typeof(Image)));
                colList.Add(new DataColumn(columnName_Name, typeof(string)));
                colList.Add(new DataColumn(columnName_Text, typeof(string)));
                messageList.Columns.AddRange(colList.ToArray());
                colList = null;

                if (pMessage != null)
                {
                    // isDatabaseGT picks the language list and the flag, name and text lookups:
                    // the local database when true, the current package otherwise.
                    if (isDatabaseGT)
                    {
                        for (int language = 0; language < GigaTouchGlobal.LocalDatabase.Languages.Languages.Count; language++)
                        {
                            newRow = messageList.NewRow();
                            newRow[columnName_Id] = GigaTouchGlobal.LocalDatabase.Languages.Languages[language].Id;
                            newRow[columnName_Picture] = GigaTouchGlobal.LocalDatabase.GetLanguageFlag(GigaTouchGlobal.LocalDatabase.Languages.Languages[language].Id);
                            newRow[columnName_Name] = GigaTouchGlobal.LocalDatabase.GetLanguageName(GigaTouchGlobal.LocalDatabase.Languages.Languages[language].Id);
                            // Text starts empty, so a language with no entry in the message keeps
                            // an empty cell for the user to fill in.
                            newRow[columnName_Text] = "";
                            messageList.Rows.Add(newRow);
                        }
                        // Rows are matched to message texts by language id; the first matching
                        // entry fills the cell, using GetText with the message and that language
                        // id rather than the entry itself.
                        foreach (DataRow row in messageList.Rows)
                        {
                            foreach (XmlCommon_MessageText text in pMessage.MessageTextList)
                            {
                                if ((int)row[columnName_Id] == text.LanguageId)
                                {
                                    row[columnName_Text] = GigaTouchGlobal.LocalDatabase.GetText(pMessage, text.LanguageId);
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        for (int language = 0; language < GigaTouchGlobal.CurrentPackage.Languages.Languages.Count; language++)
                        {
                            newRow = messageList.NewRow();
                            newRow[columnName_Id] = GigaTouchGlobal.CurrentPackage.Languages.Languages[language].Id;
                            newRow[columnName_Picture] = GigaTouchGlobal.CurrentPackage.GetLanguageFlag(GigaTouchGlobal.CurrentPackage.Languages.Languages[language].Id);
                            newRow[columnName_Name] = GigaTouchGlobal.CurrentPackage.GetLanguageName(GigaTouchGlobal.CurrentPackage.Languages.Languages[language].Id);
                            newRow[columnName_Text] = "";
                            messageList.Rows.Add(newRow);
                        }
                        foreach (DataRow row in messageList.Rows)
                        {
                            foreach (XmlCommon_MessageText text in pMessage.MessageTextList)
                            {
                                if ((int)row[columnName_Id] == text.LanguageId)
                                {
                                    row[columnName_Text] = GigaTouchGlobal.CurrentPackage.GetText(pMessage, text.LanguageId);
                                    break;
                                }
                            }
                        }
                    }
                }

                // Clearing the data source before assigning the new table makes the grid drop its
                // previous binding before it takes the new one.
                grdMessages.DataSource = null;
                grdMessages.DataSource = messageList;
                grdMessages.DataBind();
                // Standardization and the column formatting below need the columns created by the
                // binding, so they must come after DataBind.
                ret = GigaTouchGlobal.StandardizeGrid(ref grdMessages, true, false);

                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Id].CellActivation = Activation.NoEdit;
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Picture].CellActivation = Activation.NoEdit;
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Name].CellActivation = Activation.NoEdit;
                // Only Text is editable, and its cells use the two standard back colors in swapped
                // order so the editable column stands out.
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Text].CellActivation = Activation.AllowEdit;
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Text].CellAppearance.BackColor = GigaTouchGlobal.colorBack2_Standard_Available;
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Text].CellAppearance.BackColor2 = GigaTouchGlobal.colorBack1_Standard_Available;

                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Id].Width = 80;
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Picture].Width = 80;
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Name].Width = 120;
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Text].Width = 300;

                for (int rows = 0; rows < grdMessages.DisplayLayout.Bands.Count; rows++)
                {
                    for (int cells = 0; cells < grdMessages.DisplayLayout.Bands[rows].Columns.Count; cells++)
                    {
                        // Captions are localized from column keys, as in the combo formatters.
                        grdMessages.DisplayLayout.Bands[rows].Columns[cells].Header.Caption = Localization.LocalizationManager.GetString(grdMessages.DisplayLayout.Bands[rows].Columns[cells].Key);
                    }
                }

                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Id].Hidden = false;
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Picture].Hidden = false;
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Name].Hidden = false;
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Text].Hidden = false;
            }
            catch (Exception ex)
            {
                // The exception is only logged, so ret keeps the value from StandardizeGrid.
                GigaTouchGlobal.WriteException(ex);
            }
            return ret;
        }

        /// <summary>
        /// Resets the text fields, the visibility checkbox and the images to their blanks or
        /// placeholders, and hides both edit groups; the category, the edited flags and the combos
        /// are not touched.
        /// </summary>
        public void Clear()
        {
            lblInstructions.Text = "";
            txtId.Text = "";
            txtCode.Text = "";
            txtCodeVM.Text = "";
            txtCodeNW.Text = "";
            cmdName.Text = "";
            chkVisible.Checked = false;
            cmdPicture.Appearance.Image = Properties.Resources.NoPicture;
            picName.Image = Properties.Resources.ConnectionStatus_Unknown;
            picNameFlag.Image = Properties.Resources.NoPicture;
            picPicFlag.Image = Properties.Resources.NoPicture;
            grpMessageEdit.Visible = false;
            grpPictureEdit.Visible = false;
        }

        /// <summary>
        /// Clear runs with initializing set to true, and the flag is set to false afterwards, not
        /// restored to the value it had before.
        /// </summary>
        public void Close()
        {
            initializing = true;
            Clear();
            initializing = false;
        }

        /// <summary>
        /// Saves the popup into the category and then persists it. Open edit groups are committed
        /// first, form values are copied into the category and SettingsEdited is raised on any
        /// difference, then settings, messages and pictures are saved in turn, each only while ret
        /// is Ok and its edited flag is set. The package branch also marks the changed content
        /// types and keeps the review package in step with picture changes.
        /// </summary>
        public GigaTouchGlobal.RetCodes Save()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            bool promotionEdited = false;
            string linkedCodes = "";
            int original = -1;
            int current = -1;
            try
            {
                // Calling the confirm handlers directly commits edits left open in either group,
                // so they are part of the flags and data saved below.
                if (grpMessageEdit.Visible)
                {
                    cmdConfirm_Click(this, new EventArgs());
                }
                if (grpPictureEdit.Visible)
                {
                    cmdConfirmPictureEdit_Click(this, new EventArgs());
                }

                // Both preview images are reset to the placeholder before saving.
                picPicturePreview.Image = Properties.Resources.NoPicture;
                cmdPicture.Appearance.Image = Properties.Resources.NoPicture;
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Only trailing spaces are trimmed. The value is compared before it is
                    // assigned, so SettingsEdited is raised only on a real change: "AB  " trims to
                    // "AB" and matches a stored "AB".
                    if (category.CodeGT != txtCode.Text.TrimEnd(' '))
                    {
                        category.CodeGT = txtCode.Text.TrimEnd(' ');
                        SettingsEdited = true;
                    }

                    if (category.CodeVM != txtCodeVM.Text.TrimEnd(' '))
                    {
                        category.CodeVM = txtCodeVM.Text.TrimEnd(' ');
                        SettingsEdited = true;
                    }

                    if (category.CodeNW != txtCodeNW.Text.TrimEnd(' '))
                    {
                        category.CodeNW = txtCodeNW.Text.TrimEnd(' ');
                        SettingsEdited = true;
                    }

                    if (category.Visible != chkVisible.Checked)
                    {
                        category.Visible = chkVisible.Checked;
                        SettingsEdited = true;
                    }

                    // Linked codes are joined with ", " in checked-row order; for checked rows A
                    // and C the string is "A, C", and with no checked rows it stays empty.
                    linkedCodes = "";

                    if (cmbLink.DataSource != null && cmbLink.CheckedRows != null)
                    {
                        for (int rows = 0; rows < cmbLink.CheckedRows.Count; rows++)
                        {
                            if (linkedCodes != "")
                            {
                                linkedCodes += ", ";
                            }
                            linkedCodes += ((string)cmbLink.CheckedRows[rows].Cells["Code"].Value);
                        }
                    }

                    // The comparison is a plain string match, so the same codes in a different
                    // order ("C, A" against "A, C") count as a change.
                    if (category.LinkedCodesString != linkedCodes)
                    {
                        category.LinkedCodesString = linkedCodes;
                        SettingsEdited = true;
                    }
                }

                if (isDatabaseGT)
                {
                    if (ret == GigaTouchGlobal.RetCodes.Ok && SettingsEdited)
                    {
                        // SaveCategory receives initialCode alongside the updated category.
                        ret = GigaTouchGlobal.LocalDatabase.Database.SaveCategory(category, initialCode);
                    }

                    if (ret == GigaTouchGlobal.RetCodes.Ok && MessagesEdited)
                    {
                        ret = GigaTouchGlobal.LocalDatabase.Database.SaveMessage(name);
                    }

                    if (ret == GigaTouchGlobal.RetCodes.Ok && PicturesEdited)
                    {
                        if (currentPicture != null)
                        {
                            // When the main picture file changed, the original file is queued for
                            // deletion and the current file is taken off that queue, so only the
                            // replaced file is deleted on save; Edited is then cleared.
                            if (currentPicture.Edited)
                            {
                                ret = GigaTouchGlobal.LocalDatabase.AddFileToDeleteOnSave(originalPicture.FullFileName);
                                ret = GigaTouchGlobal.LocalDatabase.RemoveFileToDeleteOnSave(currentPicture.FullFileName);
                                currentPicture.Edited = false;
                            }

                            // The loop starts at index 1, so the first language in the list is not
                            // compared. For each other language: a definition that exists only in
                            // the current picture is added to the original, one that exists only
                            // in the original is removed, and one that exists in both and is
                            // marked Edited is replaced by a copy of the current one.
                            for (int language = 1; language < GigaTouchGlobal.LocalDatabase.Languages.Languages.Count; language++)
                            {
                                if (currentPicture.LanguagePictures != null)
                                {
                                    current = currentPicture.GetDefinitionIndex(GigaTouchGlobal.LocalDatabase.Languages.Languages[language].Id);
                                }
                                if (originalPicture.LanguagePictures != null)
                                {
                                    original = originalPicture.GetDefinitionIndex(GigaTouchGlobal.LocalDatabase.Languages.Languages[language].Id);
                                }

                                if (current != -1 && original == -1)
                                {
                                    originalPicture.AddLanguagePictureDefinition(currentPicture.LanguagePictures[current].LanguageId, currentPicture.LanguagePictures[current].FullFileName);
                                    currentPicture.LanguagePictures[current].Edited = false;
                                }
                                if (current == -1 && original != -1)
                                {
                                    originalPicture.LanguagePictures.RemoveAt(original);
                                }
                                if (current != -1 && original != -1 && currentPicture.LanguagePictures[current].Edited)
                                {
                                    originalPicture.LanguagePictures[original] = new XmlCommon_LanguagePicture(currentPicture.LanguagePictures[current]);
                                    currentPicture.LanguagePictures[current].Edited = false;
                                }
                            }
                        }
                        // SavePicture runs whenever ret is still Ok, whether or not the main file
                        // or any language definition changed.
                        if (ret == GigaTouchGlobal.RetCodes.Ok)
                        {
                            ret = GigaTouchGlobal.LocalDatabase.Database.SavePicture(currentPicture);
                        }
                    }
                }
                else
                {
                    if (ret == GigaTouchGlobal.RetCodes.Ok && SettingsEdited)
                    {
                        // Unlike the database branch, SaveCategory here also reports through
                        // promotionEdited whether promotion settings were affected; that flag
                        // stays false when this call does not run.
                        ret = GigaTouchGlobal.CurrentPackage.Database.SaveCategory(category, initialCode, out promotionEdited);
                    }

                    // Package content types are marked edited only after a successful settings
                    // save: promotion settings when SaveCategory reported them, category settings
                    // for any kind of edit, and the category picture for picture edits.
                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                    {
                        if (promotionEdited)
                        {
                            GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.PromotionSettings);
                        }

                        if (SettingsEdited || MessagesEdited || PicturesEdited)
                        {
                            GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.CategorySettings);
                        }

                        if (PicturesEdited)
                        {
                            GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.CategoryPicture);
                        }
                    }

                    if (ret == GigaTouchGlobal.RetCodes.Ok && MessagesEdited)
                    {
                        ret = GigaTouchGlobal.CurrentPackage.Database.SaveMessage(name);
                    }

                    if (ret == GigaTouchGlobal.RetCodes.Ok && PicturesEdited)
                    {
                        if (currentPicture != null)
                        {
                            if (currentPicture.Edited)
                            {
                                ret = GigaTouchGlobal.CurrentPackage.AddFileToDeleteOnSave(originalPicture.FullFileName);
                                ret = GigaTouchGlobal.CurrentPackage.RemoveFileToDeleteOnSave(currentPicture.FullFileName);
                                // The review package entry for the category picture is renamed
                                // from the original name to the current one, but only while the
                                // earlier calls have left ret Ok.
                                if (ret == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    ret = GigaTouchGlobal.CurrentPackage.ReviewPackage.UpdateFile(GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.CategoryPictures, originalPicture.Name_ext, currentPicture.Name_ext);
                                }
                                currentPicture.Edited = false;
                            }

                            // The per-language comparison is the same as in the database branch
                            // and also starts at index 1. Each add, remove or replace is mirrored
                            // in the review package while ret is Ok, and the definition list is
                            // changed even when that review call is skipped.
                            for (int language = 1; language < GigaTouchGlobal.CurrentPackage.Languages.Languages.Count; language++)
                            {
                                if (currentPicture.LanguagePictures != null)
                                {
                                    current = currentPicture.GetDefinitionIndex(GigaTouchGlobal.CurrentPackage.Languages.Languages[language].Id);
                                }
                                if (originalPicture.LanguagePictures != null)
                                {
                                    original = originalPicture.GetDefinitionIndex(GigaTouchGlobal.CurrentPackage.Languages.Languages[language].Id);
                                }

                                if (current != -1 && original == -1)
                                {
                                    originalPicture.AddLanguagePictureDefinition(currentPicture.LanguagePictures[current].LanguageId, currentPicture.LanguagePictures[current].FullFileName);
                                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        ret = GigaTouchGlobal.CurrentPackage.ReviewPackage.AddFile(GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.CategoryPictures, currentPicture.LanguagePictures[current], GigaTouchGlobal.CurrentPackage.FlashPath, GigaTouchGlobal.CurrentPackage.SDCardPath, GigaTouchGlobal.CurrentPackage.HddPath, GigaTouchGlobal.CurrentPackage.UsbPath);
                                    }
                                    currentPicture.LanguagePictures[current].Edited = false;
                                }
                                // The review entry is removed using the original definition's file
                                // name before that definition is removed from the list, since its
                                // index is no longer valid after RemoveAt.
                                if (current == -1 && original != -1)
                                {
                                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        ret = GigaTouchGlobal.CurrentPackage.ReviewPackage.RemoveFile(GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.CategoryPictures, originalPicture.LanguagePictures[original].FullFileName);
                                    }
                                    originalPicture.LanguagePictures.RemoveAt(original);
                                }
                                if (current != -1 && original != -1 && currentPicture.LanguagePictures[current].Edited)
                                {
                                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        ret = GigaTouchGlobal.CurrentPackage.ReviewPackage.UpdateFile(GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.CategoryPictures, originalPicture.Name_ext, currentPicture.Name_ext);
                                    }
                                    originalPicture.LanguagePictures[original] = new XmlCommon_LanguagePicture(currentPicture.LanguagePictures[current]);
                                    currentPicture.LanguagePictures[current].Edited = false;
                                }
                            }
                        }
                        // As in the database branch, the picture is saved whenever ret is still Ok
                        // after the per-language updates.
                        if (ret == GigaTouchGlobal.RetCodes.Ok)
                        {
                            ret = GigaTouchGlobal.CurrentPackage.Database.SavePicture(currentPicture);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }
            return ret;
        }
    }
}
