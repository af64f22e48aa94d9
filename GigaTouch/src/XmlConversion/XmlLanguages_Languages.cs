/*
 * Models the root element "Languages" of a languages XML file: a structure version, a machine
 * type, id-range settings and the language list held by XmlCommon_Languages. The version lives in
 * a FlexibleVersion field, but XmlSerializer only sees a string attribute that builds a new
 * FlexibleVersion on set and formats it on get. Every constructor except the copy constructor goes
 * through Init_Languages_Languages. The copy constructor copies fields one by one and uses the
 * same init when given null. Lookups by language id search Languages in order and return -1 or
 * null when nothing matches.
 */
using GigaTouch.GTGlobal;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

namespace GigaTouch.XmlConversion
{
    [XmlRoot("Languages")]
    public class XmlLanguages_Languages : XmlCommon_Languages
    {
        /// <summary>
        /// This string is the serialized form of the version. On reading, XmlSerializer calls this
        /// setter, which replaces structureVersion with a FlexibleVersion built from the attribute
        /// text.
        /// </summary>
        [XmlAttribute("StructureVersion")]
        public string StructureVersionString { get { return StructureVersion.ToString(); } set { StructureVersion = new FlexibleVersion(value); } }
        /// <summary>
        /// XmlIgnore keeps the FlexibleVersion object out of the XML, so the version appears only
        /// once, as the StructureVersion string attribute.
        /// </summary>
        [XmlIgnore]
        public FlexibleVersion StructureVersion { get { return structureVersion; } set { structureVersion = value; } }
        [XmlAttribute("MachineType")]
        public string MachineType { get { return machineType; } set { machineType = value; } }
        [XmlAttribute("SingleInfoIdSpan")]
        public int SingleInfoIdSpan { get { return singleInfoIdSpan; } set { singleInfoIdSpan = value; } }
        /// <summary>
        /// With DefaultValue(-1), XmlSerializer omits this attribute when the value is -1. This
        /// matches the field initializer, so a file without the attribute reads back as -1.
        /// </summary>
        [XmlAttribute("NameFirstId"), DefaultValue(-1)]
        public int NameFirstId { get { return nameFirstId; } set { nameFirstId = value; } }
        [XmlAttribute("FlagPictureFirstId"), DefaultValue(-1)]
        public int FlagPictureFirstId { get { return flagPictureFirstId; } set { flagPictureFirstId = value; } }
        [XmlAttribute("PressedFlagPictureFirstId"), DefaultValue(-1)]
        public int PressedFlagPictureFirstId { get { return pressedFlagPictureFirstId; } set { pressedFlagPictureFirstId = value; } }

        /// <summary>
        /// There is no DefaultValue here, so the attribute is written even when it holds 0.
        /// </summary>
        [XmlAttribute("initMarker")]
        public int InitMarker { get { return initMarker; } set { initMarker = value; } }

        #region VARIABLES

        /// <summary>
        /// Field initializers run before any constructor body. Init_Languages_Languages then
        /// overwrites structureVersion and machineType, while the id fields keep these values; for
        /// example, new XmlLanguages_Languages() has SingleInfoIdSpan 50 and NameFirstId -1.
        /// </summary>
        private FlexibleVersion structureVersion = GigaTouchGlobal.DefaultValue_Version;   // NO-SUFFIX: Identifica la versione specifica, oltre a Major.Minor.Build
        private string machineType = "FF";
        private int singleInfoIdSpan = 50;
        private int nameFirstId = -1;
        private int flagPictureFirstId = -1;
        private int pressedFlagPictureFirstId = -1;

