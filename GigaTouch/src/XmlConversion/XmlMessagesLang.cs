using System;
using System.Xml.Serialization;
using System.IO;
using System.Xml;
using System.Text;
using System.Collections.Generic;

using GigaTouch;
using GigaTouch.Editors;
using static GigaTouch.GigaTouchGlobal;
using GigaTouch.GTGlobal;


namespace GigaTouch.XmlConversion
{
	/// <summary>
	/// Classe per la gestione degli XmlMessagesLang
	/// </summary>
	public class XmlMessagesLang
	{
		private string fileName = "";								// il nome del file estratto dalla costruzione
		private XmlStatus status = XmlStatus.Closed;					// lo stato in cui si trova il file
		private XmlLanguages_Messages messages;					// l'elenco dei messaggi
		private Encoding encoding = Encoding.Default;

		private XmlSerializer ser;
		private MessagesFiles messageFile = MessagesFiles.Languages;	// il file gestito

		// status interni
		private bool statusOpened = false;
		private bool statusLoaded = false;
		private bool statusEdited = false;

		/// <summary>
		/// Imposta o restituisce l'elenco dei valori
		/// </summary>
		public XmlLanguages_Messages Messages
		{
			// The getter returns the internal instance, so changes made through it are not
			// reflected in IsEdited.
			get
			{
				return messages;
			}
			set
			{
				// The setter stores a copy built from value, not value itself.
				messages = new XmlLanguages_Messages(value);
			}
		}

		/// <summary>
		/// Restituisce lo stato in cui si trova l'oggetto
		/// </summary>
		public XmlStatus Status
		{
			get
			{
				return status;
			}
		}

		/// <summary>
		/// Restituisce l'Encoding del file letto dal disco
		/// </summary>
		public System.Text.Encoding Encoding
		{
			get
			{
				return encoding;
			}
		}

		/// <summary>
		/// Imposta o restituisce il valore minimo che identifica un messaggio
		/// </summary>
		public int MinId
		{
			get
			{
				// With no messages the getters report 9000 and 9999, and the setters are ignored.
				if (messages == null)
					return 9000;

				return messages.MinId;
			}
			set
			{
				if (messages != null)
				{
					messages.MinId = value;
				}
			}
		}

		/// <summary>
		/// Imposta o restituisce il valore massimo che identifica un messaggio
		/// </summary>
		public int MaxId
		{
			get
			{
				if (messages == null)
					return 9999;

				return messages.MaxId;
			}
			set
			{
				if (messages != null)
				{
					messages.MaxId = value;
				}
			}
		}

		/// <summary>
		/// Gestisce la stato di avvenuta modifica
		/// </summary>
		public bool IsEdited
		{
			get
			{
				return statusEdited;
			}
		}

		#region costruttori
		/// <summary>
		/// Costruttore con messaggi di default
		/// </summary>
		public XmlMessagesLang()
		{
			Init_XmlMessagesLang("MessagesLang.xml", null);
		}

		/// <summary>
		/// Costruttore con nome del file
		/// </summary>
		/// <param name="pFileName">il nome del file da caricare</param>
		public XmlMessagesLang(string pFileName)
		{
			Init_XmlMessagesLang(pFileName, null);
		}

		/// <summary>
		/// Costruttore con messaggi
		/// </summary>
		/// <param name="pMessages">i messaggi da inserire</param>
		public XmlMessagesLang(XmlLanguages_Messages pMessages)
		{
			Init_XmlMessagesLang("MessagesLang.xml", pMessages);
		}

		/// <summary>
		/// Procedura per inizializzare la classe
		/// </summary>
		/// <param name="pFileName">il nome del file </param>
		/// <param name="pMessages">i valori da inserire</param>
		private void Init_XmlMessagesLang(string pFileName, XmlLanguages_Messages pMessages)
		{
			// imposto gli status
			status = XmlStatus.Creating;

			// carico il nome del file in una variabile locale
			fileName = pFileName;

			// inizializzo il Messages
			if (pMessages != null)
				messages = pMessages;
			else
				messages = new XmlLanguages_Messages();

			// creo l'oggetto XmlSerializer
			try
			{
				// If creation fails the error is only logged, ser stays null, and the status still
				// becomes Created.
				ser = new XmlSerializer(typeof(XmlLanguages_Messages));
			}
			catch (Exception e)
			{
				WriteException(e);
			}

			// imposto gli status
			status = XmlStatus.Created;
		}


