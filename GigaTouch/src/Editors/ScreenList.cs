/*
 * Shows every previewable screen of the current package as a scaled preview, stacked in one
 * scrolling column, and passes editing changes on to each preview. Init stores the package and its
 * screen size, then LoadPreviews sizes the zoom to the panel, disposes the old previews and builds
 * one editorScreens control per screen marked previewable. Selection is single: a preview that
 * raises a selection event makes SelectScreen deselect all the others, and the Active* properties
 * then read from that preview. Most other methods call the same update on each preview in list
 * order and stop at the first result that is not Ok. Resizes after the first one rebuild all
 * previews at a new zoom, unless initialization is running or redraw is suspended.
 */
#region Using directives

using System;
using System.Windows.Forms;
using GigaTouch.GigaTouchEventArgs;
using System.Collections.Generic;

using Infragistics.Win.Misc;
using GigaTouch.XmlConversion;
using static GigaTouch.Editors.ScreenPreviewer.ScreenElement;
using GigaTouch.Package;
using GigaTouch.Localization;
using System.Drawing;
#endregion

namespace GigaTouch.Editors
{
    public class ScreenList : UserControl
    {
        /// <summary>
        /// Range of preview indexes counted as visible; CalculateNumberOfVisibleVariableRows sums
        /// variable rows only for indexes from firstVisibleScreen to lastVisibleScreen inclusive.
        /// </summary>
        private int firstVisibleScreen;
        private int lastVisibleScreen;
        private int screenTotalCount;
        private bool suspendRedraw;
        /// <summary>
        /// Reset to false by each Init so that the first Resize after it is ignored instead of
        /// rebuilding the previews that were just built.
        /// </summary>
        private bool firstResizeSkipped;
        /// <summary>
        /// Scale applied to the package screen size to get each preview's size; recomputed by
        /// CalculateAutoZoomFactors on each LoadPreviews.
        /// </summary>
        private decimal scrZoomFactor_Current = (decimal)0.2;
        private int originalScreenWidth;
        private int originalScreenHeight;
        /// <summary>
        /// Preview controls in the same order as the previewable screen definitions; they are also
        /// children of the panel's client area.
        /// </summary>
        private List<editorScreens> previews;
        /// <summary>
        /// Variable count of each previewable screen, filled with the same Previewable test as
        /// previews, so index i refers to the same screen in both lists when no lookup fails.
        /// </summary>
        private List<int> previewsVariableCount;
        private XmlStateMachine_Screens screenDefinitions;
        /// <summary>
        /// True while Init runs; resize and value-change handlers check it so that they do not
        /// start a second LoadPreviews in the middle of the first.
        /// </summary>
        private bool initializing;
        private string basePath = "";

        private System.ComponentModel.IContainer components = null;
        private UltraFlowLayoutManager flowManager;
        private UltraPanel grpPreviewSpace;

