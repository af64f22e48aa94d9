using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;

using GigaTouch.GTGlobal;

namespace GigaTouch.XmlConversion
{
    /// <summary>
    /// Enables the deserialization of a Prices element in a <see cref="XmlCommon_document"/> derived class.
    /// </summary>
    public class XmlCommon_Prices
    {
        #region private variables
        private List<XmlCommon_Price> prices;
        private int minId = -1;
        private int maxId = -1;
        #endregion


        #region Public properties
        /// <summary>
        /// Deserializes the list of prices from Xml before creating the object.
        /// </summary>
        [XmlElement("Price")]
        public List<XmlCommon_Price> Prices
        {
            get { return prices; }
            set
            {
                // The caller's list instance is kept, not copied. A null value becomes an empty
                // list.
                if (value != null)
                    this.prices = value;
                else
                    this.prices = new List<XmlCommon_Price>();
            }
        }

        /// <summary>
        /// Deserializes the MinId attribute from Xml before creating the object.
        /// </summary>
        [XmlAttribute("MinId")]
        [DefaultValue(-1)]
        public int MinId
        {
            get { return minId; }
            set { this.minId = value; }
        }

        /// <summary>
        /// Deserializes the MaxId attribute from Xml before creating the object.
        /// </summary>
        [XmlAttribute("MaxId")]
        [DefaultValue(-1)]
        public int MaxId
        {
            get { return maxId; }
            set { this.maxId = value; }
        }
        #endregion


        #region primitives, constructors & destructors ================================================
        /// <summary>
        /// Default constructor.
        /// </summary>
        public XmlCommon_Prices()
        {
            Init_Common_Prices(-1, -1, null);
        }

        /// <summary>
        /// Default constructor with MinId, MaxId and List of Prices as parameters.
        /// </summary>
        /// <param name="pMinId">The MinId to set.</param>
        /// <param name="pMaxId">The MaxId to set.</param>
        /// <param name="pPrices">The List of price objects to implicitly set.</param>
        public XmlCommon_Prices(int pMinId, int pMaxId, List<XmlCommon_Price> pPrices)
        {
            Init_Common_Prices(pMinId, pMaxId, pPrices);
        }

        /// <summary>
        /// Initialize the object.
        /// </summary>
        /// <param name="pMinId">The MinId to set.</param>
        /// <param name="pMaxId">The MaxId to set.</param>
        /// <param name="pPrices">The List of prices to implicitly set.</param>
        public void Init_Common_Prices(int pMinId, int pMaxId, List<XmlCommon_Price> pPrices)
        {
            this.minId = pMinId;
            this.maxId = pMaxId;

            if (pPrices != null)
                this.prices = new List<XmlCommon_Price>(pPrices);
            else
                this.prices = new List<XmlCommon_Price>();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="pCopy">The XmlCommon_Prices object to copy.</param>
        public XmlCommon_Prices(XmlCommon_Prices pCopy)
        {
            if (pCopy != null)
            {
                this.minId = pCopy.MinId;
                this.maxId = pCopy.MaxId;

                // The new object uses the same list instance as pCopy, so changes through either
                // one show in both.
                if (pCopy.Prices != null)
                    this.prices = pCopy.Prices;
                else
                    this.prices = new List<XmlCommon_Price>();
            }
            else
                Init_Common_Prices(-1, -1, null);
        }
        #endregion


        #region Public methods =======================================================
        /// <summary>
        /// Generates the string of the object at default tab level.
        /// </summary>
        /// <returns>The final string to return.</returns>
        public override string ToString()
        {
            return (ToString(0));
        }

        /// <summary>
        /// Generates the string of the object.
        /// </summary>
        /// <param name="tabLevel">The tab level to use while generating the string.</param>
        /// <returns>The final string to return.</returns>
        public string ToString(int tabLevel)
        {
            string tempString = "";

            // Unlike the Messages header, no MinId or MaxId range is printed, and the header has
            // no tab prefix.
            tempString = "Prices:";

            if (prices != null)
                for (int i = 0; i < prices.Count; i++)
                    tempString = tempString + Environment.NewLine + prices[i].ToString(tabLevel + 1);

            return (tempString);
        }

        /// <summary>
        /// Gets the index of the price that corresponds to Id.
        /// </summary>
        /// <param name="pId">The Id the price from which get the index.</param>
        /// <returns>The index in the array.</returns>
        public int GetIndex(int pId)
        {
            int ret = -1;

            // Returns -1 when the list is null or no Id matches. With duplicates, the first match
            // is found.
            if (prices != null)
                ret = prices.FindIndex((XmlCommon_Price p) => p.Id == pId);

            return (ret);
        }

        /// <summary>
        /// Creates a new price, with the specified Id, and it adds it to the list of prices.
        /// </summary>
        /// <param name="pId">The price Id to create.</param>
        /// <param name="pDefaultPrice">The price to use as a default.</param>
        /// <returns>Returns the result of the operation.</returns>
        public GigaTouchGlobal.RetCodes CreatePrice(int pId, XmlCommon_Price pDefaultPrice)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            XmlCommon_Price tempPrice = null;
            int listIndex = -1;

            try
            {
                // With a null pDefaultPrice the new price has value 0. An existing Id is replaced
                // in place; a new one is added at the end.
                tempPrice = new XmlCommon_Price(pId, pDefaultPrice);

                #region Adding the price
                listIndex = GetIndex(pId);
                if (ret != GigaTouchGlobal.RetCodes.Ok || listIndex == -1)
                {
                    this.prices.Add(tempPrice);
                    ret = GigaTouchGlobal.RetCodes.Ok;
                }
                else
                    this.prices[listIndex] = tempPrice;
                #endregion
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return (ret);
        }

        /// <summary>
        /// Removes the specified price from the list.
        /// </summary>
        /// <param name="pId">The Id of the price to remove.</param>
        /// <returns>Returns the result of the operation.</returns>
        public GigaTouchGlobal.RetCodes RemovePrice(int pId)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            int listIndex = -1;

            try
            {
                listIndex = GetIndex(pId);
                // Only the first price with pId is removed. Returns PriceNotFound when there is
                // none.
                if (ret == GigaTouchGlobal.RetCodes.Ok && listIndex != -1)
                    this.prices.RemoveAt(listIndex);
                else
                    ret = GigaTouchGlobal.RetCodes.PriceNotFound;
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return (ret);
        }

        /// <summary>
        /// Sorts the lists.
        /// </summary>
        /// <returns>Returns the result of the operation.</returns>
        public GigaTouchGlobal.RetCodes Sort()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // Ascending Id order. List.Sort is not stable, so prices with equal Ids may change
                // order.
                prices.Sort((XmlCommon_Price a, XmlCommon_Price b) => a.Id < b.Id ? -1 : a.Id == b.Id ? 0 : 1);
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return (ret);
        }

