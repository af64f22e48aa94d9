/*
 * Holds one category as XmlSerializer reads and writes it: scalar values become attributes and
 * each product link becomes a repeated LinkToProduct element. Dates and booleans are kept as typed
 * fields and exposed to XML through string properties that format and parse them. Every
 * constructor either copies a source category or calls Init_Categories_Category, so the link list
 * is non-null after construction. GetStatus checks the category against an XmlCommon_Products
 * collection and returns the first failing condition in a fixed priority order.
 */
using Infragistics.Documents.Excel;
using GigaTouch;
using GigaTouch.Package;
using GigaTouch.DatabaseGT;
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections.Generic;
using static GigaTouch.GigaTouchGlobal;
using GigaTouch.GTGlobal;

namespace GigaTouch.XmlConversion
{
	public class XmlCommon_Category
	{
        #region AttributesXML
        /// <summary>
        /// Starts at -1, and GetStatus returns Available without any check for ids of 0 or below.
        /// </summary>
        int id = -1;

        [XmlAttribute("Id")]
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Constructors that receive no codes fill all three code fields with this same
        /// six-character default.
        /// </summary>
        string codeNW = "000000";
        
        [XmlAttribute("CodeNW")]
        public string CodeNW
        {
            get { return codeNW; }
            set { codeNW = value; }
        }

        string codeGT = "000000";

        [XmlAttribute("CodeGT")]
        public string CodeGT
        {
            get { return codeGT; }
            set { codeGT = value; }
        }

        string codeVM = "000000";

        [XmlAttribute("CodeVM")]
        public string CodeVM
        {
            get { return codeVM; }
            set { codeVM = value; }
        }

		/// <summary>
		/// The field initializer stamps the construction time; deserialization then overwrites it
		/// through CreationDateTimeString.
		/// </summary>
		DateTime creationDateTime = DateTime.Now;

		[XmlIgnore]
		public DateTime CreationDateTime
		{
			get { return creationDateTime; }
			set { creationDateTime = value; }
		}

        [XmlAttribute("CreationDateTime")]
        public string CreationDateTimeString
        {
            // Writes 15 characters: eight date digits, a space, six time digits. The setter reads
            // fixed offsets (year 0-3, month 4-5, day 6-7, hour 9-10, minute 11-12, second 13-14)
            // and skips offset 8, so shorter or non-numeric input throws from Substring or
            // Int32.Parse.
            get { return creationDateTime.ToString("yyyyMMdd HHmmss"); }
            set { creationDateTime = new DateTime(Int32.Parse(value.Substring(0, 4)), Int32.Parse(value.Substring(4, 2)), Int32.Parse(value.Substring(6, 2)), Int32.Parse(value.Substring(9, 2)), Int32.Parse(value.Substring(11, 2)), Int32.Parse(value.Substring(13, 2))); }
        }

        DateTime lastEditDateTime = DateTime.Now;

        [XmlIgnore]
		public DateTime LastEditDateTime
		{
			get { return lastEditDateTime; }
			set { lastEditDateTime = value; }
		}

        [XmlAttribute("LastEditDateTime")]
        public string LastEditDateTimeString
        {
            get { return lastEditDateTime.ToString("yyyyMMdd HHmmss"); }
            // Same fixed-offset layout and failure cases as CreationDateTimeString.
            set { lastEditDateTime = new DateTime(Int32.Parse(value.Substring(0, 4)), Int32.Parse(value.Substring(4, 2)), Int32.Parse(value.Substring(6, 2)), Int32.Parse(value.Substring(9, 2)), Int32.Parse(value.Substring(11, 2)), Int32.Parse(value.Substring(13, 2))); }
        }
        #endregion

        #region AttributesBOOL
        bool visible = false;
		
