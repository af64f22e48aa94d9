/*
 * Wraps a DatabaseGTData instance with an open/close lifecycle and with lookups for pictures,
 * message texts and languages. Open creates the data object and runs open, syntax check, schema
 * check, load, ready and additional-info steps in that order; each step runs only if the previous
 * one returned Ok, and a cancel request is checked between steps. When a step fails, Open turns
 * its code into problem and solution lines for the caller. Close can save first, then deletes the
 * files queued for deletion, closes the data object and clears the temporary folder. Lookups take
 * a language id, use -1 to mean no language, and fall back to the current, default or
 * language-independent entry when the requested one is missing; most operations report failures
 * through a RetCodes value built by WriteException rather than by throwing.
 */
using System;
using System.Data;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Drawing;

using static GigaTouch.GigaTouchGlobal;

using GigaTouch;
using GigaTouch.XmlConversion;
using GigaTouch.Localization;



namespace GigaTouch.DatabaseGT
{
    /// <summary>
    /// Tracks the lifecycle in status: Open sets Opening and then Ready only on full success, and
    /// Close sets Closing and then Closed only on success, so a failed call leaves Opening or
    /// Closing in place.
    /// </summary>
    public class DatabaseGT
    {
        #region - Attributes

        /// <summary>
        /// Replaced by a new data object on every Open; most lookups check it for null and then
        /// return -1, null, an empty value or Ok instead of using it.
        /// </summary>
        private DatabaseGTData database;
        /// <summary>
        /// Read through Status and StatusString; changed only by Open and Close.
        /// </summary>
        private PackageStatus status;
        private LanguageValues languageValues;   //Language in values used for dropdownlist, combolist, ...
        /// <summary>
        /// Built on first read of LanguageTable and then reused; nothing in this class clears it,
        /// so later language changes are not reflected in the cached table.
        /// </summary>
        private DataTable languageTable;
        private List<String> errorMessages;
        /// <summary>
        /// Created lazily. Open fills it with the data object's unused files and
        /// AddFileToDeleteOnSave appends to it; Close deletes the entries from the front and
        /// removes each one once its file is gone.
        /// </summary>
        private List<string> filesToDeleteOnSave;

        #endregion

        #region - Properties

        /// <summary>
        /// Uses the enum name of the current status, for example "Ready" after a successful Open.
        /// </summary>
        public string StatusString
        {
            get { return status.ToString(); }
        }
        public PackageStatus Status
        {
            get { return status; }
        }
        /// <summary>
        /// Reads -1 when no data object exists, and writes are then ignored; SaveMessages can
        /// change this value as a side effect.
        /// </summary>
        public int DefaultLanguageId
        {
            get 
            {
                if (database == null)
                    return -1;
                return database.DefaultLanguageId; 
            }
            set 
            {
                if (database != null)
                    database.DefaultLanguageId = value; 
            }
        }
        /// <summary>
        /// Starts at -1, which the picture and text lookups treat as no language and skip. Open
        /// sets it to the default language id.
        /// </summary>
        public int CurrentLanguageId
        {
            get { return currentLanguageId; }
            set { currentLanguageId = value; }
        }
        int currentLanguageId = -1;
        /// <summary>
        /// Returns null both when nothing has been opened and when the data object has no language
        /// list, so callers only need one null check.
        /// </summary>
        public XmlCommon_Languages Languages
        {
            get
            {
                if (database != null && database.Languages != null)
                    return database.Languages;
                return null;
            }
        }
        /// <summary>
        /// Built on first read from the loaded languages and cached; it stays null while no
        /// languages exist, so every read retries the build until they do.
        /// </summary>
        internal LanguageValues LanguageValues
        {
            get
            {
                if (languageValues == null && Languages != null)
                    languageValues = XmlLanguagesToLanguageValues();
                return languageValues;
            }
        }
        /// <summary>
        /// Follows the same lazy rule as LanguageValues: it is built once when languages are
        /// available and reused afterwards.
        /// </summary>
        internal DataTable LanguageTable
        {
            get
            {
                if (languageTable == null && Languages != null)
                    languageTable = XmlLanguagesToLanguageTable();
                return languageTable;
            }
        }
        public DatabaseGTData Database
        {
            get { return database; }
            set { database = value; }
        }
        public List<string> ErrorMessages
        {
            get { return errorMessages; }
        }
        /// <summary>
        /// Forwards to the data object without a null check. Save clears the flag after a
        /// successful save, and Close(true) saves only while it is set.
        /// </summary>
        public bool Edited
        {
            get { return database.Edited; }
            set { database.Edited = value; }
        }
        /// <summary>
        /// The getter creates an empty list on first access, so callers can add entries before Open
        /// has run.
        /// </summary>
        public List<string> FilesToDeleteOnSave
        {
            get 
            {
                if (filesToDeleteOnSave == null)
                    filesToDeleteOnSave = new List<string>();
                return filesToDeleteOnSave; 
            }
            set { filesToDeleteOnSave = value; }
        }
        /// <summary>
        /// Reports Available when no data object exists, and otherwise asks the data object for its
        /// status.
        /// </summary>
        public DatabaseElementStatus DatabaseStatus
        {
            get
            {
                if (database == null)
                    return DatabaseElementStatus.Available;
                return database.GetDatabaseStatus();
            }
        }
        #endregion
        #region <---- Methods ---->
        #region - Constructor

        public DatabaseGT()
        {
        }
        #endregion
        #region - Method: Overriden method: ToString

        /// <summary>
        /// Returns an empty string when no data object exists, otherwise "database: " followed by
        /// the data object's own text.
        /// </summary>
        public override string ToString()
        {
            String result = "";

            if (database != null)
                result = "database: " + database.ToString();

            return result;
        }
        #endregion

        #region - Method: Open

