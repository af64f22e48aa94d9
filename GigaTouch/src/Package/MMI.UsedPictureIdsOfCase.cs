/*
 * Lists every picture id that one screen case of a state machine refers to, and beside it a list
 * of the object that uses each id. It then removes the ids that the global XML defines, so that
 * only references to undefined pictures are left. GetAllUsedPictureId appends to two caller-owned
 * lists, one entry to each list at a time, so index i of the id list and index i of the user list
 * always describe the same reference. FilterNonExistingPictureId depends on that alignment and
 * removes from both lists at the same index. GetAllUsedFontId chooses which state machine to scan
 * for fonts and passes the work to an overload that takes the XmlStateMachine itself.
 */
using System;
using System.Collections.Generic;

using GigaTouch.XmlConversion;

namespace GigaTouch.Package {
    // MMI
    public partial class MMI {
        // Retourne tous les PictureId utilisés dans un XmlStateMachine donné, pour une page et un layout donné
        public static GigaTouchGlobal.RetCodes GetAllUsedPictureId(MMI pMMI, XmlStateMachine stateMachine, XmlStateMachine_SubScreenCase stateMachineCase, int switchId, int screenId, ref List<int> allUsedPictureIds, ref List<StateMachineObjectDefinition> allPictureIdUsers) {
            // Starts at Fail and becomes Ok only at the end of the guarded block, so a null
            // stateMachineCase, allUsedPictureIds or allPictureIdUsers returns Fail and leaves
            // both lists untouched. The lists are appended to and never cleared, so calling this
            // once per case builds a combined result across cases.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;
            // These two lists are created only when the case holds at least one keyboard or
            // container. Staying null means there are none, and the later keyboard type and
            // container type passes are then skipped without ever reading stateMachine.
            List<int> allUsedParameterKeyboardTypes = null;
            List<int> allUsedContainerTypes = null;

            try {
                if (stateMachineCase != null && allUsedPictureIds != null && allPictureIdUsers != null) {
                    // PictureBoxes
                    if (stateMachineCase.PictureBoxes != null) {
                        // A picture id of -1 means that no picture is set, and such slots are
                        // skipped. Each id that is set adds one id and one user record, which
                        // keeps the two lists the same length.
                        for (int j = 0; j < stateMachineCase.PictureBoxes.Count; j++) {
                            if (stateMachineCase.PictureBoxes[j].PictureId != -1) {
                                allUsedPictureIds.Add(stateMachineCase.PictureBoxes[j].PictureId);
                                allPictureIdUsers.Add(new StateMachineObjectDefinition(screenId,
                                        new StateMachineItemDefinition(stateMachineCase.PictureBoxes[j].Id, GigaTouchGlobal.PreviewableScreenObject.PictureBox, stateMachineCase.PictureBoxes[j].ReadSwitch, stateMachineCase.PictureBoxes[j].ReadCase), switchId, stateMachineCase.ScreenCase));
                            }
                        }
                    }

                    // Buttons
                    if (stateMachineCase.Buttons != null) {
                        // One button can add up to two entries for itself and one more for each
                        // picture box inside it. For example, a button with PictureId 5,
                        // PressedPictureId 6 and one inner picture box with picture 7 adds ids 5,
                        // 6, 7 and three user records. The first two records have the same item
                        // definition.
                        for (int j = 0; j < stateMachineCase.Buttons.Count; j++) {
                            // PictureId
                            if (stateMachineCase.Buttons[j].PictureId != -1) {
                                allUsedPictureIds.Add(stateMachineCase.Buttons[j].PictureId);
                                allPictureIdUsers.Add(new StateMachineObjectDefinition(screenId,
                                                        new StateMachineItemDefinition(stateMachineCase.Buttons[j].Id, GigaTouchGlobal.PreviewableScreenObject.Button, stateMachineCase.Buttons[j].ReadSwitch, stateMachineCase.Buttons[j].ReadCase), switchId, stateMachineCase.ScreenCase));
                            }

                            // PressedPictureId
                            if (stateMachineCase.Buttons[j].PressedPictureId != -1) {
                                allUsedPictureIds.Add(stateMachineCase.Buttons[j].PressedPictureId);
                                allPictureIdUsers.Add(new StateMachineObjectDefinition(screenId,
                                                        new StateMachineItemDefinition(stateMachineCase.Buttons[j].Id, GigaTouchGlobal.PreviewableScreenObject.Button, stateMachineCase.Buttons[j].ReadSwitch, stateMachineCase.Buttons[j].ReadCase), switchId, stateMachineCase.ScreenCase));
                            }

                            // PictureBoxes
                            if (stateMachineCase.Buttons[j].PictureBoxes != null) {
                                // Inner picture boxes are recorded with two item definitions, the
                                // picture box and then its owning button, so the user can be found
                                // through its parent.
                                for (int k = 0; k < stateMachineCase.Buttons[j].PictureBoxes.Count; k++) {
                                    if (stateMachineCase.Buttons[j].PictureBoxes[k].PictureId != -1) {
                                        allUsedPictureIds.Add(stateMachineCase.Buttons[j].PictureBoxes[k].PictureId);
                                        allPictureIdUsers.Add(new StateMachineObjectDefinition(screenId,
                                                                new StateMachineItemDefinition(stateMachineCase.Buttons[j].PictureBoxes[k].Id, GigaTouchGlobal.PreviewableScreenObject.PictureBox, 
                                                                stateMachineCase.Buttons[j].PictureBoxes[k].ReadSwitch, stateMachineCase.Buttons[j].PictureBoxes[k].ReadCase),
                                                                new StateMachineItemDefinition(stateMachineCase.Buttons[j].Id, GigaTouchGlobal.PreviewableScreenObject.Button, stateMachineCase.Buttons[j].ReadSwitch, stateMachineCase.Buttons[j].ReadCase), switchId, stateMachineCase.ScreenCase));
                                    }
                                }
                            }
                        }
                    }

                    // Sliders
                    if (stateMachineCase.Sliders != null) {
                        // A slider can add up to three entries, for the back, front and cursor
                        // images, and all of them carry the same slider item definition.
                        for (int j = 0; j < stateMachineCase.Sliders.Count; j++) {
                            // BackImageId
                            if (stateMachineCase.Sliders[j].BackImageId != -1) {
                                allUsedPictureIds.Add(stateMachineCase.Sliders[j].BackImageId);
                                allPictureIdUsers.Add(new StateMachineObjectDefinition(screenId,
                                                        new StateMachineItemDefinition(stateMachineCase.Sliders[j].Id, GigaTouchGlobal.PreviewableScreenObject.Slider, stateMachineCase.Sliders[j].ReadSwitch, stateMachineCase.Sliders[j].ReadCase), switchId, stateMachineCase.ScreenCase));
                            }

                            // FrontImageId
                            if (stateMachineCase.Sliders[j].FrontImageId != -1) {
                                allUsedPictureIds.Add(stateMachineCase.Sliders[j].FrontImageId);
                                allPictureIdUsers.Add(new StateMachineObjectDefinition(screenId,
                                                        new StateMachineItemDefinition(stateMachineCase.Sliders[j].Id, GigaTouchGlobal.PreviewableScreenObject.Slider, stateMachineCase.Sliders[j].ReadSwitch, stateMachineCase.Sliders[j].ReadCase), switchId, stateMachineCase.ScreenCase));
                            }

                            // CursorImageId
                            if (stateMachineCase.Sliders[j].CursorImageId != -1) {
                                allUsedPictureIds.Add(stateMachineCase.Sliders[j].CursorImageId);
                                allPictureIdUsers.Add(new StateMachineObjectDefinition(screenId,
                                                        new StateMachineItemDefinition(stateMachineCase.Sliders[j].Id, GigaTouchGlobal.PreviewableScreenObject.Slider, stateMachineCase.Sliders[j].ReadSwitch, stateMachineCase.Sliders[j].ReadCase), switchId, stateMachineCase.ScreenCase));
                            }
                        }
                    }

                    // ProgressBars
                    if (stateMachineCase.ProgressBars != null) {
                        // A progress bar can add up to two entries, for its back and front
                        // pictures.
                        for (int j = 0; j < stateMachineCase.ProgressBars.Count; j++) {
                            // BackPictureId
                            if (stateMachineCase.ProgressBars[j].BackPictureId != -1) {
                                allUsedPictureIds.Add(stateMachineCase.ProgressBars[j].BackPictureId);
                                allPictureIdUsers.Add(new StateMachineObjectDefinition(screenId,
                                                        new StateMachineItemDefinition(stateMachineCase.ProgressBars[j].Id, GigaTouchGlobal.PreviewableScreenObject.ProgressBar, stateMachineCase.ProgressBars[j].ReadSwitch, stateMachineCase.ProgressBars[j].ReadCase), switchId, stateMachineCase.ScreenCase));
                            }

                            // FrontPictureId
                            if (stateMachineCase.ProgressBars[j].FrontPictureId != -1) {
                                allUsedPictureIds.Add(stateMachineCase.ProgressBars[j].FrontPictureId);
                                allPictureIdUsers.Add(new StateMachineObjectDefinition(screenId,
                                                        new StateMachineItemDefinition(stateMachineCase.ProgressBars[j].Id, GigaTouchGlobal.PreviewableScreenObject.ProgressBar, stateMachineCase.ProgressBars[j].ReadSwitch, stateMachineCase.ProgressBars[j].ReadCase), switchId, stateMachineCase.ScreenCase));
                            }
                        }
                    }

                    // Keyboards
                    if (stateMachineCase.ParameterKeyboards != null) {
                        // A keyboard placed on the case gives no picture directly. Only its Layout
                        // is collected here, and that value is later used to choose the keyboard
                        // type definitions in stateMachine.Body whose buttons hold the pictures.
                        // Repeated layouts are kept, but the later check only tests membership.
                        for (int j = 0; j < stateMachineCase.ParameterKeyboards.Count; j++) {
                            if (allUsedParameterKeyboardTypes == null) {
                                allUsedParameterKeyboardTypes = new List<int>();
                            }
                            allUsedParameterKeyboardTypes.Add(stateMachineCase.ParameterKeyboards[j].Layout);
                        }
                    }

                    // Containers are handled like keyboards: only their Layout is gathered, to
                    // choose the container type definitions that the pass further down searches
                    // for pictures.
                    if (stateMachineCase.Containers != null) {
                        for (int j = 0; j < stateMachineCase.Containers.Count; j++) {
                            if (allUsedContainerTypes == null) {
                                allUsedContainerTypes = new List<int>();
                            }
                            allUsedContainerTypes.Add(stateMachineCase.Containers[j].Layout);
                        }
                    }

                    // ParameterKeyboards
                    if (allUsedParameterKeyboardTypes != null && stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes != null) {
                        // This loop goes through every keyboard type defined in the state machine
                        // body and keeps only those whose Layout appears among the layouts used on
                        // this case. Each matching type is scanned once, however many keyboards
                        // share its layout. For example, two keyboards with layout 3 give [3, 3],
                        // and the type with Layout 3 is still processed only once.
                        for (int j = 0; j < stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes.Count; j++) {
                            if (allUsedParameterKeyboardTypes.Contains(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[j].Layout) && stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[j].Buttons != null) {
                                for (int k = 0; k < stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[j].Buttons.Count; k++) {
                                    // PictureId
                                    if (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[j].Buttons[k].PictureId != -1) {
                                        allUsedPictureIds.Add(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[j].Buttons[k].PictureId);
                                        // Records for keyboard buttons also carry a
                                        // StateMachineKeyboardDefinition with the type's Layout,
                                        // because the button belongs to the keyboard type and not
                                        // directly to the screen case. screenId, switchId and
                                        // ScreenCase still identify where that keyboard is shown.
                                        allPictureIdUsers.Add(new StateMachineObjectDefinition(screenId,
                                                                new StateMachineItemDefinition(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[j].Buttons[k].Id, GigaTouchGlobal.PreviewableScreenObject.Button, stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[j].Buttons[k].ReadSwitch, stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[j].Buttons[k].ReadCase),
                                                                new StateMachineKeyboardDefinition(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[j].Layout, GigaTouchGlobal.KeyboardType.Parameter),
                                                                switchId, stateMachineCase.ScreenCase));
                                    }

                                    // PressedPictureId
                                    if (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[j].Buttons[k].PressedPictureId != -1) {
                                        allUsedPictureIds.Add(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[j].Buttons[k].PressedPictureId);
                                        allPictureIdUsers.Add(new StateMachineObjectDefinition(screenId,
                                                                new StateMachineItemDefinition(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[j].Buttons[k].Id, GigaTouchGlobal.PreviewableScreenObject.Button, stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[j].Buttons[k].ReadSwitch, stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[j].Buttons[k].ReadCase),
                                                                new StateMachineKeyboardDefinition(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[j].Layout, GigaTouchGlobal.KeyboardType.Parameter),
                                                                switchId, stateMachineCase.ScreenCase));
                                    }
                                    
                                    // PictureBoxes
                                    if (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[j].Buttons[k].PictureBoxes != null) {
                                        // Picture boxes inside a keyboard button are recorded with
                                        // three definitions, the picture box, its button and the
                                        // keyboard layout, which gives the full path to the user.
                                        for (int l = 0; l < stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[j].Buttons[k].PictureBoxes.Count; l++) {
                                            if (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[j].Buttons[k].PictureBoxes[l].PictureId != -1) {
                                                allUsedPictureIds.Add(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[j].Buttons[k].PictureBoxes[l].PictureId);
                                                allPictureIdUsers.Add(new StateMachineObjectDefinition(screenId,
                                                                        new StateMachineItemDefinition(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[j].Buttons[k].PictureBoxes[l].Id, GigaTouchGlobal.PreviewableScreenObject.PictureBox, 
                                                                        stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[j].Buttons[k].PictureBoxes[l].ReadSwitch, stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[j].Buttons[k].PictureBoxes[l].ReadCase), 
                                                                        new StateMachineItemDefinition(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[j].Buttons[k].Id, GigaTouchGlobal.PreviewableScreenObject.Button, stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[j].Buttons[k].ReadSwitch, stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[j].Buttons[k].ReadCase),
                                                                        new StateMachineKeyboardDefinition(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[j].Layout, GigaTouchGlobal.KeyboardType.Parameter),
                                                                        switchId, stateMachineCase.ScreenCase));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Containers
                    if (allUsedContainerTypes != null && stateMachine.Body.ContainerTypes.ContainerTypes != null) {
                        // This pass matches container type definitions against the collected
                        // container layouts, in the same way as the keyboard pass above, and
                        // records the container's Layout in a StateMachineKeyboardDefinition.
                        for (int j = 0; j < stateMachine.Body.ContainerTypes.ContainerTypes.Count; j++) {
                            if (allUsedContainerTypes.Contains(stateMachine.Body.ContainerTypes.ContainerTypes[j].Layout) && stateMachine.Body.ContainerTypes.ContainerTypes[j].Buttons != null) {
                                for (int k = 0; k < stateMachine.Body.ContainerTypes.ContainerTypes[j].Buttons.Count; k++) {
                                    // PictureId
                                    if (stateMachine.Body.ContainerTypes.ContainerTypes[j].Buttons[k].PictureId != -1) {
                                        allUsedPictureIds.Add(stateMachine.Body.ContainerTypes.ContainerTypes[j].Buttons[k].PictureId);
                                        allPictureIdUsers.Add(new StateMachineObjectDefinition(screenId,
                                                                new StateMachineItemDefinition(stateMachine.Body.ContainerTypes.ContainerTypes[j].Buttons[k].Id, GigaTouchGlobal.PreviewableScreenObject.Button, stateMachine.Body.ContainerTypes.ContainerTypes[j].Buttons[k].ReadSwitch, stateMachine.Body.ContainerTypes.ContainerTypes[j].Buttons[k].ReadCase),
                                                                new StateMachineKeyboardDefinition(stateMachine.Body.ContainerTypes.ContainerTypes[j].Layout, GigaTouchGlobal.KeyboardType.Parameter),
                                                                switchId, stateMachineCase.ScreenCase));

                                    }

                                    // PressedPictureId
                                    if (stateMachine.Body.ContainerTypes.ContainerTypes[j].Buttons[k].PressedPictureId != -1) {
                                        allUsedPictureIds.Add(stateMachine.Body.ContainerTypes.ContainerTypes[j].Buttons[k].PressedPictureId);
                                        allPictureIdUsers.Add(new StateMachineObjectDefinition(screenId,
                                                                new StateMachineItemDefinition(stateMachine.Body.ContainerTypes.ContainerTypes[j].Buttons[k].Id, GigaTouchGlobal.PreviewableScreenObject.Button, stateMachine.Body.ContainerTypes.ContainerTypes[j].Buttons[k].ReadSwitch, stateMachine.Body.ContainerTypes.ContainerTypes[j].Buttons[k].ReadCase),
                                                                new StateMachineKeyboardDefinition(stateMachine.Body.ContainerTypes.ContainerTypes[j].Layout, GigaTouchGlobal.KeyboardType.Parameter),
                                                                switchId, stateMachineCase.ScreenCase));
                                    }

                                    // PictureBoxes
                                    if (stateMachine.Body.ContainerTypes.ContainerTypes[j].Buttons[k].PictureBoxes != null) {
                                        for (int l = 0; l < stateMachine.Body.ContainerTypes.ContainerTypes[j].Buttons[k].PictureBoxes.Count; l++) {
                                            if (stateMachine.Body.ContainerTypes.ContainerTypes[j].Buttons[k].PictureBoxes[l].PictureId != -1) {
                                                allUsedPictureIds.Add(stateMachine.Body.ContainerTypes.ContainerTypes[j].Buttons[k].PictureBoxes[l].PictureId);
                                                allPictureIdUsers.Add(new StateMachineObjectDefinition(screenId,
                                                                        new StateMachineItemDefinition(stateMachine.Body.ContainerTypes.ContainerTypes[j].Buttons[k].PictureBoxes[l].Id, GigaTouchGlobal.PreviewableScreenObject.PictureBox, 
                                                                        stateMachine.Body.ContainerTypes.ContainerTypes[j].Buttons[k].PictureBoxes[l].ReadSwitch, stateMachine.Body.ContainerTypes.ContainerTypes[j].Buttons[k].PictureBoxes[l].ReadCase),
                                                                        new StateMachineItemDefinition(stateMachine.Body.ContainerTypes.ContainerTypes[j].Buttons[k].Id, GigaTouchGlobal.PreviewableScreenObject.Button, stateMachine.Body.ContainerTypes.ContainerTypes[j].Buttons[k].ReadSwitch, stateMachine.Body.ContainerTypes.ContainerTypes[j].Buttons[k].ReadCase),
                                                                        new StateMachineKeyboardDefinition(stateMachine.Body.ContainerTypes.ContainerTypes[j].Layout, GigaTouchGlobal.KeyboardType.Parameter),
                                                                        switchId, stateMachineCase.ScreenCase));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Reached only after every pass has finished without an exception.
                    retCode = GigaTouchGlobal.RetCodes.Ok;
                }
            } catch (Exception numEx) {
                // An exception stops the walk partway through. Entries appended before it stay in
                // the caller's lists, and the return code is whatever WriteException gives.
                retCode = GigaTouchGlobal.WriteException(numEx);
            }

            return retCode;
        }

        // Retourne les PictureId inexistants dans le XML Global
        public static GigaTouchGlobal.RetCodes FilterNonExistingPictureId(MMI pMMI, ref List<int> allUsedPictureIds, ref List<StateMachineObjectDefinition> allPictureIdUsers) {
            // Unlike the collector, this method returns Ok even when its guard fails. Null lists
            // or a missing GlobalXml or Pictures therefore leave the lists as they are and still
            // report success.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;
            int i = 0;

            try {
                // pMMI is dereferenced here without a null check, so a null pMMI throws, and the
                // catch below handles it.
                if (allUsedPictureIds != null && allPictureIdUsers != null && pMMI.GlobalXml != null && pMMI.GlobalXml.Body.Pictures != null) {
                    // For each picture defined in the global XML, every matching id is removed
                    // from allUsedPictureIds, and the same index is removed from allPictureIdUsers
                    // so the two lists stay aligned. Whatever is left refers to pictures that are
                    // not defined. For example, ids [4, 9, 4] with users [A, B, C] and one global
                    // picture 4 end as ids [9] with users [B]. The cost grows with the number of
                    // global pictures times the number of ids.
                    for (int j = 0; j < pMMI.GlobalXml.Body.Pictures.Pictures.Count; j++) {
                        // The scan restarts at index 0 for each global picture, because earlier
                        // passes have already removed entries and shifted the indexes.
                        i = 0;
                        while (i < allUsedPictureIds.Count) {
                            // The comparison uses the value at index i and does not depend on the
                            // order of the list.
                            if (pMMI.GlobalXml.Body.Pictures.Pictures[j].Id == allUsedPictureIds[i]) {
                                // Both lists must have the same length here. The id list is
                                // checked against Count, and the user list is removed from at the
                                // same index without its own check.
                                allUsedPictureIds.RemoveAt(i);
                                allPictureIdUsers.RemoveAt(i);
                            } else {
                                // The index moves forward only when nothing was removed, because
                                // RemoveAt shifts the next element into position i. Moving forward
                                // after a removal would skip that element.
                                i++;
                            }
                        }
                    }
                }

                // This is set outside the guard, so skipping the work also reports Ok.
                retCode = GigaTouchGlobal.RetCodes.Ok;
            } catch (Exception numEx) {
                retCode = GigaTouchGlobal.WriteException(numEx);
            }

            return retCode;
        }

        /// <summary>
        /// stateMachineToCheckIndex chooses the state machine to scan. The value -1 means the one
        /// currently held in StateMachineXml, and any other value is used as an index into
        /// stateMachinesXml.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUsedFontId(MMI pMMI, int stateMachineToCheckIndex, out string checkedStateMachineName, out List<int> allUsedFontIds, out List<StateMachineObjectDefinition> allFontIdUsers) {
            // Stays Fail when no state machine matches, such as -1 with a null StateMachineXml, or
            // an index at or beyond the list's Count. In those cases the outputs keep the defaults
            // below.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

            // Out parameters must be assigned on every path, so they are set to null and an empty
            // name before the try. A caller that gets Fail can rely on these values.
            allUsedFontIds = null;
            allFontIdUsers = null;
            checkedStateMachineName = "";
            try {
                // The value -1 is tested first, so it is never used as a list index.
                if (stateMachineToCheckIndex == -1) {
                    if (pMMI.StateMachineXml != null) {
                        // On vérifie dans la machine à états affichée actuellement
                        checkedStateMachineName = pMMI.StateMachineXml.FileName;
                        // The overload that takes the XmlStateMachine does the collection, and it
                        // sets both output lists and the return code.
                        retCode = GetAllUsedFontId(pMMI, pMMI.StateMachineXml, out allUsedFontIds, out allFontIdUsers);
                    }
                } else if (pMMI.stateMachinesXml != null && stateMachineToCheckIndex < pMMI.stateMachinesXml.Count) {
                    // On vérifie dans la machine à états indiquée par le paramètre stateMachineToCheckIndex
                    checkedStateMachineName = pMMI.stateMachinesXml[stateMachineToCheckIndex].FileName;
                    // The index is checked against Count first, so an index one past the end
                    // returns Fail instead of reaching the list indexer.
                    retCode = GetAllUsedFontId(pMMI, pMMI.stateMachinesXml[stateMachineToCheckIndex], out allUsedFontIds, out allFontIdUsers);
                }
            } catch (Exception numEx) {
                // Outputs that were set before the exception are kept, and the code comes from
                // WriteException.
                retCode = GigaTouchGlobal.WriteException(numEx);
            }

            return retCode;
        }
    }
}
