/*
 * Manages one messages XML file whose content is an XmlMessagesTS_Body, tracking a lifecycle
 * status plus opened, loaded and edited flags. The call order is Open, which checks the directory,
 * name characters and file existence without reading the file, then Load, which deserializes the
 * body and detects the encoding. Optional validation and SetEdited calls follow, then Save, which
 * writes only when the file is loaded and edited unless forced, and finally Close, which clears
 * the flags. Writing goes to a ".tmp" file next to the target, which is then renamed onto the
 * target name. A single XmlSerializer is built in the constructor and rebuilt on demand after
 * Close discards it.
 */
using GigaTouch.Editors;
using GigaTouch.GTGlobal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace GigaTouch.XmlConversion
{
    public class XmlMessagesTS
    {
        /// <summary>
        /// The setter stores a new body built by the copy constructor from the value, and does not
        /// mark the file as edited.
        /// </summary>
        public XmlMessagesTS_Body Body { get { return body; } set { body = new XmlMessagesTS_Body(value); } }

        public GigaTouchGlobal.XmlStatus Status { get { return status; } }
        public System.Text.Encoding Encoding { get { return encoding; } }

        /// <summary>
        /// When body.Messages is null, the getter returns the fallback 50000 and the setter does
        /// nothing. The same holds for MaxId with 65535.
        /// </summary>
        public int MinId
        {
            get
            {
                if (body.Messages == null)
                {
                    return 50000;
                }
                else
                {
                    return body.Messages.MinId;
                }
            }
            set
            {
                if (body.Messages != null)
                {
                    body.Messages.MinId = value;
                }
            }
        }

        public int MaxId
        {
            get
            {
                if (body.Messages == null)
                {
                    return 65535;
                }
                else
                {
                    return body.Messages.MaxId;
                }
            }
            set
            {
                if (body.Messages != null)
                {
                    body.Messages.MaxId = value;
                }
            }
        }

        public bool IsEdited { get { return statusEdited; } }

        #region VARIABLES
        /// <summary>
        /// This holds only the file name. Open, Serialize and Deserialize join it to the directory
        /// with a backslash.
        /// </summary>
        private string fileName = "";
        private GigaTouchGlobal.XmlStatus status = GigaTouchGlobal.XmlStatus.Closed;
        private GigaTouchGlobal.MessagesFiles messageFile = GigaTouchGlobal.MessagesFiles.Ts;
        /// <summary>
        /// Only Deserialize changes this. Serialize writes UTF-8 whatever this value is.
        /// </summary>
        private System.Text.Encoding encoding = System.Text.Encoding.Default;
        private XmlMessagesTS_Body body;
        private XmlSerializer ser;
        /// <summary>
        /// statusOpened is set by a successful Open and is required by Load. statusLoaded is set by
        /// a successful Load and is required by Save, SetReady and SetEdited. statusEdited is set
        /// through SetEdited and cleared by a successful Save or by Close.
        /// </summary>
        private bool statusOpened = false;
        private bool statusLoaded = false;
        private bool statusEdited = false;
        #endregion

        #region CONSTRUCTORS
        public XmlMessagesTS()
        {
            Init_MessagesTS("MessagesVM.xml", null);
        }
        public XmlMessagesTS(string pFileName)
        {
            Init_MessagesTS(pFileName, null);
        }
        public XmlMessagesTS(XmlMessagesTS_Body pBody)
        {
            Init_MessagesTS("MessagesVM.xml", pBody);
        }
        /// <summary>
        /// The given body is passed through the XmlMessagesTS_Body copy constructor. If building
        /// the serializer throws, the exception is logged, ser stays null and status still ends at
        /// Created; Serialize and Deserialize then create the serializer when they need it.
        /// </summary>
        private void Init_MessagesTS(string pFileName, XmlMessagesTS_Body pBody)
        {
            status = GigaTouchGlobal.XmlStatus.Creating;
            fileName = pFileName;
            if (pBody != null)
            {
                body = new XmlMessagesTS_Body(pBody);
            }
            else
            {
                body = new XmlMessagesTS_Body();
            }

            try
            {
                ser = new XmlSerializer(typeof(XmlMessagesTS_Body));
            }
            catch (System.Exception e)
            {
                GigaTouchGlobal.WriteException(e);
            }
            status = GigaTouchGlobal.XmlStatus.Created;
        }

        /// <summary>
        /// Only the source's file name and body carry over. Status and all three flags start fresh,
        /// so the copy must be opened and loaded again before Save will write.
        /// </summary>
        public XmlMessagesTS(XmlMessagesTS pCopy)
        {
            status = GigaTouchGlobal.XmlStatus.Creating;
            if (pCopy != null)
            {
                Init_MessagesTS(pCopy.fileName, pCopy.Body);
            }
            else
            {
                Init_MessagesTS("MessagesVM.xml", null);
            }
        }

        #endregion

        #region METHODS

        public override string ToString()
        {
            return ToString(0);
        }

        /// <summary>
        /// This returns an empty string when body is null; otherwise it renders the body one level
        /// deeper than tabLevel.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string temp = "";
            if (body != null)
            {
                temp += body.ToString(tabLevel + 1);
            }

            return temp;
        }


        /// <summary>
        /// The checker receives the file name without its extension, plus the directory. Status
        /// advances to CheckedSyntax only on Ok and otherwise stays CheckingSyntax. errorMessages
        /// ends up as whatever list the checker returns.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidSyntax(string filePath, SyntaxChecker xmlChecker, out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            SyntaxChecker.SyntaxRetCodes ret = SyntaxChecker.SyntaxRetCodes.Ok;
            status = GigaTouchGlobal.XmlStatus.CheckingSyntax;

            errorMessages = new List<string>();
            xmlChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
            xmlChecker.XmlPath = filePath;
            ret = xmlChecker.CheckXmlSyntax(out errorMessages);

            switch (ret)
            {
                case (SyntaxChecker.SyntaxRetCodes.Ok):
                    retVal = GigaTouchGlobal.RetCodes.Ok;
                    break;
                case (SyntaxChecker.SyntaxRetCodes.Exception):
                    retVal = GigaTouchGlobal.RetCodes.Exception;
                    break;
                case (SyntaxChecker.SyntaxRetCodes.SyntaxCheckFailed):
                    retVal = GigaTouchGlobal.RetCodes.SyntaxCheckFailed;
                    break;
            }

            if (retVal == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.CheckedSyntax;
            }

            return retVal;
        }

        /// <summary>
        /// The schema is looked up under the XsdSchemas folder of the resource path, keyed by the
        /// file name without its extension. Status becomes CheckedSchema only on Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidSchema(string filePath, SchemaChecker xsdChecker, out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            SchemaChecker.SchemaRetCodes ret = SchemaChecker.SchemaRetCodes.Ok;
            status = GigaTouchGlobal.XmlStatus.CheckingSchema;
            errorMessages = new List<string>();
            xsdChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
            xsdChecker.XmlPath = filePath;
            ret = xsdChecker.CheckXmlOnSchema(SystemUtil.GetFileName_noExt(fileName), GTGlobal.PathManager.ResourceFilesPath + "\\XsdSchemas", out errorMessages);

            switch (ret)
            {
                case (SchemaChecker.SchemaRetCodes.Ok):
                    retVal = GigaTouchGlobal.RetCodes.Ok;
                    break;
                case (SchemaChecker.SchemaRetCodes.Exception):
                    retVal = GigaTouchGlobal.RetCodes.Exception;
                    break;
                case (SchemaChecker.SchemaRetCodes.SchemaCheckFailed):
                    retVal = GigaTouchGlobal.RetCodes.SchemaCheckFailed;
                    break;
                case (SchemaChecker.SchemaRetCodes.SchemaFileNotFound):
                    retVal = GigaTouchGlobal.RetCodes.SchemaFileNotFound;
                    break;
            }

            if (retVal == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.CheckedSchema;
            }

            return retVal;
        }

        /// <summary>
        /// No check is performed here: status moves from CheckingLogic to Ready, the message list
        /// is empty and RetCodes value 0 is returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidLogic(out List<string> errorMessages)
        {
            int retVal = 0;
            status = GigaTouchGlobal.XmlStatus.CheckingLogic;
            errorMessages = new List<string>();

            if (retVal == 0)
            {
                status = GigaTouchGlobal.XmlStatus.Ready;
            }

            return (GigaTouchGlobal.RetCodes)retVal;
        }


        /// <summary>
        /// fileName is replaced before any check, so it keeps the new name even when Open fails. An
        /// empty filePath passes the directory test, after which the existence test looks at a
        /// backslash followed by the file name.
        /// </summary>
        public GigaTouchGlobal.RetCodes Open(string filePath, string pFileName, out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            string invalidChars = "";

            status = GigaTouchGlobal.XmlStatus.Opening;

            fileName = pFileName;
            errorMessages = new List<string>();
            try
            {
                // VERIFICA ESISTENZA PATH
                if (Directory.Exists(Path.GetDirectoryName(filePath)) || filePath == "")
                {
                    // VERIFICA ESISTENZA NOME FILE
                    invalidChars = StringManager.InvalidCharsInName(fileName);
                    // InvalidCharsInName returns the offending characters. A non-empty result
                    // gives FileNameInvalid, and the existence check is skipped.
                    if ((invalidChars != ""))
                    {
                        errorMessages.Add("Apertura file con l'elenco dei messaggi: (" + filePath + "\\" + fileName + ") caratteri non accettabili individuati: " + invalidChars);
                        retVal = GigaTouchGlobal.RetCodes.FileNameInvalid;
                    }
                    else if (!File.Exists(filePath + "\\" + fileName))
                    {
                        retVal = GigaTouchGlobal.RetCodes.FileDoesNotExist;
                    }
                }
                else
                {
                    retVal = GigaTouchGlobal.RetCodes.PathDoesNotExist;
                }
            }
            catch (System.Exception e)
            {
                retVal = GigaTouchGlobal.WriteException(e);
            }

            if (retVal == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Opened;
                statusOpened = true;
            }
            else
            {
                // Only super users see the full path in the messages. Every caller gets the
                // problem and solution texts for the return code.
                if (Program.SuperUser)
                {
                    errorMessages.Add(filePath + "\\" + fileName);
                }
                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retVal));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retVal));
            }

            return retVal;
        }


        /// <summary>
        /// Sorting before writing puts the messages in ascending Id order in the file.
        /// forceIfNotEdited bypasses both the loaded and the edited checks. For example, a loaded
        /// file with statusEdited false and no force returns SaveUnnecessary and writes nothing.
        /// </summary>
        public GigaTouchGlobal.RetCodes Save(string filePath, GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited = false)
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

            if (statusLoaded || forceIfNotEdited) // NON BISOGNA SALVARE UN FILE TARGET CHE NON E' STATO PRIMA CARICATO
            {
                if (statusEdited || forceIfNotEdited) // NON BISOGNA SALVARE UN FILE TARGET CHE NON E' STATO MODIFICATO
                {
                    Sort();
                    retVal = Serialize(filePath, saveMode);
                }
                else
                {
                    retVal = GigaTouchGlobal.RetCodes.SaveUnnecessary;
                }
            }
            else
            {
                retVal = GigaTouchGlobal.RetCodes.Closed;
            }

            // RIPULISCE LO STATO DI 'MODIFICATO'
            if (retVal == GigaTouchGlobal.RetCodes.Ok)
            {
                // Only a successful write clears the edited flag, so after a failed Save the
                // changes are still pending and a later Save tries again.
                statusEdited = false;
            }

            return retVal;
        }

        /// <summary>
        /// This overload always uses Overwrite mode.
        /// </summary>
        private GigaTouchGlobal.RetCodes Serialize(string filePath)
        {
            return Serialize(filePath, GigaTouchGlobal.SaveMode.Overwrite);
        }

        /// <summary>
        /// Overwrite replaces an existing file once the new one is written whole. Any other mode
        /// returns FileExists for an existing file and writes nothing. On failure status stays
        /// Saving.
        /// </summary>
        private GigaTouchGlobal.RetCodes Serialize(string filePath, GigaTouchGlobal.SaveMode saveMode)
        {
            XmlRawTextWriter myXmlTextWriter = null;
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            status = GigaTouchGlobal.XmlStatus.Saving;
            
            // SOSTITUISCE IL FILE ESISTENTE DOPO LA SCRITTURA O GENERA UN ERRORE SE IL FILE DI DESTINAZIONE ESISTE
            try
            {
                if (File.Exists(filePath + "\\" + fileName))
                {
                    if (saveMode == GigaTouchGlobal.SaveMode.Overwrite)
                    {
                        retVal = GigaTouchGlobal.RetCodes.Ok;
                    }
                    else
                    {
                        retVal = GigaTouchGlobal.RetCodes.FileExists;
                    }
                }

                if (retVal == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Writing to a ".tmp" file first leaves any existing target untouched if
                    // serialization throws partway. The output is indented with one tab per level.
                    myXmlTextWriter = new XmlRawTextWriter(filePath + "\\" + fileName + ".tmp", System.Text.Encoding.UTF8);
                    myXmlTextWriter.Formatting = Formatting.Indented;
                    myXmlTextWriter.Indentation = 1;
                    myXmlTextWriter.IndentChar = '\t';

                    // This rebuilds the serializer after Close has set it to null or after
                    // construction failed to create it.
                    if (ser == null)
                    {
                        ser = new XmlSerializer(typeof(XmlMessagesTS_Body));
                    }
                    ser.Serialize(myXmlTextWriter, this.body);
                    myXmlTextWriter.Close();
                    // The rename's result becomes the return code, so a failed rename is reported
                    // even though the .tmp file was fully written.
                    retVal = SystemUtil.RenameFile(filePath, fileName, fileName + ".tmp", true);
                }
            }
            catch (System.Exception e)
            {
                // Closing the writer here releases the .tmp file handle before the exception is
                // logged and turned into a return code.
                if (myXmlTextWriter != null)
                {
                    if (myXmlTextWriter.WriteState != WriteState.Closed)
                    {
                        myXmlTextWriter.Close();
                    }
                }

                retVal = GigaTouchGlobal.WriteException(e);
            }
            finally
            {
                myXmlTextWriter = null;
            }

            if (retVal == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Ready;
            }

            return retVal;
        }


        /// <summary>
        /// Load requires a prior successful Open. After deserialization, a range with both MinId
        /// and MaxId at 65535 is widened: MinId becomes 50000 and MaxId stays 65535. Status is left
        /// as Loaded by Deserialize.
        /// </summary>
        public GigaTouchGlobal.RetCodes Load(string filePath)
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

            if (statusOpened) // NON BISOGNA PROVARE A CARICARE E DESERIALIZZARE SE PRIMA NON E' STATO APERTO CORRETTAMENTE
            {
                retVal = Deserialize(filePath);
            }
            else
            {
                retVal = GigaTouchGlobal.RetCodes.Closed;
            }

            // IMPOSTA LO STATO
            if (retVal == GigaTouchGlobal.RetCodes.Ok)
            {
                if (MinId == 65535 && MaxId == 65535)
                {
                    MinId = 50000;
                    MaxId = 65535;
                }

                statusLoaded = true;
            }

            return retVal;
        }

        private GigaTouchGlobal.RetCodes Deserialize(string filePath)
        {
            XmlReader myXmlReader;
            XmlTextReader xtr;
            XmlReaderSettings settings = new XmlReaderSettings();
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            status = GigaTouchGlobal.XmlStatus.Loading;

            try
            {
                settings.CloseInput = true;
                myXmlReader = XmlReader.Create(filePath + "\\" + fileName, settings);

                // The old body is replaced with an empty one before deserializing, so if
                // deserialization throws, the object holds an empty body rather than the previous
                // content.
                body = new XmlMessagesTS_Body();
                if (ser == null)
                {
                    ser = new XmlSerializer(typeof(XmlMessagesTS_Body));
                }
                body = (XmlMessagesTS_Body)ser.Deserialize(myXmlReader);
                myXmlReader.Close();

                // LEGGE E INTERPRETA LA CODIFICA DEL FILE
                xtr = new XmlTextReader(filePath + "\\" + fileName);
                // The first Read returns the XML declaration when the file starts with one, and
                // its Value holds text such as encoding="utf-8". An "utf-8" value selects UTF8;
                // any other declared encoding selects Default. If there is no declaration, or it
                // has no encoding, the current encoding is kept.
                xtr.Read();
                if (xtr.Value.ToLower().Contains("encoding="))
                {
                    if (xtr.Value.ToLower().Contains("utf-8"))
                    {
                        this.encoding = System.Text.Encoding.UTF8;
                    }
                    else
                    {
                        this.encoding = System.Text.Encoding.Default;
                    }
                }
                xtr.Close();
            }
            catch (System.Exception e)
            {
                retVal = GigaTouchGlobal.WriteException(e);
            }
            finally
            {
                myXmlReader = null;
            }

            if (retVal == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Loaded;
            }

            return retVal;
        }


        /// <summary>
        /// This drops the serializer and clears all three flags, but the body stays in memory. The
        /// file must be opened and loaded again before Save will write.
        /// </summary>
        public GigaTouchGlobal.RetCodes Close()
        {
            int retVal = 0;
            status = GigaTouchGlobal.XmlStatus.Closing;

            ser = null;

            if (retVal == 0)
            {
                status = GigaTouchGlobal.XmlStatus.Closed;
                statusOpened = false;
                statusLoaded = false;
                statusEdited = false;
            }

            return (GigaTouchGlobal.RetCodes)retVal;
        }


        /// <summary>
        /// This succeeds only after Load and only from Loaded, CheckedLogic or Ready. From any
        /// other status, such as CheckedSyntax after IsValidSyntax, it returns Fail and leaves
        /// status unchanged.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetReady() // METODO USATO QUANDO NON C'E' NULLA DA SALVARE, MA LO STATO E' COMUNQUE IMPOSTATO A READY
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;

            if (statusLoaded) // LA READY E' VALIDA ANCHE PER UN FILE ESISTENTE MA VUOTO
            {
                switch (status)
                {
                    case (GigaTouchGlobal.XmlStatus.Loaded):
                    case (GigaTouchGlobal.XmlStatus.CheckedLogic):
                    case (GigaTouchGlobal.XmlStatus.Ready):
                        retVal = GigaTouchGlobal.RetCodes.Ok;
                        status = GigaTouchGlobal.XmlStatus.Ready;
                        break;
                }

            }

            return retVal;
        }


        /// <summary>
        /// Before Load this returns Fail and the flag is not changed. After Load it is the only way
        /// to set statusEdited, which Save checks.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetEdited(bool pStateToSet)
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;

            if (statusLoaded)
            {
                statusEdited = pStateToSet;
                retVal = GigaTouchGlobal.RetCodes.Ok;
            }

            return retVal;
        }

        /// <summary>
        /// This orders messages by ascending Id. List.Sort is not stable, so messages that share an
        /// Id may change their relative order.
        /// </summary>
        public GigaTouchGlobal.RetCodes Sort()
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                if ((body != null) && (body.Messages != null) && (body.Messages.Messages != null))
                {
                    body.Messages.Messages.Sort(
                        delegate (XmlCommon_Message a, XmlCommon_Message b)
                        {
                            return a.Id.CompareTo(b.Id);
                        }
                    );
                }
            }
            catch (System.Exception e)
            {
                retVal = GigaTouchGlobal.WriteException(e);
            }

            return retVal;
        }

        /// <summary>
        /// Both calls go straight to body.Messages. SetMessage does not mark the file as edited, so
        /// callers need SetEdited(true) before Save will write the change.
        /// </summary>
        public XmlCommon_Message GetMessage(int pId)
        {
            return body.Messages.GetMessage(pId);
        }
        public GigaTouchGlobal.RetCodes SetMessage(XmlCommon_Message pMessage)
        {
            return body.Messages.SetMessage(pMessage);
        }




        #endregion
    }
}
