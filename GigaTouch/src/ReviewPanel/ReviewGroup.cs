/*
 * Models one group on the review panel: its type, the files under review, module subtypes with
 * parallel counters, and selection, save and send states. Every public constructor ends in the
 * six-argument Init_ReviewGroup, which resets the states, sets the reboot flag from the type and
 * counts files already marked selected. Name, Image and Color are recomputed from the type on each
 * read. The query methods scan the file list, while AddPictures and AddAnimations rebuild that
 * list from parsed XML data.
 */
using GigaTouch.XmlConversion;
using GigaTouch.Localization;
using GigaTouch.Properties;
using static GigaTouch.GigaTouchGlobal;
using VallaNexEnums;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;

namespace GigaTouch.ReviewPanel
{
    public class ReviewGroup
    {
        /// <summary>
        /// Starts at -1, and the parameterless constructor keeps -1, so a group built without an id
        /// reports -1.
        /// </summary>
        private int id = -1;

        private Tribool selected = Tribool.False;

        /// <summary>
        /// Saved and sent begin at the Tribool default here, but Init_ReviewGroup sets both to
        /// True, so every constructed group starts reported as saved and sent.
        /// </summary>
        private Tribool saved;

        private Tribool sent;

        /// <summary>
        /// Set in Init_ReviewGroup from the group type; types without a case there keep whatever
        /// the field holds, which is false on a new object.
        /// </summary>
        private bool requiresReboot;

        private bool visible = true;

        private ReviewManager.ReviewGroupType type;

        /// <summary>
        /// Parallel to moduleCounters: the counter at index i belongs to the subtype at index i,
        /// and the single-subtype and subtype-list constructors build the counters to match that
        /// length.
        /// </summary>
        private List<MMIModuleSubtype> moduleSubTypes = new List<MMIModuleSubtype>();

        private List<int> moduleCounters = new List<int>();

        /// <summary>
        /// Init_ReviewGroup sets this to null, so it stays null until something assigns it through
        /// the GlobalsEntries setter.
        /// </summary>
        private List<ReviewGlobalsEntry> globalsEntries;

        /// <summary>
        /// Init_ReviewGroup substitutes an empty ReviewFiles when none is passed; the methods below
        /// still null-check it because the setter can assign null.
        /// </summary>
        private ReviewFiles files;

        /// <summary>
        /// Counted once in Init_ReviewGroup from the files' Selected flags; later changes to the
        /// files or their flags change it only through its setter.
        /// </summary>
        private int numberOfSelectedItems;

        private Color color = Color.Snow;

