/*
 * Wraps an XmlKeySelectionList_Body in a file lifecycle. Open checks the folder and file name,
 * Load deserializes only after a successful Open, and Save serializes only after a successful
 * Load, and only when the body is marked edited unless forced. The syntax and schema checks hand
 * the stored file name to SyntaxChecker and SchemaChecker and map their return codes onto
 * GigaTouchGlobal.RetCodes. Status is set to an in-progress value when a step starts and to a
 * finished value only on success, so a failure leaves the in-progress value. Three flags gate the
 * operations, and Close clears them and drops the serializer.
 */
using GigaTouch.GTGlobal;
using GigaTouch.Package;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Xml;
using System.Text;

namespace GigaTouch.XmlConversion
{
	public class XmlKeySelectionList
	{
		#region Attributes
		/// <summary>
		/// Holds only the name: every path is built as filePath + "\\" + fileName, and the syntax
		/// and schema checks use it without its extension.
		/// </summary>
		private string fileName = "";

		private XmlKeySelectionList_Body body;
		private XmlSerializer ser;

		/// <summary>
		/// Status only reports the last step. The flags below do the gating: statusOpened for Load,
		/// statusLoaded for Save, SetReady and SetEdited, and statusEdited for whether Save writes
		/// at all.
		/// </summary>
		private GigaTouchGlobal.XmlStatus status = GigaTouchGlobal.XmlStatus.Closed;
		private bool statusOpened = false;
		private bool statusLoaded = false;
		private bool statusEdited = false;
        #endregion

        #region Properties
        public XmlKeySelectionList_Body Body
		{
			get
			{
				return body;
			}
			set
			{
				// The incoming value is passed to the XmlKeySelectionList_Body constructor that
				// takes a body, and the result is stored instead of the caller's reference.
				body = new XmlKeySelectionList_Body(value);
			}
		}

		public GigaTouchGlobal.XmlStatus Status
		{
			get
			{
				return status;
			}
		}

		public string FileName
		{
			get
			{
				return fileName;
			}
		}
        #endregion
        #region Constructors and Destructor
        public XmlKeySelectionList()
		{
			Init_KeySelectionList(null);
		}
        public XmlKeySelectionList(XmlKeySelectionList_Body pBody)
        {
            Init_KeySelectionList(pBody);
        }
        
