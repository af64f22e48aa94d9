/*
 * Keeps one XmlMMIStructure_Body in memory and mirrors it to a file named MMIStructure.xml inside
 * a folder the caller chooses. Open fixes the folder and then either loads the file or, when it is
 * absent, writes the current body out to create it. Save and Load both go through the single
 * XmlSerializer built at construction. Module lookups and content updates work on
 * body.Modules.Modules, searched either by subtype occurrence or by each module's Index property.
 * Close drops the serializer, and nothing in this class builds it again.
 */
namespace GigaTouch.XmlConversion
{
    using System;
    using System.Collections.Generic;
    // Using per generare l'XML
    using System.Xml.Serialization;
    using System.Xml;

    public class MMIStructure
    {
        private string filePath = "";
        private string fileName = "MMIStructure.xml";
        private XmlMMIStructure_Body body;
        /// <summary>
        /// Built once per instance for the XmlMMIStructure_Body type; it stays null if its
        /// construction threw, and Close sets it back to null.
        /// </summary>
        private XmlSerializer ser = null;

        /// <summary>
        /// The setter never stores the caller's object: it passes value to the XmlMMIStructure_Body
        /// constructor and keeps the new instance.
        /// </summary>
        public XmlMMIStructure_Body Body { get { return body; } set { body = new XmlMMIStructure_Body(value); } }
        public string FilePath { get { return filePath; } set { filePath = value; } }
        /// <summary>
        /// Joined with a backslash, so FilePath "Cfg" gives "Cfg\MMIStructure.xml"; Open, Serialize
        /// and Deserialize build the same string inline.
        /// </summary>
        public string FullName { get { return filePath + "\\" + fileName; } }

        /// <summary>
        /// Reads as an empty string while no body exists; writing creates a body first so the value
        /// has somewhere to go.
        /// </summary>
        public string SourceBinFullName { get { string ret = ""; if (body != null) ret = body.SourceBinFullName; return ret; } set { if (body == null) body = new XmlMMIStructure_Body(); body.SourceBinFullName = value; } }

        public MMIStructure()
        {
            Init_MmiStructure(null);
        }

        public MMIStructure(XmlMMIStructure_Body pBody)
        {
            Init_MmiStructure(pBody);
        }

        /// <summary>
        /// Shared by all constructors. A given body is passed to a new XmlMMIStructure_Body rather
        /// than kept; otherwise a default body is created. A failing serializer constructor is only
        /// logged and leaves ser null, so later Save and Load calls end in their own exception
        /// handlers instead of here.
        /// </summary>
        private void Init_MmiStructure(XmlMMIStructure_Body pBody)
        {
            if (pBody != null)
                body = new XmlMMIStructure_Body(pBody);
            else
                body = new XmlMMIStructure_Body();
            try
            {
                ser = new XmlSerializer(typeof(XmlMMIStructure_Body));
            }
            catch (Exception E)
            {
                GigaTouchGlobal.WriteException(E);
            }
        }

        /// <summary>
        /// A null source gives the same result as the parameterless constructor; otherwise the
        /// source's Body goes to Init_MmiStructure, which wraps it in a new body.
        /// </summary>
        public MMIStructure(MMIStructure pCopy)
        {
            if (pCopy != null)
            {
                Init_MmiStructure(pCopy.Body);
            }
            else
            {
                Init_MmiStructure(null);
            }
        }

        public override string ToString()
        {
            return ToString(0);
        }

        /// <summary>
        /// Body text is indented one level deeper than tabLevel; with no body the result is an
        /// empty string.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string ret = "";

            if (body != null)
            {
                ret += body.ToString(tabLevel + 1);
            }
            return ret;
        }

