/*
 * Declares the named value sets, nested in the static partial class GigaTouchGlobal, that the rest
 * of the program uses for statuses, result codes, file kinds, editor modes, popup buttons and
 * similar choices. Every member has an explicit number, so each name keeps its number even if the
 * list is reordered, and a cast to or from int keeps its meaning. In each enum, the member
 * numbered 0 is also what an unset field or default(T) holds, and that member is not always a None
 * or Unknown. Several enums give one number two names. PopupButtons combines bits so that button
 * sets can be built with | and tested with &.
 */
using System;

namespace GigaTouch
{
    public static partial class GigaTouchGlobal
    {
        /// <summary>
        /// After None, the numbers follow the names in alphabetical order, so they carry no order
        /// of stages; compare members by name, not with &lt; or &gt;.
        /// </summary>
        public enum AUpdaterStatus
        {
            None = 0,
            CheckingNewVersion = 1,
            CheckingParams = 2,
            CreatingCommunicationModule = 3,
            Downloading = 4,
            EstablishingPipe = 5,
            ExecutingUpdateFile = 6,
            FindingUpdateFile = 7,
            Init = 8,
            Start = 9,
            Terminating = 10,
            TerminatingCallingApp = 11
        }

        /// <summary>
        /// GifAnimation is 0, so an unset AnimationType means GifAnimation, not the absence of an
        /// animation.
        /// </summary>
        public enum AnimationType
        {
            GifAnimation = 0,
            VideoAnimation = 1
        }

        /// <summary>
        /// Exit code of the program (Environment.Exit takes it as an int), in the order the command-line help lists them: Ok is 0.
        /// </summary>
        public enum ApplicationResult
        {
            /// <summary>
            /// Ok is 0 and each failure is a distinct positive number, so a zero test separates
            /// success from every failure.
            /// </summary>
            Ok = 0,
            /// <summary>
            /// The numbers run without gaps from 1 to PicturePathNotFound at 19, so a new result
            /// takes 20.
            /// </summary>
            Exception = 1,
            InitializationProblems = 2,
            BadParams = 3,
            FailSyntax = 4,
            FailLogic = 5,
            FailDestinationExists = 6,
            FailExportingMessages = 7,
            FailInvalidProject = 8,
            FailInvalidMenu = 9,
            FailInvalidMMI = 10,
            FailInvalidLanguage = 11,
            FailMenuParsing = 12,
            FailFlowchartCreation = 13,
            BackupFailed = 14,
            FailedToOpenGlobals = 15,
            GlobalsNotFound = 16,
            IncompatibleGlobalsVersion = 17,
            PictureNotFound = 18,
            PicturePathNotFound = 19
        }

        public enum ArchiveObject
        {
            Nothing = 0,
            Folder = 1,
            Package = 2,
            Root = 3,
            Structure = 4,
            Working = 5
        }

        /// <summary>
        /// Empty is 1 here but 2 in CategoryInfoType, which adds Brand, so a cast by number between
        /// the two enums does not keep the name.
        /// </summary>
        public enum BatteryPromoInfoType
        {
            None = 0,
            Empty = 1,
            Enabled = 2,
            Main = 3,
            Message = 4
        }

        public enum BrandType
        {
            None = 0,
            Selection = 1,
            Beans = 2,
            Generic1 = 3,
            Generic2 = 4,
            Main = 5
        }

        public enum CategoryInfoType
        {
            None = 0,
            Brand = 1,
            Empty = 2,
            Enabled = 3,
            Main = 4,
            Message = 5
        }

        public enum ChangeLogEntryType
        {
            BugFix = 0,
            Improvement = 1
        }

        /// <summary>
        /// The numbers follow the names alphabetically, so they do not rank the levels; BetaTester
        /// is 0 and is the value of an unset field.
        /// </summary>
        public enum ChangeLogSecurityLevel
        {
            BetaTester = 0,
            Everyone = 1,
            SuperLavazza = 2,
            SuperUser = 3,
            SuperDalteno = 4
        }

