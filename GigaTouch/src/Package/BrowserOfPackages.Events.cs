/*
 * Runs the package browser's actions and notifications. It lets the user change the database sync
 * flags and persists them, and it opens the database through a pair of methods that show progress,
 * check for cancellation and hand the opened database to subscribers. It also moves review-panel
 * requests onto the UI thread. Results travel as RetCodes, and failure text collects in the shared
 * errorMessages list, which the outer open method resets and both open methods append to. Public
 * events with virtual raisers let the host switch edit modes or react to row selection, and cell
 * enter and leave handlers restyle the row under the pointer.
 */
using GigaTouch.DatabaseGT;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.GTGlobal;
using GigaTouch.Localization;
using GigaTouch.Properties;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolTip;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace GigaTouch.Package
{
    internal partial class BrowserOfPackages : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Shows the sync options popup and, if it returns Ok, stores the chosen product and
        /// category flags in the user configuration and saves it. Any other popup result leaves the
        /// configuration untouched and is returned as is.
        /// </summary>
        public GigaTouchGlobal.RetCodes DoSyncDatabaseSettings()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            int iSyncDatabaseFlag_Products = -1;
            int iSyncDatabaseFlag_Categories = -1;

            try
            {
                // These reads are only initial values: both variables are out arguments of the
                // popup call below, so it always replaces them when it returns normally.
                iSyncDatabaseFlag_Products = Program.UserConfig.SyncDatabaseFlag_Products;
                iSyncDatabaseFlag_Categories = Program.UserConfig.SyncDatabaseFlag_Categories;

                retCode = GTGlobal.PopupManager.ShowSyncDatabaseOptions(ownerForMessages, out iSyncDatabaseFlag_Products, out iSyncDatabaseFlag_Categories);
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Only flags that differ are assigned, but the configuration is saved with
                    // Overwrite whenever the popup returned Ok, even if neither flag changed.
                    if (iSyncDatabaseFlag_Products != Program.UserConfig.SyncDatabaseFlag_Products)
                    {
                        Program.UserConfig.SyncDatabaseFlag_Products = iSyncDatabaseFlag_Products;
                    }
                    if (iSyncDatabaseFlag_Categories != Program.UserConfig.SyncDatabaseFlag_Categories)
                    {
                        Program.UserConfig.SyncDatabaseFlag_Categories = iSyncDatabaseFlag_Categories;
                    }
                    Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);
                }
            }
            catch (Exception ex)
            {
                // The code returned by WriteException becomes the method's result, so callers see
                // a failure code instead of an exception.
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }



        /// <summary>
        /// Outer open command. It wraps the three-out-parameter overload, records the database's
        /// structure version and last-edit time in the current repository map, and turns any
        /// failure into lines in errorMessages for later display.
        /// </summary>
        private GigaTouchGlobal.RetCodes DoOpenDatabaseGT()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            GTGlobal.FlexibleVersion structureVersion = GigaTouchGlobal.DefaultValue_Version;
            DateTime lastEdited = new DateTime(0);

            List<string> tmpErrorMessages = null;


            try
            {
                // Starts a fresh message list so text from an earlier operation is not shown
                // again, and drops any previous test results.
                errorMessages = new List<string>();
                testResults = null;


                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_Open"), LocalizationManager.GetString("OpeningDatabaseGT") + "..", true);
                    // The overload below also appends its own messages to errorMessages unless the
                    // open was cancelled; tmpErrorMessages keeps a separate copy for the
                    // FailButTraced case.
                    retCode = DoOpenDatabaseGT(out structureVersion,out lastEdited, out tmpErrorMessages );
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // The map is updated and saved only after a successful open. The result of
                        // Save replaces retCode, so a failed save falls into the default branch
                        // below and is reported.
                        GigaTouchGlobal.CurrentRepositoryMap.StructureVersion = structureVersion;
                        GigaTouchGlobal.CurrentRepositoryMap.LastEdited = lastEdited;
                        retCode = GigaTouchGlobal.CurrentRepositoryMap.Save(GigaTouchGlobal.SaveMode.Overwrite);
                    }
                    // Row colours are refreshed after both success and failure, and skipped only
                    // when the user cancelled.
                    if (retCode != GigaTouchGlobal.RetCodes.OperationCancelled)
                    {
                        SetRowColors(FirstRow);
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            // Ok, a cancel, or a failure whose message the user has already seen need nothing
            // more. Any other code adds text to errorMessages.
            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;

                default:
                    if (errorMessages == null)
                    {
                        errorMessages = new List<string>();
                    }
                    // FailButTraced means the detailed text is already in the open's messages, so
                    // those are copied. Any other failure adds a generic two-line pair, a problem
                    // line and a solution line ending in a newline, both built from the code's
                    // lookup tables.
                    if (retCode != GigaTouchGlobal.RetCodes.FailButTraced)
                    {
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine);

                    }
                    else if (tmpErrorMessages != null && tmpErrorMessages.Count > 0)
                    {
                        errorMessages.AddRange(tmpErrorMessages.ToArray());
                    }
                    break;
            }

            // Reached on every path because exceptions are caught above, so the waiting indicator
            // started here is always ended.
            GigaTouchGlobal.EndWaiting();
            return retCode;
        }



        /// <summary>
        /// Opens a new database object, reads its structure version and last-edit time, and, when
        /// it reports Ready, raises EnterEditDBGTMode. Cancellation is checked before and after the
        /// open, and collected messages are merged into errorMessages unless the operation was
        /// cancelled.
        /// </summary>
        private GigaTouchGlobal.RetCodes DoOpenDatabaseGT(out GTGlobal.FlexibleVersion pStructureVersion, out DateTime pLastEdited, out List<string> tmpErrorMessages)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            tmpErrorMessages = new List<string>();
            DatabaseGT.DatabaseGT database = null;
            // Both out values get defaults first, so a cancel, a failed open or a caught exception
            // returns the zero time and the default version.
            pLastEdited = new DateTime(0);
            pStructureVersion = GigaTouchGlobal.DefaultValue_Version;
            try
            {
                GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_Open"), LocalizationManager.GetString("OpeningDatabaseGT") + "..", true);
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    database = new DatabaseGT.DatabaseGT();
                }

                // A cancel requested before the open skips it entirely. The same check after the
                // open discards a completed open before anything is read or raised.
                if (retCode == GigaTouchGlobal.RetCodes.Ok && Program.CancelOperationRequested == true)
                {
                    retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
                }

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    retCode = database.Open(out tmpErrorMessages);
                }

                if (retCode == GigaTouchGlobal.RetCodes.Ok && Program.CancelOperationRequested == true)
                {
                    retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Updates the waiting text for the editor preparation phase, which runs only
                    // after a successful open.
                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_Open"), LocalizationManager.GetString("PreparingEditor") + "..", true);
                    pStructureVersion = database.Database.DatabaseStructureVersion;
                    pLastEdited = database.Database.DatabaseLastEdited;
                }

                // Ready is required in addition to Ok. Any other status returns Ok with the
                // version and time filled in but without entering edit mode.
                if (retCode == GigaTouchGlobal.RetCodes.Ok && database.Status == GigaTouchGlobal.PackageStatus.Ready)
                {
                    // The event is raised directly with ownerForMessages as sender, not through
                    // OnEnterEditDBGTMode. The handler gets a DataSet.Copy, a separate copy of the
                    // grid's schema and rows, so changes made while editing do not touch the
                    // grid's bound data.
                    EnterEditDBGTMode(ownerForMessages, new EnterEditDBGTModeEventArgs(database, ((DataSet)grdPackages.DataSource).Copy()));
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            // On cancel the open's messages are dropped so the user is not shown errors for an
            // operation they stopped.
            if (retCode != GigaTouchGlobal.RetCodes.OperationCancelled)
            {
                if (tmpErrorMessages.Count > 0)
                {
                    if (errorMessages == null)
                    {
                        errorMessages = new List<string>();
                    }
                    errorMessages.AddRange(tmpErrorMessages);
                }
            }
            // Also runs after a caught exception, matching the BeginWaiting calls made earlier in
            // this method.
            GigaTouchGlobal.EndWaiting();
            return retCode;
        }

        #region Review
        private void ReviewPanelManager_ReviewSummaryFormButtonPressed(object sender, GigaTouch.GigaTouchEventArgs.ReviewSummaryFormButtonPressedEventArgs e)
        {
        }

        /// <summary>
        /// Handles an export request from the review panel. If it is raised off the UI thread, it
        /// re-invokes itself synchronously on the control's thread and returns, so the rest always
        /// runs on the UI thread.
        /// </summary>
        void ReviewPanelManager_RequestReviewExport(object sender, GigaTouch.GigaTouchEventArgs.ReviewEventArgs e)
        {
            if (this.InvokeRequired)
            {
                ReviewPanelManager_RequestReviewExportCallBack callback = new ReviewPanelManager_RequestReviewExportCallBack(ReviewPanelManager_RequestReviewExport);
                this.Invoke(callback, new Object[] { sender, e });
                return;
            }

            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // Without event args or an item list the handler does nothing.
                if (e != null && e.Items != null)
                {
                    switch (retCode)
                    {
                        case GigaTouchGlobal.RetCodes.Ok:
                        case GigaTouchGlobal.RetCodes.OperationCancelled:
                        case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                            break;

                        default:
                            // In the default branch the popup shows the collected errorMessages,
                            // the code becomes FailButMessageAlreadyShown and the list is cleared
                            // so the same text is not shown twice.
                            retCode = GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, LocalizationManager.GetString("cmdName_AnimationBoxChange"), errorMessages, true);
                            retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                            errorMessages = null;
                            break;
                    }
                }


            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Import counterpart of the export handler, with the same thread switch, item check and
        /// message handling.
        /// </summary>
        void ReviewPanelManager_RequestReviewImport(object sender, GigaTouch.GigaTouchEventArgs.ReviewEventArgs e)
        {
            if (this.InvokeRequired)
            {
                ReviewPanelManager_RequestReviewImportCallBack callback = new ReviewPanelManager_RequestReviewImportCallBack(ReviewPanelManager_RequestReviewImport);
                this.Invoke(callback, new Object[] { sender, e });
                return;
            }

            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (e != null && e.Items != null)
                {
                    switch (retCode)
                    {
                        case GigaTouchGlobal.RetCodes.Ok:
                        case GigaTouchGlobal.RetCodes.OperationCancelled:
                        case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                            break;

                        default:
                            retCode = GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, LocalizationManager.GetString("cmdName_AnimationBoxChange"), errorMessages, true);
                            retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                            errorMessages = null;
                            break;
                    }
                }


            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Opens the network connection settings popup on the UI thread when the review panel asks
        /// for it.
        /// </summary>
        void ReviewPanelManager_RequestShowConnectionSettings(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                ReviewPanelManager_RequestShowConnectionSettingsCallBack callback = new ReviewPanelManager_RequestShowConnectionSettingsCallBack(ReviewPanelManager_RequestShowConnectionSettings);
                this.Invoke(callback, new Object[] { sender, e });
                return;
            }

            DialogResult dlgResult = DialogResult.OK;
            try
            {
                GTGlobal.PopupManager.ShowNetworkConnectionSettingsPopup(ownerForMessages, LocalizationManager.GetString("cmdName_ScpCommSettings"), LocalizationManager.GetString("NetworkSettingsDescription"), out dlgResult);

            }
            catch (Exception ex)
            {
                // Event handlers have no caller to return a code to, so exceptions are only
                // logged.
                GigaTouchGlobal.WriteException(ex);
            }
        }
        #endregion







        #region Enter EDIT mode

        public event EventHandler<GigaTouch.GigaTouchEventArgs.EnterEditMMIModeEventArgs> EnterEditMMIMode;
        public virtual void OnEnterEditMMIMode(EnterEditMMIModeEventArgs e)
        {
            try
            {
                // The delegate is copied to a local first so an unsubscribe between the null check
                // and the call cannot leave it null. Exceptions thrown by subscribers are logged
                // and not passed on to the caller.
                EventHandler<EnterEditMMIModeEventArgs> handler = EnterEditMMIMode;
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

        public event EventHandler<GigaTouch.GigaTouchEventArgs.EnterEditPlaylistModeEventArgs> EnterEditPlaylistMode;
        public virtual void OnEnterEditPlaylistMode(EnterEditPlaylistModeEventArgs e)
        {
            try
            {
                // Same pattern as the MMI raiser; no subscribers means nothing happens.
                EventHandler<EnterEditPlaylistModeEventArgs> handler = EnterEditPlaylistMode;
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

        public event EventHandler<GigaTouch.GigaTouchEventArgs.EnterEditDatabaseModeEventArgs> EnterEditDatabaseMode;
        public virtual void OnEnterEditDatabaseMode(EnterEditDatabaseModeEventArgs e)
        {
            try
            {
                EventHandler<EnterEditDatabaseModeEventArgs> handler = EnterEditDatabaseMode;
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

        public event EventHandler<GigaTouch.GigaTouchEventArgs.EnterEditPlanogramModeEventArgs> EnterEditPlanogramMode;
        public virtual void OnEnterEditPlanogramMode(EnterEditPlanogramModeEventArgs e)
        {
            try
            {
                EventHandler<EnterEditPlanogramModeEventArgs> handler = EnterEditPlanogramMode;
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

        /// <summary>
        /// Overriding this raiser does not affect the database open path, which invokes
        /// EnterEditDBGTMode directly.
        /// </summary>
        public event EventHandler<GigaTouch.GigaTouchEventArgs.EnterEditDBGTModeEventArgs> EnterEditDBGTMode;
        public virtual void OnEnterEditDBGTMode(EnterEditDBGTModeEventArgs e)
        {
            try
            {
                EventHandler<EnterEditDBGTModeEventArgs> handler = EnterEditDBGTMode;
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

        #region Selected Row

        public event EventHandler<GigaTouch.GigaTouchEventArgs.BrowserRowSelectedEventArg> ChangeRowSelected;
        public virtual void OnRowSelected(BrowserRowSelectedEventArg e)
        {
            try
            {
                // The event is named ChangeRowSelected but raised through OnRowSelected; subscribe
                // to the event, not the method name.
                EventHandler<BrowserRowSelectedEventArg> handler = ChangeRowSelected;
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

        public event EventHandler<EventArgs> ItemDoubleClicked;
        public virtual void OnItemDoubleClicked(EventArgs e)
        {
            try
            {
                // Subscribers get plain EventArgs, so they must read the selected row from the
                // browser themselves.
                EventHandler<EventArgs> handler = ItemDoubleClicked;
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




        /// <summary>
        /// When the pointer enters a grid cell in one of the sub-node or sub-node-title columns, it
        /// restyles that cell's row for the hovered column, using the row's active state and the
        /// repository's last-edit time.
        /// </summary>
        void grdPackages_MouseEnterElement(object sender, Infragistics.Win.UIElementEventArgs e)
        {
            UltraGridCell currentCell = null;
            try
            {
                if (e != null)
                {
                    // The exact runtime type is compared, so elements whose type derives from
                    // CellUIElement do not match, nor do headers, rows or other elements.
                    if (e.Element.GetType() == typeof(Infragistics.Win.UltraWinGrid.CellUIElement))
                    {
                        currentCell = ((Infragistics.Win.UltraWinGrid.CellUIElement)e.Element).Cell;
                        if (currentCell != null)
                        {
                            // Any other column leaves the row as it is on enter; the leave handler
                            // below restyles the row regardless of the column.
                            switch (currentCell.Column.Key)
                            {
                                case columnName_MMISubNode:
                                case columnName_MMISubNodeTitle:
                                case columnName_PlaylistSubNode:
                                case columnName_PlaylistSubNodeTitle:
                                case columnName_SetupSubNode:
                                case columnName_SetupSubNodeTitle:
                                case columnName_DatabaseSubNode:
                                case columnName_DatabaseSubNodeTitle:
                                case columnName_PlanogramSubNode:
                                case columnName_PlanogramSubNodeTitle:
                                    // This overload passes the column key so the layout can depend
                                    // on the hovered column; the false flag is the same one the
                                    // leave handler passes.
                                    SetRowLayout(currentCell.Row, currentCell.Row.IsActiveRow, currentCell.Column.Key, false, GigaTouchGlobal.CurrentRepositoryMap.LastEdited);
                                    break;
                            }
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
        /// When the pointer leaves any grid cell, it redraws that row with the overload that takes
        /// no column key.
        /// </summary>
        void grdPackages_MouseLeaveElement(object sender, Infragistics.Win.UIElementEventArgs e)
        {
            UltraGridCell currentCell = null;
            try
            {
                if (e != null)
                {
                    if (e.Element.GetType() == typeof(Infragistics.Win.UltraWinGrid.CellUIElement))
                    {
                        currentCell = ((Infragistics.Win.UltraWinGrid.CellUIElement)e.Element).Cell;
                        if (currentCell != null)
                        {
                            // Runs for every column, not just the sub-node columns, so a row
                            // restyled on enter is always redrawn on leave.
                            SetRowLayout(currentCell.Row, currentCell.Row.IsActiveRow, false, GigaTouchGlobal.CurrentRepositoryMap.LastEdited);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        #endregion

        #region Disposed, Initialize
        /// <summary> 
        /// Vengono puliti tutti i componenti in uso.
        /// </summary>
        /// <param name="disposing">Impostare su true se le risorse gestite devono essere eliminate, in caso contrario impostare su false.</param>
        protected override void Dispose(bool disposing)
        {
            // The component container is disposed only when disposing is true, that is from an
            // explicit Dispose call and not from a finalizer, where other managed objects may
            // already be gone.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Initialize Component


        /// <summary>
        /// Il designer richiede questo metodo, che non può essere modificato con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.grdPackages = new Infragistics.Win.UltraWinGrid.UltraGrid();
            ((System.ComponentModel.ISupportInitialize)(this.grdPackages)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.AutoPopDelay = 3000;
            this.ultraToolTipManager1.ContainingControl = this;
            // 
            // grdPackages
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            appearance1.ImageBackground = GigaTouch.Properties.Resources.MainBackground;
            appearance1.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.grdPackages.DisplayLayout.Appearance = appearance1;
            this.grdPackages.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdPackages.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.grdPackages.DisplayLayout.DefaultSelectedBackColor = System.Drawing.Color.DarkRed;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.grdPackages.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdPackages.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.grdPackages.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdPackages.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.grdPackages.DisplayLayout.MaxColScrollRegions = 1;
            this.grdPackages.DisplayLayout.MaxRowScrollRegions = 1;
            appearance25.BackColor = System.Drawing.SystemColors.Window;
            appearance25.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdPackages.DisplayLayout.Override.ActiveCellAppearance = appearance25;
            appearance26.BackColor = System.Drawing.SystemColors.Highlight;
            appearance26.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grdPackages.DisplayLayout.Override.ActiveRowAppearance = appearance26;
            this.grdPackages.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grdPackages.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance27.BackColor = System.Drawing.SystemColors.Window;
            this.grdPackages.DisplayLayout.Override.CardAreaAppearance = appearance27;
            appearance28.BorderColor = System.Drawing.Color.Silver;
            appearance28.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.grdPackages.DisplayLayout.Override.CellAppearance = appearance28;
            this.grdPackages.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.grdPackages.DisplayLayout.Override.CellPadding = 0;
            appearance29.BackColor = System.Drawing.SystemColors.Control;
            appearance29.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance29.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance29.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance29.BorderColor = System.Drawing.SystemColors.Window;
            this.grdPackages.DisplayLayout.Override.GroupByRowAppearance = appearance29;
            appearance30.TextHAlignAsString = "Left";
            this.grdPackages.DisplayLayout.Override.HeaderAppearance = appearance30;
            this.grdPackages.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.grdPackages.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.XPThemed;
            appearance31.BackColor = System.Drawing.SystemColors.Window;
            appearance31.BorderColor = System.Drawing.Color.Silver;
            this.grdPackages.DisplayLayout.Override.RowAppearance = appearance31;
            this.grdPackages.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance32.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdPackages.DisplayLayout.Override.TemplateAddRowAppearance = appearance32;
            this.grdPackages.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grdPackages.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grdPackages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdPackages.Location = new System.Drawing.Point(0, 0);
            this.grdPackages.Name = "grdPackages";
            this.grdPackages.Size = new System.Drawing.Size(640, 480);
            this.grdPackages.TabIndex = 0;
            this.grdPackages.Text = "ultraGrid1";
            this.grdPackages.AfterCellActivate += new System.EventHandler(this.grdPackages_AfterCellActivate);
            this.grdPackages.AfterCellUpdate += new CellEventHandler(this.grdPackages_AfterCellUpdate);
            this.grdPackages.AfterRowActivate += new System.EventHandler(this.grdPackages_AfterRowActivate);
            this.grdPackages.AfterRowCollapsed += new RowEventHandler(this.grdPackages_AfterRowCollapsed);
            this.grdPackages.AfterRowExpanded += new RowEventHandler(this.grdPackages_AfterRowExpanded);
            this.grdPackages.SelectionDrag += new CancelEventHandler(this.grdPackages_SelectionDrag);
            this.grdPackages.ClickCell += new ClickCellEventHandler(this.grdPackages_ClickCell);
            this.grdPackages.DoubleClickCell += new DoubleClickCellEventHandler(this.grdPackages_DoubleClickCell);
            this.grdPackages.DoubleClickRow += new DoubleClickRowEventHandler(this.grdPackages_DoubleClickRow);
            this.grdPackages.MouseEnterElement += new Infragistics.Win.UIElementEventHandler(this.grdPackages_MouseEnterElement);
            this.grdPackages.MouseLeaveElement += new Infragistics.Win.UIElementEventHandler(this.grdPackages_MouseLeaveElement);
            this.grdPackages.DragDrop += new DragEventHandler(this.grdPackages_DragDrop);
            this.grdPackages.DragEnter += new DragEventHandler(this.grdPackages_DragEnter);
            this.grdPackages.DragOver += new DragEventHandler(this.grdPackages_DragOver);
            this.grdPackages.DragLeave += new System.EventHandler(this.grdPackages_DragLeave);
            this.grdPackages.KeyUp += new KeyEventHandler(this.grdPackages_KeyUp);
            this.grdPackages.MouseDown += new MouseEventHandler(this.grdPackages_MouseDown);
            // 
            // BrowserOfPackages
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = GigaTouch.Properties.Resources.MainBackground;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.grdPackages);
            this.Name = "BrowserOfPackages";
            this.Size = new System.Drawing.Size(640, 480);
            ((System.ComponentModel.ISupportInitialize)(this.grdPackages)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}
