/*
 * Keeps the review state of one package as a list of ReviewGroup objects. Each group holds
 * ReviewFile entries, Saved, Sent and Selected tri-states and a NumberOfSelectedItems counter.
 * Callers find groups by type or id, and files by name, path, id or name fragment. They then
 * change flags through the SetSent, SetSaved and SetGroupEdited overloads, which also update the
 * counter and the group tri-states. Read-only properties turn unsaved groups into sub-package and
 * media/non-media answers, size helpers sum per-location usage, and Move rebases stored paths. The
 * mutators, apart from Init_ReviewMMI and the property setters, log exceptions through
 * GigaTouchGlobal.WriteException and return its code.
 */
using System;
using System.Collections.Generic;
using GigaTouch.XmlConversion;
using GigaTouch.Package;
using VallaNexEnums;

namespace GigaTouch.ReviewPanel
{
    using static GigaTouchGlobal;

    /// <summary>
    /// Holds one package's review groups plus its base folders and name. The index-based overloads
    /// and every out-index result refer to positions in the groups list. If the list is reordered
    /// or replaced between a GetFileIndex call and a later SetSaved(bool, int, int) call, the
    /// stored indexes point at other groups or files.
    /// </summary>
    public class ReviewPackage
    {
        /// <summary>
        /// Base folder set by Init_ReviewMMI and rebased by Move. Both constructors call
        /// Init_ReviewMMI, so the empty-string initialisers here are overwritten as soon as an
        /// instance exists.
        /// </summary>
        private string path_RepositoryBase = "";
        private string path_TempBase = "";
        private string name = "";
        /// <summary>
        /// Group list shared with whoever passed it to a constructor or set it through Groups. Many
        /// members test it for null, but the index-based overloads assume it is non-null whenever
        /// they receive an index other than -1.
        /// </summary>
        private List<ReviewGroup> groups;