        /// <summary>
        /// Each sort key has two neighbours: the _Alphabetically member is odd and the _Reverse
        /// member is the next even number. For any value above 0, (value + 1) / 2 gives the key
        /// (Code 1, FirstLink 2, Name 3, Status 4), and value % 2 == 0 means reversed. For
        /// Name_Reverse, 6: (6 + 1) / 2 = 3 and 6 % 2 == 0.
        /// </summary>
        public enum DatabaseElementOrder
        {
            None = 0,
            Code_Alphabetically = 1,
            Code_Reverse = 2,
            FirstLink_Alphabetically = 3,
            FirstLink_Reverse = 4,
            Name_Alphabetically = 5,
            Name_Reverse = 6,
            Status_Alphabetically = 7,
            Status_Reverse = 8
        }

        public enum DatabaseElementSolution
        {
            DoNothing = 0,
            NoRetry = 1,
            RemoveFaultyDetail = 2
        }

        /// <summary>
        /// Each general status (Error 2, Inactive 14, Warning 25) is followed by its detailed
        /// members, named Kind_Element_Reason. A range test on the number must use these exact
        /// bounds: Error 2 to 12, Inactive 14 to 22 (InactiveFromId is 15), Warning 25 to 31.
        /// IdNotFound at 13 lies between the Error and Inactive groups.
        /// </summary>
        public enum DatabaseElementStatus
        {
            Unknown = 0,
            Available = 1,
            Error = 2,
            Error_Category_BadCode = 3,
            Error_Category_BadProdReference = 4,
            Error_Category_NoName = 5,
            Error_Planogram_BadProdReference = 6,
            Error_Product_BadCode = 7,
            Error_Product_NoDescription1 = 8,
            Error_Product_NoLinks = 9,
            Error_Promotion_BadCatReference = 10,
            Error_Promotion_BadCode = 11,
            Error_Promotion_BadProdReference = 12,
            IdNotFound = 13,
            Inactive = 14,
            InactiveFromId = 15,
            Inactive_Category_NotVisible = 16,
            Inactive_Category_ReadOnly = 17,
            Inactive_Product_Obsolete = 18,
            Inactive_Product_ReadOnly = 19,
            Inactive_Promotion_NoTimeBands = 20,
            Inactive_Promotion_NotEnabled = 21,
            Inactive_Promotion_ReadOnly = 22,
            /// <summary>
            /// MissingParentId and UsedId, like IdNotFound, belong to none of the Error, Inactive
            /// or Warning ranges.
            /// </summary>
            MissingParentId = 23,
            UsedId = 24,
            Warning = 25,
            Warning_Category_NoLinks = 26,
            Warning_Category_OnlyDefaultLinks = 27,
            Warning_Product_NoLinks = 28,
            Warning_Product_OnlyDefaultLinks = 29,
            Warning_Promotion_NoElements = 30,
            Warning_Promotion_OnlyDefaultElements = 31
        }

        public enum DatabaseSynchronizationAction
        {
            NoModifications = 0,
            AddedToGT = 1,
            AddedToPack = 2,
            PropertiesSynchronized = 3,
            RemovedFromPack = 4
        }

        public enum DefineSource
        {
            dsDefine = 0,
            dsEnum = 1
        }

        public enum DialogType
        {
            openFolder = 0,
            saveFile = 1
        }

        /// <summary>
        /// unknownOrigin is 2, not 0, so an unset DragOrigin reads as externalOrigin.
        /// </summary>
        public enum DragOrigin
        {
            externalOrigin = 0,
            publicOrigin = 1,
            unknownOrigin = 2
        }

        /// <summary>
        /// This type is nested in GigaTouchGlobal, so it is distinct from System.IO.DriveType, and
        /// its numbers differ. A cast by number does not keep the name: Fixed is 3 in System.IO,
        /// but 3 here is Remote.
        /// </summary>
        public enum DriveType
        {
            Unknown = 0,
            CDRom = 1,
            Fixed = 2,
            Remote = 3,
            Removable = 4
        }

        public enum EditorOperation
        {
            None = 0,
            ChangeButton = 1,
            Drag = 2,
            ExtractPicture = 3
        }

        public enum EditorType
        {
            Animation = 0,
            Animations = 1,
            BatteryPromos = 2,
            Categories = 3,
            Images = 4,
            Messages = 5,
            Picture = 6,
            Planograms = 7,
            Playlists = 8,
            Products = 9,
            Promotions = 10,
            Screens = 11,
            Selections = 12,
            Settings = 13,
            SuperUser = 14
        }

