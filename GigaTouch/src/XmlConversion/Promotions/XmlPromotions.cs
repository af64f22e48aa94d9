/*
 * Holds the promotions list that is read from and written to a single XML file, and tracks its
 * progress with a status value and three flags. The flags gate the file operations. Open sets
 * opened when the path and name check out, and Load needs opened and sets loaded after
 * deserializing. SetEdited and SetReady need loaded, Save needs loaded and edited unless forced,
 * and Close clears all three flags. The XmlSerializer is built by the constructors, dropped by
 * Close and rebuilt by Open. The syntax and schema checks go through external checker objects and
 * only update the status value.
 */
using GigaTouch;
using GigaTouch.Editors;
using GigaTouch.GTGlobal;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace GigaTouch.XmlConversion.Promotions
{
    public class XmlPromotions
    {
        /// <summary>
        /// Name of the XML file inside the folder passed to Open, Load and Save; each of them joins
        /// the two as folder + "\\" + name, and Open replaces it.
        /// </summary>
        string fileName = "";

        /// <summary>
        /// Progress through the load and save steps. Each step sets an in-progress value at its
        /// start and advances it only when it returns Ok, so a failure leaves the in-progress value
        /// in place.
        /// </summary>
        GigaTouchGlobal.XmlStatus status = GigaTouchGlobal.XmlStatus.Closed;

        /// <summary>
        /// Set by Deserialize from the XML declaration of the loaded file; Serialize writes UTF-8
        /// whatever this holds.
        /// </summary>
        System.Text.Encoding encoding = System.Text.Encoding.Default;


        private XmlPromotions_Promotions promotions;
        public XmlPromotions_Promotions Promotions
        {
            get { return promotions; }
            set { promotions = value; }
        }

        /// <summary>
        /// Close sets this to null and Open creates it again when null, which is why Load must
        /// follow a successful Open.
        /// </summary>
        private XmlSerializer ser;

        /// <summary>
        /// Set by a successful Open and cleared by Close; while it is false, Load returns Closed
        /// without reading.
        /// </summary>
        bool statusOpened = false;
        /// <summary>
        /// Set by a successful Load. While it is false, SetReady and SetEdited return Fail and an
        /// unforced Save returns Closed.
        /// </summary>
        bool statusLoaded = false;
        /// <summary>
        /// Changed through SetEdited. An unforced Save writes only when this is true and clears it
        /// after an Ok write.
        /// </summary>
        bool statusEdited = false;

        public GigaTouchGlobal.XmlStatus Status
        {
            get { return status; }
        }
        public System.Text.Encoding Encoding
        {
            get { return encoding; }
        }
        public bool IsEdited
        {
            get { return statusEdited; }
        }

        #region Constructors

        public XmlPromotions()
        {
            // Default file name when none is given; Open replaces it.
            Init_XmlPromotions("Promotions.xml", null);
        }

        public XmlPromotions(string pFileName)
        {
            Init_XmlPromotions(pFileName, null);
        }

        public XmlPromotions(XmlPromotions_Promotions pPromotions)
        {
            Init_XmlPromotions("Promotions.xml", pPromotions);
        }

        /// <summary>
        /// Shared by the constructors: stores the name, uses the given promotions object or a new
        /// empty one when null, and builds the serializer. If building the serializer throws, the
        /// exception is only logged and ser stays null until Open rebuilds it; the status still
        /// ends on Created.
        /// </summary>
        private void Init_XmlPromotions(string pFileName, XmlPromotions_Promotions pPromotions)
        {
            status = GigaTouchGlobal.XmlStatus.Creating;

            fileName = pFileName;

            if (pPromotions != null)
            {
                promotions = pPromotions;
            }
            else
            {
                promotions = new XmlPromotions_Promotions();
            }

            try
            {
                ser = new XmlSerializer(typeof(XmlPromotions_Promotions));
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            status = GigaTouchGlobal.XmlStatus.Created;
        }

        /// <summary>
        /// Copies the file name and shares the same promotions object as pCopy rather than a
        /// duplicate, so changes made through either instance affect both. The flags are not
        /// copied, so the new instance must be opened and loaded before an unforced Save. A null
        /// pCopy behaves like the parameterless constructor.
        /// </summary>
        public XmlPromotions(XmlPromotions pCopy)
        {
            status = GigaTouchGlobal.XmlStatus.Creating;

            if (pCopy != null)
            {

                fileName = pCopy.fileName;

                if (pCopy.Promotions != null)
                {
                    promotions = pCopy.Promotions;
                }
                else
                {
                    promotions = new XmlPromotions_Promotions();
                }

                try
                {
                    ser = new XmlSerializer(typeof(XmlPromotions_Promotions));
                }
                catch (Exception ex)
                {
                    GigaTouchGlobal.WriteException(ex);
                }

                status = GigaTouchGlobal.XmlStatus.Created;
            }
            else
            {
                Init_XmlPromotions("Promotions.xml", null);
            }
        }

        #endregion Constructors

        #region Methods

        #region MethodsForConversions

        public override string ToString()
        {
            return ToString(0);
        }

        /// <summary>
        /// Delegates to the promotions object with the level raised by one, and returns an empty
        /// string when promotions is null.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string result = "";

            if (promotions != null)
            {
                result += promotions.ToString(tabLevel + 1);
            }

            return result;
        }

        /// <summary>
        /// Points the checker at filePath and at the current file name without its extension, then
        /// maps the checker's three result codes one to one onto RetCodes. errorMessages ends up as
        /// the list the checker returns, not the empty one created here. Status moves to
        /// CheckedSyntax only on Ok and otherwise stays on CheckingSyntax.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidSyntax(string filePath, SyntaxChecker xmlChecker, out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes retCodeStatus = GigaTouchGlobal.RetCodes.Ok;

            SyntaxChecker.SyntaxRetCodes retCodeSyntaxCheck = SyntaxChecker.SyntaxRetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.CheckingSyntax;

            errorMessages = new List<string>();

            xmlChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
            xmlChecker.XmlPath = filePath;

            retCodeSyntaxCheck = xmlChecker.CheckXmlSyntax(out errorMessages);

            switch (retCodeSyntaxCheck)
            {
                case SyntaxChecker.SyntaxRetCodes.Ok:
                    retCodeStatus = GigaTouchGlobal.RetCodes.Ok;
                    break;

                case SyntaxChecker.SyntaxRetCodes.Exception:
                    retCodeStatus = GigaTouchGlobal.RetCodes.Exception;
                    break;

                case SyntaxChecker.SyntaxRetCodes.SyntaxCheckFailed:
                    retCodeStatus = GigaTouchGlobal.RetCodes.SyntaxCheckFailed;
                    break;
            }

            if (retCodeStatus == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.CheckedSyntax;
            }

            return retCodeStatus;
        }
        /// <summary>
        /// Same pattern as IsValidSyntax, with the schema folder under the resource files path and
        /// an extra SchemaFileNotFound result. A failed check leaves status on CheckingSchema.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidSchema(string filePath, SchemaChecker xsdChecker, out List<string> errorMessages)
        {
            SchemaChecker.SchemaRetCodes retCodeSchemaCheck = SchemaChecker.SchemaRetCodes.Ok;
            GigaTouchGlobal.RetCodes retCodeStatus = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.CheckingSchema;

            errorMessages = new List<string>();

            xsdChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
            xsdChecker.XmlPath = filePath;

            // The file name without its extension is set on the checker and is also passed as the
            // first argument, together with the XsdSchemas folder; for Promotions.xml both get
            // "Promotions".
            retCodeSchemaCheck = xsdChecker.CheckXmlOnSchema(SystemUtil.GetFileName_noExt(fileName), PathManager.ResourceFilesPath + "\\XsdSchemas", out errorMessages);

            switch (retCodeSchemaCheck)
            {
                case SchemaChecker.SchemaRetCodes.Ok:
                    retCodeStatus = GigaTouchGlobal.RetCodes.Ok;
                    break;

                case SchemaChecker.SchemaRetCodes.Exception:
                    retCodeStatus = GigaTouchGlobal.RetCodes.Exception;
                    break;

                case SchemaChecker.SchemaRetCodes.SchemaCheckFailed:
                    retCodeStatus = GigaTouchGlobal.RetCodes.SchemaCheckFailed;
                    break;

                case SchemaChecker.SchemaRetCodes.SchemaFileNotFound:
                    retCodeStatus = GigaTouchGlobal.RetCodes.SchemaFileNotFound;
                    break;
            }

            if (retCodeStatus == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.CheckedSchema;
            }

            return retCodeStatus;
        }
        public GigaTouchGlobal.RetCodes IsValidLogic(out List<string> errorMessages)
        {
            int retCodeStatus = 0;

            status = GigaTouchGlobal.XmlStatus.CheckingLogic;

            errorMessages = new List<string>();

            if (retCodeStatus == 0)
            {
                status = GigaTouchGlobal.XmlStatus.Ready;
            }

            return (GigaTouchGlobal.RetCodes)retCodeStatus;
        }

        #endregion MethodsForConversions

        #region MethodsForFiles

        /// <summary>
        /// Does not read the file. It records pFileName, then checks that the name has no
        /// disallowed characters and that the file exists, so that Load can deserialize it
        /// afterwards. Any failure code appends a problem line and a solution line to
        /// errorMessages, preceded by the full path when Program.SuperUser is set. Only success
        /// sets statusOpened.
        /// </summary>
        public GigaTouchGlobal.RetCodes Open(string filePath, string pFileName, out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes retCodeStatus = GigaTouchGlobal.RetCodes.Ok;
            string invalidChars = "";

            status = GigaTouchGlobal.XmlStatus.Opening;

            fileName = pFileName;

            errorMessages = new List<string>();

            try
            {
                if (ser == null)
                {
                    ser = new XmlSerializer(typeof(XmlPromotions_Promotions));
                }
                // GetDirectoryName drops the last segment of filePath, so this tests the folder
                // that contains filePath; for C:\Data\Promo it checks C:\Data. The file itself is
                // then looked up as filePath + "\\" + fileName.
                if (System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(filePath))
                    || filePath == "")
                {
                    // verifica caratteri non abilitati
                    invalidChars = StringManager.InvalidCharsInName(fileName);

                    // A non-empty result lists the offending characters, and the existence check
                    // on the file is skipped in that case.
                    if (invalidChars != "")
                    {
                        errorMessages.Add("Apertura file con l'elenco dei messaggi:"
                                  + " (" + filePath + "\\" + fileName + ")"
                                  + " caratteri non accettabili individuati: "
                                  + invalidChars);

                        retCodeStatus = GigaTouchGlobal.RetCodes.FileNameInvalid;
                    }
                    else
                    {
                        if (!System.IO.File.Exists(filePath + "\\" + fileName))
                        {
                            retCodeStatus = GigaTouchGlobal.RetCodes.FileDoesNotExist;
                        }
                    }
                }
                else
                {
                    retCodeStatus = GigaTouchGlobal.RetCodes.PathDoesNotExist;
                }
            }
            catch (Exception ex)
            {
                // WriteException logs the exception and supplies the code used for the problem and
                // solution lines below.
                retCodeStatus = GigaTouchGlobal.WriteException(ex);
            }

            if (retCodeStatus == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Opened;
                statusOpened = true;
            }
            else
            {
                if (Program.SuperUser)
                {
                    errorMessages.Add(filePath + "\\" + fileName);
                }

                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": "
                                + GigaTouchGlobal.RetCodesToString(retCodeStatus));

                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": "
                                + GigaTouchGlobal.RetCodesToSolution(retCodeStatus));
            }

            return retCodeStatus;
        }
        /// <summary>
        /// Writes only when the file is loaded and edited, and forceIfNotEdited bypasses both
        /// checks. For example, loaded but not edited returns SaveUnnecessary, and not loaded
        /// returns Closed. With force set to true, either case sorts and writes. The edited flag is
        /// cleared only after an Ok write, so a failed save leaves it set for another attempt.
        /// </summary>
        public GigaTouchGlobal.RetCodes Save(string filePath, GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited = false)
        {
            GigaTouchGlobal.RetCodes retCodeStatus = GigaTouchGlobal.RetCodes.Ok;

            if (statusLoaded || forceIfNotEdited)
            {
                if (statusEdited || forceIfNotEdited)
                {
                    // Sorts the promotions before writing, so the file holds them in the order
                    // Sort produces. Its return code is not checked, so a failed sort does not
                    // stop the write.
                    Sort();

                    retCodeStatus = Serialize(filePath, saveMode);
                }
                else
                {
                    retCodeStatus = GigaTouchGlobal.RetCodes.SaveUnnecessary;
                }
            }
            else
            {
                retCodeStatus = GigaTouchGlobal.RetCodes.Closed;
            }

            if (retCodeStatus == GigaTouchGlobal.RetCodes.Ok)
            {
                statusEdited = false;
            }

            return retCodeStatus;
        }
        private GigaTouchGlobal.RetCodes Serialize(string filePath)
        {
            return Serialize(filePath, GigaTouchGlobal.SaveMode.Overwrite);
        }
        /// <summary>
        /// Writes promotions as UTF-8 XML to filePath + "\\" + fileName, indented with one tab per
        /// nesting level. Status moves to Ready on Ok and stays on Saving otherwise.
        /// </summary>
        private GigaTouchGlobal.RetCodes Serialize(string filePath, GigaTouchGlobal.SaveMode saveMode)
        {
            XmlRawTextWriter myXWriter = null;

            XmlWriterSettings xrs = new XmlWriterSettings();

            GigaTouchGlobal.RetCodes retCodeStatus = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.Saving;

            try
            {
                // In Overwrite mode an existing file is replaced only after the new content has
                // been written to a temporary file; a failed delete returns its own code. In any
                // other mode an existing file gives FileExists and nothing is written.
                string targetFile = filePath + "\\" + fileName;
                string writeFile = targetFile;
                bool replaceExisting = false;

                if (System.IO.File.Exists(targetFile))
                {
                    if (saveMode == GigaTouchGlobal.SaveMode.Overwrite)
                    {
                        replaceExisting = true;
                        // The new content goes to a sibling file first, such as
                        // Promotions.xml.tmp, so the old file is deleted only after the write has
                        // finished without an exception.
                        writeFile = targetFile + ".tmp";
                    }
                    else
                    {
                        retCodeStatus = GigaTouchGlobal.RetCodes.FileExists;
                    }
                }

                if (retCodeStatus == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Create an XmlRawTextWriter for the output stream.
                    XmlRawTextWriter myWriter = new XmlRawTextWriter(writeFile, Encoding.UTF8);
                    myXWriter = myWriter;
                    myWriter.Formatting = System.Xml.Formatting.Indented;
                    myWriter.Indentation = 1;
                    myWriter.IndentChar = '\t';

                    // Serialize the promotions, and close the writer.
                    ser.Serialize(myWriter, promotions);
                    myWriter.Close();

                    if (replaceExisting)
                    {
                        // The delete has to come first because File.Move throws when the
                        // destination already exists. A delete result other than Ok is returned
                        // and the move is skipped.
                        retCodeStatus = SystemUtil.DeleteFile(targetFile);

                        if (retCodeStatus == GigaTouchGlobal.RetCodes.Ok)
                        {
                            System.IO.File.Move(writeFile, targetFile);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Closes a writer that an exception left open, releasing the file before the error
                // code is returned.
                if (myXWriter != null
                    && myXWriter.WriteState != WriteState.Closed)
                {
                    myXWriter.Close();
                }

                retCodeStatus = GigaTouchGlobal.WriteException(ex);
            }
            finally
            {
                myXWriter = null;
            }
            if (retCodeStatus == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Ready;
            }

            return retCodeStatus;
        }

        /// <summary>
        /// Requires a prior successful Open, which set statusOpened and fileName; otherwise it
        /// returns Closed without touching the file. Only an Ok result sets statusLoaded.
        /// </summary>
        public GigaTouchGlobal.RetCodes Load(string filePath)
        {
            GigaTouchGlobal.RetCodes retCodeStatus = GigaTouchGlobal.RetCodes.Ok;

            if (statusOpened)
            {
                retCodeStatus = Deserialize(filePath);
            }
            else
            {
                retCodeStatus = GigaTouchGlobal.RetCodes.Closed;
            }

            if (retCodeStatus == GigaTouchGlobal.RetCodes.Ok)
            {
                statusLoaded = true;
            }

            return retCodeStatus;
        }

        /// <summary>
        /// Replaces promotions with the object read from filePath + "\\" + fileName. It then
        /// reopens the file to take the encoding from its declaration, and finally calls
        /// CorrectElementIds on the result. Any exception is logged and its code returned, and the
        /// status then stays on Loading.
        /// </summary>
        private GigaTouchGlobal.RetCodes Deserialize(string filePath)
        {
            XmlReader reader = null;

            XmlReaderSettings xrs = new XmlReaderSettings();

            GigaTouchGlobal.RetCodes retCodeStatus = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.Loading;

            try
            {
                xrs.CloseInput = true;

                reader = XmlReader.Create(filePath + "\\" + fileName, xrs);

                promotions = new XmlPromotions_Promotions();

                // If deserialization throws, promotions keeps the new empty object assigned just
                // above rather than its earlier content.
                promotions = (XmlPromotions_Promotions)ser.Deserialize(reader);

                reader.Close();


                XmlTextReader xmlTextReader = new XmlTextReader(filePath + "\\" + fileName);

                // When the file starts with a declaration, the first Read returns it and its Value
                // holds text such as version="1.0" encoding="utf-8". A declaration that names any
                // other encoding selects Encoding.Default, and a file without an encoding
                // attribute leaves the previous value.
                xmlTextReader.Read();
                if (xmlTextReader.Value.ToLower().Contains("encoding="))
                {
                    if (xmlTextReader.Value.ToLower().Contains("utf-8"))
                    {
                        encoding = System.Text.Encoding.UTF8;
                    }
                    else
                    {
                        encoding = System.Text.Encoding.Default;
                    }
                }

                xmlTextReader.Close();


                if (promotions != null)
                {
                    // The null check guards the call in case Deserialize returned null.
                    promotions.CorrectElementIds();
                }
            }
            catch (Exception ex)
            {
                retCodeStatus = GigaTouchGlobal.WriteException(ex);
            }
            finally
            {
                reader = null;
            }

            if (retCodeStatus == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Loaded;
            }

            return retCodeStatus;
        }
        /// <summary>
        /// Keeps promotions but drops the serializer, which Open creates again.
        /// </summary>
        public GigaTouchGlobal.RetCodes Close()
        {
            int retCodeStatus = 0;

            status = GigaTouchGlobal.XmlStatus.Closing;

            ser = null;

            if (retCodeStatus == 0)
            {
                status = GigaTouchGlobal.XmlStatus.Closed;

                // With all three flags cleared, Load needs a new Open. SetReady, SetEdited and an
                // unforced Save then fail until the file is loaded again.
                statusOpened = false;
                statusLoaded = false;
                statusEdited = false;
            }

            return (GigaTouchGlobal.RetCodes)retCodeStatus;
        }
        #endregion MethodsForFiles

        #region SetStatus

        #region Ready

        /// <summary>
        /// Returns Ok and sets status to Ready only when the file is loaded and status is Loaded,
        /// CheckedLogic or Ready. Any other status, or a file that is not loaded, returns Fail and
        /// leaves status unchanged. For example, right after Load the status is Loaded and this
        /// succeeds. A failed IsValidSchema after Load leaves CheckingSchema, and this then fails.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetReady()
        {
            GigaTouchGlobal.RetCodes retCodeStatus = GigaTouchGlobal.RetCodes.Fail;

            // si accede in ready unicamente dopo aver caricato il file
            if (statusLoaded)
            {
                switch (status)
                {
                    case GigaTouchGlobal.XmlStatus.Created:
                    case GigaTouchGlobal.XmlStatus.CheckedName:
                    case GigaTouchGlobal.XmlStatus.Unpacked:
                    case GigaTouchGlobal.XmlStatus.CheckedVersion:
                    case GigaTouchGlobal.XmlStatus.CheckedStructure:
                    case GigaTouchGlobal.XmlStatus.Opened:
                    case GigaTouchGlobal.XmlStatus.CheckedSyntax:
                    case GigaTouchGlobal.XmlStatus.CheckedSchema:
                        break;

                    case GigaTouchGlobal.XmlStatus.Loaded:
                    case GigaTouchGlobal.XmlStatus.CheckedLogic:
                    case GigaTouchGlobal.XmlStatus.Ready:
                        retCodeStatus = GigaTouchGlobal.RetCodes.Ok;

                        status = GigaTouchGlobal.XmlStatus.Ready;
                        break;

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

            return retCodeStatus;
        }

        /// <summary>
        /// Sets or clears the flag that an unforced Save checks; before a successful Load it
        /// returns Fail and changes nothing.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetEdited(bool pStateToSet)
        {
            GigaTouchGlobal.RetCodes retCodeStatus = GigaTouchGlobal.RetCodes.Fail;

            //si accede in modifica unicamente dopo aver caricato il file
            if (statusLoaded)
            {
                statusEdited = pStateToSet;

                retCodeStatus = GigaTouchGlobal.RetCodes.Ok;
            }

            return retCodeStatus;
        }

        #endregion Ready

        #endregion SetStatus

        #region MethodsForGeneral

        /// <summary>
        /// Returns Fail when promotions is null and otherwise the code from promotions.Sort; an
        /// exception becomes the code returned by WriteException.
        /// </summary>
        public GigaTouchGlobal.RetCodes Sort()
        {
            GigaTouchGlobal.RetCodes returnCode = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                if (promotions != null)
                {
                    returnCode = promotions.Sort();
                }
            }
            catch (Exception ex)
            {
                returnCode = GigaTouchGlobal.WriteException(ex);
            }

            return returnCode;
        }

        /// <summary>
        /// Returns the first promotion with the given Id, or null when none matches. The lookups
        /// read Promotions.Promotions directly, so promotions and its list must be non-null.
        /// </summary>
        public XmlPromotions_Promotion GetPromotion(int pId)
        {
            return this.Promotions.Promotions.Find(promotion => promotion.Id == pId);
        }

        /// <summary>
        /// Returns the position of the first match, or -1 when none matches.
        /// </summary>
        public int GetPromotionIndex(int pId)
        {
            return this.Promotions.Promotions.FindIndex(promotion => promotion.Id == pId);
        }

        /// <summary>
        /// Matches Code with ==, so the comparison is exact and case-sensitive; returns null when
        /// no promotion has that code.
        /// </summary>
        public XmlPromotions_Promotion GetPromotion(string pCode)
        {
            return this.Promotions.Promotions.Find(promotion => promotion.Code == pCode);
        }

        public int GetPromotionIndex(string pCode)
        {
            return this.Promotions.Promotions.FindIndex(promotion => promotion.Code == pCode);
        }

        #endregion MethodsForGeneral

        #endregion Methods

    }
}
