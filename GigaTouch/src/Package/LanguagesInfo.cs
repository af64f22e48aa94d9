/*
 * Manages a package's language data: a structure descriptor plus three XML documents for
 * languages, messages and pictures. Each document is opened from the unpacked folder, validated,
 * loaded, made ready, and later saved back or closed. The status field holds the current stage and
 * every stage method overwrites it, while statusOpened and statusLoaded record that Open and Load
 * succeeded. The code expects Open, then the version, structure, syntax and schema checks, then
 * Load, IsValidLogic and SetReady. On top of that sit message-text and picture lookups, which go
 * to the language documents only when an id falls inside their MinId..MaxId range. Edits are
 * written into the in-memory documents and marked as edited, so a later Save or SaveXmls writes
 * them to disk.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using GigaTouch.GTGlobal;
using GigaTouch.Localization;
using GigaTouch.XmlConversion;
using Infragistics.Win;
using Infragistics.Win.Misc;

namespace GigaTouch.Package
{
    /// <summary>
    /// Languct RAII object. Load lanct xml and provides task management and data access.
    /// </summary>
    public class LanguagesInfo
    {
        #region Fields

        /// <summary>
        /// Each document is created by Open only when its field is still null, so a second Open
        /// reuses the same objects. Most accessors below test for null before they use them.
        /// </summary>
        private XmlLanguages languagesXml;
        private XmlMessagesLang messagesLangXml;
        private XmlPicturesLang picturesLangXml;

        /// <summary>
        /// A new checker is built on every IsValidSchema or IsValidSyntax call, so these fields
        /// hold only the last instance.
        /// </summary>
        private SchemaChecker schemaChecker;
        private SyntaxChecker syntaxChecker;

        /// <summary>
        /// Open sets statusOpened and Load sets statusLoaded, each only on success, and only a
        /// successful Close clears both. Load requires statusOpened, while SetReady and Save
        /// require statusLoaded, independent of the later values of status.
        /// </summary>
        private bool statusOpened;
        private bool statusLoaded;

        /// <summary>
        /// Stored as given, possibly with a trailing separator. The RepositoryPath and UnpackedPath
        /// properties trim that separator each time they are read.
        /// </summary>
        private string repositoryPath = "";
        private string unpackedPath = "";
        /// <summary>
        /// Replaced by a new instance on every Open. LoadAdditionalInfo walks its module list, and
        /// Save clears the Edited flag on each module after a successful save.
        /// </summary>
        private LanguagesStructure structure;

        /// <summary>
        /// Every stage method sets an in-progress value on entry and a completed value only on
        /// success, so after a failure the field is left at the in-progress value.
        /// </summary>
        private GigaTouchGlobal.XmlStatus status = GigaTouchGlobal.XmlStatus.Closed;

        /// <summary>
        /// -1 means no language chosen. GetText skips the matching step of its fallback chain for
        /// any id equal to -1.
        /// </summary>
        private int defaultLanguageId = -1;
        private int currentLanguageId = -1;

        #endregion

        #region Properties

        #region InfoFromXml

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

        public LanguagesStructure Structure
        {
            get { return structure; }
            set { structure = value; }
        }

        public XmlLanguages LanguagesXml
        {
            get { return languagesXml; }
            set { languagesXml = value; }
        }

        public XmlMessagesLang MessagesLangXml
        {
            get { return messagesLangXml; }
            set { messagesLangXml = value; }
        }
        
        public XmlPicturesLang PicturesLangXml
        {
            get { return picturesLangXml; }
            set { picturesLangXml = value; }
        }

        public XmlLanguages_Languages Languages
        {
            // A null-safe pass-through to the Languages node; the setter is silently ignored until
            // LanguagesXml exists.
            get { return LanguagesXml == null ? null : LanguagesXml.Languages; }
            set { if (LanguagesXml != null) LanguagesXml.Languages = value; }
        }

        public XmlLanguages_Messages MessagesLang
        {
            get { return MessagesLangXml == null ? null : MessagesLangXml.Messages; }
            set { if (MessagesLangXml != null) MessagesLangXml.Messages = value; }
        }

        public XmlLanguages_Pictures PicturesLang
        {
            get { return PicturesLangXml == null ? null : PicturesLangXml.Pictures; }
            set { if (PicturesLangXml != null) PicturesLangXml.Pictures = value; }
        }

        public bool HasLanguages
        {
            get { return LanguagesXml != null; }
        }

        public int DefaultLanguageId
        {
            get { return defaultLanguageId; }
            set { defaultLanguageId = value; }
        }

        public int CurrentLanguageId
        {
            get { return currentLanguageId; }
            set { currentLanguageId = value; }
        }

        public int LanguctInitMarker
        {
            // Reads 0 when no Languages node is loaded, so callers cannot tell an unloaded
            // document from a marker that really is 0.
            get { return Languages == null ? 0 : Languages.InitMarker; }
            set { if (Languages != null) Languages.InitMarker = value; }
        }

        public FlexibleVersion LanguctStructureVersion
        {
            // When no Languages node is loaded, the global default version is returned instead of
            // null.
            get { return Languages == null ? GigaTouchGlobal.DefaultValue_Version : Languages.StructureVersion; }
        }

        public string LanguctMachineType
        {
            // When no Languages node is loaded, a fixed literal is returned, never null.
            get { return Languages == null ? "FF" : Languages.MachineType; }
        }

        #endregion

        #region FilesPath

        public string RepositoryPath
        {
            // Trailing separators are removed on each read; for example, a stored "Repo\\" with a
            // backslash separator reads back as "Repo".
            get { return repositoryPath.TrimEnd(PathManager.DIRECTORY_SEPARATOR_CHAR); }
        }

        public string UnpackedPath
        {
            get { return unpackedPath.TrimEnd(PathManager.DIRECTORY_SEPARATOR_CHAR); }
        }

        private string XmlPath
        {
            // All XML reads and writes are built from this folder, so changing the unpacked path
            // (SetPaths, Move) changes where every document is opened and saved.
            get { return UnpackedPath + PathManager.DIRECTORY_SEPARATOR_STRING + PathManager.Settings; }
        }

        #endregion

        #endregion

        #region Interface

        /// <summary>
        /// Only stores the two paths; nothing is read from disk until Open.
        /// </summary>
        public LanguagesInfo(string pRepositoryPath, string pUnpackedPath)
        {
            Init_LanguagesInfo(pRepositoryPath, pUnpackedPath);
        }

        #region Maintenance

        /// <summary>
        /// Update internal paths of languages info package.
        /// </summary>
        /// <param name="pRepositoryPath"></param>
        /// <param name="pUnpackedPath"></param>
        private void Init_LanguagesInfo(string pRepositoryPath, string pUnpackedPath)
        {
            // Both fields are simply replaced. Move calls this too, so the next XmlPath read
            // points at the new folder.
            repositoryPath = pRepositoryPath;
            unpackedPath = pUnpackedPath;
        }

        /// <summary>
        /// Picks both paths from where pFullPath lies and checks the folders exist. The fields are
        /// overwritten before the existence check, so they keep the new values even when
        /// MMIDoesNotExist is returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetPaths(string pFullPath)
        {
            var ret = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // The cases are tested as substrings in this order, so a path containing the temp
                // path is treated as temp even if it also contains the repository path.
                if (pFullPath.Contains(TemporaryFilesManager.TempPath)) // Temp
                {
                    repositoryPath = TemporaryFilesManager.TempPath.TrimEnd(PathManager.DIRECTORY_SEPARATOR_CHAR);
                    unpackedPath = repositoryPath;

                    // Failure is assumed first and turned into Ok only when the folder check
                    // passes.
                    ret = GigaTouchGlobal.RetCodes.MMIDoesNotExist;
                    if (SystemUtil.FolderExists(repositoryPath))
                        ret = GigaTouchGlobal.RetCodes.Ok;
                }
                else if (pFullPath.Contains(PathManager.RepositoryPath)) // Repository
                {
                    repositoryPath = PathManager.RepositoryPath.TrimEnd(PathManager.DIRECTORY_SEPARATOR_CHAR);
                    // For a repository path, the package is read from the temp folder, and both
                    // folders must exist for Ok.
                    unpackedPath = TemporaryFilesManager.TempPath.TrimEnd(PathManager.DIRECTORY_SEPARATOR_CHAR);

                    ret = GigaTouchGlobal.RetCodes.MMIDoesNotExist;
                    if (SystemUtil.FolderExists(repositoryPath) && SystemUtil.FolderExists(unpackedPath))
                        ret = GigaTouchGlobal.RetCodes.Ok;
                }
                else // Common folder
                {
                    // Any other folder is used as is, for both the repository and the unpacked
                    // copy.
                    repositoryPath = pFullPath;
                    unpackedPath = repositoryPath;

                    ret = GigaTouchGlobal.RetCodes.MMIDoesNotExist;
                    if (Directory.Exists(repositoryPath))
                        ret = GigaTouchGlobal.RetCodes.Ok;
                }
            }
            catch (Exception e)
            {
                // Any exception is logged and its mapped return code is returned in place of the
                // path result.
                ret = GigaTouchGlobal.WriteException(e);
            }
            return ret;
        }

        #endregion

        #region Loading + Validation

        #region XmlManipulation

        /// <summary>
        /// Create xml definition (Languages.xml, MessagesLang.xml, ...) and check xml syntax (existence of tags and attributes).
        /// </summary>        
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes Open(out List<string> pErrorMessages)
        {
            // Opens the structure and then the three XML documents, gathering their error
            // messages. pErrorMessages stays null when no document reports an error, so callers
            // must null-check it.
            var ret = GigaTouchGlobal.RetCodes.Ok;
            var tmpErrorMessages = (List<string>)null;
            pErrorMessages = null;
            status = GigaTouchGlobal.XmlStatus.Opening;
            try
            {
                structure = new LanguagesStructure();
                // If the structure fails to open, none of the XML documents is touched, and the
                // structure's code is returned.
                ret = structure.Open(XmlPath);

                if(ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (languagesXml == null) languagesXml = new XmlLanguages();
                    // Each document's Open overwrites ret. Errors are judged mainly from the
                    // message lists, and the check after the catch turns any collected message
                    // into MMIOpenFailed.
                    ret = languagesXml.Open(XmlPath.TrimEnd(PathManager.DIRECTORY_SEPARATOR_CHAR) + PathManager.DIRECTORY_SEPARATOR_CHAR + "Settings", "Languages.xml", out tmpErrorMessages);
                    if (tmpErrorMessages.Count > 0)
                    {
                        if (pErrorMessages == null) pErrorMessages = new List<string>();
                        // Groups from different documents are divided by a NewLine entry. For
                        // example, two messages from Languages.xml and one from PicturesLang.xml
                        // give four entries: the two messages, a NewLine, and the one message.
                        if (pErrorMessages.Count > 0) pErrorMessages.Add(Environment.NewLine);
                        pErrorMessages.AddRange(tmpErrorMessages);
                        // A fresh list is assigned before the next Open call fills the out
                        // parameter again.
                        tmpErrorMessages = new List<string>();
                    }

                    if (messagesLangXml == null) messagesLangXml = new XmlMessagesLang();
                    ret = messagesLangXml.Open(XmlPath.TrimEnd(PathManager.DIRECTORY_SEPARATOR_CHAR) + PathManager.DIRECTORY_SEPARATOR_CHAR + "Settings", "MessagesLang.xml", out tmpErrorMessages);
                    if (tmpErrorMessages.Count > 0)
                    {
                        if (pErrorMessages == null) pErrorMessages = new List<string>();
                        if (pErrorMessages.Count > 0) pErrorMessages.Add(Environment.NewLine);
                        pErrorMessages.AddRange(tmpErrorMessages);
                        tmpErrorMessages = new List<string>();
                    }

                    if (picturesLangXml == null) picturesLangXml = new XmlPicturesLang();
                    ret = picturesLangXml.Open(XmlPath.TrimEnd(PathManager.DIRECTORY_SEPARATOR_CHAR) + PathManager.DIRECTORY_SEPARATOR_CHAR + "Settings", "PicturesLang.xml", out tmpErrorMessages);
                    if (tmpErrorMessages.Count > 0)
                    {
                        if (pErrorMessages == null) pErrorMessages = new List<string>();
                        if (pErrorMessages.Count > 0) pErrorMessages.Add(Environment.NewLine);
                        pErrorMessages.AddRange(tmpErrorMessages);
                        tmpErrorMessages = new List<string>();
                    }
                }
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e); 
            }

            // Any collected message fails the whole Open, even if every document returned Ok.
            if (pErrorMessages != null && pErrorMessages.Count > 0) ret = GigaTouchGlobal.RetCodes.MMIOpenFailed;

            // statusOpened is set only here, so Load refuses to run after a failed Open.
            if (ret == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Opened;
                statusOpened = true;
            }
            return ret;
        }

        /// <summary>
        /// Checks xml version against Gigabasic's version.
        /// </summary>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes IsValidVersion(out List<string> tmpErrorMessages)
        {
            // Reads the version straight from the Settings folder, not from the loaded document,
            // and compares it with VersionManager's supported list. The check is skipped and Ok
            // returned when languagesXml is null, that is, before Open.
            var ret = GigaTouchGlobal.RetCodes.Ok;
            FlexibleVersion tmpVersion = null;
            tmpErrorMessages = new List<string>();
            status = GigaTouchGlobal.XmlStatus.CheckingVersion;
            try
            {
                if (languagesXml != null && ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    ret = GigaTouchGlobal.ForceLanguagesVersionRead(XmlPath.TrimEnd(PathManager.DIRECTORY_SEPARATOR_CHAR) + PathManager.DIRECTORY_SEPARATOR_CHAR + "Settings", out tmpVersion);
                    // The support check runs only if the read succeeded, so a read failure is
                    // returned as is.
                    if(ret == GigaTouchGlobal.RetCodes.Ok) ret = VersionManager.IsSupportedLanguageVersion(tmpVersion);

                    // On failure two lines are added: the found version, then the supported
                    // versions.
                    if (ret != GigaTouchGlobal.RetCodes.Ok)
                    {
                        tmpErrorMessages.Add("Selected Languct's version: " + tmpVersion);
                        tmpErrorMessages.Add(LocalizationManager.GetString("GigaTouchLanguagesSupportedVersions") + ": " + VersionManager.DefaultValue_LanguagesSupportedVersionsString);
                    }
                }
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e); 
            }
            // CheckedVersion is set only on Ok. On failure status stays CheckingVersion.
            if (ret == GigaTouchGlobal.RetCodes.Ok) status = GigaTouchGlobal.XmlStatus.CheckedVersion;
            return ret;
        }

        /// <summary>
        /// Check structure of extracted languages info package
        /// </summary>
        /// <param name="tmpErrorMessages"></param>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes IsValidStructure(out List<string> tmpErrorMessages)
        {
            // Checks the folders from the top down: a missing Main folder stops the check before
            // App is looked at, and a missing App folder stops it before Settings. Each missing
            // path adds one message, but the return code stays Ok unless an exception occurs, so
            // callers must inspect the list.
            var ret = GigaTouchGlobal.RetCodes.Ok;
            var tmpPath = "";
            tmpErrorMessages = new List<string>();
            status = GigaTouchGlobal.XmlStatus.CheckingStructure;
            try
            {
                // Checking root folders inside package

                tmpPath = UnpackedPath + PathManager.DIRECTORY_SEPARATOR_STRING + PathManager.Main;
                if (!Directory.Exists(tmpPath))
                    tmpErrorMessages.Add(tmpPath + ": " + LocalizationManager.GetString("UnreachablePath"));
                else
                {
                    tmpPath = UnpackedPath + PathManager.DIRECTORY_SEPARATOR_STRING + PathManager.App;
                    if (!Directory.Exists(tmpPath))
                        tmpErrorMessages.Add(tmpPath + ": " + LocalizationManager.GetString("UnreachablePath"));
                    else
                    {
                        tmpPath = UnpackedPath + PathManager.DIRECTORY_SEPARATOR_STRING + PathManager.Settings;
                        if (!Directory.Exists(tmpPath))
                            tmpErrorMessages.Add(tmpPath + ": " + LocalizationManager.GetString("UnreachablePath"));
                        else
                        {
                            // Checking generic files created by Gigabasic

                            tmpPath = XmlPath + PathManager.DIRECTORY_SEPARATOR_STRING + "Languages.xml";
                            // Both files are tested even if the first is missing, so up to two
                            // messages come from this level. PicturesLang.xml is not checked here.
                            if (!File.Exists(tmpPath))
                                tmpErrorMessages.Add(tmpPath + ": " + LocalizationManager.GetString("UnreachableFile"));

                            tmpPath = XmlPath + PathManager.DIRECTORY_SEPARATOR_STRING + "MessagesLang.xml";
                            if (!File.Exists(tmpPath))
                                tmpErrorMessages.Add(tmpPath + ": " + LocalizationManager.GetString("UnreachableFile"));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e); 
            }
            // Because missing paths do not change ret, status becomes CheckedStructure even when
            // messages were added.
            if (ret == GigaTouchGlobal.RetCodes.Ok) status = GigaTouchGlobal.XmlStatus.CheckedStructure;
            return ret;
        }

        /// <summary>
        /// Check xml syntax (lenght, required values, ...) and references to be preset inside package
        /// </summary>
        /// <param name="pErrorMessages"></param>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes IsValidSyntax(out List<string> pErrorMessages)
        {
            // Runs the syntax check for each document that is currently Opened and gathers all
            // messages. Any message at all forces SyntaxCheckFailed, whatever the individual
            // return codes were.
            var ret = GigaTouchGlobal.RetCodes.Ok;
            var tmpErrorMessages = new List<string>();
            pErrorMessages = new List<string>();
            status = GigaTouchGlobal.XmlStatus.CheckingSyntax;
            try
            {
                syntaxChecker = new SyntaxChecker(Program.Log, SyntaxChecker.SyntaxMsgLanguage.Italiano);
                syntaxChecker.XmlPath = XmlPath;

                // A document that is null, or whose own status is not Opened, is skipped without a
                // message, so syntax checking must happen before that document moves past the
                // Opened stage.
                if (LanguagesXml != null && LanguagesXml.Status == GigaTouchGlobal.XmlStatus.Opened)
                    ret = LanguagesXml.IsValidSyntax(XmlPath.TrimEnd(PathManager.DIRECTORY_SEPARATOR_CHAR) + PathManager.DIRECTORY_SEPARATOR_CHAR + "Settings", syntaxChecker, out tmpErrorMessages);
                if (tmpErrorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(tmpErrorMessages);
                    // A new list replaces the used one so the next out call does not add to it.
                    tmpErrorMessages = new List<string>();
                }

                if (MessagesLangXml != null && MessagesLangXml.Status == GigaTouchGlobal.XmlStatus.Opened)
                    ret = MessagesLangXml.IsValidSyntax(XmlPath.TrimEnd(PathManager.DIRECTORY_SEPARATOR_CHAR) + PathManager.DIRECTORY_SEPARATOR_CHAR + "Settings", syntaxChecker, out tmpErrorMessages);
                if (tmpErrorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(tmpErrorMessages);
                    tmpErrorMessages = new List<string>();
                }

                if (PicturesLangXml != null && PicturesLangXml.Status == GigaTouchGlobal.XmlStatus.Opened)
                    ret = PicturesLangXml.IsValidSyntax(XmlPath.TrimEnd(PathManager.DIRECTORY_SEPARATOR_CHAR) + PathManager.DIRECTORY_SEPARATOR_CHAR + "Settings", syntaxChecker, out tmpErrorMessages);
                if (tmpErrorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(tmpErrorMessages);
                    tmpErrorMessages = new List<string>();
                }
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e); 
            }

            // CheckedSyntax is set only when no messages were gathered. A thrown exception with no
            // messages still returns the exception code, yet marks the status CheckedSyntax.
            if (pErrorMessages.Count > 0)
                ret = GigaTouchGlobal.RetCodes.SyntaxCheckFailed;
            else status = GigaTouchGlobal.XmlStatus.CheckedSyntax;
            return ret;
        }

        /// <summary>
        /// Check xml schema (existence of required values with respect of each different modules).
        /// </summary>
        /// <param name="pErrorMessages"></param>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes IsValidSchema(out List<string> pErrorMessages)
        {
            // Works like IsValidSyntax, using a new SchemaChecker. Only documents whose status is
            // Opened are checked, and any gathered message gives SchemaCheckFailed.
            var ret = GigaTouchGlobal.RetCodes.Ok;
            var tmpErrorMessages = new List<string>();
            pErrorMessages = new List<string>();
            status = GigaTouchGlobal.XmlStatus.CheckingSchema;
            try
            {
                schemaChecker = new SchemaChecker(Program.Log, SchemaChecker.SchemaMsgLanguage.Italiano);
                schemaChecker.XmlPath = XmlPath;
                
                // Passing the Settings folder and the shared checker lets each document report
                // errors against the same XmlPath.
                if (LanguagesXml != null && LanguagesXml.Status == GigaTouchGlobal.XmlStatus.Opened)
                    ret = LanguagesXml.IsValidSchema(XmlPath.TrimEnd(PathManager.DIRECTORY_SEPARATOR_CHAR) + PathManager.DIRECTORY_SEPARATOR_CHAR + "Settings", schemaChecker, out tmpErrorMessages);
                if (tmpErrorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(tmpErrorMessages);
                    tmpErrorMessages = new List<string>();
                }

                if (MessagesLangXml != null && MessagesLangXml.Status == GigaTouchGlobal.XmlStatus.Opened)
                    ret = MessagesLangXml.IsValidSchema(XmlPath.TrimEnd(PathManager.DIRECTORY_SEPARATOR_CHAR) + PathManager.DIRECTORY_SEPARATOR_CHAR + "Settings", schemaChecker, out tmpErrorMessages);
                if (tmpErrorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(tmpErrorMessages);
                    tmpErrorMessages = new List<string>();
                }

                if (PicturesLangXml != null && PicturesLangXml.Status == GigaTouchGlobal.XmlStatus.Opened)
                    ret = PicturesLangXml.IsValidSchema(XmlPath.TrimEnd(PathManager.DIRECTORY_SEPARATOR_CHAR) + PathManager.DIRECTORY_SEPARATOR_CHAR + "Settings", schemaChecker, out tmpErrorMessages);
                if (tmpErrorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(tmpErrorMessages);
                    tmpErrorMessages = new List<string>();
                }
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e);
            }

            // As with syntax, a run that collects no messages marks the stage CheckedSchema.
            if (pErrorMessages.Count > 0)
                ret = GigaTouchGlobal.RetCodes.SchemaCheckFailed;
            else status = GigaTouchGlobal.XmlStatus.CheckedSchema;
            return ret;
        }

        /// <summary>
        /// Deep load all tags and their attributes inside xml.
        /// </summary>
        /// <param name="pErrorMessages"></param>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes Load(out List<string> pErrorMessages)
        {
            // Fully loads the three documents, which requires a prior successful Open.
            // pErrorMessages gets a text only in the not-opened case; load failures are reported
            // by the return code alone.
            var ret = GigaTouchGlobal.RetCodes.Ok;
            pErrorMessages = new List<string>();
            status = GigaTouchGlobal.XmlStatus.Loading;
            try
            {
                if (statusOpened)
                {
                    // The loads run in the order languages, messages, pictures, and the first
                    // non-Ok result stops the rest.
                    if (ret == GigaTouchGlobal.RetCodes.Ok && languagesXml != null)
                        ret = languagesXml.Load(XmlPath.TrimEnd(PathManager.DIRECTORY_SEPARATOR_CHAR) + PathManager.DIRECTORY_SEPARATOR_CHAR + "Settings");

                    if (ret == GigaTouchGlobal.RetCodes.Ok && messagesLangXml != null)
                        ret = messagesLangXml.Load(XmlPath.TrimEnd(PathManager.DIRECTORY_SEPARATOR_CHAR) + PathManager.DIRECTORY_SEPARATOR_CHAR + "Settings");

                    if (ret == GigaTouchGlobal.RetCodes.Ok && picturesLangXml != null)
                        ret = picturesLangXml.Load(XmlPath.TrimEnd(PathManager.DIRECTORY_SEPARATOR_CHAR) + PathManager.DIRECTORY_SEPARATOR_CHAR + "Settings");
                }
                else
                {
                    // Without a successful Open this returns Closed, and status stays Loading.
                    ret = GigaTouchGlobal.RetCodes.Closed;
                    pErrorMessages.Add(LocalizationManager.GetString("UnableToLoadClosedLanguagesInfo"));
                }
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e); 
            }
            // statusLoaded is set only here, and SetReady and Save depend on it.
            if (ret == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Loaded;
                statusLoaded = true;
            }
            return ret;
        }

        /// <summary>
        /// Check logic (references between tags.
        /// </summary>
        /// <param name="pErrorMessages"></param>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes IsValidLogic(out List<string> pErrorMessages)
        {
            // The message list is created empty and nothing here adds to it, so this always
            // returns Ok and sets status to CheckedLogic.
            var ret = GigaTouchGlobal.RetCodes.Ok;
            pErrorMessages = new List<string>();
            status = GigaTouchGlobal.XmlStatus.CheckingLogic;
            
            if (pErrorMessages.Count > 0)
                ret = GigaTouchGlobal.RetCodes.LogicCheckFailed;
            else status = GigaTouchGlobal.XmlStatus.CheckedLogic;
            return ret;
        }

        /// <summary>
        /// Xml are ready to use.
        /// </summary>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes SetReady()
        {
            // Marks every loaded document ready. It requires statusLoaded and a status of Loaded,
            // CheckedLogic or Ready, so it must follow Load or IsValidLogic directly; running a
            // check stage in between leaves the status unmatched, and Fail is returned.
            var ret = GigaTouchGlobal.RetCodes.Fail;
            try
            {
                if (statusLoaded)
                {
                    if (status == GigaTouchGlobal.XmlStatus.Loaded || status == GigaTouchGlobal.XmlStatus.CheckedLogic || status == GigaTouchGlobal.XmlStatus.Ready)
                    {
                        // Starts from Ok only inside the accepted states; each document's SetReady
                        // runs in turn and stops the chain at the first failure.
                        ret = GigaTouchGlobal.RetCodes.Ok;
                        if (ret == GigaTouchGlobal.RetCodes.Ok && languagesXml != null)
                            ret = languagesXml.SetReady();

                        if (ret == GigaTouchGlobal.RetCodes.Ok && messagesLangXml != null)
                            ret = messagesLangXml.SetReady();

                        if (ret == GigaTouchGlobal.RetCodes.Ok && picturesLangXml != null)
                            ret = picturesLangXml.SetReady();

                        // Ready is recorded only when all present documents succeeded.
                        if (ret == GigaTouchGlobal.RetCodes.Ok) status = GigaTouchGlobal.XmlStatus.Ready;
                    }
                }
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e); 
            }
            return ret;
        }

        #endregion

        /// <summary>
        /// Loads the picture data behind a wait indicator, either once per languages-archive module
        /// in the structure or, when the structure has no module list, once directly. Only
        /// pLoadLanguagesInfo decides whether pictures load. The first error or a cancel request
        /// stops the loop.
        /// </summary>
        public GigaTouchGlobal.RetCodes LoadAdditionalInfo(bool pLoadLanguagesInfo, bool pLoadPlanograms, string pFlashPath, string pSDCardPath, string pHddPath, string pUsbPath, out List<string> pErrorMessages)
        {
            var ret = GigaTouchGlobal.RetCodes.Ok;
            var tmpErrorMessages = (List<string>)null;
            pErrorMessages = new List<string>();
            try
            {
                // BeginWaiting is paired with EndWaiting on both the normal and the exception path
                // below.
                GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("LoadingLanguagesInfoData"));

                // A cancel already requested at entry skips all loading and returns
                // OperationCancelled.
                if (Program.CancelOperationRequested) ret = GigaTouchGlobal.RetCodes.OperationCancelled;
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (structure != null && structure.Body.Modules.Modules != null)
                    {
                        foreach (var module in structure.Body.Modules.Modules)
                        {
                            switch (module.SubType)
                            {
                                case VallaNexEnums.MMIModuleSubtype.LanguagesArchive:
                                    {
                                        // PicturesLang.Load gets both the repository Settings
                                        // folder and the unpacked Settings folder, followed by the
                                        // four media roots. Modules of any other subtype load
                                        // nothing.
                                        if (pLoadLanguagesInfo)
                                            ret = PicturesLang.Load(RepositoryPath.TrimEnd(PathManager.DIRECTORY_SEPARATOR_CHAR) + PathManager.DIRECTORY_SEPARATOR_CHAR + PathManager.Settings, unpackedPath.TrimEnd(PathManager.DIRECTORY_SEPARATOR_CHAR) + PathManager.DIRECTORY_SEPARATOR_CHAR + PathManager.Settings, pFlashPath, pSDCardPath, pHddPath, pUsbPath);
                                    } break;
                            }

                            // A failed module adds a Problem line and a Solution line built from
                            // the return code, preceded by a NewLine when earlier messages exist.
                            if (ret != GigaTouchGlobal.RetCodes.Ok)
                            {
                                if (pErrorMessages.Count > 0) pErrorMessages.Add(Environment.NewLine);
                                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
                                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret));
                                if (tmpErrorMessages != null) pErrorMessages.AddRange(tmpErrorMessages);
                                tmpErrorMessages = new List<string>();
                            }

                            // The cancel flag is checked after each module, so a cancel takes
                            // effect between modules, not during one.
                            if (ret == GigaTouchGlobal.RetCodes.Ok && Program.CancelOperationRequested) ret = GigaTouchGlobal.RetCodes.OperationCancelled;
                            if (ret != GigaTouchGlobal.RetCodes.Ok) break;

                            // When the user setting is on, memory optimization runs after each
                            // successful module.
                            if (Program.UserConfig.LoadThumbsWhileOpening) GigaTouchGlobal.PerformMemoryOptimization();
                        }
                    }
                    else
                    {
                        // Without a module list there is one cancel check and a single picture
                        // load, with no entries added to pErrorMessages on failure.
                        if (ret == GigaTouchGlobal.RetCodes.Ok && Program.CancelOperationRequested) ret = GigaTouchGlobal.RetCodes.OperationCancelled;
                        if (ret == GigaTouchGlobal.RetCodes.Ok)
                        {
                            if (pLoadLanguagesInfo)
                                ret = PicturesLang.Load(RepositoryPath.TrimEnd(PathManager.DIRECTORY_SEPARATOR_CHAR) + PathManager.DIRECTORY_SEPARATOR_CHAR + PathManager.Settings, unpackedPath.TrimEnd(PathManager.DIRECTORY_SEPARATOR_CHAR) + PathManager.DIRECTORY_SEPARATOR_CHAR + PathManager.Settings, pFlashPath, pSDCardPath, pHddPath, pUsbPath);
                        }
                    }
                }

                // EndWaiting runs whatever the result, including cancellation.
                GigaTouchGlobal.EndWaiting();
            }
            catch (Exception e)
            {
                GigaTouchGlobal.EndWaiting();
                ret = GigaTouchGlobal.WriteException(e); 
            }

            return ret;
        }

        /// <summary>
        /// Close closest file to be ready for saving.
        /// </summary>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes Close()
        {
            // Releases the thumbnails and closes each document. The order is thumbnails,
            // languages, messages, pictures, and the first failure stops the rest.
            var ret = GigaTouchGlobal.RetCodes.Ok;
            status = GigaTouchGlobal.XmlStatus.Closing;
            try
            {
                if (ret == GigaTouchGlobal.RetCodes.Ok && PicturesLang != null)
                    ret = PicturesLang.DisposeThumbs();

                if (ret == GigaTouchGlobal.RetCodes.Ok && languagesXml != null)
                    ret = languagesXml.Close();

                if (ret == GigaTouchGlobal.RetCodes.Ok && messagesLangXml != null)
                    ret = messagesLangXml.Close();

                if (ret == GigaTouchGlobal.RetCodes.Ok && picturesLangXml != null)
                    ret = picturesLangXml.Close();
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e); 
            }
            // The Closed status and the cleared flags apply only when every step succeeded;
            // otherwise status stays Closing and the flags keep their values.
            if (ret == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Closed;
                statusOpened = false;
                statusLoaded = false;
            }
            return ret;
        }

        #endregion

        #region Save

        /// <summary>
        /// Save xml and update extracted zip file to solve file destination and file locking problems.
        /// </summary>
        /// <param name="saveMode"></param>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes Save(GigaTouchGlobal.SaveMode saveMode)
        {
            // Saves only edited documents, because force is false.
            return Save(saveMode, false);
        }
        /// <summary>
        /// Writes the documents and then copies the unpacked App subfolders into the repository. It
        /// requires statusLoaded. In Safe mode an existing repository folder returns FolderExists
        /// before anything is written.
        /// </summary>
        public GigaTouchGlobal.RetCodes Save(GigaTouchGlobal.SaveMode saveMode, bool pForceIfNotEdited)
        {
            var ret = GigaTouchGlobal.RetCodes.Ok;
            DirectoryInfo tmpDir = null;
            FileInfo[] tmpFiles = null;
            DirectoryInfo[] tmpDirs = null;
            var tmpErrorMessages = new List<string>();
            List<string> tmpFileNames = null;
            status = GigaTouchGlobal.XmlStatus.Saving;
            if (statusLoaded)
            {
                // Only Safe mode refuses an existing folder; other modes continue and write into
                // it.
                if (Directory.Exists(RepositoryPath) && saveMode == GigaTouchGlobal.SaveMode.Safe) ret = GigaTouchGlobal.RetCodes.FolderExists;
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    try
                    {
                        #region Save Xml

                        // The XML files are written first, and the file transfer below runs only
                        // if that write succeeded.
                        if (ret == GigaTouchGlobal.RetCodes.Ok)
                            ret = SaveXmls(saveMode, pForceIfNotEdited);

                        #endregion

                        // Operazioni che non devono essere FORZATE!!! pena la perdita di dati

                        #region Refresh unpacked Files - EXTRACTED

                        // Fix to Solve file location and file locking problems
                        if (ret == GigaTouchGlobal.RetCodes.Ok)
                        {
                            // Every subfolder of the unpacked App folder except Settings is
                            // handled. If the App folder is missing, this step does nothing and
                            // still counts as success.
                            tmpDir = new DirectoryInfo(UnpackedPath + PathManager.DIRECTORY_SEPARATOR_STRING + PathManager.App);
                            if (tmpDir.Exists)
                            {
                                tmpDirs = tmpDir.GetDirectories();
                                if (tmpDirs != null)
                                {
                                    foreach (var dir in tmpDirs)
                                    {
                                        if (dir.Name != "Settings")
                                        {
                                            tmpFiles = dir.GetFiles();
                                            if (tmpFiles != null)
                                            {
                                                // The file names are captured before any move, so
                                                // the loop works from a fixed list rather than from
                                                // live FileInfo objects.
                                                tmpFileNames = new List<string>();
                                                for (int i = 0; i < tmpFiles.Length; i++)
                                                    tmpFileNames.Add(tmpFiles[i].Name);

                                                tmpFiles = null;
                                                for (int i = 0; i < tmpFileNames.Count; i++)
                                                {
                                                    // For each name, SystemUtil.MoveFile is called with
                                                    // the repository App subfolder of the same name and
                                                    // the unpacked one. Then permissions are set and the
                                                    // read-only flag is removed on the file under the
                                                    // repository path.
                                                    ret = SystemUtil.MoveFile(RepositoryPath + PathManager.DIRECTORY_SEPARATOR_STRING + PathManager.App + PathManager.DIRECTORY_SEPARATOR_STRING + dir.Name, dir.FullName, tmpFileNames[i], tmpFileNames[i], true);
                                                    if(ret == GigaTouchGlobal.RetCodes.Ok)
                                                        ret = SystemUtil.SetEveryonePermission(RepositoryPath + PathManager.DIRECTORY_SEPARATOR_STRING + PathManager.App + PathManager.DIRECTORY_SEPARATOR_STRING + dir.Name + PathManager.DIRECTORY_SEPARATOR_STRING + tmpFileNames[i]);
                                                    
                                                    if(ret == GigaTouchGlobal.RetCodes.Ok)
                                                        ret = SystemUtil.RemoveReadOnlyAttribute(RepositoryPath + PathManager.DIRECTORY_SEPARATOR_STRING + PathManager.App + PathManager.DIRECTORY_SEPARATOR_STRING + dir.Name + PathManager.DIRECTORY_SEPARATOR_STRING + tmpFileNames[i]);

                                                    // The first failure on any file breaks out of both
                                                    // loops, leaving later files unprocessed.
                                                    if (ret != GigaTouchGlobal.RetCodes.Ok) break;
                                                }
                                            }
                                        }
                                        if (ret != GigaTouchGlobal.RetCodes.Ok) break;
                                    }
                                }
                            }
                        }

                        if (ret == GigaTouchGlobal.RetCodes.Ok)
                        {
                            // Module Edited flags are cleared only after the XML writes and the
                            // file transfer both succeeded.
                            if (structure != null && structure.Body != null && structure.Body.Modules != null && structure.Body.Modules.Modules != null)
                            {
                                for (int i = 0; i < structure.Body.Modules.Modules.Count; i++)
                                    structure.Body.Modules.Modules[i].Edited = false;
                            }
                        }

                        #endregion
                    }
                    catch (Exception e)
                    {
                        ret = GigaTouchGlobal.WriteException(e);
                    }
                }
            }
            else
            {
                // Calling Save before Load returns Closed. The text added here stays local and is
                // not returned to the caller.
                ret = GigaTouchGlobal.RetCodes.Closed;
                tmpErrorMessages.Add(LocalizationManager.GetString("UnableToSaveUnloadedLanguagesInfo"));
            }
            // On success status goes straight to Ready, even if the prior stage was earlier than
            // Ready.
            if(ret == GigaTouchGlobal.RetCodes.Ok) status = GigaTouchGlobal.XmlStatus.Ready;
            return ret;
        }

        /// <summary>
        /// Normalizes the init marker, then writes each document that is edited or forced. A
        /// SaveUnnecessary result counts as Ok, and the first real failure stops the later
        /// documents.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveXmls(GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited)
        {
            var ret = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                #region Save Languages case : setup InitMarker

                if (ret == GigaTouchGlobal.RetCodes.Ok && Languages != null)
                {
                    // Any marker other than -1 or 1 becomes 1 and marks Languages.xml edited; for
                    // example, a marker of 0 is saved as 1 even when nothing else changed.
                    if (Languages.InitMarker != -1 && Languages.InitMarker != 1)
                    {
                        Languages.InitMarker = 1;
                        languagesXml.SetEdited(true);
                    }
                }

                #endregion

                #region Save serialized data : Operate on temporary unpacked repository

                // Nothing is written unless the Languages node exists, which means Languages.xml
                // must be loaded even to save messages or pictures.
                if (ret == GigaTouchGlobal.RetCodes.Ok && Languages != null)
                {
                    if (languagesXml != null) { if (forceIfNotEdited || languagesXml.IsEdited) ret = languagesXml.Save(XmlPath, saveMode, forceIfNotEdited); }
                    if (ret == GigaTouchGlobal.RetCodes.SaveUnnecessary) ret = GigaTouchGlobal.RetCodes.Ok;

                    if (ret == GigaTouchGlobal.RetCodes.Ok && messagesLangXml != null) { if (forceIfNotEdited || messagesLangXml.IsEdited) ret = messagesLangXml.Save(XmlPath, saveMode, forceIfNotEdited); }
                    if (ret == GigaTouchGlobal.RetCodes.SaveUnnecessary) ret = GigaTouchGlobal.RetCodes.Ok;

                    if (ret == GigaTouchGlobal.RetCodes.Ok && picturesLangXml != null) { if (forceIfNotEdited || picturesLangXml.IsEdited) ret = picturesLangXml.Save(XmlPath, saveMode, forceIfNotEdited); }
                    if (ret == GigaTouchGlobal.RetCodes.SaveUnnecessary) ret = GigaTouchGlobal.RetCodes.Ok;
                }
                #endregion
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e); 
            }
            return ret;
        }

        /// <summary>
        /// Applies the same init-marker normalization, then writes only the messages document. A
        /// missing messages document is created empty and saved with force on, so the file is
        /// created anyway.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveMessagesLangXml(GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited)
        {
            var ret = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                #region Save Languages case : setup InitMarker

                if (ret == GigaTouchGlobal.RetCodes.Ok && Languages != null)
                {
                    if (Languages.InitMarker != -1 && Languages.InitMarker != 1)
                    {
                        Languages.InitMarker = 1;
                        languagesXml.SetEdited(true);
                    }
                }

                #endregion

                #region Save serialized data : Operate on temporary unpacked repository

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (messagesLangXml == null)
                    {
                        messagesLangXml = new XmlMessagesLang();
                        ret = messagesLangXml.Save(XmlPath.TrimEnd(PathManager.DIRECTORY_SEPARATOR_CHAR) + PathManager.DIRECTORY_SEPARATOR_CHAR + PathManager.Settings, saveMode, true);
                    }
                    else
                    {
                        ret = messagesLangXml.Save(XmlPath.TrimEnd(PathManager.DIRECTORY_SEPARATOR_CHAR) + PathManager.DIRECTORY_SEPARATOR_CHAR + PathManager.Settings, saveMode, forceIfNotEdited);
                        // SaveUnnecessary is mapped to Ok only for an existing document. The
                        // new-document branch returns Save's code as is.
                        if (ret == GigaTouchGlobal.RetCodes.SaveUnnecessary) ret = GigaTouchGlobal.RetCodes.Ok;
                    }
                }
                #endregion
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e); 
            }
            return ret;
        }

        /// <summary>
        /// Walks the requested kinds in order. Only the Languages kind leads to a write, and other
        /// kinds are skipped with Ok. The first failure stops the loop.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveMessagesXml(List<GigaTouchGlobal.MessagesFiles> pTypes, GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited)
        {
            var ret = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (pTypes != null)
                {
                    for (int i = 0; i < pTypes.Count; i++)
                    {
                        var type = pTypes[i];

                        if (type == GigaTouchGlobal.MessagesFiles.Languages) 
                            ret = SaveMessagesLangXml(saveMode, forceIfNotEdited);

                        if (ret != GigaTouchGlobal.RetCodes.Ok) break;
                    }
                }
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e); 
            }
            return ret;
        }

        #endregion

        #region Other

        /// <summary>
        /// Return list of unused obsolete unused after save
        /// </summary>
        /// <returns></returns>
        public List<string> GetUnusedLanguagesInfoFiles()
        {
            // Only the pictures document contributes. When it is not loaded, an empty list is
            // returned, never null.
            var tmpList = new List<string>();
            if (PicturesLang != null) tmpList.AddRange(PicturesLang.GetUnusedFiles());

            return tmpList;
        }

        #region Messages

        public GigaTouchGlobal.RetCodes GetMessages(int pMinId, int pMaxId, out XmlCommon_Messages pMessages)
        {
            var tmpFiles = (List<GigaTouchGlobal.MessagesFiles>)null;
            return GetMessages(pMinId, pMaxId, out tmpFiles, out pMessages);
        }
        /// <summary>
        /// Gathers the messages for every id from pMinId to pMaxId inclusive, and lists each file
        /// kind they came from once, in order of first appearance. If pMinId exceeds pMaxId, the
        /// loop does not run and both outputs come back null.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetMessages(int pMinId, int pMaxId, out List<GigaTouchGlobal.MessagesFiles> pFiles, out XmlCommon_Messages pMessages)
        {
            var ret = GigaTouchGlobal.RetCodes.Ok;
            var tmpMsg = (XmlCommon_Message)null;
            var tmpMsgFile = GigaTouchGlobal.MessagesFiles.Unknown;
            var exist = false;
            pFiles = new List<GigaTouchGlobal.MessagesFiles>();
            pMessages = new XmlCommon_Messages();
            try
            {
                for (int i = pMinId; i <= pMaxId; i++)
                {
                    // GetMessage returns Ok even when an id has no message. That id adds a null
                    // entry here and records Unknown in pFiles; for example, ids 10 to 12 with 11
                    // missing give messages [10, null, 12] and files [Languages, Unknown].
                    ret = GetMessage(i, out tmpMsgFile, out tmpMsg);
                    if (ret != GigaTouchGlobal.RetCodes.Ok) break;

                    pMessages.Messages.Add(tmpMsg);

                    exist = false;
                    // A linear search keeps pFiles free of duplicates; the list holds at most a
                    // few enum values, so the cost is small.
                    for (int j = 0; j < pFiles.Count; j++)
                    {
                        if (pFiles[j] == tmpMsgFile)
                        {
                            exist = true;
                            break;
                        }
                    }
                    if (!exist) pFiles.Add(tmpMsgFile);
                }
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e); 
            }
            // Empty results are returned as null rather than as empty collections.
            if (pFiles.Count == 0) pFiles = null;
            if (pMessages.Messages.Count == 0) pMessages = null;
            return ret;
        }

        public GigaTouchGlobal.RetCodes GetMessages(List<int> pIds, out XmlCommon_Messages pMessages)
        {
            var tmpFiles = (List<GigaTouchGlobal.MessagesFiles>)null;
            return GetMessages(pIds, out tmpFiles, out pMessages);
        }
        /// <summary>
        /// Same as the range overload, but the ids come from pIds in their given order; a null or
        /// empty pIds yields null outputs with Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetMessages(List<int> pIds, out List<GigaTouchGlobal.MessagesFiles> pFiles, out XmlCommon_Messages pMessages)
        {
            var ret = GigaTouchGlobal.RetCodes.Ok;
            var tmpMsg = (XmlCommon_Message)null;
            var tmpMsgFile = GigaTouchGlobal.MessagesFiles.Unknown;
            var exist = false;
            pFiles = new List<GigaTouchGlobal.MessagesFiles>();
            pMessages = new XmlCommon_Messages();
            try
            {
                if (pIds != null)
                {
                    for (int i = 0; i < pIds.Count; i++)
                    {
                        ret = GetMessage(pIds[i], out tmpMsgFile, out tmpMsg);
                        if (ret != GigaTouchGlobal.RetCodes.Ok) break;

                        pMessages.Messages.Add(tmpMsg);

                        exist = false;
                        for (int j = 0; j < pFiles.Count; j++)
                        {
                            if (pFiles[j] == tmpMsgFile)
                            {
                                exist = true;
                                break;
                            }
                        }
                        if (!exist) pFiles.Add(tmpMsgFile);
                    }
                }
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e); 
            }
            if (pFiles.Count == 0) pFiles = null;
            if (pMessages.Messages.Count == 0) pMessages = null;
            return ret;
        }

        /// <summary>
        /// Return a list of messages (text)
        /// </summary>
        /// <param name="pMessages"></param>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes GetMessages(out XmlCommon_Messages pMessages)
        {
            // Five kinds are requested, but the list overload gathers messages only for Languages,
            // so the result is the messages document's list or null.
            var tmpFiles = new List<GigaTouchGlobal.MessagesFiles>();
            tmpFiles.Add(GigaTouchGlobal.MessagesFiles.Vm);
            tmpFiles.Add(GigaTouchGlobal.MessagesFiles.Ts);
            tmpFiles.Add(GigaTouchGlobal.MessagesFiles.Languages);
            tmpFiles.Add(GigaTouchGlobal.MessagesFiles.Categories);
            tmpFiles.Add(GigaTouchGlobal.MessagesFiles.Promotions);
            return GetMessages(tmpFiles, out pMessages);
        }

        /// <summary>
        /// Return a list of messages (text)
        /// </summary>
        /// <param name="pFiles"></param>
        /// <param name="pMessages"></param>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes GetMessages(List<GigaTouchGlobal.MessagesFiles> pFiles, out XmlCommon_Messages pMessages)
        {
            // Concatenates the messages of each requested kind. A kind listed twice adds its
            // messages twice, and an empty result leaves pMessages null.
            var ret = GigaTouchGlobal.RetCodes.Ok;
            var tmpMsg = (List<XmlCommon_Message>)null;
            pMessages = null;
            try
            {
                tmpMsg = new List<XmlCommon_Message>();
                if (pFiles != null)
                {
                    for (int i = 0; i < pFiles.Count; i++)
                    {
                        var file = pFiles[i];
                    
                        // Only the Languages kind is served, and only while the messages document
                        // is loaded.
                        if (file == GigaTouchGlobal.MessagesFiles.Languages && ret == GigaTouchGlobal.RetCodes.Ok && MessagesLang != null)
                            tmpMsg.AddRange(MessagesLang.Messages);   
                    }
                }

                if (tmpMsg.Count == 0) tmpMsg = null;
                if (tmpMsg != null) pMessages = new XmlCommon_Messages(tmpMsg);
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e); 
            }
            return ret;
        }

        /// <summary>
        /// Collapses any non-Ok lookup to null, so callers see null for both a missing and a failed
        /// lookup.
        /// </summary>
        public XmlCommon_Message GetMessage(int pId)
        {
            var tmpMsg = (XmlCommon_Message)null;
            var tmpMsgFile = GigaTouchGlobal.MessagesFiles.Unknown;
            if (GetMessage(pId, out tmpMsgFile, out tmpMsg) != GigaTouchGlobal.RetCodes.Ok) tmpMsg = null;
            return tmpMsg;
        }

        public GigaTouchGlobal.RetCodes GetMessage(int pId, out XmlCommon_Message pMessage)
        {
            var tmpMsgFile = GigaTouchGlobal.MessagesFiles.Unknown;
            return GetMessage(pId, out tmpMsgFile, out pMessage);
        }
        /// <summary>
        /// Looks up the id in the messages document only if it lies within that document's
        /// MinId..MaxId. A miss sets pFile to Unknown and pMessage to null but still returns Ok, so
        /// callers must test pMessage.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetMessage(int pId, out GigaTouchGlobal.MessagesFiles pFile, out XmlCommon_Message pMessage)
        {
            var ret = GigaTouchGlobal.RetCodes.Ok;
            var found = false;
            pFile = GigaTouchGlobal.MessagesFiles.Unknown;
            pMessage = new XmlCommon_Message();
            try
            {
                if (pMessage != null)
                {
                    // An id outside the range is not searched at all, even if the document holds
                    // it.
                    if (!found && MessagesLang != null && MessagesLang.MinId <= pId && pId <= MessagesLang.MaxId)
                    {
                        pMessage = MessagesLang.GetMessage(pId);
                        if (ret == GigaTouchGlobal.RetCodes.Ok && pMessage != null)
                        {
                            pFile = GigaTouchGlobal.MessagesFiles.Languages;
                            found = true;
                        }
                    }

                    if (!found)
                    {
                        pFile = GigaTouchGlobal.MessagesFiles.Unknown;
                        pMessage = null;
                    }
                }
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e); 
            }
            return ret;
        }

        /// <summary>
        /// Uses the current language, so the first two steps of the fallback chain look for the
        /// same language.
        /// </summary>
        public string GetText(int pId)
        {
            return GetText(pId, currentLanguageId);
        }
        /// <summary>
        /// Returns the text in pLanguageId, else in the current language, else in the default
        /// language, else the first text stored. For example, with pLanguageId 3, current 1 and
        /// default 2, where only languages 1 and 2 have text, the text for 1 is returned. An
        /// unknown message id yields an empty string.
        /// </summary>
        public string GetText(int pId, int pLanguageId)
        {
            var tmpTextFile = GigaTouchGlobal.MessagesFiles.Unknown;
            var tmpMessage = (XmlCommon_Message)null;
            var tmpTxt = (XmlCommon_MessageText)null;
            var tmpResult = "";
            if (GetMessage(pId, out tmpTextFile, out tmpMessage) == GigaTouchGlobal.RetCodes.Ok && tmpMessage != null)
            {
                if (pLanguageId != -1 && tmpTxt == null)
                {
                    tmpTxt = tmpMessage.MessageTextList.Find(delegate(XmlCommon_MessageText temp) { return temp.LanguageId == pLanguageId; });
                    if (tmpTxt != null)
                        tmpResult = tmpTxt.Text;
                }

                if (currentLanguageId != -1 && tmpTxt == null)
                {
                    tmpTxt = tmpMessage.MessageTextList.Find(delegate(XmlCommon_MessageText temp) { return temp.LanguageId == currentLanguageId; });
                    if (tmpTxt != null)
                        tmpResult = tmpTxt.Text;
                }

                if (DefaultLanguageId != -1 && tmpTxt == null)
                {
                    tmpTxt = tmpMessage.MessageTextList.Find(delegate(XmlCommon_MessageText temp) { return temp.LanguageId == DefaultLanguageId; });
                    if (tmpTxt != null)
                        tmpResult = tmpTxt.Text;
                }

                // When no language matches, the first stored text is the last fallback.
                if (tmpTxt == null) tmpTxt = tmpMessage.MessageTextList[0];

                if (tmpTxt != null)
                    tmpResult = tmpTxt.Text;
            }
            return tmpResult;
        }

        public List<string> GetTextes(int pFirstId, int pLastId)
        {
            return GetTextes(pFirstId, pLastId, currentLanguageId);
        }
        /// <summary>
        /// Produces one text per id from pFirstId to pLastId inclusive, using GetText's fallbacks.
        /// The list exists only when pLastId exceeds pFirstId: 5 to 7 gives three texts, while 5 to
        /// 5 or a reversed range gives null.
        /// </summary>
        public List<string> GetTextes(int pFirstId, int pLastId, int pLanguageId)
        {
            List<string> tmpResult = null;
            if ((pLastId - pFirstId) > 0)
            {
                tmpResult = new List<string>();
                for (; pFirstId <= pLastId; pFirstId++)
                    tmpResult.Add(this.GetText(pFirstId, pLanguageId));
            }
            return tmpResult;
        }

        /// <summary>
        /// Return text messages containted inside multiple xmls
        /// </summary>
        /// <param name="targetTextId"></param>
        /// <returns></returns>
        public static string GetText(MMI mmi, int targetTextId)
        {
            var tmpResult = "";
            var tmpMessage = (XmlCommon_Message)null;
            var tmpTxt = (XmlCommon_MessageText)null;

            // -1 means no text, and an empty string is returned without a lookup.
            if (targetTextId != -1)
            {
                // The lookup goes through MMI.GetMessage rather than this instance's documents, so
                // it works from the MMI passed in.
                tmpMessage = MMI.GetMessage(mmi, targetTextId);
                if (tmpMessage != null)
                {
                    // Uses the MMI's default language, or failing that the first stored text.
                    tmpTxt = tmpMessage.MessageTextList.Find(delegate(XmlCommon_MessageText temp) { return temp.LanguageId == mmi.DefaultLanguageId; });
                    if (tmpTxt != null) tmpResult = tmpTxt.Text;
                    else tmpResult = tmpMessage.MessageTextList[0].Text;
                }
            }

            return tmpResult;
        }

        /// <summary>
        /// Return text messages containted inside multiple xmls
        /// </summary>
        /// <param name="targetTextId"></param>
        /// <param name="pLanguageId"></param>
        /// <returns></returns>
        public static string GetText(MMI mmi, int targetTextId, int pLanguageId)
        {
            var tmpResult = "";
            var tmpMessage = (XmlCommon_Message)null;
            var tmpTxt = (XmlCommon_MessageText)null;

            // Like the overload above, but it first tries pLanguageId, then the MMI's default
            // language, then the first stored text.
            if (targetTextId != -1)
            {
                tmpMessage = MMI.GetMessage(mmi, targetTextId);
                if (tmpMessage != null)
                {
                    tmpTxt = tmpMessage.MessageTextList.Find(delegate(XmlCommon_MessageText temp) { return temp.LanguageId == pLanguageId; });
                    if (tmpTxt != null) tmpResult = tmpTxt.Text;
                    else
                    {
                        tmpTxt = tmpMessage.MessageTextList.Find(delegate(XmlCommon_MessageText temp) { return temp.LanguageId == mmi.DefaultLanguageId; });
                        if (tmpTxt != null) tmpResult = tmpTxt.Text;
                        else tmpResult = tmpMessage.MessageTextList[0].Text;
                    }
                }
            }

            return tmpResult;
        }

        /// <summary>
        /// pMessage stays empty unless the message exists and has a text for pLanguageId exactly,
        /// with no fallback to another language. Ok is returned only in that case.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetMessage(XmlMessagesLang pMessagesLang, int pMessageId, int pLanguageId, out string pMessage)
        {
            var ret = GigaTouchGlobal.RetCodes.Ok;
            var tmpMessage = (XmlCommon_Message)null;
            var tmpMessageText = (XmlCommon_MessageText)null;
            pMessage = "";

            // The lookup overload below always returns Ok, so only a null message turns this path
            // into a failure code.
            ret = GetMessage(pMessagesLang, pMessageId, out tmpMessage);
            if (ret == GigaTouchGlobal.RetCodes.Ok && tmpMessage != null)
                tmpMessageText = tmpMessage.MessageTextList.Find(delegate(XmlCommon_MessageText txt) { return txt.LanguageId == pLanguageId; });
            else ret = GigaTouchGlobal.RetCodes.MessageNotFound;

            if (tmpMessageText != null) pMessage = tmpMessageText.Text;
            else ret = GigaTouchGlobal.RetCodes.MessageNotFoundForLanguage;

            return ret;
        }

        /// <summary>
        /// Searches the document's full message list by Id without the MinId..MaxId test and
        /// returns the first match. A null document or a miss gives null with Ok.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetMessage(XmlMessagesLang pMessagesLang, int pMessageId, out XmlCommon_Message pMessage)
        {
            var ret = GigaTouchGlobal.RetCodes.Ok;
            pMessage = null;
            if (pMessagesLang != null) pMessage = pMessagesLang.Messages.Messages.Find(delegate(XmlCommon_Message msg) { return msg.Id == pMessageId; });
            return ret;
        }
        #endregion

        #region Pictures

        public XmlCommon_Picture GetPictureDefinition(int pId)
        {
            var tmpFiles = GigaTouchGlobal.PicturesFiles.Unknown;

            // The id is routed to the Languages pictures only when it lies in their MinId..MaxId
            // range; otherwise the kind stays Unknown and the lookup below yields null.
            if (tmpFiles == GigaTouchGlobal.PicturesFiles.Unknown && PicturesLang != null && PicturesLang.MinId <= pId && pId <= PicturesLang.MaxId)
                tmpFiles = GigaTouchGlobal.PicturesFiles.Languages;

            return GetPictureDefinition(tmpFiles, pId);
        }

        public int GetPictureDefinitionIndex(GigaTouchGlobal.PicturesFiles pFile, int pId)
        {
            var tmpResult = -1;
            // Any kind other than Languages yields -1.
            if (pFile == GigaTouchGlobal.PicturesFiles.Languages) tmpResult = PicturesLang.GetIndex(pId);
            return tmpResult;
        }

        public XmlCommon_Picture GetPictureDefinition(GigaTouchGlobal.PicturesFiles pFile, int pId)
        {
            var tmpResult = (XmlCommon_Picture)null;

            // Only the Languages kind is looked up, and any other kind yields null.
            if (pFile == GigaTouchGlobal.PicturesFiles.Languages)
                tmpResult = PicturesLang.GetItem(pId);

            return tmpResult;
        }

        /// <summary>
        /// Returns null when the id has no picture definition.
        /// </summary>
        public System.Drawing.Image GetPictureThumb(int pId)
        {
            var tmpRes = (System.Drawing.Image)null;
            var tmpImg = GetPictureDefinition(pId);
            if (tmpImg != null) tmpRes = tmpImg.Thumb;

            return tmpRes;
        }

        /// <summary>
        /// Returns null for an unknown id.
        /// </summary>
        public string GetPictureName(int pId)
        {
            var tmpRes = (string)null;
            var tmpImg = GetPictureDefinition(pId);
            if (tmpImg != null) tmpRes = tmpImg.Name_ext;

            return tmpRes;
        }

        /// <summary>
        /// Returns null for an unknown id.
        /// </summary>
        public string GetPicturePath(int pId)
        {
            var tmpRes = (string)null;
            var tmpImg = GetPictureDefinition(pId);
            if (tmpImg != null) tmpRes = tmpImg.Path_Win;
            return tmpRes;
        }

        public string GetPictureFullName(int pId)
        {
            // Unlike the name and path getters, this returns an empty string rather than null for
            // an unknown id.
            var tmpRes = "";
            var tmpImg = GetPictureDefinition(pId);
            if (tmpImg != null) tmpRes = tmpImg.FullFileName;

            return tmpRes;
        }

        public GigaTouchGlobal.MediaLocation GetPictureLocation(int pId)
        {
            // An unknown id reports Repository as its location, the same as a real picture stored
            // there.
            var tmpRes = GigaTouchGlobal.MediaLocation.Repository;
            var tmpImg = GetPictureDefinition(pId);
            if (tmpImg != null) tmpRes = tmpImg.FileLocation;
            return tmpRes;
        }
        #endregion

        /// <summary>
        /// Anything that cannot be edited counts as read-only: id -1, a failed lookup, or an id
        /// with no message all return true.
        /// </summary>
        public bool IsMessageReadOnly(int pMessageId)
        {
            var tmpResult = false;
            var tmpMsg = (XmlCommon_Message)null;
            if (pMessageId != -1)
            {
                if (GetMessage(pMessageId, out tmpMsg) == GigaTouchGlobal.RetCodes.Ok && tmpMsg != null)
                    tmpResult = tmpMsg.ReadOnly;
                else tmpResult = true;
            }
            else tmpResult = true;

            return tmpResult;
        }

        /// <summary>
        /// Save text messages provided on multiple xmls
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveText(int pId, string pText, int pLanguageId)
        {
            // Replaces an existing text of one message in one language and stores the message back
            // into its document, which marks that document edited.
            var ret = GigaTouchGlobal.RetCodes.Fail;
            var tmpMsgFile = GigaTouchGlobal.MessagesFiles.Unknown;
            var tmpMsg = (XmlCommon_Message)null;
            var tmpTxt = (XmlCommon_MessageText)null;

            ret = GetMessage(pId, out tmpMsgFile, out tmpMsg);
            // A missing message leaves ret at the lookup's Ok with nothing changed.
            if (ret == GigaTouchGlobal.RetCodes.Ok && tmpMsg != null)
            {
                tmpTxt = tmpMsg.MessageTextList.Find(delegate(XmlCommon_MessageText temp) { return temp.LanguageId == pLanguageId; });
                // Only an existing language entry is updated. No entry is added for a language the
                // message lacks, and Ok is returned without change.
                if (tmpTxt != null)
                {
                    tmpTxt.Text = pText;
                    ret = SaveMessage(tmpMsgFile, tmpMsg);
                }
            }

            return ret;
        }

        /// <summary>
        /// Validate ugtaz text messages (update changes)
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveMessages(int pDefaultLanguageId)
        {
            // The messages gathered here come only from the Languages document. They are written
            // back through the in-memory path, not to disk.
            var tmpMessages = (XmlCommon_Messages)null;
            GetMessages(new List<GigaTouchGlobal.MessagesFiles>() 
            { GigaTouchGlobal.MessagesFiles.Ts, GigaTouchGlobal.MessagesFiles.Vm, GigaTouchGlobal.MessagesFiles.Languages }, out tmpMessages);
            return SaveMessages(tmpMessages, pDefaultLanguageId, false);
        }
        public GigaTouchGlobal.RetCodes SaveMessages(XmlCommon_Messages pMessages, int pDefaultLanguageId)
        {
            return SaveMessages(pMessages, pDefaultLanguageId, false);
        }
        public GigaTouchGlobal.RetCodes SaveMessages(XmlCommon_Messages pMessages, bool pForceIfNotEdited)
        {
            return SaveMessages(pMessages, DefaultLanguageId, pForceIfNotEdited);
        }
        /// <summary>
        /// Updates DefaultLanguageId first, then stores each message that is edited, or, when
        /// forced, each one that is not read-only. The first failure stops the loop. Nothing goes
        /// to disk here; SaveXmls or Save writes the edited document later.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveMessages(XmlCommon_Messages pMessages, int pDefaultLanguageId, bool pForceIfNotEdited)
        {
            var ret = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (ret == GigaTouchGlobal.RetCodes.Ok && DefaultLanguageId != pDefaultLanguageId) DefaultLanguageId = pDefaultLanguageId;
                if (ret == GigaTouchGlobal.RetCodes.Ok && pMessages != null && pMessages.Messages != null)
                {
                    for (int i = 0; i < pMessages.Messages.Count; i++)
                    {
                        // Forcing never overrides ReadOnly, but an edited read-only message is
                        // still stored.
                        if (pMessages.Messages[i].Edited || (pForceIfNotEdited && !pMessages.Messages[i].ReadOnly)) ret = SaveMessage(pMessages.Messages[i]);
                        if (ret != GigaTouchGlobal.RetCodes.Ok) break;
                    }
                }
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e); 
            }
            return ret;
        }

        /// <summary>
        /// Picks the target document from the message id. An id outside the messages document's
        /// range stays Unknown, and the overload below then stores nothing and returns Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveMessage(XmlCommon_Message pMessage)
        {
            var ret = GigaTouchGlobal.RetCodes.Ok;
            var tmpMsgFile = GigaTouchGlobal.MessagesFiles.Unknown;
            try
            {
                if (pMessage != null)
                {
                    if (tmpMsgFile == GigaTouchGlobal.MessagesFiles.Unknown && MessagesLang != null && MessagesLang.MinId <= pMessage.Id && pMessage.Id <= MessagesLang.MaxId)
                        tmpMsgFile = GigaTouchGlobal.MessagesFiles.Languages;

                    ret = SaveMessage(tmpMsgFile, pMessage);
                }
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e); 
            }
            return ret;
        }
        /// <summary>
        /// Only the Languages kind is handled: the message is stored with SetMessage, and the
        /// document is then marked edited so that a later save writes it.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveMessage(GigaTouchGlobal.MessagesFiles pFile, XmlCommon_Message pMessage)
        {
            var ret = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (pMessage != null)
                {
                    if (pFile == GigaTouchGlobal.MessagesFiles.Languages)
                    {
                        // SetEdited is called only after SetMessage succeeded, so a failed store
                        // does not cause a needless write.
                        ret = MessagesLang.SetMessage(pMessage);
                        if (ret == GigaTouchGlobal.RetCodes.Ok) ret = MessagesLangXml.SetEdited(true);
                    }
                }
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e); 
            }
            return ret;
        }

        /// <summary>
        /// Writes with Overwrite mode, for the Vm and Ts kinds only. SaveMessagesXml acts only on
        /// the Languages kind, so this list leads to no write and returns Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveMessagesOnFile(bool pForceIfNotEdited)
        {
            var ret = GigaTouchGlobal.RetCodes.Ok;
            var tmpTypes = (List<GigaTouchGlobal.MessagesFiles>)null;
            try
            {
                tmpTypes = new List<GigaTouchGlobal.MessagesFiles>();
                tmpTypes.Add(GigaTouchGlobal.MessagesFiles.Vm);
                tmpTypes.Add(GigaTouchGlobal.MessagesFiles.Ts);

                ret = SaveMessagesXml(tmpTypes, GigaTouchGlobal.SaveMode.Overwrite, pForceIfNotEdited);
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e); 
            }
            return ret;
        }
        /// <summary>
        /// Writes the given kinds in Overwrite mode through SaveMessagesXml, where only the
        /// Languages kind is acted on.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveMessagesOnFile(List<GigaTouchGlobal.MessagesFiles> pTypes, bool pForceIfNotEdited)
        {
            var ret = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                ret = SaveMessagesXml(pTypes, GigaTouchGlobal.SaveMode.Overwrite, pForceIfNotEdited);
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e); 
            }
            return ret;
        }

        #endregion

        #region Dinamic repository save operations

        /// <summary>
        /// Move content of package from one folder to another.
        /// </summary>
        /// <param name="pNewRepositoyPath"></param>
        /// <param name="pNewUnpackedPath"></param>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes Move(string pNewRepositoyPath, string pNewUnpackedPath)
        {
            var ret = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // The paths are replaced before the pictures are moved, so even if the move fails
                // this instance already points at the new folders.
                Init_LanguagesInfo(pNewRepositoyPath, pNewUnpackedPath);
              
                if (ret == GigaTouchGlobal.RetCodes.Ok && PicturesLang != null)
                    ret = PicturesLang.Move(pNewRepositoyPath, pNewUnpackedPath);                
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e); 
            }
            return ret;
        }

        /// <summary>
        /// Copy content from tempPath to RepositoryPath in extracted folder
        /// </summary>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes MoveToRepository()
        {
            // Only the pictures document takes part; with no pictures loaded this returns Ok
            // without doing anything.
            var ret = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (ret == GigaTouchGlobal.RetCodes.Ok && PicturesLang != null)
                    ret = PicturesLang.MoveToRepository();
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e); 
            }
            return ret;
        }

        public GigaTouchGlobal.RetCodes UpdatePictureLocation(string pTargetPictureName, GigaTouchGlobal.MediaLocation pNewLocation)
        {
            var ret = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // There is no null test here: without a loaded pictures document, the exception is
                // caught and its mapped code returned.
                ret = PicturesLang.UpdateLocation(pTargetPictureName, pNewLocation);
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e); 
            }
            return ret;
        }
        #endregion

        #endregion
    }
}
