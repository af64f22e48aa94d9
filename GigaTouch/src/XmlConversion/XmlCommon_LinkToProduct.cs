/*
 * Holds one category-to-product link as a product code and a numeric Id, both serialized as XML
 * attributes; the copy constructor turns a null source into the defaults.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace GigaTouch.XmlConversion
{
	public class XmlCommon_LinkToProduct
	{
		#region AttributesXML
		string code = "000000";

		[XmlAttribute("Code")]
		public string Code
		{
			get { return code; }
			set { code = value; }
		}
		#endregion

		#region AttributesINT
		int id = -1;

        [XmlAttribute("Id")]
		[DefaultValue(-1)]
		public int Id
		{
			get { return id; }
			set { id = value; }
		}
		#endregion

		#region Inits
		public XmlCommon_LinkToProduct()
		{
			Init_Categories_LinkToProduct(-1, "000000");
		}

		public XmlCommon_LinkToProduct(int pId, string pProductCode)
		{
			Init_Categories_LinkToProduct(pId, pProductCode);
		}

		private void Init_Categories_LinkToProduct(int pId, string pProductCode)
		{
			id		= pId;
			code	= pProductCode;
		}

		public XmlCommon_LinkToProduct(XmlCommon_LinkToProduct pCopy)
        {
            if (pCopy != null)
            {
				id		= pCopy.Id;
				code	= pCopy.Code;
            }
            else
				Init_Categories_LinkToProduct(-1, "000000");
        }
        #endregion

        #region Methods
        public override string ToString()
        {
            return ToString(0);
        }

        public string ToString(int tabLevel)
        {
            string wRetVal = "";
            
            // The text begins with a newline, and XmlCommon_Category.ToString adds its own newline
            // before each link.
            wRetVal = System.Environment.NewLine + GigaTouch.GTGlobal.StringManager.AddTab(tabLevel) + "LinkToProduct: code=" + code;
            
            return wRetVal;
        }
        #endregion
    }
}
