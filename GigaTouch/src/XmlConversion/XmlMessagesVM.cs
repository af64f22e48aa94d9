using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;
using GigaTouch.GTGlobal;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using GigaTouch.Editors;

namespace GigaTouch.XmlConversion
{
    /// <summary>
    /// Wraps one messages XML file and tracks its status through create, open, check, load, save
    /// and close. Open must succeed before Load, and Load before Save or SetEdited, because the
    /// statusOpened and statusLoaded flags gate each of those steps.
    /// </summary>
    public class XmlMessagesVM
    {
        #region private properties
        private string fileName = "";
        private XmlMessagesVM_Body body;
        private GigaTouchGlobal.XmlStatus status = GigaTouchGlobal.XmlStatus.Closed;
        private GigaTouchGlobal.MessagesFiles messageFile = GigaTouchGlobal.MessagesFiles.Ts;
        XmlSerializer ser;
        private bool statusOpened = false;
        private bool statusLoaded = false;
        private bool statusEdited = false;
        private Encoding encoding = System.Text.Encoding.Default;
        #endregion

        #region accessors
        /// <summary>
        /// Read/Write the message used throught the XML connection
        /// </summary>
        public XmlMessagesVM_Body Body
        {
            get { return body; }
            // The setter stores a new body built from the value, not the passed instance itself.
            set { body = new XmlMessagesVM_Body(value); }
        }
        /// <summary>
        /// Returns the status of the file
        /// </summary>
        public GigaTouchGlobal.XmlStatus Status
        {
            get { return status; }
        }
        /// <summary>
        /// Returns the encoding of the xml
        /// </summary>
        public Encoding Encoding
        {
            get { return encoding; }
        }
        public Int32 MinId
        {
            // Returns -1 when no message list is present.
            get { if (body.Messages == null)
                    return -1;
                else
                    return body.Messages.MinId; }
            // A write is dropped without notice when there is no message list.
            set { if (body.Messages != null)
                    body.Messages.MinId = value; }
        }
        public Int32 MaxId
        {
            get { if (body.Messages == null)
                    return -1;
                else
                    return body.Messages.MaxId; }
            set { if (body.Messages != null)
                    body.Messages.MaxId = value; }
        }
        /// <summary>
        /// Returns if content has been edited
        /// </summary>
        public bool IsEdited
        {
            get { return statusEdited; }
        }
        #endregion

        #region constructors-destructor
        /// <summary>
        /// Creates a new instance
        /// </summary>
        public XmlMessagesVM()
        {
            Init_MessagesVM("MessagesVM.xml", null);
        }
        /// <summary>
        /// Creates a new instance
        /// </summary>
        /// <param name="pFileName">The name of the messages file</param>
        public XmlMessagesVM(string pFileName)
        {
            Init_MessagesVM(pFileName, null);
        }
        /// <summary>
        /// Creates a new instance
        /// </summary>
        /// <param name="pBody">The XML content</param>
        public XmlMessagesVM(XmlMessagesVM_Body pBody)
        {
            Init_MessagesVM("MessagesVM.xml", pBody);
        }
        /// <summary>
        /// Initializes message
        /// </summary>
        /// <param name="pFileName"></param>
        /// <param name="pBody"></param>
        private void Init_MessagesVM(string pFileName, XmlMessagesVM_Body pBody)
        {
            // Status reads Creating while the body and serializer are built, and Created once both
            // steps have run.
            status = GigaTouchGlobal.XmlStatus.Creating;
            fileName = pFileName;
            if (pBody != null)
            {
                body = new XmlMessagesVM_Body(pBody);
            }
            else
            {
                body = new XmlMessagesVM_Body();
            }
            // A failure to build the serializer is only logged. ser then stays null, and a later
            // Serialize or Deserialize call ends in its own catch block and returns the logged
            // code.
            try
            {
                ser = new XmlSerializer(typeof(XmlMessagesVM_Body));
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            status = GigaTouchGlobal.XmlStatus.Created;
        }
        /// <summary>
        /// Creates a new instance
        /// </summary>
        /// <param name="pCopy">the instance to copy</param>
        public XmlMessagesVM(XmlMessagesVM pCopy)
        {
            // The file name and the body are taken from pCopy. A null pCopy falls back to the
            // default file name and an empty body.
            status = GigaTouchGlobal.XmlStatus.Creating;
            if (pCopy != null)
            {
                Init_MessagesVM(pCopy.fileName, pCopy.Body);
            }
            else
            {
                Init_MessagesVM("MessagesVM.xml", null);
            }
            
        }
        #endregion

        #region string conversion
        /// <summary>
        /// Returns the header,if set
        /// Returns the content
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return ToString(0);
        }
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

