/*
 * Looks up and replaces sliders and labels inside this package's screen tree, answers slider and
 * progress-bar picture, font and read-only questions, and reads text messages from the TS and VM
 * message sets. Slider and label lookups follow the same path: a `StateMachineObjectDefinition`
 * gives the screen id and an item definition, the screen's own list is searched by id first, and
 * only when that fails and the item carries a switch case are the sub-screen switch and case lists
 * searched. Picture and font helpers all resolve the slider through
 * `GetSlider(StateMachineObjectDefinition)` and hand its image or font id to the shared picture
 * and font helpers. Message readers build result collections by id range, id list or file kind,
 * and all of them resolve single ids through `GetMessage(int, out MessagesFiles, out
 * XmlCommon_Message)`.
 */
using System;
using System.Collections.Generic;
using GigaTouch.XmlConversion;

namespace GigaTouch.Package
{
    public partial class MMI
    {
        /// <summary>
        /// Reports whether a progress bar's back picture is locked for one language; when the
        /// progress bar cannot be found the result stays false, so the picture is reported
        /// editable.
        /// </summary>
        public bool IsProgressbarBackImageReadOnly(StateMachineObjectDefinition targetProgressbar, int pLanguageId)
        {
            bool _result = false;

            // When super permissions are not ignored, Program.SuperDalteno is set and this package
            // IsDalteno, the lock checks in this file report editable without looking at the
            // object.
            if (!Program.UserConfig.IgnoreSuperPermissions && Program.SuperDalteno && this.IsDalteno)
            {
                _result = false;
            }
            else
            {
                // Resolves the progress bar through `GetProgressBar`, then asks the language-aware
                // picture helper about its `BackPictureId`.
                XmlStateMachine_ProgressBar _targetProgressbar = this.GetProgressBar(targetProgressbar);

                if (_targetProgressbar != null)
                    _result = this.GetPictureReadOnly(_targetProgressbar.BackPictureId, pLanguageId);
            }

            return _result;
        }

        /// <summary>
        /// Replaces a slider object in place inside the `Content` list of the screen whose `Id`
        /// equals `pDefinition.ScreenId`, matching the existing entry by slider `Id`. Only the
        /// top-level screen content is searched, not sub-screen switches or cases, and the returned
        /// value is not the replaced slider.
        /// </summary>
        public XmlStateMachine_Slider SetSlider(XmlStateMachine_Slider pSourceObject, StateMachineObjectDefinition pDefinition)
        {
            XmlStateMachine_Slider _result = null;

            if (this.Screens != null && this.Screens.Screens != null)
            {
                for (int _screenIndex = 0; _screenIndex < this.Screens.Screens.Count; _screenIndex++)
                {
                    if (this.Screens.Screens[_screenIndex].Id == pDefinition.ScreenId)
                    {
                        // A screen with a null `Sliders` list is treated as having no sliders, so
                        // the search stops without touching `Content`.
                        if (this.Screens.Screens[_screenIndex].Sliders == null)
                            break;

                        for (int _objectIndex = 0; _objectIndex < this.Screens.Screens[_screenIndex].Content.Count; _objectIndex++)
                        {
                            // `GetType() == typeof(...)` is an exact type test, so an object of a
                            // type derived from `XmlStateMachine_Slider` is never matched or
                            // replaced here.
                            if (this.Screens.Screens[_screenIndex].Content[_objectIndex].GetType() == typeof(XmlStateMachine_Slider) &&
                                ((XmlStateMachine_Slider)this.Screens.Screens[_screenIndex].Content[_objectIndex]).Id == pSourceObject.Id)
                            {
                                // Overwrites the list entry with the caller's object; the old
                                // instance is dropped from `Content`, and only the first entry
                                // with that id is replaced.
                                this.Screens.Screens[_screenIndex].Content[_objectIndex] = pSourceObject;
                                break;
                            }
                        }

                        // Stops after the first screen whose id matches, even when no slider in it
                        // had the wanted id, so later screens that share that id are never
                        // searched.
                        break;
                    }
                }
            }

            return _result;
        }

        /// <summary>
        /// Convenience overload: splits the definition into its screen id and item definition and
        /// uses the screen-then-switch search below.
        /// </summary>
        public XmlStateMachine_Slider GetSlider(StateMachineObjectDefinition targetSlider)
        {
            return this.GetSlider(targetSlider.ScreenId, targetSlider.Item);
        }

        /// <summary>
        /// Returns every top-level slider on the screen with the given id; null when the screen is
        /// not found, and sliders under sub-screen switches are not included.
        /// </summary>
        public List<XmlStateMachine_Slider> GetSliders(int targetScreenId, int targetSliderId)
        {
            List<XmlStateMachine_Slider> _results = null;
            XmlStateMachine_Screen _targetScreen = null;

            _targetScreen = this.GetScreen(targetScreenId);

            if (_targetScreen != null)
                _results = this.GetSliders(_targetScreen.Sliders, targetSliderId);

            return _results;
        }

        /// <summary>
        /// Searches the screen's own `Sliders` first; only when that finds nothing and the item
        /// carries a `SwitchCase` are the screen's `SubScreenSwitches` searched. A missing screen
        /// gives null.
        /// </summary>
        public XmlStateMachine_Slider GetSlider(int targetScreenId, StateMachineItemDefinition targetSlider)
        {
            XmlStateMachine_Slider _result = null;
            XmlStateMachine_Screen _targetScreen = null;

            _targetScreen = this.GetScreen(targetScreenId);

            if (_targetScreen != null)
            {
                if (_result == null)
                    _result = this.GetSlider(_targetScreen.Sliders, targetSlider);

                // The `SwitchCase != null` test is the precondition for the switch and case
                // overloads, which read `SwitchCase.Name` and `SwitchCase.ActualValue` without
                // checking it.
                if (targetSlider.SwitchCase != null && _result == null)
                    _result = this.GetSlider(_targetScreen.SubScreenSwitches, targetSlider);
            }

            return _result;
        }

