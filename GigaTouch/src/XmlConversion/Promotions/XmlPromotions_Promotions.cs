using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO.IsolatedStorage;
using System.ComponentModel;

using GigaTouch.GTGlobal;

namespace GigaTouch.XmlConversion.Promotions
{
    /// <summary>
    /// This class defines the structure of the element of the generic xml file "XmlPromotions_Promotions.xml".
    /// THIS FILE CONTAINS ALL THE PROMOTION OF A DEVICE!.
    /// ACCESS IS DONE VIA XmlDatabase Server (SyratoGDBCrea)!.
    /// </summary>
    [XmlRoot(ElementName = "Promotions")]
    public class XmlPromotions_Promotions
    {
        #region Public Fields

        /// <summary>
        /// Tell whether the class has been correctly initialized.
        /// IF NOT IT'S IMPOSSIBLE TO USE IT
        /// </summary>
        private int initMarker = 0;

        /// <summary>
        /// These initializers match the values of the parameterless constructor. XmlSerializer
        /// builds the object through that constructor, so attributes missing from the file keep
        /// these values.
        /// </summary>
        private FlexibleVersion structureVersion = GigaTouchGlobal.DefaultValue_Version;
        private string machineType = "FF";
        private int singleInfoIdSpan = 500;
        /// <summary>
        /// MaxCount bounds the Ids FreeId can return. Nothing else here checks it, so the list can
        /// still hold more promotions or higher Ids.
        /// </summary>
        private int maxCount = 200;
        private int namesFirstId = -1;
        private int picturesFirstId = -1;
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
        private int priceLines1FirstId = -1;
        private int priceLines2FirstId = -1;
        private int priceLines3FirstId = -1;
        private int priceLines4FirstId = -1;
        private int priceLines5FirstId = -1;
        private int pictureBoxWidth = 200;
        private int pictureBoxHeight = 200;
        private List<XmlPromotions_Promotion> promotions;

        /// <summary>
        /// GET and SET the structure version (lke GigaTouch 2.4 or 2.5)
        /// </summary>
        [XmlAttribute(AttributeName = "StructureVersion")]
        public string StructureVersionString
        {
            get
            {
                return this.structureVersion.ToString();
            }
            set
            {
                this.structureVersion = new FlexibleVersion(value);
            }
        }

        /// <summary>
        /// Kept out of the XML because StructureVersionString already carries the same value as an
        /// attribute.
        /// </summary>
        [XmlIgnore]
        public FlexibleVersion StructureVersion
        {
            get
            {
                return (this.structureVersion);
            }
            set
            {
                this.structureVersion = value;
            }
        }
        
        /// <summary>
        /// Type of Machine for which it's made the file ("SI" = Sinthesis, ...)
        /// </summary>
        [XmlAttribute(AttributeName = "MachineType")]
        public String MachineType
        {
            get
            {
                return (this.machineType);
            }
            set
            {
                this.machineType = value;
            }
        }
        
        /// <summary>
        /// Number of individual info's Ids to skip when setting another info of the same data type.
        /// </summary>
        [XmlAttribute(AttributeName = "SingleInfoIdSpan")]
        public int SingleInfoIdSpan
        {
            get
            {
                return (this.singleInfoIdSpan);
            }
            set
            {
                this.singleInfoIdSpan = value;
            }
        }
        
        /// <summary>
        /// Maximum number of promotions the Device can handle
        /// </summary>
        [XmlAttribute(AttributeName = "MaxCount")]
        public int MaxCount
        {
            get
            {
                return (this.maxCount);
            }
            set
            {
                this.maxCount = value;
            }
        }
        
        /// <summary>
        /// ID of the first Name Element - SUGGESTED - USED BY THE APPLICATION AT STARTUP
        /// </summary>
        [XmlAttribute(AttributeName = "NamesFirstId")]
        [DefaultValue(-1)]
        public int NamesFirstId
        {
            get
            {
                return (this.namesFirstId);
            }
            set
            {
                this.namesFirstId = value;
            }
        }
        
        /// <summary>
        /// ID of the first Picture Element - SUGGESTED - USED BY THE APPLICATION AT STARTUP
        /// </summary>
        [XmlAttribute(AttributeName = "PicturesFirstId")]
        [DefaultValue(-1)]
        public int PicturesFirstId
        {
            get
            {
                return (this.picturesFirstId);
            }
            set
            {
                this.picturesFirstId = value;
            }
        }
        
        /// <summary>
        /// ID of the first Price1 Element - NON USED BY THE APPLICATION
        /// </summary>
        [XmlAttribute(AttributeName = "Prices1FirstId")]
        [DefaultValue(-1)]
        public int Prices1FirstId
        {
            get
            {
                return (this.prices1FirstId);
            }
            set
            {
                this.prices1FirstId = value;
            }
        }
        
        /// <summary>
        /// ID of the first Price2 Element - NON USED BY THE APPLICATION
        /// </summary>
        [XmlAttribute(AttributeName = "Prices2FirstId")]
        [DefaultValue(-1)]
        public int Prices2FirstId
        {
            get
            {
                return (this.prices2FirstId);
            }
            set
            {
                this.prices2FirstId = value;
            }
        }
        
