/*
 * Keeps a language structure, made of a module list plus a source file name, and stores it as
 * LanguagesStructure.xml in a folder the caller chooses. LanguagesStructure owns one
 * XmlLanguageStructure_Body and an XmlSerializer for that type, which is built at construction.
 * Open loads the file when it exists; when it does not, Open first writes the current body there.
 * Save writes to a .tmp file and renames it over the target, and Load replaces the body with the
 * one read from the file. Module lookups search the body's list by subtype. XmlLanguages_Messages
 * fills a message list with a default id range.
 */
#region Using
using System;
using System.Collections.Generic;
using System.IO;
using VallaNex;
using System.Windows.Forms;
using GigaTouch.GTGlobal;
using System.Xml.Serialization;
using System.Xml;
using GigaTouch.Editors;
#endregion

namespace GigaTouch.XmlConversion
{
    #region XmlLanguageStructure_Body
    /// <summary>
    /// Root element Body of the stored file. XmlSerializer needs the public parameterless
    /// constructor below to rebuild this type on Load.
    /// </summary>
    [XmlRoot("Body")]
    public class XmlLanguageStructure_Body
    {
        private string sourceBinFullName;
        /// <summary>
        /// Never written to or read from the XML. After LanguagesStructure.Load this holds the
        /// empty string set by the parameterless constructor, until it is assigned again.
        /// </summary>
        [XmlIgnore()]
        public string SourceBinFullName
        {
            get { return sourceBinFullName; }
            set { sourceBinFullName = value; }
        }

        private XmlCommon_Modules modules;
        [XmlElement("Modules")]
        public XmlCommon_Modules Modules
        {
            get { return modules; }
            // The setter stores the result of XmlCommon_Modules' constructor called with value,
            // not value itself. The constructors below do the same, including for a null argument.
            set { modules = new XmlCommon_Modules(value); }
        }
        #region XmlLanguageStructure_Body Costructors
        public XmlLanguageStructure_Body()
        {
            Init_LanguageStructure_Body(string.Empty, null);
        }
        public XmlLanguageStructure_Body(string pSourceBinFullName, XmlCommon_Modules pModules)
        {
            Init_LanguageStructure_Body(pSourceBinFullName, pModules);
        }
        private void Init_LanguageStructure_Body(string pSourceBinFullName, XmlCommon_Modules pModules)
        {
            sourceBinFullName = pSourceBinFullName;
            modules = new XmlCommon_Modules(pModules);
        }
        /// <summary>
        /// Copy constructor. A null pCopy gives an empty name and modules built from null, as the
        /// parameterless constructor does.
        /// </summary>
        public XmlLanguageStructure_Body(XmlLanguageStructure_Body pCopy)
        {
            if (pCopy != null)
            {
                sourceBinFullName = pCopy.SourceBinFullName;
                modules = new XmlCommon_Modules(pCopy.Modules);
            }
            else
            {
                Init_LanguageStructure_Body(string.Empty, null);
            }
        }
        #endregion