        /// <summary>
        /// The Thumbnails members are ordered by name, not by size: 128 is 2, 32 is 3 and 64 is 4,
        /// so a numeric comparison does not compare pixel sizes.
        /// </summary>
        public enum ExplorerViewMode
        {
            Details = 0,
            Icons = 1,
            Thumbnails_128 = 2,
            Thumbnails_32 = 3,
            Thumbnails_64 = 4
        }

        /// <summary>
        /// ImportLocation has the same names at the same numbers, so a cast between the two enums
        /// keeps the name.
        /// </summary>
        public enum ExportLocation
        {
            None = 0,
            FileSystem_Bin = 1,
            FileSystem_Folder = 2,
            Network = 3
        }

        public enum FileCategory
        {
            Documentation = 0,
            Prerequisite = 1,
            Setup = 2,
            Upgrade = 3
        }

        /// <summary>
        /// AddFolder and Import come after Select with the next free numbers rather than in
        /// alphabetical place, so the numbers 0 to 9 stay as they are.
        /// </summary>
        public enum FormOperation
        {
            None = 0,
            Copy = 1,
            Cut = 2,
            Drag = 3,
            Duplicate = 4,
            EditDescription = 5,
            Export = 6,
            Remove = 7,
            Rename = 8,
            Select = 9,
            AddFolder = 10,
            Import = 11
        }

        public enum GenericStateMachineObjectAttributes
        {
            Unknown = 0,
            Animation = 1,
            BatteryPromo = 2,
            Brand = 3,
            Category = 4,
            DateTime = 5,
            Font = 6,
            Language = 7,
            MouseOver = 8,
            ObjectMouseOver = 9,
            ObjectSelected = 10,
            Picture = 11,
            RssText = 12,
            Selection = 13,
            SelectionButton = 14,
            SelectionDescription = 15,
            SelectionMask = 16,
            SelectionNameId = 17,
            SelectionPicture = 18,
            SelectionTriadId = 19,
            Text = 20,
            Visible = 21,
            Zoom = 22
        }

        public enum ImportLocation
        {
            None = 0,
            FileSystem_Bin = 1,
            FileSystem_Folder = 2,
            Network = 3
        }

        /// <summary>
        /// InputboxType has the same names at the same numbers, so a cast between the two keeps the
        /// name. They remain separate types, so one cannot be passed where the other is expected
        /// without a cast.
        /// </summary>
        public enum InputBoxTypes
        {
            Boolean = 0,
            Byte = 1,
            Long = 2,
            String = 3,
            Word = 4
        }

        public enum InputboxType
        {
            Boolean = 0,
            Byte = 1,
            Long = 2,
            String = 3,
            Word = 4
        }

        public enum KeyboardType
        {
            None = 0,
            Container = 1,
            Parameter = 2,
            Selection = 3
        }

        public enum MMIDataLocation
        {
            Unknown = 0,
            FlashMemory = 1,
            Hdd = 2,
            SDCard = 3,
            UsbStick = 4
        }

        /// <summary>
        /// The first member is 0, so an unset send method reads as AllFilesToSeparareFolderOnSD.
        /// </summary>
        public enum MMIItemsSendMethod
        {
            AllFilesToSeparareFolderOnSD = 0,
            OnlyPlaylistsWithTemporaryNames = 1
        }