		/// <summary>
		/// Used by the first two constructors. If building the serializer throws, the exception is
		/// only logged and ser stays null. Serialize and Deserialize create it on demand, and
		/// status still ends at Created.
		/// </summary>
		private void Init_KeySelectionList(XmlKeySelectionList_Body pBody)
		{
			status = GigaTouchGlobal.XmlStatus.Creating;
			if (pBody != null)
			{
				body = new XmlKeySelectionList_Body(pBody);
			}
			else
			{
				body = new XmlKeySelectionList_Body();
			}

			try
			{
				ser = new XmlSerializer(typeof(XmlKeySelectionList_Body));
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
			status = GigaTouchGlobal.XmlStatus.Created;
		}
        /// <summary>
        /// Takes only the body from pCopy. fileName stays empty, all three flags stay false and ser
        /// stays null until Serialize or Deserialize creates it. A null pCopy falls back to the
        /// default initialisation.
        /// </summary>
        public XmlKeySelectionList(XmlKeySelectionList pCopy)
		{
			status = GigaTouchGlobal.XmlStatus.Creating;
			if (pCopy != null)
			{
				body = new XmlKeySelectionList_Body(pCopy.Body);
				status = GigaTouchGlobal.XmlStatus.Created;
			}
			else
			{
				Init_KeySelectionList(null);
			}
		}
		#endregion
		#region Xml Composition

		/// <summary>
		/// Marks the instance as loaded and edited without any Open or Load, so Save writes the
		/// body right away. statusOpened stays false, so calling Load on this instance returns
		/// Closed.
		/// </summary>
		public XmlKeySelectionList(
			string pFileName,
			KeySelectionInfoList pKeySelectionList)
		{
			fileName = pFileName;
			body = new XmlKeySelectionList_Body(pKeySelectionList);
			status = GigaTouchGlobal.XmlStatus.Loaded;
			statusLoaded = true;
			statusEdited = true;
		}
		#endregion
		#region Format Text
		public override string ToString()
		{
			return ToString(0);
		}
		/// <summary>
		/// The body is indented one level deeper than tabLevel. With a null body the result is an
		/// empty string.
		/// </summary>
		public string ToString(int tabLevel)
		{
			string text = "";

			if (body != null)
				text = text + body.ToString(tabLevel + 1);

			return text;
		}
		#endregion
		#region Member Functions
		/// <summary>
		/// Verifica la correttezza sintattica del file, specificando il
		/// percorso dello stesso. Evidenzia gli errori di sintassi riscontrati e 
		/// restituisce la lista degli errori trovati se presenti.
		/// </summary>
		/// <param name="filePath">percorso del file da controllare</param>
		/// <returns>codice di errore</returns>
		internal GigaTouchGlobal.RetCodes IsValidSyntax(string filePath, SyntaxChecker xmlChecker, out List<string> errorMessages)
		{
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
			SyntaxChecker.SyntaxRetCodes retCodeSyntax = SyntaxChecker.SyntaxRetCodes.Ok;

			status = GigaTouchGlobal.XmlStatus.CheckingSyntax;
			errorMessages = new List<string>();

			// The checker receives the stored fileName without its extension, so Open or the
			// composition constructor must have set the name before this call.
			xmlChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
			xmlChecker.XmlPath = filePath;

			// The checker's out parameter replaces the empty list created above.
			retCodeSyntax = xmlChecker.CheckXmlSyntax(out errorMessages);
			switch (retCodeSyntax)
			{
				case SyntaxChecker.SyntaxRetCodes.Ok: retCode = GigaTouchGlobal.RetCodes.Ok; break;
				case SyntaxChecker.SyntaxRetCodes.Exception: retCode = GigaTouchGlobal.RetCodes.Exception; break;
				case SyntaxChecker.SyntaxRetCodes.SyntaxCheckFailed: retCode = GigaTouchGlobal.RetCodes.SyntaxCheckFailed; break;
			}

			// On any other code, status stays at CheckingSyntax.
			if (retCode == GigaTouchGlobal.RetCodes.Ok)
				status = GigaTouchGlobal.XmlStatus.CheckedSyntax;

			return retCode;
		}
		/// <summary>
		/// Verifica la validità del file rispetto ai vincoli caratteristici
		/// del file xsd relativo, specificando il
		/// percorso dello stesso. Evidenzia gli errori di schema riscontrati e 
		/// restituisce la lista degli errori trovati se presenti.
		/// </summary>
		/// <param name="filePath">percorso del file da controllare</param>
		/// <returns>codice di errore</returns>
		internal GigaTouchGlobal.RetCodes IsValidSchema(string filePath, SchemaChecker xsdChecker, out List<string> errorMessages)
		{
			SchemaChecker.SchemaRetCodes retCodeSchema = SchemaChecker.SchemaRetCodes.Ok;
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			status = GigaTouchGlobal.XmlStatus.CheckingSchema;
			errorMessages = new List<string>();

			xsdChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
			xsdChecker.XmlPath = filePath;

			// The schema is looked up by the extension-less file name under
			// ResourceFilesPath\XsdSchemas. For example, a stored name "Keys.xml" is passed as
			// "Keys".
			retCodeSchema = xsdChecker.CheckXmlOnSchema(SystemUtil.GetFileName_noExt(fileName), PathManager.ResourceFilesPath + "\\XsdSchemas", out errorMessages);
			switch (retCodeSchema)
			{
				case SchemaChecker.SchemaRetCodes.Ok: retCode = GigaTouchGlobal.RetCodes.Ok; break;
				case SchemaChecker.SchemaRetCodes.Exception: retCode = GigaTouchGlobal.RetCodes.Exception; break;
				case SchemaChecker.SchemaRetCodes.SchemaCheckFailed: retCode = GigaTouchGlobal.RetCodes.SchemaCheckFailed; break;
				case SchemaChecker.SchemaRetCodes.SchemaFileNotFound: retCode = GigaTouchGlobal.RetCodes.SchemaFileNotFound; break;
			}

			// On failure, including a missing schema file, status stays at CheckingSchema.
			if (retCode == GigaTouchGlobal.RetCodes.Ok)
				status = GigaTouchGlobal.XmlStatus.CheckedSchema;

			return retCode;
		}
		internal GigaTouchGlobal.RetCodes IsValidLogic(out List<string> errorMessages)
		{
			int retCode = 0;
			status = GigaTouchGlobal.XmlStatus.CheckingLogic;
			errorMessages = new List<string>();

			if (retCode == 0)
				status = GigaTouchGlobal.XmlStatus.Ready;

			return (GigaTouchGlobal.RetCodes)retCode;
		}
		/// <summary>
		/// Apertura del file corrente completo di percorso, 
		/// rappresentato da filePath + "\" + fileName
		/// </summary>
		/// <param name="filePath">percorso del file da aprire</param>
		/// <param name="pFileName">nome del file da aprire</param>
		/// <param name="errorMessages">lista dei Messaggi di errore</param>
		/// <returns>codice di errore</returns>
		internal GigaTouchGlobal.RetCodes Open(string filePath, string pFileName, out List<string> errorMessages)
		{
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
			string invalidChars = "";

			status = GigaTouchGlobal.XmlStatus.Opening;
			// The name is stored before any validation, so even a failed Open changes the name
			// that later Load and Save calls use.
			fileName = pFileName;
			errorMessages = new List<string>();

			try
			{
				// An empty filePath is accepted here. The existence check then tests "\\" +
				// fileName, for example "\\Keys.xml".
				if (Directory.Exists(filePath) || (filePath == ""))
				{
					invalidChars = StringManager.InvalidCharsInName(fileName);
					if (invalidChars != "")
					{
						errorMessages.Add("Apertura file con i parametri globali: (" + filePath + "\\" + fileName + ") caratteri non accettabili individuati: " + invalidChars);
						retCode = GigaTouchGlobal.RetCodes.FileNameInvalid;
					}
					else
					{
						// The file name is checked for characters rejected by
						// StringManager.InvalidCharsInName first, so only a valid name reaches the
						// existence check.
						if (!File.Exists(filePath + "\\" + fileName))
							retCode = GigaTouchGlobal.RetCodes.FileDoesNotExist;
					}
				}
				else
					retCode = GigaTouchGlobal.RetCodes.PathDoesNotExist;
			}
			catch (Exception ex)
			{ retCode = GigaTouchGlobal.WriteException(ex); }


			if (retCode == GigaTouchGlobal.RetCodes.Ok)
			{
				status = GigaTouchGlobal.XmlStatus.Opened;
				statusOpened = true;
			}
			else
			{
				// Each failure adds a problem line and a solution line derived from the return
				// code. A super user also gets the full path as the first line.
				if (Program.SuperUser)
					errorMessages.Add(filePath + "\\" + fileName);

				errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
				errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode));
			}
			return retCode;
		}
		/// <summary>
		/// Salva il file
		/// </summary>
		/// <param name="filePath">percorso del file da scrivere</param>
		/// <returns>codice di errore</returns>
		internal GigaTouchGlobal.RetCodes Save(string filePath, GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited = false)
		{
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			// Save needs a successful Load or the composition constructor. Otherwise it returns
			// Closed without touching the disk.
			if (statusLoaded)
			{
				// Example: loaded but not edited and not forced gives SaveUnnecessary, and nothing
				// is written.
				if (statusEdited | forceIfNotEdited)
					retCode = Serialize(filePath, saveMode);
				else
					retCode = GigaTouchGlobal.RetCodes.SaveUnnecessary;
			}
			else
				retCode = GigaTouchGlobal.RetCodes.Closed;

			// The edited mark is cleared only after a successful write, so a failed save can be
			// retried.
			if (retCode == GigaTouchGlobal.RetCodes.Ok)
				statusEdited = false;

			return retCode;
		}
		/// <summary>
		/// Scrive, serializzando in xml, il file corrente completo di percorso, 
		/// rappresentato da filePath + "\" + fileName
		/// </summary>
		/// <param name="filePath">percorso del file da scrivere</param>
		/// <returns>codice di errore</returns>
		private GigaTouchGlobal.RetCodes Serialize(string filePath)
		{
			// Without an explicit mode, an existing file is replaced.
			return Serialize(filePath, GigaTouchGlobal.SaveMode.Overwrite);
		}
		/// <summary>
		/// Scrive, serializzando in xml, il file corrente completo di percorso, 
		/// rappresentato da filePath + "\" + fileName
		/// </summary>
		/// <param name="filePath">percorso del file da scrivere</param>
		/// <param name="saveMode">metodo di salvataggio: sovrascrittura overwrite o standard</param>
		/// <returns>codice di errore</returns>
		private GigaTouchGlobal.RetCodes Serialize(string filePath, GigaTouchGlobal.SaveMode saveMode)
		{
			System.Xml.XmlWriter srcXml = null;
			System.Xml.XmlWriterSettings writeSettings = new System.Xml.XmlWriterSettings();
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.Saving;

            try
            {
                // Overwrite replaces the old file once the new one is written whole. If the mode
                // is not Overwrite, nothing is written.
                if (File.Exists(filePath + "\\" + fileName))
                {
                    if (saveMode == GigaTouchGlobal.SaveMode.Overwrite)
                        retCode = GigaTouchGlobal.RetCodes.Ok;
                    else
                        retCode = GigaTouchGlobal.RetCodes.FileExists;
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    writeSettings.Indent = true;
                    writeSettings.NewLineOnAttributes = false;
                    writeSettings.Encoding = Encoding.UTF8;
                    // CloseOutput lets srcXml.Close also release the file stream that
                    // XmlWriter.Create opened.
                    writeSettings.CloseOutput = true;

                    // Writes to fileName + ".tmp" in the same folder. RenameFile then moves it
                    // onto fileName with its final argument set to true.
                    srcXml = System.Xml.XmlWriter.Create(filePath + "\\" + fileName + ".tmp", writeSettings);

                    if (ser == null)
                        ser = new XmlSerializer(typeof(XmlKeySelectionList_Body));

                    ser.Serialize(srcXml, body);
                    // The writer must be closed before the rename so the temporary file is flushed
                    // and no longer held open.
                    srcXml.Close();
                    retCode = SystemUtil.RenameFile(filePath, fileName, fileName + ".tmp", true);
                }
            }
            catch (Exception ex)
            {
                // If the writer was created before the failure, it is closed so the temporary file
                // handle is released.
                if (srcXml != null)
                {
                    if (srcXml.WriteState != WriteState.Closed)
                        srcXml.Close();
                }

                retCode = GigaTouchGlobal.WriteException(ex);
            }
            finally { srcXml = null; }

            // On failure, status stays at Saving.
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
				status = GigaTouchGlobal.XmlStatus.Ready;

			return retCode;
		}
		/// <summary>
		/// Legge il file corrente completo di percorso, 
		/// rappresentato da filePath + "\" + fileName
		/// </summary>
		/// <param name="filePath">percorso del file da leggere</param>
		/// <returns>codice di errore</returns>
		internal GigaTouchGlobal.RetCodes Load(string filePath)
		{
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
			// Load needs a successful Open. Otherwise it returns Closed.
			if (statusOpened)
				retCode = Deserialize(filePath);
			else
				retCode = GigaTouchGlobal.RetCodes.Closed;

			// statusLoaded is what Save, SetReady and SetEdited check.
			if (retCode == GigaTouchGlobal.RetCodes.Ok)
				statusLoaded = true;

			return retCode;
		}
		/// <summary>
		/// Legge, deserializzando dell'xml, il file corrente completo di percorso, 
		/// rappresentato da filePath + "\" + fileName
		/// </summary>
		/// <param name="filePath">percorso del file da leggere</param>
		/// <returns>codice di errore</returns>
		private GigaTouchGlobal.RetCodes Deserialize(string filePath)
		{
			XmlReader srcXml;
			XmlReaderSettings readSettings = new XmlReaderSettings();
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			status = GigaTouchGlobal.XmlStatus.Loading;

			try
			{
				// CloseInput makes srcXml.Close also close the file stream opened by
				// XmlReader.Create.
				readSettings.CloseInput = true;

				srcXml = XmlReader.Create(filePath + "\\" + fileName, readSettings);

				if (ser == null)
					ser = new XmlSerializer(typeof(XmlKeySelectionList_Body));

				// The body is replaced before deserializing. If Deserialize throws, the instance
				// keeps this empty body, not the previous one.
				body = new XmlKeySelectionList_Body();
				body = (XmlKeySelectionList_Body)ser.Deserialize(srcXml);

				srcXml.Close();
			}
			catch (Exception ex)
			{
				retCode = GigaTouchGlobal.WriteException(ex);
			}
			finally { srcXml = null; }

			// On failure, status stays at Loading.
			if (retCode == GigaTouchGlobal.RetCodes.Ok)
				status = GigaTouchGlobal.XmlStatus.Loaded;

			return retCode;
		}

