/*
 * Keeps the package's playlist XML, selection keys and screen definitions in step with edits, and
 * works out which variables a screen reads. The playlist setters find a slot with GetPlaylistIndex
 * and then replace or append data there. The media methods push each playlist's pictures and
 * animations into the shared Pictures and Animations lists and later remove them again by id
 * range. GetScreenVariables walks every control kind on one screen, merges the switch names they
 * read into one ScreenVariables collection with a default for each, and asks GetScreenPages for a
 * "Page" variable when no control reads one. GetScreenPages and GetSubScreenPages collect page
 * numbers from controls, and from keyboards and containers after they are turned into buttons.
 */
using System;

using System.Collections.Generic;

using RetCodes = GigaTouch.GigaTouchGlobal.RetCodes;
using GigaTouch.XmlConversion;
using static GigaTouch.Editors.editorPlaylists;

// ------------------------------------------------------------ //
namespace GigaTouch.Package
{
    public partial class MMI
    {
        // ---------------------------------------------------------------------------------------------------------- //
        public    RetCodes SetPlaylist(GigaTouch.Editors.editorPlaylists.PlaylistType pType, XmlPlaylists_Playlist pNewPlaylist)
        {
            // Starts at Ok so that both the replace path and the append path report success; only
            // the catch changes it.
            RetCodes Ret = RetCodes.Ok;
            int Index = -1;

            try
            {
                // GetPlaylistIndex maps the playlist type to a position in the Playlists list; any
                // negative result counts as not present, so the new playlist is appended instead
                // of written to a slot.
                Index = this.GetPlaylistIndex(pType);

                if (Index >= 0)
                {
                    // Replaces the whole playlist object at that slot; the previous object is no
                    // longer held by this list.
                    playlistsXml.Playlists.Playlists[Index] = pNewPlaylist;
                }
                else
                {
                    // With no slot for this type the playlist goes to the end of the list; nothing
                    // here checks that pNewPlaylist actually belongs to pType.
                    playlistsXml.Playlists.Playlists.Add(pNewPlaylist);
                }
            }
            catch (Exception Ex_)
            {
                // Any exception, for instance from a null playlistsXml or Playlists chain, is
                // logged through WriteException, and its return code is passed back in place of
                // Ok.
                Ret = GigaTouchGlobal.WriteException(Ex_);
            }


            return Ret;
        }
        /// <summary>
        /// Direct pass-through to the playlist XML object, which creates the step and reports its
        /// position in pItemIndex; this method adds no exception handling of its own.
        /// </summary>
        public    RetCodes AddPlaylistStep(PlaylistType pPlaylistType, out int pItemIndex)
        {
            return playlistsXml.AddPlaylistStep(pPlaylistType, out pItemIndex);
        }

