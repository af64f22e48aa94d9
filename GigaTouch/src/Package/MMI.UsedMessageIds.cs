/*
 * Walks a parsed state machine definition and gathers every text id its screens, selection
 * keyboards, parameter keyboards and container types refer to, pairing each id with a record of
 * the object that uses it. The one public method fills two parallel output lists in a single fixed
 * traversal, so index i of the id list always lines up with index i of the owner list. Sub-screen
 * switch cases go to an overload that receives both lists by ref and appends to the same pair.
 * This method reads no fields and writes only through its out parameters. Exceptions are turned
 * into a return code through WriteException.
 */
using static GigaTouch.GigaTouchGlobal;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;

namespace GigaTouch.Package
{
    public partial class MMI
    {
        /// <summary>
        /// Collects every text id used by the screens and by the selection keyboard, parameter
        /// keyboard and container types of stateMachine, with the object that uses each one.
        /// Screens come first, then selection keyboards, parameter keyboards and container types.
        /// Within each, the order of the definition's own lists is kept. Returns Ok after a full
        /// walk and Fail with both outs null when stateMachine is null.
        /// </summary>
        public static RetCodes GetAllUsedMessageId(MMI pMMI,
                                                   XmlConversion.XmlStateMachine stateMachine,
                                                   out List<int> allUsedTextIds,
                                                   out List<StateMachineObjectDefinition> allTextIdUsers)