		/// <summary>
		/// Costruttore per copia
		/// </summary>
		/// <param name="pCopy">l'oggetto da copiare</param>
		public XmlMessagesLang(XmlMessagesLang pCopy)
		{
			// imposto gli status
			status = XmlStatus.Creating;

			// On this path the list instance of pCopy is shared, not copied; only a null pCopy goes
			// through Init_XmlMessagesLang.
			if (pCopy != null)
			{
				if (pCopy.Messages != null)
					messages = pCopy.Messages;
				else
					messages = new XmlLanguages_Messages();

				fileName = pCopy.fileName;
				ser = new XmlSerializer(typeof(XmlLanguages_Messages));

				// imposto gli status
				status = XmlStatus.Created;
			}
			else
			{
				Init_XmlMessagesLang("MessagesLang.xml", null);
			}
		}

		#endregion


		/// <summary>
		/// Restituisce i dati di classe
		/// </summary>
		public override string ToString()
		{
			return ToString(0);
		}

		/// <summary>
		/// Restituisce i dati di classe
		/// </summary>
		/// <param name="tabLevel">il numero di tabulazioni da inserire</param>
		public string ToString(int tabLevel)
		{
			String rVal = "";

			if (messages != null)
			{
				// The messages are indented one level deeper than tabLevel, e.g. ToString()
				// renders them at level 1.
				rVal += messages.ToString(tabLevel + 1);
			}

			return rVal;
		}


		#region metodi statici interni
		/// <summary>
		/// Controlla se l'xml rispetta la sintassi data
		/// </summary>
		public RetCodes IsValidSyntax(string filePath, SyntaxChecker xmlChecker, out List<string> errorMessages)
		{
			RetCodes rVal = RetCodes.Ok;
			SyntaxChecker.SyntaxRetCodes checkRes = SyntaxChecker.SyntaxRetCodes.Ok;

			// imposto lo status
			this.status = XmlStatus.CheckingSyntax;

			// imposto il messaggio
			errorMessages = new List<string>();

			// carico nello schema checker le informazioni sul file da verificare
			xmlChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
			xmlChecker.XmlPath = filePath;

			checkRes = xmlChecker.CheckXmlSyntax(out errorMessages);

			// analizzo il risultato della validazione sullo Schema
			switch (checkRes)
			{
				case SyntaxChecker.SyntaxRetCodes.Ok:
					rVal = RetCodes.Ok;
					break;
				case SyntaxChecker.SyntaxRetCodes.Exception:
					rVal = RetCodes.Exception;
					break;
				case SyntaxChecker.SyntaxRetCodes.SyntaxCheckFailed:
					rVal = RetCodes.SyntaxCheckFailed;
					break;
			}

			// imposto lo status su ready se finito
			if (rVal == RetCodes.Ok)
			{
				// On failure the status stays CheckingSyntax.
				status = XmlStatus.CheckedSyntax;
			}

			return rVal;
		}

		/// <summary>
		/// Controlla se l'xml rispetta lo schema dato
		/// </summary>
		public RetCodes IsValidSchema(string filePath, SchemaChecker xsdChecker, out List<string> errorMessages)
		{
			SchemaChecker.SchemaRetCodes checkRes = SchemaChecker.SchemaRetCodes.Ok;
			RetCodes rVal = RetCodes.Ok;

			// imposto lo status
			this.status = XmlStatus.CheckingSchema;

			// imposto il messaggio
			errorMessages = new List<string>();

			// carico nello schema checker le informazioni sul file da verificare
			xsdChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
			xsdChecker.XmlPath = filePath;

			// The schema is looked up under ResourceFilesPath\XsdSchemas by the file name without
			// its extension.
			checkRes = xsdChecker.CheckXmlOnSchema(SystemUtil.GetFileName_noExt(fileName), PathManager.ResourceFilesPath + "\\XsdSchemas", out errorMessages);

			// analizzo il risultato della validazione sullo Schema
			switch (checkRes)
			{
				case SchemaChecker.SchemaRetCodes.Ok:
					rVal = RetCodes.Ok;
					break;
				case SchemaChecker.SchemaRetCodes.Exception:
					rVal = RetCodes.Exception;
					break;
				case SchemaChecker.SchemaRetCodes.SchemaCheckFailed:
					rVal = RetCodes.SchemaCheckFailed;
					break;
				case SchemaChecker.SchemaRetCodes.SchemaFileNotFound:
					rVal = RetCodes.SchemaFileNotFound;
					break;
			}

			// imposto lo status su ready se finito
			if (rVal == RetCodes.Ok)
			{
				// On failure the status stays CheckingSchema.
				status = XmlStatus.CheckedSchema;
			}

			return rVal;
		}