        /// <summary>
        /// Models are grouped by family prefix, sorted by ordinal name within each family, and each
        /// family has a Generic member. Unknown is 0, so an unset model belongs to no family.
        /// </summary>
        public enum MMIModel
        {
            Unknown = 0,
            CantoTouch_BRASANOR = 1,
            CantoTouch_Batteria = 2,
            CantoTouch_BatteriaBlue = 3,
            CantoTouch_CafeRenlalix = 4,
            CantoTouch_Dalteno = 5,
            CantoTouch_DaltenoTSLNplus = 6,
            CantoTouch_DareaTSB = 7,
            CantoTouch_DareaTSD = 8,
            CantoTouch_Generic = 9,
            CantoTouch_IVS = 10,
            CantoTouch_Lavazza = 11,
            CantoTouch_LavazzaTSLNplus = 12,
            CantoTouch_SelectaAustria = 13,
            CantoTouch_Standard = 14,
            CantoTouch_TSC = 15,
            CantoTouch_TTI = 16,
            CantoTouch_Tordetix = 17,
            CantoTouch_Tower = 18,
            ClickClick_Ferrara = 19,
            ClickClick_Generic = 20,
            ClickClick_Lioni = 21,
            Karisma_1 = 22,
            Karisma_2 = 23,
            Karisma_Generic = 24,
            Mirante_1 = 25,
            Mirante_2 = 26,
            Mirante_Generic = 27,
            OrchestraTouch_1 = 28,
            OrchestraTouch_Generic = 29,
            SambaTouch_1 = 30,
            SambaTouch_Generic = 31
        }

        public enum MMIXmlFile
        {
            None = 0,
            Globals = 1,
            KeyselectionLists = 2,
            Messages = 3,
            Playlists = 4,
            Selections = 5,
            StateMachine = 6
        }

        /// <summary>
        /// These are plain values, not combinable bits: SettingsAndMedia is 2, while MediaOnly |
        /// SettingsOnly gives 1 | 3 = 3, which is SettingsOnly.
        /// </summary>
        public enum ManagedDataTypes
        {
            Default = 0,
            MediaOnly = 1,
            SettingsAndMedia = 2,
            SettingsOnly = 3
        }

        /// <summary>
        /// AllModules is 0, so an unset ManagedModuleTypes means all modules, not none.
        /// </summary>
        public enum ManagedModuleTypes
        {
            AllModules = 0,
            MMIModulesOnly = 1,
            NoModules = 2
        }

        public enum MediaItemStatus
        {
            None = 0,
            Error = 1,
            NotFound = 2,
            Ready = 3,
            Unsupported = 4
        }

        /// <summary>
        /// Where a media file is kept: in the repository or in the unpacked package. Repo is another name of Repository.
        /// </summary>
        public enum MediaLocation
        {
            None = 0,
            Repository = 1,
            Unpacked = 2,
            Internal = 3,
            /// <summary>
            /// Because Repo and Repository share 1, ToString and Enum.GetName may return either
            /// name, and Enum.GetValues lists 1 twice. A switch can have a case label for only one
            /// of the two names.
            /// </summary>
            Repo = Repository
        }

        public enum MediaType
        {
            None = 0,
            Animation = 1,
            Picture = 2,
            SelectionPicture = 3
        }

        public enum MenuOperation
        {
            MenuDirectives = 0,
            MenuFlowchart = 1,
            MenuTable = 2,
            MessagesXml = 3,
            StringFiles = 4
        }

        public enum MenuSetupDirectiveFormat
        {
            FiveFields = 0,
            SixFields = 1,
            Multi = 2
        }

        /// <summary>
        /// The only member is 0, so every value of this type, unless cast from another number, is
        /// FourFields.
        /// </summary>
        public enum MenuStrutDirectiveFormat
        {
            FourFields = 0
        }

        public enum MenuType
        {
            mtClean = 0,
            mtFiller = 1,
            mtTech = 2,
            mtTouch = 3,
            mtUsb = 4
        }

        /// <summary>
        /// Categories, Languages, Products and Promotions have the same numbers in PicturesFiles,
        /// but 5 is Ts here and MMI there, so a cast between the two is only name-preserving up to
        /// 4.
        /// </summary>
        public enum MessagesFiles
        {
            Unknown = 0,
            Categories = 1,
            Languages = 2,
            Products = 3,
            Promotions = 4,
            Ts = 5,
            Vm = 6
        }

        public enum MsgDropDestination
        {
            commonCellDestination = 0,
            languageCellDestination = 1,
            referenceLanguageCellDestination = 2,
            unknownDestination = 3
        }

        public enum MulDropDestination
        {
            commonCellDestination = 0,
            previewCellDestination = 1,
            unknownDestination = 2
        }

