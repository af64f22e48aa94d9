/*
 * Holds one language's picture or animation entry. The language id, relative file name, read-only
 * flag and design size go to and from XML as attributes, and every other member is runtime state
 * the serializer ignores. The full Windows file name is the repository or unpacked folder, chosen
 * by FileLocation, plus the file-name part of the relative name. File presence, byte count and
 * readable size come from SystemUtil.LoadFileSize and are cached in fields. The constructors run
 * through the Init_XmlCommon_LanguagePicture overloads, which check the extension against the
 * media type and set Status; AddFileSystemInfo later derives the Windows and Linux folders and the
 * storage kind, and pixel sizes and the thumbnail load lazily from the file.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing;
using GigaTouch.GTGlobal;
using GigaTouch.Properties;
using System.IO;
using static GigaTouch.GigaTouchGlobal;

namespace GigaTouch.XmlConversion
{
    /// <summary>
    /// XmlCommon_LanguagePicture
    /// Pictures may have different languageId, so inside a XmlCommon_Picture variable there are more of them.
    /// </summary>
    public class XmlCommon_LanguagePicture
    {
        //--> PRIVATE MEMBERS
        int languageId = -1; // -1: block not started
        /// <summary>
        /// Kept unescaped. Either '/' or '\\' may separate its folders, and AddFileSystemInfo
        /// normalizes both when it derives relativePath.
        /// </summary>
        string relativeFileName = "";
        bool readOnly = false;
        int designWidth = -1; // -1: block not started
        int designHeight = -1; // -1: block not started
        /// <summary>
        /// Real pixel size of the file. Any value of 0 or below makes the Width and Height getters
        /// call LoadSizes again, so an unknown size is probed again on each read.
        /// </summary>
        int width = -1; // -1: not loaded yet
        int height = -1; // -1: not loaded yet
        /// <summary>
        /// Folder part of the relative name with forward slashes. Only AddFileSystemInfo sets it,
        /// so it stays empty until that runs.
        /// </summary>
        string relativePath = "";
        //<-- END - PRIVATE MEMBERS

        //--> PUBLIC ATTRIBUTES

        [XmlAttribute("LanguageId")]
        public int LanguageId
        {
            get { return languageId; }
            set { languageId = value; }
        }

        /// <summary>
        /// The serializer reads and writes the escaped form, and the setter unescapes into the same
        /// field RelativeFileName uses, so both properties always agree.
        /// </summary>
        [XmlAttribute("RelativeFileName")]
        public string EscapedRelativeFileName
        {
            get { return GigaTouch.GigaTouchGlobal.EscapeXmlChars(relativeFileName); }
            set { relativeFileName = GigaTouch.GigaTouchGlobal.UnescapeXmlChars(value); }
        }

        [XmlIgnore]
        public string RelativeFileName
        {
            get { return relativeFileName; }
            set
            {
                // Disk figures are reloaded only when an existing name is replaced; assigning onto
                // an empty name leaves them as they were.
                bool oldRelativeFileNameIsEmpty = (relativeFileName == "");

                relativeFileName = value;

                if (!oldRelativeFileNameIsEmpty)
                {
                    // FullFileName is built from the name just assigned, so the reloaded figures
                    // describe the new file.
                    SystemUtil.LoadFileSize(FullFileName, out fileFoundOnDisk, out bytesOnDisk, out sizeOnDisk, out sizeOnDiskUm);
                }
            }
        }

        [XmlAttribute("GTReadOnly")]
        [DefaultValue("false")]
        public string ReadOnlyString
        {
            // bool.ToString gives "True" or "False", and the setter compares in upper case, so
            // "true", "TRUE" and "True" all set the flag and any other text clears it.
            get { return readOnly.ToString(); }
            set { readOnly = (value.ToUpper() == "true".ToUpper()); }
        }

        [XmlIgnore]
        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; }
        }

        [XmlAttribute("DesignWidth")]
        [DefaultValue(-1)]
        public int DesignWidth
        {
            get { return designWidth; }
            set { designWidth = value; }
        }

        [XmlAttribute("DesignHeight")]
        [DefaultValue(-1)]
        public int DesignHeight
        {
            get { return designHeight; }
            set { designHeight = value; }
        }

        [XmlIgnore]
        public int Width // real width
        {
            // With the initial -1, the first read calls LoadSizes, which assigns both width and
            // height through their setters.
            get { if (width <= 0) LoadSizes(); return width; }
            set { width = value; }
        }

        [XmlIgnore]
        public int Height
        {
            get { if (height <= 0) LoadSizes(); return height; }
            set { height = value; }
        }

        [XmlIgnore]
        public string Extension
        {
            // Taken from the file-name part only, so a dot in a folder name cannot affect it.
            get { return SystemUtil.GetFileExtension(Name_ext); }
        }

        [XmlIgnore]
        public string Name_ext
        {
            get
            {
                return SystemUtil.GetFileName_Ext(relativeFileName);
            }
            set
            {
                // This local shadows the relativePath field, so the setter changes only
                // relativeFileName and leaves the field alone.
                string relativePath = "";
                string relativePath_win;
                string rFN = "";

                // With no name yet, the value is stored whole and is not combined with any folder.
                if (relativeFileName == "") // in this case the value contains the full value of relativeFileName.
                {
                    relativeFileName = value;
                    return;
                }

                // Keeps the current folder and swaps only the name: for "img\\a.png" and value
                // "b.png", the folder is "img" and the combined name becomes "img\\b.png" before
                // conversion.
                relativePath_win = SystemUtil.GetFilePath(relativeFileName).TrimEnd('\\');

                rFN = GigaTouch.GTGlobal.PathManager.GetLinuxDestination(relativePath_win + "\\" + value);
                // With no folder part, any leading '/' from PathManager.GetLinuxDestination is
                // removed so the stored name stays relative.
                relativePath = (relativePath_win == "" ? rFN.TrimStart('/') : rFN);

                relativeFileName = relativePath;
            }
        }

        [XmlIgnore]
        public string Name_noExt
        {
            get
            {
                return SystemUtil.GetFileName_noExt(Name_ext);
            }
        }

        /// <summary>
        /// Path of the media in case it is a external data file. It is empty in case of media belonging to the executable graphic file.
        /// </summary>
        [XmlIgnore]
        string path_linux = "";
        string path_repository = "";
        string path_unpacked = "";

        [XmlIgnore]
        public string Path_Win
        {
            get
            {
                // FileLocation Unpacked selects path_unpacked, and every other location falls back
                // to path_repository.
                if (fileLocation == MediaLocation.Unpacked)
                {
                    return path_unpacked;
                }
                else
                {
                    return path_repository;
                }
            }
        }

        [XmlIgnore]
        public string RelativePath
        {
            get { return relativePath; }
        }

        [XmlIgnore]
        public string Path_Unpacked
        {
            get { return path_unpacked; }
            set { path_unpacked = value; }
        }

        [XmlIgnore]
        public string Path_Repository
        {
            get { return path_repository; }
            set { path_repository = value; }
        }

        [XmlIgnore]
        public string Path_Linux
        {
            get { return path_linux; }
            set { path_linux = value; }
        }

        [XmlIgnore]
        public string FullFileName
        {
            get
            {
                // Exactly one backslash joins the parts: Path_Win "repo\\img\\" and Name_ext
                // "a.png" give "repo\\img\\a.png", while an empty Path_Win gives just "a.png".
                return Path_Win.TrimEnd('\\') + (Path_Win != "" ? "\\" : "") + Name_ext;
            }
        }


        /// <summary>
        /// Starts as Repository; the six-argument Init also sets it back to Repository when it
        /// ends.
        /// </summary>
        MediaLocation fileLocation = MediaLocation.Repository;

        [XmlIgnore]
        public MediaLocation FileLocation
        {
            get { return fileLocation; }
            set { fileLocation = value; }
        }

        MMIDataLocation dataLocation = MMIDataLocation.Unknown;

        [XmlIgnore]
        public MMIDataLocation DataLocation
        {
            get { return dataLocation; }
            set { dataLocation = value; }
        }

        long bytesOnDisk = 0;

        [XmlIgnore]
        public long BytesOnDisk
        {
            get { return bytesOnDisk; }
            set { bytesOnDisk = value; }
        }

        decimal sizeOnDisk = 0.0M;

        [XmlIgnore]
        public decimal SizeOnDisk
        {
            get { return sizeOnDisk; }
            set { sizeOnDisk = value; }
        }

        string sizeOnDiskUm = "B";

        [XmlIgnore]
        public string SizeOnDiskUm
        {
            get { return sizeOnDiskUm; }
            set { sizeOnDiskUm = value; }
        }

        bool fileFoundOnDisk = false;

        [XmlIgnore]
        public bool FileFoundOnDisk
        {
            // Only a false value triggers a disk check, so once the file is seen the cached true
            // is returned until the setter changes it.
            get { if (!fileFoundOnDisk) fileFoundOnDisk = SystemUtil.FileExists(FullFileName); return fileFoundOnDisk; }
            set { fileFoundOnDisk = value; }
        }

        MediaType type = MediaType.None;

        [XmlIgnore]
        public MediaType Type
        {
            get { return type; }
            set { type = value; }
        }

        MediaItemStatus status = MediaItemStatus.NotFound;

        [XmlIgnore]
        public MediaItemStatus Status
        {
            get { return status; }
            set { status = value; }
        }

        Image thumb = null;

        [XmlIgnore]
        public Image Thumb
        {
            get
            {
                // The first read loads sizes and then a thumbnail scaled to those sizes; later
                // reads return the cached Image.
                if (thumb == null)
                {
                    LoadSizes();
                    LoadThumb();
                }
                return thumb;
            }
            set 
            {
                // A non-null value replaces the reference without disposing the old image, and
                // null disposes the held image before clearing it.
                if (value != null)
                {
                    thumb = value;
                }
                else
                {
                    if (thumb != null)
                    {
                        thumb.Dispose();
                        thumb = null;
                    }
                }
            } 
        }

        [XmlIgnore]
        public bool HasLocks
        {
            // Locks are reported from the read-only flag alone.
            get { return readOnly; }
        }

        bool edited = false;

        [XmlIgnore]
        public bool Edited
        {
            get { return edited; }
            set { edited = value; }
        }

        //<-- END - PUBLIC ATTRIBUTES


        //--> PUBLIC METHODS

        public XmlCommon_LanguagePicture()
        {
            // An empty name takes the empty branch of Init, giving type None, status NotFound and
            // zero disk figures.
            Init_XmlCommon_LanguagePicture(MediaType.None, -1, "", -1, -1, false);
        }

        public XmlCommon_LanguagePicture(MediaType pType)
        {
            Init_XmlCommon_LanguagePicture(pType, -1, "", -1, -1, false);
        }

        public XmlCommon_LanguagePicture(MediaType pType, int pLanguageId, string pRelativeFileName, bool pReadOnly)
        {
            Init_XmlCommon_LanguagePicture(pType, pLanguageId, pRelativeFileName,  pReadOnly);
        }

        public XmlCommon_LanguagePicture(MediaType pType, int pLanguageId, string pRelativeFileName, int pDesignWidth, int pDesignHeight, bool pReadOnly)
        {
            Init_XmlCommon_LanguagePicture(pType, pLanguageId, pRelativeFileName, pDesignWidth, pDesignHeight, pReadOnly);
        }

        public XmlCommon_LanguagePicture(MediaType pType, int pLanguageId, string pRelativeFileName, bool pReadOnly, string pPath_Linux, string pPath_Repository, string pPath_Unpacked, MediaLocation pLocation)
        {
            Init_XmlCommon_LanguagePicture(pType, pLanguageId, pRelativeFileName, -1, -1, pReadOnly, pPath_Linux, pPath_Repository, pPath_Unpacked, pLocation);
        }

        public XmlCommon_LanguagePicture(MediaType pType, int pLanguageId, string pRelativeFileName, int pDesignWidth, int pDesignHeight, bool pReadOnly, string pPath_Linux, string pPath_Repository, string pPath_Unpacked, MediaLocation pLocation)
        {
            Init_XmlCommon_LanguagePicture(pType, pLanguageId, pRelativeFileName, pDesignWidth, pDesignHeight, pReadOnly, pPath_Linux, pPath_Repository, pPath_Unpacked, pLocation);
        }

        public void Init_XmlCommon_LanguagePicture(MediaType pType, int pLanguageId, string pRelativeFileName, bool pReadOnly)
        {
            Init_XmlCommon_LanguagePicture(pType, pLanguageId, pRelativeFileName, -1, -1, pReadOnly);
        }

        public void Init_XmlCommon_LanguagePicture(MediaType pType, int pLanguageId, string pRelativeFileName, bool pReadOnly, string pPath_Linux, string pPath_Repository, string pPath_Unpacked, MediaLocation pLocation)
        {
            Init_XmlCommon_LanguagePicture(pType, pLanguageId, pRelativeFileName, -1, -1, pReadOnly, pPath_Linux, pPath_Repository, pPath_Unpacked, pLocation);
        }

        public void Init_XmlCommon_LanguagePicture(MediaType pType, int pLanguageId, string pRelativeFileName, int pDesignWidth, int pDesignHeight, bool pReadOnly)
        {
            bool formatOk = false;

            long bytesOnDiskLoc = 0;
            decimal sizeOnDiskLoc = 0.0M;
            string sizeOnDiskUmLoc = "";
            bool fileFoundOnDiskLoc = false;

            // The XML-backed fields are assigned first, so the FullFileName lookup below already
            // uses the new name.
            languageId = pLanguageId;
            relativeFileName = pRelativeFileName;
            readOnly = pReadOnly;
            designWidth = pDesignWidth;
            designHeight = pDesignHeight;

            // An empty name clears the disk figures and marks the entry NotFound without touching
            // the file system; type is not assigned on this path.
            if (relativeFileName == "")
            {
                bytesOnDisk = 0;
                sizeOnDisk = 0.0M;
                sizeOnDiskUm = "B";
                fileFoundOnDisk = false;
                status = MediaItemStatus.NotFound;
            }
            else
            {
                // Path_Win here depends on fileLocation and the path fields as they stand on
                // entry, which the ten-argument overload sets just before calling this one.
                SystemUtil.LoadFileSize(FullFileName, out fileFoundOnDiskLoc, out bytesOnDiskLoc, out sizeOnDiskLoc, out sizeOnDiskUmLoc);

                bytesOnDisk = bytesOnDiskLoc;
                sizeOnDisk = sizeOnDiskLoc;
                sizeOnDiskUm = sizeOnDiskUmLoc;
                fileFoundOnDisk = fileFoundOnDiskLoc;

                // Only Picture, SelectionPicture and Animation are checked, and the extension
                // comes from pRelativeFileName. Any other type leaves formatOk false, which yields
                // Unsupported and leaves type unchanged.
                switch (pType)
                {
                    case MediaType.Picture: formatOk = GigaTouchGlobal.IsSupportedPictureFormat(SystemUtil.GetFileExtension(pRelativeFileName)); break;
                    case MediaType.SelectionPicture: formatOk = GigaTouchGlobal.IsSupportedPictureFormat(SystemUtil.GetFileExtension(pRelativeFileName)); break;
                    case MediaType.Animation: formatOk = GigaTouchGlobal.IsSupportedAnimationFormat(SystemUtil.GetFileExtension(pRelativeFileName)); break;
                }

                if (formatOk)
                {
                    this.type = pType;

                    // Sizes are read whether or not the file was found.
                    LoadSizes();

                    // Ready needs both a supported format and a file on disk, and thumbnails are
                    // built here only when the user setting LoadThumbsWhileOpening is on.
                    if (fileFoundOnDiskLoc)
                    {
                        if (Program.UserConfig.LoadThumbsWhileOpening)
                        {
                            LoadSizes();
                            LoadThumb();
                        }

                        status = MediaItemStatus.Ready;
                    }
                    else
                        status = MediaItemStatus.NotFound;
                }
                else
                {
                    status = MediaItemStatus.Unsupported;
                }
            }

            // The location is reset on every path through this overload, whatever it was on entry.
            this.fileLocation = MediaLocation.Repository;
        }

        public void Init_XmlCommon_LanguagePicture(MediaType pType, int pLanguageId, string pRelativeFileName, int pDesignWidth, int pDesignHeight, bool pReadOnly, string pPath_Linux, string pPath_Repository, string pPath_Unpacked, MediaLocation pLocation)
        {
            long bytesOnDiskLoc = 0;
            decimal sizeOnDiskLoc = 0.0M;
            string sizeOnDiskUmLoc = "";
            bool fileFoundOnDiskLoc = false;

            // This pass looks the file up with the given paths and location. It resets the
            // location, so the location is set again below and size and presence are read again.
            path_linux = pPath_Linux;
            path_repository = pPath_Repository;
            path_unpacked = pPath_Unpacked;
            fileLocation = pLocation;

            Init_XmlCommon_LanguagePicture(pType, pLanguageId, pRelativeFileName, pDesignWidth, pDesignHeight, pReadOnly);

            fileLocation = pLocation;


            // Type and Status from the inner call are kept; only the four disk fields are
            // refreshed, now with FileLocation set to pLocation.
            SystemUtil.LoadFileSize(FullFileName, out fileFoundOnDiskLoc, out bytesOnDiskLoc, out sizeOnDiskLoc, out sizeOnDiskUmLoc);

            bytesOnDisk = bytesOnDiskLoc;
            sizeOnDisk = sizeOnDiskLoc;
            sizeOnDiskUm = sizeOnDiskUmLoc;
            fileFoundOnDisk = fileFoundOnDiskLoc;
        }

        /// <summary>
        /// Passes empty Linux and storage prefixes. Every string starts with "", so the first check
        /// below matches and DataLocation becomes FlashMemory.
        /// </summary>
        public RetCodes AddFileSystemInfo( string pRepositoryPath, string pUnpackedPath)
        {
            return AddFileSystemInfo(pRepositoryPath, pUnpackedPath, "", "", "", "", "");
        }

        public RetCodes AddFileSystemInfo( string pRepositoryPath,
                                           string pUnpackedPath, 
                                           string pLinuxPath, 
                                           string pFlashPath,
                                           string pSDPath, 
                                           string pHddPath, 
                                           string pUsbPath)
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                // Normalizes both separators. For "img/sub/a.png" it takes the folder part
                // SystemUtil.GetFilePath returns for "img\\sub\\a.png" and turns it back to
                // forward slashes, and a name with no separator gives "".
                relativePath = (RelativeFileName.Replace('/', '\\').Contains("\\") ? SystemUtil.GetFilePath(RelativeFileName.Replace('/', '\\')) : "").Replace('\\', '/');

                // A relative folder that begins with PathManager.App_Linux counts as no folder,
                // ignoring leading slashes on both sides, so the Windows folders below are not
                // extended with it.
                relativePath = relativePath.TrimStart('/').StartsWith(PathManager.App_Linux.TrimStart('/')) ? "" : relativePath;

                // A Linux folder is built only when one is given; otherwise any earlier path_linux
                // is kept.
                if (pLinuxPath != "")
                    path_linux = pLinuxPath + "/" + relativePath;
                
                // The relative folder is appended with no separator in between, so the base
                // folders must already end with a backslash or be empty.
                path_repository = pRepositoryPath + relativePath.Replace('/', '\\');
                path_unpacked = pUnpackedPath + relativePath.Replace('/', '\\');

                // This runs after path_repository and path_unpacked are set, so Path_Win already
                // reflects the new folders.
                if (path_linux == "")
                    path_linux = PathManager.GetLinuxDestination(Path_Win);

                // The first matching prefix wins, checked in the order Flash, SD, Hdd, Usb, and an
                // empty prefix matches any path.
                if (path_linux.StartsWith(pFlashPath))
                    dataLocation = MMIDataLocation.FlashMemory;
                else if (path_linux.StartsWith(pSDPath))
                    dataLocation = MMIDataLocation.SDCard;
                else if (path_linux.StartsWith(pHddPath))
                    dataLocation = MMIDataLocation.Hdd;
                else if (path_linux.StartsWith(pUsbPath))
                    dataLocation = MMIDataLocation.UsbStick;
                else
                    dataLocation = MMIDataLocation.Unknown;

                // The disk figures are reset before the lookup, whose own outputs then replace
                // them.
                bytesOnDisk = 0;
                sizeOnDisk = 0.0M;
                sizeOnDiskUm = "B";

                // The code from LoadFileSize is the method's result, and any exception is logged
                // by WriteException and its code returned instead.
                ret = SystemUtil.LoadFileSize(FullFileName,
                                              out fileFoundOnDisk,
                                              out bytesOnDisk,
                                              out sizeOnDisk,
                                              out sizeOnDiskUm);
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// It creates a new XmlCommon_LanguagePicture object given its spec. 
        /// </summary>
        /// <param name="pCopy">The object to copy.</param>
        public XmlCommon_LanguagePicture(XmlCommon_LanguagePicture pCopy)
        {
            if (pCopy != null)
            {
                // Reads the source through its properties, so FileFoundOnDisk on the source may
                // check the disk while being copied. relativePath and edited are not copied.
                languageId = pCopy.LanguageId;
                relativeFileName = pCopy.RelativeFileName;
                readOnly = pCopy.ReadOnly;
                designWidth = pCopy.DesignWidth;
                designHeight = pCopy.DesignHeight;

                path_linux = pCopy.Path_Linux;
                path_repository = pCopy.Path_Repository;
                path_unpacked = pCopy.Path_Unpacked;
                fileLocation = pCopy.FileLocation;
                dataLocation = pCopy.DataLocation;
                bytesOnDisk = pCopy.BytesOnDisk;
                sizeOnDisk = pCopy.SizeOnDisk;
                sizeOnDiskUm = pCopy.SizeOnDiskUm;
                fileFoundOnDisk = pCopy.FileFoundOnDisk;

                status = pCopy.Status;
                type = pCopy.Type;

                // The thumbnail is not shared: this copy loads its own sizes and Image from the
                // file, so each instance disposes only its own thumbnail.
                LoadSizes();
                LoadThumb();
            }
            else
                Init_XmlCommon_LanguagePicture(MediaType.None, -1, "", -1, -1, false);

        }

        public override string ToString()
        {
            return ToString(0);
        }

        public string ToString(int tabLevel)
        {
            // For tabLevel 1, id 2 and name "a.png", it returns a newline, the indent from
            // StringManager.AddTab, then "Media: Id=2\t RelativeFileName=a.png", adding "
            // ReadOnly" when the flag is set.
            return Environment.NewLine + StringManager.AddTab(tabLevel) + "Media: Id=" + languageId.ToString() + "\t RelativeFileName=" + relativeFileName + (readOnly ? " ReadOnly" : "");
        }

        public void LoadSizes()
        {
            int width = 0;
            int height = 0;

            // These locals shadow the fields, and the results are stored through the Width and
            // Height setters.
            SystemUtil.GetPictureSizes(this.FullFileName, out width, out height);

            this.Width = width;
            this.Height = height;
        }

        public System.Drawing.Image GetImage()
        {
            // Always inserts a backslash, unlike FullFileName, so an empty Path_Win gives a name
            // starting with "\\".
            return GetImage(Path_Win + "\\" + Name_ext);
        }

        public System.Drawing.Image GetImage(string fullFileName)
        {
            System.Drawing.Image image = null;
            // For animations, only GIF files are decoded. Any other extension gets the NodeVideo
            // placeholder and is marked Ready without touching the file, and a missing GIF keeps
            // NoVideo with Status unchanged.
            if (type == MediaType.Animation)
            {
                image = Resources.NoVideo;
                if (this.Extension.ToUpper() != ".GIF")
                {
                    image = Resources.NodeVideo;
                    status = MediaItemStatus.Ready;
                }
                else if (File.Exists(fullFileName))
                {
                    // The whole file is read into memory first, so it is closed once
                    // File.ReadAllBytes returns and the Image decodes from the MemoryStream.
                    image = Bitmap.FromStream(new MemoryStream(File.ReadAllBytes(fullFileName)));

                    if (image != null)
                        status = MediaItemStatus.Ready;
                    else
                        status = MediaItemStatus.Error;
                }
                else
                {
                    image = Resources.NoVideo;
                }
            }
            else
            {
                // For pictures, a missing file returns the NoPicture placeholder and leaves Status
                // unchanged.
                image = Resources.NoPicture;
                if (File.Exists(fullFileName))
                {
                    image = Bitmap.FromStream(new MemoryStream(File.ReadAllBytes(fullFileName)));

                    if (image != null)
                        status = MediaItemStatus.Ready;
                    else
                        status = MediaItemStatus.Error;
                }
            }

            return image;
        }

        public Image GetThumb(bool pGrayScale, int pWidth, int pHeight)
        {
            Image image = null;

            // Builds a separate thumbnail at the requested size without touching the cached one,
            // and converts it to gray afterwards when asked.
            image = LoadThumb(this.Path_Win + "\\" + Name_ext, pWidth, pHeight);

            if (pGrayScale)
                image = GigaTouch.GTGlobal.ImageManager.ColorToGray(image);

            return image;
        }

        public void LoadThumb()
        {
            LoadThumb(false);
        }

        public void LoadThumb(bool pFullSize)
        {
            // Disposes the cached thumbnail first. Width and Height may call LoadSizes, and the
            // new thumbnail is scaled to the file's real size.
            DisposeThumb();
            thumb = LoadThumb(this.Path_Win + "\\" + Name_ext, this.Width, this.Height);
        }

        public void LoadThumb(string fullFileName)
        {
            DisposeThumb();
            // Caches a thumbnail of a fixed 50x50 size for the given file.
            thumb = LoadThumb(fullFileName, 50, 50);
        }

        /// <summary>
        /// Remember to dispose the returned Image.
        /// </summary>
        public Image LoadThumb(string fullFileName, int pWidth, int pHeight)
        {
            Image image = null;
            Image imageThumb = null;

            // Placeholders cover the cases with no decodable image: NoVideo for a missing
            // animation, NodeVideo for a non-GIF one, and NoPicture for a missing picture.
            // GetImage may update Status along the way.
            if (type == MediaType.Animation)
            {
                imageThumb = Resources.NoVideo;
                if (SystemUtil.FileExists(fullFileName))
                {
                    if (this.Extension.ToUpper() != ".GIF")
                    {
                        imageThumb = Resources.NodeVideo;
                    }
                    else
                    {
                        image = GetImage(fullFileName);
                        if (image != null)
                        {
                            imageThumb = GigaTouch.GTGlobal.ImageManager.GetThumbnailImage(image, pWidth, pHeight, true);
                            // The full-size image is only a source for scaling, so it is disposed
                            // at once and only the thumbnail is returned.
                            image.Dispose();
                            image = null;
                        }
                    }
                }
            }
            else
            {
                imageThumb = Resources.NoPicture;
                if (SystemUtil.FileExists(fullFileName))
                {
                    image = GetImage(fullFileName);
                    if (image != null)
                    {
                        imageThumb = GigaTouch.GTGlobal.ImageManager.GetThumbnailImage(image, pWidth, pHeight, true);
                        image.Dispose();
                        image = null;
                    }
                }
            }

            return imageThumb;
        }

        public RetCodes DisposeThumb()
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                // Any exception from Dispose is logged and its code returned.
                if (thumb != null)
                    thumb.Dispose();
                thumb = null;
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        //<-- END - PUBLIC METHODS

    }
}