        /// <summary>
        /// Picks one slider from a list by id: a single match or an item without a switch case
        /// takes the first match; otherwise the switch and case must match too.
        /// </summary>
        public XmlStateMachine_Slider GetSlider(List<XmlStateMachine_Slider> sldCollection, StateMachineItemDefinition targetSlider)
        {
            List<XmlStateMachine_Slider> _sldCollection = null;
            XmlStateMachine_Slider _result = null;
            
            _sldCollection = this.GetSliders(sldCollection, targetSlider.Id);

            if (_sldCollection != null && _sldCollection.Count > 0)
            {
                // Example: two sliders share `Id` 5, and the item has `SwitchCase.Name` "S" with
                // `ActualValue` "2"; because there are two matches and a switch case, the code
                // goes to `Find` and returns the slider whose `ReadSwitch` is "S" and `ReadCase`
                // is "2". With a single match, that slider is returned even if its switch and case
                // differ.
                if (_sldCollection.Count == 1 || targetSlider.SwitchCase == null)
                {
                    _result = _sldCollection[0];
                }
                else
                {
                    // `Find` gives null when no candidate matches both values, so several id
                    // matches with no matching switch or case give no slider at all.
                    _result = _sldCollection.Find(tmp => tmp.ReadSwitch == targetSlider.SwitchCase.Name && tmp.ReadCase == targetSlider.SwitchCase.ActualValue);
                }
            }

            return _result;
        }

        /// <summary>
        /// Searches each sub-screen switch whose `ScreenSwitch` equals the item's switch name; the
        /// loop does not stop on a match, so every matching switch is searched and the last one
        /// searched decides the result, even when it finds nothing.
        /// </summary>
        public XmlStateMachine_Slider GetSlider(List<XmlStateMachine_SubScreenSwitch> switchCollection, StateMachineItemDefinition targetSlider)
        {
            XmlStateMachine_Slider _result = null;

            if (switchCollection != null)
            {
                for (int _switchIndex = 0; _switchIndex < switchCollection.Count; _switchIndex++)
                {
                    if (switchCollection[_switchIndex].ScreenSwitch == targetSlider.SwitchCase.Name)
                    {
                        _result = this.GetSlider(switchCollection[_switchIndex].Cases, targetSlider);
                    }
                }
            }

            return _result;
        }

        /// <summary>
        /// Searches each case whose `ScreenCase` equals the item's `ActualValue`, again without
        /// stopping, so the last matching case decides the result; a null case list gives null.
        /// </summary>
        public XmlStateMachine_Slider GetSlider(List<XmlStateMachine_SubScreenCase> caseCollection, StateMachineItemDefinition targetSlider)
        {
            XmlStateMachine_Slider _result = null;

            if (caseCollection != null)
            {
                for (int _casesIndex = 0; _casesIndex < caseCollection.Count; _casesIndex++)
                {
                    if (caseCollection[_casesIndex].ScreenCase == targetSlider.SwitchCase.ActualValue)
                    {
                        _result = this.GetSlider(caseCollection[_casesIndex].Sliders, targetSlider);
                    }
                }
            }

            return _result;
        }

        /// <summary>
        /// An id of -1 or a null list gives null rather than an empty list; a real id with no
        /// matches gives an empty list, which callers check with `Count &gt; 0`.
        /// </summary>
        public List<XmlStateMachine_Slider> GetSliders(List<XmlStateMachine_Slider> sliderCollection, int targetSliderId)
        {
            List<XmlStateMachine_Slider> _result = null;

            if (sliderCollection != null && targetSliderId != -1)
            {
                _result = sliderCollection.FindAll(tmp => tmp.Id == targetSliderId);
            }

            return _result;
        }

        /// <summary>
        /// Each picture-name and full-name getter resolves the slider, then passes the back, front
        /// or cursor image id to the shared picture helper; an unresolved slider gives null.
        /// </summary>
        public string GetSliderBackPictureName(StateMachineObjectDefinition targetSlider)
        {
            string _result = null;
            XmlStateMachine_Slider _targetSlider = this.GetSlider(targetSlider);

            if (_targetSlider != null)
                _result = this.GetPictureName(_targetSlider.BackImageId);

            return _result;
        }

        public string GetSliderFrontPictureName(StateMachineObjectDefinition targetSlider)
        {
            string _result = null;
            XmlStateMachine_Slider _targetSlider = this.GetSlider(targetSlider);

            if (_targetSlider != null)
                _result = this.GetPictureName(_targetSlider.FrontImageId);

            return _result;
        }

        public string GetSliderCursorPictureName(StateMachineObjectDefinition targetSlider)
        {
            string _result = null;
            XmlStateMachine_Slider _targetSlider = this.GetSlider(targetSlider);

            if (_targetSlider != null)
                _result = this.GetPictureName(_targetSlider.CursorImageId);

            return _result;
        }

        public string GetSliderBackPictureFullName(StateMachineObjectDefinition targetSlider)
        {
            string _result = null;
            XmlStateMachine_Slider _targetSlider = this.GetSlider(targetSlider);

            if (_targetSlider != null)
                _result = this.GetPictureFullName(_targetSlider.BackImageId);

            return _result;
        }