		[XmlAttribute("Visible")]
		[DefaultValue("false")]
		public string VisibleString
        {
			// The getter yields "True" or "False"; the setter ignores case, so "true" or "TRUE"
			// give true and any other text gives false, while null throws on ToUpper.
			get { return visible.ToString(); }
			set	{ visible = (value.ToUpper() == "true".ToUpper()); }
		}

		[XmlIgnore]
		public bool Visible
		{
			get { return visible; }
			set { visible = value; }
		}

		bool readOnly = false;

		[XmlAttribute("GTReadOnly")]
		[DefaultValue("false")]
		public string ReadOnlyString
        {
			get { return readOnly.ToString(); }
			set	{ readOnly = (value.ToUpper() == "true".ToUpper()); }
		}

		[XmlIgnore]
		public bool ReadOnly
		{
			get { return readOnly; }
			set { readOnly = value; }
		}
        #endregion

        #region AttributesINT
        /// <summary>
        /// The getter overwrites this field with the current link count on every read, so a value
        /// set from the XML attribute lasts only until the next read; ToString prints the field
        /// directly.
        /// </summary>
        int linkLength;

		[XmlAttribute("LinkLength")]
		public int LinkLength
		{
			get
			{
				if (links != null)
					linkLength = links.Count;
				else
					linkLength = 0;

				return linkLength;
			}
			set
			{
				linkLength = value;
			}
		}
		#endregion

		#region Elements
		List<XmlCommon_LinkToProduct> links;

		[XmlElement("LinkToProduct")]
		public List<XmlCommon_LinkToProduct> Links
		{
			get
			{
				return links;
			}
			// A null assignment becomes an empty list, so code that reads Links after a set can
			// rely on a non-null list.
			set
			{
				if (value != null)
					links = value;
				else
					links = new List<XmlCommon_LinkToProduct>();
			}
		}

		[XmlIgnore]
		public string LinkedCodesString
		{
			// Joins the link codes with ", ", so codes A1 and B2 give "A1, B2"; no links give "".
			get
			{
				string wRetVal = "";

				if (links != null)
				{
					for (int ix = 0; ix < links.Count; ix++)
					{
						if (wRetVal != "")
							wRetVal += ", ";
						wRetVal += links[ix].Code;
					}
				}
			   return wRetVal;
			}
			set
			{
				// A null value leaves the current links untouched; any other value replaces the
				// whole list.
				string[] wValues = null;

				if (value != null)
				{
					links = new List<XmlCommon_LinkToProduct>();
					wValues = value.Split(',');
					if (wValues != null)
					{
						for (int ix = 0; ix < wValues.Length; ix++)
						{
							// Entries are trimmed of spaces and blanks are dropped, but each
							// link's Id is its position in the split array, so "A1, , B2" yields
							// links with ids 0 and 2.
							wValues[ix] = wValues[ix].TrimEnd(' ').TrimStart(' ');
							if (wValues[ix] != "")
								links.Add(new XmlCommon_LinkToProduct(ix, wValues[ix]));
						}
					}
				}
			}
		}
		#endregion

		#region Inits
		/// <summary>
		/// The parameterless constructor is the one XmlSerializer uses before it applies attributes
		/// and elements.
		/// </summary>
		public XmlCommon_Category()
		{
			Init_Categories_Category(-1, "000000", "000000", "000000", DateTime.Now, DateTime.Now, false, false, null);
		}

		public XmlCommon_Category(int pId)
		{
			Init_Categories_Category(pId, "000000", "000000", "000000", DateTime.Now, DateTime.Now, false, false, null);
		}

		public XmlCommon_Category(int pId, string pCodeNW, string pCodeGT, string pCodeVM, DateTime pCreationDateTime, DateTime pLastEditDateTime, bool pVisible)
		{
			Init_Categories_Category(pId, pCodeNW, pCodeGT, pCodeVM, pCreationDateTime, pLastEditDateTime, pVisible, false, null);
		}

