/*
 * Wraps one promotions message collection and the XML file that stores it, and tracks where that
 * file is in its lifecycle. A caller first calls Open to check the path and file name, then Load
 * to deserialize, then may edit through GetMessage/SetMessage and SetEdited, and finally calls
 * Save and Close. The Status value and three flags (opened, loaded, edited) are the shared state:
 * Load needs statusOpened, Save needs statusLoaded or a force flag, and SetReady/SetEdited act
 * only after a load. The syntax, schema and logic checks only move Status forward when they
 * succeed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Xml;

using static GigaTouch.GigaTouchGlobal;
using GigaTouch.Editors;
using GigaTouch.GTGlobal;
using GigaTouch.XmlConversion.Promotions;

namespace GigaTouch.XmlConversion.Promotions
{
    public class XmlMessagesProm
    {
        /// <summary>
        /// Set by the constructors, replaced by Deserialize, and the target of every message lookup
        /// and update.
        /// </summary>
        private XmlPromotions_Messages messages;

        public XmlPromotions_Messages Messages
        {
            get { return messages; }
            // The setter does not keep the caller's object; it builds a new XmlPromotions_Messages
            // from it, so later changes to the passed instance do not reach this class through
            // this path.
            set { messages = new XmlPromotions_Messages(value); }
        }

        /// <summary>
        /// Created by the constructor and again on demand in Serialize/Deserialize, because a
        /// failed construction or Close leaves it null.
        /// </summary>
        private XmlSerializer ser;

        private string fileName = "";
        private XmlStatus status = XmlStatus.Closed;
        public XmlStatus Status
        {
            get { return status; }
        }

        /// <summary>
        /// Set only by a successful Open, and cleared only by Close.
        /// </summary>
        private bool statusOpened;
        /// <summary>
        /// Set only by a successful Load. Save, SetReady and SetEdited refuse to act without it.
        /// </summary>
        private bool statusLoaded;
        /// <summary>
        /// Cleared by a successful Save or by Close, and otherwise changed only through SetEdited.
        /// </summary>
        private bool statusEdited;

        /// <summary>
        /// Stays Encoding.Default until Deserialize finds an encoding attribute in the XML
        /// declaration.
        /// </summary>
        private Encoding encoding = Encoding.Default;
        public Encoding Encoding
        {
            get { return encoding; }
        }

        /// <summary>
        /// Not read by any member here.
        /// </summary>
        MessagesFiles messageFile = MessagesFiles.Promotions;

        /// <summary>
        /// With no collection, the getter reports 20000 and the setter silently does nothing.
        /// </summary>
        public int MinId
        {
            get 
            { 
                if (messages != null)
                {
                    return messages.MinId;
                }
                else
                {
                    return 20000;
                }
            }
            set
            {
                if (messages != null)
                {
                    messages.MinId = value;
                }
            }
        }
        /// <summary>
        /// With no collection, the getter reports 24999 and the setter does nothing, which matches
        /// the range that Init and Load substitute.
        /// </summary>
        public int MaxId
        {
            get
            {
                if (messages != null)
                {
                    return messages.MaxId;
                }
                else
                {
                    return 24999;
                }
            }
            set
            {
                if (messages != null)
                {
                    messages.MaxId = value;
                }
            }
        }

        public bool IsEdited
        {
            get { return statusEdited; }
        }

        public XmlMessagesProm()
        {
            Init_XmlMessagesProm("MessagesProm.xml", null);
        }

        public XmlMessagesProm(string pFileName)
        {
            Init_XmlMessagesProm(pFileName, null);
        }

        public XmlMessagesProm(XmlPromotions_Messages pMessages)
        {
            Init_XmlMessagesProm("MessagesProm.xml", pMessages);
        }

        /// <summary>
        /// All three public constructors end up here, and so does the copy constructor when its
        /// argument is null. If the serializer cannot be built, the error is logged and
        /// construction still finishes as Created.
        /// </summary>
        private void Init_XmlMessagesProm(string pFileName, XmlPromotions_Messages pMessages)
        {
            status = XmlStatus.Creating;

            fileName = pFileName;

            if (pMessages != null)
            {
                messages = pMessages;
            }
            else
            {
                messages = new XmlPromotions_Messages();
            }

            // 65535 for both bounds is treated as "no range set". For example, a fresh collection
            // reporting 65535/65535 is given the promotions range 20000..24999.
            if (MinId == 65535 && MaxId == 65535)
            {
                MinId = 20000;
                MaxId = 24999;
            }

            try
            {
                ser = new XmlSerializer(typeof(XmlPromotions_Messages));
            }
            catch (Exception exception)
            {
                WriteException(exception);
            }

            status = XmlStatus.Created;
        }

        /// <summary>
        /// Shares the source's collection object, because pCopy.Messages returns the field itself.
        /// The file name is copied, but the open/loaded/edited flags and the serializer are not, so
        /// the copy must be opened and loaded again before Save or SetReady will act on it.
        /// </summary>
        public XmlMessagesProm(XmlMessagesProm pCopy)
        {
            status = XmlStatus.Creating;

            if (pCopy != null)
            {
                if (pCopy.Messages != null)
                {
                    messages = pCopy.Messages;
                }
                else
                {
                    messages = new XmlPromotions_Messages();
                }

                fileName = pCopy.fileName;

                status = XmlStatus.Created;
            }
            else
            {
                Init_XmlMessagesProm("MessagesProm.xml", null);
            }
        }

        public override string ToString()
        {
            return ToString(0);
        }

        /// <summary>
        /// tabLevel is passed to the collection one level deeper. Without a collection the result
        /// is an empty string.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string dumpInfo = "";

            if (messages != null)
            {
                dumpInfo = dumpInfo + messages.ToString(tabLevel + 1);
            }

            return dumpInfo;
        }

        /// <summary>
        /// The checker is aimed at the current fileName without its extension, inside filePath. The
        /// errorMessages list created here is replaced by the checker's own list.
        /// </summary>
        public RetCodes IsValidSyntax(string filePath, SyntaxChecker xmlChecker, out List<string> errorMessages)
        {
            RetCodes retValue = RetCodes.Ok;
            SyntaxChecker.SyntaxRetCodes syntaxCheck = SyntaxChecker.SyntaxRetCodes.Ok;

            status = XmlStatus.CheckingSyntax;

            errorMessages = new List<string>();

            xmlChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
            xmlChecker.XmlPath = filePath;

            syntaxCheck = xmlChecker.CheckXmlSyntax(out errorMessages);

            // A code with no case here leaves retValue at Ok. On any failure Status stays
            // CheckingSyntax.
            switch (syntaxCheck)
            {
                case SyntaxChecker.SyntaxRetCodes.Ok:
                    retValue = RetCodes.Ok;
                    break;
                case SyntaxChecker.SyntaxRetCodes.Exception:
                    retValue = RetCodes.Exception;
                    break;
                case SyntaxChecker.SyntaxRetCodes.SyntaxCheckFailed:
                    retValue = RetCodes.SyntaxCheckFailed;
                    break;
            }

            if (retValue == RetCodes.Ok)
            {
                status = XmlStatus.CheckedSyntax;
            }

            return retValue;
        }

        
        public RetCodes IsValidSchema(string filePath, SchemaChecker xsdChecker, out List<string> errorMessages)
        {
            SchemaChecker.SchemaRetCodes schemaCheck = SchemaChecker.SchemaRetCodes.Ok;
            RetCodes retValue = RetCodes.Ok;

            status = XmlStatus.CheckingSchema;

            errorMessages = new List<string>();

            xsdChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
            xsdChecker.XmlPath = filePath;

            // The schema is looked up by the same extension-less file name under
            // ResourceFilesPath\XsdSchemas.
            schemaCheck = xsdChecker.CheckXmlOnSchema(SystemUtil.GetFileName_noExt(fileName), PathManager.ResourceFilesPath + "\\XsdSchemas", out errorMessages);

            switch (schemaCheck)
            {
                case SchemaChecker.SchemaRetCodes.Ok:
                    retValue = RetCodes.Ok;
                    break;
                case SchemaChecker.SchemaRetCodes.Exception:
                    retValue = RetCodes.Exception;
                    break;
                case SchemaChecker.SchemaRetCodes.SchemaCheckFailed:
                    retValue = RetCodes.SchemaCheckFailed;
                    break;
                case SchemaChecker.SchemaRetCodes.SchemaFileNotFound:
                    retValue = RetCodes.SchemaFileNotFound;
                    break;
            }

            if (retValue == RetCodes.Ok)
            {
                status = XmlStatus.CheckedSchema;
            }

            return retValue;
        }

        /// <summary>
        /// No checks are run. retValue stays Ok, errorMessages stays empty, and Status jumps
        /// straight to Ready without passing through CheckedLogic.
        /// </summary>
        public RetCodes IsValidLogic(out List<string> errorMessages)
        {
            RetCodes retValue = RetCodes.Ok;

            status = XmlStatus.CheckingLogic;

            errorMessages = new List<string>();

            if (retValue == RetCodes.Ok)
            {
                status = XmlStatus.Ready;
            }

            return retValue;
        }

        /// <summary>
        /// pFileName becomes the current fileName even if the checks fail, so later Load/Save calls
        /// target it.
        /// </summary>
        public RetCodes Open(string filePath, string pFileName, out List<string> errorMessages)
        {
            RetCodes retValue = RetCodes.Ok;
            string invalidChars = "";

            status = XmlStatus.Opening;

            fileName = pFileName;

            errorMessages = new List<string>();

            try
            {
                // Only the parent directory of filePath is tested here, while the file test below
                // uses filePath\fileName.
                if (Directory.Exists(Path.GetDirectoryName(filePath)) || filePath == "")
                {
                    invalidChars = StringManager.InvalidCharsInName(fileName);

                    // A name with bad characters is rejected before any file-system lookup is done
                    // for it.
                    if (invalidChars != "")
                    {
                        errorMessages.Add("Apertura file con l'elenco dei messaggi: (" + filePath + "\\" + fileName + ") caratteri non accettabili individuati: " + invalidChars);

                        retValue = RetCodes.FileNameInvalid;
                    }
                    else
                    {
                        if (!File.Exists(filePath + "\\" + fileName))
                        {
                            retValue = RetCodes.FileDoesNotExist;
                        }
                    }
                }
                else
                {
                    retValue = RetCodes.PathDoesNotExist;
                }
            }
            catch (System.Exception exception)
            {
                retValue = WriteException(exception);
            }

            // Only success sets statusOpened. On failure a Problem line and a Solution line are
            // added, and super users also get the full path first.
            if (retValue == RetCodes.Ok)
            {
                status = XmlStatus.Opened;
                statusOpened = true;
            }
            else
            {
                if (Program.SuperUser) errorMessages.Add(filePath + "\\" + fileName);
                errorMessages.Add(DefaultString_Problem + ": " + RetCodesToString(retValue));
                errorMessages.Add(DefaultString_Solution + ": " + RetCodesToSolution(retValue));
            }

            return retValue;
        }

        public RetCodes Save(string filePath, SaveMode saveMode, bool forceIfNotEdited = false)
        {
            RetCodes retValue = RetCodes.Ok;

            // Example: loaded but not edited, with force off, returns SaveUnnecessary. Not loaded
            // and force off returns Closed. Forcing skips both checks and always writes.
            if (statusLoaded || forceIfNotEdited)
            {
                if (statusEdited || forceIfNotEdited)
                {
                    // Sorting before serializing makes the stored order come from Sort, not from
                    // the order of edits.
                    Sort();
                    retValue = Serialize(filePath, saveMode);
                }
                else
                {
                    retValue = RetCodes.SaveUnnecessary;
                }
            }
            else
            {
                retValue = RetCodes.Closed;
            }

            // Only a successful write clears the edited flag, so a failed save can be retried.
            if (retValue == RetCodes.Ok)
            {
                statusEdited = false;
            }

            return retValue;
        }

        private RetCodes Serialize(string filePath)
        {
            return Serialize(filePath, SaveMode.Overwrite);
        }

        /// <summary>
        /// In Overwrite mode an existing file is replaced once the new one is written whole.
        /// Otherwise FileExists is returned and nothing is written.
        /// </summary>
        private RetCodes Serialize(string filePath, SaveMode saveMode)
        {
            XmlRawTextWriter writerRawText = null;
            XmlWriterSettings writerSettings = new XmlWriterSettings();
          
            RetCodes retValue = RetCodes.Ok;

            status = XmlStatus.Saving;

            try
            {
                if (ser == null) ser = new XmlSerializer(typeof(XmlPromotions_Messages));

                // With no file at the target, the mode is not considered and writing goes ahead.
                if (File.Exists(filePath + "\\" + fileName))
                {
                    if (saveMode == SaveMode.Overwrite)//se il file esiste e ha attivato OVERWRITE
                    {
                        retValue = RetCodes.Ok;
                    }
                    else
                    {
                        retValue = RetCodes.FileExists;
                    }
                }

                if (retValue == RetCodes.Ok)
                {
                    // Output goes to a sibling ".tmp" file in UTF-8, indented with one tab per
                    // level, and RenameFile then moves it to fileName.
                    writerRawText = new XmlRawTextWriter(filePath + "\\" + fileName + ".tmp", Encoding.UTF8);
                    writerRawText.Formatting = Formatting.Indented;
                    writerRawText.Indentation = 1;
                    writerRawText.IndentChar = '\t';

                    ser.Serialize(writerRawText, messages);
                    writerRawText.Close();
                    retValue = SystemUtil.RenameFile(filePath, fileName, fileName + ".tmp", true);
                }
            }
            catch (Exception exception)
            {
                // Closes a half-written temporary writer so its file handle is released before the
                // error is logged.
                if (writerRawText != null && writerRawText.WriteState != System.Xml.WriteState.Closed)
                {
                    writerRawText.Close();
                }

                retValue = WriteException(exception);
            }
            finally
            {
                writerRawText = null;
            }

            if (retValue == RetCodes.Ok)
            {
                status = XmlStatus.Ready;
            }
 
            return retValue;
        }

        public RetCodes Load(string filePath)
        {
            RetCodes retValue = RetCodes.Ok;

            // Returns Closed without reading if Open has not succeeded since construction or the
            // last Close.
            if (statusOpened)
            {
                retValue = Deserialize(filePath);
            }
            else
            {
                retValue = RetCodes.Closed;
            }

            if (retValue == RetCodes.Ok)
            {
                statusLoaded = true;

                // Applies the same default range as Init to a file whose stored bounds are both
                // 65535.
                if (MinId == 65535 && MaxId == 65535)
                {
                    MinId = 20000;
                    MaxId = 24999;
                }
            }

            return retValue;
        }

        private RetCodes Deserialize(string filePath)
        {
            XmlReader reader = null;
            XmlReaderSettings readerSettings = new XmlReaderSettings();

            RetCodes retValue = RetCodes.Ok;


            status = XmlStatus.Loading;

            try
            {
                readerSettings.CloseInput = true;

                if (ser == null) ser = new XmlSerializer(typeof(XmlPromotions_Messages));

                reader = XmlReader.Create(filePath + "\\" + fileName, readerSettings);

                // If Deserialize throws after this line, messages is left as this empty instance
                // rather than the content held before the call.
                messages = new XmlPromotions_Messages();

                messages = (XmlPromotions_Messages)ser.Deserialize(reader);
                reader.Close();

                // A second reader reads the first node, normally the XML declaration, to find the
                // declared encoding. Without an encoding attribute the previous value is kept.
                XmlTextReader readerTxt = new XmlTextReader(filePath + "\\" + fileName);

                readerTxt.Read();

                if (readerTxt.Value.ToLower().Contains("encoding="))
                {
                    // Any declared encoding other than UTF-8 is recorded as Encoding.Default.
                    if (readerTxt.Value.ToLower().Contains("utf-8"))
                    {
                        encoding = Encoding.UTF8;
                    }
                    else
                    {
                        encoding = Encoding.Default;
                    }
                }

                readerTxt.Close();
            }
            catch (Exception exception)
            {
                retValue = WriteException(exception);
            }
            finally
            {
                if (reader != null) reader.Close();
                reader = null;
            }

            if (retValue == RetCodes.Ok)
            {
                status = XmlStatus.Loaded;
            }
            
            return retValue;
        }

        /// <summary>
        /// The messages collection is kept. Only the serializer and the three flags are reset, so a
        /// new Open and Load are needed before saving again.
        /// </summary>
        public RetCodes Close()
        {
            RetCodes retValue = RetCodes.Ok;

            status = XmlStatus.Closing;

            ser = null;

            if (retValue == RetCodes.Ok)
            {
                status = XmlStatus.Closed;
                statusOpened = false;
                statusLoaded = false;
                statusEdited = false;
            }

            return retValue;
        }

        public RetCodes SetReady()
        {
            RetCodes retValue = RetCodes.Fail;

            if (statusLoaded)
            {
                // Ready is granted only from Loaded, CheckedLogic or Ready. Every other state
                // returns Fail and leaves Status unchanged.
                switch (status)
                {
                    case XmlStatus.Loaded:
                    case XmlStatus.CheckedLogic:
                    case XmlStatus.Ready:
                        retValue = RetCodes.Ok;
                        status = XmlStatus.Ready;
                        break;
                    case XmlStatus.Created:
                    case XmlStatus.CheckedName:
                    case XmlStatus.Unpacked:
                    case XmlStatus.CheckedVersion:
                    case XmlStatus.CheckedStructure:
                    case XmlStatus.Opened:
                    case XmlStatus.CheckedSyntax:
                    case XmlStatus.CheckedSchema:
                    case XmlStatus.Closed:
                    case XmlStatus.Packed:
                    case XmlStatus.Creating:
                    case XmlStatus.CheckingName:
                    case XmlStatus.Unpacking:
                    case XmlStatus.CheckingVersion:
                    case XmlStatus.CheckingStructure:
                    case XmlStatus.Opening:
                    case XmlStatus.CheckingSyntax:
                    case XmlStatus.CheckingSchema:
                    case XmlStatus.Loading:
                    case XmlStatus.CheckingLogic:
                    case XmlStatus.Closing:
                    case XmlStatus.Saving:
                    default:
                        break;
                }
            }

            return retValue;
        }

        /// <summary>
        /// Returns Fail and ignores the value until a Load has succeeded.
        /// </summary>
        public RetCodes SetEdited(bool pStateToSet)
        {
            RetCodes retValue = RetCodes.Fail;

            if (statusLoaded)
            {
                statusEdited = pStateToSet;
                retValue = RetCodes.Ok;
            }

            return retValue;
        }

        public RetCodes Sort()
        {
            RetCodes retValue = RetCodes.Fail;

            try
            {
                if (messages != null)
                {
                    messages.Sort();
                }
            }
            catch (System.Exception exception)
            {
                retValue = WriteException(exception);
            }

            return retValue;
        }

        /// <summary>
        /// Both accessors delegate to the collection and assume it is non-null, which every
        /// constructor ensures.
        /// </summary>
        public XmlCommon_Message GetMessage(int pId)
        {
            return messages.GetMessage(pId);
        }

        public RetCodes SetMessage(XmlCommon_Message pMessage)
        {
            return messages.SetMessage(pMessage);
        }
    }
}
