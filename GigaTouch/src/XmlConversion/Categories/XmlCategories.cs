/*
 * Keeps one XmlCategories_Categories object in memory and moves it to and from an XML file with an
 * XmlSerializer, tracking progress in an XmlStatus value plus opened, loaded and edited flags. The
 * intended order is Open (checks the path and file name and sets the opened flag), then Load
 * (requires opened, deserializes, sets the loaded flag), then SetEdited or SetReady (both require
 * loaded), then Save, which sorts and writes through a temporary file. IsValidSyntax and
 * IsValidSchema hand the work to checker objects and translate their codes into RetCodes. Close
 * drops the serializer and clears all three flags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using static GigaTouch.GigaTouchGlobal;
using GigaTouch;
using GigaTouch.Editors;
using GigaTouch.GTGlobal;

namespace GigaTouch.XmlConversion.Categories
{
    /// <summary>
    /// Underlying class for XML conversions
    /// </summary>
    public class XmlCategories
    {
        /// <summary>
        /// The object that gets serialized; it is replaced on every Deserialize and shared by
        /// reference through the Categories property and the copy constructor.
        /// </summary>
        XmlCategories_Categories categories;
        /// <summary>
        /// Created in Init_XmlCategories or Open and set to null by Close; Open recreates it when
        /// it is null.
        /// </summary>
        XmlSerializer ser;
        /// <summary>
        /// statusOpened is set by a successful Open, statusLoaded by a successful Load, and
        /// statusEdited only through SetEdited; Close clears all three, and a successful Save
        /// clears statusEdited.
        /// </summary>
        bool statusOpened = false,
             statusLoaded = false,
             statusEdited = false;
        /// <summary>
        /// Bare file name, joined to a directory as directory + "\" + fileName in Open, Serialize
        /// and Deserialize; Open overwrites it.
        /// </summary>
        string fileName = "";
        /// <summary>
        /// Each operation first sets an in-progress value and sets its finished value only on
        /// success, so after a failure the status stays at the in-progress value, for example
        /// Saving.
        /// </summary>
        GigaTouchGlobal.XmlStatus status = GigaTouchGlobal.XmlStatus.Closed;
        /// <summary>
        /// Stays Encoding.Default until Deserialize finds an encoding declaration; Serialize writes
        /// UTF-8 whatever this holds.
        /// </summary>
        Encoding encoding = Encoding.Default;

        //----------------------------------------------------------------------------
        // Properties
        //----------------------------------------------------------------------------

        /// <summary>
        /// Categories member
        /// </summary>
        public XmlCategories_Categories Categories
        {
            // Hands out the live instance, so changes made through it are not reflected in
            // IsEdited; callers must call SetEdited themselves.
            get { return categories; }
            set { categories = value; }
        }

        /// <summary>
        /// XML status
        /// </summary>
        public XmlStatus Status
        {
            // Read-only; only the methods of this class change it.
            get { return status; }
        }

        /// <summary>
        /// Encoding 
        /// </summary>
        public Encoding Encoding
        {
            get { return encoding; }
        }

        /// <summary>
        /// Sets/gets Edited state
        /// </summary>
        public bool IsEdited
        {
            // True only after SetEdited(true) on a loaded file, until a successful Save or Close.
            get { return statusEdited; }
        }

        //----------------------------------------------------------------------------
        // Constructors
        //----------------------------------------------------------------------------

        /// <summary>
        /// Default Constructor 
        /// </summary>
        public XmlCategories()
        {
            // Default file name; the object ends in Created status with an empty collection and no
            // flags set.
            Init_XmlCategories(@"Categories.xml", null);
        }

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="pFileName">(in)file name</param>
        public XmlCategories(string pFileName)
        {
            // The name is stored unchecked; Open later validates its characters.
            Init_XmlCategories(pFileName, null);
        }

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="pCategories">(in)Categories</param>
        public XmlCategories(XmlCategories_Categories pCategories)
        {
            // Takes the given collection by reference rather than copying it.
            Init_XmlCategories(@"Categories.xml", pCategories);
        }

        /// <summary>
        /// Common function for constructors
        /// </summary>
        /// <param name="pFileName">(in)file name</param>
        /// <param name="pCategories">(in)Categories</param>
        private void Init_XmlCategories(string pFileName, XmlCategories_Categories pCategories)
        {
            // Creating is set first so status shows construction is in progress until the end.
            status = GigaTouchGlobal.XmlStatus.Creating;
            fileName = pFileName;
            // Substituting an empty instance for null means categories is not null after
            // construction.
            if (pCategories != null)
            {
                categories = pCategories;
            }
            else
            {
                categories = new XmlCategories_Categories();
            }

            // A failure to build the serializer is only logged; ser stays null and status still
            // ends as Created, and Open will try to build it again.
            try
            {
                ser = new XmlSerializer(typeof(XmlCategories_Categories));
            }
            catch (Exception e)
            {
                GigaTouchGlobal.WriteException(e);
            }
            status = GigaTouchGlobal.XmlStatus.Created;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public XmlCategories(XmlCategories pCopy)
        {
            // Shares the source's collection by reference, so both objects work on the same
            // categories.
            status = GigaTouchGlobal.XmlStatus.Creating;
            if (pCopy != null)
            {
                if (pCopy.Categories != null)
                {
                    categories = pCopy.Categories;
                }
                else
                {
                    categories = new XmlCategories_Categories();
                }
                fileName = pCopy.fileName;
                // The opened, loaded and edited flags are not copied, so the copy must be opened
                // again before Load or Save will accept it.
                ser = new XmlSerializer(typeof(XmlCategories_Categories));
                status = GigaTouchGlobal.XmlStatus.Created;
            }
            else
            {
                // A null source behaves like the default constructor.
                Init_XmlCategories(@"Categories.xml", null);
            }
        }
        //----------------------------------------------------------------------------
        // Methods
        //----------------------------------------------------------------------------

        /// <summary>
        /// Displays member info
        /// </summary>
        public override string ToString()
        {
            // Tab level 0 is passed, so categories.ToString receives 1.
            return ToString(0);
        }

        /// <summary>
        /// Displays member info
        /// </summary>
        public string ToString(int tabLevel)
        {
            // Returns an empty string when categories is null.
            string wReturn = "";
            if (categories != null)
            {
                wReturn += categories.ToString((tabLevel + 1));
            }
            return wReturn;
        }

        /// <summary>
        /// Checks whether file is valid xml syntax or not
        /// </summary>
        /// <param name="filePath">(in)file path</param>
        /// <param name="errorMessages">(out)string with a list of errors</param>
        /// <returns>GigaTouchGlobal.RetCodes containing info on file opening</returns>
        public RetCodes IsValidSyntax(string filePath, SyntaxChecker xmlChecker, out List<string> errorMessages)
        {
            // Status moves to CheckedSyntax only on Ok; on any other result it stays
            // CheckingSyntax.
            RetCodes retCode = RetCodes.Ok;
            SyntaxChecker.SyntaxRetCodes subRetCode = SyntaxChecker.SyntaxRetCodes.Ok;
            status = GigaTouchGlobal.XmlStatus.CheckingSyntax;
            errorMessages = new List<string>();
            // The checker is given a name derived from the stored fileName, not from filePath,
            // together with the directory.
            xmlChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
            xmlChecker.XmlPath = filePath;
            // The out list is replaced by the one the checker returns, so the empty list above is
            // only a default.
            subRetCode = xmlChecker.CheckXmlSyntax(out errorMessages);
            // A checker code not matched by this switch leaves retCode at Ok.
            switch (subRetCode)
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
            }

            if (retCode == RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.CheckedSyntax;
            }
            return retCode;
        }

        /// <summary>
        /// Checks whether file is valid schema or not
        /// </summary>
        /// <param name="filePath">(in)file path</param>
        /// <param name="errorMessages">(out)string with a list of errors</param>
        /// <returns>GigaTouchGlobal.RetCodes containing info on file opening</returns>
        public RetCodes IsValidSchema(string filePath, SchemaChecker xsdChecker, out List<string> errorMessages)
        {
            // Works like IsValidSyntax but reports schema results, including a missing schema
            // file.
            SchemaChecker.SchemaRetCodes subRetCode = SchemaChecker.SchemaRetCodes.Ok;
            RetCodes retCode = RetCodes.Ok;
            status = GigaTouchGlobal.XmlStatus.CheckingSchema;
            errorMessages = new List<string>();
            xsdChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
            xsdChecker.XmlPath = filePath;
            // Schemas are looked up in PathManager.ResourceFilesPath + "\XsdSchemas", under the
            // same name derived from fileName.
            subRetCode = xsdChecker.CheckXmlOnSchema(SystemUtil.GetFileName_noExt(fileName), @PathManager.ResourceFilesPath + "\\" + @"XsdSchemas", out errorMessages);
            switch (subRetCode)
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
            }
            // Status becomes CheckedSchema only on Ok; otherwise it stays CheckingSchema.
            if (retCode == RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.CheckedSchema;
            }
            return retCode;
        }

        ///<summary>
        ///Checks whether file is valid logically or not
        ///</summary>
        /// <param name="errorMessages">(out)string with a list of errors</param>
        ///<returns>GigaTouchGlobal.RetCodes containing info on file opening</returns>
        public RetCodes IsValidLogic(out List<string> errorMessages)
        {
            // retCode is not changed between here and the test below, so this method returns Ok,
            // sets status to Ready and returns an empty list.
            RetCodes retCode = RetCodes.Ok;
            status = GigaTouchGlobal.XmlStatus.CheckingLogic;
            errorMessages = new List<string>();

            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Ready;
            }
            return retCode;
        }

        /// <summary>
        /// Opens the XML file
        /// </summary>
        /// <param name="filePath">(in)file path</param>
        /// <returns>GigaTouchGlobal.RetCodes containing info on file opening</returns>
        public RetCodes Open(string filePath, string pFileName, out List<string> errorMessages)
        {
            // Reads nothing from the file: it only checks the directory, the characters in the
            // name and whether the file exists, then records that the file is open.
            RetCodes retCode = RetCodes.Ok;
            string invalids = "";
            status = XmlStatus.Opening;
            fileName = pFileName;
            errorMessages = new List<string>();
            
            try
            {
                // Recreates the serializer after a Close or a failed construction.
                if (ser == null)
                {
                    ser = new XmlSerializer(typeof(XmlCategories_Categories));
                }
                // The test is on the parent of filePath, while the file is looked for inside
                // filePath itself; for filePath "X\Y" the directory "X" must exist and the file
                // must be "X\Y\" + fileName.
                if (Directory.Exists(Path.GetDirectoryName(filePath)) || filePath == "")
                {
                    // Any invalid characters found give FileNameInvalid, and the characters are
                    // listed in the message.
                    invalids = StringManager.InvalidCharsInName(fileName);
                    if (invalids != "")
                    {
                        errorMessages.Add("Apertura file con l'elenco dei messaggi: (" + filePath + @"\" + fileName + ") caratteri non accettabili individuati: " + invalids);
                        retCode = RetCodes.FileNameInvalid;
                    }
                    else
                    {
                        if (!File.Exists(filePath + @"\" + fileName))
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
            catch (Exception e)
            {
                // WriteException logs the exception and its returned code becomes this method's
                // result.
                retCode = GigaTouchGlobal.WriteException(e);
            }

            // Only success sets statusOpened; otherwise the list gets the full path when
            // Program.SuperUser is true, then a problem line and a solution line built from
            // retCode.
            if (retCode == RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Opened;
                statusOpened = true;
            }
            else
            {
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
        /// Saves the XML file
        /// </summary>
        /// <param name="filePath">(in)file path (no file name)</param>
        /// <param name="saveMode">(in)SaveMode.Overwrite or SaveMode.DontOverwrite</param>
        /// <param name="forceIfNotEdited">(in)true = save even if file not edited from last save or load</param>
        /// <returns>GigaTouchGlobal.RetCodes containing info on file opening</returns>
        public RetCodes Save(string filePath, SaveMode saveMode, bool forceIfNotEdited=false)
        {
            // Returns Closed unless the file was loaded or forceIfNotEdited is true, and
            // SaveUnnecessary if it was loaded but not edited; forceIfNotEdited true skips both
            // checks.
            RetCodes retCode = RetCodes.Ok;
            if (statusLoaded||forceIfNotEdited)
            {
                if (statusEdited || forceIfNotEdited)
                {
                    // Sorting before writing puts the saved file in the order categories.Sort
                    // produces; its return code is not checked.
                    Sort();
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
                // The edited flag is cleared only when the write succeeded, so a failed save can
                // be retried.
                statusEdited = false;
            }
            return retCode;
        }

        /// <summary>
        /// Serializes the content of the XmlCategories class
        /// </summary>
        /// <param name="filePath">(in)file path</param>
        /// <returns>GigaTouchGlobal.RetCodes containing info on file opening</returns>
        RetCodes Serialize(string filePath)
        {
            // Shortcut that always overwrites.
            return Serialize(filePath, SaveMode.Overwrite);
        }

        /// <summary>
        /// Serializes the content of the XmlCategories class (overwrite as optional parameter)
        /// </summary>
        /// <param name="filePath">(in)file path</param>
        /// <returns>GigaTouchGlobal.RetCodes containing info on file opening</returns>
        RetCodes Serialize(string filePath, SaveMode saveMode)
        {
            // Writes to fileName + ".tmp" first, then deletes any existing file and renames the
            // temporary file into its place.
            XmlRawTextWriter xmlWriter = null;
            XmlWriterSettings settings = new XmlWriterSettings();
            RetCodes retCode = RetCodes.Ok;
            status = GigaTouchGlobal.XmlStatus.Saving;
            try
            {
                //if overwrite or not necessary -> proceed, overwrite
                if (File.Exists(filePath + @"\" + fileName))
                {
                    if (saveMode == SaveMode.Overwrite)
                    {
                        // The existing file is replaced only after the new one has been written
                        // completely. If writing fails, the previous file is kept.
                        retCode = RetCodes.Ok;
                    }
                    else
                    {
                        // With SaveMode.DontOverwrite and an existing file nothing is written and
                        // FileExists is returned.
                        retCode = RetCodes.FileExists;
                    }
                }

                if (retCode == RetCodes.Ok)
                {
                    // UTF-8 with one tab per nesting level, whatever the Encoding property holds.
                    xmlWriter = new XmlRawTextWriter(filePath + @"\" + fileName + ".tmp", Encoding.UTF8);
                    xmlWriter.Formatting = Formatting.Indented;
                    xmlWriter.Indentation = 1;
                    xmlWriter.IndentChar = '\t';
                    ser.Serialize((System.Xml.XmlWriter)xmlWriter, categories);          
                    xmlWriter.Close();
                    // The old file is deleted only after the temporary file has been written and
                    // closed; if the delete fails, the rename is skipped and the .tmp file stays
                    // on disk.
                    if (File.Exists(filePath + @"\" + fileName))
                    {
                        retCode = SystemUtil.DeleteFile(filePath + @"\" + fileName);
                    }
                    if (retCode == RetCodes.Ok)
                    {
                        File.Move(filePath + @"\" + fileName + ".tmp", filePath + @"\" + fileName);
                    }
                }
            }
            catch (Exception e)
            {
                // Closes a writer that is still open before deleting the partial .tmp file; the
                // result of that delete is ignored.
                if ((xmlWriter != null)&&(xmlWriter.WriteState != WriteState.Closed))
                {
                    xmlWriter.Close();
                }
                SystemUtil.DeleteFile(filePath + @"\" + fileName + ".tmp");
                retCode = GigaTouchGlobal.WriteException(e);
            }
            finally
            {
                xmlWriter = null;
            }

            if (retCode == RetCodes.Ok)
            {
                // Status goes from Saving to Ready only on success.
                status = GigaTouchGlobal.XmlStatus.Ready;
            }

            return retCode;
        }

        /// <summary>
        /// Deserializes the content of the XML file
        /// </summary>
        /// <param name="filePath">(in)file path</param>
        /// <returns>GigaTouchGlobal.RetCodes containing info on file opening</returns>
        public RetCodes Load(string filePath)
        {
            // Open must have succeeded first, otherwise Closed is returned.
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
                // A failed reload does not clear statusLoaded if an earlier Load had set it.
                statusLoaded = true;
            }
            return retCode;
        }

        /// <summary>
        /// Deserializes the content of the XML file
        /// </summary>
        /// <param name="filePath">(in)file path</param>
        /// <returns>GigaTouchGlobal.RetCodes containing info on file opening</returns>
        RetCodes Deserialize(string filePath)
        {
            System.Xml.XmlReader xmlReader;
            XmlReaderSettings settings = new XmlReaderSettings();
            RetCodes retCode = RetCodes.Ok;
            status = GigaTouchGlobal.XmlStatus.Loading;
            try
            {
                // CloseInput makes xmlReader.Close also close the file that XmlReader.Create
                // opened.
                settings.CloseInput = true;
                xmlReader = XmlReader.Create(filePath + @"\" + fileName, settings);
                // If Deserialize throws, categories is left as this new empty object rather than
                // the previous content.
                categories = new XmlCategories_Categories();
                categories = (XmlCategories_Categories)ser.Deserialize(xmlReader);
                xmlReader.Close();
                // A second pass reads only the first node, the XML declaration if there is one, to
                // find the encoding; DTD resolution is turned off.
                XmlTextReader reader = new XmlTextReader(filePath + @"\" + fileName);
                reader.XmlResolver = null;
                reader.Read();
                // For a first node value of version="1.0" encoding="ISO-8859-1" the result is
                // Encoding.Default; without an encoding attribute the previous value is kept.
                if (reader.Value.ToLower().Contains("encoding="))
                {
                    if (reader.Value.ToLower().Contains("utf-8"))
                    {
                        encoding = Encoding.UTF8;
                    }
                    else
                    {
                        encoding = Encoding.Default;
                    }
                }
                reader.Close();
            }
            catch (Exception e)
            {
                retCode = GigaTouchGlobal.WriteException(e);
            }
            finally
            {
                xmlReader = null;
            }
            if (retCode == RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Loaded;
            }
            return retCode;
        }

        /// <summary>
        /// Close the XML file
        /// </summary>
        /// <returns>GigaTouchGlobal.RetCodes containing info on file opening</returns>
        public RetCodes Close()
        {
            // Keeps categories, so the last loaded data stays readable after closing.
            RetCodes retCode = RetCodes.Ok;
            status = GigaTouchGlobal.XmlStatus.Closing;

            // Open rebuilds the serializer, so a closed object can be opened again.
            ser = null;

            //if all went well
            if (retCode == RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Closed;
                statusOpened = false;
                statusLoaded = false;
                statusEdited = false;
            }
            return retCode;
        }


        /// <summary>
        /// Set status to XmlStatus.Ready if it was Loaded or Logic checked
        /// </summary>
        /// <returns>GigaTouchGlobal.RetCodes</returns>
        public RetCodes SetReady()
        {
            // Needs a loaded file and one of the listed statuses; otherwise it returns Fail and
            // leaves status unchanged, for example after IsValidSyntax has left CheckedSyntax.
            RetCodes retCode = RetCodes.Fail;
            if (statusLoaded)
            {
                switch (status)
                {
                    case GigaTouchGlobal.XmlStatus.Loaded:
                    case GigaTouchGlobal.XmlStatus.CheckedLogic:
                    case GigaTouchGlobal.XmlStatus.Ready:
                        retCode = RetCodes.Ok;
                        status = XmlStatus.Ready;
                        break;
                }
            }
            return retCode;
        }

        /// <summary>
        /// Sets/resets the Edited state
        /// </summary>
        /// <param name="pStateToSet">(in)bool state to set</param>
        /// <returns>GigaTouchGlobal.RetCodes</returns>
        public RetCodes SetEdited(bool pStateToSet)
        {
            // Before a successful Load it returns Fail and the flag is not changed.
            RetCodes retCode = RetCodes.Fail;
            if (statusLoaded)
            {
                statusEdited = pStateToSet;
                retCode = RetCodes.Ok;
            }

            return retCode;
        }

        /// <summary>
        /// Sorts the elements in alphabetical order
        /// </summary>
        /// <returns>GigaTouchGlobal.RetCodes containing info on function result</returns>
        public RetCodes Sort()
        {
            // Returns Fail when categories is null; an exception is logged and turned into the
            // returned code.
            RetCodes retCode = RetCodes.Fail;
            try
            {
                if (categories != null)
                {
                    retCode = categories.Sort();
                }
            }
            catch (Exception e)
            {
                retCode = GigaTouchGlobal.WriteException(e);
            }
            return retCode;
        }

        /// <summary>
        /// Returns the Category
        /// </summary>
        /// <param name="pId">(in)Category ID</param>
        /// <returns>XmlCommon_Category</returns>
        public XmlCommon_Category GetCategory(int pId)
        {
            // Returns the first category with a matching Id, or the default value when none
            // matches.
            return this.Categories.Categories.Find(category => category.Id == pId);
        }

        /// <summary>
        /// Returns the Category corrseponding to the parameter
        /// </summary>
        /// <param name="pCode">(in)Code GigaTouch</param>
        /// <returns>XmlCommon_Category</returns>
        public XmlCommon_Category GetCategory(string pCode)
        {
            // Matches CodeGT with ordinary string equality, so case and spaces must match exactly.
            return this.Categories.Categories.Find(category => category.CodeGT == pCode);
        }
    }
}
