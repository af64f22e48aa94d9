using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GigaTouch.ConfigurationFile;
using GigaTouch.Localization;
using Infragistics.Documents.Excel;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using VallaNex;
using AUpdaterCommon;

namespace GigaTouch.PopupScreen
{
    using static GigaTouchGlobal;

    /// <summary>
    /// User control to display the main the menu preparation popup controls
    /// </summary>
    public partial class MenuPreparationPopup : UserControl
    {
        #region Variables
        /// <summary>
        /// Defaults to the flowchart until Init stores the requested operation.
        /// </summary>
        private GigaTouchGlobal.MenuOperation menuOperation = MenuOperation.MenuFlowchart;    // Current menu operation
        private DataTable dtLanguages = null;                       // Languages Datatable
        private DataTable dtMMIs = null;                            // MMI Datatable (in case MMI path file is selected)
        private DataTable dtMenuTypes = null;                       // Menu Types Datatable (menu source file or translations xml file)
        private DataTable dtProjects = null;                        // Projects Datatable
    
        private string destination = "";                            // Destination/Output path
        /// <summary>
        /// All four are -1 until a selection sets them. The public index properties return -1 in
        /// that state.
        /// </summary>
        private int projectIndex = -1, menuIndex = -1, mmiIndex = -1, languageIndex = -1;// IndexInDirectory (current project,menu,mmi and language)
        private GigaTouchGlobal.MenuType menuType;                  // Menu type
        private string rootPath = "";                               // Root path: MOB directory path
        private string stringsPath = "";                            // Strings path: Directory where to search for strings
        private MenuConfigurationXml menu = null;                   // Menu object
        private ProjectConfigurationXml project = null;             // Project object
        private WorkbookFormat excelFileFormat;                     // Excel File format
        private List<ProjectLanguageInfo> projectLanguages = null;  // Project languages
        private bool isTouchProject = false;                        // Flag to indicate if the current project is a touch project or not
        /// <summary>
        /// Set by Clear and Init while controls are being loaded. It is cleared again once the
        /// project rows are in place.
        /// </summary>
        private bool initializing = false;                          // Flag to indicate that the control is initializing (to avoid events to be fired)
        #endregion

        #region Properties
        /// <summary>
        /// Public access for the <see cref="rootPath"/> property
        /// </summary>
        public string RootPath => rootPath;

        /// <summary>
        /// Public access for the <see cref="stringsPath"/> property
        /// </summary>
        public string StringsPath => stringsPath;
        
        /// <summary>
        /// Public access for the <see cref="destination"/> property
        /// </summary>
        public string Destination => destination;

        /// <summary>
        /// Public access for the <see cref="excelFileFormat"/> property
        /// </summary>
        public WorkbookFormat ExcelFormat => excelFileFormat;
                
        /// <summary>
        /// Public access for the <see cref="projectIndex"/> property
        /// </summary>
        public int ProjectIndexInConfiguration => projectIndex;

        /// <summary>
        /// Public access for the <see cref="menuIndex"/> property
        /// </summary>
        public int MenuIndexInConfiguration => menuIndex;

        /// <summary>
        /// Public access for the <see cref="menuType"/> property
        /// </summary>
        public GigaTouchGlobal.MenuType MenuTypeInConfiguration => menuType;

        /// <summary>
        /// Public access for the <see cref="mmiIndex"/> property
        /// </summary>
        public int MMIIndexInConfiguration => mmiIndex;

        /// <summary>
        /// Public access for the <see cref="languageIndex"/> property
        /// </summary>
        public int LanguageIndexInConfiguration => languageIndex;
                       
        /// <summary>
        /// Public access for the <see cref="menu"/> property
        /// </summary>
        public MenuConfigurationXml Menu => menu;

        /// <summary>
        /// Public access for the <see cref="project"/> property
        /// </summary>
        public ProjectConfigurationXml Project => project;

        /// <summary>
        /// Public access for the <see cref="projectLanguages"/> property
        /// </summary>
        public List<ProjectLanguageInfo> ProjectLanguages => projectLanguages;

        /// <summary>
        /// Public property to access the check box for the compressed strings
        /// </summary>
        public bool HasCompressedStrings => chkCompressedStrings.Checked;
        #endregion

