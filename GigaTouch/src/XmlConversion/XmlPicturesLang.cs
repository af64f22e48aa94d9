/*
 * Manages one pictures XML file through a staged lifecycle, with XmlLanguages_Pictures as the
 * serialized root. A caller builds an XmlPicturesLang, calls Open to check the folder, the name
 * and whether the file is there, may run the syntax, schema and logic checks, then calls Load,
 * which deserializes the list and notes the file's declared encoding. Edits are flagged through
 * SetEdited, and Save sorts the list and writes it through a temporary file. Three booleans gate
 * these steps: Load needs statusOpened, Save needs statusLoaded and statusEdited unless forced,
 * and Close clears them all; status records the stage reached and is read by SetReady.
 */
namespace GigaTouch.XmlConversion
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;
    // Using per generare l'XML
    using System.Xml.Serialization;
    using System.Xml;
    using System.Text;

    /// <summary>
    /// Names the serialized root element Pictures; every constructor routes through the base
    /// Init_Common_Pictures, with -1 for both id bounds when none are given.
    /// </summary>
    [XmlRoot("Pictures")]
    public class XmlLanguages_Pictures : XmlCommon_Pictures
    {
        public XmlLanguages_Pictures() : base()
        {
            Init_Common_Pictures(-1, -1, null);
        }

        public XmlLanguages_Pictures(List<XmlCommon_Picture> pPictures) : base()
        {
            Init_Common_Pictures(-1, -1, pPictures);
        }

        public XmlLanguages_Pictures(int pMinId, int pMaxId, List<XmlCommon_Picture> pPictures) : base()
        {
            Init_Common_Pictures(pMinId, pMaxId, pPictures);
        }

        /// <summary>
        /// A null source yields the same state as the parameterless constructor; otherwise the
        /// source's bounds and picture list are handed to Init_Common_Pictures.
        /// </summary>
        public XmlLanguages_Pictures(XmlLanguages_Pictures pCopy)
        {
            if (pCopy != null)
            {
                Init_Common_Pictures(pCopy.MinId, pCopy.MaxId, pCopy.Pictures);
            }
            else
            {
                Init_Common_Pictures(-1, -1, null);
            }
        }
    }

    public class XmlPicturesLang
    {
        /// <summary>
        /// Bare file name; every file operation joins it to a caller-supplied folder with a
        /// backslash.
        /// </summary>
        private string fileName = "";
        /// <summary>
        /// The file operations below first set an in-progress value and advance only on success, so
        /// a failure leaves values such as Opening, Loading or Saving in place.
        /// </summary>
        private GigaTouchGlobal.XmlStatus status = GigaTouchGlobal.XmlStatus.Closed;
        private XmlLanguages_Pictures pictures; //L'oggetto che contiene tutti i parametri per la classe

        private XmlSerializer ser = null;

        /// <summary>
        /// These flags, not status, decide what Load and Save may do; Close resets all three.
        /// </summary>
        private bool statusOpened = false;
        private bool statusLoaded = false;
        private bool statusEdited = false;

        /// <summary>
        /// Stays Encoding.Default until Load finds an encoding in the XML declaration; Serialize
        /// writes UTF-8 whatever this holds.
        /// </summary>
        private System.Text.Encoding encoding = System.Text.Encoding.Default;

        /// <summary>
        /// The setter wraps the value in a new XmlLanguages_Pictures, while the getter hands out
        /// the stored instance itself.
        /// </summary>
        public XmlLanguages_Pictures Pictures { get { return pictures; } set { pictures = new XmlLanguages_Pictures(value); } }

        /// <summary>
        /// Passes pMin and pMin + pSpan to GetItems, so pMin 10 with pSpan 5 asks for 10 to 15; the
        /// result is wrapped in a new XmlLanguages_Pictures with -1 bounds.
        /// </summary>
        public XmlLanguages_Pictures InfoPictures(int pMin, int pSpan)
        {
            return new XmlLanguages_Pictures(pictures.GetItems(pMin, pMin + pSpan));
        }
        /// <summary>
        /// Same call and result as InfoPictures.
        /// </summary>
        public XmlLanguages_Pictures SelectionPictures(int pMin, int pSpan)
        {
            return new XmlLanguages_Pictures(pictures.GetItems(pMin, pMin + pSpan));
        }

        public GigaTouchGlobal.XmlStatus Status { get { return status; } }
        public Encoding Encoding { get { return encoding; } }
        public bool IsEdited { get { return statusEdited; } }

        public XmlPicturesLang()
        {
            Init_XmlPicturesLang("PicturesLang.xml", null);
        }

        public XmlPicturesLang(string pFileName)
        {
            Init_XmlPicturesLang(pFileName, null);
        }

        public XmlPicturesLang(XmlLanguages_Pictures pPictures)
        {
            Init_XmlPicturesLang("PicturesLang.xml", pPictures);
        }

        /// <summary>
        /// The pictures object given is kept as is, not wrapped. status reaches Created even when
        /// the serializer fails to build; ser then stays null until Open creates it.
        /// </summary>
        private void Init_XmlPicturesLang(string pFileName, XmlLanguages_Pictures pPictures)
        {
            status = GigaTouchGlobal.XmlStatus.Creating;
            fileName = pFileName;
            if (pPictures != null)
                pictures = pPictures;
            else
                pictures = new XmlLanguages_Pictures();
            try
            {
              ser = new XmlSerializer(typeof(XmlLanguages_Pictures));
            }
            catch (Exception E)
            {
                GigaTouchGlobal.WriteException(E);
            }
            status = GigaTouchGlobal.XmlStatus.Created;
        }

        /// <summary>
        /// Shares the source's pictures object, since the getter returns the stored instance, and
        /// takes its file name. The opened, loaded and edited flags and the encoding are not taken
        /// over, so the copy must be opened and loaded before Save will write without forcing.
        /// </summary>
        public XmlPicturesLang(XmlPicturesLang pCopy)
        {
            status = GigaTouchGlobal.XmlStatus.Creating;
            if (pCopy != null)
            {
                pictures = pCopy.Pictures;
                fileName = pCopy.fileName;
                ser = new XmlSerializer(typeof(XmlLanguages_Pictures));
                status = GigaTouchGlobal.XmlStatus.Created;
            }
            else
            {
                Init_XmlPicturesLang("PicturesLang.xml", null);
            }
        }

        public override string ToString()
        {
            return ToString(0);
        }

        /// <summary>
        /// Picture text is indented one level deeper than tabLevel; empty when no pictures object
        /// exists.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string ret = "";

            if (pictures != null)
            {
                ret += pictures.ToString(tabLevel + 1);
            }
            return ret;
        }

        /// <summary>
        /// Controlla se il file specificato sia sintatticamente valido rispetto alla regole del linguaggio XML stesso
        /// (', ", <, > sono per esempio alcuni dei caratterei che devono sempre comparire in coppia).
        /// </summary>
        /// <returns>RetCodes.OK: tutto bene;
        ///          RetCodes.SyntaxCheckFailed: errore;
        ///          altri valori per cause diverse.</returns> 
        public GigaTouchGlobal.RetCodes IsValidSyntax(string filePath, SyntaxChecker xmlChecker, out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            SyntaxChecker.SyntaxRetCodes ans = SyntaxChecker.SyntaxRetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.CheckingSyntax;
            errorMessages = new List<string>();
            // The checker gets the file name without its extension plus the folder to check.
            xmlChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
            xmlChecker.XmlPath = filePath;
            // The empty out list created above is replaced by the one the checker returns.
            ans = xmlChecker.CheckXmlSyntax(out errorMessages);
            // Maps the checker's code onto RetCodes; status advances to CheckedSyntax only on Ok
            // and otherwise stays CheckingSyntax.
            switch (ans)
            {
                case SyntaxChecker.SyntaxRetCodes.Ok: { ret = GigaTouchGlobal.RetCodes.Ok; break; }
                case SyntaxChecker.SyntaxRetCodes.Exception: { ret = GigaTouchGlobal.RetCodes.Exception; break; }
                case SyntaxChecker.SyntaxRetCodes.SyntaxCheckFailed: { ret = GigaTouchGlobal.RetCodes.SyntaxCheckFailed; break; }
            }
            if (ret == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.CheckedSyntax;
            }
            return ret;
        }

        /// <summary>
        /// Controlla se il file specificato sia validato rispetto allo schema XSD preposto.
        /// </summary>
        /// <returns>RetCodes.OK: tutto bene;
        ///          RetCodes.SchemaFileNotFound: errore;
        ///          RetCodes.SchemaCheckFailed: errore;
        ///          altri valori per cause diverse.</returns> 
        public GigaTouchGlobal.RetCodes IsValidSchema(string filePath, SchemaChecker xsdChecker, out List<string> errorMessages)
        {
            SchemaChecker.SchemaRetCodes ans = SchemaChecker.SchemaRetCodes.Ok;
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.CheckingSchema;
            errorMessages = new List<string>();
            xsdChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
            xsdChecker.XmlPath = filePath;
            // The schema folder is XsdSchemas under the resource files path, passed with the
            // extension-less file name; as in the syntax check, the returned list replaces the
            // empty one.
            ans = xsdChecker.CheckXmlOnSchema(SystemUtil.GetFileName_noExt(fileName), GigaTouch.GTGlobal.PathManager.ResourceFilesPath + "\\XsdSchemas", out errorMessages);
            switch (ans)
            {
                case SchemaChecker.SchemaRetCodes.Ok: { ret = GigaTouchGlobal.RetCodes.Ok; break; }
                case SchemaChecker.SchemaRetCodes.Exception: { ret = GigaTouchGlobal.RetCodes.Exception; break; }
                case SchemaChecker.SchemaRetCodes.SchemaCheckFailed: { ret = GigaTouchGlobal.RetCodes.SchemaCheckFailed; break; }
                case SchemaChecker.SchemaRetCodes.SchemaFileNotFound: { ret = GigaTouchGlobal.RetCodes.SchemaFileNotFound; break; }
            }
            // Only Ok advances to CheckedSchema; a failure leaves status at CheckingSchema.
            if (ret == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.CheckedSchema;
            }
            return ret;
        }

        /// <summary>
        /// Controlli logici sul contenuto del file xml: nessun controllo previsto, lo stato passa a Ready.
        /// </summary>
        /// <returns>RetCodes.OK: sempre.</returns> 
        public GigaTouchGlobal.RetCodes IsValidLogic(out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            // Ready is set here whether or not the file was loaded; Save still depends on the
            // flags, not on this status.
            status = GigaTouchGlobal.XmlStatus.CheckingLogic;
            errorMessages = new List<string>();
            if (ret == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Ready;
            }
            return ret;
        }

        public GigaTouchGlobal.RetCodes Open(string filePath, string pFileName, out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            string temp = "";

            status = GigaTouchGlobal.XmlStatus.Opening;
            // fileName is replaced before any check, so it stays changed even when Open fails.
            fileName = pFileName;
            errorMessages = new List<string>();
            try
            {
                // Rebuilds the serializer after Close or after a failed construction, which lets a
                // closed object be opened again.
                if (ser == null)
                    ser = new XmlSerializer(typeof(XmlLanguages_Pictures));
                // Path.GetDirectoryName drops the last segment of filePath, so for "Res\Lang" it
                // is "Res" whose existence is tested.
                if (Directory.Exists(Path.GetDirectoryName(filePath)) || (filePath == ""))
                {
                    // Controllo che il nome del file non contenga caratteri esotici
                    temp = GigaTouch.GTGlobal.StringManager.InvalidCharsInName(fileName);
                    // A non-empty result lists the unacceptable characters in the name and stops
                    // before the existence check.
                    if (temp != "")
                    {
                        errorMessages.Add("Apertura file con l'elenco dei messaggi: (" + filePath + "\\" + fileName + ") caratteri non accettabili individuati: " + temp);
                        ret = GigaTouchGlobal.RetCodes.FileNameInvalid;
                    }
                    else
                    {
                        // The file is only checked for existence here; it is not read until Load.
                        if (!File.Exists(filePath + "\\" + fileName))
                        { // il file non esiste
                            ret = GigaTouchGlobal.RetCodes.FileDoesNotExist;
                        }
                    }
                }
                else
                { // percorso non esiste
                    ret = GigaTouchGlobal.RetCodes.PathDoesNotExist;
                }

            }
            catch (Exception E)
            {
                ret = GigaTouchGlobal.WriteException(E);
            }

            // Only success sets statusOpened; a failure leaves it as it was, so an earlier
            // successful Open still allows Load.
            if (ret == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Opened;
                statusOpened = true;
            }
            else
            {
                // The full path is reported only to super users; every caller gets the problem
                // text and a suggested solution for the return code.
                if (Program.SuperUser == true) errorMessages.Add(filePath + "\\" + fileName);
                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret));
            }
            return ret;
        }

        /// <summary>
        /// Salva l'oggetto nel file xml
        /// </summary>
        /// <returns>RetCodes.OK: tutto bene
        ///          RetCodes.Closed: l'oggetto deve essere caricato
        ///          RetCodes.SaveUnnecessary: nessuna modifica da salvare
        ///          Altri valori se eccezione.</returns>
        public GigaTouchGlobal.RetCodes Save(string filePath, GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited = false)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            // Two gates: nothing is written unless the file was loaded, and a loaded file is
            // written only when edited. forceIfNotEdited passes both, so an object never loaded
            // can still overwrite the file with its current list.
            if (statusLoaded || forceIfNotEdited)
            {
                if (statusEdited || forceIfNotEdited)
                {
                    // The list is sorted before writing; Sort's own return code is not checked.
                    Sort();
                    ret = Serialize(filePath, saveMode);
                }
                else
                {
                    ret = GigaTouchGlobal.RetCodes.SaveUnnecessary;
                }
            }
            else
            {
                ret = GigaTouchGlobal.RetCodes.Closed;
            }
            if (ret == GigaTouchGlobal.RetCodes.Ok)
            {
                // The edited flag is cleared only after a successful write, so a failed save can
                // be retried.
                statusEdited = false;
            }
            return ret;
        }

        /// <summary>
        /// Serializza l'oggetto nel file xml indicato con i parametri.
        /// Utilizzare questa funzione solo se il costruttore e' vuoto
        /// </summary>
        /// <returns>RetCodes.OK: tutto bene
        ///          Altri valori se eccezione.</returns>
        private GigaTouchGlobal.RetCodes Serialize(string filePath)
        {
            return Serialize(filePath, GigaTouchGlobal.SaveMode.Overwrite);
        }

        /// <summary>
        /// Serializza l'oggetto nel file xml indicato con i parametri.
        /// Utilizzare questa funzione solo se il costruttore e' vuoto
        /// </summary>
        /// <returns>RetCodes.OK: tutto bene
        ///          RetCodes.FileExists: il file esiste e non va sovrascritto
        ///          Altri valori se eccezione.</returns>
        private GigaTouchGlobal.RetCodes Serialize(string filePath, GigaTouchGlobal.SaveMode saveMode)
        {
            // XmlRawTextWriter with UTF-8, indented by one tab per level.
            GigaTouch.Editors.XmlRawTextWriter sw = null;
            XmlWriterSettings settings = new XmlWriterSettings();
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.Saving;
            try
            {
                // Overwrite replaces the existing file once the new one is written whole. Any
                // other mode leaves the file untouched and returns FileExists.
                if (File.Exists(filePath + "\\" + fileName))
                {
                    if (saveMode == GigaTouchGlobal.SaveMode.Overwrite)
                    {
                        ret = GigaTouchGlobal.RetCodes.Ok;
                    }
                    else
                    {
                        ret = GigaTouchGlobal.RetCodes.FileExists;
                    }
                }
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    sw = new GigaTouch.Editors.XmlRawTextWriter(filePath + "\\" + fileName + ".tmp", Encoding.UTF8);
					sw.Formatting = Formatting.Indented;
                    sw.Indentation = 1;
                    sw.IndentChar = '\t';
					// Pictures is serialized through its getter, so the stored instance is
					// written; the temporary file is closed before the rename so it can be moved.
					ser.Serialize(sw, Pictures);
                    sw.Close();
                    ret = SystemUtil.RenameFile(filePath, fileName, fileName + ".tmp", true);
                }
            }
            catch (Exception E)
            {
                // Closes the writer if serialization failed after it was opened, releasing the
                // temporary file.
                if (sw != null && sw.WriteState != WriteState.Closed)
                    sw.Close();
                ret = GigaTouchGlobal.WriteException(E);
            }
            finally
            {
                sw = null;
            }
            // Ready only on success; a failure leaves status at Saving.
            if (ret == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Ready;
            }
            return ret;
        }

        /// <summary>
        /// Deserializza il file xml indicato con i parametri.
        /// Utilizzare questa funzione solo se il costruttore e' vuoto
        /// </summary>
        /// <returns>RetCodes.OK: tutto bene
        ///          RetCodes.Closed: l'oggetto deve essere aperto
        ///          Altri valori se eccezione.</returns>
        public GigaTouchGlobal.RetCodes Load(string filePath)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            // Load needs a successful Open first; otherwise it returns Closed without touching the
            // file.
            if (statusOpened == true)
            {
                ret = Deserialize(filePath);
            }
            else
            {
                ret = GigaTouchGlobal.RetCodes.Closed;
            }
            if (ret == GigaTouchGlobal.RetCodes.Ok)
            {
                statusLoaded = true;
            }
            return ret;
        }

        /// <summary>
        /// Deserializza il file xml indicato con i parametri.
        /// Utilizzare questa funzione solo se il costruttore e' vuoto
        /// </summary>
        /// <returns>RetCodes.OK: tutto bene
        ///          Altri valori se eccezione.</returns>
        private GigaTouchGlobal.RetCodes Deserialize(string filePath)
        {
            XmlReader sr = null;
            XmlTextReader xr;
            XmlReaderSettings settings = new XmlReaderSettings();
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.Loading;
            try
            {
                settings.CloseInput = true;
                sr = XmlReader.Create(filePath + "\\" + fileName, settings);

                // pictures is replaced by a new default instance before deserializing, so if
                // Deserialize throws, the object holds that instance rather than its earlier
                // contents.
                pictures = new XmlLanguages_Pictures();
                pictures = (XmlLanguages_Pictures)ser.Deserialize(sr);
                sr.Close();

                // A second pass reads only the first node. For the declaration <?xml version="1.0"
                // encoding="utf-8"?> its Value is version="1.0" encoding="utf-8", which selects
                // UTF8, in any letter case. Any other declared encoding selects Encoding.Default,
                // and with no encoding attribute the field keeps its previous value.
                xr = new XmlTextReader(filePath + "\\" + fileName);
                xr.Read();
                if (xr.Value.ToLower().Contains("encoding="))
                {
                    if (xr.Value.ToLower().Contains("utf-8"))
                    {
                        encoding = System.Text.Encoding.UTF8;
                    }
                    else
                    {
                        encoding = System.Text.Encoding.Default;
                    }
                }
                xr.Close();
            }
            catch (Exception E)
            {
                ret = GigaTouchGlobal.WriteException(E);
            }
            finally
            {
                // Closes sr when an exception skipped the Close above.
                if (sr != null)
                    sr.Close();
                sr = null;
            }
            if (ret == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Loaded;
            }
            return ret;
        }

        /// <summary>
        /// Chiude l'oggetto
        /// </summary>
        /// <returns>RetCodes.OK: tutto bene
        ///          Altri valori se eccezione.</returns>
        public GigaTouchGlobal.RetCodes Close()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.Closing;
            // Only the serializer is dropped; pictures, fileName and encoding stay in memory, and
            // Open rebuilds the serializer.
            ser = null;
            if (ret == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Closed;
                statusOpened = false;
                statusLoaded = false;
                statusEdited = false;
            }
            return ret;
        }

        public GigaTouchGlobal.RetCodes SetReady()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            if (statusLoaded)
            {
                // Only Loaded, CheckedLogic and Ready lead to Ready with Ok; every other status,
                // and any call before a successful Load, returns Fail and leaves status unchanged.
                switch (status)
                {
                    case GigaTouchGlobal.XmlStatus.Created: { break; }
                    case GigaTouchGlobal.XmlStatus.CheckedName: { break; }
                    case GigaTouchGlobal.XmlStatus.Unpacked: { break; }
                    case GigaTouchGlobal.XmlStatus.CheckedVersion: { break; }
                    case GigaTouchGlobal.XmlStatus.CheckedStructure: { break; }
                    case GigaTouchGlobal.XmlStatus.Opened: { break; }
                    case GigaTouchGlobal.XmlStatus.CheckedSyntax: { break; }
                    case GigaTouchGlobal.XmlStatus.CheckedSchema: { break; }
                    case GigaTouchGlobal.XmlStatus.Loaded: { ret = GigaTouchGlobal.RetCodes.Ok; status = GigaTouchGlobal.XmlStatus.Ready; break; }
                    case GigaTouchGlobal.XmlStatus.CheckedLogic: { ret = GigaTouchGlobal.RetCodes.Ok; status = GigaTouchGlobal.XmlStatus.Ready; break; }
                    case GigaTouchGlobal.XmlStatus.Ready: { ret = GigaTouchGlobal.RetCodes.Ok; status = GigaTouchGlobal.XmlStatus.Ready; break; }
                    case GigaTouchGlobal.XmlStatus.Closed: { break; }
                    case GigaTouchGlobal.XmlStatus.Packed: { break; }
                    case GigaTouchGlobal.XmlStatus.Creating: { break; }
                    case GigaTouchGlobal.XmlStatus.CheckingName: { break; }
                    case GigaTouchGlobal.XmlStatus.Unpacking: { break; }
                    case GigaTouchGlobal.XmlStatus.CheckingVersion: { break; }
                    case GigaTouchGlobal.XmlStatus.CheckingStructure: { break; }
                    case GigaTouchGlobal.XmlStatus.Opening: { break; }
                    case GigaTouchGlobal.XmlStatus.CheckingSyntax: { break; }
                    case GigaTouchGlobal.XmlStatus.CheckingSchema: { break; }
                    case GigaTouchGlobal.XmlStatus.Loading: { break; }
                    case GigaTouchGlobal.XmlStatus.CheckingLogic: { break; }
                    case GigaTouchGlobal.XmlStatus.Closing: { break; }
                    case GigaTouchGlobal.XmlStatus.Saving: { break; }
                }
            }
            return ret;
        }

        public GigaTouchGlobal.RetCodes SetEdited(bool pStateToSet)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            if (statusLoaded)
            {
                // Requires a loaded file; the flag set here is the one Save checks before writing.
                statusEdited = pStateToSet;
                ret = GigaTouchGlobal.RetCodes.Ok;
            }
            return ret;
        }

        public GigaTouchGlobal.RetCodes Sort()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                if (pictures != null && pictures.Pictures != null)
                {
                    // Uses the list's default comparer, so the order is whatever
                    // XmlCommon_Picture's comparison defines; an exception from it is logged and
                    // turned into the returned code.
                    pictures.Pictures.Sort();
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }
            return ret;
        }
        /// <summary>
        /// Returns file names and ids as parallel lists in list order, so position i in both
        /// describes the same picture. Empty results come back as null rather than empty lists, and
        /// if an exception stops the loop, the entries gathered so far are still returned with the
        /// error code.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetFiles(out List<string> pFullNames, out List<int> pIds)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            pFullNames = new List<string>();
            pIds = new List<int>();
            try
            {
                if (pictures != null)
                {
                    for (int i = 0; i < pictures.Pictures.Count; i++)
                    {
                        pFullNames.Add(pictures.Pictures[i].FullFileName);
                        pIds.Add(pictures.Pictures[i].Id);
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            if (pFullNames.Count == 0) pFullNames = null;
            if (pIds.Count == 0) pIds = null;
            return retCode;
        }
    }
}