        // ---------------------------------------------------------------------------------------------------------- //
        public    RetCodes AddPlaylistMediaDefinitionsToGlobalMediaList()
        {
            // Ret gates every later registration. Once one SetItems call returns anything other
            // than Ok, every following check fails and the remaining playlists are skipped, so the
            // caller sees the first failing code.
            RetCodes Ret = RetCodes.Ok;

            try
            {
                // STANDBY
                if (HasPlaylist_Standby == true)
                {
                    // Standby and Disabled playlists register their full picture and animation
                    // lists, unlike Rotation and Direct below, which are first cut down to an id
                    // range.
                    if ((Ret == RetCodes.Ok) && (GetPlaylist(PlaylistType.Standby).Pictures != null))
                    {
                        // Each SetItems call gets the media definitions, the playlist's Path_Linux
                        // and the group from GetPlaylistStandardGroup for the same type, so all
                        // three arguments must refer to the same playlist.
                        Ret = Pictures.SetItems(GetPlaylist(PlaylistType.Standby).Pictures.Pictures, GetPlaylist(PlaylistType.Standby).Path_Linux, GetPlaylistStandardGroup(PlaylistType.Standby));
                    }

                    if ((Ret == RetCodes.Ok) && (GetPlaylist(PlaylistType.Standby).Animations != null))
                    {
                        // Animations follow pictures for each playlist, and run only if the
                        // picture registration left Ret at Ok.
                        Ret = Animations.SetItems(GetPlaylist(PlaylistType.Standby).Animations.Animations, GetPlaylist(PlaylistType.Standby).Path_Linux, GetPlaylistStandardGroup(PlaylistType.Standby));
                    }
                }

                // DISABLED
                if (HasPlaylist_Disabled == true)
                {
                    if ((Ret == RetCodes.Ok) && (GetPlaylist(PlaylistType.Disabled).Pictures != null))
                    {
                        Ret = Pictures.SetItems(GetPlaylist(PlaylistType.Disabled).Pictures.Pictures, GetPlaylist(PlaylistType.Disabled).Path_Linux, GetPlaylistStandardGroup(PlaylistType.Disabled));
                    }

                    if ((Ret == RetCodes.Ok) && (GetPlaylist(PlaylistType.Disabled).Animations != null))
                    {
                        Ret = Animations.SetItems(GetPlaylist(PlaylistType.Disabled).Animations.Animations, GetPlaylist(PlaylistType.Disabled).Path_Linux, GetPlaylistStandardGroup(PlaylistType.Disabled));
                    }
                }

                // DISPENSING ROTATION
                if (HasPlaylist_DispensingRotation == true)
                {
                    // GetDefinitions keeps only the rotation playlist's entries with ids from
                    // Playlist3IdMin to Playlist3IdMax.
                    // RemovePlaylistMediaDefinitionsFromGlobalMediaList uses the same range for
                    // its third removal, so adding and removing match only while these bounds stay
                    // unchanged between the two calls.
                    if ((Ret == RetCodes.Ok) && (GetPlaylist(PlaylistType.Rotation).Pictures != null))
                    {
                        Ret = Pictures.SetItems(GetPlaylist(PlaylistType.Rotation).Pictures.GetDefinitions(Playlist3IdMin, Playlist3IdMax), GetPlaylist(PlaylistType.Rotation).Path_Linux, GetPlaylistStandardGroup(PlaylistType.Rotation));
                    }

                    if ((Ret == RetCodes.Ok) && (GetPlaylist(PlaylistType.Rotation).Animations != null))
                    {
                        Ret = Animations.SetItems(GetPlaylist(PlaylistType.Rotation).Animations.GetDefinitions(Playlist3IdMin, Playlist3IdMax), GetPlaylist(PlaylistType.Rotation).Path_Linux, GetPlaylistStandardGroup(PlaylistType.Rotation));
                    }
                }

                // DISPENSING DIRECT
                if (HasPlaylist_DispensingDirect == true)
                {
                    // Direct dispensing is filtered by the Playlist4 range in the same way; if
                    // either bound changes after this runs, the removal method clears a different
                    // id span than the one registered here.
                    if ((Ret == RetCodes.Ok) && (GetPlaylist(PlaylistType.Direct).Pictures != null))
                    {
                        Ret = Pictures.SetItems(GetPlaylist(PlaylistType.Direct).Pictures.GetDefinitions(Playlist4IdMin, Playlist4IdMax), GetPlaylist(PlaylistType.Direct).Path_Linux, GetPlaylistStandardGroup(PlaylistType.Direct));
                    }

                    if ((Ret == RetCodes.Ok) && (GetPlaylist(PlaylistType.Direct).Animations != null))
                    {
                        Ret = Animations.SetItems(GetPlaylist(PlaylistType.Direct).Animations.GetDefinitions(Playlist4IdMin, Playlist4IdMax), GetPlaylist(PlaylistType.Direct).Path_Linux, GetPlaylistStandardGroup(PlaylistType.Direct));
                    }
                }
            }
            catch (Exception Ex_)
            {
                // An exception from any GetPlaylist or SetItems call stops all remaining
                // registrations, while items already set before it stay in the global lists.
                Ret = GigaTouchGlobal.WriteException(Ex_);
            }

            return Ret;
        }
        public    RetCodes RemovePlaylistMediaDefinitionsFromGlobalMediaList()
        {
            // As in the add method, Ret gates each step, so the first failing RemoveItems call
            // ends all later removals.
            RetCodes Ret = RetCodes.Ok;

            try
            {
                // A bound of -1 means the range is unset. Both bounds must be set before anything
                // is removed, so a half-set range such as Min 10 with Max -1 is left alone.
                if ((Playlist1IdMin != -1) && (Playlist1IdMax != -1))
                {
                    if (Ret == RetCodes.Ok)
                    {
                        // For each range pictures are removed before animations, and a failure in
                        // either skips everything after it through the Ret checks.
                        Ret = Pictures.RemoveItems(Playlist1IdMin, Playlist1IdMax);                        
                    }

                    if (Ret == RetCodes.Ok)
                    {
                        Ret = Animations.RemoveItems(Playlist1IdMin, Playlist1IdMax);
                    }
                }

                // The second range follows the same rule; ranges 1 and 2 are only removed here,
                // since the add method registers Standby and Disabled media without a range
                // filter.
                if ((Playlist2IdMin != -1) && (Playlist2IdMax != -1))
                {
                    if (Ret == RetCodes.Ok)
                    {
                        Ret = Pictures.RemoveItems(Playlist2IdMin, Playlist2IdMax);
                    }

                    if (Ret == RetCodes.Ok)
                    {
                        Ret = Animations.RemoveItems(Playlist2IdMin, Playlist2IdMax);
                    }
                }

                // Range 3 matches the filter used when the rotation playlist's media were added.
                if ((Playlist3IdMin != -1) && (Playlist3IdMax != -1))
                {
                    if (Ret == RetCodes.Ok)
                    {
                        Ret = Pictures.RemoveItems(Playlist3IdMin, Playlist3IdMax);
                    }

                    if (Ret == RetCodes.Ok)
                    {
                        Ret = Animations.RemoveItems(Playlist3IdMin, Playlist3IdMax);
                    }
                }

                // Range 4 matches the filter used for the direct dispensing playlist.
                if ((Playlist4IdMin != -1) && (Playlist4IdMax != -1))
                {
                    if (Ret == RetCodes.Ok)
                    {
                        Ret = Pictures.RemoveItems(Playlist4IdMin, Playlist4IdMax);
                    }

                    if (Ret == RetCodes.Ok)
                    {
                        Ret = Animations.RemoveItems(Playlist4IdMin, Playlist4IdMax);
                    }
                }
            }
            catch (Exception Ex_)
            {
                Ret = GigaTouchGlobal.WriteException(Ex_);
            }            

            return Ret;
        }

        // ---------------------------------------------------------------------------------------------------------- //
        public    void RedirectPlaylistContentToRepository()
        {
            // Does nothing when the XML object or its Playlists wrapper is null, and reports no
            // error in that case.
            if ((this.playlistsXml != null) &&  (this.playlistsXml.Playlists != null) && (this.playlistsXml.Playlists != null))
            {
                for (int j = 0; j < this.playlistsXml.Playlists.Playlists.Count; j++)
                {
                    // Each playlist performs its own redirection, in list order; this method only
                    // forwards the call to every entry.
                    this.playlistsXml.Playlists.Playlists[j].RedirectPlaylistContentToRepository();
                }
            }
        }