		/// <summary>
		/// Controlla se l'xml rispetta la logica implementativa data
		/// </summary>
		public RetCodes IsValidLogic(out List<string> errorMessages)
		{
			// variabili di uscita
			int rVal = 0;

			// imposto lo status
			this.status = XmlStatus.CheckingLogic;

			// imposto il messaggio
			errorMessages = new List<string>();

			// se non ci sono errori imposto lo status su ready
			if (rVal == 0)
			{
				this.status = XmlStatus.Ready;
			}

			// imposto il risultato
			return (RetCodes)rVal;
		}


		/// <summary>
		/// Apre il file indicato
		/// </summary>
		public RetCodes Open(string filePath, string pFileName, out List<string> errorMessages)
		{
			RetCodes rVal = RetCodes.Ok;
			string invChars = "";

			// imposto lo status
			this.status = XmlStatus.Opening;

			// carico il nome del file in una variabile locale
			fileName = pFileName;

			// imposto il messaggio
			errorMessages = new List<string>();

			// provo ad aprire il file
			try
			{
				if (ser == null) ser = new XmlSerializer(typeof(XmlLanguages_Messages));

				// controllo se il path  esiste
				if (Directory.Exists(Path.GetDirectoryName(filePath)) || filePath == "")
				{
					// controllo se il nome del file contiene caratteri non accettabili
					invChars = StringManager.InvalidCharsInName(fileName);
					if (invChars != "")
					{
						errorMessages.Add("Apertura file con l'elenco dei messaggi: (" + filePath + "\\" + fileName + ") caratteri non accettabili individuati: " + invChars);
						rVal = RetCodes.FileNameInvalid;
					}
					// controllo se il file esiste
					else
					{
						// Open only checks that the file exists and does not read it.
						if (File.Exists(filePath + "\\" + fileName))
						{
						}
						else
						{
							rVal = RetCodes.FileDoesNotExist;
						}
					}
				}
				else
				{
					rVal = RetCodes.PathDoesNotExist;
				}
			}
			catch (Exception ex)
			{
				rVal = WriteException(ex);
			}

			// controllo come terminare la funzione
			if (rVal == RetCodes.Ok)
			{
				// imposto lo status
				this.status = XmlStatus.Opened;

				this.statusOpened = true;
			}
			else
			{
				// The full path is shown only to super users; the problem and solution texts are
				// always added.
				if (Program.SuperUser)
					errorMessages.Add(filePath + "\\" + fileName);
				errorMessages.Add(DefaultString_Problem + ": " + RetCodesToString(rVal));
				errorMessages.Add(DefaultString_Solution + ": " + RetCodesToSolution(rVal));
			}


			// restituisco il risultato
			return rVal;
		}

		/// <summary>
		/// Salva il file letto su disco
		/// </summary>
		public RetCodes Save(string filePath, SaveMode saveMode, bool forceIfNotEdited = false)
		{
			RetCodes rVal = RetCodes.Ok;

			// controllo se il file  stato caricato
			if (statusLoaded | forceIfNotEdited)
			{
				if (statusEdited | forceIfNotEdited)
				{
					// ordino i messaggi
					Sort();

					// salvo le modifiche
					rVal = Serialize(filePath, saveMode);
				}
				else
				{
					rVal = RetCodes.SaveUnnecessary;
				}
			}
			else
			{
				rVal = RetCodes.Closed;
			}

			// imposto lo status
			if (rVal == RetCodes.Ok)
			{
				// The edited flag is cleared only after a successful write.
				statusEdited = false;
			}

			return rVal;
		}


		/// <summary>
		/// Salva il file letto su disco con Overwrite
		/// </summary>
		private RetCodes Serialize(string filePath)
		{
			return Serialize(filePath, SaveMode.Overwrite);
		}

