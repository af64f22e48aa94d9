/*
 * Builds the editor form's right-click context menu from named commands, chosen by editor type
 * and, in the Screens editor, by the type of the selected element. ChooseContextMenu reuses the
 * single contextMenu field, clears it and calls CreateContextMenu, which enables the special
 * commands and then asks CreateContextItem for each command name in a fixed order.
 * CreateContextItem reads the shared commands dictionary for visibility, enabled state, handler
 * and icon, and binds each new item to contextMenu. The header then gets a key and an icon from
 * the helper lookups, and only after that are the items added. Every method catches its own
 * exceptions and reports them through a return code or a null item.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using VallaNex;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Shared;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win;
using System.Diagnostics;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Misc;
using GigaTouch.Editors;
using GigaTouch.GTGlobal;
using GigaTouch;
using GigaTouch.Localization;

namespace GigaTouch.Editors
{
	public partial class frmMMIEdit : frmGenericEdit 
	{
		/// <summary>
		/// The base messages are initialised first, and the toolbar texts only if that returns Ok.
		/// Any exception is logged and turned into the return code, so the caller never sees an
		/// exception from here.
		/// </summary>
		private GigaTouchGlobal.RetCodes InitMessages()
		{
			// Ok is only the starting value. The code of the last step that ran replaces it, so a
			// failure from baseInitMessages is exactly what the caller receives.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

			try 
			{
                ret = this.baseInitMessages();
				// When the base step reports anything other than Ok, InitToolbarTextes is never
				// called, and the toolbar keeps whatever texts it already had.
				if(ret == GigaTouchGlobal.RetCodes.Ok)
				{

					// This call overwrites ret, so a toolbar failure is returned even though the
					// base messages were already set up. Nothing here undoes the base step.
					ret = this.InitToolbarTextes();

				}
			}
			catch (Exception exc)
			{
				// After an exception, the value returned is whatever WriteException produces, so
				// callers must compare the result with Ok rather than expect an exception.
				ret = GigaTouchGlobal.WriteException(exc);
			}

			// Ok here means both steps ran and each reported Ok.
			return ret;
		}

		/// <summary>
		/// Delegates to the base form. An exception is logged and returned as a code, not rethrown.
		/// </summary>
		public GigaTouchGlobal.RetCodes InitContextMenu()
		{
			// Ok is returned unless the base call reports otherwise or throws.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // This method only calls baseInitContextMenu. The per-click entries are built
                // separately by ChooseContextMenu and CreateContextMenu, so calling this method
                // does not fill the menu.
                ret = this.baseInitContextMenu();
            }
            catch (Exception exc)
			{
				// The exception is converted into a code here, so a caller of this public method
				// must check the returned value to detect failure.
				ret = GigaTouchGlobal.WriteException(exc);
			}

			return ret;
		}

        /// <summary>
        /// Rebuilds the single shared context menu for the current editor, or for the selected
        /// element when pObj is not null. The header key and icon are set only if building the
        /// entries succeeded, and the entries are added only if setting the header also succeeded.
        /// The first failing step's code is returned and the later steps are skipped.
        /// </summary>
        private GigaTouchGlobal.RetCodes ChooseContextMenu(GigaTouchGlobal.EditorType pEditorType, StateMachineObjectDefinition pObj)
        {
            // ret stays Ok only while every step succeeds. Each later step is guarded by a check
            // on it, so the first failure stops the chain.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            // This list is filled by CreateContextMenu through its out parameter. It reaches
            // AddItems only when every earlier step reported Ok.
            List<CustomContextItem> contextCommands = null;

            // Clearing, building, setting the header and adding all share one try block. A failure
            // at any point returns a code and leaves the menu in whatever state it had reached.
            try
            {
                // The menu is created once and then reused. Clearing it on every later call stops
                // entries from the previous right-click from building up.
                if (contextMenu == null)
                {
                    // Only the first call allocates the menu. From then on the contextMenu field
                    // is the one instance that every item created by CreateContextItem is bound
                    // to.
                    contextMenu = new CustomContextMenu();
                }
                else
                {
                    // Clearing happens at the start of a build, not after AddItems. The menu
                    // therefore keeps its last entries until the next call to this method begins.
                    contextMenu.ClearItems();
                }

                // Items are built only after the menu exists and has been cleared, because
                // CreateContextItem passes contextMenu to each item's InitAsCommand. Reordering
                // these steps would bind items to a null menu or to one that still holds the
                // previous items.
                ret = this.CreateContextMenu(pEditorType, pObj, out contextCommands);

                // When the build fails, neither the header nor the entries are applied. After an
                // earlier successful call, the menu is then left cleared.
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // A selected element takes precedence, so the header shows the element type
                    // instead of the editor.
                    if (pObj != null)
                    {
                        // The header gets the resource key, not localized text, from
                        // GetObjectDescriptionKey. An element type without a case there produces
                        // an empty key.
                        ret = contextMenu.SetContextType(this.GetObjectDescriptionKey(pObj.Type), this.GetObjectIcon(pObj.Type));
                    }
                    else
                    {
                        // This branch runs only when pObj is null. The check above ignores
                        // pEditorType, so an element passed with an editor other than Screens gets
                        // the element's header above that editor's commands.
                        ret = contextMenu.SetContextType(this.GetEditorDescriptionKey(pEditorType), this.GetEditorIcon(pEditorType));
                    }
                }

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // For an editor or element type that has no case in CreateContextMenu, the
                    // list is empty, and AddItems is still called with it.
                    ret = contextMenu.AddItems(contextCommands);
                }
            }
            catch (Exception exc)
            {
                // An exception here can come after ClearItems, so the menu may already be empty
                // when the error code is returned.
                ret = GigaTouchGlobal.WriteException(exc);
            }

            return ret;
        }

        /// <summary>
        /// Builds the context menu entries for one editor, or for one selected screen element when
        /// pObj is set. The list order is the order the entries appear, and a command missing from
        /// "commands" or not visible is left out. Any editor or element type without a case below
        /// gets an empty list, not null. contextCommands stays null only if an exception is thrown
        /// before the list is created, and in that case ret carries the error.
        /// </summary>
        private GigaTouchGlobal.RetCodes CreateContextMenu(GigaTouchGlobal.EditorType pEditorType, StateMachineObjectDefinition pObj, out List<CustomContextItem> contextCommands)
        {
            // A timestamped line labelled InitContextMenu is written to the trace every time the
            // entries are built. Search for that label, not this method's name, in the trace
            // output.
            Trace.WriteLine(DateTime.Now.ToLongTimeString() + " InitContextMenu");
            // ret changes only in the catch block. The method therefore returns Ok whenever
            // nothing throws, including when the list ends up empty because every command was
            // hidden or unknown.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            // cmdName and contextItem are reused for every entry. Each assignment pair below is
            // one attempt to add one command, and it does not depend on the result of the previous
            // attempt.
            string cmdName = "";
            CustomContextItem contextItem = null;

            // An out parameter must be assigned before the method can return, so it is set to null
            // first. It becomes a list only after the enabling step has completed without
            // throwing.
            contextCommands = null;

            try
            {
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // This must run before any CreateContextItem call, because each item takes its
                    // enabled state from the command once, when it is created. If the enabling ran
                    // after the build, the menu would show the old states.
                    this.SetSpecialCommandsEnabled(pEditorType, pObj);
                    // The list is created after SetSpecialCommandsEnabled. If that call throws,
                    // contextCommands stays null and ret holds the code from WriteException.
                    contextCommands = new List<CustomContextItem>();
                    // Editor types that are not named in any case, and the three listed first,
                    // leave the list empty. A command rejected by CreateContextItem is skipped
                    // without leaving a gap, so later entries move up.
                    switch (pEditorType)
                    {
                        // These editors have no context commands and get an empty list.
                        case GigaTouchGlobal.EditorType.Playlists:
                        case GigaTouchGlobal.EditorType.Settings:
                        case GigaTouchGlobal.EditorType.SuperUser:
                        break;
                        case GigaTouchGlobal.EditorType.Animations:
                        // Each name must match a key in commands exactly. A misspelled name raises
                        // no error: CreateContextItem returns null, and the entry is silently
                        // missing from the menu.
                        cmdName = "cmdName_AnimationSend";
                        contextItem = this.CreateContextItem(cmdName);
                        // This null check keeps hidden, unknown or failed commands out of the
                        // list. Without it, AddItems would receive null entries.
                        if (contextItem != null)
                        {
                            contextCommands.Add(contextItem);
                        }
                        // The single-item send comes before the send-all command. Images below
                        // uses the same order.
                        cmdName = "cmdName_SendAllAnimations";
                        contextItem = this.CreateContextItem(cmdName);
                        if (contextItem != null)
                        {
                            contextCommands.Add(contextItem);
                        }
                        break;
                        case GigaTouchGlobal.EditorType.Images:
                        // Images follows the same pattern as Animations, one single-item send and
                        // then the send-all for pictures, so the menu has at most two entries.
                        cmdName = "cmdName_ImageSend";
                        contextItem = this.CreateContextItem(cmdName);
                        if (contextItem != null)
                        {
                            contextCommands.Add(contextItem);
                        }
                        cmdName = "cmdName_SendAllPictures";
                        contextItem = this.CreateContextItem(cmdName);
                        if (contextItem != null)
                        {
                            contextCommands.Add(contextItem);
                        }
                        break;
                        case GigaTouchGlobal.EditorType.Messages:
                        // Messages tries only this command, so its menu has one entry or none.
                        cmdName = "cmdName_SendAllMessages";
                        contextItem = this.CreateContextItem(cmdName);
                        if (contextItem != null)
                        {
                            contextCommands.Add(contextItem);
                        }
                        break;
                        case GigaTouchGlobal.EditorType.Screens:
                        // With no element selected, the Screens editor offers only the global
                        // "send all edited" command.
                        if (pObj == null)
                        {
                            // Under Screens with no element selected, this is the only command
                            // tried, so the menu has one entry or none.
                            cmdName = "cmdName_SendAllEdited";
                            contextItem = this.CreateContextItem(cmdName);
                            if (contextItem != null)
                            {
                                contextCommands.Add(contextItem);
                            }
                        }
                        else
                        {
                            // Only the element types listed here get entries. Any other type, for
                            // example QRCodeBox, falls through and leaves the list empty.
                            switch (pObj.Type)
                            {
                                // LabelChar gives at most two entries: its edit-font command, then
                                // send all edited.
                                case GigaTouchGlobal.PreviewableScreenObject.LabelChar:
                                cmdName = "cmdName_LabelCharEditFont";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                // In every element menu under Screens, "send all edited" is added
                                // last, so it always ends the menu.
                                cmdName = "cmdName_SendAllEdited";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                break;
                                // InputBox and DateTime follow the same two-entry pattern as
                                // LabelChar. Only the key of the font command differs.
                                case GigaTouchGlobal.PreviewableScreenObject.InputBox:
                                cmdName = "cmdName_InputBoxEditFont";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_SendAllEdited";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                break;
                                case GigaTouchGlobal.PreviewableScreenObject.DateTime:
                                cmdName = "cmdName_DateTimeEditFont";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_SendAllEdited";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                break;
                                // A label menu can hold up to five entries: edit message, change
                                // category and edit font, then two send-all commands.
                                case GigaTouchGlobal.PreviewableScreenObject.Label:
                                cmdName = "cmdName_LabelEditMessage";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_LabelChangeCategory";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_LabelEditFont";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_SendAllEdited";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                // For labels, send all messages comes after send all edited, so a
                                // label menu ends with send all messages and not with send all
                                // edited.
                                cmdName = "cmdName_SendAllMessages";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                break;
                                // A picture box menu can hold up to 8 entries without
                                // language-picture support: change, brand, category, three sends,
                                // send all pictures and send all edited. With that support it can
                                // hold 11.
                                case GigaTouchGlobal.PreviewableScreenObject.PictureBox:
                                cmdName = "cmdName_PictureBoxChange";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                // Language-picture commands appear only when the current package's
                                // MMI structure version supports language pictures. The check runs
                                // each time the menu is built, so loading a package of another
                                // version changes the menu on the next right-click.
                                if (VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion))
                                {
                                    // In every language-picture group in this method, the add,
                                    // change and remove commands come in that order.
                                    cmdName = "cmdName_PictureBoxAddLanguagePicture";
                                    contextItem = this.CreateContextItem(cmdName);
                                    if (contextItem != null)
                                    {
                                        contextCommands.Add(contextItem);
                                    }
                                    cmdName = "cmdName_PictureBoxChangeLanguagePicture";
                                    contextItem = this.CreateContextItem(cmdName);
                                    if (contextItem != null)
                                    {
                                        contextCommands.Add(contextItem);
                                    }
                                    cmdName = "cmdName_PictureBoxRemoveLanguagePicture";
                                    contextItem = this.CreateContextItem(cmdName);
                                    if (contextItem != null)
                                    {
                                        contextCommands.Add(contextItem);
                                    }
                                }
                                // Brand, category and send commands follow the picture commands
                                // whether or not the language block above was added.
                                cmdName = "cmdName_PictureBoxChangeBrand";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_PictureBoxChangeCategory";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                // The element's own sends, for picture, brand and category, come
                                // before the two send-all commands.
                                cmdName = "cmdName_PictureBoxSend";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_PictureBoxSendBrand";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_PictureBoxSendCategory";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                // SendAllPictures also appears in the Images editor and for the
                                // other picture elements. Its visibility and enabled state are
                                // read from the same commands entry wherever it appears.
                                cmdName = "cmdName_SendAllPictures";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_SendAllEdited";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                break;
                                case GigaTouchGlobal.PreviewableScreenObject.ScreenBackground:
                                // Backgrounds have no brand or category commands. Their menu holds
                                // up to 4 entries, or 7 when language pictures are supported.
                                cmdName = "cmdName_BackgroundChange";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                // The same structure-version check is repeated for each picture
                                // element. Only one case runs per call, so the version is read at
                                // most once per build.
                                if (VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion))
                                {
                                    cmdName = "cmdName_BackgroundAddLanguagePicture";
                                    contextItem = this.CreateContextItem(cmdName);
                                    if (contextItem != null)
                                    {
                                        contextCommands.Add(contextItem);
                                    }
                                    cmdName = "cmdName_BackgroundChangeLanguagePicture";
                                    contextItem = this.CreateContextItem(cmdName);
                                    if (contextItem != null)
                                    {
                                        contextCommands.Add(contextItem);
                                    }
                                    cmdName = "cmdName_BackgroundRemoveLanguagePicture";
                                    contextItem = this.CreateContextItem(cmdName);
                                    if (contextItem != null)
                                    {
                                        contextCommands.Add(contextItem);
                                    }
                                }
                                cmdName = "cmdName_BackgroundSend";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_SendAllPictures";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_SendAllEdited";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                break;
                                case GigaTouchGlobal.PreviewableScreenObject.Button:
                                // Buttons have the longest menu in this method: up to 13 entries,
                                // or 19 when language pictures are supported.
                                cmdName = "cmdName_ButtonChangeReleased";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_ButtonChangePressed";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                // Buttons have separate released and pressed pictures, so each
                                // gets its own add, change and remove set of language commands.
                                // Released always comes before pressed.
                                if (VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion))
                                {
                                    cmdName = "cmdName_ButtonAddReleasedLanguagePicture";
                                    contextItem = this.CreateContextItem(cmdName);
                                    if (contextItem != null)
                                    {
                                        contextCommands.Add(contextItem);
                                    }
                                    cmdName = "cmdName_ButtonChangeReleasedLanguagePicture";
                                    contextItem = this.CreateContextItem(cmdName);
                                    if (contextItem != null)
                                    {
                                        contextCommands.Add(contextItem);
                                    }
                                    cmdName = "cmdName_ButtonRemoveReleasedLanguagePicture";
                                    contextItem = this.CreateContextItem(cmdName);
                                    if (contextItem != null)
                                    {
                                        contextCommands.Add(contextItem);
                                    }
                                    cmdName = "cmdName_ButtonAddPressedLanguagePicture";
                                    contextItem = this.CreateContextItem(cmdName);
                                    if (contextItem != null)
                                    {
                                        contextCommands.Add(contextItem);
                                    }
                                    cmdName = "cmdName_ButtonChangePressedLanguagePicture";
                                    contextItem = this.CreateContextItem(cmdName);
                                    if (contextItem != null)
                                    {
                                        contextCommands.Add(contextItem);
                                    }
                                    cmdName = "cmdName_ButtonRemovePressedLanguagePicture";
                                    contextItem = this.CreateContextItem(cmdName);
                                    if (contextItem != null)
                                    {
                                        contextCommands.Add(contextItem);
                                    }
                                }
                                // The language, brand and category entries do not depend on the
                                // structure version. Only the language-picture entries above do.
                                cmdName = "cmdName_ButtonChangeLanguage";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_ButtonChangeBrand";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_ButtonChangeCategory";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                // The font command sits between the change commands and the sends.
                                cmdName = "cmdName_ButtonEditFont";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                // The sends follow the released, pressed, language, brand and
                                // category order of the change commands above.
                                cmdName = "cmdName_ButtonSendReleased";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_ButtonSendPressed";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_ButtonSendLanguage";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_ButtonSendBrand";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_ButtonSendCategory";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                // Buttons end with send all pictures followed by send all edited,
                                // the same ending as picture boxes, backgrounds, progress bars and
                                // sliders.
                                cmdName = "cmdName_SendAllPictures";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_SendAllEdited";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                break;
                                case GigaTouchGlobal.PreviewableScreenObject.AnimationBox:
                                // Animation boxes end with SendAllAnimations rather than
                                // SendAllPictures, followed by send all edited. They have no
                                // version check, so their menu holds up to 4 entries.
                                cmdName = "cmdName_AnimationBoxChange";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_AnimationBoxSend";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_SendAllAnimations";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_SendAllEdited";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                break;
                                case GigaTouchGlobal.PreviewableScreenObject.ProgressBar:
                                // A progress bar menu holds up to 6 entries, or 12 when language
                                // pictures are supported.
                                cmdName = "cmdName_ProgressbarChangeBack";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_ProgressbarChangeFront";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                // Progress bars have front and back pictures. The language
                                // commands are grouped front first and then back, which is the
                                // reverse of the change commands above, where back comes first.
                                if (VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion))
                                {
                                    cmdName = "cmdName_ProgressbarAddLanguageFront";
                                    contextItem = this.CreateContextItem(cmdName);
                                    if (contextItem != null)
                                    {
                                        contextCommands.Add(contextItem);
                                    }
                                    cmdName = "cmdName_ProgressbarChangeLanguageFront";
                                    contextItem = this.CreateContextItem(cmdName);
                                    if (contextItem != null)
                                    {
                                        contextCommands.Add(contextItem);
                                    }
                                    cmdName = "cmdName_ProgressbarRemoveLanguageFront";
                                    contextItem = this.CreateContextItem(cmdName);
                                    if (contextItem != null)
                                    {
                                        contextCommands.Add(contextItem);
                                    }
                                    cmdName = "cmdName_ProgressbarAddLanguageBack";
                                    contextItem = this.CreateContextItem(cmdName);
                                    if (contextItem != null)
                                    {
                                        contextCommands.Add(contextItem);
                                    }
                                    cmdName = "cmdName_ProgressbarChangeLanguageBack";
                                    contextItem = this.CreateContextItem(cmdName);
                                    if (contextItem != null)
                                    {
                                        contextCommands.Add(contextItem);
                                    }
                                    cmdName = "cmdName_ProgressbarRemoveLanguageBack";
                                    contextItem = this.CreateContextItem(cmdName);
                                    if (contextItem != null)
                                    {
                                        contextCommands.Add(contextItem);
                                    }
                                }
                                // The sends go back then front, matching the change commands
                                // rather than the language block.
                                cmdName = "cmdName_ProgressbarSendBack";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_ProgressbarSendFront";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_SendAllPictures";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_SendAllEdited";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                break;
                                case GigaTouchGlobal.PreviewableScreenObject.Slider:
                                // The change commands for sliders run back, front, cursor.
                                cmdName = "cmdName_SliderChangeBack";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_SliderChangeFront";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_SliderChangeCursor";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                // Sliders add a third picture, the cursor, so the language block
                                // has nine entries in back, front and cursor groups. For example,
                                // on a version that supports language pictures, a slider menu has
                                // 3 + 9 + 3 + 2 = 17 possible entries. Without that support it has
                                // 8.
                                if (VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion))
                                {
                                    // The language groups run front, then back, then cursor, while
                                    // the change and send commands run back, front, cursor.
                                    cmdName = "cmdName_SliderAddLanguageFront";
                                    contextItem = this.CreateContextItem(cmdName);
                                    if (contextItem != null)
                                    {
                                        contextCommands.Add(contextItem);
                                    }
                                    cmdName = "cmdName_SliderChangeLanguageFront";
                                    contextItem = this.CreateContextItem(cmdName);
                                    if (contextItem != null)
                                    {
                                        contextCommands.Add(contextItem);
                                    }
                                    cmdName = "cmdName_SliderRemoveLanguageFront";
                                    contextItem = this.CreateContextItem(cmdName);
                                    if (contextItem != null)
                                    {
                                        contextCommands.Add(contextItem);
                                    }
                                    cmdName = "cmdName_SliderAddLanguageBack";
                                    contextItem = this.CreateContextItem(cmdName);
                                    if (contextItem != null)
                                    {
                                        contextCommands.Add(contextItem);
                                    }
                                    cmdName = "cmdName_SliderChangeLanguageBack";
                                    contextItem = this.CreateContextItem(cmdName);
                                    if (contextItem != null)
                                    {
                                        contextCommands.Add(contextItem);
                                    }
                                    cmdName = "cmdName_SliderRemoveLanguageBack";
                                    contextItem = this.CreateContextItem(cmdName);
                                    if (contextItem != null)
                                    {
                                        contextCommands.Add(contextItem);
                                    }
                                    cmdName = "cmdName_SliderAddLanguageCursor";
                                    contextItem = this.CreateContextItem(cmdName);
                                    if (contextItem != null)
                                    {
                                        contextCommands.Add(contextItem);
                                    }
                                    cmdName = "cmdName_SliderChangeLanguageCursor";
                                    contextItem = this.CreateContextItem(cmdName);
                                    if (contextItem != null)
                                    {
                                        contextCommands.Add(contextItem);
                                    }
                                    cmdName = "cmdName_SliderRemoveLanguageCursor";
                                    contextItem = this.CreateContextItem(cmdName);
                                    if (contextItem != null)
                                    {
                                        contextCommands.Add(contextItem);
                                    }
                                }
                                // The sends use the same back, front, cursor order as the change
                                // commands.
                                cmdName = "cmdName_SliderSendBack";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_SliderSendFront";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_SliderSendCursor";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_SendAllPictures";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_SendAllEdited";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                break;
                                case GigaTouchGlobal.PreviewableScreenObject.SelectionButton:
                                // Selection buttons have no version check, so their menu is the
                                // same on every structure version, with up to 9 entries.
                                cmdName = "cmdName_SelectionButtonChangeTriad";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                // Only the enabled picture has a change command here. The
                                // dispensing and disabled pictures appear only as send commands
                                // below.
                                cmdName = "cmdName_SelectionChangeEnabledPicture";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_SelectionEditFont";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                // The triad send here uses cmdName_SelectionButtonSendTriad, while
                                // the Selections editor uses cmdName_SelectionSendTriad. These are
                                // separate keys in commands, so each one is looked up, shown and
                                // enabled on its own.
                                cmdName = "cmdName_SelectionButtonSendTriad";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_SelectionSendEnabledPicture";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_SelectionSendDispensingPicture";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_SelectionSendDisabledPicture";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                // Selection buttons use their own "send all pictures" command, not
                                // the general cmdName_SendAllPictures used by the other picture
                                // elements.
                                cmdName = "cmdName_SelectionSendAllPictures";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                cmdName = "cmdName_SendAllEdited";
                                contextItem = this.CreateContextItem(cmdName);
                                if (contextItem != null)
                                {
                                    contextCommands.Add(contextItem);
                                }
                                break;
                            }
                        }
                        // This break ends the Screens case whether or not an element case matched.
                        break;
                        // The Selections editor offers only send commands. No change commands are
                        // listed here, even though the Screens editor offers them for selection
                        // buttons.
                        case GigaTouchGlobal.EditorType.Selections:
                        // The Selections menu holds up to 7 entries: the three per-state picture
                        // sends first, then triad, all pictures, brand and settings.
                        cmdName = "cmdName_SelectionSendEnabledPicture";
                        contextItem = this.CreateContextItem(cmdName);
                        if (contextItem != null)
                        {
                            contextCommands.Add(contextItem);
                        }
                        cmdName = "cmdName_SelectionSendDispensingPicture";
                        contextItem = this.CreateContextItem(cmdName);
                        if (contextItem != null)
                        {
                            contextCommands.Add(contextItem);
                        }
                        cmdName = "cmdName_SelectionSendDisabledPicture";
                        contextItem = this.CreateContextItem(cmdName);
                        if (contextItem != null)
                        {
                            contextCommands.Add(contextItem);
                        }
                        cmdName = "cmdName_SelectionSendTriad";
                        contextItem = this.CreateContextItem(cmdName);
                        if (contextItem != null)
                        {
                            contextCommands.Add(contextItem);
                        }
                        cmdName = "cmdName_SelectionSendAllPictures";
                        contextItem = this.CreateContextItem(cmdName);
                        if (contextItem != null)
                        {
                            contextCommands.Add(contextItem);
                        }
                        // The brand and settings sends appear only in this editor's menu. The
                        // selection-button menu under Screens does not list them.
                        cmdName = "cmdName_SelectionSendBrand";
                        contextItem = this.CreateContextItem(cmdName);
                        if (contextItem != null)
                        {
                            contextCommands.Add(contextItem);
                        }
                        cmdName = "cmdName_SelectionSendSelectionSettings";
                        contextItem = this.CreateContextItem(cmdName);
                        if (contextItem != null)
                        {
                            contextCommands.Add(contextItem);
                        }
                        break;
                        // Battery promos have one change command and one send command, shown in
                        // that order.
                        case GigaTouchGlobal.EditorType.BatteryPromos:
                        cmdName = "cmdName_BatteryPromoChangeBatteryPromo";
                        contextItem = this.CreateContextItem(cmdName);
                        if (contextItem != null)
                        {
                            contextCommands.Add(contextItem);
                        }
                        cmdName = "cmdName_BatteryPromoSendBatteryPromo";
                        contextItem = this.CreateContextItem(cmdName);
                        if (contextItem != null)
                        {
                            contextCommands.Add(contextItem);
                        }
                        break;
                    }
                }
            }
            catch (Exception exc)
            {
                // After an exception, contextCommands keeps whatever it held: null if the list was
                // not created yet, otherwise the entries added before the throw. ChooseContextMenu
                // passes it on only when ret is Ok.
                ret = GigaTouchGlobal.WriteException(exc);
            }

            return ret;
        }

        /// <summary>
        /// Returns a menu item for the named command, or null when the name is not a key in
        /// "commands", the command is not visible, InitAsCommand does not return Ok, or an
        /// exception is thrown. Callers skip null, so a hidden or unknown command simply does not
        /// appear in the menu.
        /// </summary>
        private CustomContextItem CreateContextItem(string pCmdName)
        {
            // Every path returns null except the one for a visible command that is in commands and
            // whose InitAsCommand returned Ok.
            CustomContextItem contextItem = null;
            // The try covers the dictionary lookups and InitAsCommand, so a failing command entry
            // costs only its own menu entry and the build goes on.
            try
            {
                // ContainsKey is checked before the indexer, so an unknown command name is skipped
                // instead of throwing KeyNotFoundException.
                if (commands.ContainsKey(pCmdName) && commands[pCmdName].Visible)
                {
                    // A new item is created on every call, so each rebuild produces fresh items
                    // instead of reusing those from the previous menu.
                    contextItem = new CustomContextItem();
                    
                    // The item is bound to the command's ContextEventHandler and icon, so choosing
                    // it runs the same handler the command uses. Context entries are given no
                    // keyboard shortcut.
                    if (contextItem.InitAsCommand(contextMenu, pCmdName, commands[pCmdName].ContextEventHandler, Shortcut.None, commands[pCmdName].Icon) == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // The enabled state is taken from the command once, here. Changing the
                        // command's state later does not update an item that has already been
                        // built.
                        contextItem.Enabled = commands[pCmdName].Enabled;
                    }
                    else
                    {
                        // An item whose initialisation failed is dropped, so no half-initialised
                        // entry is added.
                        contextItem = null;
                    }

                }
            }
            catch (Exception exc)
            {
                // An exception is logged but not returned. The caller only sees whatever
                // contextItem held when the exception was thrown, which is null unless the failure
                // happened after the item was created.
                GigaTouchGlobal.WriteException(exc);
            }

            // The caller only learns null or non-null, so it cannot tell an unknown name from a
            // hidden command or a failed initialisation.
            return contextItem;
        }

        /// <summary>
        /// Returns the localized display name of an element type, or an empty string for a type
        /// without a case. These resource keys must stay the same as the ones in
        /// GetObjectDescriptionKey.
        /// </summary>
        private string GetObjectDescription(GigaTouchGlobal.PreviewableScreenObject objType)
        {
            // Unlike GetObjectDescriptionKey, this method resolves the text through
            // LocalizationManager on every call instead of returning the key.
            string sReturn = "";

            // With no default case, any type that is not listed leaves sReturn empty, so callers
            // get an empty string instead of an exception.
            switch (objType)
            {
                // Most keys are grpName_ followed by the enum member name. The exceptions are
                // marked below.
                case GigaTouchGlobal.PreviewableScreenObject.Label:
                    sReturn = LocalizationManager.GetString("grpName_Label");
                    break;

                case GigaTouchGlobal.PreviewableScreenObject.PictureBox:
                    sReturn = LocalizationManager.GetString("grpName_PictureBox");
                    break;

                // QRCodeBox has a name here but no context commands in CreateContextMenu.
                case GigaTouchGlobal.PreviewableScreenObject.QRCodeBox:
                    sReturn = LocalizationManager.GetString("grpName_QRCodeBox");
                    break;

                // ScreenBackground uses the key "grpName_Background", not one built from the enum
                // name.
                case GigaTouchGlobal.PreviewableScreenObject.ScreenBackground:
                    sReturn = LocalizationManager.GetString("grpName_Background");
                    break;

                case GigaTouchGlobal.PreviewableScreenObject.Button:
                    sReturn = LocalizationManager.GetString("grpName_Button");
                    break;

                case GigaTouchGlobal.PreviewableScreenObject.AnimationBox:
                    sReturn = LocalizationManager.GetString("grpName_AnimationBox");
                    break;

                // The key is spelled "grpName_Progressbar" with a lower-case b. Lookups must use
                // this exact form.
                case GigaTouchGlobal.PreviewableScreenObject.ProgressBar:
                    sReturn = LocalizationManager.GetString("grpName_Progressbar");
                    break;

                case GigaTouchGlobal.PreviewableScreenObject.Slider:
                    sReturn = LocalizationManager.GetString("grpName_Slider");
                    break;

                // SelectionButton maps to "grpName_Selection".
                case GigaTouchGlobal.PreviewableScreenObject.SelectionButton:
                    sReturn = LocalizationManager.GetString("grpName_Selection");
                    break;

                // DateTime and InputBox come last here, the same order as in
                // GetObjectDescriptionKey and GetObjectIcon, so the three switches can be compared
                // line by line.
                case GigaTouchGlobal.PreviewableScreenObject.DateTime:
                    sReturn = LocalizationManager.GetString("grpName_DateTime");
                    break;

                case GigaTouchGlobal.PreviewableScreenObject.InputBox:
                    sReturn = LocalizationManager.GetString("grpName_InputBox");
                    break;

            }

            return sReturn;
        }

        /// <summary>
        /// Returns the resource key instead of the translated text, so the context menu can resolve
        /// the name itself. Types without a case return an empty string, and the menu header then
        /// gets an empty key. Keep this mapping in step with GetObjectDescription.
        /// </summary>
        private string GetObjectDescriptionKey(GigaTouchGlobal.PreviewableScreenObject objType)
        {
            string sReturn = "";

            // This switch covers the same eleven types as GetObjectDescription, each returning the
            // literal key that method passes to LocalizationManager.
            switch (objType)
            {
                case GigaTouchGlobal.PreviewableScreenObject.Label:
                    sReturn = "grpName_Label";
                    break;

                case GigaTouchGlobal.PreviewableScreenObject.PictureBox:
                    sReturn = "grpName_PictureBox";
                    break;

                case GigaTouchGlobal.PreviewableScreenObject.QRCodeBox:
                    sReturn = "grpName_QRCodeBox";
                    break;

                case GigaTouchGlobal.PreviewableScreenObject.ScreenBackground:
                    sReturn = "grpName_Background";
                    break;

                case GigaTouchGlobal.PreviewableScreenObject.Button:
                    sReturn = "grpName_Button";
                    break;

                case GigaTouchGlobal.PreviewableScreenObject.AnimationBox:
                    sReturn = "grpName_AnimationBox";
                    break;

                case GigaTouchGlobal.PreviewableScreenObject.ProgressBar:
                    // The lower-case b is kept to match the key that GetObjectDescription looks
                    // up. Any other spelling would give the header a key that differs from the
                    // display-name lookup.
                    sReturn = "grpName_Progressbar";
                    break;

                case GigaTouchGlobal.PreviewableScreenObject.Slider:
                    sReturn = "grpName_Slider";
                    break;

                case GigaTouchGlobal.PreviewableScreenObject.SelectionButton:
                    // SelectionButton maps to grpName_Selection here too. Both methods must change
                    // together, or the header and the display name would use different keys.
                    sReturn = "grpName_Selection";
                    break;

                case GigaTouchGlobal.PreviewableScreenObject.DateTime:
                    sReturn = "grpName_DateTime";
                    break;

                case GigaTouchGlobal.PreviewableScreenObject.InputBox:
                    sReturn = "grpName_InputBox";
                    break;

            }

            return sReturn;
        }

        /// <summary>
        /// Returns the icon shown in the context menu header for an element type. Types without a
        /// case fall back to the cmdEmpty resource, so the result is never a missing reference from
        /// this method.
        /// </summary>
        private Image GetObjectIcon(GigaTouchGlobal.PreviewableScreenObject objType)
        {
            Image retVal = global::GigaTouch.Properties.Resources.cmdEmpty;

            // Each listed type replaces the fallback with an icon from GigaTouchGlobal. Only the
            // fallback comes from the project resources.
            switch (objType)
            {
                case GigaTouchGlobal.PreviewableScreenObject.Label:
                    retVal = GigaTouchGlobal.Icon_objLabel;
                    break;

                case GigaTouchGlobal.PreviewableScreenObject.PictureBox:
                    retVal = GigaTouchGlobal.Icon_objPictureBox;
                    break;

                // QRCodeBox reuses the picture box icon.
                case GigaTouchGlobal.PreviewableScreenObject.QRCodeBox:
                    retVal = GigaTouchGlobal.Icon_objPictureBox;
                    break;

                case GigaTouchGlobal.PreviewableScreenObject.ScreenBackground:
                    retVal = GigaTouchGlobal.Icon_objBackground;
                    break;

                case GigaTouchGlobal.PreviewableScreenObject.Button:
                    retVal = GigaTouchGlobal.Icon_objButton;
                    break;

                case GigaTouchGlobal.PreviewableScreenObject.AnimationBox:
                    retVal = GigaTouchGlobal.Icon_objAnimationBox;
                    break;

                case GigaTouchGlobal.PreviewableScreenObject.ProgressBar:
                    retVal = GigaTouchGlobal.Icon_objProgressbar;
                    break;

                case GigaTouchGlobal.PreviewableScreenObject.Slider:
                    retVal = GigaTouchGlobal.Icon_objSlider;
                    break;

                case GigaTouchGlobal.PreviewableScreenObject.SelectionButton:
                    // The icon name Icon_objSelection matches the grpName_Selection key used for
                    // this type.
                    retVal = GigaTouchGlobal.Icon_objSelection;
                    break;

                case GigaTouchGlobal.PreviewableScreenObject.DateTime:
                    retVal = GigaTouchGlobal.Icon_objDateTime;
                    break;

                case GigaTouchGlobal.PreviewableScreenObject.InputBox:
                    retVal = GigaTouchGlobal.Icon_objInputBox;
                    break;

            }

            // The result is cmdEmpty only for types without a case. QRCodeBox has its own case, so
            // it gets the picture box icon, not the fallback.
            return retVal;
        }
    }
}
