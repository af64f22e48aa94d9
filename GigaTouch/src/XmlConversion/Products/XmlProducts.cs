using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using GigaTouch;
using GigaTouch.GTGlobal;
using GigaTouch.Editors;

namespace GigaTouch.XmlConversion.Products
{
    /// <summary>
    /// XmlProducts class.
    /// 
    /// This class contains functions neeeded to read and write the gt_products.xml Giga Touch.
    /// 
    /// In order to work properly this class needs the global.cs Giga Touch and XmlProducts_Products class,
    /// which in turn need XmlProducts_Promo and XmlProducts_Product classes.
    /// </summary>
    public class XmlProducts
    {
        /// <summary>
        /// The name of the file inside the folder passed to Open, Load and Save. Full paths are
        /// built as folder + "\" + fileName. Open replaces it even when the open fails.
        /// </summary>
        private   string                fileName        = "";
        private   GigaTouchGlobal.XmlStatus     status          = GigaTouchGlobal.XmlStatus.Closed;
        /// <summary>
        /// Set only by Deserialize from the XML declaration. Serialize always writes UTF-8 whatever
        /// this holds.
        /// </summary>
        private   System.Text.Encoding  encoding        = System.Text.Encoding.Default;

        
        private XmlProducts_Products    products
            = null;
        public XmlProducts_Products Products
        {
            get
            {
                return products;
            }
            set
            {
                products = value;
            }
        }

        /// <summary>
        /// Built once per instance for XmlProducts_Products and reused by Serialize and
        /// Deserialize. It is null after Close until the next Open.
        /// </summary>
        private XmlSerializer           ser             = null;

        /// <summary>
        /// These flags gate the public calls separately from status. Load needs statusOpened, Save
        /// needs statusLoaded unless forced, and SetEdited and SetReady need statusLoaded. Only
        /// Close clears all three at once.
        /// </summary>
        private bool                    statusOpened    = false;
        private bool                    statusLoaded    = false;
        private bool                    statusEdited    = false;

        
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
        

        /// <summary>
        /// Constructor with no parameters set the file name to the default name "Products.xml" and status to Created.
        /// </summary>
        public XmlProducts() { Init_XmlProducts("Products.xml", null); }

        /// <summary>
        /// Constructor which allows to specify the file name.
        /// </summary>
        /// <param name="pFileName">The name of the file.</param>
        public XmlProducts(string pFileName) { Init_XmlProducts(pFileName, null); }

        public XmlProducts(XmlProducts_Products pProducts) { Init_XmlProducts("Products.xml", pProducts); }

        /// <summary>
        /// All constructors go through here. If the XmlSerializer cannot be built, the exception is
        /// only logged, ser stays null and status still ends at Created. Later Load or Save calls
        /// then fail inside their try blocks and return the logged exception code.
        /// </summary>
        private void Init_XmlProducts(string pFileName, XmlProducts_Products pProducts)
        {
            status      = GigaTouchGlobal.XmlStatus.Creating;
            fileName    = pFileName;
            if (pProducts != null)
            {
                products    = pProducts;
            }
            else
            {
                products    = new XmlProducts_Products();
            }
            try
            {
                ser = new XmlSerializer(typeof(XmlProducts_Products));
            }
            catch (Exception e)
            {
                GigaTouchGlobal.WriteException(e);
            }
            status    = GigaTouchGlobal.XmlStatus.Created;
        }

        /// <summary>
        /// Copier constructor
        /// </summary>
        /// <param name="pCopy">The XmlProducts instance to copy.</param>
        public XmlProducts(XmlProducts pCopy)
        {
            // The copy shares the same products object as pCopy, not a duplicate, so edits through
            // either instance show in both.
            status    = GigaTouchGlobal.XmlStatus.Creating;

            if (pCopy != null)
            {
                if (pCopy.Products != null)
                {
                    products    = pCopy.Products;
                }
                else
                {
                    products    = new XmlProducts_Products();
                }

                fileName    = pCopy.fileName;
                try
                {
                    ser = new XmlSerializer(typeof(XmlProducts_Products));
                }
                catch (Exception e)
                {
                    GigaTouchGlobal.WriteException(e);
                }

                status        = GigaTouchGlobal.XmlStatus.Created;
            }
            else
            {
                // A null pCopy gives the same result as the parameterless constructor.
                Init_XmlProducts("Products.xml", null);
            }
}


