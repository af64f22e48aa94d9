namespace GigaTouch.Package
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using GigaTouch;
    using static GigaTouch.Editors.editorPlaylists;
    using GigaTouch.Localization;
    using GigaTouch.XmlConversion;

    public partial class MMI
    {
        #region Animations

        /// <summary>
        /// Get read-only status for supplied animation Id
        /// </summary>
        /// <param name="pId">Animation ID</param>
        /// <returns>ReadOnly status</returns>
        public bool GetAnimationReadOnly(int pId)
        {
            bool tmp = false;
            XmlCommon_Animation tmpAnimationDefinition = null;
            
            // The super-permission override comes first. When IgnoreSuperPermissions is off and
            // both Program.SuperDalteno and this.IsDalteno are set, the animation is editable
            // whatever its definition says, and no lookup is made.
            if (Program.UserConfig.IgnoreSuperPermissions == false && Program.SuperDalteno && this.IsDalteno)
            {
            	tmp = false;
            }
            else
            {
	            tmpAnimationDefinition = GetAnimationDefinition(pId);
	            
	            if (tmpAnimationDefinition != null)
	            {
	                tmp = tmpAnimationDefinition.ReadOnly;
	            }
	            else
	            {
	                // An id with no animation definition counts as read-only, so unknown
	                // animations are never offered for editing.
	                tmp = true;
	            }
            }
            
            return tmp;
        }
        
        /// <summary>
        /// Get the name of the animation contained in the definition of the animation box
        /// </summary>
        /// <param name="targetAnimationBox">Target animation box definition</param>
        /// <returns>Animation name</returns>
        public string GetAnimationName(StateMachineObjectDefinition targetAnimationBox)
        {
            // The name stays empty when the definition does not resolve to an animation box.
            string tmp = "";
            XmlStateMachine_AnimationBox tmpAnimationBox = GetAnimationBox(targetAnimationBox);
            
            if (tmpAnimationBox != null)
            {
                tmp = GetAnimationName(tmpAnimationBox.AnimationId);
            }
            
            return tmp;
        }

        /// <summary>
        /// Get the full name of the animation contained in the definition of the animation box
        /// </summary>
        /// <param name="targetAnimationBox">Target animation box definition</param>
        /// <returns>Full name</returns>
        public string GetAnimationFullName(StateMachineObjectDefinition targetAnimationBox)
        {
            // The full name stays empty when the definition does not resolve to an animation box.
            string tmp = "";
            XmlStateMachine_AnimationBox tmpAnimationBox = GetAnimationBox(targetAnimationBox);
            
            if (tmpAnimationBox != null)
            {
                tmp = GetAnimationFullName(tmpAnimationBox.AnimationId);
            }
            
            return tmp;
        }
        
        /// <summary>
        /// Get affected animation id's
        /// </summary>
        /// <param name="pFullName">Animation box full name</param>
        /// <returns>List containing affected animation id's</returns>
        public List<int> GetAffectedAnimationIds(string pFullName)
        {
        	// The result is null only when GetAnimationDefinitions returns null, and an empty
        	// definition list gives an empty id list.
        	List<int> tmp = null;
        	
            List<XmlCommon_Animation> tmpCommon_Animation = null;
            
            tmpCommon_Animation = GetAnimationDefinitions(pFullName);
            
            if (tmpCommon_Animation != null)
            {
            	// The capacity is preset to the definition count, which is exactly the number of
            	// ids added.
            	tmp = new List<int>(tmpCommon_Animation.Count);
            	
                for (int i = 0; i < tmpCommon_Animation.Count; i++)
                {
                    tmp.Add(tmpCommon_Animation[i].Id);
                }
            }

            return tmp;
        }

        /// <summary>
        /// Get read-only status for supplied animation-box
        /// </summary>
        /// <param name="targetAnimationBox">Target animation box definition</param>
        /// <returns>ReadOnly status</returns>
        public bool IsAnimationBoxAnimationReadOnly(StateMachineObjectDefinition targetAnimationBox)
        {
            bool tmp = false;
            
            // This is the same override as in GetAnimationReadOnly. Unlike that method, an
            // animation box that cannot be resolved is reported as not read-only (false), because
            // tmp keeps its initial value.
            if (Program.UserConfig.IgnoreSuperPermissions == false && Program.SuperDalteno && this.IsDalteno)
            {
            	tmp = false;
            }
            else
            {
                XmlStateMachine_AnimationBox tmpAnimationBox = GetAnimationBox(targetAnimationBox);
                
                if (tmpAnimationBox != null)
                {
                    // GetAnimationReadOnly repeats the override check and reports an unknown
                    // animation id as read-only.
                    tmp = GetAnimationReadOnly(tmpAnimationBox.AnimationId);
                }
            }
            
            return tmp;
        }

        #endregion
        
        #region Playlists

        /// <summary>
        /// Gets the playlists animation box from current package
        /// </summary>
        /// <param name="pType">Type of playlist</param>
        /// <returns>Playlist animation box</returns>
        public XmlStateMachine_AnimationBox GetPlaylistAnimationBox(PlaylistType pType)
        {
            XmlStateMachine_AnimationBox tmp = null;
            StateMachineObjectDefinition tmpPlaylistDefinition = null;
            int tmpScreenId = -1;
            int tmpAnimationBoxId = -1;

            // The box is read through GigaTouchGlobal.CurrentPackage.MMI rather than this
            // instance, so the result always comes from the current package.
            if (GigaTouchGlobal.CurrentPackage != null)
            {
                tmpScreenId = this.GetPlaylistScreenId(pType);
                tmpAnimationBoxId = this.GetPlaylistAnimationBoxId(pType);

                // A value of -1 marks an unknown screen or box id for this playlist type, and both
                // must be known to build the definition.
                if (tmpScreenId != -1 && tmpAnimationBoxId != -1)
                {
                    // The definition pairs the playlist screen with an AnimationBox item of the
                    // given id, which GetAnimationBox then resolves.
                    tmpPlaylistDefinition = new StateMachineObjectDefinition
                                                (tmpScreenId, new StateMachineItemDefinition
                                                                   (tmpAnimationBoxId, GigaTouchGlobal.PreviewableScreenObject.AnimationBox));
                }


                if (tmpPlaylistDefinition != null)
                {
                    tmp = GigaTouchGlobal.CurrentPackage.MMI.GetAnimationBox(tmpPlaylistDefinition);
                }
            }

            return tmp;
        }
        #endregion
        
        #region Selections
        
        /// <summary>
        /// Set a selection button on xml file
        /// </summary>
        /// <param name="pSourceObject">source object</param>
        /// <param name="pDefinition">definition of object</param>
        /// <returns>Always null</returns>
        public XmlStateMachine_Button SetSelectionButton(XmlStateMachine_Button pSourceObject, StateMachineObjectDefinition pDefinition)
        {
            // tmp is never assigned, so the method always returns null and has effect only through
            // the replacement in SelectionKeyboardTypes.
            XmlStateMachine_Button tmp = null;

            // The method acts only when the definition names either a container (id and type both
            // set) or a keyboard (layout and type both set). Here -1 and None mean unset.
            if ((pDefinition.ContainerId != -1 && pDefinition.ContainerType != GigaTouchGlobal.PreviewableScreenObject.None) ||
                (pDefinition.KeyboardLayout != -1 && pDefinition.KeyboardType != GigaTouchGlobal.KeyboardType.None))
            {
                // Only selection keyboards are changed, and every other keyboard type leaves the
                // package untouched.
                switch (pDefinition.KeyboardType)
                {
                    case GigaTouchGlobal.KeyboardType.Selection:
                        {
                            for (int i = 0; i < SelectionKeyboardTypes.SelectionKeyboardTypes.Count; i++)
                            {
                                // Only the first keyboard type with the matching layout is
                                // searched. The break below ends the outer loop after it, whether
                                // or not any button was replaced.
                                if (SelectionKeyboardTypes.SelectionKeyboardTypes[i].Layout == pDefinition.KeyboardLayout)
                                {
                                    for (int j = 0; j < SelectionKeyboardTypes.SelectionKeyboardTypes[i].Content.Count; j++)
                                    {
                                        // Both SelectionButton and plain Button entries qualify,
                                        // but only those with the definition's Id. Every matching
                                        // entry in the content is replaced, not just the first.
                                        if (SelectionKeyboardTypes.SelectionKeyboardTypes[i].Content[j].ObjectType == GigaTouchGlobal.PreviewableScreenObject.SelectionButton ||
                                            SelectionKeyboardTypes.SelectionKeyboardTypes[i].Content[j].ObjectType == GigaTouchGlobal.PreviewableScreenObject.Button)
                                        {
                                            if (SelectionKeyboardTypes.SelectionKeyboardTypes[i].Content[j].Id == pDefinition.Id)
                                            {
                                                // The entry is replaced in place in the package's
                                                // keyboard content list.
                                                SelectionKeyboardTypes.SelectionKeyboardTypes[i].Content[j]  = pSourceObject;
                                            }
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }

            return tmp;
        }

        /// <summary>
        /// Get the selection keyboard by layout
        /// </summary>
        /// <param name="targetLayout">Keyboard layout</param>
        /// <returns>XmlStateMachine_SelectionKeyboardType object, if no object find, null</returns>
        public XmlStateMachine_SelectionKeyboardType GetSelectionKeyboardType(int targetLayout)
        {
            XmlStateMachine_SelectionKeyboardType tmp = null;

            // A layout of -1 means no layout and gives null without searching. If several
            // keyboards share a layout, Find returns the first.
            if (SelectionKeyboardTypes != null && SelectionKeyboardTypes.SelectionKeyboardTypes != null && targetLayout != -1)
            {
                tmp = SelectionKeyboardTypes.SelectionKeyboardTypes.Find( delegate(XmlStateMachine_SelectionKeyboardType tmpKayboard)
                { return tmpKayboard.Layout == targetLayout; });
            }

            return tmp;
        }

        /// <summary>
        /// Search if a screen use this keyboard layout
        /// </summary>
        /// <param name="pLayoutId">keyboard layout id</param>
        /// <returns>List<int> of screen id, if no object find, null</returns>
        public List<int> GetSelectionKayboardReferencesScreenId(int pLayoutId)
        {
            List<int> tmp = null;
            try
            {

                // The result stays null when no screens are loaded.
                if (Screens != null && Screens.Screens != null)
                {
                    tmp = new List<int>();
                    for (int i = 0; i < Screens.Screens.Count; i++)
                    {
                        if (Screens.Screens[i].SelectionKeyboards != null)
                        {
                            for (int j = 0; j < Screens.Screens[i].SelectionKeyboards.Count; j++)
                            {
                                if (Screens.Screens[i].SelectionKeyboards[j].Layout == pLayoutId)
                                {
                                    tmp.Add(Screens.Screens[i].Id);
                                    // The break lists each screen at most once, even when it holds
                                    // several keyboards with this layout.
                                    break;
                                }
                            }
                        }
                    }
                    // An empty result becomes null, so callers get null both for no match and for
                    // missing screens.
                    if (tmp.Count == 0)
                    {
                        tmp = null;
                    }
                }

            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, and the caller receives whatever tmp held
                // at that point.
                GigaTouchGlobal.WriteException(ex);
            }
            return tmp;
        }

        /// <summary>
        /// Same as GetSelectionKayboardReferencesScreenId, but return a string
        /// </summary>
        /// <param name="pLayoutId">keyboard layout id</param>
        /// <returns>string of screen id, if no object find, empty string</returns>
        public string GetSelectionKayboardReferencesScreenIdString(int pLayoutId)
        {
            List<int> tmp = null;
            string description = "";
            try
            {   

                tmp = GetSelectionKayboardReferencesScreenId(pLayoutId);

                
                if(tmp != null)
                {
                    for (int i = 0; i < tmp.Count; i++)
                    {
                        // Ids are joined with ", " and no leading separator. Screens 3, 7 and 12
                        // give "3, 7, 12".
                        if(description != "")
                            description += ", ";
                        description += tmp[i].ToString();
                    }
                }

            }
            catch (Exception ex)
            {
                // The exception is logged, and the text built so far is returned.
                GigaTouchGlobal.WriteException(ex);
            }
            return description;
        }


        /// <summary>
        /// Get a button index from a keyboard layout
        /// </summary>
        /// <param name="targetButton">Target button</param>
        /// <param name="keyboardLayout">Value of layout</param>
        /// <returns>Index of button</returns>
        public int GetSelectionButtonIndex(StateMachineItemDefinition targetButton, int keyboardLayout)
        {
            int tmp = -1;
            XmlStateMachine_SelectionKeyboardType tmpXmlStateMachine_SelectionKeyboardType = null;

            tmpXmlStateMachine_SelectionKeyboardType = GetSelectionKeyboardType(keyboardLayout);

            if (tmpXmlStateMachine_SelectionKeyboardType != null)
            {
                // The result is -1 when no keyboard has this layout.
                tmp = this.GetButtonIndex(tmpXmlStateMachine_SelectionKeyboardType.Buttons, targetButton);
            }

            return tmp;
        }

        /// <summary>
        /// Get a button object from a keyboard layout
        /// </summary>
        /// <param name="targetButton">Target button</param>
        /// <param name="keyboardLayout">Value of layout</param>
        /// <returns>XmlStateMachine_Button object, if no object find, null</returns>
        public XmlStateMachine_Button GetSelectionButton(StateMachineItemDefinition targetButton, int keyboardLayout)
        {
            XmlStateMachine_Button tmp = null;
            XmlStateMachine_SelectionKeyboardType tmpXmlStateMachine_SelectionKeyboardType = null;

            tmpXmlStateMachine_SelectionKeyboardType = GetSelectionKeyboardType(keyboardLayout);

            if (tmpXmlStateMachine_SelectionKeyboardType != null)
            {
                // The result is null when no keyboard has this layout.
                tmp = this.GetButton(tmpXmlStateMachine_SelectionKeyboardType.Buttons, targetButton);
            }

            return tmp;
        }

        /// <summary>
        /// Get a selection id from button definition
        /// </summary>
        /// <param name="targetButton">Button definition</param>
        /// <param name="keyboardLayout">Keyboard layout definition</param>
        /// <returns>Selection Id</returns>
        public int GetSelectionId(StateMachineItemDefinition targetButton, int keyboardLayout)
        {
            int tmp = -1;
            XmlStateMachine_Button tmpXmlStateMachine_Button = this.GetSelectionButton(targetButton, keyboardLayout);

            if (tmpXmlStateMachine_Button != null)
            {
                // The button's Id serves as the key id in the key selection list.
                tmp = GetSelectionId(tmpXmlStateMachine_Button.Id);
            }

            return tmp;
        }

        /// <summary>
        /// Get a selection id from button key id
        /// </summary>
        /// <param name="pKeyId">Key id</param>
        /// <returns>Selection Id</returns>
        public int GetSelectionId(int pKeyId)
        {
            int tmp = -1;
            int tmpIndex = -1;

            // GetIndexByKey returns -1 when the key has no selection, and that -1 is passed on as
            // the selection id.
            tmpIndex = keySelections.GetIndexByKey(pKeyId);

            if (tmpIndex != -1)
            {
                tmp = keySelections.Selections[tmpIndex].SelectionId;
            }

            return tmp;
        }

        /// <summary>
        /// Get the key selection object from key selection list
        /// </summary>
        /// <param name="targetButton">Button definition</param>
        /// <param name="keyboardLayout">Keyboard layout definition</param>
        /// <returns>KeySelectionInfoStep object, if no object find, null</returns>
        public KeySelectionInfoStep GetKeySelection(StateMachineItemDefinition targetButton, int keyboardLayout)
        {
            // A button that cannot be resolved gives selection id -1, which the int overload turns
            // into null.
            return GetKeySelection(GetSelectionId(targetButton, keyboardLayout));
        }

        /// <summary>
        /// Get the key selection object from key selection list
        /// </summary>
        /// <param name="selectionButton">Button definition</param>
        /// <returns>KeySelectionInfoStep object, if no object find, null</returns>
        public KeySelectionInfoStep GetKeySelection(StateMachineObjectDefinition selectionButton)
        {
            // selectionButton must not be null, because Item and Keyboard are read without a
            // check.
            return GetKeySelection(GetSelectionId(selectionButton.Item, selectionButton.Keyboard.Layout));
        }

        /// <summary>
        /// Get the key selection object from key selection list
        /// </summary>
        /// <param name="selectionId">Selection Id</param>
        /// <returns>KeySelectionInfoStep object, if no object find, null</returns>
        public KeySelectionInfoStep GetKeySelection(int selectionId)
        {
            KeySelectionInfoStep tmp = null;
            // A selection id of -1, the not-found value from GetSelectionId, gives null without a
            // lookup. The same happens when no key selection list is loaded.
            if (selectionId != -1 && this.keySelectionListXml != null)
            {
                tmp = keySelections.GetItemBySelection(selectionId);
            }

            return tmp;
        }

        /// <summary>
        /// This returns the key selections that use the picture of the given triad. The result is
        /// null for triad id -1 or when no key selection list is loaded, and
        /// DrinkTriadIdKeyboardOffset is passed through to the lookup.
        /// </summary>
        public List<KeySelectionInfoStep> GetKeySelections(int pTriadId)
        {
            List<KeySelectionInfoStep> tmp = null;
            if (pTriadId != -1 && this.keySelectionListXml != null)
            {
                tmp = keySelections.GetItemsByPicture(pTriadId, DrinkTriadIdKeyboardOffset);
            }

            return tmp;
        }

        /// <summary>
        /// Get the triad id object from key selection list
        /// </summary>
        /// <param name="selectionButton">Button definition</param>
        /// <returns>triad id, -1 if not found</returns>
        public int GetTriadId(StateMachineObjectDefinition selectionButton)
        {
            int tmp = -1;

            // A null button gives -1 instead of throwing.
            if (selectionButton != null)
            {
                tmp = GetTriadId(selectionButton.Item, selectionButton.Keyboard.Layout);
            }

            return tmp;
        }

        /// <summary>
        /// Get the triad id object from key selection list
        /// </summary>
        /// <param name="targetButton">Button definition</param>
        /// <param name="keyboardLayout">Keyboard layout definition</param>
        /// <returns>triad id, -1 if not found</returns>
        public int GetTriadId(StateMachineItemDefinition targetButton, int keyboardLayout)
        {
            return GetTriadId(GetSelectionId(targetButton, keyboardLayout));
        }

        /// <summary>
        /// Get the triad id object from key selection list
        /// </summary>
        /// <param name="selectionId">selection id</param>
        /// <returns>triad id, -1 if not found</returns>
        public int GetTriadId(int selectionId)
        {
            KeySelectionInfoStep tmp = null;
            int tmpTriadId = -1;
            // A missing key selection, including one for selection id -1, gives triad id -1.
            tmp = GetKeySelection(selectionId);

            if (tmp != null)
            {
                tmpTriadId = tmp.TriadId;
            }

            return tmpTriadId;
        }

        /// <summary>
        /// Get a selection button picture file name
        /// </summary>
        /// <param name="targetButton">Button definition</param>
        /// <param name="keyboardLayoutId">Keyboard layout definition</param>
        /// <param name="targetStatus">Target status</param>
        /// <returns>Picture file name</returns>
        public string GetSelectionPictureName(StateMachineItemDefinition targetButton, int keyboardLayoutId, GigaTouchGlobal.SelectionState targetStatus)
        {
            // A button that cannot be resolved reaches the picture lookup as triad id -1.
            return GetSelectionPictureName(GetTriadId(targetButton, keyboardLayoutId), targetStatus);
        }

        /// <summary>
        /// Get a selection button picture file full name
        /// </summary>
        /// <param name="targetButton">Button definition</param>
        /// <param name="keyboardLayoutId">Keyboard layout definition</param>
        /// <param name="targetStatus">Target status</param>
        /// <returns>Picture file full name</returns>
        public string GetSelectionPictureFullName(StateMachineItemDefinition targetButton, int keyboardLayoutId, GigaTouchGlobal.SelectionState targetStatus)
        {
            return GetSelectionPictureFullName(GetTriadId(targetButton, keyboardLayoutId), targetStatus);
        }

        /// <summary>
        /// Get a selection button picture file path
        /// </summary>
        /// <param name="targetButton">Button definition</param>
        /// <param name="keyboardLayoutId">Keyboard layout definition</param>
        /// <param name="targetStatus">Target status</param>
        /// <returns>Picture file path</returns>
        public string GetSelectionPicturePath(StateMachineItemDefinition targetButton, int keyboardLayoutId, GigaTouchGlobal.SelectionState targetStatus)
        {
            return GetSelectionPicturePath(GetTriadId(targetButton, keyboardLayoutId), targetStatus);
        }

        /// <summary>
        /// Get a selection button picture file name
        /// </summary>
        /// <param name="targetButton">Button object target</param>
        /// <param name="targetStatus">Target status</param>
        /// <returns>Picture file name</returns>
        public string GetSelectionPictureName(StateMachineObjectDefinition targetButton, GigaTouchGlobal.SelectionState targetStatus)
        {
            // The result is an empty string for a null button, but the triad lookup can still
            // return null when no picture matches.
            string tmp = "";

            if (targetButton != null)
            {
                tmp = GetSelectionPictureName(GetTriadId(targetButton.Item, targetButton.Keyboard.Layout), targetStatus);
            }

            return tmp;
        }

        /// <summary>
        /// Get a selection button picture file full name
        /// </summary>
        /// <param name="targetButton">Button object target</param>
        /// <param name="targetStatus">Target status</param>
        /// <returns>Picture file full name</returns>
        public string GetSelectionPictureFullName(StateMachineObjectDefinition targetButton, GigaTouchGlobal.SelectionState targetStatus)
        {
            // The result is an empty string for a null button, and otherwise the path, the name,
            // or both, joined by a backslash.
            string tmp = "";

            if (targetButton != null)
            {
                tmp = GetSelectionPictureFullName(GetTriadId(targetButton.Item, targetButton.Keyboard.Layout), targetStatus);
            }

            return tmp;
        }

        /// <summary>
        /// Get a selection button picture path
        /// </summary>
        /// <param name="targetButton">Button object target</param>
        /// <param name="targetStatus">Target status</param>
        /// <returns>Picture file path</returns>
        public string GetSelectionPicturePath(StateMachineObjectDefinition targetButton, GigaTouchGlobal.SelectionState targetStatus)
        {
            // The result is an empty string for a null button, and null when no triad has a
            // picture for the state.
            string tmp = "";

            if (targetButton != null)
            {
                tmp = GetSelectionPicturePath(GetTriadId(targetButton.Item, targetButton.Keyboard.Layout), targetStatus);
            }

            return tmp;
        }

        /// <summary>
        /// Get a selection picture location
        /// </summary>
        /// <param name="targetButton">Button definition</param>
        /// <param name="keyboardLayoutId">Keyboard layout definition</param>
        /// <param name="targetStatus">Target status</param>
        /// <returns>Picture location</returns>
        public GigaTouchGlobal.MediaLocation GetSelectionPictureLocation(StateMachineItemDefinition targetButton, int keyboardLayoutId, GigaTouchGlobal.SelectionState targetStatus)
        {
            return GetSelectionPictureLocation(GetTriadId(targetButton, keyboardLayoutId), targetStatus);
         }

        /// <summary>
        /// Get a selection picture location
        /// </summary>
        /// <param name="targetButton">Button object target</param>
        /// <param name="targetStatus">Target status</param>
        /// <returns>Picture location</returns>
        public GigaTouchGlobal.MediaLocation GetSelectionPictureLocation(StateMachineObjectDefinition targetButton, GigaTouchGlobal.SelectionState targetStatus)
        {
            // Repository is returned both for a null button and for a triad with no matching
            // picture, so this result alone does not show that a picture exists.
            GigaTouchGlobal.MediaLocation tmp = GigaTouchGlobal.MediaLocation.Repository;
            if (targetButton != null)
            {
                tmp = GetSelectionPictureLocation(GetTriadId(targetButton.Item, targetButton.Keyboard.Layout), targetStatus);
            }

            return tmp;
        }

        /// <summary>
        /// Get a selection button picture from file system
        /// </summary>
        /// <param name="keyboardLayoutId">Triad id</param>
        /// <param name="targetStatus">Target status</param>
        /// <returns>Image object, if no object find, null</returns>
        private Image GetSelectionPicture(int keyboardLayoutId, GigaTouchGlobal.SelectionState targetStatus)
        {
            Image tmp = null;
            // The file name is resolved first, and pictures are then matched by name and extension
            // rather than by numeric id.
            string tmpFileName = GetSelectionPictureName(keyboardLayoutId, targetStatus);

            if (selectionTriadsFromFileSystem != null)
            {
                for (int i = 0; i < selectionTriadsFromFileSystem.Count; i++)
                {
                    switch (targetStatus)
                    {
                        case GigaTouchGlobal.SelectionState.Enabled:
                            // The picture's name and extension are joined with a dot and compared
                            // with the resolved name, so "12" and "png" match "12.png". The
                            // comparison is exact and case-sensitive.
                            if (selectionTriadsFromFileSystem[i].EnabledPicture.ItemName_noExt + "." + selectionTriadsFromFileSystem[i].EnabledPicture.ItemExtension == tmpFileName)
                            {
                                tmp = selectionTriadsFromFileSystem[i].EnabledPicture.Thumb;
                            }
                            break;
                        case GigaTouchGlobal.SelectionState.Disabled:
                            {
                                if (selectionTriadsFromFileSystem[i].DisabledPicture.ItemName_noExt + "." + selectionTriadsFromFileSystem[i].DisabledPicture.ItemExtension == tmpFileName)
                                {
                                    tmp = selectionTriadsFromFileSystem[i].DisabledPicture.Thumb;
                                }
                            }
                            break;
                        case GigaTouchGlobal.SelectionState.Dispensing:
                            {
                                if (selectionTriadsFromFileSystem[i].DispensingPicture.ItemName_noExt + "." + selectionTriadsFromFileSystem[i].DispensingPicture.ItemExtension == tmpFileName)
                                {
                                    tmp = selectionTriadsFromFileSystem[i].DispensingPicture.Thumb;
                                }
                            }
                            break;
                        default:
                            break;
                    }

                    // The loop stops at the first triad whose picture matches, so a later triad
                    // with the same file name is never returned.
                    if (tmp != null)
                    {
                        break;
                    }
                }
            }

            return tmp;
        }

        /// <summary>
        /// Get a selection button picture file name from picture id
        /// </summary>
        /// <param name="targetTriadId">Triad id</param>
        /// <param name="targetStatus">Target status</param>
        /// <returns>File name</returns>
        private string GetSelectionPictureName(int targetTriadId, GigaTouchGlobal.SelectionState targetStatus)
        {
            // The result is null, not empty, when no triad matches. GetSelectionPictureFullName
            // depends on null concatenating as an empty string.
            string tmp = null;

            if (selectionTriadsFromFileSystem != null)
            {
                for (int i = 0; i < selectionTriadsFromFileSystem.Count; i++)
                {
                    switch (targetStatus)
                    {
                        case GigaTouchGlobal.SelectionState.Enabled:
                            // Triads are matched on the picture's NumericName against the triad
                            // id, and the first match ends the loop below.
                            if (selectionTriadsFromFileSystem[i].EnabledPicture.NumericName == targetTriadId)
                            {
                                tmp = selectionTriadsFromFileSystem[i].EnabledPicture.ItemName_ext;
                            }
                            break;
                        case GigaTouchGlobal.SelectionState.Disabled:
                            {
                                // The disabled and dispensing pictures of a triad may be absent,
                                // so they are null-checked before use. The enabled picture is read
                                // without a check.
                                if (selectionTriadsFromFileSystem[i].DisabledPicture != null && selectionTriadsFromFileSystem[i].DisabledPicture.NumericName == targetTriadId)
                                {
                                    tmp = selectionTriadsFromFileSystem[i].DisabledPicture.ItemName_ext;
                                }
                            }
                            break;
                        case GigaTouchGlobal.SelectionState.Dispensing:
                            {
                                if (selectionTriadsFromFileSystem[i].DispensingPicture != null && selectionTriadsFromFileSystem[i].DispensingPicture.NumericName == targetTriadId)
                                {
                                    tmp = selectionTriadsFromFileSystem[i].DispensingPicture.ItemName_ext;
                                }
                            }
                            break;
                        default:
                            break;
                    }

                    if (tmp != null)
                    {
                        break;
                    }
                }
            }

            return tmp;
        }
        
        /// <summary>
        /// Get a selection button picture file path from picture id
        /// </summary>
        /// <param name="targetTriadId">Triad id</param>
        /// <param name="targetStatus">Target status</param>
        /// <returns>string of directory</returns>
        public string GetSelectionPicturePath(int targetTriadId, GigaTouchGlobal.SelectionState targetStatus)
        {
            string tmp = null;

            if (selectionTriadsFromFileSystem != null)
            {
                for (int i = 0; i < selectionTriadsFromFileSystem.Count; i++)
                {
                    switch (targetStatus)
                    {
                        case GigaTouchGlobal.SelectionState.Enabled:
                            if (selectionTriadsFromFileSystem[i].EnabledPicture.NumericName == targetTriadId)
                            {
                                tmp = selectionTriadsFromFileSystem[i].EnabledPicture.Path;
                            }
                            break;
                        case GigaTouchGlobal.SelectionState.Disabled:
                            {
                                if (selectionTriadsFromFileSystem[i].DisabledPicture != null && selectionTriadsFromFileSystem[i].DisabledPicture.NumericName == targetTriadId)
                                {
                                    tmp = selectionTriadsFromFileSystem[i].DisabledPicture.Path;
                                }
                            }
                            break;
                        case GigaTouchGlobal.SelectionState.Dispensing:
                            {
                                if (selectionTriadsFromFileSystem[i].DispensingPicture != null && selectionTriadsFromFileSystem[i].DispensingPicture.NumericName == targetTriadId)
                                {
                                    tmp = selectionTriadsFromFileSystem[i].DispensingPicture.Path;
                                }
                            }
                            break;
                        default:
                            break;
                    }

                    if (tmp != null)
                    {
                        break;
                    }
                }
            }

            return tmp;
        }

        /// <summary>
        /// Get a selection button picture location from picture id
        /// </summary>
        /// <param name="targetTriadId">Triad id</param>
        /// <param name="targetStatus">Target status</param>
        /// <returns>Picture location</returns>
        public GigaTouchGlobal.MediaLocation GetSelectionPictureLocation(int targetTriadId, GigaTouchGlobal.SelectionState targetStatus)
        {
            // A separate found flag is kept because Location is an enum with no null value to
            // test. Without it, a match whose location equals the Repository default could not be
            // told apart from no match.
            GigaTouchGlobal.MediaLocation tmp = GigaTouchGlobal.MediaLocation.Repository;
            bool found = false;

            if (selectionTriadsFromFileSystem != null)
            {
                for (int i = 0; i < selectionTriadsFromFileSystem.Count; i++)
                {
                    switch (targetStatus)
                    {
                        case GigaTouchGlobal.SelectionState.Enabled:
                            if (selectionTriadsFromFileSystem[i].EnabledPicture.NumericName == targetTriadId)
                            {
                                tmp = selectionTriadsFromFileSystem[i].EnabledPicture.Location;
                                found = true;
                            }
                            break;
                        case GigaTouchGlobal.SelectionState.Disabled:
                            {
                                if (selectionTriadsFromFileSystem[i].DisabledPicture != null && selectionTriadsFromFileSystem[i].DisabledPicture.NumericName == targetTriadId)
                                {
                                    tmp = selectionTriadsFromFileSystem[i].DisabledPicture.Location;
                                    found = true;
                                }
                            }
                            break;
                        case GigaTouchGlobal.SelectionState.Dispensing:
                            {
                                if (selectionTriadsFromFileSystem[i].DispensingPicture != null && selectionTriadsFromFileSystem[i].DispensingPicture.NumericName == targetTriadId)
                                {
                                    tmp = selectionTriadsFromFileSystem[i].DispensingPicture.Location;
                                    found = true;
                                }
                            }
                            break;
                        default:
                            break;
                    }

                    if (found)
                    {
                        break;
                    }
                }
            }


            return tmp;
        }

        /// <summary>
        /// Get a selection button picture file full name from picture id
        /// </summary>
        /// <param name="targetPictureId">Triad id</param>
        /// <param name="targetStatus">Target status</param>
        /// <returns>String of file full name</returns>
        private string GetSelectionPictureFullName(int targetPictureId, GigaTouchGlobal.SelectionState targetStatus)
        {
            string tmp = "";

            tmp = GetSelectionPicturePath(targetPictureId, targetStatus);

            // The backslash is added only when a path was found. For example, path "pics" and name
            // "12.png" give "pics\12.png", and no path gives just "12.png". String concatenation
            // treats null as empty, so when neither part is found the result is "".
            if (tmp != "" && tmp != null)
            {
                tmp += "\\";
            }

            tmp += GetSelectionPictureName(targetPictureId, targetStatus);

            return tmp;
        }

        /// <summary>
        /// Get the description of a selection button belonging to a selection kayboard
        /// </summary>
        /// <param name="buttonId">Button id</param>
        /// <returns>A string containing the description</returns>
        private string GetSelectionDescription(int buttonId)
        {
            string tmp = "";
            if (KeySelections != null)
            {
                for (int i = 0; i < KeySelections.Count; i++)
                {
                    // Entries are matched on KeyId, which is the button id, and the first match
                    // wins.
                    if (KeySelections.Selections[i].KeyId == buttonId)
                    {
                        // A '%' in a description marks a line break and is replaced with
                        // Environment.NewLine.
                        tmp = KeySelections.Selections[i].Description.Replace("%", Environment.NewLine);
                        break;
                    }
                }
            }
            return tmp;
        }
        
        /// <summary>
        /// Get affected selection
        /// </summary>
        /// <param name="pPath">Path of file</param>
        /// <param name="pName">Name of file</param>
        /// <returns>List containing affected selections</returns>
        public List<KeySelectionInfoStep> GetAffectedSelection(string pPath, string pName)
        {
            List<KeySelectionInfoStep> tmp = null;
            SelectionTriadFromFileSystem tmpTriad = null;

            if (selectionTriadsFromFileSystem != null)
            {
                // A file belongs to a triad when any of its enabled, dispensing or disabled
                // pictures has exactly this path and name (case-sensitive). Only the first such
                // triad is used.
                tmpTriad = selectionTriadsFromFileSystem.Find(delegate(SelectionTriadFromFileSystem tmpTriad1)
                                                                { return (tmpTriad1.EnabledPicture != null && tmpTriad1.EnabledPicture.Path == pPath &&
                                                                         tmpTriad1.EnabledPicture.ItemName_ext == pName) ||
                                                                         (tmpTriad1.DispensingPicture != null && tmpTriad1.DispensingPicture.Path == pPath &&
                                                                         tmpTriad1.DispensingPicture.ItemName_ext == pName) ||
                                                                         (tmpTriad1.DisabledPicture != null && tmpTriad1.DisabledPicture.Path == pPath &&
                                                                         tmpTriad1.DisabledPicture.ItemName_ext == pName); });

                if (tmpTriad != null && keySelectionListXml != null)
                {
                    // The triad's NumericName is used as the triad id for the key selection
                    // lookup.
                    tmp = GetKeySelections(tmpTriad.NumericName);
                }
            }

            return tmp;
        }

        /// <summary>
        /// Returns a list of descriptions for the key selection objects which are affected by pPath and pName
        /// </summary>
        /// <param name="pPath">Path of file</param>
        /// <param name="pName">Name of file</param>
        /// <returns>A list of descriptions for the key selection objects which are affected by pPath and pName</returns>
        public List<string> GetAffectedSelectionDescriptions(string pPath, string pName)
        {
            List<string> tmp = null;
            List<KeySelectionInfoStep> tmpKeySelectionList = null;

            tmpKeySelectionList = this.GetAffectedSelection(pPath, pName);

            // The result stays null when no triad uses the file or no key selection list is
            // loaded.
            if (tmpKeySelectionList != null)
            {
                tmp = new List<string>(tmpKeySelectionList.Count);

                for (int i = 0; i < tmpKeySelectionList.Count; i++)
                {
                    // Each entry is the localized "Id" label followed by the triad id, for example
                    // "Id: 12".
                    tmp.Add(LocalizationManager.GetString("Id") + ": " + tmpKeySelectionList[i].TriadId.ToString());
                }
            }
            return tmp;
        }
        
        #endregion

        #region Static methods

        /// <summary>
        /// Get a screen from statemachine xml file
        /// </summary>
        /// <param name="mmi">MMi object</param>
        /// <param name="targetScreenId">Id of target screen</param>
        /// <returns>XmlStateMachine_Screen object, if no object find, null</returns>
        public static XmlStateMachine_Screen GetScreen(MMI mmi, int targetScreenId)
        {
            XmlStateMachine_Screen tmp = null;

            // The result is null when no state machine is loaded or no screen has the id, and the
            // first screen with the id is returned.
            if (mmi.StateMachineXml != null && mmi.Screens.Screens != null)
            {
                tmp = mmi.Screens.Screens.Find(delegate(XmlStateMachine_Screen temp)
                { return temp.Id == targetScreenId; });
            }

            return tmp;
        }
        
        /// <summary>
        /// Get the selection keyboard by layout
        /// </summary>
        /// <param name="mmi">MMi object</param>
        /// <param name="keyboardLayout">Keyboard layout</param>
        /// <returns>XmlStateMachine_SelectionKeyboardType object, if no object find, null</returns>
        public static XmlStateMachine_SelectionKeyboardType GetSelectionKayboard(MMI mmi, int keyboardLayout)
        {
            XmlStateMachine_SelectionKeyboardType tmp = null;

            // A layout of -1 means no layout and gives null, and the first keyboard with the
            // layout is returned.
            if (mmi.StateMachineXml.Body.SelectionKeyboardTypes != null && keyboardLayout != -1)
            {
                tmp = mmi.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes.Find(delegate(XmlStateMachine_SelectionKeyboardType tmpKayboard)
                { return tmpKayboard.Layout == keyboardLayout; });
            }

            return tmp;
        }

        /// <summary>
        /// Get a button index from a collection
        /// </summary>
        /// <param name="mmi">MMi object</param>
        /// <param name="buttonCollection">the buttons collection to analize</param>
        /// <param name="targetButton">Target button</param>
        /// <returns>Index of button</returns>
        public static int GetButtonIndex(MMI mmi, List<XmlStateMachine_Button> buttonCollection, StateMachineItemDefinition targetButton)
        {
            List<XmlStateMachine_Button> buttonCollection_Temp = null;
            int buttonIndex = -1;

            buttonCollection_Temp = MMI.GetButtons(mmi, buttonCollection, targetButton.Id);

            // An empty or null candidate list leaves the index at -1.
            if (buttonCollection_Temp != null && buttonCollection_Temp.Count > 0)
            {
                // The returned index counts only the buttons that share the target's id, not all
                // of buttonCollection. With one such button, or no switch case on the target,
                // index 0 (the first one) is returned. Otherwise the button whose ReadSwitch and
                // ReadCase equal the switch case's Name and ActualValue is chosen, and the result
                // is -1 when none of them matches.
                if (buttonCollection_Temp.Count == 1 || targetButton.SwitchCase == null)
                {
                    buttonIndex = 0;
                }
                else
                {
                    buttonIndex = buttonCollection_Temp.FindIndex
                        ( delegate(XmlStateMachine_Button tempBtn)
                            { return tempBtn.ReadSwitch == targetButton.SwitchCase.Name && tempBtn.ReadCase == targetButton.SwitchCase.ActualValue; } 
                        );
                }
            }

            return buttonIndex;
        }

        /// <summary>
        /// Get a button object from a collection
        /// </summary>
        /// <param name="mmi">MMi object</param>
        /// <param name="buttonCollection">the buttons collection to analize</param>
        /// <param name="targetButton">Target button</param>
        /// <returns>XmlStateMachine_Button object, if no object find, null</returns>
        public static XmlStateMachine_Button GetButton(MMI mmi, List<XmlStateMachine_Button> buttonCollection, StateMachineItemDefinition targetButton)
        {
            List<XmlStateMachine_Button> buttonCollection_Temp = null;
            XmlStateMachine_Button tmp = null;

            buttonCollection_Temp = MMI.GetButtons(mmi, buttonCollection, targetButton.Id);

            // An empty or null candidate list leaves the result null.
            if (buttonCollection_Temp != null && buttonCollection_Temp.Count > 0)
            {
                // This is the same rule as GetButtonIndex. A single candidate, or a target without
                // a switch case, returns the first button with the id. Otherwise the button must
                // match both the switch name and the actual case value, and the result is null
                // when none does.
                if (buttonCollection_Temp.Count == 1 || targetButton.SwitchCase == null)
                {
                    tmp = buttonCollection_Temp[0];
                }
                else
                {
                    tmp = buttonCollection_Temp.Find
                        ( delegate(XmlStateMachine_Button tempBtn)
                            { return tempBtn.ReadSwitch == targetButton.SwitchCase.Name && tempBtn.ReadCase == targetButton.SwitchCase.ActualValue; } 
                        );
                }
            }

            return tmp;
        }

        /// <summary>
        /// Get the buttons with the given id from a screen
        /// </summary>
        /// <param name="mmi">MMi object</param>
        /// <param name="targetScreenId">Screen id</param>
        /// <param name="targetButtonId">Button id</param>
        /// <returns>XmlStateMachine_Button list object, if no object find, null</returns>
        public static List<XmlStateMachine_Button> GetButtons(MMI mmi, int targetScreenId, int targetButtonId)
        {
            List<XmlStateMachine_Button> tmp = null;
            XmlStateMachine_Screen screenTemp = null;

            // An unknown screen id gives null rather than an empty list.
            screenTemp = MMI.GetScreen(mmi, targetScreenId);

            if (screenTemp != null)
            {
                tmp = MMI.GetButtons(mmi, screenTemp.Buttons, targetButtonId);
            }

            return tmp;
        }

        /// <summary>
        /// Get all buttons with the given id from a collection
        /// </summary>
        /// <param name="mmi">MMi object</param>
        /// <param name="buttonCollection">the buttons collection to analize</param>
        /// <param name="targetButtonId">Button id</param>
        /// <returns>XmlStateMachine_Button list object, if no object find, null</returns>
        public static List<XmlStateMachine_Button> GetButtons(MMI mmi, List<XmlStateMachine_Button> buttonCollection, int targetButtonId)
        {
            List<XmlStateMachine_Button> tmp = null;

            if (buttonCollection != null && targetButtonId != -1)
            {
                // FindAll returns an empty list, never null, when no button has the id. Null comes
                // only from a null collection or an id of -1.
                tmp = buttonCollection.FindAll( delegate(XmlStateMachine_Button tmp1) { return tmp1.Id == targetButtonId; });
            }

            return tmp;
        }

        /// <summary>
        /// Get a button index from a selection keyboard
        /// </summary>
        /// <param name="mmi">MMi object</param>
        /// <param name="targetButton">Target button</param>
        /// <param name="keyboardLayout">Keyboard layout</param>
        /// <returns>Index of button</returns>
        public static int GetSelectionButtonIndex(MMI mmi, StateMachineItemDefinition targetButton, int keyboardLayout)
        {
            int tmp = -1;
            XmlStateMachine_SelectionKeyboardType tmpXmlStateMachine_SelectionKeyboardType = null;

            // The result is -1 when no keyboard has this layout.
            tmpXmlStateMachine_SelectionKeyboardType = GetSelectionKayboard(mmi, keyboardLayout);

            if (tmpXmlStateMachine_SelectionKeyboardType != null)
            {
                // The index is relative to the buttons with the target's id in this keyboard's
                // Buttons list, as GetButtonIndex computes it, so it is not a direct position in
                // Buttons.
                tmp = MMI.GetButtonIndex(mmi, tmpXmlStateMachine_SelectionKeyboardType.Buttons, targetButton);
            }

            return tmp;
        }

        /// <summary>
        /// Get a button object from a selection keyboard
        /// </summary>
        /// <param name="mmi">MMi object</param>
        /// <param name="targetButton">Target button</param>
        /// <param name="keyboardLayout">Keyboard layout</param>
        /// <returns>XmlStateMachine_Button object, if no object find, null</returns>
        public static XmlStateMachine_Button GetSelectionButton(MMI mmi, StateMachineItemDefinition targetButton, int keyboardLayout)
        {
            XmlStateMachine_Button tmp = null;
            XmlStateMachine_SelectionKeyboardType tmpXmlStateMachine_SelectionKeyboardType = null;

            // The result is null when no keyboard has this layout.
            tmpXmlStateMachine_SelectionKeyboardType = GetSelectionKayboard(mmi, keyboardLayout);

            if (tmpXmlStateMachine_SelectionKeyboardType != null)
            {
                tmp = MMI.GetButton(mmi, tmpXmlStateMachine_SelectionKeyboardType.Buttons, targetButton);
            }

            return tmp;
        }

        /// <summary>
        /// Get a selection id from a selection button
        /// </summary>
        /// <param name="mmi">MMi object</param>
        /// <param name="targetButton">Target button</param>
        /// <param name="keyboardLayout">Keyboard layout</param>
        /// <returns>Selection id</returns>
        public static int GetSelectionId(MMI mmi, StateMachineItemDefinition targetButton, int keyboardLayout)
        {
            int tmp = -1;
            // An unresolved button keeps the selection id at -1.
            XmlStateMachine_Button tmpXmlStateMachine_Button = MMI.GetSelectionButton(mmi, targetButton, keyboardLayout);

            if (tmpXmlStateMachine_Button != null)
            {
                tmp = MMI.GetSelectionId(mmi, tmpXmlStateMachine_Button.Id);
            }

            return tmp;
        }

        /// <summary>
        /// Get a selection id from a key selection 
        /// </summary>
        /// <param name="mmi">MMi object</param>
        /// <param name="key">Key id</param>
        /// <returns>Selection id</returns>
        public static int GetSelectionId(MMI mmi, int key)
        {
            int tmp = -1;

            XmlKeySelectionList_Key tmpKey = null;

            // The key is looked up directly in KeySelectionList.Keys, and the first key with the
            // id wins. When no key matches, -1 is returned.
            tmpKey = mmi.KeySelectionList.Keys.Find(delegate(XmlKeySelectionList_Key xmlKey) { return xmlKey.Id == key; });

            if (tmpKey != null)
            {
                tmp = tmpKey.SelectionId;
            }

            return tmp;
        }

        #endregion

        #region Fonts
        /// <summary>
        /// Returns whether the supplied selection button has a font id set.
        /// </summary>
        /// <param name="targetButton">The selection button object to check the font id for.</param>
        /// <returns>Whether the supplied selection button has a font id set.</returns>
        public bool HasSelectionButtonFontId(StateMachineObjectDefinition targetButton)
        {
            bool tmp = false;
            XmlStateMachine_Button tmpSelectionButton = GetButton(targetButton);

            if (tmpSelectionButton != null)
            {
                // A font id of -1 marks an unset font, and an unresolved button counts as having
                // none.
                tmp = tmpSelectionButton.FontId != -1;
            }

            return tmp;
        }

        /// <summary>
        /// Returns the FontId read only status belonging to the supplied selection button object.
        /// </summary>
        /// <param name="targetButton">The selection button object to check the font read only for.</param>
        /// <returns>FontId read only for supplied screen object</returns>
        public bool IsSelectionButtonFontIdReadOnly(StateMachineObjectDefinition targetButton)
        {
            bool tmp = false;
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;
            XmlGlobal_Font tmpFont = null;
            
            // This is the super-permission override. When it applies, the font is editable and
            // neither the button nor the font is looked up.
            if (Program.UserConfig.IgnoreSuperPermissions == false && Program.SuperDalteno && this.IsDalteno)
            {
            	tmp = false;
            }
            else
            {

	            // The layout is taken from targetButton.KeyboardLayout, while the font lookup
	            // below gets the whole definition.
	            XmlStateMachine_Button tmpButton = this.GetSelectionButton(targetButton.Item, targetButton.KeyboardLayout);

	            if (tmpButton != null)
	            {
	                if (tmpButton.FontId != -1)
	                {
	                    tmpRetCode = GetFont(targetButton, out tmpFont);
	                }
	                else
	                {
	                    tmp = true;
	                }
	            }
	            else
	            {
	                tmp = true;
	            }
	
	            // The final value follows the font's own ReadOnly flag only when a font was found
	            // and the lookup returned Ok. Every other outcome, including a button with no font
	            // id or no button at all, ends as read-only.
	            if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok && tmpFont != null)
	            {
	                tmp = tmpFont.ReadOnly;
	            }
	            else
	            {
	                tmp = true;
	            }
            }
            
            return tmp;
        }

        #endregion
        
        #region Selection Logic

        /// <summary>
        /// Returns the TriadIdLayout read only status belonging to the supplied key selection step.
        /// </summary>
        /// <param name="selectionId">The selection id to check the triad id for.</param>
        /// <returns>TriadId Layout read only for supplied screen object</returns>
        public bool IsTriadIdReadOnly(int selectionId)
        {
            bool tmp = false;
            
            // This is the super-permission override. When it applies, the triad id is editable
            // whatever the key selection says.
            if (Program.UserConfig.IgnoreSuperPermissions == false && Program.SuperDalteno && this.IsDalteno)
            {
            	tmp = false;
            }
            else
            {
	            KeySelectionInfoStep tmpKeySelectionInfoStep = null;
	
	            if (selectionId != -1)
	            {
	                tmpKeySelectionInfoStep = GetKeySelection(selectionId);
	            }
	
	            // When the selection id is -1 or has no key selection, the triad id stays editable
	            // (false).
	            if (tmpKeySelectionInfoStep != null)
	            {
	                tmp = tmpKeySelectionInfoStep.ReadOnly_SelTriad;
	            }
            }
            
            return tmp;
        }

        /// <summary>
        /// Returns the TriadIdLayout read only status belonging to the supplied selection button object.
        /// </summary>
        /// <param name="selectionButton">The selection button object to check the triad id for.</param>
        /// <returns>TriadId Layout read only for supplied screen object</returns>
        public bool IsTriadIdReadOnly(StateMachineObjectDefinition selectionButton)
        {
            bool tmp = false;
            
            // This is the override again. A null button falls through both branches and is
            // reported as not read-only.
            if (Program.UserConfig.IgnoreSuperPermissions == false && Program.SuperDalteno && this.IsDalteno)
            {
            	tmp = false;
            }
            else if (selectionButton != null)
            {
                // The button is resolved to its selection id first, and that id then goes through
                // the rules of the int overload, so the override is checked twice. A null button
                // is not read-only.
                tmp = IsTriadIdReadOnly(this.GetSelectionId(selectionButton.Item, selectionButton.KeyboardLayout));
            }
            
            return tmp;
        }

        /// <summary>
        /// Returns the SelectionIdLayout read only status belonging to the supplied key selection step.
        /// </summary>
        /// <param name="selectionId">The selection id to check.</param>
        /// <returns>SelectionId Layout read only for supplied screen object</returns>
        public bool IsSelectionIdReadOnly(int selectionId)
        {
            bool tmp = false;
            
            // This is the super-permission override. When it applies, the selection id is
            // editable.
            if (Program.UserConfig.IgnoreSuperPermissions == false && Program.SuperDalteno && this.IsDalteno)
            {
            	tmp = false;
            }
            else
            {
	            KeySelectionInfoStep tmpKeySelectionInfoStep = null;
	
	            if (selectionId != -1)
	            {
	                tmpKeySelectionInfoStep = GetKeySelection(selectionId);
	            }
	
	            if (tmpKeySelectionInfoStep != null)
	            {
	                // This reads ReadOnly_KeySel, the flag for the selection id, whereas
	                // IsTriadIdReadOnly reads ReadOnly_SelTriad for the same step.
	                tmp = tmpKeySelectionInfoStep.ReadOnly_KeySel;
	            }
            }
            
            return tmp;
        }

        /// <summary>
        /// Returns the SelectionIdLayout read only status belonging to the supplied selection button object.
        /// </summary>
        /// <param name="selectionButton">The selection button object to check the Selection id for.</param>
        /// <returns>SelectionId Layout read only for supplied screen object</returns>
        public bool IsSelectionIdReadOnly(StateMachineObjectDefinition selectionButton)
        {
            bool tmp = false;
            
            // This is the override again. A null button is reported as not read-only.
            if (Program.UserConfig.IgnoreSuperPermissions == false && Program.SuperDalteno && this.IsDalteno)
            {
            	tmp = false;
            }
            else if (selectionButton != null)
            {
                // The button is resolved to its selection id, and an unresolved button becomes -1,
                // which the int overload reports as not read-only.
                tmp = IsSelectionIdReadOnly(this.GetSelectionId(selectionButton.Item, selectionButton.KeyboardLayout));
            }
            
            return tmp;
        }
        #endregion
    }
}
