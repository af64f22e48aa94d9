/*
 * Holds the product list, serialized as Product elements, together with the first-id attributes of
 * the related text and picture ranges. Lookups by id or code go through the two GetIndex
 * overloads, and the get, set, create and remove methods build on them, reporting through
 * RetCodes. Exceptions inside these methods are caught and turned into the code that
 * WriteException returns. The constructors and the Products setter keep the list non-null.
 * GetWorstStatus and ProductCodeIsUnique combine each product's own GetStatus into one status for
 * the whole list.
 */
using GigaTouch;
using GigaTouch.Package;
using GigaTouch.DatabaseGT;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Xml.Serialization;
using static GigaTouch.GigaTouchGlobal;
using System.ComponentModel;

namespace GigaTouch.XmlConversion
{
	public class XmlCommon_Products
	{
        #region AttributesXML
        /// <summary>
        /// Taken over by the copy constructor; Init_Common_Products leaves it unchanged.
        /// </summary>
        int singleInfoIdSpan = 500;

        [XmlAttribute("SingleInfoIdSpan")]
        public int SingleInfoIdSpan
        {
            get { return singleInfoIdSpan; }
            set { singleInfoIdSpan = value; }
        }

        /// <summary>
        /// FreeId only hands out ids from 0 to maxCount - 1.
        /// </summary>
        int maxCount = 200;

        [XmlAttribute("MaxCount")]
        public int MaxCount
        {
            get { return maxCount; }
            set { maxCount = value; }
        }
        #endregion

        #region AttributesINT
        [XmlIgnore]
        public int NotObsoleteCount
        {
            // Counts products whose Obsolete flag is false, on every read.
            get
            {
                int wRetVal = 0;
                for (int ix = 0; ix < products.Count; ix++)
                {
                    if (products[ix].Obsolete == false)
                        wRetVal++;
                }
                return wRetVal;
            }
        }

        int namesFirstId = -1;

        [XmlAttribute("NamesFirstId")]
        public int NamesFirstId
        {
            get { return namesFirstId; }
            set { namesFirstId = value; }
        }

        /// <summary>
        /// GetWorstStatus adds a product's Id to this value to find its name text, so a first id of
        /// 1000 and product id 5 read text 1005.
        /// </summary>
        int descriptions1FirstId = -1;

        [XmlAttribute("Descriptions1FirstId")]
        public int Descriptions1FirstId
        {
            get { return descriptions1FirstId; }
            set { descriptions1FirstId = value; }
        }

        int descriptions2FirstId = -1;

        [XmlAttribute("Descriptions2FirstId")]
        public int Descriptions2FirstId
        {
            get { return descriptions2FirstId; }
            set { descriptions2FirstId = value; }
        }

        int infoPicturesFirstId = -1;

        [XmlAttribute("InfoPicturesFirstId")]
        public int InfoPicturesFirstId
        {
            get { return infoPicturesFirstId; }
            set { infoPicturesFirstId = value; }
        }

        int selectionPicturesFirstId = -1;

        [XmlAttribute("SelectionPicturesFirstId")]
        public int SelectionPicturesFirstId
        {
            get { return selectionPicturesFirstId; }
            set { selectionPicturesFirstId = value; }
        }
        #endregion

        #region AttributesBOOL
        bool readOnly = false;

        [XmlAttribute("GTReadOnly")]
        [DefaultValue("false")]
        public string ReadOnlyString
        {
            get { return readOnly.ToString(); }
            set { readOnly = (value.ToUpper() == "true".ToUpper()); }
        }