		/// <summary>
		/// Salva il file letto su disco
		/// </summary>
		private RetCodes Serialize(string filePath, SaveMode saveMode)
		{
			XmlRawTextWriter writer = null;
			XmlWriterSettings settings = new XmlWriterSettings();
			RetCodes rVal = RetCodes.Ok;

			// modifico lo status
			this.status = XmlStatus.Saving;

			// setto le impostazioni
			try
			{
				// controllo se il file esiste gi
				if (File.Exists(filePath + "\\" + fileName) == true)
				{
					if (saveMode == SaveMode.Overwrite)
					{
						// lo sostituisco solo dopo aver scritto il nuovo
						rVal = RetCodes.Ok;
					}
					else
					{
						// With any other mode an existing file is left untouched and FileExists is
						// returned.
						rVal = RetCodes.FileExists;
					}
				}

				if (rVal == RetCodes.Ok)
				{
					// scrivo il file con identazione
					writer = new XmlRawTextWriter(filePath + "\\" + fileName + ".tmp", Encoding.UTF8);
					writer.Formatting = Formatting.Indented;
					// One tab per nesting level.
					writer.Indentation = 1;
					writer.IndentChar = '\t';
					ser.Serialize(writer, this.messages);
					writer.Close();
					rVal = SystemUtil.RenameFile(filePath, fileName, fileName + ".tmp", true);
				}
			}
			catch (Exception ex)
			{
				// The writer is closed on failure so the file handle is released, unless it is
				// already closed.
				if (writer != null)
				{
					if (writer.WriteState != WriteState.Closed)
					{
						writer.Close();
					}
				}

				rVal = WriteException(ex);
			}
			finally
			{
				writer = null;
			}

			// modifico lo status se finito correttamente
			if (rVal == RetCodes.Ok)
			{
				this.status = XmlStatus.Ready;
			}

			return rVal;
		}


		/// <summary>
		/// Carica il file aperto
		/// </summary>
		public RetCodes Load(string filePath)
		{
			RetCodes rVal = RetCodes.Ok;

			// controllo se la mappa  aperta
			if (statusOpened)
			{
				// carico il file dal disco
				rVal = Deserialize(filePath);
			}
			else
			{
				rVal = RetCodes.Closed;
			}

			// imposto lo status se finito correttamente
			if (rVal == RetCodes.Ok)
			{
				// The loaded flag gates SetReady, SetEdited and Save.
				this.statusLoaded = true;
			}

			return rVal;
		}

		/// <summary>
		/// Carica il file dal disco
		/// </summary>
		private RetCodes Deserialize(string filePath)
		{
			XmlReader reader;
			XmlTextReader txtReader;
			XmlReaderSettings settings = new XmlReaderSettings();
			RetCodes rVal = RetCodes.Ok;

			// imposto lo status
			this.status = XmlStatus.Loading;

			try
			{
				// carico il file dal disco
				settings.CloseInput = true;
				reader = XmlReader.Create(filePath + "\\" + fileName, settings);

				// prendo l'oggetto
				this.messages = new XmlLanguages_Messages();
				// The deserialized object is assigned directly, not through the Messages setter,
				// so no copy is made.
				this.messages = (XmlLanguages_Messages)ser.Deserialize(reader);

				reader.Close();

				// leggo l'encoding dall'header
				txtReader = new XmlTextReader(filePath + "\\" + fileName);
				// This second reader only inspects the header, and with no resolver it does not
				// fetch external resources.
				txtReader.XmlResolver = null;
				// The first Read stops on the XML declaration, whose Value holds its attribute
				// text, e.g. version="1.0" encoding="utf-8". A declared "utf-8" gives UTF8 and any
				// other declared encoding gives Encoding.Default. Without an encoding attribute
				// the previous value is kept.
				txtReader.Read();
				if (txtReader.Value.ToLower().Contains("encoding="))
				{
					if (txtReader.Value.ToLower().Contains("utf-8") == true)
					{
						this.encoding = Encoding.UTF8;
					}
					else
					{
						this.encoding = Encoding.Default;	// codifica predefinita di Windows
					}
				}
				txtReader.Close();
			}
			catch (Exception ex)
			{
				rVal = WriteException(ex);
			}
			finally
			{
				reader = null;
			}

			// imposto lo status se finito correttamente
			if (rVal == RetCodes.Ok)
			{
				this.status = XmlStatus.Loaded;
			}

			return rVal;
		}