        #region Constructor
        /// <summary>
        /// Only the designer controls are built here. Init must run before the combos hold any
        /// data.
        /// </summary>
        public MenuPreparationPopup()
        {
            InitializeComponent();
        }
        #endregion

        #region Initialization
        /// <summary>
        /// Function to initialize the control with the given menu operation
        /// </summary>
        /// <param name="pMenuOperation">Menu operation</param>
        /// <returns>Error code</returns>
        internal GigaTouchGlobal.RetCodes Init(GigaTouchGlobal.MenuOperation pMenuOperation)
        {
            // Every step below runs only while Ret is still Ok, so the first failure stops the
            // remaining loading and is returned.
            RetCodes Ret = RetCodes.Ok;
            DataRow newrow = null;

            try
            {
                // Initialize & clear the control;
                initializing = true;
                Clear();

                // Store variables & verify all is ok!
                menuOperation = pMenuOperation;
                // Labels are filled again after Clear blanked them. The destination description
                // depends on menuOperation, so the operation must be stored before this call.
                Ret = InitMessages();
                // A missing projects configuration fails without an exception, so nothing is
                // logged. Every later step is skipped because each one runs only while Ret is Ok.
                if (Ret == RetCodes.Ok && Program.ProjectsConfig == null) Ret = RetCodes.Fail;

                // Initialize & load the Project combo
                if (Ret == RetCodes.Ok) Ret = InitProjectCombo();

                // Initialize & load the Menu Type combo
                if (Ret == RetCodes.Ok) Ret = InitMenuTypeCombo();

                // Initialize & load the MMI Combo
                if (Ret == RetCodes.Ok) Ret = InitMMICombo();

                // Initialize & load the Language combo
                if (Ret == RetCodes.Ok) Ret = InitLanguageCombo();

                // Load details from configuration xml object
                if (Ret == RetCodes.Ok && dtProjects != null && Program.ProjectsConfig.Projects.Projects != null)
                {
                    // The table was just created by InitProjectCombo, so this clear only matters
                    // if the rows are loaded again.
                    dtProjects.Rows.Clear();
                    for (int i = 0; i < Program.ProjectsConfig.Projects.Projects.Projects.Count; ++i)
                    {
                        newrow = dtProjects.NewRow();
                        // Index keeps the position in the configuration project list, not the row
                        // position. For example, if project 1 of 0..2 is skipped, the rows hold
                        // Index 0 and 2, so a selected row still maps back to the right
                        // configuration entry.
                        newrow["Index"] = i;
                        newrow["ProjectName"] = Program.ProjectsConfig.Projects.Projects.Projects[i].Name;

                        // For messages xml only mixed menu touch projects are listed. A skipped
                        // row is built but never added, so the table can end up empty.
                        // GetSelectedMenu is called here before any project row has been selected.
                        if (menuOperation == MenuOperation.MessagesXml && ProjectsSupport.IsMixedMenuTouchProject(Program.ProjectsConfig.Projects.Projects.Projects[i].Name, GetSelectedMenu()) == false)
                        {
                            // Don't add when the current project is not a mixed menu touch project
                            continue;
                        }

                        dtProjects.Rows.Add(newrow);
                    }
                }

                // Finish the initlalization of the control
                initializing = false;

                // Select last used project from the combo
                if (Ret == RetCodes.Ok)
                {
                    // The stored index is used as a row position in the combo, not matched against
                    // the Index column. When projects were skipped above, a row position and a
                    // configuration index can differ. The flag was cleared just before this, so
                    // selection handlers that check it are not suppressed.
                    if (dtProjects.Rows.Count > Program.UserConfig.LastMenuOperationProjectIndex)
                    {
                        cmbValue_Project.Rows[Program.UserConfig.LastMenuOperationProjectIndex].Selected = true;
                        cmbValue_Project.Rows[Program.UserConfig.LastMenuOperationProjectIndex].Activated = true;
                    }
                    else if (dtProjects.Rows.Count > 0)
                    {
                        // Falls back to the first row when the stored index is beyond the rows.
                        // With no rows, nothing is selected and the dependent fields stay as Clear
                        // left them.
                        cmbValue_Project.Rows[0].Selected = true;
                        cmbValue_Project.Rows[0].Activated = true;
                    }
                }

                // This runs whether or not the earlier steps returned Ok. Each operation restores
                // its own remembered output folder. An operation without a case keeps the empty
                // destination set by Clear.
                switch (menuOperation)
                {
                    case MenuOperation.MenuTable:
                        // Change the destination appropriately
                        txtValue_Destination.Text = Program.UserConfig.LastStringPreparationDestinationPath;
                        // The language group is enabled for every listed operation.
                        grpLanguage.Enabled = true;
                        break;
                    case MenuOperation.MenuDirectives:
                        // Change the destination appropriately
                        txtValue_Destination.Text = Program.UserConfig.LastMenuPreparationDestination;
                        grpLanguage.Enabled = true;
                        break;
                    case MenuOperation.MenuFlowchart:
                        // Change the destination appropriately
                        txtValue_Destination.Text = Program.UserConfig.LastFlowchartPreparationDestination;
                        grpLanguage.Enabled = true;
                        break;
                    case MenuOperation.MessagesXml:
                        // Change the destination appropriately
                        txtValue_Destination.Text = Program.UserConfig.LastMessagesXmlPreparationDestination;
                        grpLanguage.Enabled = true;
                        break;
                    case MenuOperation.StringFiles:
                        // Change the destination appropriately
                        txtValue_Destination.Text = Program.UserConfig.LastMessagesStringFilesDestination;
                        grpLanguage.Enabled = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Reset here as well, because an exception skips the normal reset above and would
                // leave the flag set.
                initializing = false;
                Ret = WriteException(ex);
            }

            return Ret;
        }

        /// <summary>
        /// Function to initialize the user controls messages
        /// </summary>
        /// <returns>Error code</returns>
        private RetCodes InitMessages()
        {
            RetCodes Ret = RetCodes.Ok;

            try
            {
                lblTitle_Project.Text = LocalizationManager.GetString("Project");
                lblTitle_Cpu.Text = LocalizationManager.GetString("CpuProjectFile");
                // Only this title gets a trailing colon.
                lblTitle_BasePath.Text = LocalizationManager.GetString("BasePath") + ":";
                lblTitle_Menu.Text = LocalizationManager.GetString("Menu");
                lblTitle_MMI.Text = LocalizationManager.GetString("MMIPath");
                lblTitle_Tables.Text = LocalizationManager.GetString("TextTablesPath");
                lblTitle_Language.Text = LocalizationManager.GetString("Language");
                lblTitle_Destination.Text = LocalizationManager.GetString("Destination");

                lblDescription_Project.Text = LocalizationManager.GetString("ProjectDescription");
                lblDescription_Cpu.Text = LocalizationManager.GetString("CpuProjectFileDescription");
                lblDescription_Menu.Text = LocalizationManager.GetString("MenuDescription");
                lblDescription_MMI.Text = LocalizationManager.GetString("MMIPathDescription");
                lblDescription_Tables.Text = LocalizationManager.GetString("TextTablesPathDescription");
                lblDescription_Language.Text = LocalizationManager.GetString("LanguageDescription");
                chkCompressedStrings.Text = LocalizationManager.GetString("UsesCompressedStrings");

                // Clear does not blank lblDescription_Destination. An operation without a case
                // keeps whatever text was there before.
                switch (menuOperation)
                {
                    case MenuOperation.MenuDirectives:
                        lblDescription_Destination.Text = LocalizationManager.GetString("DestinationDescription_Directives");
                        break;
                    case MenuOperation.MenuFlowchart:
                        lblDescription_Destination.Text = LocalizationManager.GetString("DestinationDescription_Flowchart");
                        break;
                    case MenuOperation.MenuTable:
                        lblDescription_Destination.Text = LocalizationManager.GetString("DestinationDescription_TextTables");
                        break;
                    case MenuOperation.MessagesXml:
                        lblDescription_Destination.Text = LocalizationManager.GetString("DestinationDescription_Messages");
                        break;
                    case MenuOperation.StringFiles:
                        lblDescription_Destination.Text = LocalizationManager.GetString("DestinationDescription_StringFiles");
                        break;
                }

                lblInstructions.Text = LocalizationManager.GetString("MenuPopupInstructions");
            }
            catch (Exception ex)
            {
                Ret = WriteException(ex);
            }

            return Ret;
        }

        /// <summary>
        /// Function to clear the user control controls
        /// </summary>
        internal void Clear()
        {
            // Clear sets the flag but never resets it. Init resets it after reloading, so a direct
            // caller of Clear must reset it too.
            initializing = true;

            // Clear instuctions
            lblInstructions.Text = "";

            // Clear project control
            lblTitle_Project.Text = "";
            // Detaching the data sources drops the previous tables. Init builds new ones through
            // the Init*Combo methods.
            cmbValue_Project.DataSource = null;

            // Clear CPU control
            lblTitle_Cpu.Text = "";
            txtValue_Cpu.Text = "";

            // Clear Base path control
            lblTitle_BasePath.Text = "";
            lblValue_BasePath.Text = "";

            // Clear Menu path
            lblTitle_Menu.Text = "";
            cmbType_Menu.DataSource = null;
            txtFile_Menu.Text = "";

            // Clear MMI
            lblTitle_MMI.Text = "";
            cmbValue_MMI.DataSource = null;
            txtPath_MMI.Text = "";

            // Clear tables
            lblTitle_Tables.Text = "";
            txtValue_Tables.Text = "";

            // Clear language
            lblTitle_Language.Text = "";
            cmbValue_Language.DataSource = null;

            // Clear destinaton
            lblTitle_Destination.Text = "";
            txtValue_Destination.Text = "";

            // Disable controls
            grpCpu.Enabled = false;
            // Init enables only the language group again. The other groups stay disabled after
            // this point.
            grpBasePath.Enabled = false;
            grpMenu.Enabled = false;
            grpDestination.Enabled = false;
            grpMMI.Enabled = false;
            grpTables.Enabled = false;
            grpLanguage.Enabled = false;
        }

        /// <summary>
        /// Function to initialize the project combo
        /// </summary>
        /// <returns>Error code</returns>
        internal RetCodes InitProjectCombo()
        {
            RetCodes Ret = RetCodes.Ok;
            DataColumn[] columns = null;

            try
            {
                // Initialize datatable
                dtProjects = new DataTable("Projects");
                // Index is Int32 so it can hold the configuration position. Only ProjectName is
                // shown, through DisplayMember.
                columns = new DataColumn[2] { new DataColumn("Index", System.Type.GetType("System.Int32")), new DataColumn("ProjectName", System.Type.GetType("System.String")) };
                dtProjects.Columns.AddRange(columns);

                // Set datasource for the project combo
                cmbValue_Project.DataSource = dtProjects;
                // The layout settings come after binding because they address Bands[0], which is
                // built from this table.
                cmbValue_Project.DataBind();
                // The combo is a pick list only. Adding, deleting, editing, moving, grouping and
                // filtering are all turned off.
                cmbValue_Project.DisplayLayout.AllowCardPrinting = Infragistics.Win.UltraWinGrid.AllowCardPrinting.Never;
                cmbValue_Project.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
                cmbValue_Project.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
                cmbValue_Project.DisplayLayout.Override.AllowColMoving = AllowColMoving.NotAllowed;
                cmbValue_Project.DisplayLayout.Override.AllowColSizing = AllowColSizing.None;
                cmbValue_Project.DisplayLayout.Override.AllowColSwapping = AllowColSwapping.NotAllowed;
                cmbValue_Project.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
                cmbValue_Project.DisplayLayout.Override.AllowGroupBy = DefaultableBoolean.False;
                cmbValue_Project.DisplayLayout.Override.AllowGroupMoving = AllowGroupMoving.NotAllowed;
                cmbValue_Project.DisplayLayout.Override.AllowGroupSwapping = AllowGroupSwapping.NotAllowed;
                cmbValue_Project.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
                cmbValue_Project.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.False;
                cmbValue_Project.DisplayLayout.Override.AllowRowLayoutCellSizing = RowLayoutSizing.Horizontal;
                cmbValue_Project.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
                cmbValue_Project.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
                cmbValue_Project.DisplayLayout.Override.AllowRowLayoutLabelSizing = RowLayoutSizing.None;
                cmbValue_Project.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
                cmbValue_Project.DisplayLayout.Override.AllowRowSummaries = AllowRowSummaries.False;
                cmbValue_Project.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
                cmbValue_Project.DisplayLayout.Override.AutoResizeColumnWidthOptions = Infragistics.Win.UltraWinGrid.AutoResizeColumnWidthOptions.None;
                cmbValue_Project.DisplayLayout.Override.ExpansionIndicator = ShowExpansionIndicator.Never;

                // Set display preferences
                cmbValue_Project.DisplayLayout.Bands[0].ColHeadersVisible = false;
                cmbValue_Project.DisplayLayout.Bands[0].HeaderVisible = false;

                // Set display member
                cmbValue_Project.DisplayMember = "ProjectName";
            }
            catch (Exception ex)
            {
                Ret = WriteException(ex);
            }

            return Ret;
        }

        /// <summary>
        /// Function to initialize the menu type combo
        /// </summary>
        /// <returns>Error code</returns>
        internal RetCodes InitMenuTypeCombo()
        {
            RetCodes Ret = RetCodes.Ok;
            DataColumn[] columns = null;

            try
            {
                // Initialize datatable
                dtMenuTypes = new DataTable("MenuType");
                // Type holds the menu type enum and File holds the source path for that entry.
                // Only TypeName is shown.
                columns = new DataColumn[4] { new DataColumn("Index", System.Type.GetType("System.Int32")), new DataColumn("TypeName", System.Type.GetType("System.String")), new DataColumn("Type", typeof(GigaTouchGlobal.MenuType)), new DataColumn("File", System.Type.GetType("System.String")) };
                dtMenuTypes.Columns.AddRange(columns);

                // Set datasource for the menu type combo
                cmbType_Menu.DataSource = dtMenuTypes;
                // The layout settings come after binding because they address Bands[0], which is
                // built from this table.
                cmbType_Menu.DataBind();
                cmbType_Menu.DisplayLayout.AllowCardPrinting = Infragistics.Win.UltraWinGrid.AllowCardPrinting.Never;
                cmbType_Menu.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
                cmbType_Menu.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
                cmbType_Menu.DisplayLayout.Override.AllowColMoving = AllowColMoving.NotAllowed;
                cmbType_Menu.DisplayLayout.Override.AllowColSizing = AllowColSizing.None;
                cmbType_Menu.DisplayLayout.Override.AllowColSwapping = AllowColSwapping.NotAllowed;
                cmbType_Menu.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
                cmbType_Menu.DisplayLayout.Override.AllowGroupBy = DefaultableBoolean.False;
                cmbType_Menu.DisplayLayout.Override.AllowGroupMoving = AllowGroupMoving.NotAllowed;
                cmbType_Menu.DisplayLayout.Override.AllowGroupSwapping = AllowGroupSwapping.NotAllowed;
                cmbType_Menu.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
                cmbType_Menu.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.False;
                cmbType_Menu.DisplayLayout.Override.AllowRowLayoutCellSizing = RowLayoutSizing.Horizontal;
                cmbType_Menu.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
                cmbType_Menu.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
                cmbType_Menu.DisplayLayout.Override.AllowRowLayoutLabelSizing = RowLayoutSizing.None;
                cmbType_Menu.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
                cmbType_Menu.DisplayLayout.Override.AllowRowSummaries = AllowRowSummaries.False;
                cmbType_Menu.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
                cmbType_Menu.DisplayLayout.Override.AutoResizeColumnWidthOptions = Infragistics.Win.UltraWinGrid.AutoResizeColumnWidthOptions.None;
                cmbType_Menu.DisplayLayout.Override.ExpansionIndicator = ShowExpansionIndicator.Never;

                // Set display preferences
                cmbType_Menu.DisplayLayout.Bands[0].ColHeadersVisible = false;
                cmbType_Menu.DisplayLayout.Bands[0].HeaderVisible = false;

                // Set display member
                cmbType_Menu.DisplayMember = "TypeName";
            }
            catch (Exception ex)
            {
                Ret = WriteException(ex);
            }

            return Ret;
        }
        #endregion
    }
}