        public string GetSliderFrontPictureFullName(StateMachineObjectDefinition targetSlider)
        {
            string _result = null;
            XmlStateMachine_Slider _targetSlider = this.GetSlider(targetSlider);

            if (_targetSlider != null)
                _result = this.GetPictureFullName(_targetSlider.FrontImageId);

            return _result;
        }

        public string GetSliderCursorPictureFullName(StateMachineObjectDefinition targetSlider)
        {
            string _result = null;
            XmlStateMachine_Slider _targetSlider = this.GetSlider(targetSlider);

            if (_targetSlider != null)
                _result = this.GetPictureFullName(_targetSlider.CursorImageId);

            return _result;
        }

        /// <summary>
        /// When the slider cannot be resolved, the location stays at `MediaLocation.Repository`
        /// rather than signalling a miss, so callers cannot tell a missing slider from a repository
        /// picture.
        /// </summary>
        public GigaTouchGlobal.MediaLocation GetSliderBackPictureLocation(StateMachineObjectDefinition targetSlider)
        {
            GigaTouchGlobal.MediaLocation _pictureLocation = GigaTouchGlobal.MediaLocation.Repository;
            XmlStateMachine_Slider _targetSlider = this.GetSlider(targetSlider);

            if (_targetSlider != null)
                _pictureLocation = this.GetPictureLocation(_targetSlider.BackImageId);

            return _pictureLocation;
        }

        public GigaTouchGlobal.MediaLocation GetSliderFrontPictureLocation(StateMachineObjectDefinition targetSlider)
        {
            GigaTouchGlobal.MediaLocation _pictureLocation = GigaTouchGlobal.MediaLocation.Repository;
            XmlStateMachine_Slider _targetSlider = this.GetSlider(targetSlider);

            if (_targetSlider != null)
                _pictureLocation = this.GetPictureLocation(_targetSlider.FrontImageId);

            return _pictureLocation;
        }

        public GigaTouchGlobal.MediaLocation GetSliderCursorPictureLocation(StateMachineObjectDefinition targetSlider)
        {
            GigaTouchGlobal.MediaLocation _pictureLocation = GigaTouchGlobal.MediaLocation.Repository;
            XmlStateMachine_Slider _targetSlider = this.GetSlider(targetSlider);

            if (_targetSlider != null)
                _pictureLocation = this.GetPictureLocation(_targetSlider.CursorImageId);

            return _pictureLocation;
        }

        /// <summary>
        /// Language-aware variants: same slider resolution, with `pLanguageId` passed on so the
        /// picture helper can pick a per-language picture.
        /// </summary>
        public string GetSliderBackPictureName(StateMachineObjectDefinition targetSlider, int pLanguageId)
        {
            string _result = null;
            XmlStateMachine_Slider _targetSlider = this.GetSlider(targetSlider);

            if (_targetSlider != null)
                _result = this.GetPictureName(_targetSlider.BackImageId, pLanguageId);

            return _result;
        }

        public string GetSliderFrontPictureName(StateMachineObjectDefinition targetSlider, int pLanguageId)
        {
            string _result = null;
            XmlStateMachine_Slider _targetSlider = this.GetSlider(targetSlider);

            if (_targetSlider != null)
                _result = this.GetPictureName(_targetSlider.FrontImageId, pLanguageId);

            return _result;
        }

        public string GetSliderCursorPictureName(StateMachineObjectDefinition targetSlider, int pLanguageId)
        {
            string _result = null;
            XmlStateMachine_Slider _targetSlider = this.GetSlider(targetSlider);

            if (_targetSlider != null)
                _result = this.GetPictureName(_targetSlider.CursorImageId, pLanguageId);

            return _result;
        }

        public string GetSliderBackPictureFullName(StateMachineObjectDefinition targetSlider, int pLanguageId)
        {
            string _result = null;
            XmlStateMachine_Slider _targetSlider = this.GetSlider(targetSlider);

            if (_targetSlider != null)
                _result = this.GetPictureFullName(_targetSlider.BackImageId, pLanguageId);

            return _result;
        }

        public string GetSliderFrontPictureFullName(StateMachineObjectDefinition targetSlider, int pLanguageId)
        {
            string _result = null;
            XmlStateMachine_Slider _targetSlider = this.GetSlider(targetSlider);

            if (_targetSlider != null)
                _result = this.GetPictureFullName(_targetSlider.FrontImageId, pLanguageId);

            return _result;
        }

        public string GetSliderCursorPictureFullName(StateMachineObjectDefinition targetSlider, int pLanguageId)
        {
            string _result = null;
            XmlStateMachine_Slider _targetSlider = this.GetSlider(targetSlider);

            if (_targetSlider != null)
                _result = this.GetPictureFullName(_targetSlider.CursorImageId, pLanguageId);

            return _result;
        }

        /// <summary>
        /// Same `Repository` default as the overloads without a language when the slider is not
        /// found; only the picture lookup receives the language id.
        /// </summary>
        public GigaTouchGlobal.MediaLocation GetSliderBackPictureLocation(StateMachineObjectDefinition targetSlider, int pLanguageId)
        {
            GigaTouchGlobal.MediaLocation _pictureLocation = GigaTouchGlobal.MediaLocation.Repository;
            XmlStateMachine_Slider _targetSlider = this.GetSlider(targetSlider);

            if (_targetSlider != null)
                _pictureLocation = this.GetPictureLocation(_targetSlider.BackImageId, pLanguageId);

            return _pictureLocation;
        }