		/// <summary>
		/// Chiude il file aperto
		/// </summary>
		public RetCodes Close()
		{
			// variabili di uscita
			int rVal = 0;

			// imposto lo status
			this.status = XmlStatus.Closing;

			// chiudo il serializziatore
			ser = null;

			// se non ci sono errori imposto lo status su closed
			if (rVal == 0)
			{
				this.status = XmlStatus.Closed;
				this.statusOpened = false;
				this.statusLoaded = false;
				this.statusEdited = false;
			}

			// restituisco
			return (RetCodes)rVal;
		}


		/// <summary>
		/// Imposta l'oggetto su Ready se  nello stato giusto
		/// </summary>
		public RetCodes SetReady()
		{
			// variabili di uscita
			RetCodes rVal = RetCodes.Fail;

			// se la mappa caricata allora la posso settare su Ready
			if (this.statusLoaded == true)
			{
				// come prima cosa controllo se  nello stato nelle mie possibilit di partenza
				switch (this.status)
				{
					case XmlStatus.Loaded:
					case XmlStatus.CheckedLogic:
					case XmlStatus.Ready:
						rVal = RetCodes.Ok;
						break;
					default:
						rVal = RetCodes.Fail;
						break;
				}

				// se indico operazione corretta allora setto lo status su ready
				if (rVal == RetCodes.Ok)
				{
					this.status = XmlStatus.Ready;
				}
			}

			return rVal;
		}


		/// <summary>
		/// Imposta l'oggetto come modificato o no
		/// </summary>
		public RetCodes SetEdited(bool pStateToSet)
		{
			// variabili di uscita
			RetCodes rVal = RetCodes.Fail;

			// se la mappa caricata allora la posso settare su Ready
			if (this.statusLoaded == true)
			{
				// imposto l'editazione
				this.statusEdited = pStateToSet;
				rVal = RetCodes.Ok;
			}

			return rVal;
		}


		/// <summary>
		/// Procedura di ordinamento per la gestione
		/// </summary>
		public RetCodes Sort()
		{
			RetCodes rVal = RetCodes.Fail;

			try
			{
				// ordina secondo Id crescente
				if (messages != null && messages.Messages != null)
					messages.Messages.Sort();
			}
			catch (Exception ex)
			{
				rVal = WriteException(ex);
			}

			return rVal;
		}


		/// <summary>
		/// Restituisce un valore in funzione dell'Id passato, null se non lo trova
		/// </summary>
		public XmlCommon_Message GetMessage(int pId)
		{
			// messages must be non-null here; the lookup and its null result come from
			// XmlLanguages_Messages.
			return messages.GetMessage(pId);
		}

		/// <summary>
		/// Imposta un messaggio in funzione dell'Id passato, restituisce tipo di inserimento
		/// </summary>
		public RetCodes SetMessage(XmlCommon_Message pMessage)
		{
			// The insertion kind in the result comes from XmlLanguages_Messages.SetMessage.
			return messages.SetMessage(pMessage);
		}
		#endregion
	}

	/// <summary>
	/// Classe che definisce gli elementi presenti in Messages della Visual Manager
	/// </summary>
	[XmlRootAttribute("Messages")]
	public class XmlMessagesVM_Messages : XmlCommon_Messages
	{
		/// <summary>
		/// Costruttore di default
		/// </summary>
		public XmlMessagesVM_Messages()
		{
			// -1 for both bounds marks that no range was given.
			this.Init_Common_Messages(-1, -1, null);
		}

		/// <summary>
		/// Costruttore completo
		/// </summary>
		/// <param name="pMinId">valore minimo per l'id</param>
		/// <param name="pMaxId">valore massimo per l'id</param>
		/// <param name="pMessages">list dei messaggi definiti</param>
		public XmlMessagesVM_Messages(int pMinId, int pMaxId, List<XmlCommon_Message> pMessages)
		{
			this.Init_Common_Messages(pMinId, pMaxId, pMessages);
		}