        /// <summary>
        /// Members are mostly alphabetical, with the GlobalVariable_ and StateMachine_ variants
        /// right after their base member. StateMachine_Language at 25 comes before
        /// StateMachine_Font at 26, so the numbers are not fully alphabetical.
        /// </summary>
        public enum PackageContentType
        {
            None = 0,
            AnimationFile = 1,
            CategoryPicture = 2,
            CategorySettings = 3,
            GlobalVariable = 4,
            GlobalVariable_BrandCategoriesBatteryPromo = 5,
            GlobalVariable_Font = 6,
            GlobalVariable_Playlist = 7,
            GlobalVariable_Rss = 8,
            GlobalVariable_Selection = 9,
            KeySelectionList = 10,
            Message = 11,
            PictureFile = 12,
            Planograms = 13,
            PlaylistFile = 14,
            PlaylistSetting = 15,
            ProductInfoPicture = 16,
            ProductSelectionPicture = 17,
            ProductSettings = 18,
            PromotionPicture = 19,
            PromotionSettings = 20,
            SelectionDefinition = 21,
            SelectionPictureFile = 22,
            StartupPictureFile = 23,
            StateMachine = 24,
            StateMachine_Language = 25,
            StateMachine_Font = 26
        }

        public enum PackageFormat
        {
            None = 0,
            Backup_MMIPllStp = 1,
            Backup_MMIPllStpDB = 2,
            Backup_MMIStp = 3,
            DB = 4,
            FWUpdate_MMIFW = 5,
            FWUpdate_MMIPllDBFW = 6,
            FWUpdate_MMIPllFW = 7,
            MMI = 8,
            MMIPll = 9,
            MMIPllDb = 10,
            Pll = 11,
            Setup = 12
        }

        /// <summary>
        /// None is 3 and Unknown is 0, so an unset status reads as Unknown; a test for None must
        /// name it and cannot rely on the default.
        /// </summary>
        public enum PackageStatus
        {
            Unknown = 0,
            Closed = 1,
            Closing = 2,
            None = 3,
            Opening = 4,
            Ready = 5
        }

        /// <summary>
        /// The numbers follow the names alphabetically (Error 1, Ok 2, Warning 3), so a larger
        /// value is not a worse or better status.
        /// </summary>
        public enum PackageSubPackageStatus
        {
            None = 0,
            Error = 1,
            Ok = 2,
            Warning = 3
        }

        public enum PackageSubPackageType
        {
            None = 0,
            Database = 1,
            MMI = 2,
            Planogram = 3,
            Playlist = 4,
            Setup = 5
        }

        public enum PictureBoxMoveType
        {
            Bubble = 0,
            Static = 1
        }

        public enum PicturesFiles
        {
            Unknown = 0,
            Categories = 1,
            Languages = 2,
            Products = 3,
            Promotions = 4,
            MMI = 5
        }

        /// <summary>
        /// Classic to Vending take 0 to 7 in alphabetical order, and Advanced, Standard, Local and
        /// Simple continue at 8 to 11. Classic is 0 and is the value of an unset mode.
        /// </summary>
        public enum PlaylistManagementMode
        {
            Classic = 0,
            Direct = 1,
            GlobalVariable = 2,
            International = 3,
            Legacy = 4,
            Old = 5,
            StandardXML = 6,
            Vending = 7,
            Advanced = 8,
            Standard = 9,
            Local = 10,
            Simple = 11
        }

