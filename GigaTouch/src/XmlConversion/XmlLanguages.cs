/*
 * Loads, checks and saves a languages list kept as XML in one file, wrapping an
 * XmlLanguages_Languages object that XmlSerializer reads and writes. Callers go through Open,
 * which checks the folder and file name, then Load, which deserializes and records the file's
 * encoding. SetEdited marks changes, and Save sorts the list and writes it through a temporary
 * file. Three private flags keep this order: Load refuses to run before Open, and Save and
 * SetEdited refuse to run before Load unless Save is forced. A separate status value records the
 * last step begun or finished, and Open, load, save and the checks leave it at their in-progress
 * value when their work fails.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using GigaTouch.Editors;
using System.IO;
using System.Xml;
using System.Text;
using GigaTouch.GTGlobal;
using GigaTouch;

namespace GigaTouch.XmlConversion
{
    public class XmlLanguages
    {
        /// <summary>
        /// Last step begun or finished; SetReady reads it, and a failed step leaves it at values
        /// such as Opening, Loading or Saving.
        /// </summary>
        private GigaTouchGlobal.XmlStatus status = GigaTouchGlobal.XmlStatus.Closed;
        /// <summary>
        /// Name of the file inside the folder passed to each call, joined as folder + "\\" + name;
        /// set by Init_XmlLanguages and again by every Open.
        /// </summary>
        private string fileName = "";
        private XmlLanguages_Languages languages;
        /// <summary>
        /// Rebuilt by Open when null, since Close releases it and a failing construction is only
        /// logged.
        /// </summary>
        private System.Xml.Serialization.XmlSerializer ser;
        /// <summary>
        /// Stays Encoding.Default until Deserialize finds an encoding in the file's first node.
        /// </summary>
        private System.Text.Encoding encoding = System.Text.Encoding.Default;
        /// <summary>
        /// Set only by a successful Open; Load requires it.
        /// </summary>
        private bool statusOpened;
        /// <summary>
        /// Set only by a successful Load; Save, SetEdited and SetReady require it.
        /// </summary>
        private bool statusLoaded;
        /// <summary>
        /// Set through SetEdited and cleared by a successful Save; while it is false, an unforced
        /// Save returns SaveUnnecessary.
        /// </summary>
        private bool statusEdited;
        public XmlLanguages_Languages Languages { get { return languages; } set { languages = value; } }
        public GigaTouchGlobal.XmlStatus Status { get { return status; } }
        public Encoding Encoding { get { return encoding; } }
        public bool IsEdited  { get { return statusEdited; } }

        /*
         * COSTRUTTORI
         */
        public XmlLanguages()
        {
            // Without a name the file defaults to Languages.xml, as in the other constructors that
            // take none.
            Init_XmlLanguages("Languages.xml", null);
        }
        public XmlLanguages(string pFileName)
        {
            Init_XmlLanguages(pFileName, null);
        }
        public XmlLanguages(XmlLanguages_Languages pLanguages)
        {
            Init_XmlLanguages("Languages.xml", pLanguages);
        }
        /// <summary>
        /// Shared setup: a null list becomes an empty one, so Languages is not null right after
        /// construction.
        /// </summary>
        private void Init_XmlLanguages(string pFileName, XmlLanguages_Languages pLanguages)
        {
            status = GigaTouchGlobal.XmlStatus.Creating;
            fileName = pFileName;
            if (pLanguages != null)
            {
                languages = pLanguages;
            }
            else
            {
                languages = new XmlLanguages_Languages();
            }
            // A failing XmlSerializer constructor is only logged, leaving ser null until Open
            // builds it.
            try
            {
                ser = new XmlSerializer(typeof(XmlLanguages_Languages));
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
            status = GigaTouchGlobal.XmlStatus.Created;
        }
        /// <summary>
        /// Copies by reference: both instances then hold the same list object, so edits through one
        /// show in the other. A null source falls back to the default setup.
        /// </summary>
        public XmlLanguages(XmlLanguages pCopy)
        {
            status = GigaTouchGlobal.XmlStatus.Creating;
            if (pCopy != null)
            {
                if (pCopy.Languages != null)
                {
                    languages = pCopy.Languages;
                }
                else
                {
                    languages = new XmlLanguages_Languages();
                }
                try
                {
                    ser = new XmlSerializer(typeof(XmlLanguages_Languages));
                }
                catch (Exception ex)
                {
                    GigaTouchGlobal.WriteException(ex);
                }
                status = GigaTouchGlobal.XmlStatus.Created;
            }
            else
            {
                Init_XmlLanguages("Languages.xml", null);
            }
        }

        /*
         * ToString Overrides
         */
        public override string ToString()
        {
            return this.ToString(0);
        }

        /// <summary>
        /// Indents the list one level deeper than tabLevel; with no list the result is an empty
        /// string.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string s = "";
            if (languages != null)
            {
                s += languages.ToString(tabLevel + 1);
            }
            return s;
        }

        /*
         * COMANDI Di CONTROLLO
         */
        public GigaTouchGlobal.RetCodes IsValidSyntax(string filePath, SyntaxChecker xmlChecker, out List<string> errorMessages)
        {
            // Maps the checker's code onto RetCodes; status moves to CheckedSyntax only on Ok and
            // otherwise stays CheckingSyntax. The checker gets the name from GetFileName_noExt,
            // the folder as given, and fills errorMessages itself.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            GigaTouch.SyntaxChecker.SyntaxRetCodes check = GigaTouch.SyntaxChecker.SyntaxRetCodes.Ok;
            status = GigaTouchGlobal.XmlStatus.CheckingSyntax;
            errorMessages = new List<string>();
            xmlChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
            xmlChecker.XmlPath = filePath;
            check = xmlChecker.CheckXmlSyntax(out errorMessages);
            switch (check)
            {
                case GigaTouch.SyntaxChecker.SyntaxRetCodes.Ok:
                    retCode = GigaTouchGlobal.RetCodes.Ok;
                    break;
                case GigaTouch.SyntaxChecker.SyntaxRetCodes.Exception:
                    retCode = GigaTouchGlobal.RetCodes.Exception;
                    break;
                case GigaTouch.SyntaxChecker.SyntaxRetCodes.SyntaxCheckFailed:
                    retCode = GigaTouchGlobal.RetCodes.SyntaxCheckFailed;
                    break;
            }
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.CheckedSyntax;
            }
            return retCode;
        }

        public GigaTouchGlobal.RetCodes IsValidSchema(string filePath, SchemaChecker xsdChecker, out List<string> errorMessages)
        {
            // Works like IsValidSyntax but against an XSD looked up by the same GetFileName_noExt
            // name in the XsdSchemas folder under PathManager.ResourceFilesPath; a missing schema
            // comes back as SchemaFileNotFound.
            GigaTouch.SchemaChecker.SchemaRetCodes check = GigaTouch.SchemaChecker.SchemaRetCodes.Ok;
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            status = GigaTouchGlobal.XmlStatus.CheckingSchema;
            errorMessages = new List<string>();
            xsdChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
            xsdChecker.XmlPath = filePath;
            check = xsdChecker.CheckXmlOnSchema(SystemUtil.GetFileName_noExt(fileName), GigaTouch.GTGlobal.PathManager.ResourceFilesPath+"\\XsdSchemas", out errorMessages);
            switch (check)
            {
                case GigaTouch.SchemaChecker.SchemaRetCodes.Ok:
                    retCode = GigaTouchGlobal.RetCodes.Ok;
                    break;
                case GigaTouch.SchemaChecker.SchemaRetCodes.Exception:
                    retCode = GigaTouchGlobal.RetCodes.Exception;
                    break;
                case GigaTouch.SchemaChecker.SchemaRetCodes.SchemaCheckFailed:
                    retCode = GigaTouchGlobal.RetCodes.SchemaCheckFailed;
                    break;
                case GigaTouch.SchemaChecker.SchemaRetCodes.SchemaFileNotFound:
                    retCode = GigaTouchGlobal.RetCodes.SchemaFileNotFound;
                    break;
            }
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.CheckedSchema;
            }
            return retCode;
        }

        public GigaTouchGlobal.RetCodes IsValidLogic(out List<string> errorMessages)
        {
            // Sets status to Ready, a state SetReady accepts, and returns Ok with an empty message
            // list.
            int retCode = (int)GigaTouchGlobal.RetCodes.Ok;
            status = GigaTouchGlobal.XmlStatus.CheckingLogic;
            errorMessages = new List<string>();

            if (retCode == (int)GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Ready;
            }
            return (GigaTouchGlobal.RetCodes)retCode;
        }

        public GigaTouchGlobal.RetCodes Open(string filePath, string pFileName, out List<string> errorMessages)
        {
            // Checks that the file can be loaded without reading it. pFileName replaces fileName
            // before any check, so even a failed Open changes the name that later Load and Save
            // use.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            string check = "";
            status = GigaTouchGlobal.XmlStatus.Opening;
            fileName = pFileName;
            errorMessages = new List<string>();
            try
            {
                if (ser == null)
                {
                    ser = new XmlSerializer(typeof(XmlLanguages_Languages));
                }
                // Tests the parent of filePath, not filePath itself: for "C:\\data\\lang" it is
                // "C:\\data" that must exist.
                if (Directory.Exists(Path.GetDirectoryName(filePath)) || filePath == "")
                {
                    // A non-empty result lists the rejected characters and is quoted in the
                    // message.
                    check = GigaTouch.GTGlobal.StringManager.InvalidCharsInName(this.fileName);
                    if (check != "")
                    {
                        errorMessages.Add("Apertura file con l'elenco dei messaggi: (" + filePath + "\\" + this.fileName + ") caratteri non accettabili individuati: " + check);
                        retCode = GigaTouchGlobal.RetCodes.FileNameInvalid;
                    }
                    else if (!File.Exists(filePath + "\\" + this.fileName))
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

            // Only Ok marks the file opened; any other code appends the full path (for super users
            // only), then the problem and its suggested solution.
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Opened;
                statusOpened = true;
            }
            else
            {
                if (Program.SuperUser)
                {
                    errorMessages.Add(filePath + "\\" + this.fileName);
                }
                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode));
            }
            return retCode;
        }

        public GigaTouchGlobal.RetCodes Save(string filePath, GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited = false)
        {
            // forceIfNotEdited skips both gates, so the list is written even when not loaded or
            // not edited. Sorting comes before every write, so the file holds the sorted order,
            // and the edited flag clears only when the write returns Ok.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            if (statusLoaded || forceIfNotEdited)
            {
                if (statusEdited || forceIfNotEdited)
                {
                    Sort();
                    retCode = Serialize(filePath, saveMode);
                }
                else
                {
                    retCode = GigaTouchGlobal.RetCodes.SaveUnnecessary;
                }
            }
            else
            {
                retCode = GigaTouchGlobal.RetCodes.Closed;
            }
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                statusEdited = false;
            }
            return retCode;
        }

        private GigaTouchGlobal.RetCodes Serialize(string filePath)
        {
            // Overload that overwrites an existing file.
            return Serialize(filePath, GigaTouchGlobal.SaveMode.Overwrite);
        }

        /// <summary>
        /// In Overwrite mode an existing file is replaced once the new one is written whole. Any
        /// other mode returns FileExists and leaves the file untouched.
        /// </summary>
        private GigaTouchGlobal.RetCodes Serialize(string filePath, GigaTouchGlobal.SaveMode saveMode)
        {
            XmlRawTextWriter writerAdvX = null;
            XmlWriterSettings setting = new XmlWriterSettings();
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            // Stays Saving if anything below fails; only Ok moves it to Ready.
            status = GigaTouchGlobal.XmlStatus.Saving;
            try
            {
                if (File.Exists(filePath+"\\"+this.fileName))
                {
                    if (saveMode == GigaTouchGlobal.SaveMode.Overwrite)
                    {
                        retCode = GigaTouchGlobal.RetCodes.Ok;
                    }
                    else
                    {
                        retCode = GigaTouchGlobal.RetCodes.FileExists;
                    }
                }

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Writes to the name plus ".tmp" in UTF-8, one tab per nesting level, and only
                    // then hands the temporary file to SystemUtil.RenameFile.
                    writerAdvX = new XmlRawTextWriter(filePath + "\\" + this.fileName + ".tmp", Encoding.UTF8);
                    writerAdvX.Formatting = Formatting.Indented;
                    writerAdvX.Indentation = 1;
                    writerAdvX.IndentChar = '\t';
                    ser.Serialize(writerAdvX, Languages);
                    writerAdvX.Close();
                    retCode = SystemUtil.RenameFile(filePath, this.fileName, this.fileName + ".tmp", true);
                }
            }
            catch (Exception ex)
            {
                // Closes a writer still open after a failure before the exception is logged and
                // its code returned.
                if ((writerAdvX != null) && (writerAdvX.WriteState != WriteState.Closed))
                {
                    writerAdvX.Close();
                }
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            finally
            {
                writerAdvX = null;
            }
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Ready;
            }
            return retCode;
        }

        public GigaTouchGlobal.RetCodes Load(string filePath)
        {
            // Reads the file only after a successful Open, otherwise returns Closed; statusLoaded
            // is set only on Ok, which unlocks SetEdited, SetReady and unforced Save.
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
            }
            return retCode;
        }

        private GigaTouchGlobal.RetCodes Deserialize(string filePath)
        {
            XmlReader reader = null;
            XmlReaderSettings settings = new XmlReaderSettings();
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.Loading;
            try
            {
                // CloseInput makes reader.Close release the file the reader opened, before it is
                // opened again below.
                settings.CloseInput = true;
                reader = XmlReader.Create(filePath + "\\" + this.fileName, settings);
                // languages is replaced before deserializing, so if ser.Deserialize throws, the
                // earlier list is gone and an empty one remains.
                languages = new XmlLanguages_Languages();
                languages = (XmlLanguages_Languages)ser.Deserialize(reader);
                reader.Close();
                
                // Reopens the file to read its first node, the XML declaration when there is one:
                // version="1.0" encoding="UTF-8" gives UTF8, any other named encoding gives
                // Default, and a node without "encoding=" leaves the previous value.
                XmlTextReader elem = new XmlTextReader(filePath + "\\" + this.fileName);
                elem.Read();
                if (elem.Value.ToLower().Contains("encoding="))
                {
                    if (elem.Value.ToLower().Contains("utf-8"))
                    {
                        encoding = Encoding.UTF8;
                    }
                    else
                    {
                        encoding = Encoding.Default;
                    }
                }
                elem.Close();
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            finally
            {
                reader = null;
            }

            // Status moves to Loaded only on Ok; SetReady accepts this value.
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
	        {
            status = GigaTouchGlobal.XmlStatus.Loaded;
	        }
            return retCode;
        }

        /// <summary>
        /// Releases the serializer, which the next Open builds again, and clears all three flags.
        /// The Languages data itself is kept.
        /// </summary>
        public GigaTouchGlobal.RetCodes Close()
        {
            int retCode = (int)GigaTouchGlobal.RetCodes.Ok;
            status = GigaTouchGlobal.XmlStatus.Closing;
            ser = null;

            if (retCode == (int)GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Closed;
                statusOpened = false;
                statusLoaded = false;
                statusEdited = false;
            }
            return (GigaTouchGlobal.RetCodes)retCode;
        }

        public GigaTouchGlobal.RetCodes SetReady()
        {
            // Moves status to Ready only when loaded and status is Loaded, CheckedLogic or Ready;
            // every other state, and any state before Load, returns Fail and leaves status as it
            // is.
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
                        // niente da fare
                        break;
                }
            }
            return retCode;
        }

        public GigaTouchGlobal.RetCodes SetEdited(bool pStateToSet)
        {
            // Only a loaded file can be marked edited or unedited; before Load the flag is
            // unchanged and Fail is returned.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;
            if (statusLoaded)
            {
                statusEdited = pStateToSet;
                retCode = GigaTouchGlobal.RetCodes.Ok;
            }
            return retCode;
        }

        public GigaTouchGlobal.RetCodes Sort()
        {

            // Sorts the inner list in place through its own Sort; with no list Ok is returned
            // without sorting, and an exception thrown while sorting is logged and its code
            // returned.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;
            try
            {
                if ((this.languages != null) && (this.languages.Languages != null))
                {
                    this.languages.Languages.Sort();
                }
                retCode = GigaTouchGlobal.RetCodes.Ok;
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }
    }
}
