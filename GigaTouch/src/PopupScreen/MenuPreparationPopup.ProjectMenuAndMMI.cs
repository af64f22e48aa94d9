/*
 * Drives the part of the menu preparation popup where the user picks a project, a menu file, an
 * MMI folder and its languages, keeping the bound grid tables and the selected project objects in
 * step. Choosing a project rebuilds the menu table and then chains into menu, MMI and language
 * selection, so each later step reads the row activated by the one before it. The text boxes write
 * edits straight back into the shared project, menu and MMI objects. Every event handler does
 * nothing while the initializing flag is set, and most finish by calling CheckIfComplete.
 * Exceptions are caught, passed to WriteException, and turned into the returned code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Layout;
using Infragistics.Win.UltraWinGrid;
using static GigaTouch.GigaTouchGlobal;
using GigaTouch;
using GigaTouch.ConfigurationFile;
using GigaTouch.XmlConversion;

namespace GigaTouch.PopupScreen
{
    public partial class MenuPreparationPopup : UserControl
    {
        #region Internal Methods

        /// <summary>
        /// Creates the MMI table with Name and BasePath columns and binds it to the MMI combo, then
        /// locks the dropdown grid so users can only pick a row. It must run before
        /// AfterProjectSelection, which clears and refills dtMMIs and would fail on a null table.
        /// </summary>
        internal RetCodes InitMMICombo()
        {
            RetCodes rc = RetCodes.Ok;
            DataColumn[] columns = null;

            try
            {
                // The table is kept in a field so that later selection code can refill the same
                // instance and rebind it.
                this.dtMMIs = new DataTable("MMI");
                columns = new DataColumn[2];
                columns[0] = new DataColumn("Name", typeof(string));
                columns[1] = new DataColumn("BasePath", typeof(string));
                dtMMIs.Columns.AddRange(columns);
                this.cmbValue_MMI.DataSource = this.dtMMIs;
                this.cmbValue_MMI.DataBind();
                this.cmbValue_MMI.DisplayLayout.AllowCardPrinting = AllowCardPrinting.Never;
                this.cmbValue_MMI.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
                this.cmbValue_MMI.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
                this.cmbValue_MMI.DisplayLayout.Override.AllowColMoving = AllowColMoving.NotAllowed;
                this.cmbValue_MMI.DisplayLayout.Override.AllowColSizing = AllowColSizing.None;
                this.cmbValue_MMI.DisplayLayout.Override.AllowColSwapping = AllowColSwapping.NotAllowed;
                this.cmbValue_MMI.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
                this.cmbValue_MMI.DisplayLayout.Override.AllowGroupBy = DefaultableBoolean.False;
                this.cmbValue_MMI.DisplayLayout.Override.AllowGroupMoving = AllowGroupMoving.NotAllowed;
                this.cmbValue_MMI.DisplayLayout.Override.AllowGroupSwapping = AllowGroupSwapping.NotAllowed;
                this.cmbValue_MMI.DisplayLayout.Override.AllowMultiCellOperations = AllowMultiCellOperation.None;
                this.cmbValue_MMI.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.False;
                this.cmbValue_MMI.DisplayLayout.Override.AllowRowLayoutCellSizing = RowLayoutSizing.Horizontal;
                this.cmbValue_MMI.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = GridBagLayoutAllowSpanSizing.None;
                this.cmbValue_MMI.DisplayLayout.Override.AllowRowLayoutColMoving = GridBagLayoutAllowMoving.None;
                this.cmbValue_MMI.DisplayLayout.Override.AllowRowLayoutLabelSizing = RowLayoutSizing.None;
                this.cmbValue_MMI.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = GridBagLayoutAllowSpanSizing.None;
                this.cmbValue_MMI.DisplayLayout.Override.AllowRowSummaries = AllowRowSummaries.False;
                this.cmbValue_MMI.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
                this.cmbValue_MMI.DisplayLayout.Override.AutoResizeColumnWidthOptions = AutoResizeColumnWidthOptions.Default;
                this.cmbValue_MMI.DisplayLayout.Override.ExpansionIndicator = ShowExpansionIndicator.Never;
                // Header settings are applied after DataBind because Bands[0] only reflects the
                // bound table's columns once binding has happened.
                this.cmbValue_MMI.DisplayLayout.Bands[0].ColHeadersVisible = false;
                this.cmbValue_MMI.DisplayLayout.Bands[0].HeaderVisible = false;
                // The combo shows the Name column, while BasePath stays in the row for later path
                // building.
                this.cmbValue_MMI.DisplayMember = "Name";
            }
            catch (Exception ex)
            {
                rc = WriteException(ex);
            }

            return rc;
        }

        /// <summary>
        /// Builds the language table and binds it to the language combo as a checked list. The
        /// Active column carries each row's check state, Info holds a ProjectLanguageInfo object
        /// for later use, and FileName holds the language Id as text.
        /// </summary>
        internal RetCodes InitLanguageCombo()
        {
            RetCodes rc = RetCodes.Ok;
            DataColumn[] columns = null;

            try
            {
                this.dtLanguages = new DataTable("Languages");
                // The array has more slots than columns are filled in; only the five assigned
                // columns are added to the table here.
                columns = new DataColumn[6];
                columns[0] = new DataColumn("Active", typeof(bool));
                columns[1] = new DataColumn("Id", typeof(int));
                columns[2] = new DataColumn("Name", typeof(string));
                columns[3] = new DataColumn("FileName", typeof(string));
                columns[4] = new DataColumn("Info", typeof(ProjectLanguageInfo));
                dtLanguages.Columns.AddRange(columns);
                this.cmbValue_Language.DataSource = this.dtLanguages;
                this.cmbValue_Language.DataBind();
                this.cmbValue_Language.DisplayLayout.AllowCardPrinting = AllowCardPrinting.Never;
                this.cmbValue_Language.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
                this.cmbValue_Language.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
                this.cmbValue_Language.DisplayLayout.Override.AllowColMoving = AllowColMoving.NotAllowed;
                this.cmbValue_Language.DisplayLayout.Override.AllowColSizing = AllowColSizing.None;
                this.cmbValue_Language.DisplayLayout.Override.AllowColSwapping = AllowColSwapping.NotAllowed;
                this.cmbValue_Language.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
                this.cmbValue_Language.DisplayLayout.Override.AllowGroupBy = DefaultableBoolean.False;
                this.cmbValue_Language.DisplayLayout.Override.AllowGroupMoving = AllowGroupMoving.NotAllowed;
                this.cmbValue_Language.DisplayLayout.Override.AllowGroupSwapping = AllowGroupSwapping.NotAllowed;
                this.cmbValue_Language.DisplayLayout.Override.AllowMultiCellOperations = AllowMultiCellOperation.None;
                this.cmbValue_Language.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.False;
                this.cmbValue_Language.DisplayLayout.Override.AllowRowLayoutCellSizing = RowLayoutSizing.Horizontal;
                this.cmbValue_Language.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = GridBagLayoutAllowSpanSizing.None;
                this.cmbValue_Language.DisplayLayout.Override.AllowRowLayoutColMoving = GridBagLayoutAllowMoving.None;
                this.cmbValue_Language.DisplayLayout.Override.AllowRowLayoutLabelSizing = RowLayoutSizing.None;
                this.cmbValue_Language.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = GridBagLayoutAllowSpanSizing.None;
                this.cmbValue_Language.DisplayLayout.Override.AllowRowSummaries = AllowRowSummaries.False;
                this.cmbValue_Language.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
                this.cmbValue_Language.DisplayLayout.Override.AutoResizeColumnWidthOptions = AutoResizeColumnWidthOptions.Default;
                this.cmbValue_Language.DisplayLayout.Override.ExpansionIndicator = ShowExpansionIndicator.Never;
                this.cmbValue_Language.DisplayLayout.Bands[0].ColHeadersVisible = false;
                this.cmbValue_Language.DisplayLayout.Bands[0].HeaderVisible = false;
                // Info holds an object rather than display text, so it is kept out of the
                // dropdown.
                this.cmbValue_Language.DisplayLayout.Bands[0].Columns["Info"].Hidden = true;
                // For MenuDirectives and StringFiles the check box column is hidden and
                // AfterMMISelection writes false into Active, so users cannot choose languages in
                // those modes.
                this.cmbValue_Language.DisplayLayout.Bands[0].Columns["Active"].Hidden = (menuOperation == MenuOperation.MenuDirectives || menuOperation == MenuOperation.StringFiles);
                if (menuOperation == MenuOperation.MenuDirectives || menuOperation == MenuOperation.StringFiles)
                {
                    // Removing the left buttons takes away the extra controls on the combo in the
                    // same two modes where languages cannot be checked.
                    this.cmbValue_Language.ButtonsLeft.Clear();
                }
                this.cmbValue_Language.DisplayMember = "Name";
                // Links the combo's check boxes to the Active column, so checking a row in the
                // dropdown writes true or false into that DataRow.
                this.cmbValue_Language.CheckedListSettings.CheckStateMember = "Active";
            }
            catch (Exception ex)
            {
                rc = WriteException(ex);
            }

            return rc;
        }

        #endregion Internal Methods

        #region Private Methods

        /// <summary>
        /// On first display, the Load handler only checks whether all required fields are already
        /// filled, so any controls set beforehand are validated once.
        /// </summary>
        private void MenuPreparationPopup_Load(object sender, EventArgs e)
        {
            CheckIfComplete();
        }

        /// <summary>
        /// Clear runs first and EndWaiting follows, so the wait state tied to this control's handle
        /// is released only after the popup has been reset.
        /// </summary>
        internal void Close()
        {
            this.Clear();
            GigaTouchGlobal.EndWaiting(this.Handle);
        }

        #endregion Private Methods

        #region Project

        #region Private Methods

        /// <summary>
        /// While initializing is set, programmatic changes to the project combo do not start the
        /// selection chain.
        /// </summary>
        private void cmbValue_Project_ValueChanged(object sender, EventArgs e)
        {
            if (!initializing)
            {
                AfterProjectSelection();
                CheckIfComplete();
            }
        }

        /// <summary>
        /// Loads the project named by the selected combo row and fills the dependent controls in
        /// order: CPU path, menu table and menu selection, then either the MMI list or the message
        /// tables path. Returns the code from the last step that ran, or the code from
        /// WriteException on an exception. Nothing changes when no row is selected, when the
        /// project name is empty, or when the index is -1 or beyond the project list.
        /// </summary>
        private RetCodes AfterProjectSelection()
        {
            RetCodes rc = RetCodes.Ok;
            DataRow row = null;

            try
            {
                if (this.cmbValue_Project.SelectedRow != null)
                {
                    // The Index cell holds the position in Program.ProjectsConfig's project list,
                    // not the grid row number, so the list is indexed with it directly.
                    this.projectIndex = (int)this.cmbValue_Project.SelectedRow.Cells["Index"].Value;
                    if ((string)this.cmbValue_Project.SelectedRow.Cells["ProjectName"].Value != "" && projectIndex != -1 && Program.ProjectsConfig.Projects.Projects.Projects.Count > projectIndex)
                    {
                        this.project = Program.ProjectsConfig.Projects.Projects.Projects[projectIndex];
                        // This flag decides below whether the project is set up through MMIs or
                        // through a message tables path.
                        isTouchProject = ProjectsSupport.IsTouchProject(this.project.Name);
                        this.chkCompressedStrings.Checked = this.Project.UsesCompressedStrings;
                        // Setting the text can raise the CPU text box's value-changed handler,
                        // which derives ProjectRootPath from it; the MMI path building below
                        // depends on that root path.
                        this.txtValue_Cpu.Text = this.project.CpuProjectFullName;
                        // Rows from the previously selected project are removed first so the menu
                        // table lists only this project's menus, with Index matching each menu's
                        // position.
                        this.dtMenuTypes.Rows.Clear();
                        for (int i = 0; i < this.project.Menus.Count; i++)
                        {
                            row = dtMenuTypes.NewRow();
                            row["Index"] = i;
                            row["TypeName"] = this.project.Menus[i].StringType;
                            row["Type"] = this.project.Menus[i].Type;
                            row["File"] = this.project.Menus[i].FullFileName;
                            dtMenuTypes.Rows.Add(row);
                        }
                        this.cmbType_Menu.DataSource = this.dtMenuTypes;
                        this.cmbType_Menu.DataBind();
                        this.cmbType_Menu.DisplayLayout.Bands[0].ColHeadersVisible = false;
                        this.cmbType_Menu.DisplayLayout.Bands[0].HeaderVisible = false;
                        // The last used menu position is restored, but values past the end fall
                        // back to 0. For example, with 3 menus and a stored value of 5, the first
                        // menu is chosen.
                        this.menuIndex = Program.UserConfig.LastMenuOperationMenuIndex;
                        if (menuIndex >= dtMenuTypes.Rows.Count)
                        {
                            menuIndex = 0;
                        }
                        // The row must be activated as well as selected because AfterMenuSelection
                        // and GetSelectedMenu read ActiveRow, not SelectedRow.
                        this.cmbType_Menu.Rows[menuIndex].Selected = true;
                        this.cmbType_Menu.Rows[menuIndex].Activated = true;
                       
                        // The menu is chosen before the MMI and tables branches, since both call
                        // IsMixedMenuTouchProject with the menu type that GetSelectedMenu reads
                        // from the active row.
                        rc = AfterMenuSelection();
                        if (rc == RetCodes.Ok)
                        {
                            // Languages from the previous project are dropped and the group is
                            // disabled; only AfterMMISelection enables it again when it succeeds.
                            this.dtLanguages.Rows.Clear();
                            this.grpLanguage.Enabled = false;
                            if (isTouchProject)
                            {
                                if (this.project.MMIs != null)
                                {
                                    this.dtMMIs.Rows.Clear();
                                    for (int i = 0; i < this.project.MMIs.Count; i++)
                                    {
                                        row = dtMMIs.NewRow();
                                        row["Name"] = this.project.MMIs[i].Name;
                                        row["BasePath"] = this.project.MMIs[i].BasePath;
                                        dtMMIs.Rows.Add(row);
                                    }
                                    this.cmbValue_MMI.DataSource = this.dtMMIs;
                                    this.cmbValue_MMI.DataBind();
                                    this.cmbValue_MMI.DisplayLayout.Bands[0].ColHeadersVisible = false;
                                    this.cmbValue_MMI.DisplayLayout.Bands[0].HeaderVisible = false;
                                    // The stored MMI position is clamped at both ends, so a
                                    // negative or too-large value both select row 0.
                                    this.mmiIndex = Program.UserConfig.LastMenuOperationMMIIndex;
                                    if (this.mmiIndex >= dtMMIs.Rows.Count || this.mmiIndex < 0)
                                    {
                                        this.mmiIndex = 0;
                                    }
                                    // The MMI row is activated because AfterMMISelection takes
                                    // mmiIndex from cmbValue_MMI.ActiveRow.
                                    this.cmbValue_MMI.Rows[mmiIndex].Selected = true;
                                    this.cmbValue_MMI.Rows[mmiIndex].Activated = true;
                                    rc = AfterMMISelection();
                                }
                                // Touch projects with a mixed menu also need a tables folder, so
                                // the tables path is set to the bare MessageFilesPath and the
                                // tables group is enabled.
                                if (ProjectsSupport.IsMixedMenuTouchProject(this.project.Name, GetSelectedMenu()))
                                {
                                    this.txtValue_Tables.Text = this.project.MessageFilesPath;
                                    AfterTablePathSelected();
                                    this.grpTables.Enabled = true;
                                }
                                else
                                {
                                    this.grpTables.Enabled = false;
                                }
                                this.grpMMI.Enabled = true;
                            }
                            else
                            {
                                // Non-touch projects point the tables box at a single message file
                                // when one is named. For example, with MessageFilesPath "D:\Msg\"
                                // and MessageFileName "texts.txt", the trailing backslash is
                                // trimmed and the box shows "D:\Msg\texts.txt".
                                if (this.project.MessageFileName != "")
                                {
                                    this.txtValue_Tables.Text = this.project.MessageFilesPath.TrimEnd('\\') + "\\" + this.project.MessageFileName;
                                }
                                else
                                {
                                    this.txtValue_Tables.Text = this.project.MessageFilesPath;
                                }
                                AfterTablePathSelected();
                                // This enables the tables group again for non-touch projects,
                                // overriding the disable that AfterMenuSelection may have set a
                                // moment earlier.
                                this.grpTables.Enabled = true;
                                this.grpMMI.Enabled = false;
                            }
                        }
                        // These groups are enabled whenever a valid project was found, even if
                        // menu or MMI selection returned an error.
                        this.grpCpu.Enabled = true;
                        this.grpBasePath.Enabled = true;
                        this.grpMenu.Enabled = true;
                        this.grpDestination.Enabled = true;
                       }
                }
            }
            catch (Exception ex)
            {
                rc = WriteException(ex);
            }

            return rc;
        }

        /// <summary>
        /// Copies an edited CPU project path back into the project and derives the project root
        /// from it. Empty text is ignored, so clearing the box keeps the old path and root.
        /// </summary>
        private void txtValue_Cpu_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!initializing && this.project != null && this.txtValue_Cpu.Text != "")
                {
                    if (this.project.CpuProjectFullName != this.txtValue_Cpu.Text)
                    {
                        this.project.CpuProjectFullName = this.txtValue_Cpu.Text;
                    }
                    // The root path is stored without a trailing backslash; other code in this
                    // file adds exactly one backslash when it appends relative parts to it.
                    this.project.ProjectRootPath = SystemUtil.GetRootPath(this.project.CpuProjectFullName).TrimEnd('\\');
                    this.lblValue_BasePath.Text = this.project.ProjectRootPath;
                    // The tables path depends on the new root, so it is re-evaluated before
                    // completeness is checked.
                    AfterTablePathSelected();
                    CheckIfComplete();
                }
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
        }

        /// <summary>
        /// Opens a file picker for the CPU .prj file, starting from the current box text, and
        /// writes the chosen file into the CPU box.
        /// </summary>
        private void cmdFind_Cpu_Click(object sender, EventArgs e)
        {
            OpenFileDialog cpuFile = null;

            try
            {
                if (!initializing)
                {
                    cpuFile = new OpenFileDialog();
                    cpuFile.FileName = this.txtValue_Cpu.Text;
                    cpuFile.Filter = "Project files|*.prj";
                    cpuFile.AddExtension = true;
                    cpuFile.DefaultExt = ".prj";

                    if (cpuFile.ShowDialog() == DialogResult.OK)
                    {
                        this.txtValue_Cpu.Text = cpuFile.FileName;
                    }
                    // AfterProjectSelection runs even when the dialog is cancelled, so the
                    // dependent controls are rebuilt from the selected project in either case.
                    AfterProjectSelection();
                 }
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }

            // The dialog is disposed outside the try block so that it is released even when an
            // exception was caught.
            if (cpuFile != null)
            {
                cpuFile.Dispose();
            }
        }

        #endregion Private Methods

        #endregion Project

        #region Menu

        #region Private Methods

        /// <summary>
        /// Reacts to a user choice of menu type, keeping the menu fields and the tables group in
        /// step with the active row.
        /// </summary>
        private void cmbType_Menu_ValueChanged(object sender, EventArgs e)
        {
            if (!initializing)
            {
                AfterMenuSelection();
                CheckIfComplete();
            }
        }

        /// <summary>
        /// Makes the active menu row the current menu: it sets the menu and menuType fields and the
        /// file box, and turns the tables group on or off depending on whether the project is a
        /// mixed-menu touch project for that menu type. Nothing changes when there is no active row
        /// or its Index is outside the project's menu list.
        /// </summary>
        private RetCodes AfterMenuSelection()
        {
            RetCodes rc = RetCodes.Ok;

            try
            {
                if (this.cmbType_Menu.ActiveRow != null)
                {
                    // As with projects, the Index cell holds the position in project.Menus, which
                    // is filled in that order in AfterProjectSelection.
                    this.menuIndex = (int)this.cmbType_Menu.ActiveRow.Cells["Index"].Value;
                    if (menuIndex != -1 && project.Menus.Count > menuIndex)
                    {
                        menu = this.project.Menus[menuIndex];
                        menuType = this.project.Menus[menuIndex].Type;
                        this.txtFile_Menu.Text = this.menu.FullFileName;
                        if (ProjectsSupport.IsMixedMenuTouchProject(this.project.Name, GetSelectedMenu()))
                        {
                            this.txtValue_Tables.Text = this.project.MessageFilesPath;
                            AfterTablePathSelected();
                            this.grpTables.Enabled = true;
                        }
                        else
                        {
                            this.grpTables.Enabled = false;
                        }
                   }
                }
            }
            catch (Exception ex)
            {
                rc = WriteException(ex);
            }

            return rc;
        }

        /// <summary>
        /// Returns the menu type of the active row in the menu combo, or mtTech when there is no
        /// data source, no active row, or the Type cell is DBNull. Callers therefore get mtTech
        /// before any project has been loaded.
        /// </summary>
        private MenuType GetSelectedMenu()
        {
            MenuType menType = MenuType.mtTech;

            if (this.cmbType_Menu.DataSource != null && this.cmbType_Menu.ActiveRow != null && this.cmbType_Menu.ActiveRow.Cells["Type"].Value != DBNull.Value)
            {
                menType = (MenuType)this.cmbType_Menu.ActiveRow.Cells["Type"].Value;
            }

            return menType;
        }

        /// <summary>
        /// Writes an edited menu file path into the current menu object; empty text is ignored, as
        /// with the CPU box.
        /// </summary>
        private void txtFile_Menu_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!initializing && this.menu != null && this.txtFile_Menu.Text != "")
                {
                    if (this.menu.FullFileName != this.txtFile_Menu.Text)
                    {
                        this.menu.FullFileName = this.txtFile_Menu.Text;
                    }
                    CheckIfComplete();
                }
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
        }

        /// <summary>
        /// Opens a file picker filtered to C source files and puts the chosen path in the menu file
        /// box, whose value-changed handler stores it in the menu.
        /// </summary>
        private void cmdFind_Menu_Click(object sender, EventArgs e)
        {
            OpenFileDialog menuFile = null;

            try
            {
                if (!initializing)
                {
                    menuFile = new OpenFileDialog();
                    menuFile.FileName = txtFile_Menu.Text;
                    menuFile.Filter = "C-Code files|*.c";
                    menuFile.DefaultExt = ".c";
                    menuFile.AddExtension = true;
                    if (menuFile.ShowDialog() == DialogResult.OK)
                    {
                        this.txtFile_Menu.Text = menuFile.FileName;
                    }
                }
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }

            if (menuFile != null)
            {
                menuFile.Dispose();
            }
        }

        #endregion Private Methods

        #endregion Menu

        #region MMI

        #region Private Methods

        /// <summary>
        /// Reacts to the user choosing an MMI, reloading its languages and then re-checking
        /// completeness.
        /// </summary>
        private void cmbValue_MMI_ValueChanged(object sender, EventArgs e)
        {
            if (!initializing)
            {
                AfterMMISelection();
                CheckIfComplete();
            }
        }

        /// <summary>
        /// Stores the MMI folder typed or browsed by the user as a path relative to the project
        /// root, then reloads the MMI. AfterMMISelection rebuilds the box text as the root followed
        /// by this relative BasePath, so the stored value and the shown value stay consistent.
        /// </summary>
        private void txtPath_MMI_ValueChanged(object sender, EventArgs e)
        {
            if (!initializing)
            {
                this.project.MMIs[mmiIndex].BasePath = SystemUtil.GetRelativePath(this.txtPath_MMI.Text, this.project.ProjectRootPath);
                AfterMMISelection();
                CheckIfComplete();
            }
        }

        /// <summary>
        /// Opens a folder browser that starts from a path built from the project root and the
        /// current MMI box text, with folder creation turned off. A chosen folder is written to the
        /// MMI box, which stores it through txtPath_MMI_ValueChanged.
        /// </summary>
        private void cmdFind_MMI_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog mmiFolder = null;

            try
            {
                if (!initializing)
                {
                    mmiFolder = new FolderBrowserDialog();
                    mmiFolder.RootFolder = Environment.SpecialFolder.MyComputer;
                    mmiFolder.SelectedPath = this.project.ProjectRootPath.TrimEnd('\\') + "\\" + this.txtPath_MMI.Text;
                    mmiFolder.ShowNewFolderButton = false;
                    if (mmiFolder.ShowDialog() == DialogResult.OK)
                    {
                        this.txtPath_MMI.Text = mmiFolder.SelectedPath;
                    }
                }
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }

            if (mmiFolder != null)
            {
                mmiFolder.Dispose();
            }
        }

        /// <summary>
        /// Reads the languages of the active MMI from its settings folder and rebuilds the language
        /// table from them. It then hands over to AfterLanguageSelection, and the language group is
        /// enabled only when the result code is Ok.
        /// </summary>
        private RetCodes AfterMMISelection()
        {
            RetCodes rc = RetCodes.Ok;
            string mmiSettingsPath = "";
            XmlCommon_Languages languages = null;
            List<int> langTextIdList = null;
            List<string> langNamesList = null;
            DataRow row = null;

            try
            {
                if (this.cmbValue_MMI.ActiveRow != null)
                {
                    // Unlike menus, the MMI position is the grid row index, which matches
                    // project.MMIs because dtMMIs is filled in list order.
                    this.mmiIndex = this.cmbValue_MMI.ActiveRow.Index;
                    if (mmiIndex != -1 && project.MMIs.Count > mmiIndex)
                    {
                        this.txtPath_MMI.Text = project.ProjectRootPath.TrimEnd('\\') + "\\" + project.MMIs[mmiIndex].BasePath;
                        // The settings folder is the root, the MMI BasePath and
                        // PathManager.Settings, joined with single backslashes. For example, root
                        // "D:\Proj" and BasePath "Mmi1\" become "D:\Proj\Mmi1\" followed by the
                        // settings name.
                        mmiSettingsPath = project.ProjectRootPath.TrimEnd('\\') + "\\" + project.MMIs[mmiIndex].BasePath.TrimEnd('\\') + "\\" + GigaTouch.GTGlobal.PathManager.Settings;
                        // When the settings folder is missing, no read is attempted and rc stays
                        // Ok, so the language group is still enabled with whatever rows the table
                        // already holds.
                        if (SystemUtil.FolderExists(mmiSettingsPath))
                        {
                            rc = GigaTouch.Package.Package.ForceRead_Languages(mmiSettingsPath, out languages);
                            if (rc == RetCodes.Ok && languages != null)
                            {
                                this.dtLanguages.Rows.Clear();
                                projectLanguages = new List<ProjectLanguageInfo>();
                                // The TextIds are collected in language order so that the returned
                                // names list can be matched to languages by index.
                                langTextIdList = new List<int>();
                                for (int i = 0; i < languages.Languages.Count; i++)
                                {
                                    langTextIdList.Add(languages.Languages[i].TextId);
                                }
                                // The i-th name returned is used for the i-th language below, so
                                // the loop relies on both lists having the same order and length.
                                rc = GigaTouch.Package.MMI.ForceMessagesRead(mmiSettingsPath, 1, langTextIdList, out langNamesList);
                                if (rc == RetCodes.Ok)
                                {
                                    for (int i = 0; i < languages.Languages.Count; i++)
                                    {
                                        row = dtLanguages.NewRow();
                                        // Rows start checked in all modes except MenuDirectives
                                        // and StringFiles, where the check column is hidden and
                                        // every row starts unchecked.
                                        row["Active"] = (menuOperation == MenuOperation.MenuDirectives || menuOperation == MenuOperation.StringFiles ? false : true);
                                        row["Id"] = languages.Languages[i].Id;
                                        row["Name"] = langNamesList[i];
                                        row["FileName"] = languages.Languages[i].Id.ToString();
                                        // The project's LanguageNames entry at the same position
                                        // is passed to ProjectLanguageInfo when one exists;
                                        // otherwise the Id as text is used in its place.
                                        if (project.LanguageNames != null && project.LanguageNames.Count > i)
                                        {
                                            row["Info"] = new ProjectLanguageInfo(languages.Languages[i].Id, langNamesList[i], project.LanguageNames[i], false, false);
                                        }
                                        else
                                        {
                                            row["Info"] = new ProjectLanguageInfo(languages.Languages[i].Id, langNamesList[i], languages.Languages[i].Id.ToString(), false, false);
                                        }
                                        dtLanguages.Rows.Add(row);
                                    }
                                    this.cmbValue_Language.DataSource = this.dtLanguages;
                                    this.cmbValue_Language.DataBind();
                                    this.cmbValue_Language.DisplayLayout.Bands[0].ColHeadersVisible = false;
                                    this.cmbValue_Language.DisplayLayout.Bands[0].HeaderVisible = false;

                                    // The result from AfterLanguageSelection becomes this method's
                                    // result and therefore decides whether the language group is
                                    // enabled.
                                    rc = AfterLanguageSelection();
                                }
                                else
                                {
                                    // On a failed name read, the table has already been cleared,
                                    // so completeness is checked again to reflect the empty
                                    // language list.
                                    CheckIfComplete();
                                }
                            }
                            else
                            {
                                CheckIfComplete();
                            }
                        }
                   }
               }
            }
            catch (Exception ex)
            {
                rc = WriteException(ex);
            }

            // This is evaluated after the catch block, so an exception, which WriteException turns
            // into the returned code, decides the group state in the same way as a failed read.
            this.grpLanguage.Enabled = (rc == RetCodes.Ok);

            return rc;
        }

        #endregion Private Methods

        #endregion MMI
    }
}
