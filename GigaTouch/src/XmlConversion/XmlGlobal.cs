/*
 * Manages one global-parameters XML file: it keeps the deserialized XmlGlobal_Body in memory,
 * tracks a status value plus opened, loaded and edited flags, and checks, loads, sorts and saves
 * the body. Callers are expected to call Open first, which only checks the path and file name and
 * sets the opened flag. Load then deserializes the file and sets the loaded flag, which Save,
 * SetReady and SetEdited all require. IsValidSyntax and IsValidSchema pass the file to external
 * checkers, and IsValidLogic checks the body for repeated Ids. The global-variable getters and
 * setters hand the call on to the body.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using GigaTouch.Localization;
using GigaTouch.GTGlobal;
using System.Xml.Serialization;
using GigaTouch.Package;

namespace GigaTouch.XmlConversion
{
    public class XmlGlobal
    {
        /// <summary>
        /// Set by Open and used unchanged by every later step: Serialize and Deserialize join it to
        /// their path argument with a backslash, and the checkers receive it without its extension.
        /// </summary>
        string fileName = "";
        string filePath = "";
        /// <summary>
        /// Each operation sets an in-progress value on entry and moves to its finished value only
        /// when it returns Ok. After a failure the in-progress value stays, and SetReady and
        /// HasGlobals then refuse to act.
        /// </summary>
        GigaTouchGlobal.XmlStatus status = GigaTouchGlobal.XmlStatus.Closed;
        XmlGlobal_Body body;

        /// <summary>
        /// Shared by Serialize and Deserialize. Close sets it to null, and Open builds it again
        /// when it is null.
        /// </summary>
        XmlSerializer ser;

        /// <summary>
        /// Set by a successful Open and checked by Load. Close does not reset it.
        /// </summary>
        bool statusOpened = false;
        /// <summary>
        /// Set by a successful Load and cleared by Close. Save, SetReady and SetEdited return
        /// Closed or Fail while it is false.
        /// </summary>
        bool statusLoaded = false;
        /// <summary>
        /// Changes only through SetEdited and through a successful Save, which clears it. The
        /// SetGlobals methods do not touch it.
        /// </summary>
        bool statusEdited = false;

        public string FullFileName
        {
            get
            {
                // TrimEnd stops a doubled separator. For example, path "C:\data\" with name
                // "g.xml" gives "C:\data\g.xml", the same as path "C:\data".
                return (filePath.TrimEnd('\\') + "\\" + fileName);
            }
        }

        public XmlGlobal_Body Body
        {
            get { return body; }
            // The setter does not keep the caller's reference. It stores the object built by the
            // XmlGlobal_Body copy constructor from the value.
            set { body = new XmlGlobal_Body(value); }
        }

        public GigaTouchGlobal.XmlStatus Status
        {
            get { return status; }
        }

        public bool Edited
        {
            get { return statusEdited; }
        }

        public XmlGlobal()
        {
            Init_Global(null);
        }

        public XmlGlobal(XmlGlobal_Body pBody)
        {
            Init_Global(pBody);
        }

        /// <summary>
        /// Shared by the default constructor and the body constructor, and used as the fallback
        /// when the copy constructor gets null. A failure building the serializer is only logged:
        /// ser stays null, and status still ends at Created.
        /// </summary>
        private void Init_Global(XmlGlobal_Body pBody)
        {
            status = GigaTouchGlobal.XmlStatus.Creating;

            if (pBody != null)
            {
                body = new XmlGlobal_Body(pBody);
            }
            else
            {
                body = new XmlGlobal_Body();
            }
            try
            {
                ser = new XmlSerializer(typeof(XmlGlobal_Body));
            }
            catch (Exception Ex)
            {
                GigaTouchGlobal.WriteException(Ex);
            }

            status = GigaTouchGlobal.XmlStatus.Created;
        }

        /// <summary>
        /// Builds the body from pCopy.Body through the XmlGlobal_Body copy constructor and creates
        /// a new serializer of its own. File name, path and flags are not copied, so the copy
        /// starts as unopened. A null pCopy gives the same empty body as the default constructor.
        /// </summary>
        public XmlGlobal(XmlGlobal pCopy)
        {
            status = GigaTouchGlobal.XmlStatus.Creating;
            if (pCopy != null)
            {
                body = new XmlGlobal_Body(pCopy.Body);
                try
                {
                    ser = new XmlSerializer(typeof(XmlGlobal_Body));
                }
                catch (Exception Ex)
                {
                    GigaTouchGlobal.WriteException(Ex);
                }
                status = GigaTouchGlobal.XmlStatus.Created;
            }
            else
            {
                Init_Global(null);
            }
        }

        public override string ToString()
        {
            return (ToString(0));
        }

        /// <summary>
        /// Returns an empty string when there is no body; otherwise the body text starts one tab
        /// level deeper than tabLevel.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string toRet = "";
            if (body != null)
            {
                toRet += body.ToString(tabLevel + 1);
            }
            return toRet;
        }

        /// <summary>
        /// The filePath argument, not the field set by Open, is the folder given to the checker,
        /// while the file name comes from the field with its extension removed. Each checker code
        /// maps to the RetCodes value of the same name. The status reaches CheckedSyntax only on Ok
        /// and otherwise stays CheckingSyntax.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidSyntax(string filePath, SyntaxChecker xmlChecker, out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes toRet = GigaTouchGlobal.RetCodes.Ok;
            SyntaxChecker.SyntaxRetCodes retCode = SyntaxChecker.SyntaxRetCodes.Ok;
            status = GigaTouchGlobal.XmlStatus.CheckingSyntax;
     
            // An out parameter must be assigned; the checker call below replaces this list with
            // its own.
            errorMessages = new List<string>();


            xmlChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
            xmlChecker.XmlPath = filePath;
            retCode = xmlChecker.CheckXmlSyntax(out errorMessages);

            switch (retCode)
            {
                case SyntaxChecker.SyntaxRetCodes.Ok:
                    toRet = GigaTouchGlobal.RetCodes.Ok;
                    break;

                case SyntaxChecker.SyntaxRetCodes.Exception:
                    toRet = GigaTouchGlobal.RetCodes.Exception;
                    break;

                case SyntaxChecker.SyntaxRetCodes.SyntaxCheckFailed:
                    toRet = GigaTouchGlobal.RetCodes.SyntaxCheckFailed;
                    break;
            }
            if (toRet == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.CheckedSyntax;
            }
            return toRet;
        }

        /// <summary>
        /// Works like IsValidSyntax and adds SchemaFileNotFound. The schema is looked up in the
        /// XsdSchemas folder under PathManager.ResourceFilesPath, and the name without its
        /// extension is passed both as the XmlFile property and as the first argument.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidSchema(string filePath, SchemaChecker xsdChecker, out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes toRet = GigaTouchGlobal.RetCodes.Ok;
            SchemaChecker.SchemaRetCodes retCode = SchemaChecker.SchemaRetCodes.Ok;
            status = GigaTouchGlobal.XmlStatus.CheckingSchema;

            errorMessages = new List<string>();


            xsdChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
            xsdChecker.XmlPath = filePath;
            retCode = xsdChecker.CheckXmlOnSchema(SystemUtil.GetFileName_noExt(fileName), GigaTouch.GTGlobal.PathManager.ResourceFilesPath + "\\XsdSchemas", out errorMessages);

            switch (retCode)
            {
                case SchemaChecker.SchemaRetCodes.Ok:
                    toRet = GigaTouchGlobal.RetCodes.Ok;
                    break;

                case SchemaChecker.SchemaRetCodes.Exception:
                    toRet = GigaTouchGlobal.RetCodes.Exception;
                    break;

                case SchemaChecker.SchemaRetCodes.SchemaCheckFailed:
                    toRet = GigaTouchGlobal.RetCodes.SchemaCheckFailed;
                    break;

                case SchemaChecker.SchemaRetCodes.SchemaFileNotFound:
                    toRet = GigaTouchGlobal.RetCodes.SchemaFileNotFound;
                    break;
            }            

            if (toRet == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.CheckedSchema;
            }
            return toRet;
        }

        /// <summary>
        /// Runs four independent passes over the languages, pictures, animations and fonts of the
        /// body. A pass is skipped when the body, its container or its list is null. Any repeated
        /// Id sets LogicCheckFailed, and each category that has repeats adds one message. Every
        /// occurrence after the first is appended, so Ids 4, 2, 4, 4 give the localized
        /// DuplicateLanguageID text followed by ": 4, 4". Contains scans the list, so each pass
        /// takes time in proportion to the square of its length.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidLogic(out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes toRet = GigaTouchGlobal.RetCodes.Ok;
            status = GigaTouchGlobal.XmlStatus.CheckingLogic;
            errorMessages = new List<string>();

            #region //Variabili temporanee per controlli di unicità
            List<int> languageIds = null;
            string languageIdsError = "";
            
            status = GigaTouchGlobal.XmlStatus.CheckingLogic;

            List<int> pictureIds = null;
            string pictureIdsError = "";

            List<int> animationIds = null;
            string animationIdsError = "";

            List<int> fontIds = null;
            string fontIdsError = "";
            #endregion

            errorMessages = new List<string>();

            #region // Controllo univocità Id Languages
            // Each message starts with a localized prefix when the first repeat is found; later
            // repeats add ", " and the Id. A category with no repeats adds no message.
            if ((body != null) && (body.Languages != null) && (body.Languages.Languages != null))
            {
                languageIds = new List<int>();
                foreach (XmlCommon_Language curLang in body.Languages.Languages)
                {
                    if (!languageIds.Contains(curLang.Id))
                    {
                        languageIds.Add(curLang.Id);
                    }
                    else
                    {
                        toRet = GigaTouchGlobal.RetCodes.LogicCheckFailed;
                        if (languageIdsError == "")
                        {
                            languageIdsError = LocalizationManager.GetString("DuplicateLanguageID") + ": ";
                        }
                        else
                        {
                            languageIdsError += ", ";
                        }
                        languageIdsError += curLang.Id;
                    }
                }
            }
            if (languageIdsError != "")
            {
                errorMessages.Add(languageIdsError);
            }
            #endregion


            #region // Controllo univocità Id Pictures
            if ((body != null) && (body.Pictures != null) && (body.Pictures.Pictures != null))
            {
                pictureIds = new List<int>();
                foreach (XmlCommon_Picture curPicture in body.Pictures.Pictures)
                {
                    if (!pictureIds.Contains(curPicture.Id))
                    {
                        pictureIds.Add(curPicture.Id);
                    }
                    else
                    {
                        toRet = GigaTouchGlobal.RetCodes.LogicCheckFailed;
                        if (pictureIdsError == "")
                        {
                            pictureIdsError = LocalizationManager.GetString("DuplicatePictureID") + ": ";
                        }
                        else
                        {
                            pictureIdsError += ", ";
                        }
                        pictureIdsError += curPicture.Id;
                    }
                }
            }
            if (pictureIdsError != "")
            {
                errorMessages.Add(pictureIdsError);
            }
            #endregion


            #region // Controllo univocità Id Animations
            if ((body != null) && (body.Animations != null) && (body.Animations.Animations != null))
            {
                animationIds = new List<int>();
                foreach (XmlCommon_Animation curAnimation in body.Animations.Animations)
                {
                    if (!animationIds.Contains(curAnimation.Id))
                    {
                        animationIds.Add(curAnimation.Id);
                    }
                    else
                    {
                        toRet = GigaTouchGlobal.RetCodes.LogicCheckFailed;
                        if (animationIdsError == "")
                        {
                            animationIdsError = LocalizationManager.GetString("DuplicateAnimationID") + ": ";
                        }
                        else
                        {
                            animationIdsError += ", ";
                        }
                        animationIdsError += curAnimation.Id;
                    }
                }
            }
            if (animationIdsError != "")
            {
                errorMessages.Add(animationIdsError);
            }
            #endregion

            #region // Controllo univocità Id Fonts
            if ((body != null) && (body.Fonts != null) && (body.Fonts.Fonts != null))
            {
                fontIds = new List<int>();
                foreach (XmlGlobal_Font curFont in body.Fonts.Fonts)
                {
                    if (!fontIds.Contains(curFont.Id))
                    {
                        fontIds.Add(curFont.Id);
                    }
                    else
                    {
                        toRet = GigaTouchGlobal.RetCodes.LogicCheckFailed;
                        if (fontIdsError == "")
                        {
                            fontIdsError = LocalizationManager.GetString("DuplicateFontID") + ": ";
                        }
                        else
                        {
                            fontIdsError += ", ";
                        }
                        fontIdsError += curFont.Id;
                    }
                }
            }
            if (fontIdsError != "")
            {
                errorMessages.Add(fontIdsError);
            }
            #endregion

            // A clean logic check moves the status straight to Ready, not to CheckedLogic.
            // Otherwise the status stays CheckingLogic.
            if (toRet == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Ready;
            }
            return toRet;
        }

        /// <summary>
        /// Checks only that the folder and file exist and that the name contains none of the
        /// characters StringManager rejects; no file content is read. The fields take the new path
        /// and name even when the check fails, so later Load and Save calls use them. An empty
        /// pFilePath passes the folder test. On failure the list gets problem and solution lines
        /// built from the return code.
        /// </summary>
        public GigaTouchGlobal.RetCodes Open(string pFilePath, string pFileName, out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes toRet = GigaTouchGlobal.RetCodes.Ok;
            string invalidChars = "";
            status = GigaTouchGlobal.XmlStatus.Opening;
            fileName = pFileName;
            filePath = pFilePath;
            errorMessages = new List<string>();

            try
            {
                // Close sets the serializer to null, so reopening after Close builds it again
                // here.
                if (ser == null)
                {
                    ser = new XmlSerializer(typeof(XmlGlobal_Body));
                }
                // The order of checks decides the code returned: a missing folder gives
                // PathDoesNotExist before the name is examined, then invalid characters give
                // FileNameInvalid, and only a valid name is checked for FileDoesNotExist.
                if (System.IO.Directory.Exists(pFilePath) || (pFilePath == ""))
                {
                    invalidChars = StringManager.InvalidCharsInName(fileName);
                    if(invalidChars != "")
                    {
                        errorMessages.Add("Apertura file con i parametri globali: (" + pFilePath + "\\" + fileName + ") caratteri non accettabili individuati: " + invalidChars);
                        toRet = GigaTouchGlobal.RetCodes.FileNameInvalid;
                    }
                    else if (!System.IO.File.Exists(pFilePath + "\\" + fileName))
                    {
                        toRet = GigaTouchGlobal.RetCodes.FileDoesNotExist;
                    }                    
                }
                else
                {
                    toRet = GigaTouchGlobal.RetCodes.PathDoesNotExist;
                }
            }
            catch (Exception Ex)
            {
                // An exception from the directory or file checks is logged, and the code from
                // WriteException becomes the result.
                toRet = GigaTouchGlobal.WriteException(Ex);
            }
            if (toRet == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Opened;
                statusOpened = true;
            }
            else
            {
                // Super users also get the full path, listed before the problem and solution
                // lines.
                if (Program.SuperUser)
                {
                    errorMessages.Add(pFilePath + "\\" + fileName);
                }
                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(toRet));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(toRet));
            }

            return toRet;
        }

        /// <summary>
        /// Needs a loaded body, otherwise it returns Closed. When nothing is marked as edited and
        /// forceIfNotEdited is false, it returns SaveUnnecessary without writing. The folder may
        /// differ from the one given to Open, but the file name is always the one Open stored. The
        /// edited flag is cleared only when the write succeeds.
        /// </summary>
        public GigaTouchGlobal.RetCodes Save(string pFilePath, GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited = false)
        {
            GigaTouchGlobal.RetCodes toRet = GigaTouchGlobal.RetCodes.Ok;
            if (statusLoaded == true)
            {
                if ((statusEdited == true) || (forceIfNotEdited == true))
                {                    
                    // Sorting before the write makes the lists appear in the file in key order.
                    // The result of Sort is not checked.
                    Sort();
                    toRet = Serialize(pFilePath, saveMode);
                }
                else
                {
                    toRet = GigaTouchGlobal.RetCodes.SaveUnnecessary;
                }
            }
            else
            {
                toRet = GigaTouchGlobal.RetCodes.Closed;
            }

            if (toRet == GigaTouchGlobal.RetCodes.Ok)
            {
                statusEdited = false;
            }
            return toRet;
        }

        /// <summary>
        /// Defaults to Overwrite, so an existing file is replaced.
        /// </summary>
        private GigaTouchGlobal.RetCodes Serialize(string pFilePath)
        {
            return (Serialize(pFilePath, GigaTouchGlobal.SaveMode.Overwrite));
        }
        /// <summary>
        /// In Overwrite mode an existing file is replaced once the new one is written whole. Any
        /// other mode returns FileExists and writes nothing.
        /// </summary>
        private GigaTouchGlobal.RetCodes Serialize(string pFilePath, GigaTouchGlobal.SaveMode saveMode)
        {
            XmlWriter file = null;
            XmlWriterSettings set = new XmlWriterSettings();
            GigaTouchGlobal.RetCodes toRet;
            status = GigaTouchGlobal.XmlStatus.Saving;
            toRet = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (System.IO.File.Exists(pFilePath + "\\" + fileName) == true)
                {
                    if (saveMode == GigaTouchGlobal.SaveMode.Overwrite)
                    {
                        toRet = GigaTouchGlobal.RetCodes.Ok;
                    }
                    else
                    {
                        toRet = GigaTouchGlobal.RetCodes.FileExists;
                    }
                }
                if (toRet == GigaTouchGlobal.RetCodes.Ok)
                {
                    // CloseOutput makes file.Close release the underlying stream too, so the .tmp
                    // file is no longer open when the rename runs.
                    set.Indent = true;
                    set.NewLineOnAttributes = false;
                    set.Encoding = Encoding.UTF8;
                    set.CloseOutput = true;
                    // The body is first written to a sibling file whose name ends in ".tmp", for
                    // example "g.xml.tmp" for "g.xml". RenameFile then moves it onto the real
                    // name, and its return code becomes the result.
                    file = XmlWriter.Create(pFilePath + "\\" + fileName + ".tmp", set);
                    ser.Serialize(file, body);
                    file.Close();
                    toRet = SystemUtil.RenameFile(pFilePath, fileName, fileName + ".tmp", true);
                }
            }
            catch (Exception Ex)
            {
                // When the exception comes after the writer was created, the writer is closed here
                // so the .tmp file is not left open.
                if ((file != null) && (file.WriteState != WriteState.Closed))
                {
                    file.Close();
                }
                toRet = GigaTouchGlobal.WriteException(Ex);
            }
            finally
            {
                file = null;
            }

            if (toRet == GigaTouchGlobal.RetCodes.Ok)
            {
                // After a successful save the status returns to Ready whatever it was before.
                status = GigaTouchGlobal.XmlStatus.Ready;
            }
            return toRet;
        }

        /// <summary>
        /// Deserializes only after a successful Open; otherwise it returns Closed without reading
        /// anything. The folder may differ from the one given to Open. The loaded flag is set only
        /// when deserialization returns Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes Load(string pFilePath)
        {
            GigaTouchGlobal.RetCodes toRet = GigaTouchGlobal.RetCodes.Ok;

            if (statusOpened == true)
            {
                toRet = Deserialize(pFilePath);
            }
            else
            {
                toRet = GigaTouchGlobal.RetCodes.Closed;
            }

            if (toRet == GigaTouchGlobal.RetCodes.Ok)
            {
                statusLoaded = true;
            }
            return toRet;
        }

        private GigaTouchGlobal.RetCodes Deserialize(string pFilePath)
        {
            XmlReader file = null;
            XmlReaderSettings set = new XmlReaderSettings();
            GigaTouchGlobal.RetCodes toRet =GigaTouchGlobal.RetCodes.Ok;
            status = GigaTouchGlobal.XmlStatus.Loading;
            try
            {
                set.CloseInput = true;
                // The path is built from the pFilePath argument and the fileName field stored by
                // Open.
                file = XmlReader.Create(pFilePath +"\\"+fileName, set);
                
                // If deserialization throws after this line, body keeps its previous content.
                XmlGlobal_Body loadedBody = new XmlGlobal_Body();
                loadedBody = (XmlGlobal_Body)ser.Deserialize(file);
                body = loadedBody;
                file.Close();
            }
            catch (Exception Ex)
            {
                // Parse errors and I/O errors alike are logged, and the code from WriteException
                // is returned, leaving the status at Loading.
                toRet = GigaTouchGlobal.WriteException(Ex);
            }
            finally
            {
                if (file != null)
                {
                    file.Close();
                }
                file = null;
            }

            if (toRet == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Loaded;
            }
            return toRet;
        }

        /// <summary>
        /// Drops the serializer, which the next Open builds again, clears the loaded flag and sets
        /// status to Closed. The opened and edited flags keep their values.
        /// </summary>
        public GigaTouchGlobal.RetCodes Close()
        {
            int toRet = (int)GigaTouchGlobal.RetCodes.Ok;
            status = GigaTouchGlobal.XmlStatus.Closing;
            ser = null;
            statusLoaded = false;
            if (toRet == (int)GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Closed;
            }
            return ((GigaTouchGlobal.RetCodes)toRet);
        }

        /// <summary>
        /// Needs a loaded body. Only the statuses Loaded, CheckedLogic and Ready become Ready and
        /// return Ok. Any other status is left as it is and gives Fail. For example, after a failed
        /// IsValidSchema the status is still CheckingSchema, so this returns Fail.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetReady()
        {
            GigaTouchGlobal.RetCodes toRet = GigaTouchGlobal.RetCodes.Fail;

            if (statusLoaded == true)
            {
                switch (status)
                {
                    case GigaTouchGlobal.XmlStatus.Creating:
                    case GigaTouchGlobal.XmlStatus.CheckingName:
                    case GigaTouchGlobal.XmlStatus.Unpacking:
                    case GigaTouchGlobal.XmlStatus.CheckingVersion:
                    case GigaTouchGlobal.XmlStatus.CheckingStructure:
                    case GigaTouchGlobal.XmlStatus.Opening:
                    case GigaTouchGlobal.XmlStatus.CheckingSyntax:
                    case GigaTouchGlobal.XmlStatus.CheckingSchema:
                    case GigaTouchGlobal.XmlStatus.Loading:
                    case GigaTouchGlobal.XmlStatus.Created:
                    case GigaTouchGlobal.XmlStatus.CheckedName:
                    case GigaTouchGlobal.XmlStatus.Unpacked:
                    case GigaTouchGlobal.XmlStatus.CheckedVersion:
                    case GigaTouchGlobal.XmlStatus.CheckedStructure:
                    case GigaTouchGlobal.XmlStatus.Opened:
                    case GigaTouchGlobal.XmlStatus.CheckedSyntax:
                    case GigaTouchGlobal.XmlStatus.CheckedSchema:
                    case GigaTouchGlobal.XmlStatus.CheckingLogic:
                    case GigaTouchGlobal.XmlStatus.Closing:
                    case GigaTouchGlobal.XmlStatus.Closed:
                    case GigaTouchGlobal.XmlStatus.Packed:
                    case GigaTouchGlobal.XmlStatus.Saving:
                        break;
                    case GigaTouchGlobal.XmlStatus.Loaded:
                    case GigaTouchGlobal.XmlStatus.CheckedLogic:
                    case GigaTouchGlobal.XmlStatus.Ready:
                        toRet = GigaTouchGlobal.RetCodes.Ok;
                        status = GigaTouchGlobal.XmlStatus.Ready;
                        break;
                    default:
                        break;
                }
            }
            return toRet;
        }

        /// <summary>
        /// Works only on a loaded body. It sets or clears the flag that Save checks, so changes
        /// made through SetGlobals reach the file only after a call to SetEdited(true).
        /// </summary>
        public GigaTouchGlobal.RetCodes SetEdited(bool pStateToSet)
        {
            GigaTouchGlobal.RetCodes toRet = GigaTouchGlobal.RetCodes.Fail;
            if (statusLoaded == true)
            {
                statusEdited = pStateToSet;
                toRet = GigaTouchGlobal.RetCodes.Ok;
            }

            return toRet;
        }

        /// <summary>
        /// Globals are ordered by Name with string.CompareTo, which compares by the current
        /// culture. Animations, pictures and fonts are ordered by ascending Id. Any container or
        /// list that is null is skipped. An exception is logged and its code is returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes Sort()
        {
            GigaTouchGlobal.RetCodes toRet = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                if (body != null)
                {
                    if ((body.Globals != null) && (body.Globals.Globals != null))
                    {
                        body.Globals.Globals.Sort(delegate(XmlGlobal_Global a, XmlGlobal_Global b) { return (a.Name.CompareTo(b.Name)); });
                    }
                    if ((body.Animations != null) && (body.Animations.Animations != null))
                    {
                        body.Animations.Animations.Sort(delegate(XmlCommon_Animation a, XmlCommon_Animation b) { return ((a.Id < b.Id) ? -1 : 1); });
                    }
                    if ((body.Pictures != null) && (body.Pictures.Pictures != null))
                    {
                        body.Pictures.Pictures.Sort(delegate(XmlCommon_Picture a, XmlCommon_Picture b) { return ((a.Id < b.Id) ? -1 : 1); });
                    }
                    if ((body.Fonts != null) && (body.Fonts.Fonts != null))
                    {
                        body.Fonts.Fonts.Sort(delegate(XmlGlobal_Font a, XmlGlobal_Font b) { return ((a.Id < b.Id) ? -1 : 1); });
                    }
                }
            }
            catch (Exception Ex)
            {
                toRet = GigaTouchGlobal.WriteException(Ex);
            }
            return toRet;
        }

        /// <summary>
        /// Unlike the getters below, this answers true only while the status is Ready. In any other
        /// status it returns false without asking the body.
        /// </summary>
        public bool HasGlobals(string pVariableName)
        {
            bool toRet = false;

            if ((status == GigaTouchGlobal.XmlStatus.Ready) && (body != null))
            {
                toRet = body.HasGlobals(pVariableName);
            }

            return toRet;
        }

        /// <summary>
        /// These getters ignore the status and return a fallback only when there is no body: null
        /// for versions and lists, "" for strings and -1 for numbers.
        /// </summary>
        public FlexibleVersion GetGlobals_Version(string pVariableName)
        {
            FlexibleVersion toRet = null;

            if (body != null)
            {
                toRet = body.GetGlobals_Version(pVariableName);
            }

            return toRet;
        }
        
        public string GetGlobals_String(string pVariableName)
        {
            string toRet = "";

            if (body != null)
            {
                toRet = body.GetGlobals_String(pVariableName);
            }

            return toRet;
        }

        /// <summary>
        /// -1 is also what a missing body gives, so from here it cannot be told apart from a stored
        /// -1.
        /// </summary>
        public int GetGlobals_Int(string pVariableName)
        {
            int toRet = -1;

            if (body != null)
            {
                toRet = body.GetGlobals_Int(pVariableName);
            }

            return toRet;
        }

        public List<int> GetGlobals_ListInt(string pVariableName)
        {
            List<int> toRet = null;

            if (body != null)
            {
                toRet = body.GetGlobals_ListInt(pVariableName);
            }

            return toRet;
        }

        public List<bool> GetGlobals_ListBool(string pVariableName)
        {
            List<bool> toRet = null;

            if (body != null)
            {
                toRet = body.GetGlobals_ListBool(pVariableName);
            }

            return toRet;
        }



        public long GetGlobals_Int64(string pVariableName)
        {
            long toRet = -1;

            if (body != null)
            {
                toRet = body.GetGlobals_Int64(pVariableName);
            }

            return toRet;
        }

        /// <summary>
        /// Reads one element, pArrayIndex, of the array variable named pArrayName from the body,
        /// and gives -1 when there is no body.
        /// </summary>
        public int GetGlobals_Int(string pArrayName, int pArrayIndex)
        {
            int toRet = -1;

            if (body != null)
            {
                toRet = body.GetGlobals_Int(pArrayName, pArrayIndex);
            }

            return toRet;
        }

        /// <summary>
        /// The SetGlobals overloads do nothing when there is no body, and none of them sets the
        /// edited flag.
        /// </summary>
        public void SetGlobals(string pVariableName, int pValueToSet)
        {
            if (body != null)
            {
                body.SetGlobals(pVariableName, pValueToSet);
            }
        }
        public void SetGlobals(string pVariableName, string pValueToSet)
        {
            if (body != null)
            {
                body.SetGlobals(pVariableName, pValueToSet);
            }
        }

        public void SetGlobals(string pVariableName, List<int> pValuesToSet)
        {
            if (body != null)
            {
                body.SetGlobals(pVariableName, pValuesToSet);
            }
        }

        public void SetGlobals(string pVariableName, List<bool> pValuesToSet)
        {
            if (body != null)
            {
                body.SetGlobals(pVariableName, pValuesToSet);
            }
        }

    }
}