        /// <summary>
        /// Buttons shown by a popup. Yes, No and Cancel are flags (FlagYes, FlagNo, FlagCancel): callers ask for
        /// Yes | No (or their sum), which is YesNo. The other names of a set are aliases of it.
        /// </summary>
        public enum PopupButtons : byte
        {
            /// <summary>
            /// OK uses bit 8, outside the Yes, No and Cancel bits, so OKCancel is 8 | 4 = 12.
            /// </summary>
            OK = 8,
            Yes = 1,
            No = 2,
            FlagYes = Yes,
            FlagNo = No,
            /// <summary>
            /// RetryCancel (36), ForceCancel (68) and LinkCopyCancel (132) each add their own high
            /// bit to FlagCancel. For each of these sets, and for YesNoCancel (7) and OKCancel
            /// (12), (value &amp; FlagCancel) != 0 holds. The largest value, 132, still fits the
            /// byte base type.
            /// </summary>
            FlagCancel = 4,
            YesNo = Yes | No,
            Yes_No = YesNo,
            YesNoCancel = Yes | No | FlagCancel,
            Yes_No_Cancel = YesNoCancel,
            /// <summary>
            /// NoYesCancel and CancelNoYes are also 7, so ToString on 7 may print any of the four
            /// names of that value.
            /// </summary>
            NoYesCancel = YesNoCancel,
            CancelNoYes = YesNoCancel,
            OKCancel = OK | FlagCancel,
            /// <summary>
            /// AbortRetryIgnore has no Cancel bit and uses 16, which YesTryAndNo also contains (3 |
            /// 16 = 19), so (value &amp; 16) != 0 matches both.
            /// </summary>
            AbortRetryIgnore = 16,
            RetryCancel = 32 | FlagCancel,
            ForceCancel = 64 | FlagCancel,
            LinkCopyCancel = 128 | FlagCancel,
            /// <summary>
            /// Without a Flags attribute, ToString prints only the number for a combination with no
            /// member of its own, such as Yes | OK, which prints 9.
            /// </summary>
            YesTryAndNo = YesNo | 16
        }

        /// <summary>
        /// Three members mean no object: Undefined is 0 and the default, None is 10 and Unknown is
        /// 21. A test for "no object" must choose which of them it accepts.
        /// </summary>
        public enum PreviewableScreenObject
        {
            Undefined = 0,
            AnimationBox = 1,
            BooleanInput = 2,
            Button = 3,
            Container = 4,
            DateTime = 5,
            InputBox = 6,
            Label = 7,
            LabelChar = 8,
            List = 9,
            None = 10,
            PageScrollBar = 11,
            ParameterKeyboard = 12,
            PictureBox = 13,
            ProgressBar = 14,
            QRCodeBox = 15,
            ScreenBackground = 16,
            SelectionButton = 17,
            SelectionKeyboard = 18,
            Slider = 19,
            SubScreenCase = 20,
            Unknown = 21
        }

        /// <summary>
        /// PricesFiles has the same names at the same numbers, so a cast between the two keeps the
        /// name.
        /// </summary>
        public enum PriceLinesFiles
        {
            Unknown = 0,
            Products = 1,
            Promotions = 2
        }

        public enum PricesFiles
        {
            Unknown = 0,
            Products = 1,
            Promotions = 2
        }

        public enum ProgressbarStyle
        {
            Continuous = 0,
            Cyclic = 1,
            Step = 2
        }

        public enum ProgressbarType
        {
            Enhanced = 0,
            Ranging = 1,
            Simple = 2
        }

        public enum PromotionElementType
        {
            P = 0,
            C = 1
        }

        public enum PublishLocation
        {
            Computer = 0,
            Internet = 1
        }

        /// <summary>
        /// Everyone is 0, so an unset security level is Everyone.
        /// </summary>
        public enum RemoteFileSecurity
        {
            Everyone = 0,
            SuperUser = 1
        }

