/*
 * Represents one element of a promotion, serialized as the XML attributes Id, Code and Type, and
 * defaults to -1, "000000" and P. Because Id carries DefaultValue(-1), XmlSerializer leaves that
 * attribute out when Id is -1. The enum is serialized through the ElementTypeString property, and
 * ElementType is excluded from XML.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace GigaTouch.XmlConversion.Promotions
{
	#region PromotionElement
	public class XmlPromotions_PromotionElement
	{
		private GigaTouchGlobal.PromotionElementType elementType;

		//--------------------------
		// PromotionElement - Props
		//--------------------------

		[XmlAttribute("Id"), DefaultValue(-1)]
		public int Id { get { return id; } set { id = value; } }
		[XmlAttribute("Code")]
		public string Code { get { return code; } set { code = value; } }

		/// <summary>
		/// The getter writes the enum name. The setter compares case-insensitively with P's name:
		/// "p" or "P" gives enum value 0, and any other text gives value 1. A null value throws on
		/// ToUpper.
		/// </summary>
		[XmlAttribute("Type")]
		public string ElementTypeString { get { return elementType.ToString(); } set { elementType = (GigaTouchGlobal.PromotionElementType)(value.ToUpper() == GigaTouchGlobal.PromotionElementType.P.ToString().ToUpper() ? 0 : 1); } }
		[XmlIgnore]
		public GigaTouchGlobal.PromotionElementType ElementType { get { return elementType; } set { elementType = value; } }

		private int id = -1;
		private string code = "000000";

		//-----------------------------
		// PromotionElement - Functions
		//-----------------------------
		public XmlPromotions_PromotionElement()
		{
			Init_Promotions_PromotionElement(-1, "000000", GigaTouchGlobal.PromotionElementType.P);
		}
		public XmlPromotions_PromotionElement(int pId, string pProductCode, GigaTouchGlobal.PromotionElementType pType)
		{
			Init_Promotions_PromotionElement(pId, pProductCode, pType);
		}
		private void Init_Promotions_PromotionElement(int pId, string pProductCode, GigaTouchGlobal.PromotionElementType pType)
		{
			id = pId;
			code = pProductCode;
			elementType = pType;
		}
		public XmlPromotions_PromotionElement(XmlPromotions_PromotionElement pCopy)
		{
			if(pCopy != null)
			{
				id = pCopy.Id;
				code = pCopy.Code;
				elementType = pCopy.ElementType;
			}
			else
			{
				Init_Promotions_PromotionElement(-1, "000000", GigaTouchGlobal.PromotionElementType.P);
			}
		}

		public override string ToString()
		{
			return ToString(0);
		}
		/// <summary>
		/// For example, tabLevel 1 with id 5 and code 000123 gives a new line, one AddTab(1) indent
		/// and "PromotionElement: [5]  code=000123 type=P".
		/// </summary>
		public string ToString(int tabLevel)
		{
			return System.Environment.NewLine + GigaTouch.GTGlobal.StringManager.AddTab(tabLevel) + "PromotionElement: [" + id.ToString() + "]  code=" + code + " type=" + elementType.ToString();
		}
	}
	#endregion PromotionElement


}