        #region Public Properties
        /// <summary>
        /// First preview whose Selected flag is set, or null when there are no previews or none is
        /// selected; SelectScreen keeps at most one selected.
        /// </summary>
        public editorScreens ActiveScreenEditor
        {
            get
            {
                editorScreens result = null;

                if (this.previews != null)
                {
                    foreach (var prev in this.previews)
                    {
                        if (prev.Selected)
                        {
                            result = prev;
                            break;
                        }
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Id of the selected preview's screen, or -1 when nothing is selected, for example after
        /// SelectScreen was given an id that no preview has.
        /// </summary>
        public int ActiveScreen
        {
            get
            {
                int result = -1;

                editorScreens tmpEditorScreen = ActiveScreenEditor;
                if (tmpEditorScreen != null)
                {
                    result = tmpEditorScreen.ScreenId;
                }

                return result;
            }
        }

        /// <summary>
        /// Variables of the selected screen, or null when no preview is selected.
        /// </summary>
        public ScreenVariables ActiveScreenVariables
        {
            get
            {
                ScreenVariables result = null;

                editorScreens tmpEditorScreen = ActiveScreenEditor;
                if (tmpEditorScreen != null)
                {
                    result = tmpEditorScreen.ScreenVariables;
                }

                return result;
            }
        }

        /// <summary>
        /// Package held by the selected preview, or null when no preview is selected.
        /// </summary>
        public Package.Package ActiveMMI
        {
            get
            {
                Package.Package result = null;

                editorScreens tmpEditorScreen = ActiveScreenEditor;
                if (tmpEditorScreen != null)
                {
                    result = tmpEditorScreen.MMI;
                }

                return result;
            }
        }

        /// <summary>
        /// Write-only switch; while true, ScreenList_Resize does not rebuild the previews, so
        /// callers can set it around several size changes.
        /// </summary>
        public bool SuspendRedraw
        {
            set
            {
                this.suspendRedraw = value;
            }
        }
        #endregion

        public ScreenList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads the previews for a package and returns LoadPreviews' result; a null package leaves
        /// the list unchanged and returns Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes Init(ref Package.Package pCurrentMMI)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                this.initializing = true;

                this.SuspendLayout();

                if (pCurrentMMI != null)
                {
                    // The package becomes the global current package, which LoadPreviews reads
                    // later for each screen's variables.
                    GigaTouchGlobal.CurrentPackage = pCurrentMMI;

                    this.originalScreenWidth = GigaTouchGlobal.CurrentPackage.MMI.ScreenWidth;
                    this.originalScreenHeight = GigaTouchGlobal.CurrentPackage.MMI.ScreenHeight;
                    this.basePath = (GigaTouchGlobal.CurrentPackage != null) ? GigaTouchGlobal.CurrentPackage.FullUnpackedPath : "";
                    this.screenDefinitions = pCurrentMMI.MMI.Screens;
                    // Arms the skip of the first resize that follows this load.
                    this.firstResizeSkipped = false;

                    result = LoadPreviews();
                }
            }
            catch (Exception ex)
            {
                // An exception is logged and its return code replaces the result; layout and the
                // initializing flag are still restored below because those lines are outside the
                // try.
                result = GigaTouchGlobal.WriteException(ex);
            }

            this.ResumeLayout();
            this.initializing = false;

            return result;
        }

        #region Initialization
        /// <summary>
        /// Rebuilds all previews from the stored screen definitions, and does nothing when list
        /// previews are switched off in the user settings. It counts variables per screen first,
        /// because the zoom calculation needs those counts, then computes the zoom, clears the
        /// panel and creates one editor per previewable screen. Returns NoScreens when no
        /// definitions are loaded, or the code of the first failed variable lookup.
        /// </summary>
        private GigaTouchGlobal.RetCodes LoadPreviews()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            bool OwnWaiting = false;
            editorScreens actEditor = null;
            ScreenVariables screenVars = null;

            try
            {
                if (Program.UserConfig.ShowListPreviews)
                {
                    // Shows a wait indicator; the out flag decides below whether EndWaiting is
                    // called here.
                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("Screen"), LocalizationManager.GetString("GeneratingListPreviews") + "..", false, out OwnWaiting);

                    if (this.screenDefinitions != null)
                    {
                        this.previewsVariableCount = new List<int>();
                        for (int i = 0; i < this.screenDefinitions.Screens.Count; i++)
                        {
                            // Matches "true" in any casing; the left side is upper-cased with the
                            // current culture.
                            if (this.screenDefinitions.Screens[i].Previewable.ToUpper() == "true".ToUpperInvariant())
                            {
                                result = GigaTouchGlobal.CurrentPackage.MMI.GetScreenVariables(this.screenDefinitions.Screens[i].Id, out screenVars);
                                if (result != GigaTouchGlobal.RetCodes.Ok)
                                {
                                    // A failed lookup stops the counting, but the previews below
                                    // are still built and this failure code is what the method
                                    // returns.
                                    break;
                                }
                                else
                                {
                                    // A screen with no variable object counts as zero rows.
                                    this.previewsVariableCount.Add((screenVars != null) ? screenVars.Count : 0);
                                }
                            }
                        }

                        // hide for loading
                        this.Visible = false;

                        // Must run after previewsVariableCount is filled, since the available
                        // height subtracts rows of visible variables.
                        this.scrZoomFactor_Current = CalculateAutoZoomFactors();

                        // The list is replaced before Clear, so Clear disposes the old editors
                        // through the panel's controls rather than through this list.
                        this.previews = new List<editorScreens>();
                        Clear();
                        // Lets pending messages, such as repaints of the emptied panel and the
                        // wait indicator, run before the slow creation loop.
                        Application.DoEvents();

                        this.grpPreviewSpace.Refresh();

                        this.screenTotalCount = 0;
                        for (int i = 0; i < this.screenDefinitions.Screens.Count; i++)
                        {
                            if (this.screenDefinitions.Screens[i].Previewable.ToUpper() == "true".ToUpperInvariant())
                            {
                                screenTotalCount++;

                                // Size at the current zoom; with an 800x600 screen and zoom
                                // 0.24375, width is 195 + 10 = 205 and height is 146.25, cut to
                                // 146 by the int cast.
                                actEditor = new editorScreens
                                              {
                                                  Width = (int)((decimal)originalScreenWidth * this.scrZoomFactor_Current) + 10,
                                                  Height = (int)((decimal)originalScreenHeight * this.scrZoomFactor_Current)
                                              };

                                // Each editor is set up with its own screen id and the shared
                                // zoom, in the placement used for list previews.
                                actEditor.Init(this.screenDefinitions.Screens[i].Id, this.scrZoomFactor_Current, PreviewElementPlacement.ScreenListPreviews);
                                // Selection and update events from each preview go through
                                // scrEditor_ScreenSelectedOrUpdated before they leave this
                                // control.
                                actEditor.ScreenSelectedOrUpdated += this.scrEditor_ScreenSelectedOrUpdated;

                                this.previews.Add(actEditor);
                                // Adding to the client area puts the preview under flowManager,
                                // which stacks the previews in one vertical column.
                                this.grpPreviewSpace.ClientArea.Controls.Add(actEditor);
                            }
                        }

                        GigaTouchGlobal.PerformMemoryOptimization();
                        Application.DoEvents();
                    }
                    else
                    {
                        result = GigaTouchGlobal.RetCodes.NoScreens;
                    }

                    // EndWaiting is called only when the out flag from BeginWaiting came back
                    // false.
                    if (!OwnWaiting)
                    {
                        GigaTouchGlobal.EndWaiting();
                    }
                }

            }
            catch (Exception ex)
            {
                result = GigaTouchGlobal.WriteException(ex);
            }

            // Runs after both success and a caught exception, undoing the hide done before
            // loading.
            this.Visible = true;
            return result;
        }