        /// <summary>
        /// This is left at 0 by every constructor except the copy constructor, and is otherwise
        /// filled only from the XML attribute.
        /// </summary>
        private int initMarker;

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create the root object before
        /// it fills in properties from the attributes.
        /// </summary>
        public XmlLanguages_Languages()
        {
            Init_Languages_Languages(GigaTouchGlobal.DefaultValue_Version, "FF", false, null);
        }
        public XmlLanguages_Languages(FlexibleVersion pStructureVersion, string pMachineType)
        {
            Init_Languages_Languages(pStructureVersion, pMachineType, false, null);
        }
        public XmlLanguages_Languages(FlexibleVersion pStructureVersion, string pMachineType, bool pReadOnly)
        {
            Init_Languages_Languages(pStructureVersion, pMachineType, pReadOnly, null);
        }
        public XmlLanguages_Languages(FlexibleVersion pStructureVersion, string pMachineType, List<XmlCommon_Language> pLanguages)
        {
            Init_Languages_Languages(pStructureVersion, pMachineType, false, pLanguages);
        }
        public XmlLanguages_Languages(FlexibleVersion pStructureVersion, string pMachineType, bool pReadOnly, List<XmlCommon_Language> pLanguages)
        {
            Init_Languages_Languages(pStructureVersion, pMachineType, pReadOnly, pLanguages);
        }
        /// <summary>
        /// A null language list becomes a new empty list, so Languages is non-null after any
        /// constructor that comes here. A non-null list is handed to the Languages setter as given.
        /// </summary>
        private void Init_Languages_Languages(FlexibleVersion pStructureVersion, string pMachineType, bool pReadOnly, List<XmlCommon_Language> pLanguages)
        {
            structureVersion = pStructureVersion;
            machineType = pMachineType;
            ReadOnly = pReadOnly;
            if (pLanguages != null)
            {
                Languages = pLanguages;
            }
            else
            {
                Languages = new List<XmlCommon_Language>();
            }
        }
        /// <summary>
        /// This copies every scalar field and the ReadOnly flag. Languages is assigned from the
        /// source's Languages property rather than rebuilt item by item; a null source list becomes
        /// an empty list.
        /// </summary>
        public XmlLanguages_Languages(XmlLanguages_Languages pCopy)
        {
            if (pCopy != null)
            {
                structureVersion = pCopy.StructureVersion;
                machineType = pCopy.MachineType;
                ReadOnly = pCopy.ReadOnly;
                singleInfoIdSpan = pCopy.SingleInfoIdSpan;
                nameFirstId = pCopy.NameFirstId;
                flagPictureFirstId = pCopy.FlagPictureFirstId;
                pressedFlagPictureFirstId = pCopy.PressedFlagPictureFirstId;
                initMarker = pCopy.InitMarker;
                if (pCopy.Languages != null)
                {
                    Languages = pCopy.Languages;
                }
                else
                {
                    Languages = new List<XmlCommon_Language>();
                }
            }
            else
            {
                // A null source gives the same state as the parameterless constructor.
                Init_Languages_Languages(GigaTouchGlobal.DefaultValue_Version, "FF", false, null);
            }
        }

        #endregion

        #region METHODS

        public override string ToString()
        {
            return ToString(0);
        }

        /// <summary>
        /// The header line itself is not indented by tabLevel; each language follows on its own
        /// line, rendered at tabLevel + 1. With two languages, the result is three lines.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string temp = "";
            temp = "Languages: StructureVersion=" + structureVersion.ToString() + " MachineType=" + machineType;

            if (Languages != null)
            {
                for (int i = 0; i < Languages.Count; i++)
                {
                    temp += System.Environment.NewLine + Languages[i].ToString(tabLevel + 1);
                }
            }

            return temp;
        }

        public int GetLanguageIndex(int pLanguageId)
        {
            int retVal = -1;

            if (Languages != null)
            {
                // FindIndex returns the first match, so with duplicate ids the earlier entry wins.
                retVal = Languages.FindIndex(delegate (XmlCommon_Language lang) { return lang.Id == pLanguageId; });
            }

            return retVal;
        }
        /// <summary>
        /// This returns null both when the id is absent and when Languages is null, because
        /// GetLanguageIndex gives -1 in both cases.
        /// </summary>
        public XmlCommon_Language GetLanguage(int pLanguageId)
        {
            XmlCommon_Language retVal = null;
            int i = GetLanguageIndex(pLanguageId);

            if (i != -1)
            {
                retVal = Languages[i];
            }

            return retVal;
        }

        #endregion
    }
}