        public GigaTouchGlobal.MediaLocation GetSliderFrontPictureLocation(StateMachineObjectDefinition targetSlider, int pLanguageId)
        {
            GigaTouchGlobal.MediaLocation _pictureLocation = GigaTouchGlobal.MediaLocation.Repository;
            XmlStateMachine_Slider _targetSlider = this.GetSlider(targetSlider);

            if (_targetSlider != null)
                _pictureLocation = this.GetPictureLocation(_targetSlider.FrontImageId, pLanguageId);

            return _pictureLocation;
        }

        public GigaTouchGlobal.MediaLocation GetSliderCursorPictureLocation(StateMachineObjectDefinition targetSlider, int pLanguageId)
        {
            GigaTouchGlobal.MediaLocation _pictureLocation = GigaTouchGlobal.MediaLocation.Repository;
            XmlStateMachine_Slider _targetSlider = this.GetSlider(targetSlider);

            if (_targetSlider != null)
                _pictureLocation = this.GetPictureLocation(_targetSlider.CursorImageId, pLanguageId);

            return _pictureLocation;
        }

        /// <summary>
        /// -1 in `FontId` means no font is assigned; a slider that cannot be found also gives
        /// false.
        /// </summary>
        public bool HasSliderFontId(StateMachineObjectDefinition targetSlider)
        {
            bool _result = false;
            XmlStateMachine_Slider _targetSlider = this.GetSlider(targetSlider);

            if (_targetSlider != null)
                _result = _targetSlider.FontId != -1;

            return _result;
        }

        /// <summary>
        /// Reports whether the slider's font is locked. Outside the super-permission bypass, the
        /// final check overwrites every earlier assignment: the result is the font's own `ReadOnly`
        /// only when the slider exists, has a font id, `GetFont` returns Ok and yields a font; in
        /// every other case it is true.
        /// </summary>
        public bool IsSliderFontIdReadOnly(StateMachineObjectDefinition targetSlider)
        {
            bool _result = false;

            if (!Program.UserConfig.IgnoreSuperPermissions && Program.SuperDalteno && this.IsDalteno)
            {
                _result = false;
            }
            else
            {
                GigaTouchGlobal.RetCodes _retCode = GigaTouchGlobal.RetCodes.Ok;
                XmlGlobal_Font _font = null;
                XmlStateMachine_Slider _target = this.GetSlider(targetSlider);

                if (_target != null)
                {
                    // `GetFont` is called with the object definition, not the slider's `FontId`,
                    // so the font it finds comes from its own lookup of that definition.
                    if (_target.FontId != -1)
                    {
                        _retCode = this.GetFont(targetSlider, out _font);
                    }
                    else
                    {
                        // These assignments of true are redundant with the fallback below, because
                        // `_font` is still null on these paths and the final `else` also sets
                        // true.
                        _result = true;
                    }
                }
                else
                {
                    _result = true;
                }

                // Example: the slider exists with `FontId` 3, `GetFont` returns Ok and a font with
                // `ReadOnly` false, so the result is false. If `GetFont` returned any other code,
                // the result would be true.
                if (_retCode == GigaTouchGlobal.RetCodes.Ok && _font != null)
                {
                    _result = _font.ReadOnly;
                }
                else
                {
                    _result = true;
                }
            }

            return _result;
        }

        /// <summary>
        /// Front-image lock check without a language; unlike the font check, a slider that cannot
        /// be found gives false, i.e. editable.
        /// </summary>
        public bool IsSliderFrontImageReadOnly(StateMachineObjectDefinition targetSlider)
        {
            bool _result = false;

            if (!Program.UserConfig.IgnoreSuperPermissions && Program.SuperDalteno && this.IsDalteno)
            {
                _result = false;
            }
            else
            {
                XmlStateMachine_Slider _target = this.GetSlider(targetSlider);

                if (_target != null)
                    _result = this.GetPictureReadOnly(_target.FrontImageId);
            }

            return _result;
        }

        /// <summary>
        /// Back-image lock check; same bypass and same false result when the slider cannot be
        /// found.
        /// </summary>
        public bool IsSliderBackImageReadOnly(StateMachineObjectDefinition targetSlider)
        {
            bool _result = false;

            if (!Program.UserConfig.IgnoreSuperPermissions && Program.SuperDalteno && this.IsDalteno)
            {
                _result = false;
            }
            else
            {
                XmlStateMachine_Slider _target = this.GetSlider(targetSlider);

                if (_target != null)
                    _result = this.GetPictureReadOnly(_target.BackImageId);
            }

            return _result;
        }

        /// <summary>
        /// Cursor-image lock check; same bypass and same false result when the slider cannot be
        /// found.
        /// </summary>
        public bool IsSliderCursorImageReadOnly(StateMachineObjectDefinition targetSlider)
        {
            bool _result = false;

            if (!Program.UserConfig.IgnoreSuperPermissions && Program.SuperDalteno && this.IsDalteno)
            {
                _result = false;
            }
            else
            {
                XmlStateMachine_Slider _target = this.GetSlider(targetSlider);

                if (_target != null)
                    _result = this.GetPictureReadOnly(_target.CursorImageId);
            }

            return _result;
        }

