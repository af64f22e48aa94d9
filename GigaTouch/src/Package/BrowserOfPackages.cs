/*
 * A WinForms user control that shows packages and their sub-items in an Infragistics grid bound to
 * a DataSet, and reports the current selection to its host as a name, a path and an archive type.
 * Init loads everything itself through a chain of setup steps. Each step runs only while the
 * previous one returned Ok. If the encrypted database file is missing, Init also restores the base
 * database backup. InitForPopup instead binds a DataSet supplied by the caller and runs a shorter
 * chain. Both show failures in a popup and log them. Both set the initializing flag for the whole
 * of their run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using VallaNex;
using GigaTouch;
using GigaTouch.GTGlobal;
using GigaTouch.Localization;
using Infragistics.Documents.Excel;
using Infragistics.Win;
using GigaTouch.Package;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Shared;
using Infragistics.Win.UltraWinToolTip;


namespace GigaTouch.Package
{
    partial class BrowserOfPackages : UserControl
    {
        private UltraToolTipContextHelperForGrid ultraToolTipContextHelperForGrid;

        private CustomContextMenu contextMenu;
        /// <summary>
        /// Column keys used to read cells of grid rows; the Selected* properties index
        /// lastSelectedRow's cells with RealName, AbsolutePath and Type.
        /// </summary>
        public const string columnName_Key = "Key";
        public const string columnName_ParentKey = "ParentKey";
        public const string columnName_Icon = "Icon";
        public const string columnName_DefaultIcon = "DefaultIcon";
        public const string columnName_RealName = "RealName";
        public const string columnName_ShownName = "ShownName";
        public const string columnName_AbsolutePath = "AbsolutePath";
        public const string columnName_RelativePath = "RelativePath";
        public const string columnName_Type = "Type";
        public const string columnName_Oversize = "Oversize";
        public const string columnName_Description = "Description";
        public const string columnName_Status = "Status";
        public const string columnName_MMISubNode = "MMISubNode";
        public const string columnName_PlaylistSubNode = "PlaylistSubNode";
        public const string columnName_SetupSubNode = "SetupSubNode";
        public const string columnName_DatabaseSubNode = "DatabaseSubNode";
        public const string columnName_PlanogramSubNode = "PlanogramSubNode";
        public const string columnName_MMISubNodeTitle = "MMISubNodeTitle";
        public const string columnName_PlaylistSubNodeTitle = "PlaylistSubNodeTitle";
        public const string columnName_SetupSubNodeTitle = "SetupSubNodeTitle";
        public const string columnName_DatabaseSubNodeTitle = "DatabaseSubNodeTitle";
        public const string columnName_PlanogramSubNodeTitle = "PlanogramSubNodeTitle";
        public const string columnName_Empty = "Empty";
        public const string columnName_OriginalName = "OriginalName";
        public const string columnName_OriginalDescription = "OriginalDescription";

        public const string columnName_RepositoryNode = "RepositoryNode";

        private const int rowSize_small = 20;
        private const int rowSize_medium = 36;
        private const int rowSize_large = 68;
        private const int columnSize_small = 20;
        private const int columnSize_medium = 36;
        private const int columnSize_large = 68;
        private const int columnSize_huge = 600;

        /// <summary>
        /// Starts as externalOrigin until something assigns another origin.
        /// </summary>
        GigaTouchGlobal.DragOrigin dragOrigin = GigaTouchGlobal.DragOrigin.externalOrigin;
        bool initializing;

        /// <summary>
        /// lastSelectedRow is the fallback source for SelectedRowName, SelectedRowPath and
        /// SelectedRowType, and it is checked by NoSelectedRows.
        /// </summary>
        UltraGridRow lastSelectedRow;
        UltraGridRow lastContextedRow;
        UIElement lastHighlightedElement;
        List<string> errorMessages;
        List<TestResult> testResults;
        GigaTouchGlobal.FormOperation formOperation;
        string ActionActiveRowKey = "";
        RepositoryNode draggedNode;
        RepositoryNode dragTargetNode;
        int picFullFileNames;

        private System.ComponentModel.IContainer components;
        private UltraToolTipManager ultraToolTipManager1;
        private UltraGrid grdPackages;

        public BrowserOfPackages()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns null when the grid has no rows, so callers must check before using it.
        /// </summary>
        public UltraGridRow FirstRow
        {
            get
            {
                UltraGridRow firstRow = null;
                if (grdPackages.Rows.Count > 0)
                    firstRow = grdPackages.Rows[0];
                return firstRow;
            }
        }

        /// <summary>
        /// True only when the grid has no active row and no row has been remembered in
        /// lastSelectedRow; either one alone counts as a selection.
        /// </summary>
        public Boolean NoSelectedRows
        {
            get
            {
                return (grdPackages.ActiveRow == null && lastSelectedRow == null);
            }
        }

        /// <summary>
        /// When these are non-empty they take priority over lastSelectedRow in SelectedRowName and
        /// SelectedRowPath; the empty string means "derive from the row".
        /// </summary>
        string selectedRowName = "";
        string selectedRowPath = "";

        public bool CancelOperation { get { return cancelOperation; } set { cancelOperation = value; } }

        /// <summary>
        /// Returns the cached name if set. Otherwise it returns the RealName cell of
        /// lastSelectedRow, provided that row exists and has cells. When neither holds it returns
        /// the empty string.
        /// </summary>
        public string SelectedRowName
        {
            get
            {
                string returnResult = this.selectedRowName;
                if (this.selectedRowName == "" && lastSelectedRow != null && lastSelectedRow.Cells.Count > 0)
                {
                    returnResult = (string)lastSelectedRow.Cells[BrowserOfPackages.columnName_RealName].Value;
                }
                return returnResult;
            }
        }
        /// <summary>
        /// A Package row yields its AbsolutePath unchanged. Any other type gets RealName appended.
        /// For example, AbsolutePath "C:\Repo\" with RealName "Intro" becomes "C:\Repo" + "\" +
        /// "Intro" = "C:\Repo\Intro". Trailing backslashes are stripped from every result,
        /// including the cached path.
        /// </summary>
        public string SelectedRowPath
        {
            get
            {
                string returnResult = this.selectedRowPath;
                if (this.selectedRowPath == "" && lastSelectedRow != null && lastSelectedRow.Cells.Count > 0)
                {
                    returnResult = (string)lastSelectedRow.Cells[BrowserOfPackages.columnName_AbsolutePath].Value;
                    if ((GigaTouchGlobal.ArchiveObject)lastSelectedRow.Cells[BrowserOfPackages.columnName_Type].Value != GigaTouchGlobal.ArchiveObject.Package)
                        returnResult = returnResult.TrimEnd('\\') + @"\" + (string)lastSelectedRow.Cells[BrowserOfPackages.columnName_RealName].Value;
                }
                return returnResult.TrimEnd('\\');
            }
        }
        /// <summary>
        /// Reads only lastSelectedRow and ignores the cached name and path fields; it returns
        /// ArchiveObject.Nothing when no row with cells is remembered.
        /// </summary>
        public GigaTouchGlobal.ArchiveObject SelectedRowType
        {
            get
            {
                GigaTouchGlobal.ArchiveObject returnResult = GigaTouchGlobal.ArchiveObject.Nothing;

                if (lastSelectedRow != null && lastSelectedRow.Cells.Count > 0)
                {
                    returnResult = (GigaTouchGlobal.ArchiveObject)lastSelectedRow.Cells[BrowserOfPackages.columnName_Type].Value;
                }
                return returnResult;
            }
        }

        /// <summary>
        /// Proprietà che setta e legge lo stato dell'operazione effettuata dall'ultima esecuzione della frm
        /// </summary>
        public List<TestResult> TestResults
        {
            get { return testResults; }
            set { testResults = value; }
        }
        /// <summary>
        /// Proprietà che legge lo stato dell'operazione effettuata dall'ultima esecuzione della frm
        /// </summary>
        public GigaTouchGlobal.FormOperation FormOperation
        {
            get { return formOperation; }
        }

        /// <summary>
        /// Data source of this browser.
        /// </summary>
        public System.Data.DataSet Source
        {
            get
            {
                System.Data.DataSet returnResult = null;
                // Yields null when the grid or its DataSource is not set; otherwise the DataSource
                // is cast to DataSet.
                if (grdPackages != null && grdPackages.DataSource != null)
                    returnResult = (DataSet)grdPackages.DataSource;
                return returnResult;
            }

        }
        public List<String> ErrorMessages
        {
            get { return errorMessages; }
        }

        public bool IsInEditMode
        {
            get
            {
                // False whenever the grid has no active cell; otherwise it reflects that cell's
                // edit state.
                bool returnResult = false;
                if (grdPackages.ActiveCell != null)
                    returnResult = grdPackages.ActiveCell.IsInEditMode;
                return returnResult;
            }
        }
        /// <summary>
        /// reducedInterface keeps the flag passed to Init or InitForPopup; ownerForMessages is the
        /// form that error popups are shown over.
        /// </summary>
        bool reducedInterface;
        bool cancelOperation;
        Form ownerForMessages;
        /// <summary>
        /// Init function for for Main Masks
        /// </summary>
        public GigaTouchGlobal.RetCodes Init(Boolean pReducedInterface)
        {
            GigaTouchGlobal.RetCodes returnResult = GigaTouchGlobal.RetCodes.Ok;

            try
            {

                // Cleared at the end of the method, outside the try, so it is reset even when a
                // step throws.
                initializing = true;
                reducedInterface = pReducedInterface;

                // Init parents popups to the containing form, while InitForPopup takes the owner
                // as an argument.
                ownerForMessages = ParentForm;
                // The steps run in a fixed order and each is guarded by the previous result. The
                // first non-Ok code skips all later steps and is the one reported.
                returnResult = XmlToStructure();
                if (returnResult == GigaTouchGlobal.RetCodes.Ok)
                    returnResult = InitTextes();
                if (returnResult == GigaTouchGlobal.RetCodes.Ok)
                    returnResult = InitGrid();
                if (returnResult == GigaTouchGlobal.RetCodes.Ok)
                    returnResult = InitContextMenu();
                if (returnResult == GigaTouchGlobal.RetCodes.Ok)
                    returnResult = LoadInitialCollapsement();
                if (returnResult == GigaTouchGlobal.RetCodes.Ok)
                    returnResult = RedrawLayout();
                // The base backup is restored only when setup succeeded and the encrypted database
                // file is absent. The restore is skipped only if tmpDatabaseGT.xml exists and the
                // user is SuperUser. The restore's return code replaces returnResult, so a failed
                // restore is reported like a failed setup step.
                if (returnResult == GigaTouchGlobal.RetCodes.Ok && !SystemUtil.FileExists(PathManager.DatabaseGTEncryptedFullName))
                {
                    if (!SystemUtil.FileExists(PathManager.DatabaseGTPath + @"\tmpDatabaseGT.xml") || !Program.SuperUser)
                    {
                        returnResult = RestoreDatabase(PathManager.ResourceFilesPath.TrimEnd('\\') + @"\GTDbBaseBackup\GTBase_DbBackup.gtd");
                    }
                }
                // Focusing the grid and activating the first row happen even when a step failed.
                grdPackages.Select();
                //focus
                if (grdPackages.Rows.Count > 0 && FirstRow != null)
                {
                    grdPackages.ActiveRow = FirstRow;
                    // The first row is laid out using the current repository map's LastEdited
                    // value.
                    SetRowLayout(FirstRow, true, false, GigaTouchGlobal.CurrentRepositoryMap.LastEdited);
                }
                GigaTouchGlobal.WriteLog("Select <");
                // On failure the popup shows the localized message with the code's text and
                // suggested solution. The code becomes FailButTraced, which marks the error as
                // already shown and logged.
                if (returnResult != GigaTouchGlobal.RetCodes.Ok)
                {
                    PopupManager.ShowMessagePopup(ownerForMessages, LocalizationManager.GetString("MainFormInitialization"), LocalizationManager.GetString("InitializationProblems") + Environment.NewLine + GigaTouchGlobal.RetCodesToString(returnResult) + Environment.NewLine + GigaTouchGlobal.RetCodesToSolution(returnResult), true);
                    GigaTouchGlobal.WriteLog("frmMMI Initialization problem: " + GigaTouchGlobal.RetCodesToString(returnResult));
                    returnResult = GigaTouchGlobal.RetCodes.FailButTraced;
                }
                else
                    GigaTouchGlobal.PerformMemoryOptimization();
            }
            catch (Exception exception)
            {
                // An exception produces no popup; the code returned by WriteException becomes the
                // result.
                returnResult = GigaTouchGlobal.WriteException(exception);
            }
            initializing = false;
            return returnResult;
        }
        /// <summary>
        /// Binds the given DataSet and runs only the text, grid and layout steps. It skips
        /// XmlToStructure, the context menu, collapse loading, the database check and first-row
        /// activation. A null DataSet returns Fail with no popup.
        /// </summary>
        public GigaTouchGlobal.RetCodes InitForPopup(Boolean pReducedInterface, DataSet pDs, Form pOwnerForMessages)
        {
            GigaTouchGlobal.RetCodes returnResult = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                initializing = true;
                reducedInterface = pReducedInterface;
                ownerForMessages = pOwnerForMessages;
                if (pDs != null)
                {
                    this.grdPackages.DataSource = pDs;
                    this.grdPackages.DataBind();

                    // returnResult is still Ok at this point, so the first step always runs; the
                    // checks after it stop the chain at the first failure.
                    if (returnResult == GigaTouchGlobal.RetCodes.Ok)
                        returnResult = InitTextes();
                    if (returnResult == GigaTouchGlobal.RetCodes.Ok)
                        returnResult = InitGrid();
                    if (returnResult == GigaTouchGlobal.RetCodes.Ok)
                        returnResult = RedrawLayout();

                    // The grid gets focus before the result is checked, so this also happens after
                    // a failed step.
                    grdPackages.Select();

                    if (returnResult != GigaTouchGlobal.RetCodes.Ok)
                    {
                        PopupManager.ShowMessagePopup(ownerForMessages, LocalizationManager.GetString("MainFormInitialization"), LocalizationManager.GetString("InitializationProblems") + Environment.NewLine + GigaTouchGlobal.RetCodesToString(returnResult) + Environment.NewLine + GigaTouchGlobal.RetCodesToSolution(returnResult), true);
                        GigaTouchGlobal.WriteLog("frmMMI Initialization problem: " + GigaTouchGlobal.RetCodesToString(returnResult));
                        returnResult = GigaTouchGlobal.RetCodes.FailButTraced;
                    }
                }
                else
                    returnResult = GigaTouchGlobal.RetCodes.Fail;

            }
            catch (Exception exception)
            {
                returnResult = GigaTouchGlobal.WriteException(exception);
            }
            initializing = false;
            return returnResult;
        }



        /// <summary>
        /// Initialization of the Browser mask title text
        /// </summary>
        private GigaTouchGlobal.RetCodes InitTextes()
        {
            GigaTouchGlobal.RetCodes returnResult = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // Builds the caption as the executing assembly's name, " - ", the localized
                // version abbreviation, a space and VersionManager.GTVersion.
                this.Text = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + " - " + LocalizationManager.GetString("VersionAbbreviation") + " " + VersionManager.GTVersion;

            }
            catch (Exception exception)
            {
                returnResult = GigaTouchGlobal.WriteException(exception);
            }
            return returnResult;
        }

    }
}
