/*
 * Defines the objects that XmlSerializer maps to the media entries and per-language steps of a
 * playlist definition, and attaches file-system facts to each media entry. XmlPlaylists_Media
 * holds the serialized attributes (Id, RelativeFileName, GTReadOnly and the design size) plus
 * unserialized state: a repository folder, an unpacked folder, a Linux destination, a location
 * flag that picks one of the two Windows folders, and size and existence data from
 * SystemUtil.LoadFileSize. The animation and picture subclasses always run the parameterless base
 * constructor first, then overwrite fields through the base properties and force their own
 * MediaType. Folders and location must be set before a size lookup, because every lookup goes
 * through FullFileName, which is built from them. XmlPlaylists_LanguageStep is a separate record
 * that pairs a language id with a content id and a lock flag.
 */
namespace GigaTouch.XmlConversion
{
    /// <summary>
    /// Xml media object
    /// </summary>
    public class XmlPlaylists_Media
    {
        /// <summary>
        /// Backing flag for both ReadOnlyString, which is the serialized GTReadOnly attribute, and
        /// ReadOnly; HasLocks also reports it.
        /// </summary>
        private bool readOnly = false;
        /// <summary>
        /// Written to the Id attribute; every default path and every null-input path stores -1
        /// here.
        /// </summary>
        private int id = -1;
        [System.Xml.Serialization.XmlAttribute("Id")]
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        /// <summary>
        /// Serialized as RelativeFileName. Name_ext, Extension, Name_noExt and FullFileName are all
        /// derived from this string, and an empty value makes the initializers skip the disk-size
        /// lookup.
        /// </summary>
        private string definitionFileName = "";
        [System.Xml.Serialization.XmlAttribute("RelativeFileName")]
        public string DefinitionFileName
        {
            get { return definitionFileName; }
            set { definitionFileName = value; }
        }
        [System.Xml.Serialization.XmlAttribute("GTReadOnly")]
        [System.ComponentModel.DefaultValue("false")]
        public string ReadOnlyString
        {
            // bool.ToString yields "True" or "False", so the attribute is written with a capital
            // letter.
            get { return readOnly.ToString(); }
            // The comparison ignores case: "true" or "True" sets the flag, and any other text,
            // such as "yes" or "1", clears it. A null value throws NullReferenceException from
            // ToUpper.
            set { readOnly = (value.ToUpper() == "true".ToUpper()); }
        }
        [System.Xml.Serialization.XmlIgnore]
        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; }
        }

        /// <summary>
        /// The design size is serialized as given; the default constructors and the null-copy paths
        /// store -1.
        /// </summary>
        private int designWidth;
        [System.Xml.Serialization.XmlAttribute("DesignWidth")]
        public int DesignWidth
        {
            get { return designWidth; }
            set { designWidth = value; }
        }

        private int designHeight;
        [System.Xml.Serialization.XmlAttribute("DesignHeight")]
        public int DesignHeight
        {
            get { return designHeight; }
            set { designHeight = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string Extension
        {
            // Recomputed from Name_ext on every read, so it follows any change to
            // DefinitionFileName; nothing is cached.
            get { return SystemUtil.GetFileExtension(Name_ext); }
        }
        [System.Xml.Serialization.XmlIgnore]
        public string Name_ext
        {
            // Recomputed from definitionFileName through SystemUtil.GetFileName_Ext on every read;
            // FullFileName appends this value to Path_Win.
            get { return SystemUtil.GetFileName_Ext(definitionFileName); }
        }
        [System.Xml.Serialization.XmlIgnore]
        public string Name_noExt
        {
            get { return SystemUtil.GetFileName_noExt(Name_ext); }
        }
        [System.Xml.Serialization.XmlIgnore]
        public string Path_Win
        {
            get 
            {
                // Repository selects path_Repository; any other MediaLocation value selects
                // path_Unpacked.
                if (location == GigaTouchGlobal.MediaLocation.Repository)
                    return path_Repository;
                else
                    return path_Unpacked;
            }
        }
        /// <summary>
        /// Linux-side destination. It is stored but never used in FullFileName, and
        /// AddFileSystemInfo derives it from Path_Win.
        /// </summary>
        private string path_Linux = "";
        /// <summary>
        /// One of the two Windows folders that Path_Win chooses between, used when Location is not
        /// Repository.
        /// </summary>
        private string path_Unpacked = "";
        [System.Xml.Serialization.XmlIgnore]
        public string Path_Unpacked
        {
            get
            {
                return path_Unpacked;
            }
            set
            {
                path_Unpacked = value;
            }
        }
        /// <summary>
        /// The folder that Path_Win and FullFileName use while Location is Repository, which is the
        /// value the initializers set.
        /// </summary>
        private string path_Repository = "";
        [System.Xml.Serialization.XmlIgnore]
        public string Path_Repository
        {
            get
            {
                return path_Repository;
            }
            set
            {
                path_Repository = value;
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public string Path_Linux
        {
            get 
            {
                return path_Linux;
            }
            set
            {
                path_Linux = value;
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public string FullFileName
        {
            // Trailing backslashes are trimmed and exactly one is added back. So Path_Win
            // "C:\Media\\" with Name_ext "a.png" gives "C:\Media\a.png", and an empty Path_Win
            // gives just "a.png" with no leading separator.
            get { return Path_Win.TrimEnd('\\') + (Path_Win != "" ? "\\" : "") + Name_ext; }
        }
        /// <summary>
        /// Not serialized. The subclasses force Animation or Picture, while InitGlobal_Media takes
        /// the type from the caller.
        /// </summary>
        private GigaTouchGlobal.MediaType mediaType;
        [System.Xml.Serialization.XmlIgnore]
        public GigaTouchGlobal.MediaType MediaType
        {
            get { return mediaType; }
            set { mediaType = value; }
        }
        /// <summary>
        /// Chooses the folder that Path_Win, and so FullFileName, uses. InitGlobal_Media and
        /// InitGlobal_Animation reset it to Repository, so a caller that wants another location
        /// must set it after them.
        /// </summary>
        private GigaTouchGlobal.MediaLocation location;
        [System.Xml.Serialization.XmlIgnore]
        public GigaTouchGlobal.MediaLocation Location
        {
            get { return location; }
            set { location = value; }
        }
        /// <summary>
        /// bytesOnDisk, sizeOnDisk and sizeOnDiskUm are filled together by SystemUtil.LoadFileSize,
        /// or set to zero with unit "B" when there is no file name; none of them is serialized.
        /// </summary>
        private long bytesOnDisk;
        [System.Xml.Serialization.XmlIgnore]
        public long BytesOnDisk
        {
            get { return bytesOnDisk; }
            set { bytesOnDisk = value; }
        }
        private decimal sizeOnDisk = 0.0M;
        [System.Xml.Serialization.XmlIgnore]
        public decimal SizeOnDisk
        {
            get { return sizeOnDisk; }
            set { sizeOnDisk = value; }
        }
        private string sizeOnDiskUm = "B";
        [System.Xml.Serialization.XmlIgnore]
        public string SizeOnDiskUm
        {
            get { return sizeOnDiskUm; }
            set { sizeOnDiskUm = value; }
        }

        private bool fileFoundOnDisk = false;
        [System.Xml.Serialization.XmlIgnore]
        public bool FileFoundOnDisk
        {
            get
            {
                // Only a false value triggers a recheck. Each read while the flag is false calls
                // SystemUtil.FileExists on FullFileName and stores the result, while a true value
                // is returned without touching the disk until the setter clears it. A read can
                // therefore change state and access the file system.
                if (!fileFoundOnDisk)
                    fileFoundOnDisk = SystemUtil.FileExists(FullFileName);
                return fileFoundOnDisk;
            }
            set { fileFoundOnDisk = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool HasLocks
        {
            get 
            {
                // For a media entry, only the read-only flag counts as a lock.
                return readOnly;
            }
        }

        public XmlPlaylists_Media()
        {
            // XmlSerializer and every subclass constructor start here. With an empty name no disk
            // lookup happens, and the object ends with id -1, MediaType None, design size -1,
            // empty folders and Location Repository.
            InitGlobal_Media(-1, "", GigaTouchGlobal.MediaType.None, -1, -1, false);
        }

        public XmlPlaylists_Media(
            int pId,
            string pDefinitionFileName,
            GigaTouchGlobal.MediaType pType,
            int pDesignWidth,
            int pDesignHeight)
        {
            // readOnly defaults to false. The size is looked up from Name_ext alone, because the
            // folder fields are still empty at this point.
            InitGlobal_Media(pId, pDefinitionFileName, pType, pDesignWidth, pDesignHeight, false);
        }
        public XmlPlaylists_Media(
            int pId,
            string pDefinitionFileName,
            GigaTouchGlobal.MediaType pType,
            int pDesignWidth,
            int pDesignHeight,
            bool pReadOnly)
        {
            InitGlobal_Media(pId, pDefinitionFileName, pType, pDesignWidth, pDesignHeight, pReadOnly);
        }
        private void InitGlobal_Media(
            int pId,
            string pDefinitionFileName,
            GigaTouchGlobal.MediaType pType,
            int pDesignWidth,
            int pDesignHeight,
            bool pReadOnly)
        {
            // These locals receive LoadFileSize's out values, which are then copied into the
            // fields.
            long _BytesOnDisk = 0;
            decimal _SizeOnDisk = 0;
            string _SizeOnDiskUm = "";
            bool _FileFoundOnDisk = false;
            // The fields are assigned before the size lookup because FullFileName reads
            // definitionFileName.
            id = pId;
            definitionFileName = pDefinitionFileName;
            readOnly = pReadOnly;
            mediaType = pType;
            designWidth = pDesignWidth;
            designHeight = pDesignHeight;
            // An empty name means there is no file: the size fields are set to zero with unit "B"
            // and the disk is not accessed.
            if (definitionFileName == "")
            {
                bytesOnDisk = 0;
                sizeOnDisk = 0;
                sizeOnDiskUm = "B";
                fileFoundOnDisk = false;
            } else {
                // Only constructors call this method, and they do so before assigning any folder,
                // so path_Repository and path_Unpacked still hold "" and FullFileName is just
                // Name_ext here.
                SystemUtil.LoadFileSize(FullFileName, out _FileFoundOnDisk, out _BytesOnDisk, out _SizeOnDisk, out _SizeOnDiskUm);
                bytesOnDisk = _BytesOnDisk;
                sizeOnDisk = _SizeOnDisk;
                sizeOnDiskUm = _SizeOnDiskUm;
                fileFoundOnDisk = _FileFoundOnDisk;
            }
            // The folders are cleared and Location is set to Repository after the lookup. A
            // constructor that needs other folders must therefore assign them after this call and
            // look the size up again, as the ten-argument constructor does.
            path_Repository = "";
            path_Unpacked = "";
            location = GigaTouchGlobal.MediaLocation.Repository;
        }
        public XmlPlaylists_Media(
            int pId,
            string pDefinitionFileName,
            GigaTouchGlobal.MediaType pType,
            int pDesignWidth,
            int pDesignHeight,
            bool pReadOnly,
            string pPath_Linux,
            string pPath_Repository,
            string pPath_Unpacked,
            GigaTouchGlobal.MediaLocation pLocation)
        {
            long _BytesOnDisk = 0;
            decimal _SizeOnDisk = 0;
            string _SizeOnDiskUm = "";
            bool _FileFoundOnDisk = false;
            // Runs first because InitGlobal_Media clears the folders and location that the next
            // lines assign.
            InitGlobal_Media(pId, pDefinitionFileName, pType, pDesignWidth, pDesignHeight, pReadOnly);
            path_Linux = pPath_Linux;
            path_Repository = pPath_Repository;
            path_Unpacked = pPath_Unpacked;
            location = pLocation;
            // This second lookup runs with the real folders and location in effect, and it
            // replaces the name-only result that InitGlobal_Media stored.
            SystemUtil.LoadFileSize(FullFileName, out _FileFoundOnDisk, out _BytesOnDisk, out _SizeOnDisk, out _SizeOnDiskUm);
            bytesOnDisk = _BytesOnDisk;
            sizeOnDisk = _SizeOnDisk;
            sizeOnDiskUm = _SizeOnDiskUm;
            fileFoundOnDisk = _FileFoundOnDisk;
        }
        /// <summary>
        /// Places an existing entry under the given repository and unpacked roots, derives the
        /// Linux destination, and refreshes the size and existence data. Location should already be
        /// set, because path_Linux is built from Path_Win.
        /// </summary>
        public void AddFileSystemInfo(
            string pRepositoryPath,
            string pUnpackedPath)
        {
            // When DefinitionFileName contains a backslash, the SystemUtil.GetFilePath value of
            // that name, with any '/' turned into '\', is appended to both Windows roots.
            // Otherwise both folders are the given roots unchanged.
            path_Repository = pRepositoryPath + (DefinitionFileName.Contains("\\") ? SystemUtil.GetFilePath(DefinitionFileName.Replace('/', '\\')) : "");
            path_Unpacked = pUnpackedPath + (DefinitionFileName.Contains("\\") ? SystemUtil.GetFilePath(DefinitionFileName.Replace('/', '\\')) : "");
            // Must follow the two assignments above, because Path_Win reads them. For a name with
            // a backslash, the GetFilePath value is already inside Path_Win; for a name without
            // one, GetFilePath of the raw name is appended here. Trailing backslashes are trimmed
            // before the string goes to PathManager.GetLinuxDestination.
            path_Linux = GigaTouch.GTGlobal.PathManager.GetLinuxDestination((Path_Win.TrimEnd('\\') + "\\" + (DefinitionFileName.Contains("\\") ? "" : SystemUtil.GetFilePath(DefinitionFileName))).TrimEnd('\\'));
            bytesOnDisk = 0;
            sizeOnDisk = 0.0M;
            sizeOnDiskUm = "B";
            // Writes straight into the fields through out, including the cached existence flag, so
            // FileFoundOnDisk matches the new FullFileName.
            SystemUtil.LoadFileSize(FullFileName, out fileFoundOnDisk, out bytesOnDisk, out sizeOnDisk, out sizeOnDiskUm);
        }

        public XmlPlaylists_Media(XmlPlaylists_Media pCopy)
        {
            // A null source yields the same state as the parameterless constructor.
            if (pCopy != null)
            {
                this.id = pCopy.Id;
                this.definitionFileName = pCopy.DefinitionFileName;
                designWidth = pCopy.DesignWidth;
                designHeight = pCopy.DesignHeight;
                readOnly = pCopy.ReadOnly;
                mediaType = pCopy.MediaType;
                path_Linux = pCopy.Path_Linux;
                path_Repository = pCopy.Path_Repository;
                path_Unpacked = pCopy.Path_Unpacked;
                location = pCopy.Location;
                bytesOnDisk = pCopy.BytesOnDisk;
                sizeOnDisk = pCopy.SizeOnDisk;
                sizeOnDiskUm = pCopy.SizeOnDiskUm;
                // Reading pCopy.FileFoundOnDisk can itself call FileExists on the source's
                // FullFileName when the source's cached flag is false.
                fileFoundOnDisk = pCopy.FileFoundOnDisk;
            } else
                InitGlobal_Media(-1, "", GigaTouchGlobal.MediaType.None, -1, -1, false);
        }
        public XmlPlaylists_Media(GigaTouch.Package.MediaItemFromXml pMediaItem)
        {
            if (pMediaItem != null)
            {
                this.id = pMediaItem.Id;
                // Joins the item's Linux-style relative folder and file name with one '/':
                // "media/pics/" and "a.png" give "media/pics/a.png", and an empty folder gives
                // "/a.png".
                this.definitionFileName = pMediaItem.RelativePath_Linux.TrimEnd('/') + "/" + pMediaItem.ItemName_ext;
                // Only the id, name and read-only flag are taken. No size lookup runs, so the size
                // fields keep their initializers (0, unit "B"), and MediaType, Location and the
                // design size keep their type defaults.
                readOnly = pMediaItem.ReadOnly;
            }
            else
                InitGlobal_Media(-1, "", GigaTouchGlobal.MediaType.None, -1, -1, false);
        }
        public override string ToString()
        {
            return ToString(0);
        }
        public string ToString(int tabLevel)
        {
            string _ToString = "";
            // The text begins with a newline, so consecutive entries each start on their own line.
            // A tab separates Id from RelativeFileName, and " ReadOnly" is appended only when the
            // flag is set.
            _ToString += System.Environment.NewLine + GigaTouch.GTGlobal.StringManager.AddTab(tabLevel) + "Media: Id=" + id.ToString() + "\t RelativeFileName=" + definitionFileName + (readOnly ? " ReadOnly" : "");
            return _ToString;
        }
    }

    /// <summary>
    /// Xml media of type animation object
    /// </summary>
    public class XmlPlaylists_Animation : XmlPlaylists_Media
    {
        /// <summary>
        /// The raw Cache attribute text, initialized to "No". Whatever was read is kept as is, so
        /// other spellings are written back unchanged.
        /// </summary>
        private string cache = "No";
        [System.Xml.Serialization.XmlAttribute("Cache")]
        public string StringCache
        {
            get { return cache; }
            set { cache = value; }
        }
        [System.Xml.Serialization.XmlIgnore]
        public bool Cache
        {
            get 
            {
                string _StrCache = "";
                _StrCache = cache.ToUpper();
                // The check ignores case: YES, TRUE and OK read as true, and anything else, such
                // as "1" or "Y", reads as false.
                return (_StrCache == "YES" || _StrCache == "TRUE" || _StrCache == "OK");
            }
            // The setter always normalizes to "Yes" or "No".
            set { cache = value ? "Yes" : "No"; }
        }

        /// <summary>
        /// The base parameterless constructor has already run; this applies the defaults again with
        /// MediaType Animation.
        /// </summary>
        public XmlPlaylists_Animation()
        {
            //load default data in superclass (XmlPlaylists_Media)
            InitGlobal_Animation(-1, "", false, -1, -1, false);
        }
        public XmlPlaylists_Animation(
            int pId,
            string pRelativeFileName)
        {
            //load default data in superclass (XmlPlaylists_Media)
            InitGlobal_Animation(pId, pRelativeFileName, false, -1, -1, false);
        }
        public XmlPlaylists_Animation(
            int pId,
            string pRelativeFileName,
            bool pChache,
            int pDesignWidth,
            int pDesignHeight)
        {
            //load default data in superclass (XmlPlaylists_Media)
            InitGlobal_Animation(pId, pRelativeFileName, pChache, pDesignWidth, pDesignHeight, false);
        }
        public XmlPlaylists_Animation(
            int pId,
            string pRelativeFileName,
            bool pChache,
            int pDesignWidth,
            int pDesignHeight,
            bool pReadOnly)
        {
            //load default data in superclass (XmlPlaylists_Media)
            InitGlobal_Animation(pId, pRelativeFileName, pChache, pDesignWidth, pDesignHeight, pReadOnly);
        }
        public XmlPlaylists_Animation(
            int pId,
            string pRelativeFileName,
            bool pChache,
            int pDesignWidth,
            int pDesignHeight,
            bool pReadOnly,
            string pLinux,
            string pRepository,
            string pUnpacked)
        {
            // The folders are set before InitGlobal_Animation so that its size lookup uses
            // pRepository. That method forces Location to Repository, but unlike InitGlobal_Media
            // it does not clear the folders.
            Path_Repository = pRepository;
            Path_Unpacked = pUnpacked;
            Path_Linux = pLinux;
            InitGlobal_Animation(pId, pRelativeFileName, pChache, pDesignWidth, pDesignHeight, pReadOnly);
        }
        private void InitGlobal_Animation(
            int pId,
            string pRelativeFileName,
            bool pChache,
            int pDesignWidth,
            int pDesignHeight,
            bool pReadOnly)
        {
            long _BytesOnDisk = 0;
            decimal _SizeOnDisk = 0;
            string _SizeOnDiskUm = "";
            bool _FileFoundOnDisk = false;
            // Assigns through the base properties because the base fields are private.
            Id = pId;
            DefinitionFileName = pRelativeFileName;
            cache = pChache ? "Yes" : "No";
            DesignWidth = pDesignWidth;
            DesignHeight = pDesignHeight;
            ReadOnly = pReadOnly;
            // Type and location are forced here, replacing whatever the implicit base constructor
            // stored.
            MediaType = GigaTouchGlobal.MediaType.Animation;
            Location = GigaTouchGlobal.MediaLocation.Repository;
            if (DefinitionFileName == "")
            {
                BytesOnDisk = 0;
                SizeOnDisk = 0;
                SizeOnDiskUm = "B";
                FileFoundOnDisk = false;
            }
            else
            {
                // Location was just set to Repository, so FullFileName here is Path_Repository
                // plus Name_ext. Path_Repository is still "" unless the caller set it before this
                // call.
                SystemUtil.LoadFileSize(FullFileName, out _FileFoundOnDisk, out _BytesOnDisk, out _SizeOnDisk, out _SizeOnDiskUm);
                BytesOnDisk = _BytesOnDisk;
                SizeOnDisk = _SizeOnDisk;
                SizeOnDiskUm = _SizeOnDiskUm;
                FileFoundOnDisk = _FileFoundOnDisk;
            }
        }
        public XmlPlaylists_Animation(
            int pId,
            string pDefinitionFileName,
            bool pChache,
            int pDesignWidth,
            int pDesignHeight,
            bool pReadOnly,
            string pPath_Linux,
            string pPath_Repository,
            string pPath_Unpacked,
            GigaTouchGlobal.MediaLocation pLocation)
        {
            long _BytesOnDisk = 0;
            decimal _SizeOnDisk = 0;
            string _SizeOnDiskUm = "";
            bool _FileFoundOnDisk = false;
            // Runs first because it forces Location to Repository, so pLocation has to be applied
            // afterwards.
            InitGlobal_Animation(pId, pDefinitionFileName, pChache, pDesignWidth, pDesignHeight, pReadOnly);
            Path_Linux = pPath_Linux;
            Path_Repository = pPath_Repository;
            Path_Unpacked = pPath_Unpacked;
            Location = pLocation;
            // Repeats the lookup with pLocation in effect, replacing the result computed under
            // Repository.
            SystemUtil.LoadFileSize(FullFileName, out _FileFoundOnDisk, out _BytesOnDisk, out _SizeOnDisk, out _SizeOnDiskUm);
            BytesOnDisk = _BytesOnDisk;
            SizeOnDisk = _SizeOnDisk;
            SizeOnDiskUm = _SizeOnDiskUm;
            FileFoundOnDisk = _FileFoundOnDisk;
        }

        public XmlPlaylists_Animation(XmlPlaylists_Animation pCopy)
        {
            if (pCopy != null)
            {
                // Only the id, name, raw cache text and read-only flag are copied. The type,
                // design size, folders and size data keep what the implicit base constructor set:
                // MediaType None, design size -1, empty folders and zero size.
                this.Id = pCopy.Id;
                this.DefinitionFileName = pCopy.DefinitionFileName;
                this.cache = pCopy.StringCache;
                this.ReadOnly = pCopy.ReadOnly;
            }
            else
                InitGlobal_Animation(-1, "", false, -1, -1, false);
        }
        public XmlPlaylists_Animation(GigaTouch.Package.MediaItemFromXml pMediaItem)
        {
            if (pMediaItem != null)
            {
                this.Id = pMediaItem.Id;
                // Same '/' join as in the base constructor: folder "anim/" and name "x.gif" give
                // "anim/x.gif".
                this.DefinitionFileName = pMediaItem.RelativePath_Linux.TrimEnd('/') + "/" + pMediaItem.ItemName_ext;
                // The item's bool becomes "Yes" or "No", so the stored text is always normalized
                // on this path.
                this.cache = pMediaItem.Cache ? "Yes" : "No";
                this.ReadOnly = pMediaItem.ReadOnly;
                this.MediaType = GigaTouchGlobal.MediaType.Animation;
            }
            else
                InitGlobal_Animation(-1, "", false, -1, -1, false);
        }
        public override string ToString()
        {
            return ToString(0);
        }
        public string ToString(int tabLevel)
        {
            // The base ToString(int) is not virtual, so this version runs only through an
            // XmlPlaylists_Animation reference or through the ToString() override. Called through
            // an XmlPlaylists_Media reference, ToString(int) returns text without the Cache part.
            return base.ToString(tabLevel) + " Cache=" + cache.ToString();
        }
    }

    /// <summary>
    /// Xml media of type picture object
    /// </summary>
    public class XmlPlaylists_Picture : XmlPlaylists_Media
    {
        /// <summary>
        /// The base parameterless constructor has already run; this applies the defaults again with
        /// MediaType Picture.
        /// </summary>
        public XmlPlaylists_Picture()
        {
            //load default data in superclass (XmlPlaylists_Media)
            InitGlobal_Picture(-1, "", -1, -1, false);
        }
        public XmlPlaylists_Picture(
            int pId,
            string pRelativeFileName,
            int pDesignWidth,
            int pDesignHeight)
        {
            //load default data in superclass (XmlPlaylists_Media)
            InitGlobal_Picture(pId, pRelativeFileName, pDesignWidth, pDesignHeight, false);
        }
        public XmlPlaylists_Picture(
            int pId,
            string pRelativeFileName,
            int pDesignWidth,
            int pDesignHeight,
            bool pReadOnly)
        {
            //load default data in superclass (XmlPlaylists_Media)
            InitGlobal_Picture(pId, pRelativeFileName, pDesignWidth, pDesignHeight, pReadOnly);
        }
        public XmlPlaylists_Picture(
            int pId,
            string pRelativeFileName,
            int pDesignWidth,
            int pDesignHeight,
            bool pReadOnly,
            string pLinux,
            string pRepository,
            string pUnpacked)
        {
            // The folders are set first. InitGlobal_Picture changes neither them nor Location,
            // which the base constructor left at Repository, so its size lookup uses pRepository.
            Path_Repository = pRepository;
            Path_Unpacked = pUnpacked;
            Path_Linux = pLinux;
            InitGlobal_Picture(pId, pRelativeFileName, pDesignWidth, pDesignHeight, pReadOnly);
        }
        /// <summary>
        /// Stores the id, name and read-only flag, forces MediaType Picture, and loads the size
        /// data for the current FullFileName.
        /// </summary>
        private void InitGlobal_Picture(
            int pId,
            string pRelativeFileName,
            int pDesignWidth,
            int pDesignHeight,
            bool pReadOnly)
        {
            long _BytesOnDisk = 0;
            decimal _SizeOnDisk = 0;
            string _SizeOnDiskUm = "";
            bool _FileFoundOnDisk = false;
            Id = pId;
            DefinitionFileName = pRelativeFileName;
            ReadOnly = pReadOnly;
            MediaType = GigaTouchGlobal.MediaType.Picture;
            // An empty name sets the size fields to zero with unit "B" and skips the disk.
            if (DefinitionFileName == "")
            {
                BytesOnDisk = 0;
                SizeOnDisk = 0;
                SizeOnDiskUm = "B";
                FileFoundOnDisk = false;
            }
            else
            {
                // FullFileName uses the current Location and folders: Repository and
                // Path_Repository unless a caller changed them before this call.
                SystemUtil.LoadFileSize(FullFileName, out _FileFoundOnDisk, out _BytesOnDisk, out _SizeOnDisk, out _SizeOnDiskUm);
                BytesOnDisk = _BytesOnDisk;
                SizeOnDisk = _SizeOnDisk;
                SizeOnDiskUm = _SizeOnDiskUm;
                FileFoundOnDisk = _FileFoundOnDisk;
            }
        }
        public XmlPlaylists_Picture(
            int pId,
            string pDefinitionFileName,
            int pDesignWidth,
            int pDesignHeight,
            bool pReadOnly,
            string pPath_Linux,
            string pPath_Repository,
            string pPath_Unpacked,
            GigaTouchGlobal.MediaLocation pLocation)
        {
            long _BytesOnDisk = 0;
            decimal _SizeOnDisk = 0;
            string _SizeOnDiskUm = "";
            bool _FileFoundOnDisk = false;
            // Runs before pLocation is applied, so the lookup below replaces the result that the
            // initializer computed.
            InitGlobal_Picture(pId, pDefinitionFileName, pDesignWidth, pDesignHeight, pReadOnly);
            Path_Linux = pPath_Linux;
            Path_Repository = pPath_Repository;
            Path_Unpacked = pPath_Unpacked;
            Location = pLocation;
            // Looks the size up again with the caller's folders and location.
            SystemUtil.LoadFileSize(FullFileName, out _FileFoundOnDisk, out _BytesOnDisk, out _SizeOnDisk, out _SizeOnDiskUm);
            BytesOnDisk = _BytesOnDisk;
            SizeOnDisk = _SizeOnDisk;
            SizeOnDiskUm = _SizeOnDiskUm;
            FileFoundOnDisk = _FileFoundOnDisk;
        }
        public XmlPlaylists_Picture(XmlPlaylists_Picture pCopy)
        {
            if (pCopy != null)
            {
                this.Id = pCopy.Id;
                this.DefinitionFileName = pCopy.DefinitionFileName;
                this.ReadOnly = pCopy.ReadOnly;
                // The type is forced to Picture. The folders, location and size data are not
                // copied and keep the base constructor's defaults.
                this.MediaType = GigaTouchGlobal.MediaType.Picture;
                this.DesignWidth = pCopy.DesignWidth;
                this.DesignHeight = pCopy.DesignHeight;
            } else
                InitGlobal_Picture(-1, "", -1, -1, false);
        }
        public XmlPlaylists_Picture(GigaTouch.Package.MediaItemFromXml pMediaItem)
        {
            if (pMediaItem != null)
            {
                this.Id = pMediaItem.Id;
                // Same '/' join as in the base constructor; the design size is also taken from the
                // item here, and no size lookup runs.
                this.DefinitionFileName = pMediaItem.RelativePath_Linux.TrimEnd('/') + "/" + pMediaItem.ItemName_ext;
                this.ReadOnly = pMediaItem.ReadOnly;
                this.MediaType = GigaTouchGlobal.MediaType.Picture;
                this.DesignWidth = pMediaItem.DesignWidth;
                this.DesignHeight = pMediaItem.DesignHeight;
            }
            else
                InitGlobal_Picture(-1, "", -1, -1, false);
        }
    }

    /// <summary>
    /// Xml language step object of playlist
    /// </summary>
    public class XmlPlaylists_LanguageStep
    {
        /// <summary>
        /// Serialized as LanguageId; every default path stores -1.
        /// </summary>
        private int languageId = -1;
        [System.Xml.Serialization.XmlAttribute("LanguageId")]
        public int LanguageId
        {
            get { return languageId; }
            set { languageId = value; }
        }

        private int contentId = -1;
        [System.Xml.Serialization.XmlAttribute("ContentId")]
        public int ContentId
        {
            get { return contentId; }
            set { contentId = value; }
        }

        /// <summary>
        /// Lock flag for the content id, serialized as the GTContentIdReadOnly string below.
        /// </summary>
        private bool contentIdReadOnly = false;
        [System.Xml.Serialization.XmlAttribute("GTContentIdReadOnly")]
        [System.ComponentModel.DefaultValue("false")]
        public string ContentIdReadOnlyString
        {
            get { return contentIdReadOnly.ToString(); }
            // Same parsing as ReadOnlyString: "true" in any case sets the flag, any other text
            // clears it, and null throws from ToUpper.
            set { contentIdReadOnly = (value.ToUpper() == "true".ToUpper()); }
        }
        [System.Xml.Serialization.XmlIgnore]
        public bool ContentIdReadOnly
        {
            get { return contentIdReadOnly; }
            set { contentIdReadOnly = value; }
        }
        [System.Xml.Serialization.XmlIgnore]
        public bool HasLocks
        {
            // Only the content-id flag counts as a lock for a language step.
            get { return contentIdReadOnly; }
        }

        public XmlPlaylists_LanguageStep()
        {
            InitXmlPlaylists_LanguageStep(-1, -1, false);
        }
        public XmlPlaylists_LanguageStep(int pLanguageId)
        {
            InitXmlPlaylists_LanguageStep(pLanguageId, -1, false);
        }
        public XmlPlaylists_LanguageStep(int pLanguageId, int pContentId)
        {
            InitXmlPlaylists_LanguageStep(pLanguageId, pContentId, false);
        }
        public XmlPlaylists_LanguageStep(int pLanguageId, int pContentId, bool pContentIdRO)
        {
            InitXmlPlaylists_LanguageStep(pLanguageId, pContentId, pContentIdRO);
        }
        /// <summary>
        /// Shared by every constructor; the defaults are -1 for both ids and false for the lock.
        /// </summary>
        private void InitXmlPlaylists_LanguageStep(int pLanguageId, int pContentId, bool pContentIdRO)
        {
            languageId = pLanguageId;
            contentId = pContentId;
            contentIdReadOnly = pContentIdRO;
        }

        public XmlPlaylists_LanguageStep(XmlPlaylists_LanguageStep pCopy)
        {
            // A null source gives the same values as the parameterless constructor.
            if (pCopy != null)
                InitXmlPlaylists_LanguageStep(pCopy.LanguageId, pCopy.ContentId, pCopy.ContentIdReadOnly);
            else
                InitXmlPlaylists_LanguageStep(-1, -1, false);
        }
        public override string ToString()
        {
            return ToString(0);
        }
        public string ToString(int tabLevel)
        {
            string _ToString = "";
            // Prints the content id, followed by "(RO) " when locked. After the tab prefix,
            // content 7 when locked gives "LanguageId=Content:Id=7(RO) ". Unlike the media text,
            // this text does not start with a newline.
            _ToString += GigaTouch.GTGlobal.StringManager.AddTab(tabLevel) + "LanguageId=Content:Id=" + contentId.ToString() + (contentIdReadOnly ? "(RO) " : "");
            return _ToString;
        }
    }
}