        /// <summary>
        /// Language-aware front-image lock check; `pLanguageId` only reaches `GetPictureReadOnly`,
        /// the slider lookup is the same.
        /// </summary>
        public bool IsSliderFrontImageReadOnly(StateMachineObjectDefinition targetSlider, int pLanguageId)
        {
            bool _result = false;

            if (!Program.UserConfig.IgnoreSuperPermissions && Program.SuperDalteno && this.IsDalteno)
            {
                _result = false;
            }
            else
            {
                XmlStateMachine_Slider _target = this.GetSlider(targetSlider);

                if (_target != null)
                    _result = this.GetPictureReadOnly(_target.FrontImageId, pLanguageId);
            }

            return _result;
        }

        /// <summary>
        /// Language-aware back-image lock check, structured like the front-image one.
        /// </summary>
        public bool IsSliderBackImageReadOnly(StateMachineObjectDefinition targetSlider, int pLanguageId)
        {
            bool _result = false;

            if (!Program.UserConfig.IgnoreSuperPermissions && Program.SuperDalteno && this.IsDalteno)
            {
                _result = false;
            }
            else
            {
                XmlStateMachine_Slider _target = this.GetSlider(targetSlider);

                if (_target != null)
                    _result = this.GetPictureReadOnly(_target.BackImageId, pLanguageId);
            }

            return _result;
        }

        /// <summary>
        /// Language-aware cursor-image lock check, structured like the front-image one.
        /// </summary>
        public bool IsSliderCursorImageReadOnly(StateMachineObjectDefinition targetSlider, int pLanguageId)
        {
            bool _result = false;

            if (!Program.UserConfig.IgnoreSuperPermissions && Program.SuperDalteno && this.IsDalteno)
            {
                _result = false;
            }
            else
            {
                XmlStateMachine_Slider _target = this.GetSlider(targetSlider);

                if (_target != null)
                    _result = this.GetPictureReadOnly(_target.CursorImageId, pLanguageId);
            }

            return _result;
        }

        /// <summary>
        /// Replaces a label in place, either inside a containing button (or selection button) or in
        /// a screen's top-level `Content`. The container path is taken when the definition names a
        /// container id and type, or a keyboard layout and type.
        /// </summary>
        public XmlStateMachine_Label SetLabel(XmlStateMachine_Label pSourceObject, StateMachineObjectDefinition pDefinition)
        {
            XmlStateMachine_Label _result = null;

            // -1 and `Unknown`/`None` mark an unset container or keyboard; either pair being set
            // sends the search into a button instead of the screen.
            if ((pDefinition.ContainerId != -1 && pDefinition.ContainerType != GigaTouchGlobal.PreviewableScreenObject.Unknown) || (pDefinition.KeyboardLayout != - 1 && pDefinition.KeyboardType != GigaTouchGlobal.KeyboardType.None))
            {
                XmlStateMachine_Button _targetButton = null;

                switch (pDefinition.ContainerType)
                {
                    case GigaTouchGlobal.PreviewableScreenObject.Button:
                        // Builds a fresh object definition from the container and keyboard so the
                        // button lookup resolves the containing button, not the label.
                        _targetButton = this.GetButton(new StateMachineObjectDefinition(pDefinition.ScreenId, pDefinition.Container, pDefinition.Keyboard, pDefinition.ExternalSwitchId, pDefinition.ExternalCaseId));
                        break;
                    case GigaTouchGlobal.PreviewableScreenObject.SelectionButton:
                        // Selection buttons are found by container item and keyboard layout alone;
                        // the screen id and switch or case ids are not used.
                        _targetButton = this.GetSelectionButton(pDefinition.Container, pDefinition.Keyboard.Layout);
                        break;
                }

                // If the container type is neither `Button` nor `SelectionButton`, `_targetButton`
                // stays null and nothing is replaced.
                if (_targetButton != null && _targetButton.Labels != null)
                {
                    for (int _objectIndex = 0; _objectIndex < _targetButton.Content.Count; _objectIndex++)
                    {
                        // Inside a button, matching uses `ObjectType` plus `Id`, and the loop does
                        // not stop, so every label entry with that id in the button's `Content` is
                        // replaced by the same object.
                        if (_targetButton.Content[_objectIndex].ObjectType == GigaTouchGlobal.PreviewableScreenObject.Label &&
                            _targetButton.Content[_objectIndex].Id == pSourceObject.Id)
                        {
                            _targetButton.Content[_objectIndex] = pSourceObject;
                        }
                    }
                }
            }
            else if(this.Screens != null && this.Screens.Screens != null)
            {
                for (int _screenIndex = 0; _screenIndex < this.Screens.Screens.Count; _screenIndex++)
                {
                    if (this.Screens.Screens[_screenIndex].Id == pDefinition.ScreenId)
                    {
                        if (this.Screens.Screens[_screenIndex].Labels == null)
                            break;

                        for (int _objectIndex = 0; _objectIndex < this.Screens.Screens[_screenIndex].Content.Count; _objectIndex++)
                        {
                            // On a screen, matching uses the exact runtime type, and only the
                            // first label with that id is replaced.
                            if (this.Screens.Screens[_screenIndex].Content[_objectIndex].GetType() == typeof(XmlStateMachine_Label) &&
                                ((XmlStateMachine_Label)this.Screens.Screens[_screenIndex].Content[_objectIndex]).Id == pSourceObject.Id)
                            {
                                this.Screens.Screens[_screenIndex].Content[_objectIndex] = pSourceObject;
                                break;
                            }
                        }

                        // Only the first screen with the wanted id is searched, as in `SetSlider`.
                        break;
                    }
                }
            }

            return _result;
        }

