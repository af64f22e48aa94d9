/*
 * Finds, replaces and reads button and progress-bar definitions held in the MMI's screens and its
 * keyboard and container layouts. Button lookups start from a StateMachineObjectDefinition and
 * dispatch on its keyboard type to a screen, parameter keyboard, container or selection keyboard.
 * Progress bars are looked up on screens only, falling back to sub-screen switches and cases.
 * Within a collection, items are first filtered by Id and, when several share that Id, narrowed by
 * the ReadSwitch/ReadCase pair matching the item's SwitchCase. The picture, font and language
 * accessors resolve the object this way, pass one of its ids to the MMI's picture and font
 * helpers, and return a default when nothing is found.
 */
using System;
using System.Collections.Generic;
using GigaTouchGlobal = GigaTouch.GigaTouchGlobal;
using XmlConversion = GigaTouch.XmlConversion;
using GigaTouch;
using GigaTouch.GTGlobal;

namespace GigaTouch.Package
{
    #region MMI

    public partial class MMI
    {
        /// <summary>
        /// Swaps pSourceObject into the stored model in place of the button it replaces, writing
        /// into the Content list of the owning layout or screen. In the keyboard and container
        /// paths, a match needs the layout selected by pDefinition.KeyboardLayout and an entry
        /// whose Id equals pDefinition.Id. In the screen path, a match needs the screen whose Id
        /// equals pDefinition.ScreenId and a button whose Id equals pSourceObject.Id.
        /// </summary>
        public XmlConversion.XmlStateMachine_Button SetButton(XmlConversion.XmlStateMachine_Button pSourceObject, StateMachineObjectDefinition pDefinition)
        {
            XmlConversion.XmlStateMachine_Button result = null;

            // && binds tighter than ||, so this branch runs when either the container pair
            // (ContainerId not -1 and ContainerType not None) or the keyboard pair (KeyboardLayout
            // not -1 and KeyboardType not None) is set. The switch below still dispatches only on
            // KeyboardType, so a definition with just the container pair and KeyboardType None
            // reaches default and changes nothing.
            if (pDefinition.ContainerId != -1 && pDefinition.ContainerType != GigaTouchGlobal.PreviewableScreenObject.None || pDefinition.KeyboardLayout != -1 && pDefinition.KeyboardType != GigaTouchGlobal.KeyboardType.None)
            {
                switch (pDefinition.KeyboardType)
                {
                    case GigaTouchGlobal.KeyboardType.Selection:

                        // Only the first layout whose Layout equals KeyboardLayout is searched;
                        // the break after its inner loop stops the outer scan.
                        for(int i = 0; i < SelectionKeyboardTypes.SelectionKeyboardTypes.Count; i++)
                        {
                            if(SelectionKeyboardTypes.SelectionKeyboardTypes[i].Layout == pDefinition.KeyboardLayout)
                            {
                                for(int j = 0; j < SelectionKeyboardTypes.SelectionKeyboardTypes[i].Content.Count; j++)
                                {
                                    // Selection keyboards accept both SelectionButton and Button
                                    // entries, while the parameter and container cases below
                                    // accept Button only.
                                    if((SelectionKeyboardTypes.SelectionKeyboardTypes[i].Content[j].ObjectType == GigaTouchGlobal.PreviewableScreenObject.SelectionButton ||
                                        SelectionKeyboardTypes.SelectionKeyboardTypes[i].Content[j].ObjectType == GigaTouchGlobal.PreviewableScreenObject.Button) &&
                                        SelectionKeyboardTypes.SelectionKeyboardTypes[i].Content[j].Id == pDefinition.Id)
                                    {
                                        // Assigning to Content[j] replaces the entry inside the
                                        // stored list itself. The inner loop does not stop here,
                                        // so duplicate Ids in one layout are all replaced by the
                                        // same pSourceObject instance.
                                        SelectionKeyboardTypes.SelectionKeyboardTypes[i].Content[j] = pSourceObject;
                                    }
                                }
                                break;
                            }
                        }

                        break;
                    // Same layout-then-content scan as the selection case, over
                    // ParameterKeyboardTypes and accepting only Button entries.
                    case GigaTouchGlobal.KeyboardType.Parameter:
                        for (int i = 0; i < ParameterKeyboardTypes.ParameterKeyboardTypes.Count; i++)
                        {
                            if (ParameterKeyboardTypes.ParameterKeyboardTypes[i].Layout == pDefinition.KeyboardLayout)
                            {
                                for (int j = 0; j < ParameterKeyboardTypes.ParameterKeyboardTypes[i].Content.Count; j++)
                                {
                                    if ((ParameterKeyboardTypes.ParameterKeyboardTypes[i].Content[j].ObjectType == GigaTouchGlobal.PreviewableScreenObject.Button) &&
                                        ParameterKeyboardTypes.ParameterKeyboardTypes[i].Content[j].Id == pDefinition.Id)
                                    {
                                        ParameterKeyboardTypes.ParameterKeyboardTypes[i].Content[j] = pSourceObject;
                                    }
                                }
                                break;
                            }
                        }
                        break;
                    // Container layouts are also selected through pDefinition.KeyboardLayout, not
                    // ContainerId. A container button therefore needs KeyboardType Container and a
                    // KeyboardLayout matching the container's Layout.
                    case GigaTouchGlobal.KeyboardType.Container:
                        for (int i = 0; i < ContainerTypes.ContainerTypes.Count; i++)
                        {
                            if (ContainerTypes.ContainerTypes[i].Layout == pDefinition.KeyboardLayout)
                            {
                                for (int j = 0; j < ContainerTypes.ContainerTypes[i].Content.Count; j++)
                                {
                                    if ((ContainerTypes.ContainerTypes[i].Content[j].ObjectType == GigaTouchGlobal.PreviewableScreenObject.Button) &&
                                        ContainerTypes.ContainerTypes[i].Content[j].Id == pDefinition.Id)
                                    {
                                        ContainerTypes.ContainerTypes[i].Content[j] = pSourceObject;
                                    }
                                }
                                break;
                            }
                        }
                        break;

                    // Any other keyboard type, including None reached through the container pair
                    // alone, leaves the model unchanged.
                    default:
                        break;
                }
            }

            else
            {
                // Screen path: each null level is checked first, so a model without screens is
                // left untouched.
                if (Screens != null)
                {
                    if (Screens.Screens != null)
                    {
                        for (int i = 0; i < Screens.Screens.Count; i++)
                        {
                            if (Screens.Screens[i].Id == pDefinition.ScreenId)
                            {
                                // A screen whose Buttons list is null is skipped, although the
                                // replacement below scans Content. The break also ends the screen
                                // search, so no later screen with the same Id is examined.
                                if (Screens.Screens[i].Buttons == null) break;
                                for (int j = 0; j < Screens.Screens[i].Content.Count; j++)
                                {
                                    // GetType() equality matches only objects whose runtime type
                                    // is exactly XmlStateMachine_Button. The cast runs only after
                                    // that test passes, because && short-circuits. Matching here
                                    // is on pSourceObject.Id, not pDefinition.Id.
                                    if (Screens.Screens[i].Content[j].GetType() == typeof(XmlConversion.XmlStateMachine_Button) && ((XmlConversion.XmlStateMachine_Button)Screens.Screens[i].Content[j]).Id == pSourceObject.Id)
                                    {
                                        Screens.Screens[i].Content[j] = pSourceObject;
                                    }
                                }
                                // Stops after the first screen whose Id matches, whether or not a
                                // button was replaced.
                                break;
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the button's position within the list of buttons sharing its Id, not its
        /// position in the owning Buttons list, or -1 when the owner, the Id or the switch case
        /// cannot be resolved. Example: a screen's Buttons holds ids 3, 7, 7 and the item names Id
        /// 7 with no SwitchCase. The result is 0, meaning the first Id-7 button, which sits at
        /// index 1 of Buttons.
        /// </summary>
        public int GetButtonIndex(StateMachineObjectDefinition targetButton)
        {
            int res = -1;

            // Dispatches on Keyboard.Type; KeyboardType.None, or no Keyboard at all, means the button
            // belongs to a screen.
            switch (targetButton.Keyboard == null ? GigaTouchGlobal.KeyboardType.None : targetButton.Keyboard.Type)
            {
                // Screen buttons are found through ScreenId alone; Keyboard.Layout is not read in
                // this branch.
                case GigaTouchGlobal.KeyboardType.None:
                    XmlConversion.XmlStateMachine_Screen screen = null;
                    screen = GetScreen(targetButton.ScreenId);
                    if (screen != null)
                    {
                        res = GetButtonIndex(screen.Buttons, targetButton.Item);
                    }
                    break;
                // Keyboard branches dereference targetButton.Keyboard, which is non-null here
                // because the selector maps a null Keyboard to None.
                case GigaTouchGlobal.KeyboardType.Parameter:
                    XmlConversion.XmlStateMachine_ParameterKeyboardType pKeyboard = null;
                    pKeyboard = GetParameterKeyboardType(targetButton.Keyboard.Layout);
                    if (pKeyboard != null)
                    {
                        res = GetButtonIndex(pKeyboard.Buttons, targetButton.Item);
                    }
                    break;
                case GigaTouchGlobal.KeyboardType.Container:
                    XmlConversion.XmlStateMachine_ContainerType container = null;
                    container = GetContainerType(targetButton.Keyboard.Layout);
                    if (container != null)
                    {
                        res = GetButtonIndex(container.Buttons, targetButton.Item);
                    }
                    break;
                case GigaTouchGlobal.KeyboardType.Selection:
                    XmlConversion.XmlStateMachine_SelectionKeyboardType sKeyboard = null;
                    sKeyboard = GetSelectionKeyboardType(targetButton.Keyboard.Layout);
                    if (sKeyboard != null)
                    {
                        res = GetButtonIndex(sKeyboard.Buttons, targetButton.Item);
                    }
                    break;

                // Unhandled keyboard types keep the initial -1.
                default:
                    break;
            }
            return res;
        }

        /// <summary>
        /// Same dispatch as GetButtonIndex(StateMachineObjectDefinition), but returns the button
        /// object, or null when the owner or a matching button is not found. Only the owner's
        /// direct Buttons list is searched; sub-screen switches are not consulted, unlike
        /// GetProgressBar(int, StateMachineItemDefinition).
        /// </summary>
        public XmlConversion.XmlStateMachine_Button GetButton(StateMachineObjectDefinition targetButton)
        {
            XmlConversion.XmlStateMachine_Button result = null;

            // Both a null Keyboard and KeyboardType.None select the screen branch.
            switch (targetButton.Keyboard == null ? GigaTouchGlobal.KeyboardType.None : targetButton.Keyboard.Type)
            {
                case GigaTouchGlobal.KeyboardType.None:
                    XmlConversion.XmlStateMachine_Screen screen = null;
                    screen = GetScreen(targetButton.ScreenId);
                    if (screen != null)
                    {
                        result = GetButton(screen.Buttons, targetButton.Item);
                    }
                    break;
                case GigaTouchGlobal.KeyboardType.Parameter:
                    XmlConversion.XmlStateMachine_ParameterKeyboardType pKeyboard = null;
                    pKeyboard = GetParameterKeyboardType(targetButton.Keyboard.Layout);
                    if (pKeyboard != null)
                    {
                        result = GetButton(pKeyboard.Buttons, targetButton.Item);
                    }
                    break;
                case GigaTouchGlobal.KeyboardType.Container:
                    XmlConversion.XmlStateMachine_ContainerType container = null;
                    container = GetContainerType(targetButton.Keyboard.Layout);
                    if (container != null)
                    {
                        result = GetButton(container.Buttons, targetButton.Item);
                    }
                    break;
                case GigaTouchGlobal.KeyboardType.Selection:
                    XmlConversion.XmlStateMachine_SelectionKeyboardType sKeyboard = null;
                    sKeyboard = GetSelectionKeyboardType(targetButton.Keyboard.Layout);
                    if (sKeyboard != null)
                    {
                        result = GetButton(sKeyboard.Buttons, targetButton.Item);
                    }
                    break;

                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Returns every button on the screen that has the given Id. Gives null when the screen is
        /// not found or the Id is -1, and an empty list when the screen has no button with that Id.
        /// </summary>
        public List<XmlConversion.XmlStateMachine_Button> GetButtons(int targetScreenId, int targetButtonId)
        {
            List<XmlConversion.XmlStateMachine_Button> result = null;
            XmlConversion.XmlStateMachine_Screen screen = null;
            screen = GetScreen(targetScreenId);
            if (screen != null)
            {
                result = GetButtons(screen.Buttons, targetButtonId);
            }
            return result;
        }

        /// <summary>
        /// The Id filter runs first; the SwitchCase only matters when more than one button shares
        /// the Id.
        /// </summary>
        public int GetButtonIndex(List<XmlConversion.XmlStateMachine_Button> btnCollection, StateMachineItemDefinition targetButton)
        {
            List<XmlConversion.XmlStateMachine_Button> buttons = null;
            int result = -1;
            buttons = GetButtons(btnCollection, targetButton.Id);
            if (buttons != null)
            {
                if (buttons.Count > 0)
                {
                    // With a single candidate, index 0 is returned even if its ReadSwitch/ReadCase
                    // differ from the requested SwitchCase. Without a SwitchCase, the first of
                    // several duplicates is chosen.
                    if (buttons.Count == 1 || targetButton.SwitchCase == null)
                    {
                        result = 0;
                    }
                    else
                    {
                        // FindIndex gives -1 when no candidate has both ReadSwitch equal to the
                        // switch Name and ReadCase equal to ActualValue. Example: two Id-7 buttons
                        // share the requested ReadSwitch, and only the second carries a ReadCase
                        // equal to ActualValue, so the result is 1.
                        result = buttons.FindIndex(tmp => tmp.ReadSwitch == targetButton.SwitchCase.Name && tmp.ReadCase == targetButton.SwitchCase.ActualValue);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Object counterpart of the list-based GetButtonIndex, with the same selection rules: it
        /// returns the button instead of its index, and null instead of -1.
        /// </summary>
        public XmlConversion.XmlStateMachine_Button GetButton(List<XmlConversion.XmlStateMachine_Button> btnCollection, StateMachineItemDefinition targetButton)
        {
            List<XmlConversion.XmlStateMachine_Button> buttons = null;
            XmlConversion.XmlStateMachine_Button result = null;
            buttons = GetButtons(btnCollection, targetButton.Id);
            if (buttons != null)
            {
                if (buttons.Count > 0)
                {
                    if (buttons.Count == 1 || targetButton.SwitchCase == null)
                    {
                        result = buttons[0];
                    }
                    else
                    {
                        // Find returns the first candidate with ReadSwitch equal to the switch
                        // Name and ReadCase equal to ActualValue, or null when none matches.
                        result = buttons.Find(tmp => tmp.ReadSwitch == targetButton.SwitchCase.Name && tmp.ReadCase == targetButton.SwitchCase.ActualValue);
                    }

                }
            }
            return result;
        }

        /// <summary>
        /// Searches sub-screen switches whose ScreenSwitch equals the item's switch Name, then the
        /// cases inside each one. targetButton.SwitchCase must be non-null, because its Name is
        /// read for every switch. There is no break, so when several switches share that Name the
        /// last one's result is kept, even a null that overwrites an earlier hit.
        /// </summary>
        public XmlConversion.XmlStateMachine_Button GetButton(List<XmlConversion.XmlStateMachine_SubScreenSwitch> switchCollection, StateMachineItemDefinition targetButton)
        {
            XmlConversion.XmlStateMachine_Button result = null;
            if (switchCollection != null)
            {
                for (int i = 0; i < switchCollection.Count; i++)
                {
                    if (switchCollection[i].ScreenSwitch == targetButton.SwitchCase.Name)
                    {
                        result = GetButton(switchCollection[i].Cases, targetButton);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Looks into each case whose ScreenCase equals ActualValue and filters that case's Buttons
        /// by Id. As in the switch overload, a later matching case overwrites an earlier result,
        /// including with null.
        /// </summary>
        public XmlConversion.XmlStateMachine_Button GetButton(List<XmlConversion.XmlStateMachine_SubScreenCase> caseCollection, StateMachineItemDefinition targetButton)
        {
            XmlConversion.XmlStateMachine_Button result = null;
            if (caseCollection != null)
            {
                for (int i = 0; i < caseCollection.Count; i++)
                {
                    if (caseCollection[i].ScreenCase == targetButton.SwitchCase.ActualValue)
                    {
                        result = GetButton(caseCollection[i].Buttons, targetButton);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Base filter for every button lookup above. A null collection or an Id of -1 gives null,
        /// which callers treat as no match. Otherwise FindAll returns a new list, empty when
        /// nothing has the Id, so changing that list does not change the stored collection.
        /// </summary>
        public List<XmlConversion.XmlStateMachine_Button> GetButtons(List<XmlConversion.XmlStateMachine_Button> buttonCollection, int targetButtonId)
        {
            List<XmlConversion.XmlStateMachine_Button> result = null;
            if (buttonCollection != null)
            {
                if (targetButtonId != -1)
                {
                    result = buttonCollection.FindAll(tmp => tmp.Id == targetButtonId);
                }
            }
            return result;
        }

        /// <summary>
        /// Resolves the button through GetButton and passes its PictureId to GetPictureName, giving
        /// null when the button is not found. The accessors below follow the same pattern. They
        /// differ only in PictureId versus PressedPictureId and in which picture helper they call,
        /// with or without a language id.
        /// </summary>
        public string GetButtonReleasedPictureName(StateMachineObjectDefinition targetButton)
        {
            string res = null;
            XmlConversion.XmlStateMachine_Button btn = GetButton(targetButton);
            if (btn != null)
            {
                res = GetPictureName(btn.PictureId);
            }

            return res;
        }

        public string GetButtonPressedPictureName(StateMachineObjectDefinition targetButton)
        {
            string res = null;
            XmlConversion.XmlStateMachine_Button btn = GetButton(targetButton);
            if (btn != null)
            {
                res = GetPictureName(btn.PressedPictureId);
            }

            return res;
        }

        /// <summary>
        /// Language-aware variant: pLanguageId is passed unchanged to GetPictureName.
        /// </summary>
        public string GetButtonReleasedPictureName(StateMachineObjectDefinition targetButton, int pLanguageId)
        {
            string res = null;
            XmlConversion.XmlStateMachine_Button btn = GetButton(targetButton);
            if (btn != null)
            {
                res = GetPictureName(btn.PictureId, pLanguageId);
            }

            return res;
        }

        public string GetButtonPressedPictureName(StateMachineObjectDefinition targetButton, int pLanguageId)
        {
            string res = null;
            XmlConversion.XmlStateMachine_Button btn = GetButton(targetButton);
            if (btn != null)
            {
                res = GetPictureName(btn.PressedPictureId, pLanguageId);
            }

            return res;
        }

        /// <summary>
        /// Full-name counterpart of GetButtonReleasedPictureName; null when the button is missing.
        /// </summary>
        public string GetButtonReleasedPictureFullName(StateMachineObjectDefinition targetButton)
        {
            string res = null;
            XmlConversion.XmlStateMachine_Button btn = GetButton(targetButton);
            if (btn != null)
            {
                res = GetPictureFullName(btn.PictureId);
            }

            return res;
        }

        public string GetButtonPressedPictureFullName(StateMachineObjectDefinition targetButton)
        {
            string res = null;
            XmlConversion.XmlStateMachine_Button btn = GetButton(targetButton);
            if (btn != null)
            {
                res = GetPictureFullName(btn.PressedPictureId);
            }

            return res;
        }

        public string GetButtonReleasedPictureFullName(StateMachineObjectDefinition targetButton, int pLanguageId)
        {
            string res = null;
            XmlConversion.XmlStateMachine_Button btn = GetButton(targetButton);
            if (btn != null)
            {
                res = GetPictureFullName(btn.PictureId, pLanguageId);
            }

            return res;
        }

        public string GetButtonPressedPictureFullName(StateMachineObjectDefinition targetButton, int pLanguageId)
        {
            string res = null;
            XmlConversion.XmlStateMachine_Button btn = GetButton(targetButton);
            if (btn != null)
            {
                res = GetPictureFullName(btn.PressedPictureId, pLanguageId);
            }

            return res;
        }

        /// <summary>
        /// Falls back to MediaLocation.Repository when the button is not found. A missing button
        /// therefore reads the same as one whose picture is in the repository.
        /// </summary>
        public GigaTouchGlobal.MediaLocation GetButtonReleasedPictureLocation(StateMachineObjectDefinition targetButton)
        {
            GigaTouchGlobal.MediaLocation res = GigaTouchGlobal.MediaLocation.Repository;
            XmlConversion.XmlStateMachine_Button btn = GetButton(targetButton);
            if (btn != null)
            {
                res = GetPictureLocation(btn.PictureId);
            }

            return res;
        }

        public GigaTouchGlobal.MediaLocation GetButtonPressedPictureLocation(StateMachineObjectDefinition targetButton)
        {
            GigaTouchGlobal.MediaLocation res = GigaTouchGlobal.MediaLocation.Repository;
            XmlConversion.XmlStateMachine_Button btn = GetButton(targetButton);
            if (btn != null)
            {
                res = GetPictureLocation(btn.PressedPictureId);
            }

            return res;
        }

        /// <summary>
        /// Same Repository fallback for a missing button, with pLanguageId forwarded to
        /// GetPictureLocation.
        /// </summary>
        public GigaTouchGlobal.MediaLocation GetButtonReleasedPictureLocation(StateMachineObjectDefinition targetButton, int pLanguageId)
        {
            GigaTouchGlobal.MediaLocation res = GigaTouchGlobal.MediaLocation.Repository;
            XmlConversion.XmlStateMachine_Button btn = GetButton(targetButton);
            if (btn != null)
            {
                res = GetPictureLocation(btn.PictureId, pLanguageId);
            }

            return res;
        }

        public GigaTouchGlobal.MediaLocation GetButtonPressedPictureLocation(StateMachineObjectDefinition targetButton, int pLanguageId)
        {
            GigaTouchGlobal.MediaLocation res = GigaTouchGlobal.MediaLocation.Repository;
            XmlConversion.XmlStateMachine_Button btn = GetButton(targetButton);
            if (btn != null)
            {
                res = GetPictureLocation(btn.PressedPictureId, pLanguageId);
            }

            return res;
        }


        /// <summary>
        /// A PressedPictureId of -1 means the button has no pressed picture; a missing button also
        /// reports false.
        /// </summary>
        public bool HasButtonPressedPicture(StateMachineObjectDefinition targetButton)
        {
            bool res = false;
            XmlConversion.XmlStateMachine_Button btn = GetButton(targetButton);
            if (btn != null)
            {
                res = btn.PressedPictureId != -1;
            }

            return res;
        }


        /// <summary>
        /// A FontId of -1 means no font is assigned; false is also returned when the button is not
        /// found.
        /// </summary>
        public bool HasButtonFontId(StateMachineObjectDefinition targetButton)
        {
            bool res = false;
            XmlConversion.XmlStateMachine_Button btn = GetButton(targetButton);
            if (btn != null)
            {
                res = btn.FontId != -1;
            }

            return res;
        }

        /// <summary>
        /// Reports whether the button's font may not be edited. Outside the super-permission
        /// override, only the last if/else decides the result: the font's ReadOnly flag when
        /// GetFont returns Ok with a font, and true otherwise. A missing button or a FontId of -1
        /// leaves fnt null and so gives true. Example: FontId 2 with a font whose ReadOnly is false
        /// yields false; FontId -1 yields true.
        /// </summary>
        public bool IsButtonFontIdReadOnly(StateMachineObjectDefinition targetButton)
        {
            bool res = false;

            // When Program.SuperDalteno and IsDalteno are both set and the user config does not
            // set IgnoreSuperPermissions, the font is editable whatever the button holds.
            if (!Program.UserConfig.IgnoreSuperPermissions && Program.SuperDalteno && IsDalteno)
            {
                res = false;
            }
            else
            {
                // retCode starts at Ok, so when GetFont is never called the final test depends on
                // fnt alone.
                GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
                XmlConversion.XmlGlobal_Font fnt = null;
                XmlConversion.XmlStateMachine_Button btn = GetButton(targetButton);
                if (btn != null)
                {
                    if (btn.FontId != -1)
                    {
                        // GetFont receives the definition, not btn, and resolves the font from it
                        // itself.
                        retCode = GetFont(targetButton, out fnt);
                    }
                    else
                    {
                        res = true;
                    }
                }
                else
                {
                    res = true;
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok && fnt != null)
                {
                    res = fnt.ReadOnly;
                }
                else
                {
                    res = true;
                }
            }
            
            
            return res;
        }

        /// <summary>
        /// True only when the model's StructureVersion supports per-language buttons and the
        /// button's LanguageId is not -1. For other structure versions the button is never looked
        /// up and false is returned.
        /// </summary>
        public bool HasButtonLanguageId(StateMachineObjectDefinition targetButton)
        {
            bool res = false;
            XmlConversion.XmlStateMachine_Button btn = null;
            // This is necessary until Xml/Bin structure will be unified
            if (VersionManager.MMIVersionManagesLanguageButtons(StructureVersion))
            {
                btn = GetButton(targetButton);
                if (btn != null)
                {
                    res = btn.LanguageId != -1;
                }
            }

            return res;
        }

        /// <summary>
        /// Returns false under the super-permission override and when the button is missing.
        /// Otherwise it returns what GetPictureReadOnly reports for the released picture id.
        /// </summary>
        public bool IsButtonReleasedImageReadOnly(StateMachineObjectDefinition targetButton)
        {
            bool res = false;

            if (!Program.UserConfig.IgnoreSuperPermissions && Program.SuperDalteno && IsDalteno)
            {
                res = false;
            }
            else
            {
                XmlConversion.XmlStateMachine_Button btn = GetButton(targetButton);
                if (btn != null)
                {
                    res = GetPictureReadOnly(btn.PictureId);
                }
            }

            return res;
        }

        /// <summary>
        /// Same as the released-image check, but reads PressedPictureId.
        /// </summary>
        public bool IsButtonPressedImageReadOnly(StateMachineObjectDefinition targetButton)
        {
            bool res = false;

            if (!Program.UserConfig.IgnoreSuperPermissions && Program.SuperDalteno && IsDalteno)
            {
                res = false;
            }
            else
            {
                XmlConversion.XmlStateMachine_Button btn = GetButton(targetButton);
                if (btn != null)
                {
                    res = GetPictureReadOnly(btn.PressedPictureId);
                }
            }

            return res;
        }

        /// <summary>
        /// Language-aware variant that passes pLanguageId to GetPictureReadOnly.
        /// </summary>
        public bool IsButtonReleasedImageReadOnly(StateMachineObjectDefinition targetButton, int pLanguageId)
        {
            bool res = false;

            if (!Program.UserConfig.IgnoreSuperPermissions && Program.SuperDalteno && IsDalteno)
            {
                res = false;
            }
            else
            {
                XmlConversion.XmlStateMachine_Button btn = GetButton(targetButton);
                if (btn != null)
                {
                    res = GetPictureReadOnly(btn.PictureId, pLanguageId);
                }
            }

            return res;
        }

        /// <summary>
        /// Language-aware pressed-image check with the same override and the same false result for
        /// a missing button.
        /// </summary>
        public bool IsButtonPressedImageReadOnly(StateMachineObjectDefinition targetButton, int pLanguageId)
        {
            bool res = false;

            if (!Program.UserConfig.IgnoreSuperPermissions && Program.SuperDalteno && IsDalteno)
            {
                res = false;
            }
            else
            {
                XmlConversion.XmlStateMachine_Button btn = GetButton(targetButton);
                if (btn != null)
                {
                    res = GetPictureReadOnly(btn.PressedPictureId, pLanguageId);
                }
            }

            return res;
        }

        /// <summary>
        /// Progress bars are replaced only on screens; there is no keyboard or container branch.
        /// Unlike SetButton, the scan stops after the first replaced entry, so only one Content
        /// item with the Id is swapped.
        /// </summary>
        public XmlConversion.XmlStateMachine_ProgressBar SetProgressBar(XmlConversion.XmlStateMachine_ProgressBar pSourceObject, StateMachineObjectDefinition pDefinition)
        {
            XmlConversion.XmlStateMachine_ProgressBar result = null;


            // Set ProgressBar of a screen
            if (Screens != null)
            {
                if (Screens.Screens != null)
                {
                    for (int i = 0; i < Screens.Screens.Count; i++)
                    {
                        if (Screens.Screens[i].Id == pDefinition.ScreenId)
                        {
                            // A null ProgressBars list skips the replacement even though it
                            // happens in Content, and the break also ends the screen search.
                            if (Screens.Screens[i].ProgressBars == null) break;
                            for (int j = 0; j < Screens.Screens[i].Content.Count; j++)
                            {
                                // Exact runtime-type test before the cast; matching uses
                                // pSourceObject.Id, while pDefinition supplies only the ScreenId.
                                if (Screens.Screens[i].Content[j].GetType() == typeof(XmlConversion.XmlStateMachine_ProgressBar) && 
                                    ((XmlConversion.XmlStateMachine_ProgressBar)Screens.Screens[i].Content[j]).Id == pSourceObject.Id)
                                {
                                    Screens.Screens[i].Content[j] = pSourceObject;
                                    break;
                                }
                            }
                            break;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Progress bars are always looked up on the screen named by ScreenId; the definition's
        /// Keyboard is not read.
        /// </summary>
        public XmlConversion.XmlStateMachine_ProgressBar GetProgressBar(StateMachineObjectDefinition targetProgressBar)
        {
            return GetProgressBar(targetProgressBar.ScreenId, targetProgressBar.Item);
        }

        /// <summary>
        /// All progress bars of the given screen with the given Id; null when the screen is missing
        /// or the Id is -1.
        /// </summary>
        public List<XmlConversion.XmlStateMachine_ProgressBar> GetProgressBars(int targetScreenId, int targetProgressBarId)
        {
            List<XmlConversion.XmlStateMachine_ProgressBar> result = null;
            XmlConversion.XmlStateMachine_Screen screen = null;
            screen = GetScreen(targetScreenId);
            if (screen != null)
            {
                result = GetProgressBars(screen.ProgressBars, targetProgressBarId);
            }
            return result;
        }

        /// <summary>
        /// Tries the screen's own ProgressBars first. Sub-screen switches are searched only when
        /// that gives null and the item has a SwitchCase. A direct hit therefore always wins, and
        /// an item without a SwitchCase never reaches the sub-screen overloads, which read
        /// SwitchCase.Name.
        /// </summary>
        public XmlConversion.XmlStateMachine_ProgressBar GetProgressBar(int targetScreenId, StateMachineItemDefinition targetProgressBar)
        {
            XmlConversion.XmlStateMachine_ProgressBar result = null;
            XmlConversion.XmlStateMachine_Screen screen = null;
            screen = GetScreen(targetScreenId);
            if (screen != null)
            {
                result = GetProgressBar(screen.ProgressBars, targetProgressBar);
                if (targetProgressBar.SwitchCase != null && result == null)
                {
                    result = GetProgressBar(screen.SubScreenSwitches, targetProgressBar);
                }
            }

            return result;
        }

        public XmlConversion.XmlStateMachine_ProgressBar GetProgressBar(List<XmlConversion.XmlStateMachine_ProgressBar> prgCollection, StateMachineItemDefinition targetProgressBar)
        {
            List<XmlConversion.XmlStateMachine_ProgressBar> progressbars = null;
            XmlConversion.XmlStateMachine_ProgressBar result = null;
            progressbars = GetProgressBars(prgCollection, targetProgressBar.Id);
            if (progressbars != null)
            {
                if (progressbars.Count > 0)
                {
                    // A single Id match is returned without checking ReadSwitch/ReadCase, so one
                    // candidate in the screen's own list prevents the sub-screen fallback.
                    if (progressbars.Count == 1 || targetProgressBar.SwitchCase == null)
                    {
                        result = progressbars[0];
                    }
                    else
                    {
                        // With several candidates and none matching the switch Name and
                        // ActualValue, this gives null, and the caller then tries the sub-screens.
                        result = progressbars.Find(tmp => tmp.ReadSwitch == targetProgressBar.SwitchCase.Name && tmp.ReadCase == targetProgressBar.SwitchCase.ActualValue);
                    }
                    
                }
            }
            return result;
        }

        /// <summary>
        /// Last matching switch wins: a later switch with the same ScreenSwitch overwrites the
        /// result, including with null.
        /// </summary>
        public XmlConversion.XmlStateMachine_ProgressBar GetProgressBar(List<XmlConversion.XmlStateMachine_SubScreenSwitch> switchCollection, StateMachineItemDefinition targetProgressBar)
        {
            XmlConversion.XmlStateMachine_ProgressBar result = null;
            if (switchCollection != null)
            {
                for (int i = 0; i < switchCollection.Count; i++)
                {
                    if (switchCollection[i].ScreenSwitch == targetProgressBar.SwitchCase.Name)
                    {
                        result = GetProgressBar(switchCollection[i].Cases, targetProgressBar);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Within each case whose ScreenCase equals ActualValue, progress bars are filtered by Id
        /// and, when several remain, narrowed again by ReadSwitch/ReadCase.
        /// </summary>
        public XmlConversion.XmlStateMachine_ProgressBar GetProgressBar(List<XmlConversion.XmlStateMachine_SubScreenCase> caseCollection, StateMachineItemDefinition targetProgressBar)
        {
            XmlConversion.XmlStateMachine_ProgressBar result = null;
            if (caseCollection != null)
            {
                for (int i = 0; i < caseCollection.Count; i++)
                {
                    if (caseCollection[i].ScreenCase == targetProgressBar.SwitchCase.ActualValue)
                    {
                        result = GetProgressBar(caseCollection[i].ProgressBars, targetProgressBar);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns null for a null collection or an Id of -1; otherwise a new list of Id matches,
        /// which may be empty.
        /// </summary>
        public List<XmlConversion.XmlStateMachine_ProgressBar> GetProgressBars(List<XmlConversion.XmlStateMachine_ProgressBar> progressbarCollection, int targetProgressBarId)
        {
            List<XmlConversion.XmlStateMachine_ProgressBar> result = null;
            if (progressbarCollection != null)
            {
                if (targetProgressBarId != -1)
                {
                    result = progressbarCollection.FindAll(tmp => tmp.Id == targetProgressBarId);
                }
            }
            return result;
        }

        /// <summary>
        /// Back-picture name of the progress bar found by
        /// GetProgressBar(StateMachineObjectDefinition), or null when it is not found. The
        /// Front/Back and FullName/Location accessors below repeat this with the other picture id
        /// or helper.
        /// </summary>
        public string GetProgressbarBackPictureName(StateMachineObjectDefinition targetProgressBar)
        {
            string res = null;
            XmlConversion.XmlStateMachine_ProgressBar prg = GetProgressBar(targetProgressBar);
            if (prg != null)
            {
                res = GetPictureName(prg.BackPictureId);
            }

            return res;
        }

        public string GetProgressbarFrontPictureName(StateMachineObjectDefinition targetProgressBar)
        {
            string res = null;
            XmlConversion.XmlStateMachine_ProgressBar prg = GetProgressBar(targetProgressBar);
            if (prg != null)
            {
                res = GetPictureName(prg.FrontPictureId);
            }

            return res;
        }

        public string GetProgressbarBackPictureFullName(StateMachineObjectDefinition targetProgressBar)
        {
            string res = null;
            XmlConversion.XmlStateMachine_ProgressBar prg = GetProgressBar(targetProgressBar);
            if (prg != null)
            {
                res = GetPictureFullName(prg.BackPictureId);
            }

            return res;
        }

        public string GetProgressbarFrontPictureFullName(StateMachineObjectDefinition targetProgressBar)
        {
            string res = null;
            XmlConversion.XmlStateMachine_ProgressBar prg = GetProgressBar(targetProgressBar);
            if (prg != null)
            {
                res = GetPictureFullName(prg.FrontPictureId);
            }

            return res;
        }

        /// <summary>
        /// Repository is returned when the progress bar is not found.
        /// </summary>
        public GigaTouchGlobal.MediaLocation GetProgressbarFrontPictureLocation(StateMachineObjectDefinition targetProgressBar)
        {
            GigaTouchGlobal.MediaLocation res = GigaTouchGlobal.MediaLocation.Repository;
            XmlConversion.XmlStateMachine_ProgressBar prg = GetProgressBar(targetProgressBar);
            if (prg != null)
            {
                res = GetPictureLocation(prg.FrontPictureId);
            }

            return res;
        }

        public GigaTouchGlobal.MediaLocation GetProgressbarBackPictureLocation(StateMachineObjectDefinition targetProgressBar)
        {
            GigaTouchGlobal.MediaLocation res = GigaTouchGlobal.MediaLocation.Repository;
            XmlConversion.XmlStateMachine_ProgressBar prg = GetProgressBar(targetProgressBar);
            if (prg != null)
            {
                res = GetPictureLocation(prg.BackPictureId);
            }

            return res;
        }

        /// <summary>
        /// Returns false under the super-permission override or when the progress bar is missing.
        /// Otherwise it returns GetPictureReadOnly for FrontPictureId.
        /// </summary>
        public bool IsProgressbarFrontImageReadOnly(StateMachineObjectDefinition targetProgressbar)
        {
            bool res = false;

            if (!Program.UserConfig.IgnoreSuperPermissions && Program.SuperDalteno && IsDalteno)
            {
                res = false;
            }
            else
            {
                XmlConversion.XmlStateMachine_ProgressBar prg = GetProgressBar(targetProgressbar);
                if (prg != null)
                {
                    res = GetPictureReadOnly(prg.FrontPictureId);
                }
            }

            return res;
        }

        /// <summary>
        /// Same as the front-image check, but reads BackPictureId.
        /// </summary>
        public bool IsProgressbarBackImageReadOnly(StateMachineObjectDefinition targetProgressbar)
        {
            bool res = false;

            if (!Program.UserConfig.IgnoreSuperPermissions && Program.SuperDalteno && IsDalteno)
            {
                res = false;
            }
            else
            {
                XmlConversion.XmlStateMachine_ProgressBar prg = GetProgressBar(targetProgressbar);
                if (prg != null)
                {
                    res = GetPictureReadOnly(prg.BackPictureId);
                }
            }

            return res;
        }

        /// <summary>
        /// From here on, the language-aware overloads forward pLanguageId unchanged to the picture
        /// helpers.
        /// </summary>
        public string GetProgressbarBackPictureName(StateMachineObjectDefinition targetProgressBar, int pLanguageId)
        {
            string res = null;
            XmlConversion.XmlStateMachine_ProgressBar prg = GetProgressBar(targetProgressBar);
            if (prg != null)
            {
                res = GetPictureName(prg.BackPictureId, pLanguageId);
            }

            return res;
        }

        public string GetProgressbarFrontPictureName(StateMachineObjectDefinition targetProgressBar, int pLanguageId)
        {
            string res = null;
            XmlConversion.XmlStateMachine_ProgressBar prg = GetProgressBar(targetProgressBar);
            if (prg != null)
            {
                res = GetPictureName(prg.FrontPictureId, pLanguageId);
            }

            return res;
        }

        public string GetProgressbarBackPictureFullName(StateMachineObjectDefinition targetProgressBar, int pLanguageId)
        {
            string res = null;
            XmlConversion.XmlStateMachine_ProgressBar prg = GetProgressBar(targetProgressBar);
            if (prg != null)
            {
                res = GetPictureFullName(prg.BackPictureId, pLanguageId);
            }

            return res;
        }

        public string GetProgressbarFrontPictureFullName(StateMachineObjectDefinition targetProgressBar, int pLanguageId)
        {
            string res = null;
            XmlConversion.XmlStateMachine_ProgressBar prg = GetProgressBar(targetProgressBar);
            if (prg != null)
            {
                res = GetPictureFullName(prg.FrontPictureId, pLanguageId);
            }

            return res;
        }

        /// <summary>
        /// Repository again stands for a missing progress bar.
        /// </summary>
        public GigaTouchGlobal.MediaLocation GetProgressbarFrontPictureLocation(StateMachineObjectDefinition targetProgressBar, int pLanguageId)
        {
            GigaTouchGlobal.MediaLocation res = GigaTouchGlobal.MediaLocation.Repository;
            XmlConversion.XmlStateMachine_ProgressBar prg = GetProgressBar(targetProgressBar);
            if (prg != null)
            {
                res = GetPictureLocation(prg.FrontPictureId, pLanguageId);
            }

            return res;
        }

        public GigaTouchGlobal.MediaLocation GetProgressbarBackPictureLocation(StateMachineObjectDefinition targetProgressBar, int pLanguageId)
        {
            GigaTouchGlobal.MediaLocation res = GigaTouchGlobal.MediaLocation.Repository;
            XmlConversion.XmlStateMachine_ProgressBar prg = GetProgressBar(targetProgressBar);
            if (prg != null)
            {
                res = GetPictureLocation(prg.BackPictureId, pLanguageId);
            }

            return res;
        }

        /// <summary>
        /// Language-aware front-image read-only check, with the same override and the same false
        /// result for a missing progress bar.
        /// </summary>
        public bool IsProgressbarFrontImageReadOnly(StateMachineObjectDefinition targetProgressbar, int pLanguageId)
        {
            bool res = false;

            if (!Program.UserConfig.IgnoreSuperPermissions && Program.SuperDalteno && IsDalteno)
            {
                res = false;
            }
            else
            {
                XmlConversion.XmlStateMachine_ProgressBar prg = GetProgressBar(targetProgressbar);
                if (prg != null)
                {
                    res = GetPictureReadOnly(prg.FrontPictureId, pLanguageId);
                }
            }

            return res;
        }
    }

    #endregion
}
