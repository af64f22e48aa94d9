/*
 * Scans the parsed XML state machines of an MMI project to collect references that other code can
 * check. Two collectors walk every screen and the cases of its sub-screen switches for parameter
 * keyboard and container layout numbers. Each returns a list of layout values and a parallel list
 * of "Screen Id=…" strings naming where each value was found, after dropping values that match an
 * Id in the state machine's matching type list. Other collectors walk screens, their buttons, and
 * the buttons of referenced selection keyboard, parameter keyboard and container types, and gather
 * picture box or QR code box users as StateMachineObjectDefinition entries.
 * FilterUniquePictureBoxId then reduces such a list to its repeated ids. Index-based wrappers pick
 * the state machine to scan, where -1 means the main one in StateMachineXml, and also return its
 * FileName.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using GigaTouch.XmlConversion;

namespace GigaTouch.Package
{
    public partial class MMI
    {
        /// <summary>
        /// Collects parameter keyboard layout numbers referenced by screens and sub-screen cases,
        /// then removes every value that equals the Id of an entry in Body.ParameterKeyboardTypes.
        /// What remains are referenced layouts with no type of that Id, each paired with a
        /// description of where it is used. The two out lists are parallel: element i of the users
        /// list names the place that referenced element i of the layouts list.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUsedParameterKeyboardLayout(MMI pMMI, XmlStateMachine stateMachine, out List<int> allUsedParameterKeyboardLayouts, out List<string> allParameterKeyboardLayoutUsers)
        {
            // Stays Fail only if stateMachine is null or an exception is caught; a completed scan
            // sets Ok even when nothing is found.
            GigaTouchGlobal.RetCodes _retCode = GigaTouchGlobal.RetCodes.Fail;
            allUsedParameterKeyboardLayouts = null;
            allParameterKeyboardLayoutUsers = null;
            try
            {
                if (stateMachine != null)
                {
                    // Both lists are created together and only ever grown or shrunk together,
                    // which keeps their indices aligned for the removal pass below.
                    allUsedParameterKeyboardLayouts = new List<int>();
                    allParameterKeyboardLayoutUsers = new List<string>();

                    //screen keyboards
                    if (stateMachine.Body.Screens != null)
                    {
                        // Screens are visited in document order, so the output lists follow screen
                        // order, then keyboard order within a screen.
                        for (int screenIndex = 0; screenIndex < stateMachine.Body.Screens.Screens.Count; screenIndex++)
                        {
                            if (stateMachine.Body.Screens.Screens[screenIndex].ParameterKeyboards != null)
                            {
                                for (int keyboardInScreenIndex = 0; keyboardInScreenIndex < stateMachine.Body.Screens.Screens[screenIndex].ParameterKeyboards.Count; keyboardInScreenIndex++)
                                {
                                    // A Layout of -1 is not collected, so keyboards with that
                                    // value never appear in either list.
                                    if (stateMachine.Body.Screens.Screens[screenIndex].ParameterKeyboards[keyboardInScreenIndex].Layout != -1)
                                    {
                                        allUsedParameterKeyboardLayouts.Add(stateMachine.Body.Screens.Screens[screenIndex].ParameterKeyboards[keyboardInScreenIndex].Layout);
                                        // The user text for a keyboard placed directly on a screen
                                        // carries only the screen id, e.g. "Screen Id=12".
                                        allParameterKeyboardLayoutUsers.Add("Screen Id=" + stateMachine.Body.Screens.Screens[screenIndex].Id.ToString());
                                    }
                                }
                            }

                            // Keyboards inside sub-screen switch cases are gathered too, so a
                            // layout used only inside a case is still counted as used.
                            if (stateMachine.Body.Screens.Screens[screenIndex].SubScreenSwitches != null)
                            {
                                //screen keyboards
                                for (int switchIndex = 0; switchIndex < stateMachine.Body.Screens.Screens[screenIndex].SubScreenSwitches.Count; switchIndex++)
                                {
                                    for (int caseIndex = 0; caseIndex < stateMachine.Body.Screens.Screens[screenIndex].SubScreenSwitches[switchIndex].Cases.Count; caseIndex++)
                                    {
                                        // Walks every keyboard of every case of every switch; the
                                        // same layout can therefore be added many times, once per
                                        // place that uses it.
                                        for (int keyboardInScreenIndex = 0; keyboardInScreenIndex < stateMachine.Body.Screens.Screens[screenIndex].SubScreenSwitches[switchIndex].Cases[caseIndex].ParameterKeyboards.Count; keyboardInScreenIndex++)
                                        {
                                            if (stateMachine.Body.Screens.Screens[screenIndex].SubScreenSwitches[switchIndex].Cases[caseIndex].ParameterKeyboards[keyboardInScreenIndex].Layout != -1)
                                            {
                                                allUsedParameterKeyboardLayouts.Add(stateMachine.Body.Screens.Screens[screenIndex].SubScreenSwitches[switchIndex].Cases[caseIndex].ParameterKeyboards[keyboardInScreenIndex].Layout);
                                                // The user text identifies the full path, e.g.
                                                // screen 12, switch 3, case 1 gives "Screen Id=12,
                                                // Switch Id=3, Case Id=1".
                                                allParameterKeyboardLayoutUsers.Add("Screen Id=" + stateMachine.Body.Screens.Screens[screenIndex].Id.ToString() +
                                                                                    ", Switch Id=" + stateMachine.Body.Screens.Screens[screenIndex].SubScreenSwitches[switchIndex].Id +
                                                                                    ", Case Id=" + stateMachine.Body.Screens.Screens[screenIndex].SubScreenSwitches[switchIndex].Cases[caseIndex].Id);
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }

                    //in keyboard shortcuts also can be used other keyboards
                    if (stateMachine.Body.ParameterKeyboardTypes != null && allUsedParameterKeyboardLayouts != null && allUsedParameterKeyboardLayouts != null)
                    {
                        // For each defined keyboard type, every collected layout equal to that
                        // type's Id is dropped. Example: collected [3, 5, 3] with type Ids {3}
                        // leaves [5] and its one matching user string.
                        for (int keyboardIndex = 0; keyboardIndex < stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes.Count; keyboardIndex++)
                        {
                            // The index advances only when nothing is removed, because RemoveAt
                            // shifts the next element into slot i and it must be checked before
                            // moving on.
                            for (int i = 0; i < allUsedParameterKeyboardLayouts.Count;)
                            {
                                if (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[keyboardIndex].Id == allUsedParameterKeyboardLayouts[i])
                                {
                                    // Both lists lose the same index so the layout/user pairing
                                    // stays aligned.
                                    allUsedParameterKeyboardLayouts.RemoveAt(i);
                                    allParameterKeyboardLayoutUsers.RemoveAt(i);
                                }
                                else
                                {
                                    i++;
                                }
                            }
                        }
                    }
                    _retCode = GigaTouchGlobal.RetCodes.Ok;

                    _retCode = GigaTouchGlobal.RetCodes.Ok;
                }
                // An empty result is reported as a null layouts list; the users list is left as an
                // empty list, so callers should test the layouts list to decide whether anything
                // was found.
                if (allUsedParameterKeyboardLayouts.Count == 0)
                {
                    allUsedParameterKeyboardLayouts = null;
                }
            }
            catch (Exception ex)
            {
                // Any exception during the walk is passed to WriteException and its return code
                // becomes the result; the out lists keep whatever was built before the throw.
                _retCode = GigaTouchGlobal.WriteException(ex);
            }
            return _retCode;
        }

        /// <summary>
        /// Chooses which state machine to scan and delegates to GetAllUsedContainerLayout, passing
        /// its out lists straight through. An index of -1 selects the main state machine in
        /// StateMachineXml; any other index selects from stateMachinesXml. The scanned machine's
        /// FileName is returned so results can be labelled.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUnusedContainerLayout(MMI pMMI, Int32 stateMachineToCheckIndex, out string checkedStateMachineName, out List<int> allUsedContainerLayouts, out List<string> allContainerLayoutUsers)
        {
            // If the selected state machine is missing or the index is out of range, no scan runs
            // and Fail is returned with an empty name and null lists.
            GigaTouchGlobal.RetCodes _retCode = GigaTouchGlobal.RetCodes.Fail;
            allUsedContainerLayouts = null;
            allContainerLayoutUsers = null;
            checkedStateMachineName = "";
            try
            {
                // -1 is the marker for the main state machine; every other value is treated as an
                // index into stateMachinesXml.
                if (stateMachineToCheckIndex == -1)
                {
                    //the main state machine is selected
                    if (pMMI.StateMachineXml != null)
                    {
                        checkedStateMachineName = pMMI.StateMachineXml.FileName;
                        _retCode = MMI.GetAllUsedContainerLayout(pMMI, pMMI.StateMachineXml, out allUsedContainerLayouts, out allContainerLayoutUsers);
                    }
                }
                else
                {
                    // The index must be below Count; an index at or past the end leaves the result
                    // as Fail.
                    if (pMMI.stateMachinesXml != null && stateMachineToCheckIndex < pMMI.stateMachinesXml.Count)
                    {
                        checkedStateMachineName = pMMI.stateMachinesXml[stateMachineToCheckIndex].FileName;
                        _retCode = MMI.GetAllUsedContainerLayout(pMMI, pMMI.stateMachinesXml[stateMachineToCheckIndex], out allUsedContainerLayouts, out allContainerLayoutUsers);
                    }
                }               
            }
            catch (Exception ex)
            {
                _retCode = GigaTouchGlobal.WriteException(ex);
            }
            return _retCode;
        }

        /// <summary>
        /// Same algorithm as the parameter keyboard collector, applied to container layouts:
        /// collects every Layout other than -1 from screens and sub-screen cases, then drops values
        /// equal to an Id in Body.ContainerTypes. The returned layouts list and users list stay
        /// index-aligned.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUsedContainerLayout(MMI pMMI, XmlStateMachine stateMachine, out List<int> allUsedContainerLayouts, out List<string> allContainerLayoutUsers)
        {
            GigaTouchGlobal.RetCodes _retCode = GigaTouchGlobal.RetCodes.Fail;
            allUsedContainerLayouts = null;
            allContainerLayoutUsers = null;
            try
            {
                if (stateMachine != null)
                {
                    // Lists are created before scanning, so a caught exception leaves a partial
                    // result in the out parameters.
                    allUsedContainerLayouts = new List<int>();
                    allContainerLayoutUsers = new List<string>();

                    //screen containers
                    if (stateMachine.Body.Screens != null)
                    {
                        for (int screenIndex = 0; screenIndex < stateMachine.Body.Screens.Screens.Count; screenIndex++)
                        {
                            if (stateMachine.Body.Screens.Screens[screenIndex].Containers != null)
                            {
                                for (int containerInScreenIndex = 0; containerInScreenIndex < stateMachine.Body.Screens.Screens[screenIndex].Containers.Count; containerInScreenIndex++)
                                {
                                    if (stateMachine.Body.Screens.Screens[screenIndex].Containers[containerInScreenIndex].Layout != -1)
                                    {
                                        allUsedContainerLayouts.Add(stateMachine.Body.Screens.Screens[screenIndex].Containers[containerInScreenIndex].Layout);
                                        allContainerLayoutUsers.Add("Screen Id=" + stateMachine.Body.Screens.Screens[screenIndex].Id.ToString());
                                    }
                                }
                            }

                            // Containers inside sub-screen switch cases are collected with the
                            // switch and case ids in the user text.
                            if (stateMachine.Body.Screens.Screens[screenIndex].SubScreenSwitches != null)
                            {
                                //sub screen containers
                                for (int switchIndex = 0; switchIndex < stateMachine.Body.Screens.Screens[screenIndex].SubScreenSwitches.Count; switchIndex++)
                                {
                                    for (int caseIndex = 0; caseIndex < stateMachine.Body.Screens.Screens[screenIndex].SubScreenSwitches[switchIndex].Cases.Count; caseIndex++)
                                    {
                                        for (int containerInScreenIndex = 0; containerInScreenIndex < stateMachine.Body.Screens.Screens[screenIndex].SubScreenSwitches[switchIndex].Cases[caseIndex].Containers.Count; containerInScreenIndex++)
                                        {
                                            if (stateMachine.Body.Screens.Screens[screenIndex].SubScreenSwitches[switchIndex].Cases[caseIndex].Containers[containerInScreenIndex].Layout != -1)
                                            {
                                                allUsedContainerLayouts.Add(stateMachine.Body.Screens.Screens[screenIndex].SubScreenSwitches[switchIndex].Cases[caseIndex].Containers[containerInScreenIndex].Layout);
                                                allContainerLayoutUsers.Add("Screen Id=" + stateMachine.Body.Screens.Screens[screenIndex].Id.ToString() +
                                                                            ", Switch Id=" + stateMachine.Body.Screens.Screens[screenIndex].SubScreenSwitches[switchIndex].Id +
                                                                            ", Case Id=" + stateMachine.Body.Screens.Screens[screenIndex].SubScreenSwitches[switchIndex].Cases[caseIndex].Id);

                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }

                    //in containers can be used other containers
                    if (stateMachine.Body.ContainerTypes != null && allUsedContainerLayouts != null && allUsedContainerLayouts != null)
                    {
                        // Removal pass: every collected layout equal to some container type's Id
                        // is removed along with its user entry, leaving only layouts that match no
                        // type Id.
                        for (int containerIndex = 0; containerIndex < stateMachine.Body.ContainerTypes.ContainerTypes.Count; containerIndex++)
                        {
                            // The index moves forward only when the element at i is kept, because
                            // RemoveAt shifts the next element down into slot i.
                            for (int i = 0; i < allUsedContainerLayouts.Count;)
                            {
                                if (stateMachine.Body.ContainerTypes.ContainerTypes[containerIndex].Id == allUsedContainerLayouts[i])
                                {
                                    allUsedContainerLayouts.RemoveAt(i);
                                    allContainerLayoutUsers.RemoveAt(i);
                                }
                                else
                                {
                                    i++;
                                }
                            }
                        }
                    }
                    _retCode = GigaTouchGlobal.RetCodes.Ok;

                    _retCode = GigaTouchGlobal.RetCodes.Ok;
                }
                // No remaining layouts is reported as a null layouts list; the users list stays
                // empty rather than null.
                if (allUsedContainerLayouts.Count == 0)
                {
                    allUsedContainerLayouts = null;
                }
            }
            catch (Exception ex)
            {
                _retCode = GigaTouchGlobal.WriteException(ex);
            }
            return _retCode;
        }

        /// <summary>
        /// Chooses the state machine to scan, -1 for the main one or an index into
        /// stateMachinesXml, and calls the screen-level picture box collector. The scanned
        /// machine's FileName is returned alongside the list. Fail is returned with an empty name
        /// and null list when the selected machine is missing or the index is not below Count.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUsedPictureBoxId(MMI pMMI, Int32 stateMachineToCheckIndex, out string checkedStateMachineName, out List<StateMachineObjectDefinition> pictureBoxIdUsers)
        {
            GigaTouchGlobal.RetCodes _retCode = GigaTouchGlobal.RetCodes.Fail;
            pictureBoxIdUsers = null;
            checkedStateMachineName = "";
            try
            {
                if (stateMachineToCheckIndex == -1)
                {
                    //the main state machine is selected
                    if (pMMI.StateMachineXml != null)
                    {
                        checkedStateMachineName = pMMI.StateMachineXml.FileName;
                        _retCode = MMI.GetAllUsedPictureBoxId(pMMI, pMMI.StateMachineXml, out pictureBoxIdUsers);
                    }
                }
                else
                {
                    if (pMMI.stateMachinesXml != null && stateMachineToCheckIndex < pMMI.stateMachinesXml.Count)
                    {
                        checkedStateMachineName = pMMI.stateMachinesXml[stateMachineToCheckIndex].FileName;
                        _retCode = MMI.GetAllUsedPictureBoxId(pMMI, pMMI.stateMachinesXml[stateMachineToCheckIndex], out pictureBoxIdUsers);
                    }
                }
            }
            catch (Exception ex)
            {
                _retCode = GigaTouchGlobal.WriteException(ex);
            }
            return _retCode;
        }

        /// <summary>
        /// Builds one entry for each picture box reachable from each screen. Boxes placed on the
        /// screen itself, boxes on screen buttons, and boxes on buttons of the selection keyboard,
        /// parameter keyboard and container types that the screen references by Layout are all
        /// included. Only objects whose ReadSwitch is empty are followed or recorded. Sub-screen
        /// switch cases are not visited here; the case-level overload appends those. Entries are
        /// grouped by screen in screen order, which FilterUniquePictureBoxId relies on.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUsedPictureBoxId(MMI pMMI, XmlStateMachine stateMachineToCheck, out List<StateMachineObjectDefinition> pictureBoxIdUsers)
        {
            // Starts as Ok, unlike the layout collectors, so a null state machine returns Ok with
            // a null list rather than Fail.
            GigaTouchGlobal.RetCodes _retCode = GigaTouchGlobal.RetCodes.Ok;
            pictureBoxIdUsers = null;
            try
            {
                if (stateMachineToCheck != null)
                {
                    // The list is assigned before walking, so if an exception is caught the caller
                    // still receives the entries gathered so far.
                    pictureBoxIdUsers = new List<StateMachineObjectDefinition>();

                    foreach (XmlStateMachine_Screen screenDef in stateMachineToCheck.Body.Screens.Screens)
                    {
                        //screen
                        foreach (XmlStateMachine_PictureBox pictureBoxInScreenDef in screenDef.PictureBoxes)
                        {
                            // Only picture boxes with an empty ReadSwitch are recorded; one with
                            // any ReadSwitch text is skipped.
                            if (pictureBoxInScreenDef.ReadSwitch == "")
                            {
                                // Entry for a box placed directly on a screen: just the screen id
                                // and the picture box item.
                                pictureBoxIdUsers.Add(new StateMachineObjectDefinition(screenDef.Id, new StateMachineItemDefinition(pictureBoxInScreenDef.Id, GigaTouchGlobal.PreviewableScreenObject.PictureBox)));
                            }
                        }

                        //screen buttons
                        foreach (XmlStateMachine_Button buttonInScreenDef in screenDef.Buttons)
                        {
                            // A button with a non-empty ReadSwitch is skipped together with all
                            // picture boxes it holds.
                            if (buttonInScreenDef.ReadSwitch == "")
                            {
                                foreach (XmlStateMachine_PictureBox pictureBoxInScreenDef in buttonInScreenDef.PictureBoxes)
                                {
                                    if (pictureBoxInScreenDef.ReadSwitch == "")
                                    {
                                        // Entry for a box on a screen button records the screen
                                        // id, the picture box and the owning button.
                                        pictureBoxIdUsers.Add(new StateMachineObjectDefinition(screenDef.Id, new StateMachineItemDefinition(pictureBoxInScreenDef.Id, GigaTouchGlobal.PreviewableScreenObject.PictureBox), new StateMachineItemDefinition(buttonInScreenDef.Id, GigaTouchGlobal.PreviewableScreenObject.Button)));
                                    }
                                }
                            }
                        }

                        //screen-selectionKeyboard
                        foreach (XmlStateMachine_SelectionKeyboard keyboardInScreenDef in screenDef.SelectionKeyboards)
                        {
                            if (keyboardInScreenDef.ReadSwitch == "")
                            {
                                // The keyboard placed on the screen is resolved to its type by
                                // comparing Layout values, not Ids; the type's buttons are then
                                // searched for picture boxes.
                                foreach (XmlStateMachine_SelectionKeyboardType keyboardDef in stateMachineToCheck.Body.SelectionKeyboardTypes.SelectionKeyboardTypes)
                                {
                                    if (keyboardDef.Layout == keyboardInScreenDef.Layout)
                                    {
                                        //in selection keyboard buttons
                                        foreach (XmlStateMachine_Button buttonInSelectionKeyboardDef in keyboardDef.Buttons)
                                        {
                                            if (buttonInSelectionKeyboardDef.ReadSwitch == "")
                                            {
                                                foreach (XmlStateMachine_PictureBox pictureBoxInScreenDef in buttonInSelectionKeyboardDef.PictureBoxes)
                                                {
                                                    if (pictureBoxInScreenDef.ReadSwitch == "")
                                                    {
                                                        // Entry records screen id, picture box, owning
                                                        // button and the keyboard layout tagged as a
                                                        // selection keyboard.
                                                        pictureBoxIdUsers.Add(new StateMachineObjectDefinition(screenDef.Id, new StateMachineItemDefinition(pictureBoxInScreenDef.Id, GigaTouchGlobal.PreviewableScreenObject.PictureBox), new StateMachineItemDefinition(buttonInSelectionKeyboardDef.Id, GigaTouchGlobal.PreviewableScreenObject.Button), new StateMachineKeyboardDefinition(keyboardDef.Layout, GigaTouchGlobal.KeyboardType.Selection)));
                                                    }
                                                }
                                            }                                           
                                        }
                                        // Stops at the first type with a matching Layout, so if
                                        // several types share one Layout value only the first
                                        // one's buttons are scanned.
                                        break;
                                    }
                                }
                            }
                        }

                        //screen-ParameterKeyboard
                        foreach (XmlStateMachine_ParameterKeyboard keyboardInScreenDef in screenDef.ParameterKeyboards)
                        {
                            // Same lookup as for selection keyboards, against
                            // Body.ParameterKeyboardTypes and tagged as a parameter keyboard.
                            if (keyboardInScreenDef.ReadSwitch == "")
                            {
                                foreach (XmlStateMachine_ParameterKeyboardType keyboardDef in stateMachineToCheck.Body.ParameterKeyboardTypes.ParameterKeyboardTypes)
                                {
                                    if (keyboardDef.Layout == keyboardInScreenDef.Layout)
                                    {
                                        //in parameter keyboard buttons
                                        foreach (XmlStateMachine_Button buttonInParameterKeyboardDef in keyboardDef.Buttons)
                                        {
                                            if (buttonInParameterKeyboardDef.ReadSwitch == "")
                                            {
                                                foreach (XmlStateMachine_PictureBox pictureBoxInScreenDef in buttonInParameterKeyboardDef.PictureBoxes)
                                                {
                                                    if (pictureBoxInScreenDef.ReadSwitch == "")
                                                    {
                                                        pictureBoxIdUsers.Add(new StateMachineObjectDefinition(screenDef.Id, new StateMachineItemDefinition(pictureBoxInScreenDef.Id, GigaTouchGlobal.PreviewableScreenObject.PictureBox), new StateMachineItemDefinition(buttonInParameterKeyboardDef.Id, GigaTouchGlobal.PreviewableScreenObject.Button), new StateMachineKeyboardDefinition(keyboardDef.Layout, GigaTouchGlobal.KeyboardType.Parameter)));
                                                    }
                                                }
                                            }
                                        }
                                        // Only the first parameter keyboard type with the matching
                                        // Layout is scanned.
                                        break;
                                    }
                                }
                            }
                        }

                        //screen-Container
                        foreach (XmlStateMachine_Container containerInScreenDef in screenDef.Containers)
                        {
                            // Containers placed on the screen are resolved to a container type by
                            // Layout and that type's buttons are searched.
                            if (containerInScreenDef.ReadSwitch == "")
                            {
                                foreach (XmlStateMachine_ContainerType containerDef in stateMachineToCheck.Body.ContainerTypes.ContainerTypes)
                                {
                                    if (containerDef.Layout == containerInScreenDef.Layout)
                                    {
                                        //in container buttons
                                        foreach (XmlStateMachine_Button buttonInContainerDef in containerDef.Buttons)
                                        {
                                            if (buttonInContainerDef.ReadSwitch == "")
                                            {
                                                foreach (XmlStateMachine_PictureBox pictureBoxInScreenDef in buttonInContainerDef.PictureBoxes)
                                                {
                                                    if (pictureBoxInScreenDef.ReadSwitch == "")
                                                    {
                                                        // The container's layout is recorded through a
                                                        // StateMachineKeyboardDefinition, with the
                                                        // KeyboardType value shown here.
                                                        pictureBoxIdUsers.Add(new StateMachineObjectDefinition(screenDef.Id, new StateMachineItemDefinition(pictureBoxInScreenDef.Id, GigaTouchGlobal.PreviewableScreenObject.PictureBox), new StateMachineItemDefinition(buttonInContainerDef.Id, GigaTouchGlobal.PreviewableScreenObject.Button), new StateMachineKeyboardDefinition(containerDef.Layout, GigaTouchGlobal.KeyboardType.Parameter)));
                                                    }
                                                }
                                            }
                                        }
                                        // Only the first container type with the matching Layout
                                        // contributes entries.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, for example from a missing collection in the XML model, is passed
                // to WriteException and its code returned.
                _retCode = GigaTouchGlobal.WriteException(ex);
            }
            return _retCode;
        }

        /// <summary>
        /// Appends the picture box users of one sub-screen switch case to a list the caller owns;
        /// the list must already exist because entries are added with Add. The caller supplies the
        /// screen and switch ids, since the case itself is not linked to them here. The same
        /// sources as the screen-level walk are covered, and every entry also carries switchId and
        /// the case's own Id.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUsedPictureBoxId(MMI pMMI, XmlStateMachine stateMachineToCheck, XmlStateMachine_SubScreenCase caseDefinition, Int32 switchId, Int32 screenId, ref List<StateMachineObjectDefinition> pictureBoxIdUsers)
        {
            // Starts Ok, so a null case returns Ok and leaves the caller's list unchanged.
            GigaTouchGlobal.RetCodes _retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // A null case definition simply adds nothing.
                if (caseDefinition != null)
                {                   
                    //case
                    foreach (XmlStateMachine_PictureBox pictureBoxInCaseDef in caseDefinition.PictureBoxes)
                    {
                        if (pictureBoxInCaseDef.ReadSwitch == "")
                        {
                            // Entry for a box placed directly in the case: screen id, picture box,
                            // switch id and case id.
                            pictureBoxIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(pictureBoxInCaseDef.Id, GigaTouchGlobal.PreviewableScreenObject.PictureBox), switchId, caseDefinition.Id));
                        }
                    }

                    //case buttons
                    foreach (XmlStateMachine_Button buttonInCaseDef in caseDefinition.Buttons)
                    {
                        // Buttons with a non-empty ReadSwitch are skipped along with their picture
                        // boxes.
                        if (buttonInCaseDef.ReadSwitch == "")
                        {
                            foreach (XmlStateMachine_PictureBox pictureBoxInScreenDef in buttonInCaseDef.PictureBoxes)
                            {
                                if (pictureBoxInScreenDef.ReadSwitch == "")
                                {
                                    // Entry for a box on a case button adds the button item
                                    // between the picture box and the switch/case ids.
                                    pictureBoxIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(pictureBoxInScreenDef.Id, GigaTouchGlobal.PreviewableScreenObject.PictureBox), new StateMachineItemDefinition(buttonInCaseDef.Id, GigaTouchGlobal.PreviewableScreenObject.Button), switchId, caseDefinition.Id));
                                }
                            }
                        }
                    }

                    //case-selectionKeyboard
                    foreach (XmlStateMachine_SelectionKeyboard selectionKeyboardInCaseDef in caseDefinition.SelectionKeyboards)
                    {
                        if (selectionKeyboardInCaseDef.ReadSwitch == "")
                        {
                            // The case's selection keyboard is resolved to a type in the whole
                            // state machine by matching Layout.
                            foreach (XmlStateMachine_SelectionKeyboardType keyboardDef in stateMachineToCheck.Body.SelectionKeyboardTypes.SelectionKeyboardTypes)
                            {
                                if (keyboardDef.Layout == selectionKeyboardInCaseDef.Layout)
                                {
                                    foreach (XmlStateMachine_Button button in keyboardDef.Buttons)
                                    {
                                        if (button.ReadSwitch == "")
                                        {
                                            foreach (XmlStateMachine_PictureBox pictureBoxInScreenDef in button.PictureBoxes)
                                            {
                                                if (pictureBoxInScreenDef.ReadSwitch == "")
                                                {
                                                    pictureBoxIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(pictureBoxInScreenDef.Id, GigaTouchGlobal.PreviewableScreenObject.PictureBox), new StateMachineItemDefinition(button.Id, GigaTouchGlobal.PreviewableScreenObject.Button), new StateMachineKeyboardDefinition(keyboardDef.Layout, GigaTouchGlobal.KeyboardType.Selection), switchId, caseDefinition.Id));
                                                }
                                            }
                                        }
                                    }
                                    // Only the first selection keyboard type whose Layout matches
                                    // is scanned.
                                    break;
                                }
                            }
                        }
                    }

                    //case-ParameterKeyboard
                    foreach (XmlStateMachine_ParameterKeyboard parameterKeyboardInCaseDef in caseDefinition.ParameterKeyboards)
                    {
                        if (parameterKeyboardInCaseDef.ReadSwitch == "")
                        {
                            // The case's parameter keyboard is resolved the same way, against the
                            // state machine's parameter keyboard types.
                            foreach (XmlStateMachine_ParameterKeyboardType keyboardDef in stateMachineToCheck.Body.ParameterKeyboardTypes.ParameterKeyboardTypes)
                            {
                                if (keyboardDef.Layout == parameterKeyboardInCaseDef.Layout)
                                {
                                    foreach (XmlStateMachine_Button button in keyboardDef.Buttons)
                                    {
                                        if (button.ReadSwitch == "")
                                        {
                                            foreach (XmlStateMachine_PictureBox pictureBoxInScreenDef in button.PictureBoxes)
                                            {
                                                if (pictureBoxInScreenDef.ReadSwitch == "")
                                                {
                                                    pictureBoxIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(pictureBoxInScreenDef.Id, GigaTouchGlobal.PreviewableScreenObject.PictureBox), new StateMachineItemDefinition(button.Id, GigaTouchGlobal.PreviewableScreenObject.Button), new StateMachineKeyboardDefinition(keyboardDef.Layout, GigaTouchGlobal.KeyboardType.Parameter), switchId, caseDefinition.Id));
                                                }
                                            }
                                        }
                                    }
                                    // Only the first parameter keyboard type with the matching
                                    // Layout is scanned.
                                    break;
                                }
                            }
                        }
                    }

                    //case-Container
                    foreach (XmlStateMachine_Container containerInCaseDef in caseDefinition.Containers)
                    {
                        if (containerInCaseDef.ReadSwitch == "")
                        {
                            // Containers in the case are resolved to a container type by Layout
                            // and that type's buttons searched.
                            foreach (XmlStateMachine_ContainerType containerDef in stateMachineToCheck.Body.ContainerTypes.ContainerTypes)
                            {
                                if (containerDef.Layout == containerInCaseDef.Layout)
                                {
                                    foreach (XmlStateMachine_Button button in containerDef.Buttons)
                                    {
                                        if (button.ReadSwitch == "")
                                        {
                                            foreach (XmlStateMachine_PictureBox pictureBoxInScreenDef in button.PictureBoxes)
                                            {
                                                if (pictureBoxInScreenDef.ReadSwitch == "")
                                                {
                                                    pictureBoxIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(pictureBoxInScreenDef.Id, GigaTouchGlobal.PreviewableScreenObject.PictureBox), new StateMachineItemDefinition(button.Id, GigaTouchGlobal.PreviewableScreenObject.Button), new StateMachineKeyboardDefinition(containerDef.Layout, GigaTouchGlobal.KeyboardType.Parameter), switchId, caseDefinition.Id));
                                                }
                                            }
                                        }
                                    }
                                    // Only the first container type with the matching Layout
                                    // contributes entries.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On an exception the caller's list keeps every entry added before the throw, and
                // WriteException's code is returned.
                _retCode = GigaTouchGlobal.WriteException(ex);
            }
            return _retCode;
        }

        /// <summary>
        /// Replaces the list with only the entries whose Id was already seen earlier within the
        /// same run of entries sharing one ScreenId. The first occurrence of each Id is kept out
        /// and every later occurrence is kept in. Example: for screen 1 with Ids [4, 7, 4, 4] the
        /// result is the second and third entries with Id 4. An empty result becomes null.
        /// </summary>
        public static GigaTouchGlobal.RetCodes FilterUniquePictureBoxId(MMI pMMI, ref List<StateMachineObjectDefinition> pictureBoxIdUsers)
        {
            GigaTouchGlobal.RetCodes _retCode = GigaTouchGlobal.RetCodes.Fail;
            // -1 forces a new tracking set on the first entry.
            Int32 _currentScreenChecking = -1;
            List<StateMachineObjectDefinition> pictureBoxIdUsersRetVal = null;
            List<Int32> pictureBoxIdsInActualScreenChecking = null; 
            try
            {
                if (pictureBoxIdUsers != null)
                {
                    // The result is built in a separate list and only written back to the ref
                    // parameter at the end, so the input is not touched if an exception is caught
                    // mid-loop.
                    pictureBoxIdUsersRetVal = new List<StateMachineObjectDefinition>();

                    for (int i = 0; i < pictureBoxIdUsers.Count ; i++)
                    {
                        // Tracking restarts whenever ScreenId changes between neighbouring
                        // entries, so repeats are detected only within a consecutive run. This is
                        // why the collectors emit entries grouped by screen.
                        if (_currentScreenChecking != pictureBoxIdUsers[i].ScreenId)
                        {
                            _currentScreenChecking = pictureBoxIdUsers[i].ScreenId;
                            pictureBoxIdsInActualScreenChecking = new List<int>();
                        }

                        // A second or later entry with the same Id in this run is reported as a
                        // duplicate.
                        if (pictureBoxIdsInActualScreenChecking.Contains(pictureBoxIdUsers[i].Id))
                        {
                            //this is a double, should be resolved
                            pictureBoxIdUsersRetVal.Add(pictureBoxIdUsers[i]);
                        }
                        else
                        {
                            // The first entry with a given Id is remembered but not reported.
                            pictureBoxIdsInActualScreenChecking.Add(pictureBoxIdUsers[i].Id);
                        }                       
                    }
                }

                // No duplicates means the ref list is set to null rather than to an empty list.
                if (pictureBoxIdUsersRetVal.Count == 0)
                {
                    pictureBoxIdUsersRetVal = null;
                }
                // Overwrites the caller's list: after a successful call it holds only the
                // duplicates, or null.
                pictureBoxIdUsers = pictureBoxIdUsersRetVal;

                // Ok is set only after the write-back, so an exception leaves the code from
                // WriteException and the original list in place.
                _retCode = GigaTouchGlobal.RetCodes.Ok;
            }
            catch (Exception ex)
            {
                _retCode = GigaTouchGlobal.WriteException(ex);
            }
            return _retCode;
        }

        /// <summary>
        /// Index-based wrapper for QR code boxes, with the same selection rules as the picture box
        /// wrapper: -1 for the main state machine, otherwise an index below stateMachinesXml.Count.
        /// Fail with an empty name and null list is returned when nothing can be selected.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUsedQRCodeBoxId(MMI pMMI, Int32 stateMachineToCheckIndex, out string checkedStateMachineName, out List<StateMachineObjectDefinition> qrCodeBoxIdUsers)
        {
            GigaTouchGlobal.RetCodes _retCode = GigaTouchGlobal.RetCodes.Fail;
            qrCodeBoxIdUsers = null;
            checkedStateMachineName = "";
            try
            {
                if (stateMachineToCheckIndex == -1)
                {
                    //the main state machine is selected
                    if (pMMI.StateMachineXml != null)
                    {
                        checkedStateMachineName = pMMI.StateMachineXml.FileName;
                        _retCode = MMI.GetAllUsedQRCodeBoxId(pMMI, pMMI.StateMachineXml, out qrCodeBoxIdUsers);
                    }
                }
                else
                {
                    if (pMMI.stateMachinesXml != null && stateMachineToCheckIndex < pMMI.stateMachinesXml.Count)
                    {
                        checkedStateMachineName = pMMI.stateMachinesXml[stateMachineToCheckIndex].FileName;
                        _retCode = MMI.GetAllUsedQRCodeBoxId(pMMI, pMMI.stateMachinesXml[stateMachineToCheckIndex], out qrCodeBoxIdUsers);
                    }
                }
            }
            catch (Exception ex)
            {
                _retCode = GigaTouchGlobal.WriteException(ex);
            }
            return _retCode;
        }

        /// <summary>
        /// Collects QR code box users exactly as the screen-level picture box collector does, but
        /// reading QRCodeBoxes collections and tagging items as QRCodeBox. Screen boxes, screen
        /// button boxes, and boxes on buttons of referenced selection keyboard, parameter keyboard
        /// and container types are included, filtered by empty ReadSwitch. Sub-screen switch cases
        /// are not visited. Entries are grouped by screen in screen order.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUsedQRCodeBoxId(MMI pMMI, XmlStateMachine stateMachineToCheck, out List<StateMachineObjectDefinition> qrCodeBoxIdUsers)
        {
            // Starts Ok, so a null state machine returns Ok with a null list.
            GigaTouchGlobal.RetCodes _retCode = GigaTouchGlobal.RetCodes.Ok;
            qrCodeBoxIdUsers = null;
            try
            {
                if (stateMachineToCheck != null)
                {
                    // Assigned before the walk, so partial results survive a caught exception.
                    qrCodeBoxIdUsers = new List<StateMachineObjectDefinition>();

                    foreach (XmlStateMachine_Screen screenDef in stateMachineToCheck.Body.Screens.Screens)
                    {
                        //screen
                        foreach (XmlStateMachine_QRCodeBox qrCodeBoxInScreenDef in screenDef.QRCodeBoxes)
                        {
                            if (qrCodeBoxInScreenDef.ReadSwitch == "")
                            {
                                // Entry for a QR code box placed directly on a screen: screen id
                                // and the box item only.
                                qrCodeBoxIdUsers.Add(new StateMachineObjectDefinition(screenDef.Id, new StateMachineItemDefinition(qrCodeBoxInScreenDef.Id, GigaTouchGlobal.PreviewableScreenObject.QRCodeBox)));
                            }
                        }

                        //screen buttons
                        foreach (XmlStateMachine_Button buttonInScreenDef in screenDef.Buttons)
                        {
                            if (buttonInScreenDef.ReadSwitch == "")
                            {
                                foreach (XmlStateMachine_QRCodeBox qrCodeBoxInScreenDef in buttonInScreenDef.QRCodeBoxes)
                                {
                                    if (qrCodeBoxInScreenDef.ReadSwitch == "")
                                    {
                                        // Entry for a box on a screen button records the screen
                                        // id, the box and the owning button.
                                        qrCodeBoxIdUsers.Add(new StateMachineObjectDefinition(screenDef.Id, new StateMachineItemDefinition(qrCodeBoxInScreenDef.Id, GigaTouchGlobal.PreviewableScreenObject.QRCodeBox), new StateMachineItemDefinition(buttonInScreenDef.Id, GigaTouchGlobal.PreviewableScreenObject.Button)));
                                    }
                                }
                            }
                        }

                        //screen-selectionKeyboard
                        foreach (XmlStateMachine_SelectionKeyboard keyboardInScreenDef in screenDef.SelectionKeyboards)
                        {
                            if (keyboardInScreenDef.ReadSwitch == "")
                            {
                                // The screen's selection keyboard is resolved to a type by
                                // comparing Layout values, and that type's buttons are searched.
                                foreach (XmlStateMachine_SelectionKeyboardType keyboardDef in stateMachineToCheck.Body.SelectionKeyboardTypes.SelectionKeyboardTypes)
                                {
                                    if (keyboardDef.Layout == keyboardInScreenDef.Layout)
                                    {
                                        //in selection keyboard buttons
                                        foreach (XmlStateMachine_Button buttonInSelectionKeyboardDef in keyboardDef.Buttons)
                                        {
                                            if (buttonInSelectionKeyboardDef.ReadSwitch == "")
                                            {
                                                foreach (XmlStateMachine_QRCodeBox qrCodeBoxInScreenDef in buttonInSelectionKeyboardDef.QRCodeBoxes)
                                                {
                                                    if (qrCodeBoxInScreenDef.ReadSwitch == "")
                                                    {
                                                        qrCodeBoxIdUsers.Add(new StateMachineObjectDefinition(screenDef.Id, new StateMachineItemDefinition(qrCodeBoxInScreenDef.Id, GigaTouchGlobal.PreviewableScreenObject.QRCodeBox), new StateMachineItemDefinition(buttonInSelectionKeyboardDef.Id, GigaTouchGlobal.PreviewableScreenObject.Button), new StateMachineKeyboardDefinition(keyboardDef.Layout, GigaTouchGlobal.KeyboardType.Selection)));
                                                    }
                                                }
                                            }
                                        }
                                        // Stops at the first selection keyboard type whose Layout
                                        // matches.
                                        break;
                                    }
                                }
                            }
                        }

                        //screen-ParameterKeyboard
                        foreach (XmlStateMachine_ParameterKeyboard keyboardInScreenDef in screenDef.ParameterKeyboards)
                        {
                            if (keyboardInScreenDef.ReadSwitch == "")
                            {
                                // Parameter keyboards placed on the screen are resolved the same
                                // way against the parameter keyboard types.
                                foreach (XmlStateMachine_ParameterKeyboardType keyboardDef in stateMachineToCheck.Body.ParameterKeyboardTypes.ParameterKeyboardTypes)
                                {
                                    if (keyboardDef.Layout == keyboardInScreenDef.Layout)
                                    {
                                        //in parameter keyboard buttons
                                        foreach (XmlStateMachine_Button buttonInParameterKeyboardDef in keyboardDef.Buttons)
                                        {
                                            if (buttonInParameterKeyboardDef.ReadSwitch == "")
                                            {
                                                foreach (XmlStateMachine_QRCodeBox qrCodeBoxInScreenDef in buttonInParameterKeyboardDef.QRCodeBoxes)
                                                {
                                                    if (qrCodeBoxInScreenDef.ReadSwitch == "")
                                                    {
                                                        qrCodeBoxIdUsers.Add(new StateMachineObjectDefinition(screenDef.Id, new StateMachineItemDefinition(qrCodeBoxInScreenDef.Id, GigaTouchGlobal.PreviewableScreenObject.QRCodeBox), new StateMachineItemDefinition(buttonInParameterKeyboardDef.Id, GigaTouchGlobal.PreviewableScreenObject.Button), new StateMachineKeyboardDefinition(keyboardDef.Layout, GigaTouchGlobal.KeyboardType.Parameter)));
                                                    }
                                                }
                                            }
                                        }
                                        // Only the first parameter keyboard type with the matching
                                        // Layout contributes entries.
                                        break;
                                    }
                                }
                            }
                        }

                        //screen-Container
                        foreach (XmlStateMachine_Container containerInScreenDef in screenDef.Containers)
                        {
                            if (containerInScreenDef.ReadSwitch == "")
                            {
                                // Containers on the screen are resolved to a container type by
                                // Layout, and that type's buttons are searched for QR code boxes.
                                foreach (XmlStateMachine_ContainerType containerDef in stateMachineToCheck.Body.ContainerTypes.ContainerTypes)
                                {
                                    if (containerDef.Layout == containerInScreenDef.Layout)
                                    {
                                        //in container buttons
                                        foreach (XmlStateMachine_Button buttonInContainerDef in containerDef.Buttons)
                                        {
                                            if (buttonInContainerDef.ReadSwitch == "")
                                            {
                                                foreach (XmlStateMachine_QRCodeBox qrCodeBoxInScreenDef in buttonInContainerDef.QRCodeBoxes)
                                                {
                                                    if (qrCodeBoxInScreenDef.ReadSwitch == "")
                                                    {
                                                        // The container layout is recorded through a
                                                        // StateMachineKeyboardDefinition, with the
                                                        // KeyboardType value shown here.
                                                        qrCodeBoxIdUsers.Add(new StateMachineObjectDefinition(screenDef.Id, new StateMachineItemDefinition(qrCodeBoxInScreenDef.Id, GigaTouchGlobal.PreviewableScreenObject.QRCodeBox), new StateMachineItemDefinition(buttonInContainerDef.Id, GigaTouchGlobal.PreviewableScreenObject.Button), new StateMachineKeyboardDefinition(containerDef.Layout, GigaTouchGlobal.KeyboardType.Parameter)));
                                                    }
                                                }
                                            }
                                        }
                                        // Only the first container type with the matching Layout
                                        // contributes entries.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception during the walk is handed to WriteException, whose code is
                // returned with the partially filled list.
                _retCode = GigaTouchGlobal.WriteException(ex);
            }
            return _retCode;
        }

    }
}