		public XmlCommon_Category(int pId, string pCodeNW, string pCodeGT, string pCodeVM, DateTime pCreationDateTime, DateTime pLastEditDateTime, bool pVisible, bool pGTReadOnly)
		{
			Init_Categories_Category(pId, pCodeNW, pCodeGT, pCodeVM, pCreationDateTime, pLastEditDateTime, pVisible, pGTReadOnly, null);
		}

		public XmlCommon_Category(int pId, string pCodeNW, string pCodeGT, string pCodeVM, DateTime pCreationDateTime, DateTime pLastEditDateTime, bool pVisible, List<XmlCommon_LinkToProduct> pLinks)
		{
			Init_Categories_Category(pId, pCodeNW, pCodeGT, pCodeVM, pCreationDateTime, pLastEditDateTime, pVisible, false, pLinks);
		}
		
		public XmlCommon_Category(int pId, string pCodeNW, string pCodeGT, string pCodeVM, DateTime pCreationDateTime, DateTime pLastEditDateTime, bool pVisible, bool pGTReadOnly, List<XmlCommon_LinkToProduct> pLinks)
		{
			Init_Categories_Category(pId, pCodeNW, pCodeGT, pCodeVM, pCreationDateTime, pLastEditDateTime, pVisible, pGTReadOnly, pLinks);
		}

		/// <summary>
		/// Shared by most constructors; the caller's list is stored by reference, so later changes
		/// to it show up here, and null becomes an empty list.
		/// </summary>
		private void Init_Categories_Category(int pId, string pCodeNW, string pCodeGT, string pCodeVM, DateTime pCreationDateTime, DateTime pLastEditDateTime, bool pVisible, bool pGTReadOnly, List<XmlCommon_LinkToProduct> pLinks)
		{
			id				= pId;
			codeNW			= pCodeNW;
			codeGT			= pCodeGT;
			codeVM			= pCodeVM;
			creationDateTime= pCreationDateTime;
			lastEditDateTime= pLastEditDateTime;
			visible			= pVisible;
			readOnly		= pGTReadOnly;

			if (pLinks != null)
				links = pLinks;
			else
				links = new List<XmlCommon_LinkToProduct>();
		}

		/// <summary>
		/// The link list is new, so adding or removing links on the copy leaves the source alone,
		/// but both lists hold the same link objects. A null source gives a default category with
		/// id -1.
		/// </summary>
		public XmlCommon_Category(XmlCommon_Category pCopy)
        {
            if (pCopy != null)
            {
				id				= pCopy.Id;
				codeNW			= pCopy.CodeNW;
				codeGT			= pCopy.CodeGT;
				codeVM			= pCopy.CodeVM;
				creationDateTime= pCopy.CreationDateTime;
				lastEditDateTime= pCopy.LastEditDateTime;
				visible			= pCopy.Visible;
				readOnly		= pCopy.ReadOnly;
                if (pCopy.Links != null)
					links = new List<XmlCommon_LinkToProduct>(pCopy.Links);
                else
					links = new List<XmlCommon_LinkToProduct>();
            }
            else
				Init_Categories_Category(-1, "000000", "000000", "000000", DateTime.Now, DateTime.Now, false, false, null);
        }

		public XmlCommon_Category(int pNewId, string pNewCodeNW, string pNewCodeGT, string pNewCodeVM, XmlCommon_Category pCopy)
        {
            if (pCopy != null)
            {
				id				= pNewId;
                
				// Codes come from the arguments only when the source has id 0; any other source id
				// keeps the source's codes and ignores the new ones.
				if (pCopy.id == 0)
				{
					codeNW = pNewCodeNW;
					codeGT = pNewCodeGT;
					codeVM = pNewCodeVM;
				}
				else
				{
					codeNW			= pCopy.CodeNW;
					codeGT			= pCopy.CodeGT;
					codeVM			= pCopy.CodeVM;
				}
                
                // The two dates are not copied and keep the construction time from the field
                // initializers.
                visible			= pCopy.Visible;
				readOnly		= pCopy.ReadOnly;
                if (pCopy.Links != null)
					links = new List<XmlCommon_LinkToProduct>(pCopy.Links);
                else
					links = new List<XmlCommon_LinkToProduct>();
            }
            else
				Init_Categories_Category(pNewId, "000000", "000000", "000000", DateTime.Now, DateTime.Now, false, false, null);
        }
        #endregion

