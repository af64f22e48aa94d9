using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GigaTouch.XmlConversion.Products
{
	[XmlRoot("PriceLines")]
	public class XmlProducts_PriceLines : XmlCommon_PriceLines
	{
		#region Constructors
		/// <summary>
		/// Overload.
		/// Costruttore per l'istanziazione.
		///	Genera l'oggetto vuoto e inizializzato correttamente
		/// </summary>
		public XmlProducts_PriceLines()
		{
			Init_Common_PriceLines(-1, -1, null);
		}

		/// <summary>
		/// Overload.
		/// Costruttore con valori espliciti
		///	Genera l'oggetto inizializzato con i valori passati
		/// </summary>
		public XmlProducts_PriceLines(int pMinId, int pMaxId, List<XmlCommon_PriceLine> pPriceLines)
		{
			Init_Common_PriceLines(pMinId, pMaxId, pPriceLines);
		}

		/// <summary>
		/// Overload.
		/// Costruttore per la copia.
		/// Genera l'oggetto imizializzato con i valori dell'oggetto passato
		/// </summary>
		public XmlProducts_PriceLines(XmlProducts_PriceLines pCopy)
		{
			if (pCopy != null)
			{
				Init_Common_PriceLines(pCopy.MinId, pCopy.MaxId, pCopy.PriceLines);
			}
			else
			{
				Init_Common_PriceLines(-1, -1, null);
			}
		}
		#endregion

		#region FromId
		/// <summary>
		/// List.Find returns the first line with this id, or null when none matches.
		/// </summary>
		public XmlCommon_PriceLine GetPriceLine(int pId)
		{
			return this.PriceLines.Find(priceLine => priceLine.Id == pId);
		}

		public GigaTouchGlobal.RetCodes SetPriceLine(XmlCommon_PriceLine pPriceLine)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			int foundIndex = -1;

			try
			{
				if (pPriceLine != null)
				{
					// Only the first line with this id is replaced. An unknown id is not added and
					// gives PriceLineNotFound. A null argument returns Ok and changes nothing.
					foundIndex = this.PriceLines.FindIndex(m => m.Id == pPriceLine.Id);

					if (foundIndex != -1)
					{
						// Stores a new object built from pPriceLine, not the caller's instance.
						this.PriceLines[foundIndex] = new XmlCommon_PriceLine(pPriceLine);
					}
					else
					{
						ret = GigaTouchGlobal.RetCodes.PriceLineNotFound;
					}
				}
			}
			catch (Exception __e)
			{
				ret = GigaTouchGlobal.WriteException(__e);
			}

			return ret;
		}
		#endregion
	}
}
