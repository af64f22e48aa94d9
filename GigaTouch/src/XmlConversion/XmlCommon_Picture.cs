/*
 * Models one picture media entry for XML serialization, on top of the shared media base, plus an
 * optional list of per-language variants of the same picture. Every constructor either runs
 * Init_XmlCommon_Picture or copies field by field from another picture, and every path leaves a
 * non-null language list. The shared paths go into the base first and then into each language
 * entry through AddFileSystemInfo. SetLanguagePicture and AddLanguagePictureDefinition insert
 * entries in ascending LanguageId order, while RemoveLanguagePictureDefinition and the
 * GetDefinition methods find an entry by its id. The thumbnail and the pixel size are read from
 * the picture file on disk.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace GigaTouch
{
    namespace XmlConversion
    {
        public class XmlCommon_Picture : XmlCommon_Media
        {

            /// <summary>
            /// Backing store for LanguagePictures. The Set and Add methods keep it in ascending
            /// LanguageId order, but the public setter can assign any list, including null, so most
            /// methods check for null before using it.
            /// </summary>
            private List<XmlCommon_LanguagePicture> languagePictures;


            /// <summary>
            /// picture group
            /// </summary>
            [XmlAttribute("PictureGroup")]
            public override string Group
            {
                // The override only forwards to the base value, so that this type can write the
                // group under the XML attribute name PictureGroup.
                get { return base.Group; }
                set { base.Group = value; }
            }

            /// <summary>
            /// picture availability into the different languages
            /// </summary>
            [XmlElement("LanguagePicture")]
            public List<XmlCommon_LanguagePicture> LanguagePictures
            {
                // The setter stores the given reference as is and does not sort it. The insert
                // logic in SetLanguagePicture and AddLanguagePictureDefinition gives a sorted
                // result only if the list is already sorted.
                get { return languagePictures; }
                set { languagePictures = value; }
            }




            public XmlCommon_Picture()
                : base()
            {
                // XmlSerializer needs a public parameterless constructor. The defaults are id -1,
                // an empty file name, group "All", design size -1 by -1, not read-only and an
                // empty language list.
                Init_XmlCommon_Picture(-1, "", "All", -1, -1, false, null);
            }

            public XmlCommon_Picture(int pId, string pRelativeFileName, string pPictureGroup, int pDesignWidth, int pDesignHeight, bool pReadOnly, List<XmlCommon_LanguagePicture> pLanguagePictures)
                : base()
            {
                Init_XmlCommon_Picture(pId, pRelativeFileName, pPictureGroup, pDesignWidth, pDesignHeight, pReadOnly, pLanguagePictures);
            }

            public XmlCommon_Picture(GigaTouchGlobal.MediaType pType, int pId, string pRelativeFileName, string pPictureGroup, int pDesignWidth, int pDesignHeight, bool pReadOnly, string pPath_Linux, string pPath_Repository, string pPath_Unpacked, GigaTouchGlobal.MediaLocation pLocation, List<XmlCommon_LanguagePicture> pLanguagePictures)
                : base()
            {
                // Unlike the shorter overload, this one also passes the Linux, repository and
                // unpacked paths and the media location into the base initialisation.
                Init_XmlCommon_Picture(pId, pRelativeFileName, pPictureGroup, pDesignWidth, pDesignHeight, pReadOnly, pPath_Linux, pPath_Repository, pPath_Unpacked, pLocation, pLanguagePictures);
            }



            public XmlCommon_Picture(XmlCommon_Picture pCopy)
                : base()
            {
                // A null source gives the same defaults as the parameterless constructor, not an
                // exception.
                if (pCopy != null)
                {
                    // Scalars are copied one by one. Thumb is left out here on purpose, because it
                    // is reloaded from the file further down.
                    Id = pCopy.Id;
                    RelativeFileName = pCopy.RelativeFileName;
                    Group = pCopy.Group;
                    ReadOnly = pCopy.ReadOnly;
                    DesignWidth = pCopy.DesignWidth;
                    DesignHeight = pCopy.DesignHeight;
                    Path_Linux = pCopy.Path_Linux;
                    Path_Repository = pCopy.Path_Repository;
                    Path_Unpacked = pCopy.Path_Unpacked;
                    FileLocation = pCopy.FileLocation;
                    DataLocation = pCopy.DataLocation;
                    BytesOnDisk = pCopy.BytesOnDisk;
                    SizeOnDisk = pCopy.SizeOnDisk;
                    SizeOnDiskUm = pCopy.SizeOnDiskUm;
                    FileFoundOnDisk = pCopy.FileFoundOnDisk;
                    Status = pCopy.Status;
                    Type = pCopy.Type;

                    // A source with a null list still gives the copy an empty list, so the copy
                    // never holds null.
                    if (pCopy.LanguagePictures == null)
                    {
                        languagePictures = new List<XmlCommon_LanguagePicture>();
                    }
                    else
                    {
                        languagePictures = new List<XmlCommon_LanguagePicture>();

                        // Each entry goes through the XmlCommon_LanguagePicture copy constructor,
                        // so edits to the copy's language entries do not reach the source's entry
                        // objects.
                        for (int lIdx = 0; lIdx < pCopy.languagePictures.Count; lIdx++)
                        {
                            languagePictures.Add(new XmlCommon_LanguagePicture(pCopy.LanguagePictures[lIdx]));
                        }

                    }

                    // Rebuilds the thumbnail through the parameterless LoadThumb overload, then
                    // LoadSizes overwrites Width and Height with the size read from the file at
                    // the copied location.
                    LoadThumb();
                    
                    LoadSizes();
                }
                else
                {
                    Init_XmlCommon_Picture(-1, "", "All", -1, -1, false, null);
                }
            }

            /// <summary>
            /// Copies a picture under a new id, for example to duplicate an entry. The null-source
            /// branch still keeps pNewId instead of -1.
            /// </summary>
            public XmlCommon_Picture(int pNewId, XmlCommon_Picture pCopy)
                : base()
            {
                if (pCopy != null)
                {
                    Id = pNewId;
                    RelativeFileName = pCopy.RelativeFileName;
                    base.Group = pCopy.Group;
                    ReadOnly = pCopy.ReadOnly;
                    DesignWidth = pCopy.DesignWidth;
                    DesignHeight = pCopy.DesignHeight;
                    Path_Linux = pCopy.Path_Linux;
                    Path_Repository = pCopy.Path_Repository;
                    Path_Unpacked = pCopy.Path_Unpacked;
                    FileLocation = pCopy.FileLocation;
                    DataLocation = pCopy.DataLocation;
                    BytesOnDisk = pCopy.BytesOnDisk;
                    SizeOnDisk = pCopy.SizeOnDisk;
                    SizeOnDiskUm = pCopy.SizeOnDiskUm;
                    FileFoundOnDisk = pCopy.FileFoundOnDisk;
                    // This shared thumbnail is replaced again below by one loaded from disk.
                    Thumb = pCopy.Thumb;
                    Status = pCopy.Status;

                    if (pCopy.LanguagePictures == null)
                    {
                        languagePictures = new List<XmlCommon_LanguagePicture>();
                    }
                    else
                    {
                        // Each language entry is copied into a new object in a new list.
                        languagePictures = pCopy.LanguagePictures.ConvertAll(l => new XmlCommon_LanguagePicture(l));
                    }


                    // pCopy.Thumb is dereferenced here, so this constructor expects the source to
                    // carry a thumbnail. The new thumbnail is loaded from FullFileName at the
                    // source thumbnail's width and height.
                    this.Thumb = LoadThumb(FullFileName, pCopy.Thumb.Width, pCopy.Thumb.Height);
                }
                else
                {
                    // Only the id differs from the defaults used by the other constructors.
                    Init_XmlCommon_Picture(pNewId, "", "All", -1, -1, false, null);
                }
            }




            /// <summary>
            /// Sets the picture type and the design size on this level, then hands the common
            /// fields to the base. The given language list is stored by reference, not copied, so
            /// later changes to the caller's list show up in this picture.
            /// </summary>
            public void Init_XmlCommon_Picture(int pId, string pRelativeFileName, string pMediaGroup, int pDesignWidth, int pDesignHeight, bool pReadOnly, List<XmlCommon_LanguagePicture> pLanguagePictures)
            {
                Type = GigaTouchGlobal.MediaType.Picture;
                DesignWidth = pDesignWidth;
                DesignHeight = pDesignHeight;

                if (pLanguagePictures == null)
                {
                    languagePictures = new List<XmlCommon_LanguagePicture>();
                }
                else
                {
                    languagePictures = pLanguagePictures;
                }

                Init_XmlCommon_Media(GigaTouchGlobal.MediaType.Picture, pId, pRelativeFileName, pMediaGroup, pReadOnly);
            }

            /// <summary>
            /// This overload passes the design size down to Init_XmlCommon_Media instead of setting
            /// it directly, together with the paths and the location. The language list is again
            /// kept by reference.
            /// </summary>
            public void Init_XmlCommon_Picture(int pId, string pRelativeFileName, string pMediaGroup, int pDesignWidth, int pDesignHeight, bool pReadOnly, string pPath_Linux, string pPath_Repository, string pPath_Unpacked, GigaTouchGlobal.MediaLocation pLocation, List<XmlCommon_LanguagePicture> pLanguagePictures)
            {
                Type = GigaTouchGlobal.MediaType.Picture;

                if (pLanguagePictures == null)
                {
                    languagePictures = new List<XmlCommon_LanguagePicture>();
                }
                else
                {
                    languagePictures = pLanguagePictures;
                }

                Init_XmlCommon_Media(GigaTouchGlobal.MediaType.Picture, pId, pRelativeFileName, pMediaGroup, pDesignWidth, pDesignHeight, pReadOnly, pPath_Linux, pPath_Repository, pPath_Unpacked, pLocation);
            }


            

            /// <summary>
            /// The base gets the paths first. Only if it returns Ok does each language entry get
            /// the same seven paths in list order. The loop stops at the first non-Ok code and
            /// returns it, so entries before that point keep their new info and later ones do not.
            /// Exceptions are turned into a return code by GigaTouchGlobal.WriteException.
            /// </summary>
            public override GigaTouchGlobal.RetCodes AddFileSystemInfo(string pRepositoryPath, string pUnpackedPath, string pLinuxPath, string pFlashPath, string pSDPath, string pHddPath, string pUsbPath)
            {
                GigaTouchGlobal.RetCodes lRetCode = GigaTouchGlobal.RetCodes.Ok;

                try
                {
                    lRetCode = base.AddFileSystemInfo(pRepositoryPath, pUnpackedPath, pLinuxPath, pFlashPath, pSDPath, pHddPath, pUsbPath);

                    if (lRetCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        if (languagePictures != null)
                        {
                            for (int lIdx = 0; lIdx < languagePictures.Count; lIdx++)
                            {
                                lRetCode = languagePictures[lIdx].AddFileSystemInfo(pRepositoryPath, pUnpackedPath, pLinuxPath, pFlashPath, pSDPath, pHddPath, pUsbPath);

                                if (lRetCode != GigaTouchGlobal.RetCodes.Ok)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    lRetCode = GigaTouchGlobal.WriteException(ex);
                }

                return lRetCode;
            }


            /// <summary>
            /// Width and Height come from SystemUtil.GetPictureSizes on FullFileName, which means
            /// the file at the current location decides the result.
            /// </summary>
            public override void LoadSizes()
            {
                int lWidth = -1;
                int lHeight = -1;

                SystemUtil.GetPictureSizes(this.FullFileName, out lWidth, out lHeight);

                this.Width = lWidth;
                this.Height = lHeight;
            }

            
            /// <summary>
            /// Drops the current thumbnail before loading a new one. The file path is built from
            /// Path_Win and Name_ext with a backslash between them.
            /// </summary>
            public void LoadThumb(bool pFullSize)
            {
                int lWidth = -1;
                int lHeight = -1;

                DisposeThumb();

                // This call runs before the size query, so it receives -1 for both dimensions.
                this.Thumb = LoadThumb(Path_Win + @"\" + Name_ext, lWidth, lHeight);

                SystemUtil.GetPictureSizes(Path_Win + @"\" + Name_ext, out lWidth, out lHeight);

                this.Width = lWidth;
                this.Height = lHeight;
            }



            /// <summary>
            /// Adds or replaces the variant for one language. The file name comes from
            /// SystemUtil.AddToFileName with RelativeFileName and the id formatted as "00", so 3
            /// becomes "03" and 123 stays "123". The new entry is marked Unpacked and reuses this
            /// picture's paths. The scan stops at the first entry with the same id, which is then
            /// replaced, or at the first entry with a larger id, before which the new one is
            /// inserted. Example: ids [1,4]. Setting 3 inserts at index 1 to give [1,3,4], setting
            /// 4 replaces the entry at index 1, and setting 7 appends.
            /// </summary>
            public GigaTouchGlobal.RetCodes SetLanguagePicture(int pLanguageId, string pFullName)
            {
                GigaTouchGlobal.RetCodes lRetCode = GigaTouchGlobal.RetCodes.Ok;

                int lCurrentCollectionCount = -1;
                bool lAddToCollection = true;
                XmlCommon_LanguagePicture lLanguagePicture = null;

                try
                {
                    lLanguagePicture = new XmlCommon_LanguagePicture(GigaTouchGlobal.MediaType.Picture, pLanguageId, SystemUtil.AddToFileName(RelativeFileName, pLanguageId.ToString("00")), false, Path_Linux, Path_Repository, Path_Unpacked, GigaTouchGlobal.MediaLocation.Unpacked);

                    if (languagePictures == null)
                    {
                        languagePictures = new List<XmlCommon_LanguagePicture>();
                    }

                    if (languagePictures.Count > 0)
                    {
                        for (int lIdx = 0; lIdx < languagePictures.Count; lIdx++)
                        {
                            if (languagePictures[lIdx].LanguageId == pLanguageId)
                            {
                                // need to set new file info
                                lCurrentCollectionCount = lIdx;
                                lAddToCollection = false;
                                break;
                            }
                            else if (languagePictures[lIdx].LanguageId > pLanguageId)
                            {
                                lCurrentCollectionCount = lIdx;
                                lAddToCollection = true;
                                break;
                            }
                        }
                    }


                    // With an empty list, or with no larger or equal id, the index stays -1 and
                    // the add flag stays true, so the entry is appended at the end.
                    if (lAddToCollection)
                    {
                        if (lCurrentCollectionCount != -1)
                        {
                            languagePictures.Insert(lCurrentCollectionCount, lLanguagePicture);
                        }
                        else
                        {
                            languagePictures.Add(lLanguagePicture);
                        }
                    }
                    else
                    {
                        // The old entry object is simply dropped from the list, and its file on
                        // disk is not touched here.
                        languagePictures[lCurrentCollectionCount] = lLanguagePicture;
                    }

                }
                catch (Exception ex)
                {
                    lRetCode = GigaTouchGlobal.WriteException(ex);
                }

                return lRetCode;
            }


            /// <summary>
            /// Registers a variant from an existing file. The stored name is the file's folder made
            /// relative to Path_Unpacked, followed by the file name with its extension.
            /// </summary>
            public GigaTouchGlobal.RetCodes AddLanguagePictureDefinition(int pLanguageId, string pPictureFullName)
            {
                GigaTouchGlobal.RetCodes lRetCode = GigaTouchGlobal.RetCodes.Ok;

                int lCurrentCollectionCount = -1;
                XmlCommon_LanguagePicture lLanguagePicture = null;

                try
                {
                    lLanguagePicture = new XmlCommon_LanguagePicture(GigaTouchGlobal.MediaType.Picture, pLanguageId, SystemUtil.GetRelativePath(SystemUtil.GetFilePath(pPictureFullName), Path_Unpacked) + SystemUtil.GetFileName_Ext(pPictureFullName), false, Path_Linux, Path_Repository, Path_Unpacked, GigaTouchGlobal.MediaLocation.Unpacked);

                    if (languagePictures == null)
                    {
                        languagePictures = new List<XmlCommon_LanguagePicture>();
                    }

                    if (languagePictures.Count > 0)
                    {
                        for (int lIdx = 0; lIdx < languagePictures.Count; lIdx++)
                        {
                            // Only a strictly larger id stops the scan, and no equality check is
                            // made. An id that is already present is therefore added again, after
                            // the existing ones. Example: [1,3,5] plus 3 inserts at index 2 to
                            // give [1,3,3,5], and GetDefinitionIndex still finds the first 3.
                            if (languagePictures[lIdx].LanguageId > pLanguageId)
                            {
                                // need to insert new file info
                                lCurrentCollectionCount = lIdx;
                                break;
                            }
                        }
                    }


                    
                    if (lCurrentCollectionCount != -1)
                    {
                        languagePictures.Insert(lCurrentCollectionCount, lLanguagePicture);
                    }
                    else
                    {
                        languagePictures.Add(lLanguagePicture);
                    }

                }
                catch (Exception ex)
                {
                    lRetCode = GigaTouchGlobal.WriteException(ex);
                }

                return lRetCode;
            }


            /// <summary>
            /// Removes only the first entry with the given id and reports its full file name and
            /// location, so the caller can deal with the file itself. If nothing matches, the
            /// outputs stay "" and Repository while the return code is still Ok, so only the empty
            /// name shows the miss.
            /// </summary>
            internal GigaTouchGlobal.RetCodes RemoveLanguagePictureDefinition(int pLanguageId, out string pPictureFullName, out GigaTouchGlobal.MediaLocation pLocation)
            {
                GigaTouchGlobal.RetCodes lRetCode = GigaTouchGlobal.RetCodes.Ok;

                pPictureFullName = "";
                pLocation = GigaTouchGlobal.MediaLocation.Repository;

                try
                {

                    if (languagePictures != null)
                    {
                        if (languagePictures.Count > 0)
                        {
                            for (int lIdx = 0; lIdx < languagePictures.Count; lIdx++)
                            {
                                if (languagePictures[lIdx].LanguageId == pLanguageId)
                                {
                                    // need to set Remove file info
                                    pPictureFullName = languagePictures[lIdx].FullFileName;
                                    pLocation = languagePictures[lIdx].FileLocation;
                                    languagePictures.RemoveAt(lIdx);
                                    break;
                                }
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    lRetCode = GigaTouchGlobal.WriteException(ex);
                }

                return lRetCode;
            }


            /// <summary>
            /// Convenience overload for callers that do not need the matched id.
            /// </summary>
            public int GetDefinitionIndex(int pLanguageId)
            {
                int lUsedLanguageId = -1;
                return GetDefinitionIndex(pLanguageId, out lUsedLanguageId);
            }


            /// <summary>
            /// FindIndex returns the first matching position or -1. pUsedLanguageId equals the
            /// requested id on a hit and -1 on a miss, because no other language is tried as a
            /// fallback.
            /// </summary>
            public int GetDefinitionIndex(int pLanguageId, out int pUsedLanguageId)
            {
                int lCollectionIndex = -1;

                pUsedLanguageId = -1;

                if (languagePictures != null)
                {
                    lCollectionIndex = languagePictures.FindIndex(l => l.LanguageId == pLanguageId);
                }

                if (lCollectionIndex != -1)
                {
                    pUsedLanguageId = pLanguageId;
                }

                return lCollectionIndex;
            }

            /// <summary>
            /// Returns the list's own entry, not a copy, so changes to it change this picture.
            /// Returns null when the id is missing.
            /// </summary>
            public XmlCommon_LanguagePicture GetDefinition(int pLanguageId)
            {
                int lIdx = -1;
                XmlCommon_LanguagePicture lLanguagePicture = null;

                lIdx = GetDefinitionIndex(pLanguageId);

                if (lIdx != -1)
                {
                    lLanguagePicture = languagePictures[lIdx];
                }

                return lLanguagePicture;
            }

        }

    }

}