        // ---------------------------------------------------------------------------------------------------------- //
        public    RetCodes SetSelectionDescription(int pSelectionId, string pNewDescription)
        {
            // Fail is the default, so an unknown selection id is reported without throwing; only a
            // found entry changes it to Ok.
            RetCodes Ret = RetCodes.Fail;
            int Index = -1;

            // The -1 returned for a missing id is the only case checked below.
            Index = keySelections.GetIndexBySelection(pSelectionId);

            if (Index != -1)
            {
                // Only the Description string is replaced; unlike SetSelectionNameId, no second
                // list is updated.
                keySelections.Selections[Index].Description = pNewDescription;
                Ret = RetCodes.Ok;
            }

            return
                Ret;
        }
        public    RetCodes SetSelectionNameId(int pSelectionId, int pNewId)
        {
            // Fail stays the result when the selection id is not found; nothing is changed in that
            // case.
            RetCodes Ret = RetCodes.Fail;
            int Index = -1;

            List<int> TempList = null;

            Index = keySelections.GetIndexBySelection(pSelectionId);

            if (Index != -1)
            {
                // The name id is stored in two places, the selection entry and DrinkNameTextIds,
                // and both are changed together here.
                keySelections.Selections[Index].NameId = pNewId;

                // Reads the list through the property, changes one entry and assigns it back, so
                // the property setter runs with the edited list.
                TempList = this.DrinkNameTextIds;
                // The slot is the selection id modulo DrinkButtonIdKeyboardOffset, so with an
                // offset of 100, selection 205 writes slot 5. A zero offset throws
                // DivideByZeroException and a slot past the end of the list throws
                // ArgumentOutOfRangeException. There is no try block here, so both exceptions
                // reach the caller after NameId above has already changed.
                TempList[pSelectionId % this.DrinkButtonIdKeyboardOffset] = pNewId;
                this.DrinkNameTextIds = TempList;

                Ret = RetCodes.Ok;
            }

            return
                Ret;
        }

        public    RetCodes SetPlaylistSteps(PlaylistType pPlaylistType, List<XmlPlaylists_Step> pSteps)
        {
            // Ok is also returned when the playlist type has no slot, so the caller cannot tell
            // that case apart from a successful update.
            RetCodes Ret = RetCodes.Ok;
            int PlaylistIndex = -1;

            try
            {
                PlaylistIndex = this.GetPlaylistIndex(pPlaylistType);

                if (PlaylistIndex != -1)
                {
                    // The list is stored by reference, so later changes the caller makes to pSteps
                    // show up in the playlist.
                    Playlists.Playlists[PlaylistIndex].Steps.Steps = pSteps;
                    // Length is kept equal to the step count. If pSteps is null, Steps is already
                    // set to null when Count throws, Length keeps its old value and the catch
                    // returns the WriteException code.
                    Playlists.Playlists[PlaylistIndex].Steps.Length = pSteps.Count;
                }
            }
            catch (Exception Ex_)
            {
                Ret = GigaTouchGlobal.WriteException(Ex_);
            }

            return
                Ret;
        }
        public    RetCodes SetPlaylistSelectionSteps(PlaylistType pPlaylistType, List<XmlPlaylists_Step> pSteps, List<XmlPlaylists_SelectionPlayType> pTypes)
        {
            RetCodes Ret = RetCodes.Ok;
            int PlaylistIndex = -1;

            try
            {
                PlaylistIndex = this.GetPlaylistIndex(pPlaylistType);

                if (PlaylistIndex != -1)
                {
                    // Same pattern as SetPlaylistSteps, applied to the selection steps; the Length
                    // update comes after the assignment and fails the same way on a null list.
                    Playlists.Playlists[PlaylistIndex].SelectionSteps.Steps = pSteps;
                    Playlists.Playlists[PlaylistIndex].SelectionSteps.Length = pSteps.Count;

                    // The play types replace the old list with no length check against the steps,
                    // so keeping the two lists aligned is left to the caller.
                    Playlists.Playlists[PlaylistIndex].SelectionPlayTypes.Types = pTypes;
                }
            }
            catch (Exception Ex_)
            {
                Ret = GigaTouchGlobal.WriteException(Ex_);
            }

            return
                Ret;
        }


