/*
 * Collects every text id that one screen of a parsed state machine refers to, together with a
 * description of the object that refers to it. The method finds the screen by id and walks its
 * labels, its buttons with their nested labels, and its sliders. It hands each subscreen switch
 * case to an overload that appends to the same two lists, and it notes which keyboard and
 * container layouts the screen places. Those layout numbers then pick which shared selection
 * keyboard, parameter keyboard and container type definitions are walked for more ids. The results
 * are two parallel lists in which entry n of the id list belongs to entry n of the user list: ids
 * of -1 are skipped, banner ranges are expanded to one id per number, and nothing is deduplicated.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using static GigaTouch.GigaTouchGlobal;
using GigaTouch.XmlConversion;

namespace GigaTouch.Package
{
    public partial class MMI
    {
        #region ----- Utilities -----

        /// <summary>
        /// Returns Ok once the walk completes for a non-null state machine, or whatever
        /// WriteException gives back if anything throws. pMMI is not read here; it is only
        /// forwarded to the overload that handles subscreen switch cases. The output lists are
        /// appended to in a fixed order: screen labels, then buttons (text, caps text, nested
        /// labels), then sliders, then subscreen cases, then selection keyboards, parameter
        /// keyboards and containers. A caller that pairs ids with users must index both lists with
        /// the same position.
        /// </summary>
        public static RetCodes GetAllUsedMessageId(MMI pMMI, XmlStateMachine stateMachine, int targetScreenId, out List<int> allUsedTextIds, out List<StateMachineObjectDefinition> allTextIdUsers)
        {
            // Starts as Fail so that a call with no state machine does not report success; the
            // subscreen calls also write into this variable before the final assignment further
            // down.
            RetCodes retCode = RetCodes.Fail;
            // Stays null until the target screen is found to hold at least one selection keyboard;
            // a null here later skips the whole selection keyboard type walk.
            List<int> allUsedSelectionKeyboardLayouts = null;
            // Same lazy scheme for parameter keyboards: it is null unless the target screen places
            // one, and null skips the parameter keyboard type walk.
            List<int> allUsedParameterKeyboardLayouts = null;
            // Container layouts follow the same rule, and a null list skips the container type
            // walk.
            List<int> allUsedContainerLayouts = null;
            // C# requires out parameters to be assigned on every path, including the exception
            // path, so both start as null before anything can throw.
            allUsedTextIds = null;
            allTextIdUsers = null;

            // Everything after this point runs under one handler, so a failure anywhere leaves the
            // outputs holding whatever had been appended so far.
            try
            {
                // With no state machine the lists are never created and retCode keeps its Fail
                // value.
                if (stateMachine != null)
                {
                    // Each text id found is appended here, and a matching user entry is appended
                    // to the other list right after it.
                    allUsedTextIds = new List<int>();
                    // Holds one user description per id: the screen id for screen objects, one
                    // item definition or a label plus its owning button, or a keyboard layout for
                    // shared keyboard and container types.
                    allTextIdUsers = new List<StateMachineObjectDefinition>();

                    // A missing screens section leaves both lists empty and all three layout lists
                    // null, so no keyboard or container definitions are visited either.
                    if (stateMachine.Body.Screens != null)
                    {
                        // A linear scan over all screens; it stops at the first screen whose Id
                        // equals targetScreenId because of the break at the end of the matching
                        // block.
                        for (int i = 0; i < stateMachine.Body.Screens.Screens.Count; i++)
                        {
                            // Only the matching screen is examined; if no screen has this id, the
                            // loop runs to its end without adding anything.
                            if (stateMachine.Body.Screens.Screens[i].Id == targetScreenId)
                            {
                                // A screen without a labels collection simply contributes no label
                                // ids.
                                if (stateMachine.Body.Screens.Screens[i].Labels != null)
                                {
                                    // Each screen label can contribute one plain text id plus a
                                    // whole banner range, and the two checks below are independent
                                    // of each other.
                                    for (int j = 0; j < stateMachine.Body.Screens.Screens[i].Labels.Count; j++)
                                    {
                                        // -1 is the marker for "no text" throughout this method,
                                        // so such fields produce no entry in either list.
                                        if (stateMachine.Body.Screens.Screens[i].Labels[j].TextId != -1)
                                        {
                                            //it's important to have here allUsedTextIds and allTextIdUsers with identical # of entries
                                            allUsedTextIds.Add(stateMachine.Body.Screens.Screens[i].Labels[j].TextId);
                                            // The user entry carries the screen id and a single
                                            // item definition built from the label's Id, the Label
                                            // object kind and the label's ReadSwitch and ReadCase
                                            // values.
                                            allTextIdUsers.Add(
                                                new StateMachineObjectDefinition(
                                                    stateMachine.Body.Screens.Screens[i].Id,
                                                    new StateMachineItemDefinition(
                                                        stateMachine.Body.Screens.Screens[i].Labels[j].Id,
                                                        PreviewableScreenObject.Label,
                                                        stateMachine.Body.Screens.Screens[i].Labels[j].ReadSwitch,
                                                        stateMachine.Body.Screens.Screens[i].Labels[j].ReadCase)));
                                        }

                                        // A banner range is used only when both ends are set and
                                        // the first is strictly below the last. For first 10 and
                                        // last 13 the loop below adds 10, 11, 12 and 13, i.e. four
                                        // pairs. With first equal to last, or first above last,
                                        // the strict comparison adds nothing for the range.
                                        if (stateMachine.Body.Screens.Screens[i].Labels[j].GTFirstBannerId != -1 &&
                                            stateMachine.Body.Screens.Screens[i].Labels[j].GTLastBannerId != -1 &&
                                            stateMachine.Body.Screens.Screens[i].Labels[j].GTFirstBannerId < stateMachine.Body.Screens.Screens[i].Labels[j].GTLastBannerId)
                                        {
                                            //it's important to have here allUsedTextIds and allTextIdUsers with identical # of entries
                                            for (int w = stateMachine.Body.Screens.Screens[i].Labels[j].GTFirstBannerId; w <= stateMachine.Body.Screens.Screens[i].Labels[j].GTLastBannerId; w++)
                                            {
                                                // The loop counter itself is the text id, so every
                                                // number inside the inclusive range is reported, not
                                                // just the two bounds.
                                                allUsedTextIds.Add(w);
                                                // Every id in the range gets its own copy of the
                                                // same label description, which keeps the two lists
                                                // the same length: a range of four ids adds four
                                                // identical user entries.
                                                allTextIdUsers.Add(
                                                    new StateMachineObjectDefinition(
                                                        stateMachine.Body.Screens.Screens[i].Id,
                                                        new StateMachineItemDefinition(
                                                            stateMachine.Body.Screens.Screens[i].Labels[j].Id,
                                                            PreviewableScreenObject.Label,
                                                            stateMachine.Body.Screens.Screens[i].Labels[j].ReadSwitch,
                                                            stateMachine.Body.Screens.Screens[i].Labels[j].ReadCase)));
                                            }
                                        }
                                    }
                                }

                                // Buttons are handled after all labels of the screen, so their
                                // entries follow the label entries in both lists.
                                if (stateMachine.Body.Screens.Screens[i].Buttons != null)
                                {
                                    // Each button can contribute its own text, its caps text, and
                                    // the text of any labels nested inside it.
                                    for (int j = 0; j < stateMachine.Body.Screens.Screens[i].Buttons.Count; j++)
                                    {
                                        // The button's plain text id is recorded with a Button
                                        // item definition built from the button's own Id,
                                        // ReadSwitch and ReadCase.
                                        if (stateMachine.Body.Screens.Screens[i].Buttons[j].TextId != -1)
                                        {
                                            //it's important to have here allUsedTextIds and allTextIdUsers with identical # of entries
                                            allUsedTextIds.Add(stateMachine.Body.Screens.Screens[i].Buttons[j].TextId);
                                            // Screen buttons are described by the screen id and
                                            // one item, the same shape used for screen labels.
                                            allTextIdUsers.Add(
                                                new StateMachineObjectDefinition(
                                                    stateMachine.Body.Screens.Screens[i].Id,
                                                    new StateMachineItemDefinition(
                                                        stateMachine.Body.Screens.Screens[i].Buttons[j].Id,
                                                        PreviewableScreenObject.Button,
                                                        stateMachine.Body.Screens.Screens[i].Buttons[j].ReadSwitch,
                                                        stateMachine.Body.Screens.Screens[i].Buttons[j].ReadCase)));
                                        }

                                        // The caps text id is checked separately from the plain
                                        // one, so a button with both set adds two pairs that share
                                        // the same user description.
                                        if (stateMachine.Body.Screens.Screens[i].Buttons[j].TextIdCaps != -1)
                                        {
                                            //it's important to have here allUsedTextIds and allTextIdUsers with identical # of entries
                                            allUsedTextIds.Add(stateMachine.Body.Screens.Screens[i].Buttons[j].TextIdCaps);
                                            // The user entry is the same as for the plain text, so
                                            // a consumer can tell the two ids apart only by their
                                            // value and position, not by the description.
                                            allTextIdUsers.Add(
                                                new StateMachineObjectDefinition(
                                                    stateMachine.Body.Screens.Screens[i].Id,
                                                    new StateMachineItemDefinition(
                                                        stateMachine.Body.Screens.Screens[i].Buttons[j].Id,
                                                        PreviewableScreenObject.Button,
                                                        stateMachine.Body.Screens.Screens[i].Buttons[j].ReadSwitch,
                                                        stateMachine.Body.Screens.Screens[i].Buttons[j].ReadCase)));
                                        }

                                        // Labels nested in a button are described by two items,
                                        // the label first and its owning button second, so the
                                        // owner can be traced back.
                                        if (stateMachine.Body.Screens.Screens[i].Buttons[j].Labels != null)
                                        {
                                            // For each nested label, three independent checks
                                            // follow: plain text, selection name text and banner
                                            // range. A label may therefore add one, two or many
                                            // pairs.
                                            for (int l = 0; l < stateMachine.Body.Screens.Screens[i].Buttons[j].Labels.Count; l++)
                                            {
                                                // A nested label with a plain text id adds one pair
                                                // whose user holds the screen id, the label item and
                                                // then the button item.
                                                if (stateMachine.Body.Screens.Screens[i].Buttons[j].Labels[l].TextId != -1)
                                                {
                                                    //it's important to have here allUsedTextIds and allTextIdUsers with identical # of entries
                                                    allUsedTextIds.Add(stateMachine.Body.Screens.Screens[i].Buttons[j].Labels[l].TextId);
                                                    // The order of the two item definitions matters for
                                                    // consumers: the label item is passed before the
                                                    // button item in every nested label entry in this
                                                    // method.
                                                    allTextIdUsers.Add(
                                                        new StateMachineObjectDefinition(
                                                            stateMachine.Body.Screens.Screens[i].Id,
                                                            new StateMachineItemDefinition(
                                                                stateMachine.Body.Screens.Screens[i].Buttons[j].Labels[l].Id,
                                                                PreviewableScreenObject.Label,
                                                                stateMachine.Body.Screens.Screens[i].Buttons[j].Labels[l].ReadSwitch,
                                                                stateMachine.Body.Screens.Screens[i].Buttons[j].Labels[l].ReadCase),
                                                            new StateMachineItemDefinition(
                                                                stateMachine.Body.Screens.Screens[i].Buttons[j].Id,
                                                                PreviewableScreenObject.Button,
                                                                stateMachine.Body.Screens.Screens[i].Buttons[j].ReadSwitch,
                                                                stateMachine.Body.Screens.Screens[i].Buttons[j].ReadCase)));
                                                }

                                                // Unlike the selection keyboard walk further down,
                                                // this check is not an else branch, so a screen
                                                // button label with both SelectionNameTextId and
                                                // TextId set reports both ids.
                                                if (stateMachine.Body.Screens.Screens[i].Buttons[j].Labels[l].SelectionNameTextId != -1)
                                                {
                                                    //it's important to have here allUsedTextIds and allTextIdUsers with identical # of entries
                                                    allUsedTextIds.Add(stateMachine.Body.Screens.Screens[i].Buttons[j].Labels[l].SelectionNameTextId);
                                                    // The description is identical to the plain text
                                                    // case, with the label item first and the owning
                                                    // button second.
                                                    allTextIdUsers.Add(
                                                        new StateMachineObjectDefinition(
                                                            stateMachine.Body.Screens.Screens[i].Id,
                                                            new StateMachineItemDefinition(
                                                                stateMachine.Body.Screens.Screens[i].Buttons[j].Labels[l].Id,
                                                                PreviewableScreenObject.Label,
                                                                stateMachine.Body.Screens.Screens[i].Buttons[j].Labels[l].ReadSwitch,
                                                                stateMachine.Body.Screens.Screens[i].Buttons[j].Labels[l].ReadCase),
                                                            new StateMachineItemDefinition(
                                                                stateMachine.Body.Screens.Screens[i].Buttons[j].Id,
                                                                PreviewableScreenObject.Button,
                                                                stateMachine.Body.Screens.Screens[i].Buttons[j].ReadSwitch,
                                                                stateMachine.Body.Screens.Screens[i].Buttons[j].ReadCase)));
                                                }

                                                // The same range rule as for screen labels applies:
                                                // both ends must differ from -1, and the first must
                                                // be strictly smaller than the last.
                                                if (stateMachine.Body.Screens.Screens[i].Buttons[j].Labels[l].GTFirstBannerId != -1 &&
                                                    stateMachine.Body.Screens.Screens[i].Buttons[j].Labels[l].GTLastBannerId != -1 &&
                                                    stateMachine.Body.Screens.Screens[i].Buttons[j].Labels[l].GTFirstBannerId < stateMachine.Body.Screens.Screens[i].Buttons[j].Labels[l].GTLastBannerId)
                                                {
                                                    //it's important to have here allUsedTextIds and allTextIdUsers with identical # of entries
                                                    for (int w = stateMachine.Body.Screens.Screens[i].Buttons[j].Labels[l].GTFirstBannerId; w <= stateMachine.Body.Screens.Screens[i].Buttons[j].Labels[l].GTLastBannerId; w++)
                                                    {
                                                        // Each number from first to last inclusive is added.
                                                        // For example, 5 to 7 adds 5, 6 and 7.
                                                        allUsedTextIds.Add(w);
                                                        // Each range id gets a label-plus-button
                                                        // description, so the range's length decides how
                                                        // many identical user entries are appended.
                                                        allTextIdUsers.Add(
                                                            new StateMachineObjectDefinition(
                                                                stateMachine.Body.Screens.Screens[i].Id,
                                                                new StateMachineItemDefinition(
                                                                    stateMachine.Body.Screens.Screens[i].Buttons[j].Labels[l].Id,
                                                                    PreviewableScreenObject.Label,
                                                                    stateMachine.Body.Screens.Screens[i].Buttons[j].Labels[l].ReadSwitch,
                                                                    stateMachine.Body.Screens.Screens[i].Buttons[j].Labels[l].ReadCase),
                                                                new StateMachineItemDefinition(
                                                                    stateMachine.Body.Screens.Screens[i].Buttons[j].Id,
                                                                    PreviewableScreenObject.Button,
                                                                    stateMachine.Body.Screens.Screens[i].Buttons[j].ReadSwitch,
                                                                    stateMachine.Body.Screens.Screens[i].Buttons[j].ReadCase)));
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // Sliders come after buttons; a screen without sliders adds
                                // nothing here.
                                if (stateMachine.Body.Screens.Screens[i].Sliders != null)
                                {
                                    // Each slider can contribute two text ids, its maximum and its
                                    // minimum, checked independently.
                                    for (int j = 0; j < stateMachine.Body.Screens.Screens[i].Sliders.Count; j++)
                                    {
                                        // MaximumId is treated as a text id and added before
                                        // MinimumId, so a slider with both set adds its maximum
                                        // pair first.
                                        if (stateMachine.Body.Screens.Screens[i].Sliders[j].MaximumId != -1)
                                        {
                                            //it's important to have here allUsedTextIds and allTextIdUsers with identical # of entries
                                            allUsedTextIds.Add(stateMachine.Body.Screens.Screens[i].Sliders[j].MaximumId);
                                            // The slider description uses the Slider object kind
                                            // with the slider's Id, ReadSwitch and ReadCase, under
                                            // the screen id.
                                            allTextIdUsers.Add(
                                                new StateMachineObjectDefinition(
                                                    stateMachine.Body.Screens.Screens[i].Id,
                                                    new StateMachineItemDefinition(
                                                        stateMachine.Body.Screens.Screens[i].Sliders[j].Id,
                                                        PreviewableScreenObject.Slider,
                                                        stateMachine.Body.Screens.Screens[i].Sliders[j].ReadSwitch,
                                                        stateMachine.Body.Screens.Screens[i].Sliders[j].ReadCase)));
                                        }

                                        // MinimumId follows the same -1 rule, and its pair shares
                                        // the slider description used for the maximum.
                                        if (stateMachine.Body.Screens.Screens[i].Sliders[j].MinimumId != -1)
                                        {
                                            //it's important to have here allUsedTextIds and allTextIdUsers with identical # of entries
                                            allUsedTextIds.Add(stateMachine.Body.Screens.Screens[i].Sliders[j].MinimumId);
                                            // Both slider entries carry the same user description,
                                            // so their order in the lists is the only thing that
                                            // tells maximum from minimum.
                                            allTextIdUsers.Add(
                                                new StateMachineObjectDefinition(
                                                    stateMachine.Body.Screens.Screens[i].Id,
                                                    new StateMachineItemDefinition(
                                                        stateMachine.Body.Screens.Screens[i].Sliders[j].Id,
                                                        PreviewableScreenObject.Slider,
                                                        stateMachine.Body.Screens.Screens[i].Sliders[j].ReadSwitch,
                                                        stateMachine.Body.Screens.Screens[i].Sliders[j].ReadCase)));
                                        }
                                    }
                                }

                                // Subscreen switches are handled by the overload for each case, so
                                // their entries follow the sliders in both lists.
                                if (stateMachine.Body.Screens.Screens[i].SubScreenSwitches != null)
                                {
                                    // Each switch is visited in turn, and every case of the switch
                                    // is passed on separately.
                                    for (int j = 0; j < stateMachine.Body.Screens.Screens[i].SubScreenSwitches.Count; j++)
                                    {
                                        // Each case of the current switch is processed in order,
                                        // until one of them returns something other than Ok.
                                        for (int k = 0; k < stateMachine.Body.Screens.Screens[i].SubScreenSwitches[j].Cases.Count; k++)
                                        {
                                            // Passes the case, the switch id and the screen id,
                                            // and gives both lists by ref, so the overload works
                                            // on the same lists this method has filled so far.
                                            // Whatever it leaves in them is what the later
                                            // keyboard and container walks append to.
                                            retCode = GetAllUsedMessageId(
                                                pMMI,
                                                stateMachine.Body.Screens.Screens[i].SubScreenSwitches[j].Cases[k],
                                                stateMachine.Body.Screens.Screens[i].SubScreenSwitches[j].Id,
                                                stateMachine.Body.Screens.Screens[i].Id,
                                                ref allUsedTextIds,
                                                ref allTextIdUsers);

                                            // The result of each case call is checked before the
                                            // next case is handled.
                                            if (retCode != RetCodes.Ok)
                                            {
                                                // This break leaves only the case loop of the
                                                // current switch; the outer loop then moves on to
                                                // the next switch.
                                                break;
                                            }
                                        }
                                    }
                                }


                                // Keyboard and container layouts are only collected here. Their
                                // texts live in shared type definitions that are walked after the
                                // screen scan ends.
                                if (stateMachine.Body.Screens.Screens[i].SelectionKeyboards != null)
                                {
                                    for (int j = 0; j < stateMachine.Body.Screens.Screens[i].SelectionKeyboards.Count; j++)
                                    {
                                        // The list is created on the first selection keyboard
                                        // found, so it stays null for screens without any.
                                        if (allUsedSelectionKeyboardLayouts == null)
                                        {
                                            allUsedSelectionKeyboardLayouts = new List<int>();
                                        }

                                        // Only the Layout number is kept; two keyboards with the
                                        // same layout add it twice, which is harmless for the
                                        // Contains checks later on.
                                        allUsedSelectionKeyboardLayouts.Add(stateMachine.Body.Screens.Screens[i].SelectionKeyboards[j].Layout);
                                    }
                                }

                                // Parameter keyboards on the screen are collected the same way, by
                                // layout number only.
                                if (stateMachine.Body.Screens.Screens[i].ParameterKeyboards != null)
                                {
                                    for (int j = 0; j < stateMachine.Body.Screens.Screens[i].ParameterKeyboards.Count; j++)
                                    {
                                        // The list is created lazily, so null afterwards means
                                        // this screen places no parameter keyboard.
                                        if (allUsedParameterKeyboardLayouts == null)
                                        {
                                            allUsedParameterKeyboardLayouts = new List<int>();
                                        }

                                        allUsedParameterKeyboardLayouts.Add(stateMachine.Body.Screens.Screens[i].ParameterKeyboards[j].Layout);
                                    }
                                }

                                // Containers are likewise reduced to their layout numbers, which
                                // later pick the container type definitions to walk.
                                if (stateMachine.Body.Screens.Screens[i].Containers != null)
                                {
                                    for (int j = 0; j < stateMachine.Body.Screens.Screens[i].Containers.Count; j++)
                                    {
                                        if (allUsedContainerLayouts == null)
                                        {
                                            allUsedContainerLayouts = new List<int>();
                                        }

                                        // A layout that repeats across containers is simply listed
                                        // again.
                                        allUsedContainerLayouts.Add(stateMachine.Body.Screens.Screens[i].Containers[j].Layout);
                                    }
                                }

                                // Stops the screen scan after the first match, so if several
                                // screens share targetScreenId only the first one is examined.
                                break;
                            }
                        }

                        // Runs only if the target screen placed a selection keyboard and the state
                        // machine holds selection keyboard type definitions.
                        if (allUsedSelectionKeyboardLayouts != null && stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes != null)
                        {
                            // All type definitions are scanned, and each one whose layout is in
                            // use is walked fully.
                            for (int i = 0; i < stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes.Count; i++)
                            {
                                // List.Contains is a linear search, so matching by layout costs
                                // one pass over the collected layouts per type definition.
                                if (allUsedSelectionKeyboardLayouts.Contains(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Layout) &&
                                    stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons != null)
                                {
                                    // Each button of a matching selection keyboard type can
                                    // contribute its text, its caps text and the text of its
                                    // labels.
                                    for (int j = 0; j < stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons.Count; j++)
                                    {
                                        // Keyboard buttons follow the same -1 rule as screen
                                        // buttons.
                                        if (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].TextId != -1)
                                        {
                                            //it's important to have here allUsedTextIds and allTextIdUsers with identical # of entries
                                            allUsedTextIds.Add(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].TextId);
                                            // Keyboard entries carry no screen id. The user is
                                            // described by a SelectionButton item plus a keyboard
                                            // definition holding the type's layout and
                                            // KeyboardType.Selection, so they are tied to the
                                            // layout rather than to the screen.
                                            allTextIdUsers.Add(
                                                new StateMachineObjectDefinition(
                                                    new StateMachineItemDefinition(
                                                        stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Id,
                                                        PreviewableScreenObject.SelectionButton,
                                                        stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadSwitch,
                                                        stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadCase),
                                                    new StateMachineKeyboardDefinition(
                                                        stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Layout,
                                                        KeyboardType.Selection)));
                                        }

                                        // The caps text id is recorded separately from the plain
                                        // one, and both share one description.
                                        if (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].TextIdCaps != -1)
                                        {
                                            //it's important to have here allUsedTextIds and allTextIdUsers with identical # of entries
                                            allUsedTextIds.Add(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].TextIdCaps);
                                            // The same item-plus-keyboard description as the plain
                                            // text pair, so only value and position distinguish
                                            // the two ids.
                                            allTextIdUsers.Add(
                                                new StateMachineObjectDefinition(
                                                    new StateMachineItemDefinition(
                                                        stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Id,
                                                        PreviewableScreenObject.SelectionButton,
                                                        stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadSwitch,
                                                        stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadCase),
                                                    new StateMachineKeyboardDefinition(
                                                        stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Layout,
                                                        KeyboardType.Selection)));
                                        }

                                        // Labels on selection keyboard buttons are described by
                                        // three parts: the label item, the owning SelectionButton
                                        // item and the keyboard definition.
                                        if (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Labels != null)
                                        {
                                            // For each label, at most one id is reported, because
                                            // of the else branch below, and no banner range is
                                            // read here.
                                            for (int k = 0; k < stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Labels.Count; k++)
                                            {
                                                // SelectionNameTextId wins over TextId. For a label
                                                // with SelectionNameTextId 40 and TextId 12, only 40
                                                // is reported, and 12 is reported only when
                                                // SelectionNameTextId is -1.
                                                if (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Labels[k].SelectionNameTextId != -1)
                                                {
                                                    //it's important to have here allUsedTextIds and allTextIdUsers with identical # of entries
                                                    allUsedTextIds.Add(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Labels[k].SelectionNameTextId);
                                                    // The label item comes first, then its
                                                    // SelectionButton owner, then the keyboard layout,
                                                    // matching the order used for nested labels
                                                    // elsewhere.
                                                    allTextIdUsers.Add(
                                                        new StateMachineObjectDefinition(
                                                            new StateMachineItemDefinition(
                                                                stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Labels[k].Id,
                                                                PreviewableScreenObject.Label,
                                                                stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Labels[k].ReadSwitch,
                                                                stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Labels[k].ReadCase),
                                                            new StateMachineItemDefinition(
                                                                stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Id,
                                                                PreviewableScreenObject.SelectionButton,
                                                                stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadSwitch,
                                                                stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadCase),
                                                            new StateMachineKeyboardDefinition(
                                                                stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Layout,
                                                                KeyboardType.Selection)));
                                                }
                                                else if (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Labels[k].TextId != -1)
                                                {
                                                    //it's important to have here allUsedTextIds and allTextIdUsers with identical # of entries
                                                    allUsedTextIds.Add(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Labels[k].TextId);
                                                    // This fallback pair has exactly the same
                                                    // description as the selection name pair above.
                                                    allTextIdUsers.Add(
                                                        new StateMachineObjectDefinition(
                                                            new StateMachineItemDefinition(
                                                                stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Labels[k].Id,
                                                                PreviewableScreenObject.Label,
                                                                stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Labels[k].ReadSwitch,
                                                                stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Labels[k].ReadCase),
                                                            new StateMachineItemDefinition(
                                                                stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Id,
                                                                PreviewableScreenObject.SelectionButton,
                                                                stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadSwitch,
                                                                stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadCase),
                                                            new StateMachineKeyboardDefinition(
                                                                stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Layout,
                                                                KeyboardType.Selection)));
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Runs only if the target screen placed a parameter keyboard and parameter
                        // keyboard type definitions exist.
                        if (allUsedParameterKeyboardLayouts != null && stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes != null)
                        {
                            for (int i = 0; i < stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes.Count; i++)
                            {
                                // Only type definitions whose layout is among the collected ones
                                // and that have buttons are walked.
                                if (allUsedParameterKeyboardLayouts.Contains(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Layout) &&
                                    stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons != null)
                                {
                                    for (int j = 0; j < stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons.Count; j++)
                                    {
                                        // The plain text of a parameter keyboard button is
                                        // recorded with a Button item, not SelectionButton, and
                                        // KeyboardType.Parameter in the keyboard definition.
                                        if (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].TextId != -1)
                                        {
                                            //it's important to have here allUsedTextIds and allTextIdUsers with identical # of entries
                                            allUsedTextIds.Add(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].TextId);
                                            // Like the selection keyboard entries, there is no
                                            // screen id; the layout number identifies the
                                            // keyboard.
                                            allTextIdUsers.Add(
                                                new StateMachineObjectDefinition(
                                                    new StateMachineItemDefinition(
                                                        stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Id,
                                                        PreviewableScreenObject.Button,
                                                        stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].ReadSwitch,
                                                        stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].ReadCase),
                                                    new StateMachineKeyboardDefinition(
                                                        stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Layout,
                                                        KeyboardType.Parameter)));
                                        }

                                        // The caps text is checked on its own, so both texts of
                                        // one button can appear.
                                        if (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].TextIdCaps != -1)
                                        {
                                            //it's important to have here allUsedTextIds and allTextIdUsers with identical # of entries
                                            allUsedTextIds.Add(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].TextIdCaps);
                                            allTextIdUsers.Add(
                                                new StateMachineObjectDefinition(
                                                    new StateMachineItemDefinition(
                                                        stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Id,
                                                        PreviewableScreenObject.Button,
                                                        stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].ReadSwitch,
                                                        stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].ReadCase),
                                                    new StateMachineKeyboardDefinition(
                                                        stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Layout,
                                                        KeyboardType.Parameter)));
                                        }

                                        // Labels on parameter keyboard buttons check plain text
                                        // and a banner range independently, and do not read
                                        // SelectionNameTextId.
                                        if (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Labels != null)
                                        {
                                            for (int k = 0; k < stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Labels.Count; k++)
                                            {
                                                // A set TextId adds one pair described as label,
                                                // owning button and keyboard layout.
                                                if (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Labels[k].TextId != -1)
                                                {
                                                    //it's important to have here allUsedTextIds and allTextIdUsers with identical # of entries
                                                    allUsedTextIds.Add(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Labels[k].TextId);
                                                    // The three-part description is reused for every id
                                                    // this label contributes, including each id of its
                                                    // banner range.
                                                    allTextIdUsers.Add(
                                                        new StateMachineObjectDefinition(
                                                            new StateMachineItemDefinition(
                                                                stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Labels[k].Id,
                                                                PreviewableScreenObject.Label,
                                                                stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Labels[k].ReadSwitch,
                                                                stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Labels[k].ReadCase),
                                                            new StateMachineItemDefinition(
                                                                stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Id,
                                                                PreviewableScreenObject.Button,
                                                                stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].ReadSwitch,
                                                                stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].ReadCase),
                                                            new StateMachineKeyboardDefinition(
                                                                stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Layout,
                                                                KeyboardType.Parameter)));
                                                }

                                                // Same range rule as the screen labels: both ends
                                                // must be set and first must be strictly below last,
                                                // otherwise no range ids are added.
                                                if (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Labels[k].GTFirstBannerId != -1 &&
                                                    stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Labels[k].GTLastBannerId != -1 &&
                                                    stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Labels[k].GTFirstBannerId < stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Labels[k].GTLastBannerId)
                                                {
                                                    //it's important to have here allUsedTextIds and allTextIdUsers with identical # of entries
                                                    for (int w = stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Labels[k].GTFirstBannerId; w <= stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Labels[k].GTLastBannerId; w++)
                                                    {
                                                        // Every number in the inclusive range is added. For
                                                        // example, 20 to 22 adds three ids.
                                                        allUsedTextIds.Add(w);
                                                        // Each range id is paired with an identical label,
                                                        // button and keyboard description.
                                                        allTextIdUsers.Add(
                                                            new StateMachineObjectDefinition(
                                                                new StateMachineItemDefinition(
                                                                    stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Labels[k].Id,
                                                                    PreviewableScreenObject.Label,
                                                                    stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Labels[k].ReadSwitch,
                                                                    stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Labels[k].ReadCase),
                                                                new StateMachineItemDefinition(
                                                                    stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Id,
                                                                    PreviewableScreenObject.Button,
                                                                    stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].ReadSwitch,
                                                                    stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].ReadCase),
                                                                new StateMachineKeyboardDefinition(
                                                                    stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Layout,
                                                                    KeyboardType.Parameter)));
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Runs only if the target screen placed a container and container type
                        // definitions exist.
                        if (allUsedContainerLayouts != null && stateMachine.Body.ContainerTypes.ContainerTypes != null)
                        {
                            for (int i = 0; i < stateMachine.Body.ContainerTypes.ContainerTypes.Count; i++)
                            {
                                // Container types are matched by layout in the same way as
                                // keyboard types.
                                if (allUsedContainerLayouts.Contains(stateMachine.Body.ContainerTypes.ContainerTypes[i].Layout) &&
                                    stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons != null)
                                {
                                    for (int j = 0; j < stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons.Count; j++)
                                    {
                                        // Container button texts are recorded with a Button item,
                                        // under the same -1 rule.
                                        if (stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].TextId != -1)
                                        {
                                            //it's important to have here allUsedTextIds and allTextIdUsers with identical # of entries
                                            allUsedTextIds.Add(stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].TextId);
                                            // The keyboard definition for container entries uses
                                            // the container type's layout and
                                            // KeyboardType.Parameter, the same tag the parameter
                                            // keyboard entries carry.
                                            allTextIdUsers.Add(
                                                new StateMachineObjectDefinition(
                                                    new StateMachineItemDefinition(
                                                        stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].Id,
                                                        PreviewableScreenObject.Button,
                                                        stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].ReadSwitch,
                                                        stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].ReadCase),
                                                    new StateMachineKeyboardDefinition(
                                                        stateMachine.Body.ContainerTypes.ContainerTypes[i].Layout,
                                                        KeyboardType.Parameter)));
                                        }

                                        // Caps text of a container button adds its own pair with
                                        // the same description as the plain text.
                                        if (stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].TextIdCaps != -1)
                                        {
                                            //it's important to have here allUsedTextIds and allTextIdUsers with identical # of entries
                                            allUsedTextIds.Add(stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].TextIdCaps);
                                            allTextIdUsers.Add(
                                                new StateMachineObjectDefinition(
                                                    new StateMachineItemDefinition(
                                                        stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].Id,
                                                        PreviewableScreenObject.Button,
                                                        stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].ReadSwitch,
                                                        stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].ReadCase),
                                                    new StateMachineKeyboardDefinition(
                                                        stateMachine.Body.ContainerTypes.ContainerTypes[i].Layout,
                                                        KeyboardType.Parameter)));
                                        }

                                        // Container button labels check plain text and a banner
                                        // range, like parameter keyboard labels.
                                        if (stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].Labels != null)
                                        {
                                            for (int k = 0; k < stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].Labels.Count; k++)
                                            {
                                                // A set label TextId adds one pair described as
                                                // label, owning button and layout.
                                                if (stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].Labels[k].TextId != -1)
                                                {
                                                    //it's important to have here allUsedTextIds and allTextIdUsers with identical # of entries
                                                    allUsedTextIds.Add(stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].Labels[k].TextId);
                                                    allTextIdUsers.Add(
                                                        new StateMachineObjectDefinition(
                                                            new StateMachineItemDefinition(
                                                                stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].Labels[k].Id,
                                                                PreviewableScreenObject.Label,
                                                                stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].Labels[k].ReadSwitch,
                                                                stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].Labels[k].ReadCase),
                                                            new StateMachineItemDefinition(
                                                                stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].Id,
                                                                PreviewableScreenObject.Button,
                                                                stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].ReadSwitch,
                                                                stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].ReadCase),
                                                            new StateMachineKeyboardDefinition(
                                                                stateMachine.Body.ContainerTypes.ContainerTypes[i].Layout,
                                                                KeyboardType.Parameter)));
                                                }

                                                // The banner range rule here is the same: both ends
                                                // must be set and the first strictly below the last.
                                                if (stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].Labels[k].GTFirstBannerId != -1 &&
                                                    stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].Labels[k].GTLastBannerId != -1 &&
                                                    stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].Labels[k].GTFirstBannerId < stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].Labels[k].GTLastBannerId)
                                                {
                                                    //it's important to have here allUsedTextIds and allTextIdUsers with identical # of entries
                                                    for (int w = stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].Labels[k].GTFirstBannerId; w <= stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].Labels[k].GTLastBannerId; w++)
                                                    {
                                                        // Each number in the inclusive range is added as its
                                                        // own text id.
                                                        allUsedTextIds.Add(w);
                                                        allTextIdUsers.Add(
                                                            new StateMachineObjectDefinition(
                                                                new StateMachineItemDefinition(
                                                                    stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].Labels[k].Id,
                                                                    PreviewableScreenObject.Label,
                                                                    stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].Labels[k].ReadSwitch,
                                                                    stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].Labels[k].ReadCase),
                                                                new StateMachineItemDefinition(
                                                                    stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].Id,
                                                                    PreviewableScreenObject.Button,
                                                                    stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].ReadSwitch,
                                                                    stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].ReadCase),
                                                                new StateMachineKeyboardDefinition(
                                                                    stateMachine.Body.ContainerTypes.ContainerTypes[i].Layout,
                                                                    KeyboardType.Parameter)));
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Reached only when a state machine was given and no exception occurred on the
                    // way here.
                    retCode = RetCodes.Ok;
                }

                // An empty result is reported as null for the id list only. The user list is left
                // as an empty list, so callers must null-check allUsedTextIds before reading it.
                if (allUsedTextIds.Count == 0)
                {
                    // Replacing the id list with null does not touch allTextIdUsers.
                    allUsedTextIds = null;
                }
            }
            catch (Exception ex)
            {
                // WriteException supplies the return code. Both out lists keep whatever was
                // appended before the exception, and they still have matching lengths if it was
                // thrown outside an Add pair.
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            // Either Fail, Ok, the result from WriteException, or the code assigned inside the
            // subscreen loop if no later assignment replaced it.
            return retCode;
        }

        #endregion
    }
}
