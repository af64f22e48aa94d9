/*
 * Holds mail server and e-mail queue settings and moves them between memory and an XML file whose
 * root element is XmlSMTPSettings. XmlSMTPSettings_EMailSettings, with its SMTPSettings and
 * EMailQueueSettings children, is the object graph an XmlSerializer reads and writes.
 * XmlSMTPSettings wraps that graph with a file name, a status value and three flags that gate the
 * file steps. Load returns Closed unless Open succeeded first, and Save writes only after a Load
 * and a SetEdited(true) unless forced. IsValidSyntax and IsValidSchema hand the file to the
 * checkers they are given, IsValidLogic only advances Status, and Close clears the flags.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using GigaTouch.GTGlobal;
using GigaTouch;
using GigaTouch.Editors;

using static GigaTouch.GigaTouchGlobal;

namespace GigaTouch.XmlConversion
{
    /// <summary>
    /// Connection settings of the mail server, written as attributes of the SMTPSettings element.
    /// Every value keeps the default from its field initializer until a constructor, or an
    /// attribute of the loaded file, replaces it.
    /// </summary>
    public class XmlSMTPSettings_SMTPSettings
    {
        #region Get/Set
        //string ServerAddress
        string serverAddress = "";
        [XmlAttribute("ServerAddress")]
        public string ServerAddress
        {
            get
            {
                return serverAddress;
            }
            set
            {
                serverAddress = value;
            }
        }
        //int ServerPort
        int serverPort = 465;
        /// <summary>
        /// Like the other defaults here, the port and timeout defaults are written in three places:
        /// the field initializers, the parameterless constructor and the null branch of the copy
        /// constructor. Changing one default means changing all three.
        /// </summary>
        [XmlAttribute("ServerPort")]
        public int ServerPort
        {
            get
            {
                return serverPort;
            }
            set
            {
                serverPort = value;
            }
        }
        //string AuthType
        string authType = "AuthPlain";
        [XmlAttribute("AuthType")]
        public string AuthType
        {
            get
            {
                return authType;
            }
            set
            {
                authType = value;
            }
        }
        //string SecurityType
        string securityType = "SslConnection";
        [XmlAttribute("SecurityType")]
        public string SecurityType
        {
            get
            {
                return securityType;
            }
            set
            {
                securityType = value;
            }
        }
        //string ServerUsername
        string serverUsername = "";
        [XmlAttribute("ServerUsername")]
        public string ServerUsername
        {
            get
            {
                return serverUsername;
            }
            set
            {
                serverUsername = value;
            }
        }
        //string ServerPassword
        string serverPassword = "";
        [XmlAttribute("ServerPassword")]
        public string ServerPassword
        {
            get
            {
                return serverPassword;
            }
            set
            {
                serverPassword = value;
            }
        }
        //int ServerConnectionTimeout
        int serverConnectionTimeout = 35000;
        [XmlAttribute("ServerConnectionTimeout")]
        public int ServerConnectionTimeout
        {
            get
            {
                return serverConnectionTimeout;
            }
            set
            {
                serverConnectionTimeout = value;
            }
        }
        #endregion

        #region Constructors

        public XmlSMTPSettings_SMTPSettings()
        {// Constructor for default settings
            // init
            Init_XmlSMTPSettings_SMTPSettings(  "", 465,
                                                        "AuthPlain", "SslConnection",
                                                        "", "",
                                                        35000);
        }

        public XmlSMTPSettings_SMTPSettings(string pAddress, int pPort,
                                             string pAuth, string pSecurity,
                                             string pName, string pPassword,
                                             int pTimeout)
        {
            Init_XmlSMTPSettings_SMTPSettings(pAddress, pPort, pAuth, pSecurity, pName, pPassword, pTimeout);
        }

        /// <summary>
        /// All constructors set the fields here. Nothing is validated, so a port of 0 or a negative
        /// timeout is stored as given.
        /// </summary>
        private void Init_XmlSMTPSettings_SMTPSettings( string pAddress, int pPort,
                                                                    string pAuth, string pSecurity,
                                                                    string pName, string pPassword,
                                                                    int pTimeout)
        {// init
            serverAddress = pAddress;
            serverPort = pPort;
            authType = pAuth;
            securityType = pSecurity;
            serverUsername = pName;
            serverPassword = pPassword;
            serverConnectionTimeout = pTimeout;
        }
        /// <summary>
        /// A null source yields the defaults. Otherwise every value is copied, and since they are
        /// ints and immutable strings the copy does not change when the source does.
        /// </summary>
        public XmlSMTPSettings_SMTPSettings(XmlSMTPSettings_SMTPSettings pCopy)
        {// copy constructor
            if (pCopy == null)
            {
                Init_XmlSMTPSettings_SMTPSettings(   "", 465,
                                                                "AuthPlain", "SslConnection",
                                                                "", "",
                                                                35000);
            }
            else
            {
                Init_XmlSMTPSettings_SMTPSettings(   pCopy.ServerAddress, pCopy.ServerPort,
                                                                pCopy.AuthType, pCopy.SecurityType,
                                                                pCopy.ServerUsername, pCopy.ServerPassword,
                                                                pCopy.ServerConnectionTimeout);
            }
        }
        #endregion

        #region String conversion
        public override string ToString()
        {
            return ToString(0);
        }

        /// <summary>
        /// The password appears as **** when it has any characters and as nothing when it is null
        /// or empty, so the text never shows its length or content. For the defaults at level 0 the
        /// line reads "SMTP settings: Server address=\t Port=465\t Authentication=AuthPlain..."
        /// after a new line and the tab prefix.
        /// </summary>
        public string ToString(int tabLevel)
        {
            return System.Environment.NewLine +
                StringManager.AddTab(tabLevel) + "SMTP settings: Server address=" + serverAddress + "\t Port=" + serverPort +
                "\t Authentication=" + authType + "\t Security=" + securityType + "\t Username=" + serverUsername +
                "\t Password=" + (string.IsNullOrEmpty(serverPassword) ? "" : "****") +
                "\t Connection timeout=" + serverConnectionTimeout.ToString();
        }
        #endregion
    }

    /// <summary>
    /// Queue limits written as attributes of the EMailQueueSettings element. Nothing in this class
    /// checks that the numbers are positive.
    /// </summary>
    public class XmlSMTPSettings_EMailQueueSettings
    {
        [XmlAttribute("QueueMaxLength")]
        public int QueueMaxLength
        {
            get
            {
                return queueMaxLength;
            }
            set
            {
                queueMaxLength = value;
            }
        }
        int queueMaxLength = 20;

        [XmlAttribute("MaxRetry")]
        public int MaxRetry
        {
            get
            {
                return maxRetry;
            }
            set
            {
                maxRetry = value;
            }
        }
        int maxRetry = 3;

        [XmlAttribute("RetryTimeout")]
        public int RetryTimeout
        {
            get
            {
                return retryTimeout;
            }
            set
            {
                retryTimeout = value;
            }
        }
        int retryTimeout = 50;

        [XmlAttribute("AttachmentFilePath")]
        public string AttachmentFilePath
        {
            get
            {
                return attachmentFilePath;
            }
            set
            {
                attachmentFilePath = value;
            }
        }
        string attachmentFilePath = "";

        public XmlSMTPSettings_EMailQueueSettings()
        {// Constructor for default settings
            // init
            Init_XmlSMTPSettings_EMailQueueSettings(    20,
                                                                3,
                                                                50,
                                                                "");
        }

        /// <summary>
        /// Arguments map in order to QueueMaxLength, MaxRetry, RetryTimeout and AttachmentFilePath.
        /// </summary>
        public XmlSMTPSettings_EMailQueueSettings(int pLength, int pRetries, int Timeout, string pPath)
        {
            Init_XmlSMTPSettings_EMailQueueSettings(pLength, pRetries, Timeout, pPath);
        }

        private void Init_XmlSMTPSettings_EMailQueueSettings(int pLength, int pRetries, int pTimeout, string pPath)
        {// init
            queueMaxLength = pLength;
            maxRetry = pRetries;
            retryTimeout = pTimeout;
            attachmentFilePath = pPath;
        }
        public XmlSMTPSettings_EMailQueueSettings(XmlSMTPSettings_EMailQueueSettings pCopy)
        {// copy constructor
            if (pCopy == null)
            {
                Init_XmlSMTPSettings_EMailQueueSettings(    20,
                                                                    3,
                                                                    50,
                                                                    "");
            }
            else
            {
                Init_XmlSMTPSettings_EMailQueueSettings(pCopy.QueueMaxLength, pCopy.MaxRetry, pCopy.RetryTimeout, pCopy.AttachmentFilePath);
            }
        }

        #region String conversion
        public override string ToString()
        {
            return ToString(0);
        }

        public string ToString(int tabLevel)
        {
            return System.Environment.NewLine + StringManager.AddTab(tabLevel) + "eMail queue settings: MaxLength=" + queueMaxLength + "\t MaxRetries=" + maxRetry + "\t RetryTimeout=" + retryTimeout +
                 "\t AttachmentFilePath=" + attachmentFilePath;
        }
        #endregion
    }
    /// <summary>
    /// The serializer in XmlSMTPSettings is built for this type, so renaming these elements or
    /// attributes changes the file format and how existing files load. A file lacking SMTPSettings
    /// or EMailQueueSettings keeps the default child that the parameterless constructor created.
    /// </summary>
    [XmlRoot("XmlSMTPSettings")]
    public class XmlSMTPSettings_EMailSettings
    {
        private XmlSMTPSettings_SMTPSettings smtpSettings;
        [XmlElement("SMTPSettings")]
        public XmlSMTPSettings_SMTPSettings SMTPSettings
        {
            get
            {
                return smtpSettings;
            }
            set
            {
                smtpSettings = value;
            }
        }

        private XmlSMTPSettings_EMailQueueSettings queueSettings;
        [XmlElement("EMailQueueSettings")]
        public XmlSMTPSettings_EMailQueueSettings QueueSettings
        {
            get
            {
                return queueSettings;
            }
            set
            {
                queueSettings = value;
            }
        }


        public XmlSMTPSettings_EMailSettings()
        {
            Init_XmlSMTPSettings_EMailSettings(null, null);
        }

        public XmlSMTPSettings_EMailSettings(XmlSMTPSettings_SMTPSettings pSMTP, XmlSMTPSettings_EMailQueueSettings pQueue)
        {
            Init_XmlSMTPSettings_EMailSettings(pSMTP, pQueue);
        }

        /// <summary>
        /// Null arguments are replaced with default settings objects. Non-null ones are kept by
        /// reference, so the caller and this object share them.
        /// </summary>
        private void Init_XmlSMTPSettings_EMailSettings(XmlSMTPSettings_SMTPSettings pSMTP, XmlSMTPSettings_EMailQueueSettings pQueue)
        {
            if (pSMTP == null)
            {
                smtpSettings = new XmlSMTPSettings_SMTPSettings();
            }
            else
            {
                smtpSettings = pSMTP;
            }
            if (pQueue == null)
            {
                queueSettings = new XmlSMTPSettings_EMailQueueSettings();
            }
            else
            {
                queueSettings = pQueue;
            }
        }
        /// <summary>
        /// The copy shares the source's SMTP and queue objects instead of duplicating them, so
        /// editing a value through one is visible through the other.
        /// </summary>
        public XmlSMTPSettings_EMailSettings(XmlSMTPSettings_EMailSettings pCopy)
        {// copy constructor
            if (pCopy != null)
            {
                if (pCopy.SMTPSettings == null)
                {
                    smtpSettings = new XmlSMTPSettings_SMTPSettings();
                }
                else
                {
                    smtpSettings = pCopy.SMTPSettings;
                }
                if (pCopy.QueueSettings == null)
                {
                    queueSettings = new XmlSMTPSettings_EMailQueueSettings();
                }
                else
                {
                    queueSettings = pCopy.QueueSettings;
                }
            }
            else
            {
                Init_XmlSMTPSettings_EMailSettings(null, null);
            }
        }

        #region String conversion
        public override string ToString()
        {
            return ToString(0);
        }

        /// <summary>
        /// Writes the header, then the SMTP line and the queue line at tabLevel + 1. Each child
        /// line gets a new line added here on top of the one it already starts with.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string retStr = "";

            retStr = "eMail addresses:";
            if (SMTPSettings != null)
            {
                retStr += System.Environment.NewLine + SMTPSettings.ToString(tabLevel + 1);
            }
            if (QueueSettings != null)
            {
                retStr += System.Environment.NewLine + QueueSettings.ToString(tabLevel + 1);
            }

            return retStr;
        }
        #endregion
    }

    /// <summary>
    /// Wraps one settings graph together with the file it belongs to. Status records the step in
    /// progress, and the three private flags gate Load, Save, SetReady and SetEdited.
    /// </summary>
    public class XmlSMTPSettings
    {
        private XmlSMTPSettings_EMailSettings settings;
        public XmlSMTPSettings_EMailSettings Settings
        {
            get
            {
                return settings;
            }
            set
            {
                settings = value;
            }
        }

        /// <summary>
        /// Holds the file name only. Every file operation joins it to its filePath argument with a
        /// backslash; for example, filePath Cfg and the default name give Cfg\SMTPSettings.xml.
        /// </summary>
        private string fileName = "";
        /// <summary>
        /// Every constructor builds this for XmlSMTPSettings_EMailSettings, Close clears it, and
        /// Open rebuilds it when null. Serialize and Deserialize use it without a null check, so
        /// they rely on a successful construction or an Open since the last Close.
        /// </summary>
        private XmlSerializer ser;

        private XmlStatus status = XmlStatus.Closed;
        public XmlStatus Status
        {
            get
            {
                return status;
            }
        }

        /// <summary>
        /// Stays Encoding.Default until Deserialize finds an encoding in the file's declaration.
        /// Serialize always writes UTF-8 whatever this value is.
        /// </summary>
        private Encoding encoding = Encoding.Default;
        public Encoding Encoding
        {
            get
            {
                return encoding;
            }
        }

        /// <summary>
        /// Opened is set only by a successful Open and Loaded only by a successful Load. Edited is
        /// set through SetEdited and cleared by a successful Save. Close clears all three.
        /// </summary>
        private bool statusOpened = false;
        private bool statusLoaded = false;
        private bool statusEdited = false;

        #region Constructors
        public XmlSMTPSettings()
        {// Constructor
            Init_XmlSMTPSettings("SMTPSettings.xml", null);
        }

        public XmlSMTPSettings(string pFileName)
        {// Constructor with filename
            Init_XmlSMTPSettings(pFileName, null);
        }

        public XmlSMTPSettings(XmlSMTPSettings_EMailSettings pSettings)
        {// Constructor with settings
            Init_XmlSMTPSettings("SMTPSettings.xml", pSettings);
        }

        /// <summary>
        /// Status goes from Creating to Created even when the serializer cannot be built. In that
        /// case the exception goes to WriteException, its return value is ignored, and ser stays
        /// null until Open builds it.
        /// </summary>
        private void Init_XmlSMTPSettings(string pFileName, XmlSMTPSettings_EMailSettings pSettings)
        {// Init
            status = XmlStatus.Creating;
            fileName = pFileName;

            if (pSettings != null)
            {
                settings = pSettings;
            }
            else
            {
                settings = new XmlSMTPSettings_EMailSettings();
            }

            try
            {
                ser = new XmlSerializer(typeof(XmlSMTPSettings_EMailSettings));
            }
            catch (System.Exception ex)
            {
                WriteException(ex);
            }

            // save status
            status = XmlStatus.Created;
        }

        /// <summary>
        /// The copy shares the source's settings object and file name but builds its own serializer
        /// and starts with all three flags cleared. It therefore needs its own Open and Load before
        /// SetEdited or an unforced Save succeed.
        /// </summary>
        public XmlSMTPSettings(XmlSMTPSettings pCopy)
        {// copy constructor
            status = XmlStatus.Creating;
            if (pCopy != null)
            {
                if (pCopy.Settings != null)
                {
                    settings = pCopy.Settings;
                }
                else
                {
                    settings = new XmlSMTPSettings_EMailSettings();
                }

                fileName = pCopy.fileName;
                try
                {
                    ser = new XmlSerializer(typeof(XmlSMTPSettings_EMailSettings));
                }
                catch (System.Exception ex)
                {
                    WriteException(ex);
                }

                // save status
                status = XmlStatus.Created;
            }
            else
            {
                Init_XmlSMTPSettings("SMTPSettings.xml", null);
            }
        }
        #endregion

        #region String conversion
        public override string ToString()
        {
            return ToString(0);
        }

        /// <summary>
        /// Renders only the settings graph, one level deeper than tabLevel. File name, status and
        /// flags are left out, and a null Settings gives an empty string.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string retStr = "";

            if (settings != null)
            {
                retStr += settings.ToString(tabLevel + 1);
            }

            return retStr;
        }
        #endregion

        //XML file control
        //////////////////
        #region Check Valid
        public RetCodes IsValidSyntax(string filePath, SyntaxChecker xmlChecker, out List<string> errorMessages)
        {
            // Checks xml file on correct syntax

            RetCodes retCode = RetCodes.Ok;
            SyntaxChecker.SyntaxRetCodes syntaxRetCode = SyntaxChecker.SyntaxRetCodes.Ok;
            errorMessages = new List<string>();

            // Status stays CheckingSyntax unless the result is Ok. The checker's codes map one to
            // one to RetCodes, and any code not listed leaves retCode at Ok. errorMessages is
            // replaced by the list the checker returns.
            status = XmlStatus.CheckingSyntax;

            // syntax check
            xmlChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
            // The checker takes the name from the stored fileName and the directory from filePath,
            // so a name other than the constructor's must be set by Open beforehand.
            xmlChecker.XmlPath = filePath;
            syntaxRetCode = xmlChecker.CheckXmlSyntax(out errorMessages);
            switch (syntaxRetCode)
            {
                case SyntaxChecker.SyntaxRetCodes.Ok:
                    retCode = RetCodes.Ok;
                    break;
                case SyntaxChecker.SyntaxRetCodes.Exception:
                    retCode = RetCodes.Exception;
                    break;
                case SyntaxChecker.SyntaxRetCodes.SyntaxCheckFailed:
                    retCode = RetCodes.SyntaxCheckFailed;
                    break;
                default:
                    break;
            }

            if (retCode == RetCodes.Ok)
            {
                status = XmlStatus.CheckedSyntax;
            }

            return retCode;
        }

        public RetCodes IsValidSchema(string filePath, SchemaChecker xsdChecker, out List<string> errorMessages)
        {
            // Checks xml file on valid schema

            RetCodes retCode = RetCodes.Ok;
            SchemaChecker.SchemaRetCodes schemaRetCode = SchemaChecker.SchemaRetCodes.Ok;
            errorMessages = new List<string>();

            status = XmlStatus.CheckingSchema;

            // schema check
            xsdChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
            xsdChecker.XmlPath = filePath;
            // The schema check gets the same value SystemUtil.GetFileName_noExt returns for
            // fileName, plus the XsdSchemas folder under PathManager.ResourceFilesPath. A missing
            // schema file is reported as SchemaFileNotFound, not as a failed check.
            schemaRetCode = xsdChecker.CheckXmlOnSchema(SystemUtil.GetFileName_noExt(fileName), PathManager.ResourceFilesPath + "\\XsdSchemas", out errorMessages);
            switch (schemaRetCode)
            {
                case SchemaChecker.SchemaRetCodes.Ok:
                    retCode = RetCodes.Ok;
                    break;
                case SchemaChecker.SchemaRetCodes.Exception:
                    retCode = RetCodes.Exception;
                    break;
                case SchemaChecker.SchemaRetCodes.SchemaCheckFailed:
                    retCode = RetCodes.SchemaCheckFailed;
                    break;
                case SchemaChecker.SchemaRetCodes.SchemaFileNotFound:
                    retCode = RetCodes.SchemaFileNotFound;
                    break;
                default:
                    break;
            }

            if (retCode == RetCodes.Ok)
            {
                status = XmlStatus.CheckedSchema;
            }

            return retCode;
        }

        /// <summary>
        /// retCode is never changed. This always moves Status through CheckingLogic to Ready,
        /// returns the RetCodes value numbered 0 and leaves errorMessages empty, without reading
        /// the settings.
        /// </summary>
        public RetCodes IsValidLogic(out List<string> errorMessages)
        {
            // Checks xml file on correct logic
            int retCode = 0;
            errorMessages = new List<string>();

            status = XmlStatus.CheckingLogic;

            // If everything is Ok, then
            if (retCode == 0)
            {
                status = XmlStatus.Ready;
            }

            return (RetCodes)retCode;
        }
        #endregion

        #region XML File management
        /// <summary>
        /// Tests run in order. First, the directory part of filePath as Path.GetDirectoryName gives
        /// it (Cfg for Cfg\Data) must exist, or filePath must be empty. Next, the name must have no
        /// characters StringManager rejects. Last, filePath joined with the name must exist. The
        /// first failing test sets the code and skips the rest.
        /// </summary>
        public RetCodes Open(string filePath, string pFileName, out List<string> errorMessages)
        {// Check file existence and destination accessibility

            RetCodes retCode = RetCodes.Ok;
            string invalidChars = "";
            errorMessages = new List<string>();

            status = XmlStatus.Opening;

            // fileName changes before any check, so even a failed Open changes the name that later
            // Load, Save and the validity checks use.
            fileName = pFileName;

            try
            {
                if (ser == null)
                {
                    ser = new XmlSerializer(typeof(XmlSMTPSettings_EMailSettings));
                }
                if (Directory.Exists(Path.GetDirectoryName(filePath)) || filePath == "")
                {
                    // check invalid characaters
                    invalidChars = StringManager.InvalidCharsInName(fileName);
                    // The message reports the full path and the rejected characters.
                    // FileNameInvalid skips the existence test.
                    if (invalidChars != "")
                    {
                        errorMessages.Add("Apertura file con l'elenco dei messaggi: (" + filePath + "\\" + fileName + ") " +
                             "caratteri non accettabili individuati: " + invalidChars);
                        retCode = RetCodes.FileNameInvalid;
                    }
                    else
                    {
                        // Check existence file
                        if (!File.Exists(filePath + "\\" + fileName))
                        {
                            retCode = RetCodes.FileDoesNotExist;
                        }
                    }
                }
                else
                {
                    retCode = RetCodes.PathDoesNotExist;
                }
            }
            catch (System.Exception ex)
            {
                retCode = WriteException(ex);
            }

            // On failure a problem line and a solution line derived from retCode are appended,
            // preceded by the full path when Program.SuperUser is true. On success no message is
            // added.
            if (retCode == RetCodes.Ok)
            {
                status = XmlStatus.Opened;
                statusOpened = true;
            }
            else
            {
                if (Program.SuperUser)
                {
                    errorMessages.Add(filePath + "\\" + fileName);
                }
                errorMessages.Add(DefaultString_Problem + ": " + RetCodesToString(retCode));
                errorMessages.Add(DefaultString_Solution + ": " + RetCodesToSolution(retCode));
            }

            return retCode;
        }

        /// <summary>
        /// forceIfNotEdited skips both gates, so a forced save writes even when nothing was loaded
        /// or edited. Without it, an unloaded object gives Closed and an unedited one gives
        /// SaveUnnecessary. Only Ok clears the edited flag.
        /// </summary>
        public RetCodes Save(string filePath, SaveMode saveMode, bool forceIfNotEdited = false)
        {
            RetCodes retCode = RetCodes.Ok;

            if (statusLoaded || forceIfNotEdited)
            {
                if (statusEdited || forceIfNotEdited)
                {
                    retCode = Serialize(filePath, saveMode);
                }
                else
                {
                    retCode = RetCodes.SaveUnnecessary;
                }
            }
            else
            {
                retCode = RetCodes.Closed;
            }

            if (retCode == RetCodes.Ok)
            {
                statusEdited = false;
            }

            return retCode;
        }

        private RetCodes Serialize(string filePath)
        {
            return Serialize(filePath, SaveMode.Overwrite);
        }

        /// <summary>
        /// Status becomes Saving and returns to Ready only on Ok. After any failure it stays
        /// Saving.
        /// </summary>
        private RetCodes Serialize(string filePath, SaveMode saveMode)
        {
            // create xml file and writer
            XmlRawTextWriter writer = null;
            XmlWriterSettings writerSettings = new XmlWriterSettings();

            RetCodes retCode = RetCodes.Ok;

            status = XmlStatus.Saving;

            try
            {
                // With Overwrite, an existing file is replaced once the new one is written whole.
                // Any other mode returns FileExists and leaves the existing file as it is.
                if (File.Exists(filePath + "\\" + fileName))
                {
                    if (saveMode == SaveMode.Overwrite)
                    {
                        retCode = RetCodes.Ok;
                    }
                    else
                    {
                        retCode = RetCodes.FileExists;
                    }
                }
                // The output goes to a .tmp file beside the target, indented with one tab
                // character per level. The writer is closed before RenameFile so the .tmp file is
                // complete and no longer open, and the rename result becomes the return code.
                if (retCode == RetCodes.Ok)
                {
                    writer = new XmlRawTextWriter(filePath + "\\" + fileName + ".tmp", Encoding.UTF8);
                    writer.Formatting = Formatting.Indented;
                    writer.Indentation = 1;
                    writer.IndentChar = '\t';
                    ser.Serialize(writer, settings);
                    writer.Close();
                    retCode = SystemUtil.RenameFile(filePath, fileName, fileName + ".tmp", true);

                }
            }
            catch (System.Exception ex)
            {
                // Closes the writer only if it is still open, so the .tmp file is released before
                // WriteException turns the exception into the return code.
                if (writer != null)
                {
                    if (writer.WriteState != WriteState.Closed)
                    {
                        writer.Close();
                    }
                }
                retCode = WriteException(ex);
            }
            finally
            {
                writer = null;
            }

            if (retCode == RetCodes.Ok)
            {
                status = XmlStatus.Ready;
            }
            return retCode;
        }
        /// <summary>
        /// Returns Closed unless Open succeeded since the last Close. The Loaded flag, set here
        /// only on Ok, is what Save, SetReady and SetEdited require.
        /// </summary>
        public RetCodes Load(string filePath)
        {// Loads the settings from the opened file

            RetCodes retCode = RetCodes.Ok;

            if (statusOpened)
            {
                retCode = Deserialize(filePath);
            }
            else
            {
                retCode = RetCodes.Closed;
            }

            if (retCode == RetCodes.Ok)
            {
                statusLoaded = true;
            }

            return retCode;
        }

        private RetCodes Deserialize(string filePath)
        {// parse retrieved xml 
            XmlReader reader;
            XmlReaderSettings readerSettings = new XmlReaderSettings();

            RetCodes retCode = RetCodes.Ok;

            status = XmlStatus.Loading;

            try
            {
                readerSettings.CloseInput = true;
                reader = XmlReader.Create(filePath + "\\" + fileName, readerSettings);

                // settings is replaced before parsing. If ser.Deserialize throws, Settings holds
                // fresh defaults instead of the earlier values. If XmlReader.Create throws first,
                // the earlier settings stay.
                settings = new XmlSMTPSettings_EMailSettings();
                settings = (XmlSMTPSettings_EMailSettings)ser.Deserialize(reader);
                reader.Close();

                // The file is opened a second time only to read its first node, the XML
                // declaration when present. Text containing utf-8 in any letter case sets UTF8,
                // any other declared encoding sets Encoding.Default, and a declaration without
                // encoding keeps the current value. A null XmlResolver stops external resources
                // being resolved during this read.
                XmlTextReader textReader = new XmlTextReader(filePath + "\\" + fileName);
                textReader.XmlResolver = null;
                textReader.Read();
                if (textReader.Value.ToLower().Contains("encoding="))
                {
                    if (textReader.Value.ToLower().Contains("utf-8"))
                    {
                        encoding = Encoding.UTF8;
                    }
                    else
                    {
                        encoding = Encoding.Default;
                    }
                }
                textReader.Close();
            }
            catch (System.Exception ex)
            {
                retCode = WriteException(ex);
            }
            finally
            {
                reader = null;
            }

            // Status moves from Loading to Loaded only on Ok. After a failure it stays Loading.
            if (retCode == RetCodes.Ok)
            {
                status = XmlStatus.Loaded;
            }
            return retCode;
        }

        /// <summary>
        /// Clears the Opened, Loaded and Edited flags and drops the serializer, which the next Open
        /// builds again. Settings is kept and stays readable.
        /// </summary>
        public RetCodes Close()
        {// Close the XML file, free memory
            // retCode is never changed, so Close always ends in Closed and returns the RetCodes
            // value numbered 0.
            int retCode = 0;

            status = XmlStatus.Closing;

            // release
            ser = null;

            if (retCode == 0)
            {
                status = XmlStatus.Closed;
                statusOpened = false;
                statusLoaded = false;
                statusEdited = false;
            }
            return (RetCodes)retCode;
        }

        /// <summary>
        /// Ready is reached only after a successful Load and only from Loaded, CheckedLogic or
        /// Ready. From any other status, such as CheckingSchema after a failed schema check, this
        /// returns Fail and leaves Status unchanged.
        /// </summary>
        public RetCodes SetReady()
        {// Set status to "Ready"
            RetCodes retCode = RetCodes.Fail;

            if (statusLoaded)
            {
                switch (status)
                {
                    case XmlStatus.Loaded:
                    case XmlStatus.CheckedLogic:
                    case XmlStatus.Ready:
                        retCode = RetCodes.Ok;
                        status = XmlStatus.Ready;
                        break;
                    default:
                        break;
                }
            }

            return retCode;
        }

        /// <summary>
        /// The flag can be set or cleared only after a successful Load. Otherwise Fail is returned
        /// and the flag keeps its value. An unforced Save writes only while this flag is true.
        /// </summary>
        public RetCodes SetEdited(bool pStateToSet)
        {// Set the "Edited" flag
            RetCodes retCode = RetCodes.Fail;

            if (statusLoaded)
            {
                statusEdited = pStateToSet;
                retCode = RetCodes.Ok;
            }

            return retCode;
        }

        public bool IsEdited
        {
            get
            {
                return statusEdited;
            }
        }
        #endregion
    }
}