        public string Path_RepositoryBase
        {
            get { return path_RepositoryBase; }
            set { path_RepositoryBase = value; }
        }
        public string Path_TempBase
        {
            get { return path_TempBase; }
            set { path_TempBase = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public List<ReviewGroup> Groups
        {
            get { return groups; }
            // The setter stores the caller's list reference as is, so later changes made through
            // either reference are seen by both this package and the caller.
            set { groups = value; }
        }

        /// <summary>
        ///     Returns the visible groups
        /// </summary>
        public List<ReviewGroup> VisibleGroups
        {
            get
            {
                // Builds a fresh list on every read, keeping the order of groups and only the
                // groups whose Visible is set. When groups is null it returns null rather than an
                // empty list, so callers must test for null. Adding to or removing from the
                // returned list leaves groups unchanged, but the ReviewGroup objects in it are the
                // same instances.
                List<ReviewGroup> tmpRes = null;

                if (groups != null)
                {
                    tmpRes = new List<ReviewGroup>();
                    for (int i = 0; i < groups.Count; i++)
                    {
                        if (groups[i].Visible)
                            tmpRes.Add(groups[i]);
                    }
                }

                return tmpRes;
            }
        }

        /// <summary>
        ///     Returns if one or more file has been edited for each mmi submmodule
        /// </summary>
        public SubPackages EditedSubPackages
        {
            get
            {
                // Each group whose Saved is not Tribool.True (False or Partially) switches on one
                // or more SubPackages flags. Flags are only ever set to true here, so the result
                // is the union over all such groups. Example: an unsaved Planograms group plus a
                // fully saved Messages group yields Planogram only, while an unsaved DatabaseInfo
                // group alone yields both Database and Planogram.
                SubPackages tmpRes = new SubPackages(false);

                if (groups != null)
                {
                    for (int i = 0; i < groups.Count; i++)
                    {
                        if (groups[i].Saved != Tribool.True)
                        {
                            // Group types reach a flag only through this switch. Types not listed,
                            // such as StartupPictures or Unknown, fall to default and mark
                            // nothing, so a new group type has to be added here before its edits
                            // are reported.
                            switch (groups[i].Type)
                            {
                                // DatabaseInfo edits count for the planogram sub-package as well
                                // as the database one, unlike the Planograms case below, which
                                // sets only Planogram.
                                case ReviewManager.ReviewGroupType.DatabaseInfo:
                                    {
                                        tmpRes.Database = true;
                                        tmpRes.Planogram = true;
                                        break;
                                    }
                                case ReviewManager.ReviewGroupType.Planograms:
                                    {
                                        tmpRes.Planogram = true;
                                        break;
                                    }
                                case ReviewManager.ReviewGroupType.PlaylistStandby:
                                case ReviewManager.ReviewGroupType.PlaylistDisabled:
                                case ReviewManager.ReviewGroupType.PlaylistRotation:
                                case ReviewManager.ReviewGroupType.PlaylistDirect:
                                    {
                                        tmpRes.Playlist = true;
                                        break;
                                    }
                                case ReviewManager.ReviewGroupType.ProductInfoPictures:
                                case ReviewManager.ReviewGroupType.ProductSelectionPictures:
                                case ReviewManager.ReviewGroupType.ProductSettings:
                                case ReviewManager.ReviewGroupType.CategoryPictures:
                                case ReviewManager.ReviewGroupType.CategorySettings:
                                case ReviewManager.ReviewGroupType.PromotionPictures:
                                case ReviewManager.ReviewGroupType.PromotionSettings:
                                    {
                                        tmpRes.Database = true;
                                        break;
                                    }
                                case ReviewManager.ReviewGroupType.Messages:
                                case ReviewManager.ReviewGroupType.Pictures:
                                case ReviewManager.ReviewGroupType.SelectionPictures:
                                case ReviewManager.ReviewGroupType.SMTPSettings:
                                case ReviewManager.ReviewGroupType.SelectionSettings:
                                case ReviewManager.ReviewGroupType.Animations:
                                case ReviewManager.ReviewGroupType.Fonts:
                                case ReviewManager.ReviewGroupType.Rss:
                                case ReviewManager.ReviewGroupType.MMIInfo:
                                case ReviewManager.ReviewGroupType.BrandCategoriesBatteryPromo:
                                case ReviewManager.ReviewGroupType.LanguageButtonSettings:
                                case ReviewManager.ReviewGroupType.LanguagesInfo:
                                case ReviewManager.ReviewGroupType.Libraries:
                                    {
                                        tmpRes.MMI = true;
                                        break;
                                    }
                                case ReviewManager.ReviewGroupType.LanguagesArchive:
                                    {
                                        tmpRes.Languages = true;
                                        break;
                                    }
                                default:
                                    {
                                        break;
                                    }
                            }
                        }
                    }
                }

                return tmpRes;
            }
        }

        /// <summary>
        ///     Returns true if at least 1 non media module has been edited in the package
        /// </summary>
        public bool AtLeastANonMediaModuleEdited
        {
            get
            {
                // Returns true at the first group that IsMediaGroup rejects and whose Saved is
                // False or Partially; a group with Saved True never counts. The loop stops at that
                // first hit, so later groups are not inspected.
                bool tmpEdited = false;

                for (int i = 0; i < groups.Count; i++)
                {
                    if (!this.IsMediaGroup(groups[i].Type))
                    {
                        if (groups[i].Saved == Tribool.False || groups[i].Saved == Tribool.Partially)
                        {
                            tmpEdited = true;
                            break;
                        }
                    }
                }

                return tmpEdited;
            }
        }

        /// <summary>
        ///     Returns true if at least 1 media module has been edited in the package
        /// </summary>
        public bool AtLeastAMediaModuleEdited
        {
            get
            {
                // Mirror of the non-media check, limited to groups IsMediaGroup accepts. The
                // product, category and promotion picture groups are media here while
                // IsDatabaseGroup also treats them as database groups, so an edit there can make
                // both this property and the database checks report true.
                bool tmpEdited = false;

                for (int i = 0; i < groups.Count; i++)
                {
                    if (this.IsMediaGroup(groups[i].Type))
                    {
                        if (groups[i].Saved == Tribool.False || groups[i].Saved == Tribool.Partially)
                        {
                            tmpEdited = true;
                            break;
                        }
                    }
                }

                return tmpEdited;
            }
        }

        #region constructor

        /// <summary>
        /// Shorthand for the four-argument constructor with no groups, which leaves the package
        /// with an empty group list.
        /// </summary>
        public ReviewPackage(string pRepository, string pTemp, string pName)
        {
            Init_ReviewMMI(pRepository, pTemp, pName, null);
        }

        /// <summary>
        ///     Creates a new ReviewMMI
        /// </summary>
        /// <param name="pRepository"></param>
        /// <param name="pTemp"></param>
        /// <param name="pName"></param>
        /// <param name="pGroups"></param>
        public ReviewPackage(string pRepository, string pTemp, string pName, List<ReviewGroup> pGroups)
        {
            // All construction goes through Init_ReviewMMI, so both constructors end in the same
            // state apart from the group list.
            Init_ReviewMMI(pRepository, pTemp, pName, pGroups);
        }

        #endregion

        #region Init_ReviewMMI

        /// <summary>
        ///     Inits a the Review MMI class
        /// </summary>
        /// <param name="pRepository">
        ///     Base folder of the current dealer
        /// </param>
        /// <param name="pTemp">
        ///     Base folder of the current language of the current dealer
        /// </param>
        /// <param name="pName">
        ///     Name of the current language
        /// </param>
        public void Init_ReviewMMI(string pRepository, string pTemp, string pName, List<ReviewGroup> pGroups)
        {
            // Can also be called again on an existing instance to re-point it. It overwrites both
            // paths and the name and replaces the group list, discarding the previous groups
            // together with their file states.
            path_RepositoryBase = pRepository;
            path_TempBase = pTemp;
            name = pName;
            // Init groups if passed
            if (pGroups != null)
            {
                // The caller's list is kept by reference, not copied, so the caller and this
                // package edit the same groups.
                groups = pGroups;
            }
            else
            {
                // A missing list is replaced by an empty one, so groups is non-null after
                // initialisation unless the Groups setter later assigns null.
                groups = new List<ReviewGroup>();
            }
        }

        #endregion

        #region SetSent

        /// <summary>
        ///     Set file sent by file name and group type
        /// </summary>
        /// <param name="pName">
        ///     Name of the file
        /// </param>
        /// <param name="pGroupType"></param>
        /// <returns></returns>
        public RetCodes SetSent(bool pStateToSet, string pName, ReviewManager.ReviewGroupType pGroupType)
        {
            // Marks one file sent or unsent. The file is found by group type, then by exact
            // Name_Original plus a matching ParentGroupType. When the group or the file is missing
            // nothing changes and Ok is still returned, so the return code alone does not tell a
            // miss from a hit. Only the first group of that type and the first matching file
            // inside it are touched.
            RetCodes tmpRet = RetCodes.Ok;
            int tmpGrpIndx = -1, tmpFileIndx = -1;

            try
            {
                if (groups != null)
                {
                    tmpGrpIndx = groups.FindIndex(delegate(ReviewGroup pGrp) { return (pGrp.Type == pGroupType); });
                }

                if (tmpGrpIndx != -1)
                {
                    if (groups[tmpGrpIndx].Files != null)
                    {
                        tmpFileIndx = groups[tmpGrpIndx].Files.FindIndex(delegate(ReviewFile pItm)
                                                                            {
                                                                                // The file must also carry the same ParentGroupType
                                                                                // as the group searched. A file stored in a group of
                                                                                // a different type is therefore never matched by
                                                                                // this overload, although the path-based overloads
                                                                                // can still find it.
                                                                                return (pItm.Name_Original == pName && pItm.ParentGroupType == pGroupType);
                                                                            });
                    }
                }

                if (tmpFileIndx != -1)
                {
                    groups[tmpGrpIndx].Files[tmpFileIndx].Sent = pStateToSet;
                    // Clearing Sent puts the file back into the pending set. The counter rises by
                    // one, the file is selected, and the group's Sent and Saved both drop to
                    // False.
                    if (!pStateToSet)
                    {
                        // Java Data Modal
                        Groups[tmpGrpIndx].NumberOfSelectedItems++;
                        groups[tmpGrpIndx].Files[tmpFileIndx].Selected = true;
                        groups[tmpGrpIndx].Sent = Tribool.False;
                        groups[tmpGrpIndx].Saved = Tribool.False;
                    }
                    else
                    {
                        // Setting Sent deselects the file and lowers the counter only while the
                        // file is not yet saved. For a file that is already saved, only its own
                        // Sent flag changes in this branch.
                        if (!groups[tmpGrpIndx].Files[tmpFileIndx].Saved)
                        {
                            groups[tmpGrpIndx].Files[tmpFileIndx].Selected = false;
                            // Java Data Modal
                            Groups[tmpGrpIndx].NumberOfSelectedItems--;
                            // When the counter reaches zero, or goes below it, the whole group
                            // counts as sent.
                            if (Groups[tmpGrpIndx].NumberOfSelectedItems <= 0)
                            {
                                groups[tmpGrpIndx].Sent = Tribool.True;
                            }
                        }
                    }

                    // Group Selected is rebuilt from the counter and the file count. Example with
                    // 4 files: counter 0 gives False, 4 gives True, and 1 to 3 give Partially. A
                    // counter above the file count also lands in Partially.
                    if (Groups[tmpGrpIndx].NumberOfSelectedItems <= 0)
                    {
                        // Java Data Modal
                        Groups[tmpGrpIndx].Selected = Tribool.False;
                    }
                    else if (Groups[tmpGrpIndx].NumberOfSelectedItems == Groups[tmpGrpIndx].Files.Count)
                    {
                        Groups[tmpGrpIndx].Selected = Tribool.True;
                    }
                    else
                    {
                        Groups[tmpGrpIndx].Selected = Tribool.Partially;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as an index beyond a list, is logged through WriteException
                // and its code is returned instead of being rethrown. Flags already changed before
                // the throw stay changed.
                tmpRet = GigaTouchGlobal.WriteException(ex);
            }

            return tmpRet;
        }


        /// <summary>
        ///     Set file sent by file name and path pOldPath and pNewPath are checked agains file path
        ///     in such way to return if a file was wrote inside in the unpacked domina folder instead of in the
        ///     repository.
        /// </summary>
        /// <param name="pName"></param>
        /// <param name="pOldPath"></param>
        /// <param name="pNewPath"></param>
        /// <param name="pGroupType"></param>
        /// <returns></returns>
        public RetCodes SetSent(bool pStateToSet, string pName, string pOldPath, string pNewPath, ReviewManager.ReviewGroupType pGroupType)
        {
            // Makes the same flag updates as the name-and-type overload, but finds the file
            // differently. It needs an exact Name_Original plus one path match: the original
            // Windows path equals pOldPath, or the edited Windows path equals pOldPath or
            // pNewPath. A file is found whether its stored path is still the original or already
            // the new one. ParentGroupType is not compared here.
            RetCodes tmpRet = RetCodes.Ok;
            int tmpGrpIndx = -1, tmpFileIndx = -1;

            try
            {
                if (groups != null)
                {
                    tmpGrpIndx = groups.FindIndex(delegate(ReviewGroup pGrp) { return (pGrp.Type == pGroupType); });
                }

                if (tmpGrpIndx != -1)
                {
                    if (groups[tmpGrpIndx].Files != null)
                    {
                        tmpFileIndx = groups[tmpGrpIndx].Files.FindIndex(delegate(ReviewFile pItm)
                        {
                            return (pItm.Name_Original == pName && (pItm.Path_Win_Original == pOldPath || pItm.Path_Win_Edited == pOldPath ||
                                        pItm.Path_Win_Edited == pNewPath)
                                    );
                        });
                    }
                }

                if (tmpFileIndx != -1)
                {
                    groups[tmpGrpIndx].Files[tmpFileIndx].Sent = pStateToSet;
                    if (!pStateToSet)
                    {
                        // Java Data Modal
                        Groups[tmpGrpIndx].NumberOfSelectedItems++;
                        groups[tmpGrpIndx].Files[tmpFileIndx].Selected = true;
                        groups[tmpGrpIndx].Sent = Tribool.False;
                        groups[tmpGrpIndx].Saved = Tribool.False;
                    }
                    else
                    {
                        if (!groups[tmpGrpIndx].Files[tmpFileIndx].Saved)
                        {
                            groups[tmpGrpIndx].Files[tmpFileIndx].Selected = false;
                            // Java Data Modal
                            Groups[tmpGrpIndx].NumberOfSelectedItems--;
                            // Here the group is marked fully sent only when the counter is exactly
                            // zero, and the Selected rebuild below also tests for exactly zero.
                            if (Groups[tmpGrpIndx].NumberOfSelectedItems == 0)
                            {
                                groups[tmpGrpIndx].Sent = Tribool.True;
                            }
                        }
                    }

                    if (Groups[tmpGrpIndx].NumberOfSelectedItems == 0)
                    {
                        // Java Data Modal
                        Groups[tmpGrpIndx].Selected = Tribool.False;
                    }
                    else if (Groups[tmpGrpIndx].NumberOfSelectedItems == Groups[tmpGrpIndx].Files.Count)
                    {
                        Groups[tmpGrpIndx].Selected = Tribool.True;
                    }
                    else
                    {
                        Groups[tmpGrpIndx].Selected = Tribool.Partially;
                    }
                }
            }
            catch (Exception ex)
            {
                tmpRet = GigaTouchGlobal.WriteException(ex);
            }

            return tmpRet;
        }


        /// <summary>
        /// Set file sent by group type
        /// </summary>
        /// <param name="pGroupType"></param>
        /// <returns></returns>
        public RetCodes SetSent(bool pStateToSet, ReviewManager.ReviewGroupType pGroupType)
        {
            // GetGroupIndex returns -1 for a type with no group, and the index overload treats -1
            // as nothing to do and answers Ok.
            return SetSent(pStateToSet, GetGroupIndex(pGroupType));
        }


        public RetCodes SetSent(bool pStateToSet, int pGrpIndex)
        {
            // Applies a Sent state to a whole group and every file in it. Only -1 is screened out.
            // Any other invalid index raises inside the try and comes back as the WriteException
            // code.
            RetCodes tmpRet = RetCodes.Ok;

            try
            {
                if (pGrpIndex != -1)
                {
                    // Clearing Sent resets the group to fully pending: Sent and Saved become
                    // False, Selected becomes True, and the counter is set to the group's file
                    // count.
                    if (!pStateToSet)
                    {
                        groups[pGrpIndex].Sent = Tribool.False;
                        groups[pGrpIndex].Saved = Tribool.False;
                        // Java Data Modal
                        groups[pGrpIndex].Selected = Tribool.True;
                        groups[pGrpIndex].NumberOfSelectedItems = Groups[pGrpIndex].Files.Count;
                    }
                    else
                    {
                        // Setting Sent marks the group sent and clears its selection and counter,
                        // while the group's Saved state is left as it was.
                        groups[pGrpIndex].Sent = Tribool.True;
                        // Java Data Modal
                        groups[pGrpIndex].Selected = Tribool.False;
                        groups[pGrpIndex].NumberOfSelectedItems = 0;
                    }
                    if (groups[pGrpIndex].Files != null)
                    {
                        // Each file takes the new Sent value, and its Selected is recomputed as
                        // not Saved or not Sent. With pStateToSet false every file ends selected;
                        // with true, only files whose Saved is false remain selected.
                        for (int i = 0; i < groups[pGrpIndex].Files.Count; i++)
                        {
                            groups[pGrpIndex].Files[i].Sent = pStateToSet;
                            groups[pGrpIndex].Files[i].Selected = (groups[pGrpIndex].Files[i].Saved == false ||
                                                                    groups[pGrpIndex].Files[i].Sent == false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                tmpRet = GigaTouchGlobal.WriteException(ex);
            }

            return tmpRet;
        }

        #endregion

        #region SetSaved

        /// <summary>
        ///     Set file saved by file name and path
        /// </summary>
        /// <param name="pName"></param>
        /// <param name="pGroupType"></param>
        /// <returns></returns>
        public RetCodes SetSaved(bool pStateToSet, string pName, string pOldPath, string pNewPath, ReviewManager.ReviewGroupType pGroupType)
        {
            // Marks one file saved or unsaved, using the same name-and-path match as the
            // path-based SetSent. Unsaving a file also clears its Sent flag and both group flags.
            // Saving leaves the file's Sent flag as it is.
            RetCodes tmpRet = RetCodes.Ok;
            int tmpGrpIndx = -1, tmpFileIndx = -1;

            try
            {
                if (groups != null)
                {
                    tmpGrpIndx = groups.FindIndex(delegate(ReviewGroup pGrp) { return (pGrp.Type == pGroupType); });
                }

                if (tmpGrpIndx != -1)
                {
                    if (groups[tmpGrpIndx].Files != null)
                    {
                        tmpFileIndx = groups[tmpGrpIndx].Files.FindIndex(delegate(ReviewFile pItm)
                        {
                            return (pItm.Name_Original == pName && (pItm.Path_Win_Original == pOldPath || pItm.Path_Win_Edited == pOldPath ||
                                        pItm.Path_Win_Edited == pNewPath)
                                    );
                        });
                    }
                }

                if (tmpFileIndx != -1)
                {
                    groups[tmpGrpIndx].Files[tmpFileIndx].Saved = pStateToSet;
                    if (!pStateToSet)
                    {
                        groups[tmpGrpIndx].Files[tmpFileIndx].Sent = pStateToSet;
                        // Java Data Modal
                        Groups[tmpGrpIndx].NumberOfSelectedItems++;
                        groups[tmpGrpIndx].Files[tmpFileIndx].Selected = true;
                        groups[tmpGrpIndx].Saved = Tribool.False;
                        groups[tmpGrpIndx].Sent = Tribool.False;
                    }
                    else
                    {
                        // Saving deselects the file and lowers the counter only when the file has
                        // not been sent. When the counter reaches exactly zero the whole group
                        // becomes Saved True. Example: 2 selected, unsent files with counter 2;
                        // saving both brings the counter to 0, so the group becomes Saved True
                        // and, below, Selected False.
                        if (!groups[tmpGrpIndx].Files[tmpFileIndx].Sent)
                        {
                            groups[tmpGrpIndx].Files[tmpFileIndx].Selected = false;
                            // Java Data Modal
                            Groups[tmpGrpIndx].NumberOfSelectedItems--;
                            if (Groups[tmpGrpIndx].NumberOfSelectedItems == 0)
                            {
                                groups[tmpGrpIndx].Saved = Tribool.True;
                            }
                        }
                    }

                    if (Groups[tmpGrpIndx].NumberOfSelectedItems == 0)
                    {
                        Groups[tmpGrpIndx].Selected = Tribool.False;
                    }
                    else if (Groups[tmpGrpIndx].NumberOfSelectedItems == Groups[tmpGrpIndx].Files.Count)
                    {
                        Groups[tmpGrpIndx].Selected = Tribool.True;
                    }
                    else
                    {
                        Groups[tmpGrpIndx].Selected = Tribool.Partially;
                    }
                }
            }
            catch (Exception ex)
            {
                tmpRet = GigaTouchGlobal.WriteException(ex);
            }

            return tmpRet;
        }


        public RetCodes SetSaved(bool pStateToSet, ReviewManager.ReviewGroupType pGroupType)
        {
            // A type with no group yields -1, which the index overload ignores, returning Ok.
            return SetSaved(pStateToSet, GetGroupIndex(pGroupType));
        }

        public RetCodes SetSaved(bool pStateToSet, int pGrpIndex, int pFileIndex)
        {
            // Updates a single file and then moves each of the group's three tri-states one step
            // from its current value instead of recounting every file. The group flags therefore
            // stay in line with the file flags only if they were consistent before the call. The
            // counter is adjusted step by step in the same way inside the Selected switches.
            // SetFileEdited calls this with the inverse of the edited state.
            RetCodes tmpRet = RetCodes.Ok;
            // Scratch flag reused by every scan below. Each Partially case resets it to false
            // before looping, so one scan's result cannot carry into the next.
            bool tmpIsInnerFile = false;

            try
            {
                // Only -1 indexes are screened here. SetFileEdited checks the upper bounds before
                // calling, and any other out-of-range index throws and is logged by the catch.
                if (pGrpIndex != -1 && pFileIndex != -1)
                {
                    // Saving a file in this overload also marks it sent and deselects it. The
                    // name-and-path overload instead keeps Saved and Sent separate when saving.
                    if (pStateToSet)
                    {
                        groups[pGrpIndex].Files[pFileIndex].Saved = true;
                        groups[pGrpIndex].Files[pFileIndex].Sent = true;
                        groups[pGrpIndex].Files[pFileIndex].Selected = false;

                        // Group Saved moves towards True. From False it becomes True for a
                        // one-file group and Partially otherwise. From Partially it becomes True
                        // only if no other file is still unsaved. Example: 3 files with the group
                        // Partially and the other two already saved; the scan finds nothing
                        // unsaved, so the group becomes True.
                        switch (groups[pGrpIndex].Saved)
                        {
                            case Tribool.False:
                                {
                                    if(groups[pGrpIndex].Files.Count == 1)
                                        groups[pGrpIndex].Saved = Tribool.True;
                                    else
                                        groups[pGrpIndex].Saved = Tribool.Partially;
                                    break;
                                }
                            case Tribool.Partially:
                                {
                                    tmpIsInnerFile = false;
                                    for (int i = 0; i < groups[pGrpIndex].Files.Count; i++)
                                    {
                                        if (i != pFileIndex && groups[pGrpIndex].Files[i].Saved == false)
                                        {
                                            tmpIsInnerFile = true;
                                            break;
                                        }
                                    }

                                    if (tmpIsInnerFile)
                                    {
                                        groups[pGrpIndex].Saved = Tribool.Partially;
                                    }
                                    else
                                    {
                                        groups[pGrpIndex].Saved = Tribool.True;
                                    }
                                    break;
                                }
                            case Tribool.True:
                                {
                                    groups[pGrpIndex].Saved = Tribool.True;
                                    break;
                                }
                        }


                        // Group Sent is then adjusted. False stays False. Partially becomes False
                        // unless some other file still has Sent true. True becomes False for a
                        // one-file group and Partially otherwise. The scan skips the file being
                        // updated, whose own Sent was set above.
                        switch (groups[pGrpIndex].Sent)
                        {
                            case Tribool.False:
                                {
                                    groups[pGrpIndex].Sent = Tribool.False;
                                    break;
                                }
                            case Tribool.Partially:
                                {
                                    tmpIsInnerFile = false;
                                    for (int i = 0; i < groups[pGrpIndex].Files.Count; i++)
                                    {
                                        if (i != pFileIndex && groups[pGrpIndex].Files[i].Sent == true)
                                        {
                                            tmpIsInnerFile = true;
                                            break;
                                        }
                                    }

                                    if (tmpIsInnerFile)
                                    {
                                        groups[pGrpIndex].Sent = Tribool.Partially;
                                    }
                                    else
                                    {
                                        groups[pGrpIndex].Sent = Tribool.False;
                                    }
                                    break;
                                }
                            case Tribool.True:
                                {
                                    if(groups[pGrpIndex].Files.Count == 1)
                                        groups[pGrpIndex].Sent = Tribool.False;
                                    else
                                        groups[pGrpIndex].Sent = Tribool.Partially;
                                    
                                    break;
                                }
                        }

                        // Group Selected and the counter follow the file being deselected.
                        // Example: 4 files all selected, group True, counter 4; saving one gives
                        // Partially and counter 3. From Partially, the counter drops by one while
                        // another file is still selected; otherwise both reset to False and 0.
                        // From False the counter is forced to 0.
                        switch (groups[pGrpIndex].Selected)
                        {
                            case Tribool.False:
                                {
                                    groups[pGrpIndex].Selected = Tribool.False;
                                    groups[pGrpIndex].NumberOfSelectedItems = 0;
                                    break;
                                }
                            case Tribool.Partially:
                                {
                                    tmpIsInnerFile = false;
                                    for (int i = 0; i < groups[pGrpIndex].Files.Count; i++)
                                    {
                                        if (i != pFileIndex && groups[pGrpIndex].Files[i].Selected == true)
                                        {
                                            tmpIsInnerFile = true;
                                            break;
                                        }
                                    }

                                    if (tmpIsInnerFile)
                                    {
                                        groups[pGrpIndex].Selected = Tribool.Partially;
                                        groups[pGrpIndex].NumberOfSelectedItems--;
                                    }
                                    else
                                    {
                                        groups[pGrpIndex].Selected = Tribool.False;
                                        groups[pGrpIndex].NumberOfSelectedItems = 0;
                                    }
                                    break;
                                }
                            case Tribool.True:
                                {
                                    if (groups[pGrpIndex].Files.Count == 1)
                                    {
                                        groups[pGrpIndex].Selected = Tribool.False;
                                        groups[pGrpIndex].NumberOfSelectedItems = 0;
                                    }
                                    else
                                    {
                                        groups[pGrpIndex].Selected = Tribool.Partially;
                                        groups[pGrpIndex].NumberOfSelectedItems--;
                                    }
                                    break;
                                }
                        }
                    } // if edited
                    else
                    {
                        // Unsaving a file also clears its Sent flag and selects it. The switches
                        // below move the group's Saved and Sent towards False and its selection
                        // towards True.
                        groups[pGrpIndex].Files[pFileIndex].Saved = false;
                        groups[pGrpIndex].Files[pFileIndex].Sent = false;
                        groups[pGrpIndex].Files[pFileIndex].Selected = true;

                        // Group Saved: False stays False. Partially stays Partially only while
                        // some other file is still saved, and otherwise becomes False. True
                        // becomes False for a one-file group and Partially for larger ones.
                        // Example: 2 files with the group True; unsaving one gives Partially.
                        switch (groups[pGrpIndex].Saved)
                        {
                            case Tribool.False:
                                {
                                    groups[pGrpIndex].Saved = Tribool.False;
                                    break;
                                }
                            case Tribool.Partially:
                                {
                                    tmpIsInnerFile = false;
                                    for (int i = 0; i < groups[pGrpIndex].Files.Count; i++)
                                    {
                                        if (i != pFileIndex && groups[pGrpIndex].Files[i].Saved == true)
                                        {
                                            tmpIsInnerFile = true;
                                            break;
                                        }
                                    }

                                    if (tmpIsInnerFile)
                                    {
                                        groups[pGrpIndex].Saved = Tribool.Partially;
                                    }
                                    else
                                    {
                                        groups[pGrpIndex].Saved = Tribool.False;
                                    }
                                    break;
                                }
                            case Tribool.True:
                                {
                                    if (groups[pGrpIndex].Files.Count == 1)
                                        groups[pGrpIndex].Saved = Tribool.False;
                                    else
                                        groups[pGrpIndex].Saved = Tribool.Partially;
                                    break;
                                }
                        }

                        // Group Sent follows the same transitions as in the saving branch. It
                        // stays False, drops from Partially to False when no other file is sent,
                        // and goes from True to False or Partially depending on whether the group
                        // holds one file.
                        switch (groups[pGrpIndex].Sent)
                        {
                            case Tribool.False:
                                {
                                    groups[pGrpIndex].Sent = Tribool.False;
                                    break;
                                }
                            case Tribool.Partially:
                                {
                                    tmpIsInnerFile = false;
                                    for (int i = 0; i < groups[pGrpIndex].Files.Count; i++)
                                    {
                                        if (i != pFileIndex && groups[pGrpIndex].Files[i].Sent == true)
                                        {
                                            tmpIsInnerFile = true;
                                            break;
                                        }
                                    }

                                    if (tmpIsInnerFile)
                                    {
                                        groups[pGrpIndex].Sent = Tribool.Partially;
                                    }
                                    else
                                    {
                                        groups[pGrpIndex].Sent = Tribool.False;
                                    }
                                    break;
                                }
                            case Tribool.True:
                                {
                                    if (groups[pGrpIndex].Files.Count == 1)
                                        groups[pGrpIndex].Sent = Tribool.False;
                                    else
                                        groups[pGrpIndex].Sent = Tribool.Partially;
                                    break;
                                }
                        }

                        // Selecting this file grows the selection. From False, the counter becomes
                        // 1, with Selected True for a one-file group and Partially otherwise. From
                        // Partially, the counter rises by one while another file is still
                        // unselected; otherwise the group becomes True with the counter equal to
                        // the file count. Example: 3 files, counter 1; unsaving a second file
                        // while the third stays unselected gives Partially with counter 2. From
                        // True, the counter is re-synced to the file count.
                        switch (groups[pGrpIndex].Selected)
                        {
                            case Tribool.False:
                                {
                                    if (groups[pGrpIndex].Files.Count == 1)
                                        groups[pGrpIndex].Selected = Tribool.True;
                                    else
                                        groups[pGrpIndex].Selected = Tribool.Partially;
                                    groups[pGrpIndex].NumberOfSelectedItems = 1;
                                    break;
                                }
                            case Tribool.Partially:
                                {
                                    tmpIsInnerFile = false;
                                    for (int i = 0; i < groups[pGrpIndex].Files.Count; i++)
                                    {
                                        if (i != pFileIndex && groups[pGrpIndex].Files[i].Selected == false)
                                        {
                                            tmpIsInnerFile = true;
                                            break;
                                        }
                                    }

                                    if (tmpIsInnerFile)
                                    {
                                        groups[pGrpIndex].Selected = Tribool.Partially;
                                        groups[pGrpIndex].NumberOfSelectedItems++;
                                    }
                                    else
                                    {
                                        groups[pGrpIndex].Selected = Tribool.True;
                                        groups[pGrpIndex].NumberOfSelectedItems = groups[pGrpIndex].Files.Count;
                                    }
                                    break;
                                }
                            case Tribool.True:
                                {
                                    groups[pGrpIndex].Selected = Tribool.True;
                                    groups[pGrpIndex].NumberOfSelectedItems = groups[pGrpIndex].Files.Count;
                                    break;
                                }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from a bad index or a null file list end here, leaving any flags set
                // before the throw in place.
                tmpRet = GigaTouchGlobal.WriteException(ex);
            }

            return tmpRet;
        }

        public RetCodes SetSaved(bool pStateToSet, int pGrpIndex)
        {
            // Group-wide counterpart of SetSent(bool, int) for the Saved flag. Unsaving also
            // clears group Sent and selects the group with the counter at the file count. Saving
            // sets Saved True and clears the selection and counter, but leaves group and file Sent
            // flags alone.
            RetCodes tmpRet = RetCodes.Ok;

            try
            {
                if (pGrpIndex != -1)
                {
                    if (!pStateToSet)
                    {
                        groups[pGrpIndex].Saved = Tribool.False;
                        groups[pGrpIndex].Sent = Tribool.False;
                        // Java Data Modal
                        groups[pGrpIndex].Selected = Tribool.True;
                        groups[pGrpIndex].NumberOfSelectedItems = Groups[pGrpIndex].Files.Count;
                    }
                    else
                    {
                        groups[pGrpIndex].Saved = Tribool.True;
                        // Java Data Modal
                        groups[pGrpIndex].Selected = Tribool.False;
                        groups[pGrpIndex].NumberOfSelectedItems = 0;
                    }
                    if (groups[pGrpIndex].Files != null)
                    {
                        for (int i = 0; i < groups[pGrpIndex].Files.Count; i++)
                        {
                            // Files take the new Saved value and are reselected when either flag
                            // is false. After saving, files whose Sent is false therefore stay
                            // selected while the group counter was set to 0 above.
                            groups[pGrpIndex].Files[i].Saved = pStateToSet;
                            groups[pGrpIndex].Files[i].Selected = (groups[pGrpIndex].Files[i].Saved == false ||
                                                                    groups[pGrpIndex].Files[i].Sent == false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                tmpRet = GigaTouchGlobal.WriteException(ex);
            }

            return tmpRet;
        }

        #endregion

        #region AddFile

        /// <summary>
        /// Adds a file
        /// </summary>
        /// <param name="pGroupType"></param>
        /// <param name="pFile"></param>
        /// <returns></returns>
        public RetCodes AddFile(ReviewManager.ReviewGroupType pGroupType, XmlCommon_Picture pFile, string pFlashPath, string pSDPath, string pHddPath, string pUsbPath)
        {
            // Appends a ReviewFile built from the picture's repository, unpacked and Linux paths
            // and its Name_ext, tagged with pGroupType and the four storage-location paths. If no
            // group of that type exists, the call does nothing and returns Ok. The group's Saved
            // and Sent drop to False, but Selected and NumberOfSelectedItems are not changed here.
            RetCodes tmpRet = RetCodes.Ok;
            int tmpGroupType = -1;

            try
            {
                tmpGroupType = GetGroupIndex(pGroupType);
                if (tmpGroupType != -1)
                {
                    // A group that has no file list yet gets one on its first added file, so the
                    // Count read below is never taken on a null list.
                    if (groups[tmpGroupType].Files == null)
                    {
                        groups[tmpGroupType].Files = new ReviewFiles();
                    }

                    // The new file's id is the file count before adding, so ids run 0, 1, 2 in
                    // insertion order. After a RemoveFile the count shrinks, so a later add can
                    // reuse an id still held by another file. The id lookups use FindIndex and
                    // return the first match.
                    groups[tmpGroupType].Files.Add(new ReviewFile(groups[tmpGroupType].Files.Count,
                                                            false,
                                                            false,
                                                            pFile.Path_Repository,
                                                            pFile.Path_Unpacked,
                                                            pFile.Path_Linux,
                                                            pFile.Name_ext,
                                                            pFile.Name_ext,
                                                            pGroupType,
                                                            pFlashPath,
                                                            pSDPath,
                                                            pHddPath,
                                                             pUsbPath
                                                           )
                                                         );

                    groups[tmpGroupType].Saved = Tribool.False;
                    groups[tmpGroupType].Sent  = Tribool.False;
                }
            }
            catch (Exception ex)
            {
                tmpRet = GigaTouchGlobal.WriteException(ex);
            }

            return tmpRet;
        }

        /// <summary>
        /// Adds a file
        /// </summary>
        /// <param name="pGroupType">the group type of the file (not the langiagearchive)</param>
        /// <param name="pFile">the picture file object</param>
        /// <param name="pFlashPath">the location in flash memory</param>
        /// <param name="pSDPath">the location on SD card</param>
        /// <param name="pHddPath">the location on hard drive</param>
        /// <param name="pUsbPath">the location on usb stick</param>
        /// <returns></returns>
        public RetCodes AddFile(ReviewManager.ReviewGroupType pGroupType, XmlCommon_LanguagePicture pFile, string pFlashPath, string pSDPath, string pHddPath, string pUsbPath)
        {
            // Same as the XmlCommon_Picture overload but for language pictures. After construction
            // it also forces the new file's Saved and Sent to false, on top of the two false
            // constructor arguments.
            RetCodes tmpRet = RetCodes.Ok;
            int tmpGroupType = -1;

            try
            {
                tmpGroupType = GetGroupIndex(pGroupType);
                if (tmpGroupType != -1)
                {
                    if (groups[tmpGroupType].Files == null)
                    {
                        groups[tmpGroupType].Files = new ReviewFiles();
                    }

                    groups[tmpGroupType].Files.Add(new ReviewFile(groups[tmpGroupType].Files.Count,
                                                            false,
                                                            false,
                                                            pFile.Path_Repository,
                                                            pFile.Path_Unpacked,
                                                            pFile.Path_Linux,
                                                            pFile.Name_ext,
                                                            pFile.Name_ext,
                                                            pGroupType,
                                                            pFlashPath,
                                                            pSDPath,
                                                            pHddPath,
                                                             pUsbPath
                                                           )
                                                         );

                    // Count - 1 addresses the file just added, because Add appends at the end.
                    groups[tmpGroupType].Files[groups[tmpGroupType].Files.Count - 1].Saved   = false;
                    groups[tmpGroupType].Files[groups[tmpGroupType].Files.Count - 1].Sent    = false;
                    groups[tmpGroupType].Saved = Tribool.False;
                    groups[tmpGroupType].Sent = Tribool.False;
                }
            }
            catch (Exception ex)
            {
                tmpRet = GigaTouchGlobal.WriteException(ex);
            }

            return tmpRet;
        }

        #endregion

        #region UpdateFile

        /// <summary>
        /// Updates the name of a file
        /// </summary>
        /// <param name="pGroupType"></param>
        /// <param name="pOldFileName"></param>
        /// <param name="pNewFileName"></param>
        /// <returns></returns>
        public RetCodes UpdateFile(ReviewManager.ReviewGroupType pGroupType, string pOldFileName, string pNewFileName)
        {
            // Renames every file in the group whose Name_Original equals pOldFileName, not just
            // the first, setting both the original and shown names to the new name. Each renamed
            // file and the group go back to not saved and not sent, while selection and counter
            // are left untouched. A missing group or no matching name changes nothing and returns
            // Ok.
            RetCodes tmpRet = RetCodes.Ok;
            int tmpGroupType = -1;

            try
            {
                tmpGroupType = GetGroupIndex(pGroupType);
                if (tmpGroupType != -1 && groups[tmpGroupType].Files != null)
                {
                    for (int i = 0; i < groups[tmpGroupType].Files.Count; i++)
                    {
                        if (groups[tmpGroupType].Files[i].Name_Original == pOldFileName)
                        {
                            groups[tmpGroupType].Files[i].Name_Original = pNewFileName;
                            groups[tmpGroupType].Files[i].Name_Shown = pNewFileName;
                            // WARNING: Set back to default to be packed also for inner content. 
                            groups[tmpGroupType].Files[i].Saved = false;
                            groups[tmpGroupType].Files[i].Sent = false;
                            groups[tmpGroupType].Saved = Tribool.False;
                            groups[tmpGroupType].Sent = Tribool.False;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                tmpRet = GigaTouchGlobal.WriteException(ex);
            }

            return tmpRet;
        }

        public RetCodes RemoveFile(ReviewManager.ReviewGroupType pGroupType, string pFullFileName)
        {
            // Deletes every file in the group whose original or edited full Windows name equals
            // pFullFileName. Each removal also drops the group's Saved and Sent to False. The
            // selection counter is not adjusted for the removed files.
            RetCodes tmpRet = RetCodes.Ok;
            int tmpGroupType = -1;

            try
            {
                tmpGroupType = GetGroupIndex(pGroupType);
                if (tmpGroupType != -1 && groups[tmpGroupType].Files != null)
                {
                    for (int i = 0; i < groups[tmpGroupType].Files.Count; i++)
                    {
                        if (groups[tmpGroupType].Files[i].FullName_Win_Original == pFullFileName ||
                            groups[tmpGroupType].Files[i].FullName_Win_Edited == pFullFileName)
                        {
                            groups[tmpGroupType].Files.RemoveAt(i);
                            // WARNING: Set back to default to be packed also for inner content. 
                            groups[tmpGroupType].Saved = Tribool.False;
                            groups[tmpGroupType].Sent = Tribool.False;

                            // Steps back after RemoveAt so that the element shifted into slot i is
                            // tested too. Example: names [a, b, b], removing b. At i=1 there is a
                            // match and the list becomes [a, b]; i goes back to 0, the loop
                            // increment brings it to 1 again, and the second b is removed.
                            i--;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                tmpRet = GigaTouchGlobal.WriteException(ex);
            }

            return tmpRet;
        }

        #endregion

        #region SetSavedAll

        /// <summary>
        ///     Set all file saved
        /// </summary>
        /// <returns></returns>
        public RetCodes SetSaved(bool pStateToSet)
        {
            // Applies the group-wide Saved logic of SetSaved(bool, int) to every group. When
            // unsaving, a group with a null file list gets a counter of 0 instead of a Files.Count
            // read. Saving leaves all Sent flags as they are, and files whose Sent is false stay
            // selected through the recomputation below.
            RetCodes tmpRet = RetCodes.Ok;

            try
            {
                if (groups != null)
                {
                    for (int i = 0; i < groups.Count; i++)
                    {
                        if (!pStateToSet)
                        {
                            groups[i].Saved = Tribool.False;
                            groups[i].Sent = Tribool.False;
                            // Java Data Modal
                            groups[i].Selected = Tribool.True;
                            groups[i].NumberOfSelectedItems = groups[i].Files != null ? groups[i].Files.Count : 0;
                        }
                        else
                        {
                            groups[i].Saved = Tribool.True;
                            // Java Data Modal
                            groups[i].Selected = Tribool.False;
                            groups[i].NumberOfSelectedItems = 0;
                        }
                        if (groups[i].Files != null)
                        {
                            for (int j = 0; j < groups[i].Files.Count; j++)
                            {
                                groups[i].Files[j].Saved = pStateToSet;
                                groups[i].Files[j].Selected = (groups[i].Files[j].Saved == false ||
                                                                groups[i].Files[j].Sent == false);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                tmpRet = GigaTouchGlobal.WriteException(ex);
            }

            return tmpRet;
        }

        #endregion

        #region GetFileIndex

        public RetCodes GetFileIndex(int pGroupId, int pItemId, out int pGroupIndex, out int pItemIndex)
        {
            // Both out values start at -1, so a caller sees -1 on every failure path: null list,
            // unknown group id, null file list, unknown file id or an exception. The return code
            // is Ok in every case except the exception, so callers must test the indexes rather
            // than the code.
            RetCodes tmpRet = RetCodes.Ok;
            pGroupIndex = -1;
            pItemIndex = -1;

            try
            {
                tmpRet = GetGroupIndex(pGroupId, out pGroupIndex);
                if (tmpRet == RetCodes.Ok && pGroupIndex != -1 && groups[pGroupIndex].Files != null)
                {
                    // Returns the first file with this Id. Ids can repeat after removals, as
                    // described at AddFile.
                    pItemIndex = groups[pGroupIndex].Files.FindIndex(delegate(ReviewFile pFile) { return (pFile.Id == pItemId); });
                }
            }
            catch(Exception ex)
            {
                tmpRet = GigaTouchGlobal.WriteException(ex);
            }

            return tmpRet;
        }

        /// <summary>
        /// Same as the group-id lookup, but the group is chosen by type, so only the first group of
        /// that type is searched.
        /// </summary>
        public RetCodes GetFileIndex(ReviewManager.ReviewGroupType pType, int pItemId, out int pGroupIndex, out int pItemIndex)
        {
            RetCodes tmpRet = RetCodes.Ok;
            pGroupIndex = -1;
            pItemIndex = -1;

            try
            {
                tmpRet = GetGroupIndex(pType, out pGroupIndex);
                if (tmpRet == RetCodes.Ok && pGroupIndex != -1 && groups[pGroupIndex].Files != null)
                {
                    pItemIndex = groups[pGroupIndex].Files.FindIndex(delegate(ReviewFile pFile) { return (pFile.Id == pItemId); });
                }
            }
            catch (Exception ex)
            {
                tmpRet = GigaTouchGlobal.WriteException(ex);
            }

            return tmpRet;
        }

        /// <summary>
        /// Get the list of indexes for one item relative to particular group
        /// </summary>
        /// <param name="pType"></param>
        /// <param name="pItemId"></param>
        /// <param name="pGroupIndex"></param>
        /// <param name="pItemIndexes"></param>
        /// <returns></returns>
        public RetCodes GetTriadFileIndexes(ReviewManager.ReviewGroupType pType, int pItemId, out int pGroupIndex, out List<int> pItemIndexes)
        {
            // Collects up to three indexes of files sharing pItemId, searched in a fixed order by
            // case-sensitive substrings of Name_Original: Enabled, Dispensing, Disabled. Only
            // found entries are added, so a list position does not identify the state. Example:
            // with Enabled and Disabled files present but no Dispensing one, the list is
            // [indexOfEnabled, indexOfDisabled]. The list stays null if the group is missing or
            // has no file list, and is empty if nothing matched.
            RetCodes tmpRet         = RetCodes.Ok;
            int index               = -1;
            pGroupIndex             = -1;
            pItemIndexes            = null;

            try
            {
                tmpRet = GetGroupIndex(pType, out pGroupIndex);
                if (tmpRet == RetCodes.Ok && pGroupIndex != -1 && groups[pGroupIndex].Files != null)
                {
                    pItemIndexes = new List<int>();

                    index = groups[pGroupIndex].Files.FindIndex(delegate(ReviewFile pFile) 
                                                               { 
                                                                   // Each search returns only the first match, so a
                                                                   // second file with the same Id and fragment is never
                                                                   // returned.
                                                                   return (pFile.Id == pItemId && pFile.Name_Original.Contains("Enabled")); 
                                                               }
                                                               );
                    if (index != -1)
                    {
                        pItemIndexes.Add(index);
                    }
                    
                    index = groups[pGroupIndex].Files.FindIndex(delegate(ReviewFile pFile)
                                                                               {
                                                                                   return (pFile.Id == pItemId &&
                                                                                           pFile.Name_Original.Contains("Dispensing"));
                                                                               }
                                                               );
                    if (index != -1)
                    {
                        pItemIndexes.Add(index);
                    }

                    index = groups[pGroupIndex].Files.FindIndex(delegate(ReviewFile pFile)
                                                                               {
                                                                                   return (pFile.Id == pItemId &&
                                                                                           pFile.Name_Original.Contains("Disabled"));
                                                                               }
                                                               );
                    if (index != -1)
                    {
                        pItemIndexes.Add(index);
                    }
                }
            }
            catch (Exception ex)
            {
                tmpRet = GigaTouchGlobal.WriteException(ex);
            }

            return tmpRet;
        }


        public RetCodes GetFileIndex(ReviewManager.ReviewGroupType pType, int pItemId, SelectionState pState, out int pGroupIndex, out int pItemIndex)
        {
            // Narrows an id lookup to the file whose Name_Original contains the fragment chosen by
            // pState. It uses the same three fragments as GetTriadFileIndexes and returns the
            // first file matching both the id and the fragment.
            RetCodes tmpRet = RetCodes.Ok;
            string  partialName = "";
            pGroupIndex         = -1;
            pItemIndex          = -1;

            try
            {
                tmpRet = GetGroupIndex(pType, out pGroupIndex);
                if (tmpRet == RetCodes.Ok && pGroupIndex != -1 && groups[pGroupIndex].Files != null)
                {
                    // Only Enabled, Dispensing and Disabled are mapped. For any other
                    // SelectionState value, partialName keeps the value it was initialised with.
                    switch (pState)
                    {
                        case SelectionState.Enabled:
                            {
                                partialName = "Enabled";
                                break;
                            }
                        case SelectionState.Dispensing:
                            {
                                partialName = "Dispensing";
                                break;
                            }
                        case SelectionState.Disabled:
                            {
                                partialName = "Disabled";
                                break;
                            }
                    }

                    pItemIndex = groups[pGroupIndex].Files.FindIndex(delegate(ReviewFile pFile) 
                                                                    { 
                                                                        return (pFile.Id == pItemId && pFile.Name_Original.Contains(partialName)); 
                                                                    }
                                                                    );
                }
            }
            catch (Exception ex)
            {
                tmpRet = GigaTouchGlobal.WriteException(ex);
            }

            return tmpRet;
        }

        public RetCodes GetFileIndex(ReviewManager.ReviewGroupType pType, string pItemOriginalName, out int pGroupIndex, out int pItemIndex)
        {
            // Exact, case-sensitive match on Name_Original inside the first group of the type.
            // Unlike the SetSent and SetSaved name overloads, it checks neither paths nor
            // ParentGroupType.
            RetCodes tmpRet = RetCodes.Ok;
            pGroupIndex = -1;
            pItemIndex = -1;

            try
            {
                tmpRet = GetGroupIndex(pType, out pGroupIndex);
                if (tmpRet == RetCodes.Ok && pGroupIndex != -1 && groups[pGroupIndex].Files != null)
                {
                    pItemIndex = groups[pGroupIndex].Files.FindIndex(delegate(ReviewFile pFile) { return (pFile.Name_Original == pItemOriginalName); });
                }
            }
            catch (Exception ex)
            {
                tmpRet = GigaTouchGlobal.WriteException(ex);
            }

            return tmpRet;
        }

        /// <summary>
        /// Get the group index from the group id passed in input
        /// </summary>
        /// <param name="pGroupId">
        ///     Id of the group
        /// </param>
        /// <returns></returns>
        public int GetGroupIndex(int pGroupId)
        {
            // Returns the position of the first group with a matching Id, or -1 when the list is
            // null, nothing matches, or the search throws. Errors are logged but never reach the
            // caller as a code from this overload.
            RetCodes tmpRet = RetCodes.Ok;
            int tmpPos = -1;

            try
            {
                if (groups != null)
                {
                    tmpPos = groups.FindIndex(delegate(ReviewGroup pGrp) { return (pGrp.Id == pGroupId); });
                }
            }
            catch (Exception ex)
            {
                tmpRet = GigaTouchGlobal.WriteException(ex);
            }

            // reset if error
            if (tmpRet != RetCodes.Ok)
                tmpPos = -1;

            return tmpPos;
        }

        /// <summary>
        /// Get the group index from the group id passed in input
        /// </summary>
        /// <param name="pGroupId">
        ///     Id of the group
        /// </param>
        /// <param name="pGroupIndex">
        ///     Index of the group found
        /// </param>
        /// <returns></returns>
        public RetCodes GetGroupIndex(int pGroupId, out int pGroupIndex)
        {
            // Same search as the int-returning overload, but a failure comes back as a RetCodes
            // value. A missing group still gives Ok with -1, so callers check both, as
            // GetFileIndex does.
            RetCodes tmpRet = RetCodes.Ok;
            pGroupIndex = -1;

            try
            {
                if (groups != null)
                {
                    pGroupIndex = groups.FindIndex(delegate(ReviewGroup pGrp) { return (pGrp.Id == pGroupId); });
                }
            }
            catch (Exception ex)
            {
                tmpRet = GigaTouchGlobal.WriteException(ex);
            }

            return tmpRet;
        }

        /// <summary>
        /// Get the group index from the group type passed in input
        /// </summary>
        /// <param name="pType">
        ///     Type of the group
        /// </param>
        /// <returns></returns>
        public int GetGroupIndex(ReviewManager.ReviewGroupType pType)
        {
            // Every type-based method goes through this first-match search. If two groups share a
            // type, only the earlier one is ever found or updated by type.
            RetCodes tmpRet = RetCodes.Ok;
            int tmpPos = -1;

            try
            {
                if (groups != null)
                {
                    tmpPos = groups.FindIndex(delegate(ReviewGroup pGrp) { return (pGrp.Type == pType); });
                }
            }
            catch (Exception ex)
            {
                tmpRet = GigaTouchGlobal.WriteException(ex);
            }

            // reset if error
            if (tmpRet != RetCodes.Ok)
                tmpPos = -1;

            return tmpPos;
        }

        /// <summary>
        /// Get the group index from the group type passed in input
        /// </summary>
        /// <param name="pType">
        ///     Type of the group
        /// </param>
        /// <param name="pGroupIndex">
        ///     Index of the group found
        /// </param>
        /// <returns></returns>
        public RetCodes GetGroupIndex(ReviewManager.ReviewGroupType pType, out int pGroupIndex)
        {
            // Out-parameter form used by the GetFileIndex overloads and the type-based
            // SetGroupEdited. A missing type yields Ok with -1.
            RetCodes tmpRet = RetCodes.Ok;
            pGroupIndex = -1;

            try
            {
                if (groups != null)
                {
                    pGroupIndex = groups.FindIndex(delegate(ReviewGroup pGrp) { return (pGrp.Type == pType); });
                }
            }
            catch (Exception ex)
            {
                tmpRet = GigaTouchGlobal.WriteException(ex);
            }

            return tmpRet;
        }

        #endregion

        #region IsOverloaded

        public bool IsFlashOverloaded(long pTotalSize)
        {
            // Sums GetBytesOnDiskForLocation(FlashMemory) over all groups and reports an overload
            // only when the sum is strictly greater than the capacity. Example: capacity 1000 with
            // groups using 600 and 400 gives 1000, not overloaded; one more byte would be. A
            // negative capacity skips the sum and returns false. A null group list with a
            // non-negative capacity also returns false.
            bool tmpRes = false;
            long tmpSize = 0;

            if (pTotalSize >= 0)
            {
                // Check each group if the matching mmi data location is the flash
                if (groups != null)
                {
                    for (int i = 0; i < groups.Count; i++)
                    {
                        tmpSize += groups[i].GetBytesOnDiskForLocation(MMIDataLocation.FlashMemory);
                    } // for
                }

                tmpRes = tmpSize > pTotalSize;
            }

            return tmpRes;
        }

        /// <summary>
        /// Same rule as IsFlashOverloaded, applied to the SDCard location: negative capacity gives
        /// false, and otherwise the summed usage must strictly exceed the capacity.
        /// </summary>
        public bool IsSDOverloaded(long pTotalSize)
        {
            bool tmpRes = false;
            long tmpSize = 0;

            if (pTotalSize >= 0)
            {
                // Check each group if the matching mmi data location is the SD
                if (groups != null)
                {
                    for (int i = 0; i < groups.Count; i++)
                    {
                        tmpSize += groups[i].GetBytesOnDiskForLocation(MMIDataLocation.SDCard);

                    } // for
                }

                tmpRes = tmpSize > pTotalSize;
            }

            return tmpRes;
        }

        /// <summary>
        /// Same rule as IsFlashOverloaded, applied to the Hdd location.
        /// </summary>
        public bool IsHddOverloaded(long pTotalSize)
        {
            bool tmpRes = false;
            long tmpSize = 0;

            if (pTotalSize >= 0)
            {
                // Check each group if the matching mmi data location is the hard drive
                if (groups != null)
                {
                    for (int i = 0; i < groups.Count; i++)
                    {
                        tmpSize += groups[i].GetBytesOnDiskForLocation(MMIDataLocation.Hdd);

                    } // for
                }

                tmpRes = tmpSize > pTotalSize;
            }

            return tmpRes;
        }

        /// <summary>
        /// Same rule as IsFlashOverloaded, applied to the UsbStick location.
        /// </summary>
        public bool IsUsbOverloaded(long pTotalSize)
        {
            bool tmpRes = false;
            long tmpSize = 0;

            if (pTotalSize >= 0)
            {
                // Check each group if the matching mmi data location is the usb stick
                if (groups != null)
                {
                    for (int i = 0; i < groups.Count; i++)
                    {
                        tmpSize += groups[i].GetBytesOnDiskForLocation(MMIDataLocation.UsbStick);

                    } // for
                }

                tmpRes = tmpSize > pTotalSize;
            }

            return tmpRes;
        }

        #endregion

        #region GetFreeSize

        public long GetFreeSizeFlash(long pTotal)
        {
            // Subtracts every group's flash usage from pTotal without clamping, so overuse shows
            // as a negative result. Example: a total of 500 with groups using 300 and 400 returns
            // -200. Unlike IsFlashOverloaded it accepts a negative total as is, and a null group
            // list returns pTotal unchanged.
            long tmpFree = pTotal;

            if (groups != null)
            {
                for (int i = 0; i < groups.Count; i++)
                {
                    tmpFree -= groups[i].GetBytesOnDiskForLocation(MMIDataLocation.FlashMemory);
                }
            }

            return tmpFree;
        }


        /// <summary>
        /// Same subtraction as GetFreeSizeFlash for the SDCard location; the result can be
        /// negative.
        /// </summary>
        public long GetFreeSizeSD(long pTotal)
        {
            long tmpFree = pTotal;

            if (groups != null)
            {
                for (int i = 0; i < groups.Count; i++)
                {
                    tmpFree -= groups[i].GetBytesOnDiskForLocation(MMIDataLocation.SDCard);
                }
            }

            return tmpFree;
        }

        /// <summary>
        /// Same subtraction as GetFreeSizeFlash for the Hdd location.
        /// </summary>
        public long GetFreeSizeHdd(long pTotal)
        {
            long tmpFree = pTotal;

            if (groups != null)
            {
                for (int i = 0; i < groups.Count; i++)
                {
                    tmpFree -= groups[i].GetBytesOnDiskForLocation(MMIDataLocation.Hdd);
                }
            }

            return tmpFree;
        }

        /// <summary>
        /// Same subtraction as GetFreeSizeFlash for the UsbStick location.
        /// </summary>
        public long GetFreeSizeUsb(long pTotal)
        {
            long tmpFree = pTotal;

            if (groups != null)
            {
                for (int i = 0; i < groups.Count; i++)
                {
                    tmpFree -= groups[i].GetBytesOnDiskForLocation(MMIDataLocation.UsbStick);
                }
            }

            return tmpFree;
        }

        #endregion

        #region SetGroupEdited

        /// <summary>
        /// This method get an edited XML file name and set the relative group as edited
        /// </summary>
        /// <param name="pFileName"></param>
        /// <returns></returns>
        public RetCodes SetGroupEdited(string pFileName, bool pStateToSet)
        {
            // Convenience form that discards the module lists and the detected XML kind returned
            // by the full overload.
            List<MMIModuleSubtype> tmpListPPModuleSubTypes;
            List<int> tmpListPPSubModuleCounters;
            MMIXmlFile tmpEditedXml;

            return SetGroupEdited(pFileName, pStateToSet, out tmpListPPModuleSubTypes, out tmpListPPSubModuleCounters, out tmpEditedXml);
        }

        public RetCodes SetGroupEdited(string pFileName, bool pStateToSet, out List<MMIModuleSubtype> pModuleSubTypes, out List<int> pModuleCounters, out MMIXmlFile pEditedXml)
        {
            // Marks every file whose original or current full Windows name equals pFileName as
            // edited or not edited through SetFileEdited. It then separately classifies the name
            // as a known XML file for pEditedXml. Marking a file edited calls SetSaved with the
            // inverse state, so editing makes the file unsaved, unsent and selected.
            RetCodes tmpRet = RetCodes.Ok;
            // The outs are created first, so callers get empty lists and MMIXmlFile.None when
            // nothing matches.
            pModuleSubTypes = new List<MMIModuleSubtype>();
            pModuleCounters = new List<int>();
            pEditedXml      = MMIXmlFile.None;

            try
            {
                if (groups != null)
                {
                    for (int i = 0; i < groups.Count; i++)
                    {
                        if (groups[i].Files != null)
                        {
                            for (int j = 0; j < groups[i].Files.Count; j++)
                            {
                                // Check if the edited XML file is a file already added to the groups
                                if (groups[i].Files[j].FullName_Win_Original == pFileName ||
                                    groups[i].Files[j].FullName_Win_Current == pFileName)
                                {
                                    // Each match overwrites tmpRet and the module lists. With
                                    // several matching files, possibly in different groups, the
                                    // returned values are those of the last match in list order.
                                    tmpRet = SetFileEdited(i, j, pStateToSet, out pModuleSubTypes, out pModuleCounters);
                                }
                            }
                        }
                    }
                }

                // get file edited
                if (pFileName.ToUpper().EndsWith(".XML"))
                {
                    // The extension test ignores case, but this switch compares the whole argument
                    // with bare file names and is case-sensitive. A value that carries a folder or
                    // differs in case therefore leaves pEditedXml at None. Both StateMachine names
                    // map to one kind, as do both Messages names.
                    switch (pFileName)
                    {
                        case "StateMachine.xml":
                        case "StateMachine00.xml":
                            {
                                pEditedXml = MMIXmlFile.StateMachine;
                                break;
                            }
                        case "Global.xml":
                            {
                                pEditedXml = MMIXmlFile.Globals;
                                break;
                            }
                        case "MessagesTS.xml":
                        case "MessagesVM.xml":
                            {
                                pEditedXml = MMIXmlFile.Messages;
                                break;
                            }
                        case "KeySelectionList.xml":
                            {
                                pEditedXml = MMIXmlFile.KeyselectionLists;
                                break;
                            }
                        case "Selections.xml":
                            {
                                pEditedXml = MMIXmlFile.Selections;
                                break;
                            }
                        case "Playlists.xml":
                            {
                                pEditedXml = MMIXmlFile.Playlists;
                                break;
                            }
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                tmpRet = GigaTouchGlobal.WriteException(ex);
            }

            return tmpRet;
        }
        /// <summary>
        ///     This method get an edited XML file type and set the relative group as edited
        /// </summary>
        /// <returns></returns>
        public RetCodes SetGroupEdited(PackageContentType pEditedFile, GigaTouch.Editors.editorPlaylists.PlaylistType pPlaylistType, bool pStateToSet, out List<MMIModuleSubtype> pModuleSubTypes, out List<int> pModuleCounters, out MMIXmlFile pEditedXml)
        {
            // Turns an editor content type, and for playlists the playlist type, into a review
            // group type. For content stored in an XML file it also sets the matching MMIXmlFile.
            // It then marks that whole group through the type-based overload. Several content
            // types share one group; for example GlobalVariable_Selection, KeySelectionList and
            // SelectionDefinition all mark SelectionSettings.
            RetCodes tmpRet = RetCodes.Ok;
            ReviewManager.ReviewGroupType tmpGroupType = ReviewManager.ReviewGroupType.Unknown;
            pModuleSubTypes = new List<MMIModuleSubtype>();
            pModuleCounters = new List<int>();
            pEditedXml = MMIXmlFile.None;

            try
            {
                // Content types not listed leave tmpGroupType at Unknown. Unless some group has
                // type Unknown, the lookup then gives -1, the index overload's bounds check skips
                // it, and Ok comes back with empty lists.
                switch (pEditedFile)
                {
                    case PackageContentType.AnimationFile:
                        {
                            tmpGroupType = ReviewManager.ReviewGroupType.Animations;
                            break;
                        }
                    // Global variable enum
                    case PackageContentType.GlobalVariable:
                        {
                            pEditedXml = MMIXmlFile.Globals;

                            tmpGroupType = ReviewManager.ReviewGroupType.MMIInfo;
                            break;
                        }
                    case PackageContentType.StateMachine:
                        {
                            pEditedXml = MMIXmlFile.StateMachine;

                            tmpGroupType = ReviewManager.ReviewGroupType.MMIInfo;
                            break;
                        }
                    case PackageContentType.GlobalVariable_BrandCategoriesBatteryPromo:
                        {
                            pEditedXml = MMIXmlFile.Globals;

                            tmpGroupType = ReviewManager.ReviewGroupType.BrandCategoriesBatteryPromo;
                            break;
                        }
                    case PackageContentType.GlobalVariable_Font:
                        {
                            pEditedXml = MMIXmlFile.Globals;

                            tmpGroupType = ReviewManager.ReviewGroupType.Fonts;
                            break;
                        }
                    case PackageContentType.StateMachine_Font:
                        {
                            pEditedXml = MMIXmlFile.StateMachine;

                            tmpGroupType = ReviewManager.ReviewGroupType.Fonts;
                            break;
                        }
                    case PackageContentType.StateMachine_Language:
                        {
                            pEditedXml = MMIXmlFile.StateMachine;

                            tmpGroupType = ReviewManager.ReviewGroupType.LanguageButtonSettings;
                            break;
                        }
                    case PackageContentType.GlobalVariable_Playlist:
                        {
                            pEditedXml = MMIXmlFile.Globals;

                            // Playlist types other than the four listed leave the group type at
                            // Unknown, which ends as a no-op as with unlisted content types.
                            switch (pPlaylistType)
                            {
                                case GigaTouch.Editors.editorPlaylists.PlaylistType.Direct:
                                    {
                                        tmpGroupType = ReviewManager.ReviewGroupType.PlaylistDirect;
                                        break;
                                    }
                                case GigaTouch.Editors.editorPlaylists.PlaylistType.Disabled:
                                    {
                                        tmpGroupType = ReviewManager.ReviewGroupType.PlaylistDisabled;
                                        break;
                                    }
                                case GigaTouch.Editors.editorPlaylists.PlaylistType.Rotation:
                                    {
                                        tmpGroupType = ReviewManager.ReviewGroupType.PlaylistRotation;
                                        break;
                                    }
                                case GigaTouch.Editors.editorPlaylists.PlaylistType.Standby:
                                    {
                                        tmpGroupType = ReviewManager.ReviewGroupType.PlaylistStandby;
                                        break;
                                    }
                            }
                            break;
                        }
                    // Playlist files map to the same four playlist groups as the settings variants
                    // but name no XML file, so pEditedXml stays None.
                    case PackageContentType.PlaylistFile:
                        {
                            switch (pPlaylistType)
                            {
                                case GigaTouch.Editors.editorPlaylists.PlaylistType.Direct:
                                    {
                                        tmpGroupType = ReviewManager.ReviewGroupType.PlaylistDirect;
                                        break;
                                    }
                                case GigaTouch.Editors.editorPlaylists.PlaylistType.Disabled:
                                    {
                                        tmpGroupType = ReviewManager.ReviewGroupType.PlaylistDisabled;
                                        break;
                                    }
                                case GigaTouch.Editors.editorPlaylists.PlaylistType.Rotation:
                                    {
                                        tmpGroupType = ReviewManager.ReviewGroupType.PlaylistRotation;
                                        break;
                                    }
                                case GigaTouch.Editors.editorPlaylists.PlaylistType.Standby:
                                    {
                                        tmpGroupType = ReviewManager.ReviewGroupType.PlaylistStandby;
                                        break;
                                    }
                            }
                            break;
                        }
                    case PackageContentType.PlaylistSetting:
                        {
                            pEditedXml = MMIXmlFile.Playlists;

                            switch (pPlaylistType)
                            {
                                case GigaTouch.Editors.editorPlaylists.PlaylistType.Direct:
                                    {
                                        tmpGroupType = ReviewManager.ReviewGroupType.PlaylistDirect;
                                        break;
                                    }
                                case GigaTouch.Editors.editorPlaylists.PlaylistType.Disabled:
                                    {
                                        tmpGroupType = ReviewManager.ReviewGroupType.PlaylistDisabled;
                                        break;
                                    }
                                case GigaTouch.Editors.editorPlaylists.PlaylistType.Rotation:
                                    {
                                        tmpGroupType = ReviewManager.ReviewGroupType.PlaylistRotation;
                                        break;
                                    }
                                case GigaTouch.Editors.editorPlaylists.PlaylistType.Standby:
                                    {
                                        tmpGroupType = ReviewManager.ReviewGroupType.PlaylistStandby;
                                        break;
                                    }
                            }
                            break;
                        }
                    case PackageContentType.GlobalVariable_Selection:
                        {
                            pEditedXml = MMIXmlFile.Globals;

                            tmpGroupType = ReviewManager.ReviewGroupType.SelectionSettings;
                            break;
                        }
                    case PackageContentType.GlobalVariable_Rss:
                        {
                            pEditedXml = MMIXmlFile.Globals;

                            tmpGroupType = ReviewManager.ReviewGroupType.Rss;
                            break;
                        }
                    case PackageContentType.KeySelectionList:
                        {
                            pEditedXml = MMIXmlFile.KeyselectionLists;

                            tmpGroupType = ReviewManager.ReviewGroupType.SelectionSettings;
                            break;
                        }
                    case PackageContentType.SelectionDefinition:
                        {
                            pEditedXml = MMIXmlFile.Selections;

                            tmpGroupType = ReviewManager.ReviewGroupType.SelectionSettings;
                            break;
                        }
                    // Message XML file enum
                    case PackageContentType.Message:
                        {
                            pEditedXml = MMIXmlFile.Messages;

                            tmpGroupType = ReviewManager.ReviewGroupType.Messages;
                            break;
                        }
                    // Media file enum
                    case PackageContentType.PictureFile:
                        {
                            tmpGroupType = ReviewManager.ReviewGroupType.Pictures;
                            break;
                        }
                    case PackageContentType.SelectionPictureFile:
                        {
                            tmpGroupType = ReviewManager.ReviewGroupType.SelectionPictures;
                            break;
                        }
                    case PackageContentType.StartupPictureFile:
                        {
                            tmpGroupType = ReviewManager.ReviewGroupType.StartupPictures;
                            break;
                        }
                    // Register database
                    case PackageContentType.ProductSettings:
                        {
                            tmpGroupType = ReviewManager.ReviewGroupType.ProductSettings;
                            break;
                        }
                    case PackageContentType.ProductSelectionPicture:
                        {
                            tmpGroupType = ReviewManager.ReviewGroupType.ProductSelectionPictures;
                            break;
                        }
                    case PackageContentType.ProductInfoPicture:
                        {
                            tmpGroupType = ReviewManager.ReviewGroupType.ProductInfoPictures;
                            break;
                        }

                    // Category database
                    case PackageContentType.CategorySettings:
                        {
                            tmpGroupType = ReviewManager.ReviewGroupType.CategorySettings;
                            break;
                        }
                    case PackageContentType.CategoryPicture:
                        {
                            tmpGroupType = ReviewManager.ReviewGroupType.CategoryPictures;
                            break;
                        }

                    // Promotion database
                    case PackageContentType.PromotionSettings:
                        {
                            tmpGroupType = ReviewManager.ReviewGroupType.PromotionSettings;
                            break;
                        }
                    case PackageContentType.PromotionPicture:
                        {
                            tmpGroupType = ReviewManager.ReviewGroupType.PromotionPictures;
                            break;
                        }
                    // Planograms
                    case PackageContentType.Planograms:
                        {
                            tmpGroupType = ReviewManager.ReviewGroupType.Planograms;
                            break;
                        }
                }
                
                // The overloads called here catch their own exceptions and return a code, so this
                // outer catch sees only failures raised before this call.
                tmpRet = SetGroupEdited(tmpGroupType, pStateToSet, out pModuleSubTypes, out pModuleCounters);
 
            }
            catch (Exception ex)
            {
                tmpRet = GigaTouchGlobal.WriteException(ex);
            }

            return tmpRet;
        }

        /// <summary>
        /// This method sets the group type as edited (all of the content inside)
        /// </summary>
        /// <param name="pGroupType"></param>
        /// <returns></returns>
        public RetCodes SetGroupEdited(ReviewManager.ReviewGroupType pGroupType, bool pStateToSet)
        {
            List<MMIModuleSubtype> tmpListPPModuleSubTypes;
            List<int> tmpListPPSubModuleCounters;

            // Convenience form that discards the module lists returned by the private overload.
            return SetGroupEdited(pGroupType, pStateToSet, out tmpListPPModuleSubTypes, out tmpListPPSubModuleCounters);
        }

        private RetCodes SetGroupEdited(ReviewManager.ReviewGroupType pGroupType, bool pStateToSet, out List<MMIModuleSubtype> pModuleSubTypes, out List<int> pModuleCounters)
        {
            // Looks up the type and, when the lookup code is Ok, passes the index (possibly -1) to
            // the index overload, which rejects out-of-range values. On a non-Ok lookup code, the
            // outs remain the fresh empty lists.
            RetCodes tmpRet = RetCodes.Ok;
            int tmpIndex = -1;
            pModuleSubTypes = new List<MMIModuleSubtype>();
            pModuleCounters = new List<int>();

            try
            {
                tmpRet = GetGroupIndex(pGroupType, out tmpIndex);
                if (tmpRet == RetCodes.Ok)
                    tmpRet = SetGroupEdited(tmpIndex, pStateToSet, out pModuleSubTypes, out pModuleCounters);

            }
            catch (Exception ex)
            {
                tmpRet = GigaTouchGlobal.WriteException(ex);
            }

            return tmpRet;
        }

        /// <summary>
        ///     This method set the group designate by index as edited (all of the content inside)
        /// </summary>
        /// <param name="pGroupIndex"></param>
        /// <returns></returns>
        private RetCodes SetGroupEdited(int pGroupIndex, bool pStateToSet, out List<MMIModuleSubtype> pModuleSubTypes, out List<int> pModuleCounters)
        {
            // Checks the index against the list bounds, then marks the group unsaved when
            // pStateToSet is true, or saved when it is false, through SetSaved(bool, int). The
            // code returned by SetSaved is not passed on, so this method can return Ok even when
            // SetSaved logged an error.
            RetCodes tmpRet = RetCodes.Ok;
            pModuleSubTypes = new List<MMIModuleSubtype>();
            pModuleCounters = new List<int>();

            try
            {
                if (groups != null && pGroupIndex >= 0 && groups.Count > pGroupIndex)
                {
                    SetSaved(!pStateToSet, pGroupIndex);

                    // Set the module info to notify we are sending a related module
                    pModuleSubTypes = groups[pGroupIndex].ModuleSubTypes;
                    // Hands back the group's ModuleSubTypes and ModuleCounters values. They are
                    // filled only when the index passed the check; otherwise the empty lists
                    // created above are returned.
                    pModuleCounters = groups[pGroupIndex].ModuleCounters;
                }
            }
            catch (Exception ex)
            {
                tmpRet = GigaTouchGlobal.WriteException(ex);
            }

            return tmpRet;
        }

        /// <summary>
        ///     This method set the file designatede by index as edited (all of the content inside)
        /// </summary>
        /// <param name="pGroupIndex"></param>
        /// <param name="pFileIndex"></param>
        /// <returns></returns>
        private RetCodes SetFileEdited(int pGroupIndex, int pFileIndex, bool pStateToSet, out List<MMIModuleSubtype> pModuleSubTypes, out List<int> pModuleCounters)
        {
            // File-level counterpart of the group version. It checks the list, the group's file
            // list and the upper bound of both indexes, calls SetSaved(bool, int, int) with the
            // inverse state, and returns the group's module lists. As with the group version, the
            // SetSaved code is not passed on.
            RetCodes tmpRet = RetCodes.Ok;
            pModuleSubTypes = new List<MMIModuleSubtype>();
            pModuleCounters = new List<int>();

            try
            {
                if (groups != null &&
                    groups.Count > pGroupIndex &&
                    groups[pGroupIndex].Files != null &&
                    groups[pGroupIndex].Files.Count > pFileIndex)
                {
                    SetSaved(!pStateToSet, pGroupIndex, pFileIndex);

                    // Set the module info to notify we are sending a related module
                    pModuleSubTypes = groups[pGroupIndex].ModuleSubTypes;
                    pModuleCounters = groups[pGroupIndex].ModuleCounters;
                }
            }
            catch (Exception ex)
            {
                tmpRet = GigaTouchGlobal.WriteException(ex);
            }

            return tmpRet;
        }

        #endregion
        /// <summary>
        /// Checks if anythnig is packed and we need to commit back the database
        /// </summary>
        /// <returns></returns>
        internal bool AtLeastADatabaseFileIsSelected()
        {
            // Scans only groups that IsDatabaseGroup accepts and stops at the first file with
            // Selected true. A null group list, or database groups without files, gives false.
            bool result = false;

            if (groups != null)
            {
                for (int i = 0; i < groups.Count; i++)
                {
                    if (IsDatabaseGroup(groups[i].Type))
                    {
                        if (groups[i].Files != null)
                        {
                            for (int j = 0; j < groups[i].Files.Count; j++)
                            {
                                if (groups[i].Files[j].Selected == true)
                                {
                                    result = true;
                                    break;
                                }
                            }
                        }
                    }
                    // The inner break leaves only the file loop, so this test stops the group loop
                    // once a selected file has been found.
                    if (result == true)
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Check if the group type is a database module
        /// </summary>
        /// <param name="pReviewGroupType"></param>
        /// <returns></returns>
        public bool IsDatabaseGroup(ReviewManager.ReviewGroupType pReviewGroupType)
        {
            // Nine group types count as database: the product, category and promotion picture and
            // settings types, plus DatabaseInfo and Planograms. The picture types among them are
            // also media in IsMediaGroup, so those groups count for both the database and the
            // media checks.
            bool result = false;

            switch (pReviewGroupType)
            {
                case ReviewManager.ReviewGroupType.ProductInfoPictures: { result = true; break; }
                case ReviewManager.ReviewGroupType.ProductSelectionPictures: { result = true; break; }
                case ReviewManager.ReviewGroupType.ProductSettings: { result = true; break; }
                case ReviewManager.ReviewGroupType.CategoryPictures: { result = true; break; }
                case ReviewManager.ReviewGroupType.CategorySettings: { result = true; break; }
                case ReviewManager.ReviewGroupType.PromotionPictures: { result = true; break; }
                case ReviewManager.ReviewGroupType.PromotionSettings: { result = true; break; }
                case ReviewManager.ReviewGroupType.DatabaseInfo: { result = true; break; }
                case ReviewManager.ReviewGroupType.Planograms: { result = true; break; }
            }

            return result;
        }

        /// <summary>
        /// Check if the group type is a media module
        /// </summary>
        /// <param name="pReviewGroupType"></param>
        /// <returns></returns>
        public bool IsMediaGroup(ReviewManager.ReviewGroupType pReviewGroupType)
        {
            // Twelve types count as media: Pictures, SelectionPictures, StartupPictures,
            // Animations, the four playlist types and the four product, category and promotion
            // picture types. Every other type, including Unknown, is non-media and so falls under
            // AtLeastANonMediaModuleEdited.
            bool result = false;

            switch (pReviewGroupType)
            {
                case ReviewManager.ReviewGroupType.Pictures: { result = true; break; }
                case ReviewManager.ReviewGroupType.SelectionPictures: { result = true; break; }
                case ReviewManager.ReviewGroupType.StartupPictures: { result = true; break; }
                case ReviewManager.ReviewGroupType.Animations: { result = true; break; }
                case ReviewManager.ReviewGroupType.PlaylistStandby: { result = true; break; }
                case ReviewManager.ReviewGroupType.PlaylistDisabled: { result = true; break; }
                case ReviewManager.ReviewGroupType.PlaylistRotation: { result = true; break; }
                case ReviewManager.ReviewGroupType.PlaylistDirect: { result = true; break; }
                case ReviewManager.ReviewGroupType.ProductInfoPictures: { result = true; break; }
                case ReviewManager.ReviewGroupType.ProductSelectionPictures: { result = true; break; }
                case ReviewManager.ReviewGroupType.CategoryPictures: { result = true; break; }
                case ReviewManager.ReviewGroupType.PromotionPictures: { result = true; break; }
            }

            return result;
        }

        internal RetCodes Move(string fullRepositoryPath, string fullUnpackedPath)
        {
            // Rebases the two base folders and every stored original and edited Windows path onto
            // new repository and unpacked roots through SystemUtil.ReplaceRootPath, trimming
            // trailing backslashes from each result. Null groups and null file lists are skipped,
            // and empty paths stay empty. An exception stops the remaining rewrites and returns
            // the WriteException code, while rewrites already made stay in place.
            RetCodes ret = RetCodes.Ok;
            try
            {
                // Move of the install paths
                string tmp1 = SystemUtil.GetFolderName(path_RepositoryBase);
                string tmp2 = SystemUtil.GetFolderName(fullRepositoryPath);

                // The repository base always moves to the repository root and the temp base to the
                // unpacked root. Only the file paths below need a test to choose their root.
                path_RepositoryBase = SystemUtil.ReplaceRootPath(path_RepositoryBase, fullRepositoryPath).TrimEnd(new char[] { '\\' });
                path_TempBase = SystemUtil.ReplaceRootPath(path_TempBase, fullUnpackedPath).TrimEnd(new char[] { '\\' });

                if (groups != null)
                {
                    for (int i = 0; i < groups.Count; i++)
                    {
                        if (groups[i] != null)
                        {
                            if (groups[i].Files != null)
                            {
                                for (int j = 0; j < groups[i].Files.Count; j++)
                                {
                                    if (groups[i].Files[j].Path_Win_Original != "")
                                    {
                                        // A file path is assigned to a root by an ordinal
                                        // comparison of its first 20 characters with
                                        // fullRepositoryPath: equal means the repository root,
                                        // anything else the unpacked root. The edited path is
                                        // tested on its own below, so a file's original and edited
                                        // paths can end up under different roots.
                                        if (string.Compare(groups[i].Files[j].Path_Win_Original, 0, fullRepositoryPath, 0, 20, StringComparison.Ordinal) == 0)
                                        {
                                            groups[i].Files[j].Path_Win_Original = SystemUtil.ReplaceRootPath(groups[i].Files[j].Path_Win_Original, fullRepositoryPath).TrimEnd(new char[] { '\\' });
                                        }
                                        else
                                        {
                                            groups[i].Files[j].Path_Win_Original = SystemUtil.ReplaceRootPath(groups[i].Files[j].Path_Win_Original, fullUnpackedPath).TrimEnd(new char[] { '\\' });
                                        }
                                    }
                                    if (groups[i].Files[j].Path_Win_Edited != "")
                                    {
                                        if (string.Compare(groups[i].Files[j].Path_Win_Edited, 0, fullRepositoryPath, 0, 20, StringComparison.Ordinal) == 0)
                                        {
                                            groups[i].Files[j].Path_Win_Edited = SystemUtil.ReplaceRootPath(groups[i].Files[j].Path_Win_Edited, fullRepositoryPath).TrimEnd(new char[] { '\\' });
                                        }
                                        else
                                        {
                                            groups[i].Files[j].Path_Win_Edited = SystemUtil.ReplaceRootPath(groups[i].Files[j].Path_Win_Edited, fullUnpackedPath).TrimEnd(new char[] { '\\' });
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }
    }
}
