/*
 * Connects the package grid's context-menu commands and matching public commands to the shared
 * node operations, and keeps each row's folding state in step with its RepositoryNode. Each click
 * handler clears the shared errorMessages list and calls a FromContextMenu method that acts on
 * lastContextedRow. Any exception becomes a return code through GigaTouchGlobal.WriteException.
 * When the code is not Ok, the handler shows the collected messages in a popup titled with a
 * localized command name, then clears the list again. The public methods without that suffix do
 * the same work on lastSelectedRow, so callers outside the menu act on the selected row rather
 * than the right-clicked one. Several long-running commands close the global waiting display after
 * their work.
 */
using System;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinGrid;

using Infragistics.Documents.Excel;
using Infragistics.Win.UltraWinGrid.ExcelExport;

using GigaTouchGlobal = GigaTouch.GigaTouchGlobal;
using Localization    = GigaTouch.Localization;

namespace GigaTouch.Package
{
    internal partial class BrowserOfPackages : System.Windows.Forms.UserControl
    {

        /// <summary>
        /// Reports whether the package at pPath/pName is flagged oversize, using GetNode to find
        /// its grid row and reading that row's Oversize cell. The result is false in every case
        /// except a found row whose cell holds true. A lookup code other than Ok gives false, and
        /// so does a null row or a DBNull cell. For example, a package stored with Oversize = true
        /// returns true, while a name that GetNode cannot find returns false rather than an error
        /// code.
        /// </summary>
        public bool GetNodeOversize(string pPath, string pName)
        {
            bool retVal, isOversize;
            UltraGridRow retRow;
            retVal = false;

            GigaTouchGlobal.RetCodes retCode;
            isOversize = false;
            retRow = null;
            // GetNode is asked for a Package object only; its return code decides whether retRow
            // is read at all.
            retCode = GetNode(pPath, pName, GigaTouchGlobal.ArchiveObject.Package, out retRow);
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                // The null test covers an Ok code that comes back without a row, and the DBNull
                // test must come before the cast, because casting DBNull to bool throws. An empty
                // cell is therefore read as not oversize.
                if (retRow != null && retRow.Cells[columnName_Oversize].Value != DBNull.Value)
                {
                    isOversize = (bool)retRow.Cells[columnName_Oversize].Value;
                }
            }
            retVal = isOversize;

            return retVal;
        }

