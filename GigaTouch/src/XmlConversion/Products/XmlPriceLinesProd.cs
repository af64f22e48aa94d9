/*
 * Wraps one price-lines XML file. It holds the file name, the deserialized XmlProducts_PriceLines,
 * the encoding read from the file's declaration and a lifecycle status. Callers first call Open,
 * which only validates the path and name and sets statusOpened; Load then deserializes, and it
 * returns Closed until Open has succeeded. Edits go through GetPriceLine and SetPriceLine, and
 * SetEdited marks the data dirty. Save sorts and rewrites the file through a temporary copy, but
 * only when the data is loaded and edited, unless forced. The working steps move Status through an
 * in-progress value to a finished one, and a failed step leaves the in-progress value.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.IO;
using System.Text;

using GigaTouch.Editors;

using GigaTouch.GTGlobal;

namespace GigaTouch.XmlConversion.Products
{
	public class XmlPriceLinesProd
	{
		#region VARIABILI

	    /// <summary>
	    /// File name without directory. Every path is built as filePath + "\\" + fileName, and Open
	    /// replaces this name with the one it is given.
	    /// </summary>
	    private String fileName             = "";
        /// <summary>
        /// Public lifecycle value only; Load, Save, SetReady and SetEdited decide what to do from
        /// the three Boolean flags below, not from this.
        /// </summary>
        private GigaTouchGlobal.XmlStatus status = GigaTouchGlobal.XmlStatus.Closed;
        private XmlProducts_PriceLines priceLines;

        /// <summary>
        /// Stays Default until a load finds an encoding attribute in the XML declaration. It is
        /// only reported through the Encoding property.
        /// </summary>
        private Encoding encoding           = System.Text.Encoding.Default;
		/// <summary>
		/// The one serializer for XmlProducts_PriceLines, used by both Serialize and Deserialize.
		/// </summary>
		private XmlSerializer ser;
        
        /// <summary>
        /// Set by a successful Open; Load returns Closed until it is true.
        /// </summary>
        private Boolean statusOpened        = false;
        /// <summary>
        /// Set by a successful Load; Save, SetReady and SetEdited depend on it.
        /// </summary>
        private Boolean statusLoaded        = false;
        /// <summary>
        /// Dirty flag, set through SetEdited and cleared by a successful Save or by Close.
        /// </summary>
        private Boolean statusEdited        = false;

		#endregion VARIABILI

		#region PROPERTIES

		/// <summary>
		/// The setter stores a new XmlProducts_PriceLines built from the given value rather than
		/// the value itself, while the getter returns the held instance.
		/// </summary>
		public XmlProducts_PriceLines PriceLines
		{
			set
			{
                priceLines = new XmlProducts_PriceLines(value);
			}
			get
            {
                return priceLines;
			}
		}

        public GigaTouchGlobal.XmlStatus Status
        {
            get
            {
                return status;
            }
        }

		public Encoding Encoding
		{
			get
			{
				return encoding;
			}
		}

        public Boolean IsEdited
        {
            get
            {
                return statusEdited;
            }
        }
        
		#endregion PROPERTIES

		#region COSTRUTTORI
        /// <summary>
        /// Uses the default file name; Open later replaces it with the name passed there.
        /// </summary>
        public XmlPriceLinesProd()
        {
            Init_XmlPriceLinesProd("PriceLinesProd.xml", null);
        }
        
        public XmlPriceLinesProd(String pFileName)
        {
            Init_XmlPriceLinesProd(pFileName, null);
        }
        
        public XmlPriceLinesProd(XmlProducts_PriceLines pPriceLines)
		{
			Init_XmlPriceLinesProd("PriceLinesProd.xml", pPriceLines);
		}

		/// <summary>
		/// Shared setup: keeps the given price lines or starts with an empty set, then builds the
		/// serializer. A serializer failure is only logged, status still ends as Created, and ser
		/// stays null until Open builds it.
		/// </summary>
		private void Init_XmlPriceLinesProd(String pFileName, XmlProducts_PriceLines pPriceLines)
		{
            status = GigaTouchGlobal.XmlStatus.Creating;
            fileName = pFileName;

            if (pPriceLines != null)
            {
                priceLines = pPriceLines;
            }
            else
            {
                priceLines = new XmlProducts_PriceLines();
            }
            
			try
			{
			    ser = new XmlSerializer(typeof(XmlProducts_PriceLines));

            } catch (Exception e)
            {
                GigaTouchGlobal.WriteException(e);
            }

            status = GigaTouchGlobal.XmlStatus.Created;
		}

		/// <summary>
		/// Copy constructor that shares the source's price-lines object instead of building a new
		/// one, so edits made through either instance reach the same data. Flags and encoding are
		/// not copied and start at their defaults. A null source falls back to the default setup.
		/// </summary>
		public XmlPriceLinesProd(XmlPriceLinesProd pCopy)
		{
            status = GigaTouchGlobal.XmlStatus.Creating;

			if (pCopy != null)
			{
				if (pCopy.PriceLines != null)
				{
					priceLines = pCopy.PriceLines;
				}
				else
				{
                    priceLines = new XmlProducts_PriceLines();
				}

                fileName = pCopy.fileName;
                ser = new XmlSerializer(typeof(XmlProducts_PriceLines));

                status = GigaTouchGlobal.XmlStatus.Created;
			}
			else
			{
                Init_XmlPriceLinesProd("PriceLinesProd.xml", null);
			}
        }

		#endregion COSTRUTTORI

        #region DUMP

        /// <summary>
        /// Delegates to ToString(0), so the price lines are rendered at tab level 1.
        /// </summary>
        public override String ToString()
		{
            return this.ToString(0);
		}

		/// <summary>
		/// Returns an empty string when no price lines are held; otherwise returns their dump one
		/// level deeper than tabLevel.
		/// </summary>
		public String ToString(int tabLevel)
		{
			String smesg = "";

            if (priceLines != null)
			{
				smesg += priceLines.ToString(tabLevel + 1);
			}
			
            return smesg;
		}

		#endregion DUMP

        #region CHECK

        /// <summary>
        /// Points the checker at filePath and at the file name without extension, then maps the
        /// checker's result onto RetCodes. errorMessages is replaced by the list the checker
        /// returns. Any SyntaxRetCodes value outside the three cases leaves retcod at Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidSyntax(String filePath, SyntaxChecker xmlChecker, out List<String> errorMessages)
        {
            GigaTouchGlobal.RetCodes retcod = GigaTouchGlobal.RetCodes.Ok;
            SyntaxChecker.SyntaxRetCodes ret2 = SyntaxChecker.SyntaxRetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.CheckingSyntax;

            errorMessages = new List<String>();

            xmlChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
            xmlChecker.XmlPath = filePath;

            ret2 = xmlChecker.CheckXmlSyntax(out errorMessages);

            switch (ret2)
            {
                case SyntaxChecker.SyntaxRetCodes.Ok:
                    retcod = GigaTouchGlobal.RetCodes.Ok;
                    break;
                case SyntaxChecker.SyntaxRetCodes.Exception:
                    retcod = GigaTouchGlobal.RetCodes.Exception;
                    break;
                case SyntaxChecker.SyntaxRetCodes.SyntaxCheckFailed:
                    retcod = GigaTouchGlobal.RetCodes.SyntaxCheckFailed;
                    break;
            }

            if (retcod == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.CheckedSyntax;
            }

            return retcod;
        }

        /// <summary>
        /// Follows the same pattern as IsValidSyntax, but checks the file against an XSD looked up
        /// by the file name without extension in the XsdSchemas folder under ResourceFilesPath.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidSchema(String filePath, SchemaChecker xsdChecker, out List<String> errorMessages)
        {
            SchemaChecker.SchemaRetCodes ret2 = SchemaChecker.SchemaRetCodes.Ok;
            GigaTouchGlobal.RetCodes retcod = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.CheckingSchema;

            errorMessages = new List<String>();

            xsdChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
            xsdChecker.XmlPath = filePath;

            ret2 = xsdChecker.CheckXmlOnSchema(SystemUtil.GetFileName_noExt(fileName), GigaTouch.GTGlobal.PathManager.ResourceFilesPath + "\\XsdSchemas", out errorMessages);

            switch (ret2)
            {
                case SchemaChecker.SchemaRetCodes.Ok:
                    retcod = GigaTouchGlobal.RetCodes.Ok;
                    break;

                case SchemaChecker.SchemaRetCodes.Exception:
                    retcod = GigaTouchGlobal.RetCodes.Exception;
                    break;

                case SchemaChecker.SchemaRetCodes.SchemaCheckFailed:
                    retcod = GigaTouchGlobal.RetCodes.SchemaCheckFailed;
                    break;

                case SchemaChecker.SchemaRetCodes.SchemaFileNotFound:
                    retcod = GigaTouchGlobal.RetCodes.SchemaFileNotFound;
                    break;
            }

            if (retcod == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.CheckedSchema;
            }

            return retcod;
        }

        /// <summary>
        /// retcod never leaves Ok, so this always returns Ok with an empty message list and moves
        /// status straight to Ready without passing through CheckedLogic.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidLogic(out List<String> errorMessages)
        {
            Int32 retcod = (Int32)GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.CheckingLogic;

            errorMessages = new List<String>();

            if (retcod == (Int32)GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Ready;
            }

            return (GigaTouchGlobal.RetCodes)retcod;
        }

        #endregion CHECK

		#region SERIALIZZAZIONE - DESERIALIZZAZIONE

        /// <summary>
        /// Only checks that the file can be reached; nothing is read until Load. A non-Ok result
        /// leaves statusOpened as it was and appends explanatory messages.
        /// </summary>
        public GigaTouchGlobal.RetCodes Open(String filePath, String pFileName, out List<String> errorMessages)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            String invalidChar = "";

            status = GigaTouchGlobal.XmlStatus.Opening;

            fileName = pFileName;

            errorMessages = new List<String>();

            try
            {
                if (ser == null)
                {
                    ser = new XmlSerializer(typeof(XmlProducts_PriceLines));
                }
                // An empty filePath skips the directory test, and the file is then looked up as
                // "\\" + fileName.
                if ((Directory.Exists(Path.GetDirectoryName(filePath))) || (filePath == ""))
                {
                    // Invalid characters are checked before existence, so a bad name reports
                    // FileNameInvalid even when no such file exists.
                    invalidChar = GigaTouch.GTGlobal.StringManager.InvalidCharsInName(fileName);

                    if (invalidChar != "")
                    {
                        errorMessages.Add("Apertura file con l'elenco dei messaggi: (" + filePath + "\\" + fileName + ") caratteri non accettabili individuati: " + invalidChar);
                        ret = GigaTouchGlobal.RetCodes.FileNameInvalid;
                    }
                    else if (!File.Exists(filePath + "\\" + fileName))
                    {
                        ret = GigaTouchGlobal.RetCodes.FileDoesNotExist;
                    }
                }
                else
                {
                    ret = GigaTouchGlobal.RetCodes.PathDoesNotExist;
                }

            }
            catch (Exception e)
            {
                // Any exception is logged, and its mapped code goes down the failure branch below.
                ret = GigaTouchGlobal.WriteException(e);
            }

            if (ret == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Opened;
                statusOpened = true;
            }
            else
            {
                // Super users also see the full path; every failure appends a problem line and a
                // suggested solution for the returned code.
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
		/// Needs both loaded data and an edit mark, and forceIfNotEdited bypasses both. Example:
		/// with statusLoaded true, statusEdited false and no force, the result is SaveUnnecessary
		/// and the file is not touched; with statusLoaded false and no force, the result is Closed.
		/// </summary>
		public GigaTouchGlobal.RetCodes Save(String filePath, GigaTouchGlobal.SaveMode saveMode, Boolean forceIfNotEdited = false)
		{
			GigaTouchGlobal.RetCodes retcod = GigaTouchGlobal.RetCodes.Ok;

			if (statusLoaded || forceIfNotEdited)
			{
                if (statusEdited || forceIfNotEdited)
                {
					// Sorting runs before every write, so the saved order follows the collection's
					// Sort rather than the order of edits. The write goes ahead whatever Sort
					// returns.
					this.Sort();
                    retcod = this.Serialize(filePath, saveMode);
                }
                else
                {
                    retcod = GigaTouchGlobal.RetCodes.SaveUnnecessary;
                }
			}
			else
			{
                retcod = GigaTouchGlobal.RetCodes.Closed;
			}
            
			if (retcod == GigaTouchGlobal.RetCodes.Ok)
			{
				// Only a successful write clears the dirty flag, so after a failed write a later
				// Save will try again.
				statusEdited = false;
			}

			return retcod;
		}

        /// <summary>
        /// Shorthand for an Overwrite save.
        /// </summary>
        private GigaTouchGlobal.RetCodes Serialize(String filePath)
        {
            return Serialize(filePath, GigaTouchGlobal.SaveMode.Overwrite);
        }

		/// <summary>
		/// In Overwrite mode an existing file is replaced once the new one is written whole. Any
		/// other mode returns FileExists and writes nothing. The output is always UTF-8, whatever
		/// Encoding was read at load time.
		/// </summary>
		private GigaTouchGlobal.RetCodes Serialize(String filePath, GigaTouchGlobal.SaveMode saveMode)
		{
            XmlRawTextWriter xmlWriter = null;
            XmlWriterSettings settings = new XmlWriterSettings();
            GigaTouchGlobal.RetCodes retcod = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.Saving;

			try
			{
				if (File.Exists(filePath + "\\" + fileName))
				{
					if (saveMode == GigaTouchGlobal.SaveMode.Overwrite)
					{
                        retcod = GigaTouchGlobal.RetCodes.Ok;
					}
					else
					{
                        retcod = GigaTouchGlobal.RetCodes.FileExists;
					}
				}

                if (retcod == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Writes to fileName + ".tmp" first, so the existing file stays untouched
                    // until the new content is complete. The output is indented with one tab per
                    // level.
                    XmlRawTextWriter xmlWriter2 = xmlWriter = new XmlRawTextWriter(filePath + "\\" + fileName + ".tmp", System.Text.Encoding.UTF8);
                    xmlWriter2.Formatting   = Formatting.Indented;
                    xmlWriter2.Indentation  = 1;
                    xmlWriter2.IndentChar   = '\t';

                    ser.Serialize(xmlWriter2, priceLines);
                    xmlWriter2.Close();
                    // A failed delete of the old file leaves it in place and its code is returned.
                    retcod = SystemUtil.RenameFile(filePath, fileName, fileName + ".tmp", true);
                }

			}
			catch (Exception p)
			{
				// If the exception came before Close, the writer is closed here so the temporary
				// file's handle is released.
				if (xmlWriter != null)
				{
					if (xmlWriter.WriteState != WriteState.Closed)
					{
						xmlWriter.Close();
					}
				}

				retcod = GigaTouchGlobal.WriteException(p);
			}
			finally
			{
				xmlWriter = null;
			}

            if (retcod == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Ready;
            }

            return retcod;
		}

		/// <summary>
		/// Returns Closed unless Open succeeded. Success sets statusLoaded, which Save, SetReady
		/// and SetEdited require.
		/// </summary>
		public GigaTouchGlobal.RetCodes Load(String filePath)
		{
			GigaTouchGlobal.RetCodes retcod = GigaTouchGlobal.RetCodes.Ok;

			if (statusOpened)
			{
                retcod = this.Deserialize(filePath);
			}
			else
			{
                retcod = GigaTouchGlobal.RetCodes.Closed;
			}

            if (retcod == GigaTouchGlobal.RetCodes.Ok)
			{
				statusLoaded = true;
			}

			return retcod;
		}

		private GigaTouchGlobal.RetCodes Deserialize(String filePath)
		{
            XmlReader xmlReader = null;
            XmlTextReader xmlReader2 = null;
			XmlReaderSettings settings  = new XmlReaderSettings();
            GigaTouchGlobal.RetCodes retcod     = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.Loading;
            
			try
			{
				// With CloseInput set, closing the reader also releases the file stream that
				// XmlReader.Create opened.
				settings.CloseInput = true;

				xmlReader = XmlReader.Create(filePath + "\\" + fileName, settings);

                // If Deserialize throws, priceLines is left as this empty object and the previous
                // data is gone. If XmlReader.Create throws, the previous data stays.
                priceLines = new XmlProducts_PriceLines();
                priceLines = (XmlProducts_PriceLines)ser.Deserialize(xmlReader);
				xmlReader.Close();

				// The file is opened a second time only to read its first node, the XML
				// declaration, and take the encoding from it. Example: encoding="UTF-8" selects
				// UTF8, encoding="ISO-8859-1" selects Default, and a declaration with no encoding
				// attribute leaves the field as it was.
				xmlReader2 = new XmlTextReader(filePath + "\\" + fileName);
				xmlReader2.DtdProcessing = DtdProcessing.Prohibit;

				xmlReader2.Read();

				if (xmlReader2.Value.ToLower().Contains("encoding="))
				{
					if (xmlReader2.Value.ToLower().Contains("utf-8"))
						encoding = System.Text.Encoding.UTF8;
					else
						encoding = System.Text.Encoding.Default;
				}

				xmlReader2.Close();
            }
            catch (Exception e)
            {
                retcod = GigaTouchGlobal.WriteException(e);
            }
            finally
            {
                // Closes whichever reader an exception left open; on the normal path both readers
                // were already closed above.
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
                if (xmlReader2 != null)
                {
                    xmlReader2.Close();
                }
                xmlReader = null;
            }

			if (retcod == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Loaded;
            }

            return retcod;
		}

        /// <summary>
        /// Drops the serializer and clears all three flags. The next Open builds the serializer
        /// again.
        /// </summary>
        public GigaTouchGlobal.RetCodes Close()
        {
            Int32 retcod = (Int32)GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.Closing;
            ser = null;
            
            if (retcod == (Int32)GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Closed;
                statusOpened = false;
				statusLoaded = false;
                statusEdited = false;
            }

            return (GigaTouchGlobal.RetCodes)retcod;
        }

		#endregion SERIALIZZAZIONE - DESERIALIZZAZIONE

		#region GESTIONE STATUS

        /// <summary>
        /// Succeeds only after a load and only from Loaded, CheckedLogic or Ready. From any other
        /// status, such as CheckingSchema, it returns Fail and leaves status unchanged.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetReady()
        {
			GigaTouchGlobal.RetCodes retcod = GigaTouchGlobal.RetCodes.Fail;

			if (statusLoaded)
			{
                switch (status)
                {
                    case GigaTouchGlobal.XmlStatus.Loaded:
                    case GigaTouchGlobal.XmlStatus.CheckedLogic:
                    case GigaTouchGlobal.XmlStatus.Ready:
                        retcod = GigaTouchGlobal.RetCodes.Ok;
                        status = GigaTouchGlobal.XmlStatus.Ready;
                        break;
                }
            }

            return retcod;
        }
        
        /// <summary>
        /// Lets callers both set and clear the dirty flag, but only after a load; before that it
        /// returns Fail and changes nothing.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetEdited(Boolean pStateToSet)
		{
            GigaTouchGlobal.RetCodes retcod = GigaTouchGlobal.RetCodes.Fail;

			if (statusLoaded)
			{
				statusEdited = pStateToSet;
                retcod = GigaTouchGlobal.RetCodes.Ok;
			}

			return retcod;
		}

		#endregion GESTIONE STATUS

		#region APPOGGIO

        /// <summary>
        /// Exceptions from the collection's Sort are logged and returned as a code instead of being
        /// thrown.
        /// </summary>
        public GigaTouchGlobal.RetCodes Sort()
        {
			GigaTouchGlobal.RetCodes retcod = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				if (priceLines != null)
				{
					priceLines.Sort();
				}

            }
            catch (Exception e)
            {
                retcod = GigaTouchGlobal.WriteException(e);
            }

            return retcod;
        }

		#endregion APPOGGIO

		#region METODI

		/// <summary>
		/// Lookup is delegated to the held XmlProducts_PriceLines, which applies its own matching
		/// rules.
		/// </summary>
		public XmlCommon_PriceLine GetPriceLine(Int32 pId)
		{
			return priceLines.GetPriceLine(pId);
		}

		/// <summary>
		/// Does not mark the data edited; callers use SetEdited so that Save will write the change.
		/// </summary>
		public GigaTouchGlobal.RetCodes SetPriceLine(XmlCommon_PriceLine pPriceLine)
		{
			return priceLines.SetPriceLine(pPriceLine);
		}

		#endregion METODI

	}

}