        #region Methods
        public override string ToString()
        {
            return ToString(0);
        }

        /// <summary>
        /// Each line starts with a newline and tabLevel tabs; links are printed one level deeper.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string	wRetVal = "";

            wRetVal = System.Environment.NewLine + GigaTouch.GTGlobal.StringManager.AddTab(tabLevel) +
                                            "Category:\t" +
                                            "Id=" + id.ToString();

            wRetVal = wRetVal + " CodeNW=" + codeNW + ", CodeGT=" + CodeGT + ", CodeVM=" + CodeVM;

            if (visible)
                wRetVal = wRetVal + " Visible";
            
            if (readOnly)
                wRetVal = wRetVal + " GTReadOnly";

            wRetVal = wRetVal +	System.Environment.NewLine + GigaTouch.GTGlobal.StringManager.AddTab(tabLevel) +
								"LinkLength=" + linkLength;

            if (links != null)
            {
                for (int ix = 0; ix < links.Count; ix++)
                    wRetVal += System.Environment.NewLine + links[ix].ToString(tabLevel + 1);
            }

            return wRetVal;
        }

        /// <summary>
        /// Checks run in this order and the first match wins: read-only, not visible, bad code
        /// (empty, longer than 6, or the caller reports it as not unique), empty name, no links,
        /// only default-product links, then a link to a code missing from pProducts.Products.
        /// </summary>
        public DatabaseElementStatus GetStatus(XmlCommon_Products pProducts, bool pIsDatabaseGT, bool pIsUniqueCode, string pName)
        {
            DatabaseElementStatus wRetVal = DatabaseElementStatus.Available;
            bool wFound = false;
            if (id > 0)
            {
                if (this.ReadOnly)
                    wRetVal = DatabaseElementStatus.Inactive_Category_ReadOnly;
                else if (!this.Visible)
                    wRetVal = DatabaseElementStatus.Inactive_Category_NotVisible;
                else if ((this.codeGT == "") || (this.codeGT.Length > 6) || !pIsUniqueCode)
                    wRetVal = DatabaseElementStatus.Error_Category_BadCode;
                else if (pName == "")
                    wRetVal = DatabaseElementStatus.Error_Category_NoName;
                else if (this.LinkLength == 0)
                    wRetVal = DatabaseElementStatus.Warning_Category_NoLinks;
                else
                {
                    // A link counts here when its code differs from the product with Id 0 that
                    // DefaultProduct returns.
                    for (int ix = 0; ix < this.links.Count; ix++)
                    {
                        if (this.links[ix].Code != pProducts.DefaultProduct.Code)
                            wFound = true;
                    }
                    if (!wFound)
                        wRetVal = DatabaseElementStatus.Warning_Category_OnlyDefaultLinks;
                    else
                    {
                        // With links to the default product, P1 and P9, and only P1 in pProducts,
                        // P9 is not found and the loop stops with Error_Category_BadProdReference.
                        for (int ix = 0; ix < this.links.Count; ix++)
                        {
                            wFound = false;
                            if (this.links[ix].Code != pProducts.DefaultProduct.Code)
                            {
                                for (int iy = 0; iy < pProducts.Products.Count; iy++)
                                {
                                    if (this.links[ix].Code == pProducts.Products[iy].Code)
                                        wFound = true;
                                }
                                if (!wFound)
                                {
                                    wRetVal = DatabaseElementStatus.Error_Category_BadProdReference;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return wRetVal;
        }
        #endregion
    }
}