        /// <summary>
        /// Result of every operation of the program. Ok is 0: code that keeps the result in an int and casts it back relies on it.
        /// OK and Success are other names of Ok.
        /// </summary>
        public enum RetCodes
        {
            /// <summary>
            /// Unknown is listed first but holds 79, between NotImplemented (78) and
            /// OperationCancelled (80). Since it is not 0, an unset RetCodes reads as Ok, not
            /// Unknown.
            /// </summary>
            Unknown = 79,
            /// <summary>
            /// Including Ok at 0 and Unknown at 79, the numbers run without gaps up to
            /// CannotEditObjectNoFontId at 129, so a new code takes 130.
            /// </summary>
            AllLanguagesUsed = 1,
            Allow = 2,
            BadArguments = 3,
            BinFileNotRecognized = 4,
            BinToFolder_ExtractModule = 5,
            CannotAddPlaylistStep = 6,
            CannotChangeAnimationNoId = 7,
            CannotChangePictureNoId = 8,
            CannotCreateFile = 9,
            CannotCreateFileOrFolder = 10,
            CannotCreateFolder = 11,
            CannotCreateImage = 12,
            CannotDeleteFile = 13,
            CannotDeleteFileOrFolder = 14,
            CannotDeleteFolder = 15,
            CannotDownloadRedirectionary = 16,
            CannotDownloadRepositoryMap = 17,
            CannotDownloadUpgradePackage = 18,
            CannotEstablishPipe = 19,
            CannotExecuteUpdateFile = 20,
            CannotReadRedirectionary = 21,
            CannotReadRepositoryMap = 22,
            CannotReadUpgradePackage = 23,
            CannotRemoveReadonlyItem = 24,
            CategoryLimitReached = 25,
            CategoryNotFound = 26,
            Closed = 27,
            ConnectionProblem = 28,
            CopyFailed = 29,
            DatabaseNotFound = 30,
            Deny = 31,
            DownloadFailed = 32,
            ErrorInImportFile = 33,
            Exception = 34,
            Exception_FileInUse = 35,
            ExtractionFromSafeBox = 36,
            Fail = 37,
            FailButMessageAlreadyShown = 38,
            FailButTraced = 39,
            FileDoesNotExist = 40,
            FileExists = 41,
            FileNameInvalid = 42,
            FileSizeDiffers = 43,
            FileTooLarge = 44,
            FolderDoesNotExist = 45,
            FolderExists = 46,
            FolderToBin_AppendToMain = 47,
            FolderToBin_ModuleCreation = 48,
            GenericError = 49,
            Idle = 50,
            InitProblems = 51,
            InvalidSourceFile = 52,
            LogFileError = 53,
            LogicCheckFailed = 54,
            MMIDoesNotExist = 55,
            MMINotFound = 56,
            MMINotReady = 57,
            MMIOpenFailed = 58,
            MMITooLarge = 59,
            MachineNotFound = 60,
            MessageNotFound = 61,
            MessageNotFoundForLanguage = 62,
            ModuleMissing = 63,
            NoConnection = 64,
            NoEmailProvider = 65,
            NoExportFormat_BadDB = 66,
            NoImageSelected = 67,
            NoNewVersionAvailable = 68,
            NoRowSelected = 69,
            NoScreens = 70,
            NoSelectionId = 71,
            NoSourceFolder = 72,
            NoSourceMMI = 73,
            NoSourceMMIBinFile = 74,
            NoTriadId = 75,
            NoVersionAvailable = 76,
            NodeAlreadyExists = 77,
            NotImplemented = 78,
            Ok = 0,
            OperationCancelled = 80,
            OperationTimeout = 81,
            PathDoesNotExist = 82,
            PictureNotFound = 83,
            PlanogramNotFound = 84,
            PlaylistStepLimitReached = 85,
            PreparedToBeCopiedOnReboot = 86,
            PriceLineNotFound = 87,
            PriceNotFound = 88,
            Processing = 89,
            ProductLimitReached = 90,
            PromotionNotFound = 91,
            ReadOnlyValue = 92,
            SaveUnnecessary = 93,
            SchemaCheckFailed = 94,
            SchemaFileNotFound = 95,
            SelectionPicturesLoadFailed = 96,
            SyntaxCheckFailed = 97,
            TestNotPassed = 98,
            UnableToCreateFileOrFolder = 99,
            UnableToRemoveFileOrFolder = 100,
            UnavailableSubPackages = 101,
            UnknownFileFormat = 102,
            UnknownProject = 103,
            UnsupportedCategoriesVersion = 104,
            UnsupportedDatabaseGTVersion = 105,
            UnsupportedLanguagesVersion = 106,
            UnsupportedMMIVersion = 107,
            UnsupportedPlanogramsVersion = 108,
            UnsupportedProductsVersion = 109,
            UnsupportedPromotionsVersion = 110,
            UpdateFileNotFound = 111,
            WrongParameters = 112,
            /// <summary>
            /// From here the numbers continue after WrongParameters (112) instead of following the
            /// alphabet, so every earlier code keeps its number.
            /// </summary>
            aUpdaterConnectionTimedOut = 113,
            ChangeSameButton = 114,
            Corrupted = 115,
            CutPasteSameLocation = 116,
            CutPasteSubLocation = 117,
            EmptyDirectStep = 118,
            Locked = 119,
            MachineNotCompatible = 120,
            MoveOnSameLocation = 121,
            MoveOnSubLocation = 122,
            NoDestinationFolder = 123,
            NoItemToPaste = 124,
            ProductNotFound = 125,
            PromotionLimitReached = 126,
            TouchRebooting = 127,
            TouchUpdating = 128,
            CannotEditObjectNoFontId = 129,
            /// <summary>
            /// Because OK and Success share 0 with Ok, Enum.GetName and ToString on a zero result
            /// may return any of the three names, and a switch can have a case label for only one
            /// of them.
            /// </summary>
            OK = Ok,
            Success = Ok
        }

