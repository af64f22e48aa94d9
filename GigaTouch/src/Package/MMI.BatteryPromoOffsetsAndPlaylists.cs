/*
 * Keeps battery promo button settings in parallel per-slot lists, and serves playlist data from
 * the loaded playlist XML. When a promo setting changes, UpdateBatteryPromoOffsets re-solves the
 * bound expressions that mention that setting on screens, selection keyboards, parameter keyboards
 * and container types, and can then save the globals. GetBatteryPromoInfo reads the same lists
 * back by button id. Most playlist members forward to playlistsXml. Some of them guard against it
 * being null and return -1, null, an empty list or Ok; others call through with no check. The path
 * getters join RepositoryPath or UnpackedPath to a per-type path, and in StandardXML mode the
 * Direct type takes its path from Playlist4Path.
 */
using System;
using Infragistics.Win.UltraWinTree;

using GigaTouch.GTGlobal;
using GigaTouch.XmlConversion;
using GigaTouch.Editors;
using System.Collections.Generic;

namespace GigaTouch.Package
{
	public partial class MMI
	{
        //------------------------------------------------------------------------------------------------
        // UpdateBatteryPromoOffsets
        //------------------------------------------------------------------------------------------------
        public GigaTouchGlobal.RetCodes UpdateBatteryPromoOffsets(int pBatteryPromoIndex, int pMain, int pMessage, 
            bool pEnabled, bool pSaveOnFile)
        {
            // Writes one battery promo button's enabled flag, picture offset and label offset. It
            // then re-resolves every bound value that depends on a changed setting, across
            // previewable screens, selection keyboards, parameter keyboards and containers. It
            // returns Ok, the result of SaveGlobalsOnFile, or the code from WriteException if
            // anything throws. A throw during the refresh leaves the remaining items unrefreshed
            // and skips the save.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            // Each change flag starts false and is set only when a stored value differs from its
            // argument. A call that passes the values already stored therefore refreshes nothing.
            bool pictureOffsetWasChanged = false;
            // This flag drives re-solving of TextId and GTTextId fields only. Picture and
            // visibility fields ignore it.
            bool labelOffsetWasChanged = false;
            // This flag drives re-solving of Visible and GTVisible fields only.
            bool buttonWasEnabled = false;
            try
            {
                // Each list is bounds-checked on its own. An index that fits one list but is past
                // the end of another still updates the lists it fits. A negative index throws
                // ArgumentOutOfRangeException, which ends up in the catch below.
                if (pBatteryPromoIndex < BatteryPromoButtonEnabled.Count)
                {
                    // Comparing before writing keeps a repeated value from raising the flag. For
                    // example, with a stored true and a pEnabled of true, nothing is written and
                    // the flag stays false.
                    if (BatteryPromoButtonEnabled[pBatteryPromoIndex] != pEnabled)
                    {
                        // The write goes straight into the shared list, so it stays in effect even
                        // if a later step throws.
                        BatteryPromoButtonEnabled[pBatteryPromoIndex] = pEnabled;
                        // Set on any change of the enabled state, to off as well as to on, so
                        // visibility is re-resolved in both directions.
                        buttonWasEnabled = true;
                    }
                }
                // Worked case: if the lists hold 4, 4 and 3 entries and the index is 3, the
                // enabled flag and picture offset are updated, the label offset is skipped, and
                // labelOffsetWasChanged stays false.
                if (pBatteryPromoIndex < BatteryPromoButtonPictureOffset.Count)
                {
                    // For example, with a stored offset of 10, a pMain of 12 overwrites it and
                    // raises the flag, while a pMain of 10 leaves both untouched.
                    if (BatteryPromoButtonPictureOffset[pBatteryPromoIndex] != pMain)
                    {
                        BatteryPromoButtonPictureOffset[pBatteryPromoIndex] = pMain;
                        // Later this selects the GTPictureId, GTPressedPictureId and nested
                        // picture-box refreshes.
                        pictureOffsetWasChanged = true;
                    }
                }
                if (pBatteryPromoIndex < BatteryPromoButtonLabelOffset.Count)
                {
                    // The label offset follows the same compare-then-write rule as the picture
                    // offset.
                    if (BatteryPromoButtonLabelOffset[pBatteryPromoIndex] != pMessage)
                    {
                        BatteryPromoButtonLabelOffset[pBatteryPromoIndex] = pMessage;
                        // Later this selects the TextId and GTTextId refreshes on labels, both
                        // top-level and nested in buttons.
                        labelOffsetWasChanged = true;
                    }
                }
                // Called on every call, even when no value changed, and always before the refresh
                // below re-evaluates the bound expressions.
                SetBatteryPromoGlobals();
                // offset refreshing 
                if (pictureOffsetWasChanged || labelOffsetWasChanged || buttonWasEnabled)
                {
                    // If the wrapper or its inner list is null, only the screen walk is skipped.
                    // The keyboard and container walks below run on their own checks.
                    if (Screens != null && Screens.Screens != null)
                    {
                        // Each access indexes Screens.Screens[i] again instead of holding a local
                        // reference, so all writes land on the list element itself.
                        for (int i = 0; i < Screens.Screens.Count; i++)
                        {
                            // Previewable is compared case-insensitively, so "True" and "TRUE"
                            // also match. A null Previewable throws and aborts the whole update.
                            // Screens that are not previewable are never refreshed here.
                            if (Screens.Screens[i].HasBatteryPromo &&
                                Screens.Screens[i].Previewable.ToUpper() == "true".ToUpper())
                            {
                                // Top-level screen labels are rebound only for a label offset
                                // change. A picture or enable change leaves them as they are.
                                if (labelOffsetWasChanged)
                                {
                                    // A null label list is skipped. An empty list makes the loop
                                    // run zero times.
                                    if (Screens.Screens[i].Labels != null)
                                    {
                                        for (int l = 0; l < Screens.Screens[i].Labels.Count; l++)
                                        {
                                            // The label's own flag is the gate. A label without it
                                            // is never re-solved, even if its base text names the
                                            // offset.
                                            if (Screens.Screens[i].Labels[l].HasBatteryPromo)
                                            {
                                                // Only fields whose base expression names the label
                                                // offset are re-resolved; all others keep their
                                                // current value. Contains is case-sensitive, so the
                                                // expression text must use this exact spelling.
                                                // TextId and GTTextId are checked separately because
                                                // either one may be bound without the other.
                                                if (Screens.Screens[i].Labels[l].TextId_Base.Contains("PromoButtonLabelOffset"))
                                                {
                                                    // A null TextId_Base makes Contains throw. That
                                                    // aborts every remaining refresh and the save, and
                                                    // the catch below reports it.
                                                    Screens.Screens[i].Labels[l].TextId_Value = SolveXPath_Int(Screens.Screens[i].Labels[l].TextId_Base);
                                                }
                                                if (Screens.Screens[i].Labels[l].GTTextId_Base.Contains("PromoButtonLabelOffset"))
                                                {
                                                    // The GT text id is solved from its own base, so the
                                                    // two ids can resolve to different numbers.
                                                    Screens.Screens[i].Labels[l].GTTextId_Value = SolveXPath_Int(Screens.Screens[i].Labels[l].GTTextId_Base);
                                                }
                                            }
                                        }
                                    }
                                }
                                // Top-level picture boxes have only their picture id rebound. No
                                // visibility binding of theirs is handled here.
                                if (pictureOffsetWasChanged)
                                {
                                    if (Screens.Screens[i].PictureBoxes != null)
                                    {
                                        // Picture boxes are walked with their own counter, l,
                                        // which is separate from the button loop that follows.
                                        for (int l = 0; l < Screens.Screens[i].PictureBoxes.Count; l++)
                                        {
                                            if (Screens.Screens[i].PictureBoxes[l].HasBatteryPromo)
                                            {
                                                // The match is a substring test that does not look
                                                // at the slot index. A change to any one slot
                                                // re-solves every picture box bound to any promo
                                                // picture offset.
                                                if (Screens.Screens[i].PictureBoxes[l].GTPictureId_Base.Contains("PromoButtonPictureOffset"))
                                                {
                                                    // The solved integer replaces the stored value. The
                                                    // base expression itself is never modified, so it
                                                    // can be solved again on the next change.
                                                    Screens.Screens[i].PictureBoxes[l].GTPictureId_Value = SolveXPath_Int(Screens.Screens[i].PictureBoxes[l].GTPictureId_Base);
                                                }
                                            }
                                        }
                                    }
                                }
                                // Buttons are visited for any of the three changes, because one
                                // button can bind visibility, pictures and labels together.
                                if (pictureOffsetWasChanged || labelOffsetWasChanged || buttonWasEnabled)
                                {
                                    if (Screens.Screens[i].Buttons != null)
                                    {
                                        for (int l = 0; l < Screens.Screens[i].Buttons.Count; l++)
                                        {
                                            // The button's flag gates its own fields and also its
                                            // nested picture boxes and labels. Children of an
                                            // unflagged button are never reached.
                                            if (Screens.Screens[i].Buttons[l].HasBatteryPromo)
                                            {
                                                // Within a button, each group of fields is refreshed
                                                // only for the setting that changed. An enable
                                                // toggle alone does not re-resolve picture or text
                                                // ids.
                                                if (buttonWasEnabled)
                                                {
                                                    // Any Visible_Base that contains
                                                    // "PromoButtonEnabled" matches, whichever slot it
                                                    // refers to. So toggling one slot re-solves the
                                                    // visibility of buttons tied to every slot.
                                                    if (Screens.Screens[i].Buttons[l].Visible_Base.Contains("PromoButtonEnabled"))
                                                    {
                                                        // Visibility is stored as the lowercase strings
                                                        // "true" or "false", not as a bool.
                                                        Screens.Screens[i].Buttons[l].Visible_Value = SolveXPath_Bool(Screens.Screens[i].Buttons[l].Visible_Base) ? "true" : "false";
                                                    }
                                                    // GTVisible is solved from its own base and written
                                                    // back in the same "true"/"false" form as Visible.
                                                    if (Screens.Screens[i].Buttons[l].GTVisible_Base.Contains("PromoButtonEnabled"))
                                                    {
                                                        // Checking GTVisible_Base separately means a button
                                                        // bound only through GTVisible still gets its
                                                        // visibility refreshed.
                                                        Screens.Screens[i].Buttons[l].GTVisible_Value = SolveXPath_Bool(Screens.Screens[i].Buttons[l].GTVisible_Base) ? "true" : "false";
                                                    }
                                                }
                                                // The picture group covers the button's normal and
                                                // pressed ids plus its child picture boxes, in that
                                                // order.
                                                if (pictureOffsetWasChanged)
                                                {
                                                    // Normal and pressed picture ids are refreshed
                                                    // independently, since a button may bind only one of
                                                    // them to the offset.
                                                    if (Screens.Screens[i].Buttons[l].GTPictureId_Base.Contains("PromoButtonPictureOffset"))
                                                    {
                                                        // The normal picture id is overwritten with the
                                                        // solved value. A throw here leaves the pressed id
                                                        // and the children unrefreshed.
                                                        Screens.Screens[i].Buttons[l].GTPictureId_Value = SolveXPath_Int(Screens.Screens[i].Buttons[l].GTPictureId_Base);
                                                    }
                                                    if (Screens.Screens[i].Buttons[l].GTPressedPictureId_Base.Contains("PromoButtonPictureOffset"))
                                                    {
                                                        // The pressed id is solved from its own base, so it
                                                        // can resolve to a different number than the normal
                                                        // id.
                                                        Screens.Screens[i].Buttons[l].GTPressedPictureId_Value = SolveXPath_Int(Screens.Screens[i].Buttons[l].GTPressedPictureId_Base);
                                                    }

                                                    // Picture boxes and labels nested in a button carry
                                                    // their own HasBatteryPromo flag. They are skipped
                                                    // unless that flag is set, even when the button's
                                                    // own flag is set.
                                                    if (Screens.Screens[i].Buttons[l].PictureBoxes != null)
                                                    {
                                                        // Child picture boxes are visited only when the
                                                        // picture offset changed. A label change or an
                                                        // enable toggle alone never touches them.
                                                        for (int k = 0; k < Screens.Screens[i].Buttons[l].PictureBoxes.Count; k++)
                                                        {
                                                            if (Screens.Screens[i].Buttons[l].PictureBoxes[k].HasBatteryPromo)
                                                            {
                                                                if (Screens.Screens[i].Buttons[l].PictureBoxes[k].GTPictureId_Base.Contains("PromoButtonPictureOffset"))
                                                                {
                                                                    // Like the top-level picture boxes, a nested box has
                                                                    // only its GTPictureId rebound.
                                                                    Screens.Screens[i].Buttons[l].PictureBoxes[k].GTPictureId_Value = SolveXPath_Int(Screens.Screens[i].Buttons[l].PictureBoxes[k].GTPictureId_Base);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // Nested labels are rebound only for a label offset
                                                // change, and they need their own HasBatteryPromo
                                                // flag.
                                                if (labelOffsetWasChanged)
                                                {
                                                    if (Screens.Screens[i].Buttons[l].Labels != null)
                                                    {
                                                        // Counter k indexes the button's labels. l still
                                                        // indexes the button in the enclosing loop.
                                                        for (int k = 0; k < Screens.Screens[i].Buttons[l].Labels.Count; k++)
                                                        {
                                                            if (Screens.Screens[i].Buttons[l].Labels[k].HasBatteryPromo)
                                                            {
                                                                if (Screens.Screens[i].Buttons[l].Labels[k].TextId_Base.Contains("PromoButtonLabelOffset"))
                                                                {
                                                                    // TextId and GTTextId are handled one after the
                                                                    // other, as on top-level labels. Either one can
                                                                    // match without the other.
                                                                    Screens.Screens[i].Buttons[l].Labels[k].TextId_Value = SolveXPath_Int(Screens.Screens[i].Buttons[l].Labels[k].TextId_Base);
                                                                }
                                                                if (Screens.Screens[i].Buttons[l].Labels[k].GTTextId_Base.Contains("PromoButtonLabelOffset"))
                                                                {
                                                                    // This is the last write for a screen button. The
                                                                    // loop then moves to the next button and then the
                                                                    // next screen.
                                                                    Screens.Screens[i].Buttons[l].Labels[k].GTTextId_Value = SolveXPath_Int(Screens.Screens[i].Buttons[l].Labels[k].GTTextId_Base);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The flags are tested again outside the screen block, so keyboards are refreshed
                // even when Screens or its list is null.
                if (pictureOffsetWasChanged || labelOffsetWasChanged || buttonWasEnabled)
                {
                    // Keyboards and containers are walked only through their buttons. Unlike
                    // screens, they have no top-level labels or picture boxes refreshed here.
                    if (SelectionKeyboardTypes != null && SelectionKeyboardTypes.SelectionKeyboardTypes != null)
                    {
                        // Selection keyboard types are walked in list order, after every screen
                        // has been processed.
                        for (int s = 0; s < SelectionKeyboardTypes.SelectionKeyboardTypes.Count; s++)
                        {
                            // Keyboard types have no Previewable check, unlike screens. The
                            // type-level HasBatteryPromo flag and a non-null Buttons list are the
                            // only gates before the per-button checks.
                            if (SelectionKeyboardTypes.SelectionKeyboardTypes[s].HasBatteryPromo && 
                                SelectionKeyboardTypes.SelectionKeyboardTypes[s].Buttons != null)
                            {
                                // Only buttons are walked. Any other child of a keyboard type is
                                // not refreshed here.
                                for (int l = 0; l < SelectionKeyboardTypes.SelectionKeyboardTypes[s].Buttons.Count; l++)
                                {
                                    // As on screens, a keyboard type flagged for promos can still
                                    // hold unflagged buttons, and those are skipped.
                                    if (SelectionKeyboardTypes.SelectionKeyboardTypes[s].Buttons[l].HasBatteryPromo)
                                    {
                                        // Visibility fields are rebound only for an enable toggle,
                                        // either way.
                                        if (buttonWasEnabled)
                                        {
                                            if (SelectionKeyboardTypes.SelectionKeyboardTypes[s].Buttons[l].Visible_Base.Contains("PromoButtonEnabled"))
                                            {
                                                // Keyboard buttons store visibility as the same
                                                // lowercase strings as screen buttons.
                                                SelectionKeyboardTypes.SelectionKeyboardTypes[s].Buttons[l].Visible_Value = SolveXPath_Bool(SelectionKeyboardTypes.SelectionKeyboardTypes[s].Buttons[l].Visible_Base) ? "true" : "false";
                                            }
                                            if (SelectionKeyboardTypes.SelectionKeyboardTypes[s].Buttons[l].GTVisible_Base.Contains("PromoButtonEnabled"))
                                            {
                                                // Solved separately from Visible, so a keyboard
                                                // button bound only through GTVisible is still
                                                // covered.
                                                SelectionKeyboardTypes.SelectionKeyboardTypes[s].Buttons[l].GTVisible_Value = SolveXPath_Bool(SelectionKeyboardTypes.SelectionKeyboardTypes[s].Buttons[l].GTVisible_Base) ? "true" : "false";
                                            }
                                        }
                                        // The picture refresh on a keyboard button matches the
                                        // screen-button case: normal id, pressed id, then child
                                        // picture boxes.
                                        if (pictureOffsetWasChanged)
                                        {
                                            if (SelectionKeyboardTypes.SelectionKeyboardTypes[s].Buttons[l].GTPictureId_Base.Contains("PromoButtonPictureOffset"))
                                            {
                                                // A null GTPictureId_Base throws on Contains. That
                                                // ends the whole update, and the parameter keyboards
                                                // and containers are then left unrefreshed.
                                                SelectionKeyboardTypes.SelectionKeyboardTypes[s].Buttons[l].GTPictureId_Value = SolveXPath_Int(SelectionKeyboardTypes.SelectionKeyboardTypes[s].Buttons[l].GTPictureId_Base);
                                            }
                                            if (SelectionKeyboardTypes.SelectionKeyboardTypes[s].Buttons[l].GTPressedPictureId_Base.Contains("PromoButtonPictureOffset"))
                                            {
                                                SelectionKeyboardTypes.SelectionKeyboardTypes[s].Buttons[l].GTPressedPictureId_Value = SolveXPath_Int(SelectionKeyboardTypes.SelectionKeyboardTypes[s].Buttons[l].GTPressedPictureId_Base);
                                            }
                                            // A null child picture-box list skips only the
                                            // children. The button's own ids above are already
                                            // updated.
                                            if (SelectionKeyboardTypes.SelectionKeyboardTypes[s].Buttons[l].PictureBoxes != null)
                                            {
                                                for (int k = 0; k < SelectionKeyboardTypes.SelectionKeyboardTypes[s].Buttons[l].PictureBoxes.Count; k++)
                                                {
                                                    if (SelectionKeyboardTypes.SelectionKeyboardTypes[s].Buttons[l].PictureBoxes[k].HasBatteryPromo)
                                                    {
                                                        // Child boxes need both their own flag and a base
                                                        // that names the picture offset.
                                                        if (SelectionKeyboardTypes.SelectionKeyboardTypes[s].Buttons[l].PictureBoxes[k].GTPictureId_Base.Contains("PromoButtonPictureOffset"))
                                                        {
                                                            SelectionKeyboardTypes.SelectionKeyboardTypes[s].Buttons[l].PictureBoxes[k].GTPictureId_Value = SolveXPath_Int(SelectionKeyboardTypes.SelectionKeyboardTypes[s].Buttons[l].PictureBoxes[k].GTPictureId_Base);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // Keyboard labels are reached only through buttons and
                                        // only for a label offset change.
                                        if (labelOffsetWasChanged)
                                        {
                                            if (SelectionKeyboardTypes.SelectionKeyboardTypes[s].Buttons[l].Labels != null)
                                            {
                                                for (int k = 0; k < SelectionKeyboardTypes.SelectionKeyboardTypes[s].Buttons[l].Labels.Count; k++)
                                                {
                                                    if (SelectionKeyboardTypes.SelectionKeyboardTypes[s].Buttons[l].Labels[k].HasBatteryPromo)
                                                    {
                                                        // Because the substring test ignores the slot index,
                                                        // a change to any slot rebinds every matching label.
                                                        if (SelectionKeyboardTypes.SelectionKeyboardTypes[s].Buttons[l].Labels[k].TextId_Base.Contains("PromoButtonLabelOffset"))
                                                        {
                                                            SelectionKeyboardTypes.SelectionKeyboardTypes[s].Buttons[l].Labels[k].TextId_Value = SolveXPath_Int(SelectionKeyboardTypes.SelectionKeyboardTypes[s].Buttons[l].Labels[k].TextId_Base);
                                                        }
                                                        if (SelectionKeyboardTypes.SelectionKeyboardTypes[s].Buttons[l].Labels[k].GTTextId_Base.Contains("PromoButtonLabelOffset"))
                                                        {
                                                            // This finishes one selection keyboard button. The
                                                            // loops move on to the next button and then the next
                                                            // keyboard type.
                                                            SelectionKeyboardTypes.SelectionKeyboardTypes[s].Buttons[l].Labels[k].GTTextId_Value = SolveXPath_Int(SelectionKeyboardTypes.SelectionKeyboardTypes[s].Buttons[l].Labels[k].GTTextId_Base);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The parameter keyboard block is gated by the same three flags and does not
                // depend on the blocks before it.
                if (pictureOffsetWasChanged || labelOffsetWasChanged || buttonWasEnabled)
                {
                    // A null wrapper or inner list skips only this kind of keyboard. Containers
                    // are still processed.
                    if (ParameterKeyboardTypes != null && ParameterKeyboardTypes.ParameterKeyboardTypes != null)
                    {
                        for (int s = 0; s < ParameterKeyboardTypes.ParameterKeyboardTypes.Count; s++)
                        {
                            // Parameter keyboards follow the same gates and per-button rules as
                            // selection keyboards.
                            if (ParameterKeyboardTypes.ParameterKeyboardTypes[s].HasBatteryPromo &&
                                ParameterKeyboardTypes.ParameterKeyboardTypes[s].Buttons != null)
                            {
                                // Buttons are again the only children walked for a parameter
                                // keyboard type.
                                for (int l = 0; l < ParameterKeyboardTypes.ParameterKeyboardTypes[s].Buttons.Count; l++)
                                {
                                    // The per-button flag is required here as well, even when the
                                    // keyboard type itself is flagged.
                                    if (ParameterKeyboardTypes.ParameterKeyboardTypes[s].Buttons[l].HasBatteryPromo)
                                    {
                                        // Visibility is rebound only on an enable toggle, exactly
                                        // as for selection keyboards.
                                        if (buttonWasEnabled)
                                        {
                                            if (ParameterKeyboardTypes.ParameterKeyboardTypes[s].Buttons[l].Visible_Base.Contains("PromoButtonEnabled"))
                                            {
                                                // The solved boolean is stored as the string "true"
                                                // or "false".
                                                ParameterKeyboardTypes.ParameterKeyboardTypes[s].Buttons[l].Visible_Value = SolveXPath_Bool(ParameterKeyboardTypes.ParameterKeyboardTypes[s].Buttons[l].Visible_Base) ? "true" : "false";
                                            }
                                            if (ParameterKeyboardTypes.ParameterKeyboardTypes[s].Buttons[l].GTVisible_Base.Contains("PromoButtonEnabled"))
                                            {
                                                ParameterKeyboardTypes.ParameterKeyboardTypes[s].Buttons[l].GTVisible_Value = SolveXPath_Bool(ParameterKeyboardTypes.ParameterKeyboardTypes[s].Buttons[l].GTVisible_Base) ? "true" : "false";
                                            }
                                        }
                                        // Picture ids and child boxes are rebound only when the
                                        // picture offset changed.
                                        if (pictureOffsetWasChanged)
                                        {
                                            if (ParameterKeyboardTypes.ParameterKeyboardTypes[s].Buttons[l].GTPictureId_Base.Contains("PromoButtonPictureOffset"))
                                            {
                                                // The normal and pressed ids each need their own
                                                // base to name the picture offset.
                                                ParameterKeyboardTypes.ParameterKeyboardTypes[s].Buttons[l].GTPictureId_Value = SolveXPath_Int(ParameterKeyboardTypes.ParameterKeyboardTypes[s].Buttons[l].GTPictureId_Base);
                                            }
                                            if (ParameterKeyboardTypes.ParameterKeyboardTypes[s].Buttons[l].GTPressedPictureId_Base.Contains("PromoButtonPictureOffset"))
                                            {
                                                ParameterKeyboardTypes.ParameterKeyboardTypes[s].Buttons[l].GTPressedPictureId_Value = SolveXPath_Int(ParameterKeyboardTypes.ParameterKeyboardTypes[s].Buttons[l].GTPressedPictureId_Base);
                                            }
                                            // Child picture boxes follow the same two-level flag
                                            // rule as elsewhere.
                                            if (ParameterKeyboardTypes.ParameterKeyboardTypes[s].Buttons[l].PictureBoxes != null)
                                            {
                                                for (int k = 0; k < ParameterKeyboardTypes.ParameterKeyboardTypes[s].Buttons[l].PictureBoxes.Count; k++)
                                                {
                                                    if (ParameterKeyboardTypes.ParameterKeyboardTypes[s].Buttons[l].PictureBoxes[k].HasBatteryPromo)
                                                    {
                                                        if (ParameterKeyboardTypes.ParameterKeyboardTypes[s].Buttons[l].PictureBoxes[k].GTPictureId_Base.Contains("PromoButtonPictureOffset"))
                                                        {
                                                            // Only GTPictureId is rebound on nested boxes.
                                                            ParameterKeyboardTypes.ParameterKeyboardTypes[s].Buttons[l].PictureBoxes[k].GTPictureId_Value = SolveXPath_Int(ParameterKeyboardTypes.ParameterKeyboardTypes[s].Buttons[l].PictureBoxes[k].GTPictureId_Base);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // Label text ids are rebound only when the label offset
                                        // changed.
                                        if (labelOffsetWasChanged)
                                        {
                                            if (ParameterKeyboardTypes.ParameterKeyboardTypes[s].Buttons[l].Labels != null)
                                            {
                                                for (int k = 0; k < ParameterKeyboardTypes.ParameterKeyboardTypes[s].Buttons[l].Labels.Count; k++)
                                                {
                                                    if (ParameterKeyboardTypes.ParameterKeyboardTypes[s].Buttons[l].Labels[k].HasBatteryPromo)
                                                    {
                                                        // TextId and GTTextId are checked independently, so
                                                        // a label bound through only one of them is still
                                                        // refreshed.
                                                        if (ParameterKeyboardTypes.ParameterKeyboardTypes[s].Buttons[l].Labels[k].TextId_Base.Contains("PromoButtonLabelOffset"))
                                                        {
                                                            ParameterKeyboardTypes.ParameterKeyboardTypes[s].Buttons[l].Labels[k].TextId_Value = SolveXPath_Int(ParameterKeyboardTypes.ParameterKeyboardTypes[s].Buttons[l].Labels[k].TextId_Base);
                                                        }
                                                        if (ParameterKeyboardTypes.ParameterKeyboardTypes[s].Buttons[l].Labels[k].GTTextId_Base.Contains("PromoButtonLabelOffset"))
                                                        {
                                                            // This finishes one parameter keyboard button.
                                                            ParameterKeyboardTypes.ParameterKeyboardTypes[s].Buttons[l].Labels[k].GTTextId_Value = SolveXPath_Int(ParameterKeyboardTypes.ParameterKeyboardTypes[s].Buttons[l].Labels[k].GTTextId_Base);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Containers are the last group refreshed, and only when at least one flag is set.
                if (pictureOffsetWasChanged || labelOffsetWasChanged || buttonWasEnabled)
                {
                    // A null wrapper or inner list skips the container walk. The save below is
                    // still attempted.
                    if (ContainerTypes != null && ContainerTypes.ContainerTypes != null)
                    {
                        for (int s = 0; s < ContainerTypes.ContainerTypes.Count; s++)
                        {
                            // Container types without HasBatteryPromo are skipped entirely,
                            // whatever flags their buttons carry.
                            if (ContainerTypes.ContainerTypes[s].HasBatteryPromo &&
                                ContainerTypes.ContainerTypes[s].Buttons != null)
                            {
                                // Container buttons are the only children walked.
                                for (int l = 0; l < ContainerTypes.ContainerTypes[s].Buttons.Count; l++)
                                {
                                    // An unflagged button inside a flagged container is skipped,
                                    // along with its nested boxes and labels.
                                    if (ContainerTypes.ContainerTypes[s].Buttons[l].HasBatteryPromo)
                                    {
                                        // Visibility is rebound on an enable toggle in either
                                        // direction.
                                        if (buttonWasEnabled)
                                        {
                                            if (ContainerTypes.ContainerTypes[s].Buttons[l].Visible_Base.Contains("PromoButtonEnabled"))
                                            {
                                                // The same string form is used as for screen and
                                                // keyboard buttons.
                                                ContainerTypes.ContainerTypes[s].Buttons[l].Visible_Value = SolveXPath_Bool(ContainerTypes.ContainerTypes[s].Buttons[l].Visible_Base) ? "true" : "false";
                                            }
                                            if (ContainerTypes.ContainerTypes[s].Buttons[l].GTVisible_Base.Contains("PromoButtonEnabled"))
                                            {
                                                ContainerTypes.ContainerTypes[s].Buttons[l].GTVisible_Value = SolveXPath_Bool(ContainerTypes.ContainerTypes[s].Buttons[l].GTVisible_Base) ? "true" : "false";
                                            }
                                        }
                                        // The picture group covers the normal id, the pressed id,
                                        // then child picture boxes.
                                        if (pictureOffsetWasChanged)
                                        {
                                            if (ContainerTypes.ContainerTypes[s].Buttons[l].GTPictureId_Base.Contains("PromoButtonPictureOffset"))
                                            {
                                                // A throw from SolveXPath_Int or from a null base
                                                // here ends the update, and the save is skipped.
                                                ContainerTypes.ContainerTypes[s].Buttons[l].GTPictureId_Value = SolveXPath_Int(ContainerTypes.ContainerTypes[s].Buttons[l].GTPictureId_Base);
                                            }
                                            if (ContainerTypes.ContainerTypes[s].Buttons[l].GTPressedPictureId_Base.Contains("PromoButtonPictureOffset"))
                                            {
                                                // The pressed picture id is solved from its own base
                                                // expression.
                                                ContainerTypes.ContainerTypes[s].Buttons[l].GTPressedPictureId_Value = SolveXPath_Int(ContainerTypes.ContainerTypes[s].Buttons[l].GTPressedPictureId_Base);
                                            }
                                            if (ContainerTypes.ContainerTypes[s].Buttons[l].PictureBoxes != null)
                                            {
                                                // Each child box is checked for its own flag before
                                                // its base is examined.
                                                for (int k = 0; k < ContainerTypes.ContainerTypes[s].Buttons[l].PictureBoxes.Count; k++)
                                                {
                                                    if (ContainerTypes.ContainerTypes[s].Buttons[l].PictureBoxes[k].HasBatteryPromo)
                                                    {
                                                        if (ContainerTypes.ContainerTypes[s].Buttons[l].PictureBoxes[k].GTPictureId_Base.Contains("PromoButtonPictureOffset"))
                                                        {
                                                            // Only the child's GTPictureId is rebound.
                                                            ContainerTypes.ContainerTypes[s].Buttons[l].PictureBoxes[k].GTPictureId_Value = SolveXPath_Int(ContainerTypes.ContainerTypes[s].Buttons[l].PictureBoxes[k].GTPictureId_Base);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // Container labels are rebound only for a label offset
                                        // change.
                                        if (labelOffsetWasChanged)
                                        {
                                            if (ContainerTypes.ContainerTypes[s].Buttons[l].Labels != null)
                                            {
                                                for (int k = 0; k < ContainerTypes.ContainerTypes[s].Buttons[l].Labels.Count; k++)
                                                {
                                                    // A child label's own flag is required, whatever the
                                                    // flags on the button and container are.
                                                    if (ContainerTypes.ContainerTypes[s].Buttons[l].Labels[k].HasBatteryPromo)
                                                    {
                                                        if (ContainerTypes.ContainerTypes[s].Buttons[l].Labels[k].TextId_Base.Contains("PromoButtonLabelOffset"))
                                                        {
                                                            // The TextId refresh is independent of the GTTextId
                                                            // refresh that follows.
                                                            ContainerTypes.ContainerTypes[s].Buttons[l].Labels[k].TextId_Value = SolveXPath_Int(ContainerTypes.ContainerTypes[s].Buttons[l].Labels[k].TextId_Base);
                                                        }
                                                        if (ContainerTypes.ContainerTypes[s].Buttons[l].Labels[k].GTTextId_Base.Contains("PromoButtonLabelOffset"))
                                                        {
                                                            // This is the last refresh write before the optional
                                                            // save.
                                                            ContainerTypes.ContainerTypes[s].Buttons[l].Labels[k].GTTextId_Value = SolveXPath_Int(ContainerTypes.ContainerTypes[s].Buttons[l].Labels[k].GTTextId_Base);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The save result replaces ret. If the save fails, that failure is reported, while
                // the in-memory values and refreshed fields stay changed.
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // ret still holds its initial Ok at this point, so pSaveOnFile alone decides
                    // whether the save runs.
                    if (pSaveOnFile)
                    {
                        // The save happens after all in-memory refreshes, so whatever is written
                        // reflects the updated lists.
                        ret = SaveGlobalsOnFile(true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is turned into a return code rather than rethrown. Values written
                // before the throw are kept.
                ret = GigaTouchGlobal.WriteException(ex);
            }
            // The result is Ok, the save's code, or the code WriteException returns when something
            // threw.
            return ret;
        }

        //------------------------------------------------------------------------------------------------
        // GetBatteryPromoInfo
        //------------------------------------------------------------------------------------------------
        public GigaTouchGlobal.RetCodes GetBatteryPromoInfo(int pButtonId, out int pIndex, out int pPictureBase, out int pDisabledPictureBase, out int pPictureOffset, out int pPictureNumebr, 
            out int pTextBase, out int pTextOffset, out int pTextNumber, out bool pEnabled)
        {
            // Looks up a battery promo button by id. The picture base, disabled base and both set
            // lengths are always filled from the globals. Index and both offsets stay -1, and
            // pEnabled stays false, when the id is -1 or is not found.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            // -1 marks "not found" and stays in place unless a matching id is seen.
            pIndex = -1;
            // pEnabled defaults to false, so an unknown id reads the same as a disabled button.
            pEnabled = false;
            // The picture base does not depend on pButtonId. Callers get it even for an id of -1.
            pPictureBase = BatteryPromoButtonPictureSetMin;
            // The disabled picture base is copied from BatteryPromoButtonPictureSetMinDisabili,
            // also whatever the id.
            pDisabledPictureBase = BatteryPromoButtonPictureSetMinDisabili;
            pPictureOffset = -1;
            // The picture set length is reported in pPictureNumebr, the same for every id.
            pPictureNumebr = BatteryPromoButtonPictureSetLength;
            // The label base and label set length below are also filled regardless of the id.
            pTextBase = BatteryPromoButtonLabelSetMin ;
            // Like the picture offset, the text offset stays -1 unless a match is found.
            pTextOffset = -1;
            pTextNumber = BatteryPromoButtonLabelSetLength;
            try
            {
                // An id of -1 skips the search and returns Ok with the defaults. An id that is not
                // found also returns Ok, so callers must test pIndex rather than the return code.
                if (pButtonId != -1)
                {
                    // The first matching slot wins, so a duplicated id always reports the lowest
                    // index. If BatteryPromoButtonNum exceeds the length of a list, the exception
                    // becomes a return code. The outputs then keep whatever was assigned before
                    // the throw.
                    for(int i = 0; i < BatteryPromoButtonNum;i++)
                    {
                        // Ids are read from batteryPromoButtonIds. The loop bound is
                        // BatteryPromoButtonNum, not the list's Count.
                        if (batteryPromoButtonIds[i] == pButtonId)
                        {
                            // Worked case: with ids {5, 9, 9} and a pButtonId of 9, the match is
                            // slot 1 and the loop stops there.
                            pIndex = i;
                            // The enabled flag is read from the same list that
                            // UpdateBatteryPromoOffsets writes to.
                            pEnabled = BatteryPromoButtonEnabled[i];
                            // The picture offset is read through batteryPromoButtonPictureOffset.
                            pPictureOffset = batteryPromoButtonPictureOffset[i];
                            // The text offset is read from BatteryPromoButtonLabelOffset at the
                            // same index.
                            pTextOffset = BatteryPromoButtonLabelOffset[i];
                            // Without the break, a later duplicate id would overwrite the outputs
                            // with a higher index.
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Outputs set before a throw keep their values. For example, if the label list is
                // too short, pIndex, pEnabled and pPictureOffset hold the match while pTextOffset
                // stays -1.
                ret = GigaTouchGlobal.WriteException(ex);
            }
            // The result is Ok unless an exception was caught.
            return ret;
        }

        /// <summary>
        /// Returns -1 when no playlist XML is loaded; otherwise it returns whatever playlistsXml
        /// reports for the type.
        /// </summary>
        public int GetPlaylistIndex (editorPlaylists.PlaylistType pType)
		{
			// -1 is the shared "no playlist" value. Callers in this class test it with != -1 or >=
			// 0.
			int ret = -1;
			if (playlistsXml !=null )
			{
				// Whatever playlistsXml reports, including any negative value, is passed on
				// unchanged.
				ret =  playlistsXml.GetPlaylistIndex (pType);
			}
			
			return ret;
		}
		
		
		/// <summary>
		/// Returns null when no playlist XML is loaded.
		/// </summary>
		public XmlPlaylists_Playlist GetPlaylist (editorPlaylists.PlaylistType pType)
		{
			if (playlistsXml !=null )
			{
				// The lookup is forwarded to playlistsXml. A null from there is also passed
				// straight through.
				return  playlistsXml.GetPlaylist (pType);
			}
			
			// Callers must treat null as "no playlist loaded".
			return null;
		}
		
		/// <summary>
		/// Unlike GetPlaylistIndex, this has no null check and throws NullReferenceException when
		/// playlistsXml is null.
		/// </summary>
		public bool GetPlaylistEdited (editorPlaylists.PlaylistType pType)
		{
			// There is no fallback value; a missing XML ends in an exception for the caller.
			return playlistsXml.GetPlaylistEdited (pType);
		}
		
		/// <summary>
		/// Concatenates each playlist's list in playlist order, so a file reported by two playlists
		/// appears twice. Returns an empty list, never null, when nothing is loaded.
		/// </summary>
		public List<string> GetUnusedPlaylistsFiles (string pRepositoryPath, string pUnpackedPath)
		{
			// A new list is built on each call, so the caller can change it freely.
			List<string> retList = new List<string> ();
			// All three levels must be non-null. If any one is null, the method returns the empty
			// list.
			if (playlistsXml != null && playlistsXml.Playlists!=null &&playlistsXml.Playlists.Playlists !=null)
			{
				for ( int i = 0; i < playlistsXml.Playlists.Playlists.Count; i++)
				{
					// Both root paths are passed to each playlist, which reports its own unused
					// files.
					retList.AddRange (playlistsXml.Playlists.Playlists[i].GetUnusedPlaylistsFiles(pRepositoryPath, pUnpackedPath));
				}
			}
			// When no playlist reports anything, the list is empty rather than null.
			return retList;
		}
		
		/// <summary>
		/// Returns an empty list, never null, when nothing is loaded.
		/// </summary>
		public List<string> GetUndefinedPlaylistsFiles (string pRepositoryPath, string pUnpackedPath)
		{
			List<string> retList = new List<string> ();
			// Uses the same three-level null guard as GetUnusedPlaylistsFiles.
			if (playlistsXml != null && playlistsXml.Playlists!=null &&playlistsXml.Playlists.Playlists !=null)
			{
				for ( int i = 0; i < playlistsXml.Playlists.Playlists.Count; i++)
				{
					// Each playlist's file definitions are appended in playlist order, and
					// duplicates are kept.
					retList.AddRange (playlistsXml.Playlists.Playlists[i].GetUnusedPlaylistsFileDefinitions());
				}
			}
			// Like the unused-files list, this is empty rather than null when nothing is found.
			return retList;
		}
		
		/// <summary>
		/// This getter and the ones below delegate straight to playlistsXml with no null check, so
		/// they require playlist XML to be loaded.
		/// </summary>
		public int GetPlaylistScreenId(editorPlaylists.PlaylistType pType)
		{
			return playlistsXml.GetPlaylistScreenId (pType);
		}
		
		public int GetPlaylistPictureBoxId (editorPlaylists.PlaylistType pType)
		{
			// Same unguarded delegation as the screen id getter.
			return playlistsXml.GetPlaylistPictureBoxId (pType);
		}
		
		public int GetPlaylistAnimationBoxId (editorPlaylists.PlaylistType pType)
		{
			// Forwarded as is. A null playlistsXml throws.
			return playlistsXml.GetPlaylistAnimationBoxId (pType);
		}
		
		public int GetPlaylistIdMin (editorPlaylists.PlaylistType pType)
		{
			// The lower id bound comes straight from the XML for the type.
			return playlistsXml.GetPlaylistIdMin (pType);
		}
		
		public int GetPlaylistIdMax (editorPlaylists.PlaylistType pType)
		{
			// The upper id bound is forwarded in the same way. This method does not check it
			// against the minimum.
			return playlistsXml.GetPlaylistIdMax (pType);
		}
		
		public int GetPlaylistLanguageStepContentOffset(editorPlaylists.PlaylistType pType)
		{
			// Forwarded with no null check.
			return playlistsXml.GetPlaylistLanguageStepContentOffset(pType);
		}

        public int GetPlaylistTimeLimit(editorPlaylists.PlaylistType pType)
        {
            // The time limit is returned as an int straight from the XML, with no conversion.
            return playlistsXml.GetPlaylistTimeLimit(pType);
        }
		/// <summary>
		/// In StandardXML mode, the Direct playlist's location comes from Playlist4Path converted
		/// to a Windows path, not from the playlist XML. Every other case uses the XML entry. The
		/// parts are joined with a plain backslash and no normalization, e.g. "C:\Repo" and
		/// "media\direct" give "C:\Repo\media\direct".
		/// </summary>
		public string GetPlaylistPath_Repository(editorPlaylists.PlaylistType pType)
		{
            // The empty initial value is always replaced by one of the two branches.
            string retPath = "";
            // Both conditions must hold. Direct in any other mode, or any other type in
            // StandardXML mode, takes the XML branch.
            if ((PlaylistManagementMode == GigaTouchGlobal.PlaylistManagementMode.StandardXML)&&(pType == editorPlaylists.PlaylistType.Direct))
            {
                // If RepositoryPath already ends in a backslash, the separator doubles. For
                // example, "C:\Repo\" and "media" give "C:\Repo\\media".
                retPath = RepositoryPath + "\\" + PathManager.GetWindowsDestination(Playlist4Path);
            }
            else
            {
                // This branch reads the PlaylistsXml property rather than the playlistsXml field.
                retPath = RepositoryPath + "\\" + PlaylistsXml.GetPlaylistPath_Repository(pType);
            }
            return retPath;  
		}
		
		/// <summary>
		/// Same mode rule as GetPlaylistPath_Repository, but rooted at UnpackedPath.
		/// </summary>
		public string GetPlaylistPath_Unpacked(editorPlaylists.PlaylistType pType)
		{
            string retPath = "";
            // Same two-condition test as the repository path.
            if ((PlaylistManagementMode == GigaTouchGlobal.PlaylistManagementMode.StandardXML) && (pType == editorPlaylists.PlaylistType.Direct))
            {
                // Only the root differs from GetPlaylistPath_Repository. Playlist4Path goes
                // through the same conversion.
                retPath = UnpackedPath + "\\" + PathManager.GetWindowsDestination(Playlist4Path);
            }
            else
            {
                // The unpacked-relative entry is read from the XML and gets no conversion here.
                retPath = UnpackedPath + "\\" + PlaylistsXml.GetPlaylistPath_Unpacked(pType);
            }
            return retPath;
		}

        /// <summary>
        /// Same mode rule, but the Linux path is returned as is, with no root prefix and no
        /// conversion.
        /// </summary>
        public string GetPlaylistPath_Linux(editorPlaylists.PlaylistType pType)
        {
            string retPath = "";
            // Same two-condition test as the other path getters.
            if ((PlaylistManagementMode == GigaTouchGlobal.PlaylistManagementMode.StandardXML) && (pType == editorPlaylists.PlaylistType.Direct))
            {
                // Playlist4Path is returned unconverted, which is also the input the other getters
                // convert.
                retPath = Playlist4Path;
            }
            else
            {
                // The XML's Linux path is returned as is.
                retPath = PlaylistsXml.GetPlaylistPath_Linux(pType);
            }
            return retPath;
        }
		
		public bool GetPlaylistStepsReadOnly(editorPlaylists.PlaylistType pType)
		{
			// Forwarded with no null check.
			return playlistsXml.GetPlaylistStepsReadOnly(pType);
		}

        /// <summary>
        /// Returns null, not an empty list, when the playlist type has no index, which includes the
        /// case where no XML is loaded. The Direct playlist takes its id range from SelectionSteps
        /// and every other type from Steps. A null step section throws NullReferenceException here.
        /// </summary>
        public List<XmlPlaylists_Media> GetPlaylistMediaDefinitions(editorPlaylists.PlaylistType pType, bool pAllowVideos, bool pAllowPictures)
        {
            // Null, not an empty list, is the "no playlist" result, so callers must check for it.
            List<XmlPlaylists_Media> retMedias = null;
            int playlistIndex = -1;
            // Going through GetPlaylistIndex means a null playlistsXml gives -1 and skips the
            // branch.
            playlistIndex = GetPlaylistIndex(pType);
            if (playlistIndex != -1)
            {
                // Direct takes its id range from SelectionSteps. Every other type uses Steps.
                if(pType == editorPlaylists.PlaylistType.Direct)
                    retMedias =playlistsXml.Playlists.Playlists[playlistIndex].GetMediaDefinitions(playlistsXml.Playlists.Playlists[playlistIndex].SelectionSteps.IdMin, playlistsXml.Playlists.Playlists[playlistIndex].SelectionSteps.IdMax, pAllowVideos, pAllowPictures);
                else
                    retMedias =playlistsXml.Playlists.Playlists[playlistIndex].GetMediaDefinitions(playlistsXml.Playlists.Playlists[playlistIndex].Steps.IdMin, playlistsXml.Playlists.Playlists[playlistIndex].Steps.IdMax, pAllowVideos, pAllowPictures);
            }
            // The result is null when the playlist type has no index, otherwise whatever
            // GetMediaDefinitions returns.
            return retMedias;
        }

        /// <summary>
        /// Enum name plus a suffix, e.g. Direct gives "DirectPlaylist". A value that is not a
        /// defined enum member gives its number instead, e.g. "7Playlist".
        /// </summary>
        public string GetPlaylistStandardGroup(editorPlaylists.PlaylistType pType)
        {
            // ToString gives the member name, so renaming an enum member changes the group string.
            return pType.ToString() + "Playlist";
        }
        public bool GetPlaylistSelectionStepsReadOnly(editorPlaylists.PlaylistType pType)
        {
            // Forwarded with no null check.
            return playlistsXml.GetPlaylistSelectionStepsReadOnly(pType);
        }
		/// <summary>
		/// False when the playlist is missing, its Steps section or step list is null, or the list
		/// is empty.
		/// </summary>
		public bool PlaylistHasSteps (editorPlaylists.PlaylistType pType)
		{
			// GetPlaylistIndex returns -1 when playlistsXml is null, so an index of 0 or more
			// means the XML was loaded.
			int index = GetPlaylistIndex (pType);
			bool hasSteps = false;
			// The && order keeps Steps.Steps from being read when Steps is null.
			if (index >= 0 && playlistsXml.Playlists.Playlists [index].Steps != null && playlistsXml.Playlists.Playlists [index].Steps.Steps != null)
			{
				// A list that exists but is empty reports false.
				hasSteps = playlistsXml.Playlists.Playlists [index].Steps.Steps.Count > 0;
			}
			
			// False is the default for every failed check.
			return hasSteps;
		}
		
		/// <summary>
		/// Same rules as PlaylistHasSteps, applied to SelectionSteps.
		/// </summary>
		public bool PlaylistHasSelectionSteps (editorPlaylists.PlaylistType pType)
		{
			int index = GetPlaylistIndex (pType);
			// This is the same index lookup as in PlaylistHasSteps.
			bool hasSelectionSteps = false;
			// Checking SelectionSteps before SelectionSteps.Steps avoids reading through a null
			// section.
			if (
				index >= 0 &&
				playlistsXml.Playlists.Playlists [index].SelectionSteps != null &&
				playlistsXml.Playlists.Playlists [index].SelectionSteps.Steps != null)
			{
				// Any count above zero makes this true.
				hasSelectionSteps = playlistsXml.Playlists.Playlists [index].SelectionSteps.Steps.Count > 0;
			}
			
			return hasSelectionSteps;
		}
		
		/// <summary>
		/// False when the playlist type has no index.
		/// </summary>
		public bool PlaylistHasLocks (editorPlaylists.PlaylistType pType)
		{
			bool hasLocks = false;
			int playlistIndex = -1;
			// An index of -1, which includes the case with no XML loaded, leaves hasLocks false.
			playlistIndex = GetPlaylistIndex (pType);
			if (playlistIndex != -1)
			{
				// The lock flag is read from the playlist object without further checks.
				hasLocks = playlistsXml.Playlists.Playlists[playlistIndex].HasLocks;
			}
			return hasLocks;
		}
		
		public bool PlaylistsHaveLocks ()
		{
			// This reads the XML-wide lock flag, not a per-playlist one. A null playlistsXml
			// throws.
			return playlistsXml.HasLocks;
		}
		
		/// <summary>
		/// With no playlist XML loaded, there is nothing to mark, so Ok is returned.
		/// </summary>
		public GigaTouchGlobal.RetCodes SetPlaylistEdited(editorPlaylists.PlaylistType pType, bool pValue)
		{
			// The null guard makes this call a no-op when nothing is loaded.
			if (playlistsXml == null)
			{
				return GigaTouchGlobal.RetCodes.Ok;
			}
			// The result from playlistsXml is passed on unchanged.
			return playlistsXml.SetPlaylistEdited(pType, pValue);
		}
		
		/// <summary>
		/// Acts only when the XML status is Ready; otherwise it returns Ok without touching
		/// anything. It stops at the first playlist that fails and returns that code. Playlists
		/// before the failure keep the new paths, and those after it keep the old ones.
		/// </summary>
		public GigaTouchGlobal.RetCodes SetPlaylistFileSystemInfo (string pReporitoryPath, string pUnpackedPath)
		{
			// Ok is also what comes back when the status is not Ready or the list is empty.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				// All four conditions must hold. A status other than Ready skips every playlist.
				if (playlistsXml != null && playlistsXml.Status == GigaTouchGlobal.XmlStatus.Ready && playlistsXml.Playlists != null && playlistsXml.Playlists.Playlists != null)
				{
					for (int i = 0; i < playlistsXml.Playlists.Playlists.Count; i++)
					{
						// ret is overwritten on each pass, so after a full run it holds the last
						// playlist's Ok.
						ret = playlistsXml.Playlists.Playlists [i].SetPlaylistFileSystemInfo (pReporitoryPath, pUnpackedPath);
						if (ret != GigaTouchGlobal.RetCodes.Ok)
						{
							// Breaking here leaves the later playlists untouched.
							break;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// An exception is turned into a return code, and playlists updated before it keep
				// their new paths.
				ret = GigaTouchGlobal.WriteException(ex);
			}
			return ret;
		}
        /// <summary>
        /// Only StandardXML has an effect here: it marks every playlist's language steps read-only.
        /// Other modes leave the playlists untouched and return Ok. Like SetPlaylistFileSystemInfo,
        /// it stops at the first failing playlist and returns that code.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetPlaylistManagementMode(GigaTouchGlobal.PlaylistManagementMode pMode)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // Uses the same four-part guard as SetPlaylistFileSystemInfo.
                if (playlistsXml != null && playlistsXml.Status == GigaTouchGlobal.XmlStatus.Ready && playlistsXml.Playlists != null && playlistsXml.Playlists.Playlists != null)
                {
                    for (int i = 0; i < playlistsXml.Playlists.Playlists.Count; i++)
                    {
                        // The mode is tested inside the loop. In any other mode the loop runs but
                        // changes nothing.
                        if (pMode == GigaTouchGlobal.PlaylistManagementMode.StandardXML)
                        {
                            // This method only ever passes true. No call here clears the read-only
                            // mark.
                            ret = playlistsXml.Playlists.Playlists[i].SetLanguegeStepsReadOnly (true);
                        }
                        // In any other mode, ret is never reassigned, so this check cannot stop
                        // the loop.
                        if (ret != GigaTouchGlobal.RetCodes.Ok)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A throw partway through leaves the earlier playlists marked read-only.
                ret = GigaTouchGlobal.WriteException(ex);
            }
            return ret;
        }
	}
}