        #region Grid Event Handlers
        /// <summary>
        /// Copies a collapse made in the grid onto the row's RepositoryNode by setting IsCollapsed,
        /// so the folding state is held on the node itself. Nothing happens while initializing, so
        /// row changes made during loading are not written back. Nothing happens either for
        /// non-data rows, rows with an empty type cell, package rows, or rows without a node.
        /// </summary>
        private void grdPackages_AfterRowCollapsed(object sender, RowEventArgs e)
        {
            RepositoryNode rowNode = null;

            try
            {
                // The tests are ordered so that short-circuit evaluation guards each cast: the
                // type cell is checked for DBNull before it is cast to ArchiveObject, and the node
                // cell is checked before it is cast to RepositoryNode.
                if (!initializing &&
                    e != null &&
                    e.Row != null &&
                    e.Row.IsDataRow &&
                    e.Row.Cells[columnName_Type].Value != DBNull.Value &&
                    (GigaTouchGlobal.ArchiveObject)e.Row.Cells[columnName_Type].Value != GigaTouchGlobal.ArchiveObject.Package &&
                    e.Row.Cells[columnName_RepositoryNode].Value != DBNull.Value)
                {
                    rowNode = (RepositoryNode)e.Row.Cells[columnName_RepositoryNode].Value;
                    // The in-memory node is always updated; the repository map is told about the
                    // change only outside the reduced interface, so in that mode the folding state
                    // lives on the node object alone.
                    rowNode.IsCollapsed = true;

                    if (!reducedInterface)
                        GigaTouchGlobal.CurrentRepositoryMap.UpdateNode(rowNode);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Counterpart of grdPackages_AfterRowCollapsed that sets IsCollapsed to false. It uses the
        /// same filters, so package rows and rows without a RepositoryNode are left alone, and
        /// nothing is recorded while initializing.
        /// </summary>
        private void grdPackages_AfterRowExpanded(object sender, RowEventArgs e)
        {
            RepositoryNode rowNode = null;

            try
            {
                if (!initializing &&
                    e != null &&
                    e.Row != null &&
                    e.Row.IsDataRow &&
                    e.Row.Cells[columnName_Type].Value != DBNull.Value &&
                    (GigaTouchGlobal.ArchiveObject)e.Row.Cells[columnName_Type].Value != GigaTouchGlobal.ArchiveObject.Package &&
                    e.Row.Cells[columnName_RepositoryNode].Value != DBNull.Value)
                {
                    rowNode = (RepositoryNode)e.Row.Cells[columnName_RepositoryNode].Value;
                    rowNode.IsCollapsed = false;

                    // As on collapse, the map is updated only when the full interface is in use.
                    if (!reducedInterface)
                        GigaTouchGlobal.CurrentRepositoryMap.UpdateNode(rowNode);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Highlights the grid row that an interface element belongs to, by resolving the row from
        /// the element's context and passing it to SetRowColors with true. A null element or one
        /// without a parent is ignored. So is an element whose context yields no UltraGridRow, in
        /// which case no colors change.
        /// </summary>
        private void HighlightUIElement(UIElement element)
        {
            UltraGridRow row = null;

            if (element == null)
                return;
            if (element.Parent == null)
                return;

            // Get the row related to this UI Element
            Object context = null;
            // GetContext returns null rather than throwing when no UltraGridRow is found, which is
            // why the result is tested before the cast.
            context = element.GetContext(typeof(UltraGridRow));
            if (context != null)
            {
                row = (UltraGridRow)context;
                // Highlight this row
                SetRowColors(row, true);
            }
        }

        /// <summary>
        /// Undoes HighlightUIElement for the same element. It performs the same row lookup, then
        /// calls SetRowColors with false to give the row back its normal colors. Elements without a
        /// parent or without a row context are ignored, as in the highlight method.
        /// </summary>
        private void UnHighlightUIElement(UIElement element)
        {
            UltraGridRow row = null;

            if (element == null)
                return;
            if (element.Parent == null)
                return;

            // Get the row related to this UI Element
            Object context = null;
            context = element.GetContext(typeof(UltraGridRow));
            if (context != null)
            {
                row = (UltraGridRow)context;
                // Unhighlight this row
                SetRowColors(row, false);
            }
        }

        /// <summary>
        /// Commits an edit that is still open in the grid's active cell, so the typed value reaches
        /// the cell before other code acts on the grid. When no cell is active or the active cell
        /// is not in edit mode, nothing is done and Ok is returned. An exception is logged and its
        /// code from WriteException is returned instead of Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes AcceptSuspendedChanges()
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (grdPackages.ActiveCell != null && grdPackages.ActiveCell.IsInEditMode)
                {
                    if (grdPackages.ActiveCell.EditorResolved.Value != grdPackages.ActiveCell.Value)
                        grdPackages.ActiveCell.EditorResolved.ExitEditMode(true, true);
                }
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            return retVal;
        }
        #endregion Grid Event Handlers

        #region ContextMenu Event Handlers
        /// <summary>
        /// Runs the check on the right-clicked row. The list is cleared here because
        /// CheckFromContextMenu does not clear it, so the popup holds only messages from this run.
        /// When the code is not Ok, the popup is shown whatever the list contains.
        /// </summary>
        private void cmdCheckOnFolderFromContext_Click(object sender, EventArgs e)
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                retVal = CheckFromContextMenu();
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            if (retVal != GigaTouchGlobal.RetCodes.Ok)
                GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, 
                                                                 Localization.LocalizationManager.GetString("cmdName_CheckFolder"), 
                                                                 errorMessages,
                                                                 true);

            // The list is cleared after the popup so that its messages do not reappear in the next
            // command's report.
            errorMessages = null;
        }

        /// <summary>
        /// Runs the same check as the folder command but reports a failure differently. Collected
        /// error messages take precedence and go to a message popup. Only when there are none are
        /// the entries in testResults shown in a results popup. Each list is set to null after its
        /// own popup. On an Ok code neither popup appears.
        /// </summary>
        private void cmdCheckOnMMIFromContext_Click(object sender, EventArgs e)
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                retVal = CheckFromContextMenu();
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            if (retVal != GigaTouchGlobal.RetCodes.Ok)
            {
                if (errorMessages != null && errorMessages.Count > 0)
                {
                    GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages,
                                                                     Localization.LocalizationManager.GetString("cmdName_CheckMMI"),
                                                                     errorMessages,
                                                                     true);
                    errorMessages = null;
                }
                else
                {
                    // testResults is the second shared list a check can fill; when the code is not
                    // Ok but both lists are empty or null, the failure is not shown to the user at
                    // all.
                    if (testResults != null && testResults.Count > 0)
                    {
                        GigaTouch.GTGlobal.PopupManager.ShowResultsPopup(ownerForMessages,
                                                                         Localization.LocalizationManager.GetString("cmdName_CheckMMI"),
                                                                         testResults);
                        testResults = null;
                    }
                }
            }
        }

        /// <summary>
        /// Checks the selected row after clearing the message list; CheckFromContextMenu checks the
        /// right-clicked row and leaves the clearing to its click handler.
        /// </summary>
        public GigaTouchGlobal.RetCodes Check()
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            return CheckNode(lastSelectedRow);
        }