        /// <summary>
        /// Finds a label through the same container test as `SetLabel`: inside a button by item id
        /// via `GetLabel(List, item)`, otherwise through the screen-then-switch search. An unknown
        /// container type gives null.
        /// </summary>
        public XmlStateMachine_Label GetLabel(StateMachineObjectDefinition targetLabel)
        {
            XmlStateMachine_Label _result = null;

            if ((targetLabel.ContainerId != -1 && targetLabel.ContainerType != GigaTouchGlobal.PreviewableScreenObject.Unknown) || (targetLabel.KeyboardLayout != -1 && targetLabel.KeyboardType != GigaTouchGlobal.KeyboardType.None))
            {
                XmlStateMachine_Button _targetButton = null;

                switch (targetLabel.ContainerType)
                {
                    case GigaTouchGlobal.PreviewableScreenObject.Button:
                        _targetButton = this.GetButton(new StateMachineObjectDefinition(targetLabel.ScreenId, targetLabel.Container, targetLabel.Keyboard, targetLabel.ExternalSwitchId, targetLabel.ExternalCaseId));
                        break;
                    case GigaTouchGlobal.PreviewableScreenObject.SelectionButton:
                        _targetButton = this.GetSelectionButton(targetLabel.Container, targetLabel.Keyboard.Layout);
                        break;
                }

                // Only the button's `Labels` list is searched, so a label inside a button is never
                // looked for under sub-screen switches.
                if (_targetButton != null)
                    _result = this.GetLabel(_targetButton.Labels, targetLabel.Item);
            }
            else
            {
                _result = this.GetLabel(targetLabel.ScreenId, targetLabel.Item);
            }

            return _result;
        }

        /// <summary>
        /// Returns all top-level labels with the id on the given screen; null when the screen is
        /// missing, empty when none match.
        /// </summary>
        public List<XmlStateMachine_Label> GetLabels(int targetScreenId, int targetLabelId)
        {
            List<XmlStateMachine_Label> _results = null;
            XmlStateMachine_Screen _targetScreen = null;

            _targetScreen = this.GetScreen(targetScreenId);

            if (_targetScreen != null)
                _results = this.GetLabels(_targetScreen.Labels, targetLabelId);

            return _results;
        }

        /// <summary>
        /// Screen search first, sub-screen switches only when nothing was found and the item has a
        /// `SwitchCase`; this call guards the `SwitchCase` dereferences in the switch and case
        /// overloads.
        /// </summary>
        public XmlStateMachine_Label GetLabel(int targetScreenId, StateMachineItemDefinition targetLabel)
        {
            XmlStateMachine_Label _result = null;
            XmlStateMachine_Screen _targetScreen = null;

            _targetScreen = this.GetScreen(targetScreenId);

            if (_targetScreen != null)
            {
                if (_result == null)
                    _result = this.GetLabel(_targetScreen.Labels, targetLabel);

                if (targetLabel.SwitchCase != null && _result == null)
                    _result = this.GetLabel(_targetScreen.SubScreenSwitches, targetLabel);
            }

            return _result;
        }

        /// <summary>
        /// -1 or a null list gives null; otherwise every label with that id, possibly an empty
        /// list.
        /// </summary>
        public List<XmlStateMachine_Label> GetLabels(List<XmlStateMachine_Label> lblCollection, int targetLabelId)
        {
            List<XmlStateMachine_Label> _result = null;

            if (lblCollection != null && targetLabelId != -1)
            {
                _result = lblCollection.FindAll(tmp => tmp.Id == targetLabelId);
            }

            return _result;
        }

        /// <summary>
        /// Same selection rule as the slider version: one match or no switch case takes the first
        /// match, otherwise `ReadSwitch` and `ReadCase` must equal the item's switch name and
        /// actual value, else null.
        /// </summary>
        public XmlStateMachine_Label GetLabel(List<XmlStateMachine_Label> lblCollection, StateMachineItemDefinition targetLabel)
        {
            List<XmlStateMachine_Label> _lblCollection = null;
            XmlStateMachine_Label _result = null;

            _lblCollection = this.GetLabels(lblCollection, targetLabel.Id);

            if (_lblCollection != null && _lblCollection.Count > 0)
            {
                if (_lblCollection.Count == 1 || targetLabel.SwitchCase == null)
                {
                    _result = _lblCollection[0];
                }
                else
                {
                    _result = _lblCollection.Find(tmp => tmp.ReadSwitch == targetLabel.SwitchCase.Name && tmp.ReadCase == targetLabel.SwitchCase.ActualValue);
                }
            }

            return _result;
        }

        /// <summary>
        /// Unlike the slider version, this stops at the first switch whose name matches, so a later
        /// switch with the same name is never searched.
        /// </summary>
        public XmlStateMachine_Label GetLabel(List<XmlStateMachine_SubScreenSwitch> switchCollection, StateMachineItemDefinition targetLabel)
        {
            XmlStateMachine_Label _result = null;

            if (switchCollection != null)
            {
                for (int _switchIndex = 0; _switchIndex < switchCollection.Count; _switchIndex++)
                {
                    if (switchCollection[_switchIndex].ScreenSwitch == targetLabel.SwitchCase.Name)
                    {
                        _result = this.GetLabel(switchCollection[_switchIndex].Cases, targetLabel);
                        break;
                    }
                }
            }

            return _result;
        }

        /// <summary>
        /// Stops at the first case whose `ScreenCase` equals the item's actual value and searches
        /// only that case's labels.
        /// </summary>
        public XmlStateMachine_Label GetLabel(List<XmlStateMachine_SubScreenCase> caseCollection, StateMachineItemDefinition targetLabel)
        {
            XmlStateMachine_Label _result = null;

            if (caseCollection != null)
            {
                for (int _casesIndex = 0; _casesIndex < caseCollection.Count; _casesIndex++)
                {
                    if (caseCollection[_casesIndex].ScreenCase == targetLabel.SwitchCase.ActualValue)
                    {
                        _result = this.GetLabel(caseCollection[_casesIndex].Labels, targetLabel);
                        break;
                    }
                }
            }

            return _result;
        }

