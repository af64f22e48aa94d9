/*
 * Builds the review tree for an unpacked package: one ReviewPackage holding numbered ReviewGroup
 * objects, each with a list of ReviewFile entries. Each entry records where a file sits in the
 * repository, in the unpacked folder and on the Linux target, along with the flash, SD, HDD and
 * USB paths. LoadPackageReview walks a fixed sequence of group kinds, and the caller's flags and
 * lists decide which kinds are built and which files they get. A group joins the package only once
 * it holds at least one file, and its number comes from the group count when it is created, so
 * added groups are numbered 1, 2, 3 without gaps. Any exception stops the walk and becomes the
 * return code, and the out package keeps the groups already added.
 */
using System;
using System.Text;
using System.Collections.Generic;
using GigaTouch;
using System.Windows.Forms;
using VallaNexEnums;
using VallaNex;

namespace GigaTouch.Package
{
    public partial class Package
    {
        // Load package for review
        public static GigaTouchGlobal.RetCodes LoadPackageReview(
            string pUnpackedPath,
            string pRepositoryPath,
            string pName,
            bool pMMI,
            bool pPlaylist,
            bool pDatabase,
            bool pPlanogram,
            string pStateMachineName,
            List<string> pFontFileNames,
            XmlConversion.XmlCommon_Pictures pGlobalPictures,
            XmlConversion.XmlCommon_Animations pGlobalAnimations,
            bool pHasSelections,
            List<string> pSelectionPictureFileNames,
            List<int> pSelectionPictureIds,
            bool pUseRssSettings,
            GigaTouchGlobal.PlaylistManagementMode pPlaylistManagementMode,
            bool pHasBrandOrCategoriesOrBatteryPromo,
            bool pHasPlaylists,
            string pStandbyPlaylistPath,
            List<string> pStandbyPlaylistFileNames,
            List<int> pStandbyPlaylistIds,
            string pDisabledPlaylistPath,
            List<string> pDisabledPlaylistFileNames,
            List<int> pDisabledPlaylistIds,
            string pRotationPlaylistPath,
            List<string> pRotationPlaylistFileNames,
            List<int> pRotationPlaylistIds,
            string pDirectPlaylistPath,
            List<string> pDirectPlaylistFileNames,
            List<int> pDirectPlaylistIds,
            List<string> pMMIInfoFiles,
            List<string> pSMTPSettings,
            List<string> pLibraryFileNames,
            List<int> pLibraryIds,
            List<string> pLanguagesInfoFiles,
            List<string> pLanguagesArchiveFiles,
            List<string> pPlaylistSettingsFiles,
            List<string> pDatabaseInfoFiles,
            bool pHasProducts,
            XmlConversion.XmlCommon_Pictures pProductInfoPictures,
            XmlConversion.XmlCommon_Pictures pProductSelectionPictures,
            List<string> pProductSettingsFiles,
            bool pHasCategories,
            XmlConversion.XmlCommon_Pictures pCategoryPictures,
            List<string> pCategorySettingsFiles,
            bool pHasPromotions,
            XmlConversion.XmlCommon_Pictures pPromotionPictures,
            List<string> pPromotionSettingsFiles,
            bool pHasPlanograms,
            List<string> pPlanogramFiles,
            string pFlashPath,
            string pSDPath,
            string pHddPath,
            string pUsbPath,
            out ReviewPanel.ReviewPackage pReviewPackage)
        {
            // Stays Ok unless the catch block runs. Files or groups that end up empty are not
            // errors; they are just left out of the package.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            string rSourceFile;
            string rSourcePath;
            string rDPath;
            // These working variables are reused by every group section. Each section reassigns
            // rType, rReviewGroup and the three path strings before building its files, so none of
            // them carries meaning from one section to the next.
            ReviewPanel.ReviewGroup rReviewGroup = null;
            ReviewPanel.ReviewFile rReviewFile;
            // rType is set at the start of each section and passed to both the group and each of
            // its files, so a group and its files always share the same ReviewGroupType.
            ReviewPanel.ReviewManager.ReviewGroupType rType = ReviewPanel.ReviewManager.ReviewGroupType.Unknown;

            // Assigned before the try so the out parameter has a value even if the package
            // constructor itself throws. After the package exists, a later exception leaves it
            // non-null and partly filled.
            pReviewPackage = null;
            try
            {
                // These three strings describe the package's Settings folder and are shared by
                // every section that lists settings XML files. Local and unpacked are built from
                // pUnpackedPath with the same expression, so they hold the same text. The Linux
                // form is derived from the local one.
                string rSourcePath_Local_1;
                string rSourcePath_Unpacked_1;
                string rSourcePath_Linux_1;

                // Package destination path on local machine
                rSourcePath_Local_1 = pUnpackedPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.Settings;
                // Package destination path on unpacked machine
                rSourcePath_Unpacked_1 = pUnpackedPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.Settings;
                // Package destination path on Linux
                rSourcePath_Linux_1 = GigaTouch.GTGlobal.PathManager.GetLinuxDestination(rSourcePath_Local_1);

                // Create package
                pReviewPackage = new GigaTouch.ReviewPanel.ReviewPackage(pRepositoryPath, pUnpackedPath, pName, null);

                // Fonts
                rType = ReviewPanel.ReviewManager.ReviewGroupType.Fonts;
                // The Fonts group is number 1 because the package starts empty (Count 0, plus 1).
                // Its constructor takes two module subtypes, UserInterfaceStructure and
                // FontsArchive, while most later groups pass a single subtype.
                rReviewGroup = new ReviewPanel.ReviewGroup(pReviewPackage.Groups.Count + 1, rType, new List<MMIModuleSubtype> { MMIModuleSubtype.UserInterfaceStructure, MMIModuleSubtype.FontsArchive }, pMMI, new ReviewPanel.ReviewFiles());

                // Settings files in every group take their three paths from the shared Settings
                // strings built above. Only the file name and display name change from file to
                // file.
                rSourceFile = rSourcePath_Local_1;
                rSourcePath = rSourcePath_Unpacked_1;
                rDPath = rSourcePath_Linux_1;
                // Files.Count + 1 is evaluated twice before Add, so the id and the display suffix
                // always match. For the first file both are 1: a super user sees the state machine
                // name, and anyone else sees the localized "Setting" text followed by "_1".
                rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, pStateMachineName, Program.SuperUser ? pStateMachineName : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath);
                rReviewGroup.Files.Add(rReviewFile);

                // Second fixed entry, so id and suffix are both 2. Global.xml appears as its own
                // ReviewFile in many later groups as well (Messages, selection settings, RSS,
                // legacy playlists, brand promo). Each group holds its own entry for it.
                rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, "Global.xml", Program.SuperUser ? "Global.xml" : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath);
                rReviewGroup.Files.Add(rReviewFile);