        public GigaTouchGlobal.RetCodes CheckFromContextMenu()
        {
            return CheckNode(lastContextedRow);
        }

        #region Database

        /// <summary>
        /// Menu entry for opening the database through DoOpenDatabaseGT; the popup title comes from
        /// the localized cmdName_OpenDatabaseGT string.
        /// </summary>
        private void cmdOpenDatabaseGTFromContext_Click(object sender, EventArgs e)
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                retVal = OpenDatabaseGTFromContextMenu();
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            if (retVal != GigaTouchGlobal.RetCodes.Ok)
                GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, 
                                                                 Localization.LocalizationManager.GetString("cmdName_OpenDatabaseGT"), 
                                                                 errorMessages,
                                                                 true);

            errorMessages = null;
        }

        /// <summary>
        /// Both entry points clear the messages and call DoOpenDatabaseGT with no row argument, so
        /// the menu and non-menu forms run the same call.
        /// </summary>
        public GigaTouchGlobal.RetCodes OpenDatabaseGT()
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            return DoOpenDatabaseGT();
        }

        public GigaTouchGlobal.RetCodes OpenDatabaseGTFromContextMenu()
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            return DoOpenDatabaseGT();
        }

        #endregion Database

        #region MMI
        /// <summary>
        /// Menu entry for opening the MMI part of the right-clicked package. It follows the common
        /// pattern, with the generic cmdName_Open title shared by the Playlist, Setup, Database and
        /// Planogram commands.
        /// </summary>
        private void cmdOpenMMIFromContext_Click(object sender, EventArgs e)
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                retVal = OpenMMIFromContextMenu();
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            if (retVal != GigaTouchGlobal.RetCodes.Ok)
                GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, 
                                                                 Localization.LocalizationManager.GetString("cmdName_Open"),
                                                                 errorMessages,
                                                                 true);

            errorMessages = null;
        }

        /// <summary>
        /// Builds a SubPackages set from new SubPackages(false), switches on only the MMI flag, and
        /// hands it to OpenPackage together with lastSelectedRow. The Playlist, Setup and Planogram
        /// commands below use the same pattern, each with its own flag.
        /// </summary>
        public GigaTouchGlobal.RetCodes OpenMMI()
        {
            SubPackages open = new SubPackages(false);
            open.MMI = true;

            errorMessages = null;  // Resetta lista messaggi d'errore

            return OpenPackage(lastSelectedRow, open);
        }

        /// <summary>
        /// Same request as OpenMMI, but for the row the context menu was opened on.
        /// </summary>
        public GigaTouchGlobal.RetCodes OpenMMIFromContextMenu()
        {
            SubPackages open = new SubPackages(false);
            open.MMI = true;

            errorMessages = null;  // Resetta lista messaggi d'errore

            return OpenPackage(lastContextedRow, open);
        }
        #endregion MMI

        #region Playlist
        /// <summary>
        /// Menu entry for opening the playlist part of the right-clicked package through
        /// OpenPlaylistFromContextMenu.
        /// </summary>
        private void cmdOpenPlaylistFromContext_Click(object sender, EventArgs e)
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                retVal = OpenPlaylistFromContextMenu();
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            if (retVal != GigaTouchGlobal.RetCodes.Ok)
                GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, 
                                                                 Localization.LocalizationManager.GetString("cmdName_Open"), 
                                                                 errorMessages,
                                                                 true);

            errorMessages = null;
        }

        /// <summary>
        /// Opens only the Playlist part of the selected row by passing a SubPackages set with just
        /// that flag raised to OpenPackage.
        /// </summary>
        public GigaTouchGlobal.RetCodes OpenPlaylist()
        {
            SubPackages open = new SubPackages(false);
            open.Playlist = true;

            errorMessages = null;  // Resetta lista messaggi d'errore

            return OpenPackage(lastSelectedRow, open);
        }

        public GigaTouchGlobal.RetCodes OpenPlaylistFromContextMenu()
        {
            SubPackages open = new SubPackages(false);
            open.Playlist = true;

            errorMessages = null;  // Resetta lista messaggi d'errore

            return OpenPackage(lastContextedRow, open);
        }

        #endregion Playlist

        #region TVSetup
        /// <summary>
        /// Menu entry for opening the setup part; errors are shown under the shared Open title.
        /// </summary>
        private void cmdOpenSetupFromContext_Click(object sender, EventArgs e)
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                retVal = OpenSetupFromContextMenu();
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            if (retVal != GigaTouchGlobal.RetCodes.Ok)
                GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, 
                                                                 Localization.LocalizationManager.GetString("cmdName_Open"), 
                                                                 errorMessages,
                                                                 true);

            errorMessages = null;
        }

        /// <summary>
        /// Opens only the Setup part of the selected row through OpenPackage.
        /// </summary>
        public GigaTouchGlobal.RetCodes OpenSetup()
        {
            SubPackages open = new SubPackages(false);
            open.Setup = true;

            errorMessages = null;  // Resetta lista messaggi d'errore

            return OpenPackage(lastSelectedRow, open);
        }

        public GigaTouchGlobal.RetCodes OpenSetupFromContextMenu()
        {
            SubPackages open = new SubPackages(false);
            open.Setup = true;

            errorMessages = null;  // Resetta lista messaggi d'errore

            return OpenPackage(lastContextedRow, open);
        }

        #endregion TVSetup

        #region Database
        /// <summary>
        /// Menu entry for opening the database parts of the right-clicked row through
        /// OpenDatabaseFromContextMenu.
        /// </summary>
        private void cmdOpenDatabaseFromContext_Click(object sender, EventArgs e)
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                retVal = OpenDatabaseFromContextMenu();
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            if (retVal != GigaTouchGlobal.RetCodes.Ok)
                GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, 
                                                                 Localization.LocalizationManager.GetString("cmdName_Open"), 
                                                                 errorMessages,
                                                                 true);

            errorMessages = null;
        }

        /// <summary>
        /// Chooses how to open a database from the type stored in the selected row's
        /// RepositoryNode. For a Package, OpenPackage is asked for the Database and Planogram parts
        /// together. Any other type is sent to OpenDatabaseGT. With no selected row nothing is
        /// opened and Ok is returned. The node cell must hold a RepositoryNode, because a DBNull
        /// value would make the cast throw.
        /// </summary>
        public GigaTouchGlobal.RetCodes OpenDatabase()
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            SubPackages open = null;

            errorMessages = null;  // Resetta lista messaggi d'errore

            if (lastSelectedRow != null)
            {
                if (((RepositoryNode)lastSelectedRow.Cells[columnName_RepositoryNode].Value).Type == GigaTouchGlobal.ArchiveObject.Package)
                {
                    open = new SubPackages(false);
                    open.Database = true;
                    open.Planogram = true;

                    retVal = OpenPackage(lastSelectedRow, open);
                }
                else
                {
                    retVal = OpenDatabaseGT();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Unlike OpenDatabase, this form does no type test on the row: it always asks OpenPackage
        /// for the Database and Planogram parts of lastContextedRow.
        /// </summary>
        public GigaTouchGlobal.RetCodes OpenDatabaseFromContextMenu()
        {
            SubPackages open = new SubPackages(false);
            open.Database = true;
            open.Planogram = true;

            errorMessages = null;  // Resetta lista messaggi d'errore

            return OpenPackage(lastContextedRow, open);
        }

        #endregion Database

        #region Planogram
        /// <summary>
        /// Menu entry for opening the planogram part of the right-clicked package.
        /// </summary>
        private void cmdOpenPlanogramFromContext_Click(object sender, EventArgs e)
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                retVal = OpenPlanogramFromContextMenu();
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            if (retVal != GigaTouchGlobal.RetCodes.Ok)
                GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, 
                                                                 Localization.LocalizationManager.GetString("cmdName_Open"), 
                                                                 errorMessages,
                                                                 true);

            errorMessages = null;
        }

        /// <summary>
        /// Opens only the Planogram part of the selected row, whereas OpenDatabase also opens the
        /// Database part alongside it.
        /// </summary>
        public GigaTouchGlobal.RetCodes OpenPlanogram()
        {
            SubPackages open = new SubPackages(false);
            open.Planogram = true;

            errorMessages = null;  // Resetta lista messaggi d'errore

            return OpenPackage(lastSelectedRow, open);
        }

        public GigaTouchGlobal.RetCodes OpenPlanogramFromContextMenu()
        {
            SubPackages open = new SubPackages(false);
            open.Planogram = true;

            errorMessages = null;  // Resetta lista messaggi d'errore

            return OpenPackage(lastContextedRow, open);
        }
        #endregion Planogram

        #region Report TV setup

        /// <summary>
        /// Builds the setup report for the right-clicked row; a non-Ok code shows the messages
        /// under the cmdName_ReportSetup title.
        /// </summary>
        private void cmdReportSetupFromContext_Click(object sender, EventArgs e)
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                retVal = ReportSetupFromContextMenu();
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            if (retVal != GigaTouchGlobal.RetCodes.Ok)
                GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, 
                                                                 Localization.LocalizationManager.GetString("cmdName_ReportSetup"), 
                                                                 errorMessages,
                                                                 true);

            errorMessages = null;
        }

        /// <summary>
        /// Both report methods clear the message list and pass their row to CreateSetupReport: the
        /// selected row here, and the right-clicked row in ReportSetupFromContextMenu.
        /// </summary>
        public GigaTouchGlobal.RetCodes ReportSetup()
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            return CreateSetupReport(lastSelectedRow);
        }

        public GigaTouchGlobal.RetCodes ReportSetupFromContextMenu()
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            return CreateSetupReport(lastContextedRow);
        }

        #endregion Report TV setup

        #region Clipboard
        /// <summary>
        /// Cut, Copy, Paste and Duplicate below share one shape. A click handler wraps a
        /// FromContextMenu method that passes lastContextedRow to the matching node operation. A
        /// public method passes lastSelectedRow to the same operation instead.
        /// </summary>
        private void cmdCutFromContext_Click(object sender, EventArgs e)
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                retVal = CutFromContextMenu();
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            if (retVal != GigaTouchGlobal.RetCodes.Ok)
                GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, 
                                                                 Localization.LocalizationManager.GetString("cmdName_Cut"), 
                                                                 errorMessages,
                                                                 true);

            errorMessages = null;
        }

        /// <summary>
        /// Cuts the selected row's node; the FromContextMenu form does not clear the messages
        /// because its click handler has already done so.
        /// </summary>
        public GigaTouchGlobal.RetCodes Cut()
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            return CutNode(lastSelectedRow);
        }

        public GigaTouchGlobal.RetCodes CutFromContextMenu()
        {
            return CutNode(lastContextedRow);
        }

        /// <summary>
        /// Menu entry for copying the right-clicked row's node through CopyNode.
        /// </summary>
        private void cmdCopyFromContext_Click(object sender, EventArgs e)
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                retVal = CopyFromContextMenu();
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            if (retVal != GigaTouchGlobal.RetCodes.Ok)
                GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, 
                                                                 Localization.LocalizationManager.GetString("cmdName_Copy"), 
                                                                 errorMessages,
                                                                 true);

            errorMessages = null;
        }

        /// <summary>
        /// Copies the selected row's node after clearing the message list.
        /// </summary>
        public GigaTouchGlobal.RetCodes Copy()
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            return CopyNode(lastSelectedRow);
        }

        public GigaTouchGlobal.RetCodes CopyFromContextMenu()
        {
            return CopyNode(lastContextedRow);
        }

        /// <summary>
        /// Menu entry for pasting; PasteNode receives the right-clicked row and returns the code
        /// reported here.
        /// </summary>
        private void cmdPasteFromContext_Click(object sender, EventArgs e)
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                retVal = PasteFromContextMenu();
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            if (retVal != GigaTouchGlobal.RetCodes.Ok)
                GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, 
                                                                 Localization.LocalizationManager.GetString("cmdName_Paste"), 
                                                                 errorMessages,
                                                                 true);

            errorMessages = null;
        }

        /// <summary>
        /// Pastes at the selected row after clearing the message list.
        /// </summary>
        public GigaTouchGlobal.RetCodes Paste()
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            return PasteNode(lastSelectedRow);
        }

        public GigaTouchGlobal.RetCodes PasteFromContextMenu()
        {
            return PasteNode(lastContextedRow);
        }

        /// <summary>
        /// Menu entry for duplicating the right-clicked row's node; failures appear under the
        /// cmdName_Duplicate title.
        /// </summary>
        private void cmdDuplicateFromContext_Click(object sender, EventArgs e)
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                retVal = DuplicateFromContextMenu();
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            if (retVal != GigaTouchGlobal.RetCodes.Ok)
                GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, 
                                                                 Localization.LocalizationManager.GetString("cmdName_Duplicate"), 
                                                                 errorMessages,
                                                                 true);

            errorMessages = null;
        }

        /// <summary>
        /// Passes the selected row to DuplicateNode and returns its code unchanged.
        /// </summary>
        public GigaTouchGlobal.RetCodes Duplicate()
        {
            return DuplicateNode(lastSelectedRow);
        }

        public GigaTouchGlobal.RetCodes DuplicateFromContextMenu()
        {
            return DuplicateNode(lastContextedRow);
        }

        #endregion Clipboard
        #endregion ContextMenu Event Handlers

        #region Rename

        /// <summary>
        /// Menu entry for renaming the right-clicked row's node; errors appear under the
        /// cmdName_Rename title.
        /// </summary>
        private void cmdRenameFromContext_Click(object sender, EventArgs e)
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                retVal = RenameNodeFromContextMenu();
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            if (retVal != GigaTouchGlobal.RetCodes.Ok)
                GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, 
                                                                 Localization.LocalizationManager.GetString("cmdName_Rename"), 
                                                                 errorMessages,
                                                                 true);

            errorMessages = null;
        }

        /// <summary>
        /// The parameterless overload clears the messages and forwards lastSelectedRow to
        /// RenameNode(row), which does the renaming.
        /// </summary>
        public GigaTouchGlobal.RetCodes RenameNode()
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            return RenameNode(lastSelectedRow);
        }

        public GigaTouchGlobal.RetCodes RenameNodeFromContextMenu()
        {
            return RenameNode(lastContextedRow);
        }

        #endregion Rename

        #region Description

        /// <summary>
        /// Menu entry for editing the description of the right-clicked row's node.
        /// </summary>
        private void cmdEditDescriptionFromContext_Click(object sender, EventArgs e)
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                retVal = EditDescriptionFromContextMenu();
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            if (retVal != GigaTouchGlobal.RetCodes.Ok)
                GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, 
                                                                 Localization.LocalizationManager.GetString("cmdName_EditDescription"), 
                                                                 errorMessages,
                                                                 true);

            errorMessages = null;
        }

        /// <summary>
        /// Clears the message list and lets EditDescriptionOfNode edit the selected row's
        /// description.
        /// </summary>
        public GigaTouchGlobal.RetCodes EditDescription()
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            return EditDescriptionOfNode(lastSelectedRow);
        }

        public GigaTouchGlobal.RetCodes EditDescriptionFromContextMenu()
        {
            return EditDescriptionOfNode(lastContextedRow);
        }

        #endregion Description

        #region Add/Remove Folder

        /// <summary>
        /// Menu entry for adding a folder at the right-clicked row; failures appear under the
        /// cmdName_AddFolder title.
        /// </summary>
        private void cmdAddFolderFromContext_Click(object sender, EventArgs e)
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                retVal = AddFolderFromContextMenu();
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            if (retVal != GigaTouchGlobal.RetCodes.Ok)
                GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, 
                                                                 Localization.LocalizationManager.GetString("cmdName_AddFolder"),
                                                                 errorMessages,
                                                                 true);

            errorMessages = null;
        }

        /// <summary>
        /// Both AddFolder forms clear the message list and pass their row to AddFolder(row): the
        /// selected row here, and the right-clicked row in AddFolderFromContextMenu.
        /// </summary>
        public GigaTouchGlobal.RetCodes AddFolder()
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            return AddFolder(lastSelectedRow);
        }

        public GigaTouchGlobal.RetCodes AddFolderFromContextMenu()
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            return AddFolder(lastContextedRow);
        }

        /// <summary>
        /// Menu entry for removing the right-clicked row's node through RemoveNode.
        /// </summary>
        private void cmdRemoveFromContext_Click(object sender, EventArgs e)
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                retVal = RemoveFromContextMenu();
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            if (retVal != GigaTouchGlobal.RetCodes.Ok)
                GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, 
                                                                 Localization.LocalizationManager.GetString("cmdName_Remove"), 
                                                                 errorMessages,
                                                                 true);

            errorMessages = null;
        }

        /// <summary>
        /// Removes the selected row's node after clearing the message list.
        /// </summary>
        public GigaTouchGlobal.RetCodes Remove()
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            return RemoveNode(lastSelectedRow);
        }

        public GigaTouchGlobal.RetCodes RemoveFromContextMenu()
        {
            return RemoveNode(lastContextedRow);
        }

        #endregion Add/Remove Folder

        #region UnFold/Fold

        /// <summary>
        /// Menu entry for expanding the whole grid. UnfoldAll acts on every row, so no row is
        /// passed.
        /// </summary>
        private void cmdUnfoldAllFromContext_Click(object sender, EventArgs e)
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                retVal = UnfoldAll();
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            if (retVal != GigaTouchGlobal.RetCodes.Ok)
                GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, 
                                                                 Localization.LocalizationManager.GetString("cmdName_UnfoldAll"), 
                                                                 errorMessages,
                                                                 true);

            errorMessages = null;
        }

        /// <summary>
        /// Expands every row of the grid while the waiting display is shown. ExpandAll gets true so
        /// that child rows at all levels open as well as the top level. The Fail start value is
        /// always replaced, by Ok after the expansion or by WriteException's code if the expansion
        /// throws.
        /// </summary>
        public GigaTouchGlobal.RetCodes UnfoldAll()
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;
            bool canceled = false;

            try
            {
                // This BeginWaiting overload reports through canceled, and the display is closed
                // afterwards only when canceled is false.
                GigaTouchGlobal.BeginWaiting(Localization.LocalizationManager.GetString("cmdName_UnfoldAll"),
                                             Localization.LocalizationManager.GetString("UnfoldingStructure") + "..",
                                             false,
                                             out canceled);
                grdPackages.Rows.ExpandAll(true);

                retVal = GigaTouchGlobal.RetCodes.Ok;
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            // This test runs after the try block, so the display is closed the same way whether
            // the expansion succeeded or threw.
            if (!canceled)
                GigaTouchGlobal.EndWaiting();

            return retVal;
        }

        /// <summary>
        /// Menu entry for collapsing the whole grid through FoldAll.
        /// </summary>
        private void cmdFoldAllFromContext_Click(object sender, EventArgs e)
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                retVal = FoldAll();
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            if (retVal != GigaTouchGlobal.RetCodes.Ok)
                GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, 
                                                                 Localization.LocalizationManager.GetString("cmdName_FoldAll"), 
                                                                 errorMessages,
                                                                 true);

            errorMessages = null;
        }

        /// <summary>
        /// Collapses every row of the grid, at all levels because CollapseAll gets true, while the
        /// waiting display is shown. It uses the BeginWaiting overload without a canceled output.
        /// EndWaiting is called on every path, including after an exception, because the catch
        /// block does not leave the method.
        /// </summary>
        public GigaTouchGlobal.RetCodes FoldAll()
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                GigaTouchGlobal.BeginWaiting(Localization.LocalizationManager.GetString("cmdName_FoldAll"),
                                             Localization.LocalizationManager.GetString("FoldingStructure") + "..",
                                             false);

                grdPackages.Rows.CollapseAll(true);

                retVal = GigaTouchGlobal.RetCodes.Ok;
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            GigaTouchGlobal.EndWaiting();

            return retVal;
        }

        #endregion UnFold/Fold

        #region Synchronize

        /// <summary>
        /// Menu entry for synchronizing the repository; it calls SyncRepository itself and shows
        /// any collected messages under the cmdName_Sync title.
        /// </summary>
        private void cmdSyncFromContext_Click(object sender, EventArgs e)
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                retVal = SyncRepository();
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            if (retVal != GigaTouchGlobal.RetCodes.Ok)
                GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, 
                                                                 Localization.LocalizationManager.GetString("cmdName_Sync"), 
                                                                 errorMessages,
                                                                 true);

            errorMessages = null;
        }

        /// <summary>
        /// The parameterless Sync is the non-silent form and passes false.
        /// </summary>
        public GigaTouchGlobal.RetCodes Sync()
        {
            return Sync(false);
        }

        /// <summary>
        /// Runs SyncRepository with the given flag and returns its code, or WriteException's code
        /// if it throws. When pSilently is false, EndWaiting closes the waiting display after the
        /// sync, whether it succeeded, failed or threw. When it is true, the display is not touched
        /// here.
        /// </summary>
        public GigaTouchGlobal.RetCodes Sync(bool pSilently)
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                retVal = SyncRepository(pSilently);
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            if (!pSilently)
                GigaTouchGlobal.EndWaiting();

            return retVal;
        }

        #endregion Synchronize

        #region Backup/Restore Collection

        /// <summary>
        /// Menu entry for backing up the collection in non-silent form.
        /// </summary>
        private void cmdBackupCollectionFromContext_Click(object sender, EventArgs e)
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                retVal = BackupCollection();
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            if (retVal != GigaTouchGlobal.RetCodes.Ok)
                GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, 
                                                                 Localization.LocalizationManager.GetString("cmdName_BackupCollection"), 
                                                                 errorMessages,
                                                                 true);

            errorMessages = null;
        }

        /// <summary>
        /// The parameterless BackupCollection is the non-silent form and passes false.
        /// </summary>
        public GigaTouchGlobal.RetCodes BackupCollection()
        {
            return BackupCollection(false);
        }

        /// <summary>
        /// Hands the silent flag to DoBackupCollection and converts any exception into a return
        /// code. As in Sync(bool), EndWaiting is called only when pSilently is false, after the
        /// work has finished or failed.
        /// </summary>
        public GigaTouchGlobal.RetCodes BackupCollection(bool pSilently)
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                retVal = DoBackupCollection(pSilently);
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            if (!pSilently)
                GigaTouchGlobal.EndWaiting();

            return retVal;
        }

        /// <summary>
        /// Menu entry for restoring the collection, using the overload that passes an empty file
        /// name.
        /// </summary>
        private void cmdRestoreCollectionFromContext_Click(object sender, EventArgs e)
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                retVal = RestoreCollection();
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            if (retVal != GigaTouchGlobal.RetCodes.Ok)
                GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, 
                                                                 Localization.LocalizationManager.GetString("cmdName_RestoreCollection"), 
                                                                 errorMessages,
                                                                 true);

            errorMessages = null;
        }

        /// <summary>
        /// Passes an empty string as the source file, which is the case where the overload below
        /// closes the waiting display.
        /// </summary>
        public GigaTouchGlobal.RetCodes RestoreCollection()
        {
            return RestoreCollection("");
        }

        /// <summary>
        /// Runs DoRestoreCollection with SourceFile and returns its code, or WriteException's code
        /// if it throws. EndWaiting is called only when SourceFile equals the empty string. A null
        /// value or any other name skips that call, because null does not compare equal to "".
        /// </summary>
        public GigaTouchGlobal.RetCodes RestoreCollection(string SourceFile)
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                retVal = DoRestoreCollection(SourceFile);
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            if (SourceFile == "")
                GigaTouchGlobal.EndWaiting();

            return retVal;
        }

        #endregion Backup/Restore Collection

        #region Backup/Restore Database

        /// <summary>
        /// Menu entry for backing up the database through the overload that passes an empty file
        /// name.
        /// </summary>
        private void cmdBackupDatabaseFromContext_Click(object sender, EventArgs e)
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                retVal = BackupDatabase();
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            if (retVal != GigaTouchGlobal.RetCodes.Ok)
                GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, 
                                                                 Localization.LocalizationManager.GetString("cmdName_BackupDatabase"), 
                                                                 errorMessages,
                                                                 true);

            errorMessages = null;
        }

        /// <summary>
        /// Forwards an empty name to the overload that calls DoBackupDatabase.
        /// </summary>
        public GigaTouchGlobal.RetCodes BackupDatabase()
        {
            return BackupDatabase("");
        }

        /// <summary>
        /// Runs DoBackupDatabase with pBackupFullName and returns its code, or the code from
        /// WriteException when it throws.
        /// </summary>
        public GigaTouchGlobal.RetCodes BackupDatabase(string pBackupFullName)
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                retVal = DoBackupDatabase(pBackupFullName);
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            if (pBackupFullName != "")
                GigaTouchGlobal.EndWaiting();

            return retVal;
        }

        /// <summary>
        /// Menu entry for restoring the database; failures appear under the cmdName_RestoreDatabase
        /// title.
        /// </summary>
        private void cmdRestoreDatabaseFromContext_Click(object sender, EventArgs e)
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                retVal = RestoreDatabase();
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            if (retVal != GigaTouchGlobal.RetCodes.Ok)
                GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, 
                                                                 Localization.LocalizationManager.GetString("cmdName_RestoreDatabase"), 
                                                                 errorMessages,
                                                                 true);

            errorMessages = null;
        }

        /// <summary>
        /// Passes an empty string as the source file, so the overload below also closes the waiting
        /// display.
        /// </summary>
        public GigaTouchGlobal.RetCodes RestoreDatabase()
        {
            return RestoreDatabase("");
        }

        /// <summary>
        /// Runs DoRestoreDatabase with pSourceFile and returns its code or WriteException's code.
        /// As in RestoreCollection(string), EndWaiting is called only when the name equals the
        /// empty string.
        /// </summary>
        public GigaTouchGlobal.RetCodes RestoreDatabase(string pSourceFile)
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                retVal = DoRestoreDatabase(pSourceFile);
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            if (pSourceFile == "")
                GigaTouchGlobal.EndWaiting();

            return retVal;
        }

        #endregion Backup/Restore Database

        #region SyncDatabase

        /// <summary>
        /// Menu entry for synchronizing the database in non-silent form.
        /// </summary>
        private void cmdSyncDatabaseFromContext_Click(object sender, EventArgs e)
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                retVal = SyncDatabase();
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            if (retVal != GigaTouchGlobal.RetCodes.Ok)
                GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, 
                                                                 Localization.LocalizationManager.GetString("cmdName_SyncDatabase"), 
                                                                 errorMessages,
                                                                 true);

            errorMessages = null;
        }

        /// <summary>
        /// The parameterless SyncDatabase is the non-silent form and passes false.
        /// </summary>
        public GigaTouchGlobal.RetCodes SyncDatabase()
        {
            return SyncDatabase(false);
        }

        /// <summary>
        /// Hands the silent flag to DoSyncDatabase and turns any exception into a return code.
        /// EndWaiting is called afterwards only when pSilently is false, matching Sync(bool) and
        /// BackupCollection(bool).
        /// </summary>
        public GigaTouchGlobal.RetCodes SyncDatabase(bool pSilently)
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                retVal = DoSyncDatabase(pSilently);
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            if (!pSilently)
                GigaTouchGlobal.EndWaiting();

            return retVal;
        }

        #endregion SyncDatabase

        /// <summary>
        /// Menu entry for synchronizing the database settings; failures appear under the
        /// cmdName_SyncDbSettings title.
        /// </summary>
        private void cmdSyncDatabaseSettingsFromContext_Click(object sender, EventArgs e)
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                retVal = SyncDatabaseSettings();
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            if (retVal != GigaTouchGlobal.RetCodes.Ok)
                GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, 
                                                                 Localization.LocalizationManager.GetString("cmdName_SyncDbSettings"), 
                                                                 errorMessages,
                                                                 true);

            errorMessages = null;
        }

        /// <summary>
        /// Runs DoSyncDatabaseSettings and returns its code, or WriteException's code if it throws.
        /// Unlike the other sync commands, it takes no silent flag and makes no EndWaiting call.
        /// </summary>
        public GigaTouchGlobal.RetCodes SyncDatabaseSettings()
        {
            errorMessages = null;  // Resetta lista messaggi d'errore

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                retVal = DoSyncDatabaseSettings();
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            return retVal;
        }
    }
}