        /// <summary>
        /// Range read that drops the list of source file kinds and returns only the messages and
        /// the return code.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetMessages(int pMinId, int pMaxId, out XmlCommon_Messages pMessages)
        {
            List<GigaTouchGlobal.MessagesFiles> _files = null;

            return this.GetMessages(pMinId, pMaxId, out _files, out pMessages);
        }

        /// <summary>
        /// Reads every id from `pMinId` to `pMaxId` inclusive and records each distinct source file
        /// kind once. Example: ids 10 to 12 all found in TS give three messages and `pFiles` =
        /// [Ts]. If `pMinId` &gt; `pMaxId` the loop never runs, so both outputs become null and Ok
        /// is returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetMessages(int pMinId, int pMaxId, out List<GigaTouchGlobal.MessagesFiles> pFiles, out XmlCommon_Messages pMessages)
        {
            GigaTouchGlobal.RetCodes _retCode = GigaTouchGlobal.RetCodes.Ok;
            XmlCommon_Message _message = null;
            GigaTouchGlobal.MessagesFiles _file = GigaTouchGlobal.MessagesFiles.Ts;
            bool _foundType = false;

            pFiles = new List<GigaTouchGlobal.MessagesFiles>();
            pMessages = new XmlCommon_Messages();

            #region Read all the messages

            try
            {
                for (int _idIndex = pMinId; _idIndex <= pMaxId; _idIndex++)
                {
                    // The loop stops at the first id whose lookup returns a code other than Ok;
                    // messages already read are kept and that code is returned.
                    _retCode = this.GetMessage(_idIndex, out _file, out _message);

                    if (_retCode != GigaTouchGlobal.RetCodes.Ok)
                        break;

                    pMessages.Messages.Add(_message);

                    _foundType = false;

                    // Linear duplicate check keeps the file kinds in first-seen order; the list
                    // never holds more than a few kinds, so a set is not needed.
                    for (int _fileKeyIndex = 0; _fileKeyIndex < pFiles.Count; _fileKeyIndex++)
                    {
                        if (pFiles[_fileKeyIndex] == _file)
                        {
                            _foundType = true;
                            break;
                        }
                    }

                    if (!_foundType)
                        pFiles.Add(_file);
                }
            }
            catch (Exception exc)
            {
                // Any exception is logged through `WriteException`, whose code becomes the return
                // value; partial results gathered before the throw are still returned.
                _retCode = GigaTouchGlobal.WriteException(exc);
            }

            #endregion

            #region Cleanup return variables

            // Empty collections are turned into null, so callers test for null rather than for
            // `Count == 0`.
            if (pFiles.Count == 0)
                pFiles = null;
            
            if (pMessages.Messages.Count == 0)
                pMessages = null;

            #endregion

            return _retCode;
        }

        /// <summary>
        /// Id-list read that drops the list of source file kinds.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetMessages(List<int> pIds, out XmlCommon_Messages pMessages)
        {
            List<GigaTouchGlobal.MessagesFiles> _files = null;

            return this.GetMessages(pIds, out _files, out pMessages);
        }

        /// <summary>
        /// Same reading, stopping and duplicate rules as the range overload, but over an explicit
        /// id list in its given order; a null list gives null outputs and Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetMessages(List<int> pIds, out List<GigaTouchGlobal.MessagesFiles> pFiles, out XmlCommon_Messages pMessages)
        {
            GigaTouchGlobal.RetCodes _retCode = GigaTouchGlobal.RetCodes.Ok;
            XmlCommon_Message _message = null;
            GigaTouchGlobal.MessagesFiles _file = GigaTouchGlobal.MessagesFiles.Ts;
            bool _foundType = false;

            pFiles = new List<GigaTouchGlobal.MessagesFiles>();
            pMessages = new XmlCommon_Messages();

            #region Read all the messages

            try
            {
                if (pIds != null)
                {
                    for (int _idIndex = 0; _idIndex < pIds.Count; _idIndex++)
                    {
                        _retCode = this.GetMessage(pIds[_idIndex], out _file, out _message);

                        if (_retCode != GigaTouchGlobal.RetCodes.Ok)
                            break;

                        pMessages.Messages.Add(_message);

                        _foundType = false;

                        for (int _fileKeyIndex = 0; _fileKeyIndex < pFiles.Count; _fileKeyIndex++)
                        {
                            if (pFiles[_fileKeyIndex] == _file)
                            {
                                _foundType = true;
                                break;
                            }
                        }

                        if (!_foundType)
                            pFiles.Add(_file);
                    }
                }
            }
            catch (Exception exc)
            {
                _retCode = GigaTouchGlobal.WriteException(exc);
            }

            #endregion

            #region Cleanup return variables

            if (pFiles.Count == 0)
                pFiles = null;

            if (pMessages.Messages.Count == 0)
                pMessages = null;

            #endregion

            return _retCode;
        }

