/*
 * Holds one playlist document in memory and moves it through open, check, load, edit and save
 * steps, recording progress in a status value. Open checks the folder, the name and the file and
 * sets the opened flag. Load needs that flag, deserializes the file and sets the loaded flag. Save
 * and SetEdited need the loaded flag, and Save writes only when the edited flag is set or the
 * write is forced. Lookups turn a playlist type into a list index through GetPlaylistIndex, where
 * Direct and Rotation both resolve to the Dispensing playlist.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace GigaTouch.XmlConversion
{
    public class XmlPlaylists
    {
        /// <summary>
        /// Bare file name, set by Open or copied by the copy constructor. Each disk method joins it
        /// to the folder it is given with a backslash: folder C:\data and name pl.xml give
        /// C:\data\pl.xml.
        /// </summary>
        private string fileName = "";
        /// <summary>
        /// In-memory document. Load replaces it as a whole, while the Playlists getter and the
        /// lookup methods read or change it in place.
        /// </summary>
        private XmlPlaylists_Playlists playlists = null;
        /// <summary>
        /// Most steps set an "-ing" value on entry and the matching finished value only on success.
        /// A failed Open, Load, Save or check therefore leaves the "-ing" value in place.
        /// </summary>
        private GigaTouchGlobal.XmlStatus status = GigaTouchGlobal.XmlStatus.Closed;
        //xml serializer
        private XmlSerializer ser = null;
        /// <summary>
        /// Set by a successful Open. Load returns Closed while it is false.
        /// </summary>
        private Boolean statusOpened = false;
        /// <summary>
        /// Gate for Save, SetReady and SetEdited. It is set by a successful Load or by any
        /// assignment to Status, and cleared by Close.
        /// </summary>
        private Boolean statusLoaded = false;
        /// <summary>
        /// Written only through SetEdited and cleared after a successful Save. While it is false,
        /// Save returns SaveUnnecessary unless the write is forced.
        /// </summary>
        private Boolean statusEdited = false;

        /// <summary>
        /// The getter hands out the live document, so callers edit it in place. The setter stores a
        /// new XmlPlaylists_Playlists built from the value, not the value itself.
        /// </summary>
        public XmlPlaylists_Playlists Playlists
        {
            get { return playlists; }
            set { playlists = new XmlPlaylists_Playlists(value); }
        }

        /// <summary>
        /// lo stato dell'xml.
        /// </summary>
        public GigaTouchGlobal.XmlStatus Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
                // Any assignment, whatever the value, also marks the document as loaded. That
                // unlocks Save, SetEdited and SetReady without a Load.
                statusLoaded = true;
            }
        }

        /// <summary>
        /// indica se si sono effettuate modifiche dall'ultimo caricamento o salvataggio
        /// </summary>
        public Boolean IsEdited
        {
            get { return statusEdited; }
        }

        /// <summary>
        /// verifica se esistono dei lock, controlla sin dove arriva la gerarchia dell'xml. per alcuni nodi mancano i gestori di lock,
        /// quindi questo metodo è incompleto.
        /// </summary>
        [XmlIgnore]
        public Boolean HasLocks
        {
            get
            {
                // Delegates to the document's own HasLocks, and gives false when no document is
                // held.
                Boolean hasLocks = false;
                if (!hasLocks)
                {
                    if (playlists != null)
                    {
                        hasLocks = playlists.HasLocks;
                    }
                }
                return hasLocks;
            }
        }

        /// <summary>
        /// Starts with an empty document and an empty file name, so Open must set the name before
        /// any disk step.
        /// </summary>
        public XmlPlaylists()
        {
            InitPlaylists(null);
        }

        /// <summary>
        /// crea l'oggetto a partire dalle playlists passate
        /// </summary>
        public XmlPlaylists(XmlPlaylists_Playlists pPlaylists)
        {
            InitPlaylists(pPlaylists);
        }

        /// <summary>
        /// Shared setup for the constructors: it copies the given document through the
        /// XmlPlaylists_Playlists constructor, or starts an empty one, then builds the serializer.
        /// If the serializer cannot be built, the exception is only logged, ser stays null and
        /// status still ends at Created; Open later tries again to build it.
        /// </summary>
        private void InitPlaylists(XmlPlaylists_Playlists pPlaylists)
        {
            status = GigaTouchGlobal.XmlStatus.Creating;
            if (pPlaylists != null)
            {
                playlists = new XmlPlaylists_Playlists(pPlaylists);
            }
            else
            {
                playlists = new XmlPlaylists_Playlists();
            }
            //serializzatore/deserializzatore
            try
            {
                ser = new XmlSerializer(typeof(XmlPlaylists_Playlists));
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
            status = GigaTouchGlobal.XmlStatus.Created;
        }

        /// <summary>
        /// crea l'oggetto pCopia
        /// </summary>
        public XmlPlaylists(XmlPlaylists pCopy)
        {
            // Takes the source's document and file name but not its opened, loaded or edited
            // flags. The copy must therefore go through Open and Load, or get a Status assignment,
            // before Load or Save will work. A null source gives the same result as the default
            // constructor.
            status = GigaTouchGlobal.XmlStatus.Creating;
            if (pCopy != null)
            {
                playlists = new XmlPlaylists_Playlists(pCopy.Playlists);
                fileName = pCopy.fileName;
                //serializzatore/deserializzatore
                try
                {
                    ser = new XmlSerializer(typeof(XmlPlaylists_Playlists));
                }
                catch (Exception ex)
                {
                    GigaTouchGlobal.WriteException(ex);
                }
                status = GigaTouchGlobal.XmlStatus.Created;
            }
            else
            {
                InitPlaylists(null);
            }
        }



        /// <summary>
        /// passa la lista del contenuto in formato stringa
        /// </summary>
        public override string ToString()
        {
            // Same text as ToString with tab level 0.
            return ToString(0);
        }

        /// <summary>
        /// passa la lista del contenuto in formato stringa
        /// </summary>
        public string ToString(int tabLevel)
        {
            // Returns the document's text built one level deeper than tabLevel, so level 0 passes
            // 1 on. Returns an empty string when no document is held.
            string message = "";
            if (playlists != null)
            {
                message += playlists.ToString(tabLevel + 1);
            }
            return message;
        }


        /// <summary>
        /// Runs the syntax check on the file in filePath. The checker gets the name without its
        /// extension, taken from fileName, so Open or the copy constructor must have set the name
        /// first. The checker's three codes map one to one onto RetCodes, and any other code leaves
        /// Ok. Only Ok moves status to CheckedSyntax; otherwise it stays CheckingSyntax.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidSyntax(string filePath, SyntaxChecker xmlChecker, out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            SyntaxChecker.SyntaxRetCodes retCode_SyntaxChecker = SyntaxChecker.SyntaxRetCodes.Ok;
            status = GigaTouchGlobal.XmlStatus.CheckingSyntax;
            errorMessages = new List<string>();
            //verifica della sintassi.
            xmlChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
            xmlChecker.XmlPath = filePath;
            // The list the checker hands back through its out parameter replaces the empty list
            // created above.
            retCode_SyntaxChecker = xmlChecker.CheckXmlSyntax(out errorMessages);
            switch (retCode_SyntaxChecker)
            {
                case SyntaxChecker.SyntaxRetCodes.Ok:
                    retCode = GigaTouchGlobal.RetCodes.Ok;
                    break;
                case SyntaxChecker.SyntaxRetCodes.Exception:
                    retCode = GigaTouchGlobal.RetCodes.Exception;
                    break;
                case SyntaxChecker.SyntaxRetCodes.SyntaxCheckFailed:
                    retCode = GigaTouchGlobal.RetCodes.SyntaxCheckFailed;
                    break;
                default:
                    break;
            }
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.CheckedSyntax;
            }
            return retCode;
        }

        /// <summary>
        /// Follows the same pattern as IsValidSyntax for the schema check. Schemas are looked up in
        /// the XsdSchemas folder under the resource files path, and a missing schema file gives
        /// SchemaFileNotFound. Checker codes not listed leave Ok, and only Ok reaches
        /// CheckedSchema.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidSchema(string filePath, SchemaChecker xsdChecker, out List<string> errorMessages)
        {
            SchemaChecker.SchemaRetCodes retCode_SchemaChecker = SchemaChecker.SchemaRetCodes.Ok;
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            status = GigaTouchGlobal.XmlStatus.CheckingSchema;
            errorMessages = new List<string>();
            xsdChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
            xsdChecker.XmlPath = filePath;
            retCode_SchemaChecker = xsdChecker.CheckXmlOnSchema(SystemUtil.GetFileName_noExt(fileName), GigaTouch.GTGlobal.PathManager.ResourceFilesPath + "\\XsdSchemas", out errorMessages);
            switch (retCode_SchemaChecker)
            {
                case SchemaChecker.SchemaRetCodes.Ok:
                    retCode = GigaTouchGlobal.RetCodes.Ok;
                    break;
                case SchemaChecker.SchemaRetCodes.Exception:
                    retCode = GigaTouchGlobal.RetCodes.Exception;
                    break;
                case SchemaChecker.SchemaRetCodes.SchemaCheckFailed:
                    retCode = GigaTouchGlobal.RetCodes.SchemaCheckFailed;
                    break;
                case SchemaChecker.SchemaRetCodes.SchemaFileNotFound:
                    retCode = GigaTouchGlobal.RetCodes.SchemaFileNotFound;
                    break;
            }
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.CheckedSchema;
            }
            return retCode;
        }

        /// <summary>
        /// Checks that picture ids are unique and that animation ids are unique, each within a
        /// single playlist, so the same id may appear in two playlists. Playlists without the list
        /// are skipped. Any duplicate returns LogicCheckFailed. With none, status goes straight to
        /// Ready rather than to CheckedLogic.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidLogic(out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            status = GigaTouchGlobal.XmlStatus.CheckingLogic;
            errorMessages = new List<string>();
            List<int> _intList_Pictures = null;
            List<int> _intList_Animations = null;
            string _message_Picture = "";
            string _message_Animation = "";
            status = GigaTouchGlobal.XmlStatus.CheckingLogic;
            errorMessages = new List<string>();
            //verifica unicità degli id img/video nella selezione diretta.
            if (playlists != null)
            {
                if (playlists.Playlists != null)
                {
                    for (int p = 0; p < playlists.Playlists.Count; p++)
                    {
                        if ((playlists.Playlists[p].Pictures != null) && (playlists.Playlists[p].Pictures.Pictures != null))
                        {
                            // The seen-id list is rebuilt for each playlist, which is why ids only
                            // need to be unique within one playlist.
                            _intList_Pictures = new List<int>();
                            foreach (XmlPlaylists_Picture _picture in playlists.Playlists[p].Pictures.Pictures)
                            {
                                if (_intList_Pictures.Contains(_picture.Id) == false)
                                {
                                    _intList_Pictures.Add(_picture.Id);
                                }
                                else
                                {
                                    retCode = GigaTouchGlobal.RetCodes.LogicCheckFailed;
                                    // One message collects duplicates from every playlist, and its
                                    // prefix names only the first playlist where a duplicate turns
                                    // up. Every extra occurrence adds its id. Example: picture ids
                                    // 3, 5, 3, 3 give the prefix followed by "3, 3".
                                    if (_message_Picture == "")
                                    {
                                        _message_Picture =
                                            playlists.Playlists[p].PlaylistType.ToString() +
                                            " " + GigaTouch.Localization.LocalizationManager.GetString("DuplicatePictureID") + ": ";
                                    }
                                    else
                                    {
                                        _message_Picture += ", ";
                                    }
                                    _message_Picture += _picture.Id;
                                }
                            }
                        }
                    }
                }
            }
            // At most one picture message and one animation message are added, in that order.
            if (_message_Picture != "")
            {
                errorMessages.Add(_message_Picture);
            }
            //verifica unicità degli id delle animazioni.
            if (playlists != null)
            {
                if (playlists.Playlists != null)
                {
                    for (int p = 0; p < playlists.Playlists.Count; p++)
                    {

                        // Same scan as for pictures, with its own seen-id list, prefix and
                        // message.
                        if ((playlists.Playlists[p].Animations != null) && (playlists.Playlists[p].Animations.Animations != null))
                        {
                            _intList_Animations = new List<int>();
                            foreach (XmlPlaylists_Animation _animation in playlists.Playlists[p].Animations.Animations)
                            {
                                if (_intList_Animations.Contains(_animation.Id) == false)
                                {
                                    _intList_Animations.Add(_animation.Id);
                                }
                                else
                                {
                                    retCode = GigaTouchGlobal.RetCodes.LogicCheckFailed;
                                    if (_message_Animation == "")
                                    {
                                        _message_Animation =
                                            playlists.Playlists[p].PlaylistType.ToString() +
                                            " " + GigaTouch.Localization.LocalizationManager.GetString("DuplicateAnimationID") + ": ";
                                    }
                                    else
                                    {
                                        _message_Animation += ", ";
                                    }
                                    _message_Animation += _animation.Id;
                                }
                            }
                        }
                    }
                }
            }
            if (_message_Animation != "")
            {
                errorMessages.Add(_message_Animation);
            }
            // Setting Ready here does not pass through the state check in SetReady.
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Ready;
            }
            return retCode;
        }

        /// <summary>
        /// verifica l'apertura del file.
        /// </summary>
        public GigaTouchGlobal.RetCodes Open(string pFilePath, string pFileName, out List<string> errorMessages)
        {
            // Checks that the folder exists, that the name has no invalid characters and that the
            // file exists, without reading the file. An empty folder string skips the folder
            // check. fileName is stored at once, so it changes even when the open fails. Only
            // success sets Opened and the opened flag that Load needs.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            string _message = "";
            status = GigaTouchGlobal.XmlStatus.Opening;
            fileName = pFileName;
            errorMessages = new List<string>();
            try
            {
                // Rebuilds the serializer when Close dropped it or a constructor failed to build
                // it.
                if (ser == null)
                {
                    ser = new XmlSerializer(typeof(XmlPlaylists_Playlists));
                }
                // An empty path passes this test; the existence check below then looks at a
                // backslash followed by the name.
                if (System.IO.Directory.Exists(pFilePath) || (pFilePath == ""))
                {
                    //controlla se ci sono caratteri non accettabili nel nome del file.
                    _message = GigaTouch.GTGlobal.StringManager.InvalidCharsInName(fileName);
                    // A non-empty result lists the bad characters, and the file existence check is
                    // then skipped.
                    if (_message != "")
                    {
                        errorMessages.Add("Apertura file con i parametri globali: (" + pFilePath + "\\" + fileName + ") caratteri non accettabili individuati: " + _message);
                        retCode = GigaTouchGlobal.RetCodes.FileNameInvalid;
                    }
                    else
                    {
                        if (!System.IO.File.Exists(pFilePath + "\\" + fileName))
                        {
                            retCode = GigaTouchGlobal.RetCodes.FileDoesNotExist;
                        }
                    }
                }
                else
                {
                    retCode = GigaTouchGlobal.RetCodes.PathDoesNotExist;
                }
            }
            catch (Exception ex)
            {
                // An exception becomes the code returned by WriteException, and status stays
                // Opening.
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Opened;
                statusOpened = true;
            }
            else
            {
                // On failure the messages come in this order: the full path (super user only), the
                // problem text and the suggested solution for the code. When there is an
                // invalid-character message, it comes before all three.
                if (Program.SuperUser)
                {
                    errorMessages.Add(pFilePath + "\\" + fileName);
                }
                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode));
            }
            return retCode;
        }

        /// <summary>
        /// salva il file convertendo l'oggetto in formato xml.
        /// </summary>
        public GigaTouchGlobal.RetCodes Save(string pFilePath, GigaTouchGlobal.SaveMode saveMode, Boolean forceIfNotEdited = false)
        {
            // Writes only when the document is loaded (else Closed) and either edited or forced
            // (else SaveUnnecessary). Sort runs first and its return code is not checked; the
            // result is the code from Serialize. Only Ok clears the edited flag, so after a failed
            // write the document stays marked as changed.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            if (statusLoaded)
            {
                if (statusEdited || forceIfNotEdited)
                {
                    //ordinamento.
                    Sort();
                    //serializzazione.
                    retCode = Serialize(pFilePath, saveMode);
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

        /// <summary>
        /// scrive il file xml sul percorso impostato.
        /// </summary>
        private GigaTouchGlobal.RetCodes Serialize(string pFilePath)
        {
            // Shortcut that always writes in Overwrite mode.
            return Serialize(pFilePath, GigaTouchGlobal.SaveMode.Overwrite);
        }

        /// <summary>
        /// scrive il file xml sul percorso impostato.
        /// </summary>
        private GigaTouchGlobal.RetCodes Serialize(string pFilePath, GigaTouchGlobal.SaveMode saveMode)
        {
            // If the target exists, only Overwrite mode goes on; any other mode returns FileExists
            // without writing. The document is written indented, in UTF-8, to the name plus ".tmp"
            // in the same folder, and RenameFile then moves that file onto the target name. Status
            // stays Saving unless the whole sequence returns Ok.
            XmlWriter writer = null;
            XmlWriterSettings settings = new XmlWriterSettings();
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            status = GigaTouchGlobal.XmlStatus.Saving;
            try
            {
                //apertura del file.
                if (System.IO.File.Exists(pFilePath + "\\" + fileName))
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
                    //preparazione xml header.
                    settings.Indent = true;
                    settings.NewLineOnAttributes = false;
                    settings.Encoding = System.Text.Encoding.UTF8;
                    settings.CloseOutput = true;
                    // CloseOutput makes closing the writer also close the underlying file, so the
                    // temporary file is released before the rename.
                    writer = XmlWriter.Create(pFilePath + "\\" + fileName + ".tmp", settings);
                    //serializzazione.
                    ser.Serialize(writer, playlists);
                    //chiusura del file.
                    writer.Close();
                    // In Overwrite mode the existing file is replaced only once the new one is
                    // written whole.
                    retCode = SystemUtil.RenameFile(pFilePath, fileName, fileName + ".tmp", true);
                }
            }
            catch (Exception ex)
            {
                // A failure during writing can leave the writer open. Closing it here stops it
                // from holding the temporary file; the WriteException code is then returned.
                if ((writer != null) &&
                    (writer.WriteState != WriteState.Closed))
                {
                    writer.Close();
                }
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            finally
            {
                //elimina la memorizzazione del writer.
                writer = null;
            }
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Ready;
            }
            return retCode;
        }

        /// <summary>
        /// caricamento del file.
        /// </summary>
        public GigaTouchGlobal.RetCodes Load(string pFilePath)
        {
            // Needs a successful Open first, otherwise it returns Closed without touching the
            // document. Success sets the loaded flag, and the edited flag is not reset here.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            if (statusOpened)
            {
                retCode = Deserialize(pFilePath);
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

        /// <summary>
        /// carica il file xml e passa alla conversione da xml a oggetto.
        /// </summary>
        private GigaTouchGlobal.RetCodes Deserialize(string pFilePath)
        {
            // Reads the folder plus the stored name with the serializer and replaces the document
            // with the result.
            XmlReader reader = null;
            XmlReaderSettings settings = new XmlReaderSettings();
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            status = GigaTouchGlobal.XmlStatus.Loading;
            try
            {
                //lettura del file.
                settings.CloseInput = true;
                reader = XmlReader.Create(pFilePath + "\\" + fileName, settings);
                // The document is replaced by an empty one before deserializing. If reading or
                // deserializing throws, the previous content is gone and an empty document
                // remains; status stays Loading and the WriteException code is returned.
                playlists = new XmlPlaylists_Playlists();
                playlists = (XmlPlaylists_Playlists)ser.Deserialize(reader);
                reader.Close();
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            finally
            {
                reader = null;
            }
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Loaded;
            }
            return retCode;
        }

        /// <summary>
        /// chiude il file memorizzato sul disco.
        /// </summary>
        public GigaTouchGlobal.RetCodes Close()
        {
            // The serializer is dropped, and the next Open builds it again. The loaded flag is
            // cleared, so Save returns Closed until Load runs again. Playlists, fileName and the
            // opened and edited flags keep their values.
            int retCode = 0;
            status = GigaTouchGlobal.XmlStatus.Closing;
            //elimina la memorizzazione del serializzatore.
            ser = null;
            statusLoaded = false;
            if (retCode == 0)
            {
                status = GigaTouchGlobal.XmlStatus.Closed;
            }
            // retCode is always 0 here, so the result is the RetCodes member with value 0, and
            // status always ends at Closed.
            return (GigaTouchGlobal.RetCodes)retCode;
        }

        /// <summary>
        /// imposta lo stato dell'xml a ready se è stato caricato e verificato.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetReady()
        {
            // Only Loaded, CheckedLogic and Ready move status to Ready and return Ok. Every other
            // listed state, and any state while not loaded, leaves status unchanged and returns
            // Fail. Example: after Open and Load the status is Loaded, so this succeeds. After a
            // Load followed by a failed IsValidSyntax the status is CheckingSyntax, so it returns
            // Fail.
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
                        break;
                }
            }
            return retCode;
        }

        /// <summary>
        /// imposta lo stato edited (usato per indicare se l'xml è stato modificato).
        /// </summary>
        public GigaTouchGlobal.RetCodes SetEdited(Boolean pStateToSet)
        {
            // Sets or clears the edited flag only once the document is loaded. Otherwise it
            // returns Fail and the flag keeps its value.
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
            // Returns Fail without touching the document. Save calls it before writing and goes on
            // whatever it returns.
            return GigaTouchGlobal.RetCodes.Fail;
        }

        public GigaTouchGlobal.RetCodes SetPlaylistEdited(Editors.editorPlaylists.PlaylistType pType, Boolean pValue)
        {
            // Direct and Rotation both resolve to the Dispensing playlist but set different flags
            // on it: Rotation sets StepsEdited and Direct sets SelectionStepsEdited. Standby and
            // Disabled set StepsEdited on their own playlist. Passing Dispensing itself, or a type
            // with no matching playlist, changes nothing and still returns Ok.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            int playlistIndex = -1;
            try
            {
                playlistIndex = GetPlaylistIndex(pType);
                if (playlistIndex >= 0)
                {
                    if ((pType == Editors.editorPlaylists.PlaylistType.Standby) ||
                        (pType == Editors.editorPlaylists.PlaylistType.Disabled) ||
                        (pType == Editors.editorPlaylists.PlaylistType.Rotation))
                    {
                        playlists.Playlists[playlistIndex].StepsEdited = pValue;
                    }
                    else if (pType == Editors.editorPlaylists.PlaylistType.Direct)
                    {
                        playlists.Playlists[playlistIndex].SelectionStepsEdited = pValue;
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        //restituisce il valore di modified della playlist, serve a valorizzare la palette (tab).
        public Boolean GetPlaylistEdited(Editors.editorPlaylists.PlaylistType pType)
        {
            // Reads the same flag that SetPlaylistEdited writes for each type. Returns false when
            // the playlist is missing, when the type is Dispensing, or after a logged exception.
            Boolean retVal = false;
            int playlistIndex = -1;
            try
            {
                playlistIndex = GetPlaylistIndex(pType);
                if (playlistIndex >= 0)
                {
                    if ((pType == Editors.editorPlaylists.PlaylistType.Standby) ||
                        (pType == Editors.editorPlaylists.PlaylistType.Disabled) ||
                        (pType == Editors.editorPlaylists.PlaylistType.Rotation))
                    {
                        retVal = playlists.Playlists[playlistIndex].StepsEdited;
                    }
                    else if (pType == Editors.editorPlaylists.PlaylistType.Direct)
                    {
                        retVal = playlists.Playlists[playlistIndex].SelectionStepsEdited;
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
            return retVal;
        }

        /// <summary>
        /// Standby, Disabled and Dispensing are looked up by their own type. Every other type, such
        /// as Direct or Rotation, gets the index of the Dispensing playlist. The result is the
        /// first match, or -1 when nothing matches or no document is held. Example: for the list
        /// [Standby, Dispensing], Rotation gives 1 and Disabled gives -1.
        /// </summary>
        public int GetPlaylistIndex(Editors.editorPlaylists.PlaylistType pType)
        {
            int index = -1;
            if (Playlists != null)
            {
                if (Playlists.Playlists != null)
                {
                    if ((pType == Editors.editorPlaylists.PlaylistType.Standby) ||
                        (pType == Editors.editorPlaylists.PlaylistType.Disabled) ||
                        (pType == Editors.editorPlaylists.PlaylistType.Dispensing))
                    {
                        index = Playlists.Playlists.FindIndex(play => play.PlaylistType == pType);
                    }
                    else
                    {
                        index = Playlists.Playlists.FindIndex(play => play.PlaylistType == Editors.editorPlaylists.PlaylistType.Dispensing);
                    }
                }
            }
            return index;
        }

        public XmlPlaylists_Playlist GetPlaylist(Editors.editorPlaylists.PlaylistType pType)
        {
            int _index = GetPlaylistIndex(pType);
            if (_index >= 0)
            {
                // Returns the list element itself, so changes to it change the held document.
                return Playlists.Playlists[_index];
            }
            return null;
        }

        public int GetPlaylistScreenId(Editors.editorPlaylists.PlaylistType pType)
        {
            // Reads one field of the resolved playlist; -1 means no playlist was found. The
            // picture box, animation box and time limit getters below follow the same pattern.
            int retVal = -1;
            int _index = GetPlaylistIndex(pType);
            if (_index >= 0)
            {
                retVal = Playlists.Playlists[_index].ScreenId;
            }
            return retVal;
        }

        public int GetPlaylistPictureBoxId(Editors.editorPlaylists.PlaylistType pType)
        {
            int retVal = -1;
            int _index = GetPlaylistIndex(pType);
            if (_index >= 0)
            {
                retVal = Playlists.Playlists[_index].PictureBoxId;
            }
            return retVal;
        }

        public int GetPlaylistAnimationBoxId(Editors.editorPlaylists.PlaylistType pType)
        {
            int retVal = -1;
            int _index = GetPlaylistIndex(pType);
            if (_index >= 0)
            {
                retVal = Playlists.Playlists[_index].AnimationBoxId;
            }
            return retVal;
        }

        public int GetPlaylistIdMin(Editors.editorPlaylists.PlaylistType pType)
        {
            // For Direct the range comes from SelectionSteps, for every other type from Steps; -1
            // means not found. Rotation also resolves to Dispensing, so Rotation and Direct read
            // two different ranges of the same playlist.
            int retVal = -1;
            int _index = GetPlaylistIndex(pType);
            if (_index >= 0)
            {
                if (pType == Editors.editorPlaylists.PlaylistType.Direct)
                {
                    retVal = Playlists.Playlists[_index].SelectionSteps.IdMin;
                }
                else
                {
                    retVal = Playlists.Playlists[_index].Steps.IdMin;
                }
            }
            return retVal;
        }

        public int GetPlaylistIdMax(Editors.editorPlaylists.PlaylistType pType)
        {
            // Mirrors GetPlaylistIdMin, reading IdMax instead.
            int retVal = -1;
            int _index = GetPlaylistIndex(pType);
            if (_index >= 0)
            {
                if (pType == Editors.editorPlaylists.PlaylistType.Direct)
                {
                    retVal = Playlists.Playlists[_index].SelectionSteps.IdMax;
                }
                else
                {
                    retVal = Playlists.Playlists[_index].Steps.IdMax;
                }
            }
            return retVal;
        }
        
        public int GetPlaylistLanguageStepContentOffset(Editors.editorPlaylists.PlaylistType pType)
        {
            // Unlike the neighbouring getters, a missing playlist gives 0 here rather than -1.
            int retVal = 0;
            int _index = GetPlaylistIndex(pType);
            if (_index >= 0)
            {
                if (pType == Editors.editorPlaylists.PlaylistType.Direct)
                {
                    retVal = Playlists.Playlists[_index].SelectionSteps.LanguageStepContentOffset;
                }
                else
                {
                    retVal = Playlists.Playlists[_index].Steps.LanguageStepContentOffset;
                }
            }
            return retVal;
        }

        public int GetPlaylistTimeLimit(Editors.editorPlaylists.PlaylistType pType)
        {
            int retVal = -1;
            int _index = GetPlaylistIndex(pType);
            if (_index >= 0)
            {
                retVal = Playlists.Playlists[_index].TimeLimit;
            }
            return retVal;
        }

        /// <summary>
        /// restituisce il path repository.
        /// </summary>
        public string GetPlaylistPath_Repository(Editors.editorPlaylists.PlaylistType pType)
        {
            // Returns Path_Win with every leading backslash removed, so \media\pl becomes
            // media\pl. Returns an empty string when no playlist is found.
            string retVal = "";
            int _index = GetPlaylistIndex(pType);
            if (_index >= 0)
            {
                retVal = Playlists.Playlists[_index].Path_Win.TrimStart(new char[] { '\\' });
            }
            return retVal;
        }

        /// <summary>
        /// resituisce il path unpacked.
        /// </summary>
        public string GetPlaylistPath_Unpacked(Editors.editorPlaylists.PlaylistType pType)
        {
            // Returns exactly the same value as GetPlaylistPath_Repository.
            string retVal = "";
            int _index = GetPlaylistIndex(pType);
            if (_index >= 0)
            {
                retVal = Playlists.Playlists[_index].Path_Win.TrimStart(new char[] { '\\' });
            }
            return retVal;
        }

        /// <summary>
        /// resituisce il path linux.
        /// </summary>
        public string GetPlaylistPath_Linux(Editors.editorPlaylists.PlaylistType pType)
        {
            string retVal = "";
            int _index = GetPlaylistIndex(pType);
            if (_index >= 0)
            {
                // Path_Linux is returned as stored, without trimming.
                retVal = Playlists.Playlists[_index].Path_Linux;
            }
            return retVal;
        }

        public Boolean GetPlaylistStepsReadOnly(Editors.editorPlaylists.PlaylistType pType)
        {
            // When super permissions are not ignored and both flags checked on Program and on the
            // current package's MMI are set, this returns false without looking up the playlist.
            // Otherwise it returns the stored ReadOnly of the resolved playlist's Steps, or false
            // when none is found.
            Boolean retVal = false;
            if (!Program.UserConfig.IgnoreSuperPermissions && Program.SuperDalteno && GigaTouchGlobal.CurrentPackage.MMI.IsDalteno)
            {
                retVal = false;
            }
            else
            {
                int _index = GetPlaylistIndex(pType);
                if (_index >= 0)
                {
                    retVal = Playlists.Playlists[_index].Steps.ReadOnly;
                }
            }
            return retVal;
        }

        public Boolean GetPlaylistSelectionStepsReadOnly(Editors.editorPlaylists.PlaylistType pType)
        {
            // Same permission rule as GetPlaylistStepsReadOnly, applied to the SelectionSteps
            // list.
            Boolean retVal = false;
            if (!Program.UserConfig.IgnoreSuperPermissions && Program.SuperDalteno && GigaTouchGlobal.CurrentPackage.MMI.IsDalteno)
            {
                retVal = false;
            }
            else
            {
                int _index = GetPlaylistIndex(pType);
                if (_index >= 0)
                {
                    retVal = Playlists.Playlists[_index].SelectionSteps.ReadOnly;
                }
            }
            return retVal;
        }

        /// <summary>
        /// elimina tutti i duplicati degli xxx names nella playlist indicata.
        /// </summary>
        public List<string> GetUniqueFileDefinitionNames(Editors.editorPlaylists.PlaylistType pPlaylistType)
        {
            // Computes all four lists and returns only the definition names, or null when
            // GetUniqueFiles fails. Each of the four helpers here repeats the full scan, so asking
            // for two lists walks the playlist twice.
            List<string> structureDefinitionNames = new List<string>();
            List<string> fullNames = new List<string>();
            List<int> imageIds = new List<int>();
            List<long> fileSizes = new List<long>();
            if (GetUniqueFiles(pPlaylistType, out structureDefinitionNames, out fullNames, out imageIds, out fileSizes) != GigaTouchGlobal.RetCodes.Ok)
            {
                structureDefinitionNames = null;
            }
            return structureDefinitionNames;
        }

        /// <summary>
        /// elimina tutti i duplicati dei fullnames nella playlist indicata.
        /// </summary>
        public List<string> GetUniqueFileFullnames(Editors.editorPlaylists.PlaylistType pPlaylistType)
        {
            // Same scan, keeping only the full names, or null on failure.
            List<string> structureDefinitionNames = new List<string>();
            List<string> fullNames = new List<string>();
            List<int> imageIds = new List<int>();
            List<long> fileSizes = new List<long>();
            if (GetUniqueFiles(pPlaylistType, out structureDefinitionNames, out fullNames, out imageIds, out fileSizes) != GigaTouchGlobal.RetCodes.Ok)
            {
                fullNames = null;
            }
            return fullNames;
        }

        /// <summary>
        /// elimina tutti i duplicati degli image ids nella playlist indicata.
        /// </summary>
        public List<int> GetUniqueFileIds(Editors.editorPlaylists.PlaylistType pPlaylistType)
        {
            // Same scan, keeping only the ids, or null on failure.
            List<string> structureDefinitionNames = new List<string>();
            List<string> fullNames = new List<string>();
            List<int> imageIds = new List<int>();
            List<long> fileSizes = new List<long>();
            if (GetUniqueFiles(pPlaylistType, out structureDefinitionNames, out fullNames, out imageIds, out fileSizes) != GigaTouchGlobal.RetCodes.Ok)
            {
                imageIds = null;
            }
            return imageIds;
        }

        /// <summary>
        /// elimina tutti i duplicati delle dimensioni del file nella playlist indicata.
        /// </summary>
        public List<long> GetUniqueFileSizes(Editors.editorPlaylists.PlaylistType pPlaylistType)
        {
            // Same scan, keeping only the file sizes, or null on failure.
            List<string> structureDefinitionNames = new List<string>();
            List<string> fullNames = new List<string>();
            List<int> imageIds = new List<int>();
            List<long> fileSizes = new List<long>();
            if (GetUniqueFiles(pPlaylistType, out structureDefinitionNames, out fullNames, out imageIds, out fileSizes) != GigaTouchGlobal.RetCodes.Ok)
            {
                fileSizes = null;
            }
            return fileSizes;
        }

        /// <summary>
        /// restituisce elementi univoci (senza duplicati).
        /// </summary>
        public GigaTouchGlobal.RetCodes GetUniqueFiles(Editors.editorPlaylists.PlaylistType pPlaylistType, out List<string> pFullNames, out List<int> pIds)
        {
            // Runs the full five-list scan and drops the definition names and sizes.
            List<string> _structureDefinitionNames = new List<string>();
            List<long> _fileSizes = new List<long>();
            pFullNames = new List<string>();
            pIds = new List<int>();
            return GetUniqueFiles(pPlaylistType, out _structureDefinitionNames, out pFullNames, out pIds, out _fileSizes);
        }

        /// <summary>
        /// restituisce elementi univoci (senza duplicati).
        /// </summary>
        public GigaTouchGlobal.RetCodes GetUniqueFiles(Editors.editorPlaylists.PlaylistType pPlaylistType, out List<string> pDefinitionNames, out List<string> pFullNames, out List<int> pIds, out List<long> pSizes)
        {
            // Collects the picture files and then the animation files of the resolved playlist,
            // using SelectionSteps for Direct and Steps otherwise. The four out lists run in
            // parallel, with one entry per file at the same position in each. Picture and
            // animation results are appended, not merged, so an entry found in both stays twice.
            // On failure, the lists keep whatever was added before it and the failing code is
            // returned.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            List<string> _definitionNames = new List<string>();
            List<string> _fullNames = new List<string>();
            List<int> _imageIds = new List<int>();
            List<long> _fileSizes = new List<long>();
            int _playlistIndex = -1;
            Boolean _isDirect = false;
            pDefinitionNames = new List<string>();
            pFullNames = new List<string>();
            pIds = new List<int>();
            pSizes = new List<long>();
            try
            {
                // Only Standby, Disabled, Direct and Rotation are mapped. Any other type,
                // Dispensing included, leaves the index at -1, and so does a missing playlist; the
                // list access below then throws and the catch returns the WriteException code.
                switch (pPlaylistType)
                {
                    case Editors.editorPlaylists.PlaylistType.Standby:
                        _playlistIndex = GetPlaylistIndex(pPlaylistType);
                        _isDirect = false;
                        break;
                    case Editors.editorPlaylists.PlaylistType.Disabled:
                        _playlistIndex = GetPlaylistIndex(pPlaylistType);
                        _isDirect = false;
                        break;
                    case Editors.editorPlaylists.PlaylistType.Direct:
                        _playlistIndex = GetPlaylistIndex(Editors.editorPlaylists.PlaylistType.Dispensing);
                        _isDirect = true;
                        break;
                    case Editors.editorPlaylists.PlaylistType.Rotation:
                        _playlistIndex = GetPlaylistIndex(Editors.editorPlaylists.PlaylistType.Dispensing);
                        _isDirect = false;
                        break;
                }
                if (_isDirect)
                {
                    retCode = playlists.Playlists[_playlistIndex].GetUniquePicturesFiles(playlists.Playlists[_playlistIndex].SelectionSteps.IdMin, playlists.Playlists[_playlistIndex].SelectionSteps.IdMax, out _definitionNames, out _fullNames, out _imageIds, out _fileSizes);
                }
                else
                {
                    retCode = playlists.Playlists[_playlistIndex].GetUniquePicturesFiles(playlists.Playlists[_playlistIndex].Steps.IdMin, playlists.Playlists[_playlistIndex].Steps.IdMax, out _definitionNames, out _fullNames, out _imageIds, out _fileSizes);
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (_definitionNames != null)
                    {
                        pDefinitionNames.AddRange(_definitionNames);
                    }
                    if (_fullNames != null)
                    {
                        pFullNames.AddRange(_fullNames);
                    }
                    if (_imageIds != null)
                    {
                        pIds.AddRange(_imageIds);
                    }
                    if (_fileSizes != null)
                    {
                        pSizes.AddRange(_fileSizes);
                    }
                }

                //vale anche per le animazioni.
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Animations are fetched only if the picture step succeeded. The out variables
                    // are reused, but the picture results were already copied into the out lists
                    // above.
                    if (_isDirect)
                    {
                        retCode = playlists.Playlists[_playlistIndex].GetUniqueAnimationsFiles(playlists.Playlists[_playlistIndex].SelectionSteps.IdMin, playlists.Playlists[_playlistIndex].SelectionSteps.IdMax, out _definitionNames, out _fullNames, out _imageIds, out _fileSizes);
                    }
                    else
                    {
                        retCode = playlists.Playlists[_playlistIndex].GetUniqueAnimationsFiles(playlists.Playlists[_playlistIndex].Steps.IdMin, playlists.Playlists[_playlistIndex].Steps.IdMax, out _definitionNames, out _fullNames, out _imageIds, out _fileSizes);
                    }
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (_definitionNames != null)
                    {
                        pDefinitionNames.AddRange(_definitionNames);
                    }
                    if (_fullNames != null)
                    {
                        pFullNames.AddRange(_fullNames);
                    }
                    if (_imageIds != null)
                    {
                        pIds.AddRange(_imageIds);
                    }
                    if (_fileSizes != null)
                    {
                        pSizes.AddRange(_fileSizes);
                    }
                }

                //rimuove tutti i files al di fuori dell'intervallo di step delle playlists rispettive.
                //serve anche per eliminare il pieno schermo in caso sia stato definito.
                for (int _index = 0; _index < pIds.Count; _index++)
                {
                    // Ids outside the selected IdMin to IdMax range are dropped. The same position
                    // is removed from all four lists to keep them aligned, and the index steps
                    // back so the item that moves into that slot is checked next. Example: with
                    // range 1 to 10 and ids [0, 4, 12], 0 is removed, 4 is kept and 12 is removed,
                    // leaving [4].
                    if (_isDirect)
                    {
                        if ((pIds[_index] < playlists.Playlists[_playlistIndex].SelectionSteps.IdMin) ||
                        (pIds[_index] > playlists.Playlists[_playlistIndex].SelectionSteps.IdMax))
                        {
                            pIds.RemoveAt(_index);
                            pDefinitionNames.RemoveAt(_index);
                            pFullNames.RemoveAt(_index);
                            pSizes.RemoveAt(_index);
                            _index--;
                        }
                    }
                    else
                    {
                        if ((pIds[_index] < playlists.Playlists[_playlistIndex].Steps.IdMin) ||
                        (pIds[_index] > playlists.Playlists[_playlistIndex].Steps.IdMax))
                        {
                            pIds.RemoveAt(_index);
                            pDefinitionNames.RemoveAt(_index);
                            pFullNames.RemoveAt(_index);
                            pSizes.RemoveAt(_index);
                            _index--;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// Appends one new step to the resolved playlist's Steps and returns its position through
        /// pItemIndex. The step is constructed with the current Count, so with 3 steps it gets 3
        /// and sits at position 3. Direct is refused with CannotAddPlaylistStep, and Rotation adds
        /// to the Dispensing playlist. A missing playlist returns Ok with pItemIndex left at -1.
        /// </summary>
        public GigaTouchGlobal.RetCodes AddPlaylistStep(Editors.editorPlaylists.PlaylistType pPlaylistType, out int pItemIndex)
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            int plIndex = -1;
            pItemIndex = -1;
            try
            {
                if (pPlaylistType != Editors.editorPlaylists.PlaylistType.Direct)
                {
                    plIndex = GetPlaylistIndex(pPlaylistType);
                    if (plIndex >= 0)
                    {
                        pItemIndex = playlists.Playlists[plIndex].Steps.Count;
                        playlists.Playlists[plIndex].Steps.Steps.Add(new XmlPlaylists_Step(pItemIndex));
                    }
                }
                else
                {
                    retVal = GigaTouchGlobal.RetCodes.CannotAddPlaylistStep;
                }
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }
            return retVal;
        }
    }
}
