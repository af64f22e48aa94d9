/*
 * Keeps a promotion price list (XmlPromotions_Prices) in memory and moves it to and from an XML
 * file through an XmlSerializer. The calls follow a fixed order. A constructor leaves the object
 * Created. Open checks the name, folder and file and sets statusOpened. Load needs statusOpened,
 * deserializes the file and sets statusLoaded. SetEdited marks changes. Save needs statusLoaded
 * and statusEdited unless forced, then sorts and writes. Close drops the serializer and clears
 * every flag. The status field reports the current phase, while the three bool flags are what
 * actually gate Load, Save, SetEdited and SetReady. The syntax and schema checks hand the stored
 * file name to external checker objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

using GigaTouch;
using GigaTouch.Editors;
using GigaTouch.GTGlobal;

namespace GigaTouch.XmlConversion.Promotions
{
	public class XmlPricesProm
	{
		//--------------------------------------------------------------------------------
		//==============================================================================
		//-----------|
		// Variables \"%%%
		//-----------|

		// Strutture dati per la manipolazione degli oggetti in fase di scrittura dell'xml
		private XmlPromotions_Prices prices;
		/// <summary>
		/// Built by the constructors, set to null by Close and rebuilt by Open when it is null, so
		/// Load after Close goes through Open first.
		/// </summary>
		private XmlSerializer ser;

		// File name e path per la lettura dai files
		private string fileName = "";

		/// <summary>
		/// Only reports the current phase; SetReady is the only method that reads it to decide
		/// anything.
		/// </summary>
		private GigaTouchGlobal.XmlStatus status = GigaTouchGlobal.XmlStatus.Closed;
		/// <summary>
		/// Filled in by Load from the file's XML declaration; Serialize ignores it and always
		/// writes UTF-8.
		/// </summary>
		private System.Text.Encoding encoding = System.Text.Encoding.Default;

		// Stato interno di apertura/chiusura file
		private bool statusOpened;
		/// <summary>
		/// Set only by a successful Load and cleared only by Close; it gates Save, SetReady and
		/// SetEdited.
		/// </summary>
		private bool statusLoaded;
		/// <summary>
		/// Becomes true only through SetEdited and goes back to false after a successful Save or a
		/// Close.
		/// </summary>
		private bool statusEdited;

		//-------------|
		// Proprieta' \%%%
		//-------------|

		public XmlPromotions_Prices Prices { get { return prices; } set { prices = new XmlPromotions_Prices(value); } }
		public GigaTouchGlobal.XmlStatus Status { get { return status; } }
		public System.Text.Encoding Encoding { get { return encoding; } }
		public bool IsEdited { get { return statusEdited; } }
		//-------------------------------------------------------------------------------
		//==============================================================================





		//==============================================================================
		//--------------|
		// Funzioni pub \%%%
		//--------------|

		///<summary>Costruttori</summary>
		public XmlPricesProm()
		{
			Init_XmlPricesProm("PricesProm.xml", null);
		}
		public XmlPricesProm(string pFileName)
		{
			Init_XmlPricesProm(pFileName, null);
		}
		public XmlPricesProm(XmlPromotions_Prices pPrices)
		{
			Init_XmlPricesProm("PricesProm.xml", pPrices);
		}
		/// <summary>
		/// If the serializer cannot be built, the exception is logged and swallowed, ser stays null
		/// and status still ends at Created; Open later rebuilds the serializer when it is null.
		/// </summary>
		private void Init_XmlPricesProm(string pFileName, XmlPromotions_Prices pPrices)
		{
			status = GigaTouchGlobal.XmlStatus.Creating;

			fileName = pFileName;
			if(pPrices != null)
			{
				prices = pPrices;
			}
			else
			{
				prices = new XmlPromotions_Prices();
			}

			try
			{
				ser = new XmlSerializer(typeof(XmlPromotions_Prices));
			}
			catch(System.Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}

			status = GigaTouchGlobal.XmlStatus.Created;
		}
		/// <summary>
		/// The new object holds the same Prices instance as pCopy, so changes through either one
		/// show in both; it does get its own serializer. A null pCopy gives the default file name
		/// and an empty list.
		/// </summary>
		public XmlPricesProm(XmlPricesProm pCopy)
		{
			status = GigaTouchGlobal.XmlStatus.Creating;
			if(pCopy != null)
			{
				fileName = pCopy.fileName;
				try
				{
					ser = new XmlSerializer(typeof(XmlPromotions_Prices));
				}
				catch(System.Exception ex)
				{
					GigaTouchGlobal.WriteException(ex);
				}
				if(pCopy.Prices != null)
				{
					prices = pCopy.Prices;
				}
				else
				{
					prices = new XmlPromotions_Prices();
				}
				status = GigaTouchGlobal.XmlStatus.Created;
			}
			else
			{
				Init_XmlPricesProm("PricesProm.xml", null);
			}
		}

		/// <summary>Visualizzazione informazioni di debug di classe</summary>
		public override string ToString()
		{
			return ToString(0);
		}
		/// <summary>
		/// The list is printed one tab level deeper than tabLevel; when prices is null the result
		/// is an empty string.
		/// </summary>
		public string ToString(int tabLevel)
		{
			string retStr = "";
			if(prices != null)
			{
				retStr += prices.ToString(tabLevel + 1);
			}
			return retStr;
		}

		/// <summary>Effettua la verifica della sintasi del file rispetto al formato .xml standard</summary>
		public GigaTouchGlobal.RetCodes IsValidSyntax(string filePath, SyntaxChecker xmlChecker, out List<string> errorMessages)
		{
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
			SyntaxChecker.SyntaxRetCodes syntaxRetCode;

			status = GigaTouchGlobal.XmlStatus.CheckingSyntax;
			errorMessages = new List<string>();

			// The checker receives SystemUtil.GetFileName_noExt of the stored fileName, not a name
			// taken from filePath.
			xmlChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
			xmlChecker.XmlPath = filePath;

			syntaxRetCode = xmlChecker.CheckXmlSyntax(out errorMessages);

			switch(syntaxRetCode)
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

			// On any failure status stays at CheckingSyntax, so callers must use the return code
			// rather than status.
			if(retCode == GigaTouchGlobal.RetCodes.Ok)
			{
				status = GigaTouchGlobal.XmlStatus.CheckedSyntax;
			}
			return retCode;
		}

		/// <summary>Effettua la verifica della correttezza del file rispetto ai dati necessari allo schema</summary>
		public GigaTouchGlobal.RetCodes IsValidSchema(string filePath, SchemaChecker xsdChecker, out List<string> errorMessages)
		{
			SchemaChecker.SchemaRetCodes schemaRetCode = SchemaChecker.SchemaRetCodes.Ok;
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			status = GigaTouchGlobal.XmlStatus.CheckingSchema;
			errorMessages = new List<string>();
			xsdChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
			xsdChecker.XmlPath = filePath;

			// The schema folder is the XsdSchemas subfolder of PathManager.ResourceFilesPath, and
			// the same extension-less name as in the syntax check is passed.
			schemaRetCode = xsdChecker.CheckXmlOnSchema(SystemUtil.GetFileName_noExt(fileName), GigaTouch.GTGlobal.PathManager.ResourceFilesPath + @"\XsdSchemas", out errorMessages);

			switch(schemaRetCode)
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

			// As with the syntax check, a failure leaves status at CheckingSchema.
			if(retCode == GigaTouchGlobal.RetCodes.Ok)
			{
				status = GigaTouchGlobal.XmlStatus.CheckedSchema;
			}
			return retCode;
		}

		/// <summary>Effettua la verifica della correttezza logica dei dati del file</summary>
		public GigaTouchGlobal.RetCodes IsValidLogic(out List<string> errorMessages)
		{
			int retVal = 0;

			// Segnalazione inizio controllo logiche di accesso ai dati contenuti nell'xml
			status = GigaTouchGlobal.XmlStatus.CheckingLogic;
			errorMessages = new List<string>();


			if(retVal == 0)
			{
				status = GigaTouchGlobal.XmlStatus.Ready;
			}
			return (GigaTouchGlobal.RetCodes)retVal;
		}

		/// <summary>Apre il file in modalita di manipolazione .xml</summary>
		public GigaTouchGlobal.RetCodes Open(string filePath, string pFileName, out List<string> errorMessages)
		{
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			string invChars = "";

			// Segnalazione inizio apertura file
			status = GigaTouchGlobal.XmlStatus.Opening;

			// fileName is replaced before any check, so a failed Open still changes the name that
			// Load and Save later combine with their path.
			fileName = pFileName;
			errorMessages = new List<string>();
			try
			{
				// Rebuilds the serializer that Close discarded.
				if(ser == null)
				{
					ser = new XmlSerializer(typeof(XmlPromotions_Prices));
				}
				// Costruzione structure di conversione xml
				if(System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(filePath)) || filePath == "")
				{
					// Controllo del filename passato rispetto ai caratteri proibiti (bufu)
					invChars = GTGlobal.StringManager.InvalidCharsInName(fileName);
					// Forbidden characters are checked before existence. An empty filePath passes
					// the folder test, and the file is then looked up as "\" + fileName.
					if(invChars != "")
					{
						// Segnalazione della situazione
						errorMessages.Add("Apertura file con l'elenco dei messaggi: (" + filePath + "\\" + fileName + ") caratteri non accettabili individuati: " + invChars);
						retVal = GigaTouchGlobal.RetCodes.FileNameInvalid;
					}
					else if(!System.IO.File.Exists(filePath + "\\" + fileName))
					{
						retVal = GigaTouchGlobal.RetCodes.FileDoesNotExist;
					}
				}
				else
				{
					retVal = GigaTouchGlobal.RetCodes.PathDoesNotExist;
				}
			}
			catch(System.Exception ex)
			{
				// Any exception is logged and mapped to a return code, so Open never throws.
				retVal = GigaTouchGlobal.WriteException(ex);
			}

			// Only success sets statusOpened; a failed Open leaves the flag as it was.
			if(retVal == GigaTouchGlobal.RetCodes.Ok)
			{
				status = GigaTouchGlobal.XmlStatus.Opened;
				statusOpened = true;
			}
			else
			{
				// The full path is added to the messages only for a super user; the problem and
				// solution lines are added on every failure.
				if(Program.SuperUser)
				{
					errorMessages.Add(filePath + "\\" + fileName);
				}
				
				errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retVal));
				errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retVal));
			}
			return retVal;
		}

		/// <summary>Operazione di scrittura del file .xml dal database</summary>
		public GigaTouchGlobal.RetCodes Save(string filePath, GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited = false)
		{
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

			// forceIfNotEdited skips both the loaded and the edited checks, so Save can write
			// without a prior Load.
			if(statusLoaded || forceIfNotEdited)
			{
				if(statusEdited || forceIfNotEdited)
				{
					// The list is sorted first so the file follows the order that prices.Sort
					// sets.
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

			// SaveUnnecessary, Closed, FileExists and errors all leave statusEdited unchanged.
			if(retVal == GigaTouchGlobal.RetCodes.Ok)
			{
				statusEdited = false;
			}

			return retVal;
		}
		private GigaTouchGlobal.RetCodes Serialize(string filePath)
		{
			return Serialize(filePath, GigaTouchGlobal.SaveMode.Overwrite);
		}
		private GigaTouchGlobal.RetCodes Serialize(string filePath, GigaTouchGlobal.SaveMode saveMode)
		{
			XmlRawTextWriter _wrt = null;
			XmlWriterSettings cfgWriter = new XmlWriterSettings();
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

			status = GigaTouchGlobal.XmlStatus.Saving;
			try
			{
				// In Overwrite mode an existing file is replaced once the new one is written whole.
				// Any other mode returns FileExists and writes nothing.
				if(System.IO.File.Exists(filePath + "\\" + fileName ))
				{
					if(saveMode == GigaTouchGlobal.SaveMode.Overwrite)
					{
						retVal = GigaTouchGlobal.RetCodes.Ok;
					}
					else
					{
						retVal = GigaTouchGlobal.RetCodes.FileExists;
					}
				}

				if(retVal == GigaTouchGlobal.RetCodes.Ok)
				{
					// Writes "name.tmp" next to the target, for example PricesProm.xml.tmp, in
					// UTF-8 with one tab per indent level. RenameFile then puts it in place of the
					// real file, and its return code becomes the result.
					_wrt = new XmlRawTextWriter(filePath + "\\" + fileName + ".tmp", System.Text.Encoding.UTF8);
					_wrt.Formatting = Formatting.Indented;
					_wrt.Indentation = 1;
					_wrt.IndentChar = '\t';

					ser.Serialize(_wrt, prices);
					_wrt.Close();
					retVal = SystemUtil.RenameFile(filePath, fileName, fileName + ".tmp", true);
				}
			}
			catch(System.Exception ex)
			{
				// Closes a writer left open by the exception so its file handle is released before
				// the error code is returned.
				if(_wrt != null)
				{
					if(_wrt.WriteState != WriteState.Closed)
					{
						_wrt.Close();
					}
				}

				retVal = GigaTouchGlobal.WriteException(ex);
			}
			finally
			{
				_wrt = null;
			}

			// On failure status stays at Saving, which also makes SetReady return Fail.
			if(retVal == GigaTouchGlobal.RetCodes.Ok)
			{
				status = GigaTouchGlobal.XmlStatus.Ready;
			}

			return retVal;
		}

		/// <summary>Operazione di lettura del file .xml nel database</summary>
		public GigaTouchGlobal.RetCodes Load(string filePath)
		{
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			// Load without a successful Open returns Closed and touches nothing.
			if(statusOpened)
			{
				retVal = Deserialize(filePath);
			}
			else
			{
				retVal = GigaTouchGlobal.RetCodes.Closed;
			}

			if(retVal == GigaTouchGlobal.RetCodes.Ok)
			{
				// statusLoaded is what lets Save, SetEdited and SetReady work afterwards.
				statusLoaded = true;
			}

			return retVal;
		}
		private GigaTouchGlobal.RetCodes Deserialize(string filePath)
		{
			XmlReader _rdr = null;
			XmlTextReader _tRd = null;
			XmlReaderSettings cfgReader = new XmlReaderSettings();
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

			status = GigaTouchGlobal.XmlStatus.Loading;
			try
			{
				cfgReader.CloseInput = true;

				// CloseInput makes closing the reader also close the file stream it opened.
				_rdr = XmlReader.Create(filePath + "\\" + fileName, cfgReader);
				prices = new XmlPromotions_Prices();
				// If deserialization throws, prices stays the empty list created just above, so a
				// failed Load clears the in-memory data.
				prices = (XmlPromotions_Prices)ser.Deserialize(_rdr);
				_rdr.Close();

				// A second reader reads only the first node, the XML declaration. If it contains
				// "utf-8", encoding becomes UTF8; any other declared encoding gives Default; with
				// no encoding attribute the previous value is kept.
				_tRd = new XmlTextReader(filePath + "\\" + fileName);
				_tRd.DtdProcessing = DtdProcessing.Prohibit;
				_tRd.Read();
				if(_tRd.Value.ToLower().Contains("encoding="))
				{
					if(_tRd.Value.ToLower().Contains("utf-8"))
					{
						encoding = System.Text.Encoding.UTF8;
					}
					else
					{
						encoding = System.Text.Encoding.Default;
					}
				}
				_tRd.Close();
			}
			catch(System.Exception ex)
			{
				retVal = GigaTouchGlobal.WriteException(ex);
			}
			finally
			{
				_rdr = null;
			}

			if(retVal == GigaTouchGlobal.RetCodes.Ok)
			{
				status = GigaTouchGlobal.XmlStatus.Loaded;
			}

			return retVal;
		}

		/// <summary>Operazione di chiusura del file .xml (dopo manipolazione)</summary>
		public GigaTouchGlobal.RetCodes Close()
		{
			// Close cannot fail; it always ends Closed with all three flags cleared.
			int retVal = 0;

			// Segnalazione inizio manipolazione
			status = GigaTouchGlobal.XmlStatus.Closing;

			// After Close the serializer is gone until Open creates it again.
			ser = null;

			// After these resets, Load needs a new Open, and Save or SetEdited need a new Load.
			if(retVal == 0)
			{
				// Segnalazione inizio manipolazione
				status = GigaTouchGlobal.XmlStatus.Closed;
				statusOpened = false;
				statusLoaded = false;
				statusEdited = false;
			}
			return (GigaTouchGlobal.RetCodes)retVal;
		}

		/// <summary>Imposta lo stato dell'oggetto da Loaded a Ready</summary>
		public GigaTouchGlobal.RetCodes SetReady()
		{
			// Returns Fail unless the data is loaded and status is Loaded, CheckedLogic or Ready;
			// for example, after a failed Save status is Saving and this returns Fail.
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;
			if(statusLoaded)
			{
				switch(status)
				{
					case GigaTouchGlobal.XmlStatus.Loaded:
					case GigaTouchGlobal.XmlStatus.CheckedLogic:
					case GigaTouchGlobal.XmlStatus.Ready:
						retVal = GigaTouchGlobal.RetCodes.Ok;
						status = GigaTouchGlobal.XmlStatus.Ready;
						break;
				}
			}
			return retVal;
		}

		/// <summary>
		/// The only way to set statusEdited; without it, Save on loaded data returns
		/// SaveUnnecessary unless forced.
		/// </summary>
		public GigaTouchGlobal.RetCodes SetEdited(bool pStateToSet)
		{
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;
			if(statusLoaded)
			{
				statusEdited = pStateToSet;
				retVal = GigaTouchGlobal.RetCodes.Ok;
			}
			return retVal;
		}

		/// <summary>Effettua l'ordinamento dei dati in memoria secondo una logica di ordinamento</summary>
		public GigaTouchGlobal.RetCodes Sort()
		{
			// An exception from prices.Sort is logged and turned into a return code instead of
			// being thrown.
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;
			try
			{
				if(prices != null)
				{
					prices.Sort();
				}
			}
			catch(System.Exception ex)
			{
				retVal = GigaTouchGlobal.WriteException(ex);
			}

			return retVal;
		}

		//------------|
		// Funzioni \%%%
		//------------|
		///<summary>Funzioni di ricerca</summary>
		public XmlCommon_Price GetPrice(int pId)
		{
			// Looks up a price in the in-memory list only; the file is not read again.
			return prices.GetPrice(pId);
		}
		///<summary>Funzione di aggiunta - edit - remove</summary>
		public GigaTouchGlobal.RetCodes SetPrice(XmlCommon_Price pPrice)
		{
			// Adds, changes or removes a price in memory only; statusEdited is not changed, so
			// callers must call SetEdited(true) before Save will write.
			return prices.SetPrice(pPrice);
		}
		//------------------------------------------------------------------------------
		//==============================================================================
	}
}