        /// <summary>
        /// Requests the Vm, Ts, Products, Categories and Promotions kinds in that order and returns
        /// their combined messages.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetMessages(out XmlCommon_Messages pMessages)
        {
            List<GigaTouchGlobal.MessagesFiles> _files = null;

            _files = new List<GigaTouchGlobal.MessagesFiles>();

            _files.Add(GigaTouchGlobal.MessagesFiles.Vm);
            _files.Add(GigaTouchGlobal.MessagesFiles.Ts);
            _files.Add(GigaTouchGlobal.MessagesFiles.Products);
            _files.Add(GigaTouchGlobal.MessagesFiles.Categories);
            _files.Add(GigaTouchGlobal.MessagesFiles.Promotions);

            return this.GetMessages(_files, out pMessages);
        }

        /// <summary>
        /// Concatenates whole message sets by file kind in the order given by `pFiles`: the Vm kind
        /// appends all of `MessagesVM`, the Ts kind all of `MessagesTS`, and a set that is null is
        /// skipped. The same kind listed twice is appended twice.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetMessages(List<GigaTouchGlobal.MessagesFiles> pFiles, out XmlCommon_Messages pMessages)
        {
            GigaTouchGlobal.RetCodes _retCode = GigaTouchGlobal.RetCodes.Ok;
            List<XmlCommon_Message> _messages = null;

            pMessages = null;

            try
            {
                _messages = new List<XmlCommon_Message>();

                if (pFiles != null)
                {
                    for (int _fileIndex = 0; _fileIndex < pFiles.Count; _fileIndex++)
                    {
                        switch (pFiles[_fileIndex])
                        {
                            case GigaTouchGlobal.MessagesFiles.Vm:

                                if (_retCode == GigaTouchGlobal.RetCodes.Ok && this.MessagesVM != null)
                                {
                                    _messages.AddRange(this.MessagesVM.Messages);
                                }

                                break;

                            case GigaTouchGlobal.MessagesFiles.Ts:

                                if (_retCode == GigaTouchGlobal.RetCodes.Ok && this.MessagesTS != null)
                                {
                                    _messages.AddRange(this.MessagesTS.Messages);
                                }

                                break;
                        }
                    }
                }

                // With nothing gathered, `pMessages` stays null while the code is still Ok.
                if (_messages.Count == 0)
                    _messages = null;

                if (_messages != null)
                {
                    // Wraps the gathered list in a new `XmlCommon_Messages`.
                    pMessages = new XmlCommon_Messages(_messages);
                }
            }
            catch (Exception exc)
            {
                _retCode = GigaTouchGlobal.WriteException(exc);
            }

            return _retCode;
        }

        /// <summary>
        /// Convenience lookup that returns null on a non-Ok code; a message that is not found also
        /// comes back as null, because the full overload sets it to null.
        /// </summary>
        public XmlCommon_Message GetMessage(int pId)
        {
            XmlCommon_Message _message = null;
            GigaTouchGlobal.MessagesFiles _file = GigaTouchGlobal.MessagesFiles.Unknown;

            if (this.GetMessage(pId, out _file, out _message) != GigaTouchGlobal.RetCodes.Ok)
                _message = null;

            return _message;
        }

        /// <summary>
        /// Drops the source file kind and returns the full overload's code and message.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetMessage(int pId, out XmlCommon_Message pMessage)
        {
            GigaTouchGlobal.MessagesFiles _file = GigaTouchGlobal.MessagesFiles.Unknown;

            return this.GetMessage(pId, out _file, out pMessage);
        }

        /// <summary>
        /// Resolves one message id: TS is tried only when `pId` lies inside its `MinId`..`MaxId`
        /// range; VM is then tried with no range check. A miss in both returns Ok with `pFile`
        /// Unknown and `pMessage` null, so a non-Ok code only comes from an exception.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetMessage(int pId, out GigaTouchGlobal.MessagesFiles pFile, out XmlCommon_Message pMessage)
        {
            GigaTouchGlobal.RetCodes _result = GigaTouchGlobal.RetCodes.Ok;
            bool _isFound = false;

            pFile = GigaTouchGlobal.MessagesFiles.Unknown;
            // Pre-creating the message means the `pMessage != null` test below is always true on
            // entry.
            pMessage = new XmlCommon_Message();

            try
            {
                if (pMessage != null)
                {
                    // Example: with TS covering 100 to 199, id 150 is looked up in TS first; id 50
                    // skips TS and is looked up only in VM.
                    if (!_isFound && this.MessagesTS != null && this.MessagesTS.MinId <= pId && pId <= this.MessagesTS.MaxId)
                    {
                        pMessage = this.MessagesTS.GetMessage(pId);

                        if (_result == GigaTouchGlobal.RetCodes.Ok && pMessage != null)
                        {
                            pFile = GigaTouchGlobal.MessagesFiles.Ts;
                            _isFound = true;
                        }
                    }

                    // VM is consulted only when TS was out of range, absent or returned null, so
                    // an id present in both sets resolves to TS.
                    if (!_isFound && this.MessagesVM != null)
                    {
                        pMessage = this.MessagesVM.GetMessage(pId);

                        if (_result == GigaTouchGlobal.RetCodes.Ok && pMessage != null)
                        {
                            pFile = GigaTouchGlobal.MessagesFiles.Vm;
                            _isFound = true;
                        }
                    }

                    // Clears both outputs on a miss so callers never get a half-filled result.
                    if (!_isFound)
                    {
                        pFile = GigaTouchGlobal.MessagesFiles.Unknown;
                        pMessage = null;
                    }
                }
            }
            catch (Exception exc)
            {
                // An exception during lookup is logged, and the `WriteException` code is returned
                // with whatever outputs were set before the throw.
                _result = GigaTouchGlobal.WriteException(exc);
            }

            return _result;
        }
    }

}
