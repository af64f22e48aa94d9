/*
 * Sets the enabled and visible state of the MMI editor's context commands for whatever the user is
 * working on, and keeps a preview list as wide as its container. SetSpecialCommandsEnabled
 * branches on the editor type. For screen objects it reads per-object flags from the MMI of
 * GigaTouchGlobal.CurrentPackage. For the selection, image and animation pages it asks the
 * matching sub-editor for lock flags through GetAffectedLocks. Every command is addressed by its
 * string key through the commands object. A command that a branch does not touch keeps the state
 * it had before, so stale state can only be cleared by a later call that reaches that command's
 * branch.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.WindowsAPICodePack.Dialogs;
using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using GigaTouch;
using GigaTouch.GTGlobal;
using VallaNex;

namespace GigaTouch.Editors
{
	public partial class frmMMIEdit : frmGenericEdit
	{
        #region Private Methods
        /// <summary>
        /// Refreshes command availability for the given editor page and, on the Screens page, for
        /// the selected object. Enabled states mostly come from read-only or lock flags, and
        /// visibility mostly from package features or the MMI structure version. Call it again
        /// whenever the selection, the locks or the package change, so that the menus match the
        /// current data.
        /// </summary>
        private void SetSpecialCommandsEnabled(GigaTouchGlobal.EditorType pEditorType, StateMachineObjectDefinition pObject)
        {
            // The three flags start as false, so a branch that cannot query its sub-editor leaves
            // every lock-gated command disabled rather than enabled.
            bool lblnWriteLocked = false;
            bool lblnReadOnly = false;
            bool lblnEnabled = false;
            switch (pEditorType)
            {
                // The Screens branch works only from pObject and the current package; it reads no
                // sub-editor lock flags.
                case GigaTouchGlobal.EditorType.Screens:
                    // With no selected object nothing is changed, so the commands keep whatever
                    // state the previous call left them in.
                    if (pObject != null)
                    {
                        // Only the object kinds listed below are handled; any other Type falls
                        // through the inner switch without touching a command.
                        switch (pObject.Type)
                        {
                            // An animation box has a single change command, enabled unless the MMI
                            // reports its animation as read-only.
                            case GigaTouchGlobal.PreviewableScreenObject.AnimationBox:
                                commands.SetCommandEnabled("cmdName_AnimationBoxChange", !(GigaTouchGlobal.CurrentPackage.MMI.IsAnimationBoxAnimationReadOnly(pObject)));
                                break;
                            // A button carries the largest command set: language, released and
                            // pressed images with their per-language variants, font, brand,
                            // category and battery promo. Each command follows its own flag, so a
                            // command can be visible yet disabled.
                            case GigaTouchGlobal.PreviewableScreenObject.Button:
                                // Language-button commands are shown only when the package's MMI
                                // structure version supports language buttons, whatever the
                                // selected button holds.
                                commands.SetCommandVisible("cmdName_ButtonChangeLanguage", GigaTouch.GTGlobal.VersionManager.MMIVersionManagesLanguageButtons(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion));
                                // Changing the language needs two things: the button has a
                                // language id, and the package's languages report
                                // AtLeastASettableLanguage. For example, a button with an id but
                                // no settable language gets Change disabled while Send, on the
                                // next lines, stays enabled.
                                commands.SetCommandEnabled("cmdName_ButtonChangeLanguage", GigaTouchGlobal.CurrentPackage.MMI.HasButtonLanguageId(pObject) && GigaTouchGlobal.CurrentPackage.Languages.AtLeastASettableLanguage);
                                commands.SetCommandVisible("cmdName_ButtonSendLanguage", GigaTouch.GTGlobal.VersionManager.MMIVersionManagesLanguageButtons(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion));
                                // Sending the language depends only on the button having a
                                // language id.
                                commands.SetCommandEnabled("cmdName_ButtonSendLanguage", GigaTouchGlobal.CurrentPackage.MMI.HasButtonLanguageId(pObject));
                                // The released and pressed images are gated by separate read-only
                                // flags, so one can be editable while the other is locked.
                                commands.SetCommandEnabled("cmdName_ButtonChangeReleased", !(GigaTouchGlobal.CurrentPackage.MMI.IsButtonReleasedImageReadOnly(pObject)));
                                // The pressed-image change command is hidden when the button has
                                // no pressed picture, but its enabled state still follows the
                                // pressed read-only flag.
                                commands.SetCommandVisible("cmdName_ButtonChangePressed", GigaTouchGlobal.CurrentPackage.MMI.HasButtonPressedPicture(pObject));
                                commands.SetCommandEnabled("cmdName_ButtonChangePressed", !(GigaTouchGlobal.CurrentPackage.MMI.IsButtonPressedImageReadOnly(pObject)));
                                // Each per-language picture command takes its enabled state from
                                // the same read-only flag as the plain image change, and its
                                // visibility from the structure version. Both must hold for the
                                // command to be usable.
                                commands.SetCommandEnabled("cmdName_ButtonAddReleasedLanguagePicture", !(GigaTouchGlobal.CurrentPackage.MMI.IsButtonReleasedImageReadOnly(pObject)));
                                commands.SetCommandVisible("cmdName_ButtonAddReleasedLanguagePicture", GigaTouch.GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion));
                                commands.SetCommandEnabled("cmdName_ButtonChangeReleasedLanguagePicture", !(GigaTouchGlobal.CurrentPackage.MMI.IsButtonReleasedImageReadOnly(pObject)));
                                commands.SetCommandVisible("cmdName_ButtonChangeReleasedLanguagePicture", GigaTouch.GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion));
                                commands.SetCommandEnabled("cmdName_ButtonRemoveReleasedLanguagePicture", !(GigaTouchGlobal.CurrentPackage.MMI.IsButtonReleasedImageReadOnly(pObject)));
                                commands.SetCommandVisible("cmdName_ButtonRemoveReleasedLanguagePicture", GigaTouch.GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion));
                                commands.SetCommandEnabled("cmdName_ButtonAddPressedLanguagePicture", !(GigaTouchGlobal.CurrentPackage.MMI.IsButtonPressedImageReadOnly(pObject)));
                                commands.SetCommandVisible("cmdName_ButtonAddPressedLanguagePicture", GigaTouch.GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion));
                                commands.SetCommandEnabled("cmdName_ButtonChangePressedLanguagePicture", !(GigaTouchGlobal.CurrentPackage.MMI.IsButtonPressedImageReadOnly(pObject)));
                                commands.SetCommandVisible("cmdName_ButtonChangePressedLanguagePicture", GigaTouch.GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion));
                                commands.SetCommandEnabled("cmdName_ButtonRemovePressedLanguagePicture", !(GigaTouchGlobal.CurrentPackage.MMI.IsButtonPressedImageReadOnly(pObject)));
                                commands.SetCommandVisible("cmdName_ButtonRemovePressedLanguagePicture", GigaTouch.GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion));
                                // Sending the pressed image needs only a pressed picture to exist;
                                // the read-only flag does not apply here.
                                commands.SetCommandEnabled("cmdName_ButtonSendPressed", GigaTouchGlobal.CurrentPackage.MMI.HasButtonPressedPicture(pObject));
                                // The font command appears only when the button has a font id, and
                                // is enabled unless that id is read-only.
                                commands.SetCommandVisible("cmdName_ButtonEditFont", GigaTouchGlobal.CurrentPackage.MMI.HasButtonFontId(pObject));
                                commands.SetCommandEnabled("cmdName_ButtonEditFont", !(GigaTouchGlobal.CurrentPackage.MMI.IsButtonFontIdReadOnly(pObject)));
                                // Brand, category and battery promo all follow one pattern.
                                // Visibility comes from whether the package defines any such
                                // items, and the enabled state from whether this object has one.
                                // For example, a package with brands and a button without a brand
                                // shows the brand commands greyed out.
                                commands.SetCommandVisible("cmdName_ButtonChangeBrand", GigaTouchGlobal.CurrentPackage.MMI.HasBrands);
                                commands.SetCommandEnabled("cmdName_ButtonChangeBrand", GigaTouchGlobal.CurrentPackage.MMI.HasBrand(pObject));
                                commands.SetCommandVisible("cmdName_ButtonSendBrand", GigaTouchGlobal.CurrentPackage.MMI.HasBrands);
                                commands.SetCommandEnabled("cmdName_ButtonSendBrand", GigaTouchGlobal.CurrentPackage.MMI.HasBrand(pObject));
                                commands.SetCommandVisible("cmdName_ButtonChangeCategory", GigaTouchGlobal.CurrentPackage.MMI.HasCategories);
                                commands.SetCommandEnabled("cmdName_ButtonChangeCategory", GigaTouchGlobal.CurrentPackage.MMI.HasCategory(pObject));
                                commands.SetCommandVisible("cmdName_ButtonSendCategory", GigaTouchGlobal.CurrentPackage.MMI.HasCategories);
                                commands.SetCommandEnabled("cmdName_ButtonSendCategory", GigaTouchGlobal.CurrentPackage.MMI.HasCategory(pObject));
                                commands.SetCommandVisible("cmdName_ButtonChangeBatteryPromo", GigaTouchGlobal.CurrentPackage.MMI.HasBatteryPromos);
                                commands.SetCommandEnabled("cmdName_ButtonChangeBatteryPromo", GigaTouchGlobal.CurrentPackage.MMI.HasBatteryPromo(pObject));
                                commands.SetCommandVisible("cmdName_ButtonSendBatteryPromo", GigaTouchGlobal.CurrentPackage.MMI.HasBatteryPromos);
                                commands.SetCommandEnabled("cmdName_ButtonSendBatteryPromo", GigaTouchGlobal.CurrentPackage.MMI.HasBatteryPromo(pObject));

                                break;
                            // Date-time fields only expose a font command, shown when the field
                            // has a font id and enabled unless that id is read-only.
                            case GigaTouchGlobal.PreviewableScreenObject.DateTime:
                                commands.SetCommandVisible("cmdName_DateTimeEditFont", GigaTouchGlobal.CurrentPackage.MMI.HasDateTimeFontId(pObject));
                                commands.SetCommandEnabled("cmdName_DateTimeEditFont", !(GigaTouchGlobal.CurrentPackage.MMI.IsDateTimeFontIdReadOnly(pObject)));
                                break;
                            // Input boxes follow the same font rule as date-time fields, using
                            // their own font-id checks.
                            case GigaTouchGlobal.PreviewableScreenObject.InputBox:
                                commands.SetCommandVisible("cmdName_InputBoxEditFont", GigaTouchGlobal.CurrentPackage.MMI.HasInputBoxFontId(pObject));
                                commands.SetCommandEnabled("cmdName_InputBoxEditFont", !(GigaTouchGlobal.CurrentPackage.MMI.IsInputBoxFontIdReadOnly(pObject)));
                                break;
                            case GigaTouchGlobal.PreviewableScreenObject.Label:
                                // Editing a label message requires both that the message is not
                                // read-only and that IsLabelMessageGTOnly is false; either
                                // condition alone disables the command.
                                commands.SetCommandEnabled("cmdName_LabelEditMessage", !(GigaTouchGlobal.CurrentPackage.MMI.IsLabelMessageReadOnly(pObject)) && !(GigaTouchGlobal.CurrentPackage.MMI.IsLabelMessageGTOnly(pObject)));
                                // Labels share the category and battery-promo pattern: visibility
                                // comes from the package, the enabled state from the object.
                                // Labels have no brand commands.
                                commands.SetCommandVisible("cmdName_LabelChangeCategory", GigaTouchGlobal.CurrentPackage.MMI.HasCategories);
                                commands.SetCommandEnabled("cmdName_LabelChangeCategory", GigaTouchGlobal.CurrentPackage.MMI.HasCategory(pObject));
                                commands.SetCommandVisible("cmdName_LabelChangeBatteryPromo", GigaTouchGlobal.CurrentPackage.MMI.HasBatteryPromos);
                                commands.SetCommandEnabled("cmdName_LabelChangeBatteryPromo", GigaTouchGlobal.CurrentPackage.MMI.HasBatteryPromo(pObject));
                                commands.SetCommandVisible("cmdName_LabelEditFont", GigaTouchGlobal.CurrentPackage.MMI.HasLabelFontId(pObject));
                                commands.SetCommandEnabled("cmdName_LabelEditFont", !(GigaTouchGlobal.CurrentPackage.MMI.IsLabelFontIdReadOnly(pObject)));
                                break;
                            // Character labels only expose the font command, under the usual
                            // font-id rules.
                            case GigaTouchGlobal.PreviewableScreenObject.LabelChar:
                                commands.SetCommandVisible("cmdName_LabelCharEditFont", GigaTouchGlobal.CurrentPackage.MMI.HasLabelCharFontId(pObject));
                                commands.SetCommandEnabled("cmdName_LabelCharEditFont", !(GigaTouchGlobal.CurrentPackage.MMI.IsLabelCharFontIdReadOnly(pObject)));
                                break;
                            // Picture boxes combine the image pattern with brand, category and
                            // battery-promo commands. Every image-related command, including the
                            // per-language ones, is gated by the single picture-box read-only
                            // flag.
                            case GigaTouchGlobal.PreviewableScreenObject.PictureBox:
                                commands.SetCommandEnabled("cmdName_PictureBoxChange", !(GigaTouchGlobal.CurrentPackage.MMI.IsPictureBoxImageReadOnly(pObject)));
                                commands.SetCommandEnabled("cmdName_PictureBoxAddLanguagePicture", !(GigaTouchGlobal.CurrentPackage.MMI.IsPictureBoxImageReadOnly(pObject)));
                                commands.SetCommandVisible("cmdName_PictureBoxAddLanguagePicture", GigaTouch.GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion));
                                commands.SetCommandEnabled("cmdName_PictureBoxChangeLanguagePicture", !(GigaTouchGlobal.CurrentPackage.MMI.IsPictureBoxImageReadOnly(pObject)));
                                commands.SetCommandVisible("cmdName_PictureBoxChangeLanguagePicture", GigaTouch.GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion));
                                commands.SetCommandEnabled("cmdName_PictureBoxRemoveLanguagePicture", !(GigaTouchGlobal.CurrentPackage.MMI.IsPictureBoxImageReadOnly(pObject)));
                                commands.SetCommandVisible("cmdName_PictureBoxRemoveLanguagePicture", GigaTouch.GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion));
                                commands.SetCommandVisible("cmdName_PictureBoxChangeBrand", GigaTouchGlobal.CurrentPackage.MMI.HasBrands);
                                commands.SetCommandEnabled("cmdName_PictureBoxChangeBrand", GigaTouchGlobal.CurrentPackage.MMI.HasBrand(pObject));
                                commands.SetCommandVisible("cmdName_PictureBoxSendBrand", GigaTouchGlobal.CurrentPackage.MMI.HasBrands);
                                commands.SetCommandEnabled("cmdName_PictureBoxSendBrand", GigaTouchGlobal.CurrentPackage.MMI.HasBrand(pObject));
                                commands.SetCommandVisible("cmdName_PictureBoxChangeCategory", GigaTouchGlobal.CurrentPackage.MMI.HasCategories);
                                commands.SetCommandEnabled("cmdName_PictureBoxChangeCategory", GigaTouchGlobal.CurrentPackage.MMI.HasCategory(pObject));
                                commands.SetCommandVisible("cmdName_PictureBoxSendCategory", GigaTouchGlobal.CurrentPackage.MMI.HasCategories);
                                commands.SetCommandEnabled("cmdName_PictureBoxSendCategory", GigaTouchGlobal.CurrentPackage.MMI.HasCategory(pObject));
                                commands.SetCommandVisible("cmdName_PictureBoxChangeBatteryPromo", GigaTouchGlobal.CurrentPackage.MMI.HasBatteryPromos);
                                commands.SetCommandEnabled("cmdName_PictureBoxChangeBatteryPromo", GigaTouchGlobal.CurrentPackage.MMI.HasBatteryPromo(pObject));
                                commands.SetCommandVisible("cmdName_PictureBoxSendBatteryPromo", GigaTouchGlobal.CurrentPackage.MMI.HasBatteryPromos);
                                commands.SetCommandEnabled("cmdName_PictureBoxSendBatteryPromo", GigaTouchGlobal.CurrentPackage.MMI.HasBatteryPromo(pObject));


                                break;
                            // A progress bar has two independent images, front and back. Each has
                            // its own read-only flag that governs its change command and its three
                            // per-language commands, while the structure version decides their
                            // visibility.
                            case GigaTouchGlobal.PreviewableScreenObject.ProgressBar:
                                commands.SetCommandEnabled("cmdName_ProgressbarChangeFront", !(GigaTouchGlobal.CurrentPackage.MMI.IsProgressbarFrontImageReadOnly(pObject)));
                                commands.SetCommandEnabled("cmdName_ProgressbarAddLanguageFront", !(GigaTouchGlobal.CurrentPackage.MMI.IsProgressbarFrontImageReadOnly(pObject)));
                                commands.SetCommandVisible("cmdName_ProgressbarAddLanguageFront", GigaTouch.GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion));
                                commands.SetCommandEnabled("cmdName_ProgressbarChangeLanguageFront", !(GigaTouchGlobal.CurrentPackage.MMI.IsProgressbarFrontImageReadOnly(pObject)));
                                commands.SetCommandVisible("cmdName_ProgressbarChangeLanguageFront", GigaTouch.GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion));
                                commands.SetCommandEnabled("cmdName_ProgressbarRemoveLanguageFront", !(GigaTouchGlobal.CurrentPackage.MMI.IsProgressbarFrontImageReadOnly(pObject)));
                                commands.SetCommandVisible("cmdName_ProgressbarRemoveLanguageFront", GigaTouch.GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion));
                                commands.SetCommandEnabled("cmdName_ProgressbarChangeBack", !(GigaTouchGlobal.CurrentPackage.MMI.IsProgressbarBackImageReadOnly(pObject)));
                                commands.SetCommandEnabled("cmdName_ProgressbarAddLanguageBack", !(GigaTouchGlobal.CurrentPackage.MMI.IsProgressbarBackImageReadOnly(pObject)));
                                commands.SetCommandVisible("cmdName_ProgressbarAddLanguageBack", GigaTouch.GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion));
                                commands.SetCommandEnabled("cmdName_ProgressbarChangeLanguageBack", !(GigaTouchGlobal.CurrentPackage.MMI.IsProgressbarBackImageReadOnly(pObject)));
                                commands.SetCommandVisible("cmdName_ProgressbarChangeLanguageBack", GigaTouch.GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion));
                                commands.SetCommandEnabled("cmdName_ProgressbarRemoveLanguageBack", !(GigaTouchGlobal.CurrentPackage.MMI.IsProgressbarBackImageReadOnly(pObject)));
                                commands.SetCommandVisible("cmdName_ProgressbarRemoveLanguageBack", GigaTouch.GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion));
                                break;
                            case GigaTouchGlobal.PreviewableScreenObject.ScreenBackground:
                                // The background's read-only check is keyed by pObject.ScreenId
                                // rather than by the object itself, so it reflects the screen that
                                // owns the background.
                                commands.SetCommandEnabled("cmdName_BackgroundChange", !(GigaTouchGlobal.CurrentPackage.MMI.IsBackgroundImageReadOnly(pObject.ScreenId)));
                                commands.SetCommandEnabled("cmdName_BackgroundAddLanguagePicture", !(GigaTouchGlobal.CurrentPackage.MMI.IsBackgroundImageReadOnly(pObject.ScreenId)));
                                commands.SetCommandVisible("cmdName_BackgroundAddLanguagePicture", GigaTouch.GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion));
                                commands.SetCommandEnabled("cmdName_BackgroundChangeLanguagePicture", !(GigaTouchGlobal.CurrentPackage.MMI.IsBackgroundImageReadOnly(pObject.ScreenId)));
                                commands.SetCommandVisible("cmdName_BackgroundChangeLanguagePicture", GigaTouch.GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion));
                                commands.SetCommandEnabled("cmdName_BackgroundRemoveLanguagePicture", !(GigaTouchGlobal.CurrentPackage.MMI.IsBackgroundImageReadOnly(pObject.ScreenId)));
                                commands.SetCommandVisible("cmdName_BackgroundRemoveLanguagePicture", GigaTouch.GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion));
                                break;
                            case GigaTouchGlobal.PreviewableScreenObject.SelectionButton:
                                // When the MMI has selections, only the enabled state of the
                                // selection commands is set here and their visibility is left as
                                // it was. Without selections the commands are hidden instead.
                                if (GigaTouchGlobal.CurrentPackage.MMI.HasSelections)
                                {
                                    // The triad and picture commands share the triad-id read-only
                                    // flag. Only the change-button command uses the separate
                                    // selection-id flag.
                                    commands.SetCommandEnabled("cmdName_SelectionButtonChangeTriad", !(GigaTouchGlobal.CurrentPackage.MMI.IsTriadIdReadOnly(pObject)));
                                    commands.SetCommandEnabled("cmdName_SelectionChangeTriad", !(GigaTouchGlobal.CurrentPackage.MMI.IsTriadIdReadOnly(pObject)));
                                    commands.SetCommandEnabled("cmdName_SelectionChangeEnabledPicture", !(GigaTouchGlobal.CurrentPackage.MMI.IsTriadIdReadOnly(pObject)));
                                    commands.SetCommandEnabled("cmdName_SelectionChangeDisabledPicture", !(GigaTouchGlobal.CurrentPackage.MMI.IsTriadIdReadOnly(pObject)));
                                    commands.SetCommandEnabled("cmdName_SelectionChangeDispensingPicture", !(GigaTouchGlobal.CurrentPackage.MMI.IsTriadIdReadOnly(pObject)));
                                    commands.SetCommandEnabled("cmdName_SelectionChangePicture", !(GigaTouchGlobal.CurrentPackage.MMI.IsTriadIdReadOnly(pObject)));
                                    commands.SetCommandEnabled("cmdName_SelectionChangeButton", !(GigaTouchGlobal.CurrentPackage.MMI.IsSelectionIdReadOnly(pObject)));
                                }
                                else
                                {
                                    // Hiding the commands leaves their enabled state untouched.
                                    commands.SetCommandVisible("cmdName_SelectionButtonChangeTriad", false);
                                    commands.SetCommandVisible("cmdName_SelectionChangeTriad", false);
                                    commands.SetCommandVisible("cmdName_SelectionChangeEnabledPicture", false);
                                    commands.SetCommandVisible("cmdName_SelectionChangeDisabledPicture", false);
                                    commands.SetCommandVisible("cmdName_SelectionChangeDispensingPicture", false);
                                    commands.SetCommandVisible("cmdName_SelectionChangePicture", false);
                                    commands.SetCommandVisible("cmdName_SelectionChangeButton", false);
                                }

                                break;
                            // A slider has three images (front, back and cursor), each with its
                            // own read-only flag covering its change command and its per-language
                            // commands. It also has a font command under the usual font-id rules.
                            case GigaTouchGlobal.PreviewableScreenObject.Slider:
                                commands.SetCommandEnabled("cmdName_SliderChangeFront", !(GigaTouchGlobal.CurrentPackage.MMI.IsSliderFrontImageReadOnly(pObject)));
                                commands.SetCommandEnabled("cmdName_SliderAddLanguageFront", !(GigaTouchGlobal.CurrentPackage.MMI.IsSliderFrontImageReadOnly(pObject)));
                                commands.SetCommandVisible("cmdName_SliderAddLanguageFront", GigaTouch.GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion));
                                commands.SetCommandEnabled("cmdName_SliderChangeLanguageFront", !(GigaTouchGlobal.CurrentPackage.MMI.IsSliderFrontImageReadOnly(pObject)));
                                commands.SetCommandVisible("cmdName_SliderChangeLanguageFront", GigaTouch.GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion));
                                commands.SetCommandEnabled("cmdName_SliderRemoveLanguageFront", !(GigaTouchGlobal.CurrentPackage.MMI.IsSliderFrontImageReadOnly(pObject)));
                                commands.SetCommandVisible("cmdName_SliderRemoveLanguageFront", GigaTouch.GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion));
                                commands.SetCommandEnabled("cmdName_SliderChangeBack", !(GigaTouchGlobal.CurrentPackage.MMI.IsSliderBackImageReadOnly(pObject)));
                                commands.SetCommandEnabled("cmdName_SliderAddLanguageBack", !(GigaTouchGlobal.CurrentPackage.MMI.IsSliderBackImageReadOnly(pObject)));
                                commands.SetCommandVisible("cmdName_SliderAddLanguageBack", GigaTouch.GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion));
                                commands.SetCommandEnabled("cmdName_SliderChangeLanguageBack", !(GigaTouchGlobal.CurrentPackage.MMI.IsSliderBackImageReadOnly(pObject)));
                                commands.SetCommandVisible("cmdName_SliderChangeLanguageBack", GigaTouch.GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion));
                                commands.SetCommandEnabled("cmdName_SliderRemoveLanguageBack", !(GigaTouchGlobal.CurrentPackage.MMI.IsSliderBackImageReadOnly(pObject)));
                                commands.SetCommandVisible("cmdName_SliderRemoveLanguageBack", GigaTouch.GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion));
                                commands.SetCommandEnabled("cmdName_SliderChangeCursor", !(GigaTouchGlobal.CurrentPackage.MMI.IsSliderCursorImageReadOnly(pObject)));
                                commands.SetCommandEnabled("cmdName_SliderAddLanguageCursor", !(GigaTouchGlobal.CurrentPackage.MMI.IsSliderCursorImageReadOnly(pObject)));
                                commands.SetCommandVisible("cmdName_SliderAddLanguageCursor", GigaTouch.GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion));
                                commands.SetCommandEnabled("cmdName_SliderChangeLanguageCursor", !(GigaTouchGlobal.CurrentPackage.MMI.IsSliderCursorImageReadOnly(pObject)));
                                commands.SetCommandVisible("cmdName_SliderChangeLanguageCursor", GigaTouch.GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion));
                                commands.SetCommandEnabled("cmdName_SliderRemoveLanguageCursor", !(GigaTouchGlobal.CurrentPackage.MMI.IsSliderCursorImageReadOnly(pObject)));
                                commands.SetCommandVisible("cmdName_SliderRemoveLanguageCursor", GigaTouch.GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion));
                                commands.SetCommandVisible("cmdName_SliderEditFont", GigaTouchGlobal.CurrentPackage.MMI.HasSliderFontId(pObject));
                                commands.SetCommandEnabled("cmdName_SliderEditFont", !(GigaTouchGlobal.CurrentPackage.MMI.IsSliderFontIdReadOnly(pObject)));
                                break;

                        }
                    }

                    break;
                // The Selections and BatteryPromos pages share one command set driven by the
                // selection editor's lock flags.
                case GigaTouchGlobal.EditorType.Selections:
                case GigaTouchGlobal.EditorType.BatteryPromos:

                    // These flags default to false, so if selEditor is null every command below is
                    // disabled except ReSort.
                    bool blnReadOnlyPic = false;
                    bool blnReadOnlyTriad = false;
                    bool blnReadOnlyBrand = false;
                    bool blnKWLock = false;
                    bool blnSCWLock = false;

                    if (selEditor != null)
                    {
                        // GetAffectedLocks fills all the flags through out parameters; their
                        // values come entirely from the selection editor.
                        selEditor.GetAffectedLocks(out lblnWriteLocked, out blnKWLock, out blnSCWLock, out lblnReadOnly, out blnReadOnlyPic, out blnReadOnlyTriad, out blnReadOnlyBrand);
                    }
                    // Each change command requires lblnWriteLocked to be true plus its own
                    // read-only flag to be false. The non-short-circuit & gives the same result
                    // here because all operands are plain bools. For example, write-locked with a
                    // read-only picture enables Change Button but disables the four picture
                    // changes.
                    commands.SetCommandEnabled("cmdName_SelectionChangeButton", (lblnWriteLocked & !(lblnReadOnly)));
                    commands.SetCommandEnabled("cmdName_SelectionChangeDisabledPicture", (lblnWriteLocked & !(blnReadOnlyPic)));
                    commands.SetCommandEnabled("cmdName_SelectionChangeDispensingPicture", (lblnWriteLocked & !(blnReadOnlyPic)));
                    commands.SetCommandEnabled("cmdName_SelectionChangeEnabledPicture", (lblnWriteLocked & !(blnReadOnlyPic)));
                    commands.SetCommandEnabled("cmdName_SelectionChangePicture", (lblnWriteLocked & !(blnReadOnlyPic)));
                    // Changing the triad additionally requires blnSCWLock, so a write lock alone
                    // is not enough for it.
                    commands.SetCommandEnabled("cmdName_SelectionChangeTriad", (lblnWriteLocked & blnSCWLock & !(blnReadOnlyPic)));
                    // The brand commands are shown only if the package defines brands. Change
                    // Brand needs both locks and a writable brand, while Send Brand needs only the
                    // write lock and a writable brand.
                    commands.SetCommandVisible("cmdName_SelectionChangeBrand", GigaTouchGlobal.CurrentPackage.MMI.HasBrands);
                    commands.SetCommandEnabled("cmdName_SelectionChangeBrand", (lblnWriteLocked & blnSCWLock & !(blnReadOnlyBrand)));
                    commands.SetCommandVisible("cmdName_SelectionSendBrand", GigaTouchGlobal.CurrentPackage.MMI.HasBrands);
                    commands.SetCommandEnabled("cmdName_SelectionSendBrand", (lblnWriteLocked & !(blnReadOnlyBrand)));
                    // The send commands depend only on the write lock. With the lock held they
                    // stay enabled even when the matching item is read-only.
                    commands.SetCommandEnabled("cmdName_SelectionSendDisabledPicture", lblnWriteLocked);
                    commands.SetCommandEnabled("cmdName_SelectionSendDispensingPicture", lblnWriteLocked);
                    commands.SetCommandEnabled("cmdName_SelectionSendEnabledPicture", lblnWriteLocked);
                    commands.SetCommandEnabled("cmdName_SelectionSendPicture", lblnWriteLocked);
                    commands.SetCommandEnabled("cmdName_SelectionSendTriad", lblnWriteLocked);
                    // Re-sorting is always enabled on this page, whatever the locks.
                    commands.SetCommandEnabled("cmdName_SelectionReSort", true);

                    break;
                case GigaTouchGlobal.EditorType.Images:
                    // The image editor supplies three flags: write lock, an enabled flag and
                    // read-only. If picEditor is null they stay false and every image command is
                    // disabled.
                    lblnReadOnly = false;
                    if (picEditor != null)
                    {
                        picEditor.GetAffectedLocks(out lblnWriteLocked, out lblnEnabled, out lblnReadOnly);

                    }
                    // Changing an image or adding a language picture needs the write lock and a
                    // writable image.
                    commands.SetCommandEnabled("cmdName_ImageChange", (lblnWriteLocked & !(lblnReadOnly)));
                    commands.SetCommandEnabled("cmdName_ImageAddLanguagePicture", (lblnWriteLocked & !(lblnReadOnly)));
                    commands.SetCommandVisible("cmdName_ImageAddLanguagePicture", GigaTouch.GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion));
                    // Changing or removing a language picture also needs lblnEnabled. For example,
                    // write-locked, writable and lblnEnabled false allows Add but disables Change
                    // and Remove.
                    commands.SetCommandEnabled("cmdName_ImageChangeLanguagePicture", (lblnWriteLocked & lblnEnabled & !(lblnReadOnly)));
                    commands.SetCommandVisible("cmdName_ImageChangeLanguagePicture", GigaTouch.GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion));
                    commands.SetCommandEnabled("cmdName_ImageRemoveLanguagePicture", (lblnWriteLocked & lblnEnabled & !(lblnReadOnly)));
                    commands.SetCommandVisible("cmdName_ImageRemoveLanguagePicture", GigaTouch.GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion));
                    // Both image send commands depend only on the write lock.
                    commands.SetCommandEnabled("cmdName_ImageSend", lblnWriteLocked);
                    commands.SetCommandEnabled("cmdName_ImageSendThis", lblnWriteLocked);
                    break;
                // The animation page follows the image pattern with fewer commands. Change needs
                // the write lock and no read-only flag, and the two send commands need only the
                // write lock.
                case GigaTouchGlobal.EditorType.Animations:
                    lblnReadOnly = false;
                    if (aniEditor != null)
                    {
                        // If aniEditor is null the flags stay false, which disables all three
                        // animation commands.
                        aniEditor.GetAffectedLocks(out lblnWriteLocked, out lblnEnabled, out lblnReadOnly);
                    }
                    commands.SetCommandEnabled("cmdName_AnimationChange", (lblnWriteLocked & !(lblnReadOnly)));
                    commands.SetCommandEnabled("cmdName_AnimationSend", lblnWriteLocked);
                    commands.SetCommandEnabled("cmdName_AnimationSendThis", lblnWriteLocked);
                    break;
            }
        }
 

        /// <summary>
        /// Keeps the list exactly as wide as its container whenever the split panel is resized.
        /// </summary>
        private void splitPreviews_SizeChanged(object sender, EventArgs e)
        {
            scrList.Width = scrListContainer.Width;
        }

        /// <summary>
        /// The same width sync runs after a splitter drag, because a drag alone may not raise the
        /// size event that handles resizing.
        /// </summary>
        private void splitPreviews_SplitterDragCompleted(object sender, SplitterDragCompletedEventArgs e)
        {
            scrList.Width = scrListContainer.Width;
        }
        #endregion
        #region Overrides

        /// <summary>
        /// Standard dispose pattern: managed components are released only on an explicit Dispose
        /// call (disposing true), never from the finalizer path.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// The null check covers a form whose component container was never created.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// The base form's cleanup runs on both paths, after this form has released its own
			// components.
			base.Dispose(disposing);
		}
        #endregion
    }
}
