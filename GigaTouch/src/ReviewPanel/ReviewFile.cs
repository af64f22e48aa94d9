/*
 * Models one file in a review list: its Windows paths on the PC side, its Linux paths on the
 * device, the names used on each side, its size on disk and its transfer status. Constructors fill
 * it from explicit paths, from another ReviewFile, or from XML picture and animation objects;
 * Init_ReviewFile also checks the disk and classifies the device location by path prefix. Computed
 * properties build the current full names from the saved flag, the send method, the parent group
 * type and the force-send flag. Setting Saved or FileFoundOnDisk re-reads the file's presence, and
 * its size when found, from disk. ReviewFiles is a list that adds a file only when no entry has
 * the same original name and original Linux and Windows paths, and ReviewFileReference holds a
 * file id and a group id with their indexes.
 */
using GigaTouch.XmlConversion;
using System;
using System.Collections.Generic;
using System.IO;

namespace GigaTouch.ReviewPanel {
    /// <summary>
    /// Mutable state with no locking. The Saved, FileFoundOnDisk and SendMethod setters change
    /// other fields as a side effect; the constructors assign the backing fields directly, so those
    /// side effects do not run there.
    /// </summary>
    public class ReviewFile {
        // --- data fields ---
        // *******************
        private bool selected = false;
        public int Id { get { return id; } set { id = value; } }
        public bool Selected { get { return selected; } set { selected = value; } }
        /// <summary>
        /// Saved chooses the Windows folder used by FullName_Win_Current: true means the original
        /// path, false the edited path. The field is assigned before FileFoundOnDisk is refreshed,
        /// so the SystemUtil.FileExists check runs on the newly chosen path rather than the old
        /// one.
        /// </summary>
        public bool Saved {
            get { return saved; }
            set {
                saved = value;
                FileFoundOnDisk = SystemUtil.FileExists(FullName_Win_Current);
            }
        }
        /// <summary>
        /// Plain flag with no side effect; the copy constructor copies it and every other
        /// constructor starts it as true.
        /// </summary>
        public bool Sent {
            get { return sent; }
            set {
                sent = value;
            }
        }
        public bool CanBeSelected { get { return canBeSelected; } set { canBeSelected = value; } }
        public bool HiddenFile { get { return hiddenFile; } set { hiddenFile = value; } }
        public bool ForceSendName { get { return forceSendName; } set { forceSendName = value; } }
        /// <summary>
        /// Case-insensitive prefix test done by upper-casing both sides. "planogram00.XML_a.xml"
        /// counts, but the name must start with the whole "Planogram00.xml" text, extension
        /// included.
        /// </summary>
        public bool IsPlanogram { get { return name_Original.ToUpper().StartsWith("Planogram00.xml".ToUpper()); } }
        
        public string Path_Win_Original { get { return path_Win_Original; } set { path_Win_Original = value; } } 
        public string Path_Win_Edited { get { return path_Win_Edited; } set { path_Win_Edited = value; } } 
        public string Path_Linux_Original { get { return path_Linux_Original; } set { path_Linux_Original = value; } } 
        public string Path_Linux_Send { get { return path_Linux_Send; } set { path_Linux_Send = value; } } 
        /// <summary>
        /// Under OnlyPlaylistsWithTemporaryNames this returns the original device path; under any
        /// other method it returns the send path. The two are equal after construction and differ
        /// only once the SendMethod setter has rewritten path_Linux_Send.
        /// </summary>
        public string Path_Linux_Current {
            get {
                if (this.sendMethod != GigaTouchGlobal.MMIItemsSendMethod.OnlyPlaylistsWithTemporaryNames) {
                    return path_Linux_Send;
                }
                else {
                    return path_Linux_Original;
                }
            }
        }

