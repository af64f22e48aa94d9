/*
 * Reads picture and animation files from disk into in-memory items, and groups selection images
 * into triads keyed by a number. MediaItemFromFileSystem.Init_Media checks that the file exists
 * and that its extension suits the requested media type, then fills the name fields, size and
 * status, and may load a thumbnail. GetImage reads the file bytes or falls back to a resource
 * placeholder, and LoadThumb shrinks that image. SelectionItemFromFileSystem splits its file name
 * into a leading number and a trailing state word, and SelectionTriadFromFileSystem puts each item
 * in the enabled, disabled or dispensing slot for that state. SelectionTriadListFromFileSystem
 * looks triads up by number and releases their thumbnails.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace GigaTouch.Package
{
    /// <summary>
    /// Gestisce quanto legge un media (immagine o animazione) dal file system.
    /// </summary>
    public class MediaItemFromFileSystem
    {
        #region FIELDS AND PROPERTIES

        /// <summary>
        /// Directory part of the file name, as returned by System.IO.Path.GetDirectoryName;
        /// GetImage, LoadThumb and LoadFileSize rebuild the full name as path + "\" + itemName_ext.
        /// </summary>
        private string path = "";
        public string Path
        {
            get { return path; }
            set { path = value; }
        }

        private string itemName_ext = "";
        public string ItemName_ext
        {
            get { return itemName_ext; }
        }

        private string itemName_noExt = "";
        public string ItemName_noExt
        {
            get { return itemName_noExt; }
        }

        private string itemExtension = "";
        /// <summary>
        /// Estensione del file senza il '.'. 
        /// Es. 1-txt, 2.avi, 3.jpg
        /// </summary>
        public string ItemExtension
        {
            get { return itemExtension; }
        }

        private Image thumb = null;
        /// <summary>
        /// Thumbnail cache. The getter calls LoadThumb on the first read, so reading Thumb can hit
        /// the disk. Assigning null disposes the current image, while assigning an image stores it
        /// as it is.
        /// </summary>
        public Image Thumb
        {
            get
            {
                if (thumb == null)
                {
                    LoadThumb();
                }

                return thumb;
            }
            set
            {
                if (value == null)
                {
                    if (thumb != null)
                    {
                        thumb.Dispose();
                    }
                    thumb = null;
                }
                else
                {
                    thumb = value;
                }
            }
        }

        /// <summary>
        /// Set by Init_Media and GetImage to Ready, Unsupported, NotFound or Error; it keeps its
        /// previous value if Init_Media throws before assigning it.
        /// </summary>
        private GigaTouchGlobal.MediaItemStatus status = GigaTouchGlobal.MediaItemStatus.None;
        public GigaTouchGlobal.MediaItemStatus Status
        {
            get { return status; }
        }

        private GigaTouchGlobal.MediaType type = GigaTouchGlobal.MediaType.None;
        public GigaTouchGlobal.MediaType Type
        {
            get { return type; }
        }

        private GigaTouchGlobal.MediaLocation location = GigaTouchGlobal.MediaLocation.None;
        public GigaTouchGlobal.MediaLocation Location
        {
            get { return location; }
            set { location = value; }
        }

        private long bytesOnDisk = 0;
        public long BytesOnDisk
        {
            get { return bytesOnDisk; }
        }

        private decimal sizeOnDisk = 0.0M;
        /// <summary>
        /// fa riferimento alla dimensione su disco
        /// [rapportata all'unità di misura]
        /// </summary>
        public decimal SizeOnDisk
        {
            get { return sizeOnDisk; }
        }

        private string sizeOnDiskUm = "B";
        /// <summary>
        /// unita' di misura per BytesOnDisk, se prende un valore
        /// </summary>
        public string SizeOnDiskUm
        {
            get { return sizeOnDiskUm; }
        }

        private bool fileFoundOnDisk = false;
        public bool FileFoundOnDisk
        {
            get { return fileFoundOnDisk; }
            // Setting true also refreshes the size fields from path and itemName_ext; setting
            // false leaves the last size in place.
            set
            {
                fileFoundOnDisk = value;

                if (value == true)
                {
                    LoadFileSize();
                }
            }
        }

        #endregion

        #region CONSTRUCTORS
        /// <summary>
        /// Passes an empty name and MediaType.None, and None matches no case in Init_Media, so an
        /// item built this way never becomes Ready.
        /// </summary>
        public MediaItemFromFileSystem()
        {
            Init_Media("", GigaTouchGlobal.MediaType.None);
        }
        public MediaItemFromFileSystem(string fullFileName, GigaTouchGlobal.MediaType pType)
        {
            Init_Media(fullFileName, pType);
        }
        #endregion

        #region METHODS

        /// <summary>
        /// Classifies a file and fills the item. The size fields are cleared first, so a missing or
        /// rejected file reports zero bytes. Name and path fields are assigned only when the file
        /// exists and its extension fits pType; otherwise they keep any earlier values. Exceptions
        /// are logged and swallowed.
        /// </summary>
        public void Init_Media(string pFullFileName, GigaTouchGlobal.MediaType pType)
        {
            bool formatIsOk = false;

            try
            {
                bytesOnDisk = 0;
                sizeOnDisk = 0.0M;
                sizeOnDiskUm = "B";

                // Sets the field, not the property; the size is loaded once path and name are set.
                fileFoundOnDisk = SystemUtil.FileExists(pFullFileName);

                if (fileFoundOnDisk)
                {
                    // Picture and SelectionPicture share the picture-format check and Animation
                    // uses the animation check; MediaType.None or any other type leaves formatIsOk
                    // false, so the item ends as Unsupported.
                    switch (pType)
                    {
                        case GigaTouchGlobal.MediaType.Picture:

                            formatIsOk = GigaTouchGlobal.IsSupportedPictureFormat(SystemUtil.GetFileExtension(pFullFileName));
                            
                            break;

                        case GigaTouchGlobal.MediaType.SelectionPicture:

                            formatIsOk = GigaTouchGlobal.IsSupportedPictureFormat(SystemUtil.GetFileExtension(pFullFileName));

                            break;

                        case GigaTouchGlobal.MediaType.Animation:

                            formatIsOk = GigaTouchGlobal.IsSupportedAnimationFormat(SystemUtil.GetFileExtension(pFullFileName));

                            break;

                        default: break;
                    }

                    if (formatIsOk)
                    {
                        type = pType;
                        // Items accepted here are marked as repository media; the Location setter
                        // can change this later.
                        location = GigaTouchGlobal.MediaLocation.Repository;

                        path = System.IO.Path.GetDirectoryName(pFullFileName);
                        itemName_ext = System.IO.Path.GetFileName(pFullFileName);
                        itemName_noExt = SystemUtil.GetFileName_noExt(pFullFileName);
                        // The extension is stored without dots, so ".jpg" becomes "jpg"; GetImage
                        // compares it with "GIF" in upper case.
                        itemExtension = SystemUtil.GetFileExtension(pFullFileName).Replace(".", "");

                        // Must run after path and itemName_ext are set just above, because
                        // LoadFileSize rebuilds the full name from them.
                        LoadFileSize();

                        // Thumbnails are loaded here only when the user setting asks for it;
                        // otherwise the Thumb getter loads them on first use.
                        if (Program.UserConfig.LoadThumbsWhileOpening)
                        {
                            LoadThumb();
                        }

                        status = GigaTouchGlobal.MediaItemStatus.Ready;
                    }
                    else
                    {
                        status = GigaTouchGlobal.MediaItemStatus.Unsupported;
                    }
                }
                else
                {
                    status = GigaTouchGlobal.MediaItemStatus.NotFound;
                }


            }
            catch (Exception e)
            {
                GigaTouchGlobal.WriteException(e);
            }
        }

        /// <summary>
        /// restituisce l'imagine
        /// </summary>
        /// <returns></returns>
        public System.Drawing.Image GetImage()
        {
            // Uses the stored directory and name, so the file is found only after Init_Media has
            // accepted it.
            return GetImage(path + "\\" + itemName_ext);
        }

        /// <summary>
        /// restituisce l'imagine
        /// </summary>
        /// <returns></returns>
        public System.Drawing.Image GetImage(string fullFileName)
        {
            System.Drawing.Image thisImage = null;

            // Animations other than GIF are not decoded: they get the NodeVideo placeholder and
            // still count as Ready. A GIF is decoded like a picture, and a GIF that does not exist
            // yields the NoVideo placeholder without changing status.
            if (this.type == GigaTouchGlobal.MediaType.Animation)
            {
                thisImage = GigaTouch.Properties.Resources.NoVideo;
                if (itemExtension.ToUpper() != "GIF")
                {
                    thisImage = GigaTouch.Properties.Resources.NodeVideo;
                    this.status = GigaTouchGlobal.MediaItemStatus.Ready;
                }
                else
                {
                    if (System.IO.File.Exists(fullFileName))
                    {
                        thisImage = Image.FromStream(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(fullFileName)));

                        if (thisImage != null)
                        {
                            this.status = GigaTouchGlobal.MediaItemStatus.Ready;
                        }
                        else
                        {
                            this.status = GigaTouchGlobal.MediaItemStatus.Error;
                        }
                    }
                    else
                        thisImage = GigaTouch.Properties.Resources.NoVideo;
                }
            }
            else
            {
                // Pictures start from the NoPicture placeholder, which is returned unchanged, with
                // status untouched, when the file does not exist.
                thisImage = GigaTouch.Properties.Resources.NoPicture;

                if (System.IO.File.Exists(fullFileName))
                {
                    thisImage = Image.FromStream(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(fullFileName)));

                    if (thisImage != null)
                    {
                        this.status = GigaTouchGlobal.MediaItemStatus.Ready;
                    }
                    else
                    {
                        this.status = GigaTouchGlobal.MediaItemStatus.Error;
                    }
                }
            }

            return thisImage;
        }

        public void LoadThumb()
        {
            LoadThumb(path + "\\" + itemName_ext);
        }

        /// <summary>
        /// Picks the thumbnail box by exact runtime type name: a plain MediaItemFromFileSystem gets
        /// 50 by 50, while any subclass, such as SelectionItemFromFileSystem, gets 100 by 100.
        /// </summary>
        public void LoadThumb(string fullFileName)
        {
            if (this.GetType().Name == "MediaItemFromFileSystem")
            {
                LoadThumb(fullFileName, 50, 50);
            }
            else
            {
                LoadThumb(fullFileName, 100, 100);
            }
        }

        /// <summary>
        /// Builds the thumbnail from a temporary full-size image and then disposes that image. The
        /// old thumbnail is released only after GetImage has returned, so if GetImage throws, the
        /// previous thumbnail is kept.
        /// </summary>
        public void LoadThumb(string fullFileName, int pWidth, int pHeight)
        {
            Image temp = GetImage(fullFileName);

            if (temp != null)
            {
                DisposeThumb();
                thumb = GTGlobal.ImageManager.GetThumbnailImage(temp, pWidth, pHeight, true);
                temp.Dispose();
                temp = null;
            }
        }

        /// <summary>
        /// dealloca il timbro dalla memoria
        /// </summary>
        public void DisposeThumb()
        {
            if (thumb != null)
            {
                thumb.Dispose();
            }

            thumb = null;
        }

        /// <summary>
        /// carica la dimensione su disco del file
        /// </summary>
        private void LoadFileSize()
        {
            System.IO.FileInfo thisFile = null;
            decimal temp = 0;

            try
            {
                thisFile = new System.IO.FileInfo(path + "\\" + itemName_ext);

                if (thisFile.Exists)
                {
                    bytesOnDisk = thisFile.Length;
                    temp = (decimal)thisFile.Length;

                    if (temp < 1024)
                    {
                        sizeOnDisk = temp;
                        sizeOnDiskUm = "B";
                    }
                    else
                    {
                        if (temp < 1048576)
                        {
                            sizeOnDisk = (temp / 1024);
                            sizeOnDiskUm = "KB";
                        }
                        else
                        {
                            // 1073741824 is 1024 cubed; anything at or above it is shown in GB,
                            // the largest unit, so the value can go above 1024 for very large
                            // files.
                            if (temp < 1073741824)
                            {
                                sizeOnDisk = (temp / 1024) / 1024;
                                sizeOnDiskUm = "MB";
                            }
                            else
                            {
                                sizeOnDisk = ((temp / 1024) / 1024) / 1024;
                                sizeOnDiskUm = "GB";
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        #endregion
    }

    /// <summary>
    /// gestisce una immagine relativa ad uno stato di selezione
    /// </summary>
    public class SelectionItemFromFileSystem : MediaItemFromFileSystem
    {
        #region FIELDS AND PROPERTIES

        /// <summary>
        /// Leading number of the file name without extension, or -1 when the name has none or was
        /// never set.
        /// </summary>
        private int numericName = -1;
        public int NumericName
        {
            get { return numericName; }
        }

        /// <summary>
        /// State word parsed from the part of the name after the leading number; AddPicture on a
        /// triad uses it to choose the slot.
        /// </summary>
        private GigaTouchGlobal.SelectionState imageState = GigaTouchGlobal.SelectionState.None;
        public GigaTouchGlobal.SelectionState ImageState
        {
            get { return imageState; }
        }

        #endregion

        #region CONSTRUCTORS
        public SelectionItemFromFileSystem()
        {
            Init_SelectionPicture("");
        }
        public SelectionItemFromFileSystem(string fullFileName)
        {
            Init_SelectionPicture(fullFileName);
        }
        #endregion

        #region METHODS

        /// <summary>
        /// Runs the shared file checks as SelectionPicture, then parses ItemName_noExt. If the file
        /// was not found or was rejected, ItemName_noExt keeps its earlier value (empty on a new
        /// object), so the number stays -1 and the state comes from an empty string. Exceptions,
        /// including OverflowException from a very long digit run, are logged here.
        /// </summary>
        public void Init_SelectionPicture(string fullFileName)
        {
            try
            {
                Init_Media(fullFileName, GigaTouchGlobal.MediaType.SelectionPicture);
                numericName = GetNumericFromSelectionPictureName(this.ItemName_noExt);
                imageState = GetStateFromSelectionPictureName(this.ItemName_noExt);
            }
            catch (Exception e)
            {
                GigaTouchGlobal.WriteException(e);
            }
        }

        /// <summary>
        /// Collects the run of characters at the start of the name that GigaTouchGlobal.IsNumeric
        /// accepts, stopping at the first one it rejects, and converts the run with
        /// Convert.ToInt32. Returns -1 for an empty name or for a name that does not start with
        /// such a character. A run too long for an int makes Convert.ToInt32 throw
        /// OverflowException, which reaches the caller.
        /// </summary>
        public static int GetNumericFromSelectionPictureName(string source)
        {
            int retVal = -1;
            string numPart = "";

            if (source != "")
            {
                foreach (char c in source)
                {
                    if (GigaTouchGlobal.IsNumeric(c.ToString()))
                    {
                        numPart = numPart + c.ToString();
                    }
                    else
                    {
                        break;
                    }
                }

                if (numPart != "")
                {
                    retVal = Convert.ToInt32(numPart);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Passes to StringToSelectionState the rest of the name, starting at the first character
        /// IsNumeric rejects, so it splits the name at the same point as
        /// GetNumericFromSelectionPictureName. An empty name, or a name made only of accepted
        /// characters, passes an empty string.
        /// </summary>
        public static GigaTouchGlobal.SelectionState GetStateFromSelectionPictureName(string source)
        {
            string statePart = "";

            if (source != "")
            {
                for (int i = 0; i < source.Length; i++)
                {
                    if (!GigaTouchGlobal.IsNumeric(source[i].ToString()))
                    {
                        statePart = source.Substring(i);
                        break;
                    }
                }
            }

            return GTGlobal.ConversionManager.StringToSelectionState(statePart);
        }
        #endregion
    }

    /// <summary>
    /// gestisce una triade di immagini relativa ad uno stato di selezione
    /// </summary>
    public class SelectionTriadFromFileSystem
    {
        #region FIELDS AND PROPERTIES

        /// <summary>
        /// Number shared by the three pictures; SelectionTriadListFromFileSystem.Get matches triads
        /// on it.
        /// </summary>
        private int numericName = -1;
        public int NumericName
        {
            get { return numericName; }
            set { numericName = value; }
        }

        private SelectionItemFromFileSystem enabledPicture;
        public SelectionItemFromFileSystem EnabledPicture
        {
            get { return enabledPicture; }
            set { enabledPicture = value; }
        }

        private SelectionItemFromFileSystem disabledPicture;
        public SelectionItemFromFileSystem DisabledPicture
        {
            get { return disabledPicture; }
            set { disabledPicture = value; }
        }

        private SelectionItemFromFileSystem dispensingPicture;
        public SelectionItemFromFileSystem DispensingPicture
        {
            get { return dispensingPicture; }
            set { dispensingPicture = value; }
        }

        #endregion

        #region CONSTRUCTORS
        public SelectionTriadFromFileSystem()
        {
            this.Init_SelectionTriadFromFileSystem(-1, null, null, null);
        }
        public SelectionTriadFromFileSystem(int pNumericName)
        {
            this.Init_SelectionTriadFromFileSystem(pNumericName, null, null, null);
        }
        public SelectionTriadFromFileSystem(
            int pNumericName,
            SelectionItemFromFileSystem pEnabledPicture,
            SelectionItemFromFileSystem pDisabledPicture,
            SelectionItemFromFileSystem pDispensingPicture)
        {
            this.Init_SelectionTriadFromFileSystem(pNumericName, pEnabledPicture, pDisabledPicture, pDispensingPicture);
        }
        #endregion

        #region METHODS

        public void Init_SelectionTriadFromFileSystem(
            int pNumericName,
            SelectionItemFromFileSystem pEnabledPicture,
            SelectionItemFromFileSystem pDisabledPicture,
            SelectionItemFromFileSystem pDispensingPicture)
        {
            numericName = pNumericName;
            enabledPicture = pEnabledPicture;
            disabledPicture = pDisabledPicture;
            dispensingPicture = pDispensingPicture;
        }

        /// <summary>
        /// Copies references only: the copy and the original share the same three
        /// SelectionItemFromFileSystem objects, so releasing thumbnails through one affects the
        /// other. A null source gives number -1 and no pictures.
        /// </summary>
        public SelectionTriadFromFileSystem(SelectionTriadFromFileSystem pCopy)
        {
            if (pCopy != null)
            {
                numericName = pCopy.NumericName;
                enabledPicture = pCopy.EnabledPicture;
                disabledPicture = pCopy.DisabledPicture;
                dispensingPicture = pCopy.DispensingPicture;
            }
            else
            {
                this.Init_SelectionTriadFromFileSystem(-1, null, null, null);
            }
        }

        /// <summary>
        /// aggiunge una delle immagini alla triade (da interprete)
        /// </summary>
        /// <param name="pPicture"></param>
        public void AddPicture(SelectionItemFromFileSystem pPicture)
        {
            if (pPicture != null)
            {
                switch (pPicture.ImageState)
                {
                    case GigaTouchGlobal.SelectionState.Enabled:
                        enabledPicture = pPicture;
                        break;

                    case GigaTouchGlobal.SelectionState.Disabled:
                        disabledPicture = pPicture;
                        break;

                    case GigaTouchGlobal.SelectionState.Dispensing:
                        dispensingPicture = pPicture;
                        break;

                    default: break;
                }
            }
        }

        /// <summary>
        /// Releases and clears the thumbnail of each picture that is present and skips empty slots.
        /// An exception stops the remaining slots, and the code from WriteException is returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes DisposeThumbs()
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (enabledPicture != null)
                {
                    if (this.enabledPicture.Thumb != null)
                    {
                        this.enabledPicture.Thumb.Dispose();
                    }
                    this.enabledPicture.Thumb = null;
                }

                if (disabledPicture != null)
                {
                    if (this.disabledPicture.Thumb != null)
                    {
                        this.disabledPicture.Thumb.Dispose();
                    }
                    this.disabledPicture.Thumb = null;
                }

                if (this.dispensingPicture != null)
                {
                    if (this.dispensingPicture.Thumb != null)
                    {
                        this.dispensingPicture.Thumb.Dispose();
                    }
                    this.dispensingPicture.Thumb = null;
                }
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            return retVal;
        }

        #endregion
    }

    /// <summary>
    /// gestisce una lista di triadi
    /// </summary>
    public class SelectionTriadListFromFileSystem : List<SelectionTriadFromFileSystem>
    {
        #region METHODS
        /// <summary>
        /// recupera la triade a cui corrisponde l'id selezione fornito
        /// </summary>
        /// <param name="pTriadId">id selezione</param>
        /// <returns>triade bitmaps</returns>
        public SelectionTriadFromFileSystem Get(int pTriadId, int pKeyboardIndex, int pTriadsOffset)
        {
            SelectionTriadFromFileSystem retVal = null;

            //se l'offset è <= 0 allora non gestisce le cartelle diverse come se fossero dei buffer...

            if (pTriadsOffset > 0)
            {
                pTriadId += pTriadsOffset * pKeyboardIndex;
            }

            for (int i = 0; i < Count; i++)
            {
                if (this[i].NumericName == pTriadId)
                {
                    retVal = this[i];
                    break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// With pOffset -1, returns at most one triad, found by exact id. Otherwise returns, in
        /// list order, every triad whose NumericName modulo pOffset equals pTriadId: offset 100 and
        /// id 3 match 3, 103 and 203. The result is never null but may be empty, and a pOffset of 0
        /// makes the integer modulo throw DivideByZeroException, which is not caught here.
        /// </summary>
        public List<SelectionTriadFromFileSystem> Get(int pTriadId, int pOffset)
        {
            List<SelectionTriadFromFileSystem> retVal = null;
            SelectionTriadFromFileSystem temp = null;

            retVal = new List<SelectionTriadFromFileSystem>();

            if (pOffset == -1)
            {
                //first overload, standard!
                temp = Get(pTriadId, 0, 0);
                if (temp != null)
                {
                    retVal.Add(temp);
                }
            }
            else
            {
                for (int i = 0; i < Count; i++)
                {
                    if (this[i].NumericName % pOffset == pTriadId)
                    {
                        retVal.Add(this[i]);
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Empties the list from the end, so each RemoveAt takes the last element and no index
        /// shifts. Each triad releases its thumbnails first, and a failure is logged with the
        /// triad's ToString while the loop goes on. The returned code comes from the last non-null
        /// triad processed, which is the first element, or is Ok if the list was empty or held only
        /// nulls. An exception stops the loop and leaves the remaining triads in the list.
        /// </summary>
        public GigaTouchGlobal.RetCodes DisposeThumbs()
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                while (Count > 0)
                {
                    if (this[Count - 1] != null)
                    {
                        retVal = this[Count - 1].DisposeThumbs();

                        if (retVal != GigaTouchGlobal.RetCodes.Ok)
                        {
                            GigaTouchGlobal.WriteLog("Issues disposing thumb of " + this[Count - 1].ToString());
                        }
                    }
                    this[Count - 1] = null;
                    this.RemoveAt(Count - 1);
                }
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            return retVal;
        }
        #endregion
    }
}
