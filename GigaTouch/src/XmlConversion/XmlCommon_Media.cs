/*
 * Holds one media entry (picture, selection picture or animation) that is stored as a few XML
 * attributes and linked at run time to a file on disk. Most constructors go through the
 * seven-argument Init_XmlCommon_Media, which checks the extension against the media type, measures
 * the file with SystemUtil.LoadFileSize and sets Status. AddFileSystemInfo later splits
 * RelativeFileName into a folder, builds the Linux, repository and unpacked paths and classifies
 * the storage location. FileLocation picks which Windows folder feeds Path_Win and FullFileName,
 * so it must be set before any size lookup or image load that should use it. Images are decoded
 * from an in-memory copy of the file and shrunk into a cached thumbnail held by the instance.
 */
#region Using directives

using System;
using System.Windows;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using static GigaTouch.GigaTouchGlobal;
using GigaTouch.GTGlobal;
using GigaTouch.Properties;

#endregion

namespace GigaTouch.XmlConversion
{
    /// <summary>
    /// Only Id, the escaped relative file name, the read-only text and the two design sizes are XML
    /// attributes; every other public property is marked XmlIgnore and is rebuilt at run time.
    /// </summary>
    public class XmlCommon_Media
    {
        #region Costructor and disposor

        /// <summary>
        /// Parameterless form used by XmlSerializer; it starts an entry with an empty name, Status
        /// NotFound, group All and FileLocation Repository, and the serializer then fills the
        /// attribute properties.
        /// </summary>
        public XmlCommon_Media()
        {
            // vedi Init_XmlCommon_Media
            Init_XmlCommon_Media(MediaType.None, -1, "", "All", false);
        }
        /// <summary>
        /// Because the file name is empty, the type check is skipped, so Type keeps its default
        /// value and only Status NotFound is set; pType has no effect here.
        /// </summary>
        public XmlCommon_Media(MediaType pType)
        {
            // vedi Init_XmlCommon_Media
            Init_XmlCommon_Media(pType, -1, "", "All", -1, -1, false);
        }

        /// <summary>
        /// Both design sizes are -1, which makes DesignWidth and DesignHeight fall back to the
        /// width and height fields.
        /// </summary>
        public XmlCommon_Media(
            MediaType pType,
            int pId,
            string pRelativeFileName,
            string pMediaGroup,
            bool pReadOnly)
        {
            // vedi Init_XmlCommon_Media
            Init_XmlCommon_Media(pType, pId, pRelativeFileName, pMediaGroup, -1, -1, pReadOnly);
        }

        /// <summary>
        /// The file is measured under the current FileLocation and Windows paths, which still hold
        /// their field defaults here; FileLocation becomes Repository afterwards.
        /// </summary>
        public XmlCommon_Media(
            MediaType pType,
            int pId,
            string pRelativeFileName,
            string pMediaGroup,
            int pDesignWidth,
            int pDesignHeight,
            bool pReadOnly)
        {
            // vedi Init_XmlCommon_Media
            Init_XmlCommon_Media(pType, pId, pRelativeFileName, pMediaGroup, pDesignWidth, pDesignHeight, pReadOnly);
        }

        // pPath_Linux di norma e' vuoto perche e' calcolato all'inizio, 
        // per la compatibilita' pero' lo lascio
        public XmlCommon_Media(
            MediaType pType,
            int pId,
            string pRelativeFileName,
            string pMediaGroup,
            bool pReadOnly,
            string pPath_Linux,
            string pPath_Repository,
            string pPath_Unpacked,
            MediaLocation pLocation)
        {
            // vedi Init_XmlCommon_Media
            Init_XmlCommon_Media(pType, pId, pRelativeFileName, pMediaGroup, -1, -1, pReadOnly, pPath_Linux, pPath_Repository, pPath_Unpacked, pLocation);
        }

        // pPath_Linux di norma e' vuoto perche e' calcolato all'inizio, 
        // per la compatibilita' pero' lo lascio
        public XmlCommon_Media(
            MediaType pType,
            int pId,
            string pRelativeFileName,
            string pMediaGroup,
            int pDesignWidth,
            int pDesignHeight,
            bool pReadOnly,
            string pPath_Linux,
            string pPath_Repository,
            string pPath_Unpacked,
            MediaLocation pLocation)
        {
            // vedi Init_XmlCommon_Media
            Init_XmlCommon_Media(pType, pId, pRelativeFileName, pMediaGroup, pDesignWidth, pDesignHeight, pReadOnly, pPath_Linux, pPath_Repository, pPath_Unpacked, pLocation);
        }