        // ---------------------------------------------------------------------------------------------------------- //
        public    RetCodes GetScreenVariables(int pTargetScreenId, out ScreenVariables pVariables)
        {
            // Only the GetScreenPages call and the catch change Ret, so collecting variables from
            // controls never produces a failure code by itself.
            RetCodes Ret = RetCodes.Ok;
            int i = 0;
            int j = 0;
            int TempIndex = -1;
            XmlStateMachine_Screen TempScreen = null;
            ScreenVariable TempVariable = null;
            int TempValue = 0;

            // pVariables stays null unless some control list on the screen has entries or more
            // than one page is found. A non-empty list whose controls all have an empty ReadSwitch
            // still yields an empty, non-null collection, so callers must handle both null and
            // empty results even when Ok is returned.
            pVariables = null;

            try
            {
                // A null screen skips all control scanning, leaving only the page lookup further
                // down.
                TempScreen = GetScreen(pTargetScreenId);

                if (TempScreen != null)
                {
                    // Every control kind follows the same pattern: create the collection on first
                    // need, then, for each control with a non-empty ReadSwitch, build a variable
                    // with one value and merge it by name.
                    if ((TempScreen.AnimationBoxes != null) && (TempScreen.AnimationBoxes.Count > 0))
                    {
                        if (pVariables == null)
                        {
                            pVariables = new ScreenVariables();
                        }

                        TempVariable = new ScreenVariable();

                        for (i = 0; i < TempScreen.AnimationBoxes.Count; i++)
                        {
                            // An empty ReadSwitch means the control reads no variable, so it
                            // contributes nothing.
                            if (TempScreen.AnimationBoxes[i].ReadSwitch != "")
                            {
                                TempVariable = new ScreenVariable();
                                TempVariable.Name = TempScreen.AnimationBoxes[i].ReadSwitch;
                                // Each control contributes exactly one value, its ReadCase.
                                TempVariable.Add(TempScreen.AnimationBoxes[i].ReadCase);

                                // FindIndex searches everything gathered so far, across all
                                // control kinds. Two controls reading the same switch with cases 0
                                // and 2 therefore end up as one variable holding both values.
                                TempIndex = pVariables.FindIndex(TempVariable.Name);

                                if (TempIndex >= 0)
                                {
                                    pVariables[TempIndex].AddRange(TempVariable.PossibleValues);
                                }
                                else
                                {
                                    // New names are appended, so the collection keeps the order of
                                    // first appearance: animation boxes, picture boxes, sliders,
                                    // input boxes, buttons, labels, sub-screen switches, selection
                                    // keyboards, parameter keyboards, then containers.
                                    pVariables.Add(TempVariable);
                                }
                            }
                        }
                    }

                    // Picture boxes are merged the same way; a switch already seen on an animation
                    // box gains this box's case instead of getting a second entry.
                    if ((TempScreen.PictureBoxes != null) && (TempScreen.PictureBoxes.Count > 0))
                    {
                        if (pVariables == null)
                        {
                            pVariables = new ScreenVariables();
                        }

                        TempVariable = new ScreenVariable();

                        for (i = 0; i < TempScreen.PictureBoxes.Count; i++)
                        {
                            if (TempScreen.PictureBoxes[i].ReadSwitch != "")
                            {
                                TempVariable = new ScreenVariable();
                                TempVariable.Name = TempScreen.PictureBoxes[i].ReadSwitch;
                                TempVariable.Add(TempScreen.PictureBoxes[i].ReadCase);

                                TempIndex = pVariables.FindIndex(TempVariable.Name);

                                if (TempIndex >= 0)
                                {
                                    pVariables[TempIndex].AddRange(TempVariable.PossibleValues);
                                }
                                else
                                {
                                    pVariables.Add(TempVariable);
                                }
                            }
                        }
                    }

                    // Slider cases join any existing variable of the same name, or start a new
                    // one.
                    if ((TempScreen.Sliders != null) && (TempScreen.Sliders.Count > 0))
                    {
                        if (pVariables == null)
                        {
                            pVariables = new ScreenVariables();
                        }

                        TempVariable = new ScreenVariable();

                        for (i = 0; i < TempScreen.Sliders.Count; i++)
                        {
                            if (TempScreen.Sliders[i].ReadSwitch != "")
                            {
                                TempVariable = new ScreenVariable();
                                TempVariable.Name = TempScreen.Sliders[i].ReadSwitch;
                                TempVariable.Add(TempScreen.Sliders[i].ReadCase);

                                TempIndex = pVariables.FindIndex(TempVariable.Name);

                                if (TempIndex >= 0)
                                {
                                    pVariables[TempIndex].AddRange(TempVariable.PossibleValues);
                                }
                                else
                                {
                                    pVariables.Add(TempVariable);
                                }
                            }
                        }
                    }

                    // Input boxes are merged by switch name in the same way.
                    if ((TempScreen.InputBoxes != null) && (TempScreen.InputBoxes.Count > 0))
                    {
                        if (pVariables == null)
                        {
                            pVariables = new ScreenVariables();
                        }

                        TempVariable = new ScreenVariable();

                        for (i = 0; i < TempScreen.InputBoxes.Count; i++)
                        {
                            if (TempScreen.InputBoxes[i].ReadSwitch != "")
                            {
                                TempVariable = new ScreenVariable();
                                TempVariable.Name = TempScreen.InputBoxes[i].ReadSwitch;
                                TempVariable.Add(TempScreen.InputBoxes[i].ReadCase);

                                TempIndex = pVariables.FindIndex(TempVariable.Name);

                                if (TempIndex >= 0)
                                {
                                    pVariables[TempIndex].AddRange(TempVariable.PossibleValues);
                                }
                                else
                                {
                                    pVariables.Add(TempVariable);
                                }
                            }
                        }
                    }

                    // Buttons follow the same merge; a button and a label reading one switch share
                    // a single variable.
                    if ((TempScreen.Buttons != null) && (TempScreen.Buttons.Count > 0))
                    {
                        if (pVariables == null)
                        {
                            pVariables = new ScreenVariables();
                        }

                        TempVariable = new ScreenVariable();

                        for (i = 0; i < TempScreen.Buttons.Count; i++)
                        {
                            if (TempScreen.Buttons[i].ReadSwitch != "")
                            {
                                TempVariable = new ScreenVariable();
                                TempVariable.Name = TempScreen.Buttons[i].ReadSwitch;
                                TempVariable.Add(TempScreen.Buttons[i].ReadCase);

                                TempIndex = pVariables.FindIndex(TempVariable.Name);

                                if (TempIndex >= 0)
                                {
                                    pVariables[TempIndex].AddRange(TempVariable.PossibleValues);
                                }
                                else
                                {
                                    pVariables.Add(TempVariable);
                                }
                            }
                        }
                    }

                    // Labels are the last control kind handled with the single-case pattern before
                    // the sub-screen switches.
                    if ((TempScreen.Labels != null) && (TempScreen.Labels.Count > 0))
                    {
                        if (pVariables == null)
                        {
                            pVariables = new ScreenVariables();
                        }

                        TempVariable = new ScreenVariable();

                        for (i = 0; i < TempScreen.Labels.Count; i++)
                        {
                            if (TempScreen.Labels[i].ReadSwitch != "")
                            {
                                TempVariable = new ScreenVariable();
                                TempVariable.Name = TempScreen.Labels[i].ReadSwitch;
                                TempVariable.Add(TempScreen.Labels[i].ReadCase);

                                TempIndex = pVariables.FindIndex(TempVariable.Name);

                                if (TempIndex >= 0)
                                {
                                    pVariables[TempIndex].AddRange(TempVariable.PossibleValues);
                                }
                                else
                                {
                                    pVariables.Add(TempVariable);
                                }
                            }
                        }
                    }

                    // Sub-screen switches work differently from the other controls. There is no
                    // empty-name check, and every case of the switch is added, so one switch with
                    // cases 1, 2 and 3 gives a variable with all three values.
                    if ((TempScreen.SubScreenSwitches != null) && (TempScreen.SubScreenSwitches.Count > 0))
                    {
                        if (pVariables == null)
                        {
                            pVariables = new ScreenVariables();
                        }

                        TempVariable = new ScreenVariable();

                        for (i = 0; i < TempScreen.SubScreenSwitches.Count; i++)
                        {
                            TempVariable = new ScreenVariable();
                            TempVariable.Name = TempScreen.SubScreenSwitches[i].ScreenSwitch;

                            // Cases is read without a null check, so a switch with a null Cases
                            // list throws and ends the whole method through the catch.
                            for (j = 0; j < TempScreen.SubScreenSwitches[i].Cases.Count; j++)
                            {
                                TempVariable.Add(TempScreen.SubScreenSwitches[i].Cases[j].ScreenCase);
                            }

                            TempIndex = pVariables.FindIndex(TempVariable.Name);

                            if (TempIndex >= 0)
                            {
                                pVariables[TempIndex].AddRange(TempVariable.PossibleValues);
                            }
                            else
                            {
                                pVariables.Add(TempVariable);
                            }
                        }
                    }

                    // Selection keyboards read a single switch and case, like the plain controls
                    // above.
                    if ((TempScreen.SelectionKeyboards != null) && (TempScreen.SelectionKeyboards.Count > 0))
                    {
                        if (pVariables == null)
                        {
                            pVariables = new ScreenVariables();
                        }

                        TempVariable = new ScreenVariable();

                        for (i = 0; i < TempScreen.SelectionKeyboards.Count; i++)
                        {
                            if (TempScreen.SelectionKeyboards[i].ReadSwitch != "")
                            {
                                TempVariable = new ScreenVariable();
                                TempVariable.Name = TempScreen.SelectionKeyboards[i].ReadSwitch;
                                TempVariable.Add(TempScreen.SelectionKeyboards[i].ReadCase);

                                TempIndex = pVariables.FindIndex(TempVariable.Name);

                                if (TempIndex >= 0)
                                {
                                    pVariables[TempIndex].AddRange(TempVariable.PossibleValues);
                                }
                                else
                                {
                                    pVariables.Add(TempVariable);
                                }
                            }
                        }
                    }

                    if ((TempScreen.ParameterKeyboards != null) && (TempScreen.ParameterKeyboards.Count > 0))
                    {
                        if (pVariables == null)
                        {
                            pVariables = new ScreenVariables();
                        }

                        TempVariable = new ScreenVariable();

                        for (i = 0; i < TempScreen.ParameterKeyboards.Count; i++)
                        {
                            if (TempScreen.ParameterKeyboards[i].ReadSwitch != "")
                            {
                                TempVariable = new ScreenVariable();
                                TempVariable.Name = TempScreen.ParameterKeyboards[i].ReadSwitch;
                                TempVariable.Add(TempScreen.ParameterKeyboards[i].ReadCase);

                                TempIndex = pVariables.FindIndex(TempVariable.Name);

                                if (TempIndex >= 0)
                                {
                                    // Parameter keyboards and containers append straight to
                                    // PossibleValues instead of calling the variable's own
                                    // AddRange as the branches above do. Because these are
                                    // different members, a change to ScreenVariable.AddRange does
                                    // not reach these two branches.
                                    pVariables[TempIndex].PossibleValues.AddRange(TempVariable.PossibleValues);
                                }
                                else
                                {
                                    pVariables.Add(TempVariable);
                                }
                            }
                        }
                    }

                    if ((TempScreen.Containers != null) && (TempScreen.Containers.Count > 0))
                    {
                        if (pVariables == null)
                        {
                            pVariables = new ScreenVariables();
                        }

                        TempVariable = new ScreenVariable();

                        for (i = 0; i < TempScreen.Containers.Count; i++)
                        {
                            if (TempScreen.Containers[i].ReadSwitch != "")
                            {
                                TempVariable = new ScreenVariable();
                                TempVariable.Name = TempScreen.Containers[i].ReadSwitch;
                                TempVariable.Add(TempScreen.Containers[i].ReadCase);

                                TempIndex = pVariables.FindIndex(TempVariable.Name);

                                if (TempIndex >= 0)
                                {
                                    // Same direct append as for parameter keyboards; keep both
                                    // branches in step with each other when editing.
                                    pVariables[TempIndex].PossibleValues.AddRange(TempVariable.PossibleValues);
                                }
                                else
                                {
                                    pVariables.Add(TempVariable);
                                }
                            }
                        }
                    }
                }

                // Defaults are chosen only after every control has been merged, so each variable's
                // full set of values is known at this point.
                if (pVariables != null)
                {
                    foreach (ScreenVariable Variable in pVariables)
                    {
                        // Sort runs before the default is picked, so the fallback below takes the
                        // first value of the sorted set.
                        Variable.Sort();
                        // The current global value with the same name is used as the default when
                        // it is one of the values some control expects. For example, values {0, 1,
                        // 2} with a global of 1 give default 1, while a global of 5 falls back to
                        // the first entry.
                        TempValue = this.GetGlobalVariableValue(Variable.Name);

                        if (Variable.PossibleValues.Contains(TempValue) == true)
                        {
                            Variable.DefaultValue = TempValue;
                        }
                        else
                        {
                            Variable.DefaultValue = Variable.PossibleValues[0];
                        }
                    }
                }

                // Page
                if (pVariables != null)
                {
                    // TempVariable is overwritten here with the result of the name lookup, so
                    // values left over from the loops above cannot be mistaken for a Page
                    // variable. When pVariables is null, no loop ran and TempVariable is still
                    // null from its declaration.
                    TempVariable = pVariables.Find("Page");
                }

                // A Page variable read by a control takes precedence; pages are derived from the
                // layout only when no such variable exists.
                if (TempVariable == null)
                {
                    // The call goes through the current package's MMI, which need not be this
                    // instance, so the screen id is resolved against that package's screens.
                    Ret = GigaTouchGlobal.CurrentPackage.MMI.GetScreenPages(pTargetScreenId, out TempVariable);

                    // The page variable is added only when its count is above one, so a
                    // single-page screen produces no Page entry.
                    if ((Ret == RetCodes.Ok) && ((TempVariable != null) && (TempVariable.Count > 1)))
                    {
                        if (pVariables == null)
                        {
                            pVariables = new ScreenVariables();
                        }

                        // This Page variable gets no DefaultValue from the loop above, because
                        // defaults were assigned before it was added.
                        pVariables.Add(TempVariable);
                    }
                }
            }
            catch (Exception Ex_)
            {
                Ret = GigaTouchGlobal.WriteException(Ex_);
            }

            return
                Ret;
        }

