/*
 * Collects the pictures that one screen of an XmlStateMachine uses, so that each picture can be
 * traced back to the screen object or keyboard button that shows it. Each public method fills two
 * lists in step: one with picture ids or full picture names, one with a
 * StateMachineObjectDefinition for the user of the entry at the same index. A scan first finds the
 * target screen, walks its own objects, and passes each sub-screen case to overloads that take a
 * case. It also notes the layout numbers of the keyboards or containers the screen holds. It then
 * walks the global keyboard and container type tables and keeps only the types whose layout was
 * noted. Results come back as RetCodes; all methods are static, and the only outside calls go
 * through the passed-in MMI instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using Renci.SshNet;
using static GigaTouch.GigaTouchGlobal;
using GigaTouch.XmlConversion;



namespace GigaTouch.Package
{
    public partial class MMI
    {
        /// <summary>
        /// Gathers the full names of the disabled-mask and dispensing-mask pictures of every
        /// selection keyboard button reachable from the screen whose Id equals targetScreenId. The
        /// names go in allUsedPictureNames, and the users go in allPictureNameUsers at the same
        /// index. Returns Fail when stateMachine is null, in which case both out lists stay null.
        /// Returns the WriteException result if any step throws. An empty name list is returned as
        /// null, while the user list stays an empty list.
        /// </summary>
        public static RetCodes GetAllUsedSelectionMaskName(MMI pMMI, XmlStateMachine stateMachine, int targetScreenId, out List<string> allUsedPictureNames, out List<StateMachineObjectDefinition> allPictureNameUsers)
		{
			// Starts as Fail so that a null stateMachine returns Fail without running any scan.
			RetCodes anResult = RetCodes.Fail;
            // Layout numbers of the selection keyboards placed on the target screen. It stays null
            // until the first keyboard is found, and the type scan below is skipped while it is
            // null.
            List<int> allUsedSelectionKeyboards = null;
            String aPictureName = "";

            // Out parameters must be assigned before any path returns, including the exception
            // path, so both start as null here.
            allUsedPictureNames = null;
            allPictureNameUsers = null;

			try
			{
				if (stateMachine != null)
				{
                    // Both lists are created only once stateMachine is known, so a caller can tell
                    // a null state machine from a screen without pictures. The empty-to-null step
                    // at the end handles that second case for the names.
                    allUsedPictureNames = new List<string>();
                    allPictureNameUsers = new List<StateMachineObjectDefinition>();

                    //
                    // Search the picture ids of the state machine object
                    //
                    if (stateMachine.Body.Screens != null)
                    {
                        // Linear search by Id. Screens is read without a null check, so it is
                        // expected to hold a list whenever the Screens container exists.
                        for (int i=0; i<stateMachine.Body.Screens.Screens.Count; i++)
                        {
                            // Only the first screen with this Id is scanned, because the break at
                            // the end of this block leaves the loop.
                            if (targetScreenId == stateMachine.Body.Screens.Screens[i].Id)
                            {
                                //
                                // Search the screens
                                //
                                if (stateMachine.Body.Screens.Screens[i].SubScreenSwitches != null)
                                {
                                    // Each sub-screen switch holds several cases. Each case is
                                    // handed to the overload that takes a case, together with the
                                    // switch Id and the screen Id. That overload appends to the
                                    // same lists through ref.
                                    for (int j=0; j<stateMachine.Body.Screens.Screens[i].SubScreenSwitches.Count; j++)
                                    {
                                        for (int k = 0; k < stateMachine.Body.Screens.Screens[i].SubScreenSwitches[j].Cases.Count; k++)
                                        {
                                            // Passing both lists by ref lets the case scan add
                                            // entries directly after those already collected, so
                                            // the index pairing between names and users carries
                                            // across the calls.
                                            anResult = GetAllUsedSelectionMaskName(pMMI, stateMachine, stateMachine.Body.Screens.Screens[i].SubScreenSwitches[j].Cases[k], stateMachine.Body.Screens.Screens[i].SubScreenSwitches[j].Id, stateMachine.Body.Screens.Screens[i].Id, ref allUsedPictureNames, ref allPictureNameUsers);
                                            // A non-Ok result from a case only leaves the loop
                                            // over the cases of the current switch. The loop over
                                            // switches then carries on with the next switch.
                                            if (anResult != RetCodes.Ok)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }

                                // Only the layout numbers are recorded here. The buttons
                                // themselves are defined once per layout in the
                                // SelectionKeyboardTypes table, and that table is scanned after
                                // the screen search.
                                if (stateMachine.Body.Screens.Screens[i].SelectionKeyboards != null)
                                {
                                    for (int j=0; j<stateMachine.Body.Screens.Screens[i].SelectionKeyboards.Count; j++)
                                    {
                                        // The list is created lazily, so it stays null when the
                                        // screen has no selection keyboards and the type scan is
                                        // skipped.
                                        if (allUsedSelectionKeyboards == null)
                                        {
                                            allUsedSelectionKeyboards = new List<int>();
                                        }

                                        // Duplicate layouts may be added. For example, two
                                        // keyboards with layout 4 give [4, 4]. This does no harm,
                                        // because the type scan only asks Contains.
                                        allUsedSelectionKeyboards.Add(stateMachine.Body.Screens.Screens[i].SelectionKeyboards[j].Layout);
                                    }
                                }
                                // Stops the screen search once the target screen has been handled,
                                // so later screens with the same Id are not scanned.
                                break;
                            }
                        }
                    }

                    //
                    // Scan SelectionKeyboardTypes
                    //
                    if ((allUsedSelectionKeyboards != null) && (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes != null))
                    {
                        // Each keyboard type is visited once, whatever number of times its layout
                        // appears in the screen. For example, with recorded layouts [3, 3, 7] and
                        // types with layouts 3, 5 and 7, only the types with layouts 3 and 7 are
                        // scanned, each a single time. Two types that share layout 3 would both be
                        // scanned.
                        for (int i=0; i<stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes.Count; i++)
                        {
                            // Types without a Buttons list are skipped together with types whose
                            // layout the screen does not use.
                            if ((allUsedSelectionKeyboards.Contains(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Layout)) && (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons != null))
                            {
                                for (int j=0; j<stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons.Count; j++)
                                {
                                    // A button Id of -1 marks a button to skip. For any other
                                    // button both of its mask pictures are taken, without checking
                                    // the mask picture ids themselves.
                                    if (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Id != -1)
                                    {
                                        // The id is turned into a full picture name through the
                                        // MMI instance, so this list holds names rather than ids.
                                        aPictureName = pMMI.GetPictureFullName(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].DisabledMaskPictureId);
                                        allUsedPictureNames.Add(aPictureName);
                                        // The user is described by the button item and by its
                                        // keyboard layout with KeyboardType.Selection, but no
                                        // screen Id is given. The same user is added again for the
                                        // second mask, so each button adds two name/user pairs.
                                        allPictureNameUsers.Add(new StateMachineObjectDefinition(new StateMachineItemDefinition(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Id, PreviewableScreenObject.SelectionButton, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadSwitch, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadCase), new StateMachineKeyboardDefinition(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Layout, KeyboardType.Selection)));

                                        // Second entry for the same button, added right after the
                                        // first. The user list gets an identical definition here,
                                        // which keeps both lists the same length.
                                        aPictureName = pMMI.GetPictureFullName(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].DispensingMaskPictureId);
                                        allUsedPictureNames.Add(aPictureName);
                                        allPictureNameUsers.Add(new StateMachineObjectDefinition(new StateMachineItemDefinition(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Id, PreviewableScreenObject.SelectionButton, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadSwitch, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadCase), new StateMachineKeyboardDefinition(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Layout, KeyboardType.Selection)));
                                    }
                                }
                            }
                        }
                    }

					// Reached only when stateMachine is non-null and the scans ran without
					// throwing.
					anResult = RetCodes.Ok;
				}

                // No pictures found gives a null name list rather than an empty one, so callers
                // test for null. The user list is left as an empty list. This runs inside the try,
                // so it is skipped when an exception was thrown, and the lists then keep whatever
                // was added before the throw.
                if ((allUsedPictureNames != null) && (allUsedPictureNames.Count == 0))
                {
                    allUsedPictureNames = null;
                }
			}
			catch (System.Exception excep)
			{
				// The exception is turned into a return code by WriteException, so callers get a
				// RetCodes value instead of an exception.
				anResult = WriteException(excep);
			}

			return anResult;
		}

        //
        //
        //

        public static RetCodes GetAllUsedPictureId(MMI pMMI, XmlStateMachine stateMachine, int targetScreenId, out List<int> allUsedPictureIds, out List<StateMachineObjectDefinition> allPictureIdUsers)
		{
			// Collects the integer picture ids used by the screen whose Id equals targetScreenId.
			// This covers the screen's own objects, its sub-screen cases, and the parameter
			// keyboard and container types it places. Each id goes in allUsedPictureIds, paired by
			// index with a user in allPictureIdUsers. Returns Fail for a null stateMachine, Ok
			// after a full scan, and the WriteException result on any exception. An empty id list
			// comes back as null.
			RetCodes anResult = RetCodes.Fail;
            // Layout numbers of the parameter keyboards found on the target screen. It is used
            // after the screen search to choose which entries of ParameterKeyboardTypes to scan.
            List<int> allUsedParameterKeyboards = null;
            // Layout numbers of the containers found on the target screen. They select entries of
            // ContainerTypes in the same way as the keyboard layouts.
            List<int> allUsedContainers = null;

            // Assigned before the try so that every return path, including the catch, leaves the
            // out parameters set.
            allUsedPictureIds = null;
            allPictureIdUsers = null;

			try
			{
				if (stateMachine != null)
				{
                    // The lists are only created for a non-null stateMachine. A null list on
                    // return therefore means either no state machine or, for the ids, no pictures
                    // found.
                    allUsedPictureIds = new List<int>();
                    allPictureIdUsers = new List<StateMachineObjectDefinition>();

                    //
                    // Search the picture ids of the state machine object
                    //
                    if (stateMachine.Body.Screens != null)
                    {
                        for (int i=0; i<stateMachine.Body.Screens.Screens.Count; i++)
                        {
                            // As in the mask search, only the first screen with a matching Id is
                            // scanned, because of the break after its sections.
                            if (stateMachine.Body.Screens.Screens[i].Id == targetScreenId)
                            {
                                //
                                // Search the screens - case background picture
                                //
                                if (stateMachine.Body.Screens.Screens[i].BackgroundId != -1)
                                {
                                    // A value of -1 means no picture is set. Each section below
                                    // uses the same test before adding.
                                    allUsedPictureIds.Add(stateMachine.Body.Screens.Screens[i].BackgroundId);
                                    // The background has no item id of its own, so the item is
                                    // built with -1 and PreviewableScreenObject.ScreenBackground.
                                    allPictureIdUsers.Add(new StateMachineObjectDefinition(stateMachine.Body.Screens.Screens[i].Id, new StateMachineItemDefinition(-1, PreviewableScreenObject.ScreenBackground)));
                                }

                                //
                                // Search the screens - case PictureBoxes
                                //
                                if (stateMachine.Body.Screens.Screens[i].PictureBoxes != null)
                                {
                                    // Screen-level picture boxes. Each user records the screen Id
                                    // and a ScreenVariable built from the box's ReadCase, null and
                                    // ReadSwitch, in that order.
                                    for (int j=0; j<stateMachine.Body.Screens.Screens[i].PictureBoxes.Count; j++)
                                    {
                                        // Boxes without a picture are skipped, so the lists only
                                        // grow for real picture ids.
                                        if (stateMachine.Body.Screens.Screens[i].PictureBoxes[j].PictureId != -1)
                                        {
                                            allUsedPictureIds.Add(stateMachine.Body.Screens.Screens[i].PictureBoxes[j].PictureId);
                                            // The ScreenVariable takes ReadCase first and
                                            // ReadSwitch third. The keyboard-type entries further
                                            // down pass ReadSwitch before ReadCase straight to
                                            // StateMachineItemDefinition, so the argument order
                                            // differs between the two forms.
                                            allPictureIdUsers.Add(new StateMachineObjectDefinition(stateMachine.Body.Screens.Screens[i].Id, new StateMachineItemDefinition(stateMachine.Body.Screens.Screens[i].PictureBoxes[j].Id, PreviewableScreenObject.PictureBox, new ScreenVariable(stateMachine.Body.Screens.Screens[i].PictureBoxes[j].ReadCase, null, stateMachine.Body.Screens.Screens[i].PictureBoxes[j].ReadSwitch))));
                                        }
                                    }
                                }

                                //
                                // Search the screens - case transparent Buttons
                                //
                                if (stateMachine.Body.Screens.Screens[i].Buttons != null)
                                {
                                    for (int j = 0; j < stateMachine.Body.Screens.Screens[i].Buttons.Count; j++)
                                    {
                                        if (stateMachine.Body.Screens.Screens[i].Buttons[j].PictureId != -1)
                                        {
                                            // A button can add up to two entries, one for its
                                            // normal picture and one for its pressed picture. Both
                                            // carry the same user definition, so one user can
                                            // appear twice in the list.
                                            allUsedPictureIds.Add(stateMachine.Body.Screens.Screens[i].Buttons[j].PictureId);
                                            allPictureIdUsers.Add(new StateMachineObjectDefinition(stateMachine.Body.Screens.Screens[i].Id, new StateMachineItemDefinition(stateMachine.Body.Screens.Screens[i].Buttons[j].Id, PreviewableScreenObject.Button, new ScreenVariable(stateMachine.Body.Screens.Screens[i].Buttons[j].ReadCase, null, stateMachine.Body.Screens.Screens[i].Buttons[j].ReadSwitch))));
                                        }

                                        if (stateMachine.Body.Screens.Screens[i].Buttons[j].PressedPictureId != -1)
                                        {
                                            // The pressed picture is checked on its own. A button
                                            // with only a pressed picture adds just this one
                                            // entry.
                                            allUsedPictureIds.Add(stateMachine.Body.Screens.Screens[i].Buttons[j].PressedPictureId);
                                            allPictureIdUsers.Add(new StateMachineObjectDefinition(stateMachine.Body.Screens.Screens[i].Id, new StateMachineItemDefinition(stateMachine.Body.Screens.Screens[i].Buttons[j].Id, PreviewableScreenObject.Button, new ScreenVariable(stateMachine.Body.Screens.Screens[i].Buttons[j].ReadCase, null, stateMachine.Body.Screens.Screens[i].Buttons[j].ReadSwitch))));
                                        }

                                        //
                                        // conatined picture boxes
                                        //
                                        if (stateMachine.Body.Screens.Screens[i].Buttons[j].PictureBoxes != null)
                                        {
                                            // Picture boxes nested inside a button are recorded
                                            // with two item definitions: the box first, then its
                                            // parent button. This lets a user be traced through
                                            // the button that holds it.
                                            for (int k = 0; k < stateMachine.Body.Screens.Screens[i].Buttons[j].PictureBoxes.Count; k++)
                                            {
                                            if (stateMachine.Body.Screens.Screens[i].Buttons[j].PictureBoxes[k].PictureId != -1)
                                            {
                                                allUsedPictureIds.Add(stateMachine.Body.Screens.Screens[i].Buttons[j].PictureBoxes[k].PictureId);
                                                // This constructor form takes the screen Id, the
                                                // picture box item and the owning button item. Both
                                                // items carry their own ReadCase and ReadSwitch
                                                // values.
                                                allPictureIdUsers.Add(new StateMachineObjectDefinition(stateMachine.Body.Screens.Screens[i].Id, new StateMachineItemDefinition(stateMachine.Body.Screens.Screens[i].Buttons[j].PictureBoxes[k].Id, PreviewableScreenObject.PictureBox, new ScreenVariable(stateMachine.Body.Screens.Screens[i].Buttons[j].PictureBoxes[k].ReadCase, null, stateMachine.Body.Screens.Screens[i].Buttons[j].PictureBoxes[k].ReadSwitch)), new StateMachineItemDefinition(stateMachine.Body.Screens.Screens[i].Buttons[j].Id, PreviewableScreenObject.Button, new ScreenVariable(stateMachine.Body.Screens.Screens[i].Buttons[j].ReadCase, null, stateMachine.Body.Screens.Screens[i].Buttons[j].ReadSwitch))));
                                            }
                                        }
                                        }
                                    }
                                }

                                //
                                // Search the screens - case Sliders
                                //
                                if (stateMachine.Body.Screens.Screens[i].Sliders != null)
                                {
                                    for (int j = 0; j < stateMachine.Body.Screens.Screens[i].Sliders.Count; j++)
                                    {
                                        // A slider can add up to three entries: back, front and
                                        // cursor image. Each is added separately and each time
                                        // with the same slider user.
                                        if (stateMachine.Body.Screens.Screens[i].Sliders[j].BackImageId != -1)
                                        {
                                            // The back image is checked first. The order of the
                                            // checks sets the order of the entries, for example
                                            // back, then front, then cursor for one slider.
                                            allUsedPictureIds.Add(stateMachine.Body.Screens.Screens[i].Sliders[j].BackImageId);
                                            allPictureIdUsers.Add(new StateMachineObjectDefinition(stateMachine.Body.Screens.Screens[i].Id, new StateMachineItemDefinition(stateMachine.Body.Screens.Screens[i].Sliders[j].Id, PreviewableScreenObject.Slider, new ScreenVariable(stateMachine.Body.Screens.Screens[i].Sliders[j].ReadCase, null, stateMachine.Body.Screens.Screens[i].Sliders[j].ReadSwitch))));
                                        }

                                        if (stateMachine.Body.Screens.Screens[i].Sliders[j].FrontImageId != -1)
                                        {
                                            allUsedPictureIds.Add(stateMachine.Body.Screens.Screens[i].Sliders[j].FrontImageId);
                                            allPictureIdUsers.Add(new StateMachineObjectDefinition(stateMachine.Body.Screens.Screens[i].Id, new StateMachineItemDefinition(stateMachine.Body.Screens.Screens[i].Sliders[j].Id, PreviewableScreenObject.Slider, new ScreenVariable(stateMachine.Body.Screens.Screens[i].Sliders[j].ReadCase, null, stateMachine.Body.Screens.Screens[i].Sliders[j].ReadSwitch))));
                                        }

                                        if (stateMachine.Body.Screens.Screens[i].Sliders[j].CursorImageId != -1)
                                        {
                                            allUsedPictureIds.Add(stateMachine.Body.Screens.Screens[i].Sliders[j].CursorImageId);
                                            allPictureIdUsers.Add(new StateMachineObjectDefinition(stateMachine.Body.Screens.Screens[i].Id, new StateMachineItemDefinition(stateMachine.Body.Screens.Screens[i].Sliders[j].Id, PreviewableScreenObject.Slider, new ScreenVariable(stateMachine.Body.Screens.Screens[i].Sliders[j].ReadCase, null, stateMachine.Body.Screens.Screens[i].Sliders[j].ReadSwitch))));
                                        }
                                    }
                                }

                                //
                                // Search the screens - case ProgressBars
                                //
                                if (stateMachine.Body.Screens.Screens[i].ProgressBars != null)
                                {
                                    for (int j = 0; j < stateMachine.Body.Screens.Screens[i].ProgressBars.Count; j++)
                                    {
                                        // A progress bar can add up to two entries, back and front
                                        // picture, in that order, each with the same progress bar
                                        // user.
                                        if (stateMachine.Body.Screens.Screens[i].ProgressBars[j].BackPictureId != -1)
                                        {
                                            allUsedPictureIds.Add(stateMachine.Body.Screens.Screens[i].ProgressBars[j].BackPictureId);
                                            allPictureIdUsers.Add(new StateMachineObjectDefinition(stateMachine.Body.Screens.Screens[i].Id, new StateMachineItemDefinition(stateMachine.Body.Screens.Screens[i].ProgressBars[j].Id, PreviewableScreenObject.ProgressBar, new ScreenVariable(stateMachine.Body.Screens.Screens[i].ProgressBars[j].ReadCase, null, stateMachine.Body.Screens.Screens[i].ProgressBars[j].ReadSwitch))));
                                        }

                                        if (stateMachine.Body.Screens.Screens[i].ProgressBars[j].FrontPictureId != -1)
                                        {
                                            allUsedPictureIds.Add(stateMachine.Body.Screens.Screens[i].ProgressBars[j].FrontPictureId);
                                            allPictureIdUsers.Add(new StateMachineObjectDefinition(stateMachine.Body.Screens.Screens[i].Id, new StateMachineItemDefinition(stateMachine.Body.Screens.Screens[i].ProgressBars[j].Id, PreviewableScreenObject.ProgressBar, new ScreenVariable(stateMachine.Body.Screens.Screens[i].ProgressBars[j].ReadCase, null, stateMachine.Body.Screens.Screens[i].ProgressBars[j].ReadSwitch))));
                                        }
                                    }
                                }

                                //
                                // Search the screens
                                //
                                if (stateMachine.Body.Screens.Screens[i].SubScreenSwitches != null)
                                {
                                    // Each case of each sub-screen switch is passed to the
                                    // overload that takes a case. That overload appends to the
                                    // same two lists through ref.
                                    for (int j=0; j<stateMachine.Body.Screens.Screens[i].SubScreenSwitches.Count; j++)
                                    {
                                        for (int k = 0; k < stateMachine.Body.Screens.Screens[i].SubScreenSwitches[j].Cases.Count; k++)
                                        {
                                            // The case is passed in place of the whole state
                                            // machine, along with the switch Id and this screen's
                                            // Id. The entries that come back therefore keep their
                                            // place in the shared index pairing.
                                            anResult = GetAllUsedPictureId(pMMI, stateMachine.Body.Screens.Screens[i].SubScreenSwitches[j].Cases[k], stateMachine.Body.Screens.Screens[i].SubScreenSwitches[j].Id, stateMachine.Body.Screens.Screens[i].Id, ref allUsedPictureIds, ref allPictureIdUsers);
                                            // A non-Ok result only stops the remaining cases of
                                            // the current switch. Other switches and the later
                                            // sections of the screen are still scanned, and the
                                            // final result is set to Ok afterwards.
                                            if (anResult != RetCodes.Ok)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }

                                //
                                // Search the keyboards
                                //
                                if (stateMachine.Body.Screens.Screens[i].ParameterKeyboards != null)
                                {
                                    // Only layout numbers are gathered from the screen. The
                                    // buttons and pictures are defined once per layout in
                                    // ParameterKeyboardTypes, which is scanned after the screen
                                    // loop.
                                    for (int j=0; j<stateMachine.Body.Screens.Screens[i].ParameterKeyboards.Count; j++)
                                    {
                                        if (allUsedParameterKeyboards == null)
                                        {
                                            allUsedParameterKeyboards = new List<int>();
                                        }

                                        // Repeated layouts are allowed, since only membership is
                                        // tested later.
                                        allUsedParameterKeyboards.Add(stateMachine.Body.Screens.Screens[i].ParameterKeyboards[j].Layout);
                                    }
                                }

                                //
                                // Search the container
                                //
                                if (stateMachine.Body.Screens.Screens[i].Containers != null)
                                {
                                    // Containers work like keyboards. The screen lists layout
                                    // numbers, and the pictures are defined in ContainerTypes.
                                    for (int j=0; j<stateMachine.Body.Screens.Screens[i].Containers.Count; j++)
                                    {
                                        if (allUsedContainers == null)
                                        {
                                            allUsedContainers = new List<int>();
                                        }

                                        // Layout numbers of containers and keyboards are kept
                                        // apart, because the same number may exist in both type
                                        // tables.
                                        allUsedContainers.Add(stateMachine.Body.Screens.Screens[i].Containers[j].Layout);
                                    }
                                }

                                // Ends the screen search after the first match. The keyboard and
                                // container scans below run once, based on what this one screen
                                // recorded.
                                break;
                            }
                        }
                    }

                    //
                    // Scan ParameterKeyboardTypes
                    //
                    if ((allUsedParameterKeyboards != null) && (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes != null))
                    {
                        // Each parameter keyboard type is scanned once when its layout is in the
                        // recorded list. For example, recorded layouts [2, 2] and types with
                        // layouts 1 and 2 scan only the type with layout 2, and only once.
                        for (int i=0; i<stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes.Count; i++)
                        {
                            // ParameterKeyboardTypes is read without its own null check, so the
                            // Body is expected to carry that table object whenever keyboards were
                            // recorded.
                            if ((allUsedParameterKeyboards.Contains(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Layout)) && (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons != null))
                            {
                                for (int j=0; j<stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons.Count; j++)
                                {
                                    if (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].PictureId != -1)
                                    {
                                        allUsedPictureIds.Add(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].PictureId);
                                        // Keyboard buttons have no screen Id. The user is the
                                        // button item plus its layout with KeyboardType.Parameter,
                                        // and the item takes ReadSwitch before ReadCase.
                                        allPictureIdUsers.Add(new StateMachineObjectDefinition(new StateMachineItemDefinition(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Id, PreviewableScreenObject.Button, stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].ReadSwitch, stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].ReadCase), new StateMachineKeyboardDefinition(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Layout, KeyboardType.Parameter)));
                                    }

                                    if (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].PressedPictureId != -1)
                                    {
                                        allUsedPictureIds.Add(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].PressedPictureId);
                                        allPictureIdUsers.Add(new StateMachineObjectDefinition(new StateMachineItemDefinition(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Id, PreviewableScreenObject.Button, stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].ReadSwitch, stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].ReadCase), new StateMachineKeyboardDefinition(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Layout, KeyboardType.Parameter)));
                                    }

                                    //
                                    // conatined picture boxes
                                    //
                                    if (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].PictureBoxes != null)
                                    {
                                        for (int k = 0; k < stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].PictureBoxes.Count; k++)
                                        {
                                        if (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].PictureBoxes[k].PictureId != -1)
                                        {
                                            allUsedPictureIds.Add(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].PictureBoxes[k].PictureId);
                                            // Picture boxes inside a keyboard button use the
                                            // three-part form: the box item, the parent button
                                            // item, and the keyboard layout definition.
                                            allPictureIdUsers.Add(new StateMachineObjectDefinition(new StateMachineItemDefinition(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].PictureBoxes[k].Id, PreviewableScreenObject.PictureBox, stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].PictureBoxes[k].ReadSwitch, stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].PictureBoxes[k].ReadCase)  , new StateMachineItemDefinition(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Id, PreviewableScreenObject.Button, stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].ReadSwitch, stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].ReadCase), new StateMachineKeyboardDefinition(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Layout, KeyboardType.Parameter)));
                                        }
                                    }
                                    }
                                }
                            }
                        }
                    }

                    //
                    // Scan ContainerTypes
                    //
                    if ((allUsedContainers != null) && (stateMachine.Body.ContainerTypes.ContainerTypes != null))
                    {
                        // Container types are scanned in the same way as parameter keyboard types,
                        // using the container layouts recorded from the screen.
                        for (int i=0; i<stateMachine.Body.ContainerTypes.ContainerTypes.Count; i++)
                        {
                            // Containers without a Buttons list, or with a layout the screen does
                            // not use, add nothing.
                            if ((allUsedContainers.Contains(stateMachine.Body.ContainerTypes.ContainerTypes[i].Layout)) && (stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons != null))
                            {
                                for (int j=0; j<stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons.Count; j++)
                                {
                                    if (stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].PictureId != -1)
                                    {
                                        allUsedPictureIds.Add(stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].PictureId);
                                        // Container users are described with
                                        // StateMachineKeyboardDefinition and
                                        // KeyboardType.Parameter, as the keyboard entries are, so
                                        // a caller reads them through the same keyboard-style
                                        // definition.
                                        allPictureIdUsers.Add(new StateMachineObjectDefinition(new StateMachineItemDefinition(stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].Id, PreviewableScreenObject.Button, stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].ReadSwitch, stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].ReadCase), new StateMachineKeyboardDefinition(stateMachine.Body.ContainerTypes.ContainerTypes[i].Layout, KeyboardType.Parameter)));
                                    }

                                    if (stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].PressedPictureId != -1)
                                    {
                                        allUsedPictureIds.Add(stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].PressedPictureId);
                                        allPictureIdUsers.Add(new StateMachineObjectDefinition(new StateMachineItemDefinition(stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].Id, PreviewableScreenObject.Button, stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].ReadSwitch, stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].ReadCase), new StateMachineKeyboardDefinition(stateMachine.Body.ContainerTypes.ContainerTypes[i].Layout, KeyboardType.Parameter)));
                                    }

                                    //
                                    // conatined picture boxes
                                    //
                                    if (stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].PictureBoxes != null)
                                    {
                                        for (int k = 0; k < stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].PictureBoxes.Count; k++)
                                        {
                                            if (stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].PictureBoxes[k].PictureId != -1)
                                            {
                                                allUsedPictureIds.Add(stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].PictureBoxes[k].PictureId);
                                                // Nested picture boxes in container buttons are
                                                // recorded with the box item, its parent button item
                                                // and the container layout, matching the keyboard
                                                // case.
                                                allPictureIdUsers.Add(new StateMachineObjectDefinition(new StateMachineItemDefinition(stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].PictureBoxes[k].Id, PreviewableScreenObject.PictureBox, stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].PictureBoxes[k].ReadSwitch, stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].PictureBoxes[k].ReadCase)  , new StateMachineItemDefinition(stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].Id, PreviewableScreenObject.Button, stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].ReadSwitch, stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].ReadCase), new StateMachineKeyboardDefinition(stateMachine.Body.ContainerTypes.ContainerTypes[i].Layout, KeyboardType.Parameter)));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

					// Set after all sections have run. A non-Ok result from a sub-screen case is
					// not carried past this line.
					anResult = RetCodes.Ok;
				}

                // No pictures found leaves a null id list, while allPictureIdUsers stays an empty
                // list. Skipped when an exception was thrown.
                if ((allUsedPictureIds != null) && (allUsedPictureIds.Count == 0))
                {
                    allUsedPictureIds = null;
                }
			}
			catch (System.Exception excep)
			{
				// Any exception, for example from a table read without a null check, ends the
				// scan. The lists keep the entries added so far, and the return code comes from
				// WriteException.
				anResult = WriteException(excep);
			}

			return anResult;
		}

        /// <summary>
        /// For one sub-screen case, collects a picture id for each selection keyboard button that
        /// the case's keyboards use. Each id is appended to the caller's lists through ref, paired
        /// by index with its user. The ids come from MMI.GetTriadId, not from fields of the button.
        /// switchId and screenId are accepted but not read here. Returns Fail without touching the
        /// lists when the case or either list is null.
        /// </summary>
        public static RetCodes GetAllUsedSelectionPictureId(MMI pMMI, XmlStateMachine stateMachine, XmlStateMachine_SubScreenCase stateMachineCase, int switchId, int screenId, ref List<int> allUsedPictureIds, ref List<StateMachineObjectDefinition> allPictureIdUsers)
        {
            // Stays Fail when the null checks fail, which tells the caller nothing was appended.
            RetCodes anResult = RetCodes.Fail;
            // Layout numbers of the selection keyboards in this case only. It is local, so layouts
            // from other cases do not affect this scan.
            List<int> allUsedKeyboards = null;
            // Holds the id returned by GetTriadId for the current button. It is added to the list
            // as returned, without a -1 test.
            int aPictureId = -1;

            try
            {
                // Both lists must already exist, because this method only appends to them. A scan
                // that creates them first, as the screen-level methods do, meets this condition.
                // stateMachine itself is not checked here.
                if ((stateMachineCase != null) && (allUsedPictureIds != null) && (allPictureIdUsers != null))
                {
                    //
                    // Search the keyboards
                    //
                    if (stateMachineCase.SelectionKeyboards != null)
                    {
                        // Records the layout of every selection keyboard in the case, duplicates
                        // included. Only membership is tested below.
                        for (int i = 0; i < stateMachineCase.SelectionKeyboards.Count; i++)
                        {
                            if (allUsedKeyboards == null)
                            {
                                allUsedKeyboards = new List<int>();
                            }

                            // The list is created lazily, so a case without selection keyboards
                            // skips the type scan and returns Ok with nothing added.
                            allUsedKeyboards.Add(stateMachineCase.SelectionKeyboards[i].Layout);
                        }
                    }

                    //
                    // Scan SelectionKeyboardTypes
                    //
                    if ((allUsedKeyboards != null) && (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes != null))
                    {
                        // Each selection keyboard type whose layout the case uses is scanned once,
                        // in table order.
                        for (int i = 0; i < stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes.Count; i++)
                        {
                            // Types with a null Buttons list are skipped, even when their layout
                            // matches.
                            if ((allUsedKeyboards.Contains(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Layout)) && (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons != null))
                            {
                                for (int j = 0; j < stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons.Count; j++)
                                {
                                    // Buttons with Id -1 are skipped. Every other button adds
                                    // exactly one id/user pair.
                                    if (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Id != -1)
                                    {
                                        // The id is worked out by GetTriadId from the button's
                                        // item definition, using Id, SelectionButton, ReadSwitch
                                        // and ReadCase, together with the keyboard layout.
                                        aPictureId = pMMI.GetTriadId(new StateMachineItemDefinition(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Id, PreviewableScreenObject.SelectionButton, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadSwitch, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadCase), stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Layout);
                                        allUsedPictureIds.Add(aPictureId);
                                        // The user gets a new item definition with the same values
                                        // that were passed to GetTriadId, plus the layout with
                                        // KeyboardType.Selection. No screen or switch Id is stored
                                        // with it.
                                        allPictureIdUsers.Add(new StateMachineObjectDefinition(new StateMachineItemDefinition(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Id, PreviewableScreenObject.SelectionButton, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadSwitch, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadCase), new StateMachineKeyboardDefinition(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Layout, KeyboardType.Selection)));
                                    }
                                }
                            }
                        }
                    }

                    // Reached once the null checks pass and the scan completes without throwing.
                    anResult = RetCodes.Ok;
                }
            }
            catch (System.Exception excep)
            {
                // Entries appended before an exception stay in the caller's lists, and the code
                // from WriteException is returned.
                anResult = WriteException(excep);
            }

            // Ok, Fail or the exception code. Callers that loop over cases use this value to
            // decide whether to go on to the next case.
            return anResult;
        }
        
    }
}