        /// <summary>
        /// Forwards with both design sizes set to -1.
        /// </summary>
        public void Init_XmlCommon_Media(
            MediaType pType,
            int pId,
            string pRelativeFileName,
            string pMediaGroup,
            bool pReadOnly)
        {
            Init_XmlCommon_Media(pType, pId, pRelativeFileName, pMediaGroup, -1, -1, pReadOnly);
        }

        /// <summary>
        /// Core initializer: it stores the plain fields, then either resets the sizes for an empty
        /// name or measures the file and validates the extension, and finally sets FileLocation to
        /// Repository.
        /// </summary>
        public void Init_XmlCommon_Media(
            MediaType pType,
            int pId,
            string pRelativeFileName,
            string pMediaGroup,
            int pDesignWidth,
            int pDesignHeight,
            bool pReadOnly)
        {
            // Stays false for any type other than Picture, SelectionPicture and Animation, so such
            // entries end as Unsupported.
            bool IsMediaTypeOk = false;
            long bytes;
            decimal size; size = new decimal();
            string um = "";
            bool found = false;

            id = pId;
            relativeFileName = pRelativeFileName;
            group = pMediaGroup;
            designWidth = pDesignWidth;
            designHeight = pDesignHeight;
            readOnly = pReadOnly;
            // An empty name skips the disk lookup and the format check entirely; Type keeps
            // whatever value it already had.
            if (relativeFileName == "")
            {
                bytesOnDisk = 0;
                sizeOnDisk = 0;
                sizeOnDiskUm = "B";
                fileFoundOnDisk = false;
                status = MediaItemStatus.NotFound;
            }
            else
            {
                // FullFileName is built from FileLocation and the Windows paths as they are before
                // this call, so a caller that wants another folder must set them first, as the
                // eleven-argument form does.
                SystemUtil.LoadFileSize(FullFileName, out found, out bytes, out size, out um);
                bytesOnDisk = bytes;
                sizeOnDisk = size;
                sizeOnDiskUm = um;
                fileFoundOnDisk = found;

                // Only the file extension is checked here, not the file content.
                switch (pType)
                {
                    case MediaType.Picture:
                        IsMediaTypeOk = GigaTouchGlobal.IsSupportedPictureFormat(SystemUtil.GetFileExtension(pRelativeFileName));
                        break;
                    case MediaType.SelectionPicture:
                        IsMediaTypeOk = GigaTouchGlobal.IsSupportedPictureFormat(SystemUtil.GetFileExtension(pRelativeFileName));
                        break;
                    case MediaType.Animation:
                        IsMediaTypeOk = GigaTouchGlobal.IsSupportedAnimationFormat(SystemUtil.GetFileExtension(pRelativeFileName));
                        break;
                }
                if (IsMediaTypeOk)
                {
                    // Type is assigned only when the format check passes; an Unsupported entry
                    // keeps its previous Type.
                    type = pType;
                    // found comes from the size lookup above, so a missing file gives NotFound
                    // even when the extension is valid.
                    if (found)
                    {
                        // Eager thumbnail loading depends on a user setting; without it the Thumb
                        // getter builds the thumbnail on first read.
                        if (Program.UserConfig.LoadThumbsWhileOpening)
                        {
                            LoadThumb();
                        }
                        status = MediaItemStatus.Ready;
                    }
                    else
                    {
                        status = MediaItemStatus.NotFound;
                    }
                }
                else
                {
                    status = MediaItemStatus.Unsupported;
                }
            }
            // Runs after both branches and overwrites any location set before the call.
            fileLocation = MediaLocation.Repository;
        }

