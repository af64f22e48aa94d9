/*
 * Keeps a list of price lines identified by their Id, together with MinId and MaxId, and
 * serializes them as two attributes plus one PriceLine element per line. GetIndex finds the first
 * line with a given Id, and the create, remove, rename and align operations all locate lines
 * through it. AlignPriceLines trims and fills the list against a grid of valid ids combined with
 * offsets, calling Sort first. The methods returning RetCodes catch exceptions, pass them to
 * WriteException and return its code instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using static GigaTouch.GigaTouchGlobal;

namespace GigaTouch.XmlConversion
{
    public class XmlCommon_PriceLines
    {
        /// <summary>
        /// With this DefaultValue an XmlSerializer omits the attribute while the value is -1, and
        /// an absent attribute leaves the field at its -1 initializer.
        /// </summary>
        [DefaultValue(-1)]
        [XmlAttribute("MinId")]
        public int MinId
        {
            get { return minId; }
            set { minId = value; }
        }

        [DefaultValue(-1)]
        [XmlAttribute("MaxId")]
        public int MaxId
        {
            get { return maxId; }
            set { maxId = value; }
        }
        [XmlElement("PriceLine")]
        public List<XmlCommon_PriceLine> PriceLines
        {
            get
            {
                return priceLines;
            }
            // Null is replaced by an empty list so the collection is never null after assignment;
            // a non-null list is kept by reference, not copied.
            set
            {
                if (value != null)
                {
                    priceLines = value;
                }
                else
                {
                    priceLines = new List<XmlCommon_PriceLine>();
                }
            }
        }

        private int minId = -1;
        private int maxId = -1;
        private List<XmlCommon_PriceLine> priceLines;

        public XmlCommon_PriceLines()
        {
            Init_Common_PriceLines(-1, -1, null);
        }
        public XmlCommon_PriceLines(int pMinId, int pMaxId, List<XmlCommon_PriceLine> pPriceLines)
        {
            Init_Common_PriceLines(pMinId, pMaxId, pPriceLines);
        }
        /// <summary>
        /// Copies the given list into a new one, so later adds or removes on the caller's list
        /// don't affect this object; null yields an empty list.
        /// </summary>
        public void Init_Common_PriceLines(int pMinId, int pMaxId, List<XmlCommon_PriceLine> pPriceLines)
        {
            minId = pMinId;
            maxId = pMaxId;
            if (pPriceLines != null)
            {
                priceLines = new List<XmlCommon_PriceLine>(pPriceLines);
            }
            else
            {
                priceLines = new List<XmlCommon_PriceLine>();
            }
        }
        public XmlCommon_PriceLines(XmlCommon_PriceLines pCopy)
        {
            if (pCopy != null)
            {
                minId = pCopy.MinId;
                maxId = pCopy.MaxId;
                if (pCopy.PriceLines != null)
                {
                    priceLines = new List<XmlCommon_PriceLine>(pCopy.PriceLines);
                }
                else
                {
                    priceLines = new List<XmlCommon_PriceLine>();
                }
            }
            else
            {
                Init_Common_PriceLines(-1, -1, null);
            }

        }

        public override string ToString()
        {
            return ToString(0);
        }
        /// <summary>
        /// The header ignores tabLevel and gets no leading newline; each line is rendered one level
        /// deeper and preceded by a newline.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string strValue = "";
            strValue = "PriceLines:";

            if (priceLines != null)
            {
                for (int i = 0; i < priceLines.Count; i++)
                {
                    strValue += Environment.NewLine + priceLines[i].ToString(tabLevel + 1);
                }
            }
            return strValue;
        }
        public int GetIndex(int pId)
        {
            int result = -1;
            if (priceLines != null)
                result = priceLines.FindIndex(p => p.Id == pId);
            return result;
        }
        /// <summary>
        /// Appends a new line when no line has pId; otherwise replaces the first line with that Id
        /// at the same position, so the order is kept and no second line for that Id is added.
        /// </summary>
        public RetCodes CreatePriceLine(int pId, XmlCommon_PriceLine pDefaultPrice)
        {
            RetCodes result = RetCodes.Ok;
            XmlCommon_PriceLine priceLine = null;
            int index = -1;
            try
            {
                priceLine = new XmlCommon_PriceLine(pId, pDefaultPrice);
                index = GetIndex(pId);
                if (result != RetCodes.Ok || index == -1)
                {
                    priceLines.Add(priceLine);
                    result = RetCodes.Ok;
                }
                else
                {
                    priceLines[index] = priceLine;
                }

            }
            catch (Exception ex)
            {
                result = WriteException(ex);
            }
            return result;
        }
        /// <summary>
        /// Only the first line with pId is removed; when none exists the result is
        /// PriceLineNotFound.
        /// </summary>
        public RetCodes RemovePriceLine(int pId)
        {
            RetCodes result = RetCodes.Ok;
            int index = -1;
            try
            {
                index = GetIndex(pId);
                if ((result == RetCodes.Ok) && (index != -1))
                {
                    priceLines.RemoveAt(index);
                }
                else
                {
                    result = RetCodes.PriceLineNotFound;
                }
            }
            catch (Exception ex)
            {
                result = WriteException(ex);
            }
            return result;
        }
        public RetCodes Sort()
        {
            RetCodes result = RetCodes.Ok;

            try
            {
                // Orders by ascending Id; List.Sort is not stable, so lines sharing an Id may
                // change their relative order.
                priceLines.Sort((first, second) => first.Id < second.Id ? -1 : first.Id == second.Id ? 0 : 1);
            }
            catch (Exception ex)
            {
                result = WriteException(ex);
            }

            return result;
        }
        /// <summary>
        /// Both argument lists are sorted in place, so the caller sees them reordered. When any of
        /// the three lists is null nothing changes and Ok is returned.
        /// </summary>
        public RetCodes AlignPriceLines(List<int> pValidIds, List<int> pOffsets)
        {
            RetCodes result = RetCodes.Ok;

            int index = -1;
            int defaultValue = 0;
            bool found = false;

            try
            {
                if (priceLines != null && pValidIds != null && pOffsets != null)
                {
                    pValidIds.Sort();
                    pOffsets.Sort();
                    Sort();

                    // First pass removes every line whose Id isn't some valid id plus some offset;
                    // i-- keeps the element that slides into slot i from being skipped.
                    for (int i = 0; i < priceLines.Count; i++)
                    {
                        found = false;
                        for (int o = 0; o < pOffsets.Count; o++)
                        {
                            for (int v = 0; v < pValidIds.Count; v++)
                            {
                                if (priceLines[i].Id == pValidIds[v] + pOffsets[o])
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if (found)
                                break;
                        }

                        if (!found)
                        {
                            priceLines.RemoveAt(i);
                            i--;
                        }
                    }

                    for (int o = 0; o < pOffsets.Count; o++)
                    {
                        defaultValue = 0;
                        for (int v = 0; v < pValidIds.Count; v++)
                        {
                            index = GetIndex(pValidIds[v] + pOffsets[o]);
                            if (index != -1)
                            {
                                // Valid ids are sorted ascending, so 0 is met before the positive
                                // ids it serves; any negative valid ids come earlier and are
                                // created with 0.
                                if (pValidIds[v] == 0)
                                {
                                    defaultValue = priceLines[index].PriceLineValue;
                                }
                            }
                            else
                            {
                                priceLines.Add(new XmlCommon_PriceLine(pValidIds[v] + pOffsets[o], defaultValue));
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                result = WriteException(ex);
            }
            return result;
        }
        /// <summary>
        /// Renames only the first line with pOldId and returns Ok even when no line has it; pNewId
        /// is written without looking at other lines, so two lines can end up sharing an Id.
        /// </summary>
        public RetCodes ChangeId(int pOldId, int pNewId)
        {
            RetCodes result = RetCodes.Ok;
            int index = -1;
            try
            {
                index = GetIndex(pOldId);
                if (index != -1)
                {
                    priceLines[index].Id = pNewId;
                }
            }
            catch (Exception ex)
            {
                result = WriteException(ex);
            }
            return result;
        }
    }
}
