/*
 * Builds a review of a package's contents by listing the files that each loaded part contributes.
 * It reads the unpacked package folder and the mmi, database and languages objects, then passes
 * everything to an overload of LoadPackageReview that produces a ReviewPackage. Each section runs
 * only when its object and that object's Structure.Body.Modules chain are all non-null. A list
 * left null means its section or feature was absent, while an empty list means the section ran but
 * found no files. The result replaces packageReview only when every step returns Ok, and
 * exceptions are turned into a return code by GigaTouchGlobal.WriteException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Microsoft.Win32;
using System.IO;

using VallaNexEnums;


using GigaTouch.XmlConversion;


using GigaTouch.Editors;

using GigaTouch.ReviewPanel;

namespace GigaTouch.Package
{
    using RetCodes = GigaTouchGlobal.RetCodes;
    using PlaylistManagementMode = GigaTouchGlobal.PlaylistManagementMode;

    public partial class Package
    {
        // Loads the package review, with all details about the contents of the package.
        // The package review is not specialized by type, as it can contain contents from all available package types (MMI, Database)
        public RetCodes LoadPackageReview(bool pMMI, bool pPlaylist, bool pDatabase, bool pPlanogram)   
        {
            // Ret starts at Ok. Only three places change it: the planogram folder listing, the
            // call to the overload and the exception handler.
            RetCodes Ret = RetCodes.Ok;

            // Every list starts null and is created only by the section that owns it, so null
            // reaches the review for any part the package lacks.
            List<string> FilesFontsDelivery = null;

            // FilesMMI and FilesMMI_NumericTrackingCode are filled in step, so entry i of one
            // belongs with entry i of the other.
            List<string> FilesMMI = null;
            List<string> FilesMMI_IndexTrackingCode = null;
            List<int> FilesMMI_NumericTrackingCode = null;
            List<int> FilesMMI_IndexNumericTrackingCode = null;

            // Each playlist type has a file list and a repeats list, both written through out
            // parameters of GetUniqueFiles. Both stay null when that playlist type is not present.
            List<string> FilesPlaylistStandby = null;
            List<int> FilesPlaylistStandbyRepeats = null;
            List<string> FilesPlaylistDisabled = null;
            List<int> FilesPlaylistDisabledRepeats = null;
            List<string> FilesPlaylistDispensingRotation = null;
            List<int> FilesPlaylistDispensingRotationRepeats = null;
            List<string> FilesPlaylistDispensingDirect = null;
            List<int> FilesPlaylistDispendingDirectRepeats = null;

            List<string> FilesCommon = null;
            List<string> FilesPictureLanguages = null;
            List<string> FilesSMTPSettings = null;
            List<string> FilesLanguages = null;
            List<string> FilesStandardPlaylist = null;
            List<string> FilesDatabase = null;
            List<string> FileCustomProducts = null;
            List<string> FilesCategories = null;
            List<string> FilesPromotions = null;
            List<string> FilesPlanogramNames = null;
            List<string> FilesPlanograms = null;


            XmlCommon_Module xm = null;

            // Stays null unless the overload succeeds. It is copied to packageReview only after an
            // Ok result.
            ReviewPackage reviewPackage = null;

            // Any exception from file system access or from the overload skips the remaining steps
            // and leaves packageReview as it was.
            try
            {
                #region MMI


                // When any link in this chain is null, all MMI-related lists stay null, including
                // the fonts, SMTP, common and playlist lists.
                if (this.mmi != null && this.mmi.Structure != null && this.mmi.Structure.Body != null && this.mmi.Structure.Body.Modules != null)
                {
                    // If there is no FontsArchive module, the fonts list stays null. A module with
                    // null Content gives an empty list instead, so the review can tell "no module"
                    // from "no fonts". Only File entries name font files: an empty fonts folder is
                    // listed as a Folder entry, which adds none.
                    xm = mmi.Structure.Body.Modules.GetModule(VallaNexEnums.MMIModuleSubtype.FontsArchive);
                    if (xm != null)
                    {
                        FilesFontsDelivery = new List<string>();
                        if (xm.Content != null)
                        {
                            for (int i = 0; i < xm.Content.Count; i++)
                                if (xm.Content[i].Type == GigaTouchGlobal.Structure_ContentType.File)
                                    FilesFontsDelivery.Add(xm.Content[i].Name);
                        }
                    }

                    // With HasSelections false, FilesMMI and its code list stay null even if
                    // SelectionTriadsFromFileSystem is populated.
                    if (mmi.HasSelections) 
                    {
                        if (mmi.SelectionTriadsFromFileSystem != null)
                        {
                            FilesMMI = new List<string>();
                            FilesMMI_NumericTrackingCode = new List<int>();
                            // Each triad adds up to three pictures in the fixed order enabled,
                            // dispensing, disabled, each paired with the triad's NumericName. For
                            // example, a triad numbered 7 with enabled and disabled pictures but
                            // no dispensing picture adds its two ItemName_ext values and the codes
                            // 7, 7.
                            foreach (SelectionTriadFromFileSystem item in mmi.SelectionTriadsFromFileSystem)
                            {
                                // The code and the name are added together in every branch, so the
                                // two lists always keep the same length.
                                if (item.EnabledPicture != null)
                                {
                                    FilesMMI_NumericTrackingCode.Add(item.NumericName);
                                    FilesMMI.Add(item.EnabledPicture.ItemName_ext);
                                }

                                if (item.DispensingPicture != null)
                                {
                                    FilesMMI_NumericTrackingCode.Add(item.NumericName);
                                    FilesMMI.Add(item.DispensingPicture.ItemName_ext);
                                }

                                if (item.DisabledPicture != null)
                                {
                                    FilesMMI_NumericTrackingCode.Add(item.NumericName);
                                    FilesMMI.Add(item.DisabledPicture.ItemName_ext);
                                }                                
                            }
                        }
                    }
                    
                    // SMTP Settings
                    if (SystemUtil.FileExists(FullUnpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Settings + @"\SMTPSettings.xml"))
                    {
                        // This list is created lazily, so it stays null when neither
                        // SMTPSettings.xml nor EMailAddressBook.xml exists. FilesCommon, by
                        // contrast, is always created in this section.
                        if (FilesSMTPSettings == null)
                            FilesSMTPSettings = new List<string>();

                        // Names are stored without a folder and are relative to the Settings
                        // folder, like the other Settings entries.
                        FilesSMTPSettings.Add("SMTPSettings.xml");
                    }
                    // EMailAddressBook
                    if (SystemUtil.FileExists(FullUnpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Settings + @"\EMailAddressBook.xml"))
                    {
                        // The same lazy creation is repeated because the address book may exist
                        // without the SMTP settings file.
                        if (FilesSMTPSettings == null)
                            FilesSMTPSettings = new List<string>();

                        FilesSMTPSettings.Add("EMailAddressBook.xml");
                    }

                    FilesMMI_IndexTrackingCode = new List<string>();
                    FilesMMI_IndexNumericTrackingCode = new List<int>();

                    // FilesCommon exists for any package with an MMI structure, even when none of
                    // the files below are found. Trimming trailing backslashes from
                    // FullUnpackedPath gives a single separator whether or not the path ends in
                    // one, so "X:\pkg\" and "X:\pkg" build the same file path.
                    FilesCommon = new List<string>();
                    if (SystemUtil.FileExists(FullUnpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Settings + @"\MMIStructure.xml"))
                        FilesCommon.Add("MMIStructure.xml");
                    if (SystemUtil.FileExists(FullUnpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Settings + @"\StateMachineTemplate.xml"))
                        FilesCommon.Add("StateMachineTemplate.xml");

                    if (SystemUtil.FileExists(FullUnpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Settings + @"\StateMachine00.xml"))
                        FilesCommon.Add("StateMachine00.xml");
                    if (SystemUtil.FileExists(FullUnpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Settings + @"\Global.xml"))
                        FilesCommon.Add("Global.xml");

                    FileInfo[] Files = null;
                    // Only files directly inside Settings\Include are listed, because GetFiles
                    // without a SearchOption does not descend into subfolders.
                    DirectoryInfo di = new DirectoryInfo(FullUnpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Settings + @"\Include");
                    if (di.Exists)
                    {
                        Files = di.GetFiles();

                        if (Files != null)
                        {
                            foreach (FileInfo file in Files)
                            {
                                // The "Include\" prefix keeps these entries relative to the
                                // Settings folder, like the bare names added above.
                                FilesCommon.Add("Include\\" + file.Name);
                            }
                        }
                    }

                    // Each playlist type is queried only when its own HasPlaylist flag is set. A
                    // type that is skipped leaves both its file list and its repeats list null.
                    if (mmi.HasPlaylists)
                    {
                        if (mmi.HasPlaylist_Standby)
                            mmi.PlaylistsXml.GetUniqueFiles(editorPlaylists.PlaylistType.Standby, out FilesPlaylistStandby, out FilesPlaylistStandbyRepeats);

                        if (mmi.HasPlaylist_Disabled)
                            mmi.PlaylistsXml.GetUniqueFiles(editorPlaylists.PlaylistType.Disabled, out FilesPlaylistDisabled, out FilesPlaylistDisabledRepeats);

                        if (mmi.HasPlaylist_DispensingRotation)
                            mmi.PlaylistsXml.GetUniqueFiles(editorPlaylists.PlaylistType.Rotation, out FilesPlaylistDispensingRotation, out FilesPlaylistDispensingRotationRepeats);

                        if (mmi.HasPlaylist_DispensingDirect)
                            mmi.PlaylistsXml.GetUniqueFiles(editorPlaylists.PlaylistType.Direct, out FilesPlaylistDispensingDirect, out FilesPlaylistDispendingDirectRepeats);

                        // Created whenever playlists exist, so it is empty rather than null when
                        // Playlists.xml is missing.
                        FilesStandardPlaylist = new List<string>();
                        if (SystemUtil.FileExists(FullUnpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Settings + @"\Playlists.xml"))
                            FilesStandardPlaylist.Add("Playlists.xml");
                    }
                }

                #endregion

                #region DATABASE

                if (this.database != null && database.Structure != null && database.Structure.Body != null && database.Structure.Body.Modules != null)
                {
                    // Always created for a database package. It holds at most the structure file
                    // name.
                    FilesDatabase = new List<string>();

                    if (SystemUtil.FileExists(FullUnpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Settings + @"\DatabaseStructure.xml"))
                        FilesDatabase.Add("DatabaseStructure.xml");

                    if (database.HasProducts && Ret == RetCodes.Ok)
                    {
                        // Unlike the Settings entries, product entries are full paths under the
                        // Products folder. Only top-level *.xml files are taken. A missing folder
                        // leaves an empty list rather than a null one.
                        FileCustomProducts = new List<string>();

                        FileInfo[] files = null;
                        DirectoryInfo di = new DirectoryInfo(FullUnpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Products);
                        if (di.Exists)
                        {
                            files = di.GetFiles("*.xml", System.IO.SearchOption.TopDirectoryOnly);

                            if (files != null)
                            {
                                foreach (FileInfo file in files)
                                {
                                    FileCustomProducts.Add(FullUnpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Products + @"\" + file.Name);
                                }
                            }
                        }
                    }

                    if (database.HasCategories && Ret == RetCodes.Ok)
                    {
                        // Categories follow the same rule as products: full paths of the top-level
                        // *.xml files in the Categories folder, or an empty list when the folder
                        // is missing.
                        FilesCategories = new List<string>();

                        FileInfo[] files = null;
                        DirectoryInfo di = new DirectoryInfo(FullUnpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Categories);
                        if (di.Exists)
                        {
                            files = di.GetFiles("*.xml", System.IO.SearchOption.TopDirectoryOnly);

                            if (files != null)
                            {
                                foreach (FileInfo file in files)
                                {
                                    FilesCategories.Add(FullUnpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Categories + @"\" + file.Name);
                                }
                            }
                        }
                    }

                    if (database.HasPromotions && Ret == RetCodes.Ok)
                    {
                        // Promotions follow the same rule: full paths of the top-level *.xml files
                        // in the Promotions folder.
                        FilesPromotions = new List<string>();

                        FileInfo[] files = null;
                        DirectoryInfo di = new DirectoryInfo(FullUnpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Promotions);
                        if (di.Exists)
                        {
                            files = di.GetFiles("*.xml", System.IO.SearchOption.TopDirectoryOnly);

                            if (files != null)
                            {
                                foreach (FileInfo file in files)
                                {
                                    FilesPromotions.Add(FullUnpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Promotions + @"\" + file.Name);
                                }
                            }
                        }
                    }

                    if (database.HasPlanograms && Ret == RetCodes.Ok)
                    {
                        // The listing's return code becomes Ret. A failure here means no review is
                        // built and packageReview keeps its previous value.
                        Ret = SystemUtil.GetFolderContent(FullUnpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.Planograms, out FilesPlanograms);

                        if (Ret == RetCodes.Ok)
                        {
                            // The names are copied into a new list and reduced in place, so the
                            // folder listing itself is not modified. Only the reduced names reach
                            // the overload. When the listing returned null, the names list is
                            // empty.
                            FilesPlanogramNames = new List<string>();
                            if (FilesPlanograms != null)
                                FilesPlanogramNames.AddRange(FilesPlanograms);
                            // Each entry is replaced by SystemUtil.GetFileName_Ext applied to that
                            // same entry.
                            for (int i = 0; i < FilesPlanogramNames.Count; i++)
                                FilesPlanogramNames[i] = SystemUtil.GetFileName_Ext(FilesPlanogramNames[i]);
                        }
                    }
                }

                #endregion
                #region CONTENTPACK

                // Contents personalization
                if (languages != null && languages.Structure != null && languages.Structure.Body != null && languages.Structure.Body.Modules != null)
                {
                    // LanguagesStructure.xml gets its own list. The three language content files
                    // below share FilesPictureLanguages.
                    FilesLanguages = new List<string>();
                    // Language Structure
                    if (SystemUtil.FileExists(FullUnpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Settings + @"\LanguagesStructure.xml"))
                        FilesLanguages.Add("LanguagesStructure.xml");

                    FilesPictureLanguages = new List<string>();
                    // Languages
                    if (SystemUtil.FileExists(FullUnpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Settings + @"\Languages.xml"))
                        FilesPictureLanguages.Add("Languages.xml");
                    if (SystemUtil.FileExists(FullUnpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Settings + @"\PicturesLang.xml"))
                        FilesPictureLanguages.Add("PicturesLang.xml");
                    if (SystemUtil.FileExists(FullUnpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Settings + @"\MessagesLang.xml"))
                        FilesPictureLanguages.Add("MessagesLang.xml");
                }

                #endregion

                // Ret can only be other than Ok here if the planogram folder listing failed.
                if (Ret == RetCodes.Ok)
                {
                    // The locals below gather arguments in the overload's parameter order. Values
                    // taken from mmi or database fall back to "", null, false or the enum default
                    // when that object is null.
                    string unpackTo = this.FullUnpackedPath;
                    string repositoryPath = this.FullRepositoryPath;
                    string packageName = this.name;

                    // The four flags are passed through unchanged. None of them influenced which
                    // lists were collected above.
                    bool pkgMMI = pMMI;
                    bool pkgPlaylist = pPlaylist;
                    bool pkgDatabase = pDatabase;
                    bool pkgPlanogram = pPlanogram;

                    // Set to the state machine XML's FileName. It is "" when there is no mmi or
                    // when no state machine XML is loaded.
                    string packageFiles_MMIStructure = mmi == null ? "" : (mmi.StateMachineXml==null ? "" : mmi.StateMachineXml.FileName);
                    List<string> packageFiles_CommonFontsDelivery = FilesFontsDelivery;
                    // Pictures and animations are passed only when the global XML is loaded;
                    // otherwise null is passed even though mmi exists.
                    XmlGlobal_Pictures packagePictures = mmi == null ? null : mmi.GlobalXml == null ? null : mmi.Pictures;
                    XmlGlobal_Animations packageAnimations = mmi == null ? null : mmi.GlobalXml == null ? null : mmi.Animations;
                    bool packageMMIHasSelections = mmi == null ? false : mmi.HasSelections;
                    List<string> packageSelectionsTriad = FilesMMI;
                    List<int> packageSelectionTriadNumericTrackingCode = FilesMMI_NumericTrackingCode;
                    bool packageMMIHasRSS = mmi == null ? false : mmi.HasRssFeed;
                    // Without mmi, the enum's zero value is passed.
                    PlaylistManagementMode CheckID_In_Playlists_for_Dispensing__PlaylistManagementMode = mmi == null ? default(PlaylistManagementMode) : mmi.PlaylistManagementMode;
                    // True if the mmi has brands, categories or battery promos. It is always false
                    // without mmi.
                    bool CheckID_In_Playlists_for_Dispensing__HasBrands_OR_HasCategories_OR_HasAnyBatteryPromo = (mmi == null ? false : mmi.HasBrands) || (mmi == null ? false : mmi.HasCategories) || (mmi == null ? false : mmi.HasBatteryPromos);
                    bool packagePlaylistsHasPlaylists = mmi == null ? false : mmi.HasPlaylists;
                    // The Linux path comes from GetPlaylist only when the Standby flag is set;
                    // otherwise "" is passed, so GetPlaylist is never called for a missing type.
                    string packagePlaylistsMediaStandbyPlaylistPath = mmi == null ? "" : mmi.HasPlaylist_Standby ? mmi.GetPlaylist(editorPlaylists.PlaylistType.Standby).Path_Linux : "";
                    List<string> packagePlaylistsMediaStandby = FilesPlaylistStandby;
                    List<int> packagePlaylistsMediaStandbyRepeats = FilesPlaylistStandbyRepeats;
                    // The Disabled playlist path follows the same rule, gated by
                    // HasPlaylist_Disabled.
                    string packagePlaylistsMediaDisabledPlaylistPath = mmi == null ? "" : mmi.HasPlaylist_Disabled ? mmi.GetPlaylist(editorPlaylists.PlaylistType.Disabled).Path_Linux : "";
                    List<string> packagePlaylistsMediaDisabled = FilesPlaylistDisabled;
                    List<int> packagePlaylistsMediaDisabledRepeats = FilesPlaylistDisabledRepeats;
                    // The Rotation and Direct paths are gated by HasPlaylist_Dispensing.
                    string packagePlaylistsMediaDispensingRotationPlaylistPath = mmi == null ? "" : mmi.HasPlaylist_Dispensing ? mmi.GetPlaylist(editorPlaylists.PlaylistType.Rotation).Path_Linux : "";
                    List<string> packagePlaylistsMediaDispensingRotation = FilesPlaylistDispensingRotation;
                    List<int> packagePlaylistsMediaDispensingRotationRepeats = FilesPlaylistDispensingRotationRepeats;
                    string packagePlaylistsMediaDispensingDirectPlaylistPath = mmi == null ? "" : mmi.HasPlaylist_Dispensing ? mmi.GetPlaylist(editorPlaylists.PlaylistType.Direct).Path_Linux : "";
                    List<string> packagePlaylistsMediaDispensingDirect = FilesPlaylistDispensingDirect;
                    List<int> packagePlaylistsMediaDispensingDirectRepeats = FilesPlaylistDispendingDirectRepeats;
                    List<string> packageCommonPlaylistItemsFilenames = FilesCommon;
                    // The SMTP settings and address-book names are passed as the packageFontsH128
                    // argument.
                    List<string> packageFontsH128 = FilesSMTPSettings;
                    List<string> packageIndexTrackingCodes = FilesMMI_IndexTrackingCode;
                    List<int> packageIndexNumericTrackingCodes = FilesMMI_IndexNumericTrackingCode;
                    List<string> packageLanguages = FilesLanguages;
                    List<string> packagePictureLanguages = FilesPictureLanguages;

                    List<string> packagePlaylist = FilesStandardPlaylist;

                    List<string> packageDatabase = FilesDatabase;
                    // Each database Has flag is paired with its picture collection and its item
                    // file list. All of them are false or null without a database.
                    bool packageDatabaseHasProductInformation = database == null ? false : database.HasProducts;
                    XmlCommon_Pictures packageDatabaseProductInformation_PicturesFilenames = database == null ? null : database.PicturesProdInfo;
                    XmlCommon_Pictures packageDatabaseProductSelection_PicturesFilenames = database == null ? null : database.PicturesProdSelection;
                    List<string> packageDatabaseProductItemsFilenames = FileCustomProducts;
                    bool packageDatabaseHasCategoryInformation = database == null ? false : database.HasCategories;
                    XmlCommon_Pictures packageDatabaseCategoryInformation_PictureFilenames = database == null ? null : database.PicturesCat;
                    List<string> packageDatabaseCategoryItemsFilenames = FilesCategories;
                    bool packageDatabaseHasPromotions = database == null ? false : database.HasPromotions;
                    XmlCommon_Pictures packageDatabasePromotionPicturesFilenames = database == null ? null : database.PicturesProm;
                    List<string> packageDatabasePromotionItemsFilenames = FilesPromotions;
                    bool packageDatabaseHasPlanograms = database == null ? false : database.HasPlanograms;
                    // Only the reduced planogram names are passed, not the raw folder listing.
                    List<string> packageDatabasePlanograms = FilesPlanogramNames;
                    // The storage paths come from mmi and default to "" without it.
                    string FlashPath = mmi == null ? "" : mmi.FlashPath;
                    string SDCardPath = mmi == null ? "" : mmi.SDCardPath;
                    string HddPath = mmi == null ? "" : mmi.HddPath;
                    string UsbPath = mmi == null ? "" : mmi.UsbPath;


                    // The overload builds the ReviewPackage from these arguments and reports it
                    // through the out parameter. Its return code replaces Ret.
                    Ret = LoadPackageReview(unpackTo, repositoryPath, packageName, pkgMMI, pkgPlaylist, pkgDatabase, pkgPlanogram, packageFiles_MMIStructure, packageFiles_CommonFontsDelivery, packagePictures, packageAnimations, packageMMIHasSelections, packageSelectionsTriad, packageSelectionTriadNumericTrackingCode,
                                       packageMMIHasRSS, CheckID_In_Playlists_for_Dispensing__PlaylistManagementMode, CheckID_In_Playlists_for_Dispensing__HasBrands_OR_HasCategories_OR_HasAnyBatteryPromo, packagePlaylistsHasPlaylists, packagePlaylistsMediaStandbyPlaylistPath, packagePlaylistsMediaStandby, packagePlaylistsMediaStandbyRepeats, packagePlaylistsMediaDisabledPlaylistPath, packagePlaylistsMediaDisabled, packagePlaylistsMediaDisabledRepeats,
                                       packagePlaylistsMediaDispensingRotationPlaylistPath, packagePlaylistsMediaDispensingRotation, packagePlaylistsMediaDispensingRotationRepeats, packagePlaylistsMediaDispensingDirectPlaylistPath, packagePlaylistsMediaDispensingDirect, packagePlaylistsMediaDispensingDirectRepeats, packageCommonPlaylistItemsFilenames, packageFontsH128, packageIndexTrackingCodes, packageIndexNumericTrackingCodes, packageLanguages, packagePictureLanguages, packagePlaylist,
                                       packageDatabase, packageDatabaseHasProductInformation, packageDatabaseProductInformation_PicturesFilenames, packageDatabaseProductSelection_PicturesFilenames, packageDatabaseProductItemsFilenames, packageDatabaseHasCategoryInformation, packageDatabaseCategoryInformation_PictureFilenames, packageDatabaseCategoryItemsFilenames, packageDatabaseHasPromotions, packageDatabasePromotionPicturesFilenames, packageDatabasePromotionItemsFilenames, packageDatabaseHasPlanograms, packageDatabasePlanograms, FlashPath, SDCardPath, HddPath, UsbPath,
                                       out reviewPackage);
                }

                // packageReview is replaced only on success, so a failed load keeps the previous
                // review.
                if (Ret == RetCodes.Ok)
                    this.packageReview = reviewPackage;
            }
            catch (System.Exception exc)
            {
                // Any exception is reported through WriteException, whose return value becomes the
                // result. Because the assignment above is the last step in the try block,
                // packageReview is never left half-updated.
                Ret = GigaTouchGlobal.WriteException(exc);
            }

            // Ok means packageReview now holds the newly built review. Any other code means it
            // still holds the earlier one.
            return Ret;
        }
    }
}