        /// <summary>
        /// ID of the first Price3 Element - NON USED BY THE APPLICATION
        /// </summary>
        [XmlAttribute(AttributeName = "Prices3FirstId")]
        [DefaultValue(-1)]
        public int Prices3FirstId
        {
            get
            {
                return (this.prices3FirstId);
            }
            set
            {
                this.prices3FirstId = value;
            }
        }
        
        /// <summary>
        /// ID of the first Price4 Element - NON USED BY THE APPLICATION
        /// </summary>
        [XmlAttribute(AttributeName = "Prices4FirstId")]
        [DefaultValue(-1)]
        public int Prices4FirstId
        {
            get
            {
                return (this.prices4FirstId);
            }
            set
            {
                this.prices4FirstId = value;
            }
        }
        
        /// <summary>
        /// ID of the first Price5 Element - NON USED BY THE APPLICATION
        /// </summary>
        [XmlAttribute(AttributeName = "Prices5FirstId")]
        [DefaultValue(-1)]
        public int Prices5FirstId
        {
            get
            {
                return (this.prices5FirstId);
            }
            set
            {
                this.prices5FirstId = value;
            }
        }
        
        /// <summary>
        /// ID of the first Price6 Element - NON USED BY THE APPLICATION
        /// </summary>
        [XmlAttribute(AttributeName = "Prices6FirstId")]
        [DefaultValue(-1)]
        public int Prices6FirstId
        {
            get
            {
                return (this.prices6FirstId);
            }
            set
            {
                this.prices6FirstId = value;
            }
        }
        
        /// <summary>
        /// ID of the first Price7 Element - NON USED BY THE APPLICATION
        /// </summary>
        [XmlAttribute(AttributeName = "Prices7FirstId")]
        [DefaultValue(-1)]
        public int Prices7FirstId
        {
            get
            {
                return (this.prices7FirstId);
            }
            set
            {
                this.prices7FirstId = value;
            }
        }
        
        /// <summary>
        /// ID of the first Price8 Element - NON USED BY THE APPLICATION
        /// </summary>
        [XmlAttribute(AttributeName = "Prices8FirstId")]
        [DefaultValue(-1)]
        public int Prices8FirstId
        {
            get
            {
                return (this.prices8FirstId);
            }
            set
            {
                this.prices8FirstId = value;
            }
        }

        /// <summary>
        /// ID of the first Price9 Element - NON USED BY THE APPLICATION
        /// </summary>
        [XmlAttribute(AttributeName = "Prices9FirstId")]
        [DefaultValue(-1)]
        public int Prices9FirstId
        {
            get
            {
                return (this.prices9FirstId);
            }
            set
            {
                this.prices9FirstId = value;
            }
        }

        /// <summary>
        /// ID of the first Price10 Element - NON USED BY THE APPLICATION
        /// </summary>
        [XmlAttribute(AttributeName = "Prices10FirstId")]
        [DefaultValue(-1)]
        public int Prices10FirstId
        {
            get
            {
                return (this.prices10FirstId);
            }
            set
            {
                this.prices10FirstId = value;
            }
        }

        /// <summary>
        /// ID of the first Price11 Element - NON USED BY THE APPLICATION
        /// </summary>
        [XmlAttribute(AttributeName = "Prices11FirstId")]
        [DefaultValue(-1)]
        public int Prices11FirstId
        {
            get
            {
                return (this.prices11FirstId);
            }
            set
            {
                this.prices11FirstId = value;
            }
        }

        /// <summary>
        /// ID of the first Price12 Element - NON USED BY THE APPLICATION
        /// </summary>
        [XmlAttribute(AttributeName = "Prices12FirstId")]
        [DefaultValue(-1)]
        public int Prices12FirstId
        {
            get
            {
                return (this.prices12FirstId);
            }
            set
            {
                this.prices12FirstId = value;
            }
        }

        /// <summary>
        /// ID of the first PriceLine1 Element - NON USED BY THE APPLICATION
        /// </summary>
        [XmlAttribute(AttributeName = "PriceLines1FirstId")]
        [DefaultValue(-1)]
        public int PriceLines1FirstId
        {
            get
            {
                return (this.priceLines1FirstId);
            }
            set
            {
                this.priceLines1FirstId = value;
            }
        }

        /// <summary>
        /// ID of the first PriceLine2 Element - NON USED BY THE APPLICATION
        /// </summary>
        [XmlAttribute(AttributeName = "PriceLines2FirstId")]
        [DefaultValue(-1)]
        public int PriceLines2FirstId
        {
            get
            {
                return (this.priceLines2FirstId);
            }
            set
            {
                this.priceLines2FirstId = value;
            }
        }

        /// <summary>
        /// ID of the first PriceLine3 Element - NON USED BY THE APPLICATION
        /// </summary>
        [XmlAttribute(AttributeName = "PriceLines3FirstId")]
        [DefaultValue(-1)]
        public int PriceLines3FirstId
        {
            get
            {
                return (this.priceLines3FirstId);
            }
            set
            {
                this.priceLines3FirstId = value;
            }
        }

        /// <summary>
        /// ID of the first PriceLine4 Element - NON USED BY THE APPLICATION
        /// </summary>
        [XmlAttribute(AttributeName = "PriceLines4FirstId")]
        [DefaultValue(-1)]
        public int PriceLines4FirstId
        {
            get
            {
                return (this.priceLines4FirstId);
            }
            set
            {
                this.priceLines4FirstId = value;
            }
        }

