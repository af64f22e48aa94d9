/*
 * Builds the editor's table of commands, one CommandStructure per key. Each entry carries the key
 * again, its icon or icons, its enabled flag or flags and the event handlers that the context menu
 * and the toolbar run. Entries are grouped by what they act on: the package and screen, buttons,
 * picture boxes, labels, date-time, character-label and input-box controls, animation boxes,
 * progress bars, sliders and selection buttons. Then come the message, selection, battery promo,
 * image and animation lists, ending with logical checks. The group toggles for messages, battery
 * promos, images and animations, and the filter toggles for messages, images and animations, use a
 * two-icon, four-handler form; every other entry uses one icon and two handlers, either of which
 * may be null. Two language-button entries read GigaTouchGlobal.CurrentPackage.MMI while the table
 * is built, so a package must be loaded first, and any exception ends registration with the code
 * returned by GigaTouchGlobal.WriteException.
 */
using System;
using System.Windows.Forms;
using System.IO.Compression;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Printing;
using Infragistics.Win.UltraWinToolbars;
using System.Windows.Forms.Integration;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Documents.Excel;

using System.Net.Sockets;


// costanti, variabili e strutture globali applicazione
using GigaTouch.GTGlobal;
using Microsoft.Win32;

namespace GigaTouch.Editors
{
    public partial class frmMMIEdit : frmGenericEdit
    {
        /// <summary>
        /// Builds the command table for this editor. Each entry maps a key to its icon, its enabled
        /// state and the handlers for the context menu and the toolbar. Returns Ok, or the code
        /// from WriteException if anything in the registration throws.
        /// </summary>
        GigaTouchGlobal.RetCodes InitCommands()
        {
            // ret keeps Ok only if control reaches the end of the try block, because the catch is
            // the single place that overwrites it. For example, a null CurrentPackage.MMI at the
            // language-button entry sends control to the catch, and the method returns
            // WriteException's code instead of Ok.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            // A single try covers every registration, so nothing is retried or skipped. The first
            // expression that throws ends the whole sequence at that point, whether it is an Add,
            // a CommandStructure constructor or a property read inside an argument.
            try
            {
                // A fresh collection is assigned before any Add, so a second call drops every
                // earlier entry. If a later line throws, the entries already added stay in place
                // and the rest are never registered.
                commands = new Commands();

                // Each key is passed again as the first argument of its CommandStructure, and
                // every entry here keeps the two strings identical. No key is used twice in this
                // method. All commands are registered enabled (true) except the two
                // language-button ones, whose state depends on the package structure version.
                commands.Add("cmdName_About", new CommandStructure("cmdName_About", GigaTouchGlobal.Icon_cmdAbout, true, new EventHandler(cmdShowAbout_ContextMenu), new EventHandler(cmdShowAbout_Toolbar)));
                // Like About, this entry comes before the package commands and is enabled
                // unconditionally. Its handlers use the _Context and _Toolbar suffixes rather than
                // _ContextMenu and _Toolbar, so search for both suffixes when tracing what a menu
                // click runs.
                commands.Add("cmdName_SendRssFeedSettings", new CommandStructure("cmdName_SendRssFeedSettings", GigaTouchGlobal.Icon_cmdSendRssSettings, true, new EventHandler(SendRssSettings_Context), new EventHandler(SendRssSettings_Toolbar)));

                // Package-level commands for export, save, close, help, display language, screen
                // refresh and print, dock layout and the screen background.
                commands.Add("cmdName_Export", new CommandStructure("cmdName_Export", GigaTouchGlobal.Icon_cmdExport, true, new EventHandler(cmdExportPackage_ContextMenu), new EventHandler(cmdExportPackage_Toolbar)));
                // Save and Save As are separate keys with separate icons and separate handler
                // pairs. Code changed in cmdSavePackage_* does not reach cmdSavePackageAs_* unless
                // both pairs are edited.
                commands.Add("cmdName_PackageSave", new CommandStructure("cmdName_PackageSave", GigaTouchGlobal.Icon_cmdSave, true, new EventHandler(cmdSavePackage_ContextMenu), new EventHandler(cmdSavePackage_Toolbar)));
                // Save As gets its own icon, Icon_cmdSaveAs, rather than sharing Icon_cmdSave with
                // the entry above.
                commands.Add("cmdName_PackageSaveAs", new CommandStructure("cmdName_PackageSaveAs", GigaTouchGlobal.Icon_cmdSaveAs, true, new EventHandler(cmdSavePackageAs_ContextMenu), new EventHandler(cmdSavePackageAs_Toolbar)));
                // Close is registered enabled like the save commands, and its flag is a constant
                // true rather than anything read from the package.
                commands.Add("cmdName_PackageClose", new CommandStructure("cmdName_PackageClose", GigaTouchGlobal.Icon_cmdClose, true, new EventHandler(cmdClose_ContextMenu), new EventHandler(cmdClose_Toolbar)));
                // Help is registered with both handlers, so it is reachable from the context menu
                // as well as the toolbar.
                commands.Add("cmdName_ShowHelp", new CommandStructure("cmdName_ShowHelp", GigaTouchGlobal.Icon_cmdShowHelp, true, new EventHandler(cmdShowHelp_ContextMenu), new EventHandler(cmdShowHelp_Toolbar)));
                // Registered with a constant true, unlike the two language-button entries further
                // down, so this command's state never reads the package's structure version.
                commands.Add("cmdName_VisualizationLanguage", new CommandStructure("cmdName_VisualizationLanguage", GigaTouchGlobal.Icon_cmdVisualizationLanguage, true, new EventHandler(cmdChooseDefaultLanguage_ContextMenu), new EventHandler(cmdChooseDefaultLanguage_Toolbar)));
                // Refresh and print act on the screen rather than the package, and each has its
                // own icon and handler pair, both registered enabled.
                commands.Add("cmdName_ScreenRefresh", new CommandStructure("cmdName_ScreenRefresh", GigaTouchGlobal.Icon_cmdRefreshScreen, true, new EventHandler(cmdRefreshScreen_ContextMenu), new EventHandler(cmdRefreshScreen_Toolbar)));
                commands.Add("cmdName_ScreenPrint", new CommandStructure("cmdName_ScreenPrint", GigaTouchGlobal.Icon_cmdPrintScreen, true, new EventHandler(cmdPrintScreen_ContextMenu), new EventHandler(cmdPrintScreen_Toolbar)));
                // The handler pair repeats the key's words with a cmd prefix and the _ContextMenu
                // or _Toolbar suffix, which is the naming most entries in this table follow.
                commands.Add("cmdName_ReloadDefaultDockConfig", new CommandStructure("cmdName_ReloadDefaultDockConfig", GigaTouchGlobal.Icon_cmdReloadDefaultDockConfig, true, new EventHandler(cmdReloadDefaultDockConfig_ContextMenu), new EventHandler(cmdReloadDefaultDockConfig_Toolbar)));
                // Background commands form the same five-part set used later for button, progress
                // bar and slider layers and for picture boxes: change, add language picture,
                // change language picture, remove language picture and send.
                commands.Add("cmdName_BackgroundChange", new CommandStructure("cmdName_BackgroundChange", GigaTouchGlobal.Icon_cmdChangeBackground, true, new EventHandler(cmdChangeBackground_ContextMenu), new EventHandler(cmdChangeBackground_Toolbar)));
                // Add, change and remove for background language pictures are three keys, each
                // with its own icon and handler pair, so editing one handler does not alter the
                // other two.
                commands.Add("cmdName_BackgroundAddLanguagePicture", new CommandStructure("cmdName_BackgroundAddLanguagePicture", GigaTouchGlobal.Icon_cmdAddLanguageBackground, true, new EventHandler(cmdAddLanguageBackground_ContextMenu), new EventHandler(cmdAddLanguageBackground_Toolbar)));
                commands.Add("cmdName_BackgroundChangeLanguagePicture", new CommandStructure("cmdName_BackgroundChangeLanguagePicture", GigaTouchGlobal.Icon_cmdChangeLanguageBackground, true, new EventHandler(cmdChangeLanguageBackground_ContextMenu), new EventHandler(cmdChangeLanguageBackground_Toolbar)));
                commands.Add("cmdName_BackgroundRemoveLanguagePicture", new CommandStructure("cmdName_BackgroundRemoveLanguagePicture", GigaTouchGlobal.Icon_cmdRemoveLanguageBackground, true, new EventHandler(cmdRemoveLanguageBackground_ContextMenu), new EventHandler(cmdRemoveLanguageBackground_Toolbar)));
                // Send handlers follow the SendPicture_<object>_<layer>_Context and _Toolbar
                // naming, here with Background and Picture. The button, picture box, progress bar
                // and slider send entries use the same scheme with their own object and layer
                // names.
                commands.Add("cmdName_BackgroundSend", new CommandStructure("cmdName_BackgroundSend", GigaTouchGlobal.Icon_cmdSendBackground, true, new EventHandler(SendPicture_Background_Picture_Context), new EventHandler(SendPicture_Background_Picture_Toolbar)));

                // Button commands. The released and pressed pictures each get a change command,
                // per-language add/change/remove commands and a send command.
                commands.Add("cmdName_ButtonChangeReleased", new CommandStructure("cmdName_ButtonChangeReleased", GigaTouchGlobal.Icon_cmdChangeButtonReleasedPicture, true, new EventHandler(cmdChangeButtonReleasedPicture_ContextMenu), new EventHandler(cmdChangeButtonReleasedPicture_Toolbar)));
                // Pressed mirrors released entry for entry. Each released command in this group
                // has a pressed twin whose key, icon and handler names differ only in the word
                // Released or Pressed.
                commands.Add("cmdName_ButtonChangePressed", new CommandStructure("cmdName_ButtonChangePressed", GigaTouchGlobal.Icon_cmdChangeButtonPressedPicture, true, new EventHandler(cmdChangeButtonPressedPicture_ContextMenu), new EventHandler(cmdChangeButtonPressedPicture_Toolbar)));
                // The add-language entries for released and pressed come side by side, and the
                // change and remove pairs below keep that released-then-pressed order.
                commands.Add("cmdName_ButtonAddReleasedLanguagePicture", new CommandStructure("cmdName_ButtonAddReleasedLanguagePicture", GigaTouchGlobal.Icon_cmdAddButtonReleasedLanguagePicture, true, new EventHandler(cmdAddButtonReleasedLanguagePicture_ContextMenu), new EventHandler(cmdAddButtonReleasedLanguagePicture_Toolbar)));
                commands.Add("cmdName_ButtonAddPressedLanguagePicture", new CommandStructure("cmdName_ButtonAddPressedLanguagePicture", GigaTouchGlobal.Icon_cmdAddButtonPressedLanguagePicture, true, new EventHandler(cmdAddButtonPressedLanguagePicture_ContextMenu), new EventHandler(cmdAddButtonPressedLanguagePicture_Toolbar)));
                // Changing an existing language picture is a separate key from adding one, with
                // its own handler pair for each of the released and pressed pictures.
                commands.Add("cmdName_ButtonChangeReleasedLanguagePicture", new CommandStructure("cmdName_ButtonChangeReleasedLanguagePicture", GigaTouchGlobal.Icon_cmdChangeButtonReleasedLanguagePicture, true, new EventHandler(cmdChangeButtonReleasedLanguagePicture_ContextMenu), new EventHandler(cmdChangeButtonReleasedLanguagePicture_Toolbar)));
                commands.Add("cmdName_ButtonChangePressedLanguagePicture", new CommandStructure("cmdName_ButtonChangePressedLanguagePicture", GigaTouchGlobal.Icon_cmdChangeButtonPressedLanguagePicture, true, new EventHandler(cmdChangeButtonPressedLanguagePicture_ContextMenu), new EventHandler(cmdChangeButtonPressedLanguagePicture_Toolbar)));
                // Removal of a per-language picture, again one key per picture state, each bound
                // to its own handler pair.
                commands.Add("cmdName_ButtonRemoveReleasedLanguagePicture", new CommandStructure("cmdName_ButtonRemoveReleasedLanguagePicture", GigaTouchGlobal.Icon_cmdRemoveButtonReleasedLanguagePicture, true, new EventHandler(cmdRemoveButtonReleasedLanguagePicture_ContextMenu), new EventHandler(cmdRemoveButtonReleasedLanguagePicture_Toolbar)));
                commands.Add("cmdName_ButtonRemovePressedLanguagePicture", new CommandStructure("cmdName_ButtonRemovePressedLanguagePicture", GigaTouchGlobal.Icon_cmdRemoveButtonPressedLanguagePicture, true, new EventHandler(cmdRemoveButtonPressedLanguagePicture_ContextMenu), new EventHandler(cmdRemoveButtonPressedLanguagePicture_Toolbar)));
                // Buttons reuse Icon_cmdChangeBrand, Icon_cmdChangeCategory and
                // Icon_cmdChangeBatteryPromo, the same icons as the picture box entries. Their
                // handlers are button-specific, so the icon alone does not tell which object a
                // command acts on.
                commands.Add("cmdName_ButtonChangeBrand", new CommandStructure("cmdName_ButtonChangeBrand", GigaTouchGlobal.Icon_cmdChangeBrand, true, new EventHandler(cmdChangeButtonBrand_ContextMenu), new EventHandler(cmdChangeButtonBrand_Toolbar)));
                // Icon_cmdChangeCategory also appears on cmdName_PictureBoxChangeCategory and
                // cmdName_LabelChangeCategory, while the handler pair here,
                // cmdChangeButtonCategory_*, belongs to buttons only.
                commands.Add("cmdName_ButtonChangeCategory", new CommandStructure("cmdName_ButtonChangeCategory", GigaTouchGlobal.Icon_cmdChangeCategory, true, new EventHandler(cmdChangeButtonCategory_ContextMenu), new EventHandler(cmdChangeButtonCategory_Toolbar)));
                // The handlers are cmdChangeButtonBatteryPromo_*; labels and picture boxes have
                // their own BatteryPromo handler pairs under the same icon.
                commands.Add("cmdName_ButtonChangeBatteryPromo", new CommandStructure("cmdName_ButtonChangeBatteryPromo", GigaTouchGlobal.Icon_cmdChangeBatteryPromo, true, new EventHandler(cmdChangeButtonBatteryPromo_ContextMenu), new EventHandler(cmdChangeButtonBatteryPromo_Toolbar)));
                // The enabled flag is computed once, here, from the structure version of the
                // package loaded at this moment. It reads GigaTouchGlobal.CurrentPackage.MMI, so
                // both must be non-null before this method runs. Otherwise the
                // NullReferenceException goes to the catch, and this command and every one after
                // it stay unregistered.
                commands.Add("cmdName_ButtonChangeLanguage", new CommandStructure("cmdName_ButtonChangeLanguage", GigaTouchGlobal.Icon_cmdChangeLanguage, VersionManager.MMIVersionManagesLanguageButtons(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion), new EventHandler(cmdChangeButtonLanguage_ContextMenu), new EventHandler(cmdChangeButtonLanguage_Toolbar)));
                // Button font editing uses Icon_cmdEditFont, the icon shared by the label,
                // date-time, character-label, input-box, slider and selection font entries.
                commands.Add("cmdName_ButtonEditFont", new CommandStructure("cmdName_ButtonEditFont", GigaTouchGlobal.Icon_cmdEditFont, true, new EventHandler(cmdEditButtonFont_ContextMenu), new EventHandler(cmdEditButtonFont_Toolbar)));
                // Unlike cmdName_ButtonSendLanguage further down, the released and pressed send
                // commands both have a toolbar handler and are enabled regardless of structure
                // version.
                commands.Add("cmdName_ButtonSendReleased", new CommandStructure("cmdName_ButtonSendReleased", GigaTouchGlobal.Icon_cmdSendButtonReleasedPicture, true, new EventHandler(SendPicture_Button_Released_Context), new EventHandler(SendPicture_Button_Released_Toolbar)));
                commands.Add("cmdName_ButtonSendPressed", new CommandStructure("cmdName_ButtonSendPressed", GigaTouchGlobal.Icon_cmdSendButtonPressedPicture, true, new EventHandler(SendPicture_Button_Pressed_Context), new EventHandler(SendPicture_Button_Pressed_Toolbar)));
                // Uses the same version check as cmdName_ButtonChangeLanguage, so changing and
                // sending a language button are enabled or disabled together. The toolbar handler
                // is null, so this command has only a context-menu entry.
                commands.Add("cmdName_ButtonSendLanguage", new CommandStructure("cmdName_ButtonSendLanguage", GigaTouchGlobal.Icon_cmdSendLanguage, VersionManager.MMIVersionManagesLanguageButtons(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion), new EventHandler(SendButtonLanguage_Context), null));
                // Send brand, category and battery promo for buttons mirror the three change
                // commands above in the same order and are enabled unconditionally; in this group
                // only the language commands depend on the structure version.
                commands.Add("cmdName_ButtonSendBrand", new CommandStructure("cmdName_ButtonSendBrand", GigaTouchGlobal.Icon_cmdSendBrand, true, new EventHandler(SendButtonBrand_Context), new EventHandler(SendButtonBrand_Toolbar)));
                // Icon_cmdSendCategory is shared with cmdName_PictureBoxSendCategory; the handler
                // pair SendButtonCategory_* is specific to buttons.
                commands.Add("cmdName_ButtonSendCategory", new CommandStructure("cmdName_ButtonSendCategory", GigaTouchGlobal.Icon_cmdSendCategory, true, new EventHandler(SendButtonCategory_Context), new EventHandler(SendButtonCategory_Toolbar)));
                // Icon_cmdSendBatteryPromo is shared with cmdName_PictureBoxSendBatteryPromo; the
                // handler pair here is SendButtonBatteryPromo_*.
                commands.Add("cmdName_ButtonSendBatteryPromo", new CommandStructure("cmdName_ButtonSendBatteryPromo", GigaTouchGlobal.Icon_cmdSendBatteryPromo, true, new EventHandler(SendButtonBatteryPromo_Context), new EventHandler(SendButtonBatteryPromo_Toolbar)));

                // Picture box commands use the _ObjectToolbar handlers. The image list entries
                // further down (cmdName_ImageChange and its language-picture commands) use the
                // _EditorToolbar variants and have no context-menu handler.
                commands.Add("cmdName_PictureBoxChange", new CommandStructure("cmdName_PictureBoxChange", GigaTouchGlobal.Icon_cmdChangePicture, true, new EventHandler(cmdChangePicture_ContextMenu), new EventHandler(cmdChangePicture_ObjectToolbar)));
                // In this table the context handlers cmdAddLanguagePicture_ContextMenu,
                // cmdChangeLanguagePicture_ContextMenu and cmdRemoveLanguagePicture_ContextMenu
                // are reached only through these picture box keys, because the image list keys
                // pass null in the context slot.
                commands.Add("cmdName_PictureBoxAddLanguagePicture", new CommandStructure("cmdName_PictureBoxAddLanguagePicture", GigaTouchGlobal.Icon_cmdAddLanguagePicture, true, new EventHandler(cmdAddLanguagePicture_ContextMenu), new EventHandler(cmdAddLanguagePicture_ObjectToolbar)));
                // Changes an existing per-language picture of the picture box, separate from the
                // add command above so the two can be bound and enabled independently.
                commands.Add("cmdName_PictureBoxChangeLanguagePicture", new CommandStructure("cmdName_PictureBoxChangeLanguagePicture", GigaTouchGlobal.Icon_cmdChangeLanguagePicture, true, new EventHandler(cmdChangeLanguagePicture_ContextMenu), new EventHandler(cmdChangeLanguagePicture_ObjectToolbar)));
                // Removal uses its own icon and the cmdRemoveLanguagePicture_* pair, keeping the
                // add, change and remove set complete for picture boxes.
                commands.Add("cmdName_PictureBoxRemoveLanguagePicture", new CommandStructure("cmdName_PictureBoxRemoveLanguagePicture", GigaTouchGlobal.Icon_cmdRemoveLanguagePicture, true, new EventHandler(cmdRemoveLanguagePicture_ContextMenu), new EventHandler(cmdRemoveLanguagePicture_ObjectToolbar)));
                // The brand, category and battery promo change commands for picture boxes use
                // plain _Toolbar handlers, not the _ObjectToolbar handlers of the four picture
                // commands just above.
                commands.Add("cmdName_PictureBoxChangeBrand", new CommandStructure("cmdName_PictureBoxChangeBrand", GigaTouchGlobal.Icon_cmdChangeBrand, true, new EventHandler(cmdChangePictureBoxBrand_ContextMenu), new EventHandler(cmdChangePictureBoxBrand_Toolbar)));
                commands.Add("cmdName_PictureBoxChangeCategory", new CommandStructure("cmdName_PictureBoxChangeCategory", GigaTouchGlobal.Icon_cmdChangeCategory, true, new EventHandler(cmdChangePictureBoxCategory_ContextMenu), new EventHandler(cmdChangePictureBoxCategory_Toolbar)));
                commands.Add("cmdName_PictureBoxChangeBatteryPromo", new CommandStructure("cmdName_PictureBoxChangeBatteryPromo", GigaTouchGlobal.Icon_cmdChangeBatteryPromo, true, new EventHandler(cmdChangePictureBoxBatteryPromo_ContextMenu), new EventHandler(cmdChangePictureBoxBatteryPromo_Toolbar)));                
                // The picture box send uses SendPicture_PictureBox_Picture_*, while
                // cmdName_ImageSend in the image list uses SendPicture_Context and
                // SendPicture_Toolbar. Both keys show Icon_cmdSendPicture.
                commands.Add("cmdName_PictureBoxSend", new CommandStructure("cmdName_PictureBoxSend", GigaTouchGlobal.Icon_cmdSendPicture, true, new EventHandler(SendPicture_PictureBox_Picture_Context), new EventHandler(SendPicture_PictureBox_Picture_Toolbar)));
                // Send brand, category and battery promo reuse the send icons of the button group,
                // with picture-box handler pairs.
                commands.Add("cmdName_PictureBoxSendBrand", new CommandStructure("cmdName_PictureBoxSendBrand", GigaTouchGlobal.Icon_cmdSendBrand, true, new EventHandler(SendPictureBoxBrand_Context), new EventHandler(SendPictureBoxBrand_Toolbar)));
                commands.Add("cmdName_PictureBoxSendCategory", new CommandStructure("cmdName_PictureBoxSendCategory", GigaTouchGlobal.Icon_cmdSendCategory, true, new EventHandler(SendPictureBoxCategory_Context), new EventHandler(SendPictureBoxCategory_Toolbar)));
                commands.Add("cmdName_PictureBoxSendBatteryPromo", new CommandStructure("cmdName_PictureBoxSendBatteryPromo", GigaTouchGlobal.Icon_cmdSendBatteryPromo, true, new EventHandler(SendPictureBoxBatteryPromo_Context), new EventHandler(SendPictureBoxBatteryPromo_Toolbar)));

                // Labels get message editing, category, battery promo and font commands. There is
                // no brand command for labels in this table, unlike buttons and picture boxes.
                commands.Add("cmdName_LabelEditMessage", new CommandStructure("cmdName_LabelEditMessage", GigaTouchGlobal.Icon_cmdEditMessage, true, new EventHandler(EditMessage_ContextMenu), new EventHandler(EditMessage_Toolbar)));
                // Icon_cmdChangeCategory again, the third entry to use it, with the label-specific
                // pair cmdChangeLabelCategory_*.
                commands.Add("cmdName_LabelChangeCategory", new CommandStructure("cmdName_LabelChangeCategory", GigaTouchGlobal.Icon_cmdChangeCategory, true, new EventHandler(cmdChangeLabelCategory_ContextMenu), new EventHandler(cmdChangeLabelCategory_Toolbar)));
                // The label battery promo change has no matching label send command in this table,
                // whereas buttons and picture boxes each have one.
                commands.Add("cmdName_LabelChangeBatteryPromo", new CommandStructure("cmdName_LabelChangeBatteryPromo", GigaTouchGlobal.Icon_cmdChangeBatteryPromo, true, new EventHandler(cmdChangeLabelBatteryPromo_ContextMenu), new EventHandler(cmdChangeLabelBatteryPromo_Toolbar)));
                // The font commands for labels, date-time, character-label and input-box controls
                // share Icon_cmdEditFont, but each control type has its own handler pair.
                commands.Add("cmdName_LabelEditFont", new CommandStructure("cmdName_LabelEditFont", GigaTouchGlobal.Icon_cmdEditFont, true, new EventHandler(cmdEditLabelFont_ContextMenu), new EventHandler(cmdEditLabelFont_Toolbar)));
                // Font editing is the only command this table gives the date-time, character-label
                // and input-box controls.
                commands.Add("cmdName_DateTimeEditFont", new CommandStructure("cmdName_DateTimeEditFont", GigaTouchGlobal.Icon_cmdEditFont, true, new EventHandler(cmdEditDateTimeFont_ContextMenu), new EventHandler(cmdEditDateTimeFont_Toolbar)));
                // The character-label font uses its own pair, cmdEditLabelCharFont_*, separate
                // from the plain label's cmdEditLabelFont_*.
                commands.Add("cmdName_LabelCharEditFont", new CommandStructure("cmdName_LabelCharEditFont", GigaTouchGlobal.Icon_cmdEditFont, true, new EventHandler(cmdEditLabelCharFont_ContextMenu), new EventHandler(cmdEditLabelCharFont_Toolbar)));
                // The input-box font has its own handler pair and is enabled unconditionally like
                // the other font entries.
                commands.Add("cmdName_InputBoxEditFont", new CommandStructure("cmdName_InputBoxEditFont", GigaTouchGlobal.Icon_cmdEditFont, true, new EventHandler(cmdEditInputBoxFont_ContextMenu), new EventHandler(cmdEditInputBoxFont_Toolbar)));

                // Animation box on a screen. Its send command uses the same handlers as
                // cmdName_AnimationSend in the animation list.
                commands.Add("cmdName_AnimationBoxChange", new CommandStructure("cmdName_AnimationBoxChange", GigaTouchGlobal.Icon_cmdChangeAnimation, true, new EventHandler(cmdChangeAnimation_ContextMenu), new EventHandler(cmdChangeAnimation_ObjectToolbar)));
                // Enabled unconditionally like the change command above it. The animation box has
                // no language-picture commands, unlike the picture box.
                commands.Add("cmdName_AnimationBoxSend", new CommandStructure("cmdName_AnimationBoxSend", GigaTouchGlobal.Icon_cmdSendAnimation, true, new EventHandler(SendAnimation_Context), new EventHandler(SendAnimation_Toolbar)));

                // Progress bars have two picture layers, back and front. Each layer gets a change
                // command, per-language add/change/remove commands and a send command.
                commands.Add("cmdName_ProgressbarChangeBack", new CommandStructure("cmdName_ProgressbarChangeBack", GigaTouchGlobal.Icon_cmdChangeProgressbarBackPicture, true, new EventHandler(cmdChangeProgressbarBackPicture_ContextMenu), new EventHandler(cmdChangeProgressbarBackPicture_Toolbar)));
                // Front mirrors back for every progress bar command, with names that differ only
                // in Back or Front, listed in back-then-front order.
                commands.Add("cmdName_ProgressbarChangeFront", new CommandStructure("cmdName_ProgressbarChangeFront", GigaTouchGlobal.Icon_cmdChangeProgressbarFrontPicture, true, new EventHandler(cmdChangeProgressbarFrontPicture_ContextMenu), new EventHandler(cmdChangeProgressbarFrontPicture_Toolbar)));
                // The language-picture add commands for both layers come right after the two
                // change commands; change and remove follow in the same back-then-front order.
                commands.Add("cmdName_ProgressbarAddLanguageBack", new CommandStructure("cmdName_ProgressbarAddLanguageBack", GigaTouchGlobal.Icon_cmdAddProgressbarBackLanguagePicture, true, new EventHandler(cmdAddProgressbarBackLanguagePicture_ContextMenu), new EventHandler(cmdAddProgressbarBackLanguagePicture_Toolbar)));
                commands.Add("cmdName_ProgressbarAddLanguageFront", new CommandStructure("cmdName_ProgressbarAddLanguageFront", GigaTouchGlobal.Icon_cmdAddProgressbarFrontLanguagePicture, true, new EventHandler(cmdAddProgressbarFrontLanguagePicture_ContextMenu), new EventHandler(cmdAddProgressbarFrontLanguagePicture_Toolbar)));                
                // Changes an existing back-layer language picture, separate from the add command
                // so each has its own handler pair.
                commands.Add("cmdName_ProgressbarChangeLanguageBack", new CommandStructure("cmdName_ProgressbarChangeLanguageBack", GigaTouchGlobal.Icon_cmdChangeProgressbarBackLanguagePicture, true, new EventHandler(cmdChangeProgressbarBackLanguagePicture_ContextMenu), new EventHandler(cmdChangeProgressbarBackLanguagePicture_Toolbar)));
                commands.Add("cmdName_ProgressbarChangeLanguageFront", new CommandStructure("cmdName_ProgressbarChangeLanguageFront", GigaTouchGlobal.Icon_cmdChangeProgressbarFrontLanguagePicture, true, new EventHandler(cmdChangeProgressbarFrontLanguagePicture_ContextMenu), new EventHandler(cmdChangeProgressbarFrontLanguagePicture_Toolbar)));                
                // Removes a per-language picture from the back layer; the front-layer twin comes
                // next.
                commands.Add("cmdName_ProgressbarRemoveLanguageBack", new CommandStructure("cmdName_ProgressbarRemoveLanguageBack", GigaTouchGlobal.Icon_cmdRemoveProgressbarBackLanguagePicture, true, new EventHandler(cmdRemoveProgressbarBackLanguagePicture_ContextMenu), new EventHandler(cmdRemoveProgressbarBackLanguagePicture_Toolbar)));
                commands.Add("cmdName_ProgressbarRemoveLanguageFront", new CommandStructure("cmdName_ProgressbarRemoveLanguageFront", GigaTouchGlobal.Icon_cmdRemoveProgressbarFrontLanguagePicture, true, new EventHandler(cmdRemoveProgressbarFrontLanguagePicture_ContextMenu), new EventHandler(cmdRemoveProgressbarFrontLanguagePicture_Toolbar)));                
                // The two send commands close the progress bar group. Progress bars have no font
                // command, whereas sliders get cmdName_SliderEditFont.
                commands.Add("cmdName_ProgressbarSendBack", new CommandStructure("cmdName_ProgressbarSendBack", GigaTouchGlobal.Icon_cmdSendProgressbarBackPicture, true, new EventHandler(SendPicture_Progressbar_Back_Context), new EventHandler(SendPicture_Progressbar_Back_Toolbar)));
                commands.Add("cmdName_ProgressbarSendFront", new CommandStructure("cmdName_ProgressbarSendFront", GigaTouchGlobal.Icon_cmdSendProgressbarFrontPicture, true, new EventHandler(SendPicture_Progressbar_Front_Context), new EventHandler(SendPicture_Progressbar_Front_Toolbar)));
                                
                // Sliders add a third layer, the cursor, with the same set of commands as back and
                // front, plus a font command.
                commands.Add("cmdName_SliderChangeBack", new CommandStructure("cmdName_SliderChangeBack", GigaTouchGlobal.Icon_cmdChangeSliderBackPicture, true, new EventHandler(cmdChangeSliderBackPicture_ContextMenu), new EventHandler(cmdChangeSliderBackPicture_Toolbar)));
                // Front picture change for sliders, second in the back, front, cursor order that
                // every slider action keeps.
                commands.Add("cmdName_SliderChangeFront", new CommandStructure("cmdName_SliderChangeFront", GigaTouchGlobal.Icon_cmdChangeSliderFrontPicture, true, new EventHandler(cmdChangeSliderFrontPicture_ContextMenu), new EventHandler(cmdChangeSliderFrontPicture_Toolbar)));
                // The cursor layer appears only for sliders; progress bars stop at back and front.
                commands.Add("cmdName_SliderChangeCursor", new CommandStructure("cmdName_SliderChangeCursor", GigaTouchGlobal.Icon_cmdChangeSliderCursorPicture, true, new EventHandler(cmdChangeSliderCursorPicture_ContextMenu), new EventHandler(cmdChangeSliderCursorPicture_Toolbar)));
                // Language-picture adds for the three slider layers, listed back, front, cursor.
                commands.Add("cmdName_SliderAddLanguageBack", new CommandStructure("cmdName_SliderAddLanguageBack", GigaTouchGlobal.Icon_cmdAddSliderBackLanguagePicture, true, new EventHandler(cmdAddSliderBackLanguagePicture_ContextMenu), new EventHandler(cmdAddSliderBackLanguagePicture_Toolbar)));
                commands.Add("cmdName_SliderAddLanguageFront", new CommandStructure("cmdName_SliderAddLanguageFront", GigaTouchGlobal.Icon_cmdAddSliderFrontLanguagePicture, true, new EventHandler(cmdAddSliderFrontLanguagePicture_ContextMenu), new EventHandler(cmdAddSliderFrontLanguagePicture_Toolbar)));
                commands.Add("cmdName_SliderAddLanguageCursor", new CommandStructure("cmdName_SliderAddLanguageCursor", GigaTouchGlobal.Icon_cmdAddSliderCursorLanguagePicture, true, new EventHandler(cmdAddSliderCursorLanguagePicture_ContextMenu), new EventHandler(cmdAddSliderCursorLanguagePicture_Toolbar)));
                // Language-picture changes for the three slider layers, again back, front, cursor,
                // each with its own handler pair.
                commands.Add("cmdName_SliderChangeLanguageBack", new CommandStructure("cmdName_SliderChangeLanguageBack", GigaTouchGlobal.Icon_cmdChangeSliderBackLanguagePicture, true, new EventHandler(cmdChangeSliderBackLanguagePicture_ContextMenu), new EventHandler(cmdChangeSliderBackLanguagePicture_Toolbar)));
                commands.Add("cmdName_SliderChangeLanguageFront", new CommandStructure("cmdName_SliderChangeLanguageFront", GigaTouchGlobal.Icon_cmdChangeSliderFrontLanguagePicture, true, new EventHandler(cmdChangeSliderFrontLanguagePicture_ContextMenu), new EventHandler(cmdChangeSliderFrontLanguagePicture_Toolbar)));
                commands.Add("cmdName_SliderChangeLanguageCursor", new CommandStructure("cmdName_SliderChangeLanguageCursor", GigaTouchGlobal.Icon_cmdChangeSliderCursorLanguagePicture, true, new EventHandler(cmdChangeSliderCursorLanguagePicture_ContextMenu), new EventHandler(cmdChangeSliderCursorLanguagePicture_Toolbar)));
                // Language-picture removals, one key per layer, same order.
                commands.Add("cmdName_SliderRemoveLanguageBack", new CommandStructure("cmdName_SliderRemoveLanguageBack", GigaTouchGlobal.Icon_cmdRemoveSliderBackLanguagePicture, true, new EventHandler(cmdRemoveSliderBackLanguagePicture_ContextMenu), new EventHandler(cmdRemoveSliderBackLanguagePicture_Toolbar)));
                commands.Add("cmdName_SliderRemoveLanguageFront", new CommandStructure("cmdName_SliderRemoveLanguageFront", GigaTouchGlobal.Icon_cmdRemoveSliderFrontLanguagePicture, true, new EventHandler(cmdRemoveSliderFrontLanguagePicture_ContextMenu), new EventHandler(cmdRemoveSliderFrontLanguagePicture_Toolbar)));
                commands.Add("cmdName_SliderRemoveLanguageCursor", new CommandStructure("cmdName_SliderRemoveLanguageCursor", GigaTouchGlobal.Icon_cmdRemoveSliderCursorLanguagePicture, true, new EventHandler(cmdRemoveSliderCursorLanguagePicture_ContextMenu), new EventHandler(cmdRemoveSliderCursorLanguagePicture_Toolbar)));
                // The slider font command sits between the remove and send commands and uses the
                // shared Icon_cmdEditFont.
                commands.Add("cmdName_SliderEditFont", new CommandStructure("cmdName_SliderEditFont", GigaTouchGlobal.Icon_cmdEditFont, true, new EventHandler(cmdEditSliderFont_ContextMenu), new EventHandler(cmdEditSliderFont_Toolbar)));
                // Slider sends follow the SendPicture_Slider_<layer>_* handler names, one pair per
                // layer.
                commands.Add("cmdName_SliderSendBack", new CommandStructure("cmdName_SliderSendBack", GigaTouchGlobal.Icon_cmdSendSliderBackPicture, true, new EventHandler(SendPicture_Slider_Back_Context), new EventHandler(SendPicture_Slider_Back_Toolbar)));
                commands.Add("cmdName_SliderSendFront", new CommandStructure("cmdName_SliderSendFront", GigaTouchGlobal.Icon_cmdSendSliderFrontPicture, true, new EventHandler(SendPicture_Slider_Front_Context), new EventHandler(SendPicture_Slider_Front_Toolbar)));
                // The cursor send completes the slider group; every slider entry here is enabled
                // unconditionally.
                commands.Add("cmdName_SliderSendCursor", new CommandStructure("cmdName_SliderSendCursor", GigaTouchGlobal.Icon_cmdSendSliderCursorPicture, true, new EventHandler(SendPicture_Slider_Cursor_Context), new EventHandler(SendPicture_Slider_Cursor_Toolbar)));

                // Commands for a selection button placed on a screen. Change triad, send selection
                // settings and send enabled picture share their handlers with the selection editor
                // entries further down, so a change to one of these handlers affects both places.
                commands.Add("cmdName_SelectionButtonChangeTriad", new CommandStructure("cmdName_SelectionButtonChangeTriad", GigaTouchGlobal.Icon_cmdChangeTriad, true, new EventHandler(cmdChangeTriad_ContextMenu), new EventHandler(cmdChangeTriad_Toolbar)));
                // The enabled, disabled and dispensing pictures of a selection button each get a
                // change command, but only the enabled picture also has a send entry for the
                // button, cmdName_SelectionButtonSendEnabledPicture.
                commands.Add("cmdName_SelectionChangeEnabledPicture", new CommandStructure("cmdName_SelectionChangeEnabledPicture", GigaTouchGlobal.Icon_cmdChangeSelectionEnabledPicture, true, new EventHandler(cmdChangeSelectionEnabledPicture_ContextMenu), new EventHandler(cmdChangeSelectionEnabledPicture_Toolbar)));
                // The disabled picture change has its own icon and handler pair; there is no
                // button-level send for this picture.
                commands.Add("cmdName_SelectionChangeDisabledPicture", new CommandStructure("cmdName_SelectionChangeDisabledPicture", GigaTouchGlobal.Icon_cmdChangeSelectionDisabledPicture, true, new EventHandler(cmdChangeSelectionDisabledPicture_ContextMenu), new EventHandler(cmdChangeSelectionDisabledPicture_Toolbar)));
                // The dispensing picture change, the third picture state, also with no
                // button-level send.
                commands.Add("cmdName_SelectionChangeDispensingPicture", new CommandStructure("cmdName_SelectionChangeDispensingPicture", GigaTouchGlobal.Icon_cmdChangeSelectionDispensingPicture, true, new EventHandler(cmdChangeSelectionDispensingPicture_ContextMenu), new EventHandler(cmdChangeSelectionDispensingPicture_Toolbar)));
                // Selection button fonts share Icon_cmdEditFont with the other font commands, with
                // their own pair cmdEditSelectionFont_*.
                commands.Add("cmdName_SelectionEditFont", new CommandStructure("cmdName_SelectionEditFont", GigaTouchGlobal.Icon_cmdEditFont, true, new EventHandler(cmdEditSelectionFont_ContextMenu), new EventHandler(cmdEditSelectionFont_Toolbar)));
                // The toolbar side here is SendTriad_ObjectToolbar, the variant bound to the
                // button placed on a screen.
                commands.Add("cmdName_SelectionButtonSendTriad", new CommandStructure("cmdName_SelectionButtonSendTriad", GigaTouchGlobal.Icon_cmdSendTriad, true, new EventHandler(SendTriad_Context), new EventHandler(SendTriad_ObjectToolbar)));
                // SendSelectionSettings_Context and SendSelectionSettings_Toolbar are registered
                // under this key and again under cmdName_SelectionSendSelectionSettings.
                commands.Add("cmdName_SelectionButtonSendSelectionSettings", new CommandStructure("cmdName_SelectionButtonSendSelectionSettings", GigaTouchGlobal.Icon_cmdSendSelectionSettings, true, new EventHandler(SendSelectionSettings_Context), new EventHandler(SendSelectionSettings_Toolbar)));
                // On the screen this command has a toolbar handler,
                // SendEnabledSelectionPicture_ObjectToolbar. The selection editor key
                // cmdName_SelectionSendEnabledPicture reuses only the context handler and passes
                // null for the toolbar.
                commands.Add("cmdName_SelectionButtonSendEnabledPicture", new CommandStructure("cmdName_SelectionButtonSendEnabledPicture", GigaTouchGlobal.Icon_cmdSendSelectionEnabledPicture, true, new EventHandler(SendEnabledSelectionPicture_Context), new EventHandler(SendEnabledSelectionPicture_ObjectToolbar)));

                // Toggle form of CommandStructure, with two icons, two flags and four handlers.
                // The first icon (grouped) goes with the Ungroup handlers and the second
                // (ungrouped) with the Group handlers. Every toggle entry below keeps this order,
                // with the flags passed as true, false.
                commands.Add("cmdName_MessageGroup", new CommandStructure("cmdName_MessageGroup", GigaTouchGlobal.Icon_chkMessagesGrouped, GigaTouchGlobal.Icon_chkMessagesUngrouped, true, false, new EventHandler(cmdUngroupMessages_ContextMenu), new EventHandler(cmdUngroupMessages_Toolbar), new EventHandler(cmdGroupMessages_ContextMenu), new EventHandler(cmdGroupMessages_Toolbar)));
                // Message import and export are single-state commands registered between the group
                // and filter toggles.
                commands.Add("cmdName_MessageImport", new CommandStructure("cmdName_MessageImport", GigaTouchGlobal.Icon_cmdImportMessages, true, new EventHandler(cmdImportMessages_ContextMenu), new EventHandler(cmdImportMessages_Toolbar)));
                // Export has its own icon and handler pair, distinct from package export under
                // cmdName_Export.
                commands.Add("cmdName_MessageExport", new CommandStructure("cmdName_MessageExport", GigaTouchGlobal.Icon_cmdExportMessages, true, new EventHandler(cmdExportMessages_ContextMenu), new EventHandler(cmdExportMessages_Toolbar)));
                // Same toggle order as the group entry above: the filtered icon goes with the
                // Unfilter handlers and the unfiltered icon with the Filter handlers.
                commands.Add("cmdName_MessageFilter", new CommandStructure("cmdName_MessageFilter", GigaTouchGlobal.Icon_chkMessagesFiltered, GigaTouchGlobal.Icon_chkMessagesUnfiltered, true, false, new EventHandler(cmdUnfilterMessages_ContextMenu), new EventHandler(cmdUnfilterMessages_Toolbar), new EventHandler(cmdFilterMessages_ContextMenu), new EventHandler(cmdFilterMessages_Toolbar)));
                // This key uses cmdChooseLanguages_*, a different handler pair from
                // cmdChooseDefaultLanguage_* behind cmdName_VisualizationLanguage, although both
                // concern languages.
                commands.Add("cmdName_MessageLanguages", new CommandStructure("cmdName_MessageLanguages", GigaTouchGlobal.Icon_cmdChooseMessagesLanguages, true, new EventHandler(cmdChooseLanguages_ContextMenu), new EventHandler(cmdChooseLanguages_Toolbar)));
                // Send-all for messages; the selection, image and animation lists each have their
                // own send-all key further down.
                commands.Add("cmdName_SendAllMessages", new CommandStructure("cmdName_SendAllMessages", GigaTouchGlobal.Icon_cmdSendAllMessages, true, new EventHandler(SendAllMessages_Context), new EventHandler(SendAllMessages_Toolbar)));

                // Selection editor commands. Entries with a null context handler appear only on
                // the toolbar. Entries with a null toolbar handler (the send enabled, disabled and
                // dispensing picture commands and cmdName_SelectionSendBrand) appear only in the
                // context menu.
                commands.Add("cmdName_SelectionChangePicture", new CommandStructure("cmdName_SelectionChangePicture", GigaTouchGlobal.Icon_cmdChangeSelectionPicture, true, null, new EventHandler(ChangeSelectionPicture_Toolbar)));
                // The send uses the EditorToolbar suffix, while the change command on the line
                // before uses a plain _Toolbar handler.
                commands.Add("cmdName_SelectionSendPicture", new CommandStructure("cmdName_SelectionSendPicture", GigaTouchGlobal.Icon_cmdSendSelectionPicture, true, null, new EventHandler(SendSelectionPicture_EditorToolbar)));
                // Reuses the context handler of cmdName_SelectionButtonSendEnabledPicture, so the
                // same method runs from both keys' context menus.
                commands.Add("cmdName_SelectionSendEnabledPicture", new CommandStructure("cmdName_SelectionSendEnabledPicture", GigaTouchGlobal.Icon_cmdSendSelectionEnabledPicture, true, new EventHandler(SendEnabledSelectionPicture_Context), null));
                // Sends for the disabled and dispensing pictures exist only in the selection
                // editor, not among the selection button commands.
                commands.Add("cmdName_SelectionSendDisabledPicture", new CommandStructure("cmdName_SelectionSendDisabledPicture", GigaTouchGlobal.Icon_cmdSendSelectionDisabledPicture, true, new EventHandler(SendDisabledSelectionPicture_Context), null));
                // Context-only like the two sends above it; its icon is specific to the dispensing
                // picture.
                commands.Add("cmdName_SelectionSendDispensingPicture", new CommandStructure("cmdName_SelectionSendDispensingPicture", GigaTouchGlobal.Icon_cmdSendSelectionDispensingPicture, true, new EventHandler(SendDispensingSelectionPicture_Context), null));
                // Among the selection picture sends, send-all is the only one with both a context
                // and a toolbar handler.
                commands.Add("cmdName_SelectionSendAllPictures", new CommandStructure("cmdName_SelectionSendAllPictures", GigaTouchGlobal.Icon_cmdSendAllSelectionPictures, true, new EventHandler(SendAllSelectionPictures_Context), new EventHandler(SendAllSelectionPictures_Toolbar)));
                // Same handlers as cmdName_SelectionButtonChangeTriad, registered under a separate
                // key for the selection editor.
                commands.Add("cmdName_SelectionChangeTriad", new CommandStructure("cmdName_SelectionChangeTriad", GigaTouchGlobal.Icon_cmdChangeTriad, true, new EventHandler(cmdChangeTriad_ContextMenu), new EventHandler(cmdChangeTriad_Toolbar)));
                // The selection brand change has both handlers, while its send on the next line
                // has only a context handler. Icon_cmdChangeBrand is the icon used by the button
                // and picture box brand commands.
                commands.Add("cmdName_SelectionChangeBrand", new CommandStructure("cmdName_SelectionChangeBrand", GigaTouchGlobal.Icon_cmdChangeBrand, true, new EventHandler(SelectionChangeBrand_Context), new EventHandler(SelectionChangeBrand_Toolbar)));
                // Icon_cmdSendBrand is shared with the button and picture box brand sends; here
                // the toolbar slot is null.
                commands.Add("cmdName_SelectionSendBrand", new CommandStructure("cmdName_SelectionSendBrand", GigaTouchGlobal.Icon_cmdSendBrand, true, new EventHandler(SendSelectionBrand_Context), null));
                // Shares SendTriad_Context with cmdName_SelectionButtonSendTriad, but its toolbar
                // handler is the editor variant rather than the object variant.
                commands.Add("cmdName_SelectionSendTriad", new CommandStructure("cmdName_SelectionSendTriad", GigaTouchGlobal.Icon_cmdSendTriad, true, new EventHandler(SendTriad_Context), new EventHandler(SendTriad_EditorToolbar)));
                // Same handlers as cmdName_SelectionButtonSendSelectionSettings, registered under
                // a separate key for the selection editor.
                commands.Add("cmdName_SelectionSendSelectionSettings", new CommandStructure("cmdName_SelectionSendSelectionSettings", GigaTouchGlobal.Icon_cmdSendSelectionSettings, true, new EventHandler(SendSelectionSettings_Context), new EventHandler(SendSelectionSettings_Toolbar)));
                // The last two selection entries, change button and re-sort, both carry context
                // and toolbar handlers and are enabled from the start.
                commands.Add("cmdName_SelectionChangeButton", new CommandStructure("cmdName_SelectionChangeButton", GigaTouchGlobal.Icon_cmdChangeButton, true, new EventHandler(ChangeSelectionButton_ContextMenu), new EventHandler(ChangeSelectionButton_Toolbar)));
                commands.Add("cmdName_SelectionReSort", new CommandStructure("cmdName_SelectionReSort", GigaTouchGlobal.Icon_cmdReSort, true, new EventHandler(ResortSelections_ContextMenu), new EventHandler(ResortSelections_Toolbar)));

                // Battery promo list. The group toggle keeps the same icon and handler order as
                // the message group.
                commands.Add("cmdName_BatteryPromoGroup", new CommandStructure("cmdName_BatteryPromoGroup", GigaTouchGlobal.Icon_chkBatteryPromosGrouped, GigaTouchGlobal.Icon_chkBatteryPromosUngrouped, true, false, new EventHandler(cmdUngroupBatteryPromos_ContextMenu), new EventHandler(cmdUngroupBatteryPromos_Toolbar), new EventHandler(cmdGroupBatteryPromos_ContextMenu), new EventHandler(cmdGroupBatteryPromos_Toolbar)));                
                // The same method, BatteryPromoChangeBatteryPromo_Context, is passed for both the
                // context and the toolbar slot, so either entry point runs identical code.
                commands.Add("cmdName_BatteryPromoChangeBatteryPromo", new CommandStructure("cmdName_BatteryPromoChangeBatteryPromo", GigaTouchGlobal.Icon_cmdChangeBatteryPromoPicture, true, new EventHandler(BatteryPromoChangeBatteryPromo_Context), new EventHandler(BatteryPromoChangeBatteryPromo_Context)));
                // The send uses the usual separate pair, SendBatteryPromo_Context and
                // SendBatteryPromo_Toolbar. Battery promos have a group toggle but no filter
                // toggle in this table.
                commands.Add("cmdName_BatteryPromoSendBatteryPromo", new CommandStructure("cmdName_BatteryPromoSendBatteryPromo", GigaTouchGlobal.Icon_cmdSendBatteryPromoPicture, true, new EventHandler(SendBatteryPromo_Context), new EventHandler(SendBatteryPromo_Toolbar)));

                // The group and filter toggles for images and animations follow the same order:
                // the grouped or filtered icon goes first, paired with the Ungroup or Unfilter
                // handlers.
                commands.Add("cmdName_ImageGroup", new CommandStructure("cmdName_ImageGroup", GigaTouchGlobal.Icon_chkImagesGrouped, GigaTouchGlobal.Icon_chkImagesUngrouped, true, false, new EventHandler(cmdUngroupImages_ContextMenu), new EventHandler(cmdUngroupImages_Toolbar), new EventHandler(cmdGroupImages_ContextMenu), new EventHandler(cmdGroupImages_Toolbar)));
                // Toolbar only, because the context handler is null. These image list commands
                // call the _EditorToolbar variants of the picture box handlers.
                commands.Add("cmdName_ImageChange", new CommandStructure("cmdName_ImageChange", GigaTouchGlobal.Icon_cmdChangePicture, true, null, new EventHandler(cmdChangePicture_EditorToolbar)));
                commands.Add("cmdName_ImageAddLanguagePicture", new CommandStructure("cmdName_ImageAddLanguagePicture", GigaTouchGlobal.Icon_cmdAddLanguagePicture, true, null, new EventHandler(cmdAddLanguagePicture_EditorToolbar)));
                commands.Add("cmdName_ImageChangeLanguagePicture", new CommandStructure("cmdName_ImageChangeLanguagePicture", GigaTouchGlobal.Icon_cmdChangeLanguagePicture, true, null, new EventHandler(cmdChangeLanguagePicture_EditorToolbar)));
                commands.Add("cmdName_ImageRemoveLanguagePicture", new CommandStructure("cmdName_ImageRemoveLanguagePicture", GigaTouchGlobal.Icon_cmdRemoveLanguagePicture, true, null, new EventHandler(cmdRemoveLanguagePicture_EditorToolbar)));
                // Unlike the four image edit entries above it, the image send also has a context
                // handler, SendPicture_Context.
                commands.Add("cmdName_ImageSend", new CommandStructure("cmdName_ImageSend", GigaTouchGlobal.Icon_cmdSendPicture, true, new EventHandler(SendPicture_Context), new EventHandler(SendPicture_Toolbar)));
                // The image filter toggle sits between send and send-all, after the edit commands.
                commands.Add("cmdName_ImageFilter", new CommandStructure("cmdName_ImageFilter", GigaTouchGlobal.Icon_chkImagesFiltered, GigaTouchGlobal.Icon_chkImagesUnfiltered, true, false, new EventHandler(cmdUnfilterImages_ContextMenu), new EventHandler(cmdUnfilterImages_Toolbar), new EventHandler(cmdFilterImages_ContextMenu), new EventHandler(cmdFilterImages_Toolbar)));
                // Send-all for images; Icon_cmdSendAllPictures is also the icon of
                // cmdName_SendAllAnimations.
                commands.Add("cmdName_SendAllPictures", new CommandStructure("cmdName_SendAllPictures", GigaTouchGlobal.Icon_cmdSendAllPictures, true, new EventHandler(SendAllPictures_Context), new EventHandler(SendAllPictures_Toolbar)));

                // Animations follow the same group, change, send, filter and send-all sequence as
                // images, but have no language-picture commands.
                commands.Add("cmdName_AnimationGroup", new CommandStructure("cmdName_AnimationGroup", GigaTouchGlobal.Icon_chkAnimationsGrouped, GigaTouchGlobal.Icon_chkAnimationsUngrouped, true, false, new EventHandler(cmdUngroupAnimations_ContextMenu), new EventHandler(cmdUngroupAnimations_Toolbar), new EventHandler(cmdGroupAnimations_ContextMenu), new EventHandler(cmdGroupAnimations_Toolbar)));
                // Toolbar only, through the editor variant. The animation box on a screen uses
                // cmdChangeAnimation_ObjectToolbar instead.
                commands.Add("cmdName_AnimationChange", new CommandStructure("cmdName_AnimationChange", GigaTouchGlobal.Icon_cmdChangeAnimation, true, null, new EventHandler(cmdChangeAnimation_EditorToolbar)));
                // Same handlers as cmdName_AnimationBoxSend, registered under a second key for the
                // animation list.
                commands.Add("cmdName_AnimationSend", new CommandStructure("cmdName_AnimationSend", GigaTouchGlobal.Icon_cmdSendAnimation, true, new EventHandler(SendAnimation_Context), new EventHandler(SendAnimation_Toolbar)));
                // The animation filter toggle is bound to cmdUnfilterAnimations_* and
                // cmdFilterAnimations_*, the last toggle registered here.
                commands.Add("cmdName_AnimationFilter", new CommandStructure("cmdName_AnimationFilter", GigaTouchGlobal.Icon_chkAnimationsFiltered, GigaTouchGlobal.Icon_chkAnimationsUnfiltered, true, false, new EventHandler(cmdUnfilterAnimations_ContextMenu), new EventHandler(cmdUnfilterAnimations_Toolbar), new EventHandler(cmdFilterAnimations_ContextMenu), new EventHandler(cmdFilterAnimations_Toolbar)));
                // Shares Icon_cmdSendAllPictures with cmdName_SendAllPictures, so the two send-all
                // commands look alike and only the key and handlers tell them apart.
                commands.Add("cmdName_SendAllAnimations", new CommandStructure("cmdName_SendAllAnimations", GigaTouchGlobal.Icon_cmdSendAllPictures, true, new EventHandler(SendAllAnimations_Context), new EventHandler(SendAllAnimations_Toolbar)));
                // This is the last entry. Completing this Add without an exception is what leaves
                // ret at Ok.
                commands.Add("cmdName_LogicalChecks", new CommandStructure("cmdName_LogicalChecks", GigaTouchGlobal.Icon_cmdLogicalChecks, true, new EventHandler(cmdLogicalChecks_ContextMenu), new EventHandler(cmdLogicalChecks_Toolbar)));

            }
            catch (Exception ex)
            {
                // WriteException supplies the return code. The collection keeps whatever was added
                // before the throw, so callers cannot assume every key above is present unless ret
                // is Ok.
                ret = GigaTouchGlobal.WriteException(ex);
            }
            // Holds either Ok or the value WriteException gave back; nothing else sets it.
            return ret;
        }
    }
}