        /// <summary>
        /// Returns a string describing the XmlProducts instance.
        /// </summary>
        /// <returns>String describing the XmlProducts instance.</returns>
        public override string ToString()
        {
            return ToString(0);        
        }

        /// <summary>
        /// Returns a string describing the XmlProducts instance.
        /// </summary>
        /// <param name="tabLevel">Indentation level to use in the returned string description.</param>
        /// <returns>String describing the XmlProducts instance.</returns>
        public string ToString(int tabLevel)
        {
            string retValue = "";

            if (products != null)
            {
                // The products text is indented one level deeper than tabLevel. A null products
                // gives an empty string.
                retValue += products.ToString(tabLevel + 1);
            }

            return retValue;
        }


        /* INITIALIZATION METHODS ***********************************************************************************/
        /// <summary>
        /// This function checks the syntax of the XmlProducts instance.
        /// Usually it is called after the file is opened, parsed and loaded.
        /// </summary>
        /// <param name="filePath">The file path to check.</param>
        /// <returns>Ok if the XmlProducts is formatted correctly;
        /// Exception if an exception has occurred while executing the checking method.</returns>
        public GigaTouchGlobal.RetCodes IsValidSyntax(string filePath, SyntaxChecker xmlChecker, out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes retVal     = GigaTouchGlobal.RetCodes.Ok;
            SyntaxChecker.SyntaxRetCodes retValSyntax   = SyntaxChecker.SyntaxRetCodes.Ok;

            // Status advances to CheckedSyntax only on Ok; on any other result it stays at
            // CheckingSyntax.
            status = GigaTouchGlobal.XmlStatus.CheckingSyntax;
            errorMessages = new List<string>();
            
            // The checker is pointed at filePath and at the name derived from fileName, so
            // fileName must be set by a constructor or by Open first.
            xmlChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
            xmlChecker.XmlPath = filePath;

            // The list created above is replaced by the one the checker returns.
            retValSyntax = xmlChecker.CheckXmlSyntax(out errorMessages);

            switch (retValSyntax)
            {
                case SyntaxChecker.SyntaxRetCodes.Ok:
                    retVal      = GigaTouchGlobal.RetCodes.Ok;
                    break;
                case SyntaxChecker.SyntaxRetCodes.Exception:
                    retVal      = GigaTouchGlobal.RetCodes.Exception;
                    break;
                case SyntaxChecker.SyntaxRetCodes.SyntaxCheckFailed:
                    retVal      = GigaTouchGlobal.RetCodes.SyntaxCheckFailed;
                    break;
            }

            if (retVal == GigaTouchGlobal.RetCodes.Ok)
            {
                status    = GigaTouchGlobal.XmlStatus.CheckedSyntax;
            }

            return retVal;
        }

