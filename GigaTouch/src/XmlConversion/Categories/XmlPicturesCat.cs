/*
 * Wraps one pictures category XML file around an XmlCategories_Pictures object and an
 * XmlSerializer, tracking an XmlStatus value plus flags for opened, loaded and edited. Callers go
 * through Open, which only checks the folder, the file name and that the file exists, then Load,
 * which deserializes and notes the declared encoding, then SetEdited after changes, then Save,
 * which sorts and writes through a temporary file. Load refuses to run before Open, and Save
 * before Load unless forced; Close clears the flags and drops the serializer. Errors are logged
 * through GigaTouchGlobal.WriteException and returned as codes.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

using GigaTouch.Editors;
using GigaTouch.GTGlobal;

using System.Xml.Schema;
using System.Xml.XPath;

namespace GigaTouch.XmlConversion.Categories
{
    /// <summary>
    /// Classe principale del modulo PicturesCat.xml
    /// </summary>
    public class XmlPicturesCat
    {
        /// <summary>
        /// Oggetto di livello superiore del modulo di caricamento e manipolazione
        /// </summary>
        private XmlCategories_Pictures pictures;
        /// <summary>
        /// The setter wraps the assigned value in new XmlCategories_Pictures(value), while the
        /// getter hands out the held instance itself.
        /// </summary>
        public XmlCategories_Pictures Pictures { get { return pictures; } set { pictures = new XmlCategories_Pictures(value); } }

        /// <summary>
        /// Istanza di serializzazione del modulo di caricamento e manipolazione
        /// </summary>
        private System.Xml.Serialization.XmlSerializer ser;

        /// <summary>
        /// Nome del file associato all'istanza della classe
        /// </summary>
        private string fileName = "";
        /// <summary>
        /// Stato del file associato all'istanza della classe
        /// </summary>
        private GigaTouchGlobal.XmlStatus status = GigaTouchGlobal.XmlStatus.Closed;
        public GigaTouchGlobal.XmlStatus Status { get { return status; } }
        /// <summary>
        /// Codifica del file associato all'istanza della classe
        /// </summary>
        private System.Text.Encoding encoding = System.Text.Encoding.Default;
        /// <summary>
        /// Stays System.Text.Encoding.Default until Deserialize reads an XML declaration naming an
        /// encoding; it is only reported here, since Serialize always writes UTF-8.
        /// </summary>
        public System.Text.Encoding Encoding { get { return encoding; } }

        /// <summary>
        /// Variabili di sessione per lo stato di apertura ed editazione del file associato all'istanza della classe
        /// </summary>
        private bool statusOpened;
        /// <summary>
        /// statusOpened is set by a successful Open and statusLoaded by a successful Load, while
        /// statusEdited is set through SetEdited; Close clears all three, and a successful Save
        /// clears statusEdited.
        /// </summary>
        private bool statusLoaded;
        private bool statusEdited;
        public bool IsEdited { get { return statusEdited; } }

        /// <summary>
        /// Inizializzazione della classe
        /// </summary>
        private void Init_XmlPicturesCat(string pFileName, XmlCategories_Pictures pPictures)
        {
            // Status goes from Creating to Created even if building the serializer throws; the
            // exception is only logged, and ser stays null until Open builds it.
            status = GigaTouchGlobal.XmlStatus.Creating;
            fileName = pFileName;
            if (pPictures != null)
            {
                pictures = pPictures;
            }
            else
            {
                pictures = new XmlCategories_Pictures();
            }
            try
            {
                ser = new XmlSerializer(typeof(XmlCategories_Pictures));
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
            status = GigaTouchGlobal.XmlStatus.Created;
        }

        /// <summary>
        /// Costruttore di istanza
        /// </summary>
        public XmlPicturesCat() { Init_XmlPicturesCat("PicturesCat.xml", null); }
        /// <summary>
        /// Costruttore di istanza
        /// </summary>
        public XmlPicturesCat(string pFileName) { Init_XmlPicturesCat(pFileName, null); }
        /// <summary>
        /// Adopts the given pictures object itself, without copying it, and uses the default file
        /// name "PicturesCat.xml".
        /// </summary>
        public XmlPicturesCat(XmlCategories_Pictures pPictures) { Init_XmlPicturesCat("PicturesCat.xml", pPictures); }

        /// <summary>
        /// Costruttore di istanza
        /// </summary>
        /// <param name="pCopy">Copia per inizializzazione</param>
        public XmlPicturesCat(XmlPicturesCat pCopy)
        {
            // The copy shares the source's pictures object, because the Pictures getter returns
            // the field itself. The opened, loaded and edited flags and the encoding are not
            // copied, so the copy must be opened and loaded again before Save writes without
            // forcing.
            status = GigaTouchGlobal.XmlStatus.Creating;
            if (pCopy != null)
            {
                this.pictures = pCopy.Pictures;
                this.fileName = pCopy.fileName;
                try
                {
                    ser = new XmlSerializer(typeof(XmlCategories_Pictures));
                }
                catch (Exception ex)
                {
                    GigaTouchGlobal.WriteException(ex);
                }
                status = GigaTouchGlobal.XmlStatus.Created;
            }
            else
            {
                Init_XmlPicturesCat("PicturesCat.xml", null);
            }
        }

        /// <summary>
        /// Stampa in textbox dei contenuti dell'istanza
        /// </summary>
        /// <returns>Stringa da stampare</returns>
        public override string ToString()
        { return ToString(0); }
        /// <summary>
        /// Indents the pictures text one level deeper than tabLevel; with no pictures object the
        /// result is an empty string.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string _str = "";
            if (pictures != null) { _str += pictures.ToString(tabLevel + 1); }
            return _str;
        }

        /// <summary>
        /// Metodo di check della sintassi del file
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidSyntax(string filePath, SyntaxChecker xmlChecker, out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes retCodes = GigaTouchGlobal.RetCodes.Ok;
            SyntaxChecker.SyntaxRetCodes retCodesSubmethod = SyntaxChecker.SyntaxRetCodes.Ok;

            // The status stays CheckingSyntax whenever the check does not end with Ok.
            status = GigaTouchGlobal.XmlStatus.CheckingSyntax;
            errorMessages = new List<string>();
            // The checker receives the file name as returned by SystemUtil.GetFileName_noExt, with
            // the folder passed separately as XmlPath.
            xmlChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
            xmlChecker.XmlPath = filePath;

            retCodesSubmethod = xmlChecker.CheckXmlSyntax(out errorMessages);
            // A checker code outside these three cases leaves retCodes at Ok.
            switch (retCodesSubmethod)
            {
                case SyntaxChecker.SyntaxRetCodes.Ok: retCodes = GigaTouchGlobal.RetCodes.Ok; break;
                case SyntaxChecker.SyntaxRetCodes.Exception: retCodes = GigaTouchGlobal.RetCodes.Exception; break;
                case SyntaxChecker.SyntaxRetCodes.SyntaxCheckFailed: retCodes = GigaTouchGlobal.RetCodes.SyntaxCheckFailed; break;
            }
            if (retCodes == GigaTouchGlobal.RetCodes.Ok) { status = GigaTouchGlobal.XmlStatus.CheckedSyntax; }
            return retCodes;
        }
        /// <summary>
        /// Metodo di check della struttura del file
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidSchema(string filePath, SchemaChecker xsdChecker, out List<string> errorMessages)
        {
            SchemaChecker.SchemaRetCodes retCodesSubmethod = SchemaChecker.SchemaRetCodes.Ok;
            GigaTouchGlobal.RetCodes retCodes = GigaTouchGlobal.RetCodes.Ok;
            status = GigaTouchGlobal.XmlStatus.CheckingSchema;
            errorMessages = new List<string>();
            xsdChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
            xsdChecker.XmlPath = filePath;

            // The schema is looked up by the same extension-less file name inside the XsdSchemas
            // folder under PathManager.ResourceFilesPath; a missing schema maps to
            // SchemaFileNotFound.
            retCodesSubmethod = xsdChecker.CheckXmlOnSchema(SystemUtil.GetFileName_noExt(fileName), GigaTouch.GTGlobal.PathManager.ResourceFilesPath + @"\XsdSchemas", out errorMessages);
            switch (retCodesSubmethod)
            {
                case SchemaChecker.SchemaRetCodes.Ok: retCodes = GigaTouchGlobal.RetCodes.Ok; break;
                case SchemaChecker.SchemaRetCodes.Exception: retCodes = GigaTouchGlobal.RetCodes.Exception; break;
                case SchemaChecker.SchemaRetCodes.SchemaCheckFailed: retCodes = GigaTouchGlobal.RetCodes.SchemaCheckFailed; break;
                case SchemaChecker.SchemaRetCodes.SchemaFileNotFound: retCodes = GigaTouchGlobal.RetCodes.SchemaFileNotFound; break;
            }
            if (retCodes == GigaTouchGlobal.RetCodes.Ok) { status = GigaTouchGlobal.XmlStatus.CheckedSchema; }
            return retCodes;
        }
        /// <summary>
        /// Metodo di check della logica del file
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidLogic(out List<string> errorMessages)
        {
            // No logic rule is checked, so the method returns Ok with an empty message list and
            // moves the status straight to Ready.
            int retCodes = (int)GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.CheckingLogic;
            errorMessages = new List<string>();

            if (retCodes == (int)GigaTouchGlobal.RetCodes.Ok) { status = GigaTouchGlobal.XmlStatus.Ready; }
            return (GigaTouchGlobal.RetCodes)retCodes;
        }

        /// <summary>
        /// Metodo di apertura del file
        /// </summary>
        public GigaTouchGlobal.RetCodes Open(string filePath, string pFileName, out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes retCodes = GigaTouchGlobal.RetCodes.Ok;
            string errorsInFile = "";

            status = GigaTouchGlobal.XmlStatus.Opening;
            this.fileName = pFileName;
            errorMessages = new List<string>();
            try
            {
                // Rebuilds a serializer dropped by Close or left null by a failed construction, so
                // a closed instance can be reopened.
                if (ser == null) { ser = new XmlSerializer(typeof(XmlCategories_Pictures)); }
                // An empty filePath passes the directory test; the file name and existence checks
                // still run on the path made by joining filePath and fileName with a backslash.
                if (System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(filePath)) || filePath == "")
                {
                    // Invalid characters in the name take precedence over the existence check; the
                    // file content itself is not read here.
                    errorsInFile = GigaTouch.GTGlobal.StringManager.InvalidCharsInName(fileName);
                    if (errorsInFile != "")
                    {
                        errorMessages.Add("Apertura file con l'elenco dei messaggi: (" + filePath + @"\" + fileName + ") caratteri non accettabili individuati: " + errorsInFile);
                        retCodes = GigaTouchGlobal.RetCodes.FileNameInvalid;
                    }
                    else if (!System.IO.File.Exists(filePath + @"\" + fileName))
                    {
                        retCodes = GigaTouchGlobal.RetCodes.FileDoesNotExist;
                    }
                }
                else
                {
                    retCodes = GigaTouchGlobal.RetCodes.PathDoesNotExist;
                }
            }
            catch (Exception ex) { retCodes = GigaTouchGlobal.WriteException(ex); }
            // Only success marks the instance opened, which Load requires. On failure the messages
            // get the problem and solution texts for the code, preceded by the full path when
            // Program.SuperUser is set.
            if (retCodes == GigaTouchGlobal.RetCodes.Ok) { status = GigaTouchGlobal.XmlStatus.Opened; statusOpened = true; }
            else
            {
                if (Program.SuperUser) { errorMessages.Add(filePath + @"\" + fileName); }
                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCodes));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCodes));
            }
            return retCodes;
        }
        /// <summary>
        /// Metodo di salvataggio del file
        /// </summary>
        public GigaTouchGlobal.RetCodes Save(string filePath, GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited = false)
        {
            GigaTouchGlobal.RetCodes retCodes = GigaTouchGlobal.RetCodes.Ok;

            // forceIfNotEdited bypasses both gates and writes even when nothing was loaded or
            // edited; without it, an unloaded instance returns Closed and an unedited one returns
            // SaveUnnecessary.
            if (statusLoaded || forceIfNotEdited)
            {
                if (statusEdited || forceIfNotEdited)
                {
                    // Sorting runs before each write, so the saved file keeps the order produced
                    // by XmlCategories_Pictures.Sort; the return code of Sort is not looked at
                    // here.
                    Sort();
                    retCodes = Serialize(filePath, saveMode);
                }
                else { retCodes = GigaTouchGlobal.RetCodes.SaveUnnecessary; }

            }
            else { retCodes = GigaTouchGlobal.RetCodes.Closed; }

            // Only a successful write clears the edited flag, so a failed save leaves the changes
            // marked for another attempt.
            if (retCodes == GigaTouchGlobal.RetCodes.Ok) { statusEdited = false; }
            return retCodes;
        }
        /// <summary>
        /// Metodo di serializzazione del modulo di caricamento e manipolazione
        /// </summary>
        private GigaTouchGlobal.RetCodes Serialize(string filePath)
        { return Serialize(filePath, GigaTouchGlobal.SaveMode.Overwrite); }
        private GigaTouchGlobal.RetCodes Serialize(string filePath, GigaTouchGlobal.SaveMode saveMode)
        {
            XmlRawTextWriter xmlWTr = null;
            XmlWriterSettings xwrSettings = new System.Xml.XmlWriterSettings();
            GigaTouchGlobal.RetCodes retCodes = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.Saving;
            try
            {
                if (System.IO.File.Exists(filePath + @"\" + fileName))
                {
                    // Overwrite replaces the old file once the new one is written whole. Any other
                    // mode leaves an existing file untouched and returns FileExists.
                    if (saveMode == GigaTouchGlobal.SaveMode.Overwrite)
                    { retCodes = GigaTouchGlobal.RetCodes.Ok; }
                    else { retCodes = GigaTouchGlobal.RetCodes.FileExists; }
                }

                if (retCodes == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Writes UTF-8, indented by one tab per level, into the file name plus ".tmp"
                    // in the same folder. It then passes both names to SystemUtil.RenameFile to
                    // put the temporary file in place of the target.
                    XmlRawTextWriter xmlWrTxT = new XmlRawTextWriter(filePath + @"\" + fileName + ".tmp", System.Text.Encoding.UTF8);
                    xmlWrTxT.Formatting = Formatting.Indented;
                    xmlWrTxT.Indentation = 1;
                    xmlWrTxT.IndentChar = ('\t');
                    ser.Serialize(xmlWrTxT, this.pictures);
                    xmlWrTxT.Close();
                    retCodes = SystemUtil.RenameFile(filePath, fileName, fileName + ".tmp", true);
                }
            }
            catch (System.Exception ex)
            {
                if (xmlWTr != null) { if (xmlWTr.WriteState != System.Xml.WriteState.Closed) { xmlWTr.Close(); } }
                retCodes = GigaTouchGlobal.WriteException(ex);
            }
            finally { xmlWTr = null; }

            // The status becomes Ready only on success; otherwise it stays Saving.
            if (retCodes == GigaTouchGlobal.RetCodes.Ok) { status = GigaTouchGlobal.XmlStatus.Ready; }
            return retCodes;
        }

        /// <summary>
        /// Metodo di caricamento del file
        /// </summary>
        public GigaTouchGlobal.RetCodes Load(string filePath)
        {
            GigaTouchGlobal.RetCodes retCodes = GigaTouchGlobal.RetCodes.Ok;

            // Load depends on a prior successful Open; otherwise it returns Closed without
            // touching the file.
            if (statusOpened)
            {
                retCodes = Deserialize(filePath);
            }
            else { retCodes = GigaTouchGlobal.RetCodes.Closed; }
            if (retCodes == GigaTouchGlobal.RetCodes.Ok) { statusLoaded = true; }
            return retCodes;
        }
        /// <summary>
        /// Metodo di deserializzazione del file
        /// </summary>
        private GigaTouchGlobal.RetCodes Deserialize(string filePath)
        {
            System.Xml.XmlReader xmlReader;
            System.Xml.XmlReaderSettings xrSettings = new System.Xml.XmlReaderSettings();

            GigaTouchGlobal.RetCodes retCodes = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.Loading;
            try
            {
                xrSettings.CloseInput = true;
                xmlReader = System.Xml.XmlReader.Create(filePath + @"\" + fileName, xrSettings);

                // If deserialization throws, pictures is left as this fresh empty object rather
                // than the previous content.
                pictures = new XmlCategories_Pictures();
                this.pictures = (XmlCategories_Pictures)ser.Deserialize(xmlReader);
                xmlReader.Close();
                // A second reader reopens the file only to inspect its first node. When that node
                // is an XML declaration, its Value holds the declaration text: encoding="UTF-8"
                // selects UTF8, and any other named encoding selects Encoding.Default. Without an
                // encoding attribute, the previous value is kept.
                XmlTextReader r = new XmlTextReader(filePath + @"\" + fileName);
                // With no resolver, the reader does not fetch external resources referenced by the
                // file.
                r.XmlResolver = null;
                r.Read();

                if (r.Value.ToLower().Contains("encoding="))
                {
                    if (r.Value.ToLower().Contains("utf-8")) { encoding = System.Text.Encoding.UTF8; }
                    else { encoding = System.Text.Encoding.Default; }
                }
                r.Close();
    }
            catch (Exception ex) { retCodes = GigaTouchGlobal.WriteException(ex); }
            finally { xmlReader = null; }

            // Success moves the status to Loaded, after which Load sets statusLoaded.
            if (retCodes == GigaTouchGlobal.RetCodes.Ok) { status = GigaTouchGlobal.XmlStatus.Loaded; }
            return retCodes;
        }

        /// <summary>
        /// Metodo di chiusura del file
        /// </summary>
        public GigaTouchGlobal.RetCodes Close()
        {
            int retCodes = (int)GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.Closing;
            // The serializer is released here and built again by Open when the instance is
            // reopened.
            ser = null;
            // Closing cannot fail here and resets all three flags, so Load and Save refuse work
            // again until the next Open and Load.
            if (retCodes == (int)GigaTouchGlobal.RetCodes.Ok) { status = GigaTouchGlobal.XmlStatus.Closed; statusOpened = false; statusLoaded = false; statusEdited = false; }
            return (GigaTouchGlobal.RetCodes)retCodes;
        }

        /// <summary>
        /// Impostazione dello stato Ready
        /// </summary>
        public GigaTouchGlobal.RetCodes SetReady()
        {
            GigaTouchGlobal.RetCodes retCodes = GigaTouchGlobal.RetCodes.Fail;
            // Only a loaded instance whose status is Ready, Loaded or CheckedLogic moves to Ready.
            // Any other status, such as Saving after a failed write, returns Fail and keeps the
            // status as it was.
            if (statusLoaded)
            {
                switch (this.status)
                {
                    case GigaTouchGlobal.XmlStatus.Ready:
                    case GigaTouchGlobal.XmlStatus.Loaded:
                    case GigaTouchGlobal.XmlStatus.CheckedLogic:
                        retCodes = GigaTouchGlobal.RetCodes.Ok;
                        status = GigaTouchGlobal.XmlStatus.Ready;
                        break;
                    default: break;
                }
            }
            return retCodes;
        }
        /// <summary>
        /// Impostazione esplicita dello stato di edited
        /// </summary>
        /// <param name="pStateToSet">Stato da impostare</param>
        public GigaTouchGlobal.RetCodes SetEdited(bool pStateToSet)
        {
            GigaTouchGlobal.RetCodes retCodes = GigaTouchGlobal.RetCodes.Fail;
            // Editing can be flagged only after Load; before that, the call returns Fail and
            // changes nothing.
            if (statusLoaded) { this.statusEdited = pStateToSet; retCodes = GigaTouchGlobal.RetCodes.Ok; }
            return retCodes;
        }
        /// <summary>
        /// Ordinamento dello struttura del file
        /// </summary>
        public GigaTouchGlobal.RetCodes Sort()
        {
            GigaTouchGlobal.RetCodes retCodes = GigaTouchGlobal.RetCodes.Fail;
            try
            {
                // A null pictures object is skipped, and an exception from sorting is logged and
                // turned into the return code.
                if (pictures != null) { pictures.Sort(); }
            }
            catch (System.Exception ex)
            {
                retCodes = GigaTouchGlobal.WriteException(ex);
            }
            return retCodes;
        }

        /// <summary>
        /// Metodo di accesso all'elenco dei file associati al file di elenco parziale
        /// </summary>
        /// <param name="pFullNames">Elenco dei nomi completi dei file</param>
        /// <param name="pIds">Elenco degli id associati ai file</param>
        public GigaTouchGlobal.RetCodes GetFiles(out List<string> pFullNames, out List<int> pIds)
        {
            GigaTouchGlobal.RetCodes retCodes = GigaTouchGlobal.RetCodes.Ok;
            pFullNames = new List<string>();
            pIds = new List<int>();
            try
            {
                if (pictures != null)
                {
                    // Reads FullFileName and Id of each picture in list order, so index i of both
                    // lists describes the same picture; if an exception stops the loop, the
                    // entries read so far remain.
                    for (int i = 0; i < pictures.Pictures.Count; i++)
                    {
                        pFullNames.Add(pictures.Pictures[i].FullFileName);
                        pIds.Add(pictures.Pictures[i].Id);
                    }
                }
            }
            catch (Exception ex)
            {
                retCodes = GigaTouchGlobal.WriteException(ex);
            }
            // Empty lists come back as null, so with no pictures or no pictures object both
            // outputs are null while the code is still Ok; callers must test for null rather than
            // for Count == 0.
            if (pFullNames.Count == 0) { pFullNames = null; }
            if (pIds.Count == 0) { pIds = null; }
            return retCodes;
        }
    }
}
