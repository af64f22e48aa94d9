/*
 * Maps the "Products" XML element onto an object and back, adding to the shared product data of
 * XmlCommon_Products a structure version, a machine type, seventeen price and price-line first
 * ids, and four picture box sizes. The public constructors and the null branch of the copy
 * constructor all pass through Init_Products_Products, which first hands the read-only flag, the
 * product list and five name, description and picture ids to Init_Common_Products and then sets
 * the fields kept here. The copy constructor sets these members itself. The field initializers and
 * the defaults passed by the short constructors hold the same values: -1 for ids, 200 for sizes.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using GigaTouch.GTGlobal;
using System.ComponentModel;

namespace GigaTouch.XmlConversion.Products {
	/// <summary>
	/// Serialized as the root element "Products". Every member of this class is written as an
	/// attribute of that element.
	/// </summary>
	[XmlRoot("Products")]
	public class XmlProducts_Products : XmlCommon_Products {

		/// <summary>
		/// The XML sees this only through StructureVersionString, so any change to how
		/// FlexibleVersion prints or parses changes the file format.
		/// </summary>
		private FlexibleVersion structureVersion = GigaTouchGlobal.DefaultValue_Version;

		/// <summary>
		/// Used when a deserialized file has no MachineType attribute. It matches the value the
		/// default constructors pass in.
		/// </summary>
		private string machineType = "FF";

		/// <summary>
		/// No constructor or Init step sets this, so it keeps whatever the XML or a caller gives
		/// it, or 0.
		/// </summary>
		private int initMarker;

		/// <summary>
		/// First id of each of twelve price groups. -1 is the unset value, and it matches the
		/// DefaultValue attributes below, so an id left at -1 is not written to the XML.
		/// </summary>
		private int prices1FirstId = -1;

		private int prices2FirstId = -1;

		private int prices3FirstId = -1;

		private int prices4FirstId = -1;

		private int prices5FirstId = -1;

		private int prices6FirstId = -1;

		private int prices7FirstId = -1;

		private int prices8FirstId = -1;

		private int prices9FirstId = -1;

		private int prices10FirstId = -1;

		private int prices11FirstId = -1;

		private int prices12FirstId = -1;

		/// <summary>
		/// First ids of five price-line groups, kept to the same -1 rule as the price ids.
		/// </summary>
		private int priceLines1FirstId = -1;

		private int priceLines2FirstId = -1;

		private int priceLines3FirstId = -1;

		private int priceLines4FirstId = -1;

		private int priceLines5FirstId = -1;

		/// <summary>
		/// Sizes of the selection and info picture boxes. They start at 200, which is also their
		/// DefaultValue.
		/// </summary>
		private int selectionPictureBoxWidth = 200;

		private int selectionPictureBoxHeight = 200;

		private int infoPictureBoxWidth = 200;

		private int infoPictureBoxHeight = 200;

		/// <summary>
		/// Set from the same pReadOnly value that Init_Products_Products also gives to
		/// Init_Common_Products.
		/// </summary>
		private bool readOnly;

		/// <summary>
		/// The XML form of structureVersion. Reading goes through ToString and writing builds a new
		/// FlexibleVersion from the attribute text, so the version must survive that round trip.
		/// </summary>
		[XmlAttribute("StructureVersion")]
		public string StructureVersionString
		{
			get { return structureVersion.ToString(); }
			set { structureVersion = new FlexibleVersion(value); }
		}

		/// <summary>
		/// Hidden from XmlSerializer so the version is only written once, as the string attribute
		/// above.
		/// </summary>
		[XmlIgnore]
		public FlexibleVersion StructureVersion
		{
			get { return structureVersion; }
			set { structureVersion = value; }
		}

		/// <summary>
		/// Has no DefaultValue, so XmlSerializer writes it even when it still holds "FF". It is
		/// left out only when it is null.
		/// </summary>
		[XmlAttribute("MachineType")]
		public string MachineType
		{
			get { return machineType; }
			set { machineType = value; }
		}

		/// <summary>
		/// XmlSerializer skips an attribute whose value equals its DefaultValue. For example,
		/// Prices1FirstId = -1 writes nothing and 40 writes Prices1FirstId="40". When the attribute
		/// is missing on reading, the field keeps its -1 initializer. The other price ids follow
		/// the same rule.
		/// </summary>
		[XmlAttribute("Prices1FirstId")]
		[DefaultValue(-1)]
		public int Prices1FirstId
		{
			get { return prices1FirstId; }
			set { prices1FirstId = value; }
		}

		[XmlAttribute("Prices2FirstId")]
		[DefaultValue(-1)]
		public int Prices2FirstId
		{
			get { return prices2FirstId; }
			set { prices2FirstId = value; }
		}

		[XmlAttribute("Prices3FirstId")]
		[DefaultValue(-1)]
		public int Prices3FirstId
		{
			get { return prices3FirstId; }
			set { prices3FirstId = value; }
		}

		[XmlAttribute("Prices4FirstId")]
		[DefaultValue(-1)]
		public int Prices4FirstId
		{
			get { return prices4FirstId; }
			set { prices4FirstId = value; }
		}

		[XmlAttribute("Prices5FirstId")]
		[DefaultValue(-1)]
		public int Prices5FirstId
		{
			get { return prices5FirstId; }
			set { prices5FirstId = value; }
		}

		[XmlAttribute("Prices6FirstId")]
		[DefaultValue(-1)]
		public int Prices6FirstId
		{
			get { return prices6FirstId; }
			set { prices6FirstId = value; }
		}

		[XmlAttribute("Prices7FirstId")]
		[DefaultValue(-1)]
		public int Prices7FirstId
		{
			get { return prices7FirstId; }
			set { prices7FirstId = value; }
		}

		[XmlAttribute("Prices8FirstId")]
		[DefaultValue(-1)]
		public int Prices8FirstId
		{
			get { return prices8FirstId; }
			set { prices8FirstId = value; }
		}

		[XmlAttribute("Prices9FirstId")]
		[DefaultValue(-1)]
		public int Prices9FirstId
		{
			get { return prices9FirstId; }
			set { prices9FirstId = value; }
		}

		[XmlAttribute("Prices10FirstId")]
		[DefaultValue(-1)]
		public int Prices10FirstId
		{
			get { return prices10FirstId; }
			set { prices10FirstId = value; }
		}

		[XmlAttribute("Prices11FirstId")]
		[DefaultValue(-1)]
		public int Prices11FirstId
		{
			get { return prices11FirstId; }
			set { prices11FirstId = value; }
		}

		[XmlAttribute("Prices12FirstId")]
		[DefaultValue(-1)]
		public int Prices12FirstId
		{
			get { return prices12FirstId; }
			set { prices12FirstId = value; }
		}

		/// <summary>
		/// These follow the same DefaultValue(-1) rule as the price ids, so a group whose first id
		/// is unset does not appear in the output.
		/// </summary>
		[XmlAttribute("PriceLines1FirstId")]
		[DefaultValue(-1)]
		public int PriceLines1FirstId
		{
			get { return priceLines1FirstId; }
			set { priceLines1FirstId = value; }
		}

		[XmlAttribute("PriceLines2FirstId")]
		[DefaultValue(-1)]
		public int PriceLines2FirstId
		{
			get { return priceLines2FirstId; }
			set { priceLines2FirstId = value; }
		}

		[XmlAttribute("PriceLines3FirstId")]
		[DefaultValue(-1)]
		public int PriceLines3FirstId
		{
			get { return priceLines3FirstId; }
			set { priceLines3FirstId = value; }
		}

		[XmlAttribute("PriceLines4FirstId")]
		[DefaultValue(-1)]
		public int PriceLines4FirstId
		{
			get { return priceLines4FirstId; }
			set { priceLines4FirstId = value; }
		}

		[XmlAttribute("PriceLines5FirstId")]
		[DefaultValue(-1)]
		public int PriceLines5FirstId
		{
			get { return priceLines5FirstId; }
			set { priceLines5FirstId = value; }
		}

		/// <summary>
		/// DefaultValue(200) matches the initializer, so only sizes other than 200 are written. A
		/// missing attribute reads back as 200. The next three sizes work the same way.
		/// </summary>
		[XmlAttribute("SelectionPictureBoxWidth")]
		[DefaultValue(200)]
		public int SelectionPictureBoxWidth
		{
			get { return selectionPictureBoxWidth; }
			set { selectionPictureBoxWidth = value; }
		}

		[XmlAttribute("SelectionPictureBoxHeight")]
		[DefaultValue(200)]
		public int SelectionPictureBoxHeight
		{
			get { return selectionPictureBoxHeight; }
			set { selectionPictureBoxHeight = value; }
		}

		[XmlAttribute("InfoPictureBoxWidth")]
		[DefaultValue(200)]
		public int InfoPictureBoxWidth
		{
			get { return infoPictureBoxWidth; }
			set { infoPictureBoxWidth = value; }
		}

		[XmlAttribute("InfoPictureBoxHeight")]
		[DefaultValue(200)]
		public int InfoPictureBoxHeight
		{
			get { return infoPictureBoxHeight; }
			set { infoPictureBoxHeight = value; }
		}

        /// <summary>
        /// The attribute name starts in lower case, unlike the others. It has no DefaultValue, so
        /// it is always written, 0 included.
        /// </summary>
        [XmlAttribute("initMarker")]
        public int InitMarker
        {
            get { return initMarker; }
            set { initMarker = value;}
        }

		/// <summary>
		/// XmlSerializer needs a parameterless constructor. This one sets the current default
		/// version, "FF", not read-only, a null product list, all ids -1 and all sizes 200.
		/// </summary>
		public XmlProducts_Products()
		{
            Init_Products_Products(GigaTouchGlobal.DefaultValue_Version, "FF", false, null, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 200, 200, 200, 200);
		}

        /// <summary>
        /// Same defaults as the parameterless constructor, but with the caller's version and
        /// machine type.
        /// </summary>
        public XmlProducts_Products(FlexibleVersion pStructureVersion, string pMachineType)
		{
			Init_Products_Products(pStructureVersion, pMachineType, false, null, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 200, 200, 200, 200);
		}

        /// <summary>
        /// Like the two-argument constructor, but the caller also sets the read-only flag.
        /// </summary>
        public XmlProducts_Products(FlexibleVersion pStructureVersion, string pMachineType, bool pReadOnly)
		{
			Init_Products_Products(pStructureVersion, pMachineType, pReadOnly, null, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 200, 200, 200, 200);
		}

        /// <summary>
        /// Takes every value explicitly but always passes false for read-only. The name,
        /// description and picture ids go to the base through Init_Common_Products.
        /// </summary>
        public XmlProducts_Products(FlexibleVersion pStructureVersion, string pMachineType, List<XmlCommon_Product> pProducts, int pNamesFirstId, int pDescriptions1FirstId, int pDescriptions2FirstId, int pSelectionPicturesFirstId, int pInfoPicturesFirstId, int pPrices1FirstId, int pPrices2FirstId, int pPrices3FirstId, int pPrices4FirstId, int pPrices5FirstId, int pPrices6FirstId, int pPrices7FirstId, int pPrices8FirstId, int pPrices9FirstId, int pPrices10FirstId, int pPrices11FirstId, int pPrices12FirstId, int pPriceLines1FirstId, int pPriceLines2FirstId, int pPriceLines3FirstId, int pPriceLines4FirstId, int pPriceLines5FirstId, int pSelectionPictureBoxWidth, int pSelectionPictureBoxHeight, int pInfoPictureBoxWidth, int pInfoPictureBoxHeight)
		{
			Init_Products_Products(pStructureVersion, pMachineType, false, pProducts, pNamesFirstId, pDescriptions1FirstId, pDescriptions2FirstId, pSelectionPicturesFirstId, pInfoPicturesFirstId, pPrices1FirstId, pPrices2FirstId, pPrices3FirstId, pPrices4FirstId, pPrices5FirstId, pPrices6FirstId, pPrices7FirstId, pPrices8FirstId, pPrices9FirstId, pPrices10FirstId, pPrices11FirstId, pPrices12FirstId, pPriceLines1FirstId, pPriceLines2FirstId, pPriceLines3FirstId, pPriceLines4FirstId, pPriceLines5FirstId, pSelectionPictureBoxWidth, pSelectionPictureBoxHeight, pInfoPictureBoxWidth, pInfoPictureBoxHeight);
		}

        /// <summary>
        /// The full form. Every other path except the copy branch reduces to a call with this exact
        /// argument list.
        /// </summary>
        public XmlProducts_Products(FlexibleVersion pStructureVersion, string pMachineType, bool pReadOnly, List<XmlCommon_Product> pProducts, int pNamesFirstId, int pDescriptions1FirstId, int pDescriptions2FirstId, int pSelectionPicturesFirstId, int pInfoPicturesFirstId, int pPrices1FirstId, int pPrices2FirstId, int pPrices3FirstId, int pPrices4FirstId, int pPrices5FirstId, int pPrices6FirstId, int pPrices7FirstId, int pPrices8FirstId, int pPrices9FirstId, int pPrices10FirstId, int pPrices11FirstId, int pPrices12FirstId, int pPriceLines1FirstId, int pPriceLines2FirstId, int pPriceLines3FirstId, int pPriceLines4FirstId, int pPriceLines5FirstId, int pSelectionPictureBoxWidth, int pSelectionPictureBoxHeight, int pInfoPictureBoxWidth, int pInfoPictureBoxHeight)
		{
			Init_Products_Products(pStructureVersion, pMachineType, pReadOnly, pProducts, pNamesFirstId, pDescriptions1FirstId, pDescriptions2FirstId, pSelectionPicturesFirstId, pInfoPicturesFirstId, pPrices1FirstId, pPrices2FirstId, pPrices3FirstId, pPrices4FirstId, pPrices5FirstId, pPrices6FirstId, pPrices7FirstId, pPrices8FirstId, pPrices9FirstId, pPrices10FirstId, pPrices11FirstId, pPrices12FirstId, pPriceLines1FirstId, pPriceLines2FirstId, pPriceLines3FirstId, pPriceLines4FirstId, pPriceLines5FirstId, pSelectionPictureBoxWidth, pSelectionPictureBoxHeight, pInfoPictureBoxWidth, pInfoPictureBoxHeight);
		}

        /// <summary>
        /// All initialization runs here except the copy branch. The argument order must match the
        /// field layout: names, two descriptions, selection and info pictures, twelve prices, five
        /// price lines, then the selection width and height and the info width and height.
        /// </summary>
        private void Init_Products_Products(FlexibleVersion pStructureVersion, string pMachineType, bool pReadOnly, List<XmlCommon_Product> pProducts, int pNamesFirstId, int pDescriptions1FirstId, int pDescriptions2FirstId, int pSelectionPicturesFirstId, int pInfoPicturesFirstId, int pPrices1FirstId, int pPrices2FirstId, int pPrices3FirstId, int pPrices4FirstId, int pPrices5FirstId, int pPrices6FirstId, int pPrices7FirstId, int pPrices8FirstId, int pPrices9FirstId, int pPrices10FirstId, int pPrices11FirstId, int pPrices12FirstId, int pPriceLines1FirstId, int pPriceLines2FirstId, int pPriceLines3FirstId, int pPriceLines4FirstId, int pPriceLines5FirstId, int pSelectionPictureBoxWidth, int pSelectionPictureBoxHeight, int pInfoPictureBoxWidth, int pInfoPictureBoxHeight)
		{
			// The base part is set up before the fields of this class, so none of this method's
			// assignments can be overwritten by the base setup.
			Init_Common_Products(pReadOnly, pProducts, pNamesFirstId, pDescriptions1FirstId, pDescriptions2FirstId, pSelectionPicturesFirstId, pInfoPicturesFirstId);
			structureVersion = pStructureVersion;
			machineType = pMachineType;
			readOnly = pReadOnly;
			prices1FirstId = pPrices1FirstId;
			prices2FirstId = pPrices2FirstId;
			prices3FirstId = pPrices3FirstId;
			prices4FirstId = pPrices4FirstId;
			prices5FirstId = pPrices5FirstId;
			prices6FirstId = pPrices6FirstId;
			prices7FirstId = pPrices7FirstId;
			prices8FirstId = pPrices8FirstId;
			prices9FirstId = pPrices9FirstId;
			prices10FirstId = pPrices10FirstId;
			prices11FirstId = pPrices11FirstId;
			prices12FirstId = pPrices12FirstId;
			priceLines1FirstId = pPriceLines1FirstId;
			priceLines2FirstId = pPriceLines2FirstId;
			priceLines3FirstId = pPriceLines3FirstId;
			priceLines4FirstId = pPriceLines4FirstId;
			priceLines5FirstId = pPriceLines5FirstId;
			selectionPictureBoxWidth = pSelectionPictureBoxWidth;
			selectionPictureBoxHeight = pSelectionPictureBoxHeight;
			infoPictureBoxWidth = pInfoPictureBoxWidth;
			infoPictureBoxHeight = pInfoPictureBoxHeight;
		}

		/// <summary>
		/// Builds an independent object from another one. The product list is a new List holding
		/// the same product objects, so adding or removing items is not shared but changes to an
		/// item are.
		/// </summary>
		public XmlProducts_Products(XmlProducts_Products pCopy)
		{
			if( !(pCopy is null) )
			{
				structureVersion = pCopy.StructureVersion;
				machineType = pCopy.MachineType;
				readOnly = pCopy.ReadOnly;
				// A source with no list gives the copy an empty list rather than null.
				if( !(pCopy.Products is null) )
				{
					Products = new List<XmlCommon_Product>(pCopy.Products);
				}
				else
				{
					Products = new List<XmlCommon_Product>();
				}
				// The base ids, MaxCount and SingleInfoIdSpan are copied through their properties
				// before Init_Common_Products is called with the values just copied.
				NamesFirstId = pCopy.NamesFirstId;
				Descriptions1FirstId = pCopy.Descriptions1FirstId;
				Descriptions2FirstId = pCopy.Descriptions2FirstId;
				SelectionPicturesFirstId = pCopy.SelectionPicturesFirstId;
				InfoPicturesFirstId = pCopy.InfoPicturesFirstId;
				MaxCount = pCopy.MaxCount;
				SingleInfoIdSpan = pCopy.SingleInfoIdSpan;
				// Receives the copy's own new list, not the source list.
				Init_Common_Products(pCopy.ReadOnly, Products, NamesFirstId, Descriptions1FirstId, Descriptions2FirstId, SelectionPicturesFirstId, InfoPicturesFirstId);
				prices1FirstId = pCopy.Prices1FirstId;
				prices2FirstId = pCopy.Prices2FirstId;
				prices3FirstId = pCopy.Prices3FirstId;
				prices4FirstId = pCopy.Prices4FirstId;
				prices5FirstId = pCopy.Prices5FirstId;
				prices6FirstId = pCopy.Prices6FirstId;
				prices7FirstId = pCopy.Prices7FirstId;
				prices8FirstId = pCopy.Prices8FirstId;
				prices9FirstId = pCopy.Prices9FirstId;
				prices10FirstId = pCopy.Prices10FirstId;
				prices11FirstId = pCopy.Prices11FirstId;
				prices12FirstId = pCopy.Prices12FirstId;
				priceLines1FirstId = pCopy.PriceLines1FirstId;
				priceLines2FirstId = pCopy.PriceLines2FirstId;
				priceLines3FirstId = pCopy.PriceLines3FirstId;
				priceLines4FirstId = pCopy.PriceLines4FirstId;
				priceLines5FirstId = pCopy.PriceLines5FirstId;
				selectionPictureBoxWidth = pCopy.SelectionPictureBoxWidth;
				selectionPictureBoxHeight = pCopy.SelectionPictureBoxHeight;
				infoPictureBoxWidth = pCopy.InfoPictureBoxWidth;
				infoPictureBoxHeight = pCopy.InfoPictureBoxHeight;
			}
			else
            {
				// A null source gives the same state as the parameterless constructor.
				Init_Products_Products(GigaTouchGlobal.DefaultValue_Version, "FF", false, null, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 200, 200, 200, 200);
			}
		}
	}
}