                // A null font list just skips the font files. The group still holds the two
                // settings entries above.
                if (pFontFileNames != null)
                {
                    // Font files are read from the SimpleFonts folder under the unpacked path.
                    // Both source strings use that folder, so unlike pictures and playlists,
                    // nothing here points at the repository.
                    rSourceFile = pUnpackedPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.SimpleFonts;
                    rSourcePath = pUnpackedPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.SimpleFonts;
                    // The target folder for fonts is a fixed literal and does not go through
                    // GetLinuxDestination, so it ignores how other destinations are mapped.
                    rDPath = "/app/Trolltech/Qt-target-version/lib/fonts";
                    for (int ii = 0; ii < pFontFileNames.Count; ii++)
                    {
                        // Font entries use the longer constructor with an extra true after false.
                        // The id continues from the group count, but the non-super-user name uses
                        // the zero-based loop index. For example, the first font after two
                        // settings files gets id 3 and is named "FontFile0".
                        rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, true, rSourceFile, rSourcePath, rDPath, pFontFileNames[ii], Program.SuperUser ? pFontFileNames[ii] : "FontFile" + ii.ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath);
                        rReviewGroup.Files.Add(rReviewFile);
                    }
                }
                // With two fixed files already added, this check always passes for Fonts. The same
                // guard follows every group so that optional groups without files never reach the
                // package.
                if (rReviewGroup.Files.Count > 0)
                {
                    pReviewPackage.Groups.Add(rReviewGroup);
                }

                // Messages
                rType = ReviewPanel.ReviewManager.ReviewGroupType.Messages;
                // If Fonts was added, Messages gets number 2. A group that was created but not
                // added gives up its number, and the next created group gets the same Count + 1.
                rReviewGroup = new ReviewPanel.ReviewGroup(pReviewPackage.Groups.Count + 1, rType, MMIModuleSubtype.MessagesArchive, pMMI, new ReviewPanel.ReviewFiles());

