/*
 * Holds a list of product messages (XmlProducts_Messages) and moves it between memory and an XML
 * file through XmlSerializer, while tracking a status value and three flags that decide which
 * calls are allowed. The calls must come in order. Open checks the folder, the file name and
 * whether the file exists, then sets the opened flag. Load needs that flag; it deserializes the
 * file and records the file's declared encoding. Save needs loaded (or forced) and edited (or
 * forced); it sorts the list, writes a temporary file and passes it to SystemUtil.RenameFile.
 * Close clears all three flags and drops the serializer. XmlProducts_Pictures is a separate set of
 * constructors over XmlCommon_Pictures.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace GigaTouch.XmlConversion.Products
{
    public class XmlMessagesProd
    {
        /// <summary>
        /// Bare file name only; every method joins it to the folder argument it is given with a
        /// backslash.
        /// </summary>
        private string fileName = "";
        private XmlProducts_Messages messages;
        /// <summary>
        /// Built in the constructors and set to null by Close; Open builds it again when it is
        /// null, so Load and Save after a Close rely on Open having run first.
        /// </summary>
        private System.Xml.Serialization.XmlSerializer ser;

        /// <summary>
        /// Each operation sets an in-progress value on entry and sets the finished value only on
        /// success, so a failed call leaves the in-progress value in place.
        /// </summary>
        private GigaTouchGlobal.XmlStatus status = GigaTouchGlobal.XmlStatus.Closed;
        /// <summary>
        /// Set by a successful Open; Load refuses to run without it.
        /// </summary>
        bool statusOpened;
        /// <summary>
        /// Set by a successful Load; SetReady, SetEdited and an unforced Save all require it.
        /// </summary>
        bool statusLoaded;
        /// <summary>
        /// Set only through SetEdited and cleared by a successful Save or by Close; Save skips
        /// writing while it is false unless forced.
        /// </summary>
        bool statusEdited;
        /// <summary>
        /// Starts as Encoding.Default and is updated only by Deserialize from the file's XML
        /// declaration; Serialize writes UTF-8 whatever this holds.
        /// </summary>
        Encoding encoding = Encoding.Default;

        GigaTouchGlobal.MessagesFiles messageFile = GigaTouchGlobal.MessagesFiles.Products;

        public GigaTouchGlobal.XmlStatus Status { get { return status; } }
        /// <summary>
        /// The getter returns the held instance itself, while the setter stores a new
        /// XmlProducts_Messages built from the assigned value rather than the caller's reference.
        /// </summary>
        public XmlProducts_Messages Messages { get { return messages; } set { messages = new XmlProducts_Messages(value); } }
        public Encoding Encoding { get { return encoding; } }
        /// <summary>
        /// With no message list, reads return the fixed range 10000 (min) and 14999 (max), and
        /// writes are ignored.
        /// </summary>
        public int MinId { get { if (messages == null) return (int)10000; else return messages.MinId; } set { if (messages != null) messages.MinId = value; } }
        public int MaxId { get { if (messages == null) return (int)14999; else return messages.MaxId; } set { if (messages != null) messages.MaxId = value; } }

        public bool IsEdited { get { return statusEdited; } }

        //COSTRUTTORI
        public XmlMessagesProd()
        {
            Init_XmlMessagesProd("MessagesProd.xml", null);
        }

        public XmlMessagesProd(string pFileName)
        {
            Init_XmlMessagesProd(pFileName, null);
        }

        public XmlMessagesProd(XmlProducts_Messages pMessages)
        {
            Init_XmlMessagesProd("MessagesProd.xml", pMessages);
        }

        /// <summary>
        /// Status reaches Created even when building the serializer throws; the exception is only
        /// logged, and ser stays null until Open creates it.
        /// </summary>
        private void Init_XmlMessagesProd(string pFileName,  XmlProducts_Messages pMessages)
        {
            status = GigaTouchGlobal.XmlStatus.Creating;

            fileName = pFileName;

            if (pMessages != null)
                messages = pMessages;
            else
                messages = new XmlProducts_Messages();

            try
            {   ser = new System.Xml.Serialization.XmlSerializer(typeof(XmlProducts_Messages));           
            }
            catch (Exception Ex)
            {
                GigaTouchGlobal.WriteException(Ex);
            }
            status = GigaTouchGlobal.XmlStatus.Created;
            return;
        }

        //Costruttore di Copia
        public XmlMessagesProd(XmlMessagesProd pCopy)
        {
            status = GigaTouchGlobal.XmlStatus.Creating;

            if (pCopy !=null)
            {
                if (pCopy.Messages != null)
                    messages = pCopy.Messages;
                else
                    messages = new XmlProducts_Messages();

                fileName = pCopy.fileName;
                try
                {   ser = new System.Xml.Serialization.XmlSerializer(typeof(XmlProducts_Messages));
                }
                catch (Exception Ex)
                {
                    GigaTouchGlobal.WriteException(Ex);
                }

                status = GigaTouchGlobal.XmlStatus.Created;
                return;
            }
            else
            {
                // A null source falls back to the default file name and an empty list, as the
                // parameterless constructor does.
                Init_XmlMessagesProd("MessagesProd.xml", null);
                return;
            }

        }

        
        public override string ToString()
        {
            return ToString(0);
        }

        /// <summary>
        /// Returns an empty string when there is no list; otherwise the list is printed one tab
        /// level deeper than tabLevel.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string retStr = "";


            if (messages != null)
            { 
                retStr += messages.ToString(tabLevel+1);
            }

            return retStr;
        }

        //CHECKERS
        public GigaTouchGlobal.RetCodes IsValidSyntax(string filePath, SyntaxChecker xmlChecker, out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            SyntaxChecker.SyntaxRetCodes syntRetCode = SyntaxChecker.SyntaxRetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.CheckingSyntax;

            errorMessages = new List<string>();

            xmlChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
            xmlChecker.XmlPath = filePath;

            // The list created above is replaced by the one the checker returns through its out
            // parameter.
            syntRetCode = xmlChecker.CheckXmlSyntax(out errorMessages);

            switch (syntRetCode)
            {
                case SyntaxChecker.SyntaxRetCodes.Ok:
                    retCode = GigaTouchGlobal.RetCodes.Ok;
                    break;

                case SyntaxChecker.SyntaxRetCodes.Exception:
                    retCode = GigaTouchGlobal.RetCodes.Exception;
                    break;

                case SyntaxChecker.SyntaxRetCodes.SyntaxCheckFailed:
                    retCode = GigaTouchGlobal.RetCodes.SyntaxCheckFailed;
                    break;

                default:
                    break;
            }

            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                status = GigaTouchGlobal.XmlStatus.CheckedSyntax;

            return retCode;
        }

        /// <summary>
        /// Same flow as IsValidSyntax, but the schema is found by the extensionless file name in
        /// the XsdSchemas folder under the resource files path. SchemaFileNotFound is passed
        /// through as its own code.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidSchema(string filePath, SchemaChecker xsdChecker, out List<string> errorMessages)
        {
            SchemaChecker.SchemaRetCodes schemRetCode = SchemaChecker.SchemaRetCodes.Ok;

            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.CheckingSchema;

            errorMessages = new List<string>();


            xsdChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
            xsdChecker.XmlPath = filePath;

            schemRetCode = xsdChecker.CheckXmlOnSchema(SystemUtil.GetFileName_noExt(fileName), (GTGlobal.PathManager.ResourceFilesPath + @"\XsdSchemas"), out errorMessages);

            switch (schemRetCode)
            {
                case SchemaChecker.SchemaRetCodes.Ok:
                    retCode = GigaTouchGlobal.RetCodes.Ok;
                    break;

                case SchemaChecker.SchemaRetCodes.Exception:
                    retCode = GigaTouchGlobal.RetCodes.Exception;
                    break;

                case SchemaChecker.SchemaRetCodes.SchemaCheckFailed:
                    retCode = GigaTouchGlobal.RetCodes.SchemaCheckFailed;
                    break;

                case SchemaChecker.SchemaRetCodes.SchemaFileNotFound:
                    retCode = GigaTouchGlobal.RetCodes.SchemaFileNotFound;
                    break;

                default:
                    break;
            }

            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                status = GigaTouchGlobal.XmlStatus.CheckedSchema;

            return retCode;
        }
        /// <summary>
        /// Performs no checks: it always sets status to Ready and returns the RetCodes value of 0,
        /// with an empty message list.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidLogic(out List<string> errorMessages)
        {   
            status = GigaTouchGlobal.XmlStatus.CheckingLogic;
            errorMessages = new List<string>();

            int errRetCode = 0;

            if (errRetCode == 0)
                status = GigaTouchGlobal.XmlStatus.Ready;

            return (GigaTouchGlobal.RetCodes)errRetCode;
        }

        //OPEN CLOSE
        public GigaTouchGlobal.RetCodes Open(string filePath, string pFileName, out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            string invalidkChar = "";

            status = GigaTouchGlobal.XmlStatus.Opening;

            fileName = pFileName;

    
            errorMessages = new List<string>();

            try
            {
                if (ser == null)
                    ser = new System.Xml.Serialization.XmlSerializer(typeof(XmlProducts_Messages));

                // Directory.Exists tests the parent of filePath, not filePath itself; for example,
                // filePath C:\Data\Msgs checks C:\Data, while the file check below looks for
                // C:\Data\Msgs plus the file name.
                if (Directory.Exists(Path.GetDirectoryName(filePath)) || (filePath == ""))
                {
                    // InvalidCharsInName returns the offending characters, and a non-empty result
                    // stops Open before the existence check.
                    invalidkChar = GTGlobal.StringManager.InvalidCharsInName(fileName);

                    if (invalidkChar != "")
                    {
                        errorMessages.Add("Apertura file con l'elenco dei messaggi: (" + filePath + @"\" + fileName + ") " + "caratteri non accettabili individuati: " + invalidkChar);
                        retCode = GigaTouchGlobal.RetCodes.FileNameInvalid;
                    }
                    else if (File.Exists(filePath + @"\" + fileName))
                    {
                            retCode = GigaTouchGlobal.RetCodes.Ok;
                    }
                    else
                        retCode = GigaTouchGlobal.RetCodes.FileDoesNotExist;
                }
                else
                    retCode = GigaTouchGlobal.RetCodes.PathDoesNotExist;

       
            }
            catch (Exception Ex)
            {
                retCode = GigaTouchGlobal.WriteException(Ex);
            }

            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Opened;
                statusOpened = true;
            }
            else
            {
                // Super users also get the full attempted path, ahead of the generic problem and
                // solution lines that every failure adds.
                if (Program.SuperUser)
                {
                    errorMessages.Add(filePath + @"\" + fileName);
                }

                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode));
            }

            return retCode;
        }

        /// <summary>
        /// Outcomes: not loaded and not forced gives Closed; loaded, not edited and not forced
        /// gives SaveUnnecessary. Forcing sorts and writes even a list that was never loaded. Only
        /// an Ok result clears the edited flag, so a failed write can be retried without calling
        /// SetEdited again.
        /// </summary>
        public GigaTouchGlobal.RetCodes Save(string filePath, GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited = false)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            if (statusLoaded | forceIfNotEdited)
            {
                if (statusEdited | forceIfNotEdited)
                {
                    // Sorting before writing means the order in the file comes from messages.Sort,
                    // not from insertion order; Sort's return value is not checked.
                    Sort();
                    retCode = Serialize(filePath, saveMode);
                }
                else
                {
                    retCode = GigaTouchGlobal.RetCodes.SaveUnnecessary;
                }
            }
            else
                retCode = GigaTouchGlobal.RetCodes.Closed;

            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                statusEdited = false;

            return retCode;
        }

        /// <summary>
        /// Overload that always overwrites an existing file.
        /// </summary>
        private GigaTouchGlobal.RetCodes Serialize(string filePath)
        {
            return Serialize(filePath, GigaTouchGlobal.SaveMode.Overwrite);
        }

        /// <summary>
        /// The serialized list goes to fileName plus .tmp in the target folder, as UTF-8 with one
        /// tab per nesting level. Only after the writer is closed does RenameFile put it in place
        /// under the final name, and its result becomes the result of the save.
        /// </summary>
        private GigaTouchGlobal.RetCodes Serialize(string filePath, GigaTouchGlobal.SaveMode saveMode)
        {
            GigaTouch.Editors.XmlRawTextWriter writer = null;
            XmlWriterSettings settings2 = new XmlWriterSettings();
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.Saving;
            try
            {
                // In Overwrite mode the existing file is replaced once the new one is written
                // whole. In any other mode an existing file stops the save with FileExists.
                if (File.Exists(filePath + @"\" + fileName))
                {
                    // Outside Overwrite mode an existing target stops the save with FileExists,
                    // and nothing is written.
                    if (saveMode == GigaTouchGlobal.SaveMode.Overwrite)
                        retCode = GigaTouchGlobal.RetCodes.Ok;
                    else
                        retCode = GigaTouchGlobal.RetCodes.FileExists;
                }

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    GigaTouch.Editors.XmlRawTextWriter codGenwriter = new GigaTouch.Editors.XmlRawTextWriter(filePath + @"\" + fileName + ".tmp", Encoding.UTF8);
                    writer = codGenwriter;
                    codGenwriter.Formatting = Formatting.Indented;
                    codGenwriter.Indentation = 1;
                    codGenwriter.IndentChar = '\t';

                    ser.Serialize(codGenwriter, messages);

                    codGenwriter.Close();
                    retCode = SystemUtil.RenameFile(filePath, fileName, fileName + ".tmp", true);
                }

            }
            catch (Exception Ex)
            {
                // Closing the writer on failure releases the handle on the .tmp file; the
                // WriteState check avoids closing a writer that Close already finished.
                if ((writer != null) && (writer.WriteState != WriteState.Closed))
                    writer.Close();

                retCode = GigaTouchGlobal.WriteException(Ex);
            }
            finally
            {
                writer = null;
            }

            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                status = GigaTouchGlobal.XmlStatus.Ready;

            return retCode;
        }

        /// <summary>
        /// Needs a successful Open. On failure it returns early, leaving statusLoaded unchanged and
        /// skipping the range adjustment below.
        /// </summary>
        public GigaTouchGlobal.RetCodes Load(string filePath)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            if (statusOpened)
                retCode = Deserialize(filePath);
            else
                retCode = GigaTouchGlobal.RetCodes.Closed;

            if (!(retCode == GigaTouchGlobal.RetCodes.Ok))
                return retCode;
            else
                statusLoaded = true;

            // When the loaded file gives 65535 for both bounds, they are replaced with 10000 and
            // 14999, the same range the properties report when there is no list.
            if (MinId == 65535 && MaxId == 65535)
            {
                MinId = 10000;
                MaxId = 14999;
            }
            
            return retCode;
        }

        /// <summary>
        /// Reads the file twice: once to deserialize the list, then a second time to look at the
        /// first node. If that node is an XML declaration naming utf-8, encoding becomes UTF8; a
        /// declaration naming another encoding sets Default; with no declaration, encoding keeps
        /// its previous value.
        /// </summary>
        private GigaTouchGlobal.RetCodes Deserialize(string filePath)
        {
            XmlReader reader = null;
            XmlTextReader encReader;
            XmlReaderSettings settings1 = new XmlReaderSettings();
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.Loading;

            try
            {
                settings1.CloseInput = true;

                reader = XmlReader.Create(filePath + @"\" + fileName, settings1);

                // If Deserialize throws, messages is left as this empty instance, so the list held
                // before the call is gone.
                messages = new XmlProducts_Messages();

                messages = (XmlProducts_Messages)ser.Deserialize(reader);

                reader.Close();

                encReader = new XmlTextReader(filePath + @"\" + fileName);

                encReader.Read();
                if (encReader.Value.ToLower().Contains("encoding="))
                    if (encReader.Value.ToLower().Contains("utf-8"))
                        encoding = Encoding.UTF8;
                    else
                        encoding = Encoding.Default;

                encReader.Close();


            }
            catch (Exception Ex)
            {
                retCode = GigaTouchGlobal.WriteException(Ex);
            }
            finally
            {
                // CloseInput was set to true, so closing the reader also releases the underlying
                // file.
                if (reader != null)
                    reader.Close();
                reader = null;
            }

            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                status = GigaTouchGlobal.XmlStatus.Loaded;

            return retCode;
        }

        /// <summary>
        /// Leaves the message list and fileName in memory; only the serializer and the three flags
        /// are reset, so Open and Load are needed before an unforced Save.
        /// </summary>
        public GigaTouchGlobal.RetCodes Close()
        {
            int errRetCode = 0;

            status = GigaTouchGlobal.XmlStatus.Closing;

            ser = null;

            if (errRetCode == 0)
            {
                status = GigaTouchGlobal.XmlStatus.Closed;
                statusOpened = false;
                statusLoaded = false;
                statusEdited = false;
            }

            return (GigaTouchGlobal.RetCodes)errRetCode;
        }

        // SET MODIFIERS
        public GigaTouchGlobal.RetCodes SetReady()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

            if (statusLoaded)
            {
                switch (status)
                {
                    case GigaTouchGlobal.XmlStatus.Loaded:
                    case GigaTouchGlobal.XmlStatus.CheckedLogic:
                    case GigaTouchGlobal.XmlStatus.Ready:
                        retCode = GigaTouchGlobal.RetCodes.Ok;
                        status = GigaTouchGlobal.XmlStatus.Ready;
                        break;

                    case GigaTouchGlobal.XmlStatus.Created:
                    case GigaTouchGlobal.XmlStatus.CheckedName:
                    case GigaTouchGlobal.XmlStatus.Unpacked:
                    case GigaTouchGlobal.XmlStatus.CheckedVersion:
                    case GigaTouchGlobal.XmlStatus.CheckedStructure:
                    case GigaTouchGlobal.XmlStatus.Opened:
                    case GigaTouchGlobal.XmlStatus.CheckedSyntax:
                    case GigaTouchGlobal.XmlStatus.CheckedSchema:
                    case GigaTouchGlobal.XmlStatus.Packed:
                    case GigaTouchGlobal.XmlStatus.Closed:
                    case GigaTouchGlobal.XmlStatus.Creating:
                    case GigaTouchGlobal.XmlStatus.CheckingName:
                    case GigaTouchGlobal.XmlStatus.Unpacking:
                    case GigaTouchGlobal.XmlStatus.CheckingVersion:
                    case GigaTouchGlobal.XmlStatus.CheckingStructure:
                    case GigaTouchGlobal.XmlStatus.Opening:
                    case GigaTouchGlobal.XmlStatus.CheckingSyntax:
                    case GigaTouchGlobal.XmlStatus.CheckingSchema:
                    case GigaTouchGlobal.XmlStatus.Loading:
                    case GigaTouchGlobal.XmlStatus.CheckingLogic:
                    case GigaTouchGlobal.XmlStatus.Closing:
                    case GigaTouchGlobal.XmlStatus.Saving:
                        retCode = GigaTouchGlobal.RetCodes.Fail;
                        break;

                    case GigaTouchGlobal.XmlStatus.Error:
                        break;

                    default:
                        break;
                }
            }

            return retCode;
        }

        /// <summary>
        /// Refused before Load. Save reads the flag this sets, so callers that change messages must
        /// call SetEdited(true) for an unforced Save to write.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetEdited(bool pStateToSet)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

            if (statusLoaded)
            {
                statusEdited = pStateToSet;
                retCode = GigaTouchGlobal.RetCodes.Ok;
            }

            return retCode;
        }

        //SORT
        public GigaTouchGlobal.RetCodes Sort()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                if (messages != null)
                {
                    // Any exception from the list's sort is logged, and the result of
                    // WriteException is returned.
                    messages.Sort();
                }

            }
            catch (Exception Ex)
            {
                retCode = GigaTouchGlobal.WriteException(Ex);
            }

            return retCode;
        }

        //GETTER
        public XmlCommon_Message GetMessage(int pId)
        {
            // Looks up the message with the given id in the held list.
            return messages.GetMessage(pId);
        }

        //SETTER
        public GigaTouchGlobal.RetCodes SetMessage(XmlCommon_Message pMessage)
        {
            // Replacing a message here does not mark the holder edited; SetEdited must be called
            // separately.
            return messages.SetMessage(pMessage);
        }
    }


    /// <summary>
    /// Serialized with root element Pictures. Constructors without explicit bounds, and the copy
    /// constructor given null, pass -1 for both min and max id.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("Pictures")]
    public class XmlProducts_Pictures : XmlCommon_Pictures
    {
        public XmlProducts_Pictures()
        {
            Init_Common_Pictures(-1, -1, null);
        }
        public XmlProducts_Pictures(List<XmlCommon_Picture> pPictures)
        {
            Init_Common_Pictures(-1, -1, pPictures);
        }

        public XmlProducts_Pictures(int pMinId, int pMaxId, List<XmlCommon_Picture> pPictures)
        {
            Init_Common_Pictures(pMinId, pMaxId, pPictures);
        }

        public XmlProducts_Pictures(XmlProducts_Pictures pCopy)
        {
            if (pCopy != null)
            {
                Init_Common_Pictures(pCopy.MinId, pCopy.MaxId, pCopy.Pictures);
            }
            else
            {
                Init_Common_Pictures(-1, -1, null);
            }
        }
    }
}