        {
            // Starts as Fail, so a null stateMachine returns Fail without any walking.
            RetCodes _ret = RetCodes.Fail;

            // C# requires out parameters to be assigned on every path. These nulls are what the
            // caller receives when stateMachine is null.
            allUsedTextIds = null;
            // Both outs are set here, before the try, so the catch block can return without
            // assigning them again. C# rejects any return path on which an out parameter is still
            // unassigned. It also means a null stateMachine gives the caller two nulls together,
            // never one list and one null.
            allTextIdUsers = null;

            // Every step of the walk sits inside this try: each chain of property reads, each list
            // index, and the call to the overload. An exception from any of them is handed to
            // WriteException in the catch below instead of being left to the caller's own
            // handling.
            try
            {
                // With a null stateMachine nothing below runs, and both outs stay null.
                if (stateMachine != null)
                {
                    // Fresh lists are made on every call, so nothing from an earlier call is
                    // carried over.
                    allUsedTextIds = new List<int>();
                    // Both lists start empty together, and every later step adds to them in pairs,
                    // so their counts stay equal throughout the walk. These same list instances
                    // are passed by ref to the sub-screen overload further down. That is how the
                    // overload's additions end up in what this method returns. A caller can
                    // therefore rely on equal lengths whenever both lists come back non-null from
                    // a completed walk.
                    allTextIdUsers = new List<StateMachineObjectDefinition>();

                    #region Screens

                    //Screens
                    if (stateMachine.Body.Screens != null)
                    {
                        // Within each screen, entries are added for labels, then buttons with
                        // their labels, then sliders, then sub-screen switch cases. The order of
                        // both lists follows this walk.
                        for(int indexScrrens = 0; indexScrrens < stateMachine.Body.Screens.Screens.Count; ++indexScrrens)
                        {
                            //Labels
                            if (stateMachine.Body.Screens.Screens[indexScrrens].Labels != null)
                            {
                                // A screen label's owner entry holds the screen id and a single
                                // label item built from the label's Id, ReadSwitch and ReadCase.
                                // There is no parent button in this entry.
                                for (int indexLabel = 0; indexLabel < stateMachine.Body.Screens.Screens[indexScrrens].Labels.Count; ++indexLabel)
                                {
                                    //Texts
                                    if (stateMachine.Body.Screens.Screens[indexScrrens].Labels[indexLabel].TextId != -1)
                                    {
                                        // Ids are not deduplicated. A text id used by several
                                        // objects, or by two fields of one object, appears once
                                        // per use, each time with its own owner entry. Counting or
                                        // grouping has to happen in the caller.
                                        allUsedTextIds.Add(stateMachine.Body.Screens.Screens[indexScrrens].Labels[indexLabel].TextId);

                                        // Each id added to allUsedTextIds is followed at once by
                                        // one owner entry in allTextIdUsers, and every add in this
                                        // method keeps that pairing. The owner of
                                        // allUsedTextIds[i] is then allTextIdUsers[i]. Any new id
                                        // source must add to both lists together, or every later
                                        // index pairs an id with the wrong owner.
                                        allTextIdUsers.Add(new StateMachineObjectDefinition(
                                            stateMachine.Body.Screens.Screens[indexScrrens].Id,
                                            new StateMachineItemDefinition(
                                                stateMachine.Body.Screens.Screens[indexScrrens].Labels[indexLabel].Id,
                                                PreviewableScreenObject.Label,
                                                stateMachine.Body.Screens.Screens[indexScrrens].Labels[indexLabel].ReadSwitch,
                                                stateMachine.Body.Screens.Screens[indexScrrens].Labels[indexLabel].ReadCase)));
                                    }

                                    //GT Banners
                                    if (stateMachine.Body.Screens.Screens[indexScrrens].Labels[indexLabel].GTFirstBannerId != -1 &&
                                        stateMachine.Body.Screens.Screens[indexScrrens].Labels[indexLabel].GTLastBannerId != -1 &&
                                        stateMachine.Body.Screens.Screens[indexScrrens].Labels[indexLabel].GTFirstBannerId < stateMachine.Body.Screens.Screens[indexScrrens].Labels[indexLabel].GTLastBannerId)
                                    {
                                        // The banner range is inclusive at both ends and is
                                        // expanded into one id per value. For example, first 100
                                        // and last 103 add 100, 101, 102 and 103: four ids, with
                                        // four owner entries that all name this label. The range
                                        // is only expanded when neither end is -1 and first is
                                        // strictly below last.
                                        for (int indexBanner = stateMachine.Body.Screens.Screens[indexScrrens].Labels[indexLabel].GTFirstBannerId;
                                             indexBanner <= stateMachine.Body.Screens.Screens[indexScrrens].Labels[indexLabel].GTLastBannerId;
                                             ++indexBanner)
                                        {
                                            // Banner ids come from counting through the range, not
                                            // from the definition. Every value between the two
                                            // ends is recorded as used by this label.
                                            allUsedTextIds.Add(indexBanner);
                                            // A new owner object is built on every pass, so a
                                            // range expands into as many separate
                                            // StateMachineObjectDefinition instances as it has
                                            // ids. All of them hold the same screen id, label id,
                                            // ReadSwitch and ReadCase. The guard above uses a
                                            // strict less-than, so a label whose first and last
                                            // banner ids are equal, for example both 42, adds
                                            // nothing here. So does one whose first id is above
                                            // its last, such as 50 and 40.
                                            allTextIdUsers.Add(new StateMachineObjectDefinition(
                                                stateMachine.Body.Screens.Screens[indexScrrens].Id,
                                                new StateMachineItemDefinition(
                                                    stateMachine.Body.Screens.Screens[indexScrrens].Labels[indexLabel].Id,
                                                    PreviewableScreenObject.Label,
                                                    stateMachine.Body.Screens.Screens[indexScrrens].Labels[indexLabel].ReadSwitch,
                                                    stateMachine.Body.Screens.Screens[indexScrrens].Labels[indexLabel].ReadCase)));
                                        }
                                    }
                                }
                            }

                            //Buttons
                            if (stateMachine.Body.Screens.Screens[indexScrrens].Buttons != null)
                            {
                                // A screen button can contribute its TextId, its TextIdCaps, and
                                // ids from each of its labels. The button's own ids are added
                                // before those of its labels.
                                for(int indexButton = 0; indexButton < stateMachine.Body.Screens.Screens[indexScrrens].Buttons.Count; ++indexButton)
                                {
                                    //Texts
                                    if (stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].TextId != -1)
                                    {
                                        // Every id field in this method uses -1 as its only "not
                                        // set" marker. Any other value, including 0 or another
                                        // negative number, is recorded as a use. A screen button's
                                        // TextId entry, like a screen label's, carries the screen
                                        // id and a single item with no parent item, because the
                                        // button sits directly on the screen.
                                        allUsedTextIds.Add(stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].TextId);
                                        // The item copies the button's Id, ReadSwitch and ReadCase
                                        // and is tagged PreviewableScreenObject.Button. For a
                                        // button with TextId 12 on a screen whose Id is 3, this
                                        // pair of adds appends 12 to the id list and, at the same
                                        // index, an entry naming screen 3 and that button.
                                        // Removing either add would shift every later pairing by
                                        // one.
                                        allTextIdUsers.Add(new StateMachineObjectDefinition(
                                            stateMachine.Body.Screens.Screens[indexScrrens].Id,
                                            new StateMachineItemDefinition(
                                                stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].Id,
                                                PreviewableScreenObject.Button,
                                                stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].ReadSwitch,
                                                stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].ReadCase)));
                                    }

                                    //TextsCaps
                                    if (stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].TextIdCaps != -1)
                                    {
                                        // TextIdCaps is checked on its own against -1 and recorded
                                        // with the same owner as TextId. A button with both set
                                        // contributes two entries that differ only in the id.
                                        allUsedTextIds.Add(stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].TextIdCaps);
                                        // Nothing compares TextIdCaps with TextId. A button whose
                                        // two fields both hold 7 records 7 twice, at two adjacent
                                        // indexes, each with its own copy of the same owner entry.
                                        // For each screen button the ids come in this order:
                                        // TextId, TextIdCaps, then the ids of each of its labels
                                        // in list order.
                                        allTextIdUsers.Add(new StateMachineObjectDefinition(
                                            stateMachine.Body.Screens.Screens[indexScrrens].Id,
                                            new StateMachineItemDefinition(
                                                stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].Id,
                                                PreviewableScreenObject.Button,
                                                stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].ReadSwitch,
                                                stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].ReadCase)));
                                    }

                                    //Labels
                                    if (stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].Labels != null)
                                    {
                                        // Labels inside a button are walked in list order, after
                                        // the button's own ids.
                                        for (int indexLabel = 0; indexLabel < stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].Labels.Count; ++indexLabel)
                                        {
                                            //Texts
                                            if (stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].Labels[indexLabel].TextId != -1)
                                            {
                                                // For each label inside a screen button, three
                                                // sources are read in a fixed order: TextId, then
                                                // SelectionNameTextId, then the banner range. Take a
                                                // label with TextId 20, SelectionNameTextId 21 and
                                                // banners 30 to 32. It adds 20, 21, 30, 31 and 32,
                                                // five ids with five owner entries that all name the
                                                // same screen, label and button.
                                                allUsedTextIds.Add(stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].Labels[indexLabel].TextId);

                                                // A label inside a button gets an owner entry
                                                // holding the screen id, the label item and then the
                                                // item of the button that holds it. Both the label
                                                // and its parent button are recorded, in that order.
                                                allTextIdUsers.Add(new StateMachineObjectDefinition(
                                                    stateMachine.Body.Screens.Screens[indexScrrens].Id,
                                                    new StateMachineItemDefinition(
                                                        stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].Labels[indexLabel].Id,
                                                        PreviewableScreenObject.Label,
                                                        stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].Labels[indexLabel].ReadSwitch,
                                                        stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].Labels[indexLabel].ReadCase),
                                                    new StateMachineItemDefinition(
                                                        stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].Id,
                                                        PreviewableScreenObject.Button,
                                                        stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].ReadSwitch,
                                                        stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].ReadCase)));
                                            }

                                            //Selection names
                                            if (stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].Labels[indexLabel].SelectionNameTextId != -1)
                                            {
                                                // SelectionNameTextId is only read for labels inside
                                                // screen buttons. Labels of keyboard and container
                                                // type buttons contribute only TextId and banner
                                                // ranges.
                                                allUsedTextIds.Add(stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].Labels[indexLabel].SelectionNameTextId);
                                                // This owner entry has exactly the same screen,
                                                // label and button values as the one built for the
                                                // label's TextId. The entry alone does not say which
                                                // field of the label the id came from; only the
                                                // paired value in allUsedTextIds differs between the
                                                // two.
                                                allTextIdUsers.Add(new StateMachineObjectDefinition(
                                                    stateMachine.Body.Screens.Screens[indexScrrens].Id,
                                                    new StateMachineItemDefinition(
                                                        stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].Labels[indexLabel].Id,
                                                        PreviewableScreenObject.Label,
                                                        stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].Labels[indexLabel].ReadSwitch,
                                                        stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].Labels[indexLabel].ReadCase),
                                                    new StateMachineItemDefinition(
                                                        stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].Id,
                                                        PreviewableScreenObject.Button,
                                                        stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].ReadSwitch,
                                                        stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].ReadCase)));
                                            }

                                            //GT Banners
                                            if (stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].Labels[indexLabel].GTFirstBannerId != -1 &&
                                                stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].Labels[indexLabel].GTLastBannerId != -1 &&
                                                stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].Labels[indexLabel].GTFirstBannerId < stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].Labels[indexLabel].GTLastBannerId)
                                            {
                                                // Same inclusive range rule as for plain screen
                                                // labels. Each generated id's entry names the
                                                // screen, the label and its parent button.
                                                for (int indexBanner = stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].Labels[indexLabel].GTFirstBannerId;
                                                     indexBanner <= stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].Labels[indexLabel].GTLastBannerId;
                                                     ++indexBanner)
                                                {
                                                    // Banner ids are appended in ascending order, one
                                                    // per pass. They come after this label's TextId and
                                                    // SelectionNameTextId entries and before the next
                                                    // label's. With first 30 and last 32 the loop runs
                                                    // for 30, 31 and 32, then stops when indexBanner
                                                    // reaches 33, adding three ids and three owners.
                                                    allUsedTextIds.Add(indexBanner);
                                                    // The label item is listed first and the parent
                                                    // button second, the same as in the TextId and
                                                    // SelectionNameTextId entries of this label. Every
                                                    // entry for one button label therefore has the same
                                                    // shape, whatever field produced its id. Each pass
                                                    // builds the owner and both items afresh.
                                                    allTextIdUsers.Add(new StateMachineObjectDefinition(
                                                        stateMachine.Body.Screens.Screens[indexScrrens].Id,
                                                        new StateMachineItemDefinition(
                                                            stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].Labels[indexLabel].Id,
                                                            PreviewableScreenObject.Label,
                                                            stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].Labels[indexLabel].ReadSwitch,
                                                            stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].Labels[indexLabel].ReadCase),
                                                        new StateMachineItemDefinition(
                                                            stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].Id,
                                                            PreviewableScreenObject.Button,
                                                            stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].ReadSwitch,
                                                            stateMachine.Body.Screens.Screens[indexScrrens].Buttons[indexButton].ReadCase)));
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            //Sliders
                            if (stateMachine.Body.Screens.Screens[indexScrrens].Sliders != null)
                            {
                                // Sliders have no labels or banner ranges here. Only MaximumId and
                                // MinimumId are read.
                                for (int indexSlider = 0; indexSlider < stateMachine.Body.Screens.Screens[indexScrrens].Sliders.Count; ++indexSlider)
                                {
                                    //Textes
                                    if (stateMachine.Body.Screens.Screens[indexScrrens].Sliders[indexSlider].MaximumId != -1)
                                    {
                                        // Slider entries come after all label and button entries
                                        // of the same screen, and MaximumId is always added before
                                        // MinimumId. A slider with MaximumId 50 and MinimumId 51
                                        // adds 50, then 51. One with MaximumId 50 and MinimumId -1
                                        // adds only 50, and one with both at -1 adds nothing.
                                        allUsedTextIds.Add(stateMachine.Body.Screens.Screens[indexScrrens].Sliders[indexSlider].MaximumId);
                                        // The slider item is tagged PreviewableScreenObject.Slider
                                        // and carries the slider's Id, ReadSwitch and ReadCase.
                                        // Like screen labels and buttons, the entry holds the
                                        // screen id and this one item with no parent, since
                                        // sliders are not nested inside another object in this
                                        // walk.
                                        allTextIdUsers.Add(new StateMachineObjectDefinition(
                                            stateMachine.Body.Screens.Screens[indexScrrens].Id,
                                            new StateMachineItemDefinition(
                                                stateMachine.Body.Screens.Screens[indexScrrens].Sliders[indexSlider].Id,
                                                PreviewableScreenObject.Slider,
                                                stateMachine.Body.Screens.Screens[indexScrrens].Sliders[indexSlider].ReadSwitch,
                                                stateMachine.Body.Screens.Screens[indexScrrens].Sliders[indexSlider].ReadCase)));
                                    }

                                    // Checked independently of MaximumId, so a slider contributes
                                    // zero, one or two ids. Both use the same slider owner entry.
                                    if (stateMachine.Body.Screens.Screens[indexScrrens].Sliders[indexSlider].MinimumId != -1)
                                    {
                                        // The two checks are not compared with each other. Equal
                                        // MaximumId and MinimumId values, say both 50, put 50 into
                                        // the id list twice, once for each field, at adjacent
                                        // indexes.
                                        allUsedTextIds.Add(stateMachine.Body.Screens.Screens[indexScrrens].Sliders[indexSlider].MinimumId);
                                        // This entry is built from the same slider values as the
                                        // MaximumId entry. The owner alone does not show whether
                                        // the id was the slider's maximum or minimum; only the
                                        // paired id and its position after the maximum do.
                                        allTextIdUsers.Add(new StateMachineObjectDefinition(
                                            stateMachine.Body.Screens.Screens[indexScrrens].Id,
                                            new StateMachineItemDefinition(
                                                stateMachine.Body.Screens.Screens[indexScrrens].Sliders[indexSlider].Id,
                                                PreviewableScreenObject.Slider,
                                                stateMachine.Body.Screens.Screens[indexScrrens].Sliders[indexSlider].ReadSwitch,
                                                stateMachine.Body.Screens.Screens[indexScrrens].Sliders[indexSlider].ReadCase)));
                                    }
                                }
                            }

                            //SubScreenSwitches
                            if (stateMachine.Body.Screens.Screens[indexScrrens].SubScreenSwitches != null)
                            {
                                // Sub-screen switch cases are handed to the overload one by one,
                                // not walked inline.
                                for (int indexSubScreenSwitch = 0; indexSubScreenSwitch < stateMachine.Body.Screens.Screens[indexScrrens].SubScreenSwitches.Count; ++indexSubScreenSwitch)
                                {
                                    // Switches are taken in list order, and within each switch the
                                    // cases are taken in list order. This block comes after
                                    // labels, buttons and sliders, so ids from a screen's
                                    // sub-screen cases are the last ones added for that screen.
                                    // They still come before anything from the next screen, which
                                    // keeps the screen-by-screen grouping of both lists.
                                    for (int indexCases = 0; indexCases < stateMachine.Body.Screens.Screens[indexScrrens].SubScreenSwitches[indexSubScreenSwitch].Cases.Count; ++indexCases)
                                    {
                                        // The overload gets the case, the switch id and the screen
                                        // id. It gets both lists by ref, so anything it adds to
                                        // them or assigns to them is what this method hands back.
                                        // pMMI is only passed on here and is not read anywhere
                                        // else in this method.
                                        _ret = GetAllUsedMessageId(pMMI,
                                                                   stateMachine.Body.Screens.Screens[indexScrrens].SubScreenSwitches[indexSubScreenSwitch].Cases[indexCases],
                                                                   stateMachine.Body.Screens.Screens[indexScrrens].SubScreenSwitches[indexSubScreenSwitch].Id,
                                                                   stateMachine.Body.Screens.Screens[indexScrrens].Id,
                                                                   ref allUsedTextIds,
                                                                   ref allTextIdUsers);
                                        // _ret holds the overload's result. A result other than Ok
                                        // stops the walk over the remaining cases of this one
                                        // switch.
                                        if (_ret != RetCodes.Ok)
                                        {
                                            // break leaves only the loop over cases. The
                                            // surrounding loop still moves on to the next switch
                                            // of the same screen, and later screens, keyboards and
                                            // container types are walked as usual. The value the
                                            // overload returned stays in _ret until _ret is
                                            // assigned again.
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    #endregion

                    #region Keyboards

                    //SelectionKeyboardTypes
                    if (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes != null)
                    {
                        // Each keyboard kind is skipped when its inner list is null, and a null
                        // Buttons or Labels list is skipped the same way.
                        for(int indexSelectionKeyboardTypes = 0; indexSelectionKeyboardTypes < stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes.Count; ++indexSelectionKeyboardTypes)
                        {
                            //Buttons
                            if (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Buttons != null)
                            {
                                // Selection keyboard entries come after every screen entry. Within
                                // one keyboard type, each button adds its TextId, then its
                                // TextIdCaps, then, for each of its labels, the TextId followed by
                                // the banner range. Unlike the screen walk, there are no sliders,
                                // no sub-screen switches and no call to the overload here.
                                for(int indexButton = 0; indexButton < stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Buttons.Count; ++indexButton)
                                {
                                    //Texts
                                    if (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Buttons[indexButton].TextId != -1)
                                    {
                                        // Every button of one keyboard type is paired with a
                                        // keyboard definition built from the same Layout value.
                                        // Entries from different buttons of one type therefore
                                        // have keyboard parts with equal values and differ only in
                                        // the button item. A new StateMachineKeyboardDefinition is
                                        // constructed for each entry rather than one shared per
                                        // type.
                                        allUsedTextIds.Add(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Buttons[indexButton].TextId);
                                        // Keyboard entries carry no screen id. They hold a
                                        // StateMachineKeyboardDefinition made from this keyboard
                                        // type's Layout and KeyboardType.Selection. The button is
                                        // tagged SelectionButton rather than Button.
                                        allTextIdUsers.Add(new StateMachineObjectDefinition(
                                            new StateMachineItemDefinition(
                                                stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Buttons[indexButton].Id,
                                                PreviewableScreenObject.SelectionButton,
                                                stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Buttons[indexButton].ReadSwitch,
                                                stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Buttons[indexButton].ReadCase),
                                                new StateMachineKeyboardDefinition(
                                                    stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Layout,
                                                    KeyboardType.Selection)));
                                    }

                                    //TextsCaps
                                    if (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Buttons[indexButton].TextIdCaps!= -1)
                                    {
                                        // As with screen buttons, TextIdCaps is tested against -1
                                        // on its own and is not compared with TextId, so equal
                                        // values are recorded once per field. For a selection
                                        // button with TextId 4 and TextIdCaps 5, the id list gains
                                        // 4 and then 5, both paired with the same button and
                                        // keyboard values.
                                        allUsedTextIds.Add(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Buttons[indexButton].TextIdCaps);
                                        // This owner has the same two parts, in the same order, as
                                        // the TextId entry just above: the SelectionButton item
                                        // first, then the Selection keyboard definition built from
                                        // this type's Layout.
                                        allTextIdUsers.Add(new StateMachineObjectDefinition(
                                            new StateMachineItemDefinition(
                                                stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Buttons[indexButton].Id,
                                                PreviewableScreenObject.SelectionButton,
                                                stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Buttons[indexButton].ReadSwitch,
                                                stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Buttons[indexButton].ReadCase),
                                                new StateMachineKeyboardDefinition(
                                                    stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Layout,
                                                    KeyboardType.Selection)));
                                    }

                                    //Labels
                                    if (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Buttons[indexButton].Labels != null)
                                    {
                                        // Labels are taken in list order, after both of the
                                        // button's own ids. A label with TextId 9 and banners 10
                                        // to 11 adds 9, 10 and 11, in that order, all with the
                                        // same label, button and keyboard owner values. A null
                                        // Labels list leaves the button with at most its two own
                                        // ids.
                                        for(int indexLabel = 0; indexLabel < stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Buttons[indexButton].Labels.Count; ++indexLabel)
                                        {
                                            //Texts
                                            if (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Buttons[indexButton].Labels[indexLabel].TextId != -1)
                                            {
                                                // Each level keeps its own read values. The label
                                                // item takes the label's ReadSwitch and ReadCase,
                                                // and the button item takes the button's. The
                                                // keyboard definition gets only the type's Layout
                                                // and the Selection tag.
                                                allUsedTextIds.Add(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Buttons[indexButton].Labels[indexLabel].TextId);
                                                // Labels in selection keyboard buttons record the
                                                // label, its SelectionButton and the keyboard, in
                                                // that order.
                                                allTextIdUsers.Add(new StateMachineObjectDefinition(
                                                    new StateMachineItemDefinition(
                                                        stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Buttons[indexButton].Labels[indexLabel].Id,
                                                        PreviewableScreenObject.Label,
                                                        stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Buttons[indexButton].Labels[indexLabel].ReadSwitch,
                                                        stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Buttons[indexButton].Labels[indexLabel].ReadCase),
                                                    new StateMachineItemDefinition(
                                                        stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Buttons[indexButton].Id,
                                                        PreviewableScreenObject.SelectionButton,
                                                        stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Buttons[indexButton].ReadSwitch,
                                                        stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Buttons[indexButton].ReadCase),
                                                    new StateMachineKeyboardDefinition(
                                                        stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Layout,
                                                        KeyboardType.Selection)));
                                            }

                                            //GT Banners
                                            if (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Buttons[indexButton].Labels[indexLabel].GTFirstBannerId != -1 &&
                                                stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Buttons[indexButton].Labels[indexLabel].GTLastBannerId != -1 &&
                                                stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Buttons[indexButton].Labels[indexLabel].GTFirstBannerId < stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Buttons[indexButton].Labels[indexLabel].GTLastBannerId)
                                            {
                                                // Same inclusive range rule. Each generated id gets
                                                // the label, button and keyboard owner entry.
                                                for (int indexBanner = stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Buttons[indexButton].Labels[indexLabel].GTFirstBannerId;
                                                     indexBanner <= stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Buttons[indexButton].Labels[indexLabel].GTLastBannerId;
                                                     ++indexBanner)
                                                {
                                                    // With a first banner id of 10 and a last of 11 this
                                                    // runs twice, adding 10 and then 11. With equal ends
                                                    // it does not run at all, because the guard above
                                                    // needs first to be strictly below last.
                                                    allUsedTextIds.Add(indexBanner);
                                                    // This is the same three-part owner as the label's
                                                    // TextId entry: the label item, the SelectionButton
                                                    // item, then a Selection keyboard definition from
                                                    // this keyboard type's Layout. All three are built
                                                    // afresh for every id in the range, so a range of
                                                    // five ids adds five owner objects.
                                                    allTextIdUsers.Add(new StateMachineObjectDefinition(
                                                        new StateMachineItemDefinition(
                                                            stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Buttons[indexButton].Labels[indexLabel].Id,
                                                            PreviewableScreenObject.Label,
                                                            stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Buttons[indexButton].Labels[indexLabel].ReadSwitch,
                                                            stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Buttons[indexButton].Labels[indexLabel].ReadCase),
                                                        new StateMachineItemDefinition(
                                                            stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Buttons[indexButton].Id,
                                                            PreviewableScreenObject.SelectionButton,
                                                            stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Buttons[indexButton].ReadSwitch,
                                                            stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Buttons[indexButton].ReadCase),
                                                        new StateMachineKeyboardDefinition(
                                                            stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[indexSelectionKeyboardTypes].Layout,
                                                            KeyboardType.Selection)));
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    //ParameterKeyboardTypes
                    if (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes != null)
                    {
                        // Parameter keyboard types are walked after all selection keyboard types,
                        // so their entries follow those in both lists. Each type is walked the
                        // same way as a selection keyboard type: buttons in list order, each with
                        // TextId, TextIdCaps, then each of its labels' TextId and banner range.
                        for(int indexParameterKeyboardTypes = 0; indexParameterKeyboardTypes < stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes.Count; ++indexParameterKeyboardTypes)
                        {
                            //Buttons
                            if (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Buttons != null)
                            {
                                // Buttons of one parameter keyboard type are taken in list order.
                                // A type whose Buttons list is null adds nothing, and the walk
                                // goes on to the next type.
                                for(int indexButton = 0; indexButton < stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Buttons.Count; ++indexButton)
                                {
                                    //Text
                                    if (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Buttons[indexButton].TextId != -1)
                                    {
                                        // Parameter keyboard buttons are read the same way as
                                        // selection keyboard buttons: TextId first, then
                                        // TextIdCaps, each tested against -1 on its own. A button
                                        // with TextId 60 and TextIdCaps -1 adds only 60, with one
                                        // owner entry at the same index.
                                        allUsedTextIds.Add(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Buttons[indexButton].TextId);
                                        // Parameter keyboard buttons are tagged Button, not
                                        // SelectionButton, and the keyboard is tagged
                                        // KeyboardType.Parameter.
                                        allTextIdUsers.Add(new StateMachineObjectDefinition(
                                            new StateMachineItemDefinition(
                                                stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Buttons[indexButton].Id,
                                                PreviewableScreenObject.Button,
                                                stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Buttons[indexButton].ReadSwitch,
                                                stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Buttons[indexButton].ReadCase),
                                            new StateMachineKeyboardDefinition(
                                                    stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Layout,
                                                    KeyboardType.Parameter)));
                                    }

                                    //Text Caps
                                    if (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Buttons[indexButton].TextIdCaps != -1)
                                    {
                                        // This id is recorded with the same owner values as the
                                        // TextId entry above. A button with TextId 60 and
                                        // TextIdCaps 61 adds 60 and then 61 at adjacent indexes.
                                        allUsedTextIds.Add(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Buttons[indexButton].TextIdCaps);
                                        // The item comes first and the keyboard definition second,
                                        // the same order as for the TextId entry, so both entries
                                        // of one button carry identical owner values.
                                        allTextIdUsers.Add(new StateMachineObjectDefinition(
                                            new StateMachineItemDefinition(
                                                stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Buttons[indexButton].Id,
                                                PreviewableScreenObject.Button,
                                                stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Buttons[indexButton].ReadSwitch,
                                                stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Buttons[indexButton].ReadCase),
                                            new StateMachineKeyboardDefinition(
                                                    stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Layout,
                                                    KeyboardType.Parameter)));
                                    }

                                    //Labels
                                    if (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Buttons[indexButton].Labels != null)
                                    {
                                        // Labels of a parameter keyboard button are walked after
                                        // the button's own two ids, in list order. A null Labels
                                        // list means the button contributes at most those two ids.
                                        for(int indexLabel = 0; indexLabel < stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Buttons[indexButton].Labels.Count; ++indexLabel)
                                        {
                                            //Texts
                                            if (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Buttons[indexButton].Labels[indexLabel].TextId != -1)
                                            {
                                                // A label with TextId 70 adds 70 before any of its
                                                // banner ids. Its owner entry is built in the next
                                                // statement, so both lists grow to the same length
                                                // before the banner range is read.
                                                allUsedTextIds.Add(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Buttons[indexButton].Labels[indexLabel].TextId);
                                                // The three parts come in a fixed order. First the
                                                // label item with the label's read values, then the
                                                // button item with the button's read values, then a
                                                // Parameter keyboard definition from this type's
                                                // Layout. Code that reads these entries can rely on
                                                // the label coming first and the parent button
                                                // second, as in the screen and selection keyboard
                                                // entries.
                                                allTextIdUsers.Add(new StateMachineObjectDefinition(
                                                    new StateMachineItemDefinition(
                                                        stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Buttons[indexButton].Labels[indexLabel].Id,
                                                        PreviewableScreenObject.Label,
                                                        stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Buttons[indexButton].Labels[indexLabel].ReadSwitch,
                                                        stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Buttons[indexButton].Labels[indexLabel].ReadCase),
                                                    new StateMachineItemDefinition(
                                                        stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Buttons[indexButton].Id,
                                                        PreviewableScreenObject.Button,
                                                        stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Buttons[indexButton].ReadSwitch,
                                                        stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Buttons[indexButton].ReadCase),
                                                    new StateMachineKeyboardDefinition(
                                                        stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Layout,
                                                        KeyboardType.Parameter)));
                                            }

                                            //GT Banners
                                            if (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Buttons[indexButton].Labels[indexLabel].GTFirstBannerId != -1 &&
                                                stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Buttons[indexButton].Labels[indexLabel].GTLastBannerId != -1 &&
                                                stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Buttons[indexButton].Labels[indexLabel].GTFirstBannerId < stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Buttons[indexButton].Labels[indexLabel].GTLastBannerId)
                                            {
                                                // Same inclusive range rule. Each id's entry names
                                                // the label, its button and the parameter keyboard.
                                                for (int indexBanner = stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Buttons[indexButton].Labels[indexLabel].GTFirstBannerId;
                                                     indexBanner <= stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Buttons[indexButton].Labels[indexLabel].GTLastBannerId;
                                                     ++indexBanner)
                                                {
                                                    // For first 80 and last 82 this adds 80, 81 and 82.
                                                    // They come after the label's TextId, if it has one,
                                                    // and before the ids of the next label.
                                                    allUsedTextIds.Add(indexBanner);
                                                    // Each id in the range gets its own freshly built
                                                    // owner, with the same label, button and Parameter
                                                    // keyboard values as the label's TextId entry.
                                                    allTextIdUsers.Add(new StateMachineObjectDefinition(
                                                        new StateMachineItemDefinition(
                                                            stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Buttons[indexButton].Labels[indexLabel].Id,
                                                            PreviewableScreenObject.Label,
                                                            stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Buttons[indexButton].Labels[indexLabel].ReadSwitch,
                                                            stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Buttons[indexButton].Labels[indexLabel].ReadCase),
                                                        new StateMachineItemDefinition(
                                                            stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Buttons[indexButton].Id,
                                                            PreviewableScreenObject.Button,
                                                            stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Buttons[indexButton].ReadSwitch,
                                                            stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Buttons[indexButton].ReadCase),
                                                        new StateMachineKeyboardDefinition(
                                                            stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[indexParameterKeyboardTypes].Layout,
                                                            KeyboardType.Parameter)));
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    //ContainerTypes
                    if (stateMachine.Body.ContainerTypes.ContainerTypes != null)
                    {
                        // Container types are walked last, after selection and parameter
                        // keyboards, so their entries come at the end of both lists.
                        for(int indexContainerTypes = 0; indexContainerTypes < stateMachine.Body.ContainerTypes.ContainerTypes.Count; ++indexContainerTypes)
                        {
                            //Buttons
                            if (stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Buttons != null)
                            {
                                // Container type buttons are walked like keyboard buttons: TextId,
                                // then TextIdCaps, then each label's TextId and banner range. A
                                // container type with a null Buttons list adds nothing, and the
                                // walk moves on to the next container type.
                                for(int indexButton = 0; indexButton < stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Buttons.Count; ++indexButton)
                                {
                                    //Texts
                                    if (stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Buttons[indexButton].TextId != -1)
                                    {
                                        // A container button with TextId 90 appends 90 here. The
                                        // next statement adds its owner at the same index, so both
                                        // lists stay the same length.
                                        allUsedTextIds.Add(stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Buttons[indexButton].TextId);
                                        // Container type entries use the Button and
                                        // KeyboardType.Parameter tags, the same as parameter
                                        // keyboard entries. Only the Layout value comes from the
                                        // container type.
                                        allTextIdUsers.Add(new StateMachineObjectDefinition(
                                            new StateMachineItemDefinition(
                                                stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Buttons[indexButton].Id,
                                                PreviewableScreenObject.Button,
                                                stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Buttons[indexButton].ReadSwitch,
                                                stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Buttons[indexButton].ReadCase),
                                            new StateMachineKeyboardDefinition(
                                                   stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Layout,
                                                   KeyboardType.Parameter)));
                                    }

                                    //TextsCaps
                                    if (stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Buttons[indexButton].TextIdCaps != -1)
                                    {
                                        // This field is checked against -1 on its own. A container
                                        // button with TextId 90 and TextIdCaps 91 adds 90 and then
                                        // 91, both with the same owner values.
                                        allUsedTextIds.Add(stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Buttons[indexButton].TextIdCaps);
                                        // The item and keyboard values match the TextId entry
                                        // above, in the same order. Because the tags are the same
                                        // as in parameter keyboard entries, a reader of
                                        // allTextIdUsers cannot tell this entry's source from the
                                        // tags alone.
                                        allTextIdUsers.Add(new StateMachineObjectDefinition(
                                            new StateMachineItemDefinition(
                                                stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Buttons[indexButton].Id,
                                                PreviewableScreenObject.Button,
                                                stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Buttons[indexButton].ReadSwitch,
                                                stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Buttons[indexButton].ReadCase),
                                            new StateMachineKeyboardDefinition(
                                                   stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Layout,
                                                   KeyboardType.Parameter)));
                                    }

                                    //Labels
                                    if (stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Buttons[indexButton].Labels != null)
                                    {
                                        // Labels of a container button are walked after the
                                        // button's own ids, in list order. Each label adds its
                                        // TextId first and then its banner range.
                                        for(int indexLabel = 0; indexLabel < stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Buttons[indexButton].Labels.Count; ++indexLabel)
                                        {
                                            //Texts
                                            if (stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Buttons[indexButton].Labels[indexLabel].TextId != -1)
                                            {
                                                // For a label with TextId 95 this appends 95, and
                                                // its owner follows in the next add so the pairing
                                                // by index holds.
                                                allUsedTextIds.Add(stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Buttons[indexButton].Labels[indexLabel].TextId);
                                                // The label item comes first, its button second,
                                                // then a Parameter keyboard definition built from
                                                // the container type's Layout. This is the same
                                                // three-part shape as the parameter keyboard label
                                                // entries.
                                                allTextIdUsers.Add(new StateMachineObjectDefinition(
                                                    new StateMachineItemDefinition(
                                                        stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Buttons[indexButton].Labels[indexLabel].Id,
                                                        PreviewableScreenObject.Label,
                                                        stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Buttons[indexButton].Labels[indexLabel].ReadSwitch,
                                                        stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Buttons[indexButton].Labels[indexLabel].ReadCase),
                                                    new StateMachineItemDefinition(
                                                        stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Buttons[indexButton].Id,
                                                        PreviewableScreenObject.Button,
                                                        stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Buttons[indexButton].ReadSwitch,
                                                        stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Buttons[indexButton].ReadCase),
                                                    new StateMachineKeyboardDefinition(
                                                           stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Layout,
                                                           KeyboardType.Parameter)));
                                            }

                                            //GT Banners
                                            if (stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Buttons[indexButton].Labels[indexLabel].GTFirstBannerId != -1 &&
                                                stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Buttons[indexButton].Labels[indexLabel].GTLastBannerId != -1 &&
                                                stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Buttons[indexButton].Labels[indexLabel].GTFirstBannerId < stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Buttons[indexButton].Labels[indexLabel].GTLastBannerId)
                                            {
                                                // Same inclusive range rule. Each id's entry names
                                                // the label, its button and the container type's
                                                // Layout.
                                                for (int indexBanner = stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Buttons[indexButton].Labels[indexLabel].GTFirstBannerId;
                                                     indexBanner <= stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Buttons[indexButton].Labels[indexLabel].GTLastBannerId;
                                                     ++indexBanner)
                                                {
                                                    // These are the last ids the walk can add. For first
                                                    // 100 and last 101 the loop adds 100 and 101.
                                                    // Because the loop variable is compared with <=
                                                    // against the last id, the last id itself is
                                                    // included.
                                                    allUsedTextIds.Add(indexBanner);
                                                    // Each generated id gets a freshly built owner with
                                                    // the label, button and container type keyboard
                                                    // values. When this loop has finished for every
                                                    // label, button and container type, the walk is
                                                    // complete and _ret is set to Ok below.
                                                    allTextIdUsers.Add(new StateMachineObjectDefinition(
                                                        new StateMachineItemDefinition(
                                                            stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Buttons[indexButton].Labels[indexLabel].Id,
                                                            PreviewableScreenObject.Label,
                                                            stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Buttons[indexButton].Labels[indexLabel].ReadSwitch,
                                                            stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Buttons[indexButton].Labels[indexLabel].ReadCase),
                                                        new StateMachineItemDefinition(
                                                            stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Buttons[indexButton].Id,
                                                            PreviewableScreenObject.Button,
                                                            stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Buttons[indexButton].ReadSwitch,
                                                            stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Buttons[indexButton].ReadCase),
                                                        new StateMachineKeyboardDefinition(
                                                               stateMachine.Body.ContainerTypes.ContainerTypes[indexContainerTypes].Layout,
                                                               KeyboardType.Parameter)));
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    #endregion

                    // Reached only when stateMachine is not null and every loop above finished
                    // without throwing.
                    _ret = RetCodes.Ok;
                }

                // An empty id list becomes null here, so a caller gets null both when stateMachine
                // is null and when a full walk found no text ids. allTextIdUsers is not changed
                // here. After a walk that found nothing it is an empty list while allUsedTextIds
                // is null, and _ret is Ok. An exception skips this step, because control goes
                // straight to the catch.
                if (allUsedTextIds != null && allUsedTextIds.Count == 0)
                {
                    // A caller that reads allUsedTextIds must therefore test it for null even when
                    // the method returns Ok. Take a state machine whose every id field is -1,
                    // whose banner ranges are all skipped and whose sub-screen cases add nothing.
                    // It comes back as Ok with allUsedTextIds null and allTextIdUsers an empty
                    // list.
                    allUsedTextIds = null;
                }
            }
            catch (Exception ex)
            {
                // On an exception the method returns whatever WriteException returns. The out
                // lists keep what was gathered up to the throw, so they can be partly filled or
                // empty lists rather than null. Callers cannot take a non-null list as a sign of a
                // complete walk.
                _ret = WriteException(ex);
            }
            // Three outcomes reach this return. A null stateMachine gives Fail with two null outs.
            // A walk that completed gives Ok. A throw gives the value WriteException returned.
            // Only on the first two paths do the out lists follow the null and emptiness rules
            // described above.
            return _ret;
        }
    }
}