        public string Name_Original { get { return name_Original; } set { name_Original = value; } } 
        public string Name_Send { get { return name_Send; } set { name_Send = value; } } 
        /// <summary>
        /// The name used on the device is chosen in this order. ForceSendName always wins and gives
        /// name_Send. Otherwise, under OnlyPlaylistsWithTemporaryNames, a file in one of the four
        /// playlist groups gets name_Send. Every other case gets name_Original. For example, with
        /// method OnlyPlaylistsWithTemporaryNames, group PlaylistRotation and name_Send "tmp1.xml",
        /// the result is "tmp1.xml".
        /// </summary>
        public string Name_Linux_Current {
            get {
                string result = "";
                if (this.forceSendName) {
                    result = this.name_Send;
                }
                else {
                    if (this.sendMethod == GigaTouchGlobal.MMIItemsSendMethod.OnlyPlaylistsWithTemporaryNames) {
                        // Only these four playlist group types take the send name; other group
                        // types, Unknown included, fall through to the original name.
                        if ((this.parentGroupType == ReviewManager.ReviewGroupType.PlaylistDirect) || (this.parentGroupType == ReviewManager.ReviewGroupType.PlaylistDisabled) || (this.parentGroupType == ReviewManager.ReviewGroupType.PlaylistRotation) || (this.parentGroupType == ReviewManager.ReviewGroupType.PlaylistStandby)) {
                            result = this.name_Send;
                        }
                        else {
                            result = this.name_Original;
                        }
                    }
                    else {
                        result = this.name_Original;
                    }
                }
                return result;
            }
        }
        /// <summary>
        /// Display name. Here it is read only by FullName_Linux_Shown, for users who are not super
        /// users.
        /// </summary>
        public string Name_Shown { get { return name_Shown; } set { name_Shown = value; } } 
        /// <summary>
        /// Takes the text after a known prefix and passes it to SystemUtil.GetFileName_noExt. For
        /// "StateMachine.xml_L2.xml", Substring(16) gives "_L2.xml". The prefix test ignores case,
        /// but the cut uses the prefix length. Names starting with neither prefix give "".
        /// </summary>
        public string Name_CodePart {
            get {
                string result = "";
                if (name_Original.ToUpper().StartsWith("Planogram00.xml".ToUpper())) {
                    result = SystemUtil.GetFileName_noExt(name_Original.Substring("Planogram00.xml".Length));
                }
                // This second test runs even after the first one matched. No name can start with
                // both prefixes, so at most one of them assigns a result.
                if (name_Original.ToUpper().StartsWith("StateMachine.xml".ToUpper())) {
                    result = SystemUtil.GetFileName_noExt(name_Original.Substring("StateMachine.xml".Length));
                }
                return result;
            }
        }
        /// <summary>
        /// TrimEnd followed by one added separator gives a single backslash whether or not the
        /// stored path ends in one: both "C:\Repo\" and "C:\Repo" give "C:\Repo\a.png".
        /// </summary>
        public string FullName_Win_Original { get { return path_Win_Original.TrimEnd('\\') + "\\" + name_Original; } } 
        public string FullName_Win_Edited { get { return path_Win_Edited.TrimEnd('\\') + "\\" + name_Original; } } 
        /// <summary>
        /// Both branches append name_Original, so a file in the edited folder is still looked up
        /// under its original name; only the folder follows the saved flag.
        /// </summary>
        public string FullName_Win_Current {
            get {
                if (this.saved) {
                    return path_Win_Original.TrimEnd('\\') + "\\" + name_Original;
                }
                else {
                    return path_Win_Edited.TrimEnd('\\') + "\\" + name_Original;
                }
            }
        }
        /// <summary>
        /// Linux names use '/' as the separator, with the same trim-then-append rule as the Windows
        /// names.
        /// </summary>
        public string FullName_Linux_Original { get { return path_Linux_Original.TrimEnd('/') + "/" + name_Original; } } 
        /// <summary>
        /// Always pairs the send path with name_Send, whatever the send method.
        /// FullName_Linux_Current instead picks the path and the name separately.
        /// </summary>
        public string FullName_Linux_Send { get { return path_Linux_Send.TrimEnd('/') + "/" + name_Send; } } 
        /// <summary>
        /// Joins the independently chosen path and name. For example, with
        /// OnlyPlaylistsWithTemporaryNames, group PlaylistDirect, original path "/data" and send
        /// name "tmp.xml", the result is "/data/tmp.xml".
        /// </summary>
        public string FullName_Linux_Current { get { return Path_Linux_Current.TrimEnd('/') + "/" + Name_Linux_Current; } } 
        /// <summary>
        /// A super user sees the real current device name. Everyone else sees the same current path
        /// joined with name_Shown, so a temporary send name stays hidden from them.
        /// </summary>
        public string FullName_Linux_Shown {
            get {
                string result = "";
                if (Program.SuperUser) {
                    result = FullName_Linux_Current;
                }
                else {
                    result = Path_Linux_Current.TrimEnd('/') + "/" + name_Shown;
                }
                return result;
            }
        }

