using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml.Schema;
using System.Windows.Forms;

using GigaTouch.XmlConversion;
using GigaTouch.GTGlobal;
using GigaTouch.Localization;

namespace GigaTouch.DatabaseGT
{
    /// <summary>
    /// Holds a single database document plus the lifecycle flags that gate what may run next: the
    /// status field records the last step reached, and the two bool flags decide whether Load, Save
    /// and SetReady are allowed. The static FullCheck and FastCheck overloads may build their own
    /// instance when no open one is passed, so several instances can exist side by side.
    /// </summary>
    public class DatabaseGTData
    {
        // PROPERTIES
        private XmlDatabaseGT databaseGTXml = null;
        /// <summary>
        /// Last lifecycle step reached by this wrapper. A step that fails leaves the in-progress
        /// value in place (Opening, Loading, CheckingSyntax and so on), because only success moves
        /// it on. SetReady reads this field, while IsValidSyntax and IsValidSchema test
        /// DatabaseGTXml.Status, the document's own status, instead.
        /// </summary>
        private GigaTouchGlobal.XmlStatus status = GigaTouchGlobal.XmlStatus.Closed;

        /// <summary>
        /// Built anew on every IsValidSchema call and kept here afterwards; each call points it at
        /// the temporary database folder before the document uses it.
        /// </summary>
        private SchemaChecker schemaChecker = null;
        /// <summary>
        /// Built anew on every IsValidSyntax call and kept here afterwards, pointed at the
        /// temporary database folder like the schema checker.
        /// </summary>
        private SyntaxChecker syntaxChecker = null;
        /// <summary>
        /// Set only by a successful Open and cleared only by a successful Close. Load refuses to
        /// run while it is false, and FullCheck and FastCheck treat an instance with this flag
        /// false as unusable and open a fresh one instead.
        /// </summary>
        private bool statusOpened = false;

        // 0 -> default language
        private int defaultLanguageId = -1;
        // -1 -> no preferred language, use defaultLanguageId
        private int currentLanguageId = -1;
        /// <summary>
        /// Set only by a successful Load and cleared by a successful Close; Save writes nothing and
        /// SetReady returns Fail while it is false.
        /// </summary>
        private bool statusLoaded = false;
        private bool edited = false;

        /// <summary>
        /// Forwards to the document's edited flag, which SaveXml consults to decide whether to
        /// write at all. There is no null guard here, so reading or setting it needs DatabaseGTXml
        /// to exist or a NullReferenceException is thrown.
        /// </summary>
        public bool Edited
        {
            get { return databaseGTXml.IsEdited; }
            set
            {
                databaseGTXml.SetEdited(value);
            }
        }

        /// <summary>
        /// The public setters let a caller change the flags without running Open, Load or Close,
        /// which directly changes what Load, Save, SetReady and the static checks accept.
        /// </summary>
        public bool StatusOpened
        {
            get { return statusOpened; }
            set { statusOpened = value; }
        }

        public bool StatusLoaded
        {
            get { return statusLoaded; }
            set { statusLoaded = value; }
        }

        /// <summary>
        /// Replacing the document leaves status and the open and loaded flags unchanged; the
        /// shortcut properties and all lookups start reading the new document at once.
        /// </summary>
        public XmlDatabaseGT DatabaseGTXml
        {
            get { return databaseGTXml; }
            set { databaseGTXml = value; }
        }

        /// <summary>
        /// Root of the document tree and the single entry point used by every shortcut below.
        /// Returns null while no document exists, and the setter drops the write in that case.
        /// </summary>
        public XmlDatabaseGT_DatabaseGT Database
        {
            get
            {
                if (databaseGTXml == null)
                {
                    return null;
                }
                else
                {
                    return databaseGTXml.DatabaseGT;
                }
            }
            set
            {
                if (databaseGTXml != null)
                {
                    databaseGTXml.DatabaseGT = value;
                }
            }
        }

        // XML ITEMS PROPERTIES
        #region Shortcuts for XmlDatabaseGT objects properties

        public XmlDatabaseGT_Machines Machines
        {
            // Pattern for this whole region: the getter returns null, or a fixed fallback for
            // value types and strings, when Database is null, and the setter drops the write;
            // callers therefore test the result for null rather than catching exceptions.
            get
            {
                if (Database == null)
                {
                    return null;
                }
                else
                {
                    return Database.Machines;
                }
            }
            set
            {
                if (Database != null)
                {
                    Database.Machines = value;
                }
            }
        }

        public XmlCommon_Languages Languages
        {
            get
            {
                if (Database == null)
                {
                    return null;
                }
                else
                {
                    return Database.Languages;
                }
            }
            set
            {
                if (Database != null)
                {
                    Database.Languages = value;
                }
            }
        }

        public XmlCommon_Products Products
        {
            get
            {
                if (Database == null)
                {
                    return null;
                }
                else
                {
                    return Database.Products;
                }
            }
            set
            {
                if (Database != null)
                {
                    Database.Products = value;
                }
            }
        }

        public XmlCommon_Categories Categories
        {
            get
            {
                if (Database == null)
                {
                    return null;
                }
                else
                {
                    return Database.Categories;
                }
            }
            set
            {
                if (Database != null)
                {
                    Database.Categories = value;
                }
            }
        }

        public XmlCommon_Messages Messages
        {
            get
            {
                if (Database == null)
                {
                    return null;
                }
                else
                {
                    return Database.Messages;
                }
            }
            set
            {
                if (Database != null)
                {
                    Database.Messages = value;
                }
            }
        }

        public XmlCommon_Pictures Pictures
        {
            get
            {
                if (Database == null)
                {
                    return null;
                }
                else
                {
                    return Database.Pictures;
                }
            }
            set
            {
                if (Database != null)
                {
                    Database.Pictures = value;
                }
            }
        }

        /// <summary>
        /// Reports GigaTouchGlobal.DefaultValue_Version when no document is present; there is no
        /// setter because the version belongs to the document.
        /// </summary>
        public FlexibleVersion DatabaseStructureVersion
        {
            get
            {
                if (Database == null)
                {
                    return GigaTouchGlobal.DefaultValue_Version;
                }
                else
                {
                    return Database.StructureVersion;
                }
            }
        }

        /// <summary>
        /// Zero ticks give DateTime.MinValue, midnight of 1 January of year 1, as the no-document
        /// value.
        /// </summary>
        public DateTime DatabaseLastEdited
        {
            get
            {
                if (Database == null)
                {
                    return new DateTime(0);
                }
                else
                {
                    return Database.LastEdited;
                }
            }
        }

        /// <summary>
        /// Returns -1 without a document; GetText treats -1 as no language and skips that fallback
        /// step. SaveMessages changes the default language through this setter.
        /// </summary>
        public int DefaultLanguageId
        {
            get
            {
                if (Database == null)
                {
                    return -1;
                }
                else
                {
                    return Database.DefaultLanguageId;
                }
            }
            set
            {
                if (Database != null)
                {
                    Database.DefaultLanguageId = value;
                }
            }
        }

        /// <summary>
        /// Without a document the getter returns a fixed code string rather than null, so
        /// comparisons on the result need no null check.
        /// </summary>
        public string DefaultMachineType
        {
            get
            {
                if (Database == null)
                {
                    return "FF";
                }
                else
                {
                    return Database.DefaultMachineType;
                }
            }
            set
            {
                if (Database != null)
                {
                    Database.DefaultMachineType = value;
                }
            }
        }

        /// <summary>
        /// Looks up the machine whose type equals DefaultMachineType; once Database exists, its
        /// Machines collection must be non-null or the call throws.
        /// </summary>
        public XmlDatabaseGT_Machine DefaultMachine
        {
            get
            {
                if (Database == null)
                {
                    return null;
                }
                else
                {
                    return Database.Machines.GetMachine(Database.DefaultMachineType);
                }
            }
        }
        #endregion

        // CONSTRUCTOR
        public DatabaseGTData()
        {
            // Creates no document; DatabaseGTXml stays null until Open creates one or a caller
            // assigns it, so the shortcuts return null until then.
            Init_DatabaseGT();
        }

        // FUNCTIONS
        private void Init_DatabaseGT()
        {
            
        }

        /// <summary>
        /// Creates the document on the first call and reuses it on later ones, then lets it read
        /// its file. Only an Ok result sets status to Opened and statusOpened; on failure status
        /// stays Opening and the out list carries the text, or is null when the document reported
        /// no messages.
        /// </summary>
        public GigaTouchGlobal.RetCodes Open(out List<string> pErrorMessages)
        {
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;
            List<string> tmpErrorMessages = null;
            pErrorMessages = null;

            status = GigaTouchGlobal.XmlStatus.Opening;

            try
            {
                if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (databaseGTXml == null)
                        databaseGTXml = new XmlDatabaseGT();

                    tmpRetCode = databaseGTXml.Open(out tmpErrorMessages);

                    if (tmpErrorMessages.Count > 0)
                    {
                        if (pErrorMessages == null)
                            pErrorMessages = new List<string>();
                        // The separator goes in only when an earlier batch is already present; the
                        // list has just been created here, so the first batch is added without a
                        // leading line break.
                        if (pErrorMessages.Count > 0)
                            pErrorMessages.Add(Environment.NewLine);
                        pErrorMessages.AddRange(tmpErrorMessages);
                        tmpErrorMessages = new List<string>();
                    }
                }
            }
            catch (Exception e)
            {
                tmpRetCode = GigaTouchGlobal.WriteException(e);
            }

            // Messages win over the code: a document that reports text but returns Ok still yields
            // MMIOpenFailed here.
            if (pErrorMessages != null && pErrorMessages.Count > 0)
                tmpRetCode = GigaTouchGlobal.RetCodes.MMIOpenFailed;