        /// <summary>
        /// Disabled is 0, so an unset feed mode means the feed is off.
        /// </summary>
        public enum RssFeedMode
        {
            Disabled = 0,
            Offline = 1,
            Online = 2
        }

        /// <summary>
        /// Create at 3 comes after Safe, out of alphabetical order, and Complete is 0, the default
        /// mode.
        /// </summary>
        public enum SaveMode
        {
            Complete = 0,
            Overwrite = 1,
            Safe = 2,
            Create = 3
        }

        public enum ScreenSaverType
        {
            Bubble = 0,
            Screen = 1
        }

        public enum SelectionMode
        {
            Full = 0,
            Masked = 1,
            Triad = 2
        }

        public enum SelectionState
        {
            None = 0,
            Disabled = 1,
            Dispensing = 2,
            Enabled = 3
        }

        public enum SliderType
        {
            Enhanced = 0,
            Simple = 1,
            Unbalanced = 2
        }

        public enum StandardButtonType
        {
            ImageAndText = 0,
            ImageOnly = 1,
            InLine_ImageOnLeft = 2,
            InLine_ImageOnRight = 3,
            TextOnly = 4
        }

        public enum Structure_ContentType
        {
            File = 0,
            Folder = 1
        }

        /// <summary>
        /// Errors is 0, so an unset result reads as Errors, not NotRun; NotRun has to be assigned
        /// explicitly.
        /// </summary>
        public enum TestResultStatus
        {
            Errors = 0,
            NotRun = 1,
            Passed = 2,
            Running = 3,
            Warnings = 4
        }

        public enum TransferLocation
        {
            Computer = 0,
            VendingMachine = 1
        }

        public enum TransferObject
        {
            Animation = 0,
            Font = 1,
            Message = 2,
            Picture = 3,
            PlaylistItem = 4,
            SelectionPicture = 5,
            Setting = 6
        }

        public enum TransferStatus
        {
            None = 0,
            Error = 1,
            Ok = 2,
            Start = 3,
            Transferring = 4
        }

        /// <summary>
        /// The numbers rise from none (False 0) to some (Partially 1) to all (True 2), so value
        /// &gt;= Partially matches any non-false value. An unset Tribool is False.
        /// </summary>
        public enum Tribool
        {
            False = 0,
            Partially = 1,
            True = 2
        }

        /// <summary>
        /// Unknown is 0 and the default, and False is 1, unlike Tribool. A cast by number between
        /// the two keeps True (2) but turns Tribool.False (0) into Unknown.
        /// </summary>
        public enum UnknowableBool
        {
            Unknown = 0,
            False = 1,
            True = 2,
            Unchecked = 3
        }

        /// <summary>
        /// The members are alphabetical: Checked states take 0 to 5 and Checking states 6 to 11.
        /// For each check, the in-progress value is the done value plus 6, for example
        /// CheckingSchema 8 = CheckedSchema 2 + 6. CheckedLogic is 0, so an unset status reads as
        /// CheckedLogic.
        /// </summary>
        public enum XmlStatus
        {
            CheckedLogic = 0,
            CheckedName = 1,
            CheckedSchema = 2,
            CheckedStructure = 3,
            CheckedSyntax = 4,
            CheckedVersion = 5,
            CheckingLogic = 6,
            CheckingName = 7,
            CheckingSchema = 8,
            CheckingStructure = 9,
            CheckingSyntax = 10,
            CheckingVersion = 11,
            Closed = 12,
            Closing = 13,
            Created = 14,
            Creating = 15,
            Error = 16,
            Loaded = 17,
            Loading = 18,
            Opened = 19,
            Opening = 20,
            Packed = 21,
            Ready = 22,
            Saving = 23,
            Unpacked = 24,
            Unpacking = 25
        }

    }
}
