/*
 * Collects, from state machines held as XML, every id used by buttons, sliders, progress bars,
 * selection keyboards, parameter keyboards and containers, each tied to the screen it appears on,
 * and reports ids that repeat within one screen. Apart from buttons, each kind has an index-based
 * entry. That entry picks pMMI.StateMachineXml for index -1 or an element of
 * pMMI.stateMachinesXml, records its FileName and delegates to an overload that walks
 * Body.Screens.Screens. A second overload appends the items of one sub-screen case to a list the
 * caller supplies, tagging them with the switch and case ids. Where a FilterUnique method exists,
 * it then replaces the collected list with only the repeated entries, comparing ids within each
 * run of equal ScreenId. Every method returns GigaTouchGlobal.RetCodes and routes exceptions
 * through GigaTouchGlobal.WriteException instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Xml.Schema;

using System.Xml.Xsl;
using System.Xml.XPath;

using Microsoft.Win32;

using GigaTouch;
using GigaTouch.XmlConversion;

using System.Linq.Expressions;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using System.IO.Compression;
using Infragistics.Win.UltraWinTree.Serialization;
using System.Windows.Markup;
using System.Windows;
using System.Xml.Serialization.Configuration;
using Infragistics.Win.UltraWinTree;

namespace GigaTouch.Package
{
    public partial class MMI
    {
        /// <summary>
        /// Builds a new list of every button id reachable from the screens of stateMachineToCheck:
        /// buttons placed directly on a screen, plus the buttons of the layout types that the
        /// screen's selection keyboards, parameter keyboards and containers refer to. Each entry
        /// carries the hosting screen's Id so the filter can group by screen. A null state machine
        /// leaves buttonIdUsers null and still returns Ok; pMMI is not read.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUsedButtonId(MMI pMMI, XmlStateMachine stateMachineToCheck, out List<StateMachineObjectDefinition> buttonIdUsers)
        {
            // Ok stands unless an exception occurs, so a null state machine is not reported as a
            // failure here, unlike the index-based entries, which start at Fail.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            buttonIdUsers = null;

            try
            {
                if (null != stateMachineToCheck)
                {
                    buttonIdUsers = new List<StateMachineObjectDefinition>();

                    // Screens are visited in document order and each screen's entries are appended
                    // together, which produces the contiguous ScreenId runs that
                    // FilterUniqueButtonId depends on.
                    foreach (XmlStateMachine_Screen screen in stateMachineToCheck.Body.Screens.Screens)
                    {
                        // Direct buttons are added whatever their ReadSwitch; their ReadSwitch and
                        // ReadCase travel inside the item definition instead.
                        foreach (XmlStateMachine_Button button in screen.Buttons)
                        {
                            buttonIdUsers.Add(new StateMachineObjectDefinition(screen.Id, new StateMachineItemDefinition(button.Id, GigaTouchGlobal.PreviewableScreenObject.Button, button.ReadSwitch, button.ReadCase)));
                        }

                        foreach (XmlStateMachine_SelectionKeyboard selKeyboardDefinition in screen.SelectionKeyboards)
                        {
                            // Only keyboards with an empty ReadSwitch contribute their layout's
                            // buttons in this pass; keyboards bound to a switch are skipped.
                            if ("" == selKeyboardDefinition.ReadSwitch)
                            {
                                // The keyboard's layout is resolved by a linear search over the
                                // state machine's shared SelectionKeyboardTypes; a layout with no
                                // matching type adds nothing.
                                foreach (XmlStateMachine_SelectionKeyboardType selKeyboardType in stateMachineToCheck.Body.SelectionKeyboardTypes.SelectionKeyboardTypes)
                                {
                                    if (selKeyboardType.Layout == selKeyboardDefinition.Layout)
                                    {
                                        foreach (XmlStateMachine_Button button in selKeyboardType.Buttons)
                                        {
                                            // Layout buttons are recorded under the screen that
                                            // hosts the keyboard, tagged with the layout and the
                                            // Selection kind, so they count against the same
                                            // screen as direct buttons. Two keyboards on one
                                            // screen with the same layout add its buttons twice,
                                            // and those then appear as duplicates.
                                            buttonIdUsers.Add(new StateMachineObjectDefinition(screen.Id, new StateMachineItemDefinition(button.Id, GigaTouchGlobal.PreviewableScreenObject.Button, button.ReadSwitch, button.ReadCase), new StateMachineKeyboardDefinition(selKeyboardType.Layout, GigaTouchGlobal.KeyboardType.Selection)));
                                        }
                                        // Stops at the first type whose Layout matches; later
                                        // types with the same Layout are never consulted.
                                        break;
                                    }
                                }
                            }
                        }

                        foreach (XmlStateMachine_ParameterKeyboard parKeyboardDefinition in screen.ParameterKeyboards)
                        {
                            // Same rule as for selection keyboards: a parameter keyboard with a
                            // non-empty ReadSwitch contributes nothing here.
                            if ("" == parKeyboardDefinition.ReadSwitch)
                            {
                                foreach (XmlStateMachine_ParameterKeyboardType parKeyboardType in stateMachineToCheck.Body.ParameterKeyboardTypes.ParameterKeyboardTypes)
                                {
                                    if (parKeyboardType.Layout == parKeyboardDefinition.Layout)
                                    {
                                        foreach (XmlStateMachine_Button button in parKeyboardType.Buttons)
                                        {
                                            // Tagged with the parameter layout and the Parameter
                                            // kind, again under the hosting screen's Id.
                                            buttonIdUsers.Add(new StateMachineObjectDefinition(screen.Id, new StateMachineItemDefinition(button.Id, GigaTouchGlobal.PreviewableScreenObject.Button, button.ReadSwitch, button.ReadCase), new StateMachineKeyboardDefinition(parKeyboardType.Layout, GigaTouchGlobal.KeyboardType.Parameter)));
                                        }
                                        // Only the first matching parameter keyboard type is used.
                                        break;
                                    }
                                }
                            }
                        }

                        foreach (XmlStateMachine_Container containerDefinition in screen.Containers)
                        {
                            // A container with an empty ReadSwitch pulls in the buttons of the
                            // first container type sharing its Layout.
                            if ("" == containerDefinition.ReadSwitch)
                            {
                                foreach (XmlStateMachine_ContainerType containerType in stateMachineToCheck.Body.ContainerTypes.ContainerTypes)
                                {
                                    if (containerType.Layout == containerDefinition.Layout)
                                    {
                                        foreach (XmlStateMachine_Button button in containerType.Buttons)
                                        {
                                            // The entry records the container type's layout in its
                                            // keyboard definition, together with the kind given
                                            // here.
                                            buttonIdUsers.Add(new StateMachineObjectDefinition(screen.Id, new StateMachineItemDefinition(button.Id, GigaTouchGlobal.PreviewableScreenObject.Button, button.ReadSwitch, button.ReadCase), new StateMachineKeyboardDefinition(containerType.Layout, GigaTouchGlobal.KeyboardType.Parameter)));
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception excp)
            {
                // WriteException's result becomes the return code; entries appended before the
                // exception remain in buttonIdUsers.
                retCode = GigaTouchGlobal.WriteException(excp);
            }

            return retCode;
        }
        /// <summary>
        /// Appends the buttons of one sub-screen case to a list the caller has already created;
        /// nothing is cleared or replaced. Entries get screenId and are tagged with switchId and
        /// caseDefinition.Id rather than with each item's ReadSwitch and ReadCase. Unlike the
        /// screen-level overload, every button here, direct or from a layout, is kept only when its
        /// ReadSwitch is empty. A null caseDefinition adds nothing and returns Ok.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUsedButtonId(MMI pMMI, XmlStateMachine stateMachineToCheck, XmlStateMachine_SubScreenCase caseDefinition, int switchId, int screenId, ref List<StateMachineObjectDefinition> buttonIdUsers)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // buttonIdUsers itself is not checked here; it must be non-null for anything to be
                // added.
                if (null != caseDefinition)
                {
                    foreach (XmlStateMachine_Button button in caseDefinition.Buttons)
                    {
                        // Direct buttons of the case that are bound to a switch are left out.
                        if ("" == button.ReadSwitch)
                        {
                            // The item definition is built without ReadSwitch and ReadCase; the
                            // switch and case ids on the object definition identify where the
                            // button lives.
                            buttonIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(button.Id, GigaTouchGlobal.PreviewableScreenObject.Button), switchId, caseDefinition.Id));
                        }
                    }

                    foreach (XmlStateMachine_SelectionKeyboard selKeyboardDefinition in caseDefinition.SelectionKeyboards)
                    {
                        if ("" == selKeyboardDefinition.ReadSwitch)
                        {
                            // Layout types come from the whole state machine, not from the case,
                            // so stateMachineToCheck must be non-null whenever the case has
                            // keyboards or containers.
                            foreach (XmlStateMachine_SelectionKeyboardType selKeyboardType in stateMachineToCheck.Body.SelectionKeyboardTypes.SelectionKeyboardTypes)
                            {
                                if (selKeyboardType.Layout == selKeyboardDefinition.Layout)
                                {
                                    foreach (XmlStateMachine_Button button in selKeyboardType.Buttons)
                                    {
                                        // Inside the layout, buttons bound to a switch are also
                                        // dropped, which the screen-level overload does not do.
                                        if ("" == button.ReadSwitch)
                                        {
                                            buttonIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(button.Id, GigaTouchGlobal.PreviewableScreenObject.Button), new StateMachineKeyboardDefinition(selKeyboardType.Layout, GigaTouchGlobal.KeyboardType.Selection), switchId, caseDefinition.Id));
                                        }
                                    }
                                    // The search ends at the first selection keyboard type with a
                                    // matching Layout.
                                    break;
                                }
                            }
                        }
                    }

                    foreach (XmlStateMachine_ParameterKeyboard parKeyboardDefinition in caseDefinition.ParameterKeyboards)
                    {
                        if ("" == parKeyboardDefinition.ReadSwitch)
                        {
                            // Parameter keyboard layouts are looked up the same way, by a linear
                            // search of the shared ParameterKeyboardTypes.
                            foreach (XmlStateMachine_ParameterKeyboardType parKeyboardType in stateMachineToCheck.Body.ParameterKeyboardTypes.ParameterKeyboardTypes)
                            {
                                if (parKeyboardType.Layout == parKeyboardDefinition.Layout)
                                {
                                    foreach (XmlStateMachine_Button button in parKeyboardType.Buttons)
                                    {
                                        if ("" == button.ReadSwitch)
                                        {
                                            // Each kept layout button carries the parameter
                                            // layout, the Parameter kind, and the owning switch
                                            // and case.
                                            buttonIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(button.Id, GigaTouchGlobal.PreviewableScreenObject.Button), new StateMachineKeyboardDefinition(parKeyboardType.Layout, GigaTouchGlobal.KeyboardType.Parameter), switchId, caseDefinition.Id));
                                        }
                                    }
                                    // Only the first matching parameter keyboard type is used.
                                    break;
                                }
                            }
                        }
                    }

                    foreach (XmlStateMachine_Container containerDefinition in caseDefinition.Containers)
                    {
                        // Containers bound to a switch are skipped, as at screen level.
                        if ("" == containerDefinition.ReadSwitch)
                        {
                            foreach (XmlStateMachine_ContainerType containerType in stateMachineToCheck.Body.ContainerTypes.ContainerTypes)
                            {
                                if (containerType.Layout == containerDefinition.Layout)
                                {
                                    foreach (XmlStateMachine_Button button in containerType.Buttons)
                                    {
                                        // Layout buttons with a ReadSwitch are excluded, matching
                                        // the keyboard branches above.
                                        if ("" == button.ReadSwitch)
                                        {
                                            buttonIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(button.Id, GigaTouchGlobal.PreviewableScreenObject.Button), new StateMachineKeyboardDefinition(containerType.Layout, GigaTouchGlobal.KeyboardType.Parameter), switchId, caseDefinition.Id));
                                        }
                                    }
                                    // Only the first matching container type contributes.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception excp)
            {
                // On an exception, the buttons appended so far stay in the caller's list and the
                // WriteException result is returned.
                retCode = GigaTouchGlobal.WriteException(excp);
            }

            return retCode;
        }
        /// <summary>
        /// Replaces buttonIdUsers with only the entries whose Id already appeared earlier in the
        /// same run of equal ScreenId, or with null if none repeat. The first occurrence is never
        /// included, so an id used three times yields two entries. Grouping relies on adjacency
        /// rather than sorting. Example: (ScreenId, Id) pairs (1,5),(1,7),(1,5),(2,5),(1,5) yield
        /// only the third entry; the last (1,5) follows screen 2, starts a new run and counts as
        /// new.
        /// </summary>
        public static GigaTouchGlobal.RetCodes FilterUniqueButtonId(MMI pMMI, ref List<StateMachineObjectDefinition> buttonIdUsers)
        {
            // Starts at Fail and becomes Ok only once the list has been replaced.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

            // -1 marks that no screen has been seen yet, so the first entry opens a new run for
            // any other ScreenId.
            Int32 screenIdMemory = -1;

            List<StateMachineObjectDefinition> duplicatedId = null;
            // Recreated at each ScreenId change; List.Contains makes each check linear in the
            // number of ids already seen in that run.
            List<Int32> uniqueId = null;

            try
            {
                if (null != buttonIdUsers)
                {
                    duplicatedId = new List<StateMachineObjectDefinition>();

                    for (Int32 counter = 0; counter < buttonIdUsers.Count; counter++)
                    {
                        // A change of ScreenId starts a new run and forgets the ids of the
                        // previous one, so equal ids on different screens are never reported.
                        if (screenIdMemory != buttonIdUsers[counter].ScreenId)
                        {
                            screenIdMemory = buttonIdUsers[counter].ScreenId;
                            uniqueId = new List<Int32>();
                        }

                        // An id already seen in this run is reported; a first sighting is only
                        // remembered.
                        if (uniqueId.Contains(buttonIdUsers[counter].Id))
                        {
                            duplicatedId.Add(buttonIdUsers[counter]);
                        }
                        else
                        {
                            uniqueId.Add(buttonIdUsers[counter].Id);
                        }
                    }
                }

                // An empty result becomes null, so callers test for null rather than Count to
                // learn whether any duplicates exist.
                if (0 == duplicatedId.Count)
                {
                    duplicatedId = null;
                }

                // From here the ref parameter refers only to the duplicates; the full list the
                // caller passed in is no longer reachable through it.
                buttonIdUsers = duplicatedId;
                retCode = GigaTouchGlobal.RetCodes.Ok;
            }
            catch (Exception excp)
            {
                retCode = GigaTouchGlobal.WriteException(excp);
            }

            return retCode;
        }

        /// <summary>
        /// Index-based entry for sliders: -1 selects pMMI.StateMachineXml, and any other value
        /// selects that element of pMMI.stateMachinesXml. The checked machine's FileName is
        /// returned alongside the list. When the chosen machine is null or the index is not below
        /// Count, the list stays null, the name stays "" and the result is Fail.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUsedSliderId(MMI pMMI, Int32 stateMachineToCheckIndex, out string checkedStateMachineName, out List<StateMachineObjectDefinition> sliderIdUsers)
        {
            // Fail reaches the caller only when no state machine was selected; otherwise the
            // delegate's return code replaces it.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

            sliderIdUsers = null;
            checkedStateMachineName = "";

            try
            {
                // -1 is the selector for the single state machine held in StateMachineXml rather
                // than a position in the collection.
                if (-1 == stateMachineToCheckIndex)
                {
                    if (null != pMMI.StateMachineXml)
                    {
                        // FileName is set before collecting, so the caller has the name even if
                        // collection ends in an exception.
                        checkedStateMachineName = pMMI.StateMachineXml.FileName;
                        retCode = GetAllUsedSliderId(pMMI, pMMI.StateMachineXml, out sliderIdUsers);
                    }
                }
                else
                {
                    // Only the upper bound is compared with Count; indexes other than -1 are
                    // expected to lie between 0 and Count-1.
                    if ((null != pMMI.stateMachinesXml) && (stateMachineToCheckIndex < pMMI.stateMachinesXml.Count))
                    {
                        checkedStateMachineName = pMMI.stateMachinesXml[stateMachineToCheckIndex].FileName;
                        retCode = GetAllUsedSliderId(pMMI, pMMI.stateMachinesXml[stateMachineToCheckIndex], out sliderIdUsers);
                    }
                }
            }
            catch (Exception excp)
            {
                // Any exception from the selected machine's collection replaces the return code
                // with WriteException's result.
                retCode = GigaTouchGlobal.WriteException(excp);
            }

            return retCode;
        }
        /// <summary>
        /// Lists every slider on each screen under that screen's Id, keeping the slider's
        /// ReadSwitch and ReadCase; no slider is skipped for being bound to a switch. A null state
        /// machine gives a null list and Ok.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUsedSliderId(MMI pMMI, XmlStateMachine stateMachineToCheck, out List<StateMachineObjectDefinition> sliderIdUsers)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            sliderIdUsers = null;

            try
            {
                if (null != stateMachineToCheck)
                {
                    sliderIdUsers = new List<StateMachineObjectDefinition>();

                    foreach (XmlStateMachine_Screen screen in stateMachineToCheck.Body.Screens.Screens)
                    {
                        // Sliders are taken from screens only; no layout types are consulted,
                        // unlike buttons.
                        foreach (XmlStateMachine_Slider slider in screen.Sliders)
                        {
                            sliderIdUsers.Add(new StateMachineObjectDefinition(screen.Id, new StateMachineItemDefinition(slider.Id, GigaTouchGlobal.PreviewableScreenObject.Slider, slider.ReadSwitch, slider.ReadCase)));
                        }
                    }
                }
            }
            catch (Exception excp)
            {
                retCode = GigaTouchGlobal.WriteException(excp);
            }

            return retCode;
        }
        /// <summary>
        /// Appends each slider of one sub-screen case to the caller's list, tagged with screenId,
        /// switchId and caseDefinition.Id. Unlike the button version, it keeps each slider's own
        /// ReadSwitch and ReadCase and skips none. The list must be non-null, and a null
        /// caseDefinition adds nothing and returns Ok.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUsedSliderId(MMI pMMI, XmlStateMachine stateMachineToCheck, XmlStateMachine_SubScreenCase caseDefinition, int switchId, int screenId, ref List<StateMachineObjectDefinition> sliderIdUsers)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (null != caseDefinition)
                {
                    foreach (XmlStateMachine_Slider slider in caseDefinition.Sliders)
                    {
                        sliderIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(slider.Id, GigaTouchGlobal.PreviewableScreenObject.Slider, slider.ReadSwitch, slider.ReadCase), switchId, caseDefinition.Id));
                    }
                }
            }
            catch (Exception excp)
            {
                retCode = GigaTouchGlobal.WriteException(excp);
            }

            return retCode;
        }
        /// <summary>
        /// Same per-screen duplicate scan as FilterUniqueButtonId, applied to slider entries: only
        /// second and later uses of an Id within one ScreenId run are kept, and the list becomes
        /// null when nothing repeats. Example: Ids 3,3,3 on one screen leave two entries.
        /// </summary>
        public static GigaTouchGlobal.RetCodes FilterUniqueSliderId(MMI pMMI, ref List<StateMachineObjectDefinition> sliderIdUsers)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

            Int32 screenIdMemory = -1;

            List<StateMachineObjectDefinition> duplicatedId = null;
            List<Int32> uniqueId = null;

            try
            {
                if (null != sliderIdUsers)
                {
                    duplicatedId = new List<StateMachineObjectDefinition>();

                    for (Int32 counter = 0; counter < sliderIdUsers.Count; counter++)
                    {
                        // A new ScreenId run resets the set of remembered slider ids.
                        if (screenIdMemory != sliderIdUsers[counter].ScreenId)
                        {
                            screenIdMemory = sliderIdUsers[counter].ScreenId;
                            uniqueId = new List<Int32>();
                        }

                        if (uniqueId.Contains(sliderIdUsers[counter].Id))
                        {
                            duplicatedId.Add(sliderIdUsers[counter]);
                        }
                        else
                        {
                            uniqueId.Add(sliderIdUsers[counter].Id);
                        }
                    }
                }

                // No repeated slider ids is reported as a null list with Ok, not as an empty list.
                if (0 == duplicatedId.Count)
                {
                    duplicatedId = null;
                }

                // The caller's reference is replaced by the duplicates list, or by null.
                sliderIdUsers = duplicatedId;
                retCode = GigaTouchGlobal.RetCodes.Ok;
            }
            catch (Exception excp)
            {
                retCode = GigaTouchGlobal.WriteException(excp);
            }

            return retCode;
        }
        
        /// <summary>
        /// Index-based entry for progress bars, with the same selection rules as the slider entry:
        /// -1 picks StateMachineXml, other values index stateMachinesXml, and no selected machine
        /// leaves a null list, "" and Fail.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUsedProgressBarId(MMI pMMI, Int32 stateMachineToCheckIndex, out string checkedStateMachineName, out List<StateMachineObjectDefinition> progressbarIdUsers)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

            progressbarIdUsers = null;
            checkedStateMachineName = "";

            try
            {
                if (-1 == stateMachineToCheckIndex)
                {
                    if (null != pMMI.StateMachineXml)
                    {
                        checkedStateMachineName = pMMI.StateMachineXml.FileName;
                        retCode = GetAllUsedProgressBarId(pMMI, pMMI.StateMachineXml, out progressbarIdUsers);
                    }
                }
                else
                {
                    // Index must be below Count, otherwise nothing is collected and Fail is
                    // returned.
                    if ((null != pMMI.stateMachinesXml) && (stateMachineToCheckIndex < pMMI.stateMachinesXml.Count))
                    {
                        checkedStateMachineName = pMMI.stateMachinesXml[stateMachineToCheckIndex].FileName;
                        retCode = GetAllUsedProgressBarId(pMMI, pMMI.stateMachinesXml[stateMachineToCheckIndex], out progressbarIdUsers);
                    }
                }
            }
            catch (Exception excp)
            {
                retCode = GigaTouchGlobal.WriteException(excp);
            }

            return retCode;
        }
        /// <summary>
        /// Lists every progress bar on each screen with its ReadSwitch and ReadCase, under the
        /// screen's Id; null state machine gives a null list and Ok.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUsedProgressBarId(MMI pMMI, XmlStateMachine stateMachineToCheck, out List<StateMachineObjectDefinition> progressbarIdUsers)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            progressbarIdUsers = null;

            try
            {
                if (null != stateMachineToCheck)
                {
                    progressbarIdUsers = new List<StateMachineObjectDefinition>();

                    foreach (XmlStateMachine_Screen screen in stateMachineToCheck.Body.Screens.Screens)
                    {
                        // Progress bars are gathered from screens only, in document order, so each
                        // screen's entries stay contiguous for the filter.
                        foreach (XmlStateMachine_ProgressBar progressbar in screen.ProgressBars)
                        {
                            progressbarIdUsers.Add(new StateMachineObjectDefinition(screen.Id, new StateMachineItemDefinition(progressbar.Id, GigaTouchGlobal.PreviewableScreenObject.ProgressBar, progressbar.ReadSwitch, progressbar.ReadCase)));
                        }
                    }
                }
            }
            catch (Exception excp)
            {
                retCode = GigaTouchGlobal.WriteException(excp);
            }

            return retCode;
        }
        /// <summary>
        /// Appends the progress bars of one sub-screen case to the caller's non-null list, tagged
        /// with screenId, switchId and caseDefinition.Id, keeping each bar's own ReadSwitch and
        /// ReadCase.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUsedProgressBarId(MMI pMMI, XmlStateMachine stateMachineToCheck, XmlStateMachine_SubScreenCase caseDefinition, int switchId, int screenId, ref List<StateMachineObjectDefinition> progressbarIdUsers)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (null != caseDefinition)
                {
                    foreach (XmlStateMachine_ProgressBar progressbar in caseDefinition.ProgressBars)
                    {
                        progressbarIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(progressbar.Id, GigaTouchGlobal.PreviewableScreenObject.ProgressBar, progressbar.ReadSwitch, progressbar.ReadCase), switchId, caseDefinition.Id));
                    }
                }
            }
            catch (Exception excp)
            {
                retCode = GigaTouchGlobal.WriteException(excp);
            }

            return retCode;
        }
        /// <summary>
        /// Per-screen duplicate scan for progress bar ids, identical in behaviour to the button and
        /// slider filters: repeats within a ScreenId run are kept, first uses dropped, and an empty
        /// result becomes null.
        /// </summary>
        public static GigaTouchGlobal.RetCodes FilterUniqueProgressBarId(MMI pMMI, ref List<StateMachineObjectDefinition> progressbarIdUsers)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

            Int32 screenIdMemory = -1;

            List<StateMachineObjectDefinition> duplicatedId = null;
            List<Int32> uniqueId = null;

            try
            {
                if (null != progressbarIdUsers)
                {
                    duplicatedId = new List<StateMachineObjectDefinition>();

                    for (Int32 counter = 0; counter < progressbarIdUsers.Count; counter++)
                    {
                        // Entries must be grouped by ScreenId for duplicates to be found; a screen
                        // split into two runs is checked as two separate screens.
                        if (screenIdMemory != progressbarIdUsers[counter].ScreenId)
                        {
                            screenIdMemory = progressbarIdUsers[counter].ScreenId;
                            uniqueId = new List<Int32>();
                        }

                        if (uniqueId.Contains(progressbarIdUsers[counter].Id))
                        {
                            duplicatedId.Add(progressbarIdUsers[counter]);
                        }
                        else
                        {
                            uniqueId.Add(progressbarIdUsers[counter].Id);
                        }
                    }
                }

                // null signals that every progress bar id is unique within its screen.
                if (0 == duplicatedId.Count)
                {
                    duplicatedId = null;
                }

                progressbarIdUsers = duplicatedId;
                retCode = GigaTouchGlobal.RetCodes.Ok;
            }
            catch (Exception excp)
            {
                retCode = GigaTouchGlobal.WriteException(excp);
            }

            return retCode;
        }

        /// <summary>
        /// Index-based entry for selection keyboards; selection of the state machine and the Fail
        /// result when none is selected follow the slider entry.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUsedSelectionKeyboardId(MMI pMMI, Int32 stateMachineToCheckIndex, out string checkedStateMachineName, out List<StateMachineObjectDefinition> selectionKeyboardIdUsers)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

            selectionKeyboardIdUsers = null;
            checkedStateMachineName = "";

            try
            {
                if (-1 == stateMachineToCheckIndex)
                {
                    if (null != pMMI.StateMachineXml)
                    {
                        checkedStateMachineName = pMMI.StateMachineXml.FileName;
                        retCode = GetAllUsedSelectionKeyboardId(pMMI, pMMI.StateMachineXml, out selectionKeyboardIdUsers);
                    }
                }
                else
                {
                    // Index values from 0 up to Count-1 pick an element of stateMachinesXml.
                    if ((null != pMMI.stateMachinesXml) && (stateMachineToCheckIndex < pMMI.stateMachinesXml.Count))
                    {
                        checkedStateMachineName = pMMI.stateMachinesXml[stateMachineToCheckIndex].FileName;
                        retCode = GetAllUsedSelectionKeyboardId(pMMI, pMMI.stateMachinesXml[stateMachineToCheckIndex], out selectionKeyboardIdUsers);
                    }
                }
            }
            catch (Exception excp)
            {
                retCode = GigaTouchGlobal.WriteException(excp);
            }

            return retCode;
        }
        /// <summary>
        /// Lists the selection keyboards placed on each screen, recording the keyboard's own Id,
        /// not the ids of the buttons in its layout, which the button collection gathers instead.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUsedSelectionKeyboardId(MMI pMMI, XmlStateMachine stateMachineToCheck, out List<StateMachineObjectDefinition> selectionKeyboardIdUsers)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            selectionKeyboardIdUsers = null;

            try
            {
                if (null != stateMachineToCheck)
                {
                    selectionKeyboardIdUsers = new List<StateMachineObjectDefinition>();

                    foreach (XmlStateMachine_Screen screen in stateMachineToCheck.Body.Screens.Screens)
                    {
                        // Every selection keyboard is listed, including those bound to a switch;
                        // its ReadSwitch and ReadCase go into the item definition.
                        foreach (XmlStateMachine_SelectionKeyboard keyboard in screen.SelectionKeyboards)
                        {
                            selectionKeyboardIdUsers.Add(new StateMachineObjectDefinition(screen.Id, new StateMachineItemDefinition(keyboard.Id, GigaTouchGlobal.PreviewableScreenObject.SelectionKeyboard, keyboard.ReadSwitch, keyboard.ReadCase)));
                        }
                    }
                }
            }
            catch (Exception excp)
            {
                retCode = GigaTouchGlobal.WriteException(excp);
            }

            return retCode;
        }
        /// <summary>
        /// Appends the selection keyboards of one sub-screen case to the caller's non-null list,
        /// tagged with screenId, switchId and caseDefinition.Id and keeping each keyboard's
        /// ReadSwitch and ReadCase.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUsedSelectionKeyboardId(MMI pMMI, XmlStateMachine stateMachineToCheck, XmlStateMachine_SubScreenCase caseDefinition, int switchId, int screenId, ref List<StateMachineObjectDefinition> selectionKeyboardIdUsers)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (null != caseDefinition)
                {
                    foreach (XmlStateMachine_SelectionKeyboard keyboard in caseDefinition.SelectionKeyboards)
                    {
                        selectionKeyboardIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(keyboard.Id, GigaTouchGlobal.PreviewableScreenObject.SelectionKeyboard, keyboard.ReadSwitch, keyboard.ReadCase), switchId, caseDefinition.Id));
                    }
                }
            }
            catch (Exception excp)
            {
                retCode = GigaTouchGlobal.WriteException(excp);
            }

            return retCode;
        }
        /// <summary>
        /// Per-screen duplicate scan for selection keyboard ids; only repeats within a ScreenId run
        /// remain, and none yields null.
        /// </summary>
        public static GigaTouchGlobal.RetCodes FilterUniqueSelectionKeyboardId(MMI pMMI, ref List<StateMachineObjectDefinition> selectionKeyboardIdUsers)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

            Int32 screenIdMemory = -1;

            List<StateMachineObjectDefinition> duplicatedId = null;
            List<Int32> uniqueId = null;

            try
            {
                if (null != selectionKeyboardIdUsers)
                {
                    duplicatedId = new List<StateMachineObjectDefinition>();

                    for (Int32 counter = 0; counter < selectionKeyboardIdUsers.Count; counter++)
                    {
                        // Each change of ScreenId opens a new run of remembered keyboard ids.
                        if (screenIdMemory != selectionKeyboardIdUsers[counter].ScreenId)
                        {
                            screenIdMemory = selectionKeyboardIdUsers[counter].ScreenId;
                            uniqueId = new List<Int32>();
                        }

                        if (uniqueId.Contains(selectionKeyboardIdUsers[counter].Id))
                        {
                            duplicatedId.Add(selectionKeyboardIdUsers[counter]);
                        }
                        else
                        {
                            uniqueId.Add(selectionKeyboardIdUsers[counter].Id);
                        }
                    }
                }

                // No repeated keyboard id yields null rather than an empty list.
                if (0 == duplicatedId.Count)
                {
                    duplicatedId = null;
                }

                selectionKeyboardIdUsers = duplicatedId;
                retCode = GigaTouchGlobal.RetCodes.Ok;
            }
            catch (Exception excp)
            {
                retCode = GigaTouchGlobal.WriteException(excp);
            }

            return retCode;
        }

        /// <summary>
        /// Index-based entry for parameter keyboards; -1 picks StateMachineXml, other values index
        /// stateMachinesXml, and no selected machine leaves a null list, "" and Fail.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUsedParameterKeyboardId(MMI pMMI, Int32 stateMachineToCheckIndex, out string checkedStateMachineName, out List<StateMachineObjectDefinition> parameterKeyboardIdUsers)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

            parameterKeyboardIdUsers = null;
            checkedStateMachineName = "";

            try
            {
                if (-1 == stateMachineToCheckIndex)
                {
                    if (null != pMMI.StateMachineXml)
                    {
                        checkedStateMachineName = pMMI.StateMachineXml.FileName;
                        retCode = GetAllUsedParameterKeyboardId(pMMI, pMMI.StateMachineXml, out parameterKeyboardIdUsers);
                    }
                }
                else
                {
                    // Only the upper bound is compared with Count.
                    if ((null != pMMI.stateMachinesXml) && (stateMachineToCheckIndex < pMMI.stateMachinesXml.Count))
                    {
                        checkedStateMachineName = pMMI.stateMachinesXml[stateMachineToCheckIndex].FileName;
                        retCode = GetAllUsedParameterKeyboardId(pMMI, pMMI.stateMachinesXml[stateMachineToCheckIndex], out parameterKeyboardIdUsers);
                    }
                }
            }
            catch (Exception excp)
            {
                retCode = GigaTouchGlobal.WriteException(excp);
            }

            return retCode;
        }
        /// <summary>
        /// Lists the parameter keyboards placed on each screen by their own Id, together with
        /// ReadSwitch and ReadCase, under the screen's Id.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUsedParameterKeyboardId(MMI pMMI, XmlStateMachine stateMachineToCheck, out List<StateMachineObjectDefinition> parameterKeyboardIdUsers)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            parameterKeyboardIdUsers = null;

            try
            {
                if (null != stateMachineToCheck)
                {
                    parameterKeyboardIdUsers = new List<StateMachineObjectDefinition>();

                    foreach (XmlStateMachine_Screen screen in stateMachineToCheck.Body.Screens.Screens)
                    {
                        // Parameter keyboards bound to a switch are listed as well.
                        foreach (XmlStateMachine_ParameterKeyboard keyboard in screen.ParameterKeyboards)
                        {
                            parameterKeyboardIdUsers.Add(new StateMachineObjectDefinition(screen.Id, new StateMachineItemDefinition(keyboard.Id, GigaTouchGlobal.PreviewableScreenObject.ParameterKeyboard, keyboard.ReadSwitch, keyboard.ReadCase)));
                        }
                    }
                }
            }
            catch (Exception excp)
            {
                retCode = GigaTouchGlobal.WriteException(excp);
            }

            return retCode;
        }
        /// <summary>
        /// Appends the parameter keyboards of one sub-screen case to the caller's non-null list,
        /// tagged with screenId, switchId and caseDefinition.Id.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUsedParameterKeyboardId(MMI pMMI, XmlStateMachine stateMachineToCheck, XmlStateMachine_SubScreenCase caseDefinition, int switchId, int screenId, ref List<StateMachineObjectDefinition> parameterKeyboardIdUsers)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (null != caseDefinition)
                {
                    foreach (XmlStateMachine_ParameterKeyboard keyboard in caseDefinition.ParameterKeyboards)
                    {
                        parameterKeyboardIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(keyboard.Id, GigaTouchGlobal.PreviewableScreenObject.ParameterKeyboard, keyboard.ReadSwitch, keyboard.ReadCase), switchId, caseDefinition.Id));
                    }
                }
            }
            catch (Exception excp)
            {
                retCode = GigaTouchGlobal.WriteException(excp);
            }

            return retCode;
        }
        /// <summary>
        /// Per-screen duplicate scan for parameter keyboard ids: second and later uses within a
        /// ScreenId run are kept, and an empty result is returned as null.
        /// </summary>
        public static GigaTouchGlobal.RetCodes FilterUniqueParameterKeyboardId(MMI pMMI, ref List<StateMachineObjectDefinition> parameterKeyboardIdUsers)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

            Int32 screenIdMemory = -1;

            List<StateMachineObjectDefinition> duplicatedId = null;
            List<Int32> uniqueId = null;

            try
            {
                if (null != parameterKeyboardIdUsers)
                {
                    duplicatedId = new List<StateMachineObjectDefinition>();

                    for (Int32 counter = 0; counter < parameterKeyboardIdUsers.Count; counter++)
                    {
                        // A new ScreenId run forgets the parameter keyboard ids of the previous
                        // screen.
                        if (screenIdMemory != parameterKeyboardIdUsers[counter].ScreenId)
                        {
                            screenIdMemory = parameterKeyboardIdUsers[counter].ScreenId;
                            uniqueId = new List<Int32>();
                        }

                        if (uniqueId.Contains(parameterKeyboardIdUsers[counter].Id))
                        {
                            duplicatedId.Add(parameterKeyboardIdUsers[counter]);
                        }
                        else
                        {
                            uniqueId.Add(parameterKeyboardIdUsers[counter].Id);
                        }
                    }
                }

                if (0 == duplicatedId.Count)
                {
                    duplicatedId = null;
                }

                // The caller's list is replaced by the duplicates, or by null when there are none.
                parameterKeyboardIdUsers = duplicatedId;
                retCode = GigaTouchGlobal.RetCodes.Ok;
            }
            catch (Exception excp)
            {
                retCode = GigaTouchGlobal.WriteException(excp);
            }

            return retCode;
        }

        /// <summary>
        /// Index-based entry for containers, with the same selection of state machine and the same
        /// Fail result when none is selected as the other kinds.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUsedContainerId(MMI pMMI, Int32 stateMachineToCheckIndex, out string checkedStateMachineName, out List<StateMachineObjectDefinition> containerIdUsers)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

            containerIdUsers = null;
            checkedStateMachineName = "";

            try
            {
                if (-1 == stateMachineToCheckIndex)
                {
                    if (null != pMMI.StateMachineXml)
                    {
                        checkedStateMachineName = pMMI.StateMachineXml.FileName;
                        retCode = GetAllUsedContainerId(pMMI, pMMI.StateMachineXml, out containerIdUsers);
                    }
                }
                else
                {
                    // An index from 0 to Count-1 selects an element of stateMachinesXml.
                    if ((null != pMMI.stateMachinesXml) && (stateMachineToCheckIndex < pMMI.stateMachinesXml.Count))
                    {
                        checkedStateMachineName = pMMI.stateMachinesXml[stateMachineToCheckIndex].FileName;
                        retCode = GetAllUsedContainerId(pMMI, pMMI.stateMachinesXml[stateMachineToCheckIndex], out containerIdUsers);
                    }
                }
            }
            catch (Exception excp)
            {
                retCode = GigaTouchGlobal.WriteException(excp);
            }

            return retCode;
        }
        /// <summary>
        /// Lists each container on each screen by its own Id with its ReadSwitch and ReadCase; the
        /// buttons inside container layouts are gathered by the button collection instead.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUsedContainerId(MMI pMMI, XmlStateMachine stateMachineToCheck, out List<StateMachineObjectDefinition> containerIdUsers)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            containerIdUsers = null;

            try
            {
                if (null != stateMachineToCheck)
                {
                    containerIdUsers = new List<StateMachineObjectDefinition>();

                    foreach (XmlStateMachine_Screen screen in stateMachineToCheck.Body.Screens.Screens)
                    {
                        // Every container is listed, whether or not it is bound to a switch.
                        foreach (XmlStateMachine_Container container in screen.Containers)
                        {
                            containerIdUsers.Add(new StateMachineObjectDefinition(screen.Id, new StateMachineItemDefinition(container.Id, GigaTouchGlobal.PreviewableScreenObject.Container, container.ReadSwitch, container.ReadCase)));
                        }
                    }
                }
            }
            catch (Exception excp)
            {
                retCode = GigaTouchGlobal.WriteException(excp);
            }

            return retCode;
        }
        /// <summary>
        /// Appends the containers of one sub-screen case to the caller's non-null list, tagged with
        /// screenId, switchId and caseDefinition.Id and keeping each container's ReadSwitch and
        /// ReadCase. A null caseDefinition adds nothing and returns Ok.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUsedContainerId(MMI pMMI, XmlStateMachine stateMachineToCheck, XmlStateMachine_SubScreenCase caseDefinition, int switchId, int screenId, ref List<StateMachineObjectDefinition> containerIdUsers)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (null != caseDefinition)
                {
                    foreach (XmlStateMachine_Container container in caseDefinition.Containers)
                    {
                        // Containers appended here follow whatever the list already holds, so the
                        // screen they belong to may not sit next to that screen's earlier entries.
                        containerIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(container.Id, GigaTouchGlobal.PreviewableScreenObject.Container, container.ReadSwitch, container.ReadCase), switchId, caseDefinition.Id));
                    }
                }
            }
            catch (Exception excp)
            {
                retCode = GigaTouchGlobal.WriteException(excp);
            }

            // Ok unless an exception was caught, in which case WriteException's code is returned.
            return retCode;
        }
    }
}
