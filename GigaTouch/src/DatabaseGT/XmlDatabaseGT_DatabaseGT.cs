/*
 * Holds the root of the touch database as an XML "Body" element: a structure version, last-edit
 * time, default language id, default machine type and six sub-collections (machines, languages,
 * products, categories, messages, pictures). XmlSerializer reads and writes it through the
 * attribute and element properties, while the XmlIgnore properties give typed access to the same
 * fields. Every constructor and every collection setter replaces a null collection with an empty
 * one, so the collection fields are not left null by them. The current-machine properties and
 * LoadPictures look up a machine by type string in the machine list and use that entry's picture
 * offset and folder.
 */
#region Using directives

using System;
using System.Xml.Serialization;
using GigaTouch.GTGlobal;
using GigaTouch.XmlConversion;

#endregion

namespace GigaTouch.DatabaseGT
{
    [XmlRoot("Body")]
    public class XmlDatabaseGT_DatabaseGT
    {
        #region Members
        /// <summary>
        /// Kept as a FlexibleVersion in memory; it reaches the XML only as text through
        /// StructureVersionString.
        /// </summary>
        private FlexibleVersion structureVersion = GigaTouchGlobal.DefaultValue_Version;
        private DateTime lastEdited = DateTime.Now;
        private int defaultLanguageId = -1;
        /// <summary>
        /// Type string used by BaseIdForCurrentMachine and BasePathForCurrentMachine to pick the
        /// machine entry; "FF" is also the value the constructors pass by default.
        /// </summary>
        private string defaultMachineType = "FF";
        private XmlDatabaseGT_Machines machines;
        private XmlCommon_Languages languages;
        private XmlCommon_Products products;
        private XmlCommon_Categories categories;
        private XmlCommon_Messages messages;
        private XmlCommon_Pictures pictures;

        #endregion

        #region Properties

        /// <summary>
        /// The setter builds a new FlexibleVersion from the attribute text, so whatever that
        /// constructor accepts decides which version strings load.
        /// </summary>
        [XmlAttribute("StructureVersion")]
        public String StructureVersionString
        {
            get { return structureVersion.ToString(); }
            set { structureVersion = new FlexibleVersion(value); }
        }

        [XmlIgnore]
        public FlexibleVersion StructureVersion
        {
            get { return structureVersion; }
            set { structureVersion = value; }
        }
        
        /// <summary>
        /// Written as the 64-bit DateTime.ToBinary value of the UTC time. Reading decodes it with
        /// FromBinary and converts it to local time, so after a load the field holds local time
        /// whatever time zone the file was written in.
        /// </summary>
        [XmlAttribute("LastEdited")]
        public long LastEditedLong
        {
            get { return lastEdited.ToUniversalTime().ToBinary(); }
            set { lastEdited = DateTime.FromBinary(value).ToLocalTime(); }
        }

        [XmlIgnore]
        public DateTime LastEdited
        {
            get { return lastEdited; }
            set { lastEdited = value; }
        }

          [XmlAttribute("DefaultLanguageId")]
        public int DefaultLanguageId
        {
            get { return defaultLanguageId; }
            set { defaultLanguageId = value; }
        }

        [XmlAttribute("DefaultMachineType")]
        public string DefaultMachineType
        {
            get { return defaultMachineType; }
            set { defaultMachineType = value; }
        }

        /// <summary>
        /// XmlSerializer goes through this setter when reading. The value is wrapped with the copy
        /// constructor, which for machines shares the same list rather than cloning it. A null
        /// value becomes an empty machine list with MaxIdSpan 50000.
        /// </summary>
        [XmlElement("Machines")]
        public XmlDatabaseGT_Machines Machines
        {
            get { return machines; }
            set { machines = ((value != null) ? new XmlDatabaseGT_Machines(value) : new XmlDatabaseGT_Machines()); }
        }

        /// <summary>
        /// As with Machines, a null value is swapped for an empty collection so the field is not
        /// left null.
        /// </summary>
        [XmlElement("Languages")]
        public XmlCommon_Languages Languages
        {
            get { return languages; }
            set { languages = ((value != null) ? new XmlCommon_Languages(value) : new XmlCommon_Languages()); }
        }

        [XmlElement("Products")]
        public XmlCommon_Products Products
        {
            get { return products; }
            set { products = ((value != null) ? new XmlCommon_Products(value) : new XmlCommon_Products()); }
        }

        [XmlElement("Categories")]
        public XmlCommon_Categories Categories
        {
            get { return categories; }
            set { categories = ((value != null) ? new XmlCommon_Categories(value) : new XmlCommon_Categories()); }
        }

        [XmlElement("Messages")]
        public XmlCommon_Messages Messages
        {
            get { return messages; }
            set { messages = ((value != null) ? new XmlCommon_Messages(value) : new XmlCommon_Messages()); }
        }