        /// <summary>
        /// ID of the first PriceLine5 Element - NON USED BY THE APPLICATION
        /// </summary>
        [XmlAttribute(AttributeName = "PriceLines5FirstId")]
        [DefaultValue(-1)]
        public int PriceLines5FirstId
        {
            get
            {
                return (this.priceLines5FirstId);
            }
            set
            {
                this.priceLines5FirstId = value;
            }
        }
        
        /// <summary>
        /// Default picture box width if exists
        /// </summary>
        [XmlAttribute(AttributeName = "PictureBoxWidth")]
        [DefaultValue(200)]
        public int PictureBoxWidth
        {
            get
            {
                return (this.pictureBoxWidth);
            }
            set
            {
                this.pictureBoxWidth = value;
            }
        }
        
        /// <summary>
        /// Default picture box height if exists
        /// </summary>
        [XmlAttribute(AttributeName = "PictureBoxHeight")]
        [DefaultValue(200)]
        public int PictureBoxHeight
        {
            get
            {
                return (this.pictureBoxHeight);
            }
            set
            {
                this.pictureBoxHeight = value;
            }
        }
        /// <summary>
        /// Tell whether the class has been correctly initialized.
        /// IF NOT IT'S IMPOSSIBLE TO USE IT
        /// THIS MUST BE THE LAST VARIABLE ON THE LIST!!
        /// ALWAYS ADD NEW VARIABLE/ XML TAG BEFORE THIS ONE IF YOU HAVE TO ADD IT
        /// </summary>
        [XmlAttribute(AttributeName = "InitMarker")]
        public int InitMarker
        {
            get
            {
                return (this.initMarker);
            }
            set
            {
                this.initMarker = value;
            }
        }

        /// <summary>
        /// Tell whether the file is Read Only (Default = false)
        /// </summary>
        private bool readOnly = false;
        [XmlAttribute(AttributeName = "GTReadOnly")]
        [DefaultValue("false")]
        public string ReadOnlyString
        {
            get
            {
                return (this.readOnly.ToString());
            }
            set
            {
                // Any casing of "true" sets the flag, and every other text clears it. A null value
                // throws. The getter writes "True" or "False".
                this.readOnly = (value.ToUpper() == "true".ToUpper());
            }
        }

        /// <summary>
        /// Kept out of the XML because ReadOnlyString already carries the same value as the
        /// GTReadOnly attribute.
        /// </summary>
        [XmlIgnore]
        public bool ReadOnly
        {
            get
            {
                return (this.readOnly);
            }
            set
            {
                this.readOnly = value;
            }
        }

        /// <summary>
        /// GET and SET the promotion List.
        /// </summary>
        [XmlElement(ElementName = "Promotion")]
        public List<XmlPromotions_Promotion> Promotions
        {
            get
            {
                return (this.promotions);
            }
            set
            {
                // A null value is turned into an empty list, so the lookups, FreeId and
                // PromotionCodeIsUnique can use the list directly.
                if(value != null)
                {
                    this.promotions =value;
                }
                else
                {
                    this.promotions = new List<XmlPromotions_Promotion>();
                }
            }
        }

        [XmlIgnore]
        public int FreeId
        {
            get
            {
                // Returns the lowest Id in 0..MaxCount-1 that no promotion uses, or -1 when all
                // are taken. Example: MaxCount 200 and Ids 0, 1 and 3 give 2.
                int ret = -1;
                int currPosition = -1;
                List<int> usedIds = new List<int>();

                // Candidates are added in ascending order, so the first one left after removal is
                // the lowest free Id.
                for(int i = 0; i < maxCount; i++)
                {
                    usedIds.Add(i);
                }

                // An Id outside the range, or a second promotion with an Id already removed, finds
                // no candidate and is skipped. The promotion list must be non-null here; every
                // constructor and the Promotions setter ensure that.
                for(int i = 0; i< promotions.Count; i++)
                {
                    currPosition = usedIds.FindIndex(
                            delegate(int id)
                            {
                                return(id == promotions[i].Id);
                            }
                        );
                    if(currPosition != -1)
                    {
                        usedIds.RemoveAt(currPosition);
                    }
                }
                if(usedIds != null & usedIds.Count > 0)
                {
                    ret = usedIds[0];
                }
                return(ret);
            }
        }

        /// <summary>
        /// The Promotion having Id zero, if any
        /// </summary>
        [XmlIgnore]
        public XmlPromotions_Promotion DefaultPromotion
        {
            get
            {
                // The promotion with Id 0. Null when the list is null or no promotion has Id 0.
                if (this.promotions == null)
                {
                    return (null);
                }
                return (this.GetPromotion(0));
            }
        }
        #endregion Public Fields

        #region Constructors