		/// <summary>
		/// Costruttore di copia
		/// </summary>
		/// <param name="pCopy">oggetto da copiare</param>
		public XmlMessagesVM_Messages(XmlCommon_Messages pCopy)
		{
			if (pCopy != null)
			{
				// The message list of pCopy is passed as is to Init_Common_Messages.
				this.Init_Common_Messages(pCopy.MinId, pCopy.MaxId, pCopy.Messages);
			}
			else
			{
				this.Init_Common_Messages(-1, -1, null);
			}
		}

	}
	#region Body
	/// <summary>
	/// Classe che definisce gli elementi presenti in MessagesXXX.Body della Visual Manager
	/// </summary>
	[XmlRootAttribute("Body")]
	public class XmlMessagesVM_Body
	{
		/// <summary>
		/// Variabili interne per la gestione della classe
		/// </summary>
		private int crc;
		private XmlMessagesVM_Messages messages;

		/// <summary>
		/// Imposta o restituisce il crc di controllo dell'elenco
		/// </summary>
		[XmlAttributeAttribute("Crc")]
		public int Crc
		{
			get
			{
				return crc;
			}
			set
			{
				crc = value;
			}
		}
		/// <summary>
		/// Imposta o restituisce l'elenco dei messaggi
		/// </summary>
		[XmlElementAttribute("Messages")]
		public XmlMessagesVM_Messages Messages
		{
			get
			{
				return messages;
			}
			set
			{
				// The setter stores a copy, so later changes to value do not reach this body.
				messages = new XmlMessagesVM_Messages(value);
			}
		}


		/// <summary>
		/// Costruttore di default
		/// </summary>
		public XmlMessagesVM_Body()
		{
			Init_Messages_Body(-1, null);
		}

		/// <summary>
		/// Costruttore passando solo il crc
		/// </summary>
		/// <param name="pCrc">il crc da inserire</param>
		public XmlMessagesVM_Body(int pCrc)
		{
			Init_Messages_Body(pCrc, null);
		}

		/// <summary>
		/// Costruttore passando solo i messaggi
		/// </summary>
		/// <param name="pMessages">i messaggi da inserire</param>
		public XmlMessagesVM_Body(XmlMessagesVM_Messages pMessages)
		{
			Init_Messages_Body(-1, pMessages);
		}

		/// <summary>
		/// Costruttore con valori
		/// </summary>
		/// <param name="pCrc">il crc da inserire</param>
		/// <param name="pMessages">i messaggi da inserire</param>
		public XmlMessagesVM_Body(int pCrc, XmlMessagesVM_Messages pMessages)
		{
			Init_Messages_Body(pCrc, pMessages);
		}

		/// <summary>
		/// Procedura di inizializzazione
		/// </summary>
		/// <param name="pCrc">il crc da inserire</param>
		/// <param name="pMessages">i messaggi da inserire</param>
		private void Init_Messages_Body(int pCrc, XmlMessagesVM_Messages pMessages)
		{
			// The crc is stored as given and is never computed from the messages here; -1 stands
			// for none passed.
			crc = pCrc;

			// imposto se passato
			if (pMessages != null)
				this.messages = new XmlMessagesVM_Messages(pMessages);
			else
				this.messages = new XmlMessagesVM_Messages();
		}

		/// <summary>
		/// Costruttore di copia
		/// </summary>
		public XmlMessagesVM_Body(XmlMessagesVM_Body pCopy)
		{
			if (pCopy != null)
			{
				// imposto le variabili
				this.crc = pCopy.Crc;
				// A null pCopy.Messages is accepted, because the copy constructor then falls back
				// to -1, -1 and no list.
				this.messages = new XmlMessagesVM_Messages(pCopy.Messages);
			}
			else
			{
				Init_Messages_Body(-1, null);
			}
		}


		/// <summary>
		/// Restituisce i valori della classe
		/// </summary>
		public override string ToString()
		{
			return ToString(0);
		}

		/// <summary>
		/// Restituisce i valori della classe
		/// </summary>
		/// <param name="tabLevel">il numero di tabulazioni da inserire</param>
		public string ToString(int tabLevel)
		{
			String rVal = "";

			// The header line is not indented; the messages use the same tabLevel, whereas
			// XmlMessagesLang passes tabLevel + 1.
			rVal = "Body: Crc=" + Crc.ToString();

			if (messages != null)
			{
				rVal += System.Environment.NewLine + messages.ToString(tabLevel);
			}

			return rVal;
		}
	}
	#endregion
}
