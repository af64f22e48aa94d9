/*
 * Drives the ribbon of the MMI editor form: selecting a ribbon tab saves and removes the current
 * editor, creates the new tab's editor on first use, binds it to the last selected screen, docks
 * it and then shows only the ribbon groups that belong to it. Tool clicks and dropdown closeups
 * are looked up by tool key in the shared commands table and routed to the delegates stored there.
 * The three event handlers ignore input while initializing is set, turn any exception into a
 * return code with WriteException, and, for codes they count as real failures, show one popup
 * built from errorMessages and then reset that list to null. ChooseToolbar ties the parts
 * together: it sets group visibility from the editor type and the selected object, then copies
 * each command's Visible and Enabled state onto the tools of the visible groups.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.Text;

using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.WindowsAPICodePack;
using Microsoft.WindowsAPICodePack.Taskbar;

using GigaTouch.Editors;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.GTGlobal;
using GigaTouch.Localization;

namespace GigaTouch.Editors
{
    public partial class frmMMIEdit : frmGenericEdit
    {
        #region Private Methods

        /// <summary>
        /// Returns Ok, or the code WriteException gives for an exception, which ends the remaining
        /// assignments at that point. A null pObj hides every object-specific Screens group. Tab
        /// selection passes null, so after switching to Screens only its four general groups are
        /// shown until an object is chosen.
        /// </summary>
        private GigaTouchGlobal.RetCodes ChooseToolbar(GigaTouchGlobal.EditorType pEditorType, StateMachineObjectDefinition pObj)
        {
            // Timestamped trace of the requested editor type and the object, or "no obj" when pObj
            // is null.
            System.Diagnostics.Trace.WriteLine(DateTime.Now.ToLongTimeString() + " ChooseToolbar " + pEditorType.ToString() + " " + ((pObj != null) ? pObj.ToString() : "no obj"));
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // Each general group is visible only when pEditorType matches its editor.
                // Switching editors therefore hides the groups of the editor that was shown
                // before.
                ultraToolbarsManager1.Ribbon.Tabs["tabName_Screens"].Groups["tabName_ScreensgrpName_Language"].Visible = (pEditorType == GigaTouchGlobal.EditorType.Screens);
                ultraToolbarsManager1.Ribbon.Tabs["tabName_Screens"].Groups["tabName_ScreensgrpName_EditedPackage"].Visible = (pEditorType == GigaTouchGlobal.EditorType.Screens);
                ultraToolbarsManager1.Ribbon.Tabs["tabName_Screens"].Groups["grpName_ScreenEditor"].Visible = (pEditorType == GigaTouchGlobal.EditorType.Screens);
                ultraToolbarsManager1.Ribbon.Tabs["tabName_Screens"].Groups["grpName_Screens"].Visible = (pEditorType == GigaTouchGlobal.EditorType.Screens);
                // These groups compare pObj.Type with different values, so at most one is shown.
                // For a Button object, grpName_Button is the only one of them that becomes
                // visible. All of them stay hidden for other editors, because those callers pass
                // null.
                ultraToolbarsManager1.Ribbon.Tabs["tabName_Screens"].Groups["grpName_AnimationBox"].Visible = ((pObj != null) && (pObj.Type == GigaTouchGlobal.PreviewableScreenObject.AnimationBox));
                ultraToolbarsManager1.Ribbon.Tabs["tabName_Screens"].Groups["grpName_Background"].Visible = ((pObj != null) && (pObj.Type == GigaTouchGlobal.PreviewableScreenObject.ScreenBackground));
                ultraToolbarsManager1.Ribbon.Tabs["tabName_Screens"].Groups["grpName_Button"].Visible = ((pObj != null) && (pObj.Type == GigaTouchGlobal.PreviewableScreenObject.Button));
                ultraToolbarsManager1.Ribbon.Tabs["tabName_Screens"].Groups["grpName_Label"].Visible = ((pObj != null) && (pObj.Type == GigaTouchGlobal.PreviewableScreenObject.Label));
                ultraToolbarsManager1.Ribbon.Tabs["tabName_Screens"].Groups["grpName_PictureBox"].Visible = ((pObj != null) && (pObj.Type == GigaTouchGlobal.PreviewableScreenObject.PictureBox));
                ultraToolbarsManager1.Ribbon.Tabs["tabName_Screens"].Groups["grpName_QRCodeBox"].Visible = ((pObj != null) && (pObj.Type == GigaTouchGlobal.PreviewableScreenObject.QRCodeBox));
                ultraToolbarsManager1.Ribbon.Tabs["tabName_Screens"].Groups["grpName_Progressbar"].Visible = ((pObj != null) && (pObj.Type == GigaTouchGlobal.PreviewableScreenObject.ProgressBar));
                ultraToolbarsManager1.Ribbon.Tabs["tabName_Screens"].Groups["grpName_Slider"].Visible = ((pObj != null) && (pObj.Type == GigaTouchGlobal.PreviewableScreenObject.Slider));
                ultraToolbarsManager1.Ribbon.Tabs["tabName_Screens"].Groups["grpName_Selection"].Visible = ((pObj != null) && (pObj.Type == GigaTouchGlobal.PreviewableScreenObject.SelectionButton));
                ultraToolbarsManager1.Ribbon.Tabs["tabName_Screens"].Groups["grpName_InputBox"].Visible = ((pObj != null) && (pObj.Type == GigaTouchGlobal.PreviewableScreenObject.InputBox));
                ultraToolbarsManager1.Ribbon.Tabs["tabName_Screens"].Groups["grpName_LabelChar"].Visible = ((pObj != null) && (pObj.Type == GigaTouchGlobal.PreviewableScreenObject.LabelChar));
                ultraToolbarsManager1.Ribbon.Tabs["tabName_Screens"].Groups["grpName_DateTime"].Visible = ((pObj != null) && (pObj.Type == GigaTouchGlobal.PreviewableScreenObject.DateTime));

                // The Messages groups follow the same rule: visible only when pEditorType is
                // Messages.
                ultraToolbarsManager1.Ribbon.Tabs["tabName_Messages"].Groups["tabName_MessagesgrpName_Language"].Visible = (pEditorType == GigaTouchGlobal.EditorType.Messages);
                ultraToolbarsManager1.Ribbon.Tabs["tabName_Messages"].Groups["grpName_Messages_View"].Visible = (pEditorType == GigaTouchGlobal.EditorType.Messages);
                ultraToolbarsManager1.Ribbon.Tabs["tabName_Messages"].Groups["grpName_Messages_Manage"].Visible = (pEditorType == GigaTouchGlobal.EditorType.Messages);
                ultraToolbarsManager1.Ribbon.Tabs["tabName_Messages"].Groups["tabName_MessagesgrpName_EditedPackage"].Visible = (pEditorType == GigaTouchGlobal.EditorType.Messages);
                // The Selections groups are touched only when the current package has selections.
                // Otherwise their visibility is left as it was before this call.
                if (GigaTouchGlobal.CurrentPackage.MMI.HasSelections)
                {
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Selections"].Groups["tabName_SelectionsgrpName_Language"].Visible = (pEditorType == GigaTouchGlobal.EditorType.Selections);
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Selections"].Groups["grpName_Selections_View"].Visible = (pEditorType == GigaTouchGlobal.EditorType.Selections);
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Selections"].Groups["grpName_Selections_Edit"].Visible = (pEditorType == GigaTouchGlobal.EditorType.Selections);
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Selections"].Groups["tabName_SelectionsgrpName_EditedPackage"].Visible = (pEditorType == GigaTouchGlobal.EditorType.Selections);
                }
                // The same guard applies to the battery promo groups: without battery promos in
                // the package, their visibility is not changed here.
                if (GigaTouchGlobal.CurrentPackage.MMI.HasBatteryPromos)
                {
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_BatteryPromos"].Groups["tabName_BatteryPromosgrpName_Language"].Visible = (pEditorType == GigaTouchGlobal.EditorType.BatteryPromos);
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_BatteryPromos"].Groups["grpName_BatteryPromos_View"].Visible = (pEditorType == GigaTouchGlobal.EditorType.BatteryPromos);
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_BatteryPromos"].Groups["grpName_BatteryPromos_Edit"].Visible = (pEditorType == GigaTouchGlobal.EditorType.BatteryPromos);
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_BatteryPromos"].Groups["tabName_BatteryPromosgrpName_EditedPackage"].Visible = (pEditorType == GigaTouchGlobal.EditorType.BatteryPromos);
                }
                // Images, Animations, Settings and SuperUser groups are shown only for their own
                // editor type, with no package guard.
                ultraToolbarsManager1.Ribbon.Tabs["tabName_Images"].Groups["grpName_Images_View"].Visible = (pEditorType == GigaTouchGlobal.EditorType.Images);
                ultraToolbarsManager1.Ribbon.Tabs["tabName_Images"].Groups["grpName_Images_Edit"].Visible = (pEditorType == GigaTouchGlobal.EditorType.Images);
                ultraToolbarsManager1.Ribbon.Tabs["tabName_Images"].Groups["tabName_ImagesgrpName_EditedPackage"].Visible = (pEditorType == GigaTouchGlobal.EditorType.Images);
                ultraToolbarsManager1.Ribbon.Tabs["tabName_Animations"].Groups["grpName_Animations_View"].Visible = (pEditorType == GigaTouchGlobal.EditorType.Animations);
                ultraToolbarsManager1.Ribbon.Tabs["tabName_Animations"].Groups["grpName_Animations_Edit"].Visible = (pEditorType == GigaTouchGlobal.EditorType.Animations);
                ultraToolbarsManager1.Ribbon.Tabs["tabName_Animations"].Groups["tabName_AnimationsgrpName_EditedPackage"].Visible = (pEditorType == GigaTouchGlobal.EditorType.Animations);
                ultraToolbarsManager1.Ribbon.Tabs["tabName_Settings"].Groups["tabName_SettingsgrpName_EditedPackage"].Visible = (pEditorType == GigaTouchGlobal.EditorType.Settings);
                ultraToolbarsManager1.Ribbon.Tabs["tabName_SuperUser"].Groups["grpName_LogicalChecks"].Visible = (pEditorType == GigaTouchGlobal.EditorType.SuperUser);

                // This runs before the loop below, which reads the commands table. Any change this
                // call makes to that table is therefore what gets copied onto the tools.
                SetSpecialCommandsEnabled(pEditorType, pObj);

                // *******************************************************************************************
                // *** FINALLY, SET THE ENABLED STATE OF ALL THE COMMANDS OF THE VISIBLE TABS ****************
                // *******************************************************************************************

                foreach (RibbonTab rt in ultraToolbarsManager1.Ribbon.Tabs)
                {
                    // Only tools in visible groups of visible tabs are refreshed. Tools in hidden
                    // groups keep their last state until a later call shows their group.
                    if (rt.Visible)
                    {
                        foreach (RibbonGroup rg in rt.Groups)
                        {
                            if (rg.Visible)
                            {
                                foreach (ToolBase t in rg.Tools)
                                {
                                    // The tool key is the index into commands. If commands[t.Key]
                                    // yields null, the dereference throws and the catch turns it
                                    // into an error code, so the tools after it are not refreshed.
                                    // SharedProps changes apply to every instance of a tool with
                                    // this key.
                                    t.SharedProps.Visible = commands[t.Key].Visible;
                                    t.SharedProps.Enabled = commands[t.Key].Enabled;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception x)
            {
                // The code is returned to the caller, which decides whether a popup is shown.
                rc = GigaTouchGlobal.WriteException(x);
            }
            return rc;
        }

        /// <summary>
        /// Ignored while initializing or when no tool is given. Option and ComboBox commands do
        /// nothing here; combo boxes act in AfterToolCloseup when their dropdown closes. Buttons
        /// run their ToolbarEventHandler, and check tools pick one of two delegates by their
        /// checked state. Control.Invoke runs the delegate synchronously on the form's thread and
        /// passes its exceptions back to this try block. Because of that, only an exception changes
        /// rc here.
        /// </summary>
        public override void ultraToolbarsManager1_ToolClick(object sender, ToolClickEventArgs e)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            GigaTouch.GTGlobal.CommandStructure cs = null;

            try
            {
                if ((initializing == false) && (e.Tool != null))
                {
                    // A key with no command entry gives cs == null when the indexer returns null,
                    // and then the click is ignored.
                    cs = commands[e.Tool.Key];
                    if (cs != null)
                    {
                        switch (cs.Tool)
                        {
                            case GigaTouch.GTGlobal.CommandStructure.ToolType.Option:
                            case GigaTouch.GTGlobal.CommandStructure.ToolType.ComboBox:
                                // Nothing to do, value assignments are done within the chosen editor
                                break;
                            case GigaTouch.GTGlobal.CommandStructure.ToolType.Button:
                                Invoke(cs.ToolbarEventHandler);
                                break;
                            case GigaTouch.GTGlobal.CommandStructure.ToolType.CheckButton:
                            case GigaTouch.GTGlobal.CommandStructure.ToolType.CheckBox:
                                // A tool read as checked runs ToolbarEventHandler; a cleared tool
                                // runs PressedToolbarEventHandler. This lets one check command
                                // have separate actions for switching on and switching off.
                                if ((e.Tool as StateButtonTool).Checked == true)
                                {
                                    Invoke(cs.ToolbarEventHandler);
                                }
                                else
                                {
                                    Invoke(cs.PressedToolbarEventHandler);
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception x)
            {
                rc = GigaTouchGlobal.WriteException(x);
            }
            // Ok and Allow are silent, and the codes listed next are treated as already handled or
            // as no failure, so no popup appears. Any other code, such as one WriteException
            // returns outside both lists, reaches the default branch and shows a popup titled with
            // the localized tool key.
            switch (rc)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.Allow:
                    break;
                case GigaTouchGlobal.RetCodes.Deny:
                case GigaTouchGlobal.RetCodes.SaveUnnecessary:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.TestNotPassed:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                case GigaTouchGlobal.RetCodes.FailButTraced:
                case GigaTouchGlobal.RetCodes.MMITooLarge:
                    // these are NO REAL failures
                    break;
                default:
                    // If earlier code already queued messages in errorMessages, those are shown as
                    // they are and the generic problem/solution pair is not added.
                    if ((errorMessages == null) || (errorMessages.Count == 0))
                    {
                        if (errorMessages == null)
                            errorMessages = new List<string>();
                        // Two lines are built from rc: the problem text from RetCodesToString and
                        // the solution text from RetCodesToSolution, followed by a newline.
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(rc));
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(rc) + Environment.NewLine);
                    }
                    rc = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString(e.Tool.Key), errorMessages, true);
                    rc = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    // The list is cleared after showing it, so the next failure starts from an
                    // empty list and the messages are not shown again.
                    errorMessages = null;
                    break;
            }
        }


        /// <summary>
        /// Switching tabs first saves the outgoing tab through SaveModificationOf(selectedTabKey).
        /// Only when that returns Ok is the old editor removed and the new key recorded. Unlike the
        /// tool handlers, every code other than Ok, including codes such as OperationCancelled,
        /// leads to the popup at the end. When the save step is not Ok, the old editor stays in
        /// place and no new editor is loaded.
        /// </summary>
        public override void ultraToolbarsManager1_AfterRibbonTabSelected(object sender, RibbonTabEventArgs e)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if ((initializing == false) && (e.Tab != null))
                {
                    rc = SaveModificationOf(selectedTabKey);
                    if (rc == GigaTouchGlobal.RetCodes.Ok)
                    {
                        RemoveEditor(selectedTabKey);
                        // The key is recorded before the new editor loads, so the next tab switch
                        // saves and removes this tab's editor even if loading below fails.
                        selectedTabKey = e.Tab.Key;

                        // Every case follows the same order. It suspends redraw of the screen
                        // list, sets the preview split (expanded for Screens, Messages,
                        // Selections, BatteryPromos, Animations and Images; collapsed for Settings
                        // and SuperUser), pumps messages, resumes redraw, and creates the editor
                        // on first use. It then binds the editor, docks it with AddEditor, records
                        // shownEditor and calls ChooseToolbar. A tab key with no case leaves no
                        // editor docked, because the old one was already removed.
                        switch (e.Tab.Key)
                        {
                            case "tabName_Screens":
                                if (scrList != null)
                                {
                                    scrList.SuspendRedraw = true;
                                }
                                splitPreviews.Collapsed = false;
                                // DoEvents processes pending messages, so the layout change from
                                // the split runs while scrList redraw is suspended.
                                Application.DoEvents();
                                if (scrList != null)
                                {
                                    scrList.SuspendRedraw = false;
                                }
                                if (scrEditor == null)
                                {
                                    // Editors live in fields and are created only once. A failed
                                    // load leaves rc not Ok, so the docking and toolbar steps are
                                    // skipped and the popup reports the code.
                                    rc = LoadScreensEditor();
                                }
                                if (rc == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    rc = AddEditor(scrEditor);
                                    shownEditor = GigaTouchGlobal.EditorType.Screens;
                                }
                                if (rc == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    rc = ChooseToolbar(GigaTouchGlobal.EditorType.Screens, null);
                                }
                                // On the first Screens activation after initialization,
                                // justInitialized is true. SetScreen is then skipped and the flag
                                // cleared, and every later activation reloads the active screen.
                                // For example, the first switch clears the flag without SetScreen,
                                // and the second switch calls SetScreen.
                                if (justInitialized == false)
                                {
                                    if (rc == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        // Screens takes its screen and variables from scrList's
                                        // active screen, while the other editors use
                                        // lastSelectedObject.ScreenId and lastScreenVariableSet.
                                        scrEditor.SetScreen(scrList.ActiveScreenId, scrList.ActiveScreenVariables, true);
                                    }
                                }
                                else
                                {
                                    justInitialized = false;
                                }
                                break;
                            case "tabName_Messages":
                                if (scrList != null)
                                {
                                    scrList.SuspendRedraw = true;
                                }
                                splitPreviews.Collapsed = false;
                                Application.DoEvents();
                                if (scrList != null)
                                {
                                    scrList.SuspendRedraw = false;
                                }
                                if (msgEditor == null)
                                {
                                    rc = LoadMessagesEditor();
                                }
                                if (rc == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    // SetScreen runs on every activation, including right after
                                    // LoadMessagesEditor has already called it. AddEditor's result
                                    // then replaces this code in rc, so the ChooseToolbar step
                                    // depends on AddEditor.
                                    rc = msgEditor.SetScreen(lastSelectedObject.ScreenId, lastScreenVariableSet, true);
                                    // Grouping of the messages editor is re-applied from the
                                    // checked state of the cmdName_MessageGroup tool each time the
                                    // tab is shown.
                                    if ((ultraToolbarsManager1.Tools["cmdName_MessageGroup"] as StateButtonTool).Checked == true)
                                    {
                                        msgEditor.Group(true);
                                    }
                                    rc = AddEditor(msgEditor);
                                    shownEditor = GigaTouchGlobal.EditorType.Messages;
                                }
                                if (rc == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    rc = ChooseToolbar(GigaTouchGlobal.EditorType.Messages, null);
                                }
                                break;
                            case "tabName_Selections":
                                if (scrList != null)
                                {
                                    scrList.SuspendRedraw = true;
                                }
                                splitPreviews.Collapsed = false;
                                Application.DoEvents();
                                if (scrList != null)
                                {
                                    scrList.SuspendRedraw = false;
                                }
                                if (selEditor == null)
                                {
                                    rc = LoadSelectionsEditor();
                                }
                                if (rc == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    // Memory maps are rebuilt on every activation of Selections,
                                    // before docking. No SetScreen call is made for this editor
                                    // here.
                                    selEditor.InitMemoryMaps();
                                }
                                if (rc == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    rc = AddEditor(selEditor);
                                    shownEditor = GigaTouchGlobal.EditorType.Selections;
                                }
                                if (rc == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    rc = ChooseToolbar(GigaTouchGlobal.EditorType.Selections, null);
                                }
                                break;
                            case "tabName_BatteryPromos":
                                if (scrList != null)
                                {
                                    scrList.SuspendRedraw = true;
                                }
                                splitPreviews.Collapsed = false;
                                Application.DoEvents();
                                if (scrList != null)
                                {
                                    scrList.SuspendRedraw = false;
                                }
                                if (bprEditor == null)
                                {
                                    rc = LoadBatteryPromosEditor();
                                }
                                if (rc == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    // Battery promos are docked without a SetScreen or memory map
                                    // step.
                                    rc = AddEditor(bprEditor);
                                    shownEditor = GigaTouchGlobal.EditorType.BatteryPromos;
                                }
                                if (rc == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    rc = ChooseToolbar(GigaTouchGlobal.EditorType.BatteryPromos, null);
                                }
                                break;
                            case "tabName_Settings":
                                if (scrList != null)
                                {
                                    scrList.SuspendRedraw = true;
                                }
                                splitPreviews.Collapsed = true;
                                Application.DoEvents();
                                if (scrList != null)
                                {
                                    scrList.SuspendRedraw = false;
                                }
                                if (setEditor == null)
                                {
                                    rc = LoadSettingsEditor();
                                }
                                if (rc == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    // InitMemoryMaps runs only when SetScreen succeeds, but
                                    // AddEditor runs regardless. Its code alone decides whether
                                    // ChooseToolbar follows.
                                    rc = setEditor.SetScreen(lastSelectedObject.ScreenId, lastScreenVariableSet, true);
                                    if (rc == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        setEditor.InitMemoryMaps();
                                    }
                                    rc = AddEditor(setEditor);
                                    shownEditor = GigaTouchGlobal.EditorType.Settings;
                                }
                                if (rc == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    rc = ChooseToolbar(GigaTouchGlobal.EditorType.Settings, null);
                                }
                                break;

                            case "tabName_Animations":
                                if (scrList != null)
                                {
                                    scrList.SuspendRedraw = true;
                                }
                                splitPreviews.Collapsed = false;
                                Application.DoEvents();
                                if (scrList != null)
                                {
                                    scrList.SuspendRedraw = false;
                                }
                                if (aniEditor == null)
                                {
                                    rc = LoadAnimationsEditor();
                                }
                                if (rc == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    // Here AddEditor runs only after SetScreen succeeds, while
                                    // shownEditor is set to Animations even when it does not.
                                    rc = aniEditor.SetScreen(lastSelectedObject.ScreenId, lastScreenVariableSet, true);
                                    if (rc == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        aniEditor.InitMemoryMaps();
                                    }
                                    if (rc == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        rc = AddEditor(aniEditor);
                                    }
                                    shownEditor = GigaTouchGlobal.EditorType.Animations;
                                }
                                if (rc == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    rc = ChooseToolbar(GigaTouchGlobal.EditorType.Animations, null);
                                }
                                break;
                            case "tabName_Images":
                                if (scrList != null)
                                {
                                    scrList.SuspendRedraw = true;
                                }
                                splitPreviews.Collapsed = false;
                                Application.DoEvents();
                                if (scrList != null)
                                {
                                    scrList.SuspendRedraw = false;
                                }
                                if (picEditor == null)
                                {
                                    rc = LoadPicturesEditor();
                                }
                                if (rc == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    // Images follow the same sequence as Animations: bind, init
                                    // memory maps, then dock, each step gated on the one before.
                                    rc = picEditor.SetScreen(lastSelectedObject.ScreenId, lastScreenVariableSet, true);
                                    if (rc == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        picEditor.InitMemoryMaps();
                                    }
                                    if (rc == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        rc = AddEditor(picEditor);
                                    }
                                    shownEditor = GigaTouchGlobal.EditorType.Images;
                                }
                                if (rc == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    rc = ChooseToolbar(GigaTouchGlobal.EditorType.Images, null);
                                }
                                break;
                            case "tabName_SuperUser":
                                if (scrList != null)
                                {
                                    scrList.SuspendRedraw = true;
                                }
                                splitPreviews.Collapsed = true;
                                Application.DoEvents();
                                if (scrList != null)
                                {
                                    scrList.SuspendRedraw = false;
                                }
                                if (supEditor == null)
                                {
                                    rc = LoadSuperUserEditor();
                                }
                                if (rc == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    // SuperUser gets no memory map step. AddEditor's code replaces
                                    // SetScreen's before the toolbar check.
                                    rc = supEditor.SetScreen(lastSelectedObject.ScreenId, lastScreenVariableSet, true);
                                    rc = AddEditor(supEditor);
                                    shownEditor = GigaTouchGlobal.EditorType.SuperUser;
                                }
                                if (rc == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    rc = ChooseToolbar(GigaTouchGlobal.EditorType.SuperUser, null);
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception x)
            {
                rc = GigaTouchGlobal.WriteException(x);
            }
            // Any code other than Ok gets the problem/solution pair appended, even when
            // errorMessages already holds entries, and then a popup titled with the new tab's
            // localized key.
            if (rc != GigaTouchGlobal.RetCodes.Ok)
            {
                if (errorMessages == null)
                    errorMessages = new List<string>();
                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(rc));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(rc) + Environment.NewLine);
                rc = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString(e.Tab.Key), errorMessages, true);
                rc = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                // The list is reset after the popup, so messages do not carry over into the next
                // failure report.
                errorMessages = null;
            }
        }

        /// <summary>
        /// Only ComboBox commands act here: their ToolbarEventHandler runs once the dropdown
        /// closes, after the user has made a choice. Clicks on other tool types are handled in
        /// ToolClick. Failures are reported with the same rules as ToolClick, titled with the
        /// tool's localized key.
        /// </summary>
        public override void ultraToolbarsManager1_AfterToolCloseup(object sender, ToolDropdownEventArgs e)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            GigaTouch.GTGlobal.CommandStructure cs = null;

            try
            {
                if ((initializing == false) && (e.Tool != null))
                {
                    // Same lookup as in ToolClick: a null entry means the closeup is ignored.
                    cs = commands[e.Tool.Key];
                    if (cs != null)
                    {
                        switch (cs.Tool)
                        {
                            case GigaTouch.GTGlobal.CommandStructure.ToolType.Button:
                            case GigaTouch.GTGlobal.CommandStructure.ToolType.CheckButton:
                            case GigaTouch.GTGlobal.CommandStructure.ToolType.CheckBox:
                            case GigaTouch.GTGlobal.CommandStructure.ToolType.Option:
                                break;
                            case GigaTouch.GTGlobal.CommandStructure.ToolType.ComboBox:
                                Invoke(cs.ToolbarEventHandler);
                                break;
                        }
                    }
                }
            }
            catch (Exception x)
            {
                rc = GigaTouchGlobal.WriteException(x);
            }
            switch (rc)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.Allow:
                    break;
                case GigaTouchGlobal.RetCodes.Deny:
                case GigaTouchGlobal.RetCodes.SaveUnnecessary:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.TestNotPassed:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                case GigaTouchGlobal.RetCodes.FailButTraced:
                case GigaTouchGlobal.RetCodes.MMITooLarge:
                    // these are NO REAL failures
                    break;
                default:
                    if ((errorMessages == null) || (errorMessages.Count == 0))
                    {
                        if (errorMessages == null)
                            errorMessages = new List<string>();
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(rc));
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(rc) + Environment.NewLine);
                    }
                    rc = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString(e.Tool.Key), errorMessages, true);
                    rc = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Creates the messages editor, subscribes the form to its value-change, group, ungroup and
        /// row right-click events, and then initializes it. When Init fails, the field is set back
        /// to null, so the next activation of the Messages tab tries to create it again. On success
        /// the editor fills its host and is bound to the last selected screen and variable set. The
        /// return value is Init's code on failure, otherwise SetScreen's code. There is no catch
        /// here, so exceptions reach the caller; in AfterRibbonTabSelected they land in its catch.
        /// </summary>
        private GigaTouchGlobal.RetCodes LoadMessagesEditor()
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            msgEditor = new editorMessages();
            msgEditor.EditorObjectValueChanged += new EventHandler<EditorObjectValueChangedEventArgs>(EditorObjectValueChanged);
            msgEditor.RequestGroup += new EventHandler<EventArgs>(msgEditor_RequestGroup);
            msgEditor.RequestUngroup += new EventHandler<EventArgs>(msgEditor_RequestUngroup);
            msgEditor.EditorRowRightClick += new EventHandler<EditorRowRightClickedEventArgs>(EditorRow_RightClick);
            rc = msgEditor.Init();
            if (rc != GigaTouchGlobal.RetCodes.Ok)
            {
                msgEditor = null;
            }
            else
            {
                // Fill docking makes the editor take the whole client area of the control it is
                // added to by AddEditor.
                msgEditor.Dock = DockStyle.Fill;
                rc = msgEditor.SetScreen(lastSelectedObject.ScreenId, lastScreenVariableSet, true);
            }
            return rc;
        }

        #endregion
    }
}