        /// <summary>
        /// Default Constructor.
        /// Use the default values
        /// All lists are initialized to no elements.
        /// </summary>
        public XmlPromotions_Promotions():this(
            GigaTouchGlobal.DefaultValue_Version,
            "FF",
            false,                                                           //ReadOnly
            null,                                                            //Promotions
            -1,			    //NamesFirstId
            -1,		    //PicturesFirstId
            -1,	    //Prices1FirstId
            -1,	    //Prices2FirstId
            -1,	    //Prices3FirstId
            -1,	    //Prices4FirstId
            -1,	    //Prices5FirstId
            -1,	    //Prices6FirstId
            -1,	    //Prices7FirstId
            -1,	    //Prices8FirstId
            -1,	    //Prices9FirstId
            -1,	    //Prices10FirstId
            -1,	    //Prices11FirstId
            -1,	    //Prices12FirstId
            -1,	    //PriceLines1FirstId
            -1,	    //PriceLines2FirstId
            -1,	    //PriceLines3FirstId
            -1,	    //PriceLines4FirstId
            -1,	    //PriceLines5FirstId
            200,					    //PictureBoxWidth
            200					    //PictureBoxHeight
            )
        { }

        /// <summary>
        /// Constructor with specified version (Structural) and MachineType
        /// All lists are initialized to no elements.
        /// </summary>
        public XmlPromotions_Promotions(FlexibleVersion pStructureVersion, string pMachineType):this(
            pStructureVersion,
            pMachineType,
            false,                                                           //ReadOnly
            null,                                                            //Promotions
            -1,			    //NamesFirstId
            -1,		    //PicturesFirstId
            -1,	    //Prices1FirstId
            -1,	    //Prices2FirstId
            -1,	    //Prices3FirstId
            -1,	    //Prices4FirstId
            -1,	    //Prices5FirstId
            -1,	    //Prices6FirstId
            -1,	    //Prices7FirstId
            -1,	    //Prices8FirstId
            -1,	    //Prices9FirstId
            -1,	    //Prices10FirstId
            -1,	    //Prices11FirstId
            -1,	    //Prices12FirstId
            -1,	    //PriceLines1FirstId
            -1,	    //PriceLines2FirstId
            -1,	    //PriceLines3FirstId
            -1,	    //PriceLines4FirstId
            -1,	    //PriceLines5FirstId
            200,					    //PictureBoxWidth
            200					    //PictureBoxHeight
            )
        {}

        /// <summary>
        /// Constructor with specified version (Structural) and MachineType and ReadOnly Status
        /// All lists are initialized to no elements.
        /// </summary>
        public XmlPromotions_Promotions(FlexibleVersion pStructureVersion, string pMachineType, bool pReadOnly):this(
            pStructureVersion,
            pMachineType,
            pReadOnly,
            null,                                                                //Promotions
            -1,			        //NamesFirstId
            -1,		        //PicturesFirstId
            -1,	        //Prices1FirstId
            -1,	        //Prices2FirstId
            -1,	        //Prices3FirstId
            -1,	        //Prices4FirstId
            -1,	        //Prices5FirstId
            -1,	        //Prices6FirstId
            -1,	        //Prices7FirstId
            -1,	        //Prices8FirstId
            -1,	        //Prices9FirstId
            -1,	        //Prices10FirstId
            -1,	        //Prices11FirstId
            -1,	        //Prices12FirstId
            -1,	        //PriceLines1FirstId
            -1,	        //PriceLines2FirstId
            -1,	        //PriceLines3FirstId
            -1,	        //PriceLines4FirstId
            -1,	        //PriceLines5FirstId
            200,					        //PictureBoxWidth
            200					        //PictureBoxHeight
            )
        {}

        /// <summary>
        /// Constructor with specified general information, all Ids and Dimensions
        /// HIGHLY SUGGESTED
        /// </summary>
        public XmlPromotions_Promotions(FlexibleVersion pStructureVersion, string pMachineType, List<XmlPromotions_Promotion> pPromotions, int pNamesFirstId, int pPicturesFirstId, int pPrices1FirstId, int pPrices2FirstId, int pPrices3FirstId, int pPrices4FirstId, int pPrices5FirstId, int pPrices6FirstId, int pPrices7FirstId, int pPrices8FirstId, int pPrices9FirstId, int pPrices10FirstId, int pPrices11FirstId, int pPrices12FirstId, int pPriceLines1FirstId, int pPriceLines2FirstId, int pPriceLines3FirstId, int pPriceLines4FirstId, int pPriceLines5FirstId, int pPictureBoxWidth, int pPictureBoxHeight):this(
            pStructureVersion,
            pMachineType,
            false,                  //Read Only
            pPromotions,
            pNamesFirstId,pPicturesFirstId,
            pPrices1FirstId, pPrices2FirstId, pPrices3FirstId, pPrices4FirstId, pPrices5FirstId, pPrices6FirstId, 
            pPrices7FirstId, pPrices8FirstId, pPrices9FirstId, pPrices10FirstId, pPrices11FirstId, pPrices12FirstId, 
            pPriceLines1FirstId, pPriceLines2FirstId, pPriceLines3FirstId, pPriceLines4FirstId, pPriceLines5FirstId,
            pPictureBoxWidth, pPictureBoxHeight)
        { }