        /// <summary>
        /// Rebuilds the previews at a zoom that fits the current panel size; does nothing until the
        /// first LoadPreviews has created the list.
        /// </summary>
        private void SetZoomToPreviews()
        {
            if (previews != null)
            {
                LoadPreviews();
            }
        }
        #endregion

        #region EditorScreen Events

        /// <summary>
        /// Handles each preview's event: when it asks for selection, that screen becomes the only
        /// selected one, and then the event goes on to this control's subscribers with the preview,
        /// not this control, as sender.
        /// </summary>
        private void scrEditor_ScreenSelectedOrUpdated(object sender, ScreenSelectedOrUpdatedEventArgs e)
        {
            try
            {
                if (e.CauseScreenSelection)
                {
                    SelectScreen(e.ScreenId);
                }

                ScreenSelectedOrUpdated(sender, e);
            }
            catch (Exception exc)
            {
                GigaTouchGlobal.WriteException(exc);
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Sets Selected on the preview with the given screen id and clears it on all others, so at
        /// most one stays selected; an unknown id leaves every preview deselected.
        /// </summary>
        internal void SelectScreen(int targetScreenId)
        {
            try
            {
                if (this.previews != null)
                {
                    for (int i = 0; i < this.previews.Count; i++)
                    {
                        if (this.previews[i].ScreenId == targetScreenId)
                        {
                            this.previews[i].Selected = true;
                        }
                        else
                        {
                            this.previews[i].Selected = false;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                GigaTouchGlobal.WriteException(exc);
            }
        }

        /// <summary>
        /// Passes an edited value to each preview in order and returns the first result that is not
        /// Ok; previews after that one do not get the edit.
        /// </summary>
        internal GigaTouchGlobal.RetCodes PreviewObjectValueEdited(PreviewObjectValueChangedEventArgs e)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (this.previews != null)
                {
                    for (int i = 0; i < this.previews.Count; i++)
                    {
                        GigaTouchGlobal.RetCodes retCode = this.previews[i].PreviewObjectValueEdited(e);
                        if (retCode != GigaTouchGlobal.RetCodes.Ok)
                        {
                            result = retCode;
                            break;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                result = GigaTouchGlobal.WriteException(exc);
            }

            return result;
        }

        /// <summary>
        /// Adds count + 1 for each screen index from firstVisibleScreen to lastVisibleScreen; for
        /// example, with both at 0 and counts [3, 5] the result is 4, because only index 0 is in
        /// range.
        /// </summary>
        private int CalculateNumberOfVisibleVariableRows()
        {
            int result = 0;
            if (this.previewsVariableCount != null)
            {
                for (int i = 0; i < this.previewsVariableCount.Count; i++)
                {
                    if (i >= this.firstVisibleScreen && i <= this.lastVisibleScreen)
                    {
                        result += (this.previewsVariableCount[i] + 1);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Finds a zoom that lets a preview fill the panel width less a 30-pixel margin, and
        /// returns 0.1 when the package screen width or height is zero. The loop takes off 5 more
        /// pixels of width on each pass and keeps going only while the scaled preview is too wide
        /// and too tall at once. Example: panel 225x500 and screen 800x600 give an available width
        /// of 195; the first pass gives 195 / 800 = 0.24375, the scaled width then equals 195 and
        /// is not greater, so the loop ends at once.
        /// </summary>
        private decimal CalculateAutoZoomFactors()
        {
            decimal result = new decimal(0.1);

            int step = 5, actVal = 0;

            decimal screenWidth = this.originalScreenWidth;
            decimal screenHeight = this.originalScreenHeight;
            decimal availWidth = this.grpPreviewSpace.Width - 30;
            // Each visible variable row takes 15 pixels of height away from the space for
            // previews.
            decimal availHeight = this.grpPreviewSpace.Height - (this.CalculateNumberOfVisibleVariableRows() * (15));
            decimal newZoom = 0.2m;
            if (screenWidth != 0 && screenHeight != 0)
            {
                do
                {
                    newZoom = (availWidth - actVal) / screenWidth;
                    actVal += step;
                } while (((newZoom * screenWidth) > availWidth) && ((newZoom * screenHeight) > availHeight));

                result = newZoom;
            }
            return result;
        }

        /// <summary>
        /// Disposes all preview controls in the panel and empties it, hiding the panel during the
        /// removal so it is not repainted halfway.
        /// </summary>
        public void Clear()
        {
            this.grpPreviewSpace.Visible = false;

            // Iterates over a copy because disposing a WinForms control removes it from its
            // parent's Controls collection, which would change the collection while it is being
            // enumerated.
            foreach (var c in new System.Collections.ArrayList(this.grpPreviewSpace.ClientArea.Controls))
            {
                ((Control)c).Dispose();
            }

            this.grpPreviewSpace.ClientArea.Controls.Clear();

            // remove the resources used by the previews
            if (previews != null)
            {
                // Disposes whatever the previews list still holds; when called from LoadPreviews
                // the list has already been replaced with an empty one.
                for (int i = 0; i < previews.Count; i++)
                {
                    previews[i].Dispose();
                }
            }

            this.grpPreviewSpace.Visible = true;
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised for selection or update of a screen in the list.
        /// </summary>
        internal event EventHandler<ScreenSelectedOrUpdatedEventArgs> ScreenSelectedOrUpdated;

        /// <summary>
        /// Raises ScreenSelectedOrUpdated with this control as sender and logs any exception thrown
        /// by a handler, so it does not reach the caller.
        /// </summary>
        internal virtual void OnScreenSelectedOrUpdated(ScreenSelectedOrUpdatedEventArgs e)
        {
            try { this.ScreenSelectedOrUpdated?.Invoke(this, e); }
            catch (Exception exc)
            {
                GigaTouchGlobal.WriteException(exc);
            }
        }
        #endregion

        #region control events

        /// <summary>
        /// Moves the visible range up by one and repaints a preview; any exception, such as an
        /// index outside previews, is logged.
        /// </summary>
        private void cmdScrollUp_Click(object sender, EventArgs e)
        {
            try
            {
                this.firstVisibleScreen--;
                this.ChooseVisibility();
                this.previews[this.lastVisibleScreen].RefreshPreview();
            }
            catch (Exception exc)
            {
                GigaTouchGlobal.WriteException(exc);
            }
        }

        /// <summary>
        /// Moves the visible range down by one and repaints the preview at the new first index;
        /// exceptions are logged.
        /// </summary>
        private void cmdScrollDown_Click(object sender, EventArgs e)
        {
            try
            {
                this.firstVisibleScreen++;
                this.ChooseVisibility();
                this.previews[this.firstVisibleScreen].RefreshPreview();
            }
            catch (Exception exc)
            {
                GigaTouchGlobal.WriteException(exc);
            }
        }

        /// <summary>
        /// Ignores the first resize after Init; after that, each resize rebuilds all previews at a
        /// new zoom unless Init is running or SuspendRedraw is set.
        /// </summary>
        private void ScreenList_Resize(object sender, EventArgs e)
        {
            try
            {
                if (!this.firstResizeSkipped)
                {
                    this.firstResizeSkipped = true;
                }
                else if (!this.initializing && this.firstResizeSkipped && !this.suspendRedraw)
                {
                    this.SetZoomToPreviews();
                }
            }
            catch (Exception exc)
            {
                GigaTouchGlobal.WriteException(exc);
            }
        }
        #endregion

        private void ChooseVisibility()
        {

        }
        /// <summary>
        /// Outside initialization, rebuilds the previews so the zoom is computed again.
        /// </summary>
        private void numNumberValue_ValueChanged(object sender, EventArgs e)
        {
            if (!this.initializing)
            {
                this.SetZoomToPreviews();
            }
        }

        #region Methods

        /// <summary>
        /// Asks each preview to reload the given kind of object behind a wait indicator, stopping
        /// at the first failure; there is no try block, so an exception from a preview goes to the
        /// caller.
        /// </summary>
        public GigaTouchGlobal.RetCodes ReloadPreviews(GigaTouchGlobal.PreviewableScreenObject pType)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("Screen"), LocalizationManager.GetString("GeneratingListPreviews") + "..", false);

            if (previews != null)
            {
                for (int i = 0; i < previews.Count; i++)
                {
                    result = previews[i].ReloadPreview(pType);
                    if (result != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                }
            }

            GigaTouchGlobal.EndWaiting();

            return result;
        }

        /// <summary>
        /// Same as the other overload, but passes an updated package to each preview.
        /// </summary>
        public GigaTouchGlobal.RetCodes ReloadPreviews(Package.Package updatedMMI)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("Screen"), LocalizationManager.GetString("GeneratingListPreviews") + "..", false);

            if (previews != null)
            {
                for (int i = 0; i < previews.Count; i++)
                {
                    result = previews[i].ReloadPreview(updatedMMI);
                    if (result != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                }
            }

            GigaTouchGlobal.EndWaiting();

            return result;
        }

        /// <summary>
        /// Reloads the category previews of each screen in order and stops at the first failure;
        /// exceptions are logged and turned into the return code.
        /// </summary>
        public GigaTouchGlobal.RetCodes ReloadCategoryPreviews(bool pShowWaitBar)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (previews != null)
                {
                    for (int i = 0; i < previews.Count; i++)
                    {
                        result = previews[i].ReloadCategoryPreview(pShowWaitBar);
                        if (result != GigaTouchGlobal.RetCodes.Ok)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result = GigaTouchGlobal.WriteException(ex);
            }

            return result;
        }

        /// <summary>
        /// Reloads the battery promo previews of each screen, with the same stop-on-failure and
        /// exception handling as ReloadCategoryPreviews.
        /// </summary>
        public GigaTouchGlobal.RetCodes ReloadBatteryPromoPreviews(bool pShowWaitBar)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (previews != null)
                {
                    for (int i = 0; i < previews.Count; i++)
                    {
                        result = previews[i].ReloadBatteryPromoPreview(pShowWaitBar);
                        if (result != GigaTouchGlobal.RetCodes.Ok)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result = GigaTouchGlobal.WriteException(ex);
            }

            return result;
        }
        #endregion

        #region control events
        /// <summary>
        /// Applies the default language to every preview; the previews' results are not checked, so
        /// this always returns Ok.
        /// </summary>
        internal GigaTouchGlobal.RetCodes SetDefaultLanguageId()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            if (previews != null)
            {
                for (int i = 0; i < previews.Count; i++)
                {
                    previews[i].SetDefaultLanguageId();
                }
            }

            return result;
        }

        /// <summary>
        /// Passes a changed message text to every preview in order, stops at the first failure, and
        /// then ends the wait indicator. The update methods that follow work the same way: each
        /// preview in list order, a stop at the first failure, so later previews stay unchanged,
        /// and EndWaiting after the loop.
        /// </summary>
        internal GigaTouchGlobal.RetCodes UpdateMessage(int messageId, string newMessageText, string oldMessageText, int languageId)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            if (previews != null)
            {
                for (int i = 0; i < previews.Count; i++)
                {
                    result = previews[i].UpdateMessage(messageId, newMessageText, oldMessageText, languageId);
                    if (result != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                }
            }

            GigaTouchGlobal.EndWaiting();

            return result;
        }

        internal GigaTouchGlobal.RetCodes UpdateSelectionDescription(int selectionId, string newDescription, string oldDescription)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            if (previews != null)
            {
                for (int i = 0; i < previews.Count; i++)
                {

                    result = previews[i].UpdateSelectionDescription(selectionId, newDescription, oldDescription);
                    if (result != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                }
            }

            GigaTouchGlobal.EndWaiting();

            return result;
        }

        /// <summary>
        /// Passes a changed name id of a selection to each preview.
        /// </summary>
        internal GigaTouchGlobal.RetCodes UpdateSelectionNameId(int pSelectionId, int pNewId, int pOldId)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            if (previews != null)
            {
                for (int i = 0; i < previews.Count; i++)
                {                    
                    result = previews[i].UpdateSelectionNameId(pSelectionId, pNewId, pOldId);

                    if (result != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                }
            }

            GigaTouchGlobal.EndWaiting();

            return result;
        }

        /// <summary>
        /// Passes a changed triad id of a selection to each preview, along with the two offsets the
        /// previews use.
        /// </summary>
        internal GigaTouchGlobal.RetCodes UpdateSelectionTriadId(int newValue, int oldValue, int selectionId, int drinkButtonsOffset, int drinkTriadsOffset)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            if (previews != null)
            {
                for (int i = 0; i < previews.Count; i++)
                {
                    result = previews[i].UpdateSelectionTriadId(newValue, oldValue, selectionId, drinkButtonsOffset, drinkTriadsOffset);
                    if (result != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                }
            }

            GigaTouchGlobal.EndWaiting();

            return result;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="oldTriadId"></param>
        /// <param name="drinkButtonsOffset"></param>
        /// <returns></returns>
        internal GigaTouchGlobal.RetCodes RemoveSelectionTriadId(int oldTriadId, int drinkButtonsOffset, int drinkTriadsOffset)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            if (previews != null)
            {
                for (int i = 0; i < previews.Count; i++)
                {
                    // Asks each preview to remove the given triad id, using the same offsets as
                    // UpdateSelectionTriadId.
                    result = previews[i].RemoveSelectionTriadId(oldTriadId, drinkButtonsOffset, drinkTriadsOffset);
                    if (result != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                }
            }

            GigaTouchGlobal.EndWaiting();

            return result;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="selectionButtonInfo_A"></param>
        /// <param name="selectionButtonInfo_B"></param>
        /// <returns></returns>
        internal GigaTouchGlobal.RetCodes SwapSelectionButtons(KeySelectionInfoStep selectionButtonInfo_A, KeySelectionInfoStep selectionButtonInfo_B)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            if (previews != null)
            {
                for (int i = 0; i < previews.Count; i++)
                {
                    // Both button descriptions go to each preview, which swaps the two buttons.
                    result = previews[i].SwapSelectionButtons(selectionButtonInfo_A, selectionButtonInfo_B);
                    if (result != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                }
            }

            GigaTouchGlobal.EndWaiting();

            return result;
        }

        /// <summary>
        /// Passes the old and new selection picture values to each preview.
        /// </summary>
        internal GigaTouchGlobal.RetCodes UpdateSelectionPicture(string newValue, string oldValue)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            if (previews != null)
            {
                for (int i = 0; i < previews.Count; i++)
                {
                    result = previews[i].UpdateSelectionPicture(newValue,  oldValue);
                    if (result != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                }
            }

            GigaTouchGlobal.EndWaiting();

            return result;
        }

        /// <summary>
        /// Passes the old and new selection mask values to each preview.
        /// </summary>
        internal GigaTouchGlobal.RetCodes UpdateSelectionMask(string newValue, string oldValue)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            if (previews != null)
            {
                for (int i = 0; i < previews.Count; i++)
                {
                    result = previews[i].UpdateSelectionMask(newValue, oldValue);
                    if (result != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                }
            }

            GigaTouchGlobal.EndWaiting();

            return result;
        }

        /// <summary>
        /// Passes a changed picture file, identified by picture id, to each preview.
        /// </summary>
        internal GigaTouchGlobal.RetCodes UpdatePicture(int pictureId, string newPictureFullName, string oldPictureFullName)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            if (previews != null)
            {
                for (int i = 0; i < previews.Count; i++)
                {
                    result = previews[i].UpdatePicture(pictureId, newPictureFullName, oldPictureFullName);
                    if (result != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                }
            }

            GigaTouchGlobal.EndWaiting();

            return result;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="newPictureFullName"></param>
        /// <param name="oldPictureFullName"></param>
        internal GigaTouchGlobal.RetCodes UpdatePicture(string newPictureFullName, string oldPictureFullName)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            if (previews != null)
            {
                for (int i = 0; i < previews.Count; i++)
                {
                    // Unlike the other overload, no picture id is passed, so each preview works
                    // only from the old and new file names.
                    result = previews[i].UpdatePicture(newPictureFullName, oldPictureFullName);
                    if (result != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                }
            }

            GigaTouchGlobal.EndWaiting();

            return result;
        }

        internal GigaTouchGlobal.RetCodes UpdateAnimation(int animationId, string newAnimationFullName, string oldAnimationFullName)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            if (previews != null)
            {
                for (int i = 0; i < previews.Count; i++)
                {
                    result = previews[i].UpdateAnimation(animationId, newAnimationFullName, oldAnimationFullName);
                    if (result != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                }
            }

            GigaTouchGlobal.EndWaiting();

            return result;
        }

        /// <summary>
        /// Only previews whose screen id equals the object's screen id get the font change; a null
        /// object skips the loop, but the wait indicator is still ended.
        /// </summary>
        internal GigaTouchGlobal.RetCodes UpdateFont(StateMachineObjectDefinition pObject, int pNewFontId, int pOldFontId)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            if (this.previews != null && pObject != null)
            {
                for (int i = 0; i < this.previews.Count; i++)
                {
                    if (this.previews[i].ScreenId == pObject.ScreenId)
                    {
                        result = this.previews[i].UpdateFont(pObject, pNewFontId, pOldFontId);
                    }

                    if (result != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                }
            }

            GigaTouchGlobal.EndWaiting();

            return result;
        }

        internal GigaTouchGlobal.RetCodes ChangeButtonLanguage(StateMachineObjectDefinition pObject, int pNewLanguageId, int pOldLanguageId)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            if (this.previews != null && pObject != null)
            {
                for (int i = 0; i < previews.Count; i++)
                {
                    // The caller's object gets each preview's screen id in turn before that
                    // preview is called, so after the loop it holds the id of the last preview
                    // processed.
                    pObject.ScreenId = previews[i].ScreenId;

                    result = previews[i].ChangeButtonLanguage(pObject, pNewLanguageId, pOldLanguageId);
                    if (result != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                }
            }

            GigaTouchGlobal.EndWaiting();

            return result;
        }

        internal GigaTouchGlobal.RetCodes ChangeBrand(StateMachineObjectDefinition pObject, int pNewImageId, int pOldImageId, GigaTouchGlobal.BrandType pBrandType, int pKeyId, int pSelectionId)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            if (previews != null)
            {
                for (int i = 0; i < previews.Count; i++)
                {
                    // Only screens that report a brand are changed; the result check runs for
                    // every preview, but result changes only when a preview was called.
                    if (previews[i].ScreenHasBrand)
                    {
                        result = previews[i].ChangeBrand(pObject, pNewImageId, pOldImageId, pBrandType, pKeyId, pSelectionId);
                    }

                    if (result != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                }
            }

            GigaTouchGlobal.EndWaiting();

            return result;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pObject"></param>
        /// <param name="pCategoryIndex"></param>
        /// <param name="pOldMainId"></param>
        /// <param name="pNewMainId"></param>
        /// <param name="pOldBrandId"></param>
        /// <param name="pNewBrandId"></param>
        /// <param name="pOldMessageId"></param>
        /// <param name="pNewMessageId"></param>
        /// <param name="pOldEnabled"></param>
        /// <param name="pNewEnabled"></param>
        /// <returns></returns>
        internal GigaTouchGlobal.RetCodes ChangeCategory(StateMachineObjectDefinition pObject, int pCategoryIndex, int pOldMainId, int pNewMainId,  
                                                            int pOldBrandId, int pNewBrandId, int pOldMessageId, int pNewMessageId, bool pOldEnabled, bool pNewEnabled)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            if (previews != null)
            {
                for (int i = 0; i < previews.Count; i++)
                {
                    // Only screens that report a category get the old and new values of the
                    // category at the given index.
                    if (previews[i].ScreenHasCategory)
                    {
                        result = previews[i].ChangeCategory(pObject, pCategoryIndex, pOldMainId, pNewMainId, pOldBrandId, pNewBrandId, pOldMessageId, pNewMessageId, pOldEnabled, pNewEnabled);
                    }

                    if (result != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                }
            }

            GigaTouchGlobal.EndWaiting();

            return result;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pObject"></param>
        /// <param name="pBatteryPromoIndex"></param>
        /// <param name="pOldMainId"></param>
        /// <param name="pNewMainId"></param>
        /// <param name="pOldMessageId"></param>
        /// <param name="pNewMessageId"></param>
        /// <param name="pOldEnabled"></param>
        /// <param name="pNewEnabled"></param>
        /// <returns></returns>
        internal GigaTouchGlobal.RetCodes ChangeBatteryPromo(StateMachineObjectDefinition pObject, int pBatteryPromoIndex, int pOldMainId, int pNewMainId,
                                                                int pOldMessageId, int pNewMessageId, bool pOldEnabled, bool pNewEnabled)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            if (previews != null)
            {
                for (int i = 0; i < previews.Count; i++)
                {
                    // Only pages that report a battery promo get the change for the promo at the
                    // given index.
                    if (previews[i].PageHasBatteryPromo)
                    {
                        result = previews[i].ChangeBatteryPromo(pObject, pBatteryPromoIndex, pOldMainId, pNewMainId, pOldMessageId, pNewMessageId, pOldEnabled, pNewEnabled);
                    }

                    if (result != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                }
            }

            GigaTouchGlobal.EndWaiting();

            return result;
        }

        /// <summary>
        /// Closes the animations in each preview in order, stopping at the first failure, without
        /// showing or ending a wait indicator.
        /// </summary>
        internal GigaTouchGlobal.RetCodes CloseAnimations()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            if (this.previews != null)
            {
                for (int i = 0; i < this.previews.Count; i++)
                {
                    result = this.previews[i].CloseAnimations();
                    if (result != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reloads the animations in each preview, stopping at the first failure.
        /// </summary>
        internal GigaTouchGlobal.RetCodes ReloadAnimations()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            if (this.previews != null)
            {
                for (int i = 0; i < this.previews.Count; i++)
                {
                    result = this.previews[i].ReloadAnimations();
                    if (result != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reloads the messages in each preview, stopping at the first failure.
        /// </summary>
        internal GigaTouchGlobal.RetCodes ReloadMessages()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            if (this.previews != null)
            {
                for (int i = 0; i < this.previews.Count; i++)
                {
                    result = this.previews[i].ReloadMessages();
                    if (result != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                }
            }

            return result;
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Disposes the designer components, which hold flowManager, and then lets the base class
        /// dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout: a panel that fills the control and auto-scrolls, whose
        /// client area is laid out by a vertical, non-wrapping flow manager that centers the
        /// previews with 10-pixel gaps and 20-pixel top and bottom margins. The 225x500 design size
        /// is the panel size the zoom is computed from until docking resizes it, and the Resize
        /// handler attached here drives the rebuilds at a new zoom.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.flowManager = new Infragistics.Win.Misc.UltraFlowLayoutManager(this.components);
            this.grpPreviewSpace = new Infragistics.Win.Misc.UltraPanel();
            ((System.ComponentModel.ISupportInitialize)(this.flowManager)).BeginInit();
            this.grpPreviewSpace.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowManager
            // 
            this.flowManager.ContainerControl = this.grpPreviewSpace.ClientArea;
            this.flowManager.HorizontalAlignment = Infragistics.Win.Layout.DefaultableFlowLayoutAlignment.Center;
            this.flowManager.HorizontalGap = 0;
            this.flowManager.Margins.Bottom = 20;
            this.flowManager.Margins.Top = 20;
            this.flowManager.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.flowManager.VerticalAlignment = Infragistics.Win.Layout.DefaultableFlowLayoutAlignment.Center;
            this.flowManager.VerticalGap = 10;
            this.flowManager.WrapItems = false;
            // 
            // grpPreviewSpace
            // 
            appearance1.BackColor = System.Drawing.Color.Transparent;
            this.grpPreviewSpace.Appearance = appearance1;
            this.grpPreviewSpace.AutoScroll = true;
            this.grpPreviewSpace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpPreviewSpace.Location = new System.Drawing.Point(0, 0);
            this.grpPreviewSpace.Name = "grpPreviewSpace";
            this.grpPreviewSpace.Size = new System.Drawing.Size(225, 500);
            this.grpPreviewSpace.TabIndex = 2;
            // 
            // ScreenList
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = global::GigaTouch.Properties.Resources.ListBack;
            this.Controls.Add(this.grpPreviewSpace);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ScreenList";
            this.Size = new System.Drawing.Size(225, 500);
            this.Resize += new System.EventHandler(this.ScreenList_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.flowManager)).EndInit();
            this.grpPreviewSpace.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
