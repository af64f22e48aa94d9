/*
 * Turns one screen element, picked out by a StateMachineObjectDefinition, into an ordered list of
 * PropertyDefinition name/value entries, each with two boolean flags. GetObjectProperties
 * dispatches on targetObject.Type and fetches the element through the matching getter of this MMI
 * instance, such as GetScreen, GetButton or GetLabel. It then copies the element's members into
 * the list in a fixed order. Ids stored as a _Value and _Base pair are folded into one entry, and
 * IsXPath on the base decides that entry's value and first flag. Each call builds a fresh list and
 * keeps no state, and any exception is turned into the returned code through
 * GigaTouchGlobal.WriteException. Across every case the flag pairs are only (false, false),
 * (false, true) or (true, true), so no entry ever gets true for the third argument and false for
 * the fourth.
 */
using System.Collections.Generic;
using GigaTouch.XmlConversion;
using System.Windows.Markup;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Win.Misc;
using Infragistics.Win;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinListView;
using System.Xml.XPath;
using System.IO.Compression;
using System;

namespace GigaTouch.Package
{
    public partial class MMI
    {
        #region ObjectProperties



        /// <summary>
        /// Builds the name/value entries for the element in targetObject, choosing them by
        /// targetObject.Type. The return code is Ok unless an exception is thrown. objectProperties
        /// is null only when targetObject is null. It is an empty list when the element's getter
        /// returns null or the type has no case below. Entries keep insertion order, and a single
        /// list can hold the same name twice (the slider's image ids, for example), so building a
        /// Dictionary keyed by name from it would throw on Add.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetObjectProperties(StateMachineObjectDefinition targetObject, 
            out List<PropertyDefinition> objectProperties)
        {
            // retCode is declared outside the try so that the catch can overwrite it and the
            // single return after the try sees whichever value was set last.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            // C# requires an out parameter to be assigned on every path that returns normally.
            // Assigning null before the try meets that rule even when an exception is thrown
            // before the list is created.
            objectProperties = null;

            // The try covers every getter call, every IsXPath test and every member read on the
            // fetched element, as well as GetTriadId for selection buttons. An exception from any
            // of them becomes a return code instead of reaching the caller.
            try
            {
                // A null targetObject skips all work and still returns Ok, with objectProperties
                // left null. Callers need to check the list as well as the code.
                if (targetObject != null)
                {
                    // The list is created before the element lookup. A missing element therefore
                    // still yields an empty list rather than null. An exception thrown while
                    // filling it leaves the entries added so far in the list alongside the error
                    // code from the catch.
                    objectProperties = new List<PropertyDefinition>();
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // The switch has no default case. A type without a case below leaves the
                        // list empty and the method returns Ok.
                        switch (targetObject.Type)
                        {
                            // When the screen is found, the background list always has exactly
                            // five entries, in the order Id, BackgroundId, Background, GTPreview,
                            // GTDescriptionId. It is the only list without PosX, PosY, SizeX,
                            // SizeY, Switch, Case and CacheAttributes.
                            case GigaTouchGlobal.PreviewableScreenObject.ScreenBackground:
                                {
                                    // The background is looked up by ScreenId alone. Every other
                                    // case passes the whole targetObject to its getter.
                                    XmlStateMachine_Screen xmlStateMachine_Aux = GetScreen(targetObject.ScreenId);

                                    // If the screen is not found, nothing is added and the empty
                                    // list is returned with Ok. Every case below handles a null
                                    // from its getter the same way.
                                    if (xmlStateMachine_Aux != null)
                                    {
                                        // Each entry is PropertyDefinition(name, value, flag,
                                        // flag). Across all cases, Id gets (false, true) and PosX,
                                        // PosY, SizeX and SizeY get (false, false).
                                        objectProperties.Add(new PropertyDefinition("Id", xmlStateMachine_Aux.Id, false, true));
                                        objectProperties.Add(new PropertyDefinition("BackgroundId", xmlStateMachine_Aux.BackgroundId, false, true));
                                        // Background repeats the BackgroundId value under a second
                                        // name with both flags false, so the same id appears twice
                                        // with different flags.
                                        objectProperties.Add(new PropertyDefinition("Background", xmlStateMachine_Aux.BackgroundId, false, false));
                                        // GTPreview is the one background entry whose third
                                        // argument is true, so it is the only one of the five with
                                        // (true, true). The Previewable member is passed as it is.
                                        objectProperties.Add(new PropertyDefinition("GTPreview", xmlStateMachine_Aux.Previewable, true, true));
                                        // The GTDescriptionId entry takes its value from the
                                        // screen's DescriptionId member.
                                        objectProperties.Add(new PropertyDefinition("GTDescriptionId", xmlStateMachine_Aux.DescriptionId, false, false));
                                    }
                                }
                                // C# does not let control fall from one switch section into the
                                // next, so each case ends in break. Each case also has its own
                                // braces, which scope xmlStateMachine_Aux to that case, and that
                                // is what lets every case declare a variable of that name with a
                                // different type.
                                break;

                            // Selection buttons share this case. isSelectionButton then drops the
                            // language, special key, text and picture entries for them and adds
                            // Status and TriadId instead. Everything else is listed for both kinds
                            // of button.
                            case GigaTouchGlobal.PreviewableScreenObject.Button:
                            // Stacking the two labels makes both element types run the same block.
                            // C# permits this because the first label has no statements of its
                            // own. The block reads targetObject.Type again to tell the two kinds
                            // apart.
                            case GigaTouchGlobal.PreviewableScreenObject.SelectionButton:
                                {
                                    // GetButton is given the whole targetObject for both kinds and
                                    // returns the one XmlStateMachine_Button type for either. That
                                    // is why a single block can read the same members for plain
                                    // and selection buttons.
                                    XmlStateMachine_Button xmlStateMachine_Aux = GetButton(targetObject);

                                    // No entry is added for either kind of button before this test
                                    // passes. A null from GetButton therefore leaves the list
                                    // empty, and a button's entries can only be partial if an
                                    // exception interrupts the block.
                                    if (xmlStateMachine_Aux != null)
                                    {
                                        // isSelectionButton comes from the element type, and
                                        // isSpecialButton comes from the button's LanguageId. The
                                        // two are independent, though isSpecialButton only affects
                                        // the LanguageId entry, which selection buttons never get.
                                        bool isSelectionButton = (targetObject.Type == GigaTouchGlobal.PreviewableScreenObject.SelectionButton);
                                        bool isSpecialButton = xmlStateMachine_Aux.LanguageId != -1;

                                        // A found plain button yields 42 entries and a selection
                                        // button 33. The plain count is 9 shared leading entries,
                                        // 7 text and language entries, 4 picture ids and 22 shared
                                        // trailing entries. The selection count drops the 11 text
                                        // and picture entries and adds Status and TriadId: 42 - 11
                                        // + 2 = 33. On every kind except the background, Id
                                        // through SizeY sit at indexes 0 to 4.
                                        objectProperties.Add(new PropertyDefinition("Id", xmlStateMachine_Aux.Id, false, true));
                                        // Position and size are copied as they are and never go
                                        // through IsXPath, on this or any other element kind. They
                                        // are always the raw member values with (false, false).
                                        objectProperties.Add(new PropertyDefinition("PosX", xmlStateMachine_Aux.PosX, false, false));
                                        objectProperties.Add(new PropertyDefinition("PosY", xmlStateMachine_Aux.PosY, false, false));
                                        objectProperties.Add(new PropertyDefinition("SizeX", xmlStateMachine_Aux.SizeX, false, false));
                                        objectProperties.Add(new PropertyDefinition("SizeY", xmlStateMachine_Aux.SizeY, false, false));
                                        // KeyType, KeyData and KeyDataCaps are the first (true,
                                        // true) entries in a button's list. They sit at indexes 5,
                                        // 6 and 7, and both kinds of button hold them at those
                                        // same indexes.
                                        objectProperties.Add(new PropertyDefinition("KeyType", xmlStateMachine_Aux.KeyType, true, true));
                                        objectProperties.Add(new PropertyDefinition("KeyData", xmlStateMachine_Aux.KeyData, true, true));
                                        objectProperties.Add(new PropertyDefinition("KeyDataCaps", xmlStateMachine_Aux.KeyDataCaps, true, true));
                                        // DisplayMode, at index 8, is the last entry that both
                                        // kinds of button hold at the same index. From the next
                                        // entry on, the two lists differ in length and position.
                                        objectProperties.Add(new PropertyDefinition("DisplayMode", xmlStateMachine_Aux.DisplayMode, false, false));

                                        // This whole block is skipped for a selection button, so
                                        // its entry right after DisplayMode is Status, at index 9.
                                        // For a plain button, the seven entries here fill indexes
                                        // 9 to 15, and the four picture ids that follow push
                                        // Enabled to index 20. On a selection button Enabled is at
                                        // index 10.
                                        if (isSelectionButton == false)
                                        {
                                            // A LanguageId of -1 marks an ordinary button. Any
                                            // other value sets isSpecialButton, and this entry
                                            // then gets false for both flags. For example,
                                            // LanguageId 3 gives (false, false) and LanguageId -1
                                            // gives (true, true). The conditional and the negation
                                            // always agree, so the two flags move together for
                                            // this entry.
                                            objectProperties.Add(new PropertyDefinition("LanguageId", xmlStateMachine_Aux.LanguageId, 
                                                isSpecialButton == true ? false : true, !isSpecialButton));
                                            // SpecialKey always gets (true, true) whatever
                                            // LanguageId holds. Only the LanguageId entry just
                                            // above changes its flags with isSpecialButton.
                                            objectProperties.Add(new PropertyDefinition("SpecialKey", xmlStateMachine_Aux.SpecialKey, true, true));

                                            // Text and TextId both carry TextId, with Text getting
                                            // both flags false. TextCaps and TextIdCaps below
                                            // repeat that pairing for TextIdCaps.
                                            objectProperties.Add(new PropertyDefinition("Text", xmlStateMachine_Aux.TextId, false, false));
                                            objectProperties.Add(new PropertyDefinition("TextId", xmlStateMachine_Aux.TextId, false, true));
                                            // GTTextId on buttons gets (true, true) and is not run
                                            // through the XPath rule, unlike GTTextId on labels.
                                            objectProperties.Add(new PropertyDefinition("GTTextId", xmlStateMachine_Aux.GTTextId, true, true));

                                            objectProperties.Add(new PropertyDefinition("TextCaps", xmlStateMachine_Aux.TextIdCaps, false, false));
                                            objectProperties.Add(new PropertyDefinition("TextIdCaps", xmlStateMachine_Aux.TextIdCaps, false, true));
                                        }

                                        // PictureId is listed only for plain buttons. This block
                                        // and the three that follow each test isSelectionButton
                                        // separately, and they run in this fixed order.
                                        if (isSelectionButton == false)
                                        {
                                            // When PictureId_Base is an XPath, the entry value is
                                            // the string "value = base" and the third argument
                                            // becomes true. For value 12 and base "/a/b" the entry
                                            // holds "12 = /a/b". Otherwise the raw PictureId_Value
                                            // is passed with the third argument false. Every
                                            // _Value/_Base pair in this method follows the same
                                            // rule, so the same entry name can carry a string for
                                            // one element and the raw value for another.
                                            if (IsXPath(xmlStateMachine_Aux.PictureId_Base))
                                                objectProperties.Add(new PropertyDefinition("PictureId", xmlStateMachine_Aux.PictureId_Value + " = " + xmlStateMachine_Aux.PictureId_Base, true, true));
                                            else
                                                objectProperties.Add(new PropertyDefinition("PictureId", xmlStateMachine_Aux.PictureId_Value, false, true));
                                        }

                                        // GTPictureId follows the same XPath rule and
                                        // selection-button exclusion as PictureId above.
                                        if (isSelectionButton == false)
                                        {
                                            // Each picture block tests its own _Base. In the same
                                            // list, a button can therefore show PictureId as a
                                            // "value = base" string with (true, true) and
                                            // GTPictureId as a raw value with (false, true).
                                            if (IsXPath(xmlStateMachine_Aux.GTPictureId_Base))
                                                objectProperties.Add(new PropertyDefinition("GTPictureId", xmlStateMachine_Aux.GTPictureId_Value + " = " + xmlStateMachine_Aux.GTPictureId_Base, true, true));
                                            else
                                                objectProperties.Add(new PropertyDefinition("GTPictureId", xmlStateMachine_Aux.GTPictureId_Value, false, true));
                                        }

                                        // PressedPictureId follows the same XPath rule and
                                        // exclusion.
                                        if (isSelectionButton == false)
                                        {
                                            // For a PressedPictureId_Value of 0 and a base that
                                            // IsXPath rejects, the entry is the raw 0 with (false,
                                            // true). The string form appears only when IsXPath
                                            // accepts the base.
                                            if (IsXPath(xmlStateMachine_Aux.PressedPictureId_Base))
                                                objectProperties.Add(new PropertyDefinition("PressedPictureId", xmlStateMachine_Aux.PressedPictureId_Value + " = " + xmlStateMachine_Aux.PressedPictureId_Base, true, true));
                                            else
                                                objectProperties.Add(new PropertyDefinition("PressedPictureId", xmlStateMachine_Aux.PressedPictureId_Value, false, true));
                                        }

                                        // GTPressedPictureId follows the same XPath rule and
                                        // exclusion.
                                        if (isSelectionButton == false)
                                        {
                                            // GTPressedPictureId is the last of the four picture
                                            // entries and the last entry a selection button never
                                            // receives. After this block both kinds of button run
                                            // the same steps, except for Status and TriadId.
                                            if (IsXPath(xmlStateMachine_Aux.GTPressedPictureId_Base))
                                                objectProperties.Add(new PropertyDefinition("GTPressedPictureId", xmlStateMachine_Aux.GTPressedPictureId_Value + " = " + xmlStateMachine_Aux.GTPressedPictureId_Base, true, true));
                                            else
                                                objectProperties.Add(new PropertyDefinition("GTPressedPictureId", xmlStateMachine_Aux.GTPressedPictureId_Value, false, true));
                                        }


                                        // Status exists only for selection buttons and sits
                                        // between the picture entries and Enabled.
                                        if (isSelectionButton == true)
                                            objectProperties.Add(new PropertyDefinition("Status", xmlStateMachine_Aux.Status, true, true));

                                        // Buttons get Enabled but no GTEnabled entry, unlike the
                                        // other element kinds in this method.
                                        objectProperties.Add(new PropertyDefinition("Enabled", xmlStateMachine_Aux.Enabled, true, true));

                                        // Unlike the picture ids, Visible gets (true, true) in
                                        // both branches. Only the value differs between the "value
                                        // = base" string and the raw Visible_Value, so the flags
                                        // do not tell whether an XPath is behind it.
                                        if (IsXPath(xmlStateMachine_Aux.Visible_Base))
                                            objectProperties.Add(new PropertyDefinition("Visible", xmlStateMachine_Aux.Visible_Value + " = " + xmlStateMachine_Aux.Visible_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("Visible", xmlStateMachine_Aux.Visible_Value, true, true));

                                        // GTVisible is tested on its own _Base, independently of
                                        // Visible_Base, so one of the pair can be a "value = base"
                                        // string while the other stays raw. Both still get (true,
                                        // true).
                                        if (IsXPath(xmlStateMachine_Aux.GTVisible_Base))
                                            objectProperties.Add(new PropertyDefinition("GTVisible", xmlStateMachine_Aux.GTVisible_Value + " = " + xmlStateMachine_Aux.GTVisible_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("GTVisible", xmlStateMachine_Aux.GTVisible_Value, true, true));

                                        // On every element kind, GTVisibleDebug is passed as it is
                                        // with (true, true) and never goes through the XPath rule.
                                        objectProperties.Add(new PropertyDefinition("GTVisibleDebug", xmlStateMachine_Aux.GTVisibleDebug, true, true));

                                        // On buttons, Page follows GTVisibleDebug directly. Every
                                        // other kind that has Page lists Enabled and GTEnabled
                                        // between the two. Page itself gets (true, true) wherever
                                        // it appears.
                                        objectProperties.Add(new PropertyDefinition("Page", xmlStateMachine_Aux.Page, true, true));
                                        // Buzzer is added only in this block, so plain and
                                        // selection buttons are the only kinds whose list has a
                                        // Buzzer entry.
                                        objectProperties.Add(new PropertyDefinition("Buzzer", xmlStateMachine_Aux.Buzzer, true, true));


                                        // DoubleClick and the OnKeyDown, OnKeyUp and OnDoubleClick
                                        // handlers below appear only on buttons. The slider has
                                        // OnKeyUp but no OnKeyDown.
                                        objectProperties.Add(new PropertyDefinition("DoubleClick", xmlStateMachine_Aux.DoubleClick, true, true));

                                        objectProperties.Add(new PropertyDefinition("OnKeyDown", xmlStateMachine_Aux.OnKeyDown, true, true));
                                        // OnKeyUp is at index 28 on a plain button and at index 18
                                        // on a selection button.
                                        objectProperties.Add(new PropertyDefinition("OnKeyUp", xmlStateMachine_Aux.OnKeyUp, true, true));                                      
                                        objectProperties.Add(new PropertyDefinition("OnDoubleClick", xmlStateMachine_Aux.OnDoubleClick, true, true));

                                        // On buttons, FontId comes after the event handlers and
                                        // has no alignment entries beside it, because no
                                        // HorizontalAlign or VerticalAlign entry is added for
                                        // either kind of button.
                                        objectProperties.Add(new PropertyDefinition("FontId", xmlStateMachine_Aux.FontId, false, false));

                                        // Backcolor always passes BackcolorString rather than a
                                        // color value, here and in every other case.
                                        objectProperties.Add(new PropertyDefinition("Backcolor", xmlStateMachine_Aux.BackcolorString, true, true));

                                        // Layer gets (true, true) on every kind that lists it,
                                        // which is every kind except the background.
                                        objectProperties.Add(new PropertyDefinition("Layer", xmlStateMachine_Aux.Layer, true, true));


                                        // ReceiverId and ReceiverType are added only in the button
                                        // block. They are indexes 33 and 34 on a plain button and
                                        // 23 and 24 on a selection button.
                                        objectProperties.Add(new PropertyDefinition("ReceiverId", xmlStateMachine_Aux.ReceiverId, true, true));
                                        objectProperties.Add(new PropertyDefinition("ReceiverType", xmlStateMachine_Aux.ReceiverType, true, true));
                                        // The text box position and size get (true, true), while
                                        // the button's own PosX, PosY, SizeX and SizeY get (false,
                                        // false).
                                        objectProperties.Add(new PropertyDefinition("TextPosX", xmlStateMachine_Aux.TextPosX, true, true));
                                        objectProperties.Add(new PropertyDefinition("TextPosY", xmlStateMachine_Aux.TextPosY, true, true));
                                        objectProperties.Add(new PropertyDefinition("TextSizeX", xmlStateMachine_Aux.TextSizeX, true, true));
                                        objectProperties.Add(new PropertyDefinition("TextSizeY", xmlStateMachine_Aux.TextSizeY, true, true));

                                        // Switch and Case come from ReadSwitch and ReadCase with
                                        // (false, true). Every element kind except the background
                                        // includes this pair, and CacheAttributes follows it.
                                        objectProperties.Add(new PropertyDefinition("Switch", xmlStateMachine_Aux.ReadSwitch, false, true));
                                        // On a selection button, TriadId is placed between Case
                                        // and CacheAttributes. Case is therefore not always the
                                        // entry just before the last one, so reading Switch and
                                        // Case by a fixed distance from the end would shift by one
                                        // for selection buttons.
                                        objectProperties.Add(new PropertyDefinition("Case", xmlStateMachine_Aux.ReadCase, false, true));

                                        // GetTriadId is called only for selection buttons, so
                                        // plain buttons never trigger that lookup.
                                        if (isSelectionButton == true)
                                            objectProperties.Add(new PropertyDefinition("TriadId", GetTriadId(targetObject), false, false));

                                        // Where CacheAttributes is present it is the last entry,
                                        // with (true, true).
                                        objectProperties.Add(new PropertyDefinition("CacheAttributes", xmlStateMachine_Aux.CacheAttributes, true, true));
                                    }
                                }
                                // At this break, a plain button's list ends with Switch, Case and
                                // CacheAttributes at indexes 39, 40 and 41. A selection button's
                                // list ends with TriadId at 31 and CacheAttributes at 32.
                                break;



                            // A found label yields 24 entries: 5 geometry, 2 text ids, the 2
                            // banner ids and DisplayMode, 3 visibility entries, Enabled,
                            // GTEnabled, Page, 2 alignments, FontId, Backcolor, Layer, Switch,
                            // Case and CacheAttributes.
                            case GigaTouchGlobal.PreviewableScreenObject.Label:
                                {
                                    XmlStateMachine_Label xmlStateMachine_Aux;

                                    // Declaring the variable and assigning it in separate steps
                                    // behaves the same as the combined form in the other cases.
                                    // GetLabel is given the whole targetObject.
                                    xmlStateMachine_Aux = GetLabel(targetObject);

                                    if (xmlStateMachine_Aux != null)
                                    {
                                        // Labels have no key, picture or event entries. Apart from
                                        // the two text ids and the two visibility entries, every
                                        // label entry is copied straight from a member without
                                        // branching.
                                        objectProperties.Add(new PropertyDefinition("Id", xmlStateMachine_Aux.Id, false, true));
                                        objectProperties.Add(new PropertyDefinition("PosX", xmlStateMachine_Aux.PosX, false, false));
                                        objectProperties.Add(new PropertyDefinition("PosY", xmlStateMachine_Aux.PosY, false, false));
                                        objectProperties.Add(new PropertyDefinition("SizeX", xmlStateMachine_Aux.SizeX, false, false));
                                        objectProperties.Add(new PropertyDefinition("SizeY", xmlStateMachine_Aux.SizeY, false, false));

                                        // On labels, both TextId and GTTextId follow the XPath
                                        // rule. On buttons, the text ids are passed directly.
                                        if (IsXPath(xmlStateMachine_Aux.TextId_Base))
                                            objectProperties.Add(new PropertyDefinition("TextId", xmlStateMachine_Aux.TextId_Value + " = " + xmlStateMachine_Aux.TextId_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("TextId", xmlStateMachine_Aux.TextId_Value, false, true));

                                        // GTTextId is tested on GTTextId_Base, not on TextId_Base,
                                        // so its form can differ from TextId's. If only TextId has
                                        // an XPath base, TextId becomes a string with (true, true)
                                        // and GTTextId stays raw with (false, true).
                                        if (IsXPath(xmlStateMachine_Aux.GTTextId_Base))
                                            objectProperties.Add(new PropertyDefinition("GTTextId", xmlStateMachine_Aux.GTTextId_Value + " = " + xmlStateMachine_Aux.GTTextId_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("GTTextId", xmlStateMachine_Aux.GTTextId_Value, false, true));


                                        // The banner ids are listed only for labels, with both
                                        // flags false.
                                        objectProperties.Add(new PropertyDefinition("GTFirstBannerId", xmlStateMachine_Aux.GTFirstBannerId, false, false));
                                        // GTLastBannerId directly follows GTFirstBannerId, and
                                        // neither goes through IsXPath, unlike the text ids just
                                        // before them.
                                        objectProperties.Add(new PropertyDefinition("GTLastBannerId", xmlStateMachine_Aux.GTLastBannerId, false, false));
                                        // On a label, DisplayMode is at index 9, after the banner
                                        // ids, while a button holds it at index 8, before any text
                                        // entry. The same name does not keep the same position
                                        // across kinds.
                                        objectProperties.Add(new PropertyDefinition("DisplayMode", xmlStateMachine_Aux.DisplayMode, false, false));

                                        // From this Visible entry on, every kind except buttons
                                        // and the background has the same six-entry run: Visible,
                                        // GTVisible, GTVisibleDebug, Enabled, GTEnabled, Page. On
                                        // a label the run fills indexes 10 to 15.
                                        if (IsXPath(xmlStateMachine_Aux.Visible_Base))
                                            objectProperties.Add(new PropertyDefinition("Visible", xmlStateMachine_Aux.Visible_Value + " = " + xmlStateMachine_Aux.Visible_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("Visible", xmlStateMachine_Aux.Visible_Value, true, true));

                                        if (IsXPath(xmlStateMachine_Aux.GTVisible_Base))
                                            objectProperties.Add(new PropertyDefinition("GTVisible", xmlStateMachine_Aux.GTVisible_Value + " = " + xmlStateMachine_Aux.GTVisible_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("GTVisible", xmlStateMachine_Aux.GTVisible_Value, true, true));

                                        objectProperties.Add(new PropertyDefinition("GTVisibleDebug", xmlStateMachine_Aux.GTVisibleDebug, true, true));
                                        objectProperties.Add(new PropertyDefinition("Enabled", xmlStateMachine_Aux.Enabled, true, true));
                                        // Labels and the element kinds below list GTEnabled right
                                        // after Enabled, both with (true, true).
                                        objectProperties.Add(new PropertyDefinition("GTEnabled", xmlStateMachine_Aux.GTEnabled, true, true));
                                        objectProperties.Add(new PropertyDefinition("Page", xmlStateMachine_Aux.Page, true, true));

                                        // HorizontalAlign, VerticalAlign and FontId get (false,
                                        // false) wherever they appear. Picture, QR code and
                                        // animation boxes and progress bars do not list them.
                                        objectProperties.Add(new PropertyDefinition("HorizontalAlign", xmlStateMachine_Aux.HorizontalAlign, false, false));
                                        // VerticalAlign always follows HorizontalAlign directly.
                                        // Only labels, date and time elements, label chars and
                                        // input boxes carry these two entries.
                                        objectProperties.Add(new PropertyDefinition("VerticalAlign", xmlStateMachine_Aux.VerticalAlign, false, false));

                                        // Where alignment exists, FontId comes right after the
                                        // pair. Buttons and sliders list FontId without any
                                        // alignment entry.
                                        objectProperties.Add(new PropertyDefinition("FontId", xmlStateMachine_Aux.FontId, false, false));

                                        // Backcolor is the same string entry with (true, true) on
                                        // labels as on buttons, and in every list that has it, it
                                        // comes just before Layer.
                                        objectProperties.Add(new PropertyDefinition("Backcolor", xmlStateMachine_Aux.BackcolorString, true, true));

                                        objectProperties.Add(new PropertyDefinition("Layer", xmlStateMachine_Aux.Layer, true, true));

                                        // On a label, Switch and Case are indexes 21 and 22, and
                                        // CacheAttributes closes the list at index 23.
                                        objectProperties.Add(new PropertyDefinition("Switch", xmlStateMachine_Aux.ReadSwitch, false, true));
                                        objectProperties.Add(new PropertyDefinition("Case", xmlStateMachine_Aux.ReadCase, false, true));

                                        objectProperties.Add(new PropertyDefinition("CacheAttributes", xmlStateMachine_Aux.CacheAttributes, true, true));
                                    }
                                }
                                break;

                            // A found date and time element yields 21 entries, with no text,
                            // picture or banner ids. Format and RefreshIntervalSec, at indexes 5
                            // and 6, are the only entries specific to it.
                            case GigaTouchGlobal.PreviewableScreenObject.DateTime:
                                {
                                    // GetDateTime is given the whole targetObject, as is every
                                    // getter except the one used for the screen background.
                                    XmlStateMachine_DateTime xmlStateMachine_Aux = GetDateTime(targetObject);

                                    if (xmlStateMachine_Aux != null)
                                    {
                                        objectProperties.Add(new PropertyDefinition("Id", xmlStateMachine_Aux.Id, false, true));
                                        objectProperties.Add(new PropertyDefinition("PosX", xmlStateMachine_Aux.PosX, false, false));
                                        objectProperties.Add(new PropertyDefinition("PosY", xmlStateMachine_Aux.PosY, false, false));
                                        objectProperties.Add(new PropertyDefinition("SizeX", xmlStateMachine_Aux.SizeX, false, false));
                                        objectProperties.Add(new PropertyDefinition("SizeY", xmlStateMachine_Aux.SizeY, false, false));
                                        // Format gets (false, false), while RefreshIntervalSec
                                        // gets (false, true).
                                        objectProperties.Add(new PropertyDefinition("Format", xmlStateMachine_Aux.Format, false, false));
                                        objectProperties.Add(new PropertyDefinition("RefreshIntervalSec", xmlStateMachine_Aux.RefreshIntervalSec, false, true));

                                        // Visible is at index 7 here, right after
                                        // RefreshIntervalSec. From this point the list matches the
                                        // last 14 entries of a label exactly, with the same names,
                                        // order and flags.
                                        if (IsXPath(xmlStateMachine_Aux.Visible_Base))
                                            objectProperties.Add(new PropertyDefinition("Visible", xmlStateMachine_Aux.Visible_Value + " = " + xmlStateMachine_Aux.Visible_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("Visible", xmlStateMachine_Aux.Visible_Value, true, true));

                                        if (IsXPath(xmlStateMachine_Aux.GTVisible_Base))
                                            objectProperties.Add(new PropertyDefinition("GTVisible", xmlStateMachine_Aux.GTVisible_Value + " = " + xmlStateMachine_Aux.GTVisible_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("GTVisible", xmlStateMachine_Aux.GTVisible_Value, true, true));

                                        objectProperties.Add(new PropertyDefinition("GTVisibleDebug", xmlStateMachine_Aux.GTVisibleDebug, true, true));

                                        objectProperties.Add(new PropertyDefinition("Enabled", xmlStateMachine_Aux.Enabled, true, true));
                                        objectProperties.Add(new PropertyDefinition("GTEnabled", xmlStateMachine_Aux.GTEnabled, true, true));
                                        objectProperties.Add(new PropertyDefinition("Page", xmlStateMachine_Aux.Page, true, true));

                                        objectProperties.Add(new PropertyDefinition("HorizontalAlign", xmlStateMachine_Aux.HorizontalAlign, false, false));
                                        objectProperties.Add(new PropertyDefinition("VerticalAlign", xmlStateMachine_Aux.VerticalAlign, false, false));

                                        objectProperties.Add(new PropertyDefinition("FontId", xmlStateMachine_Aux.FontId, false, false));

                                        objectProperties.Add(new PropertyDefinition("Backcolor", xmlStateMachine_Aux.BackcolorString, true, true));

                                        objectProperties.Add(new PropertyDefinition("Layer", xmlStateMachine_Aux.Layer, true, true));

                                        objectProperties.Add(new PropertyDefinition("Switch", xmlStateMachine_Aux.ReadSwitch, false, true));
                                        objectProperties.Add(new PropertyDefinition("Case", xmlStateMachine_Aux.ReadCase, false, true));

                                        // CacheAttributes closes the date and time list at index
                                        // 20.
                                        objectProperties.Add(new PropertyDefinition("CacheAttributes", xmlStateMachine_Aux.CacheAttributes, true, true));
                                    }
                                }
                                break;



                            // A found label char yields 25 entries. Its six specific entries sit
                            // between SizeY and Visible, at indexes 5 to 10. Its last 14 entries
                            // match those of a label and a date and time element.
                            case GigaTouchGlobal.PreviewableScreenObject.LabelChar:
                                {
                                    XmlStateMachine_LabelChar xmlStateMachine_Aux = GetLabelChar(targetObject);

                                    if (xmlStateMachine_Aux != null)
                                    {
                                        objectProperties.Add(new PropertyDefinition("Id", xmlStateMachine_Aux.Id, false, true));
                                        objectProperties.Add(new PropertyDefinition("PosX", xmlStateMachine_Aux.PosX, false, false));
                                        objectProperties.Add(new PropertyDefinition("PosY", xmlStateMachine_Aux.PosY, false, false));
                                        objectProperties.Add(new PropertyDefinition("SizeX", xmlStateMachine_Aux.SizeX, false, false));
                                        objectProperties.Add(new PropertyDefinition("SizeY", xmlStateMachine_Aux.SizeY, false, false));
                                        // Here Text is the label char's own Text member, passed as
                                        // it is. On a plain button the entry named Text carries
                                        // TextId, so the same name holds different members
                                        // depending on the kind.
                                        objectProperties.Add(new PropertyDefinition("Text", xmlStateMachine_Aux.Text, false, false));
                                        // All six label char entries, from Text through
                                        // SelectedDisplayMode, get (false, false). Length,
                                        // SelectedStartPos and SelectedLength go in as three
                                        // independent values, and nothing here relates one to
                                        // another.
                                        objectProperties.Add(new PropertyDefinition("Length", xmlStateMachine_Aux.Length, false, false));
                                        objectProperties.Add(new PropertyDefinition("SelectedStartPos", xmlStateMachine_Aux.SelectedStartPos, false, false));
                                        objectProperties.Add(new PropertyDefinition("SelectedLength", xmlStateMachine_Aux.SelectedLength, false, false));
                                        objectProperties.Add(new PropertyDefinition("DefaultDisplayMode", xmlStateMachine_Aux.DefaultDisplayMode, false, false));
                                        objectProperties.Add(new PropertyDefinition("SelectedDisplayMode", xmlStateMachine_Aux.SelectedDisplayMode, false, false));

                                        // Visible is at index 11 on a label char. The six-entry
                                        // visibility, enabled and page run fills indexes 11 to 16.
                                        if (IsXPath(xmlStateMachine_Aux.Visible_Base))
                                            objectProperties.Add(new PropertyDefinition("Visible", xmlStateMachine_Aux.Visible_Value + " = " + xmlStateMachine_Aux.Visible_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("Visible", xmlStateMachine_Aux.Visible_Value, true, true));

                                        if (IsXPath(xmlStateMachine_Aux.GTVisible_Base))
                                            objectProperties.Add(new PropertyDefinition("GTVisible", xmlStateMachine_Aux.GTVisible_Value + " = " + xmlStateMachine_Aux.GTVisible_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("GTVisible", xmlStateMachine_Aux.GTVisible_Value, true, true));

                                        objectProperties.Add(new PropertyDefinition("GTVisibleDebug", xmlStateMachine_Aux.GTVisibleDebug, true, true));

                                        objectProperties.Add(new PropertyDefinition("Enabled", xmlStateMachine_Aux.Enabled, true, true));
                                        objectProperties.Add(new PropertyDefinition("GTEnabled", xmlStateMachine_Aux.GTEnabled, true, true));
                                        objectProperties.Add(new PropertyDefinition("Page", xmlStateMachine_Aux.Page, true, true));

                                        objectProperties.Add(new PropertyDefinition("HorizontalAlign", xmlStateMachine_Aux.HorizontalAlign, false, false));
                                        objectProperties.Add(new PropertyDefinition("VerticalAlign", xmlStateMachine_Aux.VerticalAlign, false, false));

                                        objectProperties.Add(new PropertyDefinition("FontId", xmlStateMachine_Aux.FontId, false, false));

                                        objectProperties.Add(new PropertyDefinition("Backcolor", xmlStateMachine_Aux.BackcolorString, true, true));

                                        objectProperties.Add(new PropertyDefinition("Layer", xmlStateMachine_Aux.Layer, true, true));

                                        objectProperties.Add(new PropertyDefinition("Switch", xmlStateMachine_Aux.ReadSwitch, false, true));
                                        objectProperties.Add(new PropertyDefinition("Case", xmlStateMachine_Aux.ReadCase, false, true));

                                        objectProperties.Add(new PropertyDefinition("CacheAttributes", xmlStateMachine_Aux.CacheAttributes, true, true));
                                    }
                                }
                                break;

                            // A found picture box yields 20 entries. It has no alignment or FontId
                            // entries, and its specific entries are PictureId, GTPictureId,
                            // Picture and DisplayMode, at indexes 5 to 8.
                            case GigaTouchGlobal.PreviewableScreenObject.PictureBox:
                                {
                                    XmlStateMachine_PictureBox xmlStateMachine_Aux = GetPictureBox(targetObject);

                                    if (xmlStateMachine_Aux != null)
                                    {
                                        objectProperties.Add(new PropertyDefinition("Id", xmlStateMachine_Aux.Id, false, true));
                                        objectProperties.Add(new PropertyDefinition("PosX", xmlStateMachine_Aux.PosX, false, false));
                                        objectProperties.Add(new PropertyDefinition("PosY", xmlStateMachine_Aux.PosY, false, false));
                                        objectProperties.Add(new PropertyDefinition("SizeX", xmlStateMachine_Aux.SizeX, false, false));
                                        objectProperties.Add(new PropertyDefinition("SizeY", xmlStateMachine_Aux.SizeY, false, false));

                                        // If PictureId_Value is ever null while the base is an
                                        // XPath, the entry is still a string: " = " followed by
                                        // the base. C# string concatenation treats a null operand
                                        // as an empty string.
                                        if (IsXPath(xmlStateMachine_Aux.PictureId_Base))
                                            objectProperties.Add(new PropertyDefinition("PictureId", xmlStateMachine_Aux.PictureId_Value + " = " + xmlStateMachine_Aux.PictureId_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("PictureId", xmlStateMachine_Aux.PictureId_Value, false, true));

                                        // GTPictureId is decided by GTPictureId_Base alone. It
                                        // never falls back to PictureId in the way the animation
                                        // box's Animation entry falls back to AnimationId.
                                        if (IsXPath(xmlStateMachine_Aux.GTPictureId_Base))
                                            objectProperties.Add(new PropertyDefinition("GTPictureId", xmlStateMachine_Aux.GTPictureId_Value + " = " + xmlStateMachine_Aux.GTPictureId_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("GTPictureId", xmlStateMachine_Aux.GTPictureId_Value, false, true));


                                        // Picture passes the PictureId member itself with both
                                        // flags false, in addition to the PictureId entry built
                                        // from PictureId_Value above.
                                        objectProperties.Add(new PropertyDefinition("Picture", xmlStateMachine_Aux.PictureId, false, false));
                                        // DisplayMode is at index 8 here, after Picture. From
                                        // Visible at index 9 onward, the picture box list runs 11
                                        // entries through CacheAttributes, with Backcolor but no
                                        // alignment or FontId.
                                        objectProperties.Add(new PropertyDefinition("DisplayMode", xmlStateMachine_Aux.DisplayMode, false, false));

                                        if (IsXPath(xmlStateMachine_Aux.Visible_Base))
                                            objectProperties.Add(new PropertyDefinition("Visible", xmlStateMachine_Aux.Visible_Value + " = " + xmlStateMachine_Aux.Visible_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("Visible", xmlStateMachine_Aux.Visible_Value, true, true));

                                        if (IsXPath(xmlStateMachine_Aux.GTVisible_Base))
                                            objectProperties.Add(new PropertyDefinition("GTVisible", xmlStateMachine_Aux.GTVisible_Value + " = " + xmlStateMachine_Aux.GTVisible_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("GTVisible", xmlStateMachine_Aux.GTVisible_Value, true, true));

                                        objectProperties.Add(new PropertyDefinition("GTVisibleDebug", xmlStateMachine_Aux.GTVisibleDebug, true, true));

                                        objectProperties.Add(new PropertyDefinition("Enabled", xmlStateMachine_Aux.Enabled, true, true));
                                        objectProperties.Add(new PropertyDefinition("GTEnabled", xmlStateMachine_Aux.GTEnabled, true, true));
                                        objectProperties.Add(new PropertyDefinition("Page", xmlStateMachine_Aux.Page, true, true));

                                        objectProperties.Add(new PropertyDefinition("Backcolor", xmlStateMachine_Aux.BackcolorString, true, true));

                                        objectProperties.Add(new PropertyDefinition("Layer", xmlStateMachine_Aux.Layer, true, true));

                                        objectProperties.Add(new PropertyDefinition("Switch", xmlStateMachine_Aux.ReadSwitch, false, true));
                                        objectProperties.Add(new PropertyDefinition("Case", xmlStateMachine_Aux.ReadCase, false, true));

                                        objectProperties.Add(new PropertyDefinition("CacheAttributes", xmlStateMachine_Aux.CacheAttributes, true, true));
                                    }
                                }
                                break;


                            // A found QR code box yields 21 entries: the picture box's 20 plus
                            // FrameSize. Otherwise it follows the picture box name for name,
                            // although its PictureId, GTPictureId and Picture entries carry URL
                            // template id members.
                            case GigaTouchGlobal.PreviewableScreenObject.QRCodeBox:
                                {
                                    XmlStateMachine_QRCodeBox xmlStateMachine_Aux = GetQRCodeBox(targetObject);

                                    if (xmlStateMachine_Aux != null)
                                    {
                                        objectProperties.Add(new PropertyDefinition("Id", xmlStateMachine_Aux.Id, false, true));
                                        objectProperties.Add(new PropertyDefinition("PosX", xmlStateMachine_Aux.PosX, false, false));
                                        objectProperties.Add(new PropertyDefinition("PosY", xmlStateMachine_Aux.PosY, false, false));
                                        objectProperties.Add(new PropertyDefinition("SizeX", xmlStateMachine_Aux.SizeX, false, false));
                                        objectProperties.Add(new PropertyDefinition("SizeY", xmlStateMachine_Aux.SizeY, false, false));

                                        // The QR code box lists its URL template ids under the
                                        // names PictureId and GTPictureId. A lookup by those names
                                        // on a QR code box therefore returns URL template ids, and
                                        // renaming these entries changes what such a lookup finds.
                                        if (IsXPath(xmlStateMachine_Aux.QRCodeURLTemplateId_Base))
                                            objectProperties.Add(new PropertyDefinition("PictureId", xmlStateMachine_Aux.QRCodeURLTemplateId_Value + " = " + xmlStateMachine_Aux.QRCodeURLTemplateId_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("PictureId", xmlStateMachine_Aux.QRCodeURLTemplateId_Value, false, true));

                                        // On a QR code box, GTPictureId is decided by
                                        // GTQRCodeURLTemplateId_Base, so each of the two URL
                                        // template entries takes its XPath decision from its own
                                        // pair.
                                        if (IsXPath(xmlStateMachine_Aux.GTQRCodeURLTemplateId_Base))
                                            objectProperties.Add(new PropertyDefinition("GTPictureId", xmlStateMachine_Aux.GTQRCodeURLTemplateId_Value + " = " + xmlStateMachine_Aux.GTQRCodeURLTemplateId_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("GTPictureId", xmlStateMachine_Aux.GTQRCodeURLTemplateId_Value, false, true));


                                        // Picture passes QRCodeURLTemplateId with both flags
                                        // false, matching the Picture entry of the picture box.
                                        objectProperties.Add(new PropertyDefinition("Picture", xmlStateMachine_Aux.QRCodeURLTemplateId, false, false));
                                        objectProperties.Add(new PropertyDefinition("DisplayMode", xmlStateMachine_Aux.DisplayMode, false, false));

                                        if (IsXPath(xmlStateMachine_Aux.Visible_Base))
                                            objectProperties.Add(new PropertyDefinition("Visible", xmlStateMachine_Aux.Visible_Value + " = " + xmlStateMachine_Aux.Visible_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("Visible", xmlStateMachine_Aux.Visible_Value, true, true));

                                        if (IsXPath(xmlStateMachine_Aux.GTVisible_Base))
                                            objectProperties.Add(new PropertyDefinition("GTVisible", xmlStateMachine_Aux.GTVisible_Value + " = " + xmlStateMachine_Aux.GTVisible_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("GTVisible", xmlStateMachine_Aux.GTVisible_Value, true, true));

                                        objectProperties.Add(new PropertyDefinition("GTVisibleDebug", xmlStateMachine_Aux.GTVisibleDebug, true, true));

                                        objectProperties.Add(new PropertyDefinition("Enabled", xmlStateMachine_Aux.Enabled, true, true));
                                        objectProperties.Add(new PropertyDefinition("GTEnabled", xmlStateMachine_Aux.GTEnabled, true, true));
                                        objectProperties.Add(new PropertyDefinition("Page", xmlStateMachine_Aux.Page, true, true));

                                        objectProperties.Add(new PropertyDefinition("Backcolor", xmlStateMachine_Aux.BackcolorString, true, true));

                                        objectProperties.Add(new PropertyDefinition("Layer", xmlStateMachine_Aux.Layer, true, true));

                                        objectProperties.Add(new PropertyDefinition("Switch", xmlStateMachine_Aux.ReadSwitch, false, true));
                                        objectProperties.Add(new PropertyDefinition("Case", xmlStateMachine_Aux.ReadCase, false, true));

                                        // FrameSize is listed only for QR code boxes.
                                        objectProperties.Add(new PropertyDefinition("FrameSize", xmlStateMachine_Aux.FrameSize, false, true));

                                        // FrameSize is inserted after Case, so on a QR code box
                                        // CacheAttributes moves to index 20. It is still the last
                                        // entry, as on every other kind that has it.
                                        objectProperties.Add(new PropertyDefinition("CacheAttributes", xmlStateMachine_Aux.CacheAttributes, true, true));
                                    }
                                }
                                break;


                            // A found animation box yields 27 entries. Its eleven specific entries
                            // sit between SizeY and Visible: three animation ids, PlayStatus and
                            // PlayMode, two timing values and four events. Its last 11 entries
                            // match the picture box tail.
                            case GigaTouchGlobal.PreviewableScreenObject.AnimationBox:
                                {
                                    XmlStateMachine_AnimationBox xmlStateMachine_Aux = GetAnimationBox(targetObject);

                                    if (xmlStateMachine_Aux != null)
                                    {
                                        objectProperties.Add(new PropertyDefinition("Id", xmlStateMachine_Aux.Id, false, true));
                                        objectProperties.Add(new PropertyDefinition("PosX", xmlStateMachine_Aux.PosX, false, false));
                                        objectProperties.Add(new PropertyDefinition("PosY", xmlStateMachine_Aux.PosY, false, false));
                                        objectProperties.Add(new PropertyDefinition("SizeX", xmlStateMachine_Aux.SizeX, false, false));
                                        objectProperties.Add(new PropertyDefinition("SizeY", xmlStateMachine_Aux.SizeY, false, false));

                                        // A GTAnimationId of -1 falls back to AnimationId. With
                                        // GTAnimationId -1 and AnimationId 7, both Animation and
                                        // AnimationId hold 7. With GTAnimationId 4, both hold 4
                                        // whatever AnimationId is. The GTAnimationId entry below
                                        // keeps the raw value, including -1.
                                        objectProperties.Add(new PropertyDefinition("Animation", xmlStateMachine_Aux.GTAnimationId == -1 ? xmlStateMachine_Aux.AnimationId : xmlStateMachine_Aux.GTAnimationId, false, false));
                                        // The fallback test is evaluated separately for each entry
                                        // on the same GTAnimationId, so Animation and AnimationId
                                        // always carry equal values. They differ only in the
                                        // fourth argument, false for Animation and true for
                                        // AnimationId.
                                        objectProperties.Add(new PropertyDefinition("AnimationId", xmlStateMachine_Aux.GTAnimationId == -1 ? xmlStateMachine_Aux.AnimationId : xmlStateMachine_Aux.GTAnimationId, false, true));
                                        // GTAnimationId is the only one of the three animation
                                        // entries with true as its third argument.
                                        objectProperties.Add(new PropertyDefinition("GTAnimationId", xmlStateMachine_Aux.GTAnimationId, true, true));

                                        // PlayStatus and PlayMode get (false, false). The timing
                                        // and event entries below get (true, true).
                                        objectProperties.Add(new PropertyDefinition("PlayStatus", xmlStateMachine_Aux.PlayStatus, false, false));
                                        objectProperties.Add(new PropertyDefinition("PlayMode", xmlStateMachine_Aux.PlayMode, false, false));

                                        // StretchVideoInCSeconds and DelaySec are copied without
                                        // any conversion, so each entry holds the member's value
                                        // in whatever unit the member uses.
                                        objectProperties.Add(new PropertyDefinition("StretchVideoInCSeconds", xmlStateMachine_Aux.StretchVideoInCSeconds, true, true));
                                        objectProperties.Add(new PropertyDefinition("DelaySec", xmlStateMachine_Aux.DelaySec, true, true));

                                        // The four event entries run Start, Stop, Pause and
                                        // SetFrame at indexes 12 to 15, just before Visible at
                                        // index 16.
                                        objectProperties.Add(new PropertyDefinition("StartEvent", xmlStateMachine_Aux.StartEvent, true, true));
                                        objectProperties.Add(new PropertyDefinition("StopEvent", xmlStateMachine_Aux.StopEvent, true, true));
                                        objectProperties.Add(new PropertyDefinition("PauseEvent", xmlStateMachine_Aux.PauseEvent, true, true));
                                        objectProperties.Add(new PropertyDefinition("SetFrameEvent", xmlStateMachine_Aux.SetFrameEvent, true, true));

                                        if (IsXPath(xmlStateMachine_Aux.Visible_Base))
                                            objectProperties.Add(new PropertyDefinition("Visible", xmlStateMachine_Aux.Visible_Value + " = " + xmlStateMachine_Aux.Visible_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("Visible", xmlStateMachine_Aux.Visible_Value, true, true));

                                        if (IsXPath(xmlStateMachine_Aux.GTVisible_Base))
                                            objectProperties.Add(new PropertyDefinition("GTVisible", xmlStateMachine_Aux.GTVisible_Value + " = " + xmlStateMachine_Aux.GTVisible_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("GTVisible", xmlStateMachine_Aux.GTVisible_Value, true, true));

                                        objectProperties.Add(new PropertyDefinition("GTVisibleDebug", xmlStateMachine_Aux.GTVisibleDebug, true, true));

                                        objectProperties.Add(new PropertyDefinition("Enabled", xmlStateMachine_Aux.Enabled, true, true));
                                        objectProperties.Add(new PropertyDefinition("GTEnabled", xmlStateMachine_Aux.GTEnabled, true, true));
                                        objectProperties.Add(new PropertyDefinition("Page", xmlStateMachine_Aux.Page, true, true));

                                        // As on picture and QR code boxes, Backcolor sits between
                                        // Page and Layer. That puts Switch and Case at indexes 24
                                        // and 25 and CacheAttributes at 26.
                                        objectProperties.Add(new PropertyDefinition("Backcolor", xmlStateMachine_Aux.BackcolorString, true, true));

                                        objectProperties.Add(new PropertyDefinition("Layer", xmlStateMachine_Aux.Layer, true, true));

                                        objectProperties.Add(new PropertyDefinition("Switch", xmlStateMachine_Aux.ReadSwitch, false, true));
                                        objectProperties.Add(new PropertyDefinition("Case", xmlStateMachine_Aux.ReadCase, false, true));

                                        objectProperties.Add(new PropertyDefinition("CacheAttributes", xmlStateMachine_Aux.CacheAttributes, true, true));
                                    }
                                }
                                break;


                            // A found progress bar yields 26 entries. Apart from the background,
                            // it is the only kind whose list has no Backcolor entry, and it has no
                            // alignment or FontId entries either.
                            case GigaTouchGlobal.PreviewableScreenObject.ProgressBar:
                                {
                                    XmlStateMachine_ProgressBar xmlStateMachine_Aux = GetProgressBar(targetObject);

                                    if (xmlStateMachine_Aux != null)
                                    {
                                        objectProperties.Add(new PropertyDefinition("Id", xmlStateMachine_Aux.Id, false, true));
                                        objectProperties.Add(new PropertyDefinition("PosX", xmlStateMachine_Aux.PosX, false, false));
                                        objectProperties.Add(new PropertyDefinition("PosY", xmlStateMachine_Aux.PosY, false, false));
                                        objectProperties.Add(new PropertyDefinition("SizeX", xmlStateMachine_Aux.SizeX, false, false));
                                        objectProperties.Add(new PropertyDefinition("SizeY", xmlStateMachine_Aux.SizeY, false, false));

                                        // Type here is the progress bar's own member, not
                                        // targetObject.Type, which chose this case.
                                        objectProperties.Add(new PropertyDefinition("Style", xmlStateMachine_Aux.Style, false, false));
                                        objectProperties.Add(new PropertyDefinition("Type", xmlStateMachine_Aux.Type, false, false));


                                        // Each of the four progress bar picture ids follows the
                                        // XPath rule on its own _Base.
                                        if (IsXPath(xmlStateMachine_Aux.FrontPictureId_Base))
                                            objectProperties.Add(new PropertyDefinition("FrontPictureId", xmlStateMachine_Aux.FrontPictureId_Value + " = " + xmlStateMachine_Aux.FrontPictureId_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("FrontPictureId", xmlStateMachine_Aux.FrontPictureId_Value, false, true));

                                        // The plain and GT forms of the front and back pictures
                                        // are tested in the order Front, GTFront, Back, GTBack,
                                        // and fill indexes 7 to 10.
                                        if (IsXPath(xmlStateMachine_Aux.GTFrontPictureId_Base))
                                            objectProperties.Add(new PropertyDefinition("GTFrontPictureId", xmlStateMachine_Aux.GTFrontPictureId_Value + " = " + xmlStateMachine_Aux.GTFrontPictureId_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("GTFrontPictureId", xmlStateMachine_Aux.GTFrontPictureId_Value, false, true));

                                        if (IsXPath(xmlStateMachine_Aux.BackPictureId_Base))
                                            objectProperties.Add(new PropertyDefinition("BackPictureId", xmlStateMachine_Aux.BackPictureId_Value + " = " + xmlStateMachine_Aux.BackPictureId_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("BackPictureId", xmlStateMachine_Aux.BackPictureId_Value, false, true));

                                        if (IsXPath(xmlStateMachine_Aux.GTBackPictureId_Base))
                                            objectProperties.Add(new PropertyDefinition("GTBackPictureId", xmlStateMachine_Aux.GTBackPictureId_Value + " = " + xmlStateMachine_Aux.GTBackPictureId_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("GTBackPictureId", xmlStateMachine_Aux.GTBackPictureId_Value, false, true));


                                        // Foreground and Background pass their string forms with
                                        // both flags false.
                                        objectProperties.Add(new PropertyDefinition("Foreground", xmlStateMachine_Aux.ForegroundString, false, false));
                                        // Here the name Background carries BackgroundString, while
                                        // on the screen background the same name carries
                                        // BackgroundId. Both are flagged (false, false).
                                        objectProperties.Add(new PropertyDefinition("Background", xmlStateMachine_Aux.BackgroundString, false, false));
                                        // On progress bars, MinimumValue, MaximumValue and Value
                                        // get (true, true). The slider lists the same three names
                                        // with (false, false), so equal names do not imply equal
                                        // flags across element kinds.
                                        objectProperties.Add(new PropertyDefinition("MinimumValue", xmlStateMachine_Aux.MinimumValue, true, true));
                                        objectProperties.Add(new PropertyDefinition("MaximumValue", xmlStateMachine_Aux.MaximumValue, true, true));
                                        // MinimumValue, MaximumValue and Value fill indexes 13 to
                                        // 15 and are copied as they are. A Value outside the
                                        // minimum-to-maximum range therefore appears unchanged.
                                        objectProperties.Add(new PropertyDefinition("Value", xmlStateMachine_Aux.Value, true, true));

                                        // Visible is at index 16 on a progress bar. The shared
                                        // visibility, enabled and page run fills indexes 16 to 21.
                                        if (IsXPath(xmlStateMachine_Aux.Visible_Base))
                                            objectProperties.Add(new PropertyDefinition("Visible", xmlStateMachine_Aux.Visible_Value + " = " + xmlStateMachine_Aux.Visible_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("Visible", xmlStateMachine_Aux.Visible_Value, true, true));

                                        if (IsXPath(xmlStateMachine_Aux.GTVisible_Base))
                                            objectProperties.Add(new PropertyDefinition("GTVisible", xmlStateMachine_Aux.GTVisible_Value + " = " + xmlStateMachine_Aux.GTVisible_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("GTVisible", xmlStateMachine_Aux.GTVisible_Value, true, true));

                                        objectProperties.Add(new PropertyDefinition("GTVisibleDebug", xmlStateMachine_Aux.GTVisibleDebug, true, true));

                                        objectProperties.Add(new PropertyDefinition("Enabled", xmlStateMachine_Aux.Enabled, true, true));
                                        objectProperties.Add(new PropertyDefinition("GTEnabled", xmlStateMachine_Aux.GTEnabled, true, true));
                                        objectProperties.Add(new PropertyDefinition("Page", xmlStateMachine_Aux.Page, true, true));

                                        // Layer follows Page directly here because the progress
                                        // bar list has no Backcolor entry. Layer is at index 22,
                                        // and Switch, Case and CacheAttributes take indexes 23 to
                                        // 25.
                                        objectProperties.Add(new PropertyDefinition("Layer", xmlStateMachine_Aux.Layer, true, true));

                                        objectProperties.Add(new PropertyDefinition("Switch", xmlStateMachine_Aux.ReadSwitch, false, true));
                                        objectProperties.Add(new PropertyDefinition("Case", xmlStateMachine_Aux.ReadCase, false, true));

                                        objectProperties.Add(new PropertyDefinition("CacheAttributes", xmlStateMachine_Aux.CacheAttributes, true, true));
                                    }
                                }
                                break;


                            // A found slider yields 43 entries, the longest list. These are 16
                            // entries of geometry, type, knob, offsets and plain image data, and 6
                            // from the three image id pairs with their GT forms. Then come 6 range
                            // entries, the shared 6-entry visibility run, and finally OnKeyUp,
                            // OnValueChanged, FontId, Backcolor, Layer, AutoSendValue, Switch,
                            // Case and CacheAttributes.
                            case GigaTouchGlobal.PreviewableScreenObject.Slider:
                                {
                                    XmlStateMachine_Slider xmlStateMachine_Aux = GetSlider(targetObject);

                                    if (xmlStateMachine_Aux != null)
                                    {
                                        objectProperties.Add(new PropertyDefinition("Id", xmlStateMachine_Aux.Id, false, true));
                                        objectProperties.Add(new PropertyDefinition("PosX", xmlStateMachine_Aux.PosX, false, false));
                                        objectProperties.Add(new PropertyDefinition("PosY", xmlStateMachine_Aux.PosY, false, false));
                                        objectProperties.Add(new PropertyDefinition("SizeX", xmlStateMachine_Aux.SizeX, false, false));
                                        objectProperties.Add(new PropertyDefinition("SizeY", xmlStateMachine_Aux.SizeY, false, false));

                                        // Type is the slider's own member. SliderType is listed
                                        // separately next to it.
                                        objectProperties.Add(new PropertyDefinition("Type", xmlStateMachine_Aux.Type, false, false));
                                        objectProperties.Add(new PropertyDefinition("SliderType", xmlStateMachine_Aux.SliderType, false, false));
                                        // KnobFilename is the only (true, true) entry among the
                                        // slider's type, knob and offset entries. It sits at index
                                        // 7, and the two type entries and the offsets around it
                                        // get (false, false).
                                        objectProperties.Add(new PropertyDefinition("KnobFilename", xmlStateMachine_Aux.KnobFilename, true, true));
                                        objectProperties.Add(new PropertyDefinition("HorizontalImageOffset", xmlStateMachine_Aux.HorizontalImageOffset, false, false));
                                        // HorizontalImageOffset and HorizontalCursorOffset are at
                                        // indexes 8 and 9, and both are copied raw.
                                        objectProperties.Add(new PropertyDefinition("HorizontalCursorOffset", xmlStateMachine_Aux.HorizontalCursorOffset, false, false));
                                        // CursorImageId, FrontImageId and BackImageId are each
                                        // listed here from the plain id with (false, false) on the
                                        // image name and (false, true) on the id name. They are
                                        // listed again below from their _Value/_Base pairs, so the
                                        // slider's list holds two entries with each of these three
                                        // id names.
                                        objectProperties.Add(new PropertyDefinition("CursorImage", xmlStateMachine_Aux.CursorImageId, false, false));
                                        // With a CursorImageId of 5, this step adds CursorImageId
                                        // = 5 with (false, true). The block further down adds a
                                        // second CursorImageId entry. List<T>.Find returns the
                                        // first match, so a search by this name finds this plain
                                        // entry and never the XPath form.
                                        objectProperties.Add(new PropertyDefinition("CursorImageId", xmlStateMachine_Aux.CursorImageId, false, true));
                                        objectProperties.Add(new PropertyDefinition("FrontImage", xmlStateMachine_Aux.FrontImageId, false, false));
                                        objectProperties.Add(new PropertyDefinition("FrontImageId", xmlStateMachine_Aux.FrontImageId, false, true));
                                        objectProperties.Add(new PropertyDefinition("BackImage", xmlStateMachine_Aux.BackImageId, false, false));
                                        // BackImageId completes the three plain image pairs at
                                        // index 15. Each pair is the Image name followed by the Id
                                        // name, both carrying the same member.
                                        objectProperties.Add(new PropertyDefinition("BackImageId", xmlStateMachine_Aux.BackImageId, false, true));


                                        // This is the second CursorImageId entry. It follows the
                                        // XPath rule, so its value and third argument can differ
                                        // from the entry added above under the same name.
                                        if (IsXPath(xmlStateMachine_Aux.CursorImageId_Base))
                                            objectProperties.Add(new PropertyDefinition("CursorImageId", xmlStateMachine_Aux.CursorImageId_Value + " = " + xmlStateMachine_Aux.CursorImageId_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("CursorImageId", xmlStateMachine_Aux.CursorImageId_Value, false, true));

                                        // Unlike CursorImageId, GTCursorImageId is added only
                                        // once, so each GT image id on the slider has a single
                                        // entry.
                                        if (IsXPath(xmlStateMachine_Aux.GTCursorImageId_Base))
                                            objectProperties.Add(new PropertyDefinition("GTCursorImageId", xmlStateMachine_Aux.GTCursorImageId_Value + " = " + xmlStateMachine_Aux.GTCursorImageId_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("GTCursorImageId", xmlStateMachine_Aux.GTCursorImageId_Value, false, true));



                                        // FrontImageId is listed a second time here through the
                                        // XPath rule, after the plain entry added above.
                                        if (IsXPath(xmlStateMachine_Aux.FrontImageId_Base))
                                            objectProperties.Add(new PropertyDefinition("FrontImageId", xmlStateMachine_Aux.FrontImageId_Value + " = " + xmlStateMachine_Aux.FrontImageId_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("FrontImageId", xmlStateMachine_Aux.FrontImageId_Value, false, true));

                                        if (IsXPath(xmlStateMachine_Aux.GTFrontImageId_Base))
                                            objectProperties.Add(new PropertyDefinition("GTFrontImageId", xmlStateMachine_Aux.GTFrontImageId_Value + " = " + xmlStateMachine_Aux.GTFrontImageId_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("GTFrontImageId", xmlStateMachine_Aux.GTFrontImageId_Value, false, true));


                                        // BackImageId is listed a second time here through the
                                        // XPath rule, after the plain entry added above.
                                        if (IsXPath(xmlStateMachine_Aux.BackImageId_Base))
                                            objectProperties.Add(new PropertyDefinition("BackImageId", xmlStateMachine_Aux.BackImageId_Value + " = " + xmlStateMachine_Aux.BackImageId_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("BackImageId", xmlStateMachine_Aux.BackImageId_Value, false, true));

                                        if (IsXPath(xmlStateMachine_Aux.GTBackImageId_Base))
                                            objectProperties.Add(new PropertyDefinition("GTBackImageId", xmlStateMachine_Aux.GTBackImageId_Value + " = " + xmlStateMachine_Aux.GTBackImageId_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("GTBackImageId", xmlStateMachine_Aux.GTBackImageId_Value, false, true));


                                        // The description and minimum/maximum ids and the value
                                        // entries all get (false, false) on sliders.
                                        objectProperties.Add(new PropertyDefinition("DescriptionId", xmlStateMachine_Aux.DescriptionId, false, false));
                                        // DescriptionId, MinimumId, MaximumId, MinimumValue,
                                        // MaximumValue and Value fill indexes 22 to 27. They are
                                        // copied raw, with no XPath test and no comparison among
                                        // the minimum, maximum and value.
                                        objectProperties.Add(new PropertyDefinition("MinimumId", xmlStateMachine_Aux.MinimumId, false, false));
                                        objectProperties.Add(new PropertyDefinition("MaximumId", xmlStateMachine_Aux.MaximumId, false, false));
                                        objectProperties.Add(new PropertyDefinition("MinimumValue", xmlStateMachine_Aux.MinimumValue, false, false));
                                        objectProperties.Add(new PropertyDefinition("MaximumValue", xmlStateMachine_Aux.MaximumValue, false, false));
                                        objectProperties.Add(new PropertyDefinition("Value", xmlStateMachine_Aux.Value, false, false));

                                        if (IsXPath(xmlStateMachine_Aux.Visible_Base))
                                            objectProperties.Add(new PropertyDefinition("Visible", xmlStateMachine_Aux.Visible_Value + " = " + xmlStateMachine_Aux.Visible_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("Visible", xmlStateMachine_Aux.Visible_Value, true, true));

                                        if (IsXPath(xmlStateMachine_Aux.GTVisible_Base))
                                            objectProperties.Add(new PropertyDefinition("GTVisible", xmlStateMachine_Aux.GTVisible_Value + " = " + xmlStateMachine_Aux.GTVisible_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("GTVisible", xmlStateMachine_Aux.GTVisible_Value, true, true));

                                        objectProperties.Add(new PropertyDefinition("GTVisibleDebug", xmlStateMachine_Aux.GTVisibleDebug, true, true));

                                        objectProperties.Add(new PropertyDefinition("Enabled", xmlStateMachine_Aux.Enabled, true, true));
                                        objectProperties.Add(new PropertyDefinition("GTEnabled", xmlStateMachine_Aux.GTEnabled, true, true));
                                        objectProperties.Add(new PropertyDefinition("Page", xmlStateMachine_Aux.Page, true, true));

                                        // OnKeyUp is the only event handler a slider shares with
                                        // buttons. On a slider it sits at index 34, right after
                                        // Page.
                                        objectProperties.Add(new PropertyDefinition("OnKeyUp", xmlStateMachine_Aux.OnKeyUp, true, true));
                                        // OnValueChanged and AutoSendValue below appear only on
                                        // sliders.
                                        objectProperties.Add(new PropertyDefinition("OnValueChanged", xmlStateMachine_Aux.OnValueChanged, true, true));

                                        // On a slider, FontId comes after the two event entries,
                                        // as it does on a button, because a slider has no
                                        // alignment entries for it to follow.
                                        objectProperties.Add(new PropertyDefinition("FontId", xmlStateMachine_Aux.FontId, false, false));

                                        objectProperties.Add(new PropertyDefinition("Backcolor", xmlStateMachine_Aux.BackcolorString, true, true));

                                        objectProperties.Add(new PropertyDefinition("Layer", xmlStateMachine_Aux.Layer, true, true));
                                        // AutoSendValue sits between Layer and Switch, so on a
                                        // slider Switch and Case are at indexes 40 and 41 and
                                        // CacheAttributes closes the list at index 42.
                                        objectProperties.Add(new PropertyDefinition("AutoSendValue", xmlStateMachine_Aux.AutoSendValue, true, true));

                                        objectProperties.Add(new PropertyDefinition("Switch", xmlStateMachine_Aux.ReadSwitch, false, true));
                                        objectProperties.Add(new PropertyDefinition("Case", xmlStateMachine_Aux.ReadCase, false, true));

                                        objectProperties.Add(new PropertyDefinition("CacheAttributes", xmlStateMachine_Aux.CacheAttributes, true, true));
                                    }
                                }
                                break;


                            // A found input box yields 26 entries: 5 geometry, the two text ids, 5
                            // length, range, value and password entries, the 6-entry visibility
                            // run, two alignments, FontId, Backcolor, Layer, Switch, Case and
                            // CacheAttributes.
                            case GigaTouchGlobal.PreviewableScreenObject.InputBox:
                                {
                                    XmlStateMachine_InputBox xmlStateMachine_Aux = GetInputBox(targetObject);

                                    if (xmlStateMachine_Aux != null)
                                    {
                                        objectProperties.Add(new PropertyDefinition("Id", xmlStateMachine_Aux.Id, false, true));
                                        objectProperties.Add(new PropertyDefinition("PosX", xmlStateMachine_Aux.PosX, false, false));
                                        objectProperties.Add(new PropertyDefinition("PosY", xmlStateMachine_Aux.PosY, false, false));
                                        objectProperties.Add(new PropertyDefinition("SizeX", xmlStateMachine_Aux.SizeX, false, false));
                                        objectProperties.Add(new PropertyDefinition("SizeY", xmlStateMachine_Aux.SizeY, false, false));

                                        // FalseTextId gets (false, false) but TrueTextId gets
                                        // (false, true), so the two text ids of an input box are
                                        // not flagged alike.
                                        objectProperties.Add(new PropertyDefinition("FalseTextId", xmlStateMachine_Aux.FalseTextId, false, false));
                                        objectProperties.Add(new PropertyDefinition("TrueTextId", xmlStateMachine_Aux.TrueTextId, false, true));

                                        // The length, range, value and password entries get
                                        // (false, true) on input boxes, unlike the progress bar's
                                        // (true, true) value entries.
                                        objectProperties.Add(new PropertyDefinition("MaxLength", xmlStateMachine_Aux.MaxLength, false, true));
                                        // MinValue and MaxValue use shorter names than the
                                        // MinimumValue and MaximumValue entries of progress bars
                                        // and sliders. A lookup by one spelling does not find the
                                        // other kind's range.
                                        objectProperties.Add(new PropertyDefinition("MinValue", xmlStateMachine_Aux.MinValue, false, true));
                                        objectProperties.Add(new PropertyDefinition("MaxValue", xmlStateMachine_Aux.MaxValue, false, true));
                                        // The name Value occurs on three kinds with three
                                        // different flag pairs: (false, true) here, (true, true)
                                        // on progress bars and (false, false) on sliders.
                                        objectProperties.Add(new PropertyDefinition("Value", xmlStateMachine_Aux.Value, false, true));
                                        // PasswordChar is copied as it is, and no other kind has
                                        // an entry with this name.
                                        objectProperties.Add(new PropertyDefinition("PasswordChar", xmlStateMachine_Aux.PasswordChar, false, true));

                                        // Visible is at index 12 on an input box. From here, the
                                        // last 14 entries match those of a label, a date and time
                                        // element and a label char.
                                        if (IsXPath(xmlStateMachine_Aux.Visible_Base))
                                            objectProperties.Add(new PropertyDefinition("Visible", xmlStateMachine_Aux.Visible_Value + " = " + xmlStateMachine_Aux.Visible_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("Visible", xmlStateMachine_Aux.Visible_Value, true, true));

                                        if (IsXPath(xmlStateMachine_Aux.GTVisible_Base))
                                            objectProperties.Add(new PropertyDefinition("GTVisible", xmlStateMachine_Aux.GTVisible_Value + " = " + xmlStateMachine_Aux.GTVisible_Base, true, true));
                                        else
                                            objectProperties.Add(new PropertyDefinition("GTVisible", xmlStateMachine_Aux.GTVisible_Value, true, true));

                                        objectProperties.Add(new PropertyDefinition("GTVisibleDebug", xmlStateMachine_Aux.GTVisibleDebug, true, true));

                                        objectProperties.Add(new PropertyDefinition("Enabled", xmlStateMachine_Aux.Enabled, true, true));
                                        objectProperties.Add(new PropertyDefinition("GTEnabled", xmlStateMachine_Aux.GTEnabled, true, true));
                                        objectProperties.Add(new PropertyDefinition("Page", xmlStateMachine_Aux.Page, true, true));

                                        objectProperties.Add(new PropertyDefinition("HorizontalAlign", xmlStateMachine_Aux.HorizontalAlign, false, false));
                                        objectProperties.Add(new PropertyDefinition("VerticalAlign", xmlStateMachine_Aux.VerticalAlign, false, false));

                                        objectProperties.Add(new PropertyDefinition("FontId", xmlStateMachine_Aux.FontId, false, false));

                                        objectProperties.Add(new PropertyDefinition("Backcolor", xmlStateMachine_Aux.BackcolorString, true, true));

                                        objectProperties.Add(new PropertyDefinition("Layer", xmlStateMachine_Aux.Layer, true, true));

                                        objectProperties.Add(new PropertyDefinition("Switch", xmlStateMachine_Aux.ReadSwitch, false, true));
                                        objectProperties.Add(new PropertyDefinition("Case", xmlStateMachine_Aux.ReadCase, false, true));

                                        objectProperties.Add(new PropertyDefinition("CacheAttributes", xmlStateMachine_Aux.CacheAttributes, true, true));
                                    }
                                }
                                // After this last case, control leaves the switch and both
                                // enclosing ifs and reaches the single return, with retCode still
                                // Ok.
                                break;




                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Every exception thrown inside the try ends here, and WriteException supplies the
                // returned code. objectProperties is not reset, so it may be partly filled when
                // the code is not Ok.
                retCode = GigaTouchGlobal.WriteException(e);
            }

            // This is the only exit. The code is Ok unless the catch ran.
            return retCode;
        }
        #endregion
    }
}