        /// <summary>
        /// Transfer state is plain storage written by callers. Every constructor except the copy
        /// constructor resets it to Unknown, NotYetProcessed and 0.
        /// </summary>
        public GigaTouchGlobal.RetCodes TransferResult { get { return transferResult; } set { transferResult = value; } }
        public ReviewManager.TransferStatus TransferStatus { get { return transferStatus; } set { transferStatus = value; } }
        public decimal TransferPercentage { get { return transferPercentage; } set { transferPercentage = value; } }

        /// <summary>
        /// BytesOnDisk holds the raw length. SizeOnDisk and SizeOnDiskUm are read-only here and
        /// change only through LoadFileSize or a constructor's copy.
        /// </summary>
        public long BytesOnDisk { get { return bytesOnDisk; } set { bytesOnDisk = value; } }
        public decimal SizeOnDisk { get { return sizeOnDisk; } }
        public string SizeOnDiskUm { get { return sizeOnDiskUm; } }

        /// <summary>
        /// Assigning true calls LoadFileSize, which reads the length of FullName_Win_Current.
        /// Assigning false leaves the earlier size values in place.
        /// </summary>
        public bool FileFoundOnDisk { get { return fileFoundOnDisk; } set { fileFoundOnDisk = value; if (value) { LoadFileSize(); } } }

        public ReviewManager.ReviewGroupType ParentGroupType { get { return parentGroupType; } set { parentGroupType = value; } }
        /// <summary>
        /// Has no setter. It is set only by Init_ReviewFile's prefix test or copied from the source
        /// object in the other constructors.
        /// </summary>
        public GigaTouchGlobal.MMIDataLocation FileLocationIntoMMI { get { return fileLocationIntoMMI; } }
        /// <summary>
        /// Choosing AllFilesToSeparareFolderOnSD rebuilds path_Linux_Send from path_Linux_Original
        /// each time, so repeated assignments do not stack. Any other method leaves path_Linux_Send
        /// as it was.
        /// </summary>
        public GigaTouchGlobal.MMIItemsSendMethod SendMethod {
            get { return sendMethod; }
            set {
                sendMethod = value;
                if (sendMethod == GigaTouchGlobal.MMIItemsSendMethod.AllFilesToSeparareFolderOnSD) {
                    // For example, an UpdatesFromGTPath of "/mnt/sd/" and an original path of
                    // "/usr/img" give "/mnt/sd/UpdateFromGT/usr/img". The leading '/' of the
                    // original path is trimmed so the parts join with single slashes.
                    path_Linux_Send = GigaTouchGlobal.CurrentPackage.UpdatesFromGTPath.TrimEnd('/') + "/" + "UpdateFromGT".TrimEnd('/') + "/" + path_Linux_Original.TrimStart('/');
                }
            }
        }
        
        /// <summary>
        /// -1 marks a file built without an id, or built from a null copy.
        /// </summary>
        private int id = -1;
        /// <summary>
        /// Both default to true. A true saved flag makes FullName_Win_Current use the original
        /// Windows path.
        /// </summary>
        private bool saved = true;
        private bool sent = true;

        private bool canBeSelected = false;
        private bool hiddenFile = false;
        private bool forceSendName = false;

        private string path_Win_Original = "";
        private string path_Win_Edited = "";
        private string path_Linux_Original = "";
        /// <summary>
        /// Starts equal to path_Linux_Original in every constructor and changes only through the
        /// SendMethod setter or the copy constructor.
        /// </summary>
        private string path_Linux_Send = "";

        private string name_Original = "";
        /// <summary>
        /// Every constructor sets this to the original name, so it differs only after a caller
        /// assigns Name_Send.
        /// </summary>
        private string name_Send = "";
        private string name_Shown = "";
        private GigaTouchGlobal.RetCodes transferResult = GigaTouchGlobal.RetCodes.Unknown;
        private ReviewManager.TransferStatus transferStatus = ReviewManager.TransferStatus.NotYetProcessed;
        private decimal transferPercentage = 0.0M;

        private long bytesOnDisk = 0;
        private decimal sizeOnDisk = 0.0M;
        /// <summary>
        /// LoadFileSize sets one of "B", "KB", "MB" or "GB", matching the scale of sizeOnDisk.
        /// </summary>
        private string sizeOnDiskUm = "B";
        