        public int Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }
        public Tribool Selected
        {
            get
            {
                return this.selected;
            }
            set
            {
                this.selected = value;
            }
        }
        public Tribool Saved
        {
            get
            {
                return this.saved;
            }
            set
            {
                this.saved = value;
            }
        }
        public Tribool Sent
        {
            get
            {
                return this.sent;
            }
            set
            {
                this.sent = value;
            }
        }
        public bool RequiresReboot
        {
            get
            {
                return this.requiresReboot;
            }
            set
            {
                this.requiresReboot = value;
            }
        }
        public bool Visible
        {
            get
            {
                return this.visible;
            }
            set
            {
                this.visible = value;
            }
        }
        public ReviewManager.ReviewGroupType Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }
        /// <summary>
        /// Replacing this list does not resize ModuleCounters, so the two stay index-aligned only
        /// when both are set together.
        /// </summary>
        public List<MMIModuleSubtype> ModuleSubTypes
        {
            get
            {
                return this.moduleSubTypes;
            }
            set
            {
                this.moduleSubTypes = value;
            }
        }
        public List<int> ModuleCounters
        {
            get
            {
                return this.moduleCounters;
            }
            set
            {
                this.moduleCounters = value;
            }
        }
        public List<ReviewGlobalsEntry> GlobalsEntries
        {
            get
            {
                return this.globalsEntries;
            }
            set
            {
                this.globalsEntries = value;
            }
        }
        public ReviewFiles Files
        {
            get
            {
                return this.files;
            }
            set
            {
                this.files = value;
            }
        }
        public int NumberOfSelectedItems
        {
            get
            {
                return this.numberOfSelectedItems;
            }
            set
            {
                this.numberOfSelectedItems = value;
            }
        }
        /// <summary>
        /// Returns a localized label looked up by a key built from the type, e.g. Fonts reads key
        /// ReviewGroupType_Fonts; a type with no case here yields the empty string.
        /// </summary>
        public string Name
        {
            get
            {
                string text = "";
                switch (this.type)
                {
                    case ReviewManager.ReviewGroupType.Animations:
                        text = LocalizationManager.GetString("ReviewGroupType_Animations");
                        break;
                    case ReviewManager.ReviewGroupType.Fonts:
                        text = LocalizationManager.GetString("ReviewGroupType_Fonts");
                        break;
                    case ReviewManager.ReviewGroupType.Messages:
                        text = LocalizationManager.GetString("ReviewGroupType_Messages");
                        break;
                    case ReviewManager.ReviewGroupType.Pictures:
                        text = LocalizationManager.GetString("ReviewGroupType_Pictures");
                        break;
                    case ReviewManager.ReviewGroupType.PlaylistDirect:
                        text = LocalizationManager.GetString("ReviewGroupType_PlaylistDirect");
                        break;
                    // This type uses the PlaylistHandicap resource key rather than a key named
                    // after the enum member.
                    case ReviewManager.ReviewGroupType.PlaylistDisabled:
                        text = LocalizationManager.GetString("ReviewGroupType_PlaylistHandicap");
                        break;
                    case ReviewManager.ReviewGroupType.PlaylistRotation:
                        text = LocalizationManager.GetString("ReviewGroupType_PlaylistRotation");
                        break;
                    case ReviewManager.ReviewGroupType.PlaylistStandby:
                        text = LocalizationManager.GetString("ReviewGroupType_PlaylistStandby");
                        break;
                    case ReviewManager.ReviewGroupType.Rss:
                        text = LocalizationManager.GetString("ReviewGroupType_Rss");
                        break;
                    case ReviewManager.ReviewGroupType.SelectionPictures:
                        text = LocalizationManager.GetString("ReviewGroupType_SelectionPictures");
                        break;
                    case ReviewManager.ReviewGroupType.SelectionSettings:
                        text = LocalizationManager.GetString("ReviewGroupType_SelectionSettings");
                        break;
                    case ReviewManager.ReviewGroupType.StartupPictures:
                        text = LocalizationManager.GetString("ReviewGroupType_StartupPictures");
                        break;
                    case ReviewManager.ReviewGroupType.MMIInfo:
                        text = LocalizationManager.GetString("ReviewGroupType_MMIInfo");
                        break;
                    case ReviewManager.ReviewGroupType.Unknown:
                        text = LocalizationManager.GetString("ReviewGroupType_Unknown");
                        break;
                    case ReviewManager.ReviewGroupType.Test:
                        text = LocalizationManager.GetString("ReviewGroupType_Test");
                        break;
                    case ReviewManager.ReviewGroupType.SMTPSettings:
                        text = LocalizationManager.GetString("ReviewGroupType_SMTPSettings");
                        break;
                    case ReviewManager.ReviewGroupType.Libraries:
                        text = LocalizationManager.GetString("ReviewGroupType_Libraries");
                        break;
                    case ReviewManager.ReviewGroupType.BrandCategoriesBatteryPromo:
                        text = LocalizationManager.GetString("ReviewGroupType_BrandCategoriesBatteryPromo");
                        break;
                    case ReviewManager.ReviewGroupType.LanguageButtonSettings:
                        text = LocalizationManager.GetString("ReviewGroupType_LanguageButtonSettings");
                        break;
                    case ReviewManager.ReviewGroupType.DatabaseInfo:
                        text = LocalizationManager.GetString("ReviewGroupType_DatabaseInfo");
                        break;
                    case ReviewManager.ReviewGroupType.ProductInfoPictures:
                        text = LocalizationManager.GetString("ReviewGroupType_ProductInfoPictures");
                        break;
                    case ReviewManager.ReviewGroupType.ProductSelectionPictures:
                        text = LocalizationManager.GetString("ReviewGroupType_ProductSelectionPictures");
                        break;
                    case ReviewManager.ReviewGroupType.ProductSettings:
                        text = LocalizationManager.GetString("ReviewGroupType_ProductSettings");
                        break;
                    case ReviewManager.ReviewGroupType.CategoryPictures:
                        text = LocalizationManager.GetString("ReviewGroupType_CategoryPictures");
                        break;
                    case ReviewManager.ReviewGroupType.CategorySettings:
                        text = LocalizationManager.GetString("ReviewGroupType_CategorySettings");
                        break;
                    case ReviewManager.ReviewGroupType.PromotionPictures:
                        text = LocalizationManager.GetString("ReviewGroupType_PromotionPictures");
                        break;
                    case ReviewManager.ReviewGroupType.PromotionSettings:
                        text = LocalizationManager.GetString("ReviewGroupType_PromotionSettings");
                        break;
                    case ReviewManager.ReviewGroupType.Planograms:
                        text = LocalizationManager.GetString("ReviewGroupType_Planograms");
                        break;
                }
                return text;
            }
        }

        /// <summary>
        /// Starts from the Unknown icon, so any type without its own case still gets that picture.
        /// </summary>
        public Image Image
        {
            get
            {
                System.Drawing.Image result = Resources.ReviewType_Unknown;
                switch (this.type)
                {
                    case ReviewManager.ReviewGroupType.Animations:
                        result = Resources.ReviewType_Animations;
                        break;
                    case ReviewManager.ReviewGroupType.Fonts:
                        result = Resources.ReviewType_Fonts;
                        break;
                    case ReviewManager.ReviewGroupType.Messages:
                        result = Resources.ReviewType_Messages;
                        break;
                    case ReviewManager.ReviewGroupType.Pictures:
                        result = Resources.ReviewType_Pictures;
                        break;
                    case ReviewManager.ReviewGroupType.PlaylistDirect:
                        result = Resources.ReviewType_PlaylistDirect;
                        break;
                    case ReviewManager.ReviewGroupType.PlaylistDisabled:
                        result = Resources.ReviewType_PlaylistDisabled;
                        break;
                    case ReviewManager.ReviewGroupType.PlaylistRotation:
                        result = Resources.ReviewType_PlaylistRotation;
                        break;
                    case ReviewManager.ReviewGroupType.PlaylistStandby:
                        result = Resources.ReviewType_PlaylistStandby;
                        break;
                    case ReviewManager.ReviewGroupType.Rss:
                        result = Resources.ReviewType_Rss;
                        break;
                    case ReviewManager.ReviewGroupType.SelectionPictures:
                        result = Resources.ReviewType_SelectionPictures;
                        break;
                    case ReviewManager.ReviewGroupType.SelectionSettings:
                        result = Resources.ReviewType_SelectionSettings;
                        break;
                    case ReviewManager.ReviewGroupType.StartupPictures:
                        result = Resources.ReviewType_StartupPictures;
                        break;
                    case ReviewManager.ReviewGroupType.MMIInfo:
                        result = Resources.ReviewType_MMIInfo;
                        break;
                    case ReviewManager.ReviewGroupType.Unknown:
                        result = Resources.ReviewType_Unknown;
                        break;
                    case ReviewManager.ReviewGroupType.Test:
                        result = Resources.ReviewType_Test;
                        break;
                    case ReviewManager.ReviewGroupType.BrandCategoriesBatteryPromo:
                        result = Resources.ReviewType_BrandCategoriesBatteryPromo;
                        break;
                    // The resource name here is singular, ReviewType_LanguageButtonSetting, while
                    // the enum member is plural.
                    case ReviewManager.ReviewGroupType.LanguageButtonSettings:
                        result = Resources.ReviewType_LanguageButtonSetting;
                        break;
                    case ReviewManager.ReviewGroupType.DatabaseInfo:
                        result = Resources.ReviewType_DatabaseInfo;
                        break;
                    case ReviewManager.ReviewGroupType.ProductInfoPictures:
                        result = Resources.ReviewType_ProductInfoPictures;
                        break;
                    case ReviewManager.ReviewGroupType.ProductSelectionPictures:
                        result = Resources.ReviewType_ProductSelectionPictures;
                        break;
                    case ReviewManager.ReviewGroupType.ProductSettings:
                        result = Resources.ReviewType_ProductSettings;
                        break;
                    case ReviewManager.ReviewGroupType.CategoryPictures:
                        result = Resources.ReviewType_CategoryPictures;
                        break;
                    case ReviewManager.ReviewGroupType.CategorySettings:
                        result = Resources.ReviewType_CategorySettings;
                        break;
                    case ReviewManager.ReviewGroupType.PromotionPictures:
                        result = Resources.ReviewType_PromotionPictures;
                        break;
                    case ReviewManager.ReviewGroupType.PromotionSettings:
                        result = Resources.ReviewType_PromotionSettings;
                        break;
                    case ReviewManager.ReviewGroupType.Planograms:
                        result = Resources.ReviewType_Planograms;
                        break;
                    case ReviewManager.ReviewGroupType.SMTPSettings:
                        result = Resources.ReviewType_SMTPSettings;
                        break;
                    case ReviewManager.ReviewGroupType.Libraries:
                        result = Resources.ReviewType_Libraries;
                        break;
                }
                return result;
            }
        }
        /// <summary>
        /// Computed from the type on every read and independent of the color field; types without a
        /// case get Snow, e.g. a PlaylistStandby group reads as MediumPurple.
        /// </summary>
        public Color Color
        {
            get
            {
                Color result = Color.Snow;
                switch (this.type)
                {
                    case ReviewManager.ReviewGroupType.Animations:
                        result = Color.YellowGreen;
                        break;
                    case ReviewManager.ReviewGroupType.Fonts:
                        result = Color.Black;
                        break;
                    case ReviewManager.ReviewGroupType.Messages:
                        result = Color.LightCyan;
                        break;
                    case ReviewManager.ReviewGroupType.MMIInfo:
                        result = Color.SlateBlue;
                        break;
                    case ReviewManager.ReviewGroupType.Pictures:
                        result = Color.Firebrick;
                        break;
                    case ReviewManager.ReviewGroupType.PlaylistDirect:
                        result = Color.DodgerBlue;
                        break;
                    case ReviewManager.ReviewGroupType.PlaylistDisabled:
                        result = Color.Green;
                        break;
                    case ReviewManager.ReviewGroupType.PlaylistRotation:
                        result = Color.DarkSalmon;
                        break;
                    case ReviewManager.ReviewGroupType.PlaylistStandby:
                        result = Color.MediumPurple;
                        break;
                    case ReviewManager.ReviewGroupType.Rss:
                        result = Color.DarkOrange;
                        break;
                    case ReviewManager.ReviewGroupType.SelectionPictures:
                        result = Color.Khaki;
                        break;
                    case ReviewManager.ReviewGroupType.SelectionSettings:
                        result = Color.SaddleBrown;
                        break;
                    case ReviewManager.ReviewGroupType.StartupPictures:
                        result = Color.MediumAquamarine;
                        break;
                    case ReviewManager.ReviewGroupType.Test:
                        result = Color.HotPink;
                        break;
                    case ReviewManager.ReviewGroupType.BrandCategoriesBatteryPromo:
                        result = Color.Chocolate;
                        break;
                    case ReviewManager.ReviewGroupType.LanguageButtonSettings:
                        result = Color.Coral;
                        break;
                    case ReviewManager.ReviewGroupType.Unknown:
                        result = Color.LightSlateGray;
                        break;
                    case ReviewManager.ReviewGroupType.DatabaseInfo:
                        result = Color.MidnightBlue;
                        break;
                    case ReviewManager.ReviewGroupType.ProductInfoPictures:
                        result = Color.Red;
                        break;
                    case ReviewManager.ReviewGroupType.ProductSelectionPictures:
                        result = Color.DarkRed;
                        break;
                    case ReviewManager.ReviewGroupType.ProductSettings:
                        result = Color.RosyBrown;
                        break;
                    case ReviewManager.ReviewGroupType.CategoryPictures:
                        result = Color.RoyalBlue;
                        break;
                    case ReviewManager.ReviewGroupType.CategorySettings:
                        result = Color.MediumBlue;
                        break;
                    case ReviewManager.ReviewGroupType.PromotionPictures:
                        result = Color.LightSeaGreen;
                        break;
                    case ReviewManager.ReviewGroupType.PromotionSettings:
                        result = Color.Lime;
                        break;
                    case ReviewManager.ReviewGroupType.Planograms:
                        result = Color.DarkCyan;
                        break;
                    case ReviewManager.ReviewGroupType.SMTPSettings:
                        result = Color.DarkViolet;
                        break;
                    case ReviewManager.ReviewGroupType.Libraries:
                        result = Color.PaleVioletRed;
                        break;
                }
                return result;
            }
        }
        /// <summary>
        /// Default group: id -1, type Unknown, empty subtype and counter lists, visible, and an
        /// empty file collection since no files are passed.
        /// </summary>
        public ReviewGroup()
        {
            this.Init_ReviewGroup(-1, ReviewManager.ReviewGroupType.Unknown, new List<MMIModuleSubtype>(), new List<int>(), true, null);
        }
        /// <summary>
        /// Wraps the single subtype in a one-element list with a matching counter of 0, keeping
        /// both lists the same length.
        /// </summary>
        public ReviewGroup(int pId, ReviewManager.ReviewGroupType pType, MMIModuleSubtype pModuleSubType, bool pVisible, ReviewFiles pFiles)
        {
            List<MMIModuleSubtype> moduleSubTypes = new List<MMIModuleSubtype>();
            List<int> moduleCounters = new List<int>();
            moduleSubTypes.Add(pModuleSubType);
            moduleCounters.Add(0);
            this.Init_ReviewGroup(pId, pType, moduleSubTypes, moduleCounters, pVisible, pFiles);
        }
        /// <summary>
        /// Same as the previous constructor, but the lone counter starts at pModuleCounter instead
        /// of 0.
        /// </summary>
        public ReviewGroup(int pId, ReviewManager.ReviewGroupType pType, MMIModuleSubtype pModuleSubType, bool pVisible, int pModuleCounter, ReviewFiles pFiles)
        {
            List<MMIModuleSubtype> moduleSubTypes = new List<MMIModuleSubtype>();
            List<int> moduleCounters = new List<int>();
            moduleSubTypes.Add(pModuleSubType);
            moduleCounters.Add(pModuleCounter);
            this.Init_ReviewGroup(pId, pType, moduleSubTypes, moduleCounters, pVisible, pFiles);
        }
        /// <summary>
        /// Builds one zero counter per subtype so both lists match in length, e.g. three subtypes
        /// give counters 0, 0, 0; a null list gives an empty counter list while ModuleSubTypes
        /// stays null.
        /// </summary>
        public ReviewGroup(int pId, ReviewManager.ReviewGroupType pType, List<MMIModuleSubtype> pModuleSubTypes, bool pVisible, ReviewFiles pFiles)
        {
            List<int> moduleCounters = new List<int>();
            if (pModuleSubTypes != null)
            {
                for (int i = 0; i < pModuleSubTypes.Count; i++)
                {
                    moduleCounters.Add(0);
                }
            }
            this.Init_ReviewGroup(pId, pType, pModuleSubTypes, moduleCounters, pVisible, pFiles);
        }
        /// <summary>
        /// Both lists are stored by reference as given, with no length check, so later changes the
        /// caller makes to them show through this group.
        /// </summary>
        public ReviewGroup(int pId, ReviewManager.ReviewGroupType pType, List<MMIModuleSubtype> pModuleSubTypes, List<int> pModuleCounters, bool pVisible, ReviewFiles pFiles)
        {
            Init_ReviewGroup(pId, pType, pModuleSubTypes, pModuleCounters, pVisible, pFiles);
        }

        private RetCodes Init_ReviewGroup(int pId, ReviewManager.ReviewGroupType pType, MMIModuleSubtype pModuleSubType, bool pVisible, ReviewFiles pFiles)
        {
            return Init_ReviewGroup(pId, pType, new List<MMIModuleSubtype>(), new List<int>(), pVisible, pFiles);
        }

        /// <summary>
        /// Initializer behind every public constructor; an exception is passed to WriteException
        /// and its RetCodes value is returned, but the constructors do not read that code, so
        /// fields assigned before the failure stay set.
        /// </summary>
        private RetCodes Init_ReviewGroup(int pId, ReviewManager.ReviewGroupType pType, List<MMIModuleSubtype> pModuleSubTypes, List<int> pModuleCounters, bool pVisible, ReviewFiles pFiles)
        {
            RetCodes result = RetCodes.Ok;
            try
            {
                this.id = pId;
                this.numberOfSelectedItems = 0;
                // A fresh group has nothing selected and reports itself as both saved and sent.
                this.selected = Tribool.False;
                this.saved = Tribool.True;
                this.sent = Tribool.True;
                // The lists are kept by reference, not copied, so the caller's list and this
                // group's list are the same object.
                this.moduleCounters = pModuleCounters;
                this.moduleSubTypes = pModuleSubTypes;
                this.visible = pVisible;
                this.type = pType;
                // Chooses the reboot flag by type: messages, pictures, animations, playlists, Test
                // and SMTPSettings get false; Unknown, settings-like types, fonts, RSS, brand
                // promo, language buttons and libraries get true; other types such as MMIInfo or
                // Planograms match no case and keep the current value.
                switch (this.type)
                {
                    case ReviewManager.ReviewGroupType.Messages:
                    case ReviewManager.ReviewGroupType.Pictures:
                    case ReviewManager.ReviewGroupType.SelectionPictures:
                    case ReviewManager.ReviewGroupType.Animations:
                    case ReviewManager.ReviewGroupType.PlaylistStandby:
                    case ReviewManager.ReviewGroupType.PlaylistDisabled:
                    case ReviewManager.ReviewGroupType.PlaylistRotation:
                    case ReviewManager.ReviewGroupType.PlaylistDirect:
                    case ReviewManager.ReviewGroupType.Test:
                    case ReviewManager.ReviewGroupType.SMTPSettings:
                        this.requiresReboot = false;
                        break;
                    case ReviewManager.ReviewGroupType.Unknown:
                    case ReviewManager.ReviewGroupType.SelectionSettings:
                    case ReviewManager.ReviewGroupType.StartupPictures:
                    case ReviewManager.ReviewGroupType.Fonts:
                    case ReviewManager.ReviewGroupType.Rss:
                    case ReviewManager.ReviewGroupType.BrandCategoriesBatteryPromo:
                    case ReviewManager.ReviewGroupType.LanguageButtonSettings:
                    case ReviewManager.ReviewGroupType.Libraries:
                        this.requiresReboot = true;
                        break;
                }
                // Globals entries are cleared on every initialization, whatever the type.
                this.globalsEntries = null;
                // Counts files already selected, e.g. a collection of three files with two flagged
                // Selected gives numberOfSelectedItems 2.
                if (pFiles != null)
                {
                    this.files = pFiles;
                    for (int i = 0; i < this.files.Count; i++)
                    {
                        if (this.files[i].Selected)
                        {
                            this.numberOfSelectedItems++;
                        }
                    }
                }
                else
                {
                    // An empty collection instead of null, so Files.Count can be read right after
                    // construction.
                    this.files = new ReviewFiles();
                }
            }
            catch (System.Exception e)
            {
                result = WriteException(e);
            }
            return result;
        }
        /// <summary>
        /// Hidden groups are wrapped in parentheses and no separators are inserted between fields,
        /// e.g. a hidden Fonts group gives "(Type: FontsSelected: ...Saved: ...Sent: ...)".
        /// </summary>
        public override string ToString()
        {
            string text = "";
            if (!this.visible)
            {
                text += "(";
            }
            text = text + "Type: " + this.type.ToString();
            text += "Selected: " + this.selected.ToString();
            text += "Saved: " + this.saved.ToString();
            text += "Sent: " + this.sent.ToString();
            if (!this.visible)
            {
                text += ")";
            }
            return text;
        }
        /// <summary>
        /// Tallies files into flash memory, SD card, HDD, USB stick and one bucket for every other
        /// location, then returns the location whose tally beats every other tally strictly.
        /// Example: 3 flash, 2 SD and 1 other returns FlashMemory; 2 flash and 2 SD returns
        /// Unknown; no files returns Unknown.
        /// </summary>
        public MMIDataLocation GetOfficialDataLocation()
        {
            MMIDataLocation result = MMIDataLocation.Unknown;
            
            int flashMemoryCount = 0;
            int sdCardCount = 0;
            int hddCount = 0;
            int usbStickCount = 0;
            int otherCount = 0;
            if (this.files != null)
            {
                for (int i = 0; i < this.files.Count; i++)
                {
                    if (this.files[i].FileLocationIntoMMI == MMIDataLocation.FlashMemory)
                    {
                        flashMemoryCount++;
                    }
                    else if (this.files[i].FileLocationIntoMMI == MMIDataLocation.SDCard)
                    {
                        sdCardCount++;
                    }
                    else if (this.files[i].FileLocationIntoMMI == MMIDataLocation.Hdd)
                    {
                        hddCount++;
                    }
                    else if (this.files[i].FileLocationIntoMMI == MMIDataLocation.UsbStick)
                    {
                        usbStickCount++;
                    }
                    else
                    {
                        // Files whose location is none of the four named ones, including Unknown,
                        // all share this bucket, and a winning other bucket still yields Unknown.
                        otherCount++;
                    }
                }
            }
            // Each test needs a strict win over all four other tallies, so at most one of these
            // four branches can match.
            if (flashMemoryCount > sdCardCount &&
                flashMemoryCount > hddCount &&
                flashMemoryCount > usbStickCount &&
                flashMemoryCount > otherCount)
            {
                result = MMIDataLocation.FlashMemory;
                return result;
            }
            if (sdCardCount > flashMemoryCount &&
                sdCardCount > hddCount &&
                sdCardCount > usbStickCount &&
                sdCardCount > otherCount)
            {
                result = MMIDataLocation.SDCard;
                return result;
            }
            if (hddCount > sdCardCount &&
                hddCount > flashMemoryCount &&
                hddCount > usbStickCount &&
                hddCount > otherCount)
            {
                result = MMIDataLocation.Hdd;
                return result;
            }
            if (usbStickCount > sdCardCount &&
                usbStickCount > hddCount &&
                usbStickCount > flashMemoryCount &&
                usbStickCount > otherCount)
            {
                result = MMIDataLocation.UsbStick;
                return result;
            }
            // Reached on a tie for the top tally, on an empty or null file list, or when the other
            // bucket is the largest.
            result = MMIDataLocation.Unknown;
            return result;
        }
        /// <summary>
        /// Sums BytesOnDisk over the files stored at pLocation, e.g. files of 100 and 250 bytes on
        /// SDCard plus 40 on Hdd give 350 for SDCard; no match or a null file list gives 0.
        /// </summary>
        public long GetBytesOnDiskForLocation(MMIDataLocation pLocation)
        {
            long bytesOnDisk = 0L;
            if (this.files != null)
            {
                for (int i = 0; i < this.files.Count; i++)
                {
                    if (this.files[i].FileLocationIntoMMI == pLocation)
                    {
                        bytesOnDisk += this.files[i].BytesOnDisk;
                    }
                }
            }
            return bytesOnDisk;
        }
        public int GetFileIndex(string pFullFileName)
        {
            RetCodes result = RetCodes.Ok;
            int index = -1;
            try
            {
                if (this.files != null)
                {
                    // FindIndex returns the first file whose original Windows path equals
                    // pFullFileName by case-sensitive ordinal comparison, or -1 when no file
                    // matches.
                    index = this.files.FindIndex(delegate (ReviewFile pFile)
                    {
                        return pFile.FullName_Win_Original == pFullFileName;
                    });
                }
            }
            catch (System.Exception e)
            {
                result = WriteException(e);
            }
            
            // An exception during the search is reported the same way as no match, so callers only
            // need to test for -1.
            if (result != RetCodes.Ok)
            {
                index = -1;
                return index;
            }
            return index;
        }
        /// <summary>
        /// Replaces the file list rather than appending to it; a null argument leaves the current
        /// files untouched. Each picture is followed directly by its language variants, e.g.
        /// picture A with variants A1 and A2, then picture B, gives A, A1, A2, B.
        /// </summary>
        public RetCodes AddPictures(XmlCommon_Pictures pPictures)
        {
            RetCodes result = RetCodes.Ok;
            try
            {
                if (pPictures != null)
                {
                    // The new list is assigned before it is filled, so an exception partway leaves
                    // files holding only the entries added so far; numberOfSelectedItems is left
                    // as counted at construction.
                    this.files = new ReviewFiles();
                    for (int i = 0; i < pPictures.Pictures.Count; i++)
                    {
                        this.files.Add(new ReviewFile(pPictures.Pictures[i], this.type));
                        if (pPictures.Pictures[i].LanguagePictures != null)
                        {
                            for (int j = 0; j < pPictures.Pictures[i].LanguagePictures.Count; j++)
                            {
                                this.files.Add(new ReviewFile(pPictures.Pictures[i].LanguagePictures[j], this.type));
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                result = WriteException(e);
            }
            return result;
        }
        /// <summary>
        /// Same replacement and flattening as the other AddPictures, but pCanBeSelected is passed
        /// to every ReviewFile, language variants included.
        /// </summary>
        public RetCodes AddPictures(XmlCommon_Pictures pPictures, bool pCanBeSelected)
        {
            RetCodes result = RetCodes.Ok;
            try
            {
                if (pPictures != null)
                {
                    this.files = new ReviewFiles();
                    for (int i = 0; i < pPictures.Pictures.Count; i++)
                    {
                        this.files.Add(new ReviewFile(pPictures.Pictures[i], pCanBeSelected, this.type));
                        if (pPictures.Pictures[i].LanguagePictures != null)
                        {
                            for (int j = 0; j < pPictures.Pictures[i].LanguagePictures.Count; j++)
                            {
                                this.files.Add(new ReviewFile(pPictures.Pictures[i].LanguagePictures[j], pCanBeSelected, this.type));
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                result = WriteException(e);
            }
            return result;
        }
        /// <summary>
        /// Replaces the file list with one ReviewFile per animation, in input order; animations get
        /// no language variants here, and a null argument keeps the current list.
        /// </summary>
        public RetCodes AddAnimations(XmlCommon_Animations pAnimations)
        {
            RetCodes result = RetCodes.Ok;
            try
            {
                if (pAnimations != null)
                {
                    this.files = new ReviewFiles();
                    for (int i = 0; i < pAnimations.Animations.Count; i++)
                    {
                        this.files.Add(new ReviewFile(pAnimations.Animations[i], this.type));
                    }
                }
            }
            catch (System.Exception e)
            {
                result = WriteException(e);
            }
            return result;
        }
    }
}