		internal GigaTouchGlobal.RetCodes Close()
		{
			int retCode = 0;

			status = GigaTouchGlobal.XmlStatus.Closing;

			// The serializer is dropped here. Serialize and Deserialize recreate it if the
			// instance is used again.
			ser = null;

			if (retCode == 0)
			{
				status = GigaTouchGlobal.XmlStatus.Closed;

				// After this, Load returns Closed until Open succeeds again, and Save returns
				// Closed until Load succeeds.
				statusOpened = false;
				statusLoaded = false;
				statusEdited = false;
			}
			return (GigaTouchGlobal.RetCodes)retCode;
		}
		internal GigaTouchGlobal.RetCodes SetReady()
		{
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

			// Only a loaded instance whose status is Loaded, CheckedLogic or Ready returns Ok and
			// moves to Ready. Every other status, or an unloaded instance, returns Fail and leaves
			// status unchanged. For example, after a successful IsValidSchema the status is
			// CheckedSchema, so this returns Fail.
			if (statusLoaded)
			{
				switch (status)
				{
					case GigaTouchGlobal.XmlStatus.Created: break;
					case GigaTouchGlobal.XmlStatus.CheckedName: break;
					case GigaTouchGlobal.XmlStatus.Unpacked: break;
					case GigaTouchGlobal.XmlStatus.CheckedVersion: break;
					case GigaTouchGlobal.XmlStatus.CheckedStructure: break;
					case GigaTouchGlobal.XmlStatus.Opened: break;
					case GigaTouchGlobal.XmlStatus.CheckedSyntax: break;
					case GigaTouchGlobal.XmlStatus.CheckedSchema: break;
					case GigaTouchGlobal.XmlStatus.Loaded:
					case GigaTouchGlobal.XmlStatus.CheckedLogic:
					case GigaTouchGlobal.XmlStatus.Ready:
						retCode = GigaTouchGlobal.RetCodes.Ok;
						status = GigaTouchGlobal.XmlStatus.Ready;
						break;
					case GigaTouchGlobal.XmlStatus.Closed: break;
					case GigaTouchGlobal.XmlStatus.Packed: break;
					case GigaTouchGlobal.XmlStatus.Creating: break;
					case GigaTouchGlobal.XmlStatus.CheckingName: break;
					case GigaTouchGlobal.XmlStatus.Unpacking: break;
					case GigaTouchGlobal.XmlStatus.CheckingVersion: break;
					case GigaTouchGlobal.XmlStatus.CheckingStructure: break;
					case GigaTouchGlobal.XmlStatus.Opening: break;
					case GigaTouchGlobal.XmlStatus.CheckingSyntax: break;
					case GigaTouchGlobal.XmlStatus.CheckingSchema: break;
					case GigaTouchGlobal.XmlStatus.Loading: break;
					case GigaTouchGlobal.XmlStatus.CheckingLogic: break;
					case GigaTouchGlobal.XmlStatus.Closing: break;
					case GigaTouchGlobal.XmlStatus.Saving: break;
					default: break;
				}
			}
			return retCode;
		}
		internal GigaTouchGlobal.RetCodes SetEdited(bool pStateToSet)
		{
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

			// Only a loaded instance can be marked. Setting true makes the next Save write without
			// forcing.
			if (statusLoaded)
			{
				statusEdited = pStateToSet;
				retCode = GigaTouchGlobal.RetCodes.Ok;
			}
			return retCode;
		}
		#endregion
	}
}
