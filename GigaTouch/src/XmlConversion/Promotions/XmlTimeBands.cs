/*
 * Manages one time-bands XML file through a fixed lifecycle. Open checks the folder, the file
 * name's characters and that the file exists; Load deserializes the file into an in-memory
 * XmlPromotions_TimeBands; Save sorts that object and writes it out through a temporary file.
 * Private flags gate the steps: Load needs a successful Open, and Save needs a successful Load
 * (unless forced) plus an edit mark set through SetEdited. The status field records the stage each
 * call reaches, and it stays at the in-progress value when a call fails. The file also defines a
 * Prices class that finds and replaces prices by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;

namespace GigaTouch.XmlConversion.Promotions
{
    public class XmlTimeBands
    {
        #region Properties

        /// <summary>
        /// The in-memory data that Load fills and Serialize writes; ToString, Sort and GetTimeBand
        /// all read it.
        /// </summary>
        private XmlPromotions_TimeBands timeBands;
        /// <summary>
        /// The setter stores a new XmlPromotions_TimeBands built from the given value, not the
        /// value itself, whereas the constructor taking an XmlPromotions_TimeBands stores its
        /// argument directly.
        /// </summary>
        public XmlPromotions_TimeBands TimeBands { get { return timeBands; } set { timeBands = new XmlPromotions_TimeBands(value); } }

        /// <summary>
        /// May be null if building it failed in Init_XmlTimeBands, or after Close; Open builds it
        /// again when it is null.
        /// </summary>
        private XmlSerializer ser;

        /// <summary>
        /// File name inside the folder passed to each call; every path is built as filePath + "\\"
        /// + fileName.
        /// </summary>
        private string fileName = "";

        /// <summary>
        /// Set only by a successful Open, Load and SetEdited respectively, cleared together by
        /// Close; statusEdited is also cleared by a successful Save.
        /// </summary>
        private bool statusOpened = false;
        private bool statusLoaded = false;
        private bool statusEdited = false;

        /// <summary>
        /// Moves Creating→Created, then Opening→Opened, Loading→Loaded and so on; a failed step
        /// leaves it at the in-progress value such as Opening or Saving.
        /// </summary>
        private GigaTouchGlobal.XmlStatus status = GigaTouchGlobal.XmlStatus.Closed;
        public GigaTouchGlobal.XmlStatus Status { get { return status; } }

        /// <summary>
        /// Stays Encoding.Default until a Load finds an encoding attribute in the XML declaration;
        /// Serialize always writes UTF-8 regardless of this value.
        /// </summary>
        private Encoding encoding = Encoding.Default;
        public Encoding Encoding { get { return encoding; } }

        public bool IsEdited { get { return statusEdited; } }

        #endregion

        #region Constructors

        /// <summary>
        /// Without a file name, the instance uses "TimeBands.xml".
        /// </summary>
        public XmlTimeBands() { Init_XmlTimeBands("TimeBands.xml", null); }
        public XmlTimeBands(string pFileName) { Init_XmlTimeBands(pFileName, null); }
        public XmlTimeBands(XmlPromotions_TimeBands pTimeBands) { Init_XmlTimeBands("TimeBands.xml", pTimeBands); }
        /// <summary>
        /// Shared by the three constructors above: a null pTimeBands gives an empty collection, and
        /// a serializer failure is only logged, leaving ser null.
        /// </summary>
        private void Init_XmlTimeBands(string pFileName, XmlPromotions_TimeBands pTimeBands)
        {
            status = GigaTouchGlobal.XmlStatus.Creating;
            fileName = pFileName;
            if (pTimeBands != null)
                timeBands = pTimeBands;
            else
                timeBands = new XmlPromotions_TimeBands();

            try { ser = new XmlSerializer(typeof(XmlPromotions_TimeBands)); }
            catch (Exception err) { GigaTouchGlobal.WriteException(err); }

            status = GigaTouchGlobal.XmlStatus.Created;
        }

        /// <summary>
        /// When pCopy is given, this instance shares pCopy's list object and keeps an empty
        /// fileName; Open sets the name and builds the serializer.
        /// </summary>
        public XmlTimeBands(XmlTimeBands pCopy)
        {
            status = GigaTouchGlobal.XmlStatus.Creating;
            // A null pCopy falls back to the default file name and an empty collection, and the
            // serializer is then built at once.
            if (pCopy != null)
            {
                if (pCopy.TimeBands != null)
                    timeBands = pCopy.TimeBands;
                else
                    timeBands = new XmlPromotions_TimeBands();

                status = GigaTouchGlobal.XmlStatus.Created;
            }
            else
                Init_XmlTimeBands("TimeBands.xml", null);
        }

        #endregion

        #region ToString

        public override string ToString() { return ToString(0); }


        /// <summary>
        /// Passes tabLevel + 1 down, so ToString() renders the content at level 1; an absent
        /// collection yields an empty string.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string retValue = "";

            if (timeBands != null)
                retValue += timeBands.ToString(tabLevel + 1);

            return retValue;
        }

        #endregion

        #region Interface

        /// <summary>
        /// Points the checker at the file name without extension and at filePath, then maps its
        /// result onto the shared return codes.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidSyntax(string filePath, SyntaxChecker xmlChecker, out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            SyntaxChecker.SyntaxRetCodes syntaxRetCode = SyntaxChecker.SyntaxRetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.CheckingSyntax;
            errorMessages = new List<string>();

            xmlChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
            xmlChecker.XmlPath = filePath;

            syntaxRetCode = xmlChecker.CheckXmlSyntax(out errorMessages);
            switch (syntaxRetCode)
            {
                case SyntaxChecker.SyntaxRetCodes.Ok: retCode = GigaTouchGlobal.RetCodes.Ok; break;
                case SyntaxChecker.SyntaxRetCodes.Exception: retCode = GigaTouchGlobal.RetCodes.Exception; break;

                case SyntaxChecker.SyntaxRetCodes.SyntaxCheckFailed: retCode = GigaTouchGlobal.RetCodes.SyntaxCheckFailed; break;
            }

            // Only a passing check advances status; a failed check leaves it at CheckingSyntax,
            // which SetReady does not accept.
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                status = GigaTouchGlobal.XmlStatus.CheckedSyntax;

            return retCode;
        }


        public GigaTouchGlobal.RetCodes IsValidSchema(string filePath, SchemaChecker xsdChecker, out List<string> errorMessages)
        {
            SchemaChecker.SchemaRetCodes schemaRetCode = SchemaChecker.SchemaRetCodes.Ok;

            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.CheckingSchema;
            errorMessages = new List<string>();

            xsdChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
            xsdChecker.XmlPath = filePath;

            // The schema is looked up by the same extension-less name inside the XsdSchemas folder
            // under ResourceFilesPath.
            schemaRetCode = xsdChecker.CheckXmlOnSchema(SystemUtil.GetFileName_noExt(fileName), GigaTouch.GTGlobal.PathManager.ResourceFilesPath + "\\XsdSchemas", out errorMessages);
            switch (schemaRetCode)
            {
                case SchemaChecker.SchemaRetCodes.Ok: retCode = GigaTouchGlobal.RetCodes.Ok; break;
                case SchemaChecker.SchemaRetCodes.Exception: retCode = GigaTouchGlobal.RetCodes.Exception; break;

                case SchemaChecker.SchemaRetCodes.SchemaCheckFailed: retCode = GigaTouchGlobal.RetCodes.SchemaCheckFailed; break;
                case SchemaChecker.SchemaRetCodes.SchemaFileNotFound: retCode = GigaTouchGlobal.RetCodes.SchemaFileNotFound; break;
            }

            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                status = GigaTouchGlobal.XmlStatus.CheckedSchema;

            return retCode;
        }


        public GigaTouchGlobal.RetCodes IsValidLogic(out List<string> errorMessages)
        {
            int retCode = 0;

            status = GigaTouchGlobal.XmlStatus.CheckingLogic;
            errorMessages = new List<string>();

            if (retCode == 0)
                status = GigaTouchGlobal.XmlStatus.Ready;

            return (GigaTouchGlobal.RetCodes)retCode;
        }


        /// <summary>
        /// Checks run in order and stop at the first failure: folder, then characters in pFileName,
        /// then file existence. Nothing is read here; Load does that.
        /// </summary>
        public GigaTouchGlobal.RetCodes Open(string filePath, string pFileName, out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            string invalidChars = "";

            status = GigaTouchGlobal.XmlStatus.Opening;
            //Impostazione nome file
            fileName = pFileName;
            errorMessages = new List<string>();
            try
            {
                // Rebuilds the serializer dropped by Close or never created by the copy
                // constructor.
                if (ser == null)
                    ser = new XmlSerializer(typeof(XmlPromotions_TimeBands));
                // The check is on the directory that contains filePath, taken by
                // Path.GetDirectoryName; an empty filePath is also accepted.
                if ((System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(filePath))) || (filePath == ""))
                {
                    invalidChars = GigaTouch.GTGlobal.StringManager.InvalidCharsInName(fileName);
                    if (invalidChars != "")
                    {
                        errorMessages.Add("Apertura file con l'elenco dei messaggi: (" + filePath + "\\" + fileName + ") caratteri non accettabili individuati: " + invalidChars);
                        retCode = GigaTouchGlobal.RetCodes.FileNameInvalid;
                    }
                    else if (!System.IO.File.Exists(filePath + "\\" + fileName))
                        retCode = GigaTouchGlobal.RetCodes.FileDoesNotExist;
                }
                else
                    retCode = GigaTouchGlobal.RetCodes.PathDoesNotExist;
            }
            catch (Exception ex) { retCode = GigaTouchGlobal.WriteException(ex); }

            // Only success sets statusOpened, which Load requires.
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Opened;
                statusOpened = true;
            }
            else
            {
                // On failure the messages end with a problem line and a solution line for retCode;
                // super users get the full file path first.
                if (Program.SuperUser)
                    errorMessages.Add(filePath + "\\" + fileName);

                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode));
            }

            return retCode;
        }


        /// <summary>
        ///   Restituisce il codice dell'errore avvenuto (<see cref="GigaTouchGlobal.RetCodes.Ok"/> se nessun errore)</summary>
        /// <param name="filePath">
        ///   Directory nella quale salvare il file</param>
        /// <param name="saveMode">
        ///   Valore dell'enumerativo <see cref="GigaTouchGlobal.SaveMode"/> indicante la modalitŕ di salvataggio</param>
        /// <param name="forceIfNotEdited">
        ///   Valore booleano indicante se forzare sogni caso il salvataggio anche se il file non č stato editato</param>
        public GigaTouchGlobal.RetCodes Save(string filePath, GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited = false)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            // forceIfNotEdited bypasses both the loaded check and the edited check. Example:
            // loaded, not edited, not forced gives SaveUnnecessary; not loaded and not forced
            // gives Closed.
            if ((statusLoaded) || (forceIfNotEdited))
            {
                if ((statusEdited) || (forceIfNotEdited))
                {
                    // The collection is sorted before writing, so the saved file is always in
                    // sorted order; Sort's return code is not checked.
                    Sort();
                    retCode = Serialize(filePath, saveMode);
                }
                else
                    retCode = GigaTouchGlobal.RetCodes.SaveUnnecessary;
            }
            else
                retCode = GigaTouchGlobal.RetCodes.Closed;

            // Only a successful write clears the edit mark, so a failed Save can be retried.
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                statusEdited = false;

            return retCode;
        }


        private GigaTouchGlobal.RetCodes Serialize(string filePath) { return Serialize(filePath, GigaTouchGlobal.SaveMode.Overwrite); }

        /// <summary>
        /// Writes to fileName + ".tmp" in filePath and then hands the temporary file to
        /// SystemUtil.RenameFile to take fileName's place.
        /// </summary>
        private GigaTouchGlobal.RetCodes Serialize(string filePath, GigaTouchGlobal.SaveMode saveMode)
        {
            GigaTouch.Editors.XmlRawTextWriter xtw = null;
            XmlWriterSettings xws = new XmlWriterSettings();
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.Saving;
            try
            {
                // With Overwrite, an existing file is replaced once the new one is written whole.
                // Any other mode stops with FileExists and leaves the file untouched.
                if (File.Exists(filePath + "\\" + fileName))
                {
                    if (saveMode == GigaTouchGlobal.SaveMode.Overwrite)
                        retCode = GigaTouchGlobal.RetCodes.Ok;
                    else
                        retCode = GigaTouchGlobal.RetCodes.FileExists;
                }

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Always UTF-8, independent of the Encoding property.
                    xtw = new GigaTouch.Editors.XmlRawTextWriter(filePath + "\\" + fileName + ".tmp", System.Text.Encoding.UTF8);

                    // One tab per nesting level.
                    xtw.Formatting = Formatting.Indented;
                    xtw.Indentation = 1;
                    xtw.IndentChar = '\t';

                    ser.Serialize(xtw, timeBands);
                    xtw.Close();
                    retCode = SystemUtil.RenameFile(filePath, fileName, fileName + ".tmp", true);
                }
            }
            catch (Exception ex)
            {
                // Releases the temporary file's writer if the failure happened before it was
                // closed; the temporary file itself is left on disk.
                if (xtw != null)
                    if (xtw.WriteState != WriteState.Closed)
                        xtw.Close();

                retCode = GigaTouchGlobal.WriteException(ex);
            }
            finally { xtw = null; }

            // On failure status stays Saving.
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                status = GigaTouchGlobal.XmlStatus.Ready;

            return retCode;
        }


        /// <summary>
        /// Requires a prior successful Open; otherwise returns Closed without touching the file or
        /// status.
        /// </summary>
        public GigaTouchGlobal.RetCodes Load(string filePath)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            // Only a successful Deserialize sets statusLoaded, which Save, SetReady and SetEdited
            // depend on.
            if (statusOpened)
                retCode = Deserialize(filePath);
            else
                retCode = GigaTouchGlobal.RetCodes.Closed;

            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                statusLoaded = true;

            return retCode;
        }

        /// <summary>
        /// Reads the file twice: once through the serializer for the data, then again only to
        /// inspect its first node for the encoding.
        /// </summary>
        private GigaTouchGlobal.RetCodes Deserialize(string filePath)
        {
            XmlReader xr;
            XmlReaderSettings xrs = new XmlReaderSettings();
            XmlTextReader myXmlReader;
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.Loading;

            try
            {
                xrs.CloseInput = true;
                xr = XmlReader.Create(filePath + "\\" + fileName, xrs);

                // If deserializing throws, timeBands is left as this empty object and the previous
                // data is gone.
                timeBands = new XmlPromotions_TimeBands();
                timeBands = (XmlPromotions_TimeBands)ser.Deserialize(xr);
                xr.Close();

                // The first node read is the XML declaration when the file has one; its Value
                // holds text such as version and encoding. Without an encoding attribute the
                // Encoding property is left unchanged.
                myXmlReader = new XmlTextReader(filePath + "\\" + fileName);
                myXmlReader.Read();
                // Any declared encoding other than utf-8 maps to Encoding.Default.
                if (myXmlReader.Value.ToLower().Contains("encoding="))
                {
                    if (myXmlReader.Value.ToLower().Contains("utf-8"))
                        encoding = System.Text.Encoding.UTF8;
                    else
                        encoding = System.Text.Encoding.Default;
                }
                myXmlReader.Close();
            }
            catch (Exception ex) { retCode = GigaTouchGlobal.WriteException(ex); }
            finally { xr = null; }

            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                status = GigaTouchGlobal.XmlStatus.Loaded;

            return retCode;
        }


        /// <summary>
        /// Returns the instance to the state before Open; the in-memory timeBands is kept.
        /// </summary>
        public GigaTouchGlobal.RetCodes Close()
        {
            int retCode = 0;

            status = GigaTouchGlobal.XmlStatus.Closing;

            // The serializer is dropped here and built again by the next Open.
            ser = null;

            if (retCode == 0)
            {
                status = GigaTouchGlobal.XmlStatus.Closed;
                // After this Load returns Closed until the next Open, Save returns Closed unless
                // forced, and SetReady and SetEdited return Fail.
                statusOpened = false;
                statusLoaded = false;
                statusEdited = false;
            }
            return (GigaTouchGlobal.RetCodes)retCode;
        }


        /// <summary>
        /// Succeeds only on loaded data whose status is Loaded, CheckedLogic or Ready; for example,
        /// status CheckingSyntax after a failed check returns Fail and leaves status unchanged.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetReady()
        {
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
                }
            }

            return retCode;
        }


        /// <summary>
        /// Works only after a successful Load; passing false also clears the mark, which makes a
        /// later unforced Save return SaveUnnecessary.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetEdited(bool pStateToSet)
        {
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
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                // A null collection is skipped; an exception from its Sort is logged through
                // WriteException.
                if (timeBands != null)
                    timeBands.Sort();
            }
            catch (Exception err) { retCode = GigaTouchGlobal.WriteException(err); }

            return retCode;
        }


        /// <summary>
        /// Returns the first time band whose Id equals pId, or null when none matches or the
        /// collection or its list is absent.
        /// </summary>
        public XmlPromotions_TimeBand GetTimeBand(int pId)
        {
            XmlPromotions_TimeBand retValue = null;

            if ((timeBands != null) && (timeBands.TimeBands != null))
                retValue = timeBands.TimeBands.Find(tmp => tmp.Id == pId);

            return retValue;
        }

        #endregion
    }

    #region XmlPromotions_Prices

    /// <summary>
    /// Serialized under the root element Prices; min and max Ids and the price list are held by the
    /// base class.
    /// </summary>
    [XmlRoot("Prices")]
    public class XmlPromotions_Prices : XmlCommon_Prices
    {
        #region Constructors

        /// <summary>
        /// The parameterless form starts with MinId and MaxId at -1 and a null list passed to
        /// Init_Common_Prices.
        /// </summary>
        public XmlPromotions_Prices() { Init_Common_Prices(-1, -1, null); }

        public XmlPromotions_Prices(int pMinId, int pMaxId, List<XmlCommon_Price> pPrices) { Init_Common_Prices(pMinId, pMaxId, pPrices); }

        public XmlPromotions_Prices(XmlPromotions_Prices pCopy)
        {
            if (pCopy != null)
                Init_Common_Prices(pCopy.MinId, pCopy.MaxId, pCopy.Prices);
            else
                Init_Common_Prices(-1, -1, null);
        }

        #endregion

        #region Interface

        /// <summary>
        /// Returns the first price with a matching Id, or null when none matches.
        /// </summary>
        public XmlCommon_Price GetPrice(int pId)
        {
            return Prices.Find(price => price.Id == pId);
        }

        /// <summary>
        /// Replaces an existing entry and never adds one: a missing Id gives PriceNotFound, and a
        /// null pPrice returns Ok with no change.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetPrice(XmlCommon_Price pPrice)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            int itemSearchIndex = -1;

            try
            {
                if (pPrice != null)
                {
                    // FindIndex gives the first match, so only the first of any duplicate Ids is
                    // replaced, with a new XmlCommon_Price built from pPrice.
                    itemSearchIndex = Prices.FindIndex(m => m.Id == pPrice.Id);
                    if (itemSearchIndex != -1)
                        Prices[itemSearchIndex] = new XmlCommon_Price(pPrice);
                    else
                        retCode = GigaTouchGlobal.RetCodes.PriceNotFound;
                }
            }
            catch (Exception err) { retCode = GigaTouchGlobal.WriteException(err); }

            return retCode;
        }

        #endregion
    }
    #endregion
}
