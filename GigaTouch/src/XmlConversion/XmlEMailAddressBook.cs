/*
 * Holds an e-mail address book and moves it between memory and an XML file, tracking progress in a
 * status value and three flags. The calls run in this order: Open checks the folder, the name and
 * that the file exists; Load then reads the book and its declared encoding; SetEdited(true) marks
 * changes; Save, unless forced, needs Load and SetEdited, sorts the address lists and writes
 * through a .tmp file. The folder is passed to each call, while the file name is kept in a field.
 * Close clears the flags, and the three validity checks move the status through their own stages.
 */
#region Using
using System;
using System.Collections.Generic;
using GigaTouch.GTGlobal;
using System.IO;
using System.Text;
using VallaNex;
using System.Windows.Forms;
using GigaTouch.Editors;
using System.Xml;
using System.Xml.Serialization;
#endregion

namespace GigaTouch.XmlConversion
{
    public class XmlEMailAddressBook
    {
        private XmlEMailAddressBook_EMailAddressBook book;
        public XmlEMailAddressBook_EMailAddressBook Book
        {
            get { return book; }
            // Stores the given reference as it is, unlike the constructors, which replace a null
            // book with a new one.
            set { book = value; }
        }

        /// <summary>
        /// Only the file name is kept. Every file operation takes its folder as a parameter and
        /// joins the two with a backslash.
        /// </summary>
        private string fileName = "";
        private GigaTouchGlobal.XmlStatus status = GigaTouchGlobal.XmlStatus.Closed;
        public GigaTouchGlobal.XmlStatus Status
        {
            get { return status; }
        }

        XmlSerializer ser;
        /// <summary>
        /// Starts as Encoding.Default and changes only in Deserialize, from the file's XML
        /// declaration. Serialize always writes UTF-8, whatever this holds.
        /// </summary>
        private Encoding encoding = Encoding.Default;
        public Encoding Encoding
        {
            get { return encoding; }
        }

        #region Status
        /// <summary>
        /// statusOpened is set by a successful Open and required by Load. statusLoaded is set by a
        /// successful Load and required by Save unless forced, and by SetReady and SetEdited.
        /// statusEdited is set through SetEdited and cleared by a successful Save. Close clears all
        /// three.
        /// </summary>
        private bool statusOpened;
        private bool statusLoaded;
        private bool statusEdited;
        public bool IsEdited
        {
            get { return statusEdited; }
        }
        #endregion

        #region XmlEMailAddressBook Costructors
        public XmlEMailAddressBook()
        {
            Init_XmlEMailAddressBook("EMailAddressBook.xml", null);
        }
        public XmlEMailAddressBook(string pFileName)
        {
            Init_XmlEMailAddressBook(pFileName, null);
        }
        public XmlEMailAddressBook(XmlEMailAddressBook_EMailAddressBook pBook)
        {
            Init_XmlEMailAddressBook("EMailAddressBook.xml", pBook);
        }
        /// <summary>
        /// Status moves from Creating to Created even if the serializer cannot be built, since that
        /// exception is only logged. Serialize and Deserialize build the serializer again when it
        /// is null.
        /// </summary>
        private void Init_XmlEMailAddressBook(string pFileName, XmlEMailAddressBook_EMailAddressBook pBook)
        {
            status = GigaTouchGlobal.XmlStatus.Creating;
            fileName = pFileName;
            if (pBook != null)
            {
                book = pBook;
            }
            else
            {
                book = new XmlEMailAddressBook_EMailAddressBook();
            }
            try
            {
                ser = new XmlSerializer(typeof(XmlEMailAddressBook_EMailAddressBook));
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
            status = GigaTouchGlobal.XmlStatus.Created;
        }
        /// <summary>
        /// The book reference is taken over, shared with pCopy, and so is the file name. Flags and
        /// encoding keep their field defaults.
        /// </summary>
        public XmlEMailAddressBook(XmlEMailAddressBook pCopy)
        {
            status = GigaTouchGlobal.XmlStatus.Creating;
            // A null pCopy initialises as Init_XmlEMailAddressBook does, with the name
            // Languages.xml and a new book. For a non-null pCopy no serializer is built here;
            // Serialize or Deserialize creates it on first use.
            if (pCopy != null)
            {
                fileName = pCopy.fileName;
                if (pCopy.Book != null)
                {
                    book = pCopy.Book;
                }
                else
                {
                    book = new XmlEMailAddressBook_EMailAddressBook();
                }
                status = GigaTouchGlobal.XmlStatus.Created;
            }
            else
            {
                Init_XmlEMailAddressBook("Languages.xml", null);
            }
        }
        #endregion

        #region Overrided Methods
        public override string ToString()
        {
            return this.ToString(0);
        }
        /// <summary>
        /// Indents the book's text one level deeper than tabLevel. Without a book the result is
        /// empty.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string ret = "";
            if (this.book != null)
            {
                ret += book.ToString(tabLevel + 1);
            }
            return ret;
        }
        #endregion

