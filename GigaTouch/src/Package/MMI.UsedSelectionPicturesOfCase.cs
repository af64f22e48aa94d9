/*
 * Gathers the pictures that one sub-screen case of a state machine refers to, so that each picture
 * name or id can be matched with the screen object that uses it. Two methods follow the selection
 * keyboards. They take the layouts the case lists, find the keyboard types with those layouts in
 * the state machine body, and turn each real button's state pictures or mask pictures into names
 * through the MMI instance. The third method reads picture ids straight from the case's picture
 * boxes, buttons, sliders and progress bars. All three append to two caller-owned lists kept in
 * step, one value and one user entry per index, and return Ok, Fail or the code from
 * GigaTouchGlobal.WriteException.
 */
using Infragistics.Win.UltraWinTree;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GigaTouch.Package
{
    #region MMI

    public partial class MMI
    {
        #region PUBLIC METHODS...
        /// <summary>
        /// Collects three picture names for each selection button on the keyboards this case shows:
        /// Enabled, then Dispensing, then Disabled. The names come from
        /// pMMI.GetSelectionPictureName. Each name goes into allUsedPictureNames, and at the same
        /// index a StateMachineObjectDefinition goes into allPictureNameUsers, naming the button
        /// and its selection keyboard layout. switchId and screenId are not read here. The two
        /// lists are only appended to, never cleared or deduplicated, so the caller can build them
        /// up over several cases and keep earlier entries.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUsedSelectionPictureName(MMI pMMI,
                                                                              GigaTouch.XmlConversion.XmlStateMachine stateMachine,
                                                                              GigaTouch.XmlConversion.XmlStateMachine_SubScreenCase stateMachineCase,
                                                                              int switchId,
                                                                              int screenId,
                                                                              ref List<string> allUsedPictureNames,
                                                                              ref List<StateMachineObjectDefinition> allPictureNameUsers)
        {
            // Starts as Fail. If the null check below rejects the input, the method returns Fail
            // without touching either list.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;
            // Stays null until the case lists at least one selection keyboard. A null value
            // therefore means "no keyboards", and the keyboard-type pass is skipped entirely.
            List<int> allLayouts = null;
            string tempPicName = "";
            try
            {
                // All three references must be non-null. stateMachine is not checked here, so a
                // null stateMachine or Body causes a NullReferenceException further down, which
                // the catch block turns into the WriteException code.
                if ((stateMachineCase != null) && (allUsedPictureNames != null) && (allPictureNameUsers != null))
                {
                    // Copies each keyboard's Layout into allLayouts, keeping duplicates. The list
                    // is only used with Contains, so a repeated layout has no effect. An empty
                    // SelectionKeyboards list leaves allLayouts null, just as a null list does.
                    if (stateMachineCase.SelectionKeyboards != null)
                    {
                        for (int k = 0; k < stateMachineCase.SelectionKeyboards.Count; k++)
                        {
                            // The list is created lazily, inside the loop. Zero iterations leave
                            // it null, and the check below depends on that.
                            if (allLayouts == null)
                            {
                                allLayouts = new List<int>();
                            }
                            allLayouts.Add(stateMachineCase.SelectionKeyboards[k].Layout);
                        }
                    }

                    // A keyboard type counts only if its layout is one the case uses. Types for
                    // other layouts are left out even if they have buttons.
                    if ((allLayouts != null) && (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes != null))
                    {
                        for (int k = 0; k < stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes.Count; k++)
                        {
                            // Matching is by Layout alone. If two keyboard types share a layout
                            // that the case uses, the buttons of both are collected.
                            if (allLayouts.Contains(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Layout) &&
                                (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons != null))
                            {
                                for (int r = 0; r < stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons.Count; r++)
                                {
                                    #region SELECTION BUTTON...
                                    // A button Id of -1 marks a slot with no real button, and it
                                    // contributes nothing. Example: a matching type has 4 buttons
                                    // and one of them has Id -1. The other 3 buttons times 3
                                    // states add 9 names and 9 user entries.
                                    if (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[r].Id != -1)
                                    {
                                        #region Enabled...
                                        // The item definition carries the button Id, the
                                        // SelectionButton object kind and the button's ReadSwitch
                                        // and ReadCase. With the layout and the state, these are
                                        // what GetSelectionPictureName uses to work out the name.
                                        tempPicName = pMMI.GetSelectionPictureName(new StateMachineItemDefinition(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[r].Id,
                                                                                                                 GigaTouchGlobal.PreviewableScreenObject.SelectionButton,
                                                                                                                 stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[r].ReadSwitch,
                                                                                                                 stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[r].ReadCase),
                                                                                    stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Layout,
                                                                                    GigaTouchGlobal.SelectionState.Enabled);

                                        // The name is added as returned, with no check for empty
                                        // or repeated names. Two buttons that resolve to the same
                                        // picture give two entries.
                                        allUsedPictureNames.Add(tempPicName);
                                        // This user entry pairs the button item with a keyboard
                                        // definition built from the layout and
                                        // KeyboardType.Selection. It is added right after the name
                                        // so that both lists keep the same index for the same use.
                                        allPictureNameUsers.Add(new StateMachineObjectDefinition(new StateMachineItemDefinition(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[r].Id,
                                                                                                                                GigaTouchGlobal.PreviewableScreenObject.SelectionButton,
                                                                                                                                stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[r].ReadSwitch,
                                                                                                                                stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[r].ReadCase),
                                                                                                new StateMachineKeyboardDefinition(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Layout,
                                                                                                                                   GigaTouchGlobal.KeyboardType.Selection)));
                                        #endregion
                                        #region Dispensing...
                                        // The same button, resolved for the Dispensing state. It
                                        // is appended next, so each button's three names sit
                                        // together in Enabled, Dispensing, Disabled order.
                                        tempPicName = pMMI.GetSelectionPictureName(new StateMachineItemDefinition(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[r].Id,
                                                                                                                 GigaTouchGlobal.PreviewableScreenObject.SelectionButton,
                                                                                                                 stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[r].ReadSwitch,
                                                                                                                 stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[r].ReadCase),
                                                                                    stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Layout,
                                                                                    GigaTouchGlobal.SelectionState.Dispensing);

                                        allUsedPictureNames.Add(tempPicName);
                                        allPictureNameUsers.Add(new StateMachineObjectDefinition(new StateMachineItemDefinition(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[r].Id,
                                                                                                                                GigaTouchGlobal.PreviewableScreenObject.SelectionButton,
                                                                                                                                stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[r].ReadSwitch,
                                                                                                                                stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[r].ReadCase),
                                                                                                new StateMachineKeyboardDefinition(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Layout,
                                                                                                                                   GigaTouchGlobal.KeyboardType.Selection)));
                                        #endregion
                                        #region Disabled...
                                        // The Disabled state finishes the triple for this button.
                                        // Its user entry is the same as the two before it, because
                                        // the entry records which button uses the picture, not
                                        // which state.
                                        tempPicName = pMMI.GetSelectionPictureName(new StateMachineItemDefinition(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[r].Id,
                                                                                                                 GigaTouchGlobal.PreviewableScreenObject.SelectionButton,
                                                                                                                 stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[r].ReadSwitch,
                                                                                                                 stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[r].ReadCase),
                                                                                    stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Layout,
                                                                                    GigaTouchGlobal.SelectionState.Disabled);

                                        allUsedPictureNames.Add(tempPicName);
                                        allPictureNameUsers.Add(new StateMachineObjectDefinition(new StateMachineItemDefinition(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[r].Id,
                                                                                                                                GigaTouchGlobal.PreviewableScreenObject.SelectionButton,
                                                                                                                                stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[r].ReadSwitch,
                                                                                                                                stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[r].ReadCase),
                                                                                                new StateMachineKeyboardDefinition(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Layout,
                                                                                                                                   GigaTouchGlobal.KeyboardType.Selection)));
                                        #endregion
                                    }
                                    #endregion
                                }
                            }
                        }
                    }

                    // Ok is set only after every loop has finished. Reaching this line with no
                    // matching layouts or no real buttons still returns Ok, with nothing added.
                    retCode = GigaTouchGlobal.RetCodes.Ok;
                }
            }
            catch (Exception ex)
            {
                // Entries appended before the exception stay in both lists, so after a non-Ok
                // result the caller may hold part of the data. The return code is whatever
                // WriteException gives back.
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            // Fail means a required argument was null. Ok means the walk finished. Any other value
            // comes from the exception path.
            return retCode;
        }
        /// <summary>
        /// Walks the same layout-filtered selection buttons as GetAllUsedSelectionPictureName, but
        /// collects mask pictures instead of state pictures. For each button it adds two names,
        /// first DispensingMaskPictureId, then DisabledMaskPictureId, each resolved through
        /// pMMI.GetPictureFullName. Each name is paired with the same kind of button-and-keyboard
        /// user entry. Example: one matching keyboard type with 2 real buttons adds 4 names and 4
        /// user entries. switchId and screenId are not read.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUsedSelectionMaskName(MMI pMMI,
                                                                           GigaTouch.XmlConversion.XmlStateMachine stateMachine,
                                                                           GigaTouch.XmlConversion.XmlStateMachine_SubScreenCase stateMachineCase,
                                                                           int switchId,
                                                                           int screenId,
                                                                           ref List<string> allUsedPictureNames,
                                                                           ref List<StateMachineObjectDefinition> allPictureNameUsers)
        {
            // Fail until the end of the try block. A rejected null argument leaves it as Fail, and
            // both lists stay unchanged.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;
            List<int> allLayouts = null;
            string tempPicName = "";
            try
            {
                // The same guard as the picture-name method. stateMachine itself is not checked,
                // so a null stateMachine leads to the exception path.
                if ((stateMachineCase != null) && (allUsedPictureNames != null) && (allPictureNameUsers != null))
                {
                    if (stateMachineCase.SelectionKeyboards != null)
                    {
                        for (int k = 0; k < stateMachineCase.SelectionKeyboards.Count; k++)
                        {
                            if (allLayouts == null)
                            {
                                allLayouts = new List<int>();
                            }
                            allLayouts.Add(stateMachineCase.SelectionKeyboards[k].Layout);
                        }
                    }

                    // Runs only when the case listed at least one selection keyboard, because
                    // allLayouts is created only inside that loop.
                    if ((allLayouts != null) && (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes != null))
                    {
                        for (int k = 0; k < stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes.Count; k++)
                        {
                            // A keyboard type needs a layout the case uses and a non-null Buttons
                            // list. A type that fails either test adds nothing.
                            if (allLayouts.Contains(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Layout) &&
                                (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons != null))
                            {
                                for (int r = 0; r < stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons.Count; r++)
                                {
                                    #region SELECTION BUTTON...
                                    // Only the button Id is tested against -1. The mask picture
                                    // ids go to GetPictureFullName as they are.
                                    if (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[r].Id != -1)
                                    {
                                        #region Enabled...
                                        // Although this region is labelled Enabled, the value
                                        // resolved is the button's DispensingMaskPictureId. It is
                                        // appended first for each button.
                                        tempPicName = pMMI.GetPictureFullName(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[r].DispensingMaskPictureId);

                                        allUsedPictureNames.Add(tempPicName);
                                        allPictureNameUsers.Add(new StateMachineObjectDefinition(new StateMachineItemDefinition(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[r].Id,
                                                                                                                                GigaTouchGlobal.PreviewableScreenObject.SelectionButton,
                                                                                                                                stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[r].ReadSwitch,
                                                                                                                                stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[r].ReadCase),
                                                                                                new StateMachineKeyboardDefinition(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Layout,
                                                                                                                                   GigaTouchGlobal.KeyboardType.Selection)));
                                        #endregion
                                        #region Disabled...
                                        // The disabled mask comes second, so for each button the
                                        // entries run dispensing mask, then disabled mask.
                                        tempPicName = pMMI.GetPictureFullName(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[r].DisabledMaskPictureId);

                                        allUsedPictureNames.Add(tempPicName);
                                        // The user entry is built the same way as for the
                                        // dispensing mask. Both names for a button point back to
                                        // the same button and layout.
                                        allPictureNameUsers.Add(new StateMachineObjectDefinition(new StateMachineItemDefinition(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[r].Id,
                                                                                                                                GigaTouchGlobal.PreviewableScreenObject.SelectionButton,
                                                                                                                                stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[r].ReadSwitch,
                                                                                                                                stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[r].ReadCase),
                                                                                                new StateMachineKeyboardDefinition(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Layout,
                                                                                                                                   GigaTouchGlobal.KeyboardType.Selection)));
                                        #endregion
                                    }
                                    #endregion
                                }
                            }
                        }
                    }

                    // Reached after the walk completes, even when nothing was collected.
                    retCode = GigaTouchGlobal.RetCodes.Ok;
                }
            }
            catch (Exception ex)
            {
                // Partial results added before the failure remain in the caller's lists.
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }
        /// <summary>
        /// Collects raw picture ids, not names, from the objects placed directly in this case. The
        /// order is picture boxes, then buttons (including picture boxes nested inside each
        /// button), then sliders, then progress bars. Any id equal to -1 is skipped. Each kept id
        /// is paired with a user entry holding screenId, the item definition, switchId and the
        /// case's ScreenCase, so this method does use those two arguments. No state machine is
        /// needed, because nothing is looked up through keyboard types.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUsedPictureId(MMI pMMI,
                                                                   GigaTouch.XmlConversion.XmlStateMachine_SubScreenCase stateMachineCase,
                                                                   int switchId,
                                                                   int screenId,
                                                                   ref List<int> allUsedPictureIds,
                                                                   ref List<StateMachineObjectDefinition> allPictureIdUsers)
        {
            // Fail unless the null guard passes and every section runs without an exception.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                // Both lists must already exist, because the method appends to them and never
                // creates them.
                if ((stateMachineCase != null) && (allUsedPictureIds != null) && (allPictureIdUsers != null))
                {
                    #region _[MMI_DEFAULT]_...
                    #region [MMI_PICTURE BOX OBJ PICTURE IDs]...
                    // Each section checks its own collection for null, so a case can leave out any
                    // kind of object and the others are still collected.
                    if (stateMachineCase.PictureBoxes != null)
                    {
                        for (int k = 0; k < stateMachineCase.PictureBoxes.Count; k++)
                        {
                            // -1 means the picture box has no picture. Only real ids are added,
                            // each with one user entry.
                            if (stateMachineCase.PictureBoxes[k].PictureId != -1)
                            {
                                allUsedPictureIds.Add(stateMachineCase.PictureBoxes[k].PictureId);
                                // The user entry for a top-level picture box uses the single-item
                                // constructor form: screen, item, switch, case.
                                allPictureIdUsers.Add(new StateMachineObjectDefinition(screenId,
                                                                                       new StateMachineItemDefinition(stateMachineCase.PictureBoxes[k].Id,
                                                                                                                      GigaTouchGlobal.PreviewableScreenObject.PictureBox,
                                                                                                                      stateMachineCase.PictureBoxes[k].ReadSwitch,
                                                                                                                      stateMachineCase.PictureBoxes[k].ReadCase),
                                                                                       switchId,
                                                                                       stateMachineCase.ScreenCase));
                            }
                        }
                    }
                    #endregion
                    #region [MMI_BUTTON OBJ PICTURE IDs]...
                    // A button can add up to two ids of its own, PictureId and PressedPictureId,
                    // plus one per nested picture box. Example: PictureId 12, PressedPictureId 13
                    // and two nested boxes with ids 20 and -1 add 12, 13 and 20, giving three
                    // entries in each list.
                    if (stateMachineCase.Buttons != null)
                    {
                        for (int k = 0; k < stateMachineCase.Buttons.Count; k++)
                        {
                            if (stateMachineCase.Buttons[k].PictureId != -1)
                            {
                                allUsedPictureIds.Add(stateMachineCase.Buttons[k].PictureId);
                                allPictureIdUsers.Add(new StateMachineObjectDefinition(screenId,
                                                                                       new StateMachineItemDefinition(stateMachineCase.Buttons[k].Id,
                                                                                                                      GigaTouchGlobal.PreviewableScreenObject.Button,
                                                                                                                      stateMachineCase.Buttons[k].ReadSwitch,
                                                                                                                      stateMachineCase.Buttons[k].ReadCase),
                                                                                       switchId,
                                                                                       stateMachineCase.ScreenCase));
                            }
                            // Checked on its own, not only when PictureId is set, so a button with
                            // only a pressed picture still records it.
                            if (stateMachineCase.Buttons[k].PressedPictureId != -1)
                            {
                                allUsedPictureIds.Add(stateMachineCase.Buttons[k].PressedPictureId);
                                allPictureIdUsers.Add(new StateMachineObjectDefinition(screenId,
                                                                                       new StateMachineItemDefinition(stateMachineCase.Buttons[k].Id,
                                                                                                                      GigaTouchGlobal.PreviewableScreenObject.Button,
                                                                                                                      stateMachineCase.Buttons[k].ReadSwitch,
                                                                                                                      stateMachineCase.Buttons[k].ReadCase),
                                                                                       switchId,
                                                                                       stateMachineCase.ScreenCase));
                            }
                            // Nested picture boxes are walked even if the button's own picture ids
                            // are both -1.
                            if (stateMachineCase.Buttons[k].PictureBoxes != null)
                            {
                                for (int j = 0; j < stateMachineCase.Buttons[k].PictureBoxes.Count; j++)
                                {
                                    if (stateMachineCase.Buttons[k].PictureBoxes[j].PictureId != -1)
                                    {
                                        allUsedPictureIds.Add(stateMachineCase.Buttons[k].PictureBoxes[j].PictureId);
                                        // This entry names the nested picture box first and its
                                        // owning button second. That records both the box that
                                        // shows the picture and the button it belongs to.
                                        allPictureIdUsers.Add(new StateMachineObjectDefinition(screenId,
                                                                                               new StateMachineItemDefinition(stateMachineCase.Buttons[k].PictureBoxes[j].Id,
                                                                                                                              GigaTouchGlobal.PreviewableScreenObject.PictureBox,
                                                                                                                              stateMachineCase.Buttons[k].PictureBoxes[j].ReadSwitch,
                                                                                                                              stateMachineCase.Buttons[k].PictureBoxes[j].ReadCase),
                                                                                               new StateMachineItemDefinition(stateMachineCase.Buttons[k].Id,
                                                                                                                              GigaTouchGlobal.PreviewableScreenObject.Button,
                                                                                                                              stateMachineCase.Buttons[k].ReadSwitch,
                                                                                                                              stateMachineCase.Buttons[k].ReadCase),
                                                                                               switchId,
                                                                                               stateMachineCase.ScreenCase));
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                    #region [MMI_SLIDER OBJ PICTURE IDs]...
                    // A slider can add up to three ids, checked in the order back, front, cursor.
                    // Example: BackImageId 5, FrontImageId -1, CursorImageId 7 add 5 and then 7.
                    if (stateMachineCase.Sliders != null)
                    {
                        for (int k = 0; k < stateMachineCase.Sliders.Count; k++)
                        {
                            // All three slider entries use the same slider item definition. Which
                            // image an id came from can only be seen from its position in the
                            // list.
                            if (stateMachineCase.Sliders[k].BackImageId != -1)
                            {
                                allUsedPictureIds.Add(stateMachineCase.Sliders[k].BackImageId);
                                allPictureIdUsers.Add(new StateMachineObjectDefinition(screenId,
                                                                                       new StateMachineItemDefinition(stateMachineCase.Sliders[k].Id,
                                                                                                                      GigaTouchGlobal.PreviewableScreenObject.Slider,
                                                                                                                      stateMachineCase.Sliders[k].ReadSwitch,
                                                                                                                      stateMachineCase.Sliders[k].ReadCase),
                                                                                       switchId,
                                                                                       stateMachineCase.ScreenCase));
                            }
                            if (stateMachineCase.Sliders[k].FrontImageId != -1)
                            {
                                allUsedPictureIds.Add(stateMachineCase.Sliders[k].FrontImageId);
                                allPictureIdUsers.Add(new StateMachineObjectDefinition(screenId,
                                                                                       new StateMachineItemDefinition(stateMachineCase.Sliders[k].Id,
                                                                                                                      GigaTouchGlobal.PreviewableScreenObject.Slider,
                                                                                                                      stateMachineCase.Sliders[k].ReadSwitch,
                                                                                                                      stateMachineCase.Sliders[k].ReadCase),
                                                                                       switchId,
                                                                                       stateMachineCase.ScreenCase));
                            }
                            if (stateMachineCase.Sliders[k].CursorImageId != -1)
                            {
                                allUsedPictureIds.Add(stateMachineCase.Sliders[k].CursorImageId);
                                allPictureIdUsers.Add(new StateMachineObjectDefinition(screenId,
                                                                                       new StateMachineItemDefinition(stateMachineCase.Sliders[k].Id,
                                                                                                                      GigaTouchGlobal.PreviewableScreenObject.Slider,
                                                                                                                      stateMachineCase.Sliders[k].ReadSwitch,
                                                                                                                      stateMachineCase.Sliders[k].ReadCase),
                                                                                       switchId,
                                                                                       stateMachineCase.ScreenCase));
                            }
                        } 
                    }
                    #endregion
                    #region [MMI_PROGRESS BAR OBJ PICTURE IDs]...
                    // A progress bar adds up to two ids, back then front, each with the same
                    // progress bar item in its user entry.
                    if (stateMachineCase.ProgressBars != null)
                    {
                        for (int k = 0; k < stateMachineCase.ProgressBars.Count; k++)
                        {
                            if (stateMachineCase.ProgressBars[k].BackPictureId != -1)
                            {
                                allUsedPictureIds.Add(stateMachineCase.ProgressBars[k].BackPictureId);
                                allPictureIdUsers.Add(new StateMachineObjectDefinition(screenId,
                                                                                       new StateMachineItemDefinition(stateMachineCase.ProgressBars[k].Id,
                                                                                                                      GigaTouchGlobal.PreviewableScreenObject.ProgressBar,
                                                                                                                      stateMachineCase.ProgressBars[k].ReadSwitch,
                                                                                                                      stateMachineCase.ProgressBars[k].ReadCase),
                                                                                       switchId,
                                                                                       stateMachineCase.ScreenCase));
                            }
                            if (stateMachineCase.ProgressBars[k].FrontPictureId != -1)
                            {
                                allUsedPictureIds.Add(stateMachineCase.ProgressBars[k].FrontPictureId);
                                allPictureIdUsers.Add(new StateMachineObjectDefinition(screenId,
                                                                                       new StateMachineItemDefinition(stateMachineCase.ProgressBars[k].Id,
                                                                                                                      GigaTouchGlobal.PreviewableScreenObject.ProgressBar,
                                                                                                                      stateMachineCase.ProgressBars[k].ReadSwitch,
                                                                                                                      stateMachineCase.ProgressBars[k].ReadCase),
                                                                                       switchId,
                                                                                       stateMachineCase.ScreenCase));
                            }
                        }
                    }
                    #endregion
                    #endregion

                    // Set only after all four sections have run. A case with no objects returns Ok
                    // with nothing added.
                    retCode = GigaTouchGlobal.RetCodes.Ok;
                }
            }
            catch (Exception ex)
            {
                // Any ids appended before the exception stay in the caller's lists. The result
                // code is the one WriteException returns.
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            // Callers can trust the two lists to stay in step by index only when this is Ok.
            return retCode;
        }
        #endregion
    }

    #endregion
}