        /// <summary>
        /// Constructor with specified general information, all Ids and Dimensions
        /// HIGHLY SUGGESTED.
        /// ALL INFO HERE MUST BE SET
        /// </summary>
        public XmlPromotions_Promotions(FlexibleVersion pStructureVersion, string pMachineType,
            bool pReadOnly,
            List<XmlPromotions_Promotion> pPromotions, int pNamesFirstId, int pPicturesFirstId,
            int pPrices1FirstId, int pPrices2FirstId, int pPrices3FirstId, int pPrices4FirstId, int pPrices5FirstId, int pPrices6FirstId, 
            int pPrices7FirstId, int pPrices8FirstId, int pPrices9FirstId, int pPrices10FirstId, int pPrices11FirstId,int pPrices12FirstId,
            int pPriceLines1FirstId, int pPriceLines2FirstId, int pPriceLines3FirstId, int pPriceLines4FirstId, int pPriceLines5FirstId,
            int pPictureBoxWidth, int pPictureBoxHeight
            )
        {
            this.Init_Promotions_Promotions(
                                pStructureVersion,
                                pMachineType,
                                pReadOnly,
                                pPromotions,
                                pNamesFirstId,pPicturesFirstId,
                                pPrices1FirstId, pPrices2FirstId, pPrices3FirstId, pPrices4FirstId, pPrices5FirstId, pPrices6FirstId, 
                                pPrices7FirstId, pPrices8FirstId, pPrices9FirstId, pPrices10FirstId, pPrices11FirstId, pPrices12FirstId, 
                                pPriceLines1FirstId, pPriceLines2FirstId, pPriceLines3FirstId, pPriceLines4FirstId, pPriceLines5FirstId,
                                pPictureBoxWidth, pPictureBoxHeight
                                );
        }