        private bool fileFoundOnDisk = false;

        private ReviewManager.ReviewGroupType parentGroupType = ReviewManager.ReviewGroupType.Unknown;
        private GigaTouchGlobal.MMIDataLocation fileLocationIntoMMI = GigaTouchGlobal.MMIDataLocation.Unknown;
        /// <summary>
        /// The default method keeps the device path original and gives send names only to
        /// playlist-group files.
        /// </summary>
        private GigaTouchGlobal.MMIItemsSendMethod sendMethod = GigaTouchGlobal.MMIItemsSendMethod.OnlyPlaylistsWithTemporaryNames;


        // --- constructors ---
        // --------------------
        public ReviewFile(string pFlashPath, string pSDPath, string pHddPath, string pUsbPath) {
            // Builds an empty entry with no paths, no names and an Unknown group. Only the four
            // device root paths are passed through, and Init_ReviewFile uses them for its location
            // prefix test.
            Init_ReviewFile(-1, false, false,
                "", "", "", "", "", ReviewManager.ReviewGroupType.Unknown,
                pFlashPath, pSDPath, pHddPath, pUsbPath);
        }
        public ReviewFile(int pId, bool pCanBeSelected,
                          string pPath_Win_Original, string pPath_Win_Edited, string pPath_Linux_Original,
                          string pName_Original, string pName_Shown, ReviewManager.ReviewGroupType pParentGroupType,
                          string pFlashPath, string pSDPath, string pHddPath, string pUsbPath) {
            // Same as the thirteen-argument form, with hiddenFile fixed to false.
            Init_ReviewFile(pId, pCanBeSelected, false,
                pPath_Win_Original, pPath_Win_Edited, pPath_Linux_Original,
                pName_Original, pName_Shown, pParentGroupType,
                pFlashPath, pSDPath, pHddPath, pUsbPath);
        }
        public ReviewFile(int pId, bool pCanBeSelected, bool pHiddenFile,
                          string pPath_Win_Original, string pPath_Win_Edited, string pPath_Linux_Original,
                          string pName_Original, string pName_Shown, ReviewManager.ReviewGroupType pParentGroupType,
                          string pFlashPath, string pSDPath, string pHddPath, string pUsbPath) {
            Init_ReviewFile(pId, pCanBeSelected, pHiddenFile,
                pPath_Win_Original, pPath_Win_Edited, pPath_Linux_Original,
                pName_Original, pName_Shown, pParentGroupType,
                pFlashPath, pSDPath, pHddPath, pUsbPath);
        }
        /// <summary>
        /// Public, so it can also re-initialise an existing object. It resets selection, flags, the
        /// send name, the send method and the transfer state. It does not clear the size fields, so
        /// when the file is not found the earlier size values stay.
        /// </summary>
        public void Init_ReviewFile(int pId, bool pCanBeSelected, bool pHiddenFile,
                                  string pPath_Win_Original, string pPath_Win_Edited, string pPath_Linux_Original,
                                  string pName_Original, string pName_Shown, ReviewManager.ReviewGroupType pParentGroupType,
                                  string pFlashPath, string pSDPath, string pHddPath, string pUsbPath) {
            try {
                id = pId;
                selected = false;
                saved = true;
                sent = true;

                forceSendName = false;

                canBeSelected = pCanBeSelected;
                hiddenFile = pHiddenFile;

                path_Win_Original = pPath_Win_Original;
                path_Win_Edited = pPath_Win_Edited;
                path_Linux_Original = pPath_Linux_Original;
                // Send path and original path start equal, so Path_Linux_Current gives the same
                // folder under any send method until SendMethod is set.
                path_Linux_Send = pPath_Linux_Original;

                name_Original = pName_Original;
                name_Shown = pName_Shown;

                parentGroupType = pParentGroupType;

                // --- init fields ---
                name_Send = pName_Original;
                // Assigned to the field, not through SendMethod, so no update-folder path is built
                // here.
                sendMethod = GigaTouchGlobal.MMIItemsSendMethod.OnlyPlaylistsWithTemporaryNames;
                transferResult = GigaTouchGlobal.RetCodes.Unknown;
                transferStatus = ReviewManager.TransferStatus.NotYetProcessed;
                transferPercentage = 0;

                // --- Coay of some properties are evaluated at runtime ---
                FileFoundOnDisk = SystemUtil.FileExists(FullName_Win_Current);
                // Classifies the device location by the prefix of the original Linux full name,
                // trying flash, SD, HDD and USB in that order; the first match wins.
                // string.StartsWith here uses the default culture-sensitive, case-sensitive
                // comparison.
                if (FullName_Linux_Original.StartsWith(pFlashPath)) {
                    fileLocationIntoMMI = GigaTouchGlobal.MMIDataLocation.FlashMemory;
                }
                else if (FullName_Linux_Original.StartsWith(pSDPath)) {
                    fileLocationIntoMMI = GigaTouchGlobal.MMIDataLocation.SDCard;
                }
                else if (FullName_Linux_Original.StartsWith(pHddPath)) {
                    fileLocationIntoMMI = GigaTouchGlobal.MMIDataLocation.Hdd;
                }
                else  if (FullName_Linux_Original.StartsWith(pUsbPath)) {
                    fileLocationIntoMMI = GigaTouchGlobal.MMIDataLocation.UsbStick;
                }
                else {
                    fileLocationIntoMMI = GigaTouchGlobal.MMIDataLocation.Unknown;
                }
            }
            catch (Exception ex) {
                // The exception is logged and swallowed, so the object keeps whatever fields were
                // assigned before the failure.
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Field-by-field copy of every state field, including size and location. Values are read
        /// through the getters but written to the fields, so no setter side effect or disk check
        /// runs.
        /// </summary>
        public ReviewFile(ReviewFile pCopy) {
            try {
                if (pCopy != null) {
                    id = pCopy.Id;
                    selected = pCopy.Selected;
                    saved = pCopy.Saved;
                    sent = pCopy.Sent;

                    canBeSelected = pCopy.CanBeSelected;
                    hiddenFile = pCopy.HiddenFile;
                    forceSendName = pCopy.ForceSendName;

                    path_Win_Original = pCopy.Path_Win_Original;
                    path_Win_Edited = pCopy.Path_Win_Edited;
                    path_Linux_Original = pCopy.Path_Linux_Original;
                    path_Linux_Send = pCopy.Path_Linux_Send;

                    name_Original = pCopy.Name_Original;
                    name_Send = pCopy.Name_Send;
                    name_Shown = pCopy.Name_Shown;

                    parentGroupType = pCopy.ParentGroupType;
                    sendMethod = pCopy.SendMethod;
                    transferResult = pCopy.TransferResult;
                    transferStatus = pCopy.TransferStatus;
                    transferPercentage = pCopy.TransferPercentage;

                    fileLocationIntoMMI = pCopy.FileLocationIntoMMI;
                    // Assigned to the field, not the property, so LoadFileSize does not run; the
                    // size values are copied from the source instead.
                    fileFoundOnDisk = pCopy.FileFoundOnDisk;
                    bytesOnDisk = pCopy.BytesOnDisk;
                    sizeOnDisk = pCopy.SizeOnDisk;
                    sizeOnDiskUm = pCopy.SizeOnDiskUm;
                }
                else {
                    // A null source gives the same empty entry as the path-only constructor, but
                    // with empty device root paths.
                    Init_ReviewFile(-1, false, false,
                        "", "", "", "", "", ReviewManager.ReviewGroupType.Unknown,
                        "", "", "", "");
                }
            }
            catch (Exception ex) {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Builds an entry from an XML picture that can always be selected. The paths, the names
        /// and the disk status all come from the XML object.
        /// </summary>
        public ReviewFile(XmlCommon_Picture pCopy, ReviewManager.ReviewGroupType pGroupType) {
            try {
                if (pCopy != null) {
                    id = pCopy.Id;
                    selected = false;
                    // Saved is true only when the picture sits in the repository.
                    // FullName_Win_Current then uses Path_Repository; otherwise it uses
                    // Path_Unpacked.
                    saved = (pCopy.FileLocation == GigaTouchGlobal.MediaLocation.Repository);
                    sent = true;

                    canBeSelected = true;
                    hiddenFile = false;

                    forceSendName = false;

                    path_Win_Original = pCopy.Path_Repository;
                    path_Win_Edited = pCopy.Path_Unpacked;
                    path_Linux_Original = pCopy.Path_Linux;
                    // Path_Linux is used as both original and send path. The send method below is
                    // assigned to the field, so Path_Linux_Current returns Path_Linux until
                    // SendMethod is set through the property.
                    path_Linux_Send = pCopy.Path_Linux;

                    name_Original = pCopy.Name_ext;
                    name_Send = pCopy.Name_ext;
                    name_Shown = pCopy.Name_ext;

                    parentGroupType = pGroupType;

                    // --- init fields ---
                    sendMethod = GigaTouchGlobal.MMIItemsSendMethod.AllFilesToSeparareFolderOnSD;
                    transferResult = GigaTouchGlobal.RetCodes.Unknown;
                    transferStatus = ReviewManager.TransferStatus.NotYetProcessed;
                    transferPercentage = 0;

                    // --- Coay of some properties are evaluated at runtime ---
                    fileLocationIntoMMI = pCopy.DataLocation;
                    // Disk status and size come from the XML object rather than being read from
                    // disk here.
                    fileFoundOnDisk = pCopy.FileFoundOnDisk;
                    bytesOnDisk = pCopy.BytesOnDisk;
                    sizeOnDisk = pCopy.SizeOnDisk;
                    sizeOnDiskUm = pCopy.SizeOnDiskUm;
                }
                else {
                    Init_ReviewFile(-1, false, false,
                        "", "", "", "", "", ReviewManager.ReviewGroupType.Unknown,
                        "", "", "", "");
                }
            }
            catch (Exception ex) {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Same as the picture constructor above, except that the caller decides CanBeSelected.
        /// </summary>
        public ReviewFile(XmlCommon_Picture pCopy, bool pCanBeSelected, ReviewManager.ReviewGroupType pGroupType) {
            try {
                if (pCopy != null) {
                    id = pCopy.Id;
                    selected = false;
                    saved = (pCopy.FileLocation == GigaTouchGlobal.MediaLocation.Repository);
                    sent = true;

                    canBeSelected = pCanBeSelected;
                    hiddenFile = false;

                    forceSendName = false;

                    path_Win_Original = pCopy.Path_Repository;
                    path_Win_Edited = pCopy.Path_Unpacked;
                    path_Linux_Original = pCopy.Path_Linux;
                    path_Linux_Send = pCopy.Path_Linux;

                    name_Original = pCopy.Name_ext;
                    name_Send = pCopy.Name_ext;
                    name_Shown = pCopy.Name_ext;

                    parentGroupType = pGroupType;

                    // --- init fields ---
                    sendMethod = GigaTouchGlobal.MMIItemsSendMethod.AllFilesToSeparareFolderOnSD;
                    transferResult = GigaTouchGlobal.RetCodes.Unknown;
                    transferStatus = ReviewManager.TransferStatus.NotYetProcessed;
                    transferPercentage = 0;

                    // --- Coay of some properties are evaluated at runtime ---
                    fileLocationIntoMMI = pCopy.DataLocation;
                    fileFoundOnDisk = pCopy.FileFoundOnDisk;
                    bytesOnDisk = pCopy.BytesOnDisk;
                    sizeOnDisk = pCopy.SizeOnDisk;
                    sizeOnDiskUm = pCopy.SizeOnDiskUm;
                }
                else {
                    Init_ReviewFile(-1, false, false,
                        "", "", "", "", "", ReviewManager.ReviewGroupType.Unknown,
                        "", "", "", "");
                }
            }
            catch (Exception ex) {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        public ReviewFile(XmlCommon_LanguagePicture pCopy, ReviewManager.ReviewGroupType pGroupType) {
            try {
                if (pCopy != null) {
                    // The entry's Id is the language id, so entries for different pictures with
                    // the same language share an Id.
                    id = pCopy.LanguageId;
                    selected = false;
                    saved = (pCopy.FileLocation == GigaTouchGlobal.MediaLocation.Repository);
                    sent = true;

                    canBeSelected = true;
                    hiddenFile = false;

                    forceSendName = false;

                    path_Win_Original = pCopy.Path_Repository;
                    path_Win_Edited = pCopy.Path_Unpacked;
                    path_Linux_Original = pCopy.Path_Linux;
                    path_Linux_Send = pCopy.Path_Linux;

                    name_Original = pCopy.Name_ext;
                    name_Send = pCopy.Name_ext;
                    name_Shown = pCopy.Name_ext;

                    parentGroupType = pGroupType;

                    // --- init fields ---
                    sendMethod = GigaTouchGlobal.MMIItemsSendMethod.AllFilesToSeparareFolderOnSD;
                    transferResult = GigaTouchGlobal.RetCodes.Unknown;
                    transferStatus = ReviewManager.TransferStatus.NotYetProcessed;
                    transferPercentage = 0;

                    // --- Coay of some properties are evaluated at runtime ---
                    fileLocationIntoMMI = pCopy.DataLocation;
                    fileFoundOnDisk = pCopy.FileFoundOnDisk;
                    bytesOnDisk = pCopy.BytesOnDisk;
                    sizeOnDisk = pCopy.SizeOnDisk;
                    sizeOnDiskUm = pCopy.SizeOnDiskUm;
                }
                else {
                    Init_ReviewFile(-1, false, false,
                        "", "", "", "", "", ReviewManager.ReviewGroupType.Unknown,
                        "", "", "", "");
                }
            }
            catch (Exception ex) {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Same as the language-picture constructor above, except that the caller decides
        /// CanBeSelected.
        /// </summary>
        public ReviewFile(XmlCommon_LanguagePicture pCopy, bool pCanBeSelected, ReviewManager.ReviewGroupType pGroupType) {
            try {
                if (pCopy != null) {
                    id = pCopy.LanguageId;
                    selected = false;
                    saved = (pCopy.FileLocation == GigaTouchGlobal.MediaLocation.Repository);
                    sent = true;

                    canBeSelected = pCanBeSelected;
                    hiddenFile = false;

                    forceSendName = false;

                    path_Win_Original = pCopy.Path_Repository;
                    path_Win_Edited = pCopy.Path_Unpacked;
                    path_Linux_Original = pCopy.Path_Linux;
                    path_Linux_Send = pCopy.Path_Linux;

                    name_Original = pCopy.Name_ext;
                    name_Send = pCopy.Name_ext;
                    name_Shown = pCopy.Name_ext;

                    parentGroupType = pGroupType;

                    // --- init fields ---
                    sendMethod = GigaTouchGlobal.MMIItemsSendMethod.AllFilesToSeparareFolderOnSD;
                    transferResult = GigaTouchGlobal.RetCodes.Unknown;
                    transferStatus = ReviewManager.TransferStatus.NotYetProcessed;
                    transferPercentage = 0;

                    // --- Coay of some properties are evaluated at runtime ---
                    fileLocationIntoMMI = pCopy.DataLocation;
                    fileFoundOnDisk = pCopy.FileFoundOnDisk;
                    bytesOnDisk = pCopy.BytesOnDisk;
                    sizeOnDisk = pCopy.SizeOnDisk;
                    sizeOnDiskUm = pCopy.SizeOnDiskUm;
                }
                else {
                    Init_ReviewFile(-1, false, false,
                        "", "", "", "", "", ReviewManager.ReviewGroupType.Unknown,
                        "", "", "", "");
                }
            }
            catch (Exception ex) {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Builds an entry from an XML animation, following the same rules as the picture
        /// constructors and always selectable.
        /// </summary>
        public ReviewFile(XmlCommon_Animation pCopy, ReviewManager.ReviewGroupType pGroupType) {
            try {
                if (pCopy != null) {
                    id = pCopy.Id;
                    selected = false;
                    saved = (pCopy.FileLocation == GigaTouchGlobal.MediaLocation.Repository);
                    sent = true;

                    canBeSelected = true;
                    hiddenFile = false;

                    forceSendName = false;

                    path_Win_Original = pCopy.Path_Repository;
                    path_Win_Edited = pCopy.Path_Unpacked;
                    path_Linux_Original = pCopy.Path_Linux;
                    path_Linux_Send = pCopy.Path_Linux;

                    name_Original = pCopy.Name_ext;
                    name_Send = pCopy.Name_ext;
                    name_Shown = pCopy.Name_ext;

                    parentGroupType = pGroupType;

                    // --- init fields ---
                    sendMethod = GigaTouchGlobal.MMIItemsSendMethod.AllFilesToSeparareFolderOnSD;
                    transferResult = GigaTouchGlobal.RetCodes.Unknown;
                    transferStatus = ReviewManager.TransferStatus.NotYetProcessed;
                    transferPercentage = 0;

                    // --- Coay of some properties are evaluated at runtime ---
                    fileLocationIntoMMI = pCopy.DataLocation;
                    fileFoundOnDisk = pCopy.FileFoundOnDisk;
                    bytesOnDisk = pCopy.BytesOnDisk;
                    sizeOnDisk = pCopy.SizeOnDisk;
                    sizeOnDiskUm = pCopy.SizeOnDiskUm;
                }
                else {
                    Init_ReviewFile(-1, false, false,
                        "", "", "", "", "", ReviewManager.ReviewGroupType.Unknown,
                        "", "", "", "");
                }
            }
            catch (Exception ex) {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        // ---


        // utilities
        // ---------
        private void LoadFileSize() {
            // Reads the length of FullName_Win_Current and scales it into the largest unit that
            // keeps the value at or above 1. Division is on long, so results are truncated.
            FileInfo fi = null;
            long l = 0;
            try {
                fi = new FileInfo(FullName_Win_Current);
                if (fi.Exists) {
                    bytesOnDisk = fi.Length;
                    l = fi.Length;
                    // For example, 1536 bytes gives 1 KB, and 5,000,000 bytes gives 4882 and then
                    // 4 MB.
                    if (l < 1024) {
                        this.sizeOnDisk = l;
                        this.sizeOnDiskUm = "B";
                    }
                    else if (l < (1024 * 1024)) {
                        this.sizeOnDisk = l / 1024;
                        this.sizeOnDiskUm = "KB";
                    }
                    else if (l < (1024 * 1024 * 1024)) {
                        this.sizeOnDisk = l / 1024 / 1024;
                        this.sizeOnDiskUm = "MB";
                    }
                    else {
                        // Sizes of one GB and above stay in GB, so 3 TB shows as 3072 GB.
                        this.sizeOnDisk = l / 1024 / 1024 / 1024;
                        this.sizeOnDiskUm = "GB";
                    }
                }
            }
            catch (Exception ex) {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// For example: "C:\Repo\a.png PlaylistDirect (NotYetProcessed Unknown 0)".
        /// </summary>
        public override string ToString() {
            return FullName_Win_Current + " " + parentGroupType.ToString() + " (" + transferStatus.ToString() + " " + transferResult.ToString() + " " + transferPercentage.ToString() + ")";
        }
    }
    /// <summary>
    /// A list of ReviewFile entries that can reject duplicates on insert.
    /// </summary>
    public class ReviewFiles : List<ReviewFile> {
        public GigaTouchGlobal.RetCodes AddIfUnique(ReviewFile pFile) {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            try {
                if (pFile != null) {
                    // Two entries count as the same when the original name, the original Linux
                    // path and the original Windows path all match with an ordinal, case-sensitive
                    // == comparison. A duplicate or null file is skipped without adding, and the
                    // method still returns Ok.
                    if (this.Find(f => (f.Name_Original == pFile.Name_Original) && (f.Path_Linux_Original == pFile.Path_Linux_Original) && (f.Path_Win_Original == pFile.Path_Win_Original)) == null) {
                        this.Add(pFile);
                    }
                }
            }
            catch (Exception Ex) {
                // The result is whatever code WriteException returns for the caught exception.
                result = GigaTouchGlobal.WriteException(Ex);
            }
            return result;
        }
    }
    /// <summary>
    /// Locates a file by its id and position together with its group's id and position. Every field
    /// is -1 until the constructor sets it.
    /// </summary>
    public class ReviewFileReference {
        private int fileId = -1;
        private int fileIndex = -1;
        private int groupId = -1;
        private int groupIndex = -1;

        public int FileId { get { return fileId; } set { fileId = value; } }
        public int FileIndex { get { return fileIndex; } set { fileIndex = value; } }
        public int GroupId { get { return groupId; } set { groupId = value; } }
        public int GroupIndex { get { return groupIndex; } set { groupIndex = value; } }

        /// <summary>
        /// All four values are stored as given, with no range check.
        /// </summary>
        public ReviewFileReference(int pFileId, int pFileIndex, int pGroupId, int pGroupIndex) {
            this.fileId = pFileId;
            this.fileIndex = pFileIndex;
            this.groupId = pGroupId;
            this.groupIndex = pGroupIndex;
        }
    }
}
