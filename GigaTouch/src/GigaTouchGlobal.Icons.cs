/*
 * Hands out the images used by the program's toolbars, menus, tree nodes and screen objects as
 * static read-only properties. Each property either returns a picture from Properties.Resources or
 * calls PlaceholderIcon with its own name minus the Icon_ prefix as the key. PlaceholderIcon
 * builds a blank 32x32 bitmap the first time a key is asked for and afterwards returns that very
 * instance, so every caller of one property shares one object. The cache is a lock-guarded
 * dictionary that only grows, which keeps one bitmap per distinct key alive for the life of the
 * process.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace GigaTouch
{
    /// <summary>
    /// Icons of the toolbars, menus and nodes. Where the art is in Properties.Resources the icon
    /// is that picture; the rest of the art is missing and each icon is a blank placeholder of
    /// its own, made once on first use.
    /// </summary>
    public static partial class GigaTouchGlobal
    {
        /// <summary>
        /// Maps a key to the single bitmap made for it. Keys use the default case-sensitive string
        /// comparison, so "cmdSave" and "CmdSave" would get two different bitmaps. Entries are
        /// never removed or disposed, so the count is bounded only by the number of distinct keys
        /// ever requested. The dictionary object also serves as the lock, so it must stay private
        /// where no other code can lock on it or change it.
        /// </summary>
        private static readonly Dictionary<string, Image> placeholderIcons = new Dictionary<string, Image>();

        /// <summary>
        /// Returns the cached bitmap for pName, creating it on the first call for that name.
        /// Because the same Image instance goes back to every caller, a caller must not dispose it
        /// or draw on it. A disposed bitmap would break every control still showing that icon, and
        /// a drawing would appear wherever the icon is used. Every caller in the document passes a
        /// literal or a built string, never null; a null key would make the dictionary throw
        /// ArgumentNullException.
        /// </summary>
        private static Image PlaceholderIcon(string pName)
        {
            // Assigned either by the lookup or by the creation below, so it is never null when
            // returned.
            Image ret = null;
            // Lookup and insertion run under one lock so that they act as a single step. Without
            // the lock, two threads asking for the same new name could both miss, both create a
            // bitmap, and the second Add would throw on the duplicate key. Dictionary is also not
            // safe for concurrent writes.
            lock (placeholderIcons)
            {
                // On a hit, the bitmap made by an earlier call is returned as is. Repeated reads
                // of a property therefore cost one dictionary lookup and allocate nothing.
                if (!placeholderIcons.TryGetValue(pName, out ret))
                {
                    // On a miss, a new bitmap is made. A new GDI+ bitmap in the default 32-bit
                    // ARGB format starts with every pixel zero, which is fully transparent, and
                    // that is what makes the placeholder blank. Its size is fixed here at 32x32,
                    // whatever the size of the control that shows it.
                    ret = new Bitmap(32, 32);
                    // The bitmap is stored before the lock is released, so any later caller on any
                    // thread finds this instance instead of making another.
                    placeholderIcons.Add(pName, ret);
                }
            }
            // Returned outside the lock. The bitmap is shared, and nothing here guards how callers
            // use it after this point.
            return ret;
        }

        /// <summary>
        /// Editor icons. Each placeholder property passes a key unique to itself, so no two
        /// properties share a bitmap. Reading the same property twice returns the same object, so
        /// two reads of a placeholder icon compare equal by reference.
        /// </summary>
        public static Image Icon_AnimationAditor { get { return PlaceholderIcon("AnimationAditor"); } }
        public static Image Icon_CategoryEditor { get { return PlaceholderIcon("CategoryEditor"); } }
        public static Image Icon_ImageEditor { get { return PlaceholderIcon("ImageEditor"); } }
        public static Image Icon_MessageEditor { get { return PlaceholderIcon("MessageEditor"); } }
        public static Image Icon_PlanogramEditor { get { return PlaceholderIcon("PlanogramEditor"); } }
        public static Image Icon_PlaylistEditor { get { return PlaceholderIcon("PlaylistEditor"); } }
        public static Image Icon_ProductEditor { get { return PlaceholderIcon("ProductEditor"); } }
        public static Image Icon_PromotionEditor { get { return PlaceholderIcon("PromotionEditor"); } }
        public static Image Icon_ScreenEditor { get { return PlaceholderIcon("ScreenEditor"); } }
        public static Image Icon_SelectionEditor { get { return PlaceholderIcon("SelectionEditor"); } }
        public static Image Icon_SettingsEditor { get { return PlaceholderIcon("SettingsEditor"); } }
        public static Image Icon_SuperUserEditor { get { return PlaceholderIcon("SuperUserEditor"); } }
        /// <summary>
        /// Toggle icons come in pairs with one key per state, such as Filtered and Unfiltered or
        /// Grouped and Ungrouped. As placeholders, both states are the same blank picture, so a
        /// toggle that swaps between them shows no visible change; only the object identity
        /// differs.
        /// </summary>
        public static Image Icon_chkAnimationsFiltered { get { return PlaceholderIcon("chkAnimationsFiltered"); } }
        public static Image Icon_chkAnimationsGrouped { get { return PlaceholderIcon("chkAnimationsGrouped"); } }
        public static Image Icon_chkAnimationsUnfiltered { get { return PlaceholderIcon("chkAnimationsUnfiltered"); } }
        public static Image Icon_chkAnimationsUngrouped { get { return PlaceholderIcon("chkAnimationsUngrouped"); } }
        /// <summary>
        /// The grouping pairs follow the same two-key pattern for each kind of list: battery
        /// promos, categories, images, messages, planograms, products and promotions.
        /// </summary>
        public static Image Icon_chkBatteryPromosGrouped { get { return PlaceholderIcon("chkBatteryPromosGrouped"); } }
        public static Image Icon_chkBatteryPromosUngrouped { get { return PlaceholderIcon("chkBatteryPromosUngrouped"); } }
        public static Image Icon_chkCategoriesGrouped { get { return PlaceholderIcon("chkCategoriesGrouped"); } }
        public static Image Icon_chkCategoriesUngrouped { get { return PlaceholderIcon("chkCategoriesUngrouped"); } }
        /// <summary>
        /// The Hide column icons match the chkShowColumns_ properties further down by suffix:
        /// DateTimes, Descriptions, Elements, Flags, Pictures, Prices and TimeBands. Each side has
        /// its own key and its own bitmap.
        /// </summary>
        public static Image Icon_chkHideColumns_DateTimes { get { return PlaceholderIcon("chkHideColumns_DateTimes"); } }
        public static Image Icon_chkHideColumns_Descriptions { get { return PlaceholderIcon("chkHideColumns_Descriptions"); } }
        public static Image Icon_chkHideColumns_Elements { get { return PlaceholderIcon("chkHideColumns_Elements"); } }
        public static Image Icon_chkHideColumns_Flags { get { return PlaceholderIcon("chkHideColumns_Flags"); } }
        public static Image Icon_chkHideColumns_Pictures { get { return PlaceholderIcon("chkHideColumns_Pictures"); } }
        public static Image Icon_chkHideColumns_Prices { get { return PlaceholderIcon("chkHideColumns_Prices"); } }
        public static Image Icon_chkHideColumns_TimeBands { get { return PlaceholderIcon("chkHideColumns_TimeBands"); } }
        /// <summary>
        /// Images and messages have both a filter pair and a group pair, which makes four keys
        /// each, as the animations do above.
        /// </summary>
        public static Image Icon_chkImagesFiltered { get { return PlaceholderIcon("chkImagesFiltered"); } }
        public static Image Icon_chkImagesGrouped { get { return PlaceholderIcon("chkImagesGrouped"); } }
        public static Image Icon_chkImagesUnfiltered { get { return PlaceholderIcon("chkImagesUnfiltered"); } }
        public static Image Icon_chkImagesUngrouped { get { return PlaceholderIcon("chkImagesUngrouped"); } }
        public static Image Icon_chkMessagesFiltered { get { return PlaceholderIcon("chkMessagesFiltered"); } }
        public static Image Icon_chkMessagesGrouped { get { return PlaceholderIcon("chkMessagesGrouped"); } }
        public static Image Icon_chkMessagesUnfiltered { get { return PlaceholderIcon("chkMessagesUnfiltered"); } }
        public static Image Icon_chkMessagesUngrouped { get { return PlaceholderIcon("chkMessagesUngrouped"); } }
        public static Image Icon_chkPlanogramsGrouped { get { return PlaceholderIcon("chkPlanogramsGrouped"); } }
        public static Image Icon_chkPlanogramsUngrouped { get { return PlaceholderIcon("chkPlanogramsUngrouped"); } }
        /// <summary>
        /// chkPlaylist_Pause has no opposite key in this class; it is a single placeholder like the
        /// others.
        /// </summary>
        public static Image Icon_chkPlaylist_Pause { get { return PlaceholderIcon("chkPlaylist_Pause"); } }
        public static Image Icon_chkProductsGrouped { get { return PlaceholderIcon("chkProductsGrouped"); } }
        public static Image Icon_chkProductsUngrouped { get { return PlaceholderIcon("chkProductsUngrouped"); } }
        public static Image Icon_chkPromotionsGrouped { get { return PlaceholderIcon("chkPromotionsGrouped"); } }
        public static Image Icon_chkPromotionsUngrouped { get { return PlaceholderIcon("chkPromotionsUngrouped"); } }
        /// <summary>
        /// The Show counterparts of the Hide column icons. Keep the two lists' suffixes identical
        /// so the pairs still line up.
        /// </summary>
        public static Image Icon_chkShowColumns_DateTimes { get { return PlaceholderIcon("chkShowColumns_DateTimes"); } }
        public static Image Icon_chkShowColumns_Descriptions { get { return PlaceholderIcon("chkShowColumns_Descriptions"); } }
        public static Image Icon_chkShowColumns_Elements { get { return PlaceholderIcon("chkShowColumns_Elements"); } }
        public static Image Icon_chkShowColumns_Flags { get { return PlaceholderIcon("chkShowColumns_Flags"); } }
        public static Image Icon_chkShowColumns_Pictures { get { return PlaceholderIcon("chkShowColumns_Pictures"); } }
        public static Image Icon_chkShowColumns_Prices { get { return PlaceholderIcon("chkShowColumns_Prices"); } }
        public static Image Icon_chkShowColumns_TimeBands { get { return PlaceholderIcon("chkShowColumns_TimeBands"); } }
        /// <summary>
        /// Command icons. Almost all of them are placeholders, and the few that read
        /// Properties.Resources are marked below. The mix matters to callers: a placeholder read
        /// always yields the same cached instance, while a resource read goes through
        /// Properties.Resources on each access and is not cached by this class.
        /// </summary>
        public static Image Icon_cmdAbout { get { return PlaceholderIcon("cmdAbout"); } }
        /// <summary>
        /// Language picture commands come in Add, Change and Remove forms for each picture slot:
        /// button pressed and released, background, plain picture, progress bar back and front, and
        /// slider back, cursor and front. Each form is its own key.
        /// </summary>
        public static Image Icon_cmdAddButtonPressedLanguagePicture { get { return PlaceholderIcon("cmdAddButtonPressedLanguagePicture"); } }
        public static Image Icon_cmdAddButtonReleasedLanguagePicture { get { return PlaceholderIcon("cmdAddButtonReleasedLanguagePicture"); } }
        public static Image Icon_cmdAddCategory { get { return PlaceholderIcon("cmdAddCategory"); } }
        public static Image Icon_cmdAddFolder { get { return PlaceholderIcon("cmdAddFolder"); } }
        public static Image Icon_cmdAddLanguageBackground { get { return PlaceholderIcon("cmdAddLanguageBackground"); } }
        public static Image Icon_cmdAddLanguagePicture { get { return PlaceholderIcon("cmdAddLanguagePicture"); } }
        public static Image Icon_cmdAddProduct { get { return PlaceholderIcon("cmdAddProduct"); } }
        public static Image Icon_cmdAddProgressbarBackLanguagePicture { get { return PlaceholderIcon("cmdAddProgressbarBackLanguagePicture"); } }
        public static Image Icon_cmdAddProgressbarFrontLanguagePicture { get { return PlaceholderIcon("cmdAddProgressbarFrontLanguagePicture"); } }
        public static Image Icon_cmdAddPromotion { get { return PlaceholderIcon("cmdAddPromotion"); } }
        public static Image Icon_cmdAddSliderBackLanguagePicture { get { return PlaceholderIcon("cmdAddSliderBackLanguagePicture"); } }
        public static Image Icon_cmdAddSliderCursorLanguagePicture { get { return PlaceholderIcon("cmdAddSliderCursorLanguagePicture"); } }
        public static Image Icon_cmdAddSliderFrontLanguagePicture { get { return PlaceholderIcon("cmdAddSliderFrontLanguagePicture"); } }
        public static Image Icon_cmdAdministration { get { return PlaceholderIcon("cmdAdministration"); } }
        public static Image Icon_cmdBackupCollection { get { return PlaceholderIcon("cmdBackupCollection"); } }
        public static Image Icon_cmdBackupDatabase { get { return PlaceholderIcon("cmdBackupDatabase"); } }
        /// <summary>
        /// Change commands use one key per thing changed, including each button state and each
        /// Language variant. For example, cmdChangeButtonPressedPicture and
        /// cmdChangeButtonPressedLanguagePicture are two distinct bitmaps.
        /// </summary>
        public static Image Icon_cmdChangeAnimation { get { return PlaceholderIcon("cmdChangeAnimation"); } }
        public static Image Icon_cmdChangeBackground { get { return PlaceholderIcon("cmdChangeBackground"); } }
        public static Image Icon_cmdChangeBatteryPromo { get { return PlaceholderIcon("cmdChangeBatteryPromo"); } }
        public static Image Icon_cmdChangeBatteryPromoPicture { get { return PlaceholderIcon("cmdChangeBatteryPromoPicture"); } }
        public static Image Icon_cmdChangeBrand { get { return PlaceholderIcon("cmdChangeBrand"); } }
        public static Image Icon_cmdChangeButton { get { return PlaceholderIcon("cmdChangeButton"); } }
        public static Image Icon_cmdChangeButtonPressedLanguagePicture { get { return PlaceholderIcon("cmdChangeButtonPressedLanguagePicture"); } }
        public static Image Icon_cmdChangeButtonPressedPicture { get { return PlaceholderIcon("cmdChangeButtonPressedPicture"); } }
        public static Image Icon_cmdChangeButtonReleasedLanguagePicture { get { return PlaceholderIcon("cmdChangeButtonReleasedLanguagePicture"); } }
        public static Image Icon_cmdChangeButtonReleasedPicture { get { return PlaceholderIcon("cmdChangeButtonReleasedPicture"); } }
        public static Image Icon_cmdChangeCategory { get { return PlaceholderIcon("cmdChangeCategory"); } }
        public static Image Icon_cmdChangeLanguage { get { return PlaceholderIcon("cmdChangeLanguage"); } }
        public static Image Icon_cmdChangeLanguageBackground { get { return PlaceholderIcon("cmdChangeLanguageBackground"); } }
        public static Image Icon_cmdChangeLanguagePicture { get { return PlaceholderIcon("cmdChangeLanguagePicture"); } }
        public static Image Icon_cmdChangeLog { get { return PlaceholderIcon("cmdChangeLog"); } }
        public static Image Icon_cmdChangePicture { get { return PlaceholderIcon("cmdChangePicture"); } }
        public static Image Icon_cmdChangeProgressbarBackLanguagePicture { get { return PlaceholderIcon("cmdChangeProgressbarBackLanguagePicture"); } }
        public static Image Icon_cmdChangeProgressbarBackPicture { get { return PlaceholderIcon("cmdChangeProgressbarBackPicture"); } }
        public static Image Icon_cmdChangeProgressbarFrontLanguagePicture { get { return PlaceholderIcon("cmdChangeProgressbarFrontLanguagePicture"); } }
        public static Image Icon_cmdChangeProgressbarFrontPicture { get { return PlaceholderIcon("cmdChangeProgressbarFrontPicture"); } }
        /// <summary>
        /// The Disabled, Dispensing and Enabled selection pictures are placeholders, while the
        /// plain cmdChangeSelectionPicture just after them reads a resource. Real and blank icons
        /// therefore sit side by side within one group of related commands.
        /// </summary>
        public static Image Icon_cmdChangeSelectionDisabledPicture { get { return PlaceholderIcon("cmdChangeSelectionDisabledPicture"); } }
        public static Image Icon_cmdChangeSelectionDispensingPicture { get { return PlaceholderIcon("cmdChangeSelectionDispensingPicture"); } }
        public static Image Icon_cmdChangeSelectionEnabledPicture { get { return PlaceholderIcon("cmdChangeSelectionEnabledPicture"); } }
        /// <summary>
        /// Resource-backed: the getter reads Properties.Resources.cmdChangeSelectionPicture and
        /// never touches the placeholder cache. The resource member has the same name the
        /// placeholder getters use as a key, so the two forms of a getter differ only in their
        /// body.
        /// </summary>
        public static Image Icon_cmdChangeSelectionPicture { get { return Properties.Resources.cmdChangeSelectionPicture; } }
        public static Image Icon_cmdChangeSliderBackLanguagePicture { get { return PlaceholderIcon("cmdChangeSliderBackLanguagePicture"); } }
        public static Image Icon_cmdChangeSliderBackPicture { get { return PlaceholderIcon("cmdChangeSliderBackPicture"); } }
        public static Image Icon_cmdChangeSliderCursorLanguagePicture { get { return PlaceholderIcon("cmdChangeSliderCursorLanguagePicture"); } }
        public static Image Icon_cmdChangeSliderCursorPicture { get { return PlaceholderIcon("cmdChangeSliderCursorPicture"); } }
        public static Image Icon_cmdChangeSliderFrontLanguagePicture { get { return PlaceholderIcon("cmdChangeSliderFrontLanguagePicture"); } }
        public static Image Icon_cmdChangeSliderFrontPicture { get { return PlaceholderIcon("cmdChangeSliderFrontPicture"); } }
        public static Image Icon_cmdChangeTriad { get { return PlaceholderIcon("cmdChangeTriad"); } }
        public static Image Icon_cmdCheckFolder { get { return PlaceholderIcon("cmdCheckFolder"); } }
        public static Image Icon_cmdCheckMMI { get { return PlaceholderIcon("cmdCheckMMI"); } }
        public static Image Icon_cmdChooseMessagesLanguages { get { return PlaceholderIcon("cmdChooseMessagesLanguages"); } }
        public static Image Icon_cmdCleanFolder { get { return PlaceholderIcon("cmdCleanFolder"); } }
        public static Image Icon_cmdClose { get { return PlaceholderIcon("cmdClose"); } }
        public static Image Icon_cmdCopy { get { return PlaceholderIcon("cmdCopy"); } }
        public static Image Icon_cmdCut { get { return PlaceholderIcon("cmdCut"); } }
        public static Image Icon_cmdDuplicate { get { return PlaceholderIcon("cmdDuplicate"); } }
        public static Image Icon_cmdEdit { get { return PlaceholderIcon("cmdEdit"); } }
        public static Image Icon_cmdEditCategory { get { return PlaceholderIcon("cmdEditCategory"); } }
        public static Image Icon_cmdEditCategoryTemplate { get { return PlaceholderIcon("cmdEditCategoryTemplate"); } }
        public static Image Icon_cmdEditDescription { get { return PlaceholderIcon("cmdEditDescription"); } }
        public static Image Icon_cmdEditFont { get { return PlaceholderIcon("cmdEditFont"); } }
        public static Image Icon_cmdEditMessage { get { return PlaceholderIcon("cmdEditMessage"); } }
        public static Image Icon_cmdEditPosition { get { return PlaceholderIcon("cmdEditPosition"); } }
        public static Image Icon_cmdEditProduct { get { return PlaceholderIcon("cmdEditProduct"); } }
        public static Image Icon_cmdEditProductTemplate { get { return PlaceholderIcon("cmdEditProductTemplate"); } }
        public static Image Icon_cmdEditPromotion { get { return PlaceholderIcon("cmdEditPromotion"); } }
        public static Image Icon_cmdEditPromotionTemplate { get { return PlaceholderIcon("cmdEditPromotionTemplate"); } }
        public static Image Icon_cmdEditTimeband { get { return PlaceholderIcon("cmdEditTimeband"); } }
        public static Image Icon_cmdExit { get { return PlaceholderIcon("cmdExit"); } }
        public static Image Icon_cmdExport { get { return PlaceholderIcon("cmdExport"); } }
        public static Image Icon_cmdExportMessages { get { return PlaceholderIcon("cmdExportMessages"); } }
        /// <summary>
        /// The cmdExternal group has its own keys, separate from the plain commands with similar
        /// names such as cmdPack and cmdUnpack. Those plain commands therefore get bitmaps of their
        /// own.
        /// </summary>
        public static Image Icon_cmdExternalMenuDirectivesPreparation { get { return PlaceholderIcon("cmdExternalMenuDirectivesPreparation"); } }
        public static Image Icon_cmdExternalMenuFlowchart { get { return PlaceholderIcon("cmdExternalMenuFlowchart"); } }
        public static Image Icon_cmdExternalMenuStringPreparation { get { return PlaceholderIcon("cmdExternalMenuStringPreparation"); } }
        public static Image Icon_cmdExternalMessagesXmlPreparation { get { return PlaceholderIcon("cmdExternalMessagesXmlPreparation"); } }
        public static Image Icon_cmdExternalPackageLogicCheck { get { return PlaceholderIcon("cmdExternalPackageLogicCheck"); } }
        public static Image Icon_cmdExternalPackagePack { get { return PlaceholderIcon("cmdExternalPackagePack"); } }
        public static Image Icon_cmdExternalPackageSyntaxCheck { get { return PlaceholderIcon("cmdExternalPackageSyntaxCheck"); } }
        public static Image Icon_cmdExternalPackageUnpack { get { return PlaceholderIcon("cmdExternalPackageUnpack"); } }
        public static Image Icon_cmdExternalStringFilesPreparation { get { return PlaceholderIcon("cmdExternalStringFilesPreparation"); } }
        public static Image Icon_cmdExternalStringPreparation { get { return PlaceholderIcon("cmdExternalStringPreparation"); } }
        /// <summary>
        /// Fold all and unfold all are two keys. Like the toggle pairs, as placeholders they look
        /// the same.
        /// </summary>
        public static Image Icon_cmdFoldAll { get { return PlaceholderIcon("cmdFoldAll"); } }
        public static Image Icon_cmdIO { get { return PlaceholderIcon("cmdIO"); } }
        public static Image Icon_cmdImport { get { return PlaceholderIcon("cmdImport"); } }
        public static Image Icon_cmdImportMessages { get { return PlaceholderIcon("cmdImportMessages"); } }
        public static Image Icon_cmdLanguage { get { return PlaceholderIcon("cmdLanguage"); } }
        public static Image Icon_cmdLogicalChecks { get { return PlaceholderIcon("cmdLogicalChecks"); } }
        public static Image Icon_cmdMachineCompatibility { get { return PlaceholderIcon("cmdMachineCompatibility"); } }
        public static Image Icon_cmdOpenDatabase { get { return PlaceholderIcon("cmdOpenDatabase"); } }
        public static Image Icon_cmdOpenDatabaseGT { get { return PlaceholderIcon("cmdOpenDatabaseGT"); } }
        public static Image Icon_cmdOpenMMI { get { return PlaceholderIcon("cmdOpenMMI"); } }
        public static Image Icon_cmdOpenPlanogram { get { return PlaceholderIcon("cmdOpenPlanogram"); } }
        public static Image Icon_cmdOpenPlaylist { get { return PlaceholderIcon("cmdOpenPlaylist"); } }
        public static Image Icon_cmdOpenSetup { get { return PlaceholderIcon("cmdOpenSetup"); } }
        public static Image Icon_cmdOptions { get { return PlaceholderIcon("cmdOptions"); } }
        public static Image Icon_cmdPack { get { return PlaceholderIcon("cmdPack"); } }
        public static Image Icon_cmdPaste { get { return PlaceholderIcon("cmdPaste"); } }
        /// <summary>
        /// The playlist commands use the prefix cmdPlaylist_ and the step commands below use
        /// cmdPlaylistStep_. The key keeps that underscore, so an icon name must match it exactly.
        /// </summary>
        public static Image Icon_cmdPlaylist_AddLanguageStep { get { return PlaceholderIcon("cmdPlaylist_AddLanguageStep"); } }
        public static Image Icon_cmdPlaylist_AddStep { get { return PlaceholderIcon("cmdPlaylist_AddStep"); } }
        public static Image Icon_cmdPlaylist_Clear { get { return PlaceholderIcon("cmdPlaylist_Clear"); } }
        public static Image Icon_cmdPlaylist_Play { get { return PlaceholderIcon("cmdPlaylist_Play"); } }
        public static Image Icon_cmdPlaylist_SendAll { get { return PlaceholderIcon("cmdPlaylist_SendAll"); } }
        public static Image Icon_cmdPlaylist_SendDirect { get { return PlaceholderIcon("cmdPlaylist_SendDirect"); } }
        public static Image Icon_cmdPlaylist_SendDisabled { get { return PlaceholderIcon("cmdPlaylist_SendDisabled"); } }
        public static Image Icon_cmdPlaylist_SendEdited { get { return PlaceholderIcon("cmdPlaylist_SendEdited"); } }
        public static Image Icon_cmdPlaylist_SendRotation { get { return PlaceholderIcon("cmdPlaylist_SendRotation"); } }
        public static Image Icon_cmdPlaylist_SendStandby { get { return PlaceholderIcon("cmdPlaylist_SendStandby"); } }
        public static Image Icon_cmdPlaylist_SetLanguage { get { return PlaceholderIcon("cmdPlaylist_SetLanguage"); } }
        public static Image Icon_cmdPlaylist_Stop { get { return PlaceholderIcon("cmdPlaylist_Stop"); } }
        public static Image Icon_cmdPlaylistStep_Change { get { return PlaceholderIcon("cmdPlaylistStep_Change"); } }
        public static Image Icon_cmdPlaylistStep_MoveDown { get { return PlaceholderIcon("cmdPlaylistStep_MoveDown"); } }
        public static Image Icon_cmdPlaylistStep_MoveUp { get { return PlaceholderIcon("cmdPlaylistStep_MoveUp"); } }
        public static Image Icon_cmdPlaylistStep_Remove { get { return PlaceholderIcon("cmdPlaylistStep_Remove"); } }
        public static Image Icon_cmdPrintScreen { get { return PlaceholderIcon("cmdPrintScreen"); } }
        public static Image Icon_cmdReSort { get { return PlaceholderIcon("cmdReSort"); } }
        public static Image Icon_cmdRefreshScreen { get { return PlaceholderIcon("cmdRefreshScreen"); } }
        /// <summary>
        /// Resource-backed: cmdRegistration is read from Properties.Resources on every access and
        /// is not cached here.
        /// </summary>
        public static Image Icon_cmdRegistration { get { return Properties.Resources.cmdRegistration; } }
        /// <summary>
        /// The placeholder pattern resumes here and runs through the rest of the Remove commands,
        /// which mirror the Add language picture commands above slot for slot.
        /// </summary>
        public static Image Icon_cmdReloadDefaultDockConfig { get { return PlaceholderIcon("cmdReloadDefaultDockConfig"); } }
        public static Image Icon_cmdRemove { get { return PlaceholderIcon("cmdRemove"); } }
        public static Image Icon_cmdRemoveButtonPressedLanguagePicture { get { return PlaceholderIcon("cmdRemoveButtonPressedLanguagePicture"); } }
        public static Image Icon_cmdRemoveButtonReleasedLanguagePicture { get { return PlaceholderIcon("cmdRemoveButtonReleasedLanguagePicture"); } }
        public static Image Icon_cmdRemoveCategory { get { return PlaceholderIcon("cmdRemoveCategory"); } }
        public static Image Icon_cmdRemoveLanguageBackground { get { return PlaceholderIcon("cmdRemoveLanguageBackground"); } }
        public static Image Icon_cmdRemoveLanguagePicture { get { return PlaceholderIcon("cmdRemoveLanguagePicture"); } }
        public static Image Icon_cmdRemoveProduct { get { return PlaceholderIcon("cmdRemoveProduct"); } }
        public static Image Icon_cmdRemoveProgressbarBackLanguagePicture { get { return PlaceholderIcon("cmdRemoveProgressbarBackLanguagePicture"); } }
        public static Image Icon_cmdRemoveProgressbarFrontLanguagePicture { get { return PlaceholderIcon("cmdRemoveProgressbarFrontLanguagePicture"); } }
        public static Image Icon_cmdRemovePromotion { get { return PlaceholderIcon("cmdRemovePromotion"); } }
        public static Image Icon_cmdRemoveSliderBackLanguagePicture { get { return PlaceholderIcon("cmdRemoveSliderBackLanguagePicture"); } }
        public static Image Icon_cmdRemoveSliderCursorLanguagePicture { get { return PlaceholderIcon("cmdRemoveSliderCursorLanguagePicture"); } }
        public static Image Icon_cmdRemoveSliderFrontLanguagePicture { get { return PlaceholderIcon("cmdRemoveSliderFrontLanguagePicture"); } }
        public static Image Icon_cmdRename { get { return PlaceholderIcon("cmdRename"); } }
        public static Image Icon_cmdReportSetup { get { return PlaceholderIcon("cmdReportSetup"); } }
        public static Image Icon_cmdRestoreCollection { get { return PlaceholderIcon("cmdRestoreCollection"); } }
        public static Image Icon_cmdRestoreDatabase { get { return PlaceholderIcon("cmdRestoreDatabase"); } }
        public static Image Icon_cmdSave { get { return PlaceholderIcon("cmdSave"); } }
        public static Image Icon_cmdSaveAs { get { return PlaceholderIcon("cmdSaveAs"); } }
        /// <summary>
        /// Send commands. The plural and singular forms, such as cmdSendCategory and
        /// cmdSendCategories, are separate keys and so separate bitmaps.
        /// </summary>
        public static Image Icon_cmdSendAllMessages { get { return PlaceholderIcon("cmdSendAllMessages"); } }
        public static Image Icon_cmdSendAllPictures { get { return PlaceholderIcon("cmdSendAllPictures"); } }
        public static Image Icon_cmdSendAllSelectionPictures { get { return PlaceholderIcon("cmdSendAllSelectionPictures"); } }
        public static Image Icon_cmdSendAnimation { get { return PlaceholderIcon("cmdSendAnimation"); } }
        public static Image Icon_cmdSendBackground { get { return PlaceholderIcon("cmdSendBackground"); } }
        public static Image Icon_cmdSendBatteryPromo { get { return PlaceholderIcon("cmdSendBatteryPromo"); } }
        public static Image Icon_cmdSendBatteryPromoPicture { get { return PlaceholderIcon("cmdSendBatteryPromoPicture"); } }
        public static Image Icon_cmdSendBrand { get { return PlaceholderIcon("cmdSendBrand"); } }
        public static Image Icon_cmdSendButtonPressedPicture { get { return PlaceholderIcon("cmdSendButtonPressedPicture"); } }
        public static Image Icon_cmdSendButtonReleasedPicture { get { return PlaceholderIcon("cmdSendButtonReleasedPicture"); } }
        public static Image Icon_cmdSendCategories { get { return PlaceholderIcon("cmdSendCategories"); } }
        public static Image Icon_cmdSendCategory { get { return PlaceholderIcon("cmdSendCategory"); } }
        public static Image Icon_cmdSendCategoryPictures { get { return PlaceholderIcon("cmdSendCategoryPictures"); } }
        public static Image Icon_cmdSendCategorySettings { get { return PlaceholderIcon("cmdSendCategorySettings"); } }
        public static Image Icon_cmdSendLanguage { get { return PlaceholderIcon("cmdSendLanguage"); } }
        public static Image Icon_cmdSendPicture { get { return PlaceholderIcon("cmdSendPicture"); } }
        public static Image Icon_cmdSendPlanograms { get { return PlaceholderIcon("cmdSendPlanograms"); } }
        public static Image Icon_cmdSendProductInfoPictures { get { return PlaceholderIcon("cmdSendProductInfoPictures"); } }
        public static Image Icon_cmdSendProductSelectionPictures { get { return PlaceholderIcon("cmdSendProductSelectionPictures"); } }
        public static Image Icon_cmdSendProductSettings { get { return PlaceholderIcon("cmdSendProductSettings"); } }
        public static Image Icon_cmdSendProducts { get { return PlaceholderIcon("cmdSendProducts"); } }
        public static Image Icon_cmdSendProgressbarBackPicture { get { return PlaceholderIcon("cmdSendProgressbarBackPicture"); } }
        public static Image Icon_cmdSendProgressbarFrontPicture { get { return PlaceholderIcon("cmdSendProgressbarFrontPicture"); } }
        public static Image Icon_cmdSendPromotionPictures { get { return PlaceholderIcon("cmdSendPromotionPictures"); } }
        public static Image Icon_cmdSendPromotionSettings { get { return PlaceholderIcon("cmdSendPromotionSettings"); } }
        public static Image Icon_cmdSendPromotions { get { return PlaceholderIcon("cmdSendPromotions"); } }
        public static Image Icon_cmdSendRssSettings { get { return PlaceholderIcon("cmdSendRssSettings"); } }
        public static Image Icon_cmdSendSelectionDisabledPicture { get { return PlaceholderIcon("cmdSendSelectionDisabledPicture"); } }
        public static Image Icon_cmdSendSelectionDispensingPicture { get { return PlaceholderIcon("cmdSendSelectionDispensingPicture"); } }
        public static Image Icon_cmdSendSelectionEnabledPicture { get { return PlaceholderIcon("cmdSendSelectionEnabledPicture"); } }
        /// <summary>
        /// Resource-backed, like cmdChangeSelectionPicture. The Disabled, Dispensing and Enabled
        /// send commands next to it are placeholders.
        /// </summary>
        public static Image Icon_cmdSendSelectionPicture { get { return Properties.Resources.cmdSendSelectionPicture; } }
        public static Image Icon_cmdSendSelectionSettings { get { return PlaceholderIcon("cmdSendSelectionSettings"); } }
        public static Image Icon_cmdSendSliderBackPicture { get { return PlaceholderIcon("cmdSendSliderBackPicture"); } }
        public static Image Icon_cmdSendSliderCursorPicture { get { return PlaceholderIcon("cmdSendSliderCursorPicture"); } }
        public static Image Icon_cmdSendSliderFrontPicture { get { return PlaceholderIcon("cmdSendSliderFrontPicture"); } }
        public static Image Icon_cmdSendTriad { get { return PlaceholderIcon("cmdSendTriad"); } }
        /// <summary>
        /// Resource-backed. The cmdShowVersioningHelp property just below it is a placeholder, so
        /// the two help commands get a real icon and a blank one.
        /// </summary>
        public static Image Icon_cmdShowHelp { get { return Properties.Resources.cmdShowHelp; } }
        public static Image Icon_cmdShowScpSettings { get { return PlaceholderIcon("cmdShowScpSettings"); } }
        public static Image Icon_cmdShowVersioningHelp { get { return PlaceholderIcon("cmdShowVersioningHelp"); } }
        public static Image Icon_cmdSort { get { return PlaceholderIcon("cmdSort"); } }
        public static Image Icon_cmdSync { get { return PlaceholderIcon("cmdSync"); } }
        public static Image Icon_cmdSyncDatabase { get { return PlaceholderIcon("cmdSyncDatabase"); } }
        public static Image Icon_cmdSyncDbSettings { get { return PlaceholderIcon("cmdSyncDbSettings"); } }
        public static Image Icon_cmdSystemCompatibility { get { return PlaceholderIcon("cmdSystemCompatibility"); } }
        public static Image Icon_cmdTestFileSend { get { return PlaceholderIcon("cmdTestFileSend"); } }
        public static Image Icon_cmdUnfoldAll { get { return PlaceholderIcon("cmdUnfoldAll"); } }
        public static Image Icon_cmdUnpack { get { return PlaceholderIcon("cmdUnpack"); } }
        public static Image Icon_cmdUpdateDb { get { return PlaceholderIcon("cmdUpdateDb"); } }
        public static Image Icon_cmdUpdateGT { get { return PlaceholderIcon("cmdUpdateGT"); } }
        public static Image Icon_cmdUploadDb { get { return PlaceholderIcon("cmdUploadDb"); } }
        public static Image Icon_cmdVisualizationLanguage { get { return PlaceholderIcon("cmdVisualizationLanguage"); } }
        /// <summary>
        /// Tree node icons, all placeholders, with keys carrying the node prefix.
        /// </summary>
        public static Image Icon_nodeDatabase { get { return PlaceholderIcon("nodeDatabase"); } }
        public static Image Icon_nodeMMI { get { return PlaceholderIcon("nodeMMI"); } }
        public static Image Icon_nodePlanogram { get { return PlaceholderIcon("nodePlanogram"); } }
        public static Image Icon_nodePlaylist { get { return PlaceholderIcon("nodePlaylist"); } }
        public static Image Icon_nodeSetup { get { return PlaceholderIcon("nodeSetup"); } }
        /// <summary>
        /// Screen object icons, the set that GetSelectedObjectImage chooses from through its
        /// switch. The choice is made by the explicit cases there, not by matching these key
        /// strings against object type names.
        /// </summary>
        public static Image Icon_objAnimationBox { get { return Properties.Resources.objAnimationBox; } }
        public static Image Icon_objBackground { get { return Properties.Resources.objBackground; } }
        public static Image Icon_objButton { get { return Properties.Resources.objButton; } }
        public static Image Icon_objDateTime { get { return Properties.Resources.objDateTime; } }
        /// <summary>
        /// Placeholder, like objProgressbar and objSelection below. As a result,
        /// GetSelectedObjectImage hands out a blank icon for input boxes, progress bars and
        /// selection buttons.
        /// </summary>
        public static Image Icon_objInputBox { get { return PlaceholderIcon("objInputBox"); } }
        /// <summary>
        /// Shared by both the Label and the LabelChar cases of GetSelectedObjectImage.
        /// </summary>
        public static Image Icon_objLabel { get { return Properties.Resources.objLabel; } }
        public static Image Icon_objPictureBox { get { return Properties.Resources.objPictureBox; } }
        public static Image Icon_objProgressbar { get { return PlaceholderIcon("objProgressbar"); } }
        public static Image Icon_objSelection { get { return PlaceholderIcon("objSelection"); } }
        /// <summary>
        /// Resource-backed, like the other object icons except the three placeholders.
        /// </summary>
        public static Image Icon_objSlider { get { return Properties.Resources.objSlider; } }
    }
}
