/*
 * Keeps an XML-serialisable catalogue of picture entries, written as repeated Picture elements
 * with optional MinId and MaxId attributes, and offers lookup, loading, editing and removal over
 * it. Every member works on one list field and the MinId/MaxId pair, and many id lookups go
 * through GetIndex, which returns the first entry with a given id. Loaders walk the list and hand
 * repository, unpacked and storage paths to each entry's AddFileSystemInfo. Editors either update
 * an entry found by id or append a new one, taking a free id from the MinId..MaxId range when
 * asked. RemoveItem and RemoveItems report each removed full name and whether a remaining entry
 * still uses that file. Methods returning a RetCodes value catch exceptions, directly or through
 * the overload they call, and return the code from GigaTouchGlobal.WriteException.
 */
using System;
using System.Collections.Generic;

using System.Xml.Serialization;
using System.ComponentModel;
using Infragistics.Documents.Excel;

namespace GigaTouch.XmlConversion
{
    /// <summary>
    /// XmlSerializer writes only the public read-write members: Pictures, MinId and MaxId. The
    /// XmlIgnore properties are computed on each read and never stored.
    /// </summary>
    public class XmlCommon_Pictures
    {
        #region Private members
        /// <summary>
        /// Backing list for Pictures. The constructors and the setter never leave it null, yet many
        /// members still test it for null before use. Because the constructors store a caller's
        /// list by reference, changes made here can be seen by other holders of that list.
        /// </summary>
        private List<GigaTouch.XmlConversion.XmlCommon_Picture> pictures;
        #endregion
        #region Public Properties
        /// <summary>
        /// Null assignments become an empty list, so the other members can index pictures once
        /// construction or deserialisation is done.
        /// </summary>
        [XmlElement("Picture")]
        public List<GigaTouch.XmlConversion.XmlCommon_Picture> Pictures { get { return pictures; } set { if (value == null) { pictures = new List<XmlCommon_Picture>(); } else pictures = value; } }
        /// <summary>
        /// -1 means no id range. DefaultValue(-1) makes XmlSerializer leave the attribute out at
        /// that value.
        /// </summary>
        private int minId = -1;
        /// <summary>
        /// Lower bound of the range that GetFreeId searches, and so of the ids that SetItem hands
        /// out when called with id -1. Ids passed explicitly to SetItem, SetItems, CreatePicture or
        /// ChangeId are not checked against it.
        /// </summary>
        [XmlAttribute("MinId")]
        [DefaultValue(-1)]
        public int MinId { get { return minId; } set { minId = value; } }
        /// <summary>
        /// Upper bound, inclusive in GetFreeId. ToString prints the range only when both MinId and
        /// MaxId differ from -1.
        /// </summary>
        private int maxId = -1;
        [XmlAttribute("MaxId")]
        [DefaultValue(-1)]
        public int MaxId { get { return maxId; } set { maxId = value; } }
        /// <summary>
        /// Computed on each read by a full pass over the list. It is 0 for a null or empty list and
        /// is never written to XML.
        /// </summary>
        [XmlIgnore]
        public int LockedItemsCount
        {
            get
            {
                // Counts pictures flagged ReadOnly.
                int lReturnValue = 0;

                if (pictures != null)
                {
                    for (int i = 0; i < pictures.Count; i++)
                    {
                        if (pictures[i].ReadOnly)
                        {
                            lReturnValue++;
                        }
                    }
                }

                return lReturnValue;
            }
        }
        /// <summary>
        /// Builds a new list on each read, so editing the result does not change the catalogue. It
        /// is null only when the backing list is null.
        /// </summary>
        [XmlIgnore]
        public List<string> FullNames
            {
                get
                {
                    List<string> lReturnValue = null;

                    if (pictures != null)
                    {
                        // One entry per picture in list order, with duplicates kept. Language
                        // variants are not included.
                        lReturnValue = new List<string>();
                        for (int i = 0; i < pictures.Count; i++)
                        {
                            lReturnValue.Add(pictures[i].FullFileName);
                        }
                    }
                    return lReturnValue;
                }
            }
        #endregion
        #region Constructors
        /// <summary>
        /// Parameterless constructor, which XmlSerializer needs. It starts with an empty list and
        /// the -1/-1 range, and deserialisation then fills Pictures and the two attributes.
        /// </summary>
        public XmlCommon_Pictures()
        {
            Init_Common_Pictures(-1, -1, null);
        }

        /// <summary>
        /// A null pPictures becomes an empty list. The range stays at -1/-1, so GetFreeId returns
        /// -1 until MinId and MaxId are set.
        /// </summary>
        public XmlCommon_Pictures(List<XmlCommon_Picture> pPictures)
        {
            Init_Common_Pictures(-1, -1, pPictures);
        }

        /// <summary>
        /// The bounds are stored as given, with no check that pMinId is at most pMaxId. With 10 and
        /// 5, GetFreeId's loop never runs and it returns -1.
        /// </summary>
        public XmlCommon_Pictures(int pMinId, int pMaxId, List<XmlCommon_Picture> pPictures)
        {
            Init_Common_Pictures(pMinId, pMaxId, pPictures);
        }

        /// <summary>
        /// Being public, this can also re-initialise an existing instance. It replaces both bounds
        /// and the list reference without touching the pictures that were held before.
        /// </summary>
        public void Init_Common_Pictures(int pMinId, int pMaxId, List<XmlCommon_Picture> pPictures)
        {
            minId = pMinId;
            maxId = pMaxId;

            if (pPictures == null)
            {
                pictures = new List<XmlCommon_Picture>();
            }
            else
            {
                // The caller's list is stored by reference, not copied, so changes through either
                // side are seen by both.
                pictures = pPictures;
            }
        }