        /// <summary>
        /// Align prices to a specified list of valid IDs.
        /// </summary>
        /// <param name="pValidIds">The valid list of IDs.</param>
        /// <param name="pOffsets">The list of offsets related to the valid IDs.</param>
        /// <returns>Returns the result of the operation.</returns>
        public GigaTouchGlobal.RetCodes AlignPrices(List<int> pValidIds, List<int> pOffsets)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            int listIndex = -1;
            decimal priceValue = 0.0M;

            try
            {
                // Does nothing and returns Ok if any list is null. pValidIds and pOffsets are
                // sorted in place, and the caller sees the new order.
                if (prices != null && pValidIds != null && pOffsets != null)
                {
                    pValidIds.Sort();
                    pOffsets.Sort();
                    Sort();

                    for (int i = 0; i < pOffsets.Count; i++)
                    {
                        // The fill value starts again at 0 for each offset. It can only be taken
                        // from base Id 0 of that same offset.
                        priceValue = 0.0M;
                        for (int j = 0; j < pValidIds.Count; j++)
                        {
                            // Example: valid {0, 1, 2}, offset {10}, existing prices 10 = 5.00 and
                            // 12. Price 10 sets the fill value to 5.00, 11 is added with 5.00, and
                            // 12 is left as it is. Without a price 10, both 10 and 11 are added
                            // with 0.
                            listIndex = GetIndex(pValidIds[j] + pOffsets[i]);
                            if (listIndex != -1)
                            {
                                // Existing prices are never changed. Because the Ids are sorted,
                                // base Id 0 comes before every positive Id. Negative Ids come
                                // before it and are filled with 0.
                                if (pValidIds[j] == 0)
                                    priceValue = prices[listIndex].PriceValue;
                            }
                            else
                                prices.Add(new XmlCommon_Price(pValidIds[j] + pOffsets[i], priceValue));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return (ret);
        }

        /// <summary>
        /// Changes the ID value.
        /// </summary>
        /// <param name="pOldId">The previous ID.</param>
        /// <param name="pNewId">The new ID.</param>
        /// <returns>Returns the result of the operation.</returns>
        public GigaTouchGlobal.RetCodes ChangeId(int pOldId, int pNewId)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            int index = -1;

            try
            {
                // Returns Ok whether or not pOldId exists, and renames only the first match. The
                // list is not re-sorted.
                index = GetIndex(pOldId);
                if (index != -1)
                    this.prices[index].Id = pNewId;
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return (ret);
        }
        #endregion
    } //end class XmlCommon_Prices
} //end namespace