        #region Overrided Methods
        public override string ToString()
        {
            return ToString(0);
        }
        /// <summary>
        /// Produces the "Body: SourceBinFullName=..." line. When modules exist, their own text
        /// follows on the next line at the same tabLevel.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string ret = "";
            ret = "Body: SourceBinFullName=" + this.SourceBinFullName;
            if (modules != null)
            {
                ret += Environment.NewLine + modules.ToString(tabLevel);
            }
            return ret;
        }
        #endregion
        #region I/O Operations
        /// <summary>
        /// Creates the module list on first use, then returns the code from
        /// XmlCommon_Modules.AddModule.
        /// </summary>
        public GigaTouchGlobal.RetCodes AddModule(XmlCommon_Module pModule)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            if (modules == null)
            {
                modules = new XmlCommon_Modules();
            }
            if (modules != null)
            {
                ret = modules.AddModule(pModule);
            }
            return ret;
        }
        #endregion
    }
    #endregion
    #region LanguagesStructure
    public class LanguagesStructure
    {
        /// <summary>
        /// Built once in Init_LanguagesStructure. If that construction throws, the exception is
        /// logged and the field stays null; Close also sets it to null. In either case a later Save
        /// or Load ends in its catch block and returns WriteException's code.
        /// </summary>
        XmlSerializer ser;

        private string filePath = "";
        public string FilePath
        {
            get { return filePath; }
            set { this.filePath = value; }
        }

        /// <summary>
        /// Joins FilePath and the fixed name LanguagesStructure.xml with a backslash. Open, Save
        /// and Load build the same path themselves rather than reading this property.
        /// </summary>
        public string FullName
        {
            get { return filePath + "\\" + fileName; }
        }

        private string fileName = "LanguagesStructure.xml";
        private XmlLanguageStructure_Body body;
        public XmlLanguageStructure_Body Body
        {
            get { return body; }
            // Stores a copy made by XmlLanguageStructure_Body's copy constructor, so a later
            // change to the caller's SourceBinFullName does not reach this body. A null value
            // gives an empty body.
            set { body = new XmlLanguageStructure_Body(value); }
        }

        public string SourceBinFullName
        {
            get
            {
                string ret = "";
                if (body != null)
                {
                    ret = body.SourceBinFullName;
                }
                return ret;
            }
            // Creates an empty body first when none exists, so setting the name does not need a
            // prior Open or Load.
            set
            {
                if (body == null)
                {
                    body = new XmlLanguageStructure_Body();
                }
                body.SourceBinFullName = value;
            }
        }
        /// <summary>
        /// Takes a copy of pBody, or an empty body for null, then builds the serializer for the
        /// body type.
        /// </summary>
        private void Init_LanguagesStructure(XmlLanguageStructure_Body pBody)
        {
            if (pBody != null)
            {
                body = new XmlLanguageStructure_Body(pBody);
            }
            else
            {
                body = new XmlLanguageStructure_Body();
            }

            try
            {
                ser = new XmlSerializer(typeof(XmlLanguageStructure_Body));
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
                return;
            }
        }
        #region LanguagesStructure Costructors
        public LanguagesStructure()
        {
            Init_LanguagesStructure(null);
        }
        public LanguagesStructure(XmlLanguageStructure_Body pBody)
        {
            Init_LanguagesStructure(pBody);
        }

        /// <summary>
        /// Copies pCopy's body through the Body getter and the body's copy constructor. FilePath is
        /// not carried over and starts empty.
        /// </summary>
        public LanguagesStructure(LanguagesStructure pCopy)
        {
            if (pCopy != null)
            {
                Init_LanguagesStructure(pCopy.Body);
            }
            else
            {
                Init_LanguagesStructure(null);
            }
        }
        #endregion

        #region Overrided Methods
        public override string ToString()
        {
            return this.ToString(0);
        }
        /// <summary>
        /// Adds one indent level before handing the text to the body. Without a body the result is
        /// an empty string.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string ret = "";
            if (this.body != null)
            {
                ret += body.ToString(tabLevel + 1);
            }
            return ret;
        }
        #endregion

        #region Xml Operations
        /// <summary>
        /// Stores pPath as FilePath, then loads the file if it exists. If the file is missing, the
        /// current body is saved there first. A successful save still returns FileDoesNotExist, not
        /// Ok, and a failed save returns the save's own code.
        /// </summary>
        public GigaTouchGlobal.RetCodes Open(string pPath)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            this.filePath = pPath;
            try
            {
                if (!SystemUtil.FileExists(filePath + "\\" + fileName))
                {
                    ret = this.Save();
                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                    {
                        ret = GigaTouchGlobal.RetCodes.FileDoesNotExist;
                    }
                }
                else
                {
                    ret = this.Load();
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }
            return ret;
        }
        public GigaTouchGlobal.RetCodes Save()
        {
            return Serialize();
        }
        private GigaTouchGlobal.RetCodes Serialize()
        {
            XmlWriter xml = null;
            XmlWriterSettings settings = new XmlWriterSettings();
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (!SystemUtil.PathExists(filePath))
                {
                    SystemUtil.CreateFolder(filePath, false, true);
                }
                // Any existing file is replaced once the new one is written whole. If its delete
                // fails, it stays in place and the delete's code is returned.
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // CloseOutput makes xml.Close release the .tmp file before RenameFile moves it
                    // into place.
                    settings.Indent = true;
                    settings.NewLineOnAttributes = false;
                    settings.CloseOutput = true;
                    xml = XmlWriter.Create(this.filePath + "\\" + fileName + ".tmp", settings);
                    ser.Serialize(xml, body);
                    xml.Close();
                    // RenameFile is given the folder, the target name and the .tmp name.
                    // SetEveryonePermission runs on the final file only after the rename returns
                    // Ok, and whichever call fails supplies the code Save returns.
                    ret = SystemUtil.RenameFile(this.filePath, fileName, fileName + ".tmp", true);
                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                    {
                        ret = SystemUtil.SetEveryonePermission(this.filePath + "\\" + fileName);
                    }
                }
            }
            catch (Exception ex)
            {
                // The writer is closed if it is still open, then the exception is logged and its
                // code returned.
                if (xml != null)
                {
                    if (xml.WriteState != WriteState.Closed)
                    {
                        xml.Close();
                    }
                }
                ret = GigaTouchGlobal.WriteException(ex);
            }
            finally
            {
                xml = null;
            }

            return ret;
        }
        public GigaTouchGlobal.RetCodes Load()
        {
            return Deserialize();
        }
        private GigaTouchGlobal.RetCodes Deserialize()
        {
            XmlReader xml;
            XmlReaderSettings settings = new XmlReaderSettings();
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                settings.CloseInput = true;
                xml = XmlReader.Create(filePath + "\\" + fileName, settings);
                // The body is replaced by an empty one before deserializing. If ser.Deserialize
                // throws, the body stays empty and loses its earlier content. If the reader cannot
                // be created, the body is unchanged.
                body = new XmlLanguageStructure_Body();
                body = (XmlLanguageStructure_Body)ser.Deserialize(xml);
                xml.Close();
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }
            finally
            {
                xml = null;
            }
            return ret;
        }
        /// <summary>
        /// Only drops the serializer; body and FilePath are kept. Save and Load do not rebuild the
        /// serializer.
        /// </summary>
        public GigaTouchGlobal.RetCodes Close()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            this.ser = null;

            return ret;
        }
        #endregion
        #region I/O Operations
        /// <summary>
        /// Creates an empty body on demand, then delegates to the body, which in turn creates its
        /// module list on demand.
        /// </summary>
        public GigaTouchGlobal.RetCodes AddModule(XmlCommon_Module pModule)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            if (body == null)
            {
                body = new XmlLanguageStructure_Body();
            }
            if (body != null)
            {
                ret = body.AddModule(pModule);
            }
            return ret;
        }
        /// <summary>
        /// Returns the list position of the first module whose SubType equals pSubType. Returns -1
        /// when nothing matches or the body or one of its lists is missing.
        /// </summary>
        public int GetModuleIndex(VallaNexEnums.MMIModuleSubtype pSubType)
        {
            int ret = -1;
            if ((body != null)
                && (body.Modules != null)
                && (body.Modules.Modules != null))
            {
                ret = body.Modules.Modules.FindIndex(mod => mod.SubType == pSubType);
            }
            return ret;
        }
        /// <summary>
        /// Returns the list position of match number pModuleCounter, counted from zero, among
        /// modules of pSubType. With subtypes A, B, A, A and counter 1, the A at position 0 uses up
        /// the counter and position 2 is returned. Counter 3 returns -1, and a negative counter
        /// returns the first A.
        /// </summary>
        public int GetModuleIndex(VallaNexEnums.MMIModuleSubtype pSubType, int pModuleCounter)
        {
            int ret = -1;
            if ((body != null)
                && (body.Modules != null)
                && (body.Modules.Modules != null))
            {
                Int32 count = body.Modules.Modules.Count;
                for (int i = 0; i < count; i++)
                {
                    if (body.Modules.Modules[i].SubType == pSubType)
                    {
                        if (pModuleCounter > 0)
                        {
                            pModuleCounter--;
                        }
                        else
                        {
                            ret = i;
                            break;
                        }
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// The index from GetModuleIndex is used directly on the list, so a result of -1 gives
        /// null.
        /// </summary>
        public XmlCommon_Module GetModule(VallaNexEnums.MMIModuleSubtype pSubType)
        {
            XmlCommon_Module ret = null;

            int moduleIndex = GetModuleIndex(pSubType);
            if (moduleIndex != -1)
            {
                ret = body.Modules.Modules[moduleIndex];
            }
            return ret;
        }
        public XmlCommon_Module GetModule(VallaNexEnums.MMIModuleSubtype pSubType, int pModuleCounter)
        {
            XmlCommon_Module ret = null;

            int moduleIndex = GetModuleIndex(pSubType, pModuleCounter);
            if (moduleIndex != -1)
            {
                ret = body.Modules.Modules[moduleIndex];
            }
            return ret;
        }
        /// <summary>
        /// pModuleIndex is compared with each module's Index property, not its list position, so a
        /// value from GetModuleIndex fits only where the two agree. Only the first matching module
        /// receives pContent. Fail is returned when nothing matches or a list is missing.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetModuleContent(int pModuleIndex, List<XmlCommon_Content> pContent)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;
            if ((body != null)
                && (body.Modules != null)
                && (body.Modules.Modules != null))
            {
                Int32 count = body.Modules.Modules.Count;
                for (int i = 0; i < count; i++)
                {
                    if (body.Modules.Modules[i].Index == pModuleIndex)
                    {
                        body.Modules.Modules[i].Content = pContent;
                        ret = GigaTouchGlobal.RetCodes.Ok;
                        break;
                    }
                }
            }
            return ret;
        }
        #endregion
    }
    #endregion

    /// <summary>
    /// The constructors that get no range, or a null pCopy, pass 9000 and 9999 as the minimum and
    /// maximum ids to Init_Common_Messages.
    /// </summary>
    [XmlRoot("Messages")]
    public class XmlLanguages_Messages : XmlCommon_Messages
    {
        #region XMLLanguages_Messages Costructors
        public XmlLanguages_Messages()
        {
            Init_Common_Messages(9000, 9999, null);
        }
        public XmlLanguages_Messages(List<XmlCommon_Message> pMessages)
        {
            Init_Common_Messages(9000, 9999, pMessages);
        }
        public XmlLanguages_Messages(int pMinId, int pMaxId, List<XmlCommon_Message> pMessages)
        {
            Init_Common_Messages(pMinId, pMaxId, pMessages);
        }

        public XmlLanguages_Messages(int pMinId, int pMaxId, XmlCommon_Messages pCopy)
        {
            if (pCopy != null)
            {
                Init_Common_Messages(pMinId, pMaxId, pCopy.Messages);
            }
            else
            {
                Init_Common_Messages(pMinId, pMaxId, null);
            }
        }
        /// <summary>
        /// Takes the range and messages from pCopy. A null pCopy gives the default bounds and a
        /// null message list.
        /// </summary>
        public XmlLanguages_Messages(XmlCommon_Messages pCopy)
        {
            if (pCopy != null)
            {
                Init_Common_Messages(pCopy.MinId, pCopy.MaxId, pCopy.Messages);
            }
            else
            {
                Init_Common_Messages(9000, 9999, null);
            }            
        }
        #endregion
    }

}
