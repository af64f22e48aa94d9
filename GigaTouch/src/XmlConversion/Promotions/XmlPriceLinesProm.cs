/*
 * Keeps one price-lines promotion document in memory and moves it between an XML file and that
 * object through an XmlSerializer for XmlPromotions_PriceLines. The expected order is: construct,
 * Open (checks the path and the name and records the file name), Load (deserializes and reads the
 * declared encoding), SetEdited after changes, Save (sorts, then writes through a temporary file)
 * and Close. Three bool flags gate these steps: Load needs Open, and Save and SetEdited need a
 * successful Load. The status field reports the current phase, and within this class only SetReady
 * reads it to decide anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using GigaTouch.GTGlobal;
using GigaTouch.Editors;

using System.Xml;
using System.Xml.Serialization;


namespace GigaTouch.XmlConversion.Promotions
{
    public class XmlPriceLinesProm
    {
        
        // -------------------
        //  ATTRIBUTI PRIVATI
        // -------------------

        // dati
        private XmlPromotions_PriceLines priceLines;

        // serializzatore
        private XmlSerializer ser;

        // file name
        private string fileName = "";

        // stato
        GigaTouchGlobal.XmlStatus status = GigaTouchGlobal.XmlStatus.Closed;
        /// <summary>
        /// Only a successful Open sets statusOpened and only a successful Load sets statusLoaded;
        /// SetEdited sets statusEdited. Close clears all three, and an Ok Save clears statusEdited.
        /// </summary>
        bool statusOpened = false;
        bool statusLoaded = false;
        bool statusEdited = false;

        // encoding
        System.Text.Encoding encoding = System.Text.Encoding.Default;


        // --------------------------
        // PROPRIETA' DA INTERFACCIA
        // --------------------------

        public XmlPromotions_PriceLines PriceLines
        {
            get { return (priceLines); }
            // The value goes through the XmlPromotions_PriceLines constructor that takes one, so
            // the stored reference is a new object rather than the caller's own.
            set { priceLines = new XmlPromotions_PriceLines(value); }
        }

        public GigaTouchGlobal.XmlStatus Status
        {
            get { return (status); }
        }

        /// <summary>
        /// Encoding named in the XML declaration of the last file loaded: UTF8 when it says utf-8,
        /// otherwise Default. It keeps its previous value when the declaration has no encoding
        /// attribute.
        /// </summary>
        public System.Text.Encoding Encoding
        {
            get { return (encoding); }
        }

        public bool IsEdited
        {
            get { return (statusEdited); }
        }


        // ---------------
        // COSTRUTTORI
        // ---------------

        public XmlPriceLinesProm()
        {
            Init_XmlPriceLinesProm("PriceLinesProm.xml", null);
        }

        public XmlPriceLinesProm(string pFileName)
        {
            Init_XmlPriceLinesProm(pFileName, null);
        }

        public XmlPriceLinesProm(XmlPromotions_PriceLines pPriceLines)
        {
            Init_XmlPriceLinesProm("PriceLinesProm.xml", pPriceLines);
        }

        /// <summary>
        /// Shared by three constructors; status passes through Creating to Created. If the
        /// serializer cannot be built, the exception is only logged and ser stays null until
        /// Serialize or Deserialize builds it.
        /// </summary>
        private void Init_XmlPriceLinesProm(string pFileName, XmlPromotions_PriceLines pPriceLines)
        {
            // stato
            status = GigaTouchGlobal.XmlStatus.Creating;

            fileName = pFileName;

            if (pPriceLines != null)
                priceLines = pPriceLines;
            else
                priceLines = new XmlPromotions_PriceLines();
            try
            {
                ser = new XmlSerializer(typeof(XmlPromotions_PriceLines));
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            // stato
            status = GigaTouchGlobal.XmlStatus.Created;
        }

        /// <summary>
        /// Takes the other instance's data object itself, not a copy, so edits through either
        /// instance show in both. The serializer is not taken and is built on first save or load.
        /// The flags start false, so Open and Load are needed before a Save without force.
        /// </summary>
        public XmlPriceLinesProm(XmlPriceLinesProm pCopy)
        {
            // stato
            status = GigaTouchGlobal.XmlStatus.Creating;

            if (pCopy != null)
            {
                if (pCopy.PriceLines != null)
                    priceLines = pCopy.PriceLines;
                else
                    priceLines = new XmlPromotions_PriceLines();

                fileName = pCopy.fileName;

                // stato
                status = GigaTouchGlobal.XmlStatus.Created;
            }
            else
            {
                Init_XmlPriceLinesProm("PriceLinesProm.xml", null);
            }
        }


        // -------------------------
        // METODI PUBBLICI DI CLASSE
        // -------------------------

        public override string ToString()
        {
            return (ToString(0));
        }

        /// <summary>
        /// Returns the data's own text one tab level deeper than tabLevel, or an empty string when
        /// there is no data.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string strOut = "";

            if (priceLines != null)
                strOut += priceLines.ToString(tabLevel + 1);

            return (strOut);
        }        

        /// <summary>
        /// Points the checker at filePath and at the file name as returned by GetFileName_noExt,
        /// then maps the checker's result onto the global return codes. Status reaches
        /// CheckedSyntax only on Ok and otherwise stays CheckingSyntax.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidSyntax(string filePath, SyntaxChecker xmlChecker, out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            SyntaxChecker.SyntaxRetCodes localRetCode = SyntaxChecker.SyntaxRetCodes.Ok;

            // stato
            status = GigaTouchGlobal.XmlStatus.CheckingSyntax;

            // Assigns the out parameter up front; the checker's own out list replaces it a few
            // lines below.
            errorMessages = new List<string>();

            // impostazione del nome del file xml da controllare
            xmlChecker.XmlFile = SystemUtil.GetFileName_noExt(this.fileName);
            // impostazione del path in cui cercare il file da controllare
            xmlChecker.XmlPath = filePath;

            // check sintassi
            localRetCode = xmlChecker.CheckXmlSyntax(out errorMessages);
            switch (localRetCode)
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
            }

            // stato
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                status = GigaTouchGlobal.XmlStatus.CheckedSyntax;

            return (retCode);
        }

        /// <summary>
        /// Funzione che controlla se gli elementi dell'xml corrispondono alla struttura stabilita dall'xsd.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidSchema(string filePath, SchemaChecker xsdChecker, out List<string> errorMessages)
        {
            SchemaChecker.SchemaRetCodes localRetCode = SchemaChecker.SchemaRetCodes.Ok;
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            // stato
            status = GigaTouchGlobal.XmlStatus.CheckingSchema;

            errorMessages = new List<string>();

            // impostazione del nome e del path del file xml da controllare
            xsdChecker.XmlFile = SystemUtil.GetFileName_noExt(this.fileName);
            // impostazione del path in cui cercare il file da controllare
            xsdChecker.XmlPath = filePath;

            // check schema
            localRetCode = xsdChecker.CheckXmlOnSchema(SystemUtil.GetFileName_noExt(this.fileName), PathManager.ResourceFilesPath + @"\XsdSchemas", out errorMessages);
            
            // The schema is looked up in the XsdSchemas folder under the resource path and is
            // named after the XML file as returned by GetFileName_noExt. A missing schema file
            // comes back as its own code, SchemaFileNotFound, and status then stays
            // CheckingSchema.
            switch (localRetCode)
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

            // stato
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                status = GigaTouchGlobal.XmlStatus.CheckedSchema;

            return (retCode);
        }

        /// <summary>
        /// Returns Ok with an empty list and leaves status at Ready, a state from which SetReady
        /// also succeeds.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidLogic(out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            // stato
            status = GigaTouchGlobal.XmlStatus.CheckingLogic;

            errorMessages = new List<string>();

            // stato
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                status = GigaTouchGlobal.XmlStatus.Ready;

            return (retCode);
        }

        /// <summary>
        /// Does not read the file. It records pFileName, then checks that the directory given by
        /// GetDirectoryName(filePath) exists or that filePath is empty, that the name has no
        /// characters flagged by InvalidCharsInName, and that filePath\pFileName exists. The new
        /// name is kept even when these checks fail. Only on Ok are status Opened and statusOpened
        /// set; any other code adds a problem line and a solution line, preceded by the full path
        /// for a super user.
        /// </summary>
        public GigaTouchGlobal.RetCodes Open(string filePath, string pFileName, out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            string retStr = "";

            // stato
            status = GigaTouchGlobal.XmlStatus.Opening;

            fileName = pFileName;
            errorMessages = new List<string>();

            try
            {
                if ((System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(filePath)))
                    || (filePath == ""))
                {
                    // carattere ";" non valido
                    retStr = StringManager.InvalidCharsInName(fileName);
                    // A non-empty result lists the offending characters and ends the checks with
                    // FileNameInvalid.
                    if (retStr != "")
                    {
                        errorMessages.Add("Apertura file con l'elenco dei messaggi: (" + filePath + @"\" + fileName + ") caratteri non accettabili individuati: " + retStr);
                        retCode = GigaTouchGlobal.RetCodes.FileNameInvalid;
                    }
                    else
                    {
                        if (System.IO.File.Exists(filePath + @"\" + fileName) == false)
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
                // The exception is logged and its return code becomes the result, so it also gets
                // the problem and solution lines below.
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            // stato
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Opened;
                statusOpened = true;
            }
            else
            {
                if (Program.SuperUser)
                    errorMessages.Add(filePath + @"\" + fileName);

                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode));
            }


            return (retCode);
        }

        /// <summary>
        /// Writes only when the data is loaded and edited; forceIfNotEdited bypasses both tests.
        /// For example, on an instance never loaded, Save(path, mode, true) still sorts and writes.
        /// Not loaded without force gives Closed, and loaded but unedited gives SaveUnnecessary.
        /// statusEdited is cleared only after an Ok write.
        /// </summary>
        public GigaTouchGlobal.RetCodes Save(string filePath, GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited = false)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            if ((statusLoaded == true) || (forceIfNotEdited == true))
            {
                if ((statusEdited == true) || (forceIfNotEdited == true))
                {
                    // Sorting first writes the lines to the file in the order
                    // XmlPromotions_PriceLines.Sort gives; its result is not checked.
                    Sort();
                    retCode = Serialize(filePath, saveMode);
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
                statusEdited = false;

            return (retCode);
        }

        /// <summary>
        /// Shorthand that always uses Overwrite.
        /// </summary>
        private GigaTouchGlobal.RetCodes Serialize(string filePath)
        {
            return (Serialize(filePath, GigaTouchGlobal.SaveMode.Overwrite));
        }

        /// <summary>
        /// With Overwrite an existing file is replaced once the new one is written whole; any other
        /// mode returns FileExists and writes nothing.
        /// </summary>
        private GigaTouchGlobal.RetCodes Serialize(string filePath, GigaTouchGlobal.SaveMode saveMode)
        {
            //Creo un oggetto XmlWriter
            XmlRawTextWriter myXml = null;
            XmlWriterSettings mySettings = new XmlWriterSettings();
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            // stato
            status = GigaTouchGlobal.XmlStatus.Saving;

            try
            {
                // With Overwrite, or when no file exists yet, retCode stays Ok and the write goes
                // on.
                if (System.IO.File.Exists(filePath + @"\" + fileName))
                {
                    if (saveMode == GigaTouchGlobal.SaveMode.Overwrite)
                        retCode = GigaTouchGlobal.RetCodes.Ok;
                    else
                        retCode = GigaTouchGlobal.RetCodes.FileExists;
                }

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (ser == null)
                        ser = new XmlSerializer(typeof(XmlPromotions_PriceLines));

                    //Creo l'xml nella directory specificata
                    myXml = new XmlRawTextWriter(filePath + @"\" + fileName + ".tmp", System.Text.Encoding.UTF8);
                    // Output goes first to fileName plus .tmp, for example
                    // C:\data\PriceLinesProm.xml.tmp, indented one tab per level.
                    myXml.Formatting = System.Xml.Formatting.Indented;
                    myXml.Indentation = 1;
                    myXml.IndentChar = '\t';

                    //Serializzo la lista salvandola nell'xml appena creato
                    ser.Serialize(myXml, priceLines);

                    //Chiudo l'istanza dell'xml
                    myXml.Close();
                    // Gives the temporary file the real name; this call's return code becomes the
                    // result of Serialize and of Save. Status turns Ready only on Ok and otherwise
                    // stays Saving.
                    retCode = SystemUtil.RenameFile(filePath, fileName, fileName + ".tmp", true);
                }
            }
            catch (Exception ex)
            {
                // Closes a writer left open by a failed serialization so that the temporary file
                // is released.
                if ((myXml != null) && (myXml.WriteState != System.Xml.WriteState.Closed))
                    myXml.Close();

                retCode = GigaTouchGlobal.WriteException(ex);
            }
            finally
            {
                myXml = null;
            }

            // stato
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                status = GigaTouchGlobal.XmlStatus.Ready;

            return (retCode);
        }

        /// <summary>
        /// Without a successful Open first, returns Closed and reads nothing. statusLoaded is set
        /// only when deserialization returns Ok, and Save and SetEdited depend on it.
        /// </summary>
        public GigaTouchGlobal.RetCodes Load(string filePath)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            if (statusOpened == true)
            {
                retCode = Deserialize(filePath);
            }
            else
            {
                retCode = GigaTouchGlobal.RetCodes.Closed;
            }

            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                statusLoaded = true;

            return (retCode);
        }

        /// <summary>
        /// Reads the file twice: once through the serializer for the data, and again with
        /// XmlTextReader to inspect the first node for the declared encoding.
        /// </summary>
        private GigaTouchGlobal.RetCodes Deserialize(string filePath)
        {
            XmlReader xmlRead = null;
            XmlTextReader encodingReader = null;
            XmlReaderSettings readerSettings = new XmlReaderSettings();

            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            // stato
            status = GigaTouchGlobal.XmlStatus.Loading;

            try
            {
                readerSettings.CloseInput = true;

                if (ser == null)
                    ser = new XmlSerializer(typeof(XmlPromotions_PriceLines));

                xmlRead = XmlReader.Create(filePath + @"\" + fileName, readerSettings);
                // priceLines is replaced before the read, so if Deserialize throws, the previous
                // data is gone and an empty object remains.
                priceLines = new XmlPromotions_PriceLines();

                priceLines = (XmlPromotions_PriceLines)ser.Deserialize(xmlRead);
                xmlRead.Close();

                //valutare valore di encoding
                encodingReader = new XmlTextReader((filePath + @"\" + fileName));
                // With XmlResolver null, reading this first node resolves no external resources.
                encodingReader.XmlResolver = null;
                // The first Read normally lands on the XML declaration, whose Value holds its
                // attribute text, for example version="1.0" encoding="utf-8"; the tests below
                // match it case-insensitively through ToLower.
                encodingReader.Read();
                // Any named encoding other than utf-8 maps to Default.
                if (encodingReader.Value.ToLower().Contains("encoding="))
                {
                    if (encodingReader.Value.ToLower().Contains("utf-8"))
                        encoding = System.Text.Encoding.UTF8;
                    else
                        encoding = System.Text.Encoding.Default;
                }
                encodingReader.Close();
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            finally
            {
                // Runs on both paths, so neither reader is left open when an exception skips the
                // Close calls above.
                if (xmlRead != null)
                    xmlRead.Close();
                if (encodingReader != null)
                    encodingReader.Close();
                xmlRead = null;
            }

            // stato
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                status = GigaTouchGlobal.XmlStatus.Loaded;

            return (retCode);
        }

        /// <summary>
        /// Drops the serializer and clears all three flags but keeps priceLines. The data stays
        /// readable, but Load, SetEdited and a Save without force are refused until Open and Load
        /// run again.
        /// </summary>
        public GigaTouchGlobal.RetCodes Close()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            // stato
            status = GigaTouchGlobal.XmlStatus.Closing;

            ser = null;

            // stato
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Closed;
                statusOpened = false;
                statusLoaded = false;
                statusEdited = false;
            }

            return (retCode);
        }

        /// <summary>
        /// Only a loaded instance whose status is Loaded, CheckedLogic or Ready moves to Ready.
        /// From any other status, such as CheckedSyntax after IsValidSyntax, it returns Fail and
        /// leaves the status as it was.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetReady()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

            if (statusLoaded == true)
            {
                switch (status)
                {
                    // gli stati che possono passare in Ready
                    case GigaTouchGlobal.XmlStatus.Loaded:
                    case GigaTouchGlobal.XmlStatus.CheckedLogic:
                    case GigaTouchGlobal.XmlStatus.Ready:
                        retCode = GigaTouchGlobal.RetCodes.Ok;
                        status = GigaTouchGlobal.XmlStatus.Ready;
                        break;
                }
            }

            return (retCode);
        }

        /// <summary>
        /// Refused with Fail before a successful Load. Once loaded, true makes the next Save write,
        /// and false makes it return SaveUnnecessary unless forced.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetEdited(bool pStateToSet)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

            if (statusLoaded == true)
            {
                statusEdited = pStateToSet;
                retCode = GigaTouchGlobal.RetCodes.Ok;
            }

            return (retCode);
        }

        /// <summary>
        /// Calls the data's Sort when there is data; an exception is logged and its code returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes Sort()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                if (priceLines != null)
                    priceLines.Sort();
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return (retCode);
        }

        /// <summary>
        /// Both forward straight to the data object with no check of the open or loaded state.
        /// SetPriceLine does not set statusEdited, so callers use SetEdited to make Save write.
        /// </summary>
        public XmlCommon_PriceLine GetPriceLine(int pId)
        {
            return (priceLines.GetPriceLine(pId));
        }

        public GigaTouchGlobal.RetCodes SetPriceLine(XmlCommon_PriceLine pPriceLine)
        {
            return (priceLines.SetPriceLine(pPriceLine));
        }
    }
}