        #region Check
        /// <summary>
        /// Points the checker at the stored file name, as returned by SystemUtil.GetFileName_noExt,
        /// inside filePath, and runs the syntax check. The checker's messages replace the empty
        /// list. Status reaches CheckedSyntax only on Ok and otherwise stays at CheckingSyntax.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidSyntax(string filePath, SyntaxChecker xmlChecker, out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            SyntaxChecker.SyntaxRetCodes syntaxRet = SyntaxChecker.SyntaxRetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.CheckingSyntax;
            errorMessages = new List<string>();

            xmlChecker.XmlFile = SystemUtil.GetFileName_noExt(this.fileName);
            xmlChecker.XmlPath = filePath;

            syntaxRet = xmlChecker.CheckXmlSyntax(out errorMessages);
            // Each checker code maps to the RetCodes value of the same name. A code not listed
            // leaves ret at Ok.
            switch (syntaxRet)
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
                default:
                    break;
            }

            if (ret == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.CheckedSyntax;
            }

            return ret;
        }
        /// <summary>
        /// Works like IsValidSyntax, but the schema is named after the same extension-less file
        /// name and looked up in the XsdSchemas folder under PathManager.ResourceFilesPath. Any
        /// code other than Ok, such as SchemaFileNotFound, leaves status at CheckingSchema.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidSchema(string filePath, SchemaChecker xsdChecker, out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            SchemaChecker.SchemaRetCodes schemaRet = SchemaChecker.SchemaRetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.CheckingSchema;
            errorMessages = new List<string>();

            xsdChecker.XmlFile = SystemUtil.GetFileName_noExt(this.fileName);
            xsdChecker.XmlPath = filePath;

            schemaRet = xsdChecker.CheckXmlOnSchema(SystemUtil.GetFileName_noExt(this.fileName), GigaTouch.GTGlobal.PathManager.ResourceFilesPath + "\\XsdSchemas", out errorMessages);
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
                default:
                    break;
            }

            if (ret == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.CheckedSchema;
            }

            return ret;
        }
        /// <summary>
        /// Runs no check on the book: the message list comes back empty, the result is Ok, and
        /// status ends at Ready, which SetReady accepts for a loaded book.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidLogic(out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.CheckingLogic;
            errorMessages = new List<string>();

            if (ret == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Ready;
            }

            return ret;
        }
        #endregion

        #region Xml Operations
        /// <summary>
        /// Stores pFileName even when the checks fail. The folder condition holds when the
        /// directory that Path.GetDirectoryName returns for filePath exists, or when filePath is
        /// empty. The file itself is looked for inside filePath: with filePath data\mail, the
        /// folder data must exist and the file is searched in data\mail. On Ok, status becomes
        /// Opened. Otherwise errorMessages gets the full path (only when Program.SuperUser is set),
        /// then the problem and solution texts for the code.
        /// </summary>
        public GigaTouchGlobal.RetCodes Open(string filePath, string pFileName, out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            string invalidCharsToCheck = "";

            status = GigaTouchGlobal.XmlStatus.Opening;
            this.fileName = pFileName;
            errorMessages = new List<string>();
            
            try
            {
                if (Directory.Exists(Path.GetDirectoryName(filePath)) || filePath == "")
                {
                    //Controllo su fileName
                    invalidCharsToCheck = StringManager.InvalidCharsInName(fileName);
                    // A non-empty result lists the rejected characters. In that case the file's
                    // existence is not checked and FileNameInvalid is returned.
                    if (invalidCharsToCheck != "")
                    {
                        errorMessages.Add("Apertura file con l'elenco dei messaggi: (" + filePath + "\\" + fileName + ") caratteri non accettabili individuati: " + invalidCharsToCheck);
                        ret = GigaTouchGlobal.RetCodes.FileNameInvalid;
                    }
                    else
                    {
                        //Controllo esistenza
                        if (!File.Exists(filePath + "\\" + fileName))
                        {
                            ret = GigaTouchGlobal.RetCodes.FileDoesNotExist;
                        }
                    }
                }
                else
                {
                    ret = GigaTouchGlobal.RetCodes.PathDoesNotExist;
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            if (ret == GigaTouchGlobal.RetCodes.Ok)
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
                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret));
            }
            return ret;
        }
        /// <summary>
        /// forceIfNotEdited bypasses both gates. Without it, a book never loaded gives Closed and
        /// an unedited one gives SaveUnnecessary; with it, even a book never loaded is sorted and
        /// written. saveMode decides what happens when the file already exists, and statusEdited is
        /// cleared only when the write returns Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes Save(string filePath, GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited = false)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            if (statusLoaded || (forceIfNotEdited == true))
            {
                if (statusEdited || (forceIfNotEdited == true))
                {
                    // The address lists are sorted before the book is written.
                    this.Sort();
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
                statusEdited = false;
            }
            return ret;
        }
        private GigaTouchGlobal.RetCodes Serialize(string filePath)
        {
            return Serialize(filePath, GigaTouchGlobal.SaveMode.Overwrite);
        }
        /// <summary>
        /// Recreates the serializer if it is null. Writes the book in UTF-8, indented one tab per
        /// level, to a .tmp file, then RenameFile moves it to the real name. Status becomes Ready
        /// on Ok and otherwise stays at Saving.
        /// </summary>
        private GigaTouchGlobal.RetCodes Serialize(string filePath, GigaTouchGlobal.SaveMode saveMode)
        {
            XmlRawTextWriter xml = null;
            XmlWriterSettings settings = new XmlWriterSettings();
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.Saving;

            try
            {
                if (ser == null)
                {
                    ser = new XmlSerializer(typeof(XmlEMailAddressBook_EMailAddressBook));
                }
                // In Overwrite mode the old file is replaced once the new one is written whole. In
                // any other mode an existing file stops the save with FileExists, and nothing is
                // written.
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
                    xml = new XmlRawTextWriter(filePath + "\\" + fileName + ".tmp", Encoding.UTF8);
                    xml.Formatting = Formatting.Indented;
                    xml.Indentation = 1;
                    xml.IndentChar = '\t';
                    ser.Serialize(xml, book);
                    xml.Close();
                    ret = SystemUtil.RenameFile(filePath, fileName, fileName + ".tmp", true);
                }
            }
            catch (Exception ex)
            {
                // The writer is closed if it is still open, then the exception is logged and its
                // code returned.
                if (xml != null)
                {
                    if (xml.WriteState != WriteState.Closed)
                    {
                        xml.Close();
                    }
                }
                ret = GigaTouchGlobal.WriteException(ex);
            }
            finally
            {
                xml = null;
            }

            if (ret == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Ready;
            }

            return ret;
        }
        /// <summary>
        /// Needs a prior successful Open; without one, Closed is returned and nothing is read.
        /// statusLoaded is set only when deserialization returns Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes Load(string filePath)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            if (statusOpened)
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
        private GigaTouchGlobal.RetCodes Deserialize(string filePath)
        {
            XmlReader xml;
            XmlTextReader xmlTextReader;
            XmlReaderSettings settings = new XmlReaderSettings();
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.Loading;

            try
            {
                if (ser == null)
                {
                    ser = new XmlSerializer(typeof(XmlEMailAddressBook_EMailAddressBook));
                }
                settings.CloseInput = true;
                xml = XmlReader.Create(filePath + "\\" + fileName, settings);
                // If ser.Deserialize throws, book has already been replaced by this empty book, so
                // the earlier content is lost. If the reader cannot be created, book is unchanged.
                book = new XmlEMailAddressBook_EMailAddressBook();
                book = (XmlEMailAddressBook_EMailAddressBook)ser.Deserialize(xml);
                xml.Close();

                // Opens the file a second time to read its first node. For a declaration such as
                // version="1.0" encoding="utf-8", Value contains encoding= and utf-8 in any letter
                // case, so Encoding becomes UTF8. Any other declared encoding gives
                // Encoding.Default. A first node without encoding= leaves Encoding as it was.
                xmlTextReader = new XmlTextReader(filePath + "\\" + fileName);
                xmlTextReader.Read();
                   
                if (xmlTextReader.Value.ToLower().Contains("encoding="))
                {
                    if (xmlTextReader.Value.ToLower().Contains("utf-8"))
                    {
                        encoding = Encoding.UTF8;
                    }
                    else
                    {
                        encoding = Encoding.Default;
                    }
                }
                xmlTextReader.Close();
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }
            finally
            {
                xml = null;
            }

            // Loaded is a status SetReady accepts. On failure, status stays at Loading.
            if (ret == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Loaded;
            }

            return ret;
        }
        /// <summary>
        /// Drops the serializer and clears all three flags, but keeps book and fileName. After
        /// Close, Load returns Closed until Open succeeds again, and Save returns Closed unless
        /// forced.
        /// </summary>
        public GigaTouchGlobal.RetCodes Close()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.Closing;
            this.ser = null;
            

            if (ret == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Closed;
                this.statusOpened = false;
                this.statusLoaded = false;
                this.statusEdited = false;
                
            }
            return ret;
        }
        #endregion

        #region Oggetto Page
        /// <summary>
        /// Returns Ok and sets Ready only for a loaded book whose status is Loaded, CheckedLogic or
        /// Ready. After IsValidSyntax or IsValidSchema, which end at CheckedSyntax and
        /// CheckedSchema, it returns Fail.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetReady()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            if (this.statusLoaded)
            {
                switch (this.Status)
                {
                        case GigaTouchGlobal.XmlStatus.Loaded:
                        case GigaTouchGlobal.XmlStatus.CheckedLogic:
                        case GigaTouchGlobal.XmlStatus.Ready:
                            ret = GigaTouchGlobal.RetCodes.Ok;
                            this.status = GigaTouchGlobal.XmlStatus.Ready;
                            break;
                        default:
                            //In altri stati non deve ritornarle Ok
                            break;
                }
            }

            return ret;
        }

        #endregion
        
        /// <summary>
        /// Requires a loaded book; otherwise Fail is returned and the flag is left as it was.
        /// Setting true is what lets Save write without force.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetEdited(bool pStateToSet)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            if (this.statusLoaded)
            {
                this.statusEdited = pStateToSet;
                ret = GigaTouchGlobal.RetCodes.Ok;
            }
            
            return ret;
        }

        #region Sorter Method
        /// <summary>
        /// Ordina tutte le liste basandosi sull'oggetto IComparable
        /// </summary>
        public GigaTouchGlobal.RetCodes Sort()
        {
            // Sorts the Senders and Recipients address lists, skipping the book or any list that
            // is missing. An exception from either sort is logged and its code returned.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;
            try
            {
                if (book != null)
                {
                    if ((book.Senders != null) && (book.Senders.Addresses != null))
                    {
                        book.Senders.Addresses.Sort();
                    }

                    if ((book.Recipients != null) && (book.Recipients.Addresses != null))
                    {
                        book.Recipients.Addresses.Sort();
                    }
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }
            return ret;
        }
        #endregion
    }
}