        /// <summary>
        /// This function checks the XML structure of the XmlProducts instance.
        /// Usually it is called after the syntax is checked.
        /// </summary>
        /// <param name="filePath">The file path to check.</param>
        /// <returns>Ok if the schema is well formed; Exception if an exception has occurred while executing the checking method;
        /// SchemaValFailed if the file is not well formed.</returns>
        public GigaTouchGlobal.RetCodes IsValidSchema(string filePath, SchemaChecker xsdChecker, out List<string> errorMessages)
        {
            SchemaChecker.SchemaRetCodes retValSchema   = SchemaChecker.SchemaRetCodes.Ok;
            GigaTouchGlobal.RetCodes retVal             = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.CheckingSchema;
            errorMessages = new List<string>();

            xsdChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
            xsdChecker.XmlPath = filePath;

            // The schema folder is fixed under PathManager.ResourceFilesPath\XsdSchemas, and the
            // name derived from fileName selects the schema.
            retValSchema = xsdChecker.CheckXmlOnSchema(SystemUtil.GetFileName_noExt(fileName), PathManager.ResourceFilesPath + @"\XsdSchemas", out errorMessages);

            switch (retValSchema)
            {
                case SchemaChecker.SchemaRetCodes.Ok:
                    retVal = GigaTouchGlobal.RetCodes.Ok;
                    break;
                case SchemaChecker.SchemaRetCodes.Exception:
                    retVal = GigaTouchGlobal.RetCodes.Exception;
                    break;
                case SchemaChecker.SchemaRetCodes.SchemaCheckFailed:
                    retVal = GigaTouchGlobal.RetCodes.SchemaCheckFailed;
                    break;
                case SchemaChecker.SchemaRetCodes.SchemaFileNotFound:
                    retVal = GigaTouchGlobal.RetCodes.SchemaFileNotFound;
                    break;
            }

            // Status advances to CheckedSchema only on Ok; on any other result it stays at
            // CheckingSchema.
            if (retVal == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.CheckedSchema;
            }

            return retVal;
        }


        /// <summary>
        /// Checks that the logic of the xml file not only syntax and schema are right.
        /// </summary>
        /// <returns>RetCodes.Ok</returns>
        public GigaTouchGlobal.RetCodes IsValidLogic(out List<string> errorMessages)
        {
            int retVal = 0;
            
            status = GigaTouchGlobal.XmlStatus.CheckingLogic;
            errorMessages = new List<String>();

            if (retVal == 0)
            {
                status    = GigaTouchGlobal.XmlStatus.Ready;
            }

            return (GigaTouchGlobal.RetCodes)retVal;
        }
        /* ***********************************************************************************************************/


