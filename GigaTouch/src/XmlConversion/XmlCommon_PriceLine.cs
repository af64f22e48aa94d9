using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

using GigaTouch.GTGlobal;


namespace GigaTouch.XmlConversion
{
    /// <summary>
    /// Enables the deserialization of a PriceLine element in a XML file.
    /// </summary>
    public class XmlCommon_PriceLine
    {
        #region private variables
        private int id = -1;
        /// <summary>
        /// Unlike XmlCommon_Price, the value is a whole number.
        /// </summary>
        private int priceLineValue = 0;
        #endregion


        #region Public properties
        /// <summary>
        /// Deserializes the Id attribute from Xml before creating the object.
        /// </summary>
        [XmlAttribute("Id")]
        public int Id
        {
            get { return id; }
            set { this.id = value; }
        }

        /// <summary>
        /// Deserializes the Value attribute from Xml before creating the object.
        /// </summary>
        [XmlAttribute("Value")]
        public string PriceValueString
        {
            get { return priceLineValue.ToString(); }
            // An empty attribute reads as 0. Otherwise int.Parse uses the current culture: text
            // such as "1.5" throws FormatException, and values outside the int range throw
            // OverflowException.
            set { this.priceLineValue = (value == "" ? 0 : int.Parse(value)); }
        }

        /// <summary>
        /// Gets or sets the PriceLine value.
        /// </summary>
        [XmlIgnore]
        public int PriceLineValue
        {
            get { return priceLineValue; }
            set { priceLineValue = value; }
        }
#endregion



#region primitives, constructors & destructors ================================================
        /// <summary>
        /// Default constructor.
        /// </summary>
        public XmlCommon_PriceLine()
        {
            Init_Common_PriceLine(-1, 0);
        }

        /// <summary>
        /// Default constructor with Id as parameter.
        /// </summary>
        /// <param name="pId">The Id to set.</param>
        public XmlCommon_PriceLine(int pId)
        {
            Init_Common_PriceLine(pId, 0);
        }

        /// <summary>
        /// Default constructor with Id and PriceLineValue as parameters.
        /// </summary>
        /// <param name="pId">The Id to set.</param>
        /// <param name="pPriceLineValue">The PriceLineValue to set.</param>
        public XmlCommon_PriceLine(int pId, int pPriceLineValue)
        {
            Init_Common_PriceLine(pId, pPriceLineValue);
        }

        /// <summary>
        /// pLanguageId is stored as the price line Id.
        /// </summary>
        private void Init_Common_PriceLine(int pLanguageId, int pPriceLineValue)
        {
            this.id = pLanguageId;
            this.priceLineValue = pPriceLineValue;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="pCopy">The XmlCommon_PriceLine to copy.</param>
        public XmlCommon_PriceLine(XmlCommon_PriceLine pCopy)
        {
            if (pCopy != null)
            {
                this.id = pCopy.Id;
                this.priceLineValue = pCopy.PriceLineValue;
            }
            else
                Init_Common_PriceLine(-1, 0);
        }

        /// <summary>
        /// Copy constructor with new Id specified.
        /// </summary>
        /// <param name="pNewId">The Id to set.</param>
        /// <param name="pCopy">The XmlCommon_PriceLine to copy.</param>
        public XmlCommon_PriceLine(int pNewId, XmlCommon_PriceLine pCopy)
        {
            // A null pCopy still keeps pNewId, with value 0.
            if (pCopy != null)
            {
                this.id = pNewId;
                this.priceLineValue = pCopy.PriceLineValue;
            }
            else
                Init_Common_PriceLine(pNewId, 0);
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
            // Example: Id 4 and value 250 give "PriceLine: Id=4", a tab and "Value=250", after a
            // new line and the AddTab prefix.
            return (Environment.NewLine + StringManager.AddTab(tabLevel) + "PriceLine: Id=" + this.id + "\tValue=" + this.priceLineValue);
        }
#endregion
    } //end class XmlCommon_PriceLine
} //end namespace