        /// <summary>
        /// Only the two bounds are copied as values. A null pCopy gives the same state as the
        /// parameterless constructor.
        /// </summary>
        public XmlCommon_Pictures(XmlCommon_Pictures pCopy)
        {
            if (pCopy != null)
            {
                minId = pCopy.MinId;
                maxId = pCopy.MaxId;

                if (pCopy.Pictures == null)
                {
                    pictures = new List<XmlCommon_Picture>();
                }
                else
                {
                    // The new instance shares pCopy's list object. Adding to or removing from one
                    // changes the other.
                    pictures = pCopy.Pictures;
                }
            }
            else
            {
                Init_Common_Pictures(-1, -1, null);
            }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Fills file-system data for every picture. An empty list returns Ok. Otherwise the result
        /// is the first non-Ok code, or Ok when all pictures load.
        /// </summary>
        public GigaTouchGlobal.RetCodes Load(string pRepositoryPath, string pUnpackedPath, string pFlashPath, string pSDPath, string pHddPath, string pUsbPath)
        {
            #region Return value definition
            GigaTouchGlobal.RetCodes lReturnValue = GigaTouchGlobal.RetCodes.Ok;
            #endregion
            try
            {
                if (pictures != null)
                {
                    // Stops at the first non-Ok result. Pictures after it keep their earlier file
                    // data.
                    for (int i = 0; i < pictures.Count; i++)
                    {
                        // The empty string fills the third path slot, the one CreatePicture fills
                        // with its pLinuxPath.
                        lReturnValue = pictures[i].AddFileSystemInfo(pRepositoryPath, pUnpackedPath, "", pFlashPath, pSDPath, pHddPath, pUsbPath);
                        if (lReturnValue != GigaTouchGlobal.RetCodes.Ok)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The returned code comes from WriteException. Pictures loaded before the
                // exception keep their new data.
                lReturnValue = GigaTouchGlobal.WriteException(ex);
            }

            return lReturnValue;
        }

        /// <summary>
        /// Walks the catalogue in list order and loads a picture only while its id is still in
        /// pIds. With pictures 5, 7 and 9 and pIds [9, 7], picture 7 loads and pIds becomes [9],
        /// then picture 9 loads and pIds is empty. When two pictures share an id that pIds holds
        /// once, only the first of them loads. A null pIds throws on the first picture, and the
        /// catch turns that into the returned code.
        /// </summary>
        public GigaTouchGlobal.RetCodes Load(List<int> pIds, string pRepositoryPath, string pUnpackedPath, string pFlashPath, string pSDPath, string pHddPath, string pUsbPath)
        {
            #region Return value definition
            GigaTouchGlobal.RetCodes lReturnValue = GigaTouchGlobal.RetCodes.Ok;
            #endregion
            try
            {
                if (pictures != null)
                {
                    for (int i = 0; i < pictures.Count; i++)
                    {
                        // Each matched and loaded id is removed from the caller's pIds, so one id
                        // is used once. The ids left over were not loaded. The inner break is
                        // required because RemoveAt shifts the list under u.
                        for (int u = 0; u < pIds.Count; u++)
                        {
                            if (pictures[i].Id == pIds[u])
                            {
                                lReturnValue = pictures[i].AddFileSystemInfo(pRepositoryPath, pUnpackedPath, "", pFlashPath, pSDPath, pHddPath, pUsbPath);
                                if (lReturnValue != GigaTouchGlobal.RetCodes.Ok)
                                {
                                    // This break leaves only the inner loop. The outer loop goes
                                    // on with the next picture, so a later successful load can set
                                    // lReturnValue back to Ok.
                                    break;
                                }
                                else
                                {
                                    pIds.RemoveAt(u);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                lReturnValue = GigaTouchGlobal.WriteException(ex);
            }

            return lReturnValue;
        }

        /// <summary>
        /// The four min/max pairs go unchanged to each picture's own CheckIfPlaylistMedia. What a
        /// pair means is decided inside that method.
        /// </summary>
        public GigaTouchGlobal.RetCodes CheckIfPlaylistMedia(int pMinId1, int pMaxId1, int pMinId2, int pMaxId2, int pMinId3, int pMaxId3, int pMinId4, int pMaxId4)
        {
            #region Return value definition
            GigaTouchGlobal.RetCodes lReturnValue = GigaTouchGlobal.RetCodes.Ok;
            #endregion
            try
            {
                if (pictures != null)
                {
                    // Per-picture results are not collected. Only an exception changes the
                    // returned code.
                    for (int i = 0; i < pictures.Count; i++)
                    {
                        pictures[i].CheckIfPlaylistMedia(pMinId1, pMaxId1, pMinId2, pMaxId2, pMinId3, pMaxId3, pMinId4, pMaxId4);
                    }
                }
            }
            catch (Exception ex)
            {
                lReturnValue = GigaTouchGlobal.WriteException(ex);
            }

            return lReturnValue;
        }

        /// <summary>
        /// The loop stops at the first failed load. Matching pictures before it keep their new
        /// data, and those after it are not visited.
        /// </summary>
        public GigaTouchGlobal.RetCodes LoadInfo(string pRepositoryPath, string pUnpackedPath, int pMinId, int pMaxId, string pFlashPath, string pSDPath, string pHddPath, string pUsbPath)
        {
            #region Return value definition
            GigaTouchGlobal.RetCodes lReturnValue = GigaTouchGlobal.RetCodes.Ok;
            #endregion
            try
            {
                if (pictures != null)
                {
                    for (int i = 0; i < pictures.Count; i++)
                    {
                        // Half-open range: with 100 and 200 it covers ids 100 to 199. Load(int,
                        // int, ...) covers 100 to 200.
                        if (pMinId <= pictures[i].Id && pictures[i].Id < pMaxId)
                        {
                            lReturnValue = pictures[i].AddFileSystemInfo(pRepositoryPath, pUnpackedPath, "", pFlashPath, pSDPath, pHddPath, pUsbPath);
                            if (lReturnValue != GigaTouchGlobal.RetCodes.Ok)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                lReturnValue = GigaTouchGlobal.WriteException(ex);
            }

            return lReturnValue;
        }
        /// <summary>
        /// Same id filter, AddFileSystemInfo call and stop rule as LoadInfo, with the same
        /// parameter order.
        /// </summary>
        public GigaTouchGlobal.RetCodes LoadSelection(string pRepositoryPath, string pUnpackedPath, int pMinId, int pMaxId, string pFlashPath, string pSDPath, string pHddPath, string pUsbPath)
        {
            #region Return value definition
            GigaTouchGlobal.RetCodes lReturnValue = GigaTouchGlobal.RetCodes.Ok;
            #endregion
            try
            {
                if (pictures != null)
                {
                    for (int i = 0; i < pictures.Count; i++)
                    {
                        if (pMinId <= pictures[i].Id && pictures[i].Id < pMaxId)
                        {
                            lReturnValue = pictures[i].AddFileSystemInfo(pRepositoryPath, pUnpackedPath, "", pFlashPath, pSDPath, pHddPath, pUsbPath);
                            if (lReturnValue != GigaTouchGlobal.RetCodes.Ok)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                lReturnValue = GigaTouchGlobal.WriteException(ex);
            }

            return lReturnValue;
        }
        /// <summary>
        /// Uses the two-argument AddFileSystemInfo, so no Linux, flash, SD, HDD or USB paths are
        /// passed. The range is inclusive: with 100 and 200, ids 100 and 200 both load.
        /// </summary>
        public GigaTouchGlobal.RetCodes Load(int pMinId, int pMaxId, string pRepositoryPath, string pUnpackedPath)
        {
            #region Return value definition
            GigaTouchGlobal.RetCodes lReturnValue = GigaTouchGlobal.RetCodes.Ok;
            #endregion
            try
            {
                if (pictures != null)
                {
                    for (int i = 0; i < pictures.Count; i++)
                    {
                        if (pictures[i] != null)
                        {
                            // Inclusive range, and null entries are skipped, unlike the other
                            // loaders.
                            if (pMinId <= pictures[i].Id && pictures[i].Id <= pMaxId)
                            {
                                lReturnValue = pictures[i].AddFileSystemInfo(pRepositoryPath, pUnpackedPath);
                                if (lReturnValue != GigaTouchGlobal.RetCodes.Ok)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                lReturnValue = GigaTouchGlobal.WriteException(ex);
            }

            return lReturnValue;
        }
        /// <summary>
        /// Same as ToString(0), so picture lines are indented one level.
        /// </summary>
        public override string ToString()
        {
            return ToString(0);
        }
        /// <summary>
        /// tabLevel is not applied to the header line itself. Only the picture lines receive
        /// tabLevel + 1, so a caller nesting this output has to indent the header.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string lReturnValue = "";

            // The range is printed only when both bounds are set, for example
            // "Pictures(100~199):". Each picture then goes on its own line, one tab level deeper.
            lReturnValue = "Pictures" + (minId != -1 && maxId != -1 ? "(" + minId.ToString() + "~" + maxId.ToString() + ")" : "") + ":";
            if (pictures != null)
            {
                for (int i = 0; i < pictures.Count; i++)
                {
                    lReturnValue += Environment.NewLine + pictures[i].ToString(tabLevel + 1);
                }
            }

            return lReturnValue;
        }

        /// <summary>
        /// Linear scan, used by GetItem, the single-value getters, GetFreeId, SetItem, SetItems,
        /// RemovePicture, ChangeId, CreatePicture and GetValidPictures. Each call costs one pass
        /// over the list.
        /// </summary>
        public int GetIndex(int pId)
        {
            #region Return value definition
            int lReturnValue = -1;
            #endregion
            if (pictures != null)
            {
                // The first picture with the id wins when ids repeat. -1 means not found.
                lReturnValue = pictures.FindIndex(p => p.Id == pId);
            }

            return lReturnValue;
        }
        /// <summary>
        /// Exact, case-sensitive string equality against FullFileName. RemoveItem and RemoveItems
        /// call it after a removal to decide whether the file is still in use.
        /// </summary>
        public int GetIndex(string pFullName)
        {
            #region Return value definition
            int lReturnValue = -1;
            #endregion
            if (pictures != null)
            {
                // Compares only the picture's own full name, not its language variants.
                lReturnValue = pictures.FindIndex(p => p.FullFileName == pFullName);
            }

            return lReturnValue;
        }
        /// <summary>
        /// Returns the stored instance itself, so changes made through it change the catalogue. It
        /// is null when the id is absent.
        /// </summary>
        public XmlCommon_Picture GetItem(int pId)
        {
            #region Return value definition
            XmlCommon_Picture lReturnValue = null;
            #endregion
            #region Local variables
            int index = -1;
            #endregion
            index = GetIndex(pId);
            if (index != -1)
            {
                lReturnValue = pictures[index];
            }

            return lReturnValue;
        }
        /// <summary>
        /// A name carried only by a language variant returns null here, because GetIndex(string)
        /// checks main pictures only.
        /// </summary>
        public XmlCommon_Picture GetItem(string pFullName)
        {
            #region Return value definition
            XmlCommon_Picture lReturnValue = null;
            #endregion
            #region Local variables
            int index = -1;
            #endregion
            index = GetIndex(pFullName);
            if (index != -1)
            {
                lReturnValue = pictures[index];
            }

            return lReturnValue;
        }
        /// <summary>
        /// Returns every matching picture, not only the first, in list order.
        /// </summary>
        public List<XmlCommon_Picture> GetItems(string pFullName)
        {
            return GetItems(pFullName, false);
        }

        /// <summary>
        /// pIncludeLanguegePictures is not read. Variants are searched whether it is true or false.
        /// For example, picture 3 named "a.png" with a variant "a_de.png" is returned for either
        /// name.
        /// </summary>
        public List<XmlCommon_Picture> GetItems(string pFullName, bool pIncludeLanguegePictures)
        {
            #region Return value definition
            List<XmlCommon_Picture> lReturnValue = null;
            #endregion
            if (pictures != null)
            {
                // A picture matches on its own full name or on any language variant's full name.
                // The result is null only when there is no list, and it is empty when nothing
                // matches.
                lReturnValue = pictures.FindAll(
                delegate(XmlCommon_Picture p)
                {
                    bool lReturnValue = false;
                    if (p.FullFileName == pFullName)
                    {
                        lReturnValue = true;
                    }
                    else if (p.LanguagePictures != null)
                    {
                        lReturnValue = p.LanguagePictures.Exists(l => l.FullFileName == pFullName);
                    }
                    return lReturnValue;
                });
            }

            return lReturnValue;
        }
        /// <summary>
        /// Returns the stored instances in list order. When pMin is greater than pMax nothing
        /// matches and the list is empty.
        /// </summary>
        public List<XmlCommon_Picture> GetItems(int pMin, int pMax)
        {
            #region Return value definition
            List<XmlCommon_Picture> lReturnValue = null;
            #endregion
            if (pictures != null)
            {
                // Inclusive on both ends.
                lReturnValue = pictures.FindAll(p => pMin <= p.Id && p.Id <= pMax);
            }

            return lReturnValue;
        }
        /// <summary>
        /// Finds the picture by id first, taking the first match, then the variant by LanguageId. A
        /// second variant with the same LanguageId is never returned.
        /// </summary>
        public XmlCommon_LanguagePicture GetLanguageItem(int pId, int pLanguageId)
        {
            #region Return value definition
            XmlCommon_LanguagePicture lReturnValue = null;
            #endregion
            #region Local variables
            int index = -1;
            int languageIndex = -1;
            #endregion
            index = GetIndex(pId);
            // The && keeps FindIndex from running on a missing picture or a null language list. In
            // those cases languageIndex stays -1 and the result is null.
            if (index != -1 && pictures[index].LanguagePictures != null)
            {
                // Null when the id is missing, it has no language list, or the language is absent.
                languageIndex = pictures[index].LanguagePictures.FindIndex(lan => lan.LanguageId == pLanguageId);
            }

            if (languageIndex != -1)
            {
                lReturnValue = pictures[index].LanguagePictures[languageIndex];
            }

            return lReturnValue;
        }
        /// <summary>
        /// Searches language variants only, never main pictures. If pictures 1 and 2 both have a
        /// variant named "x.png", the one under picture 2 is returned because the outer loop keeps
        /// going.
        /// </summary>
        public XmlCommon_LanguagePicture GetLanguageItem(string pFullName)
        {
            #region Return value definition
            XmlCommon_LanguagePicture lReturnValue = null;
            #endregion

            for (int i = 0; i < pictures.Count; i++)
            {
                if (pictures[i].LanguagePictures != null)
                {
                    // The break leaves only the inner loop. A match in a later picture replaces
                    // one found earlier.
                    for (int u = 0; u < pictures[i].LanguagePictures.Count; u++)
                    {
                        if (pictures[i].LanguagePictures[u].FullFileName == pFullName)
                        {
                            lReturnValue = pictures[i].LanguagePictures[u];
                            break;
                        }
                    }
                }
            }

            return lReturnValue;
        }
        /// <summary>
        /// Returns Name_ext of the first picture with the id.
        /// </summary>
        public string GetName(int pId)
        {
            #region Return value definition
            string lReturnValue = "";
            #endregion
            #region Local variables
            int index = -1;
            #endregion
            index = GetIndex(pId);
            // A missing id gives "", so callers cannot tell it from an empty name. The sibling
            // getters below also return a fixed default: Repository, Unknown or false.
            if (index != -1)
            {
                lReturnValue = pictures[index].Name_ext;
            }

            return lReturnValue;
        }
        /// <summary>
        /// Returns Path_Win of the first picture with the id, or "" when the id is absent.
        /// </summary>
        public string GetPath_Win(int pId)
        {
            #region Return value definition
            string lReturnValue = "";
            #endregion
            #region Local variables
            int index = -1;
            #endregion
            index = GetIndex(pId);
            if (index != -1)
            {
                lReturnValue = pictures[index].Path_Win;
            }

            return lReturnValue;
        }
        /// <summary>
        /// Returns Path_Linux of the first picture with the id, or "" when the id is absent.
        /// </summary>
        public string GetPath_Linux(int pId)
        {
            #region Return value definition
            string lReturnValue = "";
            #endregion
            #region Local variables
            int index = -1;
            #endregion
            index = GetIndex(pId);
            if (index != -1)
            {
                lReturnValue = pictures[index].Path_Linux;
            }

            return lReturnValue;
        }
        /// <summary>
        /// Returns FullFileName of the first picture with the id. GetIndex(string) and
        /// GetUnusedFiles use the same property, so names returned here can be passed to them.
        /// </summary>
        public string GetFullName(int pId)
        {
            #region Return value definition
            string lReturnValue = "";
            #endregion
            #region Local variables
            int index = -1;
            #endregion
            index = GetIndex(pId);
            if (index != -1)
            {
                lReturnValue = pictures[index].FullFileName;
            }

            return lReturnValue;
        }
        /// <summary>
        /// A missing id gives Repository, which is also what a picture stored in the repository
        /// gives, so the result alone does not show whether the id exists.
        /// </summary>
        public GigaTouchGlobal.MediaLocation GetFileLocation(int pId)
        {
            #region Return value definition
            GigaTouchGlobal.MediaLocation lReturnValue = GigaTouchGlobal.MediaLocation.Repository;
            #endregion
            #region Local variables
            int index = -1;
            #endregion
            index = GetIndex(pId);
            if (index != -1)
            {
                lReturnValue = pictures[index].FileLocation;
            }

            return lReturnValue;
        }
        /// <summary>
        /// Unknown for a missing id. A caller that needs to tell the cases apart can check GetIndex
        /// first.
        /// </summary>
        public GigaTouchGlobal.MMIDataLocation GetDataLocation(int pId)
        {
            #region Return value definition
            GigaTouchGlobal.MMIDataLocation lReturnValue = GigaTouchGlobal.MMIDataLocation.Unknown;
            #endregion
            #region Local variables
            int index = -1;
            #endregion
            index = GetIndex(pId);
            if (index != -1)
            {
                lReturnValue = pictures[index].DataLocation;
            }

            return lReturnValue;
        }
        /// <summary>
        /// False for a missing id, so an unknown id reads as editable.
        /// </summary>
        public bool GetReadOnly(int pId)
        {
            #region Return value definition
            bool lReturnValue = false;
            #endregion
            #region Local variables
            int index = -1;
            #endregion
            index = GetIndex(pId);
            if (index != -1)
            {
                lReturnValue = pictures[index].ReadOnly;
            }

            return lReturnValue;
        }
        /// <param name="pFullName">This can be a Picture FullName or a LanguagePicture FullName</param>
        public List<int> GetIds(string pFullName)
        {
            // Passes false, which the GetItems call underneath does not read. Both overloads give
            // the same ids.
            return GetIds(pFullName, false);
        }
        /// <param name="pFullName">This can be a Picture FullName or a LanguagePicture FullName</param>
        public List<int> GetIds(string pFullName, bool pIncludeLanguagePictures)
        {
            #region Return value definition
            // Ids are listed in catalogue order and repeat if several pictures share an id. A name
            // found only on a language variant still yields its parent picture's id.
            List<int> lReturnValue = new List<int>();
            #endregion
            List<XmlCommon_Picture> lPictures = GetItems(pFullName, pIncludeLanguagePictures);
            if (lPictures != null)
            {
                for (int i = 0; i < lPictures.Count; i++)
                {
                    lReturnValue.Add(lPictures[i].Id);
                }
            }
            // Callers get null, not an empty list, when nothing matches.
            if (lReturnValue.Count == 0)
            {
                lReturnValue = null;
            }
            return lReturnValue;
        }
        /// <summary>
        /// Returns an empty list when everything is present, never null. FileFoundOnDisk is read as
        /// stored on each entry, and this method does no disk access itself. A name shared by
        /// several pictures appears once per picture.
        /// </summary>
        public List<string> GetUnusedFiles()
        {
            #region Return value definition
            List<string> lReturnValue = new List<string>();
            #endregion

            if (pictures != null)
            {
                for (int i = 0; i < pictures.Count; i++)
                {
                    // Collects the full names of pictures and language variants whose
                    // FileFoundOnDisk is false. Both levels are checked independently.
                    if (!pictures[i].FileFoundOnDisk)
                    {
                        lReturnValue.Add(pictures[i].FullFileName);
                    }
                    if (pictures[i].LanguagePictures != null)
                    {
                        for (int u = 0; u < pictures[i].LanguagePictures.Count; u++)
                        {
                            if (!pictures[i].LanguagePictures[u].FileFoundOnDisk)
                            {
                                lReturnValue.Add(pictures[i].LanguagePictures[u].FullFileName);
                            }
                        }
                    }
                }
            }

            return lReturnValue;
        }

        /// <summary>
        /// After a call without exception the catalogue is empty, so later lookups return their
        /// not-found values. The list object stays the same instance, so any list shared through
        /// the constructors is emptied too. The return code reflects only the last dispose or an
        /// exception.
        /// </summary>
        public GigaTouchGlobal.RetCodes DisposeThumbs()
        {
            #region Return value definition
            GigaTouchGlobal.RetCodes lReturnValue = GigaTouchGlobal.RetCodes.Ok;
            #endregion
            try
            {
                if (pictures != null)
                {
                    // Empties the whole catalogue, including each picture's language list, so the
                    // collection holds no pictures afterwards. Removing from the end avoids index
                    // shifts.
                    while (pictures.Count > 0)
                    {
                        if (pictures[pictures.Count - 1] != null)
                        {
                            lReturnValue = pictures[pictures.Count - 1].DisposeThumb();
                            // A failed dispose is logged and the loop goes on. The returned code
                            // reflects only the last dispose or an exception.
                            if (lReturnValue != GigaTouchGlobal.RetCodes.Ok)
                            {
                                // The name is read before the entry is removed below, so the log
                                // names the picture whose dispose just failed.
                                GigaTouchGlobal.WriteLog("Issues disposing thumb of " + pictures[pictures.Count - 1].FullFileName);
                            }
                        }
                        if (pictures[pictures.Count - 1].LanguagePictures != null)
                        {
                            // Variants are disposed and removed from the end as well. The
                            // picture's own LanguagePictures list is emptied in place rather than
                            // replaced.
                            while (pictures[pictures.Count - 1].LanguagePictures.Count > 0)
                            {
                                if (pictures[pictures.Count - 1].LanguagePictures[pictures[pictures.Count - 1].LanguagePictures.Count - 1] != null)
                                {
                                    lReturnValue = pictures[pictures.Count - 1].LanguagePictures[pictures[pictures.Count - 1].LanguagePictures.Count - 1].DisposeThumb();
                                    if (lReturnValue != GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        GigaTouchGlobal.WriteLog("Issues disposing thumb of " + pictures[pictures.Count - 1].LanguagePictures[pictures[pictures.Count - 1].LanguagePictures.Count - 1].FullFileName);
                                    }
                                }
                                pictures[pictures.Count - 1].LanguagePictures[pictures[pictures.Count - 1].LanguagePictures.Count - 1] = null;
                                pictures[pictures.Count - 1].LanguagePictures.RemoveAt(pictures[pictures.Count - 1].LanguagePictures.Count - 1);
                            }
                        }
                        pictures[pictures.Count - 1] = null;
                        pictures.RemoveAt(pictures.Count - 1);
                    }
                }
            }
            catch (Exception ex)
            {
                lReturnValue = GigaTouchGlobal.WriteException(ex);
            }

            return lReturnValue;
        }

        /// <summary>
        /// Ok is returned even when no picture has the id, and then nothing is changed.
        /// </summary>
        public GigaTouchGlobal.RetCodes UpdateLocation(int pId, GigaTouchGlobal.MediaLocation pLocation)
        {
            #region Return value definition
            GigaTouchGlobal.RetCodes lReturnValue = GigaTouchGlobal.RetCodes.Ok;
            #endregion
            try
            {
                if (pictures != null)
                {
                    for (int i = 0; i < pictures.Count; i++)
                    {
                        // Updates only the first picture with the id. The thumbnail is reloaded
                        // because it depends on the location.
                        if (pictures[i].Id == pId)
                        {
                            pictures[i].FileLocation = pLocation;
                            pictures[i].LoadThumb();
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                lReturnValue = GigaTouchGlobal.WriteException(ex);
            }

            return lReturnValue;
        }
        /// <summary>
        /// Every picture with pId is visited, since the outer loop has no break. In each of them
        /// only the first variant with pLanguageId is updated. Ok is returned whether anything
        /// matched or not.
        /// </summary>
        public GigaTouchGlobal.RetCodes UpdateLocation(int pId, int pLanguageId, GigaTouchGlobal.MediaLocation pLocation)
        {
            #region Return value definition
            GigaTouchGlobal.RetCodes lReturnValue = GigaTouchGlobal.RetCodes.Ok;
            #endregion
            try
            {
                if (pictures != null)
                {
                    for (int i = 0; i < pictures.Count; i++)
                    {
                        if (pictures[i].Id == pId)
                        {
                            if (pictures[i].LanguagePictures != null)
                            {
                                for (int u = 0; u < pictures[i].LanguagePictures.Count; u++)
                                {
                                    if (pictures[i].LanguagePictures[u].LanguageId == pLanguageId)
                                    {
                                        // Language variants also reload their sizes before the
                                        // thumbnail.
                                        pictures[i].LanguagePictures[u].FileLocation = pLocation;
                                        pictures[i].LanguagePictures[u].LoadSizes();
                                        pictures[i].LanguagePictures[u].LoadThumb();
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                lReturnValue = GigaTouchGlobal.WriteException(ex);
            }

            return lReturnValue;
        }
        /// <summary>
        /// Matching is by Name_ext, the name with extension, not by FullFileName. So files with the
        /// same name in different folders are all updated.
        /// </summary>
        public GigaTouchGlobal.RetCodes UpdateLocation(string pName, GigaTouchGlobal.MediaLocation pLocation)
        {
            #region Return value definition
            GigaTouchGlobal.RetCodes lReturnValue = GigaTouchGlobal.RetCodes.Ok;
            #endregion
            try
            {
                if (pictures != null)
                {
                    // Matches by Name_ext and updates every matching picture and language variant,
                    // not just the first one.
                    for (int i = 0; i < pictures.Count; i++)
                    {
                        if (pictures[i].Name_ext == pName)
                        {
                            pictures[i].FileLocation = pLocation;
                            pictures[i].LoadThumb();
                        }
                        if (pictures[i].LanguagePictures != null)
                        {
                            for (int u = 0; u < pictures[i].LanguagePictures.Count; u++)
                            {
                                // Pictures returns the same list as the pictures field, so the
                                // check and the updates below read the same entries.
                                if (Pictures[i].LanguagePictures[u].Name_ext == pName)
                                {
                                    pictures[i].LanguagePictures[u].FileLocation = pLocation;
                                    pictures[i].LanguagePictures[u].LoadSizes();
                                    pictures[i].LanguagePictures[u].LoadThumb();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                lReturnValue = GigaTouchGlobal.WriteException(ex);
            }

            return lReturnValue;
        }
        public int GetFreeId()
        {
            #region Return value definition
            int lReturnValue = -1;
            #endregion
            // Returns the lowest unused id in the inclusive range MinId..MaxId. With MinId 100,
            // MaxId 102 and ids 100 and 102 taken, it returns 101. When all ids are taken, or the
            // range is unset at -1/-1, the result is -1. Each step scans the list, so the cost
            // grows with range size times picture count.
            for (int i = minId; i <= maxId; i++)
            {
                // GetIndex finds only the first picture, but any match is enough to mark the id as
                // taken.
                if (GetIndex(i) == -1)
                {
                    lReturnValue = i;
                    break;
                }
            }

            return lReturnValue;
        }

        /// <summary>
        /// These overloads all end in the six-argument SetItem, filling gaps with -1 for the id and
        /// design sizes, "" for the group and null for the file name and the language list.
        /// SetItem(pId) with an existing id changes nothing except rerunning the file-name setter
        /// and setting the group to "".
        /// </summary>
        public GigaTouchGlobal.RetCodes SetItem(int pId)
        {
            return SetItem(pId, null, "", -1, -1, null);
        }
        public GigaTouchGlobal.RetCodes SetItem(int pId, int pDesignWidth, int pDesignHeight)
        {
            return SetItem(pId, null, "", pDesignWidth, pDesignHeight, null);
        }
        /// <summary>
        /// Passing -1 as the id means this overload always tries to add a new picture under a free
        /// id and never updates an existing one.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetItem(string pRelativeFileName)
        {
            return SetItem(-1, pRelativeFileName, "", -1, -1, null);
        }
        public GigaTouchGlobal.RetCodes SetItem(string pRelativeFileName, int pDesignWidth, int pDesignHeight)
        {
            return SetItem(-1, pRelativeFileName, "", pDesignWidth, pDesignHeight, null);
        }
        public GigaTouchGlobal.RetCodes SetItem(int pId, string pRelativeFileName)
        {
            return SetItem(pId, pRelativeFileName, "", -1, -1, null);
        }
        public GigaTouchGlobal.RetCodes SetItem(int pId, string pRelativeFileName, int pDesignWidth, int pDesignHeight)
        {
            return SetItem(pId, pRelativeFileName, "", pDesignWidth, pDesignHeight, null);
        }
        public GigaTouchGlobal.RetCodes SetItem(int pId, string pRelativeFileName, string pGroup)
        {
            return SetItem(pId, pRelativeFileName, pGroup, -1, -1, null);
        }
        public GigaTouchGlobal.RetCodes SetItem(int pId, string pRelativeFileName, string pGroup, int pDesignWidth, int pDesignHeight)
        {
            return SetItem(pId, pRelativeFileName, pGroup, pDesignWidth, pDesignHeight, null);
        }
        public GigaTouchGlobal.RetCodes SetItem(int pId, string pRelativeFileName, string pGroup, List<XmlCommon_LanguagePicture> pLanguagePictures)
        {
            return SetItem(pId, pRelativeFileName, pGroup, -1, -1, pLanguagePictures);
        }
        /// <summary>
        /// Returns Fail only when id -1 asks for a free id and none is free. Otherwise it returns
        /// Ok, or an exception's code. With MinId 100, MaxId 102 and ids 100 and 101 taken,
        /// SetItem("x.png") adds picture 102 in group "".
        /// </summary>
        public GigaTouchGlobal.RetCodes SetItem(int pId, string pRelativeFileName, string pGroup, int pDesignWidth, int pDesignHeight, List<XmlCommon_LanguagePicture> pLanguagePictures)
        {
            #region Return value definition
            GigaTouchGlobal.RetCodes lReturnValue = GigaTouchGlobal.RetCodes.Fail;
            #endregion
            #region Local variables
            int index = -1;
            #endregion
            try
            {
                // An id of -1 asks for the lowest free id in MinId..MaxId. If none is free,
                // nothing is added and Fail is returned.
                if (pId != -1)
                {
                    index = GetIndex(pId);
                    if (index != -1)
                    {
                        // When updating an existing id, design width, height and language pictures
                        // are ignored. A null file name or group keeps the current value.
                        if (pRelativeFileName != null)
                        {
                            pictures[index].RelativeFileName = pRelativeFileName;
                        }
                        else
                        {
                            // Assigning the current value runs the RelativeFileName setter again,
                            // with the file name unchanged.
                            pictures[index].RelativeFileName = pictures[index].RelativeFileName;
                        }
                        if (pGroup != null)
                        {
                            pictures[index].Group = pGroup;
                        }

                        lReturnValue = GigaTouchGlobal.RetCodes.Ok;
                    }
                    else
                    {
                        // "All" applies only to a null group. The short overloads pass "", so they
                        // store "" on new pictures and overwrite the group of existing ones with
                        // "".
                        if (pGroup == null)
                        {
                            pGroup = "All";
                        }
                        // The new picture gets ReadOnly false. pRelativeFileName may be null here,
                        // as the SetItem(int) overload passes, and the language list is passed on
                        // unchanged.
                        pictures.Add(new XmlCommon_Picture(pId, pRelativeFileName, pGroup, pDesignWidth, pDesignHeight, false, pLanguagePictures));
                        lReturnValue = GigaTouchGlobal.RetCodes.Ok;
                    }
                }
                else
                {
                    // GetFreeId reads MinId and MaxId, so with the default -1/-1 range an id-less
                    // add always fails.
                    pId = GetFreeId();
                    if (pId != -1)
                    {
                        if (pGroup == null)
                        {
                            pGroup = "All";
                        }
                        pictures.Add(new XmlCommon_Picture(pId, pRelativeFileName, pGroup, pDesignWidth, pDesignHeight, false, pLanguagePictures));
                        lReturnValue = GigaTouchGlobal.RetCodes.Ok;
                    }
                }
            }
            catch (Exception ex)
            {
                lReturnValue = GigaTouchGlobal.WriteException(ex);
            }

            return lReturnValue;
        }
        public GigaTouchGlobal.RetCodes SetItems(List<XmlCommon_Picture> pNewPictures)
        {
            #region Return value definition
            // A null or empty list returns Fail. Existing ids update only file name, group and
            // read-only flag. Design sizes and language pictures come in only for new ids.
            GigaTouchGlobal.RetCodes lReturnValue = GigaTouchGlobal.RetCodes.Fail;
            #endregion
            #region Local variable
            int index = -1;
            #endregion
            try
            {
                if (pNewPictures != null)
                {
                    for (int i = 0; i < pNewPictures.Count; i++)
                    {
                        // Matching is by id through GetIndex. If pNewPictures holds two entries
                        // with the same new id, the first is added and the second then finds it
                        // and updates it.
                        index = GetIndex(pNewPictures[i].Id);
                        if (index != -1)
                        {
                            pictures[index].RelativeFileName = pNewPictures[i].RelativeFileName;
                            pictures[index].Group = pNewPictures[i].Group;
                            pictures[index].ReadOnly = pNewPictures[i].ReadOnly;
                            lReturnValue = GigaTouchGlobal.RetCodes.Ok;
                        }
                        else
                        {
                            // A new XmlCommon_Picture is built from the entry's values, so the
                            // catalogue does not hold the caller's object. The LanguagePictures
                            // reference is passed to the constructor as is.
                            pictures.Add(new XmlCommon_Picture(
                                pNewPictures[i].Id,
                                pNewPictures[i].RelativeFileName,
                                pNewPictures[i].Group,
                                pNewPictures[i].DesignWidth,
                                pNewPictures[i].DesignHeight,
                                pNewPictures[i].ReadOnly,
                                pNewPictures[i].LanguagePictures));
                            lReturnValue = GigaTouchGlobal.RetCodes.Ok;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                lReturnValue = GigaTouchGlobal.WriteException(ex);
            }

            return lReturnValue;
        }
        public GigaTouchGlobal.RetCodes SetItems(List<XmlPlaylists_Picture> pNewPictures, string pAbsolutePathToAdd, string pGroup)
        {
            #region Return value definition
            // Unlike the other SetItems, a null or empty list returns Ok. New entries get no
            // language pictures, and every entry gets pGroup.
            GigaTouchGlobal.RetCodes lReturnValue = GigaTouchGlobal.RetCodes.Ok;
            #endregion
            #region Local variable
            int index = -1;
            #endregion
            try
            {
                if (pNewPictures != null)
                {
                    for (int i = 0; i < pNewPictures.Count; i++)
                    {
                        // The prefix is added once. With pAbsolutePathToAdd "/media" and name
                        // "a.png" the name becomes "/media/a.png", and a later call with "/media"
                        // sees the prefix and leaves the name alone. This changes the caller's
                        // objects.
                        if (pAbsolutePathToAdd != "" && !pNewPictures[i].DefinitionFileName.StartsWith(pAbsolutePathToAdd))
                        {
                            // Slashes are trimmed from both ends of the prefix and one leading
                            // slash is put back. So "media/" and "/media/" both turn "a.png" into
                            // "/media/a.png".
                            pNewPictures[i].DefinitionFileName = "/" + pAbsolutePathToAdd.TrimStart('/').TrimEnd('/') + "/" + pNewPictures[i].DefinitionFileName;
                        }
                        index = GetIndex(pNewPictures[i].Id);
                        if (index != -1)
                        {
                            // The stored RelativeFileName takes DefinitionFileName after the
                            // prefix step above, so updated entries get the prefixed name too.
                            pictures[index].RelativeFileName = pNewPictures[i].DefinitionFileName;
                            pictures[index].Group = pGroup;
                            pictures[index].ReadOnly = pNewPictures[i].ReadOnly;
                            lReturnValue = GigaTouchGlobal.RetCodes.Ok;
                        }
                        else
                        {
                            pictures.Add(new XmlCommon_Picture(
                                pNewPictures[i].Id,
                                pNewPictures[i].DefinitionFileName,
                                pGroup,
                                pNewPictures[i].DesignWidth,
                                pNewPictures[i].DesignHeight,
                                pNewPictures[i].ReadOnly,
                                null));
                            lReturnValue = GigaTouchGlobal.RetCodes.Ok;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                lReturnValue = GigaTouchGlobal.WriteException(ex);
            }

            return lReturnValue;
        }
        /// <summary>
        /// Replaces a whole entry found by id, keeping its position in the list.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetPicture(XmlCommon_Picture pPicture)
        {
            #region Return value definition
            GigaTouchGlobal.RetCodes lReturnValue = GigaTouchGlobal.RetCodes.Ok;
            #endregion
            #region Local variables
            int index = -1;
            #endregion
            try
            {
                if (pPicture != null)
                {
                    // Calls FindIndex directly rather than GetIndex, with the same first-match
                    // rule.
                    index = pictures.FindIndex(m => m.Id == pPicture.Id);
                    if (index != -1)
                    {
                        // Stores a new instance built from pPicture, not pPicture itself. A null
                        // input returns Ok with no change, and an unknown id is not added.
                        pictures[index] = new XmlCommon_Picture(pPicture);
                    }
                    else
                    {
                        lReturnValue = GigaTouchGlobal.RetCodes.PictureNotFound;
                    }
                }
            }
            catch (Exception ex)
            {
                lReturnValue = GigaTouchGlobal.WriteException(ex);
            }

            return lReturnValue;
        }

        /// <summary>
        /// Both out values are discarded. The result is Fail only for id -1, and Ok when the id is
        /// absent.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemoveItem(int pId)
        {
            string lFullNameRemoved = "";
            bool lcanRemoveFromFileSystem = false;
            return RemoveItem(pId, out lFullNameRemoved, out lcanRemoveFromFileSystem);
        }
        /// <summary>
        /// Both out lists are discarded. Fail is returned when either bound is -1.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemoveItems(int pMinId, int pMaxId)
        {
            List<string> lFullNamesRemoved = null;
            List<bool> lcanRemoveFromFileSystem = null;
            return RemoveItems(pMinId, pMaxId, out lFullNamesRemoved, out lcanRemoveFromFileSystem);
        }
        /// <summary>
        /// Both out lists are discarded. A null or empty pIds returns Fail.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemoveItems(List<int> pIds)
        {
            List<string> lFullNamesRemoved = null;
            List<bool> lcanRemoveFromFileSystem = null;
            return RemoveItems(pIds, out lFullNamesRemoved, out lcanRemoveFromFileSystem);
        }

        public GigaTouchGlobal.RetCodes RemoveItem(int pId, out string pFullName, out bool pCanRemoveFromFS)
        {
            #region Return value definition
            GigaTouchGlobal.RetCodes lReturnValue = GigaTouchGlobal.RetCodes.Fail;
            #endregion
            #region Local variables
            string lFullNameToBeRemoved = "";
            #endregion
            pFullName = "";
            pCanRemoveFromFS = false;
            try
            {
                // Only -1 gives Fail. An id that is not present still returns Ok, with pFullName
                // "" and pCanRemoveFromFS false, and only the first picture with that id is
                // removed.
                if (pId != -1)
                {
                    for (int i = 0; i < pictures.Count; i++)
                    {
                        if (pId == pictures[i].Id)
                        {
                            lFullNameToBeRemoved = pictures[i].FullFileName;
                            // The thumbnail is released before the reference is dropped.
                            // RemovePicture skips this step.
                            pictures[i].DisposeThumb();
                            pictures[i] = null;
                            pictures.RemoveAt(i);
                            // If pictures 4 and 8 both use "a.png" and 4 is removed,
                            // pCanRemoveFromFS is false because 8 still uses the file. Removing 8
                            // afterwards gives true.
                            pFullName = lFullNameToBeRemoved;
                            // Checked after the removal, so the removed picture no longer counts.
                            // The result is true only when no remaining picture has the same
                            // FullFileName. Language variants are not compared.
                            pCanRemoveFromFS = !(GetIndex(lFullNameToBeRemoved) != -1);
                            break;
                        }
                    }
                    lReturnValue = GigaTouchGlobal.RetCodes.Ok;
                }
            }
            catch (Exception ex)
            {
                lReturnValue = GigaTouchGlobal.WriteException(ex);
            }

            return lReturnValue;
        }
        public GigaTouchGlobal.RetCodes RemoveItems(int pMinId, int pMaxId, out List<string> pFullNames, out List<bool> pCanRemoveFromFS)
        {
            #region Return value definition
            GigaTouchGlobal.RetCodes lReturnValue = GigaTouchGlobal.RetCodes.Fail;
            #endregion
            #region Local variables
            string lFullNameToBeRemoved = "";
            #endregion
            pFullNames = new List<string>();
            pCanRemoveFromFS = new List<bool>();
            try
            {
                // The range is inclusive, and Fail is returned when either bound is -1. The two
                // out lists are parallel, and both become null when nothing was removed.
                if (pMinId != -1 && pMaxId != -1)
                {
                    for (int i = 0; i < pictures.Count; i++)
                    {
                        // With ids [3, 4, 5, 9] and range 4..5, picture 4 is removed at i = 1. i
                        // steps back and returns to 1, where picture 5 now sits and is removed,
                        // leaving [3, 9].
                        if (pMinId <= pictures[i].Id && pictures[i].Id <= pMaxId)
                        {
                            lFullNameToBeRemoved = pictures[i].FullFileName;
                            pictures[i].DisposeThumb();
                            pictures[i] = null;
                            pictures.RemoveAt(i);
                            pFullNames.Add(lFullNameToBeRemoved);
                            // Each flag is computed against the pictures still left at that
                            // moment. Two pictures in the range that share a file give false for
                            // the first removal and true for the second.
                            pCanRemoveFromFS.Add(!(GetIndex(lFullNameToBeRemoved) != -1));
                            // Steps back because RemoveAt shifts the next picture into slot i.
                            // Without this, adjacent matches would be skipped.
                            i--;
                        }
                    }
                    lReturnValue = GigaTouchGlobal.RetCodes.Ok;
                }
                // When the range matches nothing the result is Ok while both out lists are null,
                // so callers must test for null before reading them.
                if (pFullNames.Count == 0)
                {
                    pFullNames = null;
                }
                if (pCanRemoveFromFS.Count == 0)
                {
                    pCanRemoveFromFS = null;
                }
            }
            catch (Exception ex)
            {
                lReturnValue = GigaTouchGlobal.WriteException(ex);
            }

            return lReturnValue;
        }
        /// <summary>
        /// With pIds [7, 99], only 7 present and its file "a.png" not shared, the names are
        /// ["a.png", ""] and the flags [true, false]. An id of -1 is the case that makes RemoveItem
        /// return Fail and ends the loop.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemoveItems(List<int> pIds, out List<string> pFullNames, out List<bool> pCanRemoveFromFS)
        {
            #region Return value definition
            GigaTouchGlobal.RetCodes lReturnValue = GigaTouchGlobal.RetCodes.Fail;
            #endregion
            #region Local variables
            string lFullNameToBeRemoved = "";
            bool lCanRemoveFromFS = false;
            #endregion
            pFullNames = new List<string>();
            pCanRemoveFromFS = new List<bool>();
            try
            {
                // A null or empty pIds leaves the result at Fail and both out lists at null.
                if (pIds != null)
                {
                    for (int i = 0; i < pIds.Count; i++)
                    {
                        // Ids that are not present still return Ok, so they add a "" name and a
                        // false flag. A non-Ok result stops the loop, and the earlier removals
                        // stay done.
                        lReturnValue = RemoveItem(pIds[i], out lFullNameToBeRemoved, out lCanRemoveFromFS);
                        if (lReturnValue != GigaTouchGlobal.RetCodes.Ok)
                        {
                            break;
                        }
                        else
                        {
                            pFullNames.Add(lFullNameToBeRemoved);
                            pCanRemoveFromFS.Add(lCanRemoveFromFS);
                        }
                    }
                }
                if (pFullNames.Count == 0)
                {
                    pFullNames = null;
                }
                if (pCanRemoveFromFS.Count == 0)
                {
                    pCanRemoveFromFS = null;
                }
            }
            catch (Exception ex)
            {
                lReturnValue = GigaTouchGlobal.WriteException(ex);
            }

            return lReturnValue;
        }

        /// <summary>
        /// Reorders the list in place, which any list shared through the constructors sees.
        /// GetValidPictures calls this, so it changes the catalogue's order as a side effect.
        /// </summary>
        public GigaTouchGlobal.RetCodes Sort()
        {
            #region Return value definition
            GigaTouchGlobal.RetCodes lReturnValue = GigaTouchGlobal.RetCodes.Ok;
            #endregion
            try
            {
                // Ascending by id. Equal ids keep no guaranteed order, because List.Sort is not
                // stable.
                pictures.Sort(new Comparison<XmlCommon_Picture>(delegate(XmlCommon_Picture a, XmlCommon_Picture b)
                {
                    return a.Id < b.Id ? -1 : (a.Id == b.Id ? 0 : 1);
                }));
            }
            catch (Exception ex)
            {
                lReturnValue = GigaTouchGlobal.WriteException(ex);
            }

            return lReturnValue;
        }

        /// <summary>
        /// Trailing backslashes on both roots are trimmed, so a root of D:\repo\ gives D:\repo, one
        /// backslash, then the converted Linux path. Paths of the main picture and of every variant
        /// are rebuilt.
        /// </summary>
        public GigaTouchGlobal.RetCodes Move(string pNewReporitory, string pNewUnpacked)
        {
            #region Return value definition
            GigaTouchGlobal.RetCodes lReturnValue = GigaTouchGlobal.RetCodes.Ok;
            #endregion
            try
            {
                for (int i = 0; i < pictures.Count; i++)
                {
                    // Both paths are rebuilt from Path_Linux under the new roots. FileLocation is
                    // left unchanged.
                    pictures[i].Path_Repository = pNewReporitory.TrimEnd('\\') + "\\" + GTGlobal.PathManager.LinuxToWindowsPath(pictures[i].Path_Linux);
                    pictures[i].Path_Unpacked = pNewUnpacked.TrimEnd('\\') + "\\" + GTGlobal.PathManager.LinuxToWindowsPath(pictures[i].Path_Linux);

                    if (pictures[i].LanguagePictures != null)
                    {
                        for (int u = 0; u < pictures[i].LanguagePictures.Count; u++)
                        {
                            pictures[i].LanguagePictures[u].Path_Unpacked = pNewUnpacked.TrimEnd('\\') + "\\" + GTGlobal.PathManager.LinuxToWindowsPath(pictures[i].LanguagePictures[u].Path_Linux);
                            pictures[i].LanguagePictures[u].Path_Repository = pNewReporitory.TrimEnd('\\') + "\\" + GTGlobal.PathManager.LinuxToWindowsPath(pictures[i].LanguagePictures[u].Path_Linux);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                lReturnValue = GigaTouchGlobal.WriteException(ex);
            }

            return lReturnValue;
        }

        /// <summary>
        /// Only the flag changes. No path, thumbnail or file is touched, unlike UpdateLocation,
        /// which also reloads the thumbnail.
        /// </summary>
        public GigaTouchGlobal.RetCodes MoveToRepository()
        {
            #region Return value definition
            GigaTouchGlobal.RetCodes lReturnValue = GigaTouchGlobal.RetCodes.Ok;
            #endregion
            try
            {
                // Only the location flag of the main pictures is set. Language variants are not
                // touched.
                for (int i = 0; i < pictures.Count; i++)
                {
                    pictures[i].FileLocation = GigaTouchGlobal.MediaLocation.Repository;
                }
            }
            catch (Exception ex)
            {
                lReturnValue = GigaTouchGlobal.WriteException(ex);
            }

            return lReturnValue;
        }

        /// <summary>
        /// Passes "" for the flash, SD, HDD and USB paths.
        /// </summary>
        public GigaTouchGlobal.RetCodes CreatePicture(int pId, string pRelativaFileName, string pPictureGroup, string pRepositoryPath, string pUnpackedPath, string pLinuxPath, XmlCommon_Picture pDefaultPicture, int pNewRelativeId, int pDesignWidth, int pDesignHeight, out string pPictureFullName)
        {
            return CreatePicture(pId, pRelativaFileName, pPictureGroup, pRepositoryPath, pUnpackedPath, pLinuxPath, "", "", "", "", pDefaultPicture, pNewRelativeId, pDesignWidth, pDesignHeight, out pPictureFullName);
        }
        /// <summary>
        /// Passes null as the language list.
        /// </summary>
        public GigaTouchGlobal.RetCodes CreatePicture(int pId, string pRelativaFileName, string pPictureGroup, string pRepositoryPath, string pUnpackedPath, string pLinuxPath, string pFlashPath, string pSDPath, string pHddPath, string pUsbPath, XmlCommon_Picture pDefaultPicture, int pNewRelativeId, int pDesignWidth, int pDesignHeight, out string pPictureFullName)
        {
            return CreatePicture(pId, pRelativaFileName, pPictureGroup, pRepositoryPath, pUnpackedPath, pLinuxPath, pFlashPath, pSDPath, pHddPath, pUsbPath, pDefaultPicture, pNewRelativeId, pDesignWidth, pDesignHeight, null, out pPictureFullName);
        }
        /// <summary>
        /// Builds one picture, either as a copy of pDefaultPicture or from the given values, and
        /// marks it Unpacked. It then replaces the entry with the same id or appends a new one.
        /// pPictureFullName is the file's path in the unpacked folder, set in both branches.
        /// </summary>
        public GigaTouchGlobal.RetCodes CreatePicture(int pId, string pRelativaFileName, string pPictureGroup, string pRepositoryPath, string pUnpackedPath, string pLinuxPath, string pFlashPath, string pSDPath, string pHddPath, string pUsbPath, XmlCommon_Picture pDefaultPicture, int pNewRelativeId, int pDesignWidth, int pDesignHeight, List<XmlCommon_LanguagePicture> pLanguagePictures, out string pPictureFullName)
        {
            #region Return value definition
            GigaTouchGlobal.RetCodes lReturnValue = GigaTouchGlobal.RetCodes.Ok;
            #endregion
            #region Local variables
            XmlCommon_Picture lNewPicture = null;
            int lPictureIndex = -1;
            #endregion
            pPictureFullName = "";
            try
            {
                // With a default picture, pRelativaFileName, pPictureGroup, the path arguments,
                // the design sizes and pLanguagePictures are not used. Only pId, pNewRelativeId
                // and pDefaultPicture shape the new entry.
                if (pDefaultPicture != null)
                {
                    lNewPicture = new XmlCommon_Picture(pDefaultPicture);
                    lNewPicture.Id = pId;
                    // Replace swaps every "0" in the name, not only one. With pNewRelativeId 5,
                    // "bg_0.png" becomes "bg_5.png", and "bg_10.png" becomes "bg_15.png".
                    lNewPicture.RelativeFileName = lNewPicture.RelativeFileName.Replace("0", pNewRelativeId.ToString());
                    lNewPicture.FileLocation = GigaTouchGlobal.MediaLocation.Unpacked;
                    // The file is copied from the default picture's Windows path into the new
                    // picture's unpacked folder. The method returns this copy result.
                    lReturnValue = SystemUtil.CopyFile(lNewPicture.Path_Unpacked, pDefaultPicture.Path_Win, lNewPicture.Name_ext, pDefaultPicture.Name_ext, true);
                }
                else
                {
                    lNewPicture = new XmlCommon_Picture(pId, pRelativaFileName, pPictureGroup, pDesignWidth, pDesignHeight, false, pLanguagePictures);
                    // The result of AddFileSystemInfo is not checked. The returned code covers
                    // only the copy in the other branch.
                    lNewPicture.AddFileSystemInfo(pRepositoryPath, pUnpackedPath, pLinuxPath, pFlashPath, pSDPath, pHddPath, pUsbPath);
                    lNewPicture.FileLocation = GigaTouchGlobal.MediaLocation.Unpacked;
                    // Only this branch sets DataLocation. The copy branch keeps the value the copy
                    // constructor gives it.
                    lNewPicture.DataLocation = GigaTouchGlobal.MMIDataLocation.FlashMemory;
                }

                // TrimEnd keeps exactly one backslash between folder and name.
                pPictureFullName = lNewPicture.Path_Unpacked.TrimEnd('\\') + "\\" + lNewPicture.Name_ext;
                // GetIndex runs only after a successful copy. After a failed one lPictureIndex
                // stays -1, which selects the Add branch.
                if (lReturnValue == GigaTouchGlobal.RetCodes.Ok)
                {
                    lPictureIndex = GetIndex(pId);
                }
                // After a failed copy the picture is still added. It is appended without looking
                // for an existing entry with the same id.
                if (lReturnValue != GigaTouchGlobal.RetCodes.Ok || lPictureIndex == -1)
                {
                    pictures.Add(lNewPicture);
                }
                else
                {
                    // Replacing keeps the entry's position in the list. The thumbnail of the
                    // replaced picture is not disposed here.
                    pictures[lPictureIndex] = lNewPicture;
                }
            }
            catch (Exception ex)
            {
                lReturnValue = GigaTouchGlobal.WriteException(ex);
            }

            return lReturnValue;
        }
        public GigaTouchGlobal.RetCodes RemovePicture(int pId)
        {
            #region Return value definition
            GigaTouchGlobal.RetCodes lReturnValue = GigaTouchGlobal.RetCodes.Ok;
            #endregion
            #region Local variables
            int lPictureIndex = -1;
            #endregion
            try
            {
                lPictureIndex = GetIndex(pId);
                // lReturnValue is still Ok at this point, so only the index decides the branch.
                if (lReturnValue == GigaTouchGlobal.RetCodes.Ok && lPictureIndex != -1)
                {
                    // The thumbnail is not disposed here, and a missing id reports
                    // PictureNotFound.
                    pictures.RemoveAt(lPictureIndex);
                }
                else
                {
                    lReturnValue = GigaTouchGlobal.RetCodes.PictureNotFound;
                }
            }
            catch (Exception ex)
            {
                lReturnValue = GigaTouchGlobal.WriteException(ex);
            }

            return lReturnValue;
        }

        /// <param name="pFullFileNames">Out parameter; first dimension is same of pSourceOffsets; this list is not empty even if no pictures are returned</param>
        public List<XmlCommon_Picture> GetValidPictures(List<int> pValidBaseIds, List<int> pSourceOffsets, List<int> pTargetOffsets, string pRepositoryPath, string pUnpackedPath, string pLinuxPath, string pFlashPath, string pSDPath, string pHddPath, string pUsbPath, bool pLanguagePicturesAreSupported, out List<List<string>> pFullFileNames)
        {
            #region Return value definition
            // Returns null when pictures, pValidBaseIds or pSourceOffsets is null, and
            // pFullFileNames is null then too. There is no catch here, so pTargetOffsets must have
            // at least as many entries as pSourceOffsets or the indexing below throws to the
            // caller.
            List<XmlCommon_Picture> lReturnValue = null;
            #endregion
            #region Local variables
            XmlCommon_Picture lNewPicture = null;
            int pictureIndex = -1;
            #endregion
            pFullFileNames = null;
            // Sorts the caller's pValidBaseIds in place, and sorts this catalogue by id.
            // pSourceOffsets, pTargetOffsets and pFullFileNames pair by index in the caller's order.
            if (pictures != null && pValidBaseIds != null && pSourceOffsets != null)
            {
                // After sorting, results come grouped by source offset and, inside each group, in
                // ascending base order. Bases [200, 100] become [100, 200], so base 100's picture
                // comes first.
                pValidBaseIds.Sort();
                // Sort's return code is not checked.
                Sort();
                pFullFileNames = new List<List<string>>();
                lReturnValue = new List<XmlCommon_Picture>();
                for (int i = 0; i < pSourceOffsets.Count; i++)
                {
                    pFullFileNames.Add(new List<string>());
                    for (int b = 0; b < pValidBaseIds.Count; b++)
                    {
                        // Each source picture is base + source offset, and its copy gets base +
                        // target offset. With bases [100, 200], source offsets [0, 10] and target
                        // offsets [1000, 2000], picture 110 becomes 2100 and picture 210 becomes
                        // 2200.
                        pictureIndex = GetIndex(pValidBaseIds[b] + pSourceOffsets[i]);
                        if (pictureIndex != -1)
                        {
                            // The new id comes first and the source picture second. Setting
                            // LanguagePictures to null on the new object below changes only that
                            // object's property.
                            lNewPicture = new XmlCommon_Picture(pTargetOffsets[i] + pValidBaseIds[b], pictures[pictureIndex]);
                            if (!pLanguagePicturesAreSupported)
                            {
                                lNewPicture.LanguagePictures = null;
                            }
                            // Plain concatenation, so pLinuxPath must carry its own trailing
                            // separator.
                            lNewPicture.RelativeFileName = pLinuxPath + lNewPicture.RelativeFileName;
                            // The load result is not checked. pLinuxPath reaches the new picture
                            // only through RelativeFileName, because "" fills the third path slot.
                            lNewPicture.AddFileSystemInfo(pRepositoryPath, pUnpackedPath, "", pFlashPath, pSDPath, pHddPath, pUsbPath);
                            // Set after AddFileSystemInfo, so the returned copy always ends as
                            // Repository.
                            lNewPicture.FileLocation = GigaTouchGlobal.MediaLocation.Repository;
                            lReturnValue.Add(lNewPicture);

                            // The source picture is also switched to Repository, not only the
                            // returned copy.
                            pictures[pictureIndex].FileLocation = GigaTouchGlobal.MediaLocation.Repository;

                            // pFullFileNames[i] collects source file names for source offset i
                            // only. It has one inner list per offset, even when that list stays
                            // empty.
                            pFullFileNames[i].Add(pictures[pictureIndex].FullFileName);
                        }
                    }
                }
            }

            return lReturnValue;
        }
        public GigaTouchGlobal.RetCodes ChangeId(int pOldId, int pNewId)
        {
            #region Return value definition
            GigaTouchGlobal.RetCodes lReturnValue = GigaTouchGlobal.RetCodes.Ok;
            #endregion
            #region Local variables
            int index = -1;
            #endregion
            try
            {
                index = GetIndex(pOldId);
                // The new id is not checked against the range or against existing ids. A missing
                // old id still returns Ok.
                if (index != -1)
                {
                    // The list is not re-sorted afterwards. If pNewId equals another picture's id,
                    // GetIndex then returns whichever of the two comes first in the list.
                    pictures[index].Id = pNewId;
                }
            }
            catch (Exception ex)
            {
                lReturnValue = GigaTouchGlobal.WriteException(ex);
            }

            return lReturnValue;
        }
        #endregion
    }
}
