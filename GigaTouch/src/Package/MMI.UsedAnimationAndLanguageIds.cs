/*
 * Gathers the animation boxes and buttons of a screen state machine that refer to an animation or
 * language id. Each id goes into a list that runs parallel to a list of
 * StateMachineObjectDefinition entries saying where the id is used, so entry i of the id list
 * belongs to entry i of the user list. Top-level methods walk the screens and pass each sub-screen
 * case to an overload that appends to the same lists. The Filter methods then drop every entry
 * whose id matches a defined animation or language, which leaves only references to ids with no
 * definition. Each method starts from Fail, sets Ok on success, and returns WriteException's code
 * when it catches an exception.
 */
using System;
using System.Collections.Generic;
using GigaTouch.XmlConversion;

namespace GigaTouch.Package
{
    /*------------------------------------------------*/
    /*ESTA CLASSE GERENCIA TODO O PROJETO DA INTERFACE*/
    /*------------------------------------------------*/

    public partial class MMI
    {
        /*FUNCOES "PUBLICAS"*/
        public static GigaTouchGlobal.RetCodes GetAllUsedAnimationId(MMI pMMI, XmlStateMachine_SubScreenCase stateMachineCase, int switchId, int screenId, ref List<int> allUsedAnimationIds, ref List<StateMachineObjectDefinition> allAnimationIdUsers)
        {
            //Variáveis
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            //Procedimento
            try
            {
                // Fail is returned untouched when the case or either list is null. The lists are
                // passed by ref so this overload appends to the caller's lists; it never assigns
                // new lists to them.
                if (stateMachineCase != null && allUsedAnimationIds != null && allAnimationIdUsers != null)
                {
                    // A case with no animation box list still counts as a success: nothing is
                    // appended and Ok is returned.
                    if (stateMachineCase.AnimationBoxes != null)
                    {
                        //Boxes
                        for (int box = 0; box < stateMachineCase.AnimationBoxes.Count; box++)
                        {
                            // An AnimationId of -1 marks a box with no animation assigned, so that
                            // box is not reported as a use.
                            if (stateMachineCase.AnimationBoxes[box].AnimationId != -1)
                            {
                                // The id and its user are added in the same step so the two lists
                                // stay aligned by index. FilterNonExistingAnimationId depends on
                                // this when it removes both at the same position.
                                allUsedAnimationIds.Add(stateMachineCase.AnimationBoxes[box].AnimationId);
                                // A box inside a sub-screen case is recorded with the switch id
                                // and the case's ScreenCase as well as the screen id, so the use
                                // can be traced to that exact case. Repeated ids are kept, one
                                // entry per box.
                                allAnimationIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(stateMachineCase.AnimationBoxes[box].Id, GigaTouchGlobal.PreviewableScreenObject.AnimationBox, stateMachineCase.AnimationBoxes[box].ReadSwitch, stateMachineCase.AnimationBoxes[box].ReadCase), switchId, stateMachineCase.ScreenCase));
                            }
                        }
                    }

                    //Exit
                    ret = GigaTouchGlobal.RetCodes.Ok;
                } //if (stateMachineCase != null && allUsedAnimationIds != null && allAnimationIdUsers != null)
            } //try
            catch (Exception e)
            {
                // An exception, such as a null element inside AnimationBoxes, stops the scan.
                // Entries added before it stay in the lists, and the code from WriteException is
                // returned.
                ret = GigaTouchGlobal.WriteException(e);
            } //catch