        // ---------------------------------------------------------------------------------------------------------- //
        public    RetCodes GetScreenPages(int targetScreenId, out ScreenVariable pPages)
        {
            // Ret is changed only by the three conversions and the sub-screen calls; the page
            // scans themselves never change it.
            RetCodes Ret = RetCodes.Ok;
            int j = 0;
            int TempPage = -1;
            XmlStateMachine_Screen TempScreen = null;
            List<XmlStateMachine_Button> TempButtons = null;
            List<XmlStateMachine_Button> TempParamKeyboardButtons = null;
            List<XmlStateMachine_Button> TempContainerButtons = null;

            pPages = null;

            try
            {
                // pPages is created before the screen lookup, so an unknown screen still yields a
                // Page variable with no pages added and Ok, not null.
                pPages = new ScreenVariable("Page");

                TempScreen = GetScreen(targetScreenId);

                if (TempScreen != null)
                {
                    if (Ret == RetCodes.Ok)
                    {
                        // Selection keyboards, parameter keyboards and containers are turned into
                        // plain button lists so their pages can be read like other controls. Each
                        // conversion gets a fresh collection holding only a new ScreenVariable
                        // named Page, and each runs only if the previous one returned Ok. A null
                        // list is skipped by the checks below.
                        Ret = ConvertSelectionKeyboardToButtonList(TempScreen.SelectionKeyboards, new ScreenVariables() { new ScreenVariable("Page") }, out TempButtons);
                    }

                    if (Ret == RetCodes.Ok)
                    {
                        Ret = ConvertParameterKeyboardToButtonList(TempScreen.ParameterKeyboards, new ScreenVariables() { new ScreenVariable("Page") }, out TempParamKeyboardButtons);
                    }

                    if (Ret == RetCodes.Ok)
                    {
                        Ret = ConvertContainerToButtonList(TempScreen.Containers, new ScreenVariables() { new ScreenVariable("Page") }, out TempContainerButtons);
                    }

                    // TempPage remembers only the last page added from the current list, so only
                    // consecutive repeats are skipped: pages 1, 1, 2, 1 add 1, 2 and 1. It is
                    // reset to -1 before each list, so one page can also be added once per list.
                    TempPage = -1;

                    if (TempScreen.Buttons != null)
                    {
                        for (j = 0; j < TempScreen.Buttons.Count; j++)
                        {
                            // Only controls for which IsVisible(null) returns true add pages; the
                            // argument passed is null, not a set of variables.
                            if (TempScreen.Buttons[j].IsVisible(null) == true)
                            {
                                // A Page of -1 is never added.
                                if ((TempScreen.Buttons[j].Page != -1) && (TempPage != TempScreen.Buttons[j].Page))
                                {
                                    TempPage = TempScreen.Buttons[j].Page;

                                    pPages.Add(TempScreen.Buttons[j].Page);
                                }
                            }
                        }
                    }

                    TempPage = -1;

                    if (TempScreen.Labels != null)
                    {
                        for (j = 0; j < TempScreen.Labels.Count; j++)
                        {
                            if (TempScreen.Labels[j].IsVisible(null) == true)
                            {
                                if ((TempScreen.Labels[j].Page != -1) && (TempPage != TempScreen.Labels[j].Page))
                                {
                                    TempPage = TempScreen.Labels[j].Page;

                                    pPages.Add(TempScreen.Labels[j].Page);
                                }
                            }
                        }
                    }

                    TempPage = -1;

                    if (TempScreen.InputBoxes != null)
                    {
                        for (j = 0; j < TempScreen.InputBoxes.Count; j++)
                        {
                            if (TempScreen.InputBoxes[j].IsVisible(null) == true)
                            {
                                if ((TempScreen.InputBoxes[j].Page != -1) && (TempPage != TempScreen.InputBoxes[j].Page))
                                {
                                    TempPage = TempScreen.InputBoxes[j].Page;

                                    pPages.Add(TempScreen.InputBoxes[j].Page);
                                }
                            }
                        }
                    }

                    TempPage = -1;

                    if (TempScreen.PictureBoxes != null)
                    {
                        for (j = 0; j < TempScreen.PictureBoxes.Count; j++)
                        {
                            if (TempScreen.PictureBoxes[j].IsVisible(null) == true)
                            {
                                if ((TempScreen.PictureBoxes[j].Page != -1) && (TempPage != TempScreen.PictureBoxes[j].Page))
                                {
                                    TempPage = TempScreen.PictureBoxes[j].Page;

                                    pPages.Add(TempScreen.PictureBoxes[j].Page);
                                }
                            }
                        }
                    }

                    TempPage = -1;

                    if (TempScreen.AnimationBoxes != null)
                    {
                        for (j = 0; j < TempScreen.AnimationBoxes.Count; j++)
                        {
                            if (TempScreen.AnimationBoxes[j].IsVisible(null) == true)
                            {
                                if ((TempScreen.AnimationBoxes[j].Page != -1) && (TempPage != TempScreen.AnimationBoxes[j].Page))
                                {
                                    TempPage = TempScreen.AnimationBoxes[j].Page;

                                    pPages.Add(TempScreen.AnimationBoxes[j].Page);
                                }
                            }
                        }
                    }

                    TempPage = -1;

                    if (TempScreen.Sliders != null)
                    {
                        for (j = 0; j < TempScreen.Sliders.Count; j++)
                        {
                            if (TempScreen.Sliders[j].IsVisible(null) == true)
                            {
                                if ((TempScreen.Sliders[j].Page != -1) && (TempPage != TempScreen.Sliders[j].Page))
                                {
                                    TempPage = TempScreen.Sliders[j].Page;

                                    pPages.Add(TempScreen.Sliders[j].Page);
                                }
                            }
                        }
                    }

                    TempPage = -1;

                    // Progress bars add pages here, even though GetScreenVariables reads no switch
                    // from them.
                    if (TempScreen.ProgressBars != null)
                    {
                        for (j = 0; j < TempScreen.ProgressBars.Count; j++)
                        {
                            if (TempScreen.ProgressBars[j].IsVisible(null) == true)
                            {
                                if ((TempScreen.ProgressBars[j].Page != -1) && (TempPage != TempScreen.ProgressBars[j].Page))
                                {
                                    TempPage = TempScreen.ProgressBars[j].Page;

                                    pPages.Add(TempScreen.ProgressBars[j].Page);
                                }
                            }
                        }
                    }

                    TempPage = -1;

                    // The converted button lists are scanned after the screen's own controls, with
                    // the same visibility and repeat rules.
                    if (TempButtons != null)
                    {
                        for (j = 0; j < TempButtons.Count; j++)
                        {
                            if (TempButtons[j].IsVisible(null) == true)
                            {
                                if ((TempButtons[j].Page != -1) && (TempPage != TempButtons[j].Page))
                                {
                                    TempPage = TempButtons[j].Page;

                                    pPages.Add(TempButtons[j].Page);
                                }
                            }
                        }
                    }

                    TempPage = -1;

                    if (TempParamKeyboardButtons != null)
                    {
                        for (j = 0; j < TempParamKeyboardButtons.Count; j++)
                        {
                            if (TempParamKeyboardButtons[j].IsVisible(null) == true)
                            {
                                if ((TempParamKeyboardButtons[j].Page != -1) && (TempPage != TempParamKeyboardButtons[j].Page))
                                {
                                    TempPage = TempParamKeyboardButtons[j].Page;

                                    pPages.Add(TempParamKeyboardButtons[j].Page);
                                }
                            }
                        }
                    }

                    TempPage = -1;

                    if (TempContainerButtons != null)
                    {
                        for (j = 0; j < TempContainerButtons.Count; j++)
                        {
                            if (TempContainerButtons[j].IsVisible(null) == true)
                            {
                                if ((TempContainerButtons[j].Page != -1) && (TempPage != TempContainerButtons[j].Page))
                                {
                                    TempPage = TempContainerButtons[j].Page;

                                    pPages.Add(TempContainerButtons[j].Page);
                                }
                            }
                        }
                    }

                    // Each case of each sub-screen switch adds its pages into the same pPages
                    // through GetSubScreenPages.
                    if (TempScreen.SubScreenSwitches != null)
                    {
                        for (j = 0; j < TempScreen.SubScreenSwitches.Count; j++)
                        {
                            if (TempScreen.SubScreenSwitches[j].Cases != null)
                            {
                                for (int x = 0; x < TempScreen.SubScreenSwitches[j].Cases.Count; x++)
                                {
                                    Ret = this.GetSubScreenPages(TempScreen.SubScreenSwitches[j].Cases[x], ref pPages);

                                    // A failing case stops only the remaining cases of that
                                    // switch. The loop moves on to the next switch, and that
                                    // switch's first call overwrites Ret.
                                    if (Ret != RetCodes.Ok)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                if (pPages != null)
                {
                    // Sorting happens once, after every source, including sub-screen cases, has
                    // been added.
                    pPages.Sort();
                }
            }
            catch (Exception Ex_)
            {
                Ret = GigaTouchGlobal.WriteException(Ex_);
            }

            return Ret;
        }

        public    RetCodes GetSubScreenPages(XmlStateMachine_SubScreenCase screenCaseToAnalize, ref ScreenVariable pPages)
        {
            // Ret changes only through the three conversions and the catch.
            RetCodes Ret = RetCodes.Ok;
            int j = 0;
            int TempPage = -1;
            List<XmlStateMachine_Button> TempButtons = null;
            List<XmlStateMachine_Button> TempParamKeyboardButtons = null;
            List<XmlStateMachine_Button> TempContainerButtons = null;

            try
            {
                // pPages is created if the caller passes null, so this method works on its own as
                // well as when called from GetScreenPages.
                if (pPages == null)
                {
                    pPages = new ScreenVariable("Page");
                }

                // A null case adds nothing and returns Ok.
                if (screenCaseToAnalize != null)
                {
                    if (Ret == RetCodes.Ok)
                    {
                        // The conversion steps are the same as in GetScreenPages, with the same Ok
                        // gating between them.
                        Ret = ConvertSelectionKeyboardToButtonList(screenCaseToAnalize.SelectionKeyboards, new ScreenVariables() { new ScreenVariable("Page") }, out TempButtons);
                    }

                    if (Ret == RetCodes.Ok)
                    {
                        Ret = ConvertParameterKeyboardToButtonList(screenCaseToAnalize.ParameterKeyboards, new ScreenVariables() { new ScreenVariable("Page") }, out TempParamKeyboardButtons);
                    }

                    if (Ret == RetCodes.Ok)
                    {
                        Ret = ConvertContainerToButtonList(screenCaseToAnalize.Containers, new ScreenVariables() { new ScreenVariable("Page") }, out TempContainerButtons);
                    }

                    TempPage = -1;

                    // Unlike GetScreenPages, this method does not check IsVisible, so every
                    // control in the case with a page other than -1 counts.
                    if (screenCaseToAnalize.Buttons != null)
                    {
                        for (j = 0; j < screenCaseToAnalize.Buttons.Count; j++)
                        {
                            if ((screenCaseToAnalize.Buttons[j].Page != -1) && (TempPage != screenCaseToAnalize.Buttons[j].Page))
                            {
                                TempPage = screenCaseToAnalize.Buttons[j].Page;

                                pPages.Add(screenCaseToAnalize.Buttons[j].Page);
                            }
                        }
                    }

                    TempPage = -1;

                    if (screenCaseToAnalize.Labels != null)
                    {
                        for (j = 0; j < screenCaseToAnalize.Labels.Count; j++)
                        {
                            if ((screenCaseToAnalize.Labels[j].Page != -1) && (TempPage != screenCaseToAnalize.Labels[j].Page))
                            {
                                TempPage = screenCaseToAnalize.Labels[j].Page;

                                pPages.Add(screenCaseToAnalize.Labels[j].Page);
                            }
                        }
                    }

                    TempPage = -1;

                    if (screenCaseToAnalize.InputBoxes != null)
                    {
                        for (j = 0; j < screenCaseToAnalize.InputBoxes.Count; j++)
                        {
                            if ((screenCaseToAnalize.InputBoxes[j].Page != -1) && (TempPage != screenCaseToAnalize.InputBoxes[j].Page))
                            {
                                TempPage = screenCaseToAnalize.InputBoxes[j].Page;

                                pPages.Add(screenCaseToAnalize.InputBoxes[j].Page);
                            }
                        }
                    }

                    TempPage = -1;

                    if (screenCaseToAnalize.PictureBoxes != null)
                    {
                        for (j = 0; j < screenCaseToAnalize.PictureBoxes.Count; j++)
                        {
                            if ((screenCaseToAnalize.PictureBoxes[j].Page != -1) && (TempPage != screenCaseToAnalize.PictureBoxes[j].Page))
                            {
                                TempPage = screenCaseToAnalize.PictureBoxes[j].Page;

                                pPages.Add(screenCaseToAnalize.PictureBoxes[j].Page);
                            }
                        }
                    }

                    TempPage = -1;

                    if (screenCaseToAnalize.AnimationBoxes != null)
                    {
                        for (j = 0; j < screenCaseToAnalize.AnimationBoxes.Count; j++)
                        {
                            if ((screenCaseToAnalize.AnimationBoxes[j].Page != -1) && (TempPage != screenCaseToAnalize.AnimationBoxes[j].Page))
                            {
                                TempPage = screenCaseToAnalize.AnimationBoxes[j].Page;

                                pPages.Add(screenCaseToAnalize.AnimationBoxes[j].Page);
                            }
                        }
                    }

                    TempPage = -1;

                    if (screenCaseToAnalize.Sliders != null)
                    {
                        for (j = 0; j < screenCaseToAnalize.Sliders.Count; j++)
                        {
                            if ((screenCaseToAnalize.Sliders[j].Page != -1) && (TempPage != screenCaseToAnalize.Sliders[j].Page))
                            {
                                TempPage = screenCaseToAnalize.Sliders[j].Page;

                                pPages.Add(screenCaseToAnalize.Sliders[j].Page);
                            }
                        }
                    }

                    TempPage = -1;

                    if (screenCaseToAnalize.ProgressBars != null)
                    {
                        for (j = 0; j < screenCaseToAnalize.ProgressBars.Count; j++)
                        {
                            if ((screenCaseToAnalize.ProgressBars[j].Page != -1) && (TempPage != screenCaseToAnalize.ProgressBars[j].Page))
                            {
                                TempPage = screenCaseToAnalize.ProgressBars[j].Page;

                                pPages.Add(screenCaseToAnalize.ProgressBars[j].Page);
                            }
                        }
                    }

                    TempPage = -1;

                    // Converted keyboard and container buttons are scanned last, again without a
                    // visibility check.
                    if (TempButtons != null)
                    {
                        for (j = 0; j < TempButtons.Count; j++)
                        {
                            if ((TempButtons[j].Page != -1) && (TempPage != TempButtons[j].Page))
                            {
                                TempPage = TempButtons[j].Page;

                                pPages.Add(TempButtons[j].Page);
                            }
                        }
                    }

                    TempPage = -1;

                    if (TempParamKeyboardButtons != null)
                    {
                        for (j = 0; j < TempParamKeyboardButtons.Count; j++)
                        {
                            if ((TempParamKeyboardButtons[j].Page != -1) && (TempPage != TempParamKeyboardButtons[j].Page))
                            {
                                TempPage = TempParamKeyboardButtons[j].Page;

                                pPages.Add(TempParamKeyboardButtons[j].Page);
                            }
                        }
                    }

                    TempPage = -1;

                    if (TempContainerButtons != null)
                    {
                        for (j = 0; j < TempContainerButtons.Count; j++)
                        {
                            if ((TempContainerButtons[j].Page != -1) && (TempPage != TempContainerButtons[j].Page))
                            {
                                TempPage = TempContainerButtons[j].Page;

                                pPages.Add(TempContainerButtons[j].Page);
                            }
                        }
                    }
                }
            }
            catch (Exception Ex_)
            {
                Ret = GigaTouchGlobal.WriteException(Ex_);
            }

            return Ret;
        }

        #region ---------------------------------- COMMON -----------------------------------
        // -------------------------------  COMMON -------------------------------
        public    ScreenVariable GetVariable(string variableName, ScreenVariables pScreenVariables)
        {
            // Null when pScreenVariables is null; otherwise whatever Find returns for the name.
            ScreenVariable tempVariable = null;

            if (pScreenVariables != null)
            {
                tempVariable = pScreenVariables.Find(variableName);
            }

            return tempVariable;
        }
        public    int GetVariableValue(string variableName, ScreenVariables pScreenVariables)
        {
            // Returns -1 when the name or the collection is null or no variable is found, so
            // callers cannot tell that case apart from a variable whose ActualValue is -1.
            int tempValue = -1;
            ScreenVariable tempVar = null;

            if ((variableName != null) && (pScreenVariables != null))
            {
                tempVar = this.GetVariable(variableName, pScreenVariables);
            }

            if (tempVar != null)
            {
                tempValue = tempVar.ActualValue;
            }

            return tempValue;
        }

        /// <summary>
        /// True when the collection's variable with the same name has the same ActualValue as
        /// toCheck. Because a missing name yields -1, a toCheck with ActualValue -1 also passes
        /// when the collection lacks that name or is null, and a null toCheck always gives false.
        /// </summary>
        public    bool CheckVariable(ScreenVariable toCheck, ScreenVariables pScreenVariables)
        {
            int tempValue = -1;

            if ((toCheck != null) && (pScreenVariables != null))
            {
                tempValue = this.GetVariableValue(toCheck.Name, pScreenVariables);
            }

            return (toCheck != null) && (tempValue == toCheck.ActualValue);
        }
        /// <summary>
        /// Reads the integer global with this name through GetGlobals_Int; GetScreenVariables uses
        /// it to seed variable defaults.
        /// </summary>
        private    int GetGlobalVariableValue(string pVariableName)
        {
            return this.GetGlobals_Int(pVariableName);
        }
        /// <summary>
        /// Array form of the same lookup, reading one element of the named global array by index.
        /// </summary>
        private    int GetGlobalArrayValue(string pArrayName, int pArrayIndex)
        {
            return this.GetGlobals_Int(pArrayName, pArrayIndex);
        }
        #endregion
    }
}
