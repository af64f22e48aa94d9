/*
 * Holds the category list of an XML document and answers lookups, edits and status checks on it.
 * The id settings are serialized as attributes and each entry as a Category element. Lookups go
 * through GetIndex, which searches the list by Id or by CodeGT. GetCategory, SetCategory,
 * RemoveCategory and CreateCategory build on GetIndex and report through GigaTouchGlobal.RetCodes.
 * The lookup and edit methods catch exceptions and pass them to GigaTouchGlobal.WriteException,
 * whose result becomes their return code. Categories whose CodeGT is longer than 6 characters are
 * left out by ValidCategories and ValidCategoryIds, and CreateCategory shortens the codes it
 * builds to fit that limit.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System;
using System.ComponentModel;
using GigaTouch.Package;
using GigaTouch.DatabaseGT;

namespace GigaTouch.XmlConversion
{
    [Serializable]
    public class XmlCommon_Categories
    {
        /// <summary>
        /// Serialized as the SingleInfoIdSpan attribute and defaults to 500; no constructor here
        /// sets it, the copy constructor included.
        /// </summary>
        private int singleInfoIdSpan = 500;

        [XmlAttribute("SingleInfoIdSpan")]
        public int SingleInfoIdSpan
        {
            get { return singleInfoIdSpan; }
            set { singleInfoIdSpan = value; }
        }

        /// <summary>
        /// Exclusive upper bound of the Ids FreeId hands out; defaults to 200 and is carried over
        /// by the copy constructor.
        /// </summary>
        private int maxCount = 200;
        [XmlAttribute("MaxCount")]
        public int MaxCount
        {
            get { return maxCount; }
            set { maxCount = value; }
        }

        /// <summary>
        /// Offset added to a category Id to get its name text id in GetWorstStatus; stays -1 unless
        /// a constructor or the NamesFirstId attribute sets it.
        /// </summary>
        private int namesFirstId = -1;
        [XmlAttribute("NamesFirstId")]
        public int NamesFirstId
        {
            get { return namesFirstId; }
            set { namesFirstId = value; }
        }
        
        /// <summary>
        /// Stored, serialized and copied alongside NamesFirstId; stays -1 unless set.
        /// </summary>
        private int picturesFirstId = -1;
        [XmlAttribute("PicturesFirstId")]
        public int PicturesFirstId
        {
            get { return picturesFirstId; }
            set { picturesFirstId = value; }
        }

        /// <summary>
        /// Serialized through ReadOnlyString as the GTReadOnly attribute, while ReadOnly gives code
        /// the plain bool.
        /// </summary>
        private bool readOnly;
        [XmlAttribute("GTReadOnly")]
        [DefaultValue("false")]
        public string ReadOnlyString
        {
            // Written as "True" or "False", the capitalized form that bool.ToString gives.
            get { return readOnly.ToString(); }
            // Any casing of "true" sets the flag and every other text clears it; for example
            // "TRUE" gives true and "yes" gives false.
            set { readOnly = (value.ToUpper() == "true".ToUpper()); }
        }
        [XmlIgnore]
        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; }
        }

        /// <summary>
        /// Held by reference: the constructors store the list they are given, so anyone holding
        /// that same list sees each change made here.
        /// </summary>
        List<XmlCommon_Category> categories;

        [XmlElement("Category")]
        public List<XmlCommon_Category> Categories
        {
            get { return categories; }
            set { categories = value; }
        }

        /// <summary>
        /// Returns the smallest Id from 0 to MaxCount - 1 that no category uses, or -1 when all of
        /// them are taken. For example, with MaxCount 200 and categories with Ids 0, 1 and 3, it
        /// returns 2. Ids outside that range do not affect the result.
        /// </summary>
        [XmlIgnore]
        public int FreeId
        {
            get
            {
                int indexToReturn = -1;
                int index = -1;

                //Create a list with every available Id
                List<int> idsList = new List<int>();

                for (int i = 0; i < maxCount; i++)
                {
                    idsList.Add(i);
                }

                //Remove the used Ids
                for (int i = 0; i < categories.Count; i++)
                {
                    // Duplicate Ids do no harm here, because the second search finds nothing left
                    // to remove.
                    index = idsList.FindIndex(id => id == categories[i].Id);
                    if (index != -1)
                    {
                        idsList.RemoveAt(index);
                    }
                }

                //Return the first on the list
                if ((idsList != null) && (idsList.Count > 0))
                {
                    // The list was built in ascending order, so its first remaining entry is the
                    // smallest free Id.
                    indexToReturn = idsList[0];
                }

                return indexToReturn;
            }
        }

        /// <summary>
        /// Looks up the category whose Id is 0, not the first element of the list; null when there
        /// is no such category.
        /// </summary>
        [XmlIgnore]
        public XmlCommon_Category DefaultCategory
        {
            get
            {
                if (categories == null)
                {
                    return null;
                }
                else
                {
                    return GetCategory(0);
                }
            }
        }

        /// <summary>
        /// Returns a new list holding the same category objects, minus those whose CodeGT is longer
        /// than 6 characters; null when categories is null. Removing items from the returned list
        /// leaves categories untouched.
        /// </summary>
        [XmlIgnore]
        public List<XmlCommon_Category> ValidCategories
        {
            get
            {
                List<XmlCommon_Category> validCategories = null;

                if (categories != null)
                {
                    validCategories = new List<XmlCommon_Category>(categories);

                    for (int i = 0; i < validCategories.Count; i++)
                    {
                        if (validCategories[i].CodeGT.Length > 6)
                        {
                            validCategories.RemoveAt(i);
                            // Steps back so that the element moved into slot i by the removal is
                            // checked too.
                            i--;
                        }
                    }
                }

                return validCategories;
            }
        }

        /// <summary>
        /// Uses the same filter as ValidCategories but yields only the Ids, in list order.
        /// </summary>
        [XmlIgnore]
        public List<int> ValidCategoryIds
        {
            get
            {
                List<int> validCategoryIds = null;

                if (categories != null)
                {
                    validCategoryIds = new List<int>();

                    for (int i = 0; i < categories.Count; i++)
                    {
                        if (categories[i].CodeGT.Length <= 6)
                        {
                            validCategoryIds.Add(categories[i].Id);
                        }
                    }
                }

                return validCategoryIds;
            }
        }

        // The constructor of a simple XmlCommon_Categories (no arguments passed)
        public XmlCommon_Categories()
        {
            Init_Categories_Categories(false, null, -1, -1);
        }

        public XmlCommon_Categories(bool pReadOnly)
        {
            Init_Categories_Categories(pReadOnly, null, -1, -1);
        }

        public XmlCommon_Categories(List<XmlCommon_Category> pCategories, int pNamesFirstId, int pPicturesFirstId)
        {
            Init_Categories_Categories(false, pCategories, pNamesFirstId, pPicturesFirstId);
        }

        public XmlCommon_Categories(bool pReadOnly, List<XmlCommon_Category> pCategories, int pNamesFirstId, int pPicturesFirstId)
        {
            Init_Categories_Categories(pReadOnly, pCategories, pNamesFirstId, pPicturesFirstId);
        }

        /// <summary>
        /// Shared body of the constructors; it leaves MaxCount and SingleInfoIdSpan at their
        /// current values. Because it is public, calling it on an existing instance replaces
        /// ReadOnly, the list and both first-id values but keeps MaxCount.
        /// </summary>
        public void Init_Categories_Categories(bool pReadOnly, List<XmlCommon_Category> pCategories, int pNamesFirstId, int pPicturesFirstId)
        {
            readOnly = pReadOnly;

            if (pCategories != null)
            {
                // The caller's list is kept as it is, not copied.
                categories = pCategories;
            }
            else
            {
                categories = new List<XmlCommon_Category>();
            }

            namesFirstId = pNamesFirstId;
            picturesFirstId = pPicturesFirstId;
        }

        // Copy constructor
        public XmlCommon_Categories(XmlCommon_Categories pCopy)
        {
            // A null source gives the same state as the parameterless constructor.
            if (pCopy != null)
            {
                readOnly = pCopy.ReadOnly;
                if (pCopy.Categories != null)
                {
                    // Both instances then share one list, so a category added or removed through
                    // either one shows up in the other.
                    categories = pCopy.Categories;
                }
                else
                {
                    categories = new List<XmlCommon_Category>();
                }
                maxCount = pCopy.MaxCount;
                namesFirstId = pCopy.NamesFirstId;
                picturesFirstId = pCopy.PicturesFirstId;
            }
            else
            {
                Init_Categories_Categories(false, null, -1, -1);
            }

        }

        public override string ToString()
        {
            return ToString(0);
        }

        /// <summary>
        /// Only the category lines are indented, each on its own line at tabLevel + 1; the
        /// "Categories:" header is not indented.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string stringToReturn = "";

            stringToReturn = "Categories:";

            if (categories != null)
            {
                for (int i = 0; i < categories.Count; i++)
                {
                    stringToReturn += Environment.NewLine + categories[i].ToString(tabLevel + 1);
                }
            }

            return stringToReturn;
        }

        /// <summary>
        /// Returns the position of the first category with this Id, or -1 when there is none or the
        /// search throws, as it does when categories is null; the exception is only logged.
        /// </summary>
        public int GetIndex(int pId)
        {
            int index = -1;
            index = -1;

            try
            {
                index = categories.FindIndex(m => m.Id == pId);
            }
            catch (Exception exception)
            {
                GigaTouchGlobal.WriteException(exception);
            }

            return index;
        }

        /// <summary>
        /// Compares CodeGT with ordinal, case-sensitive string equality, so "c1" does not find
        /// "C1".
        /// </summary>
        public int GetIndex(string pCode)
        {
            int index = -1;
            index = -1;

            try
            {
                index = categories.FindIndex(m => m.CodeGT == pCode);
            }
            catch (Exception exception)
            {
                GigaTouchGlobal.WriteException(exception);
            }

            return index;
        }

        /// <summary>
        /// Unlike the plain overloads, this one tells a missing Id (CategoryNotFound) apart from a
        /// failed search (the code WriteException returns); pIndex is -1 in both cases.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetIndex(int pId, out int pIndex)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            pIndex = -1;

            try
            {
                pIndex = categories.FindIndex(m => m.Id == pId);

                if (pIndex == -1)
                {
                    retCode = GigaTouchGlobal.RetCodes.CategoryNotFound;
                }
            }
            catch (Exception exception)
            {
                retCode = GigaTouchGlobal.WriteException(exception);
            }

            return retCode;
        }

        /// <summary>
        /// Same contract as the Id overload, matching on CodeGT instead.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetIndex(string pCode, out int pIndex)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            pIndex = -1;

            try
            {
                pIndex = categories.FindIndex(m => m.CodeGT == pCode);

                if (pIndex == -1)
                {
                    retCode = GigaTouchGlobal.RetCodes.CategoryNotFound;
                }
            }
            catch (Exception exception)
            {
                retCode = GigaTouchGlobal.WriteException(exception);
            }

            return retCode;
        }

        /// <summary>
        /// pCategory is the stored object itself, so changing it changes the list entry directly;
        /// it is null whenever the return code is not Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetCategory(int pId, out XmlCommon_Category pCategory)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            int index = -1;
            pCategory = null;

            try
            {
                retCode = GetIndex(pId, out index);

                if ((retCode == GigaTouchGlobal.RetCodes.Ok) && (index != -1))
                {
                    pCategory = categories[index];
                }
            }
            catch (Exception exception)
            {
                retCode = GigaTouchGlobal.WriteException(exception);
            }

            return retCode;
        }

        /// <summary>
        /// Drops the return code and returns null on any failure.
        /// </summary>
        public XmlCommon_Category GetCategory(int pId)
        {
            XmlCommon_Category tmpCategory = null;
            int index = -1;

            try
            {
                if (GetIndex(pId, out index) == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (index != -1)
                    {
                        tmpCategory = categories[index];
                    }
                }
            }
            catch (Exception exception)
            {
                GigaTouchGlobal.WriteException(exception);
            }

            return tmpCategory;
        }

        public GigaTouchGlobal.RetCodes GetCategory(string pCode, out XmlCommon_Category pCategory)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            int index = -1;
            pCategory = null;

            try
            {
                retCode = GetIndex(pCode, out index);

                if ((retCode == GigaTouchGlobal.RetCodes.Ok) && (index != -1))
                {
                    pCategory = categories[index];
                }
            }
            catch (Exception exception)
            {
                retCode = GigaTouchGlobal.WriteException(exception);
            }

            return retCode;
        }

        /// <summary>
        /// Same as the Id overload but matches on CodeGT.
        /// </summary>
        public XmlCommon_Category GetCategory(string pCode)
        {
            XmlCommon_Category tmpCategory = null;
            int index = -1;

            try
            {
                if (GetIndex(pCode, out index) == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (index != -1)
                    {
                        tmpCategory = categories[index];
                    }
                }
            }
            catch (Exception exception)
            {
                GigaTouchGlobal.WriteException(exception);
            }

            return tmpCategory;
        }

        /// <summary>
        /// Replaces the category that has the same Id as pCategory. When no category has that Id,
        /// nothing is added and the result is CategoryNotFound; a null pCategory also gives
        /// CategoryNotFound.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetCategory(XmlCommon_Category pCategory)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            int index = -1;

            try
            {
                if (pCategory != null)
                {
                    retCode = GetIndex(pCategory.Id, out index);

                    if ((retCode == GigaTouchGlobal.RetCodes.Ok) && (index != -1))
                    {
                        // The list receives a new object built from pCategory, not pCategory
                        // itself, so only that new object gets the edit time, which is local time
                        // rather than UTC.
                        categories[index] = new XmlCommon_Category(pCategory);
                        categories[index].LastEditDateTime = System.DateTime.Now;
                    }
                }
                else
                {
                    retCode = GigaTouchGlobal.RetCodes.CategoryNotFound;
                }
            }
            catch (Exception exception)
            {
                retCode = GigaTouchGlobal.WriteException(exception);
            }

            return retCode;
        }

        /// <summary>
        /// When no category has pId, appends one built from pDefaultCategory with codes derived
        /// from pId and returns its CodeGT in pNewCode. When one already exists, replaces it
        /// instead and leaves pNewCode empty. A null pDefaultCategory ends in the catch, and the
        /// return code then comes from WriteException.
        /// </summary>
        public GigaTouchGlobal.RetCodes CreateCategory(int pId, XmlCommon_Category pDefaultCategory, out string pNewCode)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
 
            int index = -1;
            string reCodeGT = "";
            string reCodeVM = "";
            string reCodeSSD = "";
            int i = 0;
            pNewCode = "";

            try
            {
                retCode = GetIndex(pId, out index);

                // A failed search is handled like a missing Id, so both lead to creation.
                if ((retCode != GigaTouchGlobal.RetCodes.Ok) || (index == -1))
                {
                    //Create a new category from the DefaultCategory
                    do
                    {
                        // Every occurrence of the default category's Id in its codes becomes pId +
                        // i. For example, default Id 0, code "C0" and pId 12 give "C12". A CodeGT
                        // without the Id gets pId + i appended from the second pass on.
                        reCodeGT = pDefaultCategory.CodeGT.Replace(pDefaultCategory.Id.ToString(), (pId + i).ToString());
                        if (i > 0 && !pDefaultCategory.CodeGT.Contains(pDefaultCategory.Id.ToString()))
                            reCodeGT += (pId + i).ToString();
                        reCodeVM = pDefaultCategory.CodeVM.Replace(pDefaultCategory.Id.ToString(), (pId + i).ToString());
                        reCodeSSD = pDefaultCategory.CodeNW.Replace(pDefaultCategory.Id.ToString(), (pId + i).ToString());

                        // A code over 6 characters is cut back to 6 while keeping the number pId +
                        // i, whose length is n here. When the number does not lead the code, the
                        // first 6 - n characters are kept and the number is appended; for example,
                        // "CATEG12" with number 12 becomes "CATE" + "12" = "CATE12".
                        if (reCodeGT.Length > 6)
                        {
                            if (reCodeGT.StartsWith((pId + i).ToString()))
                            {
                                reCodeGT = (pId + i).ToString() + reCodeGT.Substring(0, 6 - (pId + i).ToString().Length);
                            }
                            else
                            {
                                reCodeGT = reCodeGT.Substring(0, 6 - (pId + i).ToString().Length) + (pId + i).ToString();
                            }
                        }

                        // The VM code and then the NW-based code get the same shortening, each
                        // independently of CodeGT.
                        if (reCodeVM.Length > 6)
                        {
                            if (reCodeVM.StartsWith((pId + i).ToString()))
                            {
                                reCodeVM = (pId + i).ToString() + reCodeVM.Substring(0, 6 - (pId + i).ToString().Length);
                            }
                            else
                            {
                                reCodeVM = reCodeVM.Substring(0, 6 - (pId + i).ToString().Length) + (pId + i).ToString();
                            }
                        }

                        if (reCodeSSD.Length > 6)
                        {
                            if (reCodeSSD.StartsWith((pId + i).ToString()))
                            {
                                reCodeSSD = (pId + i).ToString() + reCodeSSD.Substring(0, 6 - (pId + i).ToString().Length);
                            }
                            else
                            {
                                reCodeSSD = reCodeSSD.Substring(0, 6 - (pId + i).ToString().Length) + (pId + i).ToString();
                            }
                        }

                        // Each pass tries the next number. The loop stops at the first CodeGT that
                        // no existing category uses; CodeVM and CodeNW are not checked for
                        // clashes.
                        i++;
                    } while (GetCategory(reCodeGT) != null);
 
                    // The new category keeps Id pId even when its codes carry pId + i from a later
                    // pass. For example, with default code "C0" and "C12" already taken, pId 12
                    // yields "C13" but Id 12. The category is appended at the end, so Id order
                    // holds only after Sort.
                    categories.Add(new XmlCommon_Category(pId, reCodeVM, reCodeGT, reCodeSSD, pDefaultCategory));
                    // Created categories are editable whatever the default category's ReadOnly
                    // value.
                    categories[categories.Count - 1].ReadOnly = false;
                    pNewCode = categories[categories.Count - 1].CodeGT;
                    retCode = GigaTouchGlobal.RetCodes.Ok;
                }
                else
                {
                    //Reset the existing category with this id and hide it
                    categories[index] = new XmlCommon_Category(pId);
                    // On this path retCode is still Ok from GetIndex and pNewCode stays empty.
                    categories[index].Visible = false;

                }
            }
            catch (Exception exception)
            {
                retCode = GigaTouchGlobal.WriteException(exception);
            }

            return retCode;
        }

        /// <summary>
        /// Removes only the first category with this Id; a missing Id returns CategoryNotFound and
        /// changes nothing.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemoveCategory(int pId)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            int index = -1;

            try
            {
                retCode = GetIndex(pId, out index);

                if ((retCode == GigaTouchGlobal.RetCodes.Ok) && (index != -1))
                {
                    categories.RemoveAt(index);
                }
            }
            catch (Exception exception)
            {
                retCode = GigaTouchGlobal.WriteException(exception);
            }

            return retCode;
        }

        public GigaTouchGlobal.RetCodes Sort()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // Sorts by ascending Id. List.Sort is not stable, so categories that share an Id
                // may end up in either order.
                categories.Sort((a, b) => a.Id < b.Id ? -1 : a.Id == b.Id ? 0 : 1);
            }
            catch (Exception exception)
            {
                retCode = GigaTouchGlobal.WriteException(exception);
            }

            return retCode;
        }

        /// <summary>
        /// Returns Available for a null or empty list. Otherwise each category's own status is
        /// mapped to Inactive, Warning or Error by the enum range it falls in. The mapped value
        /// replaces the running result only when the raw status compares greater than that result.
        /// Raw statuses that fall in none of the three ranges leave the result unchanged.
        /// </summary>
        public GigaTouchGlobal.DatabaseElementStatus GetWorstStatus(Database pDatabase, DatabaseGTData pDatabaseGT, bool pIsDatabaseGT)
        {
            GigaTouchGlobal.DatabaseElementStatus finalStatus = GigaTouchGlobal.DatabaseElementStatus.Available;
            GigaTouchGlobal.DatabaseElementStatus status = GigaTouchGlobal.DatabaseElementStatus.Available;

            if (categories != null)
            {
                //Compare every category status until finding the worst status
                for (int i = 0; i < categories.Count; i++)
                {
                    if (pIsDatabaseGT == true)
                    {
                        // The name text is looked up at Id + NamesFirstId, for example text 1003
                        // for Id 3 when NamesFirstId is 1000. Uniqueness is that of the category's
                        // CodeGT in this list. The database that pIsDatabaseGT selects must be
                        // non-null.
                        status = categories[i].GetStatus(pDatabaseGT.Products, pIsDatabaseGT, (CategoryCodeIsUnique(categories[i].CodeGT)), pDatabaseGT.GetText(categories[i].Id + namesFirstId));
                    }
                    else
                    {
                        status = categories[i].GetStatus(pDatabase.Products, pIsDatabaseGT, (CategoryCodeIsUnique(categories[i].CodeGT)), pDatabase.GetText(categories[i].Id + namesFirstId));
                    }

                    if (status > finalStatus)
                    {
                        if (((int)GigaTouchGlobal.DatabaseElementStatus.UsedId < (int)status) && ((int)status <= (int)GigaTouchGlobal.DatabaseElementStatus.InactiveFromId))
                        {
                            finalStatus = GigaTouchGlobal.DatabaseElementStatus.Inactive;
                        }

                        if (((int)GigaTouchGlobal.DatabaseElementStatus.InactiveFromId < (int)status) && ((int)status <= (int)GigaTouchGlobal.DatabaseElementStatus.MissingParentId))
                        {
                            finalStatus = GigaTouchGlobal.DatabaseElementStatus.Warning;
                        }

                        if (((int)GigaTouchGlobal.DatabaseElementStatus.MissingParentId < (int)status) && ((int)status <= (int)GigaTouchGlobal.DatabaseElementStatus.IdNotFound))
                        {
                            finalStatus = GigaTouchGlobal.DatabaseElementStatus.Error;
                        }
                    }
                }
            }

            return finalStatus;
        }

        /// <summary>
        /// True only when exactly one category has this CodeGT, so an unused code gives false just
        /// like a shared one. GetWorstStatus passes codes taken from the list itself, where the
        /// count is at least 1.
        /// </summary>
        public bool CategoryCodeIsUnique(string pCode)
        {
            List<XmlCommon_Category> countList = null;

            bool isUnique = true;

            countList = categories.FindAll(cat => cat.CodeGT == pCode);

            if (countList != null)
            {
                isUnique = (countList.Count == 1);
            }

            return isUnique;
        }
    }
}
