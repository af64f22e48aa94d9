/*
 * Holds one promotion record for XML serialization: an id, a code, flags, three time bands, start
 * and end dates, creation and last-edit timestamps, and a list of elements that each point at a
 * product (P) or a category (C). Booleans and dates reach XmlSerializer through string proxy
 * properties that format and parse them, while the typed properties are marked XmlIgnore. Every
 * constructor leaves the element list non-null, either through Init_Promotions_Promotion or by
 * copying another instance. GetStatus checks the record against product and category collections
 * and reports the first problem it finds, in a fixed priority order.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using static GigaTouch.GigaTouchGlobal;

using GigaTouch;

using GigaTouch.GTGlobal;

namespace GigaTouch.XmlConversion.Promotions
{
	#region --- Promotion --------------------------------------------
	
	public class XmlPromotions_Promotion
	{	
		/// <summary>
		/// Starts at -1; GetStatus only validates promotions whose id is greater than zero.
		/// </summary>
		private int id = -1;
		
		/// <summary>
		/// Six characters by default, matching the six-character limit that GetStatus enforces on
		/// codes.
		/// </summary>
		private string code = "000000";
		
		private bool priceVisible = true;
		
		private bool enabled = true;
		
		/// <summary>
		/// Band A starts at 0 while B and C start at -1; GetStatus treats -1 as an unset band, so a
		/// default promotion counts as having one band.
		/// </summary>
		private int timeBandA = 0;
		
		private int timeBandB = -1;
		
		private int timeBandC = -1;

        /// <summary>
        /// new DateTime(0) is DateTime.MinValue, which survives the yyyyMMdd round trip of
        /// StartDateString unchanged.
        /// </summary>
        private DateTime startDate = new DateTime(0);

        private DateTime endDate = new DateTime(0);

        private DateTime creationDateTime = DateTime.Now;

        private DateTime lastEditDateTime = DateTime.Now;
		
		/// <summary>
		/// Cached count that the ElementsLength getter overwrites from the list on every read.
		/// </summary>
		private int elementsLength = 0;
		
		/// <summary>
		/// Null only until a constructor runs; every constructor assigns a list.
		/// </summary>
		private List<XmlPromotions_PromotionElement> elements;

        private bool readOnly = false;
		
		#region --------------------------------------------
	
		[XmlAttribute("Id")]
		public int Id
		{
			get { return id;}
			set { id = value;}
		}
	
		[XmlAttribute("Code")]
		public string Code
		{
			get { return code;}
			set { code = value;}
		}
		
		[XmlAttribute ("PricesVisible")]
		[System.ComponentModel.DefaultValue("true")]
		public string PriceVisibleString 
        {     
            get { return PriceVisible.ToString(); } 
            // Compares case-insensitively, so "TRUE", "true" and "True" all give true and any
            // other text gives false; the getter writes bool.ToString(), that is "True" or
            // "False".
            set { PriceVisible = value.ToUpper() == "true".ToUpper(); }
        }

		[XmlIgnore]
		public bool PriceVisible
		{
			get { return priceVisible;}
			set { priceVisible = value;}
		}
		
		[XmlAttribute ("Enabled")]
		[System.ComponentModel.DefaultValue("true")]
		public string EnabledString 
        {     
            get { return Enabled.ToString(); } 
            // Same parsing as PriceVisibleString: only a case-insensitive "true" enables the
            // promotion.
            set { Enabled = value.ToUpper() == "true".ToUpper(); }
        }

		[XmlIgnore]
		public bool Enabled
		{
			get { return enabled;}
			set { enabled = value;}
		}
	
		[XmlAttribute("TimeBandA")]
		public int TimeBandA
		{
			get { return timeBandA;}
			set { timeBandA = value;}
		}
		
		[XmlAttribute("TimeBandB")]
		public int TimeBandB
		{
			get { return timeBandB;}
			set { timeBandB = value;}
		}
		
		[XmlAttribute("TimeBandC")]
		public int TimeBandC
		{
			get { return timeBandC;}
			set { timeBandC = value;}
		}	
		
        [XmlIgnore]
        public DateTime StartDate
        {
            get { return startDate; }
            set { startDate = value; }
        }

        [XmlAttribute("StartDate")]
        public string StartDateString
        {
            // Formats the date only, so any time-of-day in startDate is not serialized.
            get { return startDate.ToString("yyyyMMdd"); }
            set 
            {
                // Reads the year from characters 0-3, the month from 4-5 and the day from 6-7, and
                // sets the time to midnight; a value shorter than eight characters makes Substring
                // throw, and non-digit text makes Int16.Parse throw.
                startDate = new DateTime(Int16.Parse(value.Substring(0, 4)), Int16.Parse(value.Substring(4, 2)),
                                         Int16.Parse(value.Substring(6, 2)), 0, 0, 0);
            }
        }

        [XmlIgnore]
        public DateTime EndDate
        {
            get { return endDate; }
            set { endDate = value; }
        }

        [XmlAttribute("EndDate")]
        public string EndDateString
        {
            // Formats the date only; the time-of-day of endDate is lost on serialization.
            get { return endDate.ToString("yyyyMMdd"); }
            set
            {
                // Same fixed-position yyyyMMdd parsing as StartDateString, with the time set to
                // midnight.
                endDate = new DateTime(Int16.Parse(value.Substring(0, 4)), Int16.Parse(value.Substring(4, 2)),
                                       Int16.Parse(value.Substring(6, 2)), 0, 0, 0);
            }
        }

        [XmlIgnore]
        public DateTime CreationDateTime
        {
            get { return creationDateTime; }
            set { creationDateTime = value; }
        }

        [XmlAttribute("CreationDateTime")]
        public string CreationDateTimeString
        {
            // The pattern yields 15 characters: eight date digits, a space at index 8, then six
            // time digits.
            get { return creationDateTime.ToString("yyyyMMdd HHmmss"); }
            set
            {
                // Skips the space at index 8, then reads the hour from 9-10, the minute from 11-12
                // and the second from 13-14; input shorter than 15 characters throws.
                creationDateTime = new DateTime(Int16.Parse(value.Substring(0, 4)), Int16.Parse(value.Substring(4, 2)),
                                                Int16.Parse(value.Substring(6, 2)), Int16.Parse(value.Substring(9, 2)),
                                                Int16.Parse(value.Substring(11, 2)), Int16.Parse(value.Substring(13, 2)));
            }
        }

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
            set
            {
                // Same fixed-position parsing as CreationDateTimeString.
                lastEditDateTime = new DateTime(Int16.Parse(value.Substring(0, 4)), Int16.Parse(value.Substring(4, 2)),
                                                Int16.Parse(value.Substring(6, 2)), Int16.Parse(value.Substring(9, 2)),
                                                Int16.Parse(value.Substring(11, 2)), Int16.Parse(value.Substring(13, 2)));
            }
        }

		[XmlAttribute("ElementsLength")]
		public int ElementsLength
		{
			// The getter recounts the list, so a value stored through the setter (for example
			// during deserialization) is replaced on the next read.
			get	
			{
				if (elements != null)
				{
					this.elementsLength = elements.Count;				
				}
				else
				{
					this.elementsLength = 0;
				}
	
				return elementsLength;		
			}
			set { elementsLength = value;}
		}
				
		[XmlElement ("PromotionElement")]
		public List<XmlPromotions_PromotionElement> Elements
		{
			get { return elements;}
			set 
			{
				// A null assignment becomes an empty list, so code reading Elements after
				// construction can iterate without a null check.
				if (value != null)
                {
					elements = value;
                }
				else
                {
					elements = new List<XmlPromotions_PromotionElement> ();
                }
			}
		}

        [XmlIgnore]
        public string ElementsString
        {
            get
            {
                // Builds pieces of the form "[Id] ElementTypeString: Code" joined with ", ", the
                // form the setter below parses back.
                string lResult = "";

                if (elements != null)
                {
                    for (int k = 0; k < elements.Count; k++)
                    {
                        if (lResult != "")
                        {
                            lResult += ", ";
                        }
                      
                        lResult += "[" + elements[k].Id.ToString() + "] " + elements[k].ElementTypeString + ": " + elements[k].Code; 
                    }
                }

                return lResult;
            }
            set
            {
                string[] temp = null, temp2 = null;

                // A null value leaves the current list untouched; any other value replaces the
                // whole list, so an empty string yields an empty list.
                if (value != null)
                {
                    elements = new List<XmlPromotions_PromotionElement>();

                    temp = value.Split(',');

                    if (temp != null)
                    {
                        for (int k = 0; k < temp.Length; k++)
                        {
                            // Only spaces are trimmed, not tabs or other whitespace; pieces left
                            // empty, such as between ",,", are skipped.
                            temp[k] = temp[k].TrimEnd(' ').TrimStart(' ');

                            if (temp[k] != "")
                            {
                                temp2 = temp[k].Split(':');

                                // A piece must contain exactly one colon, so a code that itself
                                // holds ':' or ',' cannot be read back and is dropped or split.
                                if (temp2 != null && temp2.Length == 2)
                                {
                                    // The id is the piece's position in the comma split, not the
                                    // number inside the brackets, and skipped pieces still use up
                                    // a position. For example, "[0] C: 10, , [5] P: 20" yields ids
                                    // 0 and 2. Text before the colon ending in "P" (any case)
                                    // gives a product; anything else gives a category.
                                    elements.Add(new XmlPromotions_PromotionElement(k, temp2[1].TrimEnd(' ').TrimStart(' '),
                                                                                   (temp2[0].ToUpper().EndsWith(PromotionElementType.P.ToString().ToUpper())) ? 
                                                                                        PromotionElementType.P : PromotionElementType.C));
                                }
                            } 
                        }
                    }
                }
            }
        }

        [XmlAttribute("GTReadOnly")]
        [System.ComponentModel.DefaultValue("false")]
        public string ReadOnlyString
        {
            get { return readOnly.ToString(); }
            // Same case-insensitive "true" test as the other boolean proxies; serialized as the
            // GTReadOnly attribute.
            set { readOnly = value.ToUpper() == "true".ToUpper(); }
        }

        [XmlIgnore]
        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; }
        }

		#endregion	
		
		#region --------------------------------
		
		#region constructor

        /// <summary>
        /// Used by XmlSerializer; the values match the field initializers, with timestamps set to
        /// the moment of construction.
        /// </summary>
        public XmlPromotions_Promotion()
        {
            Init_Promotions_Promotion(-1, "000000", true, true, new DateTime(0), new DateTime(0), DateTime.Now, DateTime.Now, 0, -1, -1, null, false);
        }

        public XmlPromotions_Promotion(int pIndex)
        {
            Init_Promotions_Promotion(pIndex, "000000", true, true, new DateTime(0),new DateTime(0), DateTime.Now, DateTime.Now, 0, -1, -1, null, false);
        }
		
		/// <summary>
		/// Leaves the promotion writable; the overload below takes the read-only flag explicitly.
		/// </summary>
		public XmlPromotions_Promotion(int pIndex, string pCode, bool pPriceVisible, bool pEnabled,
                                       DateTime pStartDate, DateTime pEndDate, DateTime pCreationDateTime, DateTime pLastEditDateTime, 
                                       int pTimeBandA, int pTimeBandB, int pTimeBandC, List<XmlPromotions_PromotionElement> pElements)
		{
            Init_Promotions_Promotion(pIndex, pCode, pPriceVisible, pEnabled, pStartDate, pEndDate, pCreationDateTime, pLastEditDateTime, 
                                      pTimeBandA, pTimeBandB, pTimeBandC, pElements, false);
		}

        public XmlPromotions_Promotion(int pIndex, string pCode, bool pPriceVisible, bool pEnabled,
                                        DateTime pStartDate, DateTime pEndDate, DateTime pCreationDateTime, DateTime pLastEditDateTime,
                                        int pTimeBandA, int pTimeBandB, int pTimeBandC, List<XmlPromotions_PromotionElement> pElements, bool pGTReadOnly)
        {
            Init_Promotions_Promotion(pIndex, pCode, pPriceVisible, pEnabled, pStartDate, pEndDate, pCreationDateTime, pLastEditDateTime, 
                                      pTimeBandA, pTimeBandB, pTimeBandC, pElements, pGTReadOnly);
        }
		
		/// <summary>
		/// Shared initializer for the non-copy constructors; a null element list becomes a new
		/// empty list, while a non-null list is stored as passed, not copied.
		/// </summary>
		private void Init_Promotions_Promotion(int pIndex, string pCode, bool pPriceVisible, bool pEnabled,
                                               DateTime pStartDate, DateTime pEndDate, 
                                               DateTime pCreationDateTime, DateTime pLastEditDateTime,
                                               int pTimeBandA, int pTimeBandB, int pTimeBandC, 
                                               List<XmlPromotions_PromotionElement> pElements, bool pGTReadOnly)
		{
			this.id = pIndex;
			
			this.code = pCode;
			
			this.priceVisible = pPriceVisible;
			
			this.enabled = pEnabled;

            this.startDate = pStartDate;

            this.endDate = pEndDate;

            this.creationDateTime = pCreationDateTime;

            this.lastEditDateTime = pLastEditDateTime;
			
			this.timeBandA = pTimeBandA;
			
			this.timeBandB = pTimeBandB;
			
			this.timeBandC = pTimeBandC;						
			
			if (pElements != null)
            {
				this.elements = pElements;
			}
			else
            {
				this.elements = new List<XmlPromotions_PromotionElement> ();
			}			

            this.readOnly = pGTReadOnly;

		}
		
		/// <summary>
		/// Copies every field from pCopy, or falls back to the defaults when pCopy is null.
		/// </summary>
		public XmlPromotions_Promotion(XmlPromotions_Promotion pCopy)
		{
			if (pCopy != null)
            {			
				this.id = pCopy.Id;
	
                this.code = pCopy.Code;
	
                this.priceVisible = pCopy.PriceVisible;
	
                this.enabled = pCopy.Enabled;

                // Going through the yyyyMMdd string properties truncates the start and end dates
                // to midnight in the copy.
                this.StartDateString = pCopy.StartDateString;

                this.EndDateString =  pCopy.EndDateString;

                this.creationDateTime = pCopy.CreationDateTime;

                this.lastEditDateTime = pCopy.LastEditDateTime;
	
                this.timeBandA = pCopy.TimeBandA;
	
                this.timeBandB = pCopy.TimeBandB;
	
                this.timeBandC = pCopy.TimeBandC;
			
                if (pCopy.Elements != null)
                {
				    // A new list holding the same entries, so adding or removing elements in the
				    // copy does not change the source's list.
				    this.elements = new List<XmlPromotions_PromotionElement>(pCopy.Elements);
                }
                else
                {
				    this.elements = new List<XmlPromotions_PromotionElement>();
                }

                this.readOnly = pCopy.ReadOnly;
            }
			else
            {
				Init_Promotions_Promotion(-1, "000000", true, true, new DateTime(0), new DateTime(0), DateTime.Now, 
                                          DateTime.Now, 0, -1, -1, null, false);
            }
		}

		/// <summary>
		/// Copies pCopy under a new id. The creation and last-edit timestamps are not copied and
		/// keep the DateTime.Now values set by the field initializers.
		/// </summary>
		public XmlPromotions_Promotion(int pNewId, string pNewCode, XmlPromotions_Promotion pCopy)
		{		
			if (pCopy != null)
            {			
				this.id = pNewId;

                // The new code is used only when the source's id is 0; for any other id the
                // source's code is kept and pNewCode is ignored.
                if (pCopy.id == 0)
                {
                    this.code = pNewCode;
                }
                else
                {
                    this.code = pCopy.Code;
                }
	
                this.priceVisible = pCopy.PriceVisible;
	
                this.enabled = pCopy.Enabled;

                this.StartDateString = pCopy.StartDateString;

                this.EndDateString = pCopy.EndDateString;

			    this.timeBandA = pCopy.TimeBandA;
			
			    this.timeBandB = pCopy.TimeBandB;
			
			    this.timeBandC = pCopy.TimeBandC;

			    if (pCopy.Elements != null)
                {
				    this.elements = new List<XmlPromotions_PromotionElement>(pCopy.Elements);
                }
			    else
                {
				    this.elements = new List<XmlPromotions_PromotionElement>();
                }

                this.readOnly = pCopy.ReadOnly;
            }
			else
            {
				Init_Promotions_Promotion(pNewId, "000000", true, true, new DateTime(0), new DateTime(0), DateTime.Now, DateTime.Now,
                                          0, -1, -1, null, false);
            }
		}
		
		#endregion
		
		#region --------------------------------
		
        public override string ToString()
        {
            return ToString(0);
        }
		
		/// <summary>
		/// Lists the id, code, flags and time bands on one line, with each element on its own line
		/// one tab level deeper; the dates are not included.
		/// </summary>
		public string ToString(int tabLevel)
		{
			string lResult = "";
			
			lResult = Environment.NewLine + StringManager.AddTab(tabLevel) + "Promotion:\tId=" + id.ToString();
			
			lResult += " Code=" + code;
			
			// Flags appear only when true, so a disabled promotion shows no "Enabled" word rather
			// than a false value.
			if (priceVisible)
            {
				lResult += " PriceVisible";
            }

			if (enabled)
            {
				lResult += " Enabled";
            }

			lResult += " TimeBandA=" + TimeBandA.ToString();

			lResult += " TimeBandB=" + TimeBandB.ToString();

			lResult += " TimeBandC=" + TimeBandC.ToString();

            if (readOnly)
            {
                lResult += " GTReadOnly";
            }
			
			if (elements != null)
			{
				lResult += Environment.NewLine + "Elements ("+ elementsLength.ToString()+ "):";
				
				for (int k = 0; k < elements.Count; k++)
				{
					lResult += Environment.NewLine + elements[k].ToString(tabLevel + 1);
				}				
			}
					
			return lResult; 
		} 
		
		#endregion			
		#endregion	
        #region --------------------------------
		#region Methods

        /// <summary>
        /// Renumbers elements to their list positions 0 to Count-1, closing gaps such as those left
        /// by the ElementsString parser.
        /// </summary>
        internal void CorrectElementIds()
        {
            for (int k = 0; k < elements.Count; k++)
            {
                elements[k].Id = k;
            }
        }

        /// <summary>
        /// Returns the first matching status in this order: read-only, not enabled, bad code, no
        /// time bands, no elements, only default elements, unknown product reference, unknown
        /// category reference. Promotions with an id of zero or less are returned as Available
        /// without any checks. pIsUniqueCode is supplied by the caller, which decides whether the
        /// code is unique.
        /// </summary>
        public DatabaseElementStatus GetStatus(XmlCommon_Products pProducts, XmlCommon_Categories pCategories, bool pIsUniqueCode)
        {
            DatabaseElementStatus lResult = DatabaseElementStatus.Available;
            bool foundOneElement = false;

            if (id > 0)
            {
                if (ReadOnly)
                {
                    lResult = DatabaseElementStatus.Inactive_Promotion_ReadOnly;
                }
                else if (!Enabled)
                {
                    lResult = DatabaseElementStatus.Inactive_Promotion_NotEnabled;
                }
                else if (this.code == "" || this.code.Length > 6 || !pIsUniqueCode)
                {
                    lResult = DatabaseElementStatus.Error_Promotion_BadCode;
                }
                else if (this.timeBandA == -1 && this.timeBandB == -1 && this.timeBandC == -1)
                {
                    lResult = DatabaseElementStatus.Inactive_Promotion_NoTimeBands;
                }
                else if (this.ElementsLength == 0)
                {
                    lResult = DatabaseElementStatus.Warning_Promotion_NoElements;
                }
                else
                {
                    foundOneElement = false;

                    // Looks for at least one element that is not the default product or default
                    // category; the loop stops at the first such element.
                    for (int i = 0; i < this.elements.Count; i++)
                    {
                        if (this.elements[i].ElementType == PromotionElementType.P)
                        {
                            if (this.elements[i].Code != pProducts.DefaultProduct.Code)
                            {
                                foundOneElement = true;                               
                            }
                        }

                        if (this.elements[i].ElementType == PromotionElementType.C)
                        {
                            if (this.elements[i].Code != pCategories.DefaultCategory.CodeGT)
                            {
                                foundOneElement = true;
                            }
                        }

                        if (foundOneElement)
                        {
                            break;
                        }
                    }

                    // For example, a promotion whose elements all equal the default product's or
                    // default category's code gets this warning, not a reference check.
                    if (!foundOneElement)
                    {
                        lResult = DatabaseElementStatus.Warning_Promotion_OnlyDefaultElements;
                    }
                    else
                    {
                        // Linear lookup of each non-default product element in pProducts.Products,
                        // so the cost grows with elements times products; the first unknown code
                        // ends the loop with the product error.
                        for (int i = 0; i < this.elements.Count; i++)
                        {
                            foundOneElement = false;
                            if (this.elements[i].ElementType == PromotionElementType.P)
                            {
                                if (this.elements[i].Code != pProducts.DefaultProduct.Code)
                                {
                                    for (int j = 0; j < pProducts.Products.Count; j++)
                                    {
                                        if (this.elements[i].Code == pProducts.Products[j].Code)
                                        {
                                            foundOneElement = true;
                                            break;
                                        }
                                    }

                                    if (!foundOneElement)
                                    {
                                        lResult = DatabaseElementStatus.Error_Promotion_BadProdReference;
                                        break;
                                    }
                                }
                            }
                        }

                        // Category references are checked only when no product error was found, so
                        // a promotion that has both kinds of bad reference reports only the
                        // product error.
                        if (lResult != DatabaseElementStatus.Error_Promotion_BadProdReference)
                        {                       
                            for (int i = 0; i < this.elements.Count; i++)
                            {
                                foundOneElement = false;
                                if (this.elements[i].ElementType == PromotionElementType.C)
                                {
                                    if (this.elements[i].Code != pCategories.DefaultCategory.CodeGT)
                                    {
                                        // Same linear lookup as for products, matched against each
                                        // category's CodeGT instead of Code.
                                        for (int j = 0; j < pCategories.Categories.Count; j++)
                                        {
                                            if (this.elements[i].Code == pCategories.Categories[j].CodeGT)
                                            {
                                                foundOneElement = true;
                                                break;
                                            }
                                        }

                                        if (!foundOneElement)
                                        {
                                            lResult = DatabaseElementStatus.Error_Promotion_BadCatReference;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }            

            return lResult;
        } 

		#endregion			
		#endregion
	}
	
	#endregion
}
