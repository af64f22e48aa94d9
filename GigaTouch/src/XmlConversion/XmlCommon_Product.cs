/*
 * Describes one product that XmlSerializer stores as attributes: id, code, bar code, three flags
 * written as text and two timestamps in the form yyyyMMdd HHmmss, each exposed through a string
 * property that converts to and from the typed field. Category links are kept only in memory; they
 * come from a comma-separated code string, from a copied product, or are rebuilt by UpdateLinks
 * from the categories whose links mention this product's code. GetStatus refreshes the links that
 * way and then runs an ordered chain of checks to classify the product.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using static GigaTouch.GigaTouchGlobal;

namespace GigaTouch.XmlConversion
{
    public class XmlCommon_Product
    {
        #region Properties
        [XmlAttribute("Id")]
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        [XmlAttribute("Code")]
        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        [XmlAttribute("BarCode")]
        public string BarCode
        {
            get { return barCode; }
            set { barCode = value; }
        }

        /// <summary>
        /// The getter yields bool.ToString, that is "True" or "False"; the setter accepts "true" in
        /// any letter case and treats every other text as false, while null throws
        /// NullReferenceException. The CreatedOnVM and GTReadOnly attributes below follow the same
        /// rule.
        /// </summary>
        [System.ComponentModel.DefaultValue("false")]
        [XmlAttribute("Obsolete")]
        public string ObsoleteString
        {
            get { return obsolete.ToString(); }
            set { obsolete = (value.ToUpper() == "true".ToUpper()); }
        }
        [XmlIgnore]
        public bool Obsolete
        {
            get { return obsolete; }
            set { obsolete = value; }
        }

        [System.ComponentModel.DefaultValue("false")]
        [XmlAttribute("CreatedOnVM")]
        public string CreatedOnVMString
        {
            get { return createdOnVM.ToString(); }
            set { createdOnVM = (value.ToUpper() == "true".ToUpper()); }
        }
        [XmlIgnore]
        public bool CreatedOnVM
        {
            get { return createdOnVM; }
            set { createdOnVM = value; }
        }

        [System.ComponentModel.DefaultValue("false")]
        [XmlAttribute("GTReadOnly")]
        public string ReadOnlyString
        {
            get { return readOnly.ToString(); }
            set 
            { 
                readOnly = (value.ToUpper() == "true".ToUpper()); 
            }
        }
        [XmlIgnore]
        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; }
        }

        /// <summary>
        /// Links stays null until LinkedCodesString is set, UpdateLinks runs or a copy constructor
        /// takes another product's list; LinkLength counts null as 0, but Links itself may return
        /// null.
        /// </summary>
        [XmlIgnore]
        public int LinkLength
        {
            get
            {
                if (links != null)
                    return links.Count;
                else
                    return 0;
            }
        }
        [XmlIgnore]
        public List<XmlCommon_LinkToCategory> Links
        {
            get
            {
                return links;
            }
        }
        [XmlIgnore]
        public string LinkedCodesString
        {
            // Joins the codes with ", " in list order; link ids are not included.
            get
            {
                string result = "";
                if (this.links != null)
                {
                    for (int i = 0; i < links.Count; i++)
                    {
                        if (result != "")
                            result += ", ";
                        result += links[i].Code;
                    }
                }
                return result;
            }
            // A null value leaves the links untouched; otherwise the list is rebuilt, entries
            // trimmed of spaces only and empty ones dropped. Each link's id is its position in the
            // split array, so ids can skip: "A1, ,B2" gives A1 with id 0 and B2 with id 2, and the
            // getter then returns "A1, B2".
            set
            {
                string[] array = null;

                if (value != null)
                {
                    links = new List<XmlCommon_LinkToCategory>();
                    array = value.Split(new char[] { ',' });
                    if (array != null)
                    {
                        for (int i = 0; i < array.Length; i++)
                        {
                            array[i] = array[i].TrimEnd(new char[] { ' ' });
                            array[i] = array[i].TrimStart(new char[] { ' ' });
                            if (array[i] != "")
                            {
                                links.Add(new XmlCommon_LinkToCategory(i, array[i]));
                            }
                        }
                    }
                }
            }
        }

        [XmlIgnore]
        public DateTime CreationDateTime
        {
            get { return creationDateTime; }
            set
            {
                creationDateTime = value;
            }
        }
        [XmlAttribute("CreationDateTime")]
        public string CreationDateTimeString
        {
            get
            {
                return creationDateTime.ToString("yyyyMMdd HHmmss");
            }
            // Needs at least 15 characters, with the character at position 8 skipped as the
            // separator; shorter text or an out-of-range part throws ArgumentOutOfRangeException
            // and an unparsable part throws FormatException. The result has Kind Unspecified and
            // fractions of a second are lost on a round trip.
            set
            {
                creationDateTime = new DateTime(
                    int.Parse(value.Substring(0, 4)), //Year
                    int.Parse(value.Substring(4, 2)), //Month 
                    int.Parse(value.Substring(6, 2)), //Day
                    int.Parse(value.Substring(9, 2)), //Hour
                    int.Parse(value.Substring(11, 2)), //Minutes
                    int.Parse(value.Substring(13, 2))  //Seconds
                    );
            }
        }

        [XmlIgnore]
        public DateTime LastEditDateTime
        {
            get { return lastEditDateTime; }
            set
            {
                lastEditDateTime = value;
            }
        }
        [XmlAttribute("LastEditDateTime")]
        public string LastEditDateTimeString
        {
            get { return lastEditDateTime.ToString("yyyyMMdd HHmmss"); }
            // Same fixed-position parsing as CreationDateTimeString, with the same exceptions on
            // short or malformed text.
            set
            {
                lastEditDateTime = new DateTime(
                    int.Parse(value.Substring(0, 4)), //Year
                    int.Parse(value.Substring(4, 2)), //Month 
                    int.Parse(value.Substring(6, 2)), //Day
                    int.Parse(value.Substring(9, 2)), //Hour
                    int.Parse(value.Substring(11, 2)), //Minutes
                    int.Parse(value.Substring(13, 2)) //Seconds
                    );
            }
        }

        #endregion

        #region Private Members
        private int id = -1;
        private string code = "000000";
        private string barCode = "0000000000000";
        /// <summary>
        /// These DateTime.Now initializers survive only in the id/code copy constructor, which
        /// doesn't copy the timestamps; every other constructor overwrites them.
        /// </summary>
        private DateTime creationDateTime = DateTime.Now;
        private DateTime lastEditDateTime = DateTime.Now;
        private bool obsolete = false;
        private bool createdOnVM = false;
        private bool readOnly = false;
        private List<XmlCommon_LinkToCategory> links;
        #endregion

        #region Constructors
        public XmlCommon_Product()
        {
            Init_Common_Product(-1, "000000", "0000000000000", DateTime.Now, DateTime.Now, false, false, false);
        }
        public XmlCommon_Product(int pIndex)
        {
            Init_Common_Product(pIndex, "000000", "0000000000000", DateTime.Now, DateTime.Now, false, false, false);
        }
        public XmlCommon_Product(int pIndex, string pProductCode, string pProductBarCode, 
            DateTime pCreationDateTime, DateTime pLastEditDateTime, bool pObsolete, bool pCreatedOnVM)
        {
            Init_Common_Product(pIndex, pProductCode, pProductBarCode, pCreationDateTime, pLastEditDateTime, pObsolete, pCreatedOnVM, false);
        }
        public XmlCommon_Product(int pIndex, string pProductCode, string pProductBarCode,
            DateTime pCreationDateTime, DateTime pLastEditDateTime, bool pObsolete, bool pCreatedOnVM, bool pGTReadOnly)
        {
            Init_Common_Product(pIndex, pProductCode, pProductBarCode, pCreationDateTime, pLastEditDateTime, pObsolete, pCreatedOnVM, pGTReadOnly);
        }
        /// <summary>
        /// Doesn't touch links, so a product built only through this has null links.
        /// </summary>
        private void Init_Common_Product(int pIndex, string pProductCode, string pProductBarCode,
            DateTime pCreationDateTime, DateTime pLastEditDateTime, bool pObsolete, bool pCreatedOnVM, bool pGTReadOnly)
        {
            id = pIndex;
            code = pProductCode;
            barCode = pProductBarCode;
            creationDateTime = pCreationDateTime;
            lastEditDateTime = pLastEditDateTime;
            obsolete = pObsolete;
            CreatedOnVM = pCreatedOnVM;
            readOnly = pGTReadOnly;
        }
        /// <summary>
        /// links is assigned by reference, so both products share one list until either rebuilds it
        /// through LinkedCodesString or UpdateLinks, both of which assign a new list.
        /// </summary>
        public XmlCommon_Product(XmlCommon_Product pCopy)
        {
            if (pCopy != null)
            {
                id = pCopy.Id;
                code = pCopy.Code;
                barCode = pCopy.BarCode;
                obsolete = pCopy.Obsolete;
                creationDateTime = pCopy.CreationDateTime;
                lastEditDateTime = pCopy.LastEditDateTime;
                this.createdOnVM = pCopy.CreatedOnVM;
                this.readOnly = pCopy.ReadOnly;
                links = pCopy.Links;
            }
            else
            {
                Init_Common_Product(-1, "000000", "0000000000000", DateTime.Now, DateTime.Now, false, false, false);
            }
        }

        /// <summary>
        /// pNewCode is used only when the source product's id is 0; otherwise the source code is
        /// kept. The timestamps are not copied and keep the field initializers' DateTime.Now, and
        /// links are shared by reference. With a null source pNewCode is ignored and the code
        /// becomes "000000".
        /// </summary>
        public XmlCommon_Product(int pNewId, string pNewCode, XmlCommon_Product pCopy)
        {
            if (pCopy != null)
            {
                this.id = pNewId;
                if (pCopy.id == 0)
                {
                    this.code = pNewCode;
                }
                else
                {
                    code = pCopy.Code;
                }
                barCode = pCopy.BarCode;
                obsolete = pCopy.Obsolete;
                this.createdOnVM = pCopy.CreatedOnVM;
                this.readOnly = pCopy.ReadOnly;
                links = pCopy.Links;
            }
            else
            {
                Init_Common_Product(pNewId, "000000", "0000000000000", DateTime.Now, DateTime.Now, false, false, false);
            }
        }
        #endregion

        public override string ToString()
        {
            return ToString(0);
        }
        /// <summary>
        /// Prints id, code and bar code plus a word for each flag that is set; links and timestamps
        /// are left out.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string returnString = "";
            returnString = Environment.NewLine + GigaTouch.GTGlobal.StringManager.AddTab(tabLevel) + "Product:";
            returnString = returnString + "\t" + "Id=" + id.ToString();
            returnString = returnString + " Code=" + code;
            returnString = returnString + " BarCode=" + this.barCode;
            if (obsolete)
            {
                returnString += " Obsolete";
            }
            if (createdOnVM)
            {
                returnString += " Created on VM";
            }
            if (readOnly)
            {
                returnString += " GTReadOnly";
            }
            return returnString;
        }
        /// <summary>
        /// Always replaces links with a new list, empty when pCategories is null. A category is
        /// linked when any of its links carries this product's code, and its CodeGT is added once,
        /// with ids 0, 1, 2 in order of addition. Example: product code P, category X with link
        /// codes P and P, category Y with P: links become X's CodeGT (id 0) and Y's CodeGT (id 1);
        /// another category with X's CodeGT adds nothing. An exception leaves the partly built list
        /// in place.
        /// </summary>
        public RetCodes UpdateLinks(List<XmlCommon_Category> pCategories)
        {
            RetCodes retCode = RetCodes.Ok;
            bool bFound = false;
            try
            {
                links = new List<XmlCommon_LinkToCategory>();

                if(pCategories != null)
                {
                    for(int i=0; i < pCategories.Count; ++i)
                    {
                        if(pCategories[i].LinkLength > 0)
                        {
                            for(int j=0; j < pCategories[i].LinkLength; ++j)
                            {
                                if(pCategories[i].Links[j].Code == code)
                                {
                                    bFound = false;
                                    for(int l=0; l < links.Count; ++l)
                                    {
                                         if(links[l].Code == pCategories[i].CodeGT)
                                         {
                                             bFound = true;
                                         }
                                    }

                                    if(!bFound)
                                    {
                                        links.Add(new XmlCommon_LinkToCategory(links.Count, pCategories[i].CodeGT));
                                    }                                    
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                retCode = WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// Products with id 0 or less return Available without refreshing links. Otherwise links
        /// are rebuilt when pCategories is given, else the existing ones are judged, and the first
        /// matching check wins: read-only, obsolete, bad code (empty, over 6 characters or reported
        /// not unique by the caller), empty name, no links, then the default-only warning. Reaching
        /// the code check with a null code throws at code.Length; a null pName passes the name
        /// check.
        /// </summary>
        public DatabaseElementStatus GetStatus(XmlCommon_Categories pCategories, bool pIsDatabaseGT, bool pIsUniqueCode, string pName)
        {
            DatabaseElementStatus retValue = DatabaseElementStatus.Available;
            bool notDefaultLink = false;

            if (id > 0)
            {
                if (pCategories != null)
                {
                    UpdateLinks(pCategories.Categories);
                }

                if (ReadOnly)
                {
                    retValue = DatabaseElementStatus.Inactive_Product_ReadOnly;
                }
                else if (Obsolete)
                {
                    retValue = DatabaseElementStatus.Inactive_Product_Obsolete;
                }
                else if (code == "" || code.Length > 6 || !pIsUniqueCode)
                {
                    retValue = DatabaseElementStatus.Error_Product_BadCode;
                }
                else if (pName == "")
                {
                    retValue = DatabaseElementStatus.Error_Product_NoDescription1;
                }
                else if (LinkLength == 0)
                {
                    if(pIsDatabaseGT)
                    {
                        retValue = DatabaseElementStatus.Warning_Product_NoLinks;
                    }
                    else
                    { 
                        retValue = DatabaseElementStatus.Error_Product_NoLinks;
                    }
                }
                else if(!pIsDatabaseGT && pCategories != null)
                {
                    // The warning is given only when every link points to the default category.
                    // This check runs only when pCategories is given.
                    for (int i = 0; i < links.Count; ++i)
                    {
                        // pCategories.DefaultCategory is read for every link, so it must be set
                        // when this branch runs; links is non-empty here because the zero-link
                        // case was handled above.
                        if (links[i].Code != pCategories.DefaultCategory.CodeGT) 
                        {
                            notDefaultLink = true;
                        }             
                    }
                    if(!notDefaultLink)
                        retValue = DatabaseElementStatus.Warning_Product_OnlyDefaultLinks;
                }
            }
            return retValue;
        }

    }
}
