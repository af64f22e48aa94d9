/*
 * Holds one planogram XML file in memory and moves it through a lifecycle shown in Status and
 * guarded by three flags. Callers are expected to Open (checks the folder, the name and that the
 * file exists), then Load (deserializes, allowed only once opened), optionally run the syntax,
 * schema and logic checks, call SetEdited after changing Planogram, and then Save, which needs a
 * load unless forced, sorts positions and writes through a temporary file. Close clears the flags
 * and drops the serializer, which Open rebuilds. Failures come back as RetCodes; caught exceptions
 * go to GigaTouchGlobal.WriteException, whose return becomes the result.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.IO;
using System.Xml;
using System.Xml.Serialization;

using GigaTouch.GTGlobal;

namespace GigaTouch.XmlConversion.Planogram
{
    public class XmlPlanogram
    {
        /// <summary>
        /// Bare file name, joined to a folder path with a backslash by Open, Serialize and
        /// Deserialize; Open replaces it before validating, so a failed Open still changes it.
        /// </summary>
        private String fileName = "";

        private XmlPlanogram_Planogram planogram;
        /// <summary>
        /// Shared by Serialize and Deserialize; it stays null if creation fails in
        /// Init_XmlPlanogram and Close sets it to null, and Open creates it again when null, so
        /// Open must come before Load after either case.
        /// </summary>
        XmlSerializer ser;

        /// <summary>
        /// Progress marker: most methods set an in-progress value on entry and the finished value
        /// only on success, so after a failure it stays at the in-progress value, such as Loading
        /// or Saving.
        /// </summary>
        GigaTouchGlobal.XmlStatus status = GigaTouchGlobal.XmlStatus.Closed;
        Boolean statusOpened = false;   // true -> xml file opened
        Boolean statusLoaded = false;   // true -> Deserialization and properly closed.
        Boolean statusEdited = false;   // true -> when changed the content without saving with the method 'Save'
        
        /// <summary>
        /// Stays Default until Deserialize reads the file's declaration; Serialize always writes
        /// UTF-8 whatever this holds.
        /// </summary>
        Encoding encoding = System.Text.Encoding.Default;


        public String FileName
        {
            get
            {
                return this.fileName;
            }
            set
            {
                this.fileName = value;
            }
        }

        public String NumericName
        {
            get
            {
                return SystemUtil.GetFileName_Num(this.fileName);
            }
        }

        public XmlPlanogram_Planogram Planogram
        {
            get
            {
                return this.planogram;
            }
            set
            {
                this.planogram = value;
            }
        }

        public GigaTouchGlobal.XmlStatus Status
        {
            get
            {
                return this.status;
            }
        }

        public Encoding Encoding
        {
            get
            {
                return this.encoding;
            }
        }

        public Boolean IsEdited
        {
            get
            {
                return this.statusEdited;
            }
        }
        #region constructors
        public XmlPlanogram()
        {
            Init_XmlPlanogram("Planogram00.xml", null);
        }

        public XmlPlanogram(String pFileName)
        {
            Init_XmlPlanogram(pFileName, null);
        }

        public XmlPlanogram(XmlPlanogram_Planogram pPlanogram)
        {
            Init_XmlPlanogram("Planogram00.xml", pPlanogram);
        }

        /// <summary>
        /// Shared by the constructors. A failure to create the serializer is only logged, so ser
        /// stays null until Open, and status still ends at Created. A null planogram is replaced by
        /// an empty one, so Planogram is not null afterwards.
        /// </summary>
        private void Init_XmlPlanogram(String pFileName, XmlPlanogram_Planogram pPlanogram)
        {
            this.status = GigaTouchGlobal.XmlStatus.Creating;
            this.fileName = pFileName;
            if (pPlanogram != null)
            {
                this.planogram = pPlanogram;
            }
            else
            {
                this.planogram = new XmlPlanogram_Planogram();
            }
            try
            {
                this.ser = new System.Xml.Serialization.XmlSerializer(typeof(XmlPlanogram_Planogram));
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
            this.status = GigaTouchGlobal.XmlStatus.Created;
        }

        /// <summary>
        /// Takes the other instance's file name and planogram but none of its flags, so the copy
        /// counts as not opened, not loaded and not edited, and Save returns Closed unless forced.
        /// A null copy gets the same defaults as the parameterless constructor.
        /// </summary>
        public XmlPlanogram(XmlPlanogram pCopy)
        {
            this.status = GigaTouchGlobal.XmlStatus.Creating;
            if (pCopy != null)
            {
                if (pCopy.Planogram != null)
                {
                    this.planogram = pCopy.Planogram;
                }
                else
                {
                    this.planogram = new XmlPlanogram_Planogram();
                }
                this.fileName = pCopy.FileName;
                this.ser = new System.Xml.Serialization.XmlSerializer(typeof(XmlPlanogram_Planogram));
                this.status = GigaTouchGlobal.XmlStatus.Created;
            }
            else
            {
                Init_XmlPlanogram("Planogram00.xml", null);
            }
        }
        #endregion
        #region utilities
        public override String ToString()
        {
            return this.ToString(0);
        }
        /// <summary>
        /// Adds no text of its own; the planogram's text is indented one level deeper than
        /// tabLevel, and a null planogram gives an empty string.
        /// </summary>
        public String ToString(int tabLevel)
        {
            String tmpResult = "";

            if (this.planogram != null)
            {
                tmpResult += this.planogram.ToString(tabLevel + 1);
            }
            return (tmpResult);
        }
        #endregion
        #region check methods
        /// <summary>
        /// filePath is the folder, and the checker gets the file name without its extension.
        /// errorMessages is replaced by the list the checker returns. Status becomes CheckedSyntax
        /// only when the mapped result is Ok; otherwise it stays at CheckingSyntax.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidSyntax(String filePath, SyntaxChecker xmlChecker, out List<String> errorMessages)
        {
            GigaTouchGlobal.RetCodes tmpResult = GigaTouchGlobal.RetCodes.Ok;
            SyntaxChecker.SyntaxRetCodes tmpSyntaxResult = SyntaxChecker.SyntaxRetCodes.Ok;

            this.status = GigaTouchGlobal.XmlStatus.CheckingSyntax;

            errorMessages = new List<string>();
            xmlChecker.XmlFile = SystemUtil.GetFileName_noExt(this.fileName);
            xmlChecker.XmlPath = filePath;
            tmpSyntaxResult = xmlChecker.CheckXmlSyntax(out errorMessages);
            switch (tmpSyntaxResult)
            {
                case SyntaxChecker.SyntaxRetCodes.Ok:
                    tmpResult = GigaTouchGlobal.RetCodes.Ok;
                    break;
                case SyntaxChecker.SyntaxRetCodes.Exception:
                    tmpResult = GigaTouchGlobal.RetCodes.Exception;
                    break;
                case SyntaxChecker.SyntaxRetCodes.SyntaxCheckFailed:
                    tmpResult = GigaTouchGlobal.RetCodes.SyntaxCheckFailed;
                    break;
            }
            if (tmpResult == GigaTouchGlobal.RetCodes.Ok)
            {
                this.status = GigaTouchGlobal.XmlStatus.CheckedSyntax;
            }
            return (tmpResult);
        }

        /// <summary>
        /// Follows the same pattern as IsValidSyntax and maps the four SchemaChecker outcomes to
        /// RetCodes; only Ok moves status on to CheckedSchema.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidSchema(String filePath, SchemaChecker xsdChecker, out List<String> errorMessages)
        {
            SchemaChecker.SchemaRetCodes tmpSchemaResult = SchemaChecker.SchemaRetCodes.Ok;
            GigaTouchGlobal.RetCodes tmpResult = GigaTouchGlobal.RetCodes.Ok;

            this.status = GigaTouchGlobal.XmlStatus.CheckingSchema;

            errorMessages = new List<string>();
            xsdChecker.XmlFile = SystemUtil.GetFileName_noExt(this.fileName);
            xsdChecker.XmlPath = filePath;
            // Every planogram file (Planogram00.xml, Planogram01.xml...) is checked against the one
            // planogram schema in the XsdSchemas folder under the resource path.
            tmpSchemaResult = xsdChecker.CheckXmlOnSchema(SystemUtil.GetFileName_noExt(PathManager.DefaultXsd_Planogram), GigaTouch.GTGlobal.PathManager.ResourceFilesPath + @"\XsdSchemas", out errorMessages);
            switch (tmpSchemaResult)
            {
                case SchemaChecker.SchemaRetCodes.Ok:
                    tmpResult = GigaTouchGlobal.RetCodes.Ok;
                    break;
                case SchemaChecker.SchemaRetCodes.Exception:
                    tmpResult = GigaTouchGlobal.RetCodes.Exception;
                    break;
                case SchemaChecker.SchemaRetCodes.SchemaCheckFailed:
                    tmpResult = GigaTouchGlobal.RetCodes.SchemaCheckFailed;
                    break;
                case SchemaChecker.SchemaRetCodes.SchemaFileNotFound:
                    tmpResult = GigaTouchGlobal.RetCodes.SchemaFileNotFound;
                    break;
            }
            if (tmpResult == GigaTouchGlobal.RetCodes.Ok)
            {
                this.status = GigaTouchGlobal.XmlStatus.CheckedSchema;
            }
            return (tmpResult);
        }

        /// <summary>
        /// Inspects nothing in the planogram: the message list is always empty, status always ends
        /// at Ready, and the result is the RetCodes member whose value is 0.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidLogic(out List<String> errorMessages)
        {
            Int32 tmpResult = 0;

            this.status = GigaTouchGlobal.XmlStatus.CheckingLogic;

            errorMessages = new List<string>();

            if (tmpResult == 0)
            {
                this.status = GigaTouchGlobal.XmlStatus.Ready;
            }
            return ((GigaTouchGlobal.RetCodes)tmpResult);
        }
        #endregion

        #region management methods
        /// <summary>
        /// Only validates and records the name; it reads no content, so Load must follow, and on
        /// success statusOpened lets Load proceed. On failure the list gets, after any
        /// invalid-character message, the full path for super users, then the problem text and the
        /// suggested solution for the code.
        /// </summary>
        public GigaTouchGlobal.RetCodes Open(String filePath, String pFileName, out List<String> errorMessages)
        {
            GigaTouchGlobal.RetCodes tmpResult = GigaTouchGlobal.RetCodes.Ok;
            String invalidChars = "";

            this.status = GigaTouchGlobal.XmlStatus.Opening;

            this.fileName = pFileName;
            errorMessages = new List<string>();
            try
            {
                if (this.ser == null)
                {
                    this.ser = new System.Xml.Serialization.XmlSerializer(typeof(XmlPlanogram_Planogram));
                }
                // The existence test is on the parent of filePath as GetDirectoryName returns it,
                // so C:\Data\Plano tests C:\Data; the file itself is then looked up as filePath, a
                // backslash and the name.
                if (System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(filePath)) || filePath == "")
                {
                    // The name is checked before the file's existence, so a bad name reports
                    // FileNameInvalid with the offending characters even when no such file exists.
                    invalidChars = GTGlobal.StringManager.InvalidCharsInName(this.fileName);

                    if (invalidChars != "")
                    {
                        errorMessages.Add("Apertura file con l'elenco dei messaggi: (" + filePath + @"\" + this.fileName + ") caratteri non accettabili individuati: " + invalidChars);
                        tmpResult = GigaTouchGlobal.RetCodes.FileNameInvalid;
                    }
                    else if (!File.Exists(filePath + @"\" + this.fileName))
                    {
                        tmpResult = GigaTouchGlobal.RetCodes.FileDoesNotExist;
                    }
                }
                else
                {

                    tmpResult = GigaTouchGlobal.RetCodes.PathDoesNotExist;
                }
            }
            catch (Exception ex)
            {
                tmpResult = GigaTouchGlobal.WriteException(ex);
            }
            if (tmpResult == GigaTouchGlobal.RetCodes.Ok)
            {
                this.status = GigaTouchGlobal.XmlStatus.Opened;
                this.statusOpened = true;
            }
            else
            {
                if (Program.SuperUser)
                {
                    errorMessages.Add(filePath + @"\" + this.fileName);
                }
                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(tmpResult));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(tmpResult));
            }
            return (tmpResult);
        }

        /// <summary>
        /// Needs a successful Load and a SetEdited(true) since the last save; forceIfNotEdited
        /// skips both tests. It returns Closed when nothing is loaded and SaveUnnecessary when
        /// nothing is edited. Only an Ok result clears the edited flag, so a failed write keeps the
        /// changes marked as unsaved.
        /// </summary>
        public GigaTouchGlobal.RetCodes Save(String filePath, GigaTouchGlobal.SaveMode saveMode, Boolean forceIfNotEdited = false)
        {
            GigaTouchGlobal.RetCodes tmpResult = GigaTouchGlobal.RetCodes.Ok;

            if (this.statusLoaded | forceIfNotEdited)
            {
                if (this.statusEdited | forceIfNotEdited)
                {
                    // Puts Positions in Id order before writing; Save ignores the value Sort
                    // returns.
                    this.Sort();
                    tmpResult = this.Serialize(filePath, saveMode);
                }
                else
                {
                    tmpResult = GigaTouchGlobal.RetCodes.SaveUnnecessary;
                }
            }
            else
            {
                tmpResult = GigaTouchGlobal.RetCodes.Closed;
            }
            if (tmpResult == GigaTouchGlobal.RetCodes.Ok)
            {
                this.statusEdited = false;
            }
            return (tmpResult);
        }

        /// <summary>
        /// Overload that always overwrites an existing file.
        /// </summary>
        private GigaTouchGlobal.RetCodes Serialize(String filePath)
        {
            return this.Serialize(filePath, GigaTouchGlobal.SaveMode.Overwrite);
        }

        /// <summary>
        /// Writes to the name plus .tmp in filePath, then hands the file to SystemUtil.RenameFile
        /// with overwrite set, and that call's code becomes the result. Output is always UTF-8,
        /// indented one tab per level. Status reaches Ready only on Ok.
        /// </summary>
        private GigaTouchGlobal.RetCodes Serialize(String filePath, GigaTouchGlobal.SaveMode saveMode)
        {
            GigaTouch.Editors.XmlRawTextWriter tw = null;
            XmlWriterSettings tmpSettings = new XmlWriterSettings();
            GigaTouchGlobal.RetCodes tmpResult = GigaTouchGlobal.RetCodes.Ok;

            this.status = GigaTouchGlobal.XmlStatus.Saving;

            try
            {
                // Overwrite replaces the existing file once the new one is written whole. Any other
                // mode refuses with FileExists and leaves the file untouched.
                if (File.Exists(filePath + @"\" + this.fileName))
                {
                    if (saveMode == GigaTouchGlobal.SaveMode.Overwrite)
                    {
                        tmpResult = GigaTouchGlobal.RetCodes.Ok;
                    }
                    else
                    {
                        tmpResult = GigaTouchGlobal.RetCodes.FileExists;
                    }
                }
                if (tmpResult == GigaTouchGlobal.RetCodes.Ok)
                {
                    tw = new GigaTouch.Editors.XmlRawTextWriter(filePath + @"\" + this.fileName + ".tmp", Encoding.UTF8);
                    tw.Formatting = Formatting.Indented;
                    tw.Indentation = 1;
                    tw.IndentChar = '\t';
                    ser.Serialize(tw, this.planogram);
                    tw.Close();
                    tmpResult = GigaTouch.SystemUtil.RenameFile(filePath, this.fileName, this.fileName + ".tmp", true);
                }
            }
            catch (Exception ex)
            {
                // Closes the writer when serialization throws partway through, releasing the
                // temporary file before the exception is logged.
                if (tw != null)
                {
                    if (tw.WriteState != WriteState.Closed)
                    {
                        tw.Close();
                    }
                }
                tmpResult = GigaTouchGlobal.WriteException(ex);
            }
            finally
            {
                tw = null;
            }

            if (tmpResult == GigaTouchGlobal.RetCodes.Ok)
            {
                this.status = GigaTouchGlobal.XmlStatus.Ready;
            }
            return tmpResult;
        }
        /// <summary>
        /// Returns Closed unless Open succeeded. On Ok it sets statusLoaded, which Save, SetEdited
        /// and SetReady depend on.
        /// </summary>
        public GigaTouchGlobal.RetCodes Load(String filePath)
        {
            GigaTouchGlobal.RetCodes tmpResult = GigaTouchGlobal.RetCodes.Ok;
            
            if (this.statusOpened)
            {
                tmpResult = this.Deserialize(filePath);
            }
            else
            {
                tmpResult = GigaTouchGlobal.RetCodes.Closed;
            }

            if (tmpResult == GigaTouchGlobal.RetCodes.Ok)
            {
                this.statusLoaded = true;
            }
            return (tmpResult);
        }


        /// <summary>
        /// Reads the whole file through the serializer, then opens it again only to inspect the XML
        /// declaration for the encoding.
        /// </summary>
        private GigaTouchGlobal.RetCodes Deserialize(String filePath)
        {
            XmlReader tsx = null;
            XmlReaderSettings tmpSettings = new XmlReaderSettings();
            XmlTextReader tmpXmlReader;
            GigaTouchGlobal.RetCodes tmpResult = GigaTouchGlobal.RetCodes.Ok;

            this.status = GigaTouchGlobal.XmlStatus.Loading;

            try
            {
                tmpSettings.CloseInput = true;
                tsx = XmlReader.Create(filePath + @"\" + this.fileName, tmpSettings);

                // The empty planogram is assigned before deserializing, so if Deserialize throws,
                // Planogram is left empty and no longer holds the earlier content.
                this.planogram = new XmlPlanogram_Planogram();
                this.planogram = (XmlPlanogram_Planogram)(ser.Deserialize(tsx));

                //	close file to save memory
                tsx.Close();

                // This second pass reads only the first node, with no resolver, so no external
                // resources are fetched. For a declaration, Value holds the attribute text:
                // version="1.0" encoding="UTF-8" gives UTF8, any other encoding gives Default, and
                // a declaration with no encoding attribute, or no declaration at all, keeps the
                // current value.
                tmpXmlReader = new XmlTextReader(filePath + @"\" + this.fileName);
                tmpXmlReader.XmlResolver = null;
                tmpXmlReader.Read(); // read the XML Statement
                if (tmpXmlReader.Value.ToLower().Contains("encoding="))
                {
                    if (tmpXmlReader.Value.ToLower().Contains("utf-8"))
                    {
                        this.encoding = System.Text.Encoding.UTF8;
                    }
                    else
                    {
                        this.encoding = System.Text.Encoding.Default;
                    }
                }
                tmpXmlReader.Close();
            }
            catch (Exception ex)
            {
                tmpResult = GigaTouchGlobal.WriteException(ex);
            }
            finally
            {
                tsx = null;
            }

            if (tmpResult == GigaTouchGlobal.RetCodes.Ok)
            {
                this.status = GigaTouchGlobal.XmlStatus.Loaded;
            }

            return (tmpResult);
        }

        /// <summary>
        /// Keeps Planogram and FileName in memory and resets only the serializer and the flags, so
        /// Load and any unforced Save return Closed until Open runs again. The result is the
        /// RetCodes member whose value is 0.
        /// </summary>
        public GigaTouchGlobal.RetCodes Close()
        {
            Int32 tmpResult = 0;

            this.status = GigaTouchGlobal.XmlStatus.Closing;

            this.ser = null;

            if (tmpResult == 0)
            {
                this.status = GigaTouchGlobal.XmlStatus.Closed;
                this.statusOpened = false;
                this.statusLoaded = false;
                this.statusEdited = false;
            }
            return ((GigaTouchGlobal.RetCodes)tmpResult);
        }

        /// <summary>
        /// Succeeds only after a Load and when status is Loaded, CheckedLogic or Ready. From any
        /// other status, such as CheckedSchema or Saving left by a failed write, it returns Fail
        /// and leaves status unchanged. IsValidLogic already ends at Ready, so a call after it
        /// succeeds.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetReady()
        {
            GigaTouchGlobal.RetCodes tmpResult = GigaTouchGlobal.RetCodes.Fail;

            if (this.statusLoaded)
            {
                switch (this.status)
                {
                    case GigaTouchGlobal.XmlStatus.Loaded:
                    case GigaTouchGlobal.XmlStatus.CheckedLogic:
                    case GigaTouchGlobal.XmlStatus.Ready:
                        tmpResult = GigaTouchGlobal.RetCodes.Ok;
                        this.status = GigaTouchGlobal.XmlStatus.Ready;
                        break;
                }
            }

            return (tmpResult);
        }

        /// <summary>
        /// Sets or clears the flag that Save tests; after changing Planogram callers must pass
        /// true, or Save reports SaveUnnecessary. Before a Load it fails and changes nothing.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetEdited(Boolean pStateToSet)
        {
            GigaTouchGlobal.RetCodes tmpResult = GigaTouchGlobal.RetCodes.Fail;

            if (this.statusLoaded)
            {
                this.statusEdited = pStateToSet;
                tmpResult = GigaTouchGlobal.RetCodes.Ok;
            }

            return (tmpResult);
        }

        /// <summary>
        /// Sorts Positions by ascending Id in place; a null planogram or a null list is left alone.
        /// </summary>
        public GigaTouchGlobal.RetCodes Sort()
        {
            GigaTouchGlobal.RetCodes tmpResult = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                if (this.planogram != null)
                {
                    if (this.planogram.Positions != null)
                    {
                        // Compares with < and == and does not subtract, so ids near the Int32
                        // limits cannot overflow into a wrong sign. List.Sort is unstable, so
                        // positions with equal Id may change places.
                        this.planogram.Positions.Sort(delegate(XmlPlanogram_Position a, XmlPlanogram_Position b)
                        {
                            if (a.Id < b.Id)
                                return -1;
                            else if (a.Id == b.Id)
                                return 0;
                            else
                                return 1;
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                tmpResult = GigaTouchGlobal.WriteException(ex);
            }
            return (tmpResult);
        }
        #endregion
    }
}