        #region validation
        /// <summary>
        /// Validates the file on the basis of its syntax
        /// </summary>
        /// <param name="filePath">The directory to load the messages from</param>
        /// <param name="xmlChecker">The syntax checker</param>
        /// <param name="errorMessages">The list of messages to fill</param>
        /// <returns>The outcome of the check</returns>
        public GigaTouchGlobal.RetCodes IsValidSyntax(string filePath, SyntaxChecker xmlChecker, out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            SyntaxChecker.SyntaxRetCodes syntaxRetVal = SyntaxChecker.SyntaxRetCodes.Ok;
            status = GigaTouchGlobal.XmlStatus.CheckingSyntax;
            errorMessages = new List<string>();
            // The checker gets the stored file name without its extension, plus the directory
            // passed in.
            xmlChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName); ;
            xmlChecker.XmlPath = filePath;
            // errorMessages is replaced by the list the checker returns, so the empty list made
            // above is discarded.
            syntaxRetVal = xmlChecker.CheckXmlSyntax(out errorMessages);
            switch (syntaxRetVal)
            {
                case SyntaxChecker.SyntaxRetCodes.Ok:
                    retVal = GigaTouchGlobal.RetCodes.Ok;
                    break;
                case SyntaxChecker.SyntaxRetCodes.Exception:
                    retVal = GigaTouchGlobal.RetCodes.Exception;
                    break;
                case SyntaxChecker.SyntaxRetCodes.SyntaxCheckFailed:
                    retVal = GigaTouchGlobal.RetCodes.SyntaxCheckFailed;
                    break;
            }
            // Status advances to CheckedSyntax only on success. On any other result it stays
            // CheckingSyntax.
            if (retVal == GigaTouchGlobal.RetCodes.Ok)
                status = GigaTouchGlobal.XmlStatus.CheckedSyntax;
            return retVal;
        }
        /// <summary>
        /// Validates the file against schema defined in Resources folder
        /// </summary>
        /// <param name="filePath">The directory to load the messages from</param>
        /// <param name="xsdChecker">The schema checker</param>
        /// <param name="errorMessages">The list of messages to fill</param>
        /// <returns>The outcome of the check</returns>
        public GigaTouchGlobal.RetCodes IsValidSchema(string filePath, SchemaChecker xsdChecker, out List<string> errorMessages)
        {
            SchemaChecker.SchemaRetCodes schemaRetVal = SchemaChecker.SchemaRetCodes.Ok;
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            status = GigaTouchGlobal.XmlStatus.CheckingSchema;
            errorMessages = new List<string>();
            xsdChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName); ;
            xsdChecker.XmlPath = filePath;
            // The schema folder is XsdSchemas under the resource path, and the extension-less XML
            // file name is passed along with it.
            schemaRetVal = xsdChecker.CheckXmlOnSchema(SystemUtil.GetFileName_noExt(fileName), GigaTouch.GTGlobal.PathManager.ResourceFilesPath + "\\XsdSchemas", out errorMessages);
            switch (schemaRetVal)
            {
                case SchemaChecker.SchemaRetCodes.Ok:
                    retVal = GigaTouchGlobal.RetCodes.Ok;
                    break;
                case SchemaChecker.SchemaRetCodes.Exception:
                    retVal = GigaTouchGlobal.RetCodes.Exception;
                    break;
                case SchemaChecker.SchemaRetCodes.SchemaCheckFailed:
                    retVal = GigaTouchGlobal.RetCodes.SchemaCheckFailed;
                    break;
                case SchemaChecker.SchemaRetCodes.SchemaFileNotFound:
                    retVal = GigaTouchGlobal.RetCodes.SchemaFileNotFound;
                    break;
            }
            // Status advances to CheckedSchema only on success. Otherwise it stays CheckingSchema.
            if (retVal == GigaTouchGlobal.RetCodes.Ok)
                status = GigaTouchGlobal.XmlStatus.CheckedSchema;
            return retVal;
        }
        /// <summary>
        /// Validates the file on the basis of its logic
        /// </summary>
        /// <param name="errorMessages">The list of messages to fill</param>
        /// <returns>The outcome of the check</returns>
        public GigaTouchGlobal.RetCodes IsValidLogic(out List<string> errorMessages)
        {
            int retVal = 0;
            status = GigaTouchGlobal.XmlStatus.CheckingLogic;
            errorMessages = new List<string>();
            if (retVal == 0)
                status = GigaTouchGlobal.XmlStatus.Ready;
            return (GigaTouchGlobal.RetCodes)retVal;
        }
        #endregion

        #region open-save-load-close
        /// <summary>
        /// Creates necessary objects to read the file
        /// </summary>
        /// <param name="filePath">The directory to load the messages from</param>
        /// <param name="pFileName">The name of the file</param>
        /// <param name="errorMessages">The list of messages to fill</param>
        /// <returns>The outcome of the operations</returns>
        public GigaTouchGlobal.RetCodes Open(string filePath, string pFileName, out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            string strInvalidChars = "";
            // Open only checks the directory, the name and whether the file exists. Nothing is
            // read until Load.
            status = GigaTouchGlobal.XmlStatus.Opening;
            fileName = pFileName;
            errorMessages = new List<string>();
            try
            {
                // This tests the parent of filePath, not filePath itself. For "C:\Data\Msg" it
                // checks that "C:\Data" exists, and the File.Exists test below covers
                // "C:\Data\Msg\" + fileName.
                if (Directory.Exists(System.IO.Path.GetDirectoryName(filePath)) || filePath == "")
                {
                    // Invalid characters in the name are reported before any file access. An empty
                    // result means none were found.
                    strInvalidChars = GTGlobal.StringManager.InvalidCharsInName(fileName);
                    if (strInvalidChars != "")
                    {
                        errorMessages.Add("Apertura file con l'elenco dei messaggi: (" + filePath + "\\" + fileName + ") caratteri non accettabili individuati: " + strInvalidChars);
                        retVal = GigaTouchGlobal.RetCodes.FileNameInvalid;
                    }
                    else
                    {
                        if (!System.IO.File.Exists(filePath + "\\" + fileName))
                        {
                            retVal = GigaTouchGlobal.RetCodes.FileDoesNotExist;
                        }
                    }
                }
                else
                {
                    retVal = GigaTouchGlobal.RetCodes.PathDoesNotExist;
                }
            }
            catch (Exception ex)
            {
                // WriteException logs the exception, and the code it returns becomes the result.
                retVal = GigaTouchGlobal.WriteException(ex);
            }
            if (retVal == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Opened;
                statusOpened = true;
            }
            else
            {
                // Only super users see the full path. Every failure adds the problem and the
                // suggested solution text for retVal.
                if (Program.SuperUser)
                    errorMessages.Add(filePath + "\\" + fileName);
                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retVal));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retVal));

            }
            return retVal;
        }
        /// <summary>
        /// Saves all the loaded messages to a file in UTF-8 and resets the edited state
        /// </summary>
        /// <param name="filePath">The directory to save the messages to</param>
        /// <param name="saveMode">If file exists, creates a new file or rewrite questions</param>
        /// <returns>The outcome of the operations</returns>
        public GigaTouchGlobal.RetCodes Save(string filePath, GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited = false)
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            // forceIfNotEdited bypasses both the loaded check and the edited check, so a body that
            // was never loaded can still be written.
            if (statusLoaded || forceIfNotEdited)
            {
                if (statusEdited || forceIfNotEdited)
                {
                    // Messages are put in Id order before writing, so the saved file lists them by
                    // ascending Id.
                    Sort();
                    retVal = Serialize(filePath, saveMode);
                }
                else
                {
                    // Loaded but unedited content returns SaveUnnecessary and the file is not
                    // touched.
                    retVal = GigaTouchGlobal.RetCodes.SaveUnnecessary;
                }
            }
            else
            {
                retVal = GigaTouchGlobal.RetCodes.Closed;
            }
            // The edited flag is cleared only when the file was actually written.
            if (retVal == GigaTouchGlobal.RetCodes.Ok)
                statusEdited = false;
            return retVal;
        }
        /// <summary>
        /// Serializes the messages into a file in UTF-8, existing files will be overritten
        /// </summary>
        /// <param name="filePath">The directory to save the file to</param>
        /// <returns>The outcome of the operations</returns>
        private GigaTouchGlobal.RetCodes Serialize(string filePath)
        {
            return Serialize(filePath, GigaTouchGlobal.SaveMode.Overwrite);
        }
        /// <summary>
        /// Serializes the messages into a file in UTF-8
        /// </summary>
        /// <param name="filePath">The directory to save the file to</param>
        /// <param name="saveMode">If file exists, creates a new file or rewrite questions</param>
        /// <returns>The outcome of the operations</returns>
        private GigaTouchGlobal.RetCodes Serialize(string filePath, GigaTouchGlobal.SaveMode saveMode)
        {
            XmlRawTextWriter writer = null;
            XmlWriterSettings settings = new XmlWriterSettings();
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            status = GigaTouchGlobal.XmlStatus.Saving;
            try
            {
                // With Overwrite, an existing file is replaced once the new one is written whole.
                // Any other save mode leaves the file and returns FileExists.
                if (File.Exists(filePath + "\\" + fileName) == true)
                {
                    if (saveMode == GigaTouchGlobal.SaveMode.Overwrite)
                        retVal = GigaTouchGlobal.RetCodes.Ok;
                    else
                        retVal = GigaTouchGlobal.RetCodes.FileExists;
                }
                if (retVal == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Output is UTF-8, indented with one tab per nesting level.
                    writer = new XmlRawTextWriter(filePath + @"\" + fileName + ".tmp", System.Text.Encoding.UTF8);
                    writer.Formatting = Formatting.Indented;
                    writer.Indentation = 1;
                    writer.IndentChar = '\t';

                    if (this.ser == null)
                        this.ser = new XmlSerializer(typeof(XmlMessagesVM_Body));
                    this.ser.Serialize(writer, body);
                    writer.Close();
                    retVal = SystemUtil.RenameFile(filePath, fileName, fileName + ".tmp", true);
                }
            }
            catch (Exception ex)
            {
                // Closes the writer when serialization fails part-way, so the file handle is
                // released before the error is logged.
                if (writer != null && writer.WriteState != WriteState.Closed)
                    writer.Close();
                retVal = GigaTouchGlobal.WriteException(ex);
            }
            finally
            {
                writer = null;
            }
            // A successful save leaves status at Ready.
            if (retVal == GigaTouchGlobal.RetCodes.Ok)
                status = GigaTouchGlobal.XmlStatus.Ready;
            return retVal;
        }
        /// <summary>
        /// Loads the contents of a file into memory
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes Load(string filePath)
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            // Load requires a successful Open. Otherwise it returns Closed without reading
            // anything.
            if (statusOpened)
            {
                retVal = Deserialize(filePath);
            }
            else
            {
                retVal = GigaTouchGlobal.RetCodes.Closed;
            }
            if (retVal == GigaTouchGlobal.RetCodes.Ok)
                statusLoaded = true;
            return retVal;
        }
        /// <summary>
        /// Loads the contents of a file into memory
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private GigaTouchGlobal.RetCodes Deserialize(string filePath)
        {
            XmlReader reader = null;
            XmlReaderSettings settings = new XmlReaderSettings();
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            XmlTextReader txtreader;
            status = GigaTouchGlobal.XmlStatus.Loading;
            try
            {
                // CloseInput makes reader.Close also close the file stream it opened.
                settings.CloseInput = true;
                reader = XmlReader.Create(filePath + "\\" + fileName, settings);
                // If deserialization throws, body is left as this empty instance, so the
                // previously held content is not kept.
                body = new XmlMessagesVM_Body();
                if (this.ser == null)
                    this.ser = new XmlSerializer(typeof(XmlMessagesVM_Body));
                body = ((XmlMessagesVM_Body)this.ser.Deserialize(reader));
                reader.Close();

                #region ENCODING
                // This second pass reads only the first node, the XML declaration, to record the
                // encoding. For encoding="UTF-8" the result is UTF8, and any other named encoding
                // gives the system default. A file with no encoding attribute keeps the previous
                // value.
                txtreader = new XmlTextReader(filePath + "\\" + fileName);
                txtreader.Read();
                if (txtreader.Value.ToLower().Contains("encoding="))
                {
                    if (txtreader.Value.ToLower().Contains("utf-8"))
                    {
                        encoding = System.Text.Encoding.UTF8;
                    }
                    else
                    {
                        encoding = System.Text.Encoding.Default;
                    }
                }
                txtreader.Close();
                #endregion
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                reader = null;
            }
            if (retVal == GigaTouchGlobal.RetCodes.Ok)
                status = GigaTouchGlobal.XmlStatus.Loaded;
            return retVal;
        }
        /// <summary>
        /// Destroys objects used to read/write the file
        /// </summary>
        /// <returns>The outcome of the operations</returns>
        public GigaTouchGlobal.RetCodes Close()
        {
            int retVal = 0;
            status = GigaTouchGlobal.XmlStatus.Closing;
            // Close drops the serializer, which is created again on the next load or save. It also clears
            // all three flags, so Open and Load must run again before Save.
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
        #endregion
        #region generic methods
        /// <summary>
        /// Succeeds only after a load, and only while status is Loaded, CheckedLogic or Ready.
        /// Every other status returns Fail and leaves status unchanged.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetReady()
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;
            if (statusLoaded == true)
            {
                switch (this.status)
                {
                    case GigaTouchGlobal.XmlStatus.Loaded:
                    case GigaTouchGlobal.XmlStatus.CheckedLogic:
                    case GigaTouchGlobal.XmlStatus.Ready:
                        retVal = GigaTouchGlobal.RetCodes.Ok;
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
                    case GigaTouchGlobal.XmlStatus.Closed:
                    case GigaTouchGlobal.XmlStatus.Packed:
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
                    default:
                        break;
                }
            }
            return retVal;
        }
        /// <summary>
        /// Sets the XML as edited or not edited
        /// </summary>
        /// <param name="pStateToSet">The state to set</param>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes SetEdited(bool pStateToSet)
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;
            // The edited flag can be changed only once content is loaded. Before that, the call
            // returns Fail and the flag keeps its value.
            if (statusLoaded)
            {
                statusEdited = pStateToSet;
                retVal = GigaTouchGlobal.RetCodes.Ok;
            }
            return retVal;
        }
        /// <summary>
        /// Sorts messages loaded based on their ID
        /// </summary>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes Sort()
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;
            try
            {
                // A missing body or message list leaves the order as it is.
                if (body != null &&
                    body.Messages != null &&
                    body.Messages.Messages != null)
                {
                    // Sorts ascending by Id.
                    body.Messages.Messages.Sort(delegate(XmlCommon_Message a, XmlCommon_Message b) { return ((a.Id < b.Id) ? -1 : 1); });
                }
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }
            return retVal;
        }
        /// <summary>
        /// Requires body.Messages to be non-null.
        /// </summary>
        public XmlCommon_Message GetMessage(Int32 pId)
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