        /// <summary>
        /// Read de file xml e assegna i dati presenti all'oggetto
        /// </summary>
        /// <returns>RetCodes.OK: tutto bene; RetCodes.FileDoesNotExist: se il file non esiste; Altri valori se eccezione.</returns>
        public GigaTouchGlobal.RetCodes Open(string pPath)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            // The folder is stored before any file check because Save and Load read it from the
            // field instead of taking a parameter.
            filePath = pPath;
            try
            {
                // When the file is missing, the current body is written to create it. A successful
                // write is reported as FileDoesNotExist so the caller knows nothing was read; a
                // failed write returns the save error instead.
                if (!SystemUtil.FileExists(filePath + "\\" + fileName))
                {
                    ret = Save();
                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                    {
                        ret = GigaTouchGlobal.RetCodes.FileDoesNotExist;
                    }
                }
                else
                {
                    ret = Load();
                }
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e);
            }
            return ret;
        }

        /// <summary>
        /// Salva l'oggetto nel file xml
        /// </summary>
        /// <returns>RetCodes.OK: tutto bene
        ///          Altri valori se eccezione.</returns>
        public GigaTouchGlobal.RetCodes Save()
        {
            return Serialize();
        }

        /// <summary>
        /// Serializza l'oggetto nel file xml indicato con i parametri.
        /// Utilizzare questa funzione solo se il costruttore e' vuoto
        /// </summary>
        /// <returns>RetCodes.OK: tutto bene
        ///          Altri valori se eccezione.</returns>
        private GigaTouchGlobal.RetCodes Serialize()
        {
            XmlWriter sw = null;
            XmlWriterSettings settings = new XmlWriterSettings();
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // The target folder is created first so the temporary file can be opened inside
                // it.
                if (!SystemUtil.PathExists(filePath))
                {
                    SystemUtil.CreateFolder(filePath, false, true);
                }

                // The old file is replaced once the new one is written whole. If its delete fails,
                // its code is returned and the old file stays in place.
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    settings.Indent = true;
                    settings.NewLineOnAttributes = false;
                    settings.CloseOutput = true;

                    // Indented XML goes to MMIStructure.xml.tmp in the target folder.
                    sw = XmlWriter.Create(filePath + "\\" + fileName + ".tmp", settings);
                    ser.Serialize(sw, body);
                    sw.Close();

                    ret = SystemUtil.RenameFile(filePath, fileName, fileName + ".tmp", true);
                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // Permissions are set on the final file only after the rename succeeded; a
                        // rename failure returns its code and skips this step.
                        ret = SystemUtil.SetEveryonePermission(filePath + "\\" + fileName);
                    }
                }
            }
            catch (Exception E)
            {
                // Closes the writer if the failure came after it was opened, so the temporary file
                // is not left held open.
                if (sw != null && sw.WriteState != WriteState.Closed)
                    sw.Close();
                ret = GigaTouchGlobal.WriteException(E);
            }
            finally
            {
                sw = null;
            }
            return ret;
        }

        /// <summary>
        /// Deserializza il file xml indicato con i parametri.
        /// Utilizzare questa funzione solo se il costruttore e' vuoto
        /// </summary>
        /// <returns>RetCodes.OK: tutto bene
        ///          Altri valori se eccezione.</returns>
        public GigaTouchGlobal.RetCodes Load()
        {
            return Deserialize();
        }

        /// <summary>
        /// Deserializza il file xml indicato con i parametri.
        /// Utilizzare questa funzione solo se il costruttore e' vuoto
        /// </summary>
        /// <returns>RetCodes.OK: tutto bene
        ///          Altri valori se eccezione.</returns>
        private GigaTouchGlobal.RetCodes Deserialize()
        {
            XmlReader sr;
            XmlReaderSettings settings = new XmlReaderSettings();
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                settings.CloseInput = true;
                sr = XmlReader.Create(filePath + "\\" + fileName, settings);

                // body is replaced by a new default instance before deserializing, so if
                // Deserialize throws, the object keeps that instance rather than its earlier
                // contents.
                body = new XmlMMIStructure_Body();
                body = (XmlMMIStructure_Body)ser.Deserialize(sr);
                sr.Close();
            }
            catch (Exception E)
            {
                ret = GigaTouchGlobal.WriteException(E);
            }
            finally
            {
                sr = null;
            }
            return ret;
        }

        /// <summary>
        /// Chiude l'oggetto
        /// </summary>
        /// <returns>RetCodes.OK: tutto bene
        ///          Altri valori se eccezione.</returns>
        public GigaTouchGlobal.RetCodes Close()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            // Only the serializer is dropped; body and filePath stay, but Save and Load now fail
            // through their exception handlers since this class never rebuilds ser.
            ser = null;
            return ret;
        }

        public GigaTouchGlobal.RetCodes AddModule(XmlCommon_Module pModule)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            if (body == null)
                body = new XmlMMIStructure_Body();

            if (body != null)
                retCode = body.AddModule(pModule);
            return retCode;
        }

        public int GetModuleIndex(VallaNexEnums.MMIModuleSubtype pSubType)
        {
            int ret = -1;

            if (body != null && body.Modules != null && body.Modules.Modules != null)
            {
                // Position of the first module with that subtype, or -1 when none matches or the
                // lists are missing.
                ret = body.Modules.Modules.FindIndex(mod => mod.SubType == pSubType);
            }
            return ret;
        }

        /// <summary>
        /// pModuleCounter is a zero-based occurrence count among modules of that subtype. For
        /// subtypes [A, B, A, A], asking for A with counter 1 skips index 0, passes B and returns
        /// 2. A negative counter returns the first match, and -1 comes back when there are too few
        /// matches.
        /// </summary>
        public int GetModuleIndex(VallaNexEnums.MMIModuleSubtype pSubType, int pModuleCounter)
        {
            int ret = -1;

            if (body != null && body.Modules != null && body.Modules.Modules != null)
            {
                for (int i = 0; i < body.Modules.Modules.Count; i++)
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

        public XmlCommon_Module GetModule(VallaNexEnums.MMIModuleSubtype pSubType)
        {
            XmlCommon_Module ret = null;
            int id = GetModuleIndex(pSubType);

            if (id != -1)
            {
                // A non-negative index means body and both lists existed during the lookup.
                ret = body.Modules.Modules[id];
            }
            return ret;
        }

        public XmlCommon_Module GetModule(VallaNexEnums.MMIModuleSubtype pSubType, int pModuleCounter)
        {
            XmlCommon_Module ret = null;
            int id = GetModuleIndex(pSubType, pModuleCounter);

            if (id != -1)
            {
                ret = body.Modules.Modules[id];
            }
            return ret;
        }

        /// <summary>
        /// Matches on each module's Index property, not on its list position, and only the first
        /// match is updated. The given list object itself is stored, so later changes to it show in
        /// the module. Returns Fail if no module has that Index or the lists are missing.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetModuleContent(int pModuleIndex, List<XmlCommon_Content> pContent)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            if (body != null && body.Modules != null && body.Modules.Modules != null)
            {
                for (int i = 0; i < body.Modules.Modules.Count; i++)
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
    }
}
