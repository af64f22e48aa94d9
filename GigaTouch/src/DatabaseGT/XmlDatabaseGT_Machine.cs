/*
 * Describes one machine type in the database: its type key, the offset where its picture id range
 * starts, the folder its pictures live in, and a width and height for three picture boxes
 * (selection, info, category). Each value is written as an XML attribute, and
 * XmlDatabaseGT_Machines keeps a list of these entries keyed by MachineType. Every constructor
 * except the copy constructor routes through one private initializer. Any argument a constructor
 * leaves out takes the field defaults: type "FF", offset 0, empty folder and 200 for each size.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using GigaTouch.GTGlobal;

namespace GigaTouch.DatabaseGT
{
    public class XmlDatabaseGT_Machine
    {
        #region Members

        /// <summary>
        /// This is the lookup key. XmlDatabaseGT_Machines finds entries by comparing it with ==
        /// against the requested type, so case and spacing must match exactly.
        /// </summary>
        private string machineType = "FF";
        /// <summary>
        /// First picture id of this machine. XmlDatabaseGT_DatabaseGT.LoadPictures loads ids from
        /// here up to this value plus the list's MaxIdSpan, and BaseIdForCurrentMachine returns it
        /// for the default type.
        /// </summary>
        private int picturesBaseOffset = 0;
        /// <summary>
        /// Sub-folder name appended after a backslash to the repository and unpacked roots when
        /// this machine's pictures are loaded or its paths are built.
        /// </summary>
        private string picturesBaseFolder = "";
        /// <summary>
        /// The six picture box sizes all default to 200; in the code shown they are only stored,
        /// serialized and copied.
        /// </summary>
        private int selectionPictureBoxWidth = 200;
        private int selectionPictureBoxHeight = 200;
        private int infoPictureBoxWidth = 200;
        private int infoPictureBoxHeight = 200;
        private int categoryPictureBoxWidth = 200;
        private int categoryPictureBoxHeight = 200;

        #endregion

        #region Properties

        [XmlAttribute("Type")]
        public string MachineType
        {
            get { return machineType; }
            set { machineType = value; }
        }

        [XmlAttribute("PicturesBaseOffset")]
        public int PicturesBaseOffset
        {
            get { return picturesBaseOffset; }
            set { picturesBaseOffset = value; }
        }

        [XmlAttribute("PicturesBaseFolder")]
        public string PicturesBaseFolder
        {
            get { return picturesBaseFolder; }
            set { picturesBaseFolder = value; }
        }

        [XmlAttribute("SelectionPictureBoxWidth")]
        public int SelectionPictureBoxWidth
        {
            get { return selectionPictureBoxWidth; }
            set { selectionPictureBoxWidth = value; }
        }

        [XmlAttribute("SelectionPictureBoxHeight")]
        public int SelectionPictureBoxHeight
        {
            get { return selectionPictureBoxHeight; }
            set { selectionPictureBoxHeight = value; }
        }

        [XmlAttribute("InfoPictureBoxWidth")]
        public int InfoPictureBoxWidth
        {
            get { return infoPictureBoxWidth; }
            set { infoPictureBoxWidth = value; }
        }

        [XmlAttribute("InfoPictureBoxHeight")]
        public int InfoPictureBoxHeight
        {
            get { return infoPictureBoxHeight; }
            set { infoPictureBoxHeight = value; }
        }

        [XmlAttribute("CategoryPictureBoxWidth")]
        public int CategoryPictureBoxWidth
        {
            get { return categoryPictureBoxWidth; }
            set { categoryPictureBoxWidth = value; }
        }

        [XmlAttribute("CategoryPictureBoxHeight")]
        public int CategoryPictureBoxHeight
        {
            get { return categoryPictureBoxHeight; }
            set { categoryPictureBoxHeight = value; }
        }
        #endregion

        #region Init

        public XmlDatabaseGT_Machine()
        {
            Init_XmlDatabaseGT_Machine("FF", 0, "", 200, 200, 200, 200, 200, 200);
        }

        public XmlDatabaseGT_Machine(string pMachineType)
        {
            Init_XmlDatabaseGT_Machine(pMachineType, 0, "", 200, 200, 200, 200, 200, 200);
        }

        /// <summary>
        /// Sets the type, offset and folder, and leaves all six picture box sizes at 200.
        /// </summary>
        public XmlDatabaseGT_Machine(string pMachineType, int pPicturesBaseOffset, string pPicturesBaseFolder)
        {
            Init_XmlDatabaseGT_Machine(pMachineType, pPicturesBaseOffset, pPicturesBaseFolder, 200, 200, 200, 200, 200, 200);
        }

        public XmlDatabaseGT_Machine(string pMachineType, int pPicturesBaseOffset, string pPicturesBaseFolder, int pSelectionPictureBoxWidth, int pSelectionPictureBoxHeight, int pInfoPictureBoxWidth, int pInfoPictureBoxHeight, int pCategoryPictureBoxWidth, int pCategoryPictureBoxHeight)
        {
            Init_XmlDatabaseGT_Machine(pMachineType, pPicturesBaseOffset, pPicturesBaseFolder, pSelectionPictureBoxWidth, pSelectionPictureBoxHeight, pInfoPictureBoxWidth, pInfoPictureBoxHeight, pCategoryPictureBoxWidth, pCategoryPictureBoxHeight);
        }

        private void Init_XmlDatabaseGT_Machine(string pMachineType, int pPicturesBaseOffset, string pPicturesBaseFolder, int pSelectionPictureBoxWidth, int pSelectionPictureBoxHeight, int pInfoPictureBoxWidth, int pInfoPictureBoxHeight, int pCategoryPictureBoxWidth, int pCategoryPictureBoxHeight)
        {
            machineType = pMachineType;
            picturesBaseOffset = pPicturesBaseOffset;
            picturesBaseFolder = pPicturesBaseFolder;
            selectionPictureBoxWidth = pSelectionPictureBoxWidth;
            selectionPictureBoxHeight = pSelectionPictureBoxHeight;
            infoPictureBoxWidth = pInfoPictureBoxWidth;
            infoPictureBoxHeight = pInfoPictureBoxHeight;
            categoryPictureBoxWidth = pCategoryPictureBoxWidth;
            categoryPictureBoxHeight = pCategoryPictureBoxHeight;
        }

        /// <summary>
        /// Copies all nine values from the source. SetMachine relies on this so the list holds its
        /// own instance rather than the caller's object. A null source gives the defaults.
        /// </summary>
        public XmlDatabaseGT_Machine(XmlDatabaseGT_Machine pCopy)
        {
            if (pCopy != null)
            {
                machineType = pCopy.MachineType;
                picturesBaseOffset = pCopy.PicturesBaseOffset;
                picturesBaseFolder = pCopy.PicturesBaseFolder;
                selectionPictureBoxWidth = pCopy.SelectionPictureBoxWidth;
                selectionPictureBoxHeight = pCopy.SelectionPictureBoxHeight;
                infoPictureBoxWidth = pCopy.InfoPictureBoxWidth;
                infoPictureBoxHeight = pCopy.InfoPictureBoxHeight;
                categoryPictureBoxWidth = pCopy.CategoryPictureBoxWidth;
                categoryPictureBoxHeight = pCopy.CategoryPictureBoxHeight;
            }
            else
            {
                Init_XmlDatabaseGT_Machine("FF", 0, "", 200, 200, 200, 200, 200, 200);
            }
        }
        #endregion

        #region public override string ToString()

        public override string ToString()
        {
            return ToString(0);
        }

        /// <summary>
        /// Prints only the machine type, on a new line indented by tabLevel; the offset, folder and
        /// sizes are not included.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string sRet = Environment.NewLine + StringManager.AddTab(tabLevel) + "Machine:" + machineType;

            return sRet;
        }
        #endregion

    }
}