        /* XML I/O METHODS *****************************************************************************************/
        /// <summary>
        /// This function checks that the file supplied exists and tests the file access.
        /// </summary>
        /// <param name="filePath">The file path to check.</param>
        /// <param name="pFileName">The file name to check.</param>
        /// <returns>Ok if the file can be opened; PathDoesNotExist if the path is not valid;
        /// FileDoesNotExist if the file name supplied does not exist; Exception if an exception
        /// has occurred while executing the opening method.</returns>
        public GigaTouchGlobal.RetCodes Open(string filePath, string pFileName, out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes retVal     = GigaTouchGlobal.RetCodes.Ok;
            String                      invalidCharacters   = "";

            status            = GigaTouchGlobal.XmlStatus.Opening;
            fileName          = pFileName;
            errorMessages     = new List<string>();
            
            try
            {
                if (ser == null)
                {
                    ser = new XmlSerializer(typeof(XmlProducts_Products));
                }
                // Directory.Exists tests the parent of filePath, not filePath itself: for
                // C:\Gt\Xml it checks C:\Gt. The file is then looked for at filePath + "\" +
                // fileName.
                if (Directory.Exists(Path.GetDirectoryName(filePath)) || filePath == "")
                {
                    // A name with invalid characters is reported before existence is checked. It
                    // is the only failure that adds a detail message ahead of the problem and
                    // solution lines.
                    invalidCharacters = StringManager.InvalidCharsInName(fileName);
                    if (invalidCharacters != "")
                    {
                        errorMessages.Add("Apertura file con l'elenco dei messaggi: (" + filePath + "\\" + fileName + ") caratteri non accettabili individuati: " + invalidCharacters);
                        retVal        = GigaTouchGlobal.RetCodes.FileNameInvalid;
                    }
                    else if (!File.Exists(filePath + "\\" + fileName)) 
                    { 
                        retVal = GigaTouchGlobal.RetCodes.FileDoesNotExist;
                    }
                }
                else
                {
                    retVal = GigaTouchGlobal.RetCodes.PathDoesNotExist;
                }
            }
            catch (Exception e)
            {
                // Exceptions from the path checks are logged, and their code is returned like any
                // other failure.
                retVal = GigaTouchGlobal.WriteException(e);
            }

            
            // Only a successful open sets statusOpened, which Load requires.
            if (retVal == GigaTouchGlobal.RetCodes.Ok)
            { 
                status            = GigaTouchGlobal.XmlStatus.Opened; 
                statusOpened    = true;
            }
            else
            {
                // On failure the messages are, in order: the full path (super users only), then
                // the problem and the suggested solution for retVal.
                if (Program.SuperUser)
                {
                    errorMessages.Add(filePath + "\\" + fileName);
                }
                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem  + ": " + GigaTouchGlobal.RetCodesToString(retVal));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retVal));
            }
            
            return retVal;
        }



        /// <summary>
        /// This function allows the program to save the edited content. The input must be opened and loaded, and the content edited first.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="saveMode">The save mode.</param>
        /// <param name="forceIfNotEdited">Allows to force the save even if the file has not been edited.</param>
        /// <returns>RetCodes.Ok if saved, either RetCodes.SaveUnnecessary if the file content has not been edited
        /// or RetCodes.Closed if the input has not been opened or loaded, eventually returns an Exception.
        /// </returns>
        public GigaTouchGlobal.RetCodes Save(string filePath, GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited = false)
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

            // forceIfNotEdited skips both the loaded check and the edited check, so a never-loaded
            // instance can be written from whatever products it holds.
            if (statusLoaded || (forceIfNotEdited))
            {
                if ((statusEdited) || (forceIfNotEdited))
                {
                    // Products are sorted before every write, so the saved file is in sorted
                    // order. A Sort failure does not stop the write.
                    Sort();
                    retVal = Serialize(filePath, saveMode);
                }
                else
                {
                    retVal = GigaTouchGlobal.RetCodes.SaveUnnecessary;
                }
            }
            else
            {
                retVal = GigaTouchGlobal.RetCodes.Closed;
            }

            // statusEdited is cleared only after a successful write; on any failure it is left as
            // it was.
            if (retVal == GigaTouchGlobal.RetCodes.Ok)
            {
                statusEdited = false;
            }

            return retVal;
        }


        /// <summary>
        /// Serializes the XmlProducts instance. Wrapper to conveniently overload with the save mode
        /// which by default is set to GigaTouchGlobal.SaveMode.Overwrite.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>Ok if the serialization goes well;
        /// Exception is an exception has occured.</returns>
        private GigaTouchGlobal.RetCodes Serialize(string filePath)
        {
            return Serialize(filePath, GigaTouchGlobal.SaveMode.Overwrite);
        }

        /// <summary>
        /// Serializes the XmlProducts instance.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="saveMode">The save mode.</param>
        /// <returns>Ok if the serialization goes well;
        /// Exception is an exception has occured.</returns>
        private GigaTouchGlobal.RetCodes Serialize(string filePath, GigaTouchGlobal.SaveMode saveMode)
        {
            XmlRawTextWriter    xmlWriter   = null;
            XmlWriterSettings   wrSettings  = new XmlWriterSettings();
            GigaTouchGlobal.RetCodes    retVal      = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.Saving;


            try
            {
                // With Overwrite, an existing file is replaced once the new one is written whole.
                // Any other mode leaves an existing file alone and returns FileExists.
                if (File.Exists(filePath + @"\" + fileName))
                {
                    if (saveMode == GigaTouchGlobal.SaveMode.Overwrite)
                    {
                        retVal = GigaTouchGlobal.RetCodes.Ok;
                    }
                    else
                    {
                        retVal = GigaTouchGlobal.RetCodes.FileExists;
                    }
                }

                // Output is UTF-8, indented by one tab per nesting level, whatever Encoding was
                // read at load.
                if (retVal == GigaTouchGlobal.RetCodes.Ok)
                {
                    //Serializes
                    xmlWriter               = new XmlRawTextWriter(filePath + "\\" + fileName + ".tmp", System.Text.Encoding.UTF8);
                    xmlWriter.Formatting    = Formatting.Indented; //Utilizza le ritorno carrello e le tabulazioni riferite agli elementi xml a seconda della gerarchia.
                    xmlWriter.Indentation   = 1; //Numero di caratteri di indentazione, corrisponde alle tabulazioni per ciascun elemento xml.
                    xmlWriter.IndentChar    = '\t'; //Carattere da utilizzare per l'indentazione: tabulazione.

                    this.ser.Serialize(xmlWriter, this.products);
                    xmlWriter.Close();
                    retVal = SystemUtil.RenameFile(filePath, fileName, fileName + ".tmp", true);

                }
            }
            catch (Exception e)
            {
                // Closes a writer left open by a failed serialize so the file is not kept locked.
                if ((xmlWriter != null) && (xmlWriter.WriteState != WriteState.Closed)) { xmlWriter.Close(); }
                 retVal = GigaTouchGlobal.WriteException(e);
            }
            finally
            {
                xmlWriter = null;
            }

            // Status becomes Ready only after a successful write; on failure it stays at Saving.
            if (retVal == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Ready;
            }


            return retVal;
        }



        /// <summary>
        /// This function allows the program to load the content of an already opened file.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>Ok if the serialization goes well; Exception is an exception has occured; Closed if the file has not been opened yet.</returns>
        public GigaTouchGlobal.RetCodes Load(string filePath)
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

            // Load needs a prior successful Open and reads filePath + "\" + fileName, using the
            // name Open stored.
            if (statusOpened)
            {
                retVal = Deserialize(filePath);
            }
            else
            {
                retVal = GigaTouchGlobal.RetCodes.Closed;
            }

            if (retVal == GigaTouchGlobal.RetCodes.Ok)
            {
                // Only a successful load sets statusLoaded, which Save, SetEdited and SetReady
                // depend on.
                statusLoaded  = true;
            }

            return retVal;
        }


        /// <summary>
        /// Deserializes the xml file into the XmlProducts instance.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>Ok if the deserialization goes well; Exception is an exception has occured.</returns>
        private GigaTouchGlobal.RetCodes Deserialize(string filePath)
        {
            XmlReader           xmlReader   = null;
            XmlTextReader       textReader  = null;
            XmlReaderSettings   rdSettings  = new XmlReaderSettings();
            GigaTouchGlobal.RetCodes    retVal      = GigaTouchGlobal.RetCodes.Ok;

            status    = GigaTouchGlobal.XmlStatus.Loading;

            try
            {
                // CloseInput makes closing the reader also close the file stream it opened.
                rdSettings.CloseInput   = true;

                xmlReader               = XmlReader.Create(filePath + "\\" + fileName, rdSettings);

                // products is replaced before deserializing. If the file cannot be read, the
                // instance is left holding a new empty object, not its previous content.
                this.products             = new XmlProducts_Products();
                this.products             = (XmlProducts_Products)this.ser.Deserialize(xmlReader); 

                xmlReader.Close();

                // The file is opened a second time just to read its first node. When that node is
                // the XML declaration, its Value holds the text after "<?xml", e.g. version="1.0"
                // encoding="utf-8".
                textReader = new XmlTextReader(filePath + "\\" + fileName);
                textReader.Read();

                // Any declared encoding other than UTF-8 maps to the system default. A file with
                // no encoding attribute, or no declaration, leaves Encoding unchanged.
                if (textReader.Value.ToLower().Contains("encoding="))
                {
                    if (textReader.Value.ToLower().Contains("utf-8"))
                    {
                        encoding = System.Text.Encoding.UTF8;
                    }
                    else
                    {
                        encoding = System.Text.Encoding.Default;
                    }
                }

                textReader.Close();
            }
            catch (Exception e)
            {
                if (xmlReader != null) { xmlReader.Close(); }
                retVal = GigaTouchGlobal.WriteException(e);
            }
            finally
            {
                xmlReader = null;
            }

            // Status becomes Loaded only on success; on failure it stays at Loading.
            if (retVal == GigaTouchGlobal.RetCodes.Ok)
            {
                status    = GigaTouchGlobal.XmlStatus.Loaded;
            }


            return retVal;
        }


        /// <summary>
        /// This function closes the activities on the file.
        /// </summary>
        /// <returns>Ok</returns>
        public GigaTouchGlobal.RetCodes Close()
        {
            int retVal = 0;

            status            = GigaTouchGlobal.XmlStatus.Closing;
            // The serializer is dropped here and built again by the next Open. products is kept.
            ser               = null;

            if (retVal == 0)
            { 
                status            = GigaTouchGlobal.XmlStatus.Closed; 
                statusOpened    = false;
                statusLoaded    = false;
                statusEdited    = false;
            }
            
            return (GigaTouchGlobal.RetCodes)retVal;
        }
        /* ***********************************************************************************************************/


        /* OTHER METHODS *********************************************************************************************/
        /// <summary>
        /// This function allows the program to set the status as ready.
        /// </summary>
        /// <returns>Ok if the file is loaded and its status is Loaded, CheckedLogic or Ready; Fail otherwise.</returns>
        public GigaTouchGlobal.RetCodes SetReady()
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;
            
            // Only Loaded, CheckedLogic and Ready can move to Ready. After a syntax or schema
            // check the status is CheckedSyntax or CheckedSchema, and this returns Fail.
            if (statusLoaded)
            {
                switch (status)
                {
                    case GigaTouchGlobal.XmlStatus.Loaded:
                    case GigaTouchGlobal.XmlStatus.CheckedLogic:
                    case GigaTouchGlobal.XmlStatus.Ready:
                    {
                        retVal = GigaTouchGlobal.RetCodes.Ok;
                        status = GigaTouchGlobal.XmlStatus.Ready;
                        break;
                    }
                    default:
                    {
                        break;
                    }
                }
            }

            return retVal;
        }


        /// <summary>
        /// Allows to set the state as Edited or not Edited.
        /// </summary>
        /// <param name="pStateToSet">The state to be set Edited or not edited.</param>
        /// <returns>RetCodes.Ok</returns>
        public GigaTouchGlobal.RetCodes SetEdited(Boolean pStateToSet)
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;

            // Marking edits is refused with Fail until a load has succeeded.
            if (statusLoaded)
            {
                statusEdited = pStateToSet;
                retVal = GigaTouchGlobal.RetCodes.Ok;
            }

            return retVal;
        }

        
        /// <summary>
        /// Sorts the XmlProducts instance for performance reasons.
        /// </summary>
        /// <returns>RetCodes.Ok</returns>
        public GigaTouchGlobal.RetCodes Sort()
        {
            // Fail is returned when products is null. Exceptions from the sort are logged and
            // their code returned.
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;
            
            try
            {
                if (products != null)
                {
                    retVal = products.Sort();
                }
            }
            catch (Exception e)
            {
                retVal = GigaTouchGlobal.WriteException(e);
            }

            return retVal;
        }


        /// <summary>
        /// Allows to get a specified product searching via its id.
        /// </summary>
        /// <param name="pId">The Id of the product to extract.</param>
        /// <returns>Null if not found the product, the product otherwise.</returns>
        public XmlCommon_Product GetProduct(int pId)
        {
            // Returns the first match. Products and its Products list must not be null, or this
            // throws.
            return Products.Products.Find(prod => prod.Id == pId);
        }

        /// <summary>
        /// Allows to get a specified product searcing via its code.
        /// </summary>
        /// <param name="pCode">The code of the product to extract.</param>
        /// <returns>Null if not found the product, the product otherwise.</returns>
        public XmlCommon_Product GetProduct(string pCode)
        {
            // The code comparison is ordinal and case-sensitive, and only the first match is
            // returned.
            return Products.Products.Find(prod => prod.Code == pCode);
        }


        /// <summary>
        /// Allows to get the index of a specified product searcing via its code.
        /// </summary>
        /// <param name="pCode">The code of the product whose index to retrieve.</param>
        /// <returns>-1 if not found the product, the index otherwise.</returns>
        public int GetProductIndex(string pCode)
        {
            // Returns -1 when no product has that code. With duplicate codes, only the first index
            // is found.
            return Products.Products.FindIndex(prod => prod.Code == pCode);
        }
        /* ********************************************************************************************************/
    }

}