            if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Opened;
                statusOpened = true;
            }
            return tmpRetCode;
        }



        /// <summary>
        /// Checks the encrypted database file on disk, not the loaded document: the version is read
        /// straight from that file and compared with the supported list. When the file does not
        /// exist nothing is checked and Ok is returned. On a failure the out list gets two lines,
        /// the version found and the supported versions; if the read itself failed the version is
        /// null and the first line ends right after the colon.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidVersion(out List<string> tmpErrorMessages)
        {
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;
            FlexibleVersion tmpDatabaseStructureVersion = null;

            tmpErrorMessages = new List<string>();

            status = GigaTouchGlobal.XmlStatus.CheckingVersion;

            try
            {
                if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok && SystemUtil.FileExists(PathManager.DatabaseGTEncryptedFullName))
                {
                    tmpRetCode = GigaTouchGlobal.ForceDatabaseGTVersionRead(out tmpDatabaseStructureVersion);
                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        tmpRetCode = VersionManager.IsSupportedDatabaseGTVersion(tmpDatabaseStructureVersion);
                    }
                    if (tmpRetCode != GigaTouchGlobal.RetCodes.Ok)
                    {
                        tmpErrorMessages.Add("Selected Product's version: " + tmpDatabaseStructureVersion);
                        tmpErrorMessages.Add(LocalizationManager.GetString("GigaTouchProductsSupportedVersions") + ": " + VersionManager.DefaultValue_ProductsSupportedVersionsString);
                    }
                }
            }
            catch (Exception e)
            {
                tmpRetCode = GigaTouchGlobal.WriteException(e);
            }

            // CheckedVersion is set only on success; a failure leaves CheckingVersion.
            if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                status = GigaTouchGlobal.XmlStatus.CheckedVersion;

            return tmpRetCode;
        }

        /// <summary>
        /// Runs the document's syntax check against the temporary database folder. The check
        /// happens only when DatabaseGTXml exists and its own status is Opened; otherwise nothing
        /// is examined and, with no messages, the result is Ok and status becomes CheckedSyntax.
        /// Any message at all forces SyntaxCheckFailed, even if the document returned Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidSyntax(out List<string> pErrorMessages)
        {
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;
            List<string> tmpErrorMessages = new List<string>();

            pErrorMessages = new List<string>();

            status = GigaTouchGlobal.XmlStatus.CheckingSyntax;

            try
            {
                // The checker logs through Program.Log and reports with the
                // SyntaxMsgLanguage.Italiano setting; the schema checker below is set up the same
                // way.
                syntaxChecker = new SyntaxChecker(Program.Log, SyntaxChecker.SyntaxMsgLanguage.Italiano);

                syntaxChecker.XmlPath = PathManager.TemporaryDatabaseGTPath;

                if (DatabaseGTXml != null && DatabaseGTXml.Status == GigaTouchGlobal.XmlStatus.Opened)
                {
                    tmpRetCode = DatabaseGTXml.IsValidSyntax(syntaxChecker, out tmpErrorMessages);
                }

                if (tmpErrorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(tmpErrorMessages);
                    tmpErrorMessages = new List<string>();
                }
            }
            catch (Exception e)
            {
                tmpRetCode = GigaTouchGlobal.WriteException(e);
            }

            if (pErrorMessages.Count > 0)
                tmpRetCode = GigaTouchGlobal.RetCodes.SyntaxCheckFailed;
            else
                status = GigaTouchGlobal.XmlStatus.CheckedSyntax;

            return tmpRetCode;
        }

        /// <summary>
        /// Runs the document's schema check against the temporary database folder, but only while
        /// DatabaseGTXml.Status is CheckedSyntax, so the document must be past its syntax step; in
        /// any other state nothing is checked and Ok is returned. Any message forces
        /// SchemaCheckFailed. FullCheck calls this only in command-line mode.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidSchema(out List<string> pErrorMessages)
        {
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;
            List<string> tmpErrorMessages = new List<string>();
            pErrorMessages = new List<string>();

            status = GigaTouchGlobal.XmlStatus.CheckingSchema;

            try
            {
                schemaChecker = new SchemaChecker(Program.Log, SchemaChecker.SchemaMsgLanguage.Italiano);
                schemaChecker.XmlPath = PathManager.TemporaryDatabaseGTPath;

                if (DatabaseGTXml != null && DatabaseGTXml.Status == GigaTouchGlobal.XmlStatus.CheckedSyntax)
                {
                    tmpRetCode = DatabaseGTXml.IsValidSchema(schemaChecker, out tmpErrorMessages);
                }

                if (tmpErrorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(tmpErrorMessages);
                    tmpErrorMessages = new List<string>();
                }
            }
            catch (Exception e)
            {
                tmpRetCode = GigaTouchGlobal.WriteException(e);
            }

            if (pErrorMessages.Count > 0)
                tmpRetCode = GigaTouchGlobal.RetCodes.SchemaCheckFailed;
            else
                status = GigaTouchGlobal.XmlStatus.CheckedSchema;

            return tmpRetCode;
        }

        /// <summary>
        /// Needs a successful Open first: with statusOpened false it returns Closed plus a
        /// localized message and loads nothing. When the flag is set but no document exists,
        /// nothing is loaded and the result is still Ok. Only an Ok result sets Loaded and
        /// statusLoaded, which Save and SetReady require.
        /// </summary>
        public GigaTouchGlobal.RetCodes Load(out List<string> pErrorMessages)
        {
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;
            
            pErrorMessages = new List<string>();

            status = GigaTouchGlobal.XmlStatus.Loading;

            try
            {
                if (statusOpened)
                {
                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok && databaseGTXml != null)
                    {
                        tmpRetCode = databaseGTXml.Load();
                    }
                }
                else
                {
                    tmpRetCode = GigaTouchGlobal.RetCodes.Closed;
                    pErrorMessages.Add(LocalizationManager.GetString("UnableToLoadClosedDatabase"));
                }
            }
            catch (Exception e)
            {
                tmpRetCode = GigaTouchGlobal.WriteException(e);
            }


            if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Loaded;
                statusLoaded = true;
            }
            return tmpRetCode;
        }
        

        /// <summary>
        /// Moves status through CheckingLogic to CheckedLogic, one of the states SetReady accepts;
        /// the out list is returned empty.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidLogic(out List<string> pErrorMessages)
        {
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;
            
            pErrorMessages = new List<string>();
            List<string> tmpErrorMessages = new List<string>();

            status = GigaTouchGlobal.XmlStatus.CheckingLogic;

            if (pErrorMessages.Count > 0)
            {
                tmpRetCode = GigaTouchGlobal.RetCodes.LogicCheckFailed;
            }
            else
            {
                status = GigaTouchGlobal.XmlStatus.CheckedLogic;                
            }
           
            return tmpRetCode;
        }
       

        /// <summary>
        /// Starts from Fail, so a call in any other state returns Fail and touches nothing.
        /// Accepted states are Loaded, CheckedLogic and Ready, the last one letting it run again;
        /// statusLoaded must also be true.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetReady()
        {
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Fail;


            try
            {
                if (statusLoaded &&
                    (status == GigaTouchGlobal.XmlStatus.Loaded ||
                    status == GigaTouchGlobal.XmlStatus.CheckedLogic ||
                    status == GigaTouchGlobal.XmlStatus.Ready))
                {
                    tmpRetCode = GigaTouchGlobal.RetCodes.Ok;

                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok && databaseGTXml != null)
                    {
                        // Status becomes Ready after this call whatever code the document returns;
                        // that code is what the caller receives.
                        tmpRetCode = databaseGTXml.SetReady();
                    }

                    status = GigaTouchGlobal.XmlStatus.Ready;
                }
               
            }
            catch (Exception e)
            {
                tmpRetCode = GigaTouchGlobal.WriteException(e);
            }

            return tmpRetCode;
        }

        /// <summary>
        /// Shows the waiting indicator, stops with OperationCancelled when a cancel has been
        /// requested, then loads the pictures for pMachineType and rebuilds the products' category
        /// links from the category list. EndWaiting is called on both the normal and the exception
        /// path, so the indicator is closed either way.
        /// </summary>
        public GigaTouchGlobal.RetCodes LoadAdditionalInfo(string pMachineType)
        {
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {

                GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("LoadingDatabaseData"));

                if (Program.CancelOperationRequested)
                    tmpRetCode = GigaTouchGlobal.RetCodes.OperationCancelled;
                
                if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok && tmpRetCode == GigaTouchGlobal.RetCodes.Ok && Program.CancelOperationRequested)
                    tmpRetCode = GigaTouchGlobal.RetCodes.OperationCancelled;

                if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                    tmpRetCode = DatabaseGTXml.LoadPictures(pMachineType);

                // Product links are rebuilt only after the pictures loaded successfully and only
                // when a category list exists.
                if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok && Categories != null)
                {
                    tmpRetCode = Products.UpdateLinks(Categories.Categories);
                }

                GigaTouchGlobal.EndWaiting();
            }
            catch (Exception e)
            {
                GigaTouchGlobal.EndWaiting();
                tmpRetCode = GigaTouchGlobal.WriteException(e);
            }

            return tmpRetCode;
        }

        /// <summary>
        /// Thumbnails are disposed before the document closes, and a failed disposal keeps the
        /// document open. Only an Ok result sets Closed and clears both flags, so after a failure
        /// Load and Save still treat the database as open and loaded.
        /// </summary>
        public GigaTouchGlobal.RetCodes Close()
        {
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.Closing;

            try
            {               
                if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok && tmpRetCode == GigaTouchGlobal.RetCodes.Ok && Pictures != null)
                {
                    tmpRetCode = Pictures.DisposeThumbs();
                }
                

                if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok && databaseGTXml != null)
                {
                    tmpRetCode = databaseGTXml.Close();
                }
               
            }
            catch (Exception e)
            {
                tmpRetCode = GigaTouchGlobal.WriteException(e);
            }

            if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Closed;
                statusOpened = false;
                statusLoaded = false;
            }

            return tmpRetCode;
        }


        /// <summary>
        /// The XML is written only when the document is marked edited; the file moves in Save(bool)
        /// run either way, and Save(true) writes the XML regardless of the flag.
        /// </summary>
        public GigaTouchGlobal.RetCodes Save()
        {
            return Save(false);
        }

        /// <summary>
        /// Writes the XML, then moves every file found one or two folder levels below the
        /// temporary database folder (a machine with an empty pictures folder has its picture
        /// folders right there). Each file goes to the same relative place under
        /// DatabaseGTPath, and its permissions and read-only flag are set. Example: Temp\A\B\x.jpg
        /// goes to DatabaseGTPath\A\B\x.jpg. Requires StatusLoaded; otherwise returns Closed and
        /// writes nothing.
        /// </summary>
        public GigaTouchGlobal.RetCodes Save(bool pForceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;
            
            DirectoryInfo tmpDatabaseGTTempDirectoryInfo = null;
            FileInfo[] tmpFileInfos = null;
            DirectoryInfo[] tmpDirectories = null;
            List<DirectoryInfo> tmpSubDirectories = null;
            List<string> tmpErrorMessages = new List<string>();

            List<string> tmpMovableFiles = null;

            status = GigaTouchGlobal.XmlStatus.Saving;


            if (statusLoaded)
            {
                // When DatabaseGTPath does not exist, nothing is written or moved, yet the code
                // stays Ok and status becomes Ready.
                if (Directory.Exists(PathManager.DatabaseGTPath) && tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                {

                    try
                    {
                        if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            // The XML goes first; when it fails, no file is moved afterwards.
                            tmpRetCode = SaveXml(pForceIfNotEdited);
                        }
                        

                        if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            tmpDatabaseGTTempDirectoryInfo = new DirectoryInfo(PathManager.TemporaryDatabaseGTPath);
                            
                            if (tmpDatabaseGTTempDirectoryInfo.Exists)
                            {

                                tmpDirectories = tmpDatabaseGTTempDirectoryInfo.GetDirectories();

                                if (tmpDirectories != null)
                                {
                                    foreach (DirectoryInfo tmpSubDirectory in tmpDirectories)
                                    {
                                        // The list holds the first-level folder's own subfolders
                                        // followed by the folder itself, so second-level files are
                                        // moved before the folder's direct files; folders three or
                                        // more levels down are not visited.
                                        tmpSubDirectories = new List<DirectoryInfo>(tmpSubDirectory.GetDirectories());
                                        tmpSubDirectories.Add(tmpSubDirectory);

                                        foreach (DirectoryInfo tmpSubSubDirectory in tmpSubDirectories)
                                        {
                                            // The folder the files go to: the same relative place under DatabaseGTPath.
                                            string tmpTargetFolder = PathManager.DatabaseGTPath + @"\" + tmpSubDirectory.Name + (tmpSubSubDirectory == tmpSubDirectory ? "" : @"\" + tmpSubSubDirectory.Name);
                                            // GetFiles lists only the files directly in this
                                            // folder, not in its children.
                                            tmpFileInfos = tmpSubSubDirectory.GetFiles();

                                            // Once a move fails, tmpRetCode stays non-Ok and this
                                            // test skips every remaining folder, so the first
                                            // failure stops all further moves while the loops
                                            // simply run out.
                                            if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok && tmpFileInfos != null)
                                            {
                                                tmpMovableFiles = new List<string>();

                                                for (int i = 0; i < tmpFileInfos.Length; i++)
                                                {
                                                    tmpMovableFiles.Add(tmpFileInfos[i].Name);
                                                }

                                                tmpFileInfos = null;

                                                for (int i = 0; i < tmpMovableFiles.Count; i++)
                                                {
                                                    // Each file keeps its name at the target.
                                                    // Permissions and the read-only flag are then
                                                    // applied to the moved file at its target path, each
                                                    // step only when the one before succeeded, and the
                                                    // first failure ends this folder's loop.
                                                    tmpRetCode = SystemUtil.MoveFile(tmpTargetFolder, tmpSubSubDirectory.FullName, tmpMovableFiles[i], tmpMovableFiles[i], true);

                                                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                                                    {
                                                        tmpRetCode = SystemUtil.SetEveryonePermission(tmpTargetFolder + @"\" + tmpMovableFiles[i]);
                                                    }

                                                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                                                    {
                                                        tmpRetCode = SystemUtil.RemoveReadOnlyAttribute(tmpTargetFolder + @"\" + tmpMovableFiles[i]);
                                                    }

                                                    if (tmpRetCode != GigaTouchGlobal.RetCodes.Ok)
                                                        break;
                                                }

                                            }
                                        }
                                        
                                    }
                                    
                                }

                                
                            }

                        }

                    }
                    catch (Exception e)
                    {
                        tmpRetCode = GigaTouchGlobal.WriteException(e);
                    }
                }
            }
            else
            {
                // Without a loaded database the message goes into a local list only; the caller
                // receives just the Closed code.
                tmpRetCode = GigaTouchGlobal.RetCodes.Closed;
                tmpErrorMessages.Add(LocalizationManager.GetString("UnableToSaveUnloadedDatabase"));
            }
                

            if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                status = GigaTouchGlobal.XmlStatus.Ready;

            return tmpRetCode;
        }

        /// <summary>
        /// Writes only when forced or when the document is marked edited. Before writing, product
        /// ids and then category ids are renumbered with offset 0 so they follow list order, with
        /// their messages and pictures moved along; a failure in either renumbering stops the
        /// write. SaveUnnecessary from the document counts as success.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveXml(bool forceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // Salvataggio xml
                if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (forceIfNotEdited || Edited)                    
                    {
                        tmpRetCode = ReassignProductIds(0);
                        if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                            tmpRetCode = ReassignCategoryIds(0);

                        if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                            tmpRetCode = databaseGTXml.Save(forceIfNotEdited);
                    }
                }

                if (tmpRetCode == GigaTouchGlobal.RetCodes.SaveUnnecessary)
                    tmpRetCode = GigaTouchGlobal.RetCodes.Ok;
                
            }
            catch (Exception e)
            {
                tmpRetCode = GigaTouchGlobal.WriteException(e);
            }

            return tmpRetCode;
        }

        /// <summary>
        /// Returns an empty list, never null, when there are no pictures.
        /// </summary>
        public List<string> GetUnusedDatabaseFiles()
        {
            List<string> tmpFilesList = new List<string>();

            if (Pictures != null)
            {
                tmpFilesList.AddRange(Pictures.GetUnusedFiles());
            }

            return tmpFilesList;
        }

        public GigaTouchGlobal.DatabaseElementStatus GetDatabaseStatus()
        {
            return GetDatabaseStatus(this);
        }

        /// <summary>
        /// Keeps the more severe of the products' and the categories' worst statuses by comparing
        /// enum values with &lt;, so the member order of DatabaseElementStatus defines severity.
        /// pDatabase is passed through to both collections. When either collection is missing the
        /// result is Available.
        /// </summary>
        public GigaTouchGlobal.DatabaseElementStatus GetDatabaseStatus(DatabaseGTData pDatabase)
        {
            GigaTouchGlobal.DatabaseElementStatus tmpStatus = GigaTouchGlobal.DatabaseElementStatus.Available;
            GigaTouchGlobal.DatabaseElementStatus tmpProductsStatus = GigaTouchGlobal.DatabaseElementStatus.Available;

            if (Products != null && Categories != null)
            {
                tmpProductsStatus = Products.GetWorstStatus(null, pDatabase, true);
                if (tmpStatus < tmpProductsStatus)
                    tmpStatus = tmpProductsStatus;

                tmpProductsStatus = Categories.GetWorstStatus(null, pDatabase, true);
                if (tmpStatus < tmpProductsStatus)
                    tmpStatus = tmpProductsStatus;
            }
            
            return tmpStatus;

        }

        /// <summary>
        /// Builds one NoModifications entry per product and per category, leaving out every item
        /// whose code equals the default item's code. Each entry carries the item's code and its
        /// name text, read at Id + NamesFirstId through GetText's language fallbacks.
        /// </summary>
        public List<DatabaseSyncronizationElement> GetSynchronizationElements()
        {
            List<DatabaseSyncronizationElement> tmpElements = new List<DatabaseSyncronizationElement>();

            if (Products != null)
            {
                for (int i = 0; i < Products.Products.Count; i++)
                {
                    if (Products.Products[i].Code != Products.DefaultProduct.Code)
                        tmpElements.Add(new DatabaseSyncronizationElement(GigaTouchGlobal.PackageContentType.ProductSettings, GigaTouchGlobal.DatabaseSynchronizationAction.NoModifications, Products.Products[i].Code, GetText(Products.Products[i].Id + Products.NamesFirstId)));
                }
            }

            if (Categories != null)
            {
                for (int i = 0; i < Categories.Categories.Count; i++)
                {
                    if (Categories.Categories[i].CodeGT != Categories.DefaultCategory.CodeGT)
                        tmpElements.Add(new DatabaseSyncronizationElement(GigaTouchGlobal.PackageContentType.CategorySettings, GigaTouchGlobal.DatabaseSynchronizationAction.NoModifications, Categories.Categories[i].CodeGT, GetText(Categories.Categories[i].Id + Categories.NamesFirstId)));
                }
            }

            return tmpElements;
        }

        
        /// <summary>
        /// Returns null whenever the lookup reports an error code.
        /// </summary>
        public XmlCommon_Message GetMessage(int pId)
        {
            XmlCommon_Message tmpItem = null;

            if (GetMessage(pId, out tmpItem) != GigaTouchGlobal.RetCodes.Ok)
                tmpItem = null;

            return tmpItem;
        }

        /// <summary>
        /// pMessage starts as a fresh empty message and is replaced only when Messages exists, so
        /// without a message collection the caller gets that empty object rather than null; with a
        /// collection it gets whatever Messages.GetMessage returns. Only a caught exception changes
        /// the code from Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetMessage(int pId, out XmlCommon_Message pMessage)
        {
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;

            bool tmpFound = false;
            pMessage = new XmlCommon_Message();
            
            try
            {
                if (pMessage != null && !tmpFound && Messages != null)
                {
                    pMessage = Messages.GetMessage(pId);
                }
            }
            catch (Exception e)
            {
                tmpRetCode = GigaTouchGlobal.WriteException(e);
            }
            
            return tmpRetCode;
        }

        /// <summary>
        /// First asks GetText(pId, currentLanguageId), which already falls back through the
        /// current, default and first available language, then tries language 0 only when that
        /// produced an empty string, for example when the message is missing or the chosen text is
        /// empty.
        /// </summary>
        public String GetText(int pId)
        {
            string tmpText = "";
            
            // try with current language
            tmpText = GetText(pId, currentLanguageId);

            // try with default language
            if (tmpText == "")
                tmpText = GetText(pId, 0);

            return tmpText;
        }

        /// <summary>
        /// Fallback order: pLanguageId, currentLanguageId, DefaultLanguageId, then the first entry
        /// of the list, with a -1 language skipping its step. Example: pLanguageId 2, current -1,
        /// default 1 and texts for languages 1 and 3 give the language 1 text; with a text only for
        /// 3, that first entry is used. Returns an empty string when the message lookup fails or
        /// yields null.
        /// </summary>
        public String GetText(int pId, int pLanguageId)
        {
            string tmpText = "";
            XmlCommon_Message tmpMessage = null;
            XmlCommon_MessageText tmpMessageText = null;
            if (GetMessage(pId, out tmpMessage) == GigaTouchGlobal.RetCodes.Ok)
            {
                if (tmpMessage != null)
                {
                    // try with preferred language      
                    if (pLanguageId != -1 && tmpMessageText == null)
                    {
                        tmpMessageText = tmpMessage.MessageTextList.Find(delegate(XmlCommon_MessageText temp)
                        {
                            return temp.LanguageId == pLanguageId;
                        });

                        if (tmpMessageText != null)
                            tmpText = tmpMessageText.Text;
                    }
                    // try with current language
                    if (currentLanguageId != -1 && tmpMessageText == null)
                    {
                        tmpMessageText = tmpMessage.MessageTextList.Find(delegate(XmlCommon_MessageText temp)
                        {
                            return temp.LanguageId == currentLanguageId;
                        });

                        if (tmpMessageText != null)
                            tmpText = tmpMessageText.Text;
                    }
                    // try with default language
                    if (DefaultLanguageId != -1 && tmpMessageText == null)
                    {
                        tmpMessageText = tmpMessage.MessageTextList.Find(delegate(XmlCommon_MessageText temp)
                        {
                            return temp.LanguageId == DefaultLanguageId;
                        });

                        if (tmpMessageText != null)
                            tmpText = tmpMessageText.Text;
                    }

                    // try with random language
                    if (tmpMessageText == null)
                    {
                        tmpMessageText = tmpMessage.MessageTextList[0];
                    }

                    // if there are some text
                    if (tmpMessageText != null)
                        tmpText = tmpMessageText.Text;
                }
            }
           
            return tmpText;
        }

        /// <summary>
        /// Uses the current language, which is -1 when none is set, leaving the choice to GetText's
        /// fallbacks.
        /// </summary>
        public List<string> GetTextes(int pFirstId, int pLastId)
        {
            return GetTextes(pFirstId, pLastId, currentLanguageId);
        }

        /// <summary>
        /// Returns one text per id from pFirstId to pLastId inclusive, so (5, 7) gives three texts.
        /// When pLastId is not greater than pFirstId the result is null, so (5, 5) yields null
        /// rather than one text. The loop advances the parameter copy, never the caller's value.
        /// </summary>
        public List<string> GetTextes(int pFirstId, int pLastId, int pLanguageId)
        {
            List<string> tmpResult = null;
            
            if (pLastId-pFirstId > 0)
            {
                tmpResult = new List<string>();
                for (; pFirstId <= pLastId; pFirstId++)
                {
                    tmpResult.Add(GetText(pFirstId,pLanguageId));
                }
            }
            
            return tmpResult;
        }

        /// <summary>
        /// Discards the language out value, which the overload below leaves at -1.
        /// </summary>
        public XmlCommon_Picture GetPictureDefinition(int pId)
        {
            int tmpNull = -1;
            return GetPictureDefinition(pId, out tmpNull);
        }

        /// <summary>
        /// Looks the picture up by id only; pUsedLanguageId is set to -1 and stays so. Returns null
        /// when there are no pictures or the collection finds no match.
        /// </summary>
        public XmlCommon_Picture GetPictureDefinition(int pId, out int pUsedLanguageId)
        {
            XmlCommon_Picture tmpPicture = null;

            pUsedLanguageId = -1;

            if (Pictures != null)
            {
                tmpPicture = Pictures.GetItem(pId);
            }

            return tmpPicture;
        }
        
        /// <summary>
        /// Uses the current language and discards which language was used.
        /// </summary>
        public XmlCommon_LanguagePicture GetLanguagePictureDefinition(int pId)
        {
            int tmpNull = -1;
            return GetLanguagePictureDefinition(pId, currentLanguageId, out tmpNull);
        }

        public XmlCommon_LanguagePicture GetLanguagePictureDefinition(int pId, out int pUsedLanguageId)
        {
            return GetLanguagePictureDefinition(pId, currentLanguageId, out pUsedLanguageId);
        }

        public XmlCommon_LanguagePicture GetLanguagePictureDefinition(int pId, int pLanguageId)
        {
            int tmpNull = -1;
            return GetLanguagePictureDefinition(pId, pLanguageId, out tmpNull);
        }

        /// <summary>
        /// pUsedLanguageId is set to the requested pLanguageId when a picture came back and stays
        /// -1 otherwise; it is not read from the found item.
        /// </summary>
        public XmlCommon_LanguagePicture GetLanguagePictureDefinition(int pId, int pLanguageId, out int pUsedLanguageId)
        {
            XmlCommon_LanguagePicture tmpItem = null;
            pUsedLanguageId = -1;

            if (Pictures != null)
            {
                tmpItem = Pictures.GetLanguageItem(pId, pLanguageId);
            }

            if(tmpItem != null)
                pUsedLanguageId = pLanguageId;

            return tmpItem;
        }

        /// <summary>
        /// Both sizes stay -1 when there are no pictures or the id is not found; the add methods
        /// pass these values straight on to CreatePicture.
        /// </summary>
        public void GetDefaultDesignSizes(int pDefaultPictureId, out int pWidth, out int pHeight)
        {
            XmlCommon_Picture tmpPicture = null;

            pWidth = -1;
            pHeight = -1;

            if (Pictures != null)
            {
                tmpPicture = GetPictureDefinition(pDefaultPictureId);
            }

            if (tmpPicture != null)
            {
                pWidth = tmpPicture.DesignWidth;
                pHeight = tmpPicture.DesignHeight;
            }
        }

        /// <summary>
        /// Returns null whenever the lookup reports an error code.
        /// </summary>
        public XmlCommon_Product GetProduct(int pId)
        {
            XmlCommon_Product tmpItem = null;

            if (GetProduct(pId, out tmpItem) != GigaTouchGlobal.RetCodes.Ok)
                tmpItem = null;

            return tmpItem;
        }

        /// <summary>
        /// Same pattern as GetMessage: without a product collection the caller gets a new empty
        /// product rather than null; otherwise the document's lookup result, which may be null.
        /// Only a caught exception changes the code.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetProduct(int pId, out XmlCommon_Product pProduct)
        {
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;


            pProduct = new XmlCommon_Product();

            try
            {
                if (pProduct != null && Products != null)
                {
                    pProduct = databaseGTXml.GetProduct(pId);
                }
            }
            catch (Exception e)
            {
                tmpRetCode = GigaTouchGlobal.WriteException(e);
            }

            return tmpRetCode;
        }

        public XmlCommon_Product GetProduct(string pCode)
        {
            XmlCommon_Product tmpItem = null;

            if (GetProduct(pCode, out tmpItem) != GigaTouchGlobal.RetCodes.Ok)
                tmpItem = null;

            return tmpItem;
        }

        /// <summary>
        /// The code-based lookup follows the same rules as the id-based one above.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetProduct(string pCode, out XmlCommon_Product pProduct)
        {
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;


            pProduct = new XmlCommon_Product();

            try
            {
                if (pProduct != null && Products != null)
                {
                    pProduct = databaseGTXml.GetProduct(pCode);
                }
            }
            catch (Exception e)
            {
                tmpRetCode = GigaTouchGlobal.WriteException(e);
            }

            return tmpRetCode;
        }

        /// <summary>
        /// Returns -1 when there are no products; otherwise the document decides the index.
        /// </summary>
        public int GetProductIndex(string pCode)
        {
            int tmpIndex = -1;

            if (Products != null)
            {
                tmpIndex = databaseGTXml.GetProductIndex(pCode);
            }

            return tmpIndex;
        }

        /// <summary>
        /// Returns an empty string when the lookup gives no product; otherwise the text at Id +
        /// NamesFirstId through GetText's language fallbacks.
        /// </summary>
        public string GetProductName(string pCode)
        {
            string tmpName = "";
            XmlCommon_Product tmpProduct = null;

            if (GetProduct(pCode, out tmpProduct) != GigaTouchGlobal.RetCodes.Ok)
                tmpProduct = null;

            if (tmpProduct != null)
            {
                tmpName = GetText(tmpProduct.Id + Products.NamesFirstId);
            }

            return tmpName;
        }

        /// <summary>
        /// Returns -1 without categories; GetCategoryIndex(string) below is the code-based variant
        /// used by SolveDatabaseProblems.
        /// </summary>
        public int GetCategoryIndex(int pId)
        {
            int tmpIndex = -1;

            if (Categories != null)
            {
                tmpIndex = Categories.GetIndex(pId);
            }

            return tmpIndex;
        }

        public XmlCommon_Category GetCategory(int pId)
        {
            XmlCommon_Category tmpItem = null;

            if (GetCategory(pId, out tmpItem) != GigaTouchGlobal.RetCodes.Ok)
                tmpItem = null;

            return tmpItem;
        }

        /// <summary>
        /// Without a category collection the caller gets a new empty category rather than null;
        /// otherwise the document's lookup result.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetCategory(int pId, out XmlCommon_Category pCategory)
        {
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;


            pCategory = new XmlCommon_Category();

            try
            {
                if (pCategory != null && Categories != null)
                {
                    pCategory = databaseGTXml.GetCategory(pId);
                }
            }
            catch (Exception e)
            {
                tmpRetCode = GigaTouchGlobal.WriteException(e);
            }

            return tmpRetCode;
        }

        public int GetCategoryIndex(string pCode)
        {
            int tmpIndex = -1;

            if (Categories != null)
            {
                tmpIndex = Categories.GetIndex(pCode);
            }

            return tmpIndex;
        }

        public XmlCommon_Category GetCategory(string pCode)
        {
            XmlCommon_Category tmpItem = null;

            if (GetCategory(pCode, out tmpItem) != GigaTouchGlobal.RetCodes.Ok)
                tmpItem = null;

            return tmpItem;
        }

        public GigaTouchGlobal.RetCodes GetCategory(string pCode, out XmlCommon_Category pCategory)
        {
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;


            pCategory = new XmlCommon_Category();

            try
            {
                if (pCategory != null && Categories != null)
                {
                    pCategory = databaseGTXml.GetCategory(pCode);
                }
            }
            catch (Exception e)
            {
                tmpRetCode = GigaTouchGlobal.WriteException(e);
            }

            return tmpRetCode;
        }

        /// <summary>
        /// An id of -1, a failed lookup or a null message all count as read-only, so only an
        /// existing message can report false.
        /// </summary>
        public bool IsMessageReadOnly(int pMessageId)
        {
            bool tmpReadOnly = false;
            XmlCommon_Message tmpMessage = null;


            if (pMessageId != -1)
            {

                if (GetMessage(pMessageId, out tmpMessage) == GigaTouchGlobal.RetCodes.Ok && tmpMessage != null)
                {
                    tmpReadOnly = tmpMessage.ReadOnly;
                }
                else
                {
                    tmpReadOnly = true;
                }
            }
            else
            {
                tmpReadOnly = true;
            }


            return tmpReadOnly;
        }



        /// <summary>
        /// When the code changed, links in every category are first rewritten from pOldCode to the
        /// new code, then the product is stored and the document is marked edited. Each step runs
        /// only after the one before succeeded; a null product is ignored and Ok returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveProduct(XmlCommon_Product pProduct, string pOldCode)
        {
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (pProduct != null)
                {
                    if (pProduct.Code != pOldCode)
                        tmpRetCode = UpdateProductCode(pOldCode, pProduct.Code);

                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                        tmpRetCode = Products.SetProduct(pProduct);

                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                        tmpRetCode = databaseGTXml.SetEdited(true);
                }
            }
            catch (Exception e)
            {
                tmpRetCode = GigaTouchGlobal.WriteException(e);
            }

            return tmpRetCode;
        }

        /// <summary>
        /// A changed code triggers UpdateCategoryCode, which rebuilds the products' links from the
        /// category list, before the category is stored and the document marked edited. A null
        /// category is ignored and Ok returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveCategory(XmlCommon_Category pCategory, string pOldCode)
        {
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (pCategory != null)
                {
                    if (pCategory.CodeGT != pOldCode)
                        tmpRetCode = UpdateCategoryCode(pOldCode, pCategory.CodeGT);

                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                        tmpRetCode = Categories.SetCategory(pCategory);

                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                        tmpRetCode = databaseGTXml.SetEdited(true);
                }
            }
            catch (Exception e)
            {
                tmpRetCode = GigaTouchGlobal.WriteException(e);
            }

            return tmpRetCode;
        }

        /// <summary>
        /// Writes only the XML through SaveXml, without Save's loaded check and without moving any
        /// files out of the temporary folder.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveDatabaseGTOnFile(bool forceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;
            
            try
            {
                // Salvataggio xml
                if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    tmpRetCode = SaveXml(forceIfNotEdited);
                }
            }
            catch (Exception e)
            {
                tmpRetCode = GigaTouchGlobal.WriteException(e);
            }

            return tmpRetCode;
        }

        

        /// <summary>
        /// Replaces the text only for a language the message already has, then stores the message;
        /// no new language entry is created. When the message exists but lacks pLanguageId, nothing
        /// changes and Ok is returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveText(int pId, string pText, int pLanguageId)
        {
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Fail;
            XmlCommon_Message tmpMessage = null;
            XmlCommon_MessageText tmpMessageText = null;

            tmpRetCode = GetMessage(pId, out tmpMessage);

            if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok && tmpMessage != null)
            {
                tmpMessageText = tmpMessage.MessageTextList.Find(delegate(XmlCommon_MessageText temp)
                {
                    return temp.LanguageId == pLanguageId;
                });

                if (tmpMessageText != null)
                {
                    tmpMessageText.Text = pText;

                    tmpRetCode = SaveMessage(tmpMessage);
                }
            }

            return tmpRetCode;
        }

        public GigaTouchGlobal.RetCodes SaveMessages(int pDefaultLanguageId)
        {
            return SaveMessages(pDefaultLanguageId, false);
        }

        /// <summary>
        /// Changes the default language first when it differs, then walks every message and stores
        /// the qualifying ones, stopping at the first failure.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveMessages(int pDefaultLanguageId, bool pForceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok && DefaultLanguageId != pDefaultLanguageId)
                {
                    DefaultLanguageId = pDefaultLanguageId;
                }

                if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok && Messages != null && Messages.Messages != null)
                {
                    for (int i = 0; i < Messages.Messages.Count; i++)
                    {
                        // && binds tighter than ||, so this reads Edited || (force && !ReadOnly):
                        // an edited read-only message is still stored, and forcing adds only the
                        // messages that are not read-only.
                        if(Messages.Messages[i].Edited || pForceIfNotEdited && !Messages.Messages[i].ReadOnly)
                            tmpRetCode = SaveMessage(Messages.Messages[i]);

                        if (tmpRetCode != GigaTouchGlobal.RetCodes.Ok)
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                tmpRetCode = GigaTouchGlobal.WriteException(e);
            }

            return tmpRetCode;
        }

        /// <summary>
        /// Stores the message in the collection, then marks the document edited so the next SaveXml
        /// writes it; a null message is ignored.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveMessage(XmlCommon_Message pMessage)
        {
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (pMessage != null)
                {
                    tmpRetCode = Messages.SetMessage(pMessage);

                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                        tmpRetCode = databaseGTXml.SetEdited(true);
                }
            }
            catch (Exception e)
            {
                tmpRetCode = GigaTouchGlobal.WriteException(e);
            }

            return tmpRetCode;
        }

        /// <summary>
        /// Stores the picture definition and marks the document edited; a null picture is ignored.
        /// </summary>
        public GigaTouchGlobal.RetCodes SavePicture(XmlCommon_Picture pPicture)
        {
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (pPicture != null)
                {
                    tmpRetCode = Pictures.SetPicture(pPicture);

                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                        tmpRetCode = databaseGTXml.SetEdited(true);
                }
            }
            catch (Exception e)
            {
                tmpRetCode = GigaTouchGlobal.WriteException(e);
            }

            return tmpRetCode;
        }

        /// <summary>
        /// Delegates to the picture collection; returns Ok without doing anything when there are no
        /// pictures.
        /// </summary>
        public GigaTouchGlobal.RetCodes MoveToRepository()
        {
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;
            
            try
            {
                if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok && Pictures != null)
                {
                    tmpRetCode = Pictures.MoveToRepository();
                }
               
            }
            catch (Exception e)
            {
                tmpRetCode = GigaTouchGlobal.WriteException(e);
            }

            return tmpRetCode;
        }

        /// <summary>
        /// There is no null check on Pictures: without pictures the resulting exception is caught
        /// and turned into a code by WriteException.
        /// </summary>
        public GigaTouchGlobal.RetCodes UpdatePictureLocation(string pTargetPictureName, GigaTouchGlobal.MediaLocation pNewLocation)
        {
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;
            

            try
            {
                tmpRetCode = Pictures.UpdateLocation(pTargetPictureName, pNewLocation);
            }
            catch (Exception e)
            {
                tmpRetCode = GigaTouchGlobal.WriteException(e);
            }

            return tmpRetCode;
        }

        

        /// <summary>
        /// Rewrites every category link whose code equals pOldCode and marks the document edited
        /// for each match; when nothing matches the document is left unmarked. Product entries
        /// themselves are not touched here.
        /// </summary>
        public GigaTouchGlobal.RetCodes UpdateProductCode(string pOldCode, string pNewCode)
        {
            GigaTouchGlobal.RetCodes pRetCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (Categories != null)
                {
                    foreach (XmlCommon_Category tmpCategory in Categories.Categories)
                    {
                        if (tmpCategory.Links != null)
                        {
                            foreach (XmlCommon_LinkToProduct tmpLink in tmpCategory.Links)
                            {
                                if (tmpLink.Code == pOldCode)
                                {
                                    tmpLink.Code = pNewCode;
                                    Edited = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                pRetCode = GigaTouchGlobal.WriteException(e);
            }

            return pRetCode;
        }

        /// <summary>
        /// Rebuilds every product's category links from the current category list rather than
        /// swapping codes one at a time; when there are no products nothing happens and Ok is
        /// returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes UpdateCategoryCode(string pOldCode, string pNewCode)
        {
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (Products != null)
                {
                    tmpRetCode = Products.UpdateLinks(Categories.Categories);
                }
            }
            catch (Exception e)
            {
                tmpRetCode = GigaTouchGlobal.WriteException(e);
            }

            return tmpRetCode;
        }

        /// <summary>
        /// Uses the default product and the name, description, info picture and selection picture
        /// entries at offset 0 of the current machine (BaseIdForCurrentMachine plus each first id)
        /// as templates for the new product.
        /// </summary>
        public GigaTouchGlobal.RetCodes AddFullProduct(out string pNewCode, out string pSelPictureFullName, out string pInfoPictureFullName)
        {
            return AddFullProduct(Database.Products.DefaultProduct, GetMessage(Database.BaseIdForCurrentMachine + Products.NamesFirstId), GetMessage(Database.BaseIdForCurrentMachine + Products.Descriptions1FirstId), GetMessage(Database.BaseIdForCurrentMachine + Products.Descriptions2FirstId), GetPictureDefinition(Database.BaseIdForCurrentMachine + Products.InfoPicturesFirstId), GetPictureDefinition(Database.BaseIdForCurrentMachine + Products.SelectionPicturesFirstId), out pNewCode, out pSelPictureFullName, out pInfoPictureFullName);
        }

        /// <summary>
        /// Passes empty picture names, so the main overload builds them from the new id.
        /// </summary>
        public GigaTouchGlobal.RetCodes AddFullProduct(XmlCommon_Product pBaseProduct, XmlCommon_Message pBaseName, XmlCommon_Message pBaseDescription1, XmlCommon_Message pBaseDescription2, XmlCommon_Picture pBaseInfo, XmlCommon_Picture pBaseSelection, out string pNewCode, out string pSelPictureFullName, out string pInfoPictureFullName)
        {
            return AddFullProduct(pBaseProduct, pBaseName, pBaseDescription1, pBaseDescription2, pBaseInfo, "", pBaseSelection, "", out pNewCode, out pSelPictureFullName, out pInfoPictureFullName);
        }

        /// <summary>
        /// Takes the next free id from Products, or returns ProductLimitReached when FreeId is -1.
        /// It then creates the product, its name and two description messages at
        /// BaseIdForCurrentMachine + newId + each first id, and the selection and info pictures,
        /// each step only after the previous one succeeded. Items created before a failing step
        /// stay in their collections and the failing code is returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes AddFullProduct(XmlCommon_Product pBaseProduct, XmlCommon_Message pBaseName, XmlCommon_Message pBaseDescription1, XmlCommon_Message pBaseDescription2, XmlCommon_Picture pBaseInfo, string pInfoPictureName, XmlCommon_Picture pBaseSelection, string pSelectionPictureName, out string pNewCode, out string pSelPictureFullName, out string pInfoPictureFullName)
        {
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;
            int tmpNewId = -1;
            int tmpDWidth = -1;
            int tmpDHeight = -1;

            pNewCode = "";
            pSelPictureFullName = "";
            pInfoPictureFullName = "";

            // NewCode
            try
            {
                if (Products != null)
                {
                    tmpNewId = Products.FreeId;
                }

                if (tmpNewId != -1)
                {
                    tmpRetCode = Products.CreateProduct(tmpNewId, pBaseProduct, out pNewCode);
                    
                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                        tmpRetCode = Messages.CreateMessage(Database.BaseIdForCurrentMachine + tmpNewId + Products.NamesFirstId, "Product name", Languages, pBaseName);
                    
                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                        tmpRetCode = Messages.CreateMessage(Database.BaseIdForCurrentMachine + tmpNewId + Products.Descriptions1FirstId, "Product description 1", Languages, pBaseDescription1);
                    
                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                        tmpRetCode = Messages.CreateMessage(Database.BaseIdForCurrentMachine + tmpNewId + Products.Descriptions2FirstId, "Product description 2", Languages, pBaseDescription2);

                    
                    // The template picture at offset 0 supplies the design size for the new
                    // picture; both values are -1 when that template is missing.
                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                        GetDefaultDesignSizes(Database.BaseIdForCurrentMachine + Products.SelectionPicturesFirstId, out tmpDWidth, out tmpDHeight);

                    if(tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // An empty name becomes a path from the id padded to three digits, so id 7
                        // gives /ProductSelectionPictures/ProdSel007.jpg; ids above 999 keep all
                        // their digits.
                        if (pSelectionPictureName == "")
                            pSelectionPictureName = "/ProductSelectionPictures/ProdSel" + tmpNewId.ToString("000") + ".jpg";

                        tmpRetCode = Pictures.CreatePicture(Database.BaseIdForCurrentMachine + tmpNewId + Products.SelectionPicturesFirstId, pSelectionPictureName, "Product selection", Database.BaseRepositoryPathForCurrentMachine, Database.BaseUnpackedPathForCurrentMachine, PathManager.GetLinuxDestination(PathManager.Products), pBaseSelection, tmpNewId, tmpDWidth, tmpDHeight, out pSelPictureFullName);
                    }
                    
                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                        GetDefaultDesignSizes(Database.BaseIdForCurrentMachine + Products.InfoPicturesFirstId, out tmpDWidth, out tmpDHeight);

                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // Same naming rule for the info picture: id 7 gives
                        // /ProductInfoPictures/ProdInfo007.jpg.
                        if (pInfoPictureName == "")
                            pInfoPictureName = "/ProductInfoPictures/ProdInfo" + tmpNewId.ToString("000") + ".jpg";

                        tmpRetCode = Pictures.CreatePicture(Database.BaseIdForCurrentMachine + tmpNewId + Products.InfoPicturesFirstId, pInfoPictureName, "Product nutritional info", Database.BaseRepositoryPathForCurrentMachine, Database.BaseUnpackedPathForCurrentMachine, PathManager.GetLinuxDestination(PathManager.Products), pBaseInfo, tmpNewId, tmpDWidth, tmpDHeight, out pInfoPictureFullName);
                    }

                    edited = true;
                }
                else
                {
                    tmpRetCode = GigaTouchGlobal.RetCodes.ProductLimitReached;
                }
            }
            catch (Exception e)
            {
                tmpRetCode = GigaTouchGlobal.WriteException(e);
            }
            

            return tmpRetCode;

        }

        /// <summary>
        /// Removes the product, its three messages and its two pictures, each step only after the
        /// previous one succeeded, then deletes every category link to the product's code. The two
        /// picture file names are returned so the caller can delete the files. pTargetId -1 returns
        /// ProductLimitReached.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemoveFullProduct(int pTargetId, out List<string> pSelectionsToEliminate, out List<string> pInfoToEliminate, out bool pCategoriesEdited)
        {
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;
            string tmpTargetCode = "";

            pSelectionsToEliminate = null;
            pInfoToEliminate = null;
            pCategoriesEdited = false;
            uint tmpConversionIndex = 0;

            // Procedure di rimozione di un prodotto
            try
            {
                if (pTargetId != -1)
                {
                    // The code is read before removal because the link cleanup below matches links
                    // on it.
                    tmpTargetCode = GetProduct(pTargetId).Code;

                    // Messaggi
                    tmpRetCode = Products.RemoveProduct(pTargetId);

                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                        tmpRetCode = Messages.RemoveMessage(Database.BaseIdForCurrentMachine + pTargetId + Products.NamesFirstId);
                    
                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                        tmpRetCode = Messages.RemoveMessage(Database.BaseIdForCurrentMachine + pTargetId + Products.Descriptions1FirstId);
                    
                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                        tmpRetCode = Messages.RemoveMessage(Database.BaseIdForCurrentMachine + pTargetId + Products.Descriptions2FirstId);
                    
                    // Immagini
                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        pSelectionsToEliminate = new List<string>();
                        // File names must be read here, while the definitions still exist, because
                        // RemovePicture drops them next.
                        pSelectionsToEliminate.Add(GetPictureDefinition(Database.BaseIdForCurrentMachine + pTargetId + Products.SelectionPicturesFirstId).FullFileName);
                        pInfoToEliminate = new List<string>();
                        pInfoToEliminate.Add(GetPictureDefinition(Database.BaseIdForCurrentMachine + pTargetId + Products.InfoPicturesFirstId).FullFileName);
                    }
                        

                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                        tmpRetCode = Pictures.RemovePicture(Database.BaseIdForCurrentMachine + pTargetId + Products.SelectionPicturesFirstId);
                    
                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                        tmpRetCode = Pictures.RemovePicture(Database.BaseIdForCurrentMachine + pTargetId + Products.InfoPicturesFirstId);


                    edited = true;

                    //eliminazione degli eventuali links dalle categorie
                    if (Categories != null)
                    {
                        // The link cleanup runs even when an earlier removal step failed.
                        for (int i = 0; i < Categories.Categories.Count; i++)
                        {
                            tmpConversionIndex = 0;
                            if (Categories.Categories[i].Links != null)
                            {
                                // Removing at j and stepping j back keeps the walk on the link
                                // that slid into place, and each kept link gets Id set to its
                                // current index. Example: codes A, X, B with X removed leave A
                                // with Id 0 and B with Id 1.
                                for (int j = 0; j < Categories.Categories[i].Links.Count; j++)
                                {
                                    // Makes progress count
                                    if (Categories.Categories[i].Links[j].Code == tmpTargetCode)
                                    {
                                        pCategoriesEdited = true;

                                        // Removes and makes re-sync
                                        Categories.Categories[i].Links.RemoveAt(j);
                                        j--;

                                        edited = true;
                                        tmpConversionIndex++;
                                    }
                                    else
                                        Categories.Categories[i].Links[j].Id = j;
                                }
                            }
                        }
                    }
                }
                else
                {
                    tmpRetCode = GigaTouchGlobal.RetCodes.ProductLimitReached;
                }
            }
            catch (Exception e)
            {
                tmpRetCode = GigaTouchGlobal.WriteException(e);
            }

            return tmpRetCode;
        }
        
        /// <summary>
        /// Uses the default category plus the name message and picture at offset 0 of the current
        /// machine as templates, with an empty picture name.
        /// </summary>
        public GigaTouchGlobal.RetCodes AddFullCategory(out string pNewCode, out string pPictureFullName)
        {
            return AddFullCategory(Categories.DefaultCategory, GetMessage(Database.BaseIdForCurrentMachine + Categories.NamesFirstId), GetPictureDefinition(Database.BaseIdForCurrentMachine + Categories.PicturesFirstId), "", out pNewCode, out pPictureFullName);
        }

        /// <summary>
        /// Takes the next free category id or returns CategoryLimitReached when FreeId is -1, then
        /// creates the category, its name message and its picture, each only after the previous
        /// step succeeded. Ids follow BaseIdForCurrentMachine + newId + first id, as for products.
        /// </summary>
        public GigaTouchGlobal.RetCodes AddFullCategory(XmlCommon_Category pBaseCategory, XmlCommon_Message pBaseName, XmlCommon_Picture pBasePicture, string pPictureName, out string pNewCode, out string pPictureFullName)
        {
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;
            int tmpNewId = -1;
            int tmpDWidth = -1;
            int tmpDHeight = -1;

            pNewCode = "";
            pPictureFullName = "";

            // NewCode
            try
            {
                if (Categories != null)
                {
                    tmpNewId = Categories.FreeId;
                }

                if (tmpNewId != -1)
                {
                    tmpRetCode = Categories.CreateCategory(tmpNewId, pBaseCategory, out pNewCode);

                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                        tmpRetCode = Messages.CreateMessage(Database.BaseIdForCurrentMachine + tmpNewId + Categories.NamesFirstId, "Category name", Languages, pBaseName);

                    
                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                        GetDefaultDesignSizes(Database.BaseIdForCurrentMachine + Categories.PicturesFirstId, out tmpDWidth, out tmpDHeight);

                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // An empty name becomes /CategoryPictures/Cat followed by the id padded to
                        // three digits, so id 12 gives Cat012.jpg.
                        if (pPictureName == "")
                            pPictureName = "/CategoryPictures/Cat" + tmpNewId.ToString("000") + ".jpg";

                        tmpRetCode = Pictures.CreatePicture(Database.BaseIdForCurrentMachine + tmpNewId + Categories.PicturesFirstId, pPictureName, "Category", Database.BaseRepositoryPathForCurrentMachine, Database.BaseUnpackedPathForCurrentMachine, PathManager.GetLinuxDestination(PathManager.Categories), pBasePicture, tmpNewId, tmpDWidth, tmpDHeight, out pPictureFullName);
                    }

                    edited = true;
                }
                else
                {
                    tmpRetCode = GigaTouchGlobal.RetCodes.CategoryLimitReached;
                }
            }
            catch (Exception e)
            {
                tmpRetCode = GigaTouchGlobal.WriteException(e);
            }


            return tmpRetCode;
        }

        /// <summary>
        /// Removes the category, its name message and its picture, hands back the picture file name
        /// for the caller to delete, then rebuilds product links from the remaining categories.
        /// pTargetId -1 returns CategoryLimitReached. The out list is empty rather than null when
        /// the file name step was not reached.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemoveFullCategory(int pTargetId, out List<string> pFilesToEliminate)
        {
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;

            pFilesToEliminate = new List<string>();


            try
            {
                if (pTargetId != -1)
                {
                    // Messaggi
                    tmpRetCode = Categories.RemoveCategory(pTargetId);
                    
                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                        tmpRetCode = Messages.RemoveMessage(Database.BaseIdForCurrentMachine + pTargetId + Categories.NamesFirstId);
                    
                    // Immagini
                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        pFilesToEliminate = new List<string>();
                        // Read while the definition still exists, since RemovePicture drops it
                        // next.
                        pFilesToEliminate.Add(GetPictureDefinition(Database.BaseIdForCurrentMachine + pTargetId + Categories.PicturesFirstId).FullFileName);
                    }
                        

                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                        tmpRetCode = Pictures.RemovePicture(Database.BaseIdForCurrentMachine + pTargetId + Categories.PicturesFirstId);


                    edited = true;

                    if (Products != null)
                    {
                        tmpRetCode = Products.UpdateLinks(Categories.Categories);
                    }
                }
                else
                {
                    tmpRetCode = GigaTouchGlobal.RetCodes.CategoryLimitReached;
                }
            }
            catch (Exception e)
            {
                tmpRetCode = GigaTouchGlobal.WriteException(e);
            }

            return tmpRetCode;
        }
        
        
        /// <summary>
        /// Checks this instance, reusing it when it is open, with pErrorInMessages set.
        /// </summary>
        public GigaTouchGlobal.RetCodes FullCheck(out List<TestResult> pResults)
        {
            return FullCheck(this, true, out pResults);
        }

        /// <summary>
        /// Passes no database, so a new instance is always version-checked and opened.
        /// </summary>
        public static GigaTouchGlobal.RetCodes FullCheck(bool pErrorInMessages, out List<TestResult> pResults)
        {
            return FullCheck(null, pErrorInMessages, out pResults);
        }

        /// <summary>
        /// Runs the lifecycle on pDatabase, or on a new instance when pDatabase is null or not
        /// opened: version and open (new instance only), syntax, schema (command-line mode only),
        /// load and SetReady, checking for cancellation between steps. Each failed step adds a
        /// TestResult with its localized title, and because every step requires Ok, the first
        /// failure skips the rest. A new instance is closed again only when everything succeeded.
        /// </summary>
        public static GigaTouchGlobal.RetCodes FullCheck(DatabaseGTData pDatabase, bool pErrorInMessages, out List<TestResult> pResults)
        {           
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;

            
            List<string> tmpErrorMessages = new List<string>();
            
            
            
            TestResult tmpTestResults = null;
            
            bool tmpInternalError = false;
            bool tmpLocalDatabase = false;

            pResults = new List<TestResult>();

            pResults = new List<TestResult>();

            try
            {
                // statusOpened is read directly; C# allows access to private fields of another
                // instance of the same class.
                if (pDatabase == null || !pDatabase.statusOpened)
                {
                    tmpLocalDatabase = true;
                    pDatabase = new DatabaseGTData();

                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok && Program.CancelOperationRequested)
                        tmpRetCode = GigaTouchGlobal.RetCodes.OperationCancelled;
                    
                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        tmpRetCode = pDatabase.IsValidVersion(out tmpErrorMessages);

                        if (tmpRetCode != GigaTouchGlobal.RetCodes.Ok)
                        {
                            tmpInternalError = true;

                            tmpTestResults = new TestResult();
                            tmpTestResults.Title = LocalizationManager.GetString("DatabaseOperation_VersionCheck");
                            // Details are the problem text, the suggested solution followed by a
                            // line break, then the step's own messages.
                            tmpTestResults.AddDetail(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(tmpRetCode));
                            tmpTestResults.AddDetail(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(tmpRetCode) + Environment.NewLine);
                            tmpTestResults.AddDetails(tmpErrorMessages);
                            tmpTestResults.Status = GigaTouchGlobal.TestResultStatus.Errors;

                            pResults.Add(tmpTestResults);
                            tmpTestResults = null;
                            tmpErrorMessages = new List<string>();
                        }
                    }

                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok && Program.CancelOperationRequested)
                        tmpRetCode = GigaTouchGlobal.RetCodes.OperationCancelled;
                    
                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        tmpRetCode = pDatabase.Open(out tmpErrorMessages);

                        if (tmpRetCode != GigaTouchGlobal.RetCodes.Ok)
                        {
                            tmpInternalError = true;

                            tmpTestResults = new TestResult();
                            tmpTestResults.Title = LocalizationManager.GetString("DatabaseOperation_Open");
                            tmpTestResults.AddDetail(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(tmpRetCode));
                            tmpTestResults.AddDetail(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(tmpRetCode) + Environment.NewLine);
                            tmpTestResults.AddDetails(tmpErrorMessages);
                            tmpTestResults.Status = GigaTouchGlobal.TestResultStatus.Errors;

                            pResults.Add(tmpTestResults);
                            tmpTestResults = null;
                            tmpErrorMessages = new List<string>();
                        }
                    }

                    
                }

                if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok && Program.CancelOperationRequested)
                    tmpRetCode = GigaTouchGlobal.RetCodes.OperationCancelled;

                if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    tmpRetCode = pDatabase.IsValidSyntax(out tmpErrorMessages);

                    if (tmpRetCode != GigaTouchGlobal.RetCodes.Ok)
                    {
                        tmpInternalError = true;

                        tmpTestResults = new TestResult();
                        tmpTestResults.Title = LocalizationManager.GetString("DatabaseOperation_SyntaxCheck");
                        // Syntax and schema results list only the checker messages, without
                        // problem and solution lines.
                        tmpTestResults.AddDetails(tmpErrorMessages);
                        tmpTestResults.Status = GigaTouchGlobal.TestResultStatus.Errors;

                        pResults.Add(tmpTestResults);
                        tmpTestResults = null;
                        tmpErrorMessages = new List<string>();
                    }
                    
                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok && Program.CancelOperationRequested)
                        tmpRetCode = GigaTouchGlobal.RetCodes.OperationCancelled;

                    // The schema step runs only in command-line mode; otherwise the flow goes
                    // straight to Load.
                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok && Program.CommandLineMode)
                    {
                        tmpRetCode = pDatabase.IsValidSchema(out tmpErrorMessages);

                        if (tmpRetCode != GigaTouchGlobal.RetCodes.Ok)
                        {
                            tmpInternalError = true;

                            tmpTestResults = new TestResult();
                            tmpTestResults.Title = LocalizationManager.GetString("DatabaseOperation_SchemaCheck");
                            tmpTestResults.AddDetails(tmpErrorMessages);
                            tmpTestResults.Status = GigaTouchGlobal.TestResultStatus.Errors;

                            pResults.Add(tmpTestResults);
                            tmpTestResults = null;
                            tmpErrorMessages = new List<string>();
                        }
                    }
                }

                if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok && Program.CancelOperationRequested)
                    tmpRetCode = GigaTouchGlobal.RetCodes.OperationCancelled;

                if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Load needs statusOpened, which the open step above sets on a new instance; a
                    // passed-in database already had it.
                    tmpRetCode = pDatabase.Load(out tmpErrorMessages);

                    if (tmpRetCode != GigaTouchGlobal.RetCodes.Ok)
                    {
                        tmpInternalError = true;

                        tmpTestResults = new TestResult();
                        tmpTestResults.Title = LocalizationManager.GetString("DatabaseOperation_Load");
                        tmpTestResults.AddDetail(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(tmpRetCode));
                        tmpTestResults.AddDetail(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(tmpRetCode) + Environment.NewLine);
                        tmpTestResults.AddDetails(tmpErrorMessages);
                        tmpTestResults.Status = GigaTouchGlobal.TestResultStatus.Errors;

                        pResults.Add(tmpTestResults);
                        tmpTestResults = null;
                        tmpErrorMessages = new List<string>();
                    }
                }

                if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok && Program.CancelOperationRequested)
                    tmpRetCode = GigaTouchGlobal.RetCodes.OperationCancelled;
               

                if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    tmpRetCode = pDatabase.SetReady();
                }
                else
                {
                    // With pErrorInMessages set, a failure other than cancellation becomes
                    // TestNotPassed for a super user after a step failure, and FailButTraced
                    // otherwise; cancellation keeps OperationCancelled. Without pErrorInMessages
                    // the failing step's own code is returned.
                    if (pErrorInMessages && tmpRetCode != GigaTouchGlobal.RetCodes.OperationCancelled)
                    {
                        if (tmpInternalError)
                        {
                            if (Program.SuperUser)
                            {
                                tmpRetCode = GigaTouchGlobal.RetCodes.TestNotPassed;
                            }
                            else
                            {
                                tmpRetCode = GigaTouchGlobal.RetCodes.FailButTraced;
                            }
                        }
                        else
                        {
                            tmpRetCode = GigaTouchGlobal.RetCodes.FailButTraced;
                        }
                    }
                }

                // Only a new instance that reached Ok is closed; a passed-in database is left in
                // the Ready state for its owner.
                if (tmpLocalDatabase && tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    tmpRetCode = pDatabase.Close();
                }
            }
            catch (Exception e)
            {
                tmpRetCode = GigaTouchGlobal.WriteException(e);
            }

            return tmpRetCode;
        }

        /// <summary>
        /// When this instance is open nothing is checked, and the result is Ok with an empty list.
        /// </summary>
        public GigaTouchGlobal.RetCodes FastCheck(out List<TestResult> pResults)
        {
            return FastCheck(this, true, out pResults);
        }

        public static GigaTouchGlobal.RetCodes FastCheck(bool pErrorInMessages, out List<TestResult> pResults)
        {
            return FastCheck(null, pErrorInMessages, out pResults);
        }

        /// <summary>
        /// Only the version and open steps are tried, and only for a new instance, which is closed
        /// again when both succeed. A passed-in opened database is returned Ok untouched. Failures
        /// add TestResults as in FullCheck, but pErrorInMessages does not alter the returned code.
        /// </summary>
        public static GigaTouchGlobal.RetCodes FastCheck(DatabaseGTData pDatabase, bool pErrorInMessages, out List<TestResult> pResults)
        {           
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;

            
            List<string> tmpErrorMessages = new List<string>();
            
            
            
            TestResult tmpTestResults = null;
            
            bool tmpLocalDatabase = false;

            pResults = new List<TestResult>();

            try
            {
                if (pDatabase == null || !pDatabase.statusOpened)
                {
                    tmpLocalDatabase = true;
                    pDatabase = new DatabaseGTData();

                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok && Program.CancelOperationRequested)
                        tmpRetCode = GigaTouchGlobal.RetCodes.OperationCancelled;
                    
                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        tmpRetCode = pDatabase.IsValidVersion(out tmpErrorMessages);

                        if (tmpRetCode != GigaTouchGlobal.RetCodes.Ok)
                        {
                            tmpTestResults = new TestResult();
                            tmpTestResults.Title = LocalizationManager.GetString("DatabaseOperation_VersionCheck");
                            tmpTestResults.AddDetail(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(tmpRetCode));
                            tmpTestResults.AddDetail(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(tmpRetCode) + Environment.NewLine);
                            tmpTestResults.AddDetails(tmpErrorMessages);
                            tmpTestResults.Status = GigaTouchGlobal.TestResultStatus.Errors;

                            pResults.Add(tmpTestResults);
                            tmpTestResults = null;
                            tmpErrorMessages = new List<string>();
                        }
                    }

                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok && Program.CancelOperationRequested)
                        tmpRetCode = GigaTouchGlobal.RetCodes.OperationCancelled;
                    
                    if (tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        tmpRetCode = pDatabase.Open(out tmpErrorMessages);

                        if (tmpRetCode != GigaTouchGlobal.RetCodes.Ok)
                        {
                            tmpTestResults = new TestResult();
                            tmpTestResults.Title = LocalizationManager.GetString("DatabaseOperation_Open");
                            tmpTestResults.AddDetail(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(tmpRetCode));
                            tmpTestResults.AddDetail(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(tmpRetCode) + Environment.NewLine);
                            tmpTestResults.AddDetails(tmpErrorMessages);
                            tmpTestResults.Status = GigaTouchGlobal.TestResultStatus.Errors;

                            pResults.Add(tmpTestResults);
                            tmpTestResults = null;
                            tmpErrorMessages = new List<string>();
                        }
                    }

                    
                }

                if (tmpLocalDatabase && tmpRetCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    tmpRetCode = pDatabase.Close();
                }
            }
            catch (Exception e)
            {
                tmpRetCode = GigaTouchGlobal.WriteException(e);
            }

            return tmpRetCode;
        }

        /// <summary>
        /// Checks each product and each category with its own GetStatus, passing the other
        /// collection, whether its code is unique, and for products the description 1 text, for
        /// categories the name text; any status other than Available becomes an issue with the
        /// DoNothing action. A second pass flags each category link whose product code cannot be
        /// found. An empty result is turned into null, so callers test for null.
        /// </summary>
        public GigaTouchGlobal.RetCodes CheckDatabaseProblems(out List<DatabaseIssue> pIssues)
        {
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;
            GigaTouchGlobal.DatabaseElementStatus tmpStatus = GigaTouchGlobal.DatabaseElementStatus.Available;

            pIssues = new List<DatabaseIssue>();
            
            try
            {
                if (Products != null)
                {
                    for (int i = 0; i < Products.Products.Count; i++)
                    {
                        tmpStatus = Products.Products[i].GetStatus(Categories, false, Products.ProductCodeIsUnique(Products.Products[i].Code), GetText(Products.Products[i].Id + Products.Descriptions1FirstId));

                        if (tmpStatus != GigaTouchGlobal.DatabaseElementStatus.Available)
                        {
                            pIssues.Add(new DatabaseIssue(GigaTouchGlobal.PackageContentType.ProductSettings, tmpStatus, Products.Products[i].Code, GetText(Products.Products[i].Id + Products.NamesFirstId), "", "", GigaTouchGlobal.DatabaseElementSolution.DoNothing));
                        }
                    }
                }

                if (Categories != null)
                {
                    for (int i = 0; i < Categories.Categories.Count; i++)
                    {
                        tmpStatus = Categories.Categories[i].GetStatus(Products, false, Categories.CategoryCodeIsUnique(Categories.Categories[i].CodeGT), GetText(Categories.Categories[i].Id + Categories.NamesFirstId));

                        if (tmpStatus != GigaTouchGlobal.DatabaseElementStatus.Available)
                        {
                            pIssues.Add(new DatabaseIssue(GigaTouchGlobal.PackageContentType.CategorySettings, tmpStatus, Categories.Categories[i].CodeGT, GetText(Categories.Categories[i].Id + Categories.NamesFirstId), "", "", GigaTouchGlobal.DatabaseElementSolution.DoNothing));
                        }
                    }


                    // Additional category/product check:
                    for (int i = 0; i < Categories.Categories.Count; i++)
                    {
                        if (Categories.Categories[i].Links != null)
                        {
                            for (int j = 0; j < Categories.Categories[i].Links.Count; j++)
                            {
                                // A link counts as broken when GetProduct returns null for its
                                // code; the issue records the link code and a label made of the
                                // link's Id and code.
                                if (GetProduct(Categories.Categories[i].Links[j].Code) == null)
                                {
                                    tmpStatus = GigaTouchGlobal.DatabaseElementStatus.Error_Category_BadProdReference;
                                    pIssues.Add(new DatabaseIssue(GigaTouchGlobal.PackageContentType.CategorySettings, tmpStatus, Categories.Categories[i].CodeGT, GetText(Categories.Categories[i].Id + Categories.NamesFirstId), Categories.Categories[i].Links[j].Code, LocalizationManager.GetString("Link") + ": " + Categories.Categories[i].Links[j].Id + " " + Categories.Categories[i].Links[j].Code, GigaTouchGlobal.DatabaseElementSolution.DoNothing));
                                }
                            }
                        }
                    }
                }

                if (pIssues != null && pIssues.Count == 0)
                {
                    pIssues = null;
                }

            }
            catch (Exception e)
            {
                tmpRetCode = GigaTouchGlobal.WriteException(e);
            }

           

            return tmpRetCode;
        }

        /// <summary>
        /// Runs detection through the ref overload with a null list. The repair switch acts only on
        /// RemoveFaultyDetail, while CheckDatabaseProblems creates its issues with DoNothing; each
        /// issue found is returned in its string form, and the list is null when there are none.
        /// </summary>
        public GigaTouchGlobal.RetCodes SolveDatabaseProblems(out List<string> tmpErrorMessages)
        {
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;
            List<DatabaseIssue> tmpIssues = null;

            tmpErrorMessages = new List<string>();

            tmpRetCode = SolveDatabaseProblems(ref tmpIssues);

            if (tmpIssues != null)
            {
                for (int i = 0; i < tmpIssues.Count; i++)
                {
                    tmpErrorMessages.Add(tmpIssues[i].ToString());
                }
            }

            if (tmpErrorMessages.Count == 0)
                tmpErrorMessages = null;

            return tmpRetCode;
        }

        /// <summary>
        /// Acts on each issue whose Action is RemoveFaultyDetail; a null list is first filled by
        /// CheckDatabaseProblems, and a failed detection empties it. The index is looked up again
        /// by code for every issue, so removals made for earlier issues cannot shift later ones
        /// onto the wrong item, and an item already gone gives -1 and is skipped.
        /// </summary>
        public GigaTouchGlobal.RetCodes SolveDatabaseProblems(ref List<DatabaseIssue> pIssues)
        {
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;
            int tmpIndex = -1;
            try
            {
                if (pIssues == null)
                {
                    tmpRetCode = CheckDatabaseProblems(out pIssues);
                }

                if (tmpRetCode != GigaTouchGlobal.RetCodes.Ok)
                    pIssues = null;

                if (pIssues != null)
                {
                    for (int i = 0; i < pIssues.Count; i++)
                    {
                        switch (pIssues[i].Action)
                        {
                            case GigaTouchGlobal.DatabaseElementSolution.RemoveFaultyDetail:
                                switch (pIssues[i].Type)
                                {
                                    case GigaTouchGlobal.PackageContentType.ProductSettings:
                                        tmpIndex = GetProductIndex(pIssues[i].ElementCode);

                                        if (tmpIndex != -1)
                                        {
                                            switch (pIssues[i].Status)
                                            {
                                                case GigaTouchGlobal.DatabaseElementStatus.Inactive_Product_Obsolete:
                                                    // An obsolete product is reactivated by clearing the
                                                    // flag rather than removed; read-only products are
                                                    // left as they are.
                                                    Products.Products[tmpIndex].Obsolete = false;
                                                    pIssues[i].ActionResult = LocalizationManager.GetString("Changed_Flag");
                                                    Edited = true;
                                                    break;
                                                case GigaTouchGlobal.DatabaseElementStatus.Inactive_Product_ReadOnly:

                                                    break;
                                                case GigaTouchGlobal.DatabaseElementStatus.Warning_Product_NoLinks:
                                                case GigaTouchGlobal.DatabaseElementStatus.Warning_Product_OnlyDefaultLinks:
                                                case GigaTouchGlobal.DatabaseElementStatus.Error_Product_NoLinks:
                                                case GigaTouchGlobal.DatabaseElementStatus.Error_Product_BadCode:
                                                case GigaTouchGlobal.DatabaseElementStatus.Error_Product_NoDescription1:
                                                    // Only the product entry leaves the list; its
                                                    // messages, pictures and the category links to its
                                                    // code stay in their collections.
                                                    Products.Products.RemoveAt(tmpIndex);
                                                    pIssues[i].ActionResult = LocalizationManager.GetString("Removed_Prod");
                                                    Edited = true;
                                                    break;
                                            }
                                        }
                                        break;
                                    case GigaTouchGlobal.PackageContentType.CategorySettings:
                                        tmpIndex = GetCategoryIndex(pIssues[i].ElementCode);

                                        if (tmpIndex != -1)
                                        {
                                            switch (pIssues[i].Status)
                                            {
                                                case GigaTouchGlobal.DatabaseElementStatus.Inactive_Category_NotVisible:
                                                    // A hidden category is made visible rather than
                                                    // removed; read-only categories are left as they
                                                    // are.
                                                    Categories.Categories[tmpIndex].Visible = true;
                                                    pIssues[i].ActionResult = LocalizationManager.GetString("Changed_Flag");
                                                    Edited = true;
                                                    break;
                                                case GigaTouchGlobal.DatabaseElementStatus.Inactive_Category_ReadOnly:

                                                    break;
                                                case GigaTouchGlobal.DatabaseElementStatus.Error_Category_BadProdReference:
                                                        if(Categories.Categories[tmpIndex].Links != null)
                                                        {
                                                            for (int j = 0; j < Categories.Categories[tmpIndex].Links.Count; j++)
                                                            {
                                                                if (Categories.Categories[tmpIndex].Links[j].Code == pIssues[i].DetailCode)
                                                                {
                                                                    Categories.Categories[tmpIndex].Links.RemoveAt(j);
                                                                }
                                                            }
                                                        }

                                                    pIssues[i].ActionResult = LocalizationManager.GetString("Removed_CatProd");
                                                    Edited = true;
                                                break;
                                                case GigaTouchGlobal.DatabaseElementStatus.Warning_Category_NoLinks:
                                                case GigaTouchGlobal.DatabaseElementStatus.Warning_Category_OnlyDefaultLinks:
                                                case GigaTouchGlobal.DatabaseElementStatus.Error_Category_BadCode:
                                                case GigaTouchGlobal.DatabaseElementStatus.Error_Category_NoName:
                                                    // Only the category entry leaves the list; its name
                                                    // message, picture and product links stay in their
                                                    // collections.
                                                    Categories.Categories.RemoveAt(tmpIndex);
                                                    pIssues[i].ActionResult = LocalizationManager.GetString("Removed_Cat");
                                                    Edited = true;
                                                    break;
                                            }
                                            
                                        }
                                        break;
                                    default:
                                        break;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }

            }
            catch (Exception e)
            {
                tmpRetCode = GigaTouchGlobal.WriteException(e);
            }

            return tmpRetCode;
        }


        /// <summary>
        /// Renumbers products in list order to i + start + pBaseOffset, where start is 1 when no
        /// product has id 0 and 0 otherwise; products with id 0 keep it. Each changed product moves
        /// its three messages and two pictures from the old id to the new one. Example with offset
        /// 0, no id 0 and ids 1, 4, 9: 1 stays, 4 becomes 2, 9 becomes 3, and the name message at 4
        /// + NamesFirstId moves to 2 + NamesFirstId.
        /// </summary>
        public GigaTouchGlobal.RetCodes ReassignProductIds(int pBaseOffset)
        {
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;
            int tmpLastId = -1;
            int tmpFirstElement = 0;

            try
            {
                if (Products != null && Products.Products != null)
                {
                    if (GetProduct(0) == null)
                    {
                        tmpFirstElement++;
                    }

                    for (int i = 0; i < Products.Products.Count; i++)
                    {
                        // Skipping id 0 and ids already in place leaves the messages and pictures
                        // of unchanged products untouched.
                        if (Products.Products[i].Id != 0 && Products.Products[i].Id != i + tmpFirstElement + pBaseOffset)
                        {
                            tmpLastId = Products.Products[i].Id;
                            Products.Products[i].Id = i + tmpFirstElement + pBaseOffset;

                            Messages.ChangeId(tmpLastId + Products.NamesFirstId, i + tmpFirstElement + Products.NamesFirstId + pBaseOffset);

                            Messages.ChangeId(tmpLastId + Products.Descriptions1FirstId, i + tmpFirstElement + Products.Descriptions1FirstId + pBaseOffset);

                            Messages.ChangeId(tmpLastId + Products.Descriptions2FirstId, i + tmpFirstElement + Products.Descriptions2FirstId + pBaseOffset);

                            Pictures.ChangeId(tmpLastId + Products.InfoPicturesFirstId, i + tmpFirstElement + Products.InfoPicturesFirstId + pBaseOffset);
                            Pictures.ChangeId(tmpLastId + Products.SelectionPicturesFirstId, i + tmpFirstElement + Products.SelectionPicturesFirstId + pBaseOffset);

                        }
                    }
                }
            }
            catch (Exception e)
            {
                tmpRetCode = GigaTouchGlobal.WriteException(e);
            }

            return tmpRetCode;
        }

        /// <summary>
        /// Same renumbering for categories, moving each changed category's name message and
        /// picture. Example: an id-0 category at index 0 and one with id 5 at index 1 give start 0,
        /// so id 5 becomes 1.
        /// </summary>
        public GigaTouchGlobal.RetCodes ReassignCategoryIds(int pBaseOffset)
        {
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;
            int tmpLastId = -1;
            int tmpFirstElement = 0;

            try
            {
                if (Categories != null && Categories.Categories != null)
                {
                    if (GetCategory(0) == null)
                    {
                        tmpFirstElement++;
                    }

                    for (int i = 0; i < Categories.Categories.Count; i++)
                    {
                        if (Categories.Categories[i].Id != 0 && Categories.Categories[i].Id != i + tmpFirstElement + pBaseOffset)
                        {
                            tmpLastId = Categories.Categories[i].Id;
                            Categories.Categories[i].Id = i + tmpFirstElement + pBaseOffset;

                            Messages.ChangeId(tmpLastId + Categories.NamesFirstId, i + tmpFirstElement + Categories.NamesFirstId + pBaseOffset);


                            Pictures.ChangeId(tmpLastId + Categories.PicturesFirstId, i + tmpFirstElement + Categories.PicturesFirstId + pBaseOffset);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                tmpRetCode = GigaTouchGlobal.WriteException(e);
            }

            return tmpRetCode;
        }

        
        /// <summary>
        /// Joins the linked products' names with "; ". The separator is skipped while the result is
        /// still empty, so names "" then "Tea" give "Tea", while "Tea" then "" give "Tea; ".
        /// </summary>
        public string GetLinkedLabelsString(List<XmlCommon_LinkToProduct> pLinks)
        {
            string tmpResult = "";
            if (pLinks != null)
            {
                for (int i = 0; i < pLinks.Count; i++)
                {
                    if (tmpResult != "")
                        tmpResult += "; ";

                    tmpResult += GetProductName(pLinks[i].Code);
                }
            }

            return tmpResult;
        }
    }
}