        /// <summary>
        /// Every step stores its code in result, and each later step runs only while result is Ok,
        /// so the first failure or cancel decides the returned code. pErrorMessages receives a
        /// problem line and a solution line for the failing step, followed by that step's own
        /// messages. Exceptions are logged and converted by WriteException. Status becomes Ready
        /// only when every step returns Ok.
        /// </summary>
        public RetCodes Open(out List<string> pErrorMessages)
        {
            RetCodes result = RetCodes.Ok;
            List<String> errorMessages = new List<String>();
            pErrorMessages = new List<String>();

            try
            {
                // Set before any work starts, so a failure or cancel leaves the status at Opening.
                status = PackageStatus.Opening;

                // Creating the object before the first cancel check means that even a cancelled
                // open leaves database non-null for the language and status code further down.
                database = new DatabaseGTData();

                //Check if cancel is requested
                if (result == RetCodes.Ok && Program.CancelOperationRequested)
                    result = RetCodes.OperationCancelled;


                //Open Xml Database
                if (result == RetCodes.Ok)
                {
                    database = new DatabaseGTData();
                    // Open is the first of the data object's open steps; syntax, schema, load and
                    // additional-info checks follow only when it returns Ok.
                    result = database.Open(out errorMessages);
                    // A failure here stops every later step, so at most one problem and solution
                    // block is ever added to pErrorMessages in a single call.
                    if (result != RetCodes.Ok)
                    {
                        if (pErrorMessages.Count > 0)
                            pErrorMessages.Add(Environment.NewLine);
                        pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(result));
                        pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(result) + Environment.NewLine);

                        pErrorMessages.AddRange(errorMessages);
                        errorMessages = new List<string>();
                    }
                }
                //Check if cancel is requested
                if (result == RetCodes.Ok && Program.CancelOperationRequested)
                    result = RetCodes.OperationCancelled;

