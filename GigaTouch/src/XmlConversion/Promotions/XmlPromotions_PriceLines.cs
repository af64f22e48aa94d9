/*
 * Holds the promotions price lines under the XML root PriceLines, relying on XmlCommon_PriceLines
 * for the list and the Id bounds. Lines are found and replaced by Id; SetPriceLine only replaces
 * lines already present.
 */
#region  --- NAMESPACES ---
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using GigaTouch.GTGlobal;
#endregion --- NAMESPACES ---

namespace GigaTouch.XmlConversion.Promotions
{
	[XmlRoot("PriceLines")]
	public class XmlPromotions_PriceLines:XmlCommon_PriceLines
	{
		//// --- Constructors ---
		public XmlPromotions_PriceLines()
		{
			this.Init_Common_PriceLines(-1, -1, null);
		}
		public XmlPromotions_PriceLines(int pMinId, int pMaxId, List<XmlCommon_PriceLine> pPriceLines)
		{
			this.Init_Common_PriceLines(pMinId, pMaxId, pPriceLines);
		}
		public XmlPromotions_PriceLines(XmlPromotions_PriceLines pCopy)
		{
			if (pCopy != null)
			{
				this.Init_Common_PriceLines(pCopy.MinId, pCopy.MaxId, pCopy.PriceLines);
			}
			else
			{
				// A null copy gets the same -1, -1, null arguments as the parameterless
				// constructor.
				this.Init_Common_PriceLines(-1, -1, null);
			}
		}
		//// --- Methods ---
		public XmlCommon_PriceLine GetPriceLine(int pId)
		{
			// Returns the first line with that Id, or null when none matches.
			return (this.PriceLines.Find(priceLine => priceLine.Id == pId));
		}
		public GigaTouchGlobal.RetCodes SetPriceLine(XmlCommon_PriceLine pPriceLine)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			int i = -1;

			try
			{
				if (pPriceLine != null)
				{
					// Only the first line with a matching Id is replaced, by a new object built
					// from pPriceLine; a null argument changes nothing and still returns Ok.
					i = this.PriceLines.FindIndex(m => m.Id == pPriceLine.Id);
					if (i != -1)
					{
						PriceLines[i] = new XmlCommon_PriceLine(pPriceLine);
					}
					else
					{
						ret = GigaTouchGlobal.RetCodes.PriceLineNotFound;
					}
				}
			}
			catch(Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}

			return ret;
		}

	}
}