                rSourceFile = rSourcePath_Local_1;
                rSourcePath = rSourcePath_Unpacked_1;
                rDPath = rSourcePath_Linux_1;
                // The Messages group always holds exactly these three settings files, with ids and
                // suffixes 1, 2 and 3 in this order: MessagesVM.xml, MessagesTS.xml, Global.xml.
                rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, "MessagesVM.xml", Program.SuperUser ? "MessagesVM.xml" : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath);
                rReviewGroup.Files.Add(rReviewFile);

                rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, "MessagesTS.xml", Program.SuperUser ? "MessagesTS.xml" : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath);
                rReviewGroup.Files.Add(rReviewFile);

                rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, "Global.xml", Program.SuperUser ? "Global.xml" : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath);
                rReviewGroup.Files.Add(rReviewFile);

                if (rReviewGroup.Files.Count > 0)
                {
                    pReviewPackage.Groups.Add(rReviewGroup);
                }

                // With a null picture set, no Pictures group is created and the number stays free
                // for the next group. For example, if only animations are present, Animations
                // becomes group 3 after Fonts and Messages.
                if (pGlobalPictures != null)
                {
                    // Pictures
                    rType = ReviewPanel.ReviewManager.ReviewGroupType.Pictures;
                    rReviewGroup = new ReviewPanel.ReviewGroup(pReviewPackage.Groups.Count + 1, rType, MMIModuleSubtype.PicturesArchive, pMMI, new ReviewPanel.ReviewFiles());
                    // The files come entirely from AddPictures, which takes only the picture
                    // collection here. If it adds nothing, the group is dropped by the check
                    // below.
                    rReviewGroup.AddPictures(pGlobalPictures);
                    if (rReviewGroup.Files.Count > 0)
                    {
                        pReviewPackage.Groups.Add(rReviewGroup);
                    }
                }

                if (pGlobalAnimations != null)
                {
                    // Animations
                    rType = ReviewPanel.ReviewManager.ReviewGroupType.Animations;
                    rReviewGroup = new ReviewPanel.ReviewGroup(pReviewPackage.Groups.Count + 1, rType, MMIModuleSubtype.AnimationsArchive, pMMI, new ReviewPanel.ReviewFiles());
                    // Same pattern as Pictures, using AddAnimations and the AnimationsArchive
                    // subtype. The group is kept only when that call produced at least one file.
                    rReviewGroup.AddAnimations(pGlobalAnimations);
                    if (rReviewGroup.Files.Count > 0)
                    {
                        pReviewPackage.Groups.Add(rReviewGroup);
                    }
                }

                // All three conditions must hold. pHasSelections alone is not enough for this
                // group, though it is enough for the selection settings group that follows.
                if (pHasSelections && pSelectionPictureFileNames != null && pSelectionPictureIds != null)
                {
                    // Selections
                    rType = ReviewPanel.ReviewManager.ReviewGroupType.SelectionPictures;
                    rReviewGroup = new ReviewPanel.ReviewGroup(pReviewPackage.Groups.Count + 1, rType, MMIModuleSubtype.SelectionsArchive, pMMI, new ReviewPanel.ReviewFiles());

                    // The source file is under the repository path and the source path under the
                    // unpacked path, both in the SelectionPictures folder. The Linux destination
                    // is derived from the repository-based string.
                    rSourceFile = pRepositoryPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.SelectionPictures;
                    rSourcePath = pUnpackedPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.SelectionPictures;
                    rDPath = GigaTouch.GTGlobal.PathManager.GetLinuxDestination(rSourceFile);

                    // The loop stops at the shorter of the two lists. With 5 names and 3 ids, only
                    // the first 3 names become files, and the remaining names are ignored.
                    for (int ii = 0; ii < pSelectionPictureFileNames.Count && ii < pSelectionPictureIds.Count; ii++)
                    {
                        // Unlike settings files, the id comes from the caller's id list rather
                        // than the group count, and the second argument is true. The raw file name
                        // is used as the display name even for non-super users.
                        rReviewGroup.Files.Add(new ReviewPanel.ReviewFile(pSelectionPictureIds[ii], true, rSourceFile, rSourcePath, rDPath, pSelectionPictureFileNames[ii], pSelectionPictureFileNames[ii], rType, pFlashPath, pSDPath, pHddPath, pUsbPath));
                    }
                    if (rReviewGroup.Files.Count > 0)
                    {
                        pReviewPackage.Groups.Add(rReviewGroup);
                    }
                }

                if (pHasSelections)
                {
                    // Selection settings
                    rType = ReviewPanel.ReviewManager.ReviewGroupType.SelectionSettings;
                    // Runs whenever pHasSelections is true, even if the picture lists were null
                    // and the group above was skipped. Its module subtype is LayoutUIInfo.
                    rReviewGroup = new ReviewPanel.ReviewGroup(pReviewPackage.Groups.Count + 1, rType, MMIModuleSubtype.LayoutUIInfo, pMMI, new ReviewPanel.ReviewFiles());

                    rSourceFile = rSourcePath_Local_1;
                    rSourcePath = rSourcePath_Unpacked_1;
                    rDPath = rSourcePath_Linux_1;
                    // Selections.xml, KeySelectionList.xml and Global.xml always form this group,
                    // with ids 1 to 3, so it is always added once pHasSelections is set.
                    rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, "Selections.xml", Program.SuperUser ? "Selections.xml" : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath);
                    rReviewGroup.Files.Add(rReviewFile);

                    rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, "KeySelectionList.xml", Program.SuperUser ? "KeySelectionList.xml" : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath);
                    rReviewGroup.Files.Add(rReviewFile);

                    rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, "Global.xml", Program.SuperUser ? "Global.xml" : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath);
                    rReviewGroup.Files.Add(rReviewFile);

                    if (rReviewGroup.Files.Count > 0)
                    {
                        pReviewPackage.Groups.Add(rReviewGroup);
                    }
                }

                if (pUseRssSettings)
                {
                    rType = ReviewPanel.ReviewManager.ReviewGroupType.Rss;
                    // RSS has no files of its own here. Its only entry is Global.xml under
                    // UserInterfaceStructure, so the group always holds one file when
                    // pUseRssSettings is true.
                    rReviewGroup = new ReviewPanel.ReviewGroup(pReviewPackage.Groups.Count + 1, rType, MMIModuleSubtype.UserInterfaceStructure, pMMI, new ReviewPanel.ReviewFiles());

                    rSourceFile = rSourcePath_Local_1;
                    rSourcePath = rSourcePath_Unpacked_1;
                    rDPath = rSourcePath_Linux_1;
                    rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, "Global.xml", Program.SuperUser ? "Global.xml" : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath);
                    rReviewGroup.Files.Add(rReviewFile);
                    if (rReviewGroup.Files.Count > 0)
                    {
                        pReviewPackage.Groups.Add(rReviewGroup);
                    }
                }

                // Each of the four playlist kinds has its own null check on its name list and id
                // list. Any subset of them can appear, and they keep the order standby, disabled,
                // rotation, direct.
                if (pHasPlaylists)
                {
                    if (pStandbyPlaylistFileNames != null && pStandbyPlaylistIds != null)
                    {
                        // Standby playlists
                        rType = ReviewPanel.ReviewManager.ReviewGroupType.PlaylistStandby;

                        // Each playlist kind builds its group from a list of two subtypes and a
                        // list of two ints. Legacy mode starts the subtype list with UserInterfaceStructure, and
                        // other modes start it with PlaylistSettings. The int pairs are {1,1} or {0,0} for
                        // standby depending on mode, {0,1} for disabled, {0,2} for rotation and
                        // {0,3} for direct. Both lists have two entries in every case.
                        if (pPlaylistManagementMode == GigaTouchGlobal.PlaylistManagementMode.Legacy)
                        {
                            // Playlist groups pass pPlaylist as the flag argument where earlier
                            // groups pass pMMI. Each playlist group also takes the extra list of
                            // two ints.
                            rReviewGroup = new ReviewPanel.ReviewGroup(pReviewPackage.Groups.Count + 1, rType, new List<MMIModuleSubtype> { MMIModuleSubtype.UserInterfaceStructure, MMIModuleSubtype.PlaylistArchive }, new List<int> { 1, 1 }, pPlaylist, new ReviewPanel.ReviewFiles());
                        }
                        else
                        {
                            rReviewGroup = new ReviewPanel.ReviewGroup(pReviewPackage.Groups.Count + 1, rType, new List<MMIModuleSubtype> { MMIModuleSubtype.PlaylistSettings, MMIModuleSubtype.PlaylistArchive }, new List<int> { 0, 0 }, pPlaylist, new ReviewPanel.ReviewFiles());
                        }

                        // Every playlist group starts with one settings entry from the Settings
                        // folder before its playlist files, so it always has at least one file and
                        // is always added.
                        rSourceFile = rSourcePath_Local_1;
                        rSourcePath = rSourcePath_Unpacked_1;
                        rDPath = rSourcePath_Linux_1;
                        // The choice of first file follows the mode: Global.xml in Legacy mode,
                        // Playlists.xml otherwise. It gets id 1 and suffix 1, so the caller's
                        // playlist ids follow it.
                        if (pPlaylistManagementMode == GigaTouchGlobal.PlaylistManagementMode.Legacy)
                        {
                            rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, "Global.xml", Program.SuperUser ? "Global.xml" : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath); rReviewGroup.Files.Add(rReviewFile);
                        }
                        else
                        {
                            rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, "Playlists.xml", Program.SuperUser ? "Playlists.xml" : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath); rReviewGroup.Files.Add(rReviewFile);
                        }

                        // Playlist files are read from the repository and unpacked PlaylistStandby
                        // folders. Their destination is the caller's pStandbyPlaylistPath rather
                        // than a derived Linux path.
                        rSourceFile = pRepositoryPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.PlaylistStandby;
                        rSourcePath = pUnpackedPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.PlaylistStandby;
                        rDPath = pStandbyPlaylistPath;
                        // Only the standby path gets a leading slash when it lacks one: "data/pl"
                        // becomes "/data/pl", and "/data/pl" is left unchanged. A null
                        // pStandbyPlaylistPath throws here, which ends the whole build in the
                        // catch block.
                        if (!rDPath.StartsWith("/")) rDPath = '/' + rDPath;
                        // As with selection pictures, the shorter of the name and id lists limits
                        // how many playlist files are added.
                        for (int ii = 0; ii < pStandbyPlaylistFileNames.Count && ii < pStandbyPlaylistIds.Count; ii++)
                        {
                            // The name passed through SystemUtil.GetFileName_Ext is used for both
                            // the file name and the display name, whatever the SuperUser setting.
                            // The id comes from pStandbyPlaylistIds, not from the group count.
                            rReviewGroup.Files.Add(new ReviewPanel.ReviewFile(pStandbyPlaylistIds[ii], false, rSourceFile, rSourcePath, rDPath, SystemUtil.GetFileName_Ext(pStandbyPlaylistFileNames[ii]), SystemUtil.GetFileName_Ext(pStandbyPlaylistFileNames[ii]), rType, pFlashPath, pSDPath, pHddPath, pUsbPath));
                        }
                        if (rReviewGroup.Files.Count > 0)
                        {
                            pReviewPackage.Groups.Add(rReviewGroup);
                        }
                    }

                    if (pDisabledPlaylistFileNames != null && pDisabledPlaylistIds != null)
                    {
                        // Disabled playlists
                        rType = ReviewPanel.ReviewManager.ReviewGroupType.PlaylistDisabled;

                        if (pPlaylistManagementMode == GigaTouchGlobal.PlaylistManagementMode.Legacy)
                        {
                            // The disabled group uses the same int pair in both modes. Only the
                            // first subtype depends on the mode.
                            rReviewGroup = new ReviewPanel.ReviewGroup(pReviewPackage.Groups.Count + 1, rType, new List<MMIModuleSubtype> { MMIModuleSubtype.UserInterfaceStructure, MMIModuleSubtype.PlaylistArchive }, new List<int> { 0, 1 }, pPlaylist, new ReviewPanel.ReviewFiles());
                        }
                        else
                        {
                            rReviewGroup = new ReviewPanel.ReviewGroup(pReviewPackage.Groups.Count + 1, rType, new List<MMIModuleSubtype> { MMIModuleSubtype.PlaylistSettings, MMIModuleSubtype.PlaylistArchive }, new List<int> { 0, 1 }, pPlaylist, new ReviewPanel.ReviewFiles());
                        }

                        rSourceFile = rSourcePath_Local_1;
                        rSourcePath = rSourcePath_Unpacked_1;
                        rDPath = rSourcePath_Linux_1;
                        if (pPlaylistManagementMode == GigaTouchGlobal.PlaylistManagementMode.Legacy)
                        {
                            // Same mode rule as for standby: Legacy adds Global.xml first, and
                            // other modes add Playlists.xml.
                            rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, "Global.xml", Program.SuperUser ? "Global.xml" : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath); rReviewGroup.Files.Add(rReviewFile);
                        }
                        else
                        {
                            rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, "Playlists.xml", Program.SuperUser ? "Playlists.xml" : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath); rReviewGroup.Files.Add(rReviewFile);
                        }

                        // Disabled playlists use the PlaylistDisabled folders. Their destination
                        // is pDisabledPlaylistPath as given, with no leading slash added.
                        rSourceFile = pRepositoryPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.PlaylistDisabled;
                        rSourcePath = pUnpackedPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.PlaylistDisabled;
                        rDPath = pDisabledPlaylistPath;
                        for (int ii = 0; ii < pDisabledPlaylistFileNames.Count && ii < pDisabledPlaylistIds.Count; ii++)
                        {
                            // Ids come from pDisabledPlaylistIds, and names are taken through
                            // GetFileName_Ext for both name fields.
                            rReviewGroup.Files.Add(new ReviewPanel.ReviewFile(pDisabledPlaylistIds[ii], false, rSourceFile, rSourcePath, rDPath, SystemUtil.GetFileName_Ext(pDisabledPlaylistFileNames[ii]), SystemUtil.GetFileName_Ext(pDisabledPlaylistFileNames[ii]), rType, pFlashPath, pSDPath, pHddPath, pUsbPath));
                        }
                        if (rReviewGroup.Files.Count > 0)
                        {
                            pReviewPackage.Groups.Add(rReviewGroup);
                        }
                    }

                    if (pRotationPlaylistFileNames != null && pRotationPlaylistIds != null)
                    {
                        // Rotation playlists
                        rType = ReviewPanel.ReviewManager.ReviewGroupType.PlaylistRotation;

                        if (pPlaylistManagementMode == GigaTouchGlobal.PlaylistManagementMode.Legacy)
                        {
                            // Rotation follows the disabled layout, differing only in the group
                            // type, its int pair and the source folders.
                            rReviewGroup = new ReviewPanel.ReviewGroup(pReviewPackage.Groups.Count + 1, rType, new List<MMIModuleSubtype> { MMIModuleSubtype.UserInterfaceStructure, MMIModuleSubtype.PlaylistArchive }, new List<int> { 0, 2 }, pPlaylist, new ReviewPanel.ReviewFiles());
                        }
                        else
                        {
                            rReviewGroup = new ReviewPanel.ReviewGroup(pReviewPackage.Groups.Count + 1, rType, new List<MMIModuleSubtype> { MMIModuleSubtype.PlaylistSettings, MMIModuleSubtype.PlaylistArchive }, new List<int> { 0, 2 }, pPlaylist, new ReviewPanel.ReviewFiles());
                        }

                        rSourceFile = rSourcePath_Local_1;
                        rSourcePath = rSourcePath_Unpacked_1;
                        rDPath = rSourcePath_Linux_1;
                        if (pPlaylistManagementMode == GigaTouchGlobal.PlaylistManagementMode.Legacy)
                        {
                            rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, "Global.xml", Program.SuperUser ? "Global.xml" : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath); rReviewGroup.Files.Add(rReviewFile);
                        }
                        else
                        {
                            rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, "Playlists.xml", Program.SuperUser ? "Playlists.xml" : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath); rReviewGroup.Files.Add(rReviewFile);
                        }

                        // Rotation files come from the PlaylistRotation folders and go to
                        // pRotationPlaylistPath unchanged.
                        rSourceFile = pRepositoryPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.PlaylistRotation;
                        rSourcePath = pUnpackedPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.PlaylistRotation;
                        rDPath = pRotationPlaylistPath;
                        for (int ii = 0; ii < pRotationPlaylistFileNames.Count && ii < pRotationPlaylistIds.Count; ii++)
                        {
                            // One entry per index up to the shorter of the two rotation lists,
                            // with caller-supplied ids.
                            rReviewGroup.Files.Add(new ReviewPanel.ReviewFile(pRotationPlaylistIds[ii], false, rSourceFile, rSourcePath, rDPath, SystemUtil.GetFileName_Ext(pRotationPlaylistFileNames[ii]), SystemUtil.GetFileName_Ext(pRotationPlaylistFileNames[ii]), rType, pFlashPath, pSDPath, pHddPath, pUsbPath));
                        }
                        if (rReviewGroup.Files.Count > 0)
                        {
                            pReviewPackage.Groups.Add(rReviewGroup);
                        }
                    }

                    if (pDirectPlaylistFileNames != null && pDirectPlaylistIds != null)
                    {
                        // Direct playlists
                        rType = ReviewPanel.ReviewManager.ReviewGroupType.PlaylistDirect;

                        if (pPlaylistManagementMode == GigaTouchGlobal.PlaylistManagementMode.Legacy)
                        {
                            // Direct playlists repeat the same two-step layout: a mode-dependent
                            // settings file first, then the playlist files.
                            rReviewGroup = new ReviewPanel.ReviewGroup(pReviewPackage.Groups.Count + 1, rType, new List<MMIModuleSubtype> { MMIModuleSubtype.UserInterfaceStructure, MMIModuleSubtype.PlaylistArchive }, new List<int> { 0, 3 }, pPlaylist, new ReviewPanel.ReviewFiles());
                        }
                        else
                        {
                            rReviewGroup = new ReviewPanel.ReviewGroup(pReviewPackage.Groups.Count + 1, rType, new List<MMIModuleSubtype> { MMIModuleSubtype.PlaylistSettings, MMIModuleSubtype.PlaylistArchive }, new List<int> { 0, 3 }, pPlaylist, new ReviewPanel.ReviewFiles());
                        }

                        rSourceFile = rSourcePath_Local_1;
                        rSourcePath = rSourcePath_Unpacked_1;
                        rDPath = rSourcePath_Linux_1;
                        if (pPlaylistManagementMode == GigaTouchGlobal.PlaylistManagementMode.Legacy)
                        {
                            rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, "Global.xml", Program.SuperUser ? "Global.xml" : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath); rReviewGroup.Files.Add(rReviewFile);
                        }
                        else
                        {
                            rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, "Playlists.xml", Program.SuperUser ? "Playlists.xml" : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath); rReviewGroup.Files.Add(rReviewFile);
                        }

                        // The source folder for direct playlists depends on the mode. Legacy reads
                        // the PlaylistDirect folders, and any other mode reads the
                        // PlaylistRotation folders. The destination is pDirectPlaylistPath in both
                        // cases.
                        if (pPlaylistManagementMode == GigaTouchGlobal.PlaylistManagementMode.Legacy)
                        {
                            rSourceFile = pRepositoryPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.PlaylistDirect;
                            rSourcePath = pUnpackedPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.PlaylistDirect;
                        }
                        else
                        {
                            rSourceFile = pRepositoryPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.PlaylistRotation;
                            rSourcePath = pUnpackedPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.PlaylistRotation;
                        }
                        rDPath = pDirectPlaylistPath;
                        // With the shared rotation folder in non-Legacy mode, direct entries
                        // differ from rotation entries only by their ids, names, group type and
                        // destination.
                        for (int ii = 0; ii < pDirectPlaylistFileNames.Count && ii < pDirectPlaylistIds.Count; ii++)
                        {
                            rReviewGroup.Files.Add(new ReviewPanel.ReviewFile(pDirectPlaylistIds[ii], false, rSourceFile, rSourcePath, rDPath, SystemUtil.GetFileName_Ext(pDirectPlaylistFileNames[ii]), SystemUtil.GetFileName_Ext(pDirectPlaylistFileNames[ii]), rType, pFlashPath, pSDPath, pHddPath, pUsbPath));
                        }
                        if (rReviewGroup.Files.Count > 0)
                        {
                            pReviewPackage.Groups.Add(rReviewGroup);
                        }
                    }
                }

                // StartupPictures
                rType = ReviewPanel.ReviewManager.ReviewGroupType.StartupPictures;
                // Startup pictures are always built, with no flag or list controlling them, so
                // this group is always added.
                rReviewGroup = new ReviewPanel.ReviewGroup(pReviewPackage.Groups.Count + 1, rType, MMIModuleSubtype.StartupPictures, pMMI, new ReviewPanel.ReviewFiles());

                // Both source strings point at the App folder under the unpacked path, and the
                // Linux target is derived from that path.
                rSourceFile = pUnpackedPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.App;
                rSourcePath = pUnpackedPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.App;
                rDPath = GigaTouch.GTGlobal.PathManager.GetLinuxDestination(rSourceFile);
                // The two entries are named "Splash" and "SplashApplication" without an extension,
                // with ids 1 and 2. Non-super users see them as "Setting" suffix 1 and 2.
                rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, "Splash", Program.SuperUser ? "Splash" : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath);
                rReviewGroup.Files.Add(rReviewFile);
                rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, "SplashApplication", Program.SuperUser ? "SplashApplication" : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath);
                rReviewGroup.Files.Add(rReviewFile);
                if (rReviewGroup.Files.Count > 0)
                {
                    pReviewPackage.Groups.Add(rReviewGroup);
                }

                // MMIInfo
                rType = ReviewPanel.ReviewManager.ReviewGroupType.MMIInfo;
                // MMIInfo is always created but is added only if pMMIInfoFiles is non-null and not
                // empty.
                rReviewGroup = new ReviewPanel.ReviewGroup(pReviewPackage.Groups.Count + 1, rType, MMIModuleSubtype.UserInterfaceStructure, pMMI, new ReviewPanel.ReviewFiles());

                // These App-folder paths apply only to MMI info files that are not one of the
                // three names checked inside the loop.
                rSourceFile = pUnpackedPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.App;
                rSourcePath = pUnpackedPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.App;
                rDPath = GigaTouch.GTGlobal.PathManager.GetLinuxDestination(rSourceFile);

                if (pMMIInfoFiles != null)
                {
                    for (int ii = 0; ii < pMMIInfoFiles.Count; ii++)
                    {
                        // These three names are matched exactly, so case matters. A match takes
                        // the shared Settings paths instead of the App paths, and every other name
                        // in the list is read from App.
                        if (pMMIInfoFiles[ii] == "MMIStructure.xml" ||
                            pMMIInfoFiles[ii] == "StateMachine00.xml" ||
                            pMMIInfoFiles[ii] == "Global.xml")
                        {
                            rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, true, rSourcePath_Local_1, rSourcePath_Unpacked_1, rSourcePath_Linux_1, pMMIInfoFiles[ii], Program.SuperUser ? pMMIInfoFiles[ii] : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath);
                        }
                        else
                        {
                            // Either branch uses the longer constructor with an extra true. The id
                            // and suffix both continue from the group count, so the third listed
                            // file gets id 3 in either branch.
                            rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, true, rSourceFile, rSourcePath, rDPath, pMMIInfoFiles[ii], Program.SuperUser ? pMMIInfoFiles[ii] : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath);
                        }
                        rReviewGroup.Files.Add(rReviewFile);
                    }
                }

                // If the list was null or empty, the MMIInfo group is dropped, and the next group
                // reuses its number.
                if (rReviewGroup.Files.Count > 0)
                {
                    pReviewPackage.Groups.Add(rReviewGroup);
                }

                // SMTPSettings
                if (pSMTPSettings != null && pSMTPSettings.Count > 0)
                {
                    // The surrounding check requires a non-null, non-empty list, so whenever an
                    // SMTPSettings group is created it gets at least one file.
                    rType = ReviewPanel.ReviewManager.ReviewGroupType.SMTPSettings;
                    rReviewGroup = new ReviewPanel.ReviewGroup(pReviewPackage.Groups.Count + 1, rType, MMIModuleSubtype.SMTPSettings, pMMI, new ReviewPanel.ReviewFiles());

                    rSourceFile = pUnpackedPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.Settings;
                    rSourcePath = pUnpackedPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.Settings;
                    rDPath = GigaTouch.GTGlobal.PathManager.GetLinuxDestination(rSourceFile);

                    if (pSMTPSettings != null)
                    {
                        for (int ii = 0; ii < pSMTPSettings.Count; ii++)
                        {
                            // Each SMTP entry takes the shared Settings paths and the longer
                            // constructor, with ids 1 to n in list order.
                            rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, true, rSourcePath_Local_1, rSourcePath_Unpacked_1, rSourcePath_Linux_1, pSMTPSettings[ii], Program.SuperUser ? pSMTPSettings[ii] : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath);
                            rReviewGroup.Files.Add(rReviewFile);
                        }
                    }
                    if (rReviewGroup.Files.Count > 0)
                    {
                        pReviewPackage.Groups.Add(rReviewGroup);
                    }
                }

                // BrandCategoriesBatteryPromo
                if (pHasBrandOrCategoriesOrBatteryPromo)
                {
                    rType = ReviewPanel.ReviewManager.ReviewGroupType.BrandCategoriesBatteryPromo;

                    // Brand, categories and battery promo share one flag, and their group holds
                    // only Global.xml under UserInterfaceStructure.
                    rReviewGroup = new ReviewPanel.ReviewGroup(pReviewPackage.Groups.Count + 1, rType, MMIModuleSubtype.UserInterfaceStructure, pMMI, new ReviewPanel.ReviewFiles());

                    rSourceFile = rSourcePath_Local_1;
                    rSourcePath = rSourcePath_Unpacked_1;
                    rDPath = rSourcePath_Linux_1;
                    rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, "Global.xml", Program.SuperUser ? "Global.xml" : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath); rReviewGroup.Files.Add(rReviewFile);

                    if (rReviewGroup.Files.Count > 0)
                    {
                        pReviewPackage.Groups.Add(rReviewGroup);
                    }
                }

                // LanguageButtonSettings
                rType = ReviewPanel.ReviewManager.ReviewGroupType.LanguageButtonSettings;

                // Always built. Its single entry reuses the state machine file name that Fonts
                // also lists, so the same name appears as a separate entry in this group.
                rReviewGroup = new ReviewPanel.ReviewGroup(pReviewPackage.Groups.Count + 1, rType, MMIModuleSubtype.UserInterfaceStructure, pMMI, new ReviewPanel.ReviewFiles());

                rSourceFile = rSourcePath_Local_1;
                rSourcePath = rSourcePath_Unpacked_1;
                rDPath = rSourcePath_Linux_1;
                // A super user sees pStateMachineName. Anyone else sees "Setting" suffix 1, since
                // this is the only file in the group.
                rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, pStateMachineName, Program.SuperUser ? pStateMachineName : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath); rReviewGroup.Files.Add(rReviewFile);

                if (rReviewGroup.Files.Count > 0)
                {
                    pReviewPackage.Groups.Add(rReviewGroup);
                }

                // LanguagesInfo
                rType = ReviewPanel.ReviewManager.ReviewGroupType.LanguagesInfo;
                // Each language info file becomes one entry under LanguagesStructure with the
                // shared Settings paths. A null or empty list leaves the group out.
                rReviewGroup = new ReviewPanel.ReviewGroup(pReviewPackage.Groups.Count + 1, rType, MMIModuleSubtype.LanguagesStructure, pMMI, new ReviewPanel.ReviewFiles());

                rSourceFile = pUnpackedPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.Settings;
                rSourcePath = pUnpackedPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.Settings;
                rDPath = GigaTouch.GTGlobal.PathManager.GetLinuxDestination(rSourceFile);

                if (pLanguagesInfoFiles != null)
                {
                    for (int ii = 0; ii < pLanguagesInfoFiles.Count; ii++)
                    {
                        // Like the other listed settings files, each entry uses the extra true
                        // argument, and its id follows its position in the list plus one.
                        rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, true, rSourcePath_Local_1, rSourcePath_Unpacked_1, rSourcePath_Linux_1, pLanguagesInfoFiles[ii], Program.SuperUser ? pLanguagesInfoFiles[ii] : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath);
                        rReviewGroup.Files.Add(rReviewFile);
                    }
                }
                if (rReviewGroup.Files.Count > 0)
                {
                    pReviewPackage.Groups.Add(rReviewGroup);
                }

                // LanguagesArchive
                rType = ReviewPanel.ReviewManager.ReviewGroupType.LanguagesArchive;
                // Same layout as LanguagesInfo, under the LanguagesArchive subtype, with files
                // from pLanguagesArchiveFiles.
                rReviewGroup = new ReviewPanel.ReviewGroup(pReviewPackage.Groups.Count + 1, rType, MMIModuleSubtype.LanguagesArchive, pMMI, new ReviewPanel.ReviewFiles());

                rSourceFile = pUnpackedPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.Settings;
                rSourcePath = pUnpackedPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.Settings;
                rDPath = GigaTouch.GTGlobal.PathManager.GetLinuxDestination(rSourceFile);

                if (pLanguagesArchiveFiles != null)
                {
                    for (int ii = 0; ii < pLanguagesArchiveFiles.Count; ii++)
                    {
                        rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, true, rSourcePath_Local_1, rSourcePath_Unpacked_1, rSourcePath_Linux_1, pLanguagesArchiveFiles[ii], Program.SuperUser ? pLanguagesArchiveFiles[ii] : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath);
                        rReviewGroup.Files.Add(rReviewFile);
                    }
                }
                if (rReviewGroup.Files.Count > 0)
                {
                    pReviewPackage.Groups.Add(rReviewGroup);
                }

                // DatabaseInfo
                rType = ReviewPanel.ReviewManager.ReviewGroupType.DatabaseInfo;
                // From this group on, the flag argument is pDatabase | pPlanogram. On bools, |
                // evaluates both sides and is true if either is set, so planogram-only packages
                // still mark these groups.
                rReviewGroup = new ReviewPanel.ReviewGroup(pReviewPackage.Groups.Count + 1, rType, MMIModuleSubtype.DatabaseStructure, pDatabase | pPlanogram, new ReviewPanel.ReviewFiles());

                rSourceFile = pUnpackedPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.Settings;
                rSourcePath = pUnpackedPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.Settings;
                rDPath = GigaTouch.GTGlobal.PathManager.GetLinuxDestination(rSourceFile);

                if (pDatabaseInfoFiles != null)
                {
                    for (int ii = 0; ii < pDatabaseInfoFiles.Count; ii++)
                    {
                        // Database info entries follow the same listed-settings pattern, with ids
                        // 1 to n and the shared Settings paths.
                        rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, true, rSourcePath_Local_1, rSourcePath_Unpacked_1, rSourcePath_Linux_1, pDatabaseInfoFiles[ii], Program.SuperUser ? pDatabaseInfoFiles[ii] : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath);
                        rReviewGroup.Files.Add(rReviewFile);
                    }
                }
                if (rReviewGroup.Files.Count > 0)
                {
                    pReviewPackage.Groups.Add(rReviewGroup);
                }

                if (pHasProducts)
                {
                    // ProductSettings
                    rType = ReviewPanel.ReviewManager.ReviewGroupType.ProductSettings;
                    // pHasProducts controls three groups: product settings, product info pictures
                    // and product selection pictures. They are created in that order, so their
                    // numbers are consecutive when all three are added.
                    rReviewGroup = new ReviewPanel.ReviewGroup(pReviewPackage.Groups.Count + 1, rType, MMIModuleSubtype.ProductsSettings, pDatabase | pPlanogram, new ReviewPanel.ReviewFiles());

                    rSourceFile = pUnpackedPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.Products;
                    rSourcePath = pUnpackedPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.Products;
                    rDPath = GigaTouch.GTGlobal.PathManager.GetLinuxDestination(rSourceFile);
                    // Five fixed XML files from the Products folder follow, with ids 1 to 5 in
                    // this order: Products, MessagesProd, PicturesProd, PricesProd,
                    // PriceLinesProd. Because they are fixed, this group is always added when
                    // pHasProducts is true.
                    rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, "Products.xml", Program.SuperUser ? "Products.xml" : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath); rReviewGroup.Files.Add(rReviewFile);
                    rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, "MessagesProd.xml", Program.SuperUser ? "MessagesProd.xml" : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath); rReviewGroup.Files.Add(rReviewFile);
                    rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, "PicturesProd.xml", Program.SuperUser ? "PicturesProd.xml" : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath); rReviewGroup.Files.Add(rReviewFile);
                    rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, "PricesProd.xml", Program.SuperUser ? "PricesProd.xml" : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath); rReviewGroup.Files.Add(rReviewFile);
                    rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, "PriceLinesProd.xml", Program.SuperUser ? "PriceLinesProd.xml" : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath); rReviewGroup.Files.Add(rReviewFile);
                    if (rReviewGroup.Files.Count > 0)
                    {
                        pReviewPackage.Groups.Add(rReviewGroup);
                    }

                    // ProductInfoPictures
                    rType = ReviewPanel.ReviewManager.ReviewGroupType.ProductInfoPictures;
                    // The picture groups under products get their files from AddPictures. A null
                    // picture collection leaves the group empty, so it is not added.
                    rReviewGroup = new ReviewPanel.ReviewGroup(pReviewPackage.Groups.Count + 1, rType, MMIModuleSubtype.ProductsInfoArchive, pDatabase | pPlanogram, new ReviewPanel.ReviewFiles());

                    rSourceFile = pRepositoryPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.ProductInfoPictures;
                    rSourcePath = pUnpackedPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.ProductInfoPictures;
                    rDPath = GigaTouch.GTGlobal.PathManager.GetLinuxDestination(rSourceFile);
                    if (pProductInfoPictures != null)
                    {
                        // This call passes false as a second argument, unlike the one-argument
                        // call used for global pictures. The path strings computed just above are
                        // not passed to it.
                        rReviewGroup.AddPictures(pProductInfoPictures, false);
                    }
                    if (rReviewGroup.Files.Count > 0)
                    {
                        pReviewPackage.Groups.Add(rReviewGroup);
                    }

                    // ProductSelectionPictures
                    rType = ReviewPanel.ReviewManager.ReviewGroupType.ProductSelectionPictures;
                    // Same pattern as product info pictures, with the ProductsSelectionArchive
                    // subtype and the product selection picture set.
                    rReviewGroup = new ReviewPanel.ReviewGroup(pReviewPackage.Groups.Count + 1, rType, MMIModuleSubtype.ProductsSelectionArchive, pDatabase | pPlanogram, new ReviewPanel.ReviewFiles());

                    rSourceFile = pRepositoryPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.ProductSelectionPictures;
                    rSourcePath = pUnpackedPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.ProductSelectionPictures;
                    rDPath = GigaTouch.GTGlobal.PathManager.GetLinuxDestination(rSourceFile);
                    if (pProductSelectionPictures != null)
                    {
                        rReviewGroup.AddPictures(pProductSelectionPictures, false);
                    }
                    if (rReviewGroup.Files.Count > 0)
                    {
                        pReviewPackage.Groups.Add(rReviewGroup);
                    }
                }

                if (pHasCategories)
                {
                    // CategorySettings
                    rType = ReviewPanel.ReviewManager.ReviewGroupType.CategorySettings;
                    // pHasCategories adds a fixed three-file settings group and then a picture
                    // group that is kept only if AddPictures yields files.
                    rReviewGroup = new ReviewPanel.ReviewGroup(pReviewPackage.Groups.Count + 1, rType, MMIModuleSubtype.CategoriesSettings, pDatabase | pPlanogram, new ReviewPanel.ReviewFiles());

                    rSourceFile = pUnpackedPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.Categories;
                    rSourcePath = pUnpackedPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.Categories;
                    rDPath = GigaTouch.GTGlobal.PathManager.GetLinuxDestination(rSourceFile);
                    // Categories.xml, MessagesCat.xml and PicturesCat.xml from the Categories
                    // folder, with ids 1 to 3.
                    rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, "Categories.xml", Program.SuperUser ? "Categories.xml" : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath); rReviewGroup.Files.Add(rReviewFile);
                    rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, "MessagesCat.xml", Program.SuperUser ? "MessagesCat.xml" : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath); rReviewGroup.Files.Add(rReviewFile);
                    rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, "PicturesCat.xml", Program.SuperUser ? "PicturesCat.xml" : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath); rReviewGroup.Files.Add(rReviewFile);
                    if (rReviewGroup.Files.Count > 0)
                    {
                        pReviewPackage.Groups.Add(rReviewGroup);
                    }

                    // CategoryPictures
                    rType = ReviewPanel.ReviewManager.ReviewGroupType.CategoryPictures;
                    // Category pictures follow the product picture pattern: AddPictures with
                    // false, and nothing added if pCategoryPictures is null.
                    rReviewGroup = new ReviewPanel.ReviewGroup(pReviewPackage.Groups.Count + 1, rType, MMIModuleSubtype.CategoriesArchive, pDatabase | pPlanogram, new ReviewPanel.ReviewFiles());

                    rSourceFile = pRepositoryPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.CategoryPictures;
                    rSourcePath = pUnpackedPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.CategoryPictures;
                    rDPath = GigaTouch.GTGlobal.PathManager.GetLinuxDestination(rSourceFile);
                    if (pCategoryPictures != null)
                    {
                        rReviewGroup.AddPictures(pCategoryPictures, false);
                    }
                    if (rReviewGroup.Files.Count > 0)
                    {
                        pReviewPackage.Groups.Add(rReviewGroup);
                    }
                }

                if (pHasPromotions)
                {
                    // PromotionSettings
                    rType = ReviewPanel.ReviewManager.ReviewGroupType.PromotionSettings;
                    // Promotions add a fixed six-file settings group followed by a picture group.
                    rReviewGroup = new ReviewPanel.ReviewGroup(pReviewPackage.Groups.Count + 1, rType, MMIModuleSubtype.PromotionsSettings, pDatabase | pPlanogram, new ReviewPanel.ReviewFiles());

                    rSourceFile = pUnpackedPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.Promotions;
                    rSourcePath = pUnpackedPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.Promotions;
                    rDPath = GigaTouch.GTGlobal.PathManager.GetLinuxDestination(rSourceFile);
                    rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, "Promotions.xml", Program.SuperUser ? "Promotions.xml" : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath); rReviewGroup.Files.Add(rReviewFile);
                    rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, "MessagesProm.xml", Program.SuperUser ? "MessagesProm.xml" : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath); rReviewGroup.Files.Add(rReviewFile);
                    rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, "PicturesProm.xml", Program.SuperUser ? "PicturesProm.xml" : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath); rReviewGroup.Files.Add(rReviewFile);
                    rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, "PricesProm.xml", Program.SuperUser ? "PricesProm.xml" : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath); rReviewGroup.Files.Add(rReviewFile);
                    rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, "PriceLinesProm.xml", Program.SuperUser ? "PriceLinesProm.xml" : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath); rReviewGroup.Files.Add(rReviewFile);
                    // TimeBands.xml is the sixth and last promotion file (id 6). Promotions are
                    // the only section in this method with a time band file.
                    rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, "TimeBands.xml", Program.SuperUser ? "TimeBands.xml" : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath); rReviewGroup.Files.Add(rReviewFile);
                    if (rReviewGroup.Files.Count > 0)
                    {
                        pReviewPackage.Groups.Add(rReviewGroup);
                    }

                    // PromotionPictures
                    rType = ReviewPanel.ReviewManager.ReviewGroupType.PromotionPictures;
                    // Same pattern as the other picture groups, using PromotionsArchive and
                    // pPromotionPictures.
                    rReviewGroup = new ReviewPanel.ReviewGroup(pReviewPackage.Groups.Count + 1, rType, MMIModuleSubtype.PromotionsArchive, pDatabase | pPlanogram, new ReviewPanel.ReviewFiles());

                    rSourceFile = pRepositoryPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.PromotionPictures;
                    rSourcePath = pUnpackedPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.PromotionPictures;
                    rDPath = GigaTouch.GTGlobal.PathManager.GetLinuxDestination(rSourceFile);
                    if (pPromotionPictures != null)
                    {
                        rReviewGroup.AddPictures(pPromotionPictures, false);
                    }
                    if (rReviewGroup.Files.Count > 0)
                    {
                        pReviewPackage.Groups.Add(rReviewGroup);
                    }
                }

                if (pHasPlanograms)
                {
                    // Planograms
                    rType = ReviewPanel.ReviewManager.ReviewGroupType.Planograms;
                    // Planograms is the last group, so its number equals the count of every group
                    // added before it, plus one.
                    rReviewGroup = new ReviewPanel.ReviewGroup(pReviewPackage.Groups.Count + 1, rType, MMIModuleSubtype.PlanogramsArchive, pDatabase | pPlanogram, new ReviewPanel.ReviewFiles());

                    rSourceFile = pUnpackedPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.Planograms;
                    rSourcePath = pUnpackedPath.TrimEnd('\\') + '\\' + GigaTouch.GTGlobal.PathManager.Planograms;
                    rDPath = GigaTouch.GTGlobal.PathManager.GetLinuxDestination(rSourceFile);

                    // pPlanogramFiles is read without a null check, so callers that set
                    // pHasPlanograms must pass a list. A null list raises an exception that the
                    // catch block turns into the return code.
                    for (int ii = 0; ii < pPlanogramFiles.Count; ii++)
                    {
                        // The raw list entry is the file name, while a super user sees it passed
                        // through GetFileName_Ext. Non-super users see "Setting" with the running
                        // index.
                        rReviewFile = new ReviewPanel.ReviewFile(rReviewGroup.Files.Count + 1, false, rSourceFile, rSourcePath, rDPath, pPlanogramFiles[ii], Program.SuperUser ? SystemUtil.GetFileName_Ext(pPlanogramFiles[ii]) : Localization.LocalizationManager.GetString("Setting") + "_" + (rReviewGroup.Files.Count + 1).ToString(), rType, pFlashPath, pSDPath, pHddPath, pUsbPath);
                        rReviewGroup.Files.Add(rReviewFile);
                    }
                    if (rReviewGroup.Files.Count > 0)
                    {
                        pReviewPackage.Groups.Add(rReviewGroup);
                    }
                }
            }
            catch (Exception Ex)
            {
                // Any exception from any section lands here, and GigaTouchGlobal.WriteException
                // supplies the return code. Groups added before the failure stay in
                // pReviewPackage.
                ret = GigaTouchGlobal.WriteException(Ex);
            }
            // Ok means every section ran to the end, though some optional groups may have been
            // left out for lack of files.
            return ret;
        }

    }
}
