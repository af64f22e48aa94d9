/*
 * Holds the database sub-node of a repository entry: a structure version and machine type for each
 * of three data sets (products, categories and promotions), plus a database status, on top of the
 * edit time and status kept by RepositorySubNode. Each version and the status live once in a typed
 * field but are exposed twice: as a string property that XmlSerializer writes as an XML attribute,
 * and as a typed property marked XmlIgnore for code. A node is either built fresh, stamped with
 * the current time, or copied from another node.
 */
#region Using directives

using System;
using GigaTouch.GTGlobal;
using System.Xml.Serialization;

#endregion

namespace GigaTouch.Package
{
    public class DatabaseRepositorySubNode : RepositorySubNode
    {
        #region Public Properties

        /// <summary>
        /// The setter parses the attribute text into a new FlexibleVersion, so reading the XML
        /// replaces the whole field; the getter formats it back with ToString. The category and
        /// promotion versions below follow the same pattern.
        /// </summary>
        [XmlAttribute("ProductStructureVersion")]
        public string ProductStructureVersionString {
            get { return productStructureVersion.ToString(); }
            set { productStructureVersion = new GigaTouch.GTGlobal.FlexibleVersion(value); }
        }
        /// <summary>
        /// XmlIgnore keeps this typed view out of the XML, so the version is written only once,
        /// through the string property above.
        /// </summary>
        [XmlIgnore]
        public GigaTouch.GTGlobal.FlexibleVersion ProductStructureVersion {
            get { return productStructureVersion; }
            set { productStructureVersion = value; }
        }

        /// <summary>
        /// Machine types are plain strings with no conversion, so the attribute text is stored
        /// exactly as read.
        /// </summary>
        [XmlAttribute("ProductMachineType")]
        public string ProductMachineType {
            get { return this.productMachineType; }
            set { this.productMachineType = value; }
        }

        [XmlAttribute("CategoryStructureVersion")]
        public string CategoryStructureVersionString {
            get { return categoryStructureVersion.ToString(); }
            set { categoryStructureVersion = new GigaTouch.GTGlobal.FlexibleVersion(value); }
        }
        [XmlIgnore]
        public GigaTouch.GTGlobal.FlexibleVersion CategoryStructureVersion {
            get { return categoryStructureVersion; }
            set { categoryStructureVersion = value; }
        }

        [XmlAttribute("CategoryMachineType")]
        public string CategoryMachineType {
            get { return this.categoryMachineType; }
            set { this.categoryMachineType = value; }
        }

        [XmlAttribute("PromotionStructureVersion")]
        public string PromotionStructureVersionString {
            get { return promotionStructureVersion.ToString(); }
            set { promotionStructureVersion = new GigaTouch.GTGlobal.FlexibleVersion(value); }
        }
        [XmlIgnore]
        public GigaTouch.GTGlobal.FlexibleVersion PromotionStructureVersion {
            get { return promotionStructureVersion; }
            set { promotionStructureVersion = value; }
        }

        [XmlAttribute("PromotionMachineType")]
        public string PromotionMachineType {
            get { return this.promotionMachineType; }
            set { this.promotionMachineType = value; }
        }

        /// <summary>
        /// The status travels through XML as text, and the GigaTouchGlobal helper pair converts it
        /// in each direction. The stored field stays the enum type.
        /// </summary>
        [XmlAttribute("DatabaseStatus")]
        public string DatabaseStatusString {
            get { return GigaTouchGlobal.DatabaseElementStatusToString(this.databaseStatus); }
            set { this.databaseStatus = GigaTouchGlobal.DatabaseElementStatusFromString(value); }
        }
        [XmlIgnore]
        public GigaTouchGlobal.DatabaseElementStatus DatabaseStatus {
            get { return this.databaseStatus; }
            set { this.databaseStatus = value; }
        }

        #endregion Public Properties

        #region Private members
        /// <summary>
        /// The field initializers give every new node, including one copied from null, the default
        /// version, machine type "FF" and Available status until something overwrites them.
        /// </summary>
        private FlexibleVersion productStructureVersion = GigaTouchGlobal.DefaultValue_Version;
        private string productMachineType = "FF";
        private FlexibleVersion categoryStructureVersion = GigaTouchGlobal.DefaultValue_Version;
        private string categoryMachineType = "FF";
        private FlexibleVersion promotionStructureVersion = GigaTouchGlobal.DefaultValue_Version;
        private string promotionMachineType = "FF";
        private GigaTouchGlobal.DatabaseElementStatus databaseStatus = GigaTouchGlobal.DatabaseElementStatus.Available;

        #endregion Private members

        #region Init / Clean

        public DatabaseRepositorySubNode()
        {
            // Stamps the node with the current time and None status through the base-class
            // initializer.
            Init_RepositorySubNode(System.DateTime.Now, GigaTouchGlobal.PackageSubPackageStatus.None);
        }

        public DatabaseRepositorySubNode(DatabaseRepositorySubNode pCopy)
        {
            // The field initializers have already run, so a copy only overwrites them. Versions
            // and status come from the source's typed properties, not by reparsing its strings.
            if (pCopy != null)
            {
                // Copy construct
                this.LastEditTime = pCopy.LastEditTime;
                this.Status = pCopy.Status;
                this.productStructureVersion = pCopy.ProductStructureVersion;
                this.productMachineType = pCopy.ProductMachineType;
                this.categoryStructureVersion = pCopy.CategoryStructureVersion;
                this.categoryMachineType = pCopy.CategoryMachineType;
                this.promotionStructureVersion = pCopy.PromotionStructureVersion;
                this.promotionMachineType = pCopy.PromotionMachineType;
                this.databaseStatus = pCopy.DatabaseStatus;
            }
            else //for some reason a null node has been passed.
            {
                // A null source ends up in the same state as the default constructor: current
                // time, None status and the initializer defaults.
                Init_RepositorySubNode(System.DateTime.Now, GigaTouchGlobal.PackageSubPackageStatus.None);
            }

            return;
        }
        #endregion Init / Clean

    }
}
