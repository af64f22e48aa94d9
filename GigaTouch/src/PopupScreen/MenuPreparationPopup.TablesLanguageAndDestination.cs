/*
 * Handles the tables path, language, destination and compressed-strings inputs of the menu
 * preparation popup. Edits to the tables path are written into project.MessageFilesPath and
 * project.MessageFileName. AfterTablePathSelected then refills dtLanguages, either from the one
 * chosen file or from the str_*.c files in the folder, and binds it to the language combo.
 * AfterLanguageSelection turns the rows whose Active cell is true into projectLanguages and the
 * combo text, keeping only one row for the MenuDirectives and StringFiles operations.
 * CheckIfComplete colours each step's number label and raises EnablePopupCommand, so the Positive
 * command is enabled only when every checked input is valid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;

using GigaTouchGlobal = GigaTouch.GigaTouchGlobal;
using GigaTouch.ConfigurationFile;
using GigaTouch.GigaTouchEventArgs;

namespace GigaTouch.PopupScreen
{
    public partial class MenuPreparationPopup : UserControl
    {
        /// <summary>
        /// Raised by CheckIfComplete and by OnEnablePopupCommand; subscribers get the Positive
        /// command type together with whether it should be enabled.
        /// </summary>
        internal event EventHandler<EnablePopupCommandEventArgs> EnablePopupCommand;

        #region << Tables Path Management >>
        /// <summary>
        /// Splits the typed tables path into a folder and a file name and stores both on the
        /// project. A path under the project root is passed through SystemUtil.GetRelativePath
        /// against the root, and a path under SystemUtil.GetFolderPath of the root is passed
        /// through it against that folder. Any other path is stored as typed. When the text has an
        /// extension, it is split into its folder and its file name; otherwise the whole text is
        /// the folder and the file name is cleared.
        /// </summary>
        private void txtValue_Tables_ValueChanged(object sender, EventArgs e)
        {
            if (!initializing)
            {
                // Prefixes are compared in upper case, so the match ignores case. The root test
                // runs before the folder test, so a path that matches both is made relative to the
                // root.
                if (txtValue_Tables.Text.ToUpper().StartsWith(project.ProjectRootPath.ToUpper()))
                {
                    if (SystemUtil.GetFileExtension(txtValue_Tables.Text) != "")
                    {
                        project.MessageFilesPath = SystemUtil.GetRelativePath(SystemUtil.GetFilePath(txtValue_Tables.Text), project.ProjectRootPath);
                        project.MessageFileName = SystemUtil.GetFileName_Ext(txtValue_Tables.Text);
                    }
                    else
                    {
                        project.MessageFilesPath = SystemUtil.GetRelativePath(txtValue_Tables.Text, project.ProjectRootPath);
                        project.MessageFileName = "";
                    }
                }
                else if (txtValue_Tables.Text.ToUpper().StartsWith(SystemUtil.GetFolderPath(project.ProjectRootPath.ToUpper())))
                {
                    if (SystemUtil.GetFileExtension(txtValue_Tables.Text) != "")
                    {
                        project.MessageFilesPath = SystemUtil.GetRelativePath(SystemUtil.GetFilePath(txtValue_Tables.Text), SystemUtil.GetFolderPath(project.ProjectRootPath));
                        project.MessageFileName = SystemUtil.GetFileName_Ext(txtValue_Tables.Text);
                    }
                    else
                    {
                        project.MessageFilesPath = SystemUtil.GetRelativePath(txtValue_Tables.Text, SystemUtil.GetFolderPath(project.ProjectRootPath));
                        project.MessageFileName = "";
                    }
                }
                else
                {
                    if (SystemUtil.GetFileExtension(txtValue_Tables.Text) != "")
                    {
                        project.MessageFilesPath = SystemUtil.GetFilePath(txtValue_Tables.Text);
                        project.MessageFileName = SystemUtil.GetFileName_Ext(txtValue_Tables.Text);
                    }
                    else
                    {
                        project.MessageFilesPath = txtValue_Tables.Text;
                        project.MessageFileName = "";
                    }
                }

                // The language rows are rebuilt from the new path before the completeness check,
                // so that check reads the fresh rows and not the ones from the old path.
                AfterTablePathSelected();
                CheckIfComplete();
            }
        }

        /// <summary>
        /// Opens a folder browser that starts at the current text. On OK the chosen folder is
        /// written back into the text box, which fires txtValue_Tables_ValueChanged and so updates
        /// the project and the language list. This handler only ever supplies a folder, never a
        /// file name.
        /// </summary>
        private void cmdFind_Tables_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = null;

            try
            {
                if (!initializing)
                {
                    dialog = new FolderBrowserDialog();

                    dialog.RootFolder = Environment.SpecialFolder.MyComputer;
                    dialog.SelectedPath = txtValue_Tables.Text;
                    dialog.ShowNewFolderButton = false;
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        txtValue_Tables.Text = dialog.SelectedPath;
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            // The dialog is disposed after the try block, so it is released even when an exception
            // was logged; it stays null when the popup is initializing.
            if (dialog != null)
                dialog.Dispose();
        }

        /// <summary>
        /// Rebuilds the language list in one of two modes. If the tables text has an extension and
        /// the file exists, a single "All available languages" row is built. If the text is a
        /// folder that exists, one row is built for each str_*.c file in it. Returns Ok or the code
        /// that WriteException returns for a caught exception.
        /// </summary>
        private GigaTouchGlobal.RetCodes AfterTablePathSelected()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            DataRow newLanguageRow = null;
            string path = "";
            DirectoryInfo dir = null;
            FileInfo[] files = null;
            string name = "";
            string extension = "";

            try
            {
                if (SystemUtil.GetFileExtension(txtValue_Tables.Text) != "")
                {
                    // The file is accepted when it exists either under the project root or at the
                    // path exactly as typed.
                    if (SystemUtil.FileExists(project.ProjectRootPath + "\\" + txtValue_Tables.Text) || SystemUtil.FileExists(txtValue_Tables.Text))
                    {
                        // Clearing the rows and replacing projectLanguages drops any earlier
                        // selection before the new rows are added.
                        dtLanguages.Rows.Clear();
                        projectLanguages = new List<ProjectLanguageInfo>();

                        // Only add full set of languages
                        name = "All available languages";
                        newLanguageRow = dtLanguages.NewRow();
                        newLanguageRow["Active"] = true;
                        newLanguageRow["Id"] = 1;
                        newLanguageRow["Name"] = name;
                        newLanguageRow["FileName"] = SystemUtil.GetFileName_Ext(txtValue_Tables.Text);
                        // The row has not been added yet, so Rows.Count is still 0 and the id
                        // passed is 1, matching the Id column. The final true flag is set only in
                        // this single-file mode.
                        newLanguageRow["Info"] = new ProjectLanguageInfo((dtLanguages.Rows.Count + 1), name, SystemUtil.GetFileName_Ext(txtValue_Tables.Text), false, true);
                        dtLanguages.Rows.Add(newLanguageRow);

                        // Binding again after each refill makes the combo show the current table;
                        // column and band headers are hidden because each row only carries a
                        // checkbox and a name.
                        cmbValue_Language.DataSource = dtLanguages;
                        cmbValue_Language.DataBind();

                        cmbValue_Language.DisplayLayout.Bands[0].ColHeadersVisible = false;
                        cmbValue_Language.DisplayLayout.Bands[0].HeaderVisible = false;
                        if (dtLanguages.Rows.Count > 0)
                        {
                            grpLanguage.Enabled = true;
                            // Restores the language index from the user configuration. An index at
                            // or beyond the row count falls back to 0; for example, a saved index
                            // of 3 with one row selects row 0.
                            languageIndex = Program.UserConfig.LastMenuOperationLanguageIndex;
                            if (languageIndex >= dtLanguages.Rows.Count)
                                languageIndex = 0;

                            // The restored row is selected, activated and set Active before
                            // AfterLanguageSelection runs, because the single-language operations
                            // keep only the ActiveRow set.
                            cmbValue_Language.Rows[languageIndex].Selected = true;
                            cmbValue_Language.Rows[languageIndex].Activated = true;
                            cmbValue_Language.Rows[languageIndex].Cells["Active"].Value = true;
                            retCode = AfterLanguageSelection();
                        }
                        else
                            grpLanguage.Enabled = false;
                    }
                    else
                        CheckIfComplete();
                }
                else
                {
                    // If removing the disk part leaves the stored path unchanged (ignoring case),
                    // the path is treated as relative and joined to the root. The root's trailing
                    // backslash is trimmed so the separator is not doubled. For example, root
                    // "C:\Proj\" and path "Tables" give "C:\Proj\Tables". Otherwise the stored
                    // path is used as it is.
                    if (SystemUtil.RemoveDiskPath(project.MessageFilesPath).ToUpper() == project.MessageFilesPath.ToUpper())
                        path = (project.ProjectRootPath.TrimEnd('\\') + "\\" + project.MessageFilesPath);
                    else
                        path = project.MessageFilesPath;

                    dir = new DirectoryInfo(path);
                    if (dir.Exists)
                    {
                        dtLanguages.Rows.Clear();
                        projectLanguages = new List<ProjectLanguageInfo>();

                        extension = ".c";
                        files = dir.GetFiles("str_*" + extension);
                        if (files != null)
                        {
                            for (int indexFile = 0; indexFile < files.Length; indexFile++)
                            {
                                // Strips the "str_" prefix and the ".c" suffix. For example,
                                // "str_english.c" has length 13, so Substring(4, 13 - 4 - 2) gives
                                // "english".
                                name = files[indexFile].Name.Substring("str_".Length, (files[indexFile].Name.Length - "str_".Length - extension.Length));

                                newLanguageRow = dtLanguages.NewRow();
                                // Rows start checked, except for MenuDirectives and StringFiles,
                                // where AfterLanguageSelection later allows only one language.
                                newLanguageRow["Active"] = ((menuOperation != GigaTouchGlobal.MenuOperation.MenuDirectives && menuOperation != GigaTouchGlobal.MenuOperation.StringFiles) ? true : false);
                                newLanguageRow["Id"] = dtLanguages.Rows.Count + 1;
                                newLanguageRow["Name"] = name;
                                newLanguageRow["FileName"] = files[indexFile].Name;
                                // When the project has a language name at the same position as the
                                // file in the files array, that name is passed to
                                // ProjectLanguageInfo; otherwise the file name is passed.
                                if (project.LanguageNames != null && project.LanguageNames.Count > indexFile)
                                    newLanguageRow["Info"] = new ProjectLanguageInfo((dtLanguages.Rows.Count + 1), name, project.LanguageNames[indexFile], false, false);
                                else
                                    newLanguageRow["Info"] = new ProjectLanguageInfo((dtLanguages.Rows.Count + 1), name, files[indexFile].Name, false, false);
                                dtLanguages.Rows.Add(newLanguageRow);
                            }

                            cmbValue_Language.DataSource = dtLanguages;
                            cmbValue_Language.DataBind();

                            cmbValue_Language.DisplayLayout.Bands[0].ColHeadersVisible = false;
                            cmbValue_Language.DisplayLayout.Bands[0].HeaderVisible = false;
                            if (dtLanguages.Rows.Count > 0)
                            {
                                grpLanguage.Enabled = true;
                                languageIndex = Program.UserConfig.LastMenuOperationLanguageIndex;
                                if (languageIndex >= dtLanguages.Rows.Count)
                                    languageIndex = 0;

                                cmbValue_Language.Rows[languageIndex].Selected = true;
                                cmbValue_Language.Rows[languageIndex].Activated = true;
                                cmbValue_Language.Rows[languageIndex].Cells["Active"].Value = true;
                                // Only reached when at least one str_*.c file produced a row.
                                retCode = AfterLanguageSelection();
                            }
                            else
                                grpLanguage.Enabled = false;
                        }
                        else
                            CheckIfComplete();
                    }
                    else
                        CheckIfComplete();
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            // The language group ends enabled exactly when retCode is Ok.
            grpLanguage.Enabled = (retCode == GigaTouchGlobal.RetCodes.Ok);
            return retCode;
        }
        #endregion

        #region << Language Management >>
        /// <summary>
        /// The "All" button sets every row's Active cell to true, and any other button key clears
        /// them all. AfterLanguageSelection then rebuilds the selection; for single-language
        /// operations it sets Active again on the ActiveRow alone.
        /// </summary>
        private void cmbValue_Language_EditorButtonClick(object sender, EditorButtonEventArgs e)
        {
            if (!initializing)
            {
                if (e.Button.Key == "All")
                {
                    for (int indexRow = 0; indexRow < cmbValue_Language.Rows.Count; indexRow++)
                        cmbValue_Language.Rows[indexRow].Cells["Active"].Value = true;
                }
                else
                {
                    for (int indexRow = 0; indexRow < cmbValue_Language.Rows.Count; indexRow++)
                        cmbValue_Language.Rows[indexRow].Cells["Active"].Value = false;
                }
                AfterLanguageSelection();
                CheckIfComplete();
            }
        }

        /// <summary>
        /// Closing the drop-down applies the checkbox changes the user made in it.
        /// </summary>
        private void cmbValue_Language_AfterCloseUp(object sender, EventArgs e)
        {
            if (!initializing)
            {
                AfterLanguageSelection();
                CheckIfComplete();
            }
        }

        /// <summary>
        /// Rebuilds projectLanguages from scratch in row order and builds the display text by
        /// joining the active names with ", ". For example, rows english (active), french
        /// (inactive) and german (active) give "english, german" and two Info entries. Returns Ok
        /// or the logged exception's code.
        /// </summary>
        private GigaTouchGlobal.RetCodes AfterLanguageSelection()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            string text = "";

            try
            {
                projectLanguages = new List<ProjectLanguageInfo>();

                // Disable other rows selection
                if (menuOperation == GigaTouchGlobal.MenuOperation.MenuDirectives ||
                    menuOperation == GigaTouchGlobal.MenuOperation.StringFiles)
                {
                    // For single-language operations, only the row whose index equals
                    // ActiveRow.Index keeps Active set. With no active row, every row is cleared,
                    // so nothing is selected and CheckIfComplete marks the language step red.
                    for (int indexRow = 0; indexRow < cmbValue_Language.Rows.Count; indexRow++)
                    {
                        if (cmbValue_Language.ActiveRow != null)
                        {
                            if (cmbValue_Language.Rows[indexRow].Index == cmbValue_Language.ActiveRow.Index)
                                cmbValue_Language.Rows[indexRow].Cells["Active"].Value = true;
                            else
                                cmbValue_Language.Rows[indexRow].Cells["Active"].Value = false;
                        }
                        else
                            cmbValue_Language.Rows[indexRow].Cells["Active"].Value = false;
                    }
                }

                for (int indexRow = 0; indexRow < cmbValue_Language.Rows.Count; indexRow++)
                {
                    // The Active cell is unboxed as bool, so each row must hold a boolean there;
                    // anything else throws, and the catch below logs it.
                    if ((bool)cmbValue_Language.Rows[indexRow].Cells["Active"].Value == true)
                    {
                        text += (text == "" ? "" : ", ") + (string)cmbValue_Language.Rows[indexRow].Cells["Name"].Value;
                        projectLanguages.Add((ProjectLanguageInfo)cmbValue_Language.Rows[indexRow].Cells["Info"].Value);
                    }
                }

                // The combo shows the joined list of names instead of one bound row's value.
                cmbValue_Language.Text = text;

                CheckIfComplete();
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }
        #endregion

        #region << Destination >>
        /// <summary>
        /// An empty text is ignored, so clearing the box keeps the earlier destination value.
        /// </summary>
        private void txtValue_Destination_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!initializing && txtValue_Destination.Text != "")
                {
                    if (destination != txtValue_Destination.Text)
                        destination = txtValue_Destination.Text;
                    CheckIfComplete();
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// The starting folder is the current text, then the last destination saved in the user
        /// configuration, then C:\. Flowchart and directives output is a file, so a save dialog is
        /// used; table, messages XML and string files output is a folder, so a folder browser is
        /// used. Other operations open no dialog but still run the completeness check.
        /// </summary>
        private void cmdFind_Destination_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderDialog = null;
            SaveFileDialog saveDialog = null;
            string folder = "";

            try
            {
                if (!initializing)
                {
                    folder = txtValue_Destination.Text;
                    if (folder == "")
                        folder = Program.UserConfig.LastMenuPreparationDestination;
                    if (folder == "")
                        folder = @"C:\";

                    switch (menuOperation)
                    {
                        case GigaTouchGlobal.MenuOperation.MenuFlowchart:
                            saveDialog = new SaveFileDialog();

                            saveDialog.AddExtension = true;
                            saveDialog.AutoUpgradeEnabled = true;
                            saveDialog.DefaultExt = ".xls";
                            saveDialog.FileName = "Flowchart";
                            saveDialog.InitialDirectory = folder;
                            saveDialog.Filter = "Excel files (Office 97-2003)|*.xls|Excel files|*.xlsx";
                            saveDialog.FilterIndex = 0;
                            saveDialog.Title = txtValue_Destination.Text;

                            if (saveDialog.ShowDialog() == DialogResult.OK)
                            {
                                // SaveFileDialog.FilterIndex is one-based, so 1 means the first
                                // filter (*.xls) and selects the 97-2003 format; any other index
                                // selects the 2007 format.
                                if (saveDialog.FilterIndex == 1)
                                    excelFileFormat = Infragistics.Documents.Excel.WorkbookFormat.Excel97To2003;
                                else
                                    excelFileFormat = Infragistics.Documents.Excel.WorkbookFormat.Excel2007;

                                destination = saveDialog.FileName;
                                txtValue_Destination.Text = destination;
                            }
                            break;
                        case GigaTouchGlobal.MenuOperation.MenuTable:
                            folderDialog = new FolderBrowserDialog();

                            folderDialog.SelectedPath = folder;
                            folderDialog.ShowNewFolderButton = false;
                            if (folderDialog.ShowDialog() == DialogResult.OK)
                            {
                                destination = folderDialog.SelectedPath;
                                txtValue_Destination.Text = destination;
                            }
                            break;
                        case GigaTouchGlobal.MenuOperation.MenuDirectives:
                            saveDialog = new SaveFileDialog();

                            saveDialog.AddExtension = true;
                            saveDialog.AutoUpgradeEnabled = true;
                            saveDialog.DefaultExt = ".c";
                            // The suggested name is the menu file's name without its extension
                            // plus "_GP", with ".c" added by DefaultExt.
                            saveDialog.FileName = SystemUtil.GetFileName_noExt(txtFile_Menu.Text) + "_GP";
                            saveDialog.InitialDirectory = folder;
                            saveDialog.Filter = "C-Code files|*.c";
                            saveDialog.FilterIndex = 0;
                            saveDialog.Title = txtValue_Destination.Text;

                            if (saveDialog.ShowDialog() == DialogResult.OK)
                            {
                                if (saveDialog.FilterIndex == 1)
                                    excelFileFormat = Infragistics.Documents.Excel.WorkbookFormat.Excel97To2003;
                                else
                                    excelFileFormat = Infragistics.Documents.Excel.WorkbookFormat.Excel2007;

                                destination = saveDialog.FileName;
                                txtValue_Destination.Text = destination;
                            }
                            break;
                        case GigaTouchGlobal.MenuOperation.MessagesXml:
                            folderDialog = new FolderBrowserDialog();

                            folderDialog.SelectedPath = folder;
                            folderDialog.ShowNewFolderButton = false;
                            if (folderDialog.ShowDialog() == DialogResult.OK)
                            {
                                destination = folderDialog.SelectedPath;
                                txtValue_Destination.Text = destination;
                            }
                            break;
                        case GigaTouchGlobal.MenuOperation.StringFiles:
                            folderDialog = new FolderBrowserDialog();

                            folderDialog.SelectedPath = folder;
                            folderDialog.ShowNewFolderButton = false;
                            if (folderDialog.ShowDialog() == DialogResult.OK)
                            {
                                destination = folderDialog.SelectedPath;
                                txtValue_Destination.Text = destination;
                            }
                            break;
                    }

                    CheckIfComplete();
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            // The folder browser is disposed after the try block, so it is released even when an
            // exception was logged.
            if (folderDialog != null)
                folderDialog.Dispose();
        }
        #endregion


        /// <summary>
        /// Validates every step in turn, colouring its number label SeaGreen or Firebrick. The
        /// project label is always green. The CPU and menu files must exist. The MMI base path is
        /// checked only when its group is enabled and mmiIndex is within range, and the tables path
        /// only when its group is enabled. Ends by raising EnablePopupCommand and returning the
        /// result.
        /// </summary>
        public bool CheckIfComplete()
        {
            bool isComplete = true;

            lblNumber_Project.Appearance.ForeColor = Color.SeaGreen;

            // Check CPU configuration file
            if (!SystemUtil.FileExists(txtValue_Cpu.Text))
            {
                lblNumber_Cpu.Appearance.ForeColor = Color.Firebrick;
                isComplete = false;
            }
            else
                lblNumber_Cpu.Appearance.ForeColor = Color.SeaGreen;

            // Check Menu file
            if (!SystemUtil.FileExists(txtFile_Menu.Text))
            {
                lblNumber_Menu.Appearance.ForeColor = Color.Firebrick;
                isComplete = false;
            }
            else
                lblNumber_Menu.Appearance.ForeColor = Color.SeaGreen;
            
            // Check MMI path
            if (grpMMI.Enabled && project.MMIs != null && project.MMIs.Count > mmiIndex)
            {
                if (!SystemUtil.PathExists(project.ProjectRootPath.TrimEnd('\\') + "\\" + project.MMIs[mmiIndex].BasePath))
                {
                    lblNumber_MMI.Appearance.ForeColor = Color.Firebrick;
                    isComplete = false;
                }
                else
                    lblNumber_MMI.Appearance.ForeColor = Color.SeaGreen;
            }

            // Check Tables path
            if (grpTables.Enabled)
            {
                // The tables path passes if it exists either joined to the project root or as
                // stored, so both relative and absolute values are accepted.
                if (!SystemUtil.PathExists(project.ProjectRootPath.TrimEnd('\\') + "\\" + project.MessageFilesPath) && !SystemUtil.PathExists(project.MessageFilesPath))
                {
                    lblNumber_Tables.Appearance.ForeColor = Color.Firebrick;
                    isComplete = false;
                }
                else
                    lblNumber_Tables.Appearance.ForeColor = Color.SeaGreen;
            }

            // Check Language
            if (isComplete && grpLanguage.Enabled && projectLanguages != null)
            {
                // Runs only when all earlier checks passed: the result starts false and red, and
                // turns green as soon as any row is Active. If an earlier check failed, the
                // language label keeps the colour it already had.
                isComplete = false;
                lblNumber_Language.Appearance.ForeColor = Color.Firebrick;

                for (int indexRow = 0; indexRow < cmbValue_Language.Rows.Count; indexRow++)
                {
                    if (((bool)cmbValue_Language.Rows[indexRow].Cells["Active"].Value) == true)
                    {
                        lblNumber_Language.Appearance.ForeColor = Color.SeaGreen;
                        isComplete = true;
                    }
                }
            }

            // Check Destination
            switch (menuOperation)
            {
                // Operations that write into a folder need the destination folder itself to exist.
                case GigaTouchGlobal.MenuOperation.MenuTable:
                case GigaTouchGlobal.MenuOperation.MessagesXml:
                case GigaTouchGlobal.MenuOperation.StringFiles:
                    if (!SystemUtil.PathExists(txtValue_Destination.Text))
                    {
                        lblNumber_Destination.Appearance.ForeColor = Color.Firebrick;
                        isComplete = false;
                    }
                    else
                        lblNumber_Destination.Appearance.ForeColor = Color.SeaGreen;
                    break;
                case GigaTouchGlobal.MenuOperation.MenuFlowchart:
                case GigaTouchGlobal.MenuOperation.MenuDirectives:
                    // File outputs need an existing parent folder and a non-empty extension. For
                    // example, "D:\Out\Menu_GP.c" passes when D:\Out exists, and "D:\Out\Menu"
                    // fails. Operations not listed leave the destination label and the result as
                    // they were.
                    if (!SystemUtil.PathExists(SystemUtil.GetFilePath(txtValue_Destination.Text)) || SystemUtil.GetFileExtension(txtValue_Destination.Text) == "")
                    {
                        lblNumber_Destination.Appearance.ForeColor = Color.Firebrick;
                        isComplete = false;
                    }
                    else
                        lblNumber_Destination.Appearance.ForeColor = Color.SeaGreen;
                    break;
            }

            // The event is raised here without a try block, so an exception thrown by a subscriber
            // is not caught in this method.
            if (EnablePopupCommand != null)
                EnablePopupCommand(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Positive, isComplete));

            return isComplete;
        }

        #region << Compressed Strings >>
        /// <summary>
        /// Writes the checkbox state straight into the project; the completeness check does not
        /// depend on it.
        /// </summary>
        private void chkCompressedStrings_CheckedChanged(object sender, EventArgs e)
        {
            if (!initializing)
                project.UsesCompressedStrings = chkCompressedStrings.Checked;
        }
        #endregion

        #region << Standard Methods >>
        /// <summary>
        /// Copies the handler to a local before the null test, so an unsubscribe between the test
        /// and the call cannot leave a null delegate to invoke. Exceptions from subscribers are
        /// logged.
        /// </summary>
        internal virtual void OnEnablePopupCommand(EnablePopupCommandEventArgs e)
        {
            try
            {
                EventHandler<EnablePopupCommandEventArgs> handler = this.EnablePopupCommand;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        #endregion

        private void splitResults_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// When called from Dispose rather than a finalizer, the designer components container is
        /// released first, and then the base control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
