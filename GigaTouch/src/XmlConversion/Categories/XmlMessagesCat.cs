/*
 * Keeps one XML message list in memory and moves it between that object model and a file on disk
 * through a single XmlSerializer built for XmlCategories_Messages. A caller is expected to go
 * through Open, which checks the folder and file name, then Load, which deserializes and records
 * the file's declared encoding. After SetEdited(true), Save sorts and writes the list. Close
 * resets the flags so the sequence can start again. The status field follows each phase and the
 * three booleans gate which calls are allowed, so calling Load before Open or Save before Load
 * returns Closed instead of touching the file. The syntax and schema checks hand the same file
 * name to external checker objects. A small Pictures subclass at the end only forwards its
 * constructor arguments to the base initializer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace GigaTouch.XmlConversion.Categories
{
    public class XmlMessagesCat
    {
        #region *** DEF messages ***

        /// <summary>
        /// Bare file name, without folder, joined to the folder argument of Open, Save and Load
        /// with a backslash; Open overwrites it, so the constructor value only matters when Save or
        /// Load run without a prior Open.
        /// </summary>
        string fileName = "";

        /// <summary>
        /// Backing list that every message query, sort and serialize call works on; the
        /// constructors and a successful Deserialize give it a value.
        /// </summary>
        private XmlCategories_Messages messages = null;
        /// <summary>
        /// The getter hands out the held list itself, while the setter stores a new
        /// XmlCategories_Messages built from the given value rather than the value passed in.
        /// </summary>
        public XmlCategories_Messages Messages { get => messages; set => messages = new XmlCategories_Messages(value); }
        
        #endregion

        #region    *** DECLARATIVE PART ***

        #region * serializer *

        /// <summary>
        /// Shared by Serialize and Deserialize; Close sets it to null and Open recreates it when
        /// null.
        /// </summary>
        private XmlSerializer ser;

        #endregion

        #region * status *
        
        /// <summary>
        /// Names the current phase. Each operation sets an in-progress value first and moves to the
        /// finished value only on Ok, so after a failure the status stays at the in-progress value,
        /// for example Loading.
        /// </summary>
        GigaTouchGlobal.XmlStatus status = GigaTouchGlobal.XmlStatus.Closed;

        public GigaTouchGlobal.XmlStatus Status { get { return status; } }

        /// <summary>
        /// Set only by a successful Open and cleared by Close; Load refuses to run while it is
        /// false.
        /// </summary>
        bool statusOpened = false;
        /// <summary>
        /// Set only by a successful Load; Save, SetReady and SetEdited all require it, although
        /// Save can bypass it with forceIfNotEdited.
        /// </summary>
        bool statusLoaded = false;
        
        #endregion

        #region * encoding *

        /// <summary>
        /// Changed only when Load finds an encoding attribute in the XML declaration: UTF-8 if the
        /// attribute mentions utf-8, Encoding.Default for any other value.
        /// </summary>
        Encoding encoding = Encoding.Default;

        public Encoding Encoding { get => encoding;  }
        
        #endregion

        #region *** MinId ***

        public int MinId
        {
            get
            {
                // Reports the default lower bound 15000 while no list exists; Load also installs
                // this value when it finds the 65535 pair.
                return (messages == null) ? 15000 : messages.MinId;
            }

            set
            {
                // Writes through to the list; the value is dropped silently when the list is null.
                if (messages != null) messages.MinId = value;
            }
        }

        #endregion

        #region *** MaxId ***

        public int MaxId
        {
            get 
            {
                // Default upper bound paired with 15000 above, giving the range 15000 to 19999.
                return (messages == null) ? 19999 : messages.MaxId;
            }

            set
            {
                if (messages != null) messages.MaxId = value;
            }
        }

        #endregion

        #region *** MessageFile ***

        GigaTouchGlobal.MessagesFiles messageFile = GigaTouchGlobal.MessagesFiles.Categories;

        #endregion

        #region *** IsEdited ***

        /// <summary>
        /// Dirty flag. Only SetEdited sets it; a successful Save or any Close clears it.
        /// </summary>
        bool statusEdited = false;
        public bool IsEdited { get { return statusEdited; } }
        
        #endregion

        #endregion
        #region    *** CONSTRUCTORS ***
        #region   *** XmlMessagesCat() ***
        /// <summary>
        /// Uses the default file name MessagesCat.xml and starts from an empty list.
        /// </summary>
        public XmlMessagesCat()
        {
            Init_XmlMessagesCat("MessagesCat.xml", null);
        }

        #endregion

        #region   *** XmlMessagesCat(string pFileName) ***
        
        public XmlMessagesCat(string pFileName)
        {
            Init_XmlMessagesCat(pFileName, null);
        }

        #endregion

        #region   *** XmlMessagesCat(XmlCategories_Messages pMessages) ***

        /// <summary>
        /// Uses the given list as the starting content, or an empty one when null, under the
        /// default file name.
        /// </summary>
        public XmlMessagesCat(XmlCategories_Messages pMessages)
        {
            Init_XmlMessagesCat("MessagesCat.xml", pMessages);
        }
        #endregion
        #region  *** Init_XmlMessagesCat(string pFileName, XmlCategories_Messages pMessages) ***

        /// <summary>
        /// Shared by the constructors. A failure to build the serializer is only logged, so the
        /// object still ends in Created with ser possibly null.
        /// </summary>
        private void Init_XmlMessagesCat(string pFileName, XmlCategories_Messages pMessages)
        {
            status = GigaTouchGlobal.XmlStatus.Creating;

            fileName = pFileName;

            if (pMessages != null)
                messages = pMessages;
            else
                messages = new XmlCategories_Messages();

            try
            {
                ser = new XmlSerializer(typeof(XmlCategories_Messages));
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            status = GigaTouchGlobal.XmlStatus.Created;
        }
        #endregion
        #region   *** XmlMessagesCat(XmlMessagesCat pCopy) ***
        /// <summary>
        /// Takes the list reference returned by the other object's Messages getter and its file
        /// name; the open, loaded and edited flags are not carried over. A null source falls back
        /// to the defaults of the parameterless constructor.
        /// </summary>
        public XmlMessagesCat(XmlMessagesCat pCopy)
        {
            status = GigaTouchGlobal.XmlStatus.Creating;

            if (pCopy != null)
            {
                if (pCopy.Messages != null)
                    messages = pCopy.Messages;
                else
                    messages = new XmlCategories_Messages();

                fileName = pCopy.fileName;
                ser = new XmlSerializer(typeof(XmlCategories_Messages));

                status = GigaTouchGlobal.XmlStatus.Created;
            }
            else
                Init_XmlMessagesCat("MessagesCat.xml", null);

        }
        #endregion
        #endregion
        #region    *** PUBLIC METHODS ***
        #region   *** ToString() ***

        public override string ToString()
        {
            return ToString(0);
        }

        /// <summary>
        /// Each level adds one to the indent passed to the list, so ToString() prints the list at
        /// level 1. The result is an empty string when there is no list.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string strRet = "";

            if (messages != null)
                strRet = strRet + messages.ToString(tabLevel + 1);

            return strRet;
        }
        #endregion
        #region   *** IsValidSyntax() ***
        /// <summary>
        /// The checker receives the file name without extension and the given folder. Its result
        /// code is mapped one to one onto the program-wide codes, and its messages are returned
        /// through errorMessages.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidSyntax(string filePath, SyntaxChecker xmlChecker, out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            SyntaxChecker.SyntaxRetCodes xmlSynCode = SyntaxChecker.SyntaxRetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.CheckingSyntax;
            errorMessages = new List<string>();

            // These two assignments must come before CheckXmlSyntax, which takes no file arguments
            // of its own.
            xmlChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
            xmlChecker.XmlPath = filePath;
            xmlSynCode = xmlChecker.CheckXmlSyntax(out errorMessages);
            switch (xmlSynCode)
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
            }

            // Only a clean check advances the status; otherwise it stays at CheckingSyntax.
            if (retCode == GigaTouchGlobal.RetCodes.Ok) status = GigaTouchGlobal.XmlStatus.CheckedSyntax;
            return retCode;
        }
        #endregion
        #region   *** IsValidSchema() ***
        /// <summary>
        /// Works like IsValidSyntax but validates against a schema. The schema is looked up by the
        /// same extension-less name in the XSD folder under the resource files path, and a missing
        /// schema maps to its own SchemaFileNotFound code.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidSchema(string filePath, SchemaChecker xsdChecker, out List<string> errorMessages)
        {
            SchemaChecker.SchemaRetCodes xmlSchCode = SchemaChecker.SchemaRetCodes.Ok;
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.CheckingSchema;
            errorMessages = new List<string>();
            xsdChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
            xsdChecker.XmlPath = filePath;

            xmlSchCode = xsdChecker.CheckXmlOnSchema(SystemUtil.GetFileName_noExt(fileName), GigaTouch.GTGlobal.PathManager.ResourceFilesPath + SystemUtil.CharBackSlash + GigaTouchGlobal.XsdSchemasFolderName, out errorMessages);
            switch (xmlSchCode)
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
            }

            if (retCode == GigaTouchGlobal.RetCodes.Ok) status = GigaTouchGlobal.XmlStatus.CheckedSchema;
            return retCode;
        }

        #endregion
        #region   *** IsValidLogic() ***
        /// <summary>
        /// Always succeeds with an empty message list and moves the status to Ready.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidLogic(out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.CheckingLogic;

            errorMessages = new List<string>();

            if (retCode == GigaTouchGlobal.RetCodes.Ok) status = GigaTouchGlobal.XmlStatus.Ready;
            return retCode;
        }
        #endregion
        
        #region   "Open/Save/Load/Close"

        #region   *** Open() ***

        /// <summary>
        /// Validates the location only; nothing is read here. Checks run in order: folder, invalid
        /// characters in the name, then file existence, and the first failure sets the code. For
        /// example, folder C:\Data and name Msg.xml are tested as the file C:\Data\Msg.xml.
        /// </summary>
        public GigaTouchGlobal.RetCodes Open(string filePath, string pFileName, out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            string invalidChars = "";

            status = GigaTouchGlobal.XmlStatus.Opening;

            fileName = pFileName;
            errorMessages = new List<string>();

            try
            {
                if (ser == null) ser = new XmlSerializer(typeof(XmlCategories_Messages));

                // The directory tested is the parent of filePath, not filePath itself; an empty
                // filePath skips the directory test altogether.
                if (Directory.Exists(Path.GetDirectoryName(filePath)) || (filePath == "")) // trick per testBed
                {
                    invalidChars = GigaTouch.GTGlobal.StringManager.InvalidCharsInName(fileName);
                    if (invalidChars != "")
                    {
                        errorMessages.Add("Apertura file con l'elenco dei messaggi: (" + filePath + SystemUtil.CharBackSlash + fileName + ") caratteri non accettabili individuati: " + invalidChars);
                        retCode = GigaTouchGlobal.RetCodes.FileNameInvalid;
                    }
                    else if (!File.Exists(filePath + SystemUtil.CharBackSlash + fileName)) // trick per testBed
                    {
                        retCode = GigaTouchGlobal.RetCodes.FileDoesNotExist;
                    }
                }
                else
                {
                    retCode = GigaTouchGlobal.RetCodes.PathDoesNotExist;
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Opened;
                statusOpened = true;
            }
            else
            {
                // On any failure the caller receives a problem line and a solution line built from
                // the code; super users also get the full path first.
                if (Program.SuperUser) errorMessages.Add(filePath + SystemUtil.CharBackSlash + fileName);
                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode));
            }

            return retCode;
        }
        #endregion
        #region *** Save() ***

        /// <summary>
        /// Worked cases: loaded and edited writes the file; loaded but unedited returns
        /// SaveUnnecessary; never loaded returns Closed. forceIfNotEdited passes both tests, so it
        /// writes even with no Load.
        /// </summary>
        public GigaTouchGlobal.RetCodes Save(string filePath, GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited = false)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            if (statusLoaded || forceIfNotEdited)
            {
                if (statusEdited || forceIfNotEdited)
                {
                    // The list is sorted before every write, so the saved file is always in sorted
                    // order; the Sort return code is not checked.
                    Sort();
                    retCode = Serialize(filePath, saveMode);
                }
                else
                    retCode = GigaTouchGlobal.RetCodes.SaveUnnecessary;
            }
            else
                retCode = GigaTouchGlobal.RetCodes.Closed;

            // The dirty flag is cleared only when the write succeeded, so a failed save can be
            // retried.
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                statusEdited = false;
            }

            return retCode;
        }

        #endregion

        #region *** Serialize(string filePath) ***

        /// <summary>
        /// Convenience overload that always overwrites an existing file.
        /// </summary>
        GigaTouchGlobal.RetCodes Serialize(string filePath)
        {
            return Serialize(filePath, GigaTouchGlobal.SaveMode.Overwrite);
        }

        #endregion
        #region *** Serialize(string filePath, GigaTouchGlobal.SaveMode saveMode)  ***

        /// <summary>
        /// Writes to a sibling file with a .tmp suffix and then passes it to SystemUtil.RenameFile
        /// under the final name, whose result becomes the return code. With a mode other than
        /// Overwrite, an existing target returns FileExists and nothing is written.
        /// </summary>
        GigaTouchGlobal.RetCodes Serialize(string filePath, GigaTouchGlobal.SaveMode saveMode)
        {
            GigaTouch.Editors.XmlRawTextWriter writer = null;
            XmlWriterSettings settings = new XmlWriterSettings();
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.Saving;
            try
            {
                //--- Old file: replaced once the new one is written (Overwrite)
                if (File.Exists(filePath + SystemUtil.CharBackSlash + fileName))
                    if (saveMode == GigaTouchGlobal.SaveMode.Overwrite)
                        retCode = GigaTouchGlobal.RetCodes.Ok;
                    else
                        retCode = GigaTouchGlobal.RetCodes.FileExists;
                //--- Write new file
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // The output is always UTF-8, tab-indented one level per depth, whatever the
                    // encoding field says.
                    writer = new GigaTouch.Editors.XmlRawTextWriter(filePath + SystemUtil.CharBackSlash + fileName + ".tmp", Encoding.UTF8);
                    writer.Formatting = Formatting.Indented;
                    writer.Indentation = 1;
                    writer.IndentChar = '\t';

                    ser.Serialize(writer, messages);
                    writer.Close();
                    retCode = SystemUtil.RenameFile(filePath, fileName, fileName + ".tmp", true);
                }
            }
            catch (Exception ex)
            {
                // Closes a writer left open by a failed serialize.
                if ((writer != null) && (writer.WriteState != WriteState.Closed))
                    writer.Close();

                retCode = GigaTouchGlobal.WriteException(ex);
            }
            finally
            {
                writer = null;
            }

            if (retCode == GigaTouchGlobal.RetCodes.Ok) status = GigaTouchGlobal.XmlStatus.Ready;
            return retCode;
        }
        #endregion

        #region *** Load() ***
        /// <summary>
        /// Requires a prior successful Open. After a successful read, a file whose stored range is
        /// 65535 for both bounds is given the default range 15000 to 19999, the same values MinId
        /// and MaxId report with no list.
        /// </summary>
        public GigaTouchGlobal.RetCodes Load(string filePath)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            if (statusOpened)
            {
                retCode = Deserialize(filePath);
            }
            else
            {
                retCode = GigaTouchGlobal.RetCodes.Closed;
            }

            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                statusLoaded = true;
                if ((MinId == 65535) && (MaxId == 65535))
                {
                    MinId = 15000;
                    MaxId = 19999;
                }
            }

            return retCode;
        }
        #endregion
        #region *** Deserialize(string filePath) ***
        /// <summary>
        /// Reads the file twice. The first pass deserializes the list; the second, lightweight pass
        /// reads only the first node, which is the XML declaration when present, to pick the
        /// encoding.
        /// </summary>
        private GigaTouchGlobal.RetCodes Deserialize(string filePath)
        {
            XmlReader reader = null;
            XmlTextReader xmlTextReader = null;
            XmlReaderSettings Settings = new XmlReaderSettings();
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.Loading;

            try
            {
                // Makes reader.Close also release the underlying file stream.
                Settings.CloseInput = true;
                reader = XmlReader.Create(filePath + SystemUtil.CharBackSlash + fileName, Settings);

                messages = new XmlCategories_Messages();
                messages = (XmlCategories_Messages)ser.Deserialize(reader);
                reader.Close();

                xmlTextReader = new XmlTextReader(filePath + SystemUtil.CharBackSlash + fileName);
                // Clearing the resolver keeps this reader from resolving external resources
                // referenced by the file.
                xmlTextReader.XmlResolver = null;
                xmlTextReader.Read();
                // If the first node has no encoding attribute, for example when the file has no
                // declaration, the encoding field keeps its previous value.
                if (xmlTextReader.Value.ToLower().Contains("encoding="))
                {
                    if (xmlTextReader.Value.ToLower().Contains("utf-8"))
                    {
                        encoding = Encoding.UTF8;
                    }
                    else
                    {
                        encoding = Encoding.Default;
                    }
                }
                xmlTextReader.Close();
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            finally
            {
                reader = null;
            }

            if (retCode == GigaTouchGlobal.RetCodes.Ok) status = GigaTouchGlobal.XmlStatus.Loaded;

            return retCode;
        }
        #endregion

        #region *** Close() ***
        /// <summary>
        /// Cannot fail: it clears all three flags, so a later Load or Save needs a new Open and
        /// Load first.
        /// </summary>
        public GigaTouchGlobal.RetCodes Close()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.Closing;

            // The serializer is dropped here; Open rebuilds it before a later Load or Save.
            ser = null;

            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Closed;
                statusOpened = false;
                statusLoaded = false;
                statusEdited = false;
            }

            return retCode;
        }
        #endregion
        
        #endregion

        #region *** SetReady() ***
        /// <summary>
        /// Succeeds only after a Load and when the status is Loaded, CheckedLogic or Ready; any
        /// other phase, such as CheckedSchema, returns Fail and leaves the status unchanged.
        /// </summary>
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

                    default:
                        break;
                }
            }
            return retCode;
        }
        #endregion

        #region *** SetEdited(bool pStateToSet) ***
        /// <summary>
        /// Refused with Fail before a Load, so edits made to a list that was never loaded cannot
        /// mark the object dirty.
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
        #endregion
        
        #region *** Sort() ***
        /// <summary>
        /// Exceptions from the list sort are logged and turned into a return code instead of
        /// propagating; an absent list counts as success.
        /// </summary>
        public GigaTouchGlobal.RetCodes Sort()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                if (messages != null)
                    messages.Sort();
                retCode = GigaTouchGlobal.RetCodes.Ok;

            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }
        #endregion
        /// <summary>
        /// Delegates to the list, so lookup rules and the result for an unknown id are those of
        /// XmlCategories_Messages.
        /// </summary>
        public XmlCommon_Message GetMessage(int pId)
        {
            return messages.GetMessage(pId);
        }
        /// <summary>
        /// Delegates to the list. It does not call SetEdited, so a caller must do that for Save to
        /// write the change.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetMessage(XmlCommon_Message pMessage)
        {
            return messages.SetMessage(pMessage);
        }
        #endregion
    }
    /// <summary>
    /// Serializes with root element Pictures. Constructors without a range pass -1 for both bounds,
    /// and a null copy source falls back to the same -1 bounds with no picture list.
    /// </summary>
    [XmlRoot("Pictures")]
    public class XmlCategories_Pictures : XmlCommon_Pictures
    {
        public XmlCategories_Pictures() : base()
        {
            Init_Common_Pictures(-1, -1, null);
        }
        public XmlCategories_Pictures(List<XmlCommon_Picture> pPictures) : base()
        {
            Init_Common_Pictures(-1, -1, pPictures);
        }
        public XmlCategories_Pictures(int pMinId, int pMaxId, List<XmlCommon_Picture> pPictures) : base()
        {
            Init_Common_Pictures(pMinId, pMaxId, pPictures);
        }

        public XmlCategories_Pictures(XmlCategories_Pictures pCopy) : base()
        {
            if (pCopy != null)
                Init_Common_Pictures(pCopy.MinId, pCopy.MaxId, pCopy.Pictures);
            else
                Init_Common_Pictures(-1, -1, null);
        }
    }
}
