/*
 * Connects the MMI edit form to its child editors and routes their events between them. Each Load
 * method creates one editor control, subscribes the form's handlers to its events and calls Init.
 * If Init fails, the method sets the editor's field back to null, so the rest of the form treats
 * that editor as not loaded; if it succeeds, the control is docked to fill its host.
 * EditorObjectValueChanged is the central router: after one editor changes a property, it saves
 * the value where the package holds it, reloads the screen list previews, and pushes the change
 * into the screen editor and into every other loaded editor except the sender. The preview
 * handlers for double click, right click, drop and value edits dispatch on the type of the preview
 * object, and they share lastSelectedObject, lastContextedObject and lastScreenVariableSet with
 * the rest of the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows;
using System.Drawing;

using GigaTouch.Editors.ScreenPreviewer;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.Localization;
using static GigaTouch.GigaTouchGlobal;

namespace GigaTouch.Editors
{
    public partial class frmMMIEdit : frmGenericEdit
    {
        #region Editor initialization
        /// <summary>
        /// Creates the selections editor and attaches its handlers before calling Init. On failure
        /// the field is reset to null, so GetEditorFromTabKey returns null for its tab and the null
        /// checks in EditorObjectValueChanged skip it.
        /// </summary>
        private RetCodes LoadSelectionsEditor()
        {
            this.selEditor = new editorSelections();
            // A picture double click and a brand double click from the grid are routed to the same
            // triad and brand handlers the form uses elsewhere.
            this.selEditor.RequestChangeSelectionPicture_DoubleClick += new EventHandler<EventArgs>(this.RequestChangeTriad_DoubleClick);
            this.selEditor.RequestChangeSelectionBrand_DoubleClick += new EventHandler<EventArgs>(this.RequestChangeBrand_DoubleClick);
            this.selEditor.RequestChangeSelectionPictures += new EventHandler<ChangeItemsEventArgs>(this.RequestChangeSelectionPictures);
            this.selEditor.RequestChangeSelectionPicture += new EventHandler<SelectionPictureEventArgs>(this.RequestChangeSelectionPicture);
            this.selEditor.RequestSendSelectionPicture += new EventHandler<SelectionPictureEventArgs>(this.RequestSendSelectionPicture);
            this.selEditor.PreviewObjectValueChanged += new EventHandler<PreviewObjectValueChangedEventArgs>(this.selEditor_PreviewObjectValueChanged);

            // The editor's own triad request reuses the toolbar command handler, so both paths run
            // the same code.
            this.selEditor.RequestChangeTriad += new EventHandler<EventArgs>(this.cmdChangeTriad_Toolbar);
            this.selEditor.RequestChangeButton += new EventHandler<EditorObjectValueChangedEventArgs>(this.ChangeSelectionButton);
            this.selEditor.EditorObjectValueChanged += new EventHandler<EditorObjectValueChangedEventArgs>(this.EditorObjectValueChanged);
            this.selEditor.EditorRowRightClick += new EventHandler<EditorRowRightClickedEventArgs>(this.EditorRow_RightClick);
            this.selEditor.RowSelected += new EventHandler<EditorRowSelectedEventArgs>(this.selEditor_RowSelected);

            // The return code is passed up unchanged, so the caller can tell which error stopped
            // the load.
            RetCodes res = this.selEditor.Init();
            if (res != RetCodes.Ok)
            {
                this.selEditor = null;
                return res;
            }
            // Docking happens only after a successful Init, so a failed editor is never laid out.
            this.selEditor.Dock = DockStyle.Fill;
            return res;
        }

        /// <summary>
        /// Builds the battery promos editor in the same way as the selections editor. It also
        /// handles edit, group and ungroup requests, and reports value changes and row right clicks
        /// to the shared form handlers.
        /// </summary>
        private RetCodes LoadBatteryPromosEditor()
        {
            this.bprEditor = new editorBatteryPromos();
            this.bprEditor.RequestEdit += new EventHandler<EventArgs>(this.RequestChangeBatteryPromo);
            this.bprEditor.RequestGroup += new EventHandler<EventArgs>(this.bprEditor_RequestGroup);
            this.bprEditor.RequestUngroup += new EventHandler<EventArgs>(this.bprEditor_RequestUngroup);

            this.bprEditor.EditorObjectValueChanged += new EventHandler<EditorObjectValueChangedEventArgs>(this.EditorObjectValueChanged);
            this.bprEditor.EditorRowRightClick += new EventHandler<EditorRowRightClickedEventArgs>(this.EditorRow_RightClick);

            // A failed Init leaves bprEditor null; the Text and BatteryPromo branches of
            // EditorObjectValueChanged check for that before touching it.
            RetCodes res = this.bprEditor.Init();
            if (res != RetCodes.Ok)
            {
                this.bprEditor = null;
                return res;
            }
            this.bprEditor.Dock = DockStyle.Fill;
            return res;
        }

        /// <summary>
        /// Builds the pictures editor from the shared multimedia editor class. After a successful
        /// Init it is pointed at once at the screen stored in lastSelectedObject, together with
        /// lastScreenVariableSet. So lastSelectedObject must be set before this runs, and a
        /// SetScreen failure becomes the method's return code even though the editor stays
        /// assigned.
        /// </summary>
        private RetCodes LoadPicturesEditor()
        {
            RetCodes res = RetCodes.Ok;
            this.picEditor = new editorMultimedia();
            this.picEditor.RequestChangePicture_DoubleClick += new EventHandler<EventArgs>(this.RequestChangePicture_DoubleClick);
            this.picEditor.RequestChangePicture += new EventHandler<ChangeItemsEventArgs>(this.RequestChangePicture);
            this.picEditor.EditorObjectValueChanged += new EventHandler<EditorObjectValueChangedEventArgs>(this.EditorObjectValueChanged);
            this.picEditor.EditorRowRightClick += new EventHandler<EditorRowRightClickedEventArgs>(this.EditorRow_RightClick);
            this.picEditor.RowSelected += new EventHandler<EditorRowSelectedEventArgs>(this.picEditor_RowSelected);

            // The media type given to Init is what makes this editorMultimedia instance a picture
            // editor rather than an animation editor.
            res = this.picEditor.Init(GigaTouchGlobal.MediaType.Picture);
            if (res != RetCodes.Ok)
            {
                this.picEditor = null;
            }
            else
            {
                this.picEditor.Dock = DockStyle.Fill;
                // The final true is the same flag that ChangeOrUpdateSelectedScreen forwards as
                // pCauseScreenSelection.
                res = this.picEditor.SetScreen(this.lastSelectedObject.ScreenId, this.lastScreenVariableSet, true);
            }

            return res;
        }

        /// <summary>
        /// Mirrors LoadPicturesEditor for animations: it uses the animation events and the
        /// Animation media type, and it also depends on lastSelectedObject already holding a screen
        /// id.
        /// </summary>
        private RetCodes LoadAnimationsEditor()
        {
            RetCodes res = RetCodes.Ok;
            this.aniEditor = new editorMultimedia();
            this.aniEditor.RequestChangeAnimation_DoubleClick += new EventHandler<EventArgs>(this.RequestChangeAnimation_DoubleClick);
            this.aniEditor.RequestChangeAnimation += new EventHandler<ChangeItemsEventArgs>(this.RequestChangeAnimation);
            this.aniEditor.EditorObjectValueChanged += new EventHandler<EditorObjectValueChangedEventArgs>(this.EditorObjectValueChanged);
            this.aniEditor.EditorRowRightClick += new EventHandler<EditorRowRightClickedEventArgs>(this.EditorRow_RightClick);
            this.aniEditor.RowSelected += new EventHandler<EditorRowSelectedEventArgs>(this.aniEditor_RowSelected);

            // On failure aniEditor is cleared and SetScreen is not called.
            res = this.aniEditor.Init(GigaTouchGlobal.MediaType.Animation);
            if (res != RetCodes.Ok)
            {
                this.aniEditor = null;
            }
            else
            {
                this.aniEditor.Dock = DockStyle.Fill;
                // SetScreen's result becomes the method's result, so a screen that cannot be shown
                // makes the load report failure.
                res = this.aniEditor.SetScreen(this.lastSelectedObject.ScreenId, this.lastScreenVariableSet, true);
            }

            return res;
        }

        /// <summary>
        /// Builds the settings editor. Its only event tells the form that the RSS offline messages
        /// changed.
        /// </summary>
        private RetCodes LoadSettingsEditor()
        {
            this.setEditor = new editorSettings();
            this.setEditor.RssOfflineMessagesChanged += new EventHandler<EventArgs>(setEditor_RssOfflineMessagesChanged);

            RetCodes res = this.setEditor.Init();
            if (res != RetCodes.Ok)
            {
                this.setEditor = null;
                return res;
            }
            this.setEditor.Dock = DockStyle.Fill;
            return res;
        }

        /// <summary>
        /// Builds the screens editor. The ScreenSelectedOrUpdated subscription is made on scrList,
        /// not on the new editor, so scrList must already exist. That subscription is made before
        /// Init and remains even if Init fails.
        /// </summary>
        private RetCodes LoadScreensEditor()
        {
            this.scrEditor = new editorScreens();
            this.scrList.ScreenSelectedOrUpdated += new EventHandler<ScreenSelectedOrUpdatedEventArgs>(this.screenList_ScreenSelectedOrUpdated);

            // Double click, right click, value edits and drops on preview objects all come back to
            // the form's PreviewObject handlers further down.
            this.scrEditor.PreviewObjectDoubleClick += new EventHandler<PreviewObjectClickedEventArgs>(this.PreviewObject_DoubleClick);
            this.scrEditor.PreviewObjectRightClick += new EventHandler<PreviewObjectClickedEventArgs>(this.PreviewObject_RightClick);
            this.scrEditor.PreviewObjectValueChanged += new EventHandler<PreviewObjectValueChangedEventArgs>(this.PreviewObject_ValueEdited);
            this.scrEditor.PreviewObjectDrop += new EventHandler<PreviewObjectDroppedEventArgs>(this.PreviewObject_Drop);
            this.scrEditor.RssLabelCreated += new EventHandler<RssLabelCreatedEventArgs>(this.scrEditor_RssLabelCreated);
            this.scrEditor.DateTimeCreated += new EventHandler<DateTimeCreatedEventArgs>(this.scrEditor_DateTimeCreated);
            this.scrEditor.RequestPropertyEdit += new EventHandler<RequestPropertyEditEventArgs>(this.scrEditor_RequestPropertyEdit);

            // The editor opens on the package's MMI start screen and is placed as the main screen
            // preview.
            RetCodes res = this.scrEditor.Init(CurrentPackage.MMI.StartScreen, -1.0M, ScreenPreviewer.ScreenElement.PreviewElementPlacement.MainScreenPreview);
            if (res != RetCodes.Ok)
            {
                this.scrEditor = null;
                return res;
            }
            this.scrEditor.Dock = DockStyle.Fill;

            return res;
        }

        /// <summary>
        /// Builds the super user editor. The current package is passed by reference, so the editor
        /// can assign a different package to the global field.
        /// </summary>
        private RetCodes LoadSuperUserEditor()
        {
            this.supEditor = new editorSuperUser();
            RetCodes res = this.supEditor.Init(ref GigaTouchGlobal.CurrentPackage);
            if (res != RetCodes.Ok)
            {
                this.supEditor = null;
                return res;
            }
            this.supEditor.Dock = DockStyle.Fill;
            return res;
        }
        #endregion Editor initialization

        #region Editor Events and Reload methods
        /// <summary>
        /// Routes a property change reported by any editor. Nothing happens when e is null. Each
        /// step runs only while the previous ones returned Ok, and the final code is not returned.
        /// A failure simply stops the remaining refreshes, and an exception is handed to
        /// WriteException.
        /// </summary>
        public override void EditorObjectValueChanged(object sender, EditorObjectValueChangedEventArgs e)
        {
            RetCodes res = RetCodes.Ok;
            string oldDescription = "";
            string newDescription = "";

            try
            {
                if (e != null)
                {
                    // A complete reload first saves pending changes of the tab shown in
                    // selectedTabKey. Only then does it rebuild every preview in the screen list
                    // and the screen editor's whole preview from the current package, so the
                    // previews show the saved state.
                    if (e.ForceCompleteReload) //force complete reload
                    {
                        res = this.SaveModificationOf(this.selectedTabKey);
                        if (res == RetCodes.Ok)
                        {
                            res = this.scrList.ReloadPreviews();
                            if (res == RetCodes.Ok && this.scrEditor != null)
                                res = this.scrEditor.ReloadPreview(GigaTouchGlobal.CurrentPackage);
                        }
                    }
                    else
                    {
                        // Each case expects NewValue and OldValue in the type it casts to. A
                        // mismatch throws InvalidCastException, which the catch below logs.
                        switch (e.GenericEditedProperty)
                        {
                            // Text is stored under EditedId in the package's default language. The
                            // screen list and the screen editor are refreshed with the new and old
                            // text, and then the change is copied into the selections, battery
                            // promos and messages editors.
                            case GigaTouchGlobal.GenericStateMachineObjectAttributes.Text:
                                res = GigaTouchGlobal.CurrentPackage.SaveText(e.EditedId, (string)e.NewValue, GigaTouchGlobal.CurrentPackage.DefaultLanguageId);
                                if (res != RetCodes.Ok) break;
                                res = this.scrList.ReloadPreviews();
                                if (res == RetCodes.Ok && this.scrEditor != null)
                                    res = this.scrEditor.UpdateMessage(e.EditedId, (string)e.NewValue, (string)e.OldValue, CurrentPackage.DefaultLanguageId);
                                if (res != RetCodes.Ok) break;

                                // The exact runtime type of the sender is compared, so the editor
                                // that raised the change is not updated again while every other
                                // loaded editor is. Each of these calls assigns res, so only the
                                // last one that runs decides the code.
                                if (sender.GetType() != typeof(editorSelections) && this.selEditor != null)
                                {
                                    res = this.selEditor.UpdateSelectionName(e.EditedId, (string)e.NewValue);
                                }
                                if (sender.GetType() != typeof(editorBatteryPromos) && this.bprEditor != null)
                                {
                                    res = this.bprEditor.ReloadTexts(e.EditedId);
                                }
                                if (sender.GetType() != typeof(editorMessages) && this.msgEditor != null)
                                {
                                    res = this.msgEditor.UpdateRow(e.EditedId, CurrentPackage.DefaultLanguageId, (string)e.NewValue);
                                }
                                break;

                            // The new name id is saved in the MMI first. The screen editor
                            // receives both the new and the old int id so it can find the elements
                            // that still show the old one.
                            case GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionNameId:
                                res = GigaTouchGlobal.CurrentPackage.MMI.SetSelectionNameId(e.EditedId, (int)e.NewValue);
                                if (res != RetCodes.Ok) break;
                                res = this.scrList.ReloadPreviews();
                                if (res != RetCodes.Ok || this.scrEditor == null) break;
                                res = this.scrEditor.UpdateSelectionNameId(e.EditedId, (int)e.NewValue, (int)e.OldValue);

                                break;

                            // Nothing is saved here; the previews and the screen editor are only
                            // refreshed. The result of UpdatePicture is not kept in res.
                            case GigaTouchGlobal.GenericStateMachineObjectAttributes.Picture:
                                res = this.scrList.ReloadPreviews();
                                if (res != RetCodes.Ok || this.scrEditor == null) break;
                                this.scrEditor.UpdatePicture(e.EditedId, (string)e.NewValue, (string)e.OldValue);
                                break;
                            // Null and DBNull descriptions both become empty strings before any
                            // string cast. For example, OldValue of DBNull.Value and NewValue of
                            // "Cola" give oldDescription "" and newDescription "Cola".
                            case GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionDescription:
                                if (e.NewValue != null && e.NewValue != DBNull.Value)
                                    newDescription = (string)e.NewValue;
                                else
                                    newDescription = "";

                                if (e.OldValue != null && e.OldValue != DBNull.Value)
                                    oldDescription = (string)e.OldValue;
                                else
                                    oldDescription = "";

                                res = GigaTouchGlobal.CurrentPackage.MMI.SetSelectionDescription(e.EditedId, newDescription);
                                if (res != RetCodes.Ok) break;
                                // Only selection button previews are rebuilt, because descriptions
                                // appear only on selection buttons.
                                res = this.scrList.ReloadPreviews(PreviewableScreenObject.SelectionButton);
                                if (res == RetCodes.Ok && this.scrEditor != null)
                                    res = this.scrEditor.UpdateSelectionDescription(e.EditedId, newDescription, oldDescription);
                                // The selections editor is updated unless the sender's type name
                                // is "SelectionsEditor", the editor is not loaded, or an earlier
                                // step failed.
                                if (res != RetCodes.Ok || sender.GetType().Name == "SelectionsEditor" || this.selEditor == null) break;
                                res = this.selEditor.UpdateSelectionDescription(e.EditedId, newDescription);
                                break;

                            // The screen editor receives the new and old triad ids together with
                            // the MMI's drink button and triad keyboard offsets, so it can work
                            // out which elements are affected.
                            case GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionTriadId:
                                res = this.scrList.ReloadPreviews(PreviewableScreenObject.SelectionButton);
                                if (res != RetCodes.Ok || this.scrEditor == null) break;
                                this.scrEditor.UpdateSelectionTriadId((int)e.NewValue, (int)e.OldValue, e.EditedId, GigaTouchGlobal.CurrentPackage.MMI.DrinkButtonIdKeyboardOffset, GigaTouchGlobal.CurrentPackage.MMI.DrinkTriadIdKeyboardOffset);
                                break;

                            // Both values are KeySelectionInfoStep records, and the screen editor
                            // swaps the two buttons they describe.
                            case GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionButton:
                                if (res == RetCodes.Ok)
                                    res = this.scrList.ReloadPreviews(PreviewableScreenObject.SelectionButton);
                                if (res != RetCodes.Ok || this.scrEditor == null) break;
                                this.scrEditor.SwapSelectionButtons((Package.KeySelectionInfoStep)e.NewValue, (Package.KeySelectionInfoStep)e.OldValue);
                                break;

                            // Picture and mask changes of a selection refresh only selection
                            // button previews and pass the new and old file names to the screen
                            // editor.
                            case GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionPicture:
                                res = this.scrList.ReloadPreviews(PreviewableScreenObject.SelectionButton);
                                if (res != RetCodes.Ok || this.scrEditor == null) break;
                                this.scrEditor.UpdateSelectionPicture((string)e.NewValue, (string)e.OldValue);
                                break;

                            case GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionMask:
                                res = this.scrList.ReloadPreviews(PreviewableScreenObject.SelectionButton);
                                if (res != RetCodes.Ok || this.scrEditor == null) break;
                                this.scrEditor.UpdateSelectionMask((string)e.NewValue, (string)e.OldValue);
                                break;

                            // Animations refresh only AnimationBox previews before the screen
                            // editor swaps in the new file.
                            case GigaTouchGlobal.GenericStateMachineObjectAttributes.Animation:
                                res = this.scrList.ReloadPreviews(PreviewableScreenObject.AnimationBox);
                                if (res != RetCodes.Ok || this.scrEditor == null) break;
                                this.scrEditor.UpdateAnimation(e.EditedId, (string)e.NewValue, (string)e.OldValue);
                                break;

                            // Fonts are saved through SaveFonts(false) before anything is redrawn.
                            // The screen editor then changes the font of lastSelectedObject and
                            // reloads previews of that object's type, and the screen list is
                            // rebuilt only if the save succeeded.
                            case GigaTouchGlobal.GenericStateMachineObjectAttributes.Font:
                                res = GigaTouchGlobal.CurrentPackage.MMI.SaveFonts(false);
                                if (res == RetCodes.Ok && this.scrEditor != null)
                                {
                                    this.scrEditor.UpdateFont(this.lastSelectedObject, (int)e.NewValue, (int)e.OldValue);
                                    this.scrEditor.ReloadPreview(this.lastSelectedObject.Type);
                                }
                                if (res != RetCodes.Ok) break;
                                res = this.scrList.ReloadPreviews();
                                break;

                            // The language change is applied to lastSelectedObject, using the new
                            // and old language ids.
                            case GigaTouchGlobal.GenericStateMachineObjectAttributes.Language:
                                res = this.scrList.ReloadPreviews();
                                if (res != RetCodes.Ok || this.scrEditor == null) break;
                                this.scrEditor.ChangeButtonLanguage(this.lastSelectedObject, (int)e.NewValue, (int)e.OldValue);
                                break;

                            // AdditionalInfo must hold the BrandType at index 0 and two ints at
                            // indexes 1 and 2. The screen editor changes the brand only when the
                            // selected object is not a selection button. Example: a selection
                            // button with BrandType.Selection skips that block, has the selections
                            // editor reload the brand pictures of AdditionalInfo[1], and then gets
                            // a full list and preview reload.
                            case GigaTouchGlobal.GenericStateMachineObjectAttributes.Brand:
                                if (this.lastSelectedObject.Type != PreviewableScreenObject.SelectionButton)
                                {
                                    res = this.scrList.ReloadPreviews();
                                    if (res == RetCodes.Ok && this.scrEditor != null)
                                    {
                                        this.scrEditor.ChangeBrand(this.lastSelectedObject, (int)e.NewValue, (int)e.OldValue, (BrandType)e.AdditionalInfo[0], (int)e.AdditionalInfo[1], (int)e.AdditionalInfo[2]);
                                        this.scrEditor.UpdateBrandProperties((int)e.NewValue);
                                    }
                                }
                                // For any brand type other than Selection, handling ends here,
                                // after the optional screen editor update above.
                                if (res != RetCodes.Ok || (BrandType)e.AdditionalInfo[0] != BrandType.Selection) break;
                                if (this.selEditor != null)
                                    this.selEditor.ReloadBrandPictures((int)e.AdditionalInfo[1], (int)e.NewValue);
                                if (res != RetCodes.Ok) break;
                                res = this.scrList.ReloadPreviews();
                                if (res != RetCodes.Ok || this.scrEditor == null) break;
                                res = this.scrEditor.ReloadPreview(GigaTouchGlobal.CurrentPackage);
                                break;

                            // Category changes expect eight AdditionalInfo entries: six ints
                            // followed by two bools. After applying them, an ObjectSelected event
                            // for lastSelectedObject is raised again so the context menu and
                            // toolbar follow the changed object.
                            case GigaTouchGlobal.GenericStateMachineObjectAttributes.Category:
                                res = this.scrList.ReloadPreviews();
                                if (res != RetCodes.Ok || this.scrEditor == null) break;
                                this.scrEditor.ChangeCategory(this.lastSelectedObject, e.EditedId, (int)e.AdditionalInfo[0], (int)e.AdditionalInfo[1],
                                                                (int)e.AdditionalInfo[2], (int)e.AdditionalInfo[3], (int)e.AdditionalInfo[4], (int)e.AdditionalInfo[5],
                                                                (bool)e.AdditionalInfo[6], (bool)e.AdditionalInfo[7]);
                                this.PreviewObject_ValueEdited(this, new PreviewObjectValueChangedEventArgs(true, true, "ObjectSelected", this.lastSelectedObject));
                                break;

                            // Battery promo changes expect six AdditionalInfo entries: four ints
                            // followed by two bools. The promo editor then reloads the pictures
                            // for the id in AdditionalInfo[1].
                            case GigaTouchGlobal.GenericStateMachineObjectAttributes.BatteryPromo:
                                res = this.scrList.ReloadPreviews();
                                if (res == RetCodes.Ok && this.scrEditor != null)
                                {
                                    this.scrEditor.ChangeBatteryPromo(this.lastSelectedObject, e.EditedId, (int)e.AdditionalInfo[0], (int)e.AdditionalInfo[1], (int)e.AdditionalInfo[2], (int)e.AdditionalInfo[3], (bool)e.AdditionalInfo[4], (bool)e.AdditionalInfo[5]);
                                    // Re-raising ObjectSelected through PreviewObject_ValueEdited
                                    // refreshes lastSelectedObject, the context menu and the
                                    // toolbar for the edited promo.
                                    this.PreviewObject_ValueEdited(this, new PreviewObjectValueChangedEventArgs(true, true, "ObjectSelected", this.lastSelectedObject));
                                }
                                if (res == RetCodes.Ok && this.bprEditor != null)
                                {
                                    this.bprEditor.ReloadPictures((int)e.AdditionalInfo[1]);
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception, including a failed cast of NewValue, OldValue or AdditionalInfo,
                // stops the rest of the refresh and is handed to WriteException.
                res = WriteException(ex);
            }
        }

        /// <summary>
        /// Maps a tab key to the editor field that fills that tab. An empty or unknown key, and a
        /// tab whose editor failed to load, give null.
        /// </summary>
        public override editorGeneric GetEditorFromTabKey(string tabKey)
        {
            editorGeneric theEditor = null;

            if (tabKey != "")
            {
                switch (tabKey)
                {
                    case "tabName_Messages": theEditor = this.msgEditor; break;
                    case "tabName_Selections": theEditor = this.selEditor; break;
                    case "tabName_BatteryPromos": theEditor = this.bprEditor; break;
                    case "tabName_Images": theEditor = this.picEditor; break;
                    case "tabName_Animations": theEditor = this.aniEditor; break;
                    case "tabName_Screens": theEditor = this.scrEditor; break;
                    case "tabName_Settings": theEditor = this.setEditor; break;
                    case "tabName_SuperUser": theEditor = this.supEditor; break;
                }
            }
            return theEditor;
        }

        /// <summary>
        /// Chooses the context menu for the edited object on every call. The selected object and
        /// toolbar are replaced only when SpecificEditedProperty is "ObjectSelected" and NewValue
        /// is true, so NewValue must be a bool for that property.
        /// </summary>
        public override void PreviewObject_ValueEdited(object sender, PreviewObjectValueChangedEventArgs e)
        {
            RetCodes res = RetCodes.Ok;
            try
            {
                if (res == RetCodes.Ok)
                    this.ChooseContextMenu(this.shownEditor, e.EditedObject);

                if (res == RetCodes.Ok)
                    if (e.SpecificEditedProperty == "ObjectSelected" && (bool)e.NewValue)
                    { 
                        //GW-724 back when the click event was shared, this object changed only on 
                        // single click. Now it's set on every double click as well
                        this.lastSelectedObject = new StateMachineObjectDefinition(e.EditedObject);                        
                        // The toolbar is chosen for the event's object, and that object has just
                        // been copied into lastSelectedObject.
                        this.ChooseToolbar(this.shownEditor, e.EditedObject);
                    }                       
                            
            }
            catch (Exception ex)
            {
                res = WriteException(ex);
            }
        }

        /// <summary>
        /// A double click picks the toolbar for the clicked object and then runs the one command
        /// that belongs to the object's type, but only if that command is Enabled. Types not
        /// listed, and a null object, do nothing. commandName is kept for the title of the error
        /// popup.
        /// </summary>
        public override void PreviewObject_DoubleClick(object sender, PreviewObjectClickedEventArgs e)
        {
            RetCodes res = RetCodes.Ok;
            string commandName = "";
            if (e.EditedObject != null)
            {
                try
                {
                    // If choosing the toolbar fails, no command runs, and commandName stays empty
                    // for the error popup title.
                    res = this.ChooseToolbar(this.shownEditor, e.EditedObject);
                    if (res == RetCodes.Ok)
                        switch (e.EditedObject.Type)
                        {
                            case GigaTouchGlobal.PreviewableScreenObject.ScreenBackground:
                                commandName = "cmdName_BackgroundChange";
                                if (this.commands[commandName].Enabled)
                                    res = this.ChangeBackground(e.EditedObject.ScreenId);
                                break;
                            case GigaTouchGlobal.PreviewableScreenObject.Label:
                                commandName = "cmdName_LabelEditMessage";
                                if (this.commands[commandName].Enabled)
                                    res = this.EditMessage(e.EditedObject);
                                break;
                            case GigaTouchGlobal.PreviewableScreenObject.PictureBox:
                                commandName = "cmdName_PictureBoxChange";
                                if (this.commands[commandName].Enabled)
                                    res = this.ChangePicture(e.EditedObject);
                                break;
                            case GigaTouchGlobal.PreviewableScreenObject.AnimationBox:
                                commandName = "cmdName_AnimationBoxChange";
                                if (this.commands[commandName].Enabled)
                                    res = this.ChangeAnimation(e.EditedObject);
                                break;
                            case GigaTouchGlobal.PreviewableScreenObject.Button:
                                commandName = "cmdName_ButtonChangeReleased";
                                if (this.commands[commandName].Enabled)
                                    res = this.ChangeButtonReleasedPicture(e.EditedObject);
                                break;
                            // Selection buttons use the double-click variant of the
                            // enabled-picture change.
                            case GigaTouchGlobal.PreviewableScreenObject.SelectionButton:
                                commandName = "cmdName_SelectionChangeEnabledPicture";
                                if (this.commands[commandName].Enabled)
                                    res = this.ChangeSelectionEnabledPicture_DoubleClick(e.EditedObject);
                                break;
                            case GigaTouchGlobal.PreviewableScreenObject.ProgressBar:
                                commandName = "cmdName_ProgressbarChangeBack";
                                if (this.commands[commandName].Enabled)
                                    res = this.ChangeProgressbarBackPicture(e.EditedObject);
                                break;
                            case GigaTouchGlobal.PreviewableScreenObject.Slider:
                                commandName = "cmdName_SliderChangeBack";
                                if (this.commands[commandName].Enabled)
                                    res = this.ChangeSliderBackPicture(e.EditedObject);
                                break;
                        }
                }
                catch (Exception ex)
                {
                    res = WriteException(ex);
                }

                // Ok, a cancelled operation, or a failure that already showed its own message end
                // silently. Any other code adds a problem line and a solution line to
                // errorMessages, shows them in a popup titled with the localized command name, and
                // then clears the list.
                switch (res)
                {
                    case RetCodes.Ok: break;
                    case RetCodes.OperationCancelled: break;
                    case RetCodes.FailButMessageAlreadyShown: break;
                    default:
                        if (this.errorMessages == null)
                            this.errorMessages = new List<string>();

                        this.errorMessages.Add(DefaultString_Problem + ": " + RetCodesToString(res));
                        this.errorMessages.Add(DefaultString_Solution + ": " + RetCodesToSolution(res) + Environment.NewLine);

                        res = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString(commandName), this.errorMessages, true);
                        // The popup's result is replaced with FailButMessageAlreadyShown, so the
                        // code reflects that the user has been told about the failure.
                        res = RetCodes.FailButMessageAlreadyShown;
                        this.errorMessages = null;
                        break;
                }
            }
        }

        /// <summary>
        /// A right click on a preview remembers the object in lastContextedObject, which the
        /// context menu commands act on. The menu position comes from the screen editor's screen
        /// location, adjusted through MouseUtilities.CorrectGetPosition, and is passed to Show
        /// relative to scrEditor.
        /// </summary>
        public override void PreviewObject_RightClick(object sender, PreviewObjectClickedEventArgs e)
        {
            RetCodes res = RetCodes.Ok;
            try
            {
                if (e != null && e.EditedObject != null)
                {
                    this.ChooseContextMenu(this.shownEditor, e.EditedObject);
                    if (res == RetCodes.Ok)
                    {
                        this.lastContextedObject = e.EditedObject;
                        System.Drawing.Point pntScrEditor = this.scrEditor.Parent.PointToScreen(this.scrEditor.Location);
                        System.Windows.Point pntMouse = MouseUtilities.CorrectGetPosition(new System.Windows.Point(pntScrEditor.X, pntScrEditor.Y));                        
                        frmGenericEdit.contextMenu.Show(this.scrEditor, new System.Drawing.Point((int)pntMouse.X, (int)pntMouse.Y));
                    }
                }
            }
            catch (Exception ex)
            {
                res = WriteException(ex);
            }                 
        }

        /// <summary>
        /// A right click on an editor row asks that editor which row is under the point; the images
        /// and animations editors also give a column. Screens report no row, so row and col stay -1
        /// and res stays Ok.
        /// </summary>
        public override void EditorRow_RightClick(object sender, EditorRowRightClickedEventArgs e)
        {
            RetCodes res = RetCodes.Ok;
            int row = -1;
            int col = -1;
            try
            {
                if (e != null)
                {
                    switch (e.Editor)
                    {
                        case EditorType.Messages:
                            res = this.msgEditor.GetEditorRightClickedRow(e.ClickedPoint, out row);
                            break;
                        case EditorType.Selections:
                            res = this.selEditor.GetEditorRightClickedRow(e.ClickedPoint, out row);
                            break;
                        case EditorType.BatteryPromos:
                            res = this.bprEditor.GetEditorRightClickedRow(e.ClickedPoint, out row);
                            break;
                        case EditorType.Images:
                            res = this.picEditor.GetEditorRightClickedRow(e.ClickedPoint, out row, out col);
                            break;
                        case EditorType.Animations:
                            res = this.aniEditor.GetEditorRightClickedRow(e.ClickedPoint, out row, out col);
                            break;
                        case EditorType.Screens:
                            //can't load when not on a selected editor
                            break;
                    }

                    // The clicked row and column are stored in lastContextedElement with playlist
                    // type None, and lastContextedObject is cleared, so menu commands act on the
                    // grid row and not on a preview object.
                    if (res == RetCodes.Ok)
                    {
                        this.lastContextedObject = null;
                        this.lastContextedElement = new ContextedItem(row, col, editorPlaylists.PlaylistType.None);
                        if (res == RetCodes.Ok)
                            res = this.ChooseContextMenu(e.Editor, null);
                    }
                    // The menu opens only when the row lookup and menu choice both returned Ok.
                    // ClickedPoint is used as a position relative to the editor control passed to
                    // Show.
                    if (res == RetCodes.Ok)
                        switch (e.Editor)
                        {
                            case EditorType.Screens:
                                frmGenericEdit.contextMenu.Show(this.scrEditor, new System.Drawing.Point(e.ClickedPoint.X, e.ClickedPoint.Y));
                                break;
                            case EditorType.Messages:
                                frmGenericEdit.contextMenu.Show(this.msgEditor, new System.Drawing.Point(e.ClickedPoint.X, e.ClickedPoint.Y));
                                break;
                            case EditorType.Selections:
                                frmGenericEdit.contextMenu.Show(this.selEditor, new System.Drawing.Point(e.ClickedPoint.X, e.ClickedPoint.Y));
                                break;
                            case EditorType.BatteryPromos:
                                frmGenericEdit.contextMenu.Show(this.bprEditor, new System.Drawing.Point(e.ClickedPoint.X, e.ClickedPoint.Y));
                                break;
                            case EditorType.Images:
                                frmGenericEdit.contextMenu.Show(this.picEditor, new System.Drawing.Point(e.ClickedPoint.X, e.ClickedPoint.Y));
                                break;
                            case EditorType.Animations:
                                frmGenericEdit.contextMenu.Show(this.aniEditor, new System.Drawing.Point(e.ClickedPoint.X, e.ClickedPoint.Y));
                                break;
                        }
                }
            }
            catch (Exception ex)
            {
                res = WriteException(ex);
            }
        }


        /// <summary>
        /// A file dropped on a preview element is passed to the change method for that element's
        /// type, using the overload that takes the dropped file. Types not listed, such as labels
        /// and selection buttons, ignore the drop, and the change methods' return codes are not
        /// checked.
        /// </summary>
        public void PreviewObject_Drop(object sender, PreviewObjectDroppedEventArgs e)
        {
            string Filename = e.DroppedObject;
            try
            {
                if (e != null)
                {
                    // Any exception, including one from a null e or a null EditedObject, reaches
                    // the catch and is logged by WriteException.
                    switch (e.EditedObject.Type)
                    {
                        case GigaTouchGlobal.PreviewableScreenObject.ScreenBackground:
                            this.ChangeBackground(e.EditedObject.ScreenId, e.DroppedObject);
                            break;
                        case GigaTouchGlobal.PreviewableScreenObject.PictureBox:
                            this.ChangePicture(e.EditedObject, e.DroppedObject);
                            break;
                        case GigaTouchGlobal.PreviewableScreenObject.ProgressBar:
                            this.ChangeProgressbarBackPicture(e.EditedObject, e.DroppedObject);
                            break;
                        case GigaTouchGlobal.PreviewableScreenObject.AnimationBox:
                            this.ChangeAnimation(e.EditedObject, e.DroppedObject);
                            break;
                        case GigaTouchGlobal.PreviewableScreenObject.Button:
                            this.ChangeButtonReleasedPicture(e.EditedObject, e.DroppedObject);
                            break;
                        case GigaTouchGlobal.PreviewableScreenObject.Slider:
                            this.ChangeSliderBackPicture(e.EditedObject, e.DroppedObject);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
        }
        #endregion Editor Events and Reload methods

        #region Commands
        /// <summary>
        /// Records the target screen and its variable set in lastSelectedObject and
        /// lastScreenVariableSet, which LoadPicturesEditor and LoadAnimationsEditor read when they
        /// open. It returns Ok unless an exception is logged.
        /// </summary>
        private RetCodes ChangeOrUpdateSelectedScreen(int targetScreenId, ScreenVariables pScreenVariables, bool pCauseScreenSelection)
        {
            RetCodes res = RetCodes.Ok;

            try
            {              
                lastSelectedObject.ScreenId = targetScreenId;
                lastScreenVariableSet = pScreenVariables;
                
                // Only when ControlCount is 1 is FirstControl cast to editorGeneric and moved to
                // the new screen. SetScreen's result is not checked, and a failed cast is caught
                // and logged.
                if (ControlCount == 1)
                    ((editorGeneric)FirstControl).SetScreen(targetScreenId, pScreenVariables, pCauseScreenSelection);

                this.lastSelectedObject.ScreenId = targetScreenId;
                this.lastScreenVariableSet = pScreenVariables;
                res = RetCodes.Ok;

            }
            catch (Exception ex)
            {
                res = WriteException(ex);
            }

            return res;
        }
        #endregion Commands
    }
}
