using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

using GigaTouch.GTGlobal;

namespace GigaTouch.XmlConversion
{
    /// <summary>
    /// Enables the deserialization of a Price element in a <see cref="XmlCommon_Prices"/> derived class.
    /// </summary>
    public class XmlCommon_Price
    {
        #region private variables
        private int id = -1;
        /// <summary>
        /// Decimal keeps the scale of the value, so 12.50 stays 12.50 and is not shortened to 12.5.
        /// </summary>
        private decimal priceValue = 0.0M;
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
            // The Value attribute is written and read only through
            // ConversionManager.ToPointedDecimal and FromPointedDecimal. An empty attribute reads
            // as 0.
            get { return ConversionManager.ToPointedDecimal(priceValue); }
            set { priceValue = (value == "" ? 0.0M : ConversionManager.FromPointedDecimal(value)); }
        }

        /// <summary>
        /// Gets or sets the Price value.
        /// </summary>
        [XmlIgnore]
        public decimal PriceValue
        {
            get { return priceValue; }
            set { priceValue = value; }
        }
        #endregion


        #region primitives, constructors & destructors ================================================
        /// <summary>
        /// Default constructor.
        /// </summary>
        public XmlCommon_Price()
        {
            Init_Common_Price(-1, 0.0M);
        }

        /// <summary>
        /// Default constructor with Id as parameter.
        /// </summary>
        /// <param name="pId">The Id to set.</param>
        public XmlCommon_Price(int pId)
        {
            Init_Common_Price(pId, 0.0M);
        }

        /// <summary>
        /// Default constructor with Id and PriceValue as parameters.
        /// </summary>
        /// <param name="pId">The Id to set.</param>
        /// <param name="pPriceValue">The PriceValue to set.</param>
        public XmlCommon_Price(int pId, decimal pPriceValue)
        {
            Init_Common_Price(pId, pPriceValue);
        }

        /// <summary>
        /// pLanguageId is stored as the price Id.
        /// </summary>
        private void Init_Common_Price(int pLanguageId, decimal pPriceValue)
        {
            this.id = pLanguageId;
            this.priceValue = pPriceValue;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="pCopy">The XmlCommon_Price to copy.</param>
        public XmlCommon_Price(XmlCommon_Price pCopy)
        {
            if (pCopy != null)
            {
                this.id = pCopy.Id;
                this.priceValue = pCopy.PriceValue;
            }
            else
                Init_Common_Price(-1, 0.0M);
        }

        /// <summary>
        /// Copy constructor with new Id specified.
        /// </summary>
        /// <param name="pNewId">The Id to set.</param>
        /// <param name="pCopy">The XmlCommon_Price to copy.</param>
        public XmlCommon_Price(int pNewId, XmlCommon_Price pCopy)
        {
            // A null pCopy still keeps pNewId, with value 0. CreatePrice relies on this when it is
            // given no default price.
            if (pCopy != null)
            {
                this.id = pNewId;
                this.priceValue = pCopy.PriceValue;
            }
            else
                Init_Common_Price(pNewId, 0.0M);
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
            // The decimal is printed in the current culture. Example: Id 3 and 12.50 give "Price:
            // Id=3", a tab and "Value=12.50". Some cultures print a comma instead of the point.
            return (Environment.NewLine + StringManager.AddTab(tabLevel) + "Price: Id=" + this.id + "\tValue=" + this.priceValue);
        }
        #endregion
    } //end class XmlCommon_Price
} //end namespace
