/*
 * Hands out a fixed set of named bitmaps, each a fresh square built by one shared private helper.
 * Every property is a static getter that passes a side length to BlankPicture. Names with no
 * number pass the shared DefaultSize constant, and names with a number pass a literal 16, 32 or
 * 64. Nothing is cached and no static state is kept, so the getters can be read in any order and
 * each read returns an object only its caller holds. Pixel content is alike for every name, so the
 * side length is the only thing that tells two results apart.
 */
namespace GigaTouch.Properties
{
    /// <summary>
    /// Strongly typed access to the program's pictures. The art itself is not in the repository:
    /// every picture is a blank (transparent) placeholder of the size its name gives (16, 32 or 64
    /// pixels, otherwise 16), made anew on every read as a resource manager would hand it out.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Side length for every getter whose name has no size number. Changing it resizes all of
        /// those at once; with 24, AboutBack would become 24x24. Getters that pass a literal such
        /// as 16, 32 or 64 keep their size. That includes CmdFolderUp_16 and cmdRefresh16, which
        /// equal this value today only by coincidence. Zero or a negative number here would make
        /// every unsized getter throw from the Bitmap constructor instead of returning.
        /// </summary>
        private const int DefaultSize = 16;

        /// <summary>
        /// A new transparent bitmap of pSize x pSize pixels.
        /// </summary>
        private static global::System.Drawing.Bitmap BlankPicture(int pSize)
        {
            // Width and height both take pSize, so the result is always square. Format32bppArgb
            // stores four bytes per pixel, so 16 gives 16*16*4 = 1024 bytes, 32 gives 4096 and 64
            // gives 16384. Each call creates a new GDI+ bitmap that nothing here keeps or
            // disposes, so the caller owns it and should Dispose it when done. System.Drawing
            // throws ArgumentException for a size of zero or less, but every getter shown passes
            // 16, 32 or 64.
            return new global::System.Drawing.Bitmap(pSize, pSize, global::System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        }

        /// <summary>
        /// This is the first of many getters that pass DefaultSize, so it returns a 16x16 bitmap
        /// today. Each read allocates again, so two reads give two distinct objects, and
        /// ReferenceEquals(AboutBack, AboutBack) is false. Code that needs one shared instance, for
        /// example to compare against later, must store the first result itself rather than read
        /// the property again.
        /// </summary>
        internal static global::System.Drawing.Bitmap AboutBack
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap ApplicationMenuBack
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap BrowseBack
        {
            get { return BlankPicture(DefaultSize); }
        }

        /// <summary>
        /// The three ChangeLog getters differ only in name. They call BlankPicture with the same
        /// argument, so their results have equal size, format and pixels, and nothing in a returned
        /// bitmap shows which name produced it.
        /// </summary>
        internal static global::System.Drawing.Bitmap ChangeLog_Detail
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap ChangeLog_Entry
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap ChangeLog_Release
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap CheckBackground
        {
            get { return BlankPicture(DefaultSize); }
        }

        /// <summary>
        /// A literal 16 is passed here instead of DefaultSize, so this stays 16x16 even if that
        /// constant changes. The lower-case cmdFolderUp_32 further down is a separate member. C#
        /// names are case sensitive, so callers must use each spelling exactly as declared.
        /// </summary>
        internal static global::System.Drawing.Bitmap CmdFolderUp_16
        {
            get { return BlankPicture(16); }
        }

        /// <summary>
        /// All four ConnectionStatus getters make the same DefaultSize call. Swapping one for
        /// another in a caller never changes the size or pixels it receives; only the name it reads
        /// differs.
        /// </summary>
        internal static global::System.Drawing.Bitmap ConnectionStatus_Error
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap ConnectionStatus_Ok
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap ConnectionStatus_Unknown
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap ConnectionStatus_Warning
        {
            get { return BlankPicture(DefaultSize); }
        }

        /// <summary>
        /// Danger and the later Warning both pass DefaultSize, so a caller that swaps between them
        /// gets bitmaps of equal size. Neither reuses the object of an earlier read.
        /// </summary>
        internal static global::System.Drawing.Bitmap Danger
        {
            get { return BlankPicture(DefaultSize); }
        }

        /// <summary>
        /// DropBackground and the later NoDropBackground return same-sized bitmaps. Code that
        /// switches between them, for example on each drag event, allocates a new bitmap per read.
        /// Any object it replaces stays undisposed unless the caller disposes it.
        /// </summary>
        internal static global::System.Drawing.Bitmap DropBackground
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap EditBack
        {
            get { return BlankPicture(DefaultSize); }
        }

        /// <summary>
        /// Editable, like ReadOnly and ReadOnly_Not below, passes DefaultSize. All three yield
        /// bitmaps of the same 16x16 size with the current constant.
        /// </summary>
        internal static global::System.Drawing.Bitmap Editable
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap EntryType_BugFix
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap EntryType_Improvement
        {
            get { return BlankPicture(DefaultSize); }
        }

        /// <summary>
        /// Each FlagSelected getter mirrors a Flag getter further down with the same two-letter
        /// suffix. All twelve pass DefaultSize, so exchanging the selected and unselected forms
        /// never alters layout measured from the image size.
        /// </summary>
        internal static global::System.Drawing.Bitmap FlagSelected_DE
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap FlagSelected_EN
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap FlagSelected_ES
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap FlagSelected_FR
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap FlagSelected_IT
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap FlagSelected_PT
        {
            get { return BlankPicture(DefaultSize); }
        }

        /// <summary>
        /// The plain Flag getters match the FlagSelected ones above in size. Their pixels are equal
        /// too, so a displayed flag looks the same whichever of the pair the caller reads.
        /// </summary>
        internal static global::System.Drawing.Bitmap Flag_DE
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap Flag_EN
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap Flag_ES
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap Flag_FR
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap Flag_IT
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap Flag_PT
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap FramesBackground
        {
            get { return BlankPicture(DefaultSize); }
        }

        /// <summary>
        /// GT061 has digits in its name, but they are not one of the sizes this class uses, and the
        /// getter passes DefaultSize. The size rule follows only the argument passed, so the digits
        /// in the name change nothing.
        /// </summary>
        internal static global::System.Drawing.Bitmap GT061
        {
            get { return BlankPicture(DefaultSize); }
        }

        /// <summary>
        /// The word big does not enlarge the result: this getter passes DefaultSize and returns
        /// 16x16. The 64-pixel bitmaps come only from getters that pass the literal 64, such as
        /// nodeGT64 further down.
        /// </summary>
        internal static global::System.Drawing.Bitmap GT_big
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap ListBack
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap MainBackground
        {
            get { return BlankPicture(DefaultSize); }
        }

        /// <summary>
        /// The Tracked and Untracked getters return equal-sized bitmaps, so swapping between them
        /// as state changes never shifts anything sized from the image. Each swap still allocates a
        /// new object.
        /// </summary>
        internal static global::System.Drawing.Bitmap MousePosition_Tracked
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap MousePosition_Untracked
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap NoDropBackground
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap NoPicture
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap NoVideo
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap NodeCD
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap NodeComputer
        {
            get { return BlankPicture(DefaultSize); }
        }

        /// <summary>
        /// NodeFolderOpen_16 and NodeFolder_16 pass 16 literally, so they do not follow
        /// DefaultSize. NodeFolder_64 passes 64 and holds 4096 pixels, sixteen times the 256 of a
        /// 16-pixel bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap NodeFolderOpen_16
        {
            get { return BlankPicture(16); }
        }

        internal static global::System.Drawing.Bitmap NodeFolder_16
        {
            get { return BlankPicture(16); }
        }

        /// <summary>
        /// At 64x64 with four bytes per pixel, each read of this getter allocates 16384 bytes of
        /// pixel data. That cost recurs on every read because nothing is cached.
        /// </summary>
        internal static global::System.Drawing.Bitmap NodeFolder_64
        {
            get { return BlankPicture(64); }
        }

        /// <summary>
        /// The drive-style Node getters from here to NodeVideo carry no number, so they pass
        /// DefaultSize. Their bitmaps match the 16-pixel NodeFolder_16 in size only while
        /// DefaultSize stays 16.
        /// </summary>
        internal static global::System.Drawing.Bitmap NodeHardDisk
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap NodeNetworkDisk
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap NodeRemovable
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap NodeVideo
        {
            get { return BlankPicture(DefaultSize); }
        }

        /// <summary>
        /// The Node getters with an underscore after Node are separate members from the lowercase
        /// node ones further down. All of this group pass DefaultSize.
        /// </summary>
        internal static global::System.Drawing.Bitmap Node_Animations
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap Node_Fonts
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap Node_Messages
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap Node_Pictures
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap Node_PlaylistItems
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap Node_Screens
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap Node_SelectionPictures
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap Node_Settings
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap NotAvailable
        {
            get { return BlankPicture(DefaultSize); }
        }

        /// <summary>
        /// The Playlist getters all pass DefaultSize. A _Small suffix does not shrink the result,
        /// so Playlist_DispensingDirect_Small and Playlist_DispensingDirect_Unselected give bitmaps
        /// of the same size.
        /// </summary>
        internal static global::System.Drawing.Bitmap Playlist_Disabled_Unselected
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap Playlist_DispensingDirect_Small
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap Playlist_DispensingDirect_Unselected
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap Playlist_DispensingRotation_Small
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap Playlist_DispensingRotation_Unselected
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap Playlist_Standby_Unselected
        {
            get { return BlankPicture(DefaultSize); }
        }

        /// <summary>
        /// The three Popup getters make identical calls. A caller that layers them gets three
        /// separate same-sized transparent bitmaps, each of which it must dispose.
        /// </summary>
        internal static global::System.Drawing.Bitmap PopupBack
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap PopupCommands
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap PopupHighlight
        {
            get { return BlankPicture(DefaultSize); }
        }

        /// <summary>
        /// ReadOnly and ReadOnly_Not return bitmaps of equal size and pixels. The _Not suffix
        /// changes only the member name, never the argument passed to BlankPicture.
        /// </summary>
        internal static global::System.Drawing.Bitmap ReadOnly
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap ReadOnly_Not
        {
            get { return BlankPicture(DefaultSize); }
        }

        /// <summary>
        /// Every ReviewType getter from here through ReviewType_Unknown passes DefaultSize. Code
        /// that picks one by a review kind gets the same size for every kind, including the Unknown
        /// case, so no branch needs separate sizing.
        /// </summary>
        internal static global::System.Drawing.Bitmap ReviewType_Animations
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap ReviewType_BrandCategoriesBatteryPromo
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap ReviewType_CategoryPictures
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap ReviewType_CategorySettings
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap ReviewType_DatabaseInfo
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap ReviewType_Fonts
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap ReviewType_LanguageButtonSetting
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap ReviewType_Libraries
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap ReviewType_MMI
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap ReviewType_MMIInfo
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap ReviewType_Messages
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap ReviewType_Pictures
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap ReviewType_Planograms
        {
            get { return BlankPicture(DefaultSize); }
        }

        /// <summary>
        /// The four playlist review getters match the chkPlaylist getters further down in size,
        /// since both groups pass DefaultSize.
        /// </summary>
        internal static global::System.Drawing.Bitmap ReviewType_PlaylistDirect
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap ReviewType_PlaylistDisabled
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap ReviewType_PlaylistRotation
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap ReviewType_PlaylistStandby
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap ReviewType_ProductInfoPictures
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap ReviewType_ProductSelectionPictures
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap ReviewType_ProductSettings
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap ReviewType_PromotionPictures
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap ReviewType_PromotionSettings
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap ReviewType_Rss
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap ReviewType_SMTPSettings
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap ReviewType_SelectionPictures
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap ReviewType_SelectionSettings
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap ReviewType_StartupPictures
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap ReviewType_Test
        {
            get { return BlankPicture(DefaultSize); }
        }

        /// <summary>
        /// ReviewType_Unknown is built exactly like the others in its group. A caller falling back
        /// to it for an unrecognised kind gets a bitmap of the usual size.
        /// </summary>
        internal static global::System.Drawing.Bitmap ReviewType_Unknown
        {
            get { return BlankPicture(DefaultSize); }
        }

        /// <summary>
        /// The four Security getters pass DefaultSize and differ only in name. No getter here
        /// checks or uses any user or role; each just builds a bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap Security_BetaTester
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap Security_Dalteno
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap Security_Everyone
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap Security_SuperUser
        {
            get { return BlankPicture(DefaultSize); }
        }

        /// <summary>
        /// SliderThumb and the TrackCursor getters all pass DefaultSize. The _Click and _Hover
        /// forms are the same size as TrackCursor, so swapping them as the pointer state changes
        /// keeps any size derived from them fixed.
        /// </summary>
        internal static global::System.Drawing.Bitmap SliderThumb
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap TrackCursor
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap TrackCursor_Click
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap TrackCursor_Hover
        {
            get { return BlankPicture(DefaultSize); }
        }

        /// <summary>
        /// The three Transfer getters make identical calls and return independent 16x16 bitmaps
        /// under the current DefaultSize.
        /// </summary>
        internal static global::System.Drawing.Bitmap Transfer_Computer
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap Transfer_Internet
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap Transfer_VM
        {
            get { return BlankPicture(DefaultSize); }
        }

        /// <summary>
        /// VolumeBackground, like the other Background getters, passes DefaultSize rather than a
        /// larger literal. Its result is 16x16 unless the caller scales it.
        /// </summary>
        internal static global::System.Drawing.Bitmap VolumeBackground
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap Warning
        {
            get { return BlankPicture(DefaultSize); }
        }

        /// <summary>
        /// The chk group starts here with a lowercase prefix. Every chk getter passes DefaultSize,
        /// and each _Disabled form matches its enabled partner in size and pixels.
        /// </summary>
        internal static global::System.Drawing.Bitmap chkAdd
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap chkAdd_Disabled
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap chkContent
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap chkDetails
        {
            get { return BlankPicture(DefaultSize); }
        }

        /// <summary>
        /// The three chkDuration getters are built the same way. A caller that rotates among them,
        /// one per mode, allocates a fresh bitmap on each read.
        /// </summary>
        internal static global::System.Drawing.Bitmap chkDuration_Content
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap chkDuration_Fixed
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap chkDuration_Limited
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap chkEverything
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap chkIcons
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap chkNo
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap chkNo_Disabled
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap chkPause_Small
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap chkPlaylistDirect
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap chkPlaylistDisabled
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap chkPlaylistRotation
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap chkPlaylistStandby
        {
            get { return BlankPicture(DefaultSize); }
        }

        /// <summary>
        /// chkSelected and chkUnselected further down return equal-sized bitmaps. A toggle that
        /// swaps them per click keeps any layout derived from the image size steady.
        /// </summary>
        internal static global::System.Drawing.Bitmap chkSelected
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap chkSound_Disabled
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap chkSound_Enabled
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap chkThis
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap chkThumbnails
        {
            get { return BlankPicture(DefaultSize); }
        }

        /// <summary>
        /// chkThumbnails_Big and chkThumbnails_Small both pass DefaultSize, so Big is not larger
        /// than Small. Only a literal 32 or 64 would make it so.
        /// </summary>
        internal static global::System.Drawing.Bitmap chkThumbnails_Big
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap chkThumbnails_Small
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap chkUnselected
        {
            get { return BlankPicture(DefaultSize); }
        }

        /// <summary>
        /// The cmd getters from here pass DefaultSize, except cmdFolderUp_32 and cmdRefresh16,
        /// which pass literals.
        /// </summary>
        internal static global::System.Drawing.Bitmap cmdAbort
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap cmdAnimationPause
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap cmdAnimationPlay
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap cmdAnimationStop
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap cmdArrowLeft
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap cmdArrowRight
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap cmdBack
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap cmdChangeSelectionPicture
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap cmdClean
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap cmdCollapseAll
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap cmdCreateCopy
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap cmdCreateLink
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap cmdEmpty
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap cmdExpandAll
        {
            get { return BlankPicture(DefaultSize); }
        }

        /// <summary>
        /// This getter passes a literal 32, so each read returns a 32x32 bitmap of 4096 bytes, four
        /// times the pixel count of the 16-pixel cmd getters around it.
        /// </summary>
        internal static global::System.Drawing.Bitmap cmdFolderUp_32
        {
            get { return BlankPicture(32); }
        }

        /// <summary>
        /// The five cmdFont getters make identical calls. A toolbar built from all five gets five
        /// same-sized bitmaps, each a separate object to dispose.
        /// </summary>
        internal static global::System.Drawing.Bitmap cmdFontBold
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap cmdFontColor
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap cmdFontItalic
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap cmdFontStrikeout
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap cmdFontUnderline
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap cmdForce
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap cmdGenerate
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap cmdLogLink
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap cmdNext
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap cmdOk
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap cmdPlay_Small
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap cmdPrevious
        {
            get { return BlankPicture(DefaultSize); }
        }

        /// <summary>
        /// cmdRefresh passes DefaultSize while cmdRefresh16 below passes a literal 16. Both are
        /// 16x16 today, but only cmdRefresh would change if DefaultSize changed.
        /// </summary>
        internal static global::System.Drawing.Bitmap cmdRefresh
        {
            get { return BlankPicture(DefaultSize); }
        }

        /// <summary>
        /// The 16 here is written as a literal with no underscore before it, unlike CmdFolderUp_16.
        /// The getter's argument decides the size either way.
        /// </summary>
        internal static global::System.Drawing.Bitmap cmdRefresh16
        {
            get { return BlankPicture(16); }
        }

        internal static global::System.Drawing.Bitmap cmdRegistration
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap cmdRetry
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap cmdSendSelectionPicture
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap cmdShowHelp
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap cmdShowNavigation
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap cmdStop_Small
        {
            get { return BlankPicture(DefaultSize); }
        }

        /// <summary>
        /// The three element getters pass a literal 64, so each read allocates 16384 bytes of pixel
        /// data. This is the largest size the class produces.
        /// </summary>
        internal static global::System.Drawing.Bitmap elementFolder64
        {
            get { return BlankPicture(64); }
        }

        internal static global::System.Drawing.Bitmap elementNetwork64
        {
            get { return BlankPicture(64); }
        }

        internal static global::System.Drawing.Bitmap elementPackage64
        {
            get { return BlankPicture(64); }
        }

        /// <summary>
        /// The format getters from here through formatUnknown pass DefaultSize. Letters inside
        /// names such as formatBackup_MMIPllStpDbPlan have no effect on the result.
        /// </summary>
        internal static global::System.Drawing.Bitmap formatBackup_MMIPllStp
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap formatBackup_MMIPllStpDbPlan
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap formatBackup_MMIStp
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap formatDatabase
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap formatFirmware_MMIFw
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap formatFirmware_MMIPllDbPlanFw
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap formatFirmware_MMIPllFw
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap formatMMI
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap formatMMIDb
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap formatMMIPll
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap formatPlaylist
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap formatSetup
        {
            get { return BlankPicture(DefaultSize); }
        }

        /// <summary>
        /// formatUnknown is built like every other format getter, so a caller using it as a
        /// fallback gets the usual size.
        /// </summary>
        internal static global::System.Drawing.Bitmap formatUnknown
        {
            get { return BlankPicture(DefaultSize); }
        }

        /// <summary>
        /// The lowercase node getters from here end in a size number that matches the literal each
        /// one passes. nodeDatabase16 passes 16 and nodeDatabase32 passes 32.
        /// </summary>
        internal static global::System.Drawing.Bitmap nodeDatabase16
        {
            get { return BlankPicture(16); }
        }

        internal static global::System.Drawing.Bitmap nodeDatabase16Not
        {
            get { return BlankPicture(16); }
        }

        internal static global::System.Drawing.Bitmap nodeDatabase32
        {
            get { return BlankPicture(32); }
        }

        /// <summary>
        /// Suffixes after the number, such as Hot or Not, leave the size alone. nodeDatabase32Hot
        /// passes 32 exactly like nodeDatabase32, so a hover swap between them keeps the size.
        /// </summary>
        internal static global::System.Drawing.Bitmap nodeDatabase32Hot
        {
            get { return BlankPicture(32); }
        }

        internal static global::System.Drawing.Bitmap nodeDatabase32Not
        {
            get { return BlankPicture(32); }
        }

        /// <summary>
        /// The ERR forms keep the number rule: nodeDatabaseERR16 passes 16, and nodeDatabaseERR32
        /// and nodeDatabaseERR32Hot both pass 32.
        /// </summary>
        internal static global::System.Drawing.Bitmap nodeDatabaseERR16
        {
            get { return BlankPicture(16); }
        }

        internal static global::System.Drawing.Bitmap nodeDatabaseERR32
        {
            get { return BlankPicture(32); }
        }

        internal static global::System.Drawing.Bitmap nodeDatabaseERR32Hot
        {
            get { return BlankPicture(32); }
        }

        /// <summary>
        /// Here the letters OOS come before the number, and the number still decides the size:
        /// nodeDatabaseERROOS16 is 16x16 and nodeDatabaseERROOS32Hot is 32x32.
        /// </summary>
        internal static global::System.Drawing.Bitmap nodeDatabaseERROOS16
        {
            get { return BlankPicture(16); }
        }

        internal static global::System.Drawing.Bitmap nodeDatabaseERROOS32
        {
            get { return BlankPicture(32); }
        }

        internal static global::System.Drawing.Bitmap nodeDatabaseERROOS32Hot
        {
            get { return BlankPicture(32); }
        }

        /// <summary>
        /// The IN and INOOS forms below follow the same pattern, one 16-pixel getter and two
        /// 32-pixel getters each.
        /// </summary>
        internal static global::System.Drawing.Bitmap nodeDatabaseIN16
        {
            get { return BlankPicture(16); }
        }

        internal static global::System.Drawing.Bitmap nodeDatabaseIN32
        {
            get { return BlankPicture(32); }
        }

        internal static global::System.Drawing.Bitmap nodeDatabaseIN32Hot
        {
            get { return BlankPicture(32); }
        }

        internal static global::System.Drawing.Bitmap nodeDatabaseINOOS16
        {
            get { return BlankPicture(16); }
        }

        internal static global::System.Drawing.Bitmap nodeDatabaseINOOS32
        {
            get { return BlankPicture(32); }
        }

        internal static global::System.Drawing.Bitmap nodeDatabaseINOOS32Hot
        {
            get { return BlankPicture(32); }
        }

        /// <summary>
        /// nodeDatabaseOOS16, 32 and 32Hot pass 16, 32 and 32 in turn, matching the other database
        /// state groups.
        /// </summary>
        internal static global::System.Drawing.Bitmap nodeDatabaseOOS16
        {
            get { return BlankPicture(16); }
        }

        internal static global::System.Drawing.Bitmap nodeDatabaseOOS32
        {
            get { return BlankPicture(32); }
        }

        internal static global::System.Drawing.Bitmap nodeDatabaseOOS32Hot
        {
            get { return BlankPicture(32); }
        }

        /// <summary>
        /// The WARN and WARNOOS forms end the database family, with the same 16, 32 and 32 split as
        /// every state group before them.
        /// </summary>
        internal static global::System.Drawing.Bitmap nodeDatabaseWARN16
        {
            get { return BlankPicture(16); }
        }

        internal static global::System.Drawing.Bitmap nodeDatabaseWARN32
        {
            get { return BlankPicture(32); }
        }

        internal static global::System.Drawing.Bitmap nodeDatabaseWARN32Hot
        {
            get { return BlankPicture(32); }
        }

        internal static global::System.Drawing.Bitmap nodeDatabaseWARNOOS16
        {
            get { return BlankPicture(16); }
        }

        internal static global::System.Drawing.Bitmap nodeDatabaseWARNOOS32
        {
            get { return BlankPicture(32); }
        }

        internal static global::System.Drawing.Bitmap nodeDatabaseWARNOOS32Hot
        {
            get { return BlankPicture(32); }
        }

        /// <summary>
        /// nodeEmpty16 and nodeEmpty32 pass literal sizes, so the 32 form covers four times the
        /// pixels of the 16 form.
        /// </summary>
        internal static global::System.Drawing.Bitmap nodeEmpty16
        {
            get { return BlankPicture(16); }
        }

        internal static global::System.Drawing.Bitmap nodeEmpty32
        {
            get { return BlankPicture(32); }
        }

        /// <summary>
        /// The firmware getters repeat the database pattern. The 16 forms pass 16, and the 32,
        /// 32Hot and 32Not forms all pass 32.
        /// </summary>
        internal static global::System.Drawing.Bitmap nodeFirmware16
        {
            get { return BlankPicture(16); }
        }

        internal static global::System.Drawing.Bitmap nodeFirmware16Not
        {
            get { return BlankPicture(16); }
        }

        internal static global::System.Drawing.Bitmap nodeFirmware32
        {
            get { return BlankPicture(32); }
        }

        internal static global::System.Drawing.Bitmap nodeFirmware32Hot
        {
            get { return BlankPicture(32); }
        }

        internal static global::System.Drawing.Bitmap nodeFirmware32Not
        {
            get { return BlankPicture(32); }
        }

        /// <summary>
        /// nodeFolder16 is a separate member from NodeFolder_16 higher up, though both pass 16.
        /// Callers must use one spelling exactly, since names are case sensitive.
        /// </summary>
        internal static global::System.Drawing.Bitmap nodeFolder16
        {
            get { return BlankPicture(16); }
        }

        internal static global::System.Drawing.Bitmap nodeFolder32
        {
            get { return BlankPicture(32); }
        }

        /// <summary>
        /// nodeGT16, nodeGT32 and nodeGT64 give the three sizes the class uses, one each. Reading
        /// all three allocates 1024 + 4096 + 16384 = 21504 bytes of pixel data.
        /// </summary>
        internal static global::System.Drawing.Bitmap nodeGT16
        {
            get { return BlankPicture(16); }
        }

        internal static global::System.Drawing.Bitmap nodeGT32
        {
            get { return BlankPicture(32); }
        }

        internal static global::System.Drawing.Bitmap nodeGT64
        {
            get { return BlankPicture(64); }
        }

        /// <summary>
        /// The MMI getters follow the same split: 16 and 16Not pass 16, and 32, 32Hot and 32Not
        /// pass 32.
        /// </summary>
        internal static global::System.Drawing.Bitmap nodeMMI16
        {
            get { return BlankPicture(16); }
        }

        internal static global::System.Drawing.Bitmap nodeMMI16Not
        {
            get { return BlankPicture(16); }
        }

        internal static global::System.Drawing.Bitmap nodeMMI32
        {
            get { return BlankPicture(32); }
        }

        internal static global::System.Drawing.Bitmap nodeMMI32Hot
        {
            get { return BlankPicture(32); }
        }

        internal static global::System.Drawing.Bitmap nodeMMI32Not
        {
            get { return BlankPicture(32); }
        }

        /// <summary>
        /// The Oversize forms do not grow the result. nodePackage16Oversize passes 16 like
        /// nodePackage16, and nodePackage64Oversize passes 64 like nodePackage64.
        /// </summary>
        internal static global::System.Drawing.Bitmap nodePackage16
        {
            get { return BlankPicture(16); }
        }

        internal static global::System.Drawing.Bitmap nodePackage16Oversize
        {
            get { return BlankPicture(16); }
        }

        internal static global::System.Drawing.Bitmap nodePackage32
        {
            get { return BlankPicture(32); }
        }

        internal static global::System.Drawing.Bitmap nodePackage32Oversize
        {
            get { return BlankPicture(32); }
        }

        internal static global::System.Drawing.Bitmap nodePackage64
        {
            get { return BlankPicture(64); }
        }

        internal static global::System.Drawing.Bitmap nodePackage64Oversize
        {
            get { return BlankPicture(64); }
        }

        /// <summary>
        /// The planogram, playlist and setup node families below each follow the same split of two
        /// 16-pixel getters and three 32-pixel getters.
        /// </summary>
        internal static global::System.Drawing.Bitmap nodePlanogram16
        {
            get { return BlankPicture(16); }
        }

        internal static global::System.Drawing.Bitmap nodePlanogram16Not
        {
            get { return BlankPicture(16); }
        }

        internal static global::System.Drawing.Bitmap nodePlanogram32
        {
            get { return BlankPicture(32); }
        }

        internal static global::System.Drawing.Bitmap nodePlanogram32Hot
        {
            get { return BlankPicture(32); }
        }

        internal static global::System.Drawing.Bitmap nodePlanogram32Not
        {
            get { return BlankPicture(32); }
        }

        internal static global::System.Drawing.Bitmap nodePlaylist16
        {
            get { return BlankPicture(16); }
        }

        internal static global::System.Drawing.Bitmap nodePlaylist16Not
        {
            get { return BlankPicture(16); }
        }

        internal static global::System.Drawing.Bitmap nodePlaylist32
        {
            get { return BlankPicture(32); }
        }

        internal static global::System.Drawing.Bitmap nodePlaylist32Hot
        {
            get { return BlankPicture(32); }
        }

        internal static global::System.Drawing.Bitmap nodePlaylist32Not
        {
            get { return BlankPicture(32); }
        }

        internal static global::System.Drawing.Bitmap nodeSetup16
        {
            get { return BlankPicture(16); }
        }

        internal static global::System.Drawing.Bitmap nodeSetup16Not
        {
            get { return BlankPicture(16); }
        }

        internal static global::System.Drawing.Bitmap nodeSetup32
        {
            get { return BlankPicture(32); }
        }

        internal static global::System.Drawing.Bitmap nodeSetup32Hot
        {
            get { return BlankPicture(32); }
        }

        internal static global::System.Drawing.Bitmap nodeSetup32Not
        {
            get { return BlankPicture(32); }
        }

        /// <summary>
        /// nodeStructure16, 32 and 64 pass their numbers as literals, like nodeGT and nodePackage,
        /// covering all three sizes.
        /// </summary>
        internal static global::System.Drawing.Bitmap nodeStructure16
        {
            get { return BlankPicture(16); }
        }

        internal static global::System.Drawing.Bitmap nodeStructure32
        {
            get { return BlankPicture(32); }
        }

        internal static global::System.Drawing.Bitmap nodeStructure64
        {
            get { return BlankPicture(64); }
        }

        /// <summary>
        /// The obj getters carry no number, so they pass DefaultSize. The Not forms, such as
        /// objAnimationBoxNot, match their base forms in size.
        /// </summary>
        internal static global::System.Drawing.Bitmap objAnimationBox
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap objAnimationBoxNot
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap objBackground
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap objButton
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap objDateTime
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap objLabel
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap objPictureBox
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap objPictureBoxNot
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap objProgressBar
        {
            get { return BlankPicture(DefaultSize); }
        }

        /// <summary>
        /// objQRCodeBox yields a transparent 16x16 bitmap like every obj getter. It contains no
        /// code or data of any kind, only pixels.
        /// </summary>
        internal static global::System.Drawing.Bitmap objQRCodeBox
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap objSelectionPicture
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap objSlider
        {
            get { return BlankPicture(DefaultSize); }
        }

        /// <summary>
        /// The four state getters end the class and pass DefaultSize. A caller mapping a status to
        /// one of them gets equal-sized bitmaps for every status, so no case needs its own sizing.
        /// </summary>
        internal static global::System.Drawing.Bitmap stateInvalid
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap stateOOS
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap stateValid
        {
            get { return BlankPicture(DefaultSize); }
        }

        internal static global::System.Drawing.Bitmap stateWarning
        {
            get { return BlankPicture(DefaultSize); }
        }
    }
}
