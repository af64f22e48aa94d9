/*
 * Defines two XML-mapped data classes: a single planogram position (id, product code, read-only
 * flag) and a planogram that holds header attributes plus a list of those positions. XmlSerializer
 * maps each public property to an attribute of the Planogram root or of its repeated Position
 * elements. The read-only flag reaches XML only as a string property; a bool property marked
 * XmlIgnore shares the same field. Every planogram constructor leaves a non-null position list,
 * which the id lookups at the end search directly. ToString builds an indented text dump, with
 * each position nested one tab level deeper than its planogram.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.ComponentModel;
using GigaTouch;
using GigaTouch.GTGlobal;


namespace GigaTouch.XmlConversion.Planogram
{
    /// <summary>
    /// XmlPlanogram_Position class.
    /// 
    /// This class holds the description of one position on planogram.
    /// </summary>
    public class XmlPlanogram_Position
    {
        private int     id              = -1; //Parameter compulsory of configured type: 1-99.
        private string  productCode     = "000000";

        private bool    readOnly        = false;


        /* GETTERS AND SETTERS ****************************************************************************/
        [XmlAttribute(AttributeName = "Id")]
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        [XmlAttribute(AttributeName = "ProductCode")]
        public string ProductCode
        {
            get { return productCode; }
            set { productCode = value; }
        }

        [XmlAttribute(AttributeName = "GTReadOnly")]
        [DefaultValue("false")]
        public string ReadOnlyString
        {
            // The getter yields bool.ToString(), i.e. "True" or "False". The setter compares both
            // sides upper-cased, so "true", "TRUE" and "True" all set the flag; any other text,
            // such as "yes" or "1", clears it.
            get { return readOnly.ToString(); }
            set { readOnly = (value.ToUpper() == "true".ToUpper()); }
        }

        /// <summary>
        /// XmlIgnore keeps this bool out of the XML so the flag is written once, through
        /// ReadOnlyString; both properties read and write the same readOnly field.
        /// </summary>
        [XmlIgnore]
        public Boolean ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; }
        }
        /* **************************************************************************************************/


        /* CONSTRUCTORS AND OTHER METHODS *****************************************************************/
        public XmlPlanogram_Position() { Init_Planogram_Position(-1, "000000", false); }
        /// <summary>
        /// Only the id is supplied here; the product code keeps "000000" and the flag stays false,
        /// matching the parameterless constructor.
        /// </summary>
        public XmlPlanogram_Position(int pIndex) { Init_Planogram_Position(pIndex, "000000", false); }
        public XmlPlanogram_Position(int pIndex, string pProductCode, Boolean pObsolete) { Init_Planogram_Position(pIndex, pProductCode, false); }
        /// <summary>
        /// Shared initializer so that every non-copy constructor sets all three fields in one
        /// place.
        /// </summary>
        private void Init_Planogram_Position(int pIndex, string pProductCode, Boolean pGTReadOnly)
        {
            id          = pIndex;
            productCode = pProductCode;
            readOnly    = pGTReadOnly;
        }

        /// <summary>
        /// Copies through the public properties; a null source falls back to the same defaults as
        /// the parameterless constructor (id -1, code "000000", not read-only).
        /// </summary>
        public XmlPlanogram_Position(XmlPlanogram_Position pCopy)
        {
            if (pCopy != null)
            {
                id          = pCopy.Id;
                productCode = pCopy.ProductCode;
                readOnly    = pCopy.ReadOnly;
            }
            else
            {
                Init_Planogram_Position(-1, "000000", false);
            }
        }

        
        /// <summary>
        /// Returns a string describing the XmlPlanogram_Position instance.
        /// </summary>
        /// <returns>String describing the XmlPlanogram_Position instance.</returns>
        public override string ToString()
        {
            return ToString(0);        
        }

        /// <summary>
        /// Returns a string describing the XmlPlanogram_Position instance.
        /// </summary>
        /// <param name="tabLevel">Indentation level to use in the returned string description.</param>
        /// <returns>String describing the XmlPlanogram_Position instance.</returns>
        public string ToString(int tabLevel)
        {
            // Every result begins with a newline, so callers can append positions one after
            // another to a header without adding their own separator.
            string retValue = "";

            // Example: tabLevel 1, id 5 and code "123456" give a newline, then AddTab(1), then
            // "Product:" and a tab, then "Id=5 ProductCode=123456".
            retValue = Environment.NewLine 
                     + GigaTouch.GTGlobal.StringManager.AddTab(tabLevel) + "Product:" + "\t"
                     + "Id=" + id.ToString();

            retValue = retValue + " ProductCode="         + productCode;
            // The marker is appended only when the flag is set, so a position that is not
            // read-only prints just its id and code.
            if (readOnly) { retValue = retValue + " GTReadOnly"; }

            return retValue;
        }
        /* /////////////////////////////////////////////////////////////////////////////////////////////// */
    }


    /// <summary>
    /// XmlPlanogram_Planogram class.
    /// 
    /// This class holds the description of the planogram.
    /// </summary>
    [XmlRoot(ElementName = "Planogram")]
    public class XmlPlanogram_Planogram
    {
        /* MEMBERS *************************************************************************************/
        //Attribute index
        private GigaTouch.GTGlobal.FlexibleVersion  structureVersion    = GigaTouchGlobal.DefaultValue_Version;    //Attribute index 2. Type Version x.x
        private string                              machineType         = "FF";                                     //Attribute index 3. Type String(2).
        private int                                 id                  = -1;                                       //Attribute index 4. Type Int
        private string                              description         = "";                                       //Attribute index 5. Type String.
        /// <summary>
        /// No constructor parameter sets this; it keeps 0 unless the XML attribute, the setter or
        /// the copy constructor supplies a value.
        /// </summary>
        private int                                 initMarker          = 0;                                        //Attribute index 5. Type Int.
        private Boolean                             readOnly            = false;

        //Element index
        private List<XmlPlanogram_Position>         positions           = null;                                      //From 10 to 69. Search by type.




        /* GETTERS AND SETTERS *************************************/
        //Attribute index
        [XmlAttribute(AttributeName = "StructureVersion")]
        public string StructureVersionString
        {
            // XmlSerializer only sees this string form. Reading an attribute builds a new
            // FlexibleVersion from the text, and writing uses that object's ToString.
            get { return structureVersion.ToString(); }
            set { structureVersion = new FlexibleVersion(value); }
        }
        /// <summary>
        /// Typed access for code; XmlIgnore stops the version from being serialized twice.
        /// </summary>
        [XmlIgnore]
        public FlexibleVersion StructureVersion
        {
            get { return structureVersion; }
            set { structureVersion = value; }
        }


        [XmlAttribute(AttributeName = "MachineType")]
        public string MachineType
        {
            get { return machineType; }
            set { machineType = value; }
        }


        [XmlAttribute(AttributeName = "Id")]
        public int Id
        {
            get { return id; }
            set { id = value; }
        }


        [XmlAttribute(AttributeName = "Description")]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }


        [XmlAttribute(AttributeName = "initMarker")]
        public int InitMarker
        {
            get { return initMarker; }
            set { initMarker = value; }
        }


        [XmlAttribute(AttributeName = "GTReadOnly")]
        [DefaultValue("false")]
        public string ReadOnlyString
        {
            // Same string mapping as the position flag: any casing of "true" sets it, and any
            // other text clears it.
            get { return readOnly.ToString(); }
            set { readOnly = (value.ToUpper() == "true".ToUpper()); }
        }

        [XmlIgnore]
        public Boolean ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; }
        }




        //Element index
        [XmlElement(ElementName = "Position")]
        public List<XmlPlanogram_Position> Positions
        {
            get { return positions; }
            // A null assignment becomes an empty list, so once set the list is never null and the
            // Find-based lookups can run on it.
            set { if (value != null) { positions = value; } else { positions = new List<XmlPlanogram_Position>(); } }
        }

        /* *******************************************************/

        /* CONSTRUCTORS AND OTHER METHODS **************************/
        public XmlPlanogram_Planogram() { Init_Planogram_Planogram(GigaTouchGlobal.DefaultValue_Version, "FF", -1, "", false, null); }

        public XmlPlanogram_Planogram(FlexibleVersion pStructureVersion, string pMachineType, 
                                      int pId, string pDescription) 
        { Init_Planogram_Planogram(pStructureVersion, pMachineType, pId, pDescription, false, null); }

        public XmlPlanogram_Planogram(FlexibleVersion pStructureVersion, string pMachineType,
                                      int pId, string pDescription, Boolean pReadOnly) 
        { Init_Planogram_Planogram(pStructureVersion, pMachineType, pId, pDescription, pReadOnly, null); }

        public XmlPlanogram_Planogram(FlexibleVersion pStructureVersion, string pMachineType,
                                      int pId, string pDescription, List<XmlPlanogram_Position> pPositions) 
        { Init_Planogram_Planogram(pStructureVersion, pMachineType, pId, pDescription, false, pPositions); }

        public XmlPlanogram_Planogram(FlexibleVersion pStructureVersion, string pMachineType,
                                      int pId, string pDescription, Boolean pReadOnly, List<XmlPlanogram_Position> pPositions) 
        { Init_Planogram_Planogram(pStructureVersion, pMachineType, pId, pDescription, pReadOnly, pPositions); }

        private void Init_Planogram_Planogram(FlexibleVersion pStructureVersion, string pMachineType,
                                              int pId, string pDescription,
                                              Boolean pReadOnly, List<XmlPlanogram_Position> pPositions)
        {
            // All constructors except the copy constructor come through here; initMarker is not
            // touched, so it keeps its field initializer value of 0.
            this.structureVersion   = pStructureVersion;
            this.machineType        = pMachineType;
            this.Id                 = pId;
            this.description        = pDescription;
            this.readOnly           = pReadOnly;
            // A null argument is replaced with an empty list, so an empty planogram still supports
            // GetPosition and GetPositionIndex.
            if (pPositions != null) { this.positions = pPositions; } else { this.positions = new List<XmlPlanogram_Position>(); }
        }

        public XmlPlanogram_Planogram(XmlPlanogram_Planogram pCopy)
        {
            if (pCopy != null)
            {
                // Fields are taken from the source's public properties, and initMarker is copied
                // here as well, unlike in the other constructors.
                this.structureVersion   = pCopy.StructureVersion;
                this.machineType        = pCopy.MachineType;
                this.Id                 = pCopy.Id;
                this.description        = pCopy.Description;
                this.initMarker         = pCopy.InitMarker;
                this.readOnly           = pCopy.ReadOnly;
                // The same List instance is assigned, not a new one, so adding or removing
                // positions through either planogram is seen by both, and the position objects are
                // shared.
                if (pCopy.Positions != null) { this.positions = pCopy.Positions; } else { this.positions = new List<XmlPlanogram_Position>(); }
            }
            else
            {
                // A null source gives the same state as the parameterless constructor: default
                // version, machine type "FF", id -1, empty description and an empty list.
                Init_Planogram_Planogram( GigaTouchGlobal.DefaultValue_Version, "FF",
                                          -1, "",
                                          false, null);
            }
        }

        public override string ToString()
        {
            return ToString(0);        
        }

        public string ToString(int tabLevel)
        {
            string retValue = "";

            // The header line is not indented by tabLevel and leaves out initMarker and the
            // read-only flag.
            retValue = "Planogram: " + "StructureVersion="      + this.structureVersion.ToString()
                                     + " MachineType="          + this.machineType
                                     + " Id="                   + this.id.ToString()
                                     + " Description="          + this.description;

                if (positions != null)
                {
                    for (int i = 0; i < this.positions.Count; i++)
                    {
                        // Position.ToString already starts with a newline, so adding another here
                        // puts a blank line before each position. With two positions the output is
                        // the header, a blank line, the first position, a blank line, then the
                        // second position.
                        retValue = retValue + Environment.NewLine + this.positions[i].ToString(tabLevel + 1);
                    }
                }

            return retValue;
        }
        /* ***********************************************************/

        /* SEARCHING METHODS ***************************************/
        public int GetPositionIndex(int pId)
        {
            // FindIndex returns the index of the first position with this id, or -1 if none has
            // it. If ids are duplicated, later matches are not reachable by id.
            return positions.FindIndex(pos => pos.Id == pId);
        }

        public XmlPlanogram_Position GetPosition(int pId)
        {
            // Returns the first position whose id matches, or null when none does. The returned
            // object is the one held in the list, so changing it changes the planogram.
            return positions.Find(pos => pos.Id == pId);
        }
        /* *********************************************************/
    }
}