            return ret;
        }

        /// <summary>
        /// Removes from both parallel lists every entry whose id matches an animation defined in
        /// pMMI.Animations, leaving only uses of ids with no definition. Both lists are edited in
        /// place and must have the same length and matching positions, as the Get methods build
        /// them.
        /// </summary>
        public static GigaTouchGlobal.RetCodes FilterNonExistingAnimationId(MMI pMMI, ref List<int> allUsedAnimationIds, ref List<StateMachineObjectDefinition> allAnimationIdUsers)
        {
            //Variáveis
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;
            // Position in the used-id list. It is reset for each defined animation and moves
            // forward only when nothing is removed.
            Int32 index = 0;

            //Procedimento
            try
            {
                // When either list is null, or the project has no global XML or no animations
                // loaded, nothing is filtered. Ok is still returned, because the Ok assignment
                // sits outside this check.
                if (allUsedAnimationIds != null && allAnimationIdUsers != null && pMMI.GlobalXml != null && pMMI.Animations != null)
                {
                    // Each defined animation makes one full pass over the remaining used ids, so
                    // the cost grows with the defined count times the used count. Example: used
                    // ids [3, 7, 3, 9] with users [A, B, C, D] and defined ids 3 and 9. The pass
                    // for 3 removes both 3s and leaves [7, 9]. The pass for 9 leaves [7] with user
                    // B.
                    for (int IdsCount = 0; IdsCount < pMMI.Animations.Animations.Count; IdsCount++)
                    {
                        index = 0;
                        while (index < allUsedAnimationIds.Count)
                        {
                            if (pMMI.Animations.Animations[IdsCount].Id == allUsedAnimationIds[index])
                            {
                                // RemoveAt shifts later items down, so index is not advanced here;
                                // the next item now sits at this same index and an increment would
                                // skip it. Removing from both lists at the same index keeps them
                                // aligned.
                                allUsedAnimationIds.RemoveAt(index);
                                allAnimationIdUsers.RemoveAt(index);
                            }
                            else
                            {
                                index++;
                            }
                        } //while (index < allUsedAnimationIds.Count) 
                    } //for (int IdsCount = 0; IdsCount < pMMI.Animations.Animations.Count; IdsCount++)
                } //if (allUsedAnimationIds != null && allAnimationIdUsers != null && pMMI.GlobalXml != null && pMMI.Animations != null)
                //Exit

                ret = GigaTouchGlobal.RetCodes.Ok;
            } //try
            catch (Exception e)
            {
                // If an exception stops the passes, the lists stay partly filtered and
                // WriteException's code is returned.
                ret = GigaTouchGlobal.WriteException(e);
            } //catch

            return ret;
        }

        /// <summary>
        /// Collects every animation box with an animation assigned on the screen whose Id equals
        /// targetScreenId, including boxes inside all cases of that screen's sub-screen switches.
        /// Only the users are collected here, not the animation ids. The out list starts as null
        /// and is created only after stateMachine is found to be non-null.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUsedAnimationBoxes(MMI pMMI, XmlStateMachine stateMachine, int targetScreenId, out List<StateMachineObjectDefinition> allAnimationBoxes)
        {
            //Variáveis
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;
            allAnimationBoxes = null;

            //Procedimento
            try
            {
                // A null state machine leaves allAnimationBoxes null and returns Fail.
                if (stateMachine != null)
                {
                    allAnimationBoxes = new List<StateMachineObjectDefinition>();
                    // Body itself is used without a null check; if it is null, the exception ends
                    // in the catch.
                    if (stateMachine.Body.Screens != null)
                    {
                        for (int screen = 0; screen < stateMachine.Body.Screens.Screens.Count; screen++)
                        {
                            // Screens are matched by Id, not by position. Every screen with the
                            // target id is scanned, and when nothing matches the result is an
                            // empty list with Ok.
                            if (targetScreenId == stateMachine.Body.Screens.Screens[screen].Id)
                            {
                                if (stateMachine.Body.Screens.Screens[screen].AnimationBoxes != null)
                                {
                                    //Animation Boxes
                                    for (int box = 0; box < stateMachine.Body.Screens.Screens[screen].AnimationBoxes.Count; box++)
                                    {
                                        // Boxes with AnimationId -1 have no animation and are left
                                        // out.
                                        if (stateMachine.Body.Screens.Screens[screen].AnimationBoxes[box].AnimationId != -1)
                                        {
                                            // Boxes placed directly on the screen use the
                                            // constructor without switch id and screen case, since
                                            // they belong to no sub-screen case.
                                            allAnimationBoxes.Add(new StateMachineObjectDefinition(stateMachine.Body.Screens.Screens[screen].Id, 
                                                                                                   new StateMachineItemDefinition(stateMachine.Body.Screens.Screens[screen].AnimationBoxes[box].Id,
                                                                                                                                  GigaTouchGlobal.PreviewableScreenObject.AnimationBox,
                                                                                                                                  stateMachine.Body.Screens.Screens[screen].AnimationBoxes[box].ReadSwitch,
                                                                                                                                  stateMachine.Body.Screens.Screens[screen].AnimationBoxes[box].ReadCase)));
                                        }
                                    }
                                }
                                
                                // Sub-screen cases are passed to the case overload of this method,
                                // which appends to the same list through ref.
                                if (stateMachine.Body.Screens.Screens[screen].SubScreenSwitches != null)
                                {
                                    //SubScreen
                                    for (int subscreen = 0; subscreen < stateMachine.Body.Screens.Screens[screen].SubScreenSwitches.Count; subscreen++)
                                    {
                                        // Each switch's Cases list is read without a null check.
                                        for (int c = 0; c < stateMachine.Body.Screens.Screens[screen].SubScreenSwitches[subscreen].Cases.Count; c++)
                                        {
                                            // Passing the switch Id and the screen Id lets the
                                            // overload record where in the screen each case's
                                            // boxes sit.
                                            ret = GetAllUsedAnimationBoxes(pMMI, stateMachine.Body.Screens.Screens[screen].SubScreenSwitches[subscreen].Cases[c], stateMachine.Body.Screens.Screens[screen].SubScreenSwitches[subscreen].Id, stateMachine.Body.Screens.Screens[screen].Id, ref allAnimationBoxes);
                                            if (ret != GigaTouchGlobal.RetCodes.Ok)
                                            {
                                                // The break leaves only the loop over this switch's
                                                // cases; the scan goes on with the next switch.
                                                break;
                                            }
                                        } //Case
                                    } //SubScreen
                                }
                            } //if (targetScreenId == stateMachine.Body.Screens.Screens[screen].Id)
                        } //Screen
                    } //if (stateMachine.Body.Screens != null)

                    //Exit
                    ret = GigaTouchGlobal.RetCodes.Ok;
                } //if (stateMachine != null)
            } //try
            catch (Exception e)
            {
                // On an exception, the list keeps whatever was added before it and
                // WriteException's code is returned.
                ret = GigaTouchGlobal.WriteException(e);
            } //catch

            return ret;
        }
        
        /// <summary>
        /// Appends each box in the case that has an animation to allAnimationIdUsers. It walks the
        /// case the same way as GetAllUsedAnimationId but keeps no id list. It returns Fail and
        /// adds nothing when the case or the list is null.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUsedAnimationBoxes(MMI pMMI, XmlStateMachine_SubScreenCase stateMachineCase, int switchId, int screenId, ref List<StateMachineObjectDefinition> allAnimationIdUsers)
        {
            //Variáveis
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            //Procedimento
            try
            {
                if (stateMachineCase != null && allAnimationIdUsers != null)
                {
                    if (stateMachineCase.AnimationBoxes != null)
                    {
                        //Boxes
                        for (int box = 0; box < stateMachineCase.AnimationBoxes.Count; box++)
                        {
                            // Boxes whose AnimationId is -1 are skipped.
                            if (stateMachineCase.AnimationBoxes[box].AnimationId != -1)
                            {
                                // The entry holds the screen id, switch id and ScreenCase, so the
                                // box can be found inside its sub-screen case.
                                allAnimationIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(stateMachineCase.AnimationBoxes[box].Id, GigaTouchGlobal.PreviewableScreenObject.AnimationBox, stateMachineCase.AnimationBoxes[box].ReadSwitch, stateMachineCase.AnimationBoxes[box].ReadCase), switchId, stateMachineCase.ScreenCase));
                            }
                        }
                    }

                    //Exit
                    ret = GigaTouchGlobal.RetCodes.Ok;
                } //if (stateMachineCase != null && allAnimationIdUsers != null)
            } //try
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e);
            } //catch

            return ret;
        }

        /// <summary>
        /// Picks the state machine to scan by index, then returns its file name along with the
        /// language ids it uses and their users. -1 selects the main StateMachineXml; any other
        /// value indexes the stateMachinesXml list. If the chosen machine is missing or the index
        /// is Count or larger, the outputs keep their starting values (empty name, null lists) and
        /// Fail is returned.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUsedLanguageId(MMI pMMI, int stateMachineToCheckIndex, out string checkedStateMachineName, out List<int> allUsedLanguageIds, out List<StateMachineObjectDefinition> allLanguageIdUsers)
        {
            //Variáveis
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;
            allUsedLanguageIds = null;
            allLanguageIdUsers = null;
            // The outputs are set first so they have values on every path, including when the
            // catch runs.
            checkedStateMachineName = "";

            //Procedimento
            try
            {
                if (stateMachineToCheckIndex == -1)
                {
                    if (pMMI.StateMachineXml != null)
                    {
                        checkedStateMachineName = pMMI.StateMachineXml.FileName;
                        // The name is set before the scan, so it is filled in even when the scan
                        // fails.
                        ret = MMI.GetAllUsedLanguageId(pMMI, pMMI.StateMachineXml, out allUsedLanguageIds, out allLanguageIdUsers);
                    } //if (pMMI.StateMachineXml != null)
                } //if (stateMachineToCheckIndex == -1)
                else
                {
                    // An index equal to or beyond Count is turned away here rather than left to
                    // throw.
                    if (pMMI.stateMachinesXml != null && stateMachineToCheckIndex < pMMI.stateMachinesXml.Count)
                    {
                        checkedStateMachineName = pMMI.stateMachinesXml[stateMachineToCheckIndex].FileName;
                        ret = MMI.GetAllUsedLanguageId(pMMI, pMMI.stateMachinesXml[stateMachineToCheckIndex], out allUsedLanguageIds, out allLanguageIdUsers);
                    }
                } //if(stateMachineToCheckIndex == -1)else
            } //try
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e);
            } //catch

            return ret;
        }

        /// <summary>
        /// Collects language ids from buttons on every screen, in every case of every sub-screen
        /// switch, and in the selection keyboard, parameter keyboard and container type
        /// definitions, recording each user in the parallel list. Screen entries carry a screen id.
        /// Keyboard and container entries carry a Layout and a KeyboardType instead.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUsedLanguageId(MMI pMMI, XmlStateMachine stateMachine, out List<int> allUsedLanguageIds, out List<StateMachineObjectDefinition> allLanguageIdUsers)
        {
            //Variáveis
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;
            allUsedLanguageIds = null;
            allLanguageIdUsers = null;

            //Procedimento
            try
            {
                // A null stateMachine leaves both outputs null and returns Fail.
                if (stateMachine != null)
                {
                    allUsedLanguageIds = new List<int>();
                    allLanguageIdUsers = new List<StateMachineObjectDefinition>();
                    if (stateMachine.Body.Screens != null)
                    {
                        for (int screen = 0; screen < stateMachine.Body.Screens.Screens.Count; screen++)
                        {
                            if (stateMachine.Body.Screens.Screens[screen].Buttons != null)
                            {
                                //Buttons
                                for (int button = 0; button < stateMachine.Body.Screens.Screens[screen].Buttons.Count; button++)
                                {
                                    // A LanguageId of -1 marks a button with no language text, so
                                    // it is not counted.
                                    if (stateMachine.Body.Screens.Screens[screen].Buttons[button].LanguageId != -1)
                                    {
                                        allUsedLanguageIds.Add(stateMachine.Body.Screens.Screens[screen].Buttons[button].LanguageId);
                                        // Buttons placed directly on a screen are recorded with
                                        // the screen Id and no switch or case.
                                        allLanguageIdUsers.Add(new StateMachineObjectDefinition(stateMachine.Body.Screens.Screens[screen].Id, new StateMachineItemDefinition(stateMachine.Body.Screens.Screens[screen].Buttons[button].Id, GigaTouchGlobal.PreviewableScreenObject.Button, stateMachine.Body.Screens.Screens[screen].Buttons[button].ReadSwitch, stateMachine.Body.Screens.Screens[screen].Buttons[button].ReadCase)));
                                    }
                                }
                            }
                            if (stateMachine.Body.Screens.Screens[screen].SubScreenSwitches != null)
                            {
                                //SubScreen
                                for (int subscreen = 0; subscreen < stateMachine.Body.Screens.Screens[screen].SubScreenSwitches.Count; subscreen++)
                                {
                                    for (int c = 0; c < stateMachine.Body.Screens.Screens[screen].SubScreenSwitches[subscreen].Cases.Count; c++)
                                    {
                                        // Buttons in sub-screen cases go through the case
                                        // overload, which appends to the same two lists.
                                        ret = GetAllUsedLanguageId(pMMI, stateMachine.Body.Screens.Screens[screen].SubScreenSwitches[subscreen].Cases[c], stateMachine.Body.Screens.Screens[screen].SubScreenSwitches[subscreen].Id, stateMachine.Body.Screens.Screens[screen].Id, ref allUsedLanguageIds, ref allLanguageIdUsers);
                                        if (ret != GigaTouchGlobal.RetCodes.Ok)
                                        {
                                            // The break ends only the loop over this switch's
                                            // cases; later switches and screens are still scanned.
                                            break;
                                        }
                                    } //Case
                                } //SubScreen
                            }
                        } //Screen
                    } //if (stateMachine.Body.Screens != null)

                    // Body.SelectionKeyboardTypes is used directly and only its inner list is
                    // checked for null. A missing wrapper ends in the catch, with the lists partly
                    // filled.
                    if (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes != null)
                    {
                        for (int keyboard = 0; keyboard < stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes.Count; keyboard++)
                        {
                            if (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[keyboard].Buttons != null)
                            {
                                for (int button = 0; button < stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[keyboard].Buttons.Count; button++)
                                {
                                    if (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[keyboard].Buttons[button].LanguageId != -1)
                                    {
                                        allUsedLanguageIds.Add(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[keyboard].Buttons[button].LanguageId);
                                        // Selection keyboard buttons are tagged SelectionButton
                                        // and KeyboardType.Selection. The entry has no screen id
                                        // because these keyboards sit under Body, not under a
                                        // screen.
                                        allLanguageIdUsers.Add(new StateMachineObjectDefinition(new StateMachineItemDefinition(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[keyboard].Buttons[button].Id, GigaTouchGlobal.PreviewableScreenObject.SelectionButton, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[keyboard].Buttons[button].ReadSwitch, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[keyboard].Buttons[button].ReadCase), new StateMachineKeyboardDefinition(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[keyboard].Layout, GigaTouchGlobal.KeyboardType.Selection)));
                                    }
                                }
                            }
                        }
                    } //if (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes != null)

                    // As with the selection keyboards, only the inner ParameterKeyboardTypes list
                    // is checked for null.
                    if (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes != null)
                    {
                        for (int keyboard = 0; keyboard < stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes.Count; keyboard++)
                        {
                            if (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[keyboard].Buttons != null)
                            {
                                for (int button = 0; button < stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[keyboard].Buttons.Count; button++)
                                {
                                    if (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[keyboard].Buttons[button].LanguageId != -1)
                                    {
                                        allUsedLanguageIds.Add(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[keyboard].Buttons[button].LanguageId);
                                        // Parameter keyboard buttons are tagged as a plain Button
                                        // with KeyboardType.Parameter.
                                        allLanguageIdUsers.Add(new StateMachineObjectDefinition(new StateMachineItemDefinition(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[keyboard].Buttons[button].Id, GigaTouchGlobal.PreviewableScreenObject.Button, stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[keyboard].Buttons[button].ReadSwitch, stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[keyboard].Buttons[button].ReadCase), new StateMachineKeyboardDefinition(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[keyboard].Layout, GigaTouchGlobal.KeyboardType.Parameter)));
                                    }
                                }
                            }
                        }
                    } //if (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes != null)

                    // Container types are walked the same way as the keyboards, and the loop
                    // variable name is reused.
                    if (stateMachine.Body.ContainerTypes.ContainerTypes != null)
                    {
                        for (int keyboard = 0; keyboard < stateMachine.Body.ContainerTypes.ContainerTypes.Count; keyboard++)
                        {
                            if (stateMachine.Body.ContainerTypes.ContainerTypes[keyboard].Buttons != null)
                            {
                                for (int button = 0; button < stateMachine.Body.ContainerTypes.ContainerTypes[keyboard].Buttons.Count; button++)
                                {
                                    if (stateMachine.Body.ContainerTypes.ContainerTypes[keyboard].Buttons[button].LanguageId != -1)
                                    {
                                        allUsedLanguageIds.Add(stateMachine.Body.ContainerTypes.ContainerTypes[keyboard].Buttons[button].LanguageId);
                                        // Container buttons are recorded with the Button tag and
                                        // KeyboardType.Parameter, the same values the parameter
                                        // keyboard loop uses.
                                        allLanguageIdUsers.Add(new StateMachineObjectDefinition(new StateMachineItemDefinition(stateMachine.Body.ContainerTypes.ContainerTypes[keyboard].Buttons[button].Id, GigaTouchGlobal.PreviewableScreenObject.Button, stateMachine.Body.ContainerTypes.ContainerTypes[keyboard].Buttons[button].ReadSwitch, stateMachine.Body.ContainerTypes.ContainerTypes[keyboard].Buttons[button].ReadCase), new StateMachineKeyboardDefinition(stateMachine.Body.ContainerTypes.ContainerTypes[keyboard].Layout, GigaTouchGlobal.KeyboardType.Parameter)));
                                    }
                                }
                            }
                        }
                    } //if (stateMachine.Body.ContainerTypes.ContainerTypes != null)
                    //Exit

                    ret = GigaTouchGlobal.RetCodes.Ok;
                } //if (stateMachine != null)
                // An empty id list is turned into null, so callers read null as meaning no
                // language ids were found; allLanguageIdUsers stays an empty list. A null id list
                // also makes FilterNonExistingLanguageId skip its work and return Ok.
                if (allUsedLanguageIds != null && allUsedLanguageIds.Count == 0)
                {
                    allUsedLanguageIds = null;
                }
            } //try
            catch (Exception e)
            {
                // An exception anywhere in the walk keeps the partly filled lists and returns
                // WriteException's code.
                ret = GigaTouchGlobal.WriteException(e);
            } //catch

            return ret;
        }

        /// <summary>
        /// Appends the language ids of a sub-screen case's buttons to both lists and records the
        /// screen id, switch id and ScreenCase for each. It fails without adding anything when the
        /// case or either list is null.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUsedLanguageId(MMI pMMI, XmlStateMachine_SubScreenCase stateMachineCase, int switchId, int screenId, ref List<int> allUsedLanguageIds, ref List<StateMachineObjectDefinition> allLanguageIdUsers)
        {
            //Variáveis
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            //Procedimento
            try
            {
                if (stateMachineCase != null && allUsedLanguageIds != null && allLanguageIdUsers != null)
                {
                    if (stateMachineCase.Buttons != null)
                    {
                        //Buttons
                        for (int button = 0; button < stateMachineCase.Buttons.Count; button++)
                        {
                            // Buttons with LanguageId -1 have no text assigned and are skipped.
                            if (stateMachineCase.Buttons[button].LanguageId != -1)
                            {
                                allUsedLanguageIds.Add(stateMachineCase.Buttons[button].LanguageId);
                                // Each id and its user are appended together to keep their
                                // positions aligned.
                                allLanguageIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(stateMachineCase.Buttons[button].Id, GigaTouchGlobal.PreviewableScreenObject.Button, stateMachineCase.Buttons[button].ReadSwitch, stateMachineCase.Buttons[button].ReadCase), switchId, stateMachineCase.ScreenCase));
                            }
                        }
                    }
                        
                    //Exit
                    ret = GigaTouchGlobal.RetCodes.Ok;
                } //if (stateMachineCase != null && allUsedLanguageIds != null && allLanguageIdUsers != null)
            } //try
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e);
            } //catch

            return ret;
        }

        /// <summary>
        /// Removes every entry whose id is defined in pMMI.Languages, using the same in-place pass
        /// over both lists as FilterNonExistingAnimationId. What remains are language ids that are
        /// used but never defined.
        /// </summary>
        public static GigaTouchGlobal.RetCodes FilterNonExistingLanguageId(MMI pMMI, ref List<int> allUsedLanguageIds, ref List<StateMachineObjectDefinition> allLanguageIdUsers)
        {
            //Variáveis
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;
            Int32 index = 0;

            //Procedimento
            try
            {
                // If either list, the project's global XML or Languages is null, no filtering
                // happens but Ok is still returned.
                if (allUsedLanguageIds != null && allLanguageIdUsers != null && pMMI.GlobalXml != null && pMMI.Languages != null)
                {
                    for (int IdsCount = 0; IdsCount < pMMI.Languages.Languages.Count; IdsCount++)
                    {
                        index = 0;
                        while (index < allUsedLanguageIds.Count)
                        {
                            if (pMMI.Languages.Languages[IdsCount].Id == allUsedLanguageIds[index])
                            {
                                // index is not advanced after RemoveAt, so the item that shifted
                                // into this position is still checked. Both lists lose the same
                                // position.
                                allUsedLanguageIds.RemoveAt(index);
                                allLanguageIdUsers.RemoveAt(index);
                            }
                            else
                            {
                                index++;
                            }
                        } //while (index < allUsedLanguageIds.Count) 
                    } //for (int IdsCount = 0; IdsCount < pMMI.Languages.Languages.Count; IdsCount++)
                } //if (allUsedLanguageIds != null && allLanguageIdUsers != null && pMMI.GlobalXml != null && pMMI.Languages != null)
                //Exit

                ret = GigaTouchGlobal.RetCodes.Ok;
            } //try
            catch (Exception e)
            {
                // An exception leaves the lists partly filtered and returns WriteException's code.
                ret = GigaTouchGlobal.WriteException(e);
            } //catch

            return ret;
        }
        
        /// <summary>
        /// Picks the state machine the same way as GetAllUsedLanguageId: -1 means the main
        /// StateMachineXml, and any other value indexes stateMachinesXml. The chosen machine is
        /// passed to the overload that takes an XmlStateMachine, which collects message ids and
        /// their users.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUsedMessageId(MMI pMMI, int stateMachineToCheckIndex, out string checkedStateMachineName, out List<int> allUsedTextIds, out List<StateMachineObjectDefinition>allTextIdUsers)
        {
            //Variáveis
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;
            allUsedTextIds = null;
            allTextIdUsers = null;
            // The outputs default to an empty name and null lists. Callers get these values when
            // no machine is selected or the index is out of range.
            checkedStateMachineName = "";

            //Procedimento
            try
            {
                if (stateMachineToCheckIndex == -1)
                {
                    if (pMMI.StateMachineXml != null)
                    {
                        checkedStateMachineName = pMMI.StateMachineXml.FileName;
                        ret = MMI.GetAllUsedMessageId(pMMI, pMMI.StateMachineXml, out allUsedTextIds, out allTextIdUsers);
                    } //if (pMMI.StateMachineXml != null)
                } //if (stateMachineToCheckIndex == -1)
                else
                {
                    if (pMMI.stateMachinesXml != null && stateMachineToCheckIndex < pMMI.stateMachinesXml.Count)
                    {
                        checkedStateMachineName = pMMI.stateMachinesXml[stateMachineToCheckIndex].FileName;
                        // The file name is set before the collecting overload runs, so it is
                        // reported even if that call fails.
                        ret = MMI.GetAllUsedMessageId(pMMI, pMMI.stateMachinesXml[stateMachineToCheckIndex], out allUsedTextIds, out allTextIdUsers);
                    }
                } //if(stateMachineToCheckIndex == -1)else
            } //try
            catch (Exception e)
            {
                // Any exception while choosing or scanning the machine returns WriteException's
                // code, with the outputs as far as they were set.
                ret = GigaTouchGlobal.WriteException(e);
            } //catch

            return ret;
        }
        /*-------------------------------------------------------------------------------------------------------------*/
    }
}