        /// <summary>
        /// Sets every value except MaxCount, SingleInfoIdSpan and InitMarker, which keep their
        /// field initializer values.
        /// </summary>
        private void Init_Promotions_Promotions(FlexibleVersion pStructureVersion, string pMachineType,
            bool pReadOnly,
            List<XmlPromotions_Promotion> pPromotions, int pNamesFirstId, int pPicturesFirstId,
            int pPrices1FirstId, int pPrices2FirstId, int pPrices3FirstId, int pPrices4FirstId, int pPrices5FirstId, int pPrices6FirstId, 
            int pPrices7FirstId, int pPrices8FirstId, int pPrices9FirstId, int pPrices10FirstId, int pPrices11FirstId, int pPrices12FirstId,
            int pPriceLines1FirstId, int pPriceLines2FirstId, int pPriceLines3FirstId, int pPriceLines4FirstId, int pPriceLines5FirstId,
            int pPictureBoxWidth, int pPictureBoxHeight
            )
        {
            this.structureVersion = pStructureVersion;
            this.machineType = pMachineType;
            this.readOnly = pReadOnly;

            // A null list is replaced by an empty one, so the other members can use promotions
            // without a null check.
            if (pPromotions != null)
            {
                this.promotions = pPromotions;
            }
            else
            {
                this.promotions = new List<XmlPromotions_Promotion>();
            }

            this.NamesFirstId = pNamesFirstId;
            this.picturesFirstId = pPicturesFirstId;

            this.prices1FirstId = pPrices1FirstId;
            this.prices2FirstId = pPrices2FirstId;
            this.prices3FirstId = pPrices3FirstId;
            this.prices4FirstId = pPrices4FirstId;
            this.prices5FirstId = pPrices5FirstId;
            this.prices6FirstId = pPrices6FirstId;
            this.prices7FirstId = pPrices7FirstId;
            this.prices8FirstId = pPrices8FirstId;
            this.prices9FirstId = pPrices9FirstId;
            this.prices10FirstId = pPrices10FirstId;
            this.prices11FirstId = pPrices11FirstId;
            this.prices12FirstId = pPrices12FirstId;

            this.priceLines1FirstId = pPriceLines1FirstId;
            this.priceLines2FirstId = pPriceLines2FirstId;
            this.priceLines3FirstId = pPriceLines3FirstId;
            this.priceLines4FirstId = pPriceLines4FirstId;
            this.priceLines5FirstId = pPriceLines5FirstId;

            this.pictureBoxWidth = pPictureBoxWidth;
            this.pictureBoxHeight = pPictureBoxHeight;
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        public XmlPromotions_Promotions(XmlPromotions_Promotions pCopy)
        {
            // A null pCopy gives the same values as the parameterless constructor.
            if (pCopy != null)
            {
                this.structureVersion = pCopy.StructureVersion;
                this.machineType = pCopy.MachineType;
                this.readOnly = pCopy.ReadOnly;
                this.maxCount = pCopy.MaxCount;
                this.singleInfoIdSpan = pCopy.SingleInfoIdSpan;
                this.initMarker = pCopy.InitMarker;

                if (pCopy.Promotions != null)
                {
                    // The list itself is shared, not duplicated. Adding, removing or replacing
                    // promotions through either instance changes the other.
                    this.promotions = pCopy.Promotions;
                }
                else
                {
                    this.promotions = new List<XmlPromotions_Promotion>();
                }

                this.NamesFirstId = pCopy.NamesFirstId;
                this.picturesFirstId = pCopy.PicturesFirstId;

                this.prices1FirstId = pCopy.Prices1FirstId;
                this.prices2FirstId = pCopy.Prices2FirstId;
                this.prices3FirstId = pCopy.Prices3FirstId;
                this.prices4FirstId = pCopy.Prices4FirstId;
                this.prices5FirstId = pCopy.Prices5FirstId;
                this.prices6FirstId = pCopy.Prices6FirstId;
                this.prices7FirstId = pCopy.Prices7FirstId;
                this.prices8FirstId = pCopy.Prices8FirstId;
                this.prices9FirstId = pCopy.Prices9FirstId;
                this.prices10FirstId = pCopy.Prices10FirstId;
                this.prices11FirstId = pCopy.Prices11FirstId;
                this.prices12FirstId = pCopy.Prices12FirstId;
                
                this.priceLines1FirstId = pCopy.PriceLines1FirstId;
                this.priceLines2FirstId = pCopy.PriceLines2FirstId;
                this.priceLines3FirstId = pCopy.PriceLines3FirstId;
                this.priceLines4FirstId = pCopy.PriceLines4FirstId;
                this.priceLines5FirstId = pCopy.PriceLines5FirstId;
                
                this.pictureBoxWidth = pCopy.PictureBoxWidth;
                this.pictureBoxHeight = pCopy.PictureBoxHeight;
            }
            else  //Default Values - pCopy == null
            {
                this.Init_Promotions_Promotions(
                    GigaTouchGlobal.DefaultValue_Version,
                    "FF",
                    false,                                                   //ReadOnly
                    null,                                                    //Promotions
                    -1,      //NamesFirstId
                    -1,   //PicturesFirstId
                    -1,  //Prices1FirstId
                    -1,  //Prices2FirstId
                    -1,  //Prices3FirstId
                    -1,  //Prices4FirstId
                    -1,  //Prices5FirstId
                    -1,  //Prices6FirstId
                    -1,  //Prices7FirstId
                    -1,  //Prices8FirstId
                    -1,  //Prices9FirstId
                    -1,  //Prices10FirstId
                    -1,  //Prices11FirstId
                    -1,  //Prices12FirstId
                    -1,  //PriceLines1FirstId
                    -1,  //PriceLines2FirstId
                    -1,  //PriceLines3FirstId
                    -1,  //PriceLines4FirstId
                    -1,  //PriceLines5FirstId
                    200,                    //PictureBoxWidth
                    200                    //PictureBoxHeight
                    );
            }
        }
        #endregion Constructors

        #region toString

        public override string ToString()
        {
            return(this.ToString(0));
        }

        /// <summary>
        /// Use this as ToString with a tabLevel for console like ouput display
        /// Each level of deep is indented by a TAB charachter
        /// </summary>
        public string ToString(int tabLevel)
        {
            String returnString = "";

            // The header line is not indented. Each promotion is rendered one level deeper than
            // tabLevel.
            returnString += "Promotions: StructureVersion=" + this.structureVersion.ToString() + " MachineType=" + this.machineType;

            if (promotions != null)
            {
                for (int i = 0; i < promotions.Count; i++)
                {
                    returnString += Environment.NewLine + promotions[i].ToString(tabLevel + 1);
                }
            }

            return (returnString);
        }
        #endregion
        #region Sub Element Management
        #region Get Specific Element's Index


        /// <summary>
        /// Return the postion in the array of the Promotion Element having the specified Promotion Id.
        /// Return -1 if not found. 
        /// </summary>
        public GigaTouchGlobal.RetCodes GetIndex(int pId, out int pIndex)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            pIndex = -1;

            try
            {
                // Only the first match is found. If Ids repeat, later promotions with the same Id
                // are never reached by the lookups, SetPromotion or RemovePromotion.
                pIndex = this.promotions.FindIndex
                        (
                         delegate(XmlPromotions_Promotion m)
                         {
                             return (m.Id == pId);
                         }
                        );

                // Return the result or false if not found
                if (pIndex == -1)
                {
                    retCode = GigaTouchGlobal.RetCodes.PromotionNotFound;
                }
            }
            catch (Exception ex)
            {
                // Failures, such as a null list, are logged and turned into a return code rather
                // than thrown.
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return (retCode);
        }

        /// <summary>
        /// Return the postion in the array of the Promotion Element having the specified Promotion Code.
        /// Return -1 if not found. 
        /// </summary>
        public GigaTouchGlobal.RetCodes GetIndex(string pCode, out int pIndex)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            pIndex = -1;

            try
            {
                pIndex = this.promotions.FindIndex
                        (
                         delegate(XmlPromotions_Promotion m)
                         {
                             // Codes are compared exactly and case-sensitively.
                             return (m.Code == pCode);
                         }
                        );

                // Return the result or false if not found
                if (pIndex == -1)
                {
                    retCode = GigaTouchGlobal.RetCodes.PromotionNotFound;
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return (retCode);
        }

        #endregion

        #region Specific Element Get & Set Methods


        /// <summary>
        /// Return the Promotion having the specified Id
        /// </summary>
        public GigaTouchGlobal.RetCodes GetPromotion(int pId, out XmlPromotions_Promotion pPromotion)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            int idx = -1;

            pPromotion = null;

            try
            {
                retCode = GetIndex(pId, out idx);
                if (retCode == GigaTouchGlobal.RetCodes.Ok && idx != -1)
                {
                    pPromotion = this.promotions[idx];
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return (retCode);
        }

        /// <summary>
        /// Returns null both when the Id is absent and when the lookup fails; the return code is
        /// dropped.
        /// </summary>
        public XmlPromotions_Promotion GetPromotion(int pId)
        {
            XmlPromotions_Promotion promotion =  null;
            int idx = -1;

            promotion = null;

            try
            {
                if (this.GetIndex(pId, out idx) == GigaTouchGlobal.RetCodes.Ok && idx != -1)
                {
                    promotion = this.promotions[idx];
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
            return (promotion);
        }

        /// <summary>
        /// Return the Promotion having the specified Code
        /// </summary>
        public GigaTouchGlobal.RetCodes GetPromotion(string pCode, out XmlPromotions_Promotion pPromotion)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            int idx = -1;

            pPromotion = null;

            try
            {
                retCode = GetIndex(pCode, out idx);
                if (retCode == GigaTouchGlobal.RetCodes.Ok && idx != -1)
                {
                    pPromotion = this.promotions[idx];
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return (retCode);
        }

        /// <summary>
        /// Returns null both when the code is absent and when the lookup fails. CreatePromotion
        /// relies on this null to detect a free code.
        /// </summary>
        public XmlPromotions_Promotion GetPromotion(string pCode)
        {
            XmlPromotions_Promotion promotion = null;
            int idx = -1;

            promotion = null;

            try
            {
                if (this.GetIndex(pCode, out idx) == GigaTouchGlobal.RetCodes.Ok && idx != -1)
                {
                    promotion = this.promotions[idx];
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
            return (promotion);
        }

        /// <summary>
        /// Replace the existing Promotion having the same Id with a copy of the passed in one
        /// and set its last edit time to now.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetPromotion(XmlPromotions_Promotion pPromotion)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            int idx = -1;

            try
            {
                if (pPromotion != null)
                {
                    retCode = GetIndex(pPromotion.Id, out idx);

                    // If no promotion has this Id, nothing is added and the PromotionNotFound from
                    // GetIndex is returned.
                    if ((retCode == GigaTouchGlobal.RetCodes.Ok) && (idx != -1))
                    {
                        // A copy is stored, so later changes to pPromotion do not reach the list.
                        // The edit time is set on the stored copy only, not on pPromotion.
                        this.promotions[idx] = new XmlPromotions_Promotion(pPromotion);
                        this.promotions[idx].LastEditDateTime = DateTime.Now;
                    }
                }
                else
                {
                    // A null promotion is reported as not found rather than thrown.
                    retCode = GigaTouchGlobal.RetCodes.PromotionNotFound;
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return (retCode);
        }

        /// <summary>
        /// Add a new Promotion, copied from the default one, to the already exsiting list.
        /// </summary>
        public GigaTouchGlobal.RetCodes CreatePromotion(int pId, XmlPromotions_Promotion pDefaultPromotion, out string pNewCode)
        {
            // Ok is returned both when a promotion is added and when an existing one is reset.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            int idx = -1;
            int counter = 0;

            pNewCode = "";

            try
            {
                retCode = GetIndex(pId, out idx);

                if (retCode != GigaTouchGlobal.RetCodes.Ok || idx == -1)
                {
                    // This path runs only when no promotion has pId yet. A null pDefaultPromotion
                    // throws here, and the exception is reported through WriteException with
                    // nothing added.
                    do
                    {
                        // Every occurrence of the default promotion's Id text in its code is
                        // replaced by the candidate number, pId plus counter. Example: default Id
                        // 0, code "PROMO0" and pId 12 give "PROMO12". If the Id text is absent,
                        // the code comes through unchanged on the first pass, and from the second
                        // on the candidate number is appended to it.
                        pNewCode = pDefaultPromotion.Code.Replace(pDefaultPromotion.Id.ToString(), (pId + counter).ToString());
                        if (counter > 0 && !pDefaultPromotion.Code.Contains(pDefaultPromotion.Id.ToString()))
                        {
                            pNewCode += (pId + counter).ToString();
                        }

                        // Codes are held to six characters. The number is always kept, and the
                        // rest of the code is cut to make room for it.
                        if (pNewCode.Length > 6)
                        {
                            // When the code begins with the number, the number stays in front and
                            // is followed by the next characters, up to six in all. Example:
                            // "12MOTION" becomes "12MOTI".
                            if (pNewCode.StartsWith((pId + counter).ToString()))
                            {
                                pNewCode = (pId + counter).ToString() + pNewCode.Substring(
                                    (pId + counter).ToString().Length, 
                                    6 - (pId + counter).ToString().Length);
                            }
                            else
                            {
                                // Otherwise the first six-minus-number-length characters are kept
                                // and the number is appended. Example: "PROMO12" keeps "PROM" and
                                // becomes "PROM12".
                                pNewCode = pNewCode.Substring(
                                    0, 
                                    6 - (pId + counter).ToString().Length)
                                    + (pId + counter).ToString();
                            }
                        }

                        // counter moves the number on, so a code clash is retried with pId+1,
                        // pId+2 and so on. Only the code changes; the promotion added below still
                        // gets pId as its Id.
                        counter++;
                    }
                    while (this.GetPromotion(pNewCode) != null);

                    
                    // The new promotion is built from pId, the unused code found above and the
                    // default promotion. It is appended at the end, so the list is no longer
                    // ordered by Id until Sort is called.
                    promotions.Add(new XmlPromotions_Promotion(pId, pNewCode, pDefaultPromotion));
                    // A created promotion is always editable, whatever the default's ReadOnly flag
                    // says.
                    promotions[promotions.Count - 1].ReadOnly = false;
                    retCode = GigaTouchGlobal.RetCodes.Ok;
                }
                else
                {
                    // When pId is already used, that promotion is replaced by a fresh one built
                    // from the Id alone. The default promotion is ignored and pNewCode stays
                    // empty.
                    promotions[idx] = new XmlPromotions_Promotion(pId);
                    promotions[idx].ReadOnly = false;
                }

            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return (retCode);
        }

        /// <summary>
        /// Remove the Promotion having the specified Id
        /// </summary>
        public GigaTouchGlobal.RetCodes RemovePromotion(int pId)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            int idx = -1;

            try
            {
                // A missing Id returns PromotionNotFound and leaves the list as it is. Only the
                // first promotion with the Id is removed.
                retCode = GetIndex(pId, out idx);
                if((retCode == GigaTouchGlobal.RetCodes.Ok) && (idx != -1))
                {
                    promotions.RemoveAt(idx);
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return (retCode);
        }

        /// <summary>
        /// Passes the correction on to every promotion. Does nothing when the list is null.
        /// </summary>
        public void CorrectElementIds()
        {
            if (promotions != null)
            {
                for (int i = 0; i < promotions.Count; i++)
                {
                    promotions[i].CorrectElementIds();
                }
            }

        }

        #endregion
        #endregion

        #region Auxiliary Methods


        /// <summary>
        /// This method orders the Promotion Element based upon their Id value from the smallest to the biggest value
        /// </summary>
        public GigaTouchGlobal.RetCodes Sort()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // List.Sort is not stable, so promotions that share an Id may change their
                // relative order.
                this.promotions.Sort(
                    delegate(XmlPromotions_Promotion a, XmlPromotions_Promotion b)
                    {
                        if (a.Id < b.Id)
                        {
                            return (-1);
                        }
                        else
                        {
                            if (a.Id == b.Id)
                            {
                                return (0);
                            }
                            else
                            {
                                return (1);
                            }
                        }
                    }
                );
            }
            catch (Exception ex)
            {
                // A null list or a failing comparison is logged and returned as a code; the list
                // may then be left partly reordered.
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return (retCode);
        }
        #endregion

        #region Dependencies

        /// <summary>
        /// Folds the status of every promotion into the worst band seen: Available, Inactive,
        /// Warning or Error. This relies on the enum values being ordered from best to worst.
        /// </summary>
        public GigaTouchGlobal.DatabaseElementStatus GetWorstStatus(XmlCommon_Products pProducts, XmlCommon_Categories pCategories)
        {
            GigaTouchGlobal.DatabaseElementStatus result = GigaTouchGlobal.DatabaseElementStatus.Available;
            GigaTouchGlobal.DatabaseElementStatus promotionStatus = GigaTouchGlobal.DatabaseElementStatus.Available;

            // A null or empty list gives Available.
            if (this.promotions != null)
            {
                for (int i = 0; i < promotions.Count; i++)
                {
                    // Each promotion is also judged on whether any other promotion shares its
                    // code.
                    promotionStatus = promotions[i].GetStatus(pProducts, pCategories, this.PromotionCodeIsUnique(promotions[i].Code));

                    // result only ever rises, so once one promotion reaches Error the total stays
                    // Error whatever follows.
                    if (promotionStatus > result)
                    {
                        // Any status above Available and up to Inactive counts as Inactive. The
                        // two checks below band Warning and Error the same way.
                        if (promotionStatus > GigaTouchGlobal.DatabaseElementStatus.Available && promotionStatus <= GigaTouchGlobal.DatabaseElementStatus.Inactive)
                        {
                            result = GigaTouchGlobal.DatabaseElementStatus.Inactive;
                        }

                        if (promotionStatus > GigaTouchGlobal.DatabaseElementStatus.Inactive && promotionStatus <= GigaTouchGlobal.DatabaseElementStatus.Warning)
                        {
                            result = GigaTouchGlobal.DatabaseElementStatus.Warning;
                        }

                        // A status above Error matches no band and leaves result unchanged.
                        if (promotionStatus > GigaTouchGlobal.DatabaseElementStatus.Warning && promotionStatus <= GigaTouchGlobal.DatabaseElementStatus.Error)
                        {
                            result = GigaTouchGlobal.DatabaseElementStatus.Error;
                        }
                    }
                }
            }

            return (result);
        }

        /// <summary>
        /// True only when exactly one promotion has this code. The comparison is exact and
        /// case-sensitive, and a code no promotion has gives false. The list must be non-null.
        /// </summary>
        public bool PromotionCodeIsUnique(string pCode)
        {
            List<XmlPromotions_Promotion> promotionsFound = null;
            bool ret = true;

            promotionsFound = promotions.FindAll(
                            delegate(XmlPromotions_Promotion pro)
                            {
                                return (pro.Code == pCode);
                            }
                        );

            // FindAll returns an empty list rather than null, so this check always passes.
            if (promotionsFound != null)
            {
                ret = promotionsFound.Count == 1;
            }

            return (ret);
        }
        #endregion

    }
}
