/*
 * Holds the root Categories element of a categories XML document for XmlSerializer, adding a
 * structure version, machine type, picture box size and init marker to what XmlCommon_Categories
 * carries. Every constructor except the copy constructor passes its values to
 * Init_Categories_Categories. That method hands the read-only flag, category list and first ids to
 * the four-argument overload, then sets the fields declared here. When nothing is given, the
 * defaults are the global default version, machine type "FF", not read-only, no category list,
 * first ids of -1 and a 200 by 200 picture box.
 */
using GigaTouch.Editors;
using GigaTouch.GTGlobal;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace GigaTouch.XmlConversion.Categories
{
    [XmlRoot("Categories")]
    public class XmlCategories_Categories : XmlCommon_Categories
    {
        private FlexibleVersion structureVersion = GigaTouchGlobal.DefaultValue_Version;
        /// <summary>
        /// The version reaches the XML only through this string attribute: reading parses the text
        /// with new FlexibleVersion(value), and writing uses FlexibleVersion.ToString.
        /// </summary>
        [XmlAttribute("StructureVersion")]
        public string StructureVersionString { get { return structureVersion.ToString(); } set { this.structureVersion = new FlexibleVersion(value); } }
        /// <summary>
        /// Marked XmlIgnore so the typed version is not written a second time beside
        /// StructureVersionString.
        /// </summary>
        [XmlIgnore]
        public FlexibleVersion StructureVersion { get { return structureVersion; } set { this.structureVersion = value; } }

        /// <summary>
        /// Tipo di macchina
        /// </summary>
        private string machineType = "FF";
        [XmlAttribute("MachineType")]
        public string MachineType { get { return this.machineType; } set { this.machineType = value; } }

        /// <summary>
        /// Dimensioni della picturebox associata ai comandi, verrà applicata a tutte
        /// </summary>
        private int pictureBoxWidth = 200;
        private int pictureBoxHeight = 200;
        /// <summary>
        /// With DefaultValue(200), XmlSerializer leaves the attribute out when the value equals
        /// 200, and on reading a missing attribute leaves the field initializer of 200 in place;
        /// the same holds for the height below.
        /// </summary>
        [XmlAttribute("PictureBoxWidth")]
        [DefaultValue(200)]
        public int PictureBoxWidth { get { return pictureBoxWidth; } set { pictureBoxWidth = value; } }
        [XmlAttribute("PictureBoxHeight")]
        [DefaultValue(200)]
        public int PictureBoxHeight { get { return pictureBoxHeight; } set { pictureBoxHeight = value; } }

        /// <summary>
        /// Marcatore di inizializzazione
        /// </summary>
        private int initMarker;
        /// <summary>
        /// No constructor sets this marker, so it stays 0 unless the XML supplies initMarker; the
        /// copy constructor does not carry it over either.
        /// </summary>
        [XmlAttribute("initMarker")]
        public int InitMarker { get { return initMarker; } set { this.initMarker = value; } }

        /// <summary>
        /// Costruttori di istanza da appendere al genitore
        /// </summary>
        public XmlCategories_Categories()
        { Init_Categories_Categories(GigaTouchGlobal.DefaultValue_Version, "FF", false, null, -1, -1, 200, 200); }
        public XmlCategories_Categories(FlexibleVersion pStructureVersion, string pMachineType)
        { Init_Categories_Categories(pStructureVersion, pMachineType, false, null, -1, -1, 200, 200); }
        public XmlCategories_Categories(FlexibleVersion pStructureVersion, string pMachineType, bool pReadOnly)
        { Init_Categories_Categories(pStructureVersion, pMachineType, pReadOnly, null, -1, -1, 200, 200); }
        public XmlCategories_Categories(FlexibleVersion pStructureVersion, string pMachineType, List<XmlCommon_Category> pCategories, int pNamesFirstId, int pPicturesFirstId, int pPictureBoxWidth, int pPictureBoxHeight)
        { Init_Categories_Categories(pStructureVersion, pMachineType, false, pCategories, pNamesFirstId, pPicturesFirstId, pPictureBoxWidth, pPictureBoxHeight); }
        public XmlCategories_Categories(FlexibleVersion pStructureVersion, string pMachineType, bool pReadOnly, List<XmlCommon_Category> pCategories, int pNamesFirstId, int pPicturesFirstId, int pPictureBoxWidth, int pPictureBoxHeight)
        { Init_Categories_Categories(pStructureVersion, pMachineType, pReadOnly, pCategories, pNamesFirstId, pPicturesFirstId, pPictureBoxWidth, pPictureBoxHeight); }
        /// <summary>
        /// Calls the four-argument overload first so the inherited state is set before the fields
        /// of this class; machine type and sizes are stored as given, with no range check.
        /// </summary>
        private void Init_Categories_Categories(FlexibleVersion pStructureVersion, string pMachineType, bool pReadOnly, List<XmlCommon_Category> pCategories, int pNamesFirstId, int pPicturesFirstId, int pPictureBoxWidth, int pPictureBoxHeight)
        {
            Init_Categories_Categories(pReadOnly, pCategories, pNamesFirstId, pPicturesFirstId);
            this.structureVersion = pStructureVersion;
            this.machineType = pMachineType;
            this.pictureBoxWidth = pPictureBoxWidth;
            this.pictureBoxHeight = pPictureBoxHeight;
        }

        /// <summary>
        /// Costruttore per la copia
        /// </summary>
        /// <param name="pCopy">Copia da effettuare</param>
        public XmlCategories_Categories(XmlCategories_Categories pCopy)
        {
            // A null source falls back to the same defaults as the parameterless constructor
            // instead of throwing.
            if (pCopy != null)
            {
                this.structureVersion = pCopy.StructureVersion;
                this.machineType = pCopy.MachineType;
                this.ReadOnly = pCopy.ReadOnly;
                // A null category list in the source becomes a new empty list, so the copy never
                // ends up with null Categories.
                if (pCopy.Categories != null) { this.Categories = pCopy.Categories; }
                else { this.Categories = new List<XmlCommon_Category>(); }
                this.NamesFirstId = pCopy.NamesFirstId;
                this.PicturesFirstId = pCopy.PicturesFirstId;
                this.pictureBoxWidth = pCopy.PictureBoxWidth;
                this.pictureBoxHeight = pCopy.PictureBoxHeight;
            }
            else { Init_Categories_Categories(GigaTouchGlobal.DefaultValue_Version, "FF", false, null, -1, -1, 200, 200); }
        }
    }
}