        [XmlIgnore]
        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; }
        }
        #endregion

        #region Elements
        List<XmlCommon_Product> products;

        [XmlElement("Product")]
        public List<XmlCommon_Product> Products
        {
            get { return products; }
            set 
            {
                if (value != null)
                    products = value;
                else
                    products = new List<XmlCommon_Product>();
            }
        }
        #endregion

        #region GetFree
        [XmlIgnore]
        public int FreeId
        {
            // Lists every id from 0 to maxCount - 1, removes each id already in use, and returns
            // the lowest one left. With maxCount 200 and ids 0, 1 and 3 in use it returns 2; when
            // all are taken it returns -1. Ids outside the range are ignored.
            get
            {
                int wRetVal = -1;
                int ix;
                int wWrkIndex = -1;
                List<int> wValidIds = new List<int>();
                for (ix = 0; ix < maxCount; ix++)
                    wValidIds.Add(ix);
                for (ix = 0; ix < products.Count; ix++)
                {
                    wWrkIndex = wValidIds.FindIndex(id => id == products[ix].Id);
                    if (wWrkIndex != -1)
                        wValidIds.RemoveAt(wWrkIndex);
                }
                if (wValidIds != null && wValidIds.Count > 0)
                    wRetVal = wValidIds[0];
                return wRetVal;
            }
        }

        [XmlIgnore]
        public XmlCommon_Product DefaultProduct
        {
            get
            {
                // The default product is the one whose Id is 0, not the first entry; the result is
                // null when no such product exists.
                if (products == null)
                    return null;
                return GetProduct(0);
            }
        }

        [XmlIgnore]
        public List<XmlCommon_Product> ValidProducts
        {
            get
            {
                List<XmlCommon_Product> wRetVal = null;
                if (products != null)
                {
                    // A new list that holds the same product objects, from which obsolete products
                    // and codes longer than 6 characters are removed.
                    wRetVal = new List<XmlCommon_Product>(products);
                    for (int ix = 0; ix < wRetVal.Count; ix++)
                    {
                        if ((wRetVal[ix].Obsolete == true) || (wRetVal[ix].Code.Length > 6))
                        {
                            wRetVal.RemoveAt(ix);
                            // Steps back after RemoveAt so the element that moved into this slot
                            // is checked too.
                            ix--;
                        }
                    }
                }
                return wRetVal;
            }
        }

        [XmlIgnore]
        public List<int> ValidProductIds
        {
            get
            {
                List<int> wRetVal = null;
                if (products != null)
                {
                    wRetVal = new List<int>();
                    for (int ix = 0; ix < products.Count; ix++)
                    {
                        // Uses the same filter as ValidProducts but collects only the ids.
                        if ((products[ix].Obsolete == false) && (products[ix].Code.Length <= 6))
                            wRetVal.Add(products[ix].Id);
                    }
                }
                return wRetVal;
            }
        }
        #endregion

        #region Inits
        /// <summary>
        /// The parameterless constructor is the one XmlSerializer uses.
        /// </summary>
        public XmlCommon_Products()
		{
			Init_Common_Products(false, null, -1, -1, -1, -1, -1);
        }

        public XmlCommon_Products(bool pReadOnly)
		{
			Init_Common_Products(pReadOnly, null, -1, -1, -1, -1, -1);
        }

        public XmlCommon_Products(bool pReadOnly, List<XmlCommon_Product> pProducts, int pNamesFirstId, int pDescriptions1FirstId, int pDescriptions2FirstId, int pSelectionPicturesFirstId, int pInfoPicturesFirstId)
		{
			Init_Common_Products(pReadOnly, pProducts, pNamesFirstId, pDescriptions1FirstId, pDescriptions2FirstId, pSelectionPicturesFirstId, pInfoPicturesFirstId);
        }

		/// <summary>
		/// Public, so callers can reinitialize an existing instance; maxCount and singleInfoIdSpan
		/// keep their current values, and pProducts is stored by reference.
		/// </summary>
		public void Init_Common_Products(bool pReadOnly, List<XmlCommon_Product> pProducts, int pNamesFirstId, int pDescriptions1FirstId, int pDescriptions2FirstId, int pSelectionPicturesFirstId, int pInfoPicturesFirstId)
		{
            readOnly                    = pReadOnly;

            if (pProducts != null)
                products                = pProducts;
            else
                products                = new List<XmlCommon_Product>();

            namesFirstId                = pNamesFirstId;
            descriptions1FirstId        = pDescriptions1FirstId;
            descriptions2FirstId        = pDescriptions2FirstId;
            selectionPicturesFirstId    = pSelectionPicturesFirstId;
            infoPicturesFirstId         = pInfoPicturesFirstId;
        }

        public XmlCommon_Products(XmlCommon_Products pCopy)
        {
            if (pCopy != null)
            {
                readOnly                    = pCopy.ReadOnly;
                maxCount                    = pCopy.MaxCount;
                singleInfoIdSpan            = pCopy.SingleInfoIdSpan;

                // The copy keeps the source's list itself, so products added, removed or replaced
                // through either object show up in both.
                if (pCopy.Products != null)
                    products                = pCopy.Products;
                else
                    products                = new List<XmlCommon_Product>();

                namesFirstId                = pCopy.NamesFirstId;
                descriptions1FirstId        = pCopy.Descriptions1FirstId;
                descriptions2FirstId        = pCopy.Descriptions2FirstId;
                selectionPicturesFirstId    = pCopy.SelectionPicturesFirstId;
                infoPicturesFirstId         = pCopy.InfoPicturesFirstId;
            }
            else
                Init_Common_Products(false, null, -1, -1, -1, -1, -1); 
        }
        #endregion

        #region Methods
        public override string ToString()
        {
            return ToString(0);
        }

        public string ToString(int tabLevel)
        {
            // The header is not indented; products are printed at tabLevel + 1.
            string wRetVal = "";

            wRetVal = "Products:";
            if (products != null)
            {
                for (int ix = 0; ix < products.Count; ix++)
                    wRetVal += System.Environment.NewLine + products[ix].ToString(tabLevel + 1);
            }

            return wRetVal;
        }

        #region GetIndexMethods
        public RetCodes GetIndex(int pId, out int pIndex)
        {
            RetCodes wRetVal = RetCodes.Ok;

            pIndex = -1;
            try
            {
                // Returns the first match; a missing id gives -1 and ProductNotFound, and an
                // exception leaves pIndex at -1 and returns the code from WriteException.
                pIndex = products.FindIndex(m => m.Id == pId);
                if (pIndex == -1)
                    wRetVal = RetCodes.ProductNotFound;
            }
            catch (Exception e)
            {
                wRetVal = WriteException(e);
            }

            return wRetVal;
        }

        public RetCodes GetIndex(string pCode, out int pIndex)
        {
            RetCodes wRetVal = RetCodes.Ok;

            pIndex = -1;
            try
            {
                // Matches the code exactly with case-sensitive string equality.
                pIndex = products.FindIndex(m => m.Code == pCode);
                if (pIndex == -1)
                    wRetVal = RetCodes.ProductNotFound;
            }
            catch (Exception e)
            {
                wRetVal = WriteException(e);
            }

            return wRetVal;
        }
        #endregion

        #region GetProductMethods
        public RetCodes GetProduct(int pId, out XmlCommon_Product pProduct)
        {
            RetCodes wRetVal = RetCodes.Ok;
            int wIndex = -1;

            // Stays null whenever the lookup fails, so the return code and a null check agree.
            pProduct = null;
            try
            {
                wRetVal = GetIndex(pId, out wIndex);
                if (wRetVal == RetCodes.Ok && wIndex != -1)
                    pProduct = products[wIndex];
            }
            catch (Exception e)
            {
                wRetVal = WriteException(e);
            }

            return wRetVal;
        }

        /// <summary>
        /// Returns null both when the id is missing and when an exception occurs, so callers cannot
        /// tell the two apart.
        /// </summary>
        public XmlCommon_Product GetProduct(int pId)
        {
            XmlCommon_Product wRetVal = null;
            int wIndex = -1;

            try
            {
                if (GetIndex(pId, out wIndex) == RetCodes.Ok && wIndex != -1)
                    wRetVal = products[wIndex];
            }
            catch (Exception e)
            {
                WriteException(e);
            }

            return wRetVal;
        }

        public RetCodes GetProduct(string pCode, out XmlCommon_Product pProduct)
        {
            RetCodes wRetVal = RetCodes.Ok;
            int wIndex = -1;

            pProduct = null;
            try
            {
                wRetVal = GetIndex(pCode, out wIndex);
                if (wRetVal == RetCodes.Ok && wIndex != -1)
                    pProduct = products[wIndex];
            }
            catch (Exception e)
            {
                wRetVal = WriteException(e);
            }

            return wRetVal;
        }

        public XmlCommon_Product GetProduct(string pCode)
        {
            XmlCommon_Product wRetVal = null;
            int wIndex = -1;

            try
            {
                if (GetIndex(pCode, out wIndex) == RetCodes.Ok && wIndex != -1)
                    wRetVal = products[wIndex];
            }
            catch (Exception e)
            {
                WriteException(e);
            }

            return wRetVal;
        }
        #endregion

        #region SetProductMethods
        /// <summary>
        /// Replaces the stored entry with the same id by a product built with the XmlCommon_Product
        /// copy constructor and sets its edit time to now. A null argument, or an id not in the
        /// list, returns ProductNotFound and adds nothing.
        /// </summary>
        public RetCodes SetProduct(XmlCommon_Product pProduct)
        {
            RetCodes wRetVal = RetCodes.Ok;
            int wIndex = -1;

            try
            {
                if (pProduct != null)
                {
                    wRetVal = GetIndex(pProduct.Id, out wIndex);
                    if (wRetVal == RetCodes.Ok && wIndex != -1)
                    {
                        products[wIndex] = new XmlCommon_Product(pProduct);
                        products[wIndex].LastEditDateTime = DateTime.Now;
                    }
                }
                else
                    wRetVal = RetCodes.ProductNotFound;
            }
            catch (Exception e)
            {
                wRetVal = WriteException(e);
            }

            return wRetVal;
        }
        #endregion

        #region CreateProductMethods
        /// <summary>
        /// If pId is already present, that entry is replaced by a fresh XmlCommon_Product(pId) and
        /// pNewCode stays "". Otherwise a new code is derived from the default product's code and
        /// the new product is appended.
        /// </summary>
        public RetCodes CreateProduct(int pId, XmlCommon_Product pDefaultProduct, out string pNewCode)
        {
            RetCodes wRetVal = RetCodes.Ok;
            int wIndex = -1;
            int wCount = 0;

            pNewCode = "";
            try
            {
                wRetVal = GetIndex(pId, out wIndex);
                if (wRetVal != RetCodes.Ok || wIndex == -1)
                {
                    do
                    {
                        // Every occurrence of the default's id text is replaced by pId + wCount.
                        // With default code "A0", id 0 and pId 7 the first try is "A7", and the
                        // next is "A8" if "A7" is taken. When the id text does not occur, the
                        // first try is the unchanged code and later tries append the number, such
                        // as "XY8".
                        pNewCode = pDefaultProduct.Code.Replace(pDefaultProduct.Id.ToString(), (pId + wCount).ToString());
                        if (wCount > 0 && !pDefaultProduct.Code.Contains(pDefaultProduct.Id.ToString()))
                            pNewCode += (pId + wCount).ToString();
                        // Codes are cut to six characters around the number, so "ABCDEF8" becomes
                        // "ABCDE" + "8" = "ABCDE8".
                        if (pNewCode.Length > 6)
                        {
                            if (pNewCode.StartsWith((pId + wCount).ToString()))
                                pNewCode = (pId + wCount).ToString() + pNewCode.Substring(0, 6 - (pId + wCount).ToString().Length );
                            else
                                pNewCode = pNewCode.Substring(0, 6 - (pId + wCount).ToString().Length) + (pId + wCount).ToString();
                        }
                        // The loop repeats until GetProduct finds no product with the candidate
                        // code.
                        wCount++;
                    } while (GetProduct(pNewCode) != null);

                    products.Add(new XmlCommon_Product(pId, pNewCode, pDefaultProduct));
                    // The new product is always writable, whatever the default product's flag is.
                    products[products.Count - 1].ReadOnly = false;
                    wRetVal = RetCodes.Ok;
                }
                else
                {
                    products[wIndex] = new XmlCommon_Product(pId);
                    products[wIndex].ReadOnly = false;
                }
            }
            catch (Exception e)
            {
                wRetVal = WriteException(e);
            }

            return wRetVal;
        }
        #endregion

        #region RemoveProductMethod
        public RetCodes RemoveProduct(int pId)
        {
            RetCodes wRetVal = RetCodes.Ok;
            int wIndex = -1;

            try
            {
                // Only the first product with this id is removed; a missing id returns
                // ProductNotFound.
                wRetVal = GetIndex(pId, out wIndex);
                if (wRetVal == RetCodes.Ok && wIndex != -1)
                    products.RemoveAt(wIndex);
            }
            catch (Exception e)
            {
                wRetVal = WriteException(e);
            }

            return wRetVal;
        }
        #endregion

        #region OtherMethods
        public RetCodes Sort()
        {
            RetCodes wRetVal = RetCodes.Ok;
            try
            {
                // Sorts ascending by Id; List.Sort is not stable, so products that share an id may
                // change order.
                products.Sort((a, b) => (a.Id < b.Id ? -1 : (a.Id == b.Id ? 0 : 1)));
            }
            catch (Exception e)
            {
                wRetVal = WriteException(e);
            }

            return wRetVal;
        }

        public RetCodes UpdateLinks(List<XmlCommon_Category> pCategories)
        {
            RetCodes wRetVal = RetCodes.Ok;            
            try
            {
                if (products != null)
                {
                    for (int ix = 0; ix < products.Count; ix++)
                    {
                        // Stops at the first product that fails and returns its code; products
                        // before it have already been updated.
                        wRetVal = products[ix].UpdateLinks(pCategories);
                        if (wRetVal != RetCodes.Ok)
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                wRetVal = WriteException(e);
            }

            return wRetVal;
        }

        public GigaTouchGlobal.DatabaseElementStatus GetWorstStatus(Database pDatabase, DatabaseGTData pDatabaseGT, bool pIsDatabaseGT)
        {
            GigaTouchGlobal.DatabaseElementStatus wRetVal = GigaTouchGlobal.DatabaseElementStatus.Available;
            GigaTouchGlobal.DatabaseElementStatus wTmp = GigaTouchGlobal.DatabaseElementStatus.Available;

            if (products != null)
            {
                for (int ix = 0; ix < products.Count; ix++)
                {
                    // The categories and text come from either the GT database or the other
                    // database; the text id is the product Id plus descriptions1FirstId.
                    if (pIsDatabaseGT)
                        wTmp = products[ix].GetStatus(pDatabaseGT.Categories, pIsDatabaseGT, ProductCodeIsUnique(products[ix].Code), pDatabaseGT.GetText(products[ix].Id + descriptions1FirstId));
                    else
                        wTmp = products[ix].GetStatus(pDatabase.Categories, pIsDatabaseGT, ProductCodeIsUnique(products[ix].Code), pDatabase.GetText(products[ix].Id + descriptions1FirstId));

                    // Each product's detailed status is mapped to a band: 11 to 40 gives Inactive,
                    // 41 to 70 Warning, 71 to 100 Error. Values outside these ranges leave the
                    // result unchanged, and a detailed value is compared with the band already
                    // stored, not with earlier detailed values.
                    if (wTmp > wRetVal)
                    {
                        if ((10 < (int)wTmp) && ((int)wTmp <= 40))
                            wRetVal = DatabaseElementStatus.Inactive;
                        if ((40 < (int)wTmp) && ((int)wTmp <= 70))
                            wRetVal = DatabaseElementStatus.Warning;
                        if ((70 < (int)wTmp) && ((int)wTmp <= 100))
                            wRetVal = DatabaseElementStatus.Error;
                    }
                }
            }

            return wRetVal;
        }

        public bool ProductCodeIsUnique(string pCode)
        {
            List<XmlCommon_Product> wTmp = null;
            bool wRetVal = true;

            // True only when exactly one product has this code, so a code that is not in the list
            // gives false.
            wTmp = products.FindAll(prod => prod.Code == pCode);
            if (wTmp != null)
                wRetVal = (wTmp.Count == 1);

            return wRetVal;
        }
        #endregion
        #endregion
    }
}