        /// <summary>
        /// Lets the caller set the real folders and location so the inner initializer measures the
        /// intended file.
        /// </summary>
        public void Init_XmlCommon_Media(
            MediaType pType,
            int pId,
            string pRelativeFileName,
            string pMediaGroup,
            int pDesignWidth,
            int pDesignHeight,
            bool pReadOnly,
            string pPath_Linux,
            string pPath_Repository,
            string pPath_Unpacked,
            MediaLocation pLocation)
        {
            long bytes;
            decimal size; size = new decimal();
            string um = "";
            bool found = false;

            // The real paths and location are set before the inner call so it measures the real
            // file; the location is set again afterwards because the inner call resets it.
            path_Linux = pPath_Linux;
            path_Repository = pPath_Repository;
            path_Unpacked = pPath_Unpacked;
            fileLocation = pLocation;
            Init_XmlCommon_Media(pType, pId, pRelativeFileName, pMediaGroup, pDesignWidth, pDesignHeight, pReadOnly);
            fileLocation = pLocation;
            // Measures again with the restored location and overwrites the values from the inner
            // call, including for an empty name, where FullFileName reduces to the folder path
            // followed by a backslash.
            SystemUtil.LoadFileSize(FullFileName, out found, out bytes, out size, out um);
            bytesOnDisk = bytes;
            sizeOnDisk = size;
            sizeOnDiskUm = um;
            fileFoundOnDisk = found;
        }

        #endregion

        #region Metodi

        /// <summary>
        /// Passes empty Linux and storage roots; an empty root matches any non-null path in the
        /// StartsWith tests, so the first test wins and DataLocation becomes FlashMemory.
        /// </summary>
        public virtual RetCodes AddFileSystemInfo(
            string pRepositoryPath,
            string pUnpackedPath)
        {
            return (this.AddFileSystemInfo(pRepositoryPath, pUnpackedPath, "", "", "", "", ""));
        }