        [XmlElement("Pictures")]
        public XmlCommon_Pictures Pictures
        {
            get { return pictures; }
            set { pictures = ((value != null) ? new XmlCommon_Pictures(value) : new XmlCommon_Pictures()); }
        }


        /// <summary>
        /// Returns the PicturesBaseOffset of the first machine whose type equals
        /// DefaultMachineType, or 0 when none matches. The return code of GetIndex is ignored here,
        /// and only the index decides the result.
        /// </summary>
        public int BaseIdForCurrentMachine
        {
            get
            {
                int baseIdForCurrentMachine = 0;
                int machineIndex = -1;

                machines.GetIndex(defaultMachineType, out machineIndex);
                if (machineIndex != -1)
                    baseIdForCurrentMachine = machines.Machines[machineIndex].PicturesBaseOffset;

                return baseIdForCurrentMachine;
            }
        }

        /// <summary>
        /// Same lookup as BaseIdForCurrentMachine, but returns PicturesBaseFolder, or an empty
        /// string when DefaultMachineType has no entry.
        /// </summary>
        public String BasePathForCurrentMachine
        {
            get
            {
                String basePathForCurrentMachine = "";
                int machineIndex = -1;

                machines.GetIndex(defaultMachineType, out machineIndex);
                if (machineIndex != -1)
                    basePathForCurrentMachine = machines.Machines[machineIndex].PicturesBaseFolder;
                
                return basePathForCurrentMachine;
            }
        }

        /// <summary>
        /// Joins the two parts with a backslash. When no machine matches, the base path is empty
        /// and the result is DatabaseGTPath followed by a trailing backslash.
        /// </summary>
        public String BaseRepositoryPathForCurrentMachine
        {
            get
            {
                return PathManager.DatabaseGTPath + "\\" + BasePathForCurrentMachine;
            }
        }

        /// <summary>
        /// Same join as the repository path, but rooted at the temporary unpack folder.
        /// </summary>
        public String BaseUnpackedPathForCurrentMachine
        {
            get
            {
                return PathManager.TemporaryDatabaseGTPath + "\\" + BasePathForCurrentMachine;
            }
        }
        #endregion

        #region Init

        /// <summary>
        /// Defaults are DefaultValue_Version, the current time, language -1, machine "FF" and empty
        /// collections.
        /// </summary>
        public XmlDatabaseGT_DatabaseGT()
        {
            Init_XmlDatabaseGT_DatabaseGT(GigaTouchGlobal.DefaultValue_Version, DateTime.Now, -1, "FF", null, null, null, null, null, null);
        }

        public XmlDatabaseGT_DatabaseGT(FlexibleVersion pStructureVersion)
        {
            Init_XmlDatabaseGT_DatabaseGT(pStructureVersion, DateTime.Now, -1, "FF", null, null, null, null, null, null);
        }

        public XmlDatabaseGT_DatabaseGT(FlexibleVersion pStructureVersion, DateTime pLastEdited, int pDefaultLanguageId, string pDefaultMachineType, XmlDatabaseGT_Machines pMachines, XmlCommon_Languages pLanguages, XmlCommon_Products pProducts, XmlCommon_Categories pCategories, XmlCommon_Messages pMessages, XmlCommon_Pictures pPictures)
        {
            Init_XmlDatabaseGT_DatabaseGT(pStructureVersion, pLastEdited, pDefaultLanguageId, pDefaultMachineType, pMachines, pLanguages, pProducts, pCategories, pMessages, pPictures);
        }

        /// <summary>
        /// Shared by the constructors. Each non-null collection argument is wrapped with its copy
        /// constructor, and each null one becomes an empty collection.
        /// </summary>
        private void Init_XmlDatabaseGT_DatabaseGT(FlexibleVersion pStructureVersion, DateTime pLastEdited, int pDefaultLanguageId, string pDefaultMachineType, XmlDatabaseGT_Machines pMachines, XmlCommon_Languages pLanguages, XmlCommon_Products pProducts, XmlCommon_Categories pCategories, XmlCommon_Messages pMessages, XmlCommon_Pictures pPictures)
        {
            structureVersion = pStructureVersion;
            lastEdited = pLastEdited;
            defaultLanguageId = pDefaultLanguageId;
            defaultMachineType = pDefaultMachineType;
            if (pMachines != null)
                machines = new XmlDatabaseGT_Machines(pMachines);
            else
                machines = new XmlDatabaseGT_Machines();
            if (pLanguages != null)
                languages = new XmlCommon_Languages(pLanguages);
            else
                languages = new XmlCommon_Languages();
            if (pProducts != null)
                products = new XmlCommon_Products(pProducts);
            else
                products = new XmlCommon_Products();
            if (pCategories != null)
                categories = new XmlCommon_Categories(pCategories);
            else
                categories = new XmlCommon_Categories();
            if (pMessages != null)
                messages = new XmlCommon_Messages(pMessages);
            else
                messages = new XmlCommon_Messages();
            if (pPictures != null)
                pictures = new XmlCommon_Pictures(pPictures);
            else
                pictures = new XmlCommon_Pictures();

        }

