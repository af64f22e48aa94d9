using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace GigaTouch.XmlConversion
{
    /// <summary> 
    /// Classe per la gestione (apertura, verifica, caricamento e salvataggio) del file xml delle selezioni.
    /// </summary>
    public class XmlSelections
    {
        /// <summary>
        /// Contiene le opzioni <see cref="XmlConversion.XmlSelections_Body" /> di configurazione.
        /// </summary>
        public XmlSelections_Body Body 
        { 
            get { return body; }
            // The setter stores a new XmlSelections_Body built from value, not value itself.
            set { body = new XmlSelections_Body(value); } 
        }

        /// <summary>
        /// Contiene lo stato <see cref="XmlConversion.GigaTouchGlobal.XmlStatus" /> di elaborazione della classe.
        /// </summary>
        public GigaTouchGlobal.XmlStatus Status { get { return status; } }

        /// <summary>
        /// Contiene il nome corrente del file xml caricato.
        /// </summary>
        public string FileName { get { return fileName; } }
        private string fileName = "";

        private XmlSelections_Body body;
        private XmlSerializer ser;
        private GigaTouchGlobal.XmlStatus status = GigaTouchGlobal.XmlStatus.Closed;
        // settati su apertura di file
        private bool statusOpened = false;
        // settati su caricamento file
        private bool statusLoaded = false;
        // settati su modifica
        private bool statusEdited = false;

        /// <summary> 
        /// Crea una istanza nuova di tipo <see cref="XmlConversion.XmlSelections" />.
        /// </summary>
        public XmlSelections()
        {
            Init_Selections(null);
        }
        /// <summary> 
        /// Crea una istanza di tipo <see cref="XmlConversion.XmlSelections" /> a partire da una già creata.
        /// </summary>
        public XmlSelections(XmlSelections_Body pBody)
        {
            Init_Selections(pBody);
        }
        private void Init_Selections(XmlSelections_Body pBody)
        {
            status = GigaTouchGlobal.XmlStatus.Creating;
            // body
            if (pBody != null) { body = new XmlSelections_Body(pBody); } else { body = new XmlSelections_Body(); }
            // ser
            try { ser = new XmlSerializer(typeof(XmlSelections_Body)); }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
            // If the serializer could not be built, ser stays null and status still reaches
            // Created. Serialize and Deserialize build it again on first use.
            status = GigaTouchGlobal.XmlStatus.Created;
        }

        /// <summary> 
        /// Effettua la copia di una istanza di <see cref="XmlConversion.XmlSelections" />.
        /// </summary>
        public XmlSelections(XmlSelections pCopy)
        {
            status = GigaTouchGlobal.XmlStatus.Creating;
            if (pCopy != null)
            {
                
                // Only the body is copied. fileName, the serializer and the opened, loaded and
                // edited flags start afresh, so Save on the copy returns Closed until it is
                // loaded.
                body = new XmlSelections_Body(pCopy.Body);
                status = GigaTouchGlobal.XmlStatus.Created;
            }
            else
            {
                Init_Selections(null);
            }
        }

        public XmlSelections(string pFileName, GigaTouch.Package.KeySelectionInfoList pKeySelectionList)
        {
            // Builds an object that counts as already loaded and edited, so Save writes it
            // straight away without Open or Load. ser stays null until the first Serialize creates
            // it.
            fileName = pFileName;
            body = new XmlSelections_Body(pKeySelectionList);
            status = GigaTouchGlobal.XmlStatus.Loaded;
            statusLoaded = true;
            statusEdited = true;
        }

        /// <summary>
        /// Restituisce i valori significativi della classe, passando da struttura a blocchi sicomultipli attraverso <see cref="System.Environment.NewLine" />.
        /// </summary>
        /// <returns>Stringa con separatori <see cref="System.Environment.NewLine" />.</returns>
        public override string ToString()
        {
            return ToString(0);
        }

        /// <summary>
        /// Restituisce i valori significativi della classe, passando da struttura a blocchi sicomultipli attraverso <see cref="System.Environment.NewLine" />.
        /// </summary>
        /// <param name="tabLevel">Livello di tabulazione.</param>
        /// <returns>Stringa con separatori <see cref="System.Environment.NewLine" />.</returns>
        public string ToString(int tabLevel)
        {
            string ret = "";
            
            if (body != null) ret += body.ToString(tabLevel + 1);

            return ret;
        }

        /// <summary>
        /// Controlla la correttezza sintattica del file di apertura specificato dell'istanza corrente di <see cref="XmlSelections"/>.
        /// <para>L'esito di questa funzione restituisce anche una lista di messaggi di errore da indicare all'utente.</para>
        /// </summary>
        /// <param name="filePath">Percorso di apertura.</param>
        /// <param name="xmlChecker">Oggetto <see cref="SyntaxChecker"/> per la convalida sintattica.</param>
        /// <param name="errorMessages">Output: tutti i messaggi di errore riscontrati.</param>
        /// <returns>Esito della operazione espresso con un <see cref="XmlConversion.GigaTouchGlobal.RetCodes" /> (zero se ok).</returns>
        internal GigaTouchGlobal.RetCodes IsValidSyntax(string filePath, SyntaxChecker xmlChecker, out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            SyntaxChecker.SyntaxRetCodes checkRet = SyntaxChecker.SyntaxRetCodes.Ok;
            status = GigaTouchGlobal.XmlStatus.CheckingSyntax;
            errorMessages = new List<string>();
            // verifico Syntax
            xmlChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
            xmlChecker.XmlPath = filePath;
            checkRet = xmlChecker.CheckXmlSyntax(out errorMessages);
            switch (checkRet)
            {
                case SyntaxChecker.SyntaxRetCodes.Ok:
                    ret = GigaTouchGlobal.RetCodes.Ok;
                    break;
                case SyntaxChecker.SyntaxRetCodes.Exception:
                    ret = GigaTouchGlobal.RetCodes.Exception;
                    break;
                case SyntaxChecker.SyntaxRetCodes.SyntaxCheckFailed:
                    ret = GigaTouchGlobal.RetCodes.SyntaxCheckFailed;
                    break;
            }
            if (ret == GigaTouchGlobal.RetCodes.Ok)
                status = GigaTouchGlobal.XmlStatus.CheckedSyntax;
            return ret;
        }

        /// <summary>
        /// Controlla la validità dello schema del file di apertura specificato dell'istanza corrente di <see cref="XmlSelections"/>.
        /// <para>L'esito di questa funzione restituisce anche una lista di messaggi di errore da indicare all'utente.</para>
        /// </summary>
        /// <param name="filePath">Percorso di apertura.</param>
        /// <param name="xsdChecker">Oggetto <see cref="SchemaChecker"/> per la convalida dello schema.</param>
        /// <param name="errorMessages">Output: tutti i messaggi di errore riscontrati.</param>
        /// <returns>Esito della operazione espresso con un <see cref="XmlConversion.GigaTouchGlobal.RetCodes" /> (zero se ok).</returns>
        internal GigaTouchGlobal.RetCodes IsValidSchema(string filePath, SchemaChecker xsdChecker, out List<string> errorMessages)
        {
            SchemaChecker.SchemaRetCodes schemaRet = SchemaChecker.SchemaRetCodes.Ok;
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            status = GigaTouchGlobal.XmlStatus.CheckingSchema;
            errorMessages = new List<string>();
            // verifico Schema
            xsdChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
            xsdChecker.XmlPath = filePath;
            // The schema is looked up by the stored file name without extension, in the XsdSchemas
            // folder under ResourceFilesPath. A missing schema file gives SchemaFileNotFound, and
            // status stays CheckingSchema on any failure.
            schemaRet = xsdChecker.CheckXmlOnSchema(SystemUtil.GetFileName_noExt(fileName), GigaTouch.GTGlobal.PathManager.ResourceFilesPath + @"\XsdSchemas", out errorMessages);
            switch (schemaRet)
            {
                case SchemaChecker.SchemaRetCodes.Ok:
                    ret = GigaTouchGlobal.RetCodes.Ok;
                    break;
                case SchemaChecker.SchemaRetCodes.Exception:
                    ret = GigaTouchGlobal.RetCodes.Exception;
                    break;
                case SchemaChecker.SchemaRetCodes.SchemaCheckFailed:
                    ret = GigaTouchGlobal.RetCodes.SchemaCheckFailed;
                    break;
                case SchemaChecker.SchemaRetCodes.SchemaFileNotFound:
                    ret = GigaTouchGlobal.RetCodes.SchemaFileNotFound;
                    break;
            }
            if (ret == GigaTouchGlobal.RetCodes.Ok)
                status = GigaTouchGlobal.XmlStatus.CheckedSchema;
            return ret;
        }

        /// <summary>
        /// Controlla la correttezza logica del oggetto corrente di <see cref="XmlSelections"/>.
        /// <para>L'esito di questa funzione restituisce anche una lista di messaggi di errore da indicare all'utente.</para>
        /// </summary>
        /// <param name="errorMessages">Output: tutti i messaggi di errore riscontrati.</param>
        /// <returns>Esito della operazione espresso con un <see cref="XmlConversion.GigaTouchGlobal.RetCodes" /> (zero se ok).</returns>
        internal GigaTouchGlobal.RetCodes IsValidLogic(out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            status = GigaTouchGlobal.XmlStatus.CheckingLogic;
            errorMessages = new List<string>();
            if (ret == GigaTouchGlobal.RetCodes.Ok)
                status = GigaTouchGlobal.XmlStatus.Ready;
            return ret;
        }

        /// <summary>
        /// Controlla l'esistenza del file di apertura specificato dell'istanza corrente di <see cref="XmlSelections"/>.
        /// <para>Imposta il nome file all'interno dell'istanza corrente di <see cref="XmlSelections"/>.</para>
        /// </summary>
        /// <param name="filePath">Percorso di apertura.</param>
        /// <param name="pFileName">Nome del file.</param>
        /// <param name="errorMessages">Output: tutti i messaggi di errore riscontrati.</param>
        /// <returns>Esito della operazione espresso con un <see cref="XmlConversion.GigaTouchGlobal.RetCodes" /> (zero se ok).</returns>
        internal GigaTouchGlobal.RetCodes Open(string filePath, string pFileName, out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            string invalidChars = "";
            status = GigaTouchGlobal.XmlStatus.Opening;
            // fileName is stored before any check, so a failed Open still changes FileName.
            fileName = pFileName;
            errorMessages = new List<string>();
            try
            {
                // An empty filePath passes this test; the file is then looked up under a path that
                // begins with a backslash.
                if (System.IO.Directory.Exists(filePath) || filePath == "")
                {
                    // The name is checked for invalid characters before existence, so a bad name
                    // reports FileNameInvalid rather than FileDoesNotExist.
                    invalidChars = GTGlobal.StringManager.InvalidCharsInName(fileName);
                    if (invalidChars != "")
                    {
                        errorMessages.Add("Apertura file con i parametri globali: (" + filePath + @"\" + fileName + ") caratteri non accettabili individuati: " + invalidChars);
                        ret = GigaTouchGlobal.RetCodes.FileNameInvalid;
                    }
                    else if (!System.IO.File.Exists(filePath + @"\" + fileName))
                    {
                        ret = GigaTouchGlobal.RetCodes.FileDoesNotExist;
                    }
                }
                else ret = GigaTouchGlobal.RetCodes.PathDoesNotExist;
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }
            // statusOpened is what Load checks. It is set only here, and only on success.
            if (ret == GigaTouchGlobal.RetCodes.Ok)
            { status = GigaTouchGlobal.XmlStatus.Opened; statusOpened = true; }
            else
            {
                // The full path is shown only to a super user. Every failure gets a problem line
                // and a solution line derived from the return code.
                if (Program.SuperUser == true) { errorMessages.Add(filePath + @"\" + fileName); }
                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + @": " + GigaTouchGlobal.RetCodesToString(ret));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + @": " + GigaTouchGlobal.RetCodesToSolution(ret));
            }
            return ret;
        }

        /// <summary>
        /// Esegue il salvataggio sul percorso indicato e con modalità raffigurate dal parametro indicato.
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="saveMode"><see cref="XmlConversion.GigaTouchGlobal.SaveMode" /> sovrascrttura o no se già esistente</param>
        /// <returns>Esito della operazione espresso con un <see cref="XmlConversion.GigaTouchGlobal.RetCodes" /> (zero se ok).</returns>
        internal GigaTouchGlobal.RetCodes Save(string filePath, GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited = false)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            // Save needs statusLoaded, which is set by a successful Load or by the
            // KeySelectionInfoList constructor. Otherwise it returns Closed without touching the
            // disk.
            if (statusLoaded)
            {
                // An unedited body is not written unless forceIfNotEdited is set; otherwise the
                // result is SaveUnnecessary.
                if (statusEdited || forceIfNotEdited)
                {
                    ret = Serialize(filePath, saveMode);
                }
                else ret = GigaTouchGlobal.RetCodes.SaveUnnecessary;
            }
            else ret = GigaTouchGlobal.RetCodes.Closed;
            // The edited flag is cleared only after a successful write, so a failed save leaves
            // the object marked as edited.
            if (ret == GigaTouchGlobal.RetCodes.Ok)
            {
                statusEdited = false;
            }
            return ret;
        }

        /// <summary>
        /// Esegue il salvataggio sul percorso indicato attraverso serializzazione.
        /// </summary>
        /// <param name="filePath">Percorso dove si salverà il file.</param>
        /// <returns>Esito della operazione espresso con un <see cref="XmlConversion.GigaTouchGlobal.RetCodes" /> (zero se ok).</returns>
        private GigaTouchGlobal.RetCodes Serialize(string filePath)
        {
            return Serialize(filePath, GigaTouchGlobal.SaveMode.Overwrite);
        }
        /// <summary>
        /// Esegue il salvataggio sul percorso indicato e con modalità raffigurate dal parametro indicato.
        /// </summary>
        /// <param name="filePath">Percorso dove si salverà il file.</param>
        /// <param name="saveMode"><see cref="XmlConversion.GigaTouchGlobal.SaveMode" /> sovrascrttura o no se già esistente</param>
        /// <returns>Esito della operazione espresso con un <see cref="XmlConversion.GigaTouchGlobal.RetCodes" /> (zero se ok).</returns>
        private GigaTouchGlobal.RetCodes Serialize(string filePath, GigaTouchGlobal.SaveMode saveMode)
        {
            System.Xml.XmlWriter wWr = null;
            System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.Saving;
            try
            {
                // With Overwrite, an existing file is replaced once the new one is written whole.
                // With any other mode, an existing file stops the save with FileExists and nothing
                // is written.
                if (System.IO.File.Exists(filePath + @"\" + fileName) == true)
                {
                    if (saveMode == GigaTouchGlobal.SaveMode.Overwrite)
                    {
                        ret = GigaTouchGlobal.RetCodes.Ok;
                    }
                    else ret = GigaTouchGlobal.RetCodes.FileExists;
                }
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    settings.Indent = true;
                    settings.NewLineOnAttributes = false;
                    settings.Encoding = Encoding.UTF8;
                    // CloseOutput makes closing the writer also close the file it created.
                    settings.CloseOutput = true;
                    wWr = System.Xml.XmlWriter.Create(filePath + @"\" + fileName + ".tmp", settings);

                    if (ser == null)
                    {
                        ser = new System.Xml.Serialization.XmlSerializer(typeof(XmlSelections_Body));
                    }
                    ser.Serialize(wWr, body);

                    wWr.Close();
                    ret = SystemUtil.RenameFile(filePath, fileName, fileName + ".tmp", true);
                }
            }
            catch (Exception ex)
            {
                // Closes the writer if it was left open, so the file handle is released after a
                // failed write.
                if (wWr != null) { if (wWr.WriteState != System.Xml.WriteState.Closed) { wWr.Close(); } }
                ret = GigaTouchGlobal.WriteException(ex);
            }
            finally
            {
                wWr = null;
            }
            // Status becomes Ready only on success; on failure it stays Saving.
            if (ret == GigaTouchGlobal.RetCodes.Ok)
            { status = GigaTouchGlobal.XmlStatus.Ready; }
            // out
            return ret;
        }

        /// <summary>
        /// Effettua una operazione di caricamento del file di configurazione messo come parametro.
        /// </summary>
        /// <param name="filePath">Percorso dove si cercherà il file di input.</param>
        /// <returns>Esito della operazione espresso con un <see cref="XmlConversion.GigaTouchGlobal.RetCodes" /> (zero se ok).</returns>
        internal GigaTouchGlobal.RetCodes Load(string filePath)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            // Load is refused with Closed unless Open succeeded. A failed load leaves statusLoaded
            // unchanged.
            if (statusOpened)
            {
                ret = Deserialize(filePath);
            }
            else ret = GigaTouchGlobal.RetCodes.Closed;
            if (ret == GigaTouchGlobal.RetCodes.Ok)
            {
                statusLoaded = true;
            }
            return ret;
        }

        /// <summary>
        /// Effettua una operazione di caricamento del file di configurazione messo come parametro attraverso deserializzazione.
        /// </summary>
        /// <param name="filePath">Percorso dove si cercherà il file di input.</param>
        /// <returns>Esito della operazione espresso con un <see cref="XmlConversion.GigaTouchGlobal.RetCodes" /> (zero se ok).</returns>
        private GigaTouchGlobal.RetCodes Deserialize(string filePath)
        {
            System.Xml.XmlReader wRw;
            System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.Loading;
            try
            {
                settings.CloseInput = true;
                wRw = System.Xml.XmlReader.Create(filePath + @"\" + fileName, settings);

                if (ser == null)
                {
                    ser = new System.Xml.Serialization.XmlSerializer(typeof(XmlSelections_Body));
                }
                // The old body is dropped before reading. If Deserialize throws, body is left as
                // the one from the parameterless constructor rather than the earlier content, and
                // status stays Loading.
                body = new XmlSelections_Body();
                body = (XmlSelections_Body)ser.Deserialize(wRw);
                // chiusura del XmlReader 
                wRw.Close();
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }
            finally
            {
                wRw = null;
            }
            if (ret == GigaTouchGlobal.RetCodes.Ok) 
            { status = GigaTouchGlobal.XmlStatus.Loaded; }
            // out
            return ret;
        }

        /// <summary>
        /// Chiude il file aperto.
        /// </summary>
        /// <returns>Esito della operazione espresso con un <see cref="XmlConversion.GigaTouchGlobal.RetCodes" /> (zero se ok).</returns>
        internal GigaTouchGlobal.RetCodes Close()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            status = GigaTouchGlobal.XmlStatus.Closing;
            // Close touches nothing on disk. It only drops the serializer and clears the flags,
            // while body and fileName are kept, so Load after Close needs a new Open.
            ser = null;
            if (ret == GigaTouchGlobal.RetCodes.Ok) 
            { status = GigaTouchGlobal.XmlStatus.Closed; statusOpened = false; statusLoaded = false; statusEdited = false; }
            // out
            return ret;
        }

        /// <summary>
        /// Imposta lo stato del oggetto come pronto per le operazioni di modifica e salvataggio.
        /// </summary>
        /// <returns>Esito della operazione espresso con un <see cref="XmlConversion.GigaTouchGlobal.RetCodes" /> (zero se ok).</returns>
        internal GigaTouchGlobal.RetCodes SetReady()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;
            if (statusLoaded)
            {
                // Only Loaded, CheckedLogic or Ready can move to Ready. From any other status, or
                // before loading, Fail is returned and status is unchanged.
                switch (status)
                {
                    case GigaTouchGlobal.XmlStatus.Loaded:
                    case GigaTouchGlobal.XmlStatus.CheckedLogic:
                    case GigaTouchGlobal.XmlStatus.Ready:
                        ret = GigaTouchGlobal.RetCodes.Ok;
                        status = GigaTouchGlobal.XmlStatus.Ready;
                        break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Imposta lo stato del oggetto come modificato oppure no.
        /// </summary>
        /// <returns>Esito della operazione espresso con un <see cref="XmlConversion.GigaTouchGlobal.RetCodes" /> (zero se ok).</returns>
        internal GigaTouchGlobal.RetCodes SetEdited(bool pStateToSet)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;
            // The edited flag can be set only after loading; before that the call returns Fail and
            // changes nothing.
            if (statusLoaded)
            {
                statusEdited = pStateToSet;
                ret = GigaTouchGlobal.RetCodes.Ok;
            }
            return ret;
        }
    }
}