        /// <summary>
        /// Rebuilds every path field from RelativeFileName and the given roots, classifies where
        /// the Linux path lives, then measures the file again. Any exception is caught and turned
        /// into the code returned by WriteException.
        /// </summary>
        public virtual RetCodes AddFileSystemInfo(
            string pRepositoryPath,
            string pUnpackedPath,
            string pLinuxPath,
            string pFlashPath,
            string pSDPath,
            string pHddPath,
            string pUsbPath)
        {
            RetCodes rc = RetCodes.Ok;
            try
            {
                // Separators become backslashes to find the folder part, which is then turned back
                // to forward slashes. Example: "a.png" has no separator and yields an empty
                // string, while "pics/a.png" yields the folder that SystemUtil.GetFilePath gives
                // for "pics\a.png", written with slashes.
                relativePath = (RelativeFileName.Replace('/', '\\').Contains(@"\") ? (SystemUtil.GetFilePath(RelativeFileName.Replace('/', '\\'))) : "").Replace('\\', '/');
                // When no Linux root is given, path_Linux keeps its earlier value and may be
                // derived from Path_Win further down.
                if (pLinuxPath != "")
                {
                    // This runs after relativePath is worked out above, so it joins this file's
                    // folder.
                    path_Linux = pLinuxPath + "/" + relativePath;
                }
                // Leading slashes are stripped on both sides, so "/x" and "x" compare alike. A
                // folder inside the application's Linux tree is treated as the base folder, so
                // relativePath is cleared and the Windows paths become just the given roots.
                if (relativePath.TrimStart(new char[] { '/' }).StartsWith(PathManager.App_Linux.TrimStart(new char[] { '/' })))
                {
                    // An exact match with the selection-pictures destination marks the entry as
                    // selection media, which sends the Windows paths to a SelectionPictures
                    // subfolder below.
                    if (relativePath == PathManager.GetLinuxDestination(PathManager.SelectionPictures))
                    {
                        isSelectionMedia = true;
                    }
                    relativePath = "";
                }
                else if (relativePath.TrimStart(new char[] { '/' }).StartsWith(PathManager.SD_Linux.TrimStart(new char[] { '/' })))
                {
                    // A folder in the SD tree becomes the Linux path as it is and is not appended
                    // to the Windows roots.
                    path_Linux = relativePath;
                    relativePath = "";
                }
                // isSelectionMedia is not reset in this method, so a flag set by an earlier call
                // stays in force.
                if (IsSelectionMedia)
                {
                    // Takes the folder of each given root from SystemUtil.GetFolderPath and adds a
                    // SelectionPictures subfolder; relativePath is empty whenever the flag was set
                    // during this same call.
                    path_Repository = SystemUtil.GetFolderPath(pRepositoryPath).TrimEnd('\\') + @"\SelectionPictures\" + relativePath.Replace('/', '\\');
                    path_Unpacked = SystemUtil.GetFolderPath(pUnpackedPath).TrimEnd('\\') + @"\SelectionPictures\" + relativePath.Replace('/', '\\');
                }
                else
                {
                    // Roots and folder are concatenated with no separator added, so a root must
                    // end with a backslash when relativePath is not empty.
                    path_Repository = pRepositoryPath + relativePath.Replace('/', '\\');
                    path_Unpacked = pUnpackedPath + relativePath.Replace('/', '\\');
                }
                // Derived from Path_Win, so the result depends on FileLocation at this point.
                if (path_Linux == "") { path_Linux = PathManager.GetLinuxDestination(Path_Win); }
                // The first matching root wins, so order matters when one root is a prefix of
                // another.
                if (path_Linux.StartsWith(pFlashPath))
                {
                    dataLocation = MMIDataLocation.FlashMemory;
                }
                else if (path_Linux.StartsWith(pSDPath))
                {
                    dataLocation = MMIDataLocation.SDCard;
                }
                else if (path_Linux.StartsWith(pHddPath))
                {
                    dataLocation = MMIDataLocation.Hdd;
                }
                else if (path_Linux.StartsWith(pUsbPath))
                {
                    dataLocation = MMIDataLocation.UsbStick;
                }
                else
                {
                    dataLocation = MMIDataLocation.Unknown;
                }
                // Reset first so a failing lookup does not leave the sizes of an earlier file.
                bytesOnDisk = 0;
                sizeOnDisk = 0.0m;
                sizeOnDiskUm = "B";
                // The outputs go straight into the fields, and the lookup's return code becomes
                // this method's result.
                rc = SystemUtil.LoadFileSize(FullFileName, out fileFoundOnDisk, out bytesOnDisk, out sizeOnDisk, out sizeOnDiskUm);
            }
            catch (Exception ex)
            {
                rc = WriteException(ex);
            }
            return rc;
        }

        /// <summary>
        /// Marks the entry as playlist media when Id lies in any of four inclusive ranges, starting
        /// again from false on each call. Example: Id 15 with ranges 10-20, 0-0, 0-0, 0-0 gives
        /// true; Id 0 would match the 0-0 ranges; a range whose minimum exceeds its maximum matches
        /// nothing.
        /// </summary>
        public void CheckIfPlaylistMedia(
            int pMinId1,
            int pMaxId1,
            int pMinId2,
            int pMaxId2,
            int pMinId3,
            int pMaxId3,
            int pMinId4,
            int pMaxId4)
        {
            isPlaylistMedia = false;
            if ((pMinId1 <= id) && (id <= pMaxId1))
            {
                isPlaylistMedia = true;
            }
            if ((pMinId2 <= id) && (id <= pMaxId2))
            {
                isPlaylistMedia = true;
            }
            if ((pMinId3 <= id) && (id <= pMaxId3))
            {
                isPlaylistMedia = true;
            }
            if ((pMinId4 <= id) && (id <= pMaxId4))
            {
                isPlaylistMedia = true;
            }
        }

        /// <summary>
        /// relativePath, width, height, edited and the playlist and selection flags are not copied
        /// and keep their field defaults.
        /// </summary>
        public XmlCommon_Media(XmlCommon_Media pCopy)
        {
            if (pCopy != null)
            {
                id = pCopy.Id;
                relativeFileName = pCopy.RelativeFileName;
                group = pCopy.Group;
                readOnly = pCopy.ReadOnly;
                // Read through the properties, so a source design size of -1 is copied as the
                // source's width or height field value instead of -1.
                designWidth = pCopy.DesignWidth;
                designHeight = pCopy.DesignHeight;
                path_Linux = pCopy.Path_Linux;
                path_Repository = pCopy.Path_Repository;
                path_Unpacked = pCopy.Path_Unpacked;
                fileLocation = pCopy.FileLocation;
                dataLocation = pCopy.DataLocation;
                bytesOnDisk = pCopy.BytesOnDisk;
                sizeOnDisk = pCopy.SizeOnDisk;
                sizeOnDiskUm = pCopy.SizeOnDiskUm;
                fileFoundOnDisk = pCopy.FileFoundOnDisk;
                // Reading Thumb builds a thumbnail on the source when it has none, and both
                // instances then hold the same Image object, so disposing it through one affects
                // the other.
                thumb = pCopy.Thumb;
                status = pCopy.Status;
                type = pCopy.Type;
            }
            else
            {
                // vedi Init_XmlCommon_Media
                Init_XmlCommon_Media(MediaType.None, -1, "", "All", -1, -1, false);
            }
        }

        /// <summary>
        /// Gives the same text as ToString(0).
        /// </summary>
        public override string ToString()
        {
            return ToString(0);
        }
        public string ToString(int tabLevel)
        {
            // Example: Id 3, name a.png, group All and read-only give a new line, the indent from
            // StringManager.AddTab, "Media: Id=3", a tab, then " RelativeFileName=a.png
            // MediaGroup=All ReadOnly".
            return Environment.NewLine + StringManager.AddTab(tabLevel) + "Media: " +
                                         "Id=" + id.ToString() +
                                         "\t " +
                                         "RelativeFileName=" + relativeFileName +
                                         " " +
                                         "MediaGroup=" + group +
                                         (readOnly ? " ReadOnly" : "");
        }

        /// <summary>
        /// The base version only zeroes the size fields; since the Width and Height getters call it
        /// while the value is 0 or less, here they return 0 and call it again on every read.
        /// Derived classes can override it to measure real content.
        /// </summary>
        public virtual void LoadSizes()
        {
            width = 0;
            height = 0;
        }

        /// <summary>
        /// Attenzione file versione 1.x!
        /// </summary>
        public System.Drawing.Image GetImage()
        {
            // Loads the full-size image from the current Windows folder; the returned image is not
            // stored in the instance.
            return GetImage(Path_Win + @"\" + Name_ext);
        }

        /// <summary>
        /// A placeholder is chosen first and replaced only when a file is decoded. For animations,
        /// the extension of this entry's own name, not of fullFileName, decides whether decoding is
        /// attempted.
        /// </summary>
        public System.Drawing.Image GetImage(string fullFileName)
        {
            System.Drawing.Image img = null;
            if (type == MediaType.Animation)
            {
                img = GigaTouch.Properties.Resources.NoVideo;
                // Non-GIF animations are not decoded: a fixed video-node image is returned and
                // Status becomes Ready without checking that the file exists.
                if (this.Extension.ToUpper() != ".GIF")
                {
                    img = GigaTouch.Properties.Resources.NodeVideo;
                    status = MediaItemStatus.Ready;
                }
                else if (File.Exists(fullFileName))
                {
                    // Decoding from a memory copy lets File.ReadAllBytes close the file at once,
                    // so the image does not keep the file on disk open.
                    img = System.Drawing.Image.FromStream(new MemoryStream(File.ReadAllBytes(fullFileName)));
                    if (img != null)
                    {
                        status = MediaItemStatus.Ready;
                    }
                    else
                    {
                        status = MediaItemStatus.Error;
                    }
                }
                else
                {
                    img = GigaTouch.Properties.Resources.NoVideo;
                }
            }
            else
            {
                // Every type other than Animation, including None, is handled as a picture.
                img = GigaTouch.Properties.Resources.NoPicture;
                if (File.Exists(fullFileName))
                {
                    img = System.Drawing.Image.FromStream(new MemoryStream(File.ReadAllBytes(fullFileName)));
                    if (img != null)
                    {
                        status = MediaItemStatus.Ready;
                    }
                    else
                    {
                        status = MediaItemStatus.Error;
                    }
                }
            }
            return img;
        }

        /// <summary>
        /// Builds a thumbnail of the requested size without touching the cached thumb; the returned
        /// image belongs to the caller, and gray conversion is done by ImageManager.ColorToGray.
        /// </summary>
        public System.Drawing.Image GetThumb(bool pGrayScale, int pWidth, int pHeight)
        {
            System.Drawing.Image thumb = null;
            thumb = LoadThumb(Path_Win + @"\" + Name_ext, pWidth, pHeight);
            if (pGrayScale) { thumb = ImageManager.ColorToGray(thumb); }
            return thumb;
        }

        /// <summary>
        /// Disposes the cached thumb first, then caches a 50 by 50 one built from the current
        /// Windows folder.
        /// </summary>
        public void LoadThumb()
        {
            DisposeThumb();
            thumb = LoadThumb(Path_Win + @"\" + Name_ext, 50, 50);
        }

        /// <summary>
        /// Same as the parameterless form but with a chosen size.
        /// </summary>
        public void LoadThumb(int pWidth, int pHeight)
        {
            DisposeThumb();
            thumb = LoadThumb(Path_Win + @"\" + Name_ext, pWidth, pHeight);
        }

        /// <summary>
        /// Caches a 50 by 50 thumb built from an explicit path instead of Path_Win.
        /// </summary>
        public void LoadThumb(string fullFileName)
        {
            DisposeThumb();
            thumb = LoadThumb(fullFileName, 50, 50);
        }

        /// <summary>
        /// Returns a new thumbnail or a placeholder and leaves the cached thumb field alone,
        /// because the local variable shadows it. The full image from GetImage is disposed as soon
        /// as the thumbnail exists, and GetImage may update Status on the way.
        /// </summary>
        public System.Drawing.Image LoadThumb(string fullFileName, int pWidth, int pHeight)
        {
            System.Drawing.Image img = null;
            System.Drawing.Image thumb = null;
            if (type == MediaType.Animation)
            {
                thumb = GigaTouch.Properties.Resources.NoVideo;
                if (SystemUtil.FileExists(fullFileName))
                {
                    // Unlike GetImage, the video-node image is returned only when the file exists;
                    // a missing file keeps the no-video placeholder.
                    if (this.Extension.ToUpper() != ".GIF")
                    {
                        thumb = GigaTouch.Properties.Resources.NodeVideo;
                    }
                    else
                    {
                        img = GetImage(fullFileName);
                        if (img != null)
                        {
                            thumb = ImageManager.GetThumbnailImage(img, pWidth, pHeight, true);
                            img.Dispose();
                            img = null;
                        }
                    }
                }
            }
            else
            {
                thumb = GigaTouch.Properties.Resources.NoPicture;
                if (SystemUtil.FileExists(fullFileName))
                {
                    img = GetImage(fullFileName);
                    if (img != null)
                    {
                        thumb = ImageManager.GetThumbnailImage(img, pWidth, pHeight, true);
                        img.Dispose();
                        img = null;
                    }
                }
            }
            return thumb;
        }

        /// <summary>
        /// Releases and clears the cached thumb; an exception is logged through WriteException and
        /// returned as the code instead of being thrown.
        /// </summary>
        public RetCodes DisposeThumb()
        {
            RetCodes rc = RetCodes.Ok;
            try
            {
                if (thumb != null) { thumb.Dispose(); }
                thumb = null;
            }
            catch (Exception ex)
            {
                rc = WriteException(ex);
            }
            return rc;
        }

        #endregion

        #region Proprietà

        // id identificativo dolbly
        // il valore -1 indica che il media non e' ancora stato usato in alcuna serie di dolby
        private int id = -1;
        [XmlAttribute("Id")]
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        // relativeFileName è il percorso relativo a partire dalla cartella base
        private string relativeFileName = "";
        /// <summary>
        /// Serialized form of the name, escaped on write and unescaped on read by GigaTouchGlobal.
        /// Its setter writes the field directly, so deserialization does not trigger the size
        /// reload done by the RelativeFileName setter.
        /// </summary>
        [XmlAttribute("RelativeFileName")]
        public string EscapedRelativeFileName
        {
            get { return GigaTouchGlobal.EscapeXmlChars(relativeFileName); }
            set { relativeFileName = GigaTouchGlobal.UnescapeXmlChars(value); }
        }
        [XmlIgnore]
        public string RelativeFileName
        {
            get { return relativeFileName; }
            set
            {
                // la prima volta il relativeFileName deve essere impostato per caricare i size del file che lo contiene
                bool firstTime = (relativeFileName == "");
                relativeFileName = value;
                // Example: changing "a.png" to "b.png" reloads the sizes for the new FullFileName,
                // while setting a name on an entry whose name was empty does not.
                if (!firstTime)
                {
                    SystemUtil.LoadFileSize(FullFileName, out fileFoundOnDisk, out bytesOnDisk, out sizeOnDisk, out sizeOnDiskUm);
                }
            }
        }

        // è la cartella in cui rintracciare il file del media
        // "All" è la cartella predefinita
        // Attenzione è spostato dopo la RelativeFileName per compatibilità del serializzatore
        private string group = "";
        [XmlIgnore]
        public virtual string Group
        {
            get { return group; }
            set { group = value; }
        }

        // readOnly indica se il file è in sola lettura e quindi non può essere usato
        // per una configurazione personalizzata.
        // Attenzione non prende il nome readOnly per problemi di serializzazione
        private bool readOnly = new bool();
        /// <summary>
        /// XML form of ReadOnly, written as the text that bool.ToString produces.
        /// </summary>
        [XmlAttribute("GTReadOnly")]
        [System.ComponentModel.DefaultValue("false")]
        public String ReadOnlyString
        {
            get { return ReadOnly.ToString(); }
            set
            {
                // The comparison ignores letter case: "true", "True" or "TRUE" give true, and any
                // other text gives false.
                ReadOnly = (value.ToUpper() == "true".ToUpper());
            }
        }
        [XmlIgnore]
        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; }
        }

        // designWidth e designHeight servono per le immagini di sfondo. 
        // Se il dolby posizionato non ha le stesse dimensioni della configurazione,
        // le immagini di sfondo devono essere ridimensionate in scala sia nel MM 
        // che nel CV perche non e' immediato intuire che bisogna dimensionarle
        // in proporzione alla configurazione anziche' all'asse delle x e delle y
        // Attenzione sono spostati dopo la RelativeFileName per compatibilità del serializzatore
        private int designWidth = -1;
        private int designHeight = -1;
        [XmlAttribute("DesignWidth")]
        [System.ComponentModel.DefaultValue(-1)]
        public int DesignWidth
        {
            // -1 means unset and falls back to the width field rather than the Width property, so
            // no LoadSizes call happens here.
            get { return (designWidth != -1 ? designWidth : width); }
            set { designWidth = value; }
        }
        [XmlAttribute("DesignHeight")]
        [System.ComponentModel.DefaultValue(-1)]
        public int DesignHeight
        {
            // Same fallback as DesignWidth, using the height field.
            get { return (designHeight != -1 ? designHeight : height); }
            set { designHeight = value; }
        }
        /// <summary>
        /// Starts at -1 so the first Width read calls LoadSizes.
        /// </summary>
        private int width = -1;
        [XmlIgnore]
        public int Width
        {
            // A stored value of 0 or less triggers LoadSizes before the value is returned.
            get
            {
                if (width <= 0)
                {
                    LoadSizes();
                }
                return width;
            }
            set { width = value; }
        }
        private int height = -1;
        [XmlIgnore]
        public int Height
        {
            get
            {
                if (height <= 0)
                {
                    LoadSizes();
                }
                return height;
            }
            set { height = value; }
        }

        // proprietà per incontrare le esigenze di manipolazione delle informazioni sui percorsi
        // per distribuzione, sicurezza e praticità d'uso

        [XmlIgnore]
        public string Extension
        {
            get
            {
                // Derived from Name_ext, so it follows any change to RelativeFileName.
                return SystemUtil.GetFileExtension(Name_ext);
            }
        }

        [XmlIgnore]
        public string Name_ext
        {
            get
            {
                // File name with extension, taken from RelativeFileName.
                return SystemUtil.GetFileName_Ext(relativeFileName);
            }
            // Renames the file while keeping the folder already in RelativeFileName.
            set
            {
                string folder = "";
                string xml = "";

                // With no current name, the value is stored as given, including any folder it
                // contains.
                if (relativeFileName == "")
                {
                    relativeFileName = value;
                    return;
                }
                // il nuovo name potrebbe contenere gia il path
                folder = SystemUtil.GetFilePath(relativeFileName).TrimEnd('\\');
                // Folder and new name are joined with a backslash and converted by
                // PathManager.GetLinuxDestination; when there was no folder, leading slashes are
                // trimmed so the name stays relative. Sizes are not reloaded here, unlike in the
                // RelativeFileName setter.
                xml = PathManager.GetLinuxDestination(folder + @"\" + value);
                relativeFileName = (folder == "" ? xml.TrimStart('/') : xml);
            }
        }

        [XmlIgnore]
        public string Name_noExt
        {
            get
            {
                // Name without extension, derived from Name_ext.
                return SystemUtil.GetFileName_noExt(Name_ext);
            }
        }

        // status indica lo stato del media
        private MediaItemStatus status = new MediaItemStatus();
        [XmlIgnore]
        public MediaItemStatus Status
        {
            get { return status; }
            set { status = value; }
        }

        // fileFoundOnDisk indica se il file del media e' trovato su disco
        private bool fileFoundOnDisk;
        [XmlIgnore]
        public bool FileFoundOnDisk
        {
            // A true result is kept; while it is false, each read checks the disk again through
            // FullFileName, so an entry whose file appears later turns true.
            get
            {
                // lo cerco solo se e' false
                if (!fileFoundOnDisk)
                {
                    fileFoundOnDisk = SystemUtil.FileExists(FullFileName);
                }
                return fileFoundOnDisk;
            }
            set { fileFoundOnDisk = value; }
        }

        private MediaType type = new MediaType();
        [XmlIgnore]
        public MediaType Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Linux-side path, set by the constructors or by AddFileSystemInfo, which can also derive
        /// it from Path_Win.
        /// </summary>
        private string path_Linux = "";
        [XmlIgnore]
        public string Path_Linux
        {
            get { return path_Linux; }
            set { path_Linux = value; }
        }
        private string path_Repository = "";
        [XmlIgnore]
        public string Path_Repository
        {
            get { return path_Repository; }
            set { path_Repository = value; }
        }
        private string path_Unpacked = "";
        [XmlIgnore]
        public string Path_Unpacked
        {
            get { return path_Unpacked; }
            set { path_Unpacked = value; }
        }
        [XmlIgnore]
        public string Path_Win
        {
            // Any location other than Repository selects the unpacked folder.
            get { return (FileLocation != MediaLocation.Repository ? Path_Unpacked : Path_Repository); }
        }
        private string relativePath = "";
        [XmlIgnore]
        public string RelativePath
        {
            // Written only by AddFileSystemInfo; it is empty before that call, and also when the
            // folder lies in the application's Linux tree or the SD tree.
            get { return relativePath; }
        }

        [XmlIgnore]
        public string FullFileName
        {
            // Example: Path_Win "Base\Img\" and name "a.png" give "Base\Img\a.png"; an empty
            // Path_Win gives just "a.png".
            get { return Path_Win.TrimEnd('\\') + (Path_Win != "" ? @"\" : "") + this.Name_ext; }
        }

        /// <summary>
        /// Chooses between the repository and unpacked folders for Path_Win and every member built
        /// from it.
        /// </summary>
        private MediaLocation fileLocation = new MediaLocation();
        [XmlIgnore]
        public MediaLocation FileLocation
        {
            get { return fileLocation; }
            set { fileLocation = value; }
        }

        private MMIDataLocation dataLocation = new MMIDataLocation();
        [XmlIgnore]
        public MMIDataLocation DataLocation
        {
            get { return dataLocation; }
            set { dataLocation = value; }
        }

        /// <summary>
        /// This field and the two that follow are filled by SystemUtil.LoadFileSize; 0 with unit
        /// "B" is the state used when there is no file name.
        /// </summary>
        private long bytesOnDisk = 0;
        [XmlIgnore]
        public long BytesOnDisk
        {
            get { return bytesOnDisk; }
            set { bytesOnDisk = value; }
        }

        private decimal sizeOnDisk = 0.0m;
        [XmlIgnore]
        public decimal SizeOnDisk
        {
            get { return sizeOnDisk; }
            set { sizeOnDisk = value; }
        }

        private string sizeOnDiskUm = "B";
        [XmlIgnore]
        public string SizeOnDiskUm
        {
            get { return sizeOnDiskUm; }
            set { sizeOnDiskUm = value; }
        }

        private bool edited;
        [XmlIgnore]
        public bool Edited
        {
            get { return edited; }
            set { edited = value; }
        }

        // thumb many low resolution image in memory
        private System.Drawing.Image thumb;
        [XmlIgnore]
        public System.Drawing.Image Thumb
        {
            // Builds a 50 by 50 thumb on first read, so reading Thumb can access the disk.
            get
            {
                if (thumb == null)
                {
                    LoadThumb();
                }
                return thumb;
            }
            // Only assigning null disposes the previous image; assigning another image replaces
            // the reference without disposing the old one.
            set
            {
                if (value == null && thumb != null)
                {
                    thumb.Dispose();
                }
                thumb = value;
            }
        }

        [XmlIgnore]
        public bool HasLocks
        {
            // Reflects nothing but the read-only flag.
            get
            {
                return readOnly;
            }
        }

        private bool isPlaylistMedia = false;
        [XmlIgnore]
        public bool IsPlaylistMedia
        {
            // Written only by CheckIfPlaylistMedia, so it stays false until that method runs.
            get { return isPlaylistMedia; }
        }

        // proprietà per le bande
        private bool isSelectionMedia = false;
        [XmlIgnore]
        public bool IsSelectionMedia
        {
            // Written only by AddFileSystemInfo, when the folder equals the selection-pictures
            // destination.
            get { return isSelectionMedia; }
        }

        #endregion
    }
}
