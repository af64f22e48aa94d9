/*
 * Price list serialized under the root element "Prices" and built on XmlCommon_Prices, whose
 * Init_Common_Prices stores an id range and the list. The constructors default to -1, -1 and null.
 * GetPrice and SetPrice find entries by Id, and SetPrice replaces the first match with a new
 * XmlCommon_Price built from its argument.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

using GigaTouch.GTGlobal;

namespace GigaTouch.XmlConversion.Products
{
	[XmlRoot("Prices")]
	public class XmlProducts_Prices : XmlCommon_Prices
	{
		#region COSTRUTTORI

		public XmlProducts_Prices() : base()
		{
            Init_Common_Prices(-1, -1, null);
        }

		public XmlProducts_Prices(Int32 pMinId, Int32 pMaxId, List<XmlCommon_Price> pPrices)
		{
            Init_Common_Prices(pMinId, pMaxId, pPrices);
        }

		public XmlProducts_Prices(XmlProducts_Prices pCopy) : base()
		{
			if (pCopy != null)
			{
				Init_Common_Prices(pCopy.MinId, pCopy.MaxId, pCopy.Prices);
            }
			else
			{
                Init_Common_Prices(-1, -1, null);
			}
        }

        #endregion COSTRUTTORI
        
		#region METODI

		/// <summary>
		/// Returns the first price whose Id matches, or null when none does.
		/// </summary>
		public XmlCommon_Price GetPrice(Int32 pId)
		{
            return Prices.Find(delegate(XmlCommon_Price msg) { return msg.Id == pId; });
        }

		/// <summary>
		/// A null pPrice returns Ok with nothing changed, and an Id with no match returns
		/// PriceNotFound, so this method only replaces entries and never adds one.
		/// </summary>
		public GigaTouchGlobal.RetCodes SetPrice(XmlCommon_Price pPrice)
		{
			GigaTouchGlobal.RetCodes retcod     = GigaTouchGlobal.RetCodes.Ok;
			Int32 index                         = -1;

			try
			{
				if (pPrice != null)
				{
					index = Prices.FindIndex(delegate(XmlCommon_Price m) { return m.Id == pPrice.Id; });

				    if (index != -1)
				    {
					    this.Prices[index] = new XmlCommon_Price(pPrice);
				    }
				    else
				    {
					    retcod = GigaTouchGlobal.RetCodes.PriceNotFound;
				    }
                }
            }
            catch (Exception e)
            {
                retcod = GigaTouchGlobal.WriteException(e);
            }

            return retcod;
		}

		#endregion METODI

	}
}