                //Check XmlLayouts syntax
                if (result == RetCodes.Ok)
                {
                    // Runs only after a successful open. Its own messages are appended after the
                    // problem and solution lines.
                    result = database.IsValidSyntax(out errorMessages);
                    if (result != RetCodes.Ok)
                    {
                        if (pErrorMessages.Count > 0)
                            pErrorMessages.Add(Environment.NewLine);
                        pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(result));
                        pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(result));
                        pErrorMessages.AddRange(errorMessages);
                        errorMessages = new List<string>();
                    }
                }
                //Check if cancel is requested
                if (result == RetCodes.Ok && Program.CancelOperationRequested)
                    result = RetCodes.OperationCancelled;

                //Check XmlLayouts schema
                if (result == RetCodes.Ok)
                {
                    // Checks the schema only after the syntax check has passed, so schema messages
                    // never mix with syntax messages.
                    result = database.IsValidSchema(out errorMessages);
                    if (result != RetCodes.Ok)
                    {
                        if (pErrorMessages.Count > 0)
                            pErrorMessages.Add(Environment.NewLine);
                        pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(result));
                        pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(result));
                        pErrorMessages.AddRange(errorMessages);
                        errorMessages = new List<string>();
                    }
                }
                //Check if cancel is requested
                if (result == RetCodes.Ok && Program.CancelOperationRequested)
                    result = RetCodes.OperationCancelled;


                //Load Packages Xml Layouts
                if (result == RetCodes.Ok)
                {
                    // Loads the package layouts only after both validation steps have returned Ok.
                    result = database.Load(out errorMessages);
                    if (result != RetCodes.Ok)
                    {
                        if (pErrorMessages.Count > 0)
                            pErrorMessages.Add(Environment.NewLine);
                        pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(result));
                        pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(result) + Environment.NewLine);
                        pErrorMessages.AddRange(errorMessages);
                        errorMessages = new List<string>();
                    }
                }
                //Check if cancel is requested
                if (result == RetCodes.Ok && Program.CancelOperationRequested)
                    result = RetCodes.OperationCancelled;
                
                // Repeats the cancel check just before SetReady, so a cancel that arrives after
                // loading still prevents the ready state.
                if (result == RetCodes.Ok)
                {
                    if (result == RetCodes.Ok && Program.CancelOperationRequested)  //cancel is requested
                        result = RetCodes.OperationCancelled;

                    if (result == RetCodes.Ok)
                        result = database.SetReady();
                    else if (result != RetCodes.OperationCancelled)
                        result = RetCodes.FailButTraced;
                }

                //Set current language
                if (database != null)
                    CurrentLanguageId = DefaultLanguageId;

                // Runs whatever result holds and marks exactly one language active, the one whose
                // id equals CurrentLanguageId, or none if no id matches; for example, with default
                // id 2 and languages 1, 2 and 3, only language 2 becomes active.
                foreach (XmlCommon_Language xmlLanguage in Languages.Languages)
                    xmlLanguage.Active = (CurrentLanguageId == xmlLanguage.Id); 

                //Check if cancel is requested
                if (result == RetCodes.Ok && Program.CancelOperationRequested)
                    result = RetCodes.OperationCancelled;

                //Check syntax of additional info
                if (result == RetCodes.Ok)
                {
                    // Loads the additional info for the data object's default machine type; it is
                    // reached only after SetReady returned Ok and no cancel was requested.
                    result = database.LoadAdditionalInfo(database.DefaultMachineType);
                    if (result != RetCodes.Ok)
                    {
                        if (pErrorMessages.Count > 0)
                            pErrorMessages.Add(Environment.NewLine);
                        pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(result));
                        pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(result));
                        pErrorMessages.AddRange(errorMessages);
                        errorMessages = new List<string>();
                    }
                }

                //Get unused databaseGT files
                //wait to save because file can be used
                if (result == RetCodes.Ok)
                {
                    if (filesToDeleteOnSave == null)
                        filesToDeleteOnSave = new List<string>();

                    // Files are only queued here. They are removed by Close after any save and
                    // before the data object closes, so a save can still read them.
                    filesToDeleteOnSave.AddRange(database.GetUnusedDatabaseFiles());
                }

                // Only a run in which every step, including the additional info and the
                // unused-file scan, returned Ok reaches Ready.
                if (result == RetCodes.Ok)
                    status = PackageStatus.Ready;
            }
            catch (Exception exp)
            {
                // Any exception from a step or from the language loop is logged and turned into
                // the returned code; the status then stays at Opening.
                result = GigaTouchGlobal.WriteException(exp);
            }

            return result;
        }
        #endregion
        #region - Method: Close

        /// <summary>
        /// Closes without saving, so pending edits are dropped.
        /// </summary>
        public RetCodes Close()
        {
            return Close(false);
        }
        /// <summary>
        /// Runs save, delete, close and temporary-folder cleanup in order, and each stage runs only
        /// while result is Ok. A failure stops the later stages and leaves the status at Closing.
        /// </summary>
        public RetCodes Close(bool pSaveIfNecessary)
        {
            RetCodes result = RetCodes.Ok;
            // The status moves to Closing before any work, so it stays there if a stage fails.
            status = PackageStatus.Closing;
            errorMessages = null;

            // Saves only when the caller asked for it and the data is marked edited; the save is
            // not forced.
            if (result == RetCodes.Ok && database != null && Edited && pSaveIfNecessary)
                result = database.Save(false);

            //Delete unused files: not done in database because save file can use desc in package
            if (result == RetCodes.Ok && filesToDeleteOnSave != null)
            {
                // The iterator subtracts one and then adds one, so the index stays at 0. Each pass
                // deletes the first entry and removes it; for three queued files the loop deletes
                // entries at index 0 three times and then exits because Count is 0.
                for (int indexOnSave = 0; indexOnSave < filesToDeleteOnSave.Count; indexOnSave -= 1, indexOnSave++)
                {
                    // If a deletion fails, the loop breaks before RemoveAt, so the failed file and
                    // every file after it stay queued for the next Close.
                    result = SystemUtil.DeleteFile(filesToDeleteOnSave[indexOnSave]);

                    if (result != RetCodes.Ok)
                        break;

                    filesToDeleteOnSave.RemoveAt(indexOnSave);
                }
            }

            // The data object closes only after the queued deletions have all succeeded.
            if (result == RetCodes.Ok && database != null)
                result = database.Close();

            // Clears the temporary database folder only after a successful close; the returned
            // code of this call is not checked.
            if (result == RetCodes.Ok)
                SystemUtil.DeleteFolder(GigaTouch.GTGlobal.PathManager.TemporaryDatabaseGTPath, true, true, true);

            // Closed is set only when every stage returned Ok.
            if (result == RetCodes.Ok)
                status = PackageStatus.Closed;

            return result;
        }
        #endregion

        #region - Method: Save

        /// <summary>
        /// Saves through the data object and clears Edited on success. With no data object it
        /// returns Ok and does nothing.
        /// </summary>
        public RetCodes Save(bool pForceIfNotEdited, out List<string> pErrorMessages)
        {
            RetCodes result = RetCodes.Ok;
            List<String> errorMessages = new List<String>();
            pErrorMessages = new List<String>();

            try
            {
                //Save Database
                if (result == RetCodes.Ok && database != null)
                    result = database.Save(pForceIfNotEdited);
                // On failure, pErrorMessages receives a problem line and a solution line built
                // from the returned code.
                if (result != RetCodes.Ok)
                {
                    if (pErrorMessages.Count > 0)
                        pErrorMessages.Add(Environment.NewLine);
                    pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(result));
                    pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(result) + Environment.NewLine);
                    pErrorMessages.AddRange(errorMessages);
                }

                // The flag is cleared only after a successful save, so a failed save leaves the
                // data marked as edited and Close(true) will try to save again.
                if (result == RetCodes.Ok && database != null)
                    database.Edited = false;
            }
            catch (Exception exp)
            {
                result = GigaTouchGlobal.WriteException(exp);
            }

            return result;
        }
        /// <summary>
        /// Reads the data object's Edited flag directly without a null check, the same as the
        /// Edited property.
        /// </summary>
        public bool CheckIfEdited()
        {
            return database.Edited;
        }
        #endregion

        #region - Method: FastCheck

        /// <summary>
        /// A static wrapper that needs no open instance. pResults starts as an empty list and is
        /// replaced by the check's results, and an exception is logged and turned into the returned
        /// code.
        /// </summary>
        public static RetCodes FastCheck(bool pErrorInMsg, out List<TestResult> pResults)
        {
            RetCodes result = RetCodes.Ok;
            List<TestResult> oResults = new List<TestResult>();
            pResults = new List<TestResult>();

            try
            {
                result = DatabaseGTData.FastCheck(pErrorInMsg, out oResults);
                pResults = oResults;
            }
            catch (Exception exp)
            {
                result = GigaTouchGlobal.WriteException(exp);
            }

            return result;
        }

        /// <summary>
        /// Works the same way as FastCheck but calls the full check of DatabaseGTData.
        /// </summary>
        public static RetCodes FullCheck(bool pErrorInMsg, out List<TestResult> pResults)
        {
            RetCodes result = RetCodes.Ok;
            List<TestResult> oResults = new List<TestResult>();
            pResults = new List<TestResult>();

            try
            {
                result = DatabaseGTData.FullCheck(pErrorInMsg, out oResults);
                pResults = oResults;
            }
            catch (Exception exp)
            {
                result = GigaTouchGlobal.WriteException(exp);
            }

            return result;
        }
        #endregion

        #region - Pictures

        #region -> GetPictureDefinition

        /// <summary>
        /// Returns the language-independent picture for the id, or null when no data object exists
        /// or the data object finds none.
        /// </summary>
        public XmlCommon_Picture GetPictureDefinition(int pId)
        {
            XmlCommon_Picture result = null;
            
            if (database != null)
                result = database.GetPictureDefinition(pId);

            return result;
        }
        #endregion
        #region -> GetLanguagePictureDefinition

        /// <summary>
        /// Uses the current language, which is -1 until Open has set it.
        /// </summary>
        public XmlCommon_LanguagePicture GetLanguagePictureDefinition(int pId)
        {
            return GetLanguagePictureDefinition(pId, currentLanguageId);
        }
        public XmlCommon_LanguagePicture GetLanguagePictureDefinition(int pId, int pLanguageId)
        {
            int usedLanguageId = -1;
            return GetLanguagePictureDefinition(pId, pLanguageId, out usedLanguageId);
        }
        /// <summary>
        /// pUsedLanguageId stays -1 when no data object exists; otherwise the data object sets it.
        /// </summary>
        public XmlCommon_LanguagePicture GetLanguagePictureDefinition(int pId, int pLanguageId, out int pUsedLanguageId)
        {
            XmlCommon_LanguagePicture result = null;
            pUsedLanguageId = -1;
            
            if (database != null)
                result = database.GetLanguagePictureDefinition(pId, pLanguageId, out pUsedLanguageId);

            return result;
        }
        #endregion
        #region -> GetPictureThumb

        public Image GetPictureThumb(int pId)
        {
            return GetPictureThumb(pId, currentLanguageId);
        }
        public Image GetPictureThumb(int pId, out int pUsedLanguageId)
        {
            return GetPictureThumb(pId, currentLanguageId, out pUsedLanguageId);
        }
        public Image GetPictureThumb(int pId, int pLanguageId)
        {
            int usedLanguageId = -1;
            return GetPictureThumb(pId, pLanguageId, out usedLanguageId);
        }
        /// <summary>
        /// Tries the language picture first and falls back to the language-independent picture.
        /// pUsedLanguageId is set only when the language picture supplies the thumb, so -1 means
        /// the fallback was used or nothing was found.
        /// </summary>
        public Image GetPictureThumb(int pId, int pLanguageId, out int pUsedLanguageId)
        {
            Image result = null;
            pUsedLanguageId = -1;

            // A language id of -1 skips the language-specific lookup entirely.
            if (pLanguageId != -1)
            {
                XmlCommon_LanguagePicture pic = GetLanguagePictureDefinition(pId, pLanguageId);
                if (pic != null)
                {
                    result = pic.Thumb;
                    pUsedLanguageId = pLanguageId;
                }
            }
            // The fallback also runs when a language picture exists but its Thumb is null.
            if (result == null)
            {
                XmlCommon_Picture pic = GetPictureDefinition(pId);
                if (pic != null)
                    result = pic.Thumb;
            }

            return result;
        }
        /// <summary>
        /// Passes the gray-scale flag and the size to the picture's GetThumb; a null picture gives
        /// a null image.
        /// </summary>
        public Image GetPictureThumb(XmlCommon_Picture pPic, bool pGrayScale, int pWidth, int pHeight)
        {
            Image result = null;
            if (pPic != null)
                result = pPic.GetThumb(pGrayScale, pWidth, pHeight);
            return result;
        }
        /// <summary>
        /// Skips the language-specific lookup and scales the language-independent picture only.
        /// </summary>
        public Image GetPictureThumb(int pId, bool pGrayScale, int pWidth, int pHeight)
        {
            Image result = null;
            XmlCommon_Picture pic = GetPictureDefinition(pId);
            if (pic != null)
                result = pic.GetThumb(pGrayScale, pWidth, pHeight);
            return result;
        }
        /// <summary>
        /// Returns the stored thumb as is, or null when the picture is null.
        /// </summary>
        public Image GetPictureThumb(XmlCommon_Picture pPic)
        {
            Image result = null;
            if (pPic != null)
                result = pPic.Thumb;
            return result;
        }
        #endregion
        #region -> GetPictureName

        public String GetPictureName(int pId)
        {
            return GetPictureName(pId, currentLanguageId);
        }
        /// <summary>
        /// null is the marker for not found, so a language picture whose name is null also falls
        /// back to the language-independent picture. The result stays null when neither picture
        /// exists.
        /// </summary>
        public String GetPictureName(int pId, int pLanguageId)
        {
            String name = null;

            if(pLanguageId != -1)
            {
                XmlCommon_LanguagePicture pic = GetLanguagePictureDefinition(pId, pLanguageId);
                if(pic != null)
                    name = pic.Name_ext;
            }
            if(name == null)
            {
                XmlCommon_Picture pic = GetPictureDefinition(pId);
                if (pic != null)
                    name = pic.Name_ext;
            }
            return name;
        }
        #endregion
        #region -> GetPicturePath

        public String GetPicturePath(int pId)
        {
            return GetPicturePath(pId, currentLanguageId);
        }
        /// <summary>
        /// The empty string is the marker here, so a language picture with an empty Path_Win falls
        /// back as well; the result is "" when neither picture exists.
        /// </summary>
        public String GetPicturePath(int pId, int pLanguageId)
        {
            String path = "";

            if (pLanguageId != -1)
            {
                XmlCommon_LanguagePicture pic = GetLanguagePictureDefinition(pId, pLanguageId);
                if (pic != null)
                    path = pic.Path_Win;
            }
            if (path == "")
            {
                XmlCommon_Picture pic = GetPictureDefinition(pId);
                if (pic != null)
                    path = pic.Path_Win;
            }
            return path;
        }
        #endregion
        #region -> GetPictureFullName

        public String GetPictureFullName(int pId)
        {
            return GetPictureFullName(pId, currentLanguageId);
        }
        public String GetPictureFullName(int pId, out int pUsedLanguageId)
        {
            return GetPictureFullName(pId, currentLanguageId, out pUsedLanguageId);
        }
        public String GetPictureFullName(int pId, int pLanguageId)
        {
            int usedLanguageId = -1;
            return GetPictureFullName(pId, pLanguageId, out usedLanguageId);
        }
        /// <summary>
        /// Follows the same rule as GetPicturePath, using FullFileName, and also reports which
        /// language supplied the name. When the fallback picture supplies it, pUsedLanguageId stays
        /// -1.
        /// </summary>
        public String GetPictureFullName(int pId, int pLanguageId, out int pUsedLanguageId)
        {
            String result = "";
            pUsedLanguageId = -1;

            if (pLanguageId != -1)
            {
                XmlCommon_LanguagePicture pic = GetLanguagePictureDefinition(pId, pLanguageId);
                if (pic != null)
                {
                    result = pic.FullFileName;
                    pUsedLanguageId = pLanguageId;
                }
            }
            // Also reached when a language picture exists but its FullFileName is empty.
            if (result == "")
            {
                XmlCommon_Picture pic = GetPictureDefinition(pId);
                if (pic != null)
                    result = pic.FullFileName;
            }

            return result;
        }
        #endregion
        #endregion

        #region - Messages

        #region -> GetMessages

        /// <summary>
        /// Get message's xml object by range
        /// </summary>
        /// <param name="pMinId">Minimum id of range</param>
        /// <param name="pMaxId">Maximum id of range</param>
        /// <param name="pMessages"></param>
        /// <returns>RetCodes</returns>
        public RetCodes GetMessages(int pMinId, int pMaxId, out XmlCommon_Messages pMessages)
        {
            // Both range ends are included, so 5 to 7 asks for ids 5, 6 and 7. When min is greater
            // than max no id is asked for, and the result is Ok with a null collection.
            RetCodes result = RetCodes.Ok;
            XmlCommon_Message message = null;
            pMessages = new XmlCommon_Messages();

            try
            {
                for (int id = pMinId; id <= pMaxId; id++)
                {
                    // The first id that does not return Ok stops the loop; the messages collected
                    // before it are kept and the failing code is returned.
                    result = GetMessage(id, out message);
                    if (result != RetCodes.Ok)
                        break;
                    pMessages.Messages.Add(message);
                }
            }
            catch (Exception exp)
            {
                result = GigaTouchGlobal.WriteException(exp);
            }
            // An empty collection is reported as null, including after a failure on the first id.
            if (pMessages.Messages.Count == 0)
                pMessages = null;

            return result;
        }

        /// <summary>
        /// Get message's xml object for defined ids
        /// </summary>
        /// <param name="pIds">List of Ids</param>
        /// <param name="pMessages"></param>
        /// <returns>RetCodes</returns>
        public RetCodes GetMessages(List<int> pIds, out XmlCommon_Messages pMessages)
        {
            RetCodes result = RetCodes.Ok;
            XmlCommon_Message message = null;
            pMessages = new XmlCommon_Messages();

            try
            {
                // A null id list gives Ok and a null collection.
                if (pIds != null)
                {
                    for (int index = 0; index < pIds.Count; index++)
                    {
                        result = GetMessage(pIds[index], out message);
                        if (result != RetCodes.Ok)
                            break;
                        pMessages.Messages.Add(message);
                    }
                }
            }
            catch (Exception exp)
            {
                result = GigaTouchGlobal.WriteException(exp);
            }

            if (pMessages.Messages.Count == 0)
                pMessages = null;

            return result;
        }

        /// <summary>
        /// Get all messages's xml object
        /// </summary>
        /// <param name="pMessages"></param>
        /// <returns>RetCodes</returns>
        public RetCodes GetMessages(out XmlCommon_Messages pMessages)
        {
            RetCodes result = RetCodes.Ok;
            List<XmlCommon_Message> messagesList = null;
            pMessages = null;
            try
            {
                // Copies the data object's message references into a new list, so adding to or
                // removing from the returned collection does not change the database list; the
                // message objects themselves are shared.
                messagesList = new List<XmlCommon_Message>();
                if (database != null && database.Messages != null)
                {
                    messagesList.AddRange(database.Messages.Messages);
                }

                // No data object, no message list or an empty list all give a null collection with
                // Ok.
                if (messagesList.Count == 0)
                    messagesList = null;

                if (messagesList != null)
                {
                    pMessages = new XmlCommon_Messages(messagesList);    
                }
            }
            catch (Exception exp)
            {
                result = GigaTouchGlobal.WriteException(exp);
            }
            return result;
        }
        #endregion
        #region -> GetMessage

        /// <summary>
        /// Collapses any code other than Ok into a null result.
        /// </summary>
        public XmlCommon_Message GetMessage(int pId)
        {
            XmlCommon_Message result = null;

            if (GetMessage(pId, out result) != RetCodes.Ok)
                result = null;

            return result;
        }
        /// <summary>
        /// Get message's xml object
        /// </summary>
        /// <param name="pId"></param>
        /// <param name="pMessage"></param>
        /// <returns>RetCodes</returns>
        public RetCodes GetMessage(int pId, out XmlCommon_Message pMessage)
        {
            RetCodes result = RetCodes.Ok;
            // Starts with an empty message object, so when there is no data object the caller gets
            // Ok and that empty message rather than null.
            pMessage = new XmlCommon_Message();

            try
            {
                if (database != null)
                    result = database.GetMessage(pId, out pMessage);
            }
            catch (Exception exp)
            {
                result = GigaTouchGlobal.WriteException(exp);
            }

            return result;
        }
        #endregion

        #region -> GetText

        /// <summary>
        /// Uses the current language with its own fallbacks and then, if the text is still empty,
        /// tries language 0 once more.
        /// </summary>
        public string GetText(int pId)
        {
            int usedLanguageId = -1;
            string result = "";

            result = GetText(pId, CurrentLanguageId, out usedLanguageId);
            // Reached when the message is missing or the chosen text is itself empty.
            if (result == "")
                result = GetText(pId, 0, out usedLanguageId);

            return result;
        }
        public string GetText(int pId, out int pUsedLanguageId)
        {
            string result = "";

            result = GetText(pId, CurrentLanguageId, out pUsedLanguageId);
            if (result == "")
                result = GetText(pId, 0, out pUsedLanguageId);

            return result;
        }
        public string GetText(int pId, int pLanguageId)
        {
            XmlCommon_Message message = null;
            int usedLanguageId = -1;
            String result = "";

            // A message that cannot be fetched gives an empty string.
            if (GetMessage(pId, out message) == RetCodes.Ok)
                result = GetText(message, pLanguageId, out usedLanguageId);

            return result;
        }
        public string GetText(int pId, int pLanguageId, out int pUsedLanguageId)
        {
            XmlCommon_Message message = null;
            pUsedLanguageId = -1;
            String result = "";

            if (GetMessage(pId, out message) == RetCodes.Ok)
                result = GetText(message, pLanguageId, out pUsedLanguageId);

            return result;
        }
        public string GetText(XmlCommon_Message pMessage)
        {
            int usedLanguageId = -1;
            string result = "";

            result = GetText(pMessage, CurrentLanguageId, out usedLanguageId);
            if (result == "")
                result = GetText(pMessage, 0, out usedLanguageId);

            return result;
        }
        public string GetText(XmlCommon_Message pMessage, out int pUsedLanguageId)
        {
            string result = "";

            result = GetText(pMessage, CurrentLanguageId, out pUsedLanguageId);
            if (result == "")
                result = GetText(pMessage, 0, out pUsedLanguageId);

            return result;
        }
        public string GetText(XmlCommon_Message pMessage, int pLanguageId)
        {
            int usedLanguageId = -1;
            return GetText(pMessage, pLanguageId, out usedLanguageId);
        }
        /// <summary>
        /// Looks for a text in this order: the requested language, the current language, the
        /// default language, then the first entry of the list. pUsedLanguageId reports the language
        /// that supplied it; for example, a request for 3 with current 1, default 0 and texts for 0
        /// and 2 returns the language 0 text with pUsedLanguageId 0.
        /// </summary>
        public string GetText(XmlCommon_Message pMessage, int pLanguageId, out int pUsedLanguageId)
        {
            XmlCommon_MessageText messageText = null;
            string result = "";
            pUsedLanguageId = -1;

            if (pMessage != null)
            {
                // Steps given -1 are skipped, and each later step runs only while no text entry
                // has been found.
                if (pLanguageId != -1 && messageText == null)
                {
                    messageText = pMessage.MessageTextList.Find(temp => temp.LanguageId == pLanguageId);
                    if (messageText != null)
                    {
                        result = messageText.Text;
                        pUsedLanguageId = pLanguageId;
                    }
                }
                if (CurrentLanguageId != -1 && messageText == null)
                {
                    messageText = pMessage.MessageTextList.Find(temp => temp.LanguageId == CurrentLanguageId);
                    if (messageText != null)
                    {
                        result = messageText.Text;
                        pUsedLanguageId = CurrentLanguageId;
                    }
                }
                if (DefaultLanguageId != -1 && messageText == null)
                {
                    messageText = pMessage.MessageTextList.Find(temp => temp.LanguageId == DefaultLanguageId);
                    if (messageText != null)
                    {
                        result = messageText.Text;
                        pUsedLanguageId = DefaultLanguageId;
                    }
                }
                // The last fallback takes the first entry of the list, whatever its language, and
                // reports that entry's language id.
                if (messageText == null)
                {
                    messageText = pMessage.MessageTextList[0];
                    if (messageText != null)
                    {
                        result = messageText.Text;
                        pUsedLanguageId = messageText.LanguageId;
                    }
                }
            }
            return result;
        }
        #endregion

        #region -> GetTextes

        public List<string> GetTextes(int pFirstId, int pLastId)
        {
            return GetTextes(pFirstId, pLastId, CurrentLanguageId);
        }
        /// <summary>
        /// Both ends are included, but the range must span at least two ids: 10 to 12 gives three
        /// strings, while 10 to 10 or a reversed range gives null.
        /// </summary>
        public List<string> GetTextes(int pFirstId, int pLastId, int pLanguageId)
        {
            List<String> result = null;
            String text = "";

            if (pLastId - pFirstId > 0)
            {
                result = new List<String>();

                while (pFirstId <= pLastId)
                {
                    // Each empty text is retried with language 0, so the list always has one entry
                    // per id; an entry can still be empty.
                    text = GetText(pFirstId, pLanguageId);
                    if(text == "")
                        text = GetText(pFirstId, 0);
                    result.Add(text);
                    pFirstId++;
                }
            }
            return result;
        }
        #endregion

        #region -> SaveMessage/SaveText/SaveMessages

        /// <summary>
        /// Save Text Value For One Giga Message Id
        /// </summary>
        /// <param name="pId">Giga Message Text Id To Save</param>
        /// <param name="pText">Text To Save</param>
        /// <param name="pLanguageId">Id Of Language Of Text</param>
        /// <returns>RetCodes</returns>
        public RetCodes SaveText(int pId, string pText, int pLanguageId)
        {
            // Changes only the text that already exists for pLanguageId. If the message has no
            // text in that language, nothing is saved and the Ok from GetMessage is returned.
            RetCodes result = RetCodes.Fail;
            XmlCommon_Message message = null;
            XmlCommon_MessageText messageText = null;

            result = GetMessage(pId, out message);
            if (result == RetCodes.Ok && message != null)
            {
                messageText = message.MessageTextList.Find(temp => temp.LanguageId == pLanguageId);
                if (messageText != null)
                {
                    messageText.Text = pText;
                    // The changed text is written back through the data object at once, not held
                    // until the next Save.
                    result = SaveMessage(message);
                }
            }
            return result;
        }

        /// <summary>
        /// Save all messages
        /// </summary>
        /// <param name="pLanguageId">Language Id</param>
        /// <returns>RetCodes</returns>
        public RetCodes SaveMessages(int pLanguageId)
        {
            // Collects every message and saves the edited ones. With no messages the collection is
            // null and the call does nothing beyond changing the default language.
            XmlCommon_Messages messages = null;
            GetMessages(out messages);
            return SaveMessages(messages, pLanguageId, false);
        }

        /// <summary>
        /// Save XmlCommon_Messages for language
        /// </summary>
        /// <param name="pMessages">XmlCommon_Messages to save</param>
        /// <param name="pLanguageId">Language Id</param>
        /// <returns>RetCodes</returns>
        public RetCodes SaveMessages(XmlCommon_Messages pMessages, int pLanguageId)
        {
            return SaveMessages(pMessages, pLanguageId, false);
        }
        public RetCodes SaveMessages(XmlCommon_Messages pMessages, bool pForceIfNotEdited)
        {
            return SaveMessages(pMessages, CurrentLanguageId, pForceIfNotEdited);
        }
        /// <summary>
        /// Save XmlCommon_Messages for langage
        /// </summary>
        /// <param name="pMessages">XmlCommon_Messages to save</param>
        /// <param name="pLanguageId">Language Id</param>
        /// <param name="pForceIfNotEdited">True if once save xml, false else</param>
        /// <returns>RetCodes</returns>
        public RetCodes SaveMessages(XmlCommon_Messages pMessages, int pLanguageId, bool pForceIfNotEdited)
        {
            // Sets the default language to pLanguageId before saving, so this call also changes
            // DefaultLanguageId for later lookups.
            RetCodes result = RetCodes.Ok;

            try
            {
                //Check If Language Is The Default Language
                if (result == RetCodes.Ok && DefaultLanguageId != pLanguageId)
                    DefaultLanguageId = pLanguageId;

                //Check All Messages
                if (result == RetCodes.Ok && pMessages != null && pMessages.Messages != null)
                {
                    for (int countMessages = 0; countMessages < pMessages.Messages.Count; countMessages++)
                    {
                        // A message is saved when it is edited, or when saving is forced and it is
                        // not read-only; a read-only message that is not edited is never saved.
                        if ((pMessages.Messages[countMessages].Edited) ||
                            (pForceIfNotEdited && pMessages.Messages[countMessages].ReadOnly == false))
                        {
                            result = SaveMessage(pMessages.Messages[countMessages]);
                        }
                        // The first failed save stops the loop, and the messages after it are left
                        // unsaved.
                        if (result != RetCodes.Ok)
                            break;
                    }
                }
            }
            catch (Exception exp)
            {
                result = GigaTouchGlobal.WriteException(exp);
            }

            return result;
        }

        /// <summary>
        /// Save a XmlCommon_Message
        /// </summary>
        /// <param name="pMessage">XmlCommon_Message To Save</param>
        /// <returns>RetCodes</returns>
        private RetCodes SaveMessage(XmlCommon_Message pMessage)
        {
            // A null message is skipped and gives Ok; otherwise the data object stores the
            // message.
            RetCodes result = RetCodes.Ok;

            try
            {
                if (pMessage != null)
                    result = database.SaveMessage(pMessage);
            }
            catch (Exception exp)
            {
                result = GigaTouchGlobal.WriteException(exp);
            }
            return result;
        }
        #endregion
        #endregion

        #region - Languages

        #region -> GetLanguage(XmlCommon_Language)

        /// <summary>
        /// Get position of language with defined id
        /// </summary>
        /// <param name="pLanguageId">Id of language</param>
        /// <returns>Position of found language, -1 else</returns>
        public int GetLanguageIndex(int pLanguageId)
        {
            // Delegates to the loaded language list without a null check on Languages.
            return Languages.GetLanguageIndex(pLanguageId);
        }

        /// <summary>
        /// Get language with defined id
        /// </summary>
        /// <param name="pLanguageId">Id of language</param>
        /// <returns>Language found, null else</returns>
        public XmlCommon_Language GetLanguage(int pLanguageId)
        {
            return Languages.GetLanguage(pLanguageId);
        }
        #endregion
        #region -> GetLanguage(string)
        /// <summary>
        /// Get name of language with defined id
        /// </summary>
        /// <param name="pLanguageId">Id of language</param>
        /// <returns>Name of language if found, null else</returns>
        public String GetLanguageName(int pLanguageId)
        {
            String result = null;
            XmlCommon_Language language = GetLanguage(pLanguageId);
            if (language != null)
            {
                // A language with a text id is named through GetText, which tries the current
                // language and then language 0; otherwise the stored description is used.
                if (language.TextId != -1)
                    result = GetText(language.TextId);
                else
                    result = language.Description;
            }
            return result;
        }

        /// <summary>
        /// Get language flag with defined id
        /// </summary>
        /// <param name="pLanguageId">Id of language</param>
        /// <returns>Language flag if found, null else</returns>
        public Image GetLanguageFlag(int pLanguageId)
        {
            Image result = null;
            XmlCommon_Language language = GetLanguage(pLanguageId);
            if (language != null)
            {
                // A language without a picture id gets the built-in NoPicture image, while an
                // unknown language id gives null.
                if (language.PictureId != -1)
                    result = GetPictureThumb(language.PictureId);
                else
                    result = GigaTouch.Properties.Resources.NoPicture;
            }
            return result;
        }

        /// <summary>
        /// Get language pressed flag with defined id
        /// </summary>
        /// <param name="pLanguageId">Id of language</param>
        /// <returns>Language pressed flag if found, null else</returns>
        public Image GetLanguagePressedFlag(int pLanguageId)
        {
            Image result = null;
            XmlCommon_Language language = GetLanguage(pLanguageId);
            if (language != null)
            {
                // Follows the same rule as GetLanguageFlag, using the pressed picture id.
                if (language.PressedPictureId != -1)
                    result = GetPictureThumb(language.PressedPictureId);
                else
                    result = GigaTouch.Properties.Resources.NoPicture;
            }
            return result;
        }

        /// <summary>
        /// Get language is active with defined id
        /// </summary>
        /// <param name="pLanguageId">Id of language</param>
        /// <returns>Language actif</returns>
        public Boolean GetLanguageActive(int pLanguageId)
        {
            Boolean result = false;
            XmlCommon_Language language = GetLanguage(pLanguageId);
            if (language != null)
            {
                // Reflects the Active flag that Open sets for the current language.
                result = language.Active;
            }
            return result;
        }

        /// <summary>
        /// Get language is visible with defined id
        /// </summary>
        /// <param name="pLanguageId">Id of language</param>
        /// <returns>Language Visible</returns>
        public Boolean GetLanguageVisible(int pLanguageId)
        {
            Boolean result = false;
            XmlCommon_Language language = GetLanguage(pLanguageId);
            if (language != null)
            {
                result = language.Visible;
            }
            return result;
        }
        #endregion

        #region -> LanguageValues/LanguageTable

        #region - Method: XmlLanguagesToLanguageValues

        /// <summary>
        /// Convert language from database (languages + pictures) to LanguageValues
        /// </summary>
        /// <returns>LanguageValues</returns>
        private LanguageValues XmlLanguagesToLanguageValues()
        {
            LanguageValues result = null;
            LanguageValue languageValue = null;
            try
            {
                if (Languages != null && Languages.Languages != null)
                {
                    // The result is created before the loop, so if an exception stops the loop
                    // part way, the entries already added are returned and cached.
                    result = new LanguageValues();
                    for (int countLanguages = 0; countLanguages < Languages.Languages.Count; countLanguages++)
                    {
                        languageValue = new LanguageValue();
                        // Each item stores the language id as its value, with the localized name
                        // as text and the flag as image.
                        languageValue.DataValue = Languages.Languages[countLanguages].Id;
                        languageValue.DisplayText = GetLanguageName(Languages.Languages[countLanguages].Id);
                        languageValue.Appearance.Image = GetLanguageFlag(Languages.Languages[countLanguages].Id);
                            result.ValueListItems.Add(languageValue);
                    }
                }
            }
            catch (Exception exp)
            {
                GigaTouchGlobal.WriteException(exp);
            }

            return result;
        }
        #endregion
        #region - Method: XmlLanguagesToLanguageTable

        /// <summary>
        /// Convert language from database (languages + pictures) to datatable
        /// </summary>
        /// <returns>DataTable</returns>
        private DataTable XmlLanguagesToLanguageTable()
        {
            DataTable result = null;
            DataRow row = null;
            try
            {
                if (Languages != null && Languages.Languages != null)
                {
                    // Columns are Id (int), Flag (Image) and Name (string), one row per loaded
                    // language in list order.
                    result = new DataTable();
                    result.Columns.Add(new DataColumn("Id", typeof(int)));
                    result.Columns.Add(new DataColumn("Flag", typeof(Image)));
                    result.Columns.Add(new DataColumn("Name", typeof(String)));

                    for (int countLanguages = 0; countLanguages < Languages.Languages.Count; countLanguages++)
                    {
                        row = result.NewRow();
                        row["Id"] = Languages.Languages[countLanguages].Id;
                        row["Flag"] = GetLanguageFlag(Languages.Languages[countLanguages].Id);
                        row["Name"] = GetLanguageName(Languages.Languages[countLanguages].Id);
                        result.Rows.Add(row);

                    }
                }
            }
            catch (Exception exp)
            {
                // The exception is logged but not returned; the partly filled table, or null if it
                // failed before creation, becomes the cached value.
                GigaTouchGlobal.WriteException(exp);
            }

            return result;
        }
        #endregion
        #endregion
        #endregion 
        
        #region - Repository

        internal RetCodes MoveToRepository()
        {
            RetCodes result = RetCodes.Ok;

            try
            {
                // Forwards to the data object; with no data object it returns Ok without doing
                // anything.
                if (result == RetCodes.Ok && database != null)
                    result = database.MoveToRepository();
            }
            catch (Exception exp)
            {
                result = GigaTouchGlobal.WriteException(exp);
            }

            return result;
        }
        #endregion

        #region - Additional functions

        #region - Method: AddFileToDeleteOnSave

        public RetCodes AddFileToDeleteOnSave(List<string> pFiles)
        {
            RetCodes result = RetCodes.Ok;

            try
            {
                if (pFiles != null)
                {
                    foreach (String fileName in pFiles)
                    {
                        // Files are queued in list order and the first non-Ok code stops the rest;
                        // a null list gives Ok.
                        result = AddFileToDeleteOnSave(fileName);
                        if (result != RetCodes.Ok)
                            break;
                    }
                }
            }
            catch (Exception exp)
            {
                result = GigaTouchGlobal.WriteException(exp);
            }

            return result;
        }

        public RetCodes AddFileToDeleteOnSave(String pFullFileName)
        {
            RetCodes result = RetCodes.Ok;

            try
            {
                if (filesToDeleteOnSave == null)
                    filesToDeleteOnSave = new List<string>();

                // Only files that exist at the time of the call are queued, others are silently
                // skipped, and the same path can be queued twice.
                if (SystemUtil.FileExists(pFullFileName))
                    filesToDeleteOnSave.Add(pFullFileName);

            }
            catch (Exception exp)
            {
                result = GigaTouchGlobal.WriteException(exp);
            }

            return result;
        }
        #endregion
        #region - Method: RemoveFileToDeleteOnSave

        public RetCodes RemoveFileToDeleteOnSave(String pFullFileName)
        {
            RetCodes result = RetCodes.Ok;

            try
            {
                if (filesToDeleteOnSave != null)
                {
                    // Removes every entry equal to the path under case-sensitive ordinal
                    // comparison; the index is stepped back after RemoveAt so the shifted-in entry
                    // is also checked, for example removing "b" from a, b, b empties both slots.
                    for (int index = 0; index < filesToDeleteOnSave.Count; index++)
                        if (filesToDeleteOnSave[index] == pFullFileName)
                        {
                            filesToDeleteOnSave.RemoveAt(index);
                            index--;
                        }
                }
            }
            catch (Exception exp)
            {
                result = GigaTouchGlobal.WriteException(exp);
            }

            return result;
        }
        #endregion
        #endregion



        #endregion
    }
}
