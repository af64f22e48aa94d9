/*
 * Builds the editor form's ribbon from nothing once the base setup has returned Ok. It first
 * clears the manager's tabs and tools. It then adds the tabs, then the groups on each tab, then a
 * tool for each command of a handled type, and last places those tools by key into groups and into
 * the application menu. The steps must run in that order, because groups are found by tab key and
 * placements by group key and tool key. The selections and battery-promos tabs, and everything on
 * them, hang on the current package's HasSelections and HasBatteryPromos flags, which are checked
 * again at each step.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinListView;

using GigaTouch.Editors;
using GigaTouch.GTGlobal;

namespace GigaTouch.Editors
{
    public partial class frmMMIEdit : frmGenericEdit
    {
        #region Toolbar & Menu
        //============================================================================
        private GigaTouchGlobal.RetCodes InitToolbarMenu()
        //============================================================================
        {
            // A timestamped trace line marks each time the ribbon is built.
            Trace.WriteLine(DateTime.Now.ToLongTimeString() + " InitToolbarMenu");

            // Starts at Ok. It is replaced by the base result and, on an exception, by the result
            // of WriteException.
            GigaTouchGlobal.RetCodes r = GigaTouchGlobal.RetCodes.Ok;

            // One handler covers everything from the base call to the last menu placement. An
            // exception at any step stops the build there. The tabs, groups and tools added before
            // that point stay on the manager, because nothing in the catch removes them.
            try
            {
                // baseInitToolbarMenu runs before anything else here. If it returns anything but
                // Ok, the ribbon is left as it is and that code is returned. If it returns Ok, the
                // two Clear calls below wipe whatever it put on the ribbon tabs or into Tools, so
                // only its effects outside those two collections survive.
                r = baseInitToolbarMenu();

                if (r == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Scratch references reused for each tab, group and tool created below. Each
                    // Add hands the object to the manager, so reassigning these variables removes
                    // nothing already added.
                    RibbonTab ribbonTab = null;
                    // Each scratch variable is overwritten before it is read. After the build only
                    // its last value is left, and nothing reads it once the method ends.
                    RibbonGroup ribbonGroup = null;

                    // There is one scratch variable per tool kind. For each command the switch
                    // assigns at most one of them and leaves the other two untouched.
                    ButtonTool buttonTool = null;
                    ComboBoxTool comboBoxTool = null;
                    StateButtonTool stateButtonTool = null;

                    // remove existing
                    this.ultraToolbarsManager1.Ribbon.Tabs.Clear();
                    // Clearing tabs and tools first lets this method run again on a form that
                    // already has a ribbon. Without it, the tabs, groups and tools added below
                    // would meet keys that are already in use.
                    this.ultraToolbarsManager1.Tools.Clear();

                    // add ribbon tabs
                    ribbonTab = new RibbonTab(tabName_Screens);
                    // Tabs appear in the order they are added here. The two conditional tabs leave
                    // no gap when skipped.
                    this.ultraToolbarsManager1.Ribbon.Tabs.Add(ribbonTab);

                    // Messages always goes second, right after Screens, whatever the package flags
                    // say.
                    ribbonTab = new RibbonTab(tabName_Messages);
                    this.ultraToolbarsManager1.Ribbon.Tabs.Add(ribbonTab);

                    ribbonTab = new RibbonTab(tabName_Selections);
                    // The tab object is always created but is added only when the package has
                    // selections. Every later use of Tabs[tabName_Selections] sits behind the same
                    // HasSelections check, because without the tab that lookup has nothing to
                    // find. Keep any new code for this tab inside that check.
                    if (GigaTouchGlobal.CurrentPackage.MMI.HasSelections) this.ultraToolbarsManager1.Ribbon.Tabs.Add(ribbonTab);

                    ribbonTab = new RibbonTab(tabName_BatteryPromos);
                    // Same rule as the selections tab, keyed on HasBatteryPromos. Every later
                    // lookup of Tabs[tabName_BatteryPromos] must stay behind this condition.
                    if (GigaTouchGlobal.CurrentPackage.MMI.HasBatteryPromos) this.ultraToolbarsManager1.Ribbon.Tabs.Add(ribbonTab);


                    // Images, Animations, Settings and SuperUser follow with no condition. A
                    // package with neither flag set shows six tabs: Screens, Messages, Images,
                    // Animations, Settings and SuperUser. With both flags set it shows eight, with
                    // Selections and BatteryPromos between Messages and Images.
                    ribbonTab = new RibbonTab(tabName_Images);
                    this.ultraToolbarsManager1.Ribbon.Tabs.Add(ribbonTab);

                    // Animations has no language group and holds only edited-package, view and
                    // edit.
                    ribbonTab = new RibbonTab(tabName_Animations);
                    this.ultraToolbarsManager1.Ribbon.Tabs.Add(ribbonTab);

                    // Settings gets only its edited-package group further down, so it holds just
                    // the five package tools.
                    ribbonTab = new RibbonTab(tabName_Settings);
                    this.ultraToolbarsManager1.Ribbon.Tabs.Add(ribbonTab);

                    // SuperUser is the last tab and, unlike every other tab, gets no
                    // edited-package group. Its only group is logical checks, which is added under
                    // the settings heading further down.
                    ribbonTab = new RibbonTab(tabName_SuperUser);
                    this.ultraToolbarsManager1.Ribbon.Tabs.Add(ribbonTab);


                    // add ribbon groups




                    // overall
                    ribbonGroup = new RibbonGroup(tabName_Screens + grpName_EditedPackage);
                    // Groups that every tab has, such as edited-package and language, take the tab
                    // name as a key prefix. That keeps Screens + EditedPackage and Messages +
                    // EditedPackage as distinct keys. The lookups further down must build the key
                    // the same way or they will not find the group.
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    // The edited-package group goes onto each tab before any other group, so on
                    // every tab it comes first in the group order and holds the same five tools.
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups.Add(ribbonGroup);

                    // This group's key is the messages tab name joined to the group name. It
                    // shares its group-name part with the screens group above, yet the key stays
                    // distinct.
                    ribbonGroup = new RibbonGroup(tabName_Messages + grpName_EditedPackage);
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Messages].Groups.Add(ribbonGroup);

                    ribbonGroup = new RibbonGroup(tabName_Selections + grpName_EditedPackage);
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    // The group is created whether or not the tab exists. It is added only under
                    // the same HasSelections check that added the tab.
                    if (GigaTouchGlobal.CurrentPackage.MMI.HasSelections) this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Selections].Groups.Add(ribbonGroup);

                    ribbonGroup = new RibbonGroup(tabName_BatteryPromos + grpName_EditedPackage);
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    // As with selections, the group is added only when HasBatteryPromos put the
                    // tab on the ribbon.
                    if (GigaTouchGlobal.CurrentPackage.MMI.HasBatteryPromos) this.ultraToolbarsManager1.Ribbon.Tabs[tabName_BatteryPromos].Groups.Add(ribbonGroup);

                    // Images gets the prefixed edited-package group like the tabs before it. Its
                    // only other groups are view and edit, with no language group.
                    ribbonGroup = new RibbonGroup(tabName_Images + grpName_EditedPackage);
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Images].Groups.Add(ribbonGroup);

                    ribbonGroup = new RibbonGroup(tabName_Animations + grpName_EditedPackage);
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Animations].Groups.Add(ribbonGroup);

                    // The settings tab gets no other group, so the five edited-package tools are
                    // all it shows.
                    ribbonGroup = new RibbonGroup(tabName_Settings + grpName_EditedPackage);
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Settings].Groups.Add(ribbonGroup);

                    // screens
                    ribbonGroup = new RibbonGroup(tabName_Screens + grpName_Language);
                    // The language group follows the same tab-prefix rule as the edited-package
                    // group.
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    // The language group is added second on the screens tab, right after
                    // edited-package. It holds only the visualization-language tool.
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups.Add(ribbonGroup);

                    // Groups that exist only on the screens tab keep plain keys without a tab
                    // prefix. Their lookups below use the plain name.
                    ribbonGroup = new RibbonGroup(grpName_ScreenEditor);
                    // The screen editor group holds a single tool, the default dock configuration
                    // reload placed further down. Its plain key is the one used by that placement.
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups.Add(ribbonGroup);

                    // The screens group holds refresh and print, and it stays visible, unlike the
                    // per-control groups that follow.
                    ribbonGroup = new RibbonGroup(grpName_Screens);
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups.Add(ribbonGroup);

                    // Twelve per-control groups, from background through selection, are added to
                    // the screens tab. Each uses the same three steps of large size, hidden, then
                    // add.
                    ribbonGroup = new RibbonGroup(grpName_Background);
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    // The per-control groups on the screens tab start hidden. Nothing in this
                    // method makes them visible.
                    ribbonGroup.Visible = false;
                    // A hidden group still exists and keeps its tools. Code that later shows it
                    // can find it by this plain key, and its tools are already in place.
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups.Add(ribbonGroup);

                    // The button group is hidden at first and gets the largest set of tools on
                    // this tab, thirteen in all.
                    ribbonGroup = new RibbonGroup(grpName_Button);
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    ribbonGroup.Visible = false;
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups.Add(ribbonGroup);

                    // The picture box group is hidden at first. It later receives seven tools, the
                    // four per-language picture tools followed by brand, category and battery
                    // promo.
                    ribbonGroup = new RibbonGroup(grpName_PictureBox);
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    ribbonGroup.Visible = false;
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups.Add(ribbonGroup);

                    ribbonGroup = new RibbonGroup(grpName_QRCodeBox);
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    ribbonGroup.Visible = false;
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups.Add(ribbonGroup);

                    // The label group is hidden at first. It later gets four tools: message,
                    // category, battery promo and font.
                    ribbonGroup = new RibbonGroup(grpName_Label);
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    ribbonGroup.Visible = false;
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups.Add(ribbonGroup);

                    // The date-time, label-char and input-box groups each end up with a single
                    // font tool.
                    ribbonGroup = new RibbonGroup(grpName_DateTime);
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    ribbonGroup.Visible = false;
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups.Add(ribbonGroup);

                    ribbonGroup = new RibbonGroup(grpName_LabelChar);
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    ribbonGroup.Visible = false;
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups.Add(ribbonGroup);

                    ribbonGroup = new RibbonGroup(grpName_InputBox);
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    ribbonGroup.Visible = false;
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups.Add(ribbonGroup);

                    // The animation box group later holds only a change tool.
                    ribbonGroup = new RibbonGroup(grpName_AnimationBox);
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    ribbonGroup.Visible = false;
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups.Add(ribbonGroup);

                    // The progress bar group gets eight tools, four for the back image and four
                    // for the front.
                    ribbonGroup = new RibbonGroup(grpName_Progressbar);
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    ribbonGroup.Visible = false;
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups.Add(ribbonGroup);

                    // The slider group gets twelve tools, in four-tool runs for back, front and
                    // cursor.
                    ribbonGroup = new RibbonGroup(grpName_Slider);
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    ribbonGroup.Visible = false;
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups.Add(ribbonGroup);

                    // This selection group lives on the screens tab and uses a plain key. It has
                    // nothing to do with the selections tab, and it is created whether or not
                    // HasSelections is set.
                    ribbonGroup = new RibbonGroup(grpName_Selection);
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    ribbonGroup.Visible = false;
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups.Add(ribbonGroup);



                    // messages
                    ribbonGroup = new RibbonGroup(tabName_Messages + grpName_Language);
                    // The messages tab gets its groups in this order: edited-package (added
                    // earlier), language, view and manage. They appear on the tab in that order.
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Messages].Groups.Add(ribbonGroup);

                    // The messages view group holds the grouping and filtering tools. Images and
                    // animations repeat that pair in their own view groups.
                    ribbonGroup = new RibbonGroup(grpName_Messages_View);
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Messages].Groups.Add(ribbonGroup);

                    // The manage group holds message export and import. No other tab has a manage
                    // group.
                    ribbonGroup = new RibbonGroup(grpName_Messages_Manage);
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Messages].Groups.Add(ribbonGroup);



                    // selections
                    if (GigaTouchGlobal.CurrentPackage.MMI.HasSelections)
                    {
                        // With the flag set, the selections tab ends up with four groups:
                        // edited-package from earlier, then language, view and edit.
                        ribbonGroup = new RibbonGroup(tabName_Selections + grpName_Language);
                        ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                        this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Selections].Groups.Add(ribbonGroup);

                        // The selections view group later receives only the re-sort tool.
                        ribbonGroup = new RibbonGroup(grpName_Selections_View);
                        ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                        this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Selections].Groups.Add(ribbonGroup);

                        ribbonGroup = new RibbonGroup(grpName_Selections_Edit);
                        ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                        this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Selections].Groups.Add(ribbonGroup);
                    }

                    // battery promos
                    if (GigaTouchGlobal.CurrentPackage.MMI.HasBatteryPromos)
                    {
                        // With the flag set, the battery-promos tab also ends up with four groups:
                        // edited-package, language, view and edit.
                        ribbonGroup = new RibbonGroup(tabName_BatteryPromos + grpName_Language);
                        ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                        this.ultraToolbarsManager1.Ribbon.Tabs[tabName_BatteryPromos].Groups.Add(ribbonGroup);

                        ribbonGroup = new RibbonGroup(grpName_BatteryPromos_View);
                        ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                        this.ultraToolbarsManager1.Ribbon.Tabs[tabName_BatteryPromos].Groups.Add(ribbonGroup);

                        ribbonGroup = new RibbonGroup(grpName_BatteryPromos_Edit);
                        ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                        this.ultraToolbarsManager1.Ribbon.Tabs[tabName_BatteryPromos].Groups.Add(ribbonGroup);
                    }


                    // images
                    ribbonGroup = new RibbonGroup(grpName_Images_View);
                    // The images tab gets view and edit here. Together with edited-package that
                    // makes three groups, with no language group.
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Images].Groups.Add(ribbonGroup);

                    ribbonGroup = new RibbonGroup(grpName_Images_Edit);
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Images].Groups.Add(ribbonGroup);


                    // amimations
                    ribbonGroup = new RibbonGroup(grpName_Animations_View);
                    // The animations groups mirror the images ones, view then edit, but the edit
                    // group later gets only one tool.
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Animations].Groups.Add(ribbonGroup);

                    ribbonGroup = new RibbonGroup(grpName_Animations_Edit);
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Animations].Groups.Add(ribbonGroup);


                    // settings
                    ribbonGroup = new RibbonGroup(grpName_LogicalChecks);
                    // Although it sits under the settings heading, this group is added to the
                    // super-user tab, and it is that tab's only group. Its plain key is what the
                    // logical-checks placement looks up.
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_SuperUser].Groups.Add(ribbonGroup);


                    // add tools to the ribbon
                    if (commands != null)
                        foreach (GigaTouch.GTGlobal.CommandStructure stCurCommand in commands.Values)
                        {
                            // Only Button, CheckButton and ComboBox produce a tool. A command of
                            // any other type is skipped without notice, and an AddTool for its
                            // name below will not find it.
                            switch (stCurCommand.Tool)
                            {
                                // The case order does not matter, since each command matches at
                                // most one case. When commands is null the loop never runs and
                                // Tools stays empty after the Clear, so every placement below has
                                // no tool to look up.
                                case GigaTouch.GTGlobal.CommandStructure.ToolType.Button:

                                    // The tool key is the command's Name. Every AddTool placement
                                    // below refers to a tool by this key, so each cmdName_ value
                                    // used there must match the Name of a command of a handled
                                    // type.
                                    buttonTool = new ButtonTool(stCurCommand.Name);
                                    // Preferred and minimum size are both Large, so the button
                                    // keeps its large form when the ribbon gets narrow instead of
                                    // shrinking.
                                    buttonTool.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
                                    buttonTool.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
                                    // One icon serves both the small and the large appearance, so
                                    // the button looks the same at either size.
                                    buttonTool.SharedProps.AppearancesSmall.Appearance.Image = stCurCommand.Icon;
                                    buttonTool.SharedProps.AppearancesLarge.Appearance.Image = stCurCommand.Icon;
                                    buttonTool.SharedProps.Visible = stCurCommand.Visible;
                                    // The tool joins the manager only after its size, images and
                                    // visibility are set, so every ribbon instance placed later
                                    // starts from these values.
                                    ultraToolbarsManager1.Tools.Add(buttonTool);
                                    break;

                                // A CheckButton command becomes a StateButtonTool, which keeps a
                                // Checked flag that flips on each click.
                                case GigaTouch.GTGlobal.CommandStructure.ToolType.CheckButton:

                                    // The state button gets the same fixed Large size as the plain
                                    // button, so the two kinds line up in a group.
                                    stateButtonTool = new StateButtonTool(stCurCommand.Name);
                                    stateButtonTool.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
                                    stateButtonTool.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
                                    // PressedIcon shows while the tool is checked and Icon while
                                    // it is not, at both sizes.
                                    stateButtonTool.SharedProps.AppearancesSmall.PressedAppearance.Image = stCurCommand.PressedIcon;
                                    stateButtonTool.SharedProps.AppearancesSmall.Appearance.Image = stCurCommand.Icon;
                                    stateButtonTool.SharedProps.AppearancesLarge.PressedAppearance.Image = stCurCommand.PressedIcon;
                                    stateButtonTool.SharedProps.AppearancesLarge.Appearance.Image = stCurCommand.Icon;
                                    stateButtonTool.SharedProps.Visible = stCurCommand.Visible;
                                    // The starting check state comes from the command and is set
                                    // before the tool joins the manager.
                                    stateButtonTool.Checked = stCurCommand.InitialChecked;
                                    ultraToolbarsManager1.Tools.Add(stateButtonTool);
                                    break;

                                // A ComboBox command becomes a drop-down whose items come from the
                                // command's own value list.
                                case GigaTouch.GTGlobal.CommandStructure.ToolType.ComboBox:
                                    comboBoxTool = new ComboBoxTool(stCurCommand.Name);
                                    // The caption is cleared in both shared and instance
                                    // properties, so no label is drawn for the combo. With
                                    // TextOnlyAlways, only the selected item's text shows.
                                    comboBoxTool.SharedProps.Caption = "";
                                    comboBoxTool.InstanceProps.Caption = "";
                                    
                                    // ImageOnly as both preferred and minimum size fixes the combo
                                    // at one ribbon size.
                                    comboBoxTool.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.ImageOnly;
                                    comboBoxTool.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.ImageOnly;
                                    comboBoxTool.SharedProps.AppearancesSmall.Appearance.Image = stCurCommand.Icon;
                                    comboBoxTool.SharedProps.AppearancesLarge.Appearance.Image = stCurCommand.Icon;

                                    comboBoxTool.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyAlways;
                                    // The vertical display style is not set to a value of its own
                                    // here and falls back to Inherit.
                                    comboBoxTool.VerticalDisplayStyle = VerticalDisplayStyle.Inherit;
                                    // DropDownList allows only a choice from the list, never typed
                                    // text.
                                    comboBoxTool.DropDownStyle = DropDownStyle.DropDownList;
                                    // The command's ValueList object is assigned directly, and the
                                    // selection below is searched in that same list.
                                    comboBoxTool.ValueList = stCurCommand.ValueList;
                                    // Selects the list item whose DataValue equals
                                    // SelectecValueId. For example, DataValues 3, 7 and 9 with
                                    // SelectecValueId 7 give SelectedIndex 1. The break keeps the
                                    // first match if values repeat. With no match, the index stays
                                    // at the tool's default. The cast needs every DataValue
                                    // checked before a match to be a boxed int. Any other type, a
                                    // null DataValue or a null ValueList throws into the catch.
                                    for (int i = 0; i < stCurCommand.ValueList.ValueListItems.Count; i++)
                                        if ((int)stCurCommand.ValueList.ValueListItems[i].DataValue == stCurCommand.SelectecValueId) { comboBoxTool.SelectedIndex = i; break; }

                                    // Visibility comes from the command. A tool whose command is
                                    // not visible is still created and placed in its groups, just
                                    // not displayed.
                                    comboBoxTool.SharedProps.Visible = stCurCommand.Visible;
                                    // The combo joins the manager only after its list and selected
                                    // index are set. A throw in the search loop therefore leaves
                                    // this combo out of Tools, and the exception ends the build.
                                    ultraToolbarsManager1.Tools.Add(comboBoxTool);

                                    break;
                            }
                        }

                    // overall
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[tabName_Screens + grpName_EditedPackage].Tools.AddTool(cmdName_PackageClose);
                    // The same tool key is placed in the edited-package group of every tab. Each
                    // placement is an instance of one tool, so the icon and visibility set through
                    // SharedProps in the loop apply on every tab alike.
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[tabName_Screens + grpName_EditedPackage].Tools.AddTool(cmdName_ShowHelp);
                    // Every edited-package group takes the same five keys in the same order:
                    // close, help, save, save as and export. Tools show in a group in the order
                    // they are added, so the five keep one layout on every tab.
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[tabName_Screens + grpName_EditedPackage].Tools.AddTool(cmdName_PackageSave);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[tabName_Screens + grpName_EditedPackage].Tools.AddTool(cmdName_PackageSaveAs);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[tabName_Screens + grpName_EditedPackage].Tools.AddTool(cmdName_Export);

                    // The screens language group holds only this tool. The messages language group
                    // gets this one plus the message-language tool.
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[tabName_Screens + grpName_Language].Tools.AddTool(cmdName_VisualizationLanguage);

                    // The dock-config reload is the screen editor group's only tool.
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_ScreenEditor].Tools.AddTool(cmdName_ReloadDefaultDockConfig);

                    // Refresh comes before print, so it shows first in the screens group.
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Screens].Tools.AddTool(cmdName_ScreenRefresh);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Screens].Tools.AddTool(cmdName_ScreenPrint);

                    // Background follows a four-step order: change the picture, then add, change
                    // and remove a per-language picture. Button, picture box, progress bar, slider
                    // and the images edit group keep the same order.
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Background].Tools.AddTool(cmdName_BackgroundChange);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Background].Tools.AddTool(cmdName_BackgroundAddLanguagePicture);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Background].Tools.AddTool(cmdName_BackgroundChangeLanguagePicture);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Background].Tools.AddTool(cmdName_BackgroundRemoveLanguagePicture);

                    // The button group holds two of these four-tool runs, released state first and
                    // pressed state second, which gives eight picture tools before the rest.
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Button].Tools.AddTool(cmdName_ButtonChangeReleased);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Button].Tools.AddTool(cmdName_ButtonAddReleasedLanguagePicture);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Button].Tools.AddTool(cmdName_ButtonChangeReleasedLanguagePicture);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Button].Tools.AddTool(cmdName_ButtonRemoveReleasedLanguagePicture);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Button].Tools.AddTool(cmdName_ButtonChangePressed);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Button].Tools.AddTool(cmdName_ButtonAddPressedLanguagePicture);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Button].Tools.AddTool(cmdName_ButtonChangePressedLanguagePicture);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Button].Tools.AddTool(cmdName_ButtonRemovePressedLanguagePicture);

                    // Brand, category and battery promo follow the picture tools. The picture box
                    // group repeats these three in the same order.
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Button].Tools.AddTool(cmdName_ButtonChangeBrand);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Button].Tools.AddTool(cmdName_ButtonChangeCategory);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Button].Tools.AddTool(cmdName_ButtonChangeBatteryPromo);

                    // Language and then font close the button group. That makes 8 + 3 + 1 + 1 = 13
                    // tools.
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Button].Tools.AddTool(cmdName_ButtonChangeLanguage);

                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Button].Tools.AddTool(cmdName_ButtonEditFont);

                    // The picture box group holds one four-tool picture run and no pressed-state
                    // run, unlike the button group.
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_PictureBox].Tools.AddTool(cmdName_PictureBoxChange);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_PictureBox].Tools.AddTool(cmdName_PictureBoxAddLanguagePicture);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_PictureBox].Tools.AddTool(cmdName_PictureBoxChangeLanguagePicture);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_PictureBox].Tools.AddTool(cmdName_PictureBoxRemoveLanguagePicture);

                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_PictureBox].Tools.AddTool(cmdName_PictureBoxChangeBrand);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_PictureBox].Tools.AddTool(cmdName_PictureBoxChangeCategory);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_PictureBox].Tools.AddTool(cmdName_PictureBoxChangeBatteryPromo);

                    // These three groups each take a single font tool, and each tool key differs,
                    // so every control kind has its own font command.
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_DateTime].Tools.AddTool(cmdName_DateTimeEditFont);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_LabelChar].Tools.AddTool(cmdName_LabelCharEditFont);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_InputBox].Tools.AddTool(cmdName_InputBoxEditFont);
                    // The label group has four tools: message, category, battery promo and font.
                    // It has no brand or picture tools, unlike button and picture box.
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Label].Tools.AddTool(cmdName_LabelEditMessage);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Label].Tools.AddTool(cmdName_LabelChangeCategory);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Label].Tools.AddTool(cmdName_LabelChangeBatteryPromo);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Label].Tools.AddTool(cmdName_LabelEditFont);

                    // The animation box group takes one change tool and has no per-language tools.
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_AnimationBox].Tools.AddTool(cmdName_AnimationBoxChange);

                    // The progress bar has two four-tool runs, back image then front image, so its
                    // group holds 2 × 4 = 8 tools.
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Progressbar].Tools.AddTool(cmdName_ProgressbarChangeBack);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Progressbar].Tools.AddTool(cmdName_ProgressbarAddLanguageBack);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Progressbar].Tools.AddTool(cmdName_ProgressbarChangeLanguageBack);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Progressbar].Tools.AddTool(cmdName_ProgressbarRemoveLanguageBack);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Progressbar].Tools.AddTool(cmdName_ProgressbarChangeFront);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Progressbar].Tools.AddTool(cmdName_ProgressbarAddLanguageFront);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Progressbar].Tools.AddTool(cmdName_ProgressbarChangeLanguageFront);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Progressbar].Tools.AddTool(cmdName_ProgressbarRemoveLanguageFront);

                    // The slider adds a third run for the cursor after back and front, so its
                    // group holds 3 × 4 = 12 tools.
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Slider].Tools.AddTool(cmdName_SliderChangeBack);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Slider].Tools.AddTool(cmdName_SliderAddLanguageBack);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Slider].Tools.AddTool(cmdName_SliderChangeLanguageBack);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Slider].Tools.AddTool(cmdName_SliderRemoveLanguageBack);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Slider].Tools.AddTool(cmdName_SliderChangeFront);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Slider].Tools.AddTool(cmdName_SliderAddLanguageFront);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Slider].Tools.AddTool(cmdName_SliderChangeLanguageFront);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Slider].Tools.AddTool(cmdName_SliderRemoveLanguageFront);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Slider].Tools.AddTool(cmdName_SliderChangeCursor);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Slider].Tools.AddTool(cmdName_SliderAddLanguageCursor);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Slider].Tools.AddTool(cmdName_SliderChangeLanguageCursor);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Slider].Tools.AddTool(cmdName_SliderRemoveLanguageCursor);

                    // The selection group on the screens tab takes three tools: triad, enabled
                    // picture and font.
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Selection].Tools.AddTool(cmdName_SelectionButtonChangeTriad);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Selection].Tools.AddTool(cmdName_SelectionChangeEnabledPicture);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Screens].Groups[grpName_Selection].Tools.AddTool(cmdName_SelectionEditFont);

                    // messages
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Messages].Groups[tabName_Messages + grpName_EditedPackage].Tools.AddTool(cmdName_PackageClose);
                    // The messages edited-package group repeats the five screens keys in the same
                    // order, under its own prefixed group key.
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Messages].Groups[tabName_Messages + grpName_EditedPackage].Tools.AddTool(cmdName_ShowHelp);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Messages].Groups[tabName_Messages + grpName_EditedPackage].Tools.AddTool(cmdName_PackageSave);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Messages].Groups[tabName_Messages + grpName_EditedPackage].Tools.AddTool(cmdName_PackageSaveAs);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Messages].Groups[tabName_Messages + grpName_EditedPackage].Tools.AddTool(cmdName_Export);

                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Messages].Groups[tabName_Messages + grpName_Language].Tools.AddTool(cmdName_VisualizationLanguage);
                    // The message-language tool is placed only on the messages tab. The other
                    // language groups carry just the visualization language.
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Messages].Groups[tabName_Messages + grpName_Language].Tools.AddTool(cmdName_MessageLanguages);

                    // Grouping comes before filtering here, and the images and animations view
                    // groups use the same order.
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Messages].Groups[grpName_Messages_View].Tools.AddTool(cmdName_MessageGroup);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Messages].Groups[grpName_Messages_View].Tools.AddTool(cmdName_MessageFilter);

                    // Export comes before import in the manage group.
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Messages].Groups[grpName_Messages_Manage].Tools.AddTool(cmdName_MessageExport);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Messages].Groups[grpName_Messages_Manage].Tools.AddTool(cmdName_MessageImport);


                    // selections
                    if (GigaTouchGlobal.CurrentPackage.MMI.HasSelections)
                    {
                        // Runs under the same condition that added the selections tab and its
                        // groups above. Dropping the condition would send these lookups to a tab
                        // that may not exist.
                        this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Selections].Groups[tabName_Selections + grpName_EditedPackage].Tools.AddTool(cmdName_PackageClose);
                        this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Selections].Groups[tabName_Selections + grpName_EditedPackage].Tools.AddTool(cmdName_ShowHelp);
                        this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Selections].Groups[tabName_Selections + grpName_EditedPackage].Tools.AddTool(cmdName_PackageSave);
                        this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Selections].Groups[tabName_Selections + grpName_EditedPackage].Tools.AddTool(cmdName_PackageSaveAs);
                        this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Selections].Groups[tabName_Selections + grpName_EditedPackage].Tools.AddTool(cmdName_Export);

                        this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Selections].Groups[tabName_Selections + grpName_Language].Tools.AddTool(cmdName_VisualizationLanguage);

                        // The selections view group holds only re-sort, not the group-and-filter
                        // pair used on messages, images and animations.
                        this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Selections].Groups[grpName_Selections_View].Tools.AddTool(cmdName_SelectionReSort);

                        // The selections edit group holds four tools: picture, brand, triad and
                        // button.
                        this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Selections].Groups[grpName_Selections_Edit].Tools.AddTool(cmdName_SelectionChangePicture);
                        this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Selections].Groups[grpName_Selections_Edit].Tools.AddTool(cmdName_SelectionChangeBrand);
                        this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Selections].Groups[grpName_Selections_Edit].Tools.AddTool(cmdName_SelectionChangeTriad);
                        this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Selections].Groups[grpName_Selections_Edit].Tools.AddTool(cmdName_SelectionChangeButton);
                    }

                    // battery promos
                    if (GigaTouchGlobal.CurrentPackage.MMI.HasBatteryPromos)
                    {
                        // Runs under the same condition that added the battery-promos tab and its
                        // groups, for the same reason.
                        this.ultraToolbarsManager1.Ribbon.Tabs[tabName_BatteryPromos].Groups[tabName_BatteryPromos + grpName_EditedPackage].Tools.AddTool(cmdName_PackageClose);
                        this.ultraToolbarsManager1.Ribbon.Tabs[tabName_BatteryPromos].Groups[tabName_BatteryPromos + grpName_EditedPackage].Tools.AddTool(cmdName_ShowHelp);
                        this.ultraToolbarsManager1.Ribbon.Tabs[tabName_BatteryPromos].Groups[tabName_BatteryPromos + grpName_EditedPackage].Tools.AddTool(cmdName_PackageSave);
                        this.ultraToolbarsManager1.Ribbon.Tabs[tabName_BatteryPromos].Groups[tabName_BatteryPromos + grpName_EditedPackage].Tools.AddTool(cmdName_PackageSaveAs);
                        this.ultraToolbarsManager1.Ribbon.Tabs[tabName_BatteryPromos].Groups[tabName_BatteryPromos + grpName_EditedPackage].Tools.AddTool(cmdName_Export);

                        this.ultraToolbarsManager1.Ribbon.Tabs[tabName_BatteryPromos].Groups[tabName_BatteryPromos + grpName_Language].Tools.AddTool(cmdName_VisualizationLanguage);

                        // The battery-promos view group holds a single grouping tool and no
                        // filter.
                        this.ultraToolbarsManager1.Ribbon.Tabs[tabName_BatteryPromos].Groups[grpName_BatteryPromos_View].Tools.AddTool(cmdName_BatteryPromoGroup);

                        // The battery-promos edit group takes one tool.
                        this.ultraToolbarsManager1.Ribbon.Tabs[tabName_BatteryPromos].Groups[grpName_BatteryPromos_Edit].Tools.AddTool(cmdName_BatteryPromoChangeBatteryPromo);
                    }


                    // images
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Images].Groups[tabName_Images + grpName_EditedPackage].Tools.AddTool(cmdName_PackageClose);
                    // The images edited-package group gets the same five keys in the same order as
                    // every other tab.
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Images].Groups[tabName_Images + grpName_EditedPackage].Tools.AddTool(cmdName_ShowHelp);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Images].Groups[tabName_Images + grpName_EditedPackage].Tools.AddTool(cmdName_PackageSave);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Images].Groups[tabName_Images + grpName_EditedPackage].Tools.AddTool(cmdName_PackageSaveAs);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Images].Groups[tabName_Images + grpName_EditedPackage].Tools.AddTool(cmdName_Export);

                    // The images view group holds the same group-then-filter pair as messages.
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Images].Groups[grpName_Images_View].Tools.AddTool(cmdName_ImageGroup);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Images].Groups[grpName_Images_View].Tools.AddTool(cmdName_ImageFilter);

                    // Images edit keeps the four-step picture order: change, then add, change and
                    // remove a per-language picture.
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Images].Groups[grpName_Images_Edit].Tools.AddTool(cmdName_ImageChange);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Images].Groups[grpName_Images_Edit].Tools.AddTool(cmdName_ImageAddLanguagePicture);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Images].Groups[grpName_Images_Edit].Tools.AddTool(cmdName_ImageChangeLanguagePicture);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Images].Groups[grpName_Images_Edit].Tools.AddTool(cmdName_ImageRemoveLanguagePicture);


                    // animations
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Animations].Groups[tabName_Animations + grpName_EditedPackage].Tools.AddTool(cmdName_PackageClose);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Animations].Groups[tabName_Animations + grpName_EditedPackage].Tools.AddTool(cmdName_ShowHelp);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Animations].Groups[tabName_Animations + grpName_EditedPackage].Tools.AddTool(cmdName_PackageSave);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Animations].Groups[tabName_Animations + grpName_EditedPackage].Tools.AddTool(cmdName_PackageSaveAs);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Animations].Groups[tabName_Animations + grpName_EditedPackage].Tools.AddTool(cmdName_Export);

                    // The animations view group matches images, with group first and filter
                    // second.
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Animations].Groups[grpName_Animations_View].Tools.AddTool(cmdName_AnimationGroup);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Animations].Groups[grpName_Animations_View].Tools.AddTool(cmdName_AnimationFilter);

                    // Animations edit has only a change tool, with no per-language picture tools.
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Animations].Groups[grpName_Animations_Edit].Tools.AddTool(cmdName_AnimationChange);


                    // settings
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Settings].Groups[tabName_Settings + grpName_EditedPackage].Tools.AddTool(cmdName_PackageClose);
                    // These five placements are all the settings tab receives.
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Settings].Groups[tabName_Settings + grpName_EditedPackage].Tools.AddTool(cmdName_ShowHelp);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Settings].Groups[tabName_Settings + grpName_EditedPackage].Tools.AddTool(cmdName_PackageSave);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Settings].Groups[tabName_Settings + grpName_EditedPackage].Tools.AddTool(cmdName_PackageSaveAs);
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_Settings].Groups[tabName_Settings + grpName_EditedPackage].Tools.AddTool(cmdName_Export);


                    // super user
                    this.ultraToolbarsManager1.Ribbon.Tabs[tabName_SuperUser].Groups[grpName_LogicalChecks].Tools.AddTool(cmdName_LogicalChecks);



                    // main menu
                    this.ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaLeft.Tools.AddTool(cmdName_About);
                    // About, help and close sit in the application menu's left area in that order.
                    // Help and close are the same keys already placed in each edited-package
                    // group, so this adds one more instance of each. With neither flag set, close
                    // appears in five edited-package groups plus this menu, six places in all.
                    // With both flags set it appears in eight.
                    this.ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaLeft.Tools.AddTool(cmdName_ShowHelp);
                    this.ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaLeft.Tools.AddTool(cmdName_PackageClose);

                }

            }
            catch (System.Exception ex) { r = GigaTouchGlobal.WriteException(ex); }

            // Ok only when the base setup and every step here succeeded. Otherwise this is the
            // base's own code or the value WriteException returned.
            return r;
        }
        #endregion
    }
}
