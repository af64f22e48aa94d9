using VallaNexEnums;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GigaTouch.XmlConversion
{
    /// <summary>
    /// Root of the database structure XML, written as element Body. SourceBinFullName is marked
    /// XmlIgnore, so it is never written to or read from the file. Only Modules is serialized.
    /// </summary>
    [XmlRoot("Body")]
    public class XmlDatabaseStructure_Body
    {
        #region private properties
        //mandatory
        private String sourceBinFullName;
        //optional
        private XmlCommon_Modules modules;
        #endregion
        #region accessors
        /// <summary>
        /// Read/Write the source file name
        /// </summary>
        [XmlIgnore]
        public String SourceBinFullName
        {
            get { return sourceBinFullName; }
            set { sourceBinFullName = value; }
        }
        //optional
        /// <summary>
        /// Read/Write list of Modules
        /// </summary>
        [XmlElement("Modules")]
        public XmlCommon_Modules Modules
        {
            get { return modules; }
            // The setter stores a new module list built from the value.
            set { modules = new XmlCommon_Modules(value); }
        }
        #endregion
        #region constructors-destructor
        /// <summary>
        /// Creates an empty instance
        /// </summary>
        public XmlDatabaseStructure_Body()
        {
            Init_DatabaseStructure_Body("", null);
        }
        /// <summary>
        /// Creates a new instance
        /// </summary>
        /// <param name="pSourceBinFullName">Source file full name</param>
        /// <param name="pModules">List of modules</param>
        public XmlDatabaseStructure_Body(String pSourceBinFullName, XmlCommon_Modules pModules)
        {
            Init_DatabaseStructure_Body(pSourceBinFullName, pModules);
        }
        private void Init_DatabaseStructure_Body(String pSourceBinFullName, XmlCommon_Modules pModules)
        {
            sourceBinFullName = pSourceBinFullName;
            // A new module list object is always created, so Modules is not null after any
            // constructor.
            modules = new XmlCommon_Modules(pModules);
        }
        /// <summary>
        /// Creates a new instance
        /// </summary>
        /// <param name="pCopy">The instance to copy</param>
        public XmlDatabaseStructure_Body(XmlDatabaseStructure_Body pCopy)
        {
            if (pCopy != null)
            {
                sourceBinFullName = pCopy.SourceBinFullName;
                modules = new XmlCommon_Modules(pCopy.Modules);
            }
            else
            {
                Init_DatabaseStructure_Body("", null);
            }
        }
        #endregion

        #region string conversion
        public override string ToString()
        {
            return ToString(0);
        }
        /// <summary>
        /// Returns the content of the object as an indented string
        /// </summary>
        /// <param name="tabLevel">Number of tabs to put</param>
        /// <returns>The indented string</returns>
        public string ToString(int tabLevel)
        {
            string s = "";
            s = "Body: SourceBinFullName=" + SourceBinFullName;
            if (modules != null)
            {
                s += System.Environment.NewLine + modules.ToString(tabLevel);
            }
            return s;
        }
        #endregion
        #region generic methods
        /// <summary>
        /// Adds a module instance to the instance list of modules
        /// </summary>
        /// <param name="pModule">The module instance</param>
        public GigaTouchGlobal.RetCodes AddModule(XmlCommon_Module pModule)
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            // The module list is created on the first add when none exists. The call then returns
            // whatever XmlCommon_Modules.AddModule reports.
            if (modules == null)
                modules = new XmlCommon_Modules();
            if (modules != null)
            {
                retVal = modules.AddModule(pModule);
            }
            return retVal;
        }
        #endregion
    }
}