        /// <summary>
        /// Reads the source through its public properties and wraps each collection again, so the
        /// new object holds new collection objects; the machine list itself is still shared. A null
        /// source yields the same defaults as the parameterless constructor.
        /// </summary>
        public XmlDatabaseGT_DatabaseGT(XmlDatabaseGT_DatabaseGT pCopy)
        {
            if (pCopy != null)
            {
                structureVersion = pCopy.StructureVersion;
                lastEdited = pCopy.LastEdited;
                defaultLanguageId = pCopy.DefaultLanguageId;
                defaultMachineType = pCopy.DefaultMachineType;
                if (pCopy.Machines != null)
                    machines = new XmlDatabaseGT_Machines(pCopy.Machines);
                else
                    machines = new XmlDatabaseGT_Machines();
                if (pCopy.Languages != null)
                    languages = new XmlCommon_Languages(pCopy.Languages);
                else
                    languages = new XmlCommon_Languages();
                if (pCopy.Products != null)
                    products = new XmlCommon_Products(pCopy.Products);
                else
                    products = new XmlCommon_Products();
                if (pCopy.Categories != null)
                    categories = new XmlCommon_Categories(pCopy.Categories);
                else
                    categories = new XmlCommon_Categories();
                if (pCopy.Messages != null)
                    messages = new XmlCommon_Messages(pCopy.Messages);
                else
                    messages = new XmlCommon_Messages();
                if (pCopy.Pictures != null)
                    pictures = new XmlCommon_Pictures(pCopy.Pictures);
                else
                    pictures = new XmlCommon_Pictures();
            }
            else
            {
                Init_XmlDatabaseGT_DatabaseGT(GigaTouchGlobal.DefaultValue_Version, DateTime.Now, -1, "FF", null, null, null, null, null, null);
            }
        }
        #endregion

        #region public override string ToString()

        public override string ToString()
        {
            return ToString(0);
        }

        /// <summary>
        /// Builds a multi-line dump: a header indented by tabLevel, then one "- Name:" line for
        /// each non-null collection. Each collection renders itself one tab deeper.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string sRet = "";

            sRet = Environment.NewLine + StringManager.AddTab(tabLevel) + "Database: StructureVersion=" + structureVersion.ToString() + " LastEdited=" + LastEdited.ToLongDateString() + " " + LastEdited.ToLongTimeString();
            if (machines != null)
                sRet += Environment.NewLine + "- Machines:" + machines.ToString(tabLevel + 1);
            if (languages != null)
                sRet += Environment.NewLine + "- Languages:" + languages.ToString(tabLevel + 1);
            if (products != null)
                sRet += Environment.NewLine + "- Products:" + products.ToString(tabLevel + 1);
            if (categories != null)
                sRet += Environment.NewLine + "- Categories:" + categories.ToString(tabLevel + 1);
            if (messages != null)
                sRet += Environment.NewLine + "- Messages:" + messages.ToString(tabLevel + 1);
            if (pictures != null)
                sRet += Environment.NewLine + "- Pictures:" + pictures.ToString(tabLevel + 1);
                

            return sRet;
        }
        #endregion


        #region public RetCodes LoadPictures(string pMachineType, string pRepositoryPath, string pUnpackedPath)
        /// <summary>
        /// Loads the pictures that belong to one machine type. The id range runs from the machine's
        /// PicturesBaseOffset to that offset plus the list's MaxIdSpan; for example, offset 100000
        /// and span 50000 give 100000 to 150000. The machine's PicturesBaseFolder is appended with
        /// a backslash to both the repository and the unpacked root.
        /// </summary>
        public GigaTouchGlobal.RetCodes LoadPictures(string pMachineType, string pRepositoryPath, string pUnpackedPath)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            int machineIndex = -1;
            int picOffset = -1;
            int maxId = -1;

            try
            {
                // If pictures or machines is null, the lookup is skipped, machineIndex stays -1
                // and the method returns Ok without loading anything. An unknown machine type
                // returns MachineNotFound from GetIndex and also loads nothing.
                if((pictures != null) && (machines != null))
                    retCode = machines.GetIndex(pMachineType, out machineIndex);
                if ((retCode==GigaTouchGlobal.RetCodes.Ok) && (machineIndex != -1))
                {
                    picOffset = machines.Machines[machineIndex].PicturesBaseOffset;
                    maxId = machines.Machines[machineIndex].PicturesBaseOffset + machines.MaxIdSpan;
                    pictures.Load(picOffset, maxId, pRepositoryPath + "\\" + machines.Machines[machineIndex].PicturesBaseFolder, pUnpackedPath + "\\" + machines.Machines[machineIndex].PicturesBaseFolder);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the lookup or from pictures.Load becomes a return code
                // through WriteException instead of propagating to the caller.
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }
        #endregion
    }
}
