using GigaTouch.GTGlobal;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace GigaTouch.XmlConversion
{
    /// <summary>
    /// Reads and writes DatabaseStructure.xml, which describes the modules of a machine's binary
    /// database. It also finds modules by subtype and replaces their content.
    /// </summary>
    public class DatabaseStructure
    {
        #region private properties
        private string filePath = "";
        private string fileName = "DatabaseStructure.xml";
        private XmlDatabaseStructure_Body body;
        XmlSerializer ser;
        #endregion

        #region accessors
        /// <summary>
        /// Read/Write the message used throught the XML connection
        /// </summary>
        public XmlDatabaseStructure_Body Body
        {
            get { return body; }
            set { body = new XmlDatabaseStructure_Body(value); }
        }
        /// <summary>
        /// Set/Get file's path
        /// </summary>
        public string FilePath
        {
            get { return filePath; }
            set { filePath = value; }
        }
        /// <summary>
        /// Returns file's full name
        /// </summary>
        public string FullName
        {
            // Uses the fixed name "DatabaseStructure.xml". The fileName field holds the same value
            // and is never changed in this class.
            get { return filePath + "\\DatabaseStructure.xml"; }
        }
        /// <summary>
        /// Read/Write binary source file name
        /// </summary>
        public string SourceBinFullName
        {
            get { string s = ""; if (body != null) s = body.SourceBinFullName; return s; }
            // Setting the name creates an empty body first when none exists. The value lives only
            // in memory, because the body does not serialize it.
            set { if (body == null) body = new XmlDatabaseStructure_Body(); body.SourceBinFullName = value; }
        }
        #endregion

        #region constructors-destructor
        /// <summary>
        /// Creates a new instance
        /// </summary>
        public DatabaseStructure()
        {
            Init_DatabaseStructure(null);
        }
        /// <summary>
        /// Creates a new instance
        /// </summary>
        /// <param name="pBody">The XML content</param>
        public DatabaseStructure(XmlDatabaseStructure_Body pBody)
        {
            Init_DatabaseStructure(pBody);
        }
        /// <summary>
        /// Initializes message
        /// </summary>
        /// <param name="pBody"></param>
        private void Init_DatabaseStructure(XmlDatabaseStructure_Body pBody)
        {
            if (pBody != null)
            {
                body = new XmlDatabaseStructure_Body(pBody);
            }
            else
            {
                body = new XmlDatabaseStructure_Body();
            }
            // A failure to build the serializer is only logged. Later Save and Load calls then end
            // in their catch blocks.
            try
            {
                ser = new XmlSerializer(typeof(XmlDatabaseStructure_Body));
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Creates a new instance
        /// </summary>
        /// <param name="pCopy">the instance to copy</param>
        public DatabaseStructure(DatabaseStructure pCopy)
        {
            // Only the body is taken from pCopy. filePath stays empty.
            if (pCopy != null)
            {
                Init_DatabaseStructure(null);
                body = new XmlDatabaseStructure_Body(pCopy.Body);
            }
            else
            {
                Init_DatabaseStructure(null);
            }

        }
        #endregion

        #region string conversion
        /// <summary>
        /// Returns the header,if set
        /// Returns the content
        /// </summary>
        /// <returns></returns>
        public override string ToString() { return ToString(0); }
        public string ToString(int tabLevel)
        {
            string s = "";
            if (body != null)
            {
                s += body.ToString(tabLevel + 1);
            }
            return s;
        }
        #endregion

        #region open-save-load-close
        /// <summary>
        /// Opens and loads file that holds structure of segments of binary
        /// </summary>
        /// <param name="pPath">Path of the file</param>
        /// <returns>Outcome of the operation</returns>
        public GigaTouchGlobal.RetCodes Open(string pPath)
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            filePath = pPath;
            try
            {
                // A missing file is created from the current body and then reported as
                // FileDoesNotExist, telling the caller that the data is default rather than loaded
                // even though the file now exists. If that save fails, its error code is returned
                // instead.
                if (SystemUtil.FileExists(filePath + "\\" + fileName) == false)
                {
                    retVal = Save();
                    if (retVal == GigaTouchGlobal.RetCodes.Ok)
                        retVal = GigaTouchGlobal.RetCodes.FileDoesNotExist;
                }
                else
                {
                    retVal = Load();
                }
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }
            return retVal;

        }
        /// <summary>
        /// Saves structure's data into a file
        /// </summary>
        /// <returns>Outcome of the operation</returns>
        public GigaTouchGlobal.RetCodes Save()
        {
            return Serialize();
        }
        /// <summary>
        /// Saves structure's data into a file
        /// </summary>
        /// <returns>Outcome of the operation</returns>
        private GigaTouchGlobal.RetCodes Serialize()
        {
            XmlWriter writer = null;
            XmlWriterSettings settings = new XmlWriterSettings();
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // The folder is created when missing. An existing file is replaced once the new
                // one is written whole, and if its delete fails it stays in place.
                if (!SystemUtil.PathExists(filePath))
                    SystemUtil.CreateFolder(filePath, false, true);
                if (retVal == GigaTouchGlobal.RetCodes.Ok)
                {
                    settings.Indent = true;
                    settings.NewLineOnAttributes = false;
                    settings.CloseOutput = true;
                    writer = XmlWriter.Create(filePath + "\\" + fileName + ".tmp", settings);
                    this.ser.Serialize(writer, body);
                    writer.Close();
                    retVal = SystemUtil.RenameFile(filePath, fileName, fileName + ".tmp", true);
                    // Once written, the file's permissions are granted to every user. The outcome
                    // of that call becomes the return value.
                    if (retVal == GigaTouchGlobal.RetCodes.Ok)
                    {
                        retVal = SystemUtil.SetEveryonePermission(filePath + "\\" + fileName);
                    }
                }
            }
            catch (Exception ex)
            {
                if (writer != null && writer.WriteState != WriteState.Closed)
                    writer.Close();
                retVal = GigaTouchGlobal.WriteException(ex);
            }
            finally
            {
                writer = null;
            }
            return retVal;
        }
        /// <summary>
        /// Loads file into memory
        /// </summary>
        /// <returns>Outcome of the operation</returns>
        public GigaTouchGlobal.RetCodes Load()
        {
            return Deserialize();
        }
        /// <summary>
        /// Loads file into memory
        /// </summary>
        /// <returns>Outcome of the operation</returns>
        private GigaTouchGlobal.RetCodes Deserialize()
        {
            XmlReader reader = null;
            XmlReaderSettings settings = new XmlReaderSettings();
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                settings.CloseInput = true;
                reader = XmlReader.Create(filePath + "\\" + fileName, settings);
                // If deserialization throws, body is left as this empty instance, so the previous
                // module list is not kept.
                body = new XmlDatabaseStructure_Body();
                body = ((XmlDatabaseStructure_Body)this.ser.Deserialize(reader));
                reader.Close();
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }
            finally
            {
                reader = null;
            }
            return retVal;
        }
        /// <summary>
        /// Destroys objects used to read/write the file
        /// </summary>
        /// <returns>Outcome of the operation</returns>
        public GigaTouchGlobal.RetCodes Close()
        {
            int retVal = 0;
            // Drops the serializer. Only Init_DatabaseStructure creates one.
            ser = null;
            return (GigaTouchGlobal.RetCodes)retVal;
        }
        #endregion
        #region generic methods
        /// <summary>
        /// Adds a module to the list of modules built so far
        /// </summary>
        /// <param name="pModule"></param>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes AddModule(XmlCommon_Module pModule)
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            if (body == null)
                body = new XmlDatabaseStructure_Body();
            if (body != null)
            {
                retVal = body.AddModule(pModule);
            }
            return retVal;
        }
        /// <summary>
        /// Gets index of module given its type
        /// </summary>
        /// <param name="pSubType">Module's type</param>
        /// <returns>Index of module, -1 if not found</returns>
        public Int32 GetModuleIndex(VallaNexEnums.MMIModuleSubtype pSubType)
        {
            Int32 retVal = -1;
            if (body != null &&
                body.Modules != null &&
                body.Modules.Modules != null)
            {
                // Returns the list position of the first module with that subtype, or -1.
                retVal = body.Modules.Modules.FindIndex(mod => mod.SubType == pSubType);
            }
            return retVal;
        }
        /// <summary>
        /// Gets index of module given its type and order inside list of same type of module
        /// </summary>
        /// <param name="pSubType">Module's type</param>
        /// <param name="pModuleCounter">Module's order on its type on the binary</param>
        /// <returns>Index of module, -1 if not found</returns>
        public Int32 GetModuleIndex(VallaNexEnums.MMIModuleSubtype pSubType, Int32 pModuleCounter)
        {
            // pModuleCounter is the number of matching modules to skip. For subtypes [A, B, A, A],
            // (A, 0) gives 0 and (A, 2) gives 3, while (A, 3) gives -1. A negative counter behaves
            // like 0.
            Int32 retVal = -1;
            if (body != null &&
                body.Modules != null &&
                body.Modules.Modules != null)
            {
                for(int i = 0; i < body.Modules.Modules.Count; i++)
                {
                    if (body.Modules.Modules[i].SubType == pSubType)
                    {
                        if(pModuleCounter > 0)
                        {
                            pModuleCounter--;
                        }
                        else
                        {
                            retVal = i;
                            break;
                        }
                    }
                }
            }
            return retVal;
        }
        /// <summary>
        /// Gets module given its type
        /// </summary>
        /// <param name="pSubType">Module's type</param>
        /// <returns>Instance of XmlModule, null if not found</returns>
        public XmlCommon_Module GetModule(VallaNexEnums.MMIModuleSubtype pSubType)
        {
            XmlCommon_Module retVal = null;
            Int32 index = GetModuleIndex(pSubType);
            // -1 means no match, and null is returned.
            if (index != -1)
            {
                retVal = body.Modules.Modules[index];
            }
            return retVal;
        }
        /// <summary>
        /// Gets  module given its type and order inside list of same type of module
        /// </summary>
        /// <param name="pSubType">Module's type</param>
        /// <param name="pModuleCounter">Module's order on its type on the binary</param>
        /// <returns>Instance of XmlModule, null if not found</returns>
        public XmlCommon_Module GetModule(VallaNexEnums.MMIModuleSubtype pSubType, Int32 pModuleCounter)
        {
            XmlCommon_Module retVal = null;
            Int32 index = GetModuleIndex(pSubType, pModuleCounter);
            if (index != -1)
            {
                retVal = body.Modules.Modules[index];
            }
            return retVal;
        }
        /// <summary>
        /// Sets new set of data to a module
        /// </summary>
        /// <param name="pModuleIndex"></param>
        /// <param name="pContent"></param>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes SetModuleContent(Int32 pModuleIndex, List<XmlCommon_Content> pContent)
        {
            // Matches on the module's Index property, not on its list position, so a value from
            // GetModuleIndex selects the same module only when the two agree. Only the first
            // module with that Index is updated.
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;
            if (body != null &&
                body.Modules != null &&
                body.Modules.Modules != null)
            {
                for (int i = 0; i < body.Modules.Modules.Count; i++)
                {
                    if (body.Modules.Modules[i].Index == pModuleIndex)
                    {
                        body.Modules.Modules[i].Content = pContent;
                        retVal = GigaTouchGlobal.RetCodes.Ok;
                        break;
                    }
                }
            }
            return retVal;
        }

        #endregion
    }
}
