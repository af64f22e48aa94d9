/*
 * Keeps a list of product pictures and moves it between memory and an XML file through a set
 * lifecycle. A constructor builds an empty or given XmlProducts_Pictures and an XmlSerializer.
 * Open checks the folder and file name and sets the opened flag, and Load deserializes only after
 * that. Save writes only after a load and an edit, unless it is forced. Syntax, schema and logic
 * checks go to checker objects and move the shared status field along, and Close drops the
 * serializer and clears every flag, so the next use must begin again with Open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using GigaTouch.Editors;
using GigaTouch.Properties;
using GigaTouch.GTGlobal;

namespace GigaTouch.XmlConversion.Products
{
	public class XmlPicturesProd
	{
		#region Variables

		/// <summary>
		/// Bare file name; every file access joins it to a folder path with a backslash.
		/// </summary>
		private string fileName = "";
		/// <summary>
		/// Stays on the in-progress value (Saving, Loading, CheckingSyntax…) when an operation
		/// fails, because the finished value is set only on success.
		/// </summary>
		GigaTouchGlobal.XmlStatus status = GigaTouchGlobal.XmlStatus.Closed;
		private XmlProducts_Pictures pictures;
		private XmlSerializer ser;
		/// <summary>
		/// Stays Default until Load finds an encoding in the file's declaration.
		/// </summary>
		Encoding encoding = Encoding.Default;
		/// <summary>
		/// These three flags gate the lifecycle: Load needs opened; Save, SetReady and SetEdited
		/// need loaded; Save also needs edited unless forced.
		/// </summary>
		private bool statusOpened = false;
		private bool statusLoaded = false;
		private bool statusEdited = false;

		#endregion

		#region Properties

		public XmlProducts_Pictures Pictures
		{
			get { return pictures; }
			// Stores a new object built from value, not the value reference itself.
			set { pictures = new XmlProducts_Pictures(value); }
		}

		/// <summary>
		/// The upper bound is inclusive: pMin 10 and pSpan 5 pass bounds 10 and 14 to GetItems.
		/// </summary>
		public XmlProducts_Pictures InfoPictures(int pMin, int pSpan)
		{
			return new XmlProducts_Pictures(pictures.GetItems(pMin, (pMin + pSpan - 1)));
		}

		public XmlProducts_Pictures SelectionPictures(int pMin, int pSpan)
		{
			return new XmlProducts_Pictures(pictures.GetItems(pMin, (pMin + pSpan - 1)));
		}

		public GigaTouchGlobal.XmlStatus Status
		{
			get { return status; }
		}

		public Encoding Encoding
		{
			get { return encoding; }
		}

		public bool IsEdited
		{
			get { return statusEdited; }
		}

		#endregion

		#region Methods

		#region BldContructor

		public XmlPicturesProd()
		{
			Init_XmlPicturesProd("PicturesProd.xml", null);
		}

		public XmlPicturesProd(string pFileName)
		{
			Init_XmlPicturesProd(pFileName, null);
		}

		public XmlPicturesProd(XmlProducts_Pictures pPictures)
		{
			Init_XmlPicturesProd("PicturesProd.xml", pPictures);
		}

		/// <summary>
		/// Status goes Creating then Created; if building the serializer throws, the exception is
		/// logged and status still ends at Created with ser left null, which Open rebuilds.
		/// </summary>
		private void Init_XmlPicturesProd(string pFileName, XmlProducts_Pictures pPictures)
		{
			status = GigaTouchGlobal.XmlStatus.Creating;

			fileName = pFileName;
			if (pPictures != null)
			{
				pictures = pPictures;
			}
			else
			{
				pictures = new XmlProducts_Pictures();
			}

			try
			{
				ser = new XmlSerializer(typeof(XmlProducts_Pictures));
			}
			catch (Exception __e)
			{
				GigaTouchGlobal.WriteException(__e);
			}

			status = GigaTouchGlobal.XmlStatus.Created;
		}

		public XmlPicturesProd(XmlPicturesProd pCopy)
		{
			status = GigaTouchGlobal.XmlStatus.Creating;

			if (pCopy != null)
			{
				// The getter returns the field itself, so this copy and pCopy refer to one
				// pictures object and edits through either are seen by both.
				pictures = pCopy.Pictures;
				fileName = pCopy.fileName;
				ser = new XmlSerializer(typeof(XmlProducts_Pictures));
				status = GigaTouchGlobal.XmlStatus.Created;
			}
			else
			{
				Init_XmlPicturesProd("PicturesProd.xml", null);
			}
		}

		#endregion

		public override string ToString()
		{
			return ToString(0);
		}

		/// <summary>
		/// Returns an empty string when there is no picture list; the list is rendered one tab
		/// level deeper than tabLevel.
		/// </summary>
		public string ToString(int tabLevel)
		{
			string ret = "";

			if (pictures != null)
			{
				ret += pictures.ToString(tabLevel + 1);
			}

			return ret;
		}

		#region Check&Syntax&Logic

		public GigaTouchGlobal.RetCodes IsValidSyntax(string filePath, SyntaxChecker xmlChecker, out List<string> errorMessages)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			SyntaxChecker.SyntaxRetCodes retCheckXmlSyntax = SyntaxChecker.SyntaxRetCodes.Ok;

			status = GigaTouchGlobal.XmlStatus.CheckingSyntax;
			errorMessages = new List<string>();

			// The checker gets the file name without its extension plus the caller's folder.
			xmlChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
			xmlChecker.XmlPath = filePath;
			retCheckXmlSyntax = xmlChecker.CheckXmlSyntax(out errorMessages);
			switch (retCheckXmlSyntax)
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
			// Any non-Ok result leaves status at CheckingSyntax.
			if (ret == GigaTouchGlobal.RetCodes.Ok)
			{
				status = GigaTouchGlobal.XmlStatus.CheckedSyntax;
			}

			return ret;
		}

		public GigaTouchGlobal.RetCodes IsValidSchema(string filePath, SchemaChecker xsdChecker, out List<string> errorMessages)
		{
			SchemaChecker.SchemaRetCodes retCheckXsdSchema = SchemaChecker.SchemaRetCodes.Ok;
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

			status = GigaTouchGlobal.XmlStatus.CheckingSchema;
			errorMessages = new List<string>();

			xsdChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
			xsdChecker.XmlPath = filePath;
			// Schemas are looked up in the XsdSchemas folder under the resource path, by the data
			// file's name without extension.
			retCheckXsdSchema = xsdChecker.CheckXmlOnSchema(SystemUtil.GetFileName_noExt(fileName), PathManager.ResourceFilesPath + "\\XsdSchemas", out errorMessages);

			switch (retCheckXsdSchema)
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
			{
				status = GigaTouchGlobal.XmlStatus.CheckedSchema;
			}

			return ret;
		}

		/// <summary>
		/// retCheck is never changed, so status always ends at Ready and the returned code is the
		/// RetCodes value 0.
		/// </summary>
		public GigaTouchGlobal.RetCodes IsValidLogic(out List<string> errorMessages)
		{
			int retCheck = 0;

			status = GigaTouchGlobal.XmlStatus.CheckingLogic;
			errorMessages = new List<string>();

			if (retCheck == 0)
			{
				status = GigaTouchGlobal.XmlStatus.Ready;
			}
			return (GigaTouchGlobal.RetCodes)retCheck;
		}

		#endregion

		#region Open&Close

		/// <summary>
		/// Checks run in order (invalid name characters, then file existence) and stop at the first
		/// failure; statusOpened is set only when all pass.
		/// </summary>
		public GigaTouchGlobal.RetCodes Open(string filePath, string pFileName, out List<string> errorMessages)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			string tempString = "";

			errorMessages = new List<string>();

			status = GigaTouchGlobal.XmlStatus.Opening;
			fileName = pFileName;

			try
			{
				if (ser == null) { ser = new XmlSerializer(typeof(XmlProducts_Pictures)); }
				// Path.GetDirectoryName tests the parent of filePath, not filePath itself; an
				// empty filePath skips the folder test.
				if ((Directory.Exists(Path.GetDirectoryName(filePath))) || filePath == "")
				{
					tempString = StringManager.InvalidCharsInName(fileName);
					if (tempString != "")
					{
						errorMessages.Add("Apertura " + "file con l'elenco dei messaggi: (" + filePath + "\\" + fileName + ") " +
							"caratteri non accettabili individuati: " + tempString);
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
			catch (Exception __e)
			{
				ret = GigaTouchGlobal.WriteException(__e);
			}

			if (ret == GigaTouchGlobal.RetCodes.Ok)
			{
				status = GigaTouchGlobal.XmlStatus.Opened;
				statusOpened = true;
			}
			else
			{
				// On failure super users also get the full path; every user gets the problem text
				// and suggested solution for the code.
				if (Program.SuperUser)
					errorMessages.Add(filePath + "\\" + fileName);

				errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
				errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret));
			}

			return ret;
		}

		public GigaTouchGlobal.RetCodes Save(string filePath, GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited = false)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

			// forceIfNotEdited bypasses both the loaded and the edited checks; statusEdited is
			// cleared only when the write succeeds.
			if (statusLoaded | forceIfNotEdited)
			{
				if (statusEdited | forceIfNotEdited)
				{
					Sort();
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

		private GigaTouchGlobal.RetCodes Serialize(string filePath, GigaTouchGlobal.SaveMode saveMode)
		{
			XmlRawTextWriter w = null;
			XmlWriterSettings settings = new XmlWriterSettings();

			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

			status = GigaTouchGlobal.XmlStatus.Saving;

			try
			{
				// In Overwrite mode the existing file is replaced once the new one is written
				// whole. Any other mode returns FileExists and leaves the file in place.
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
					// Writes UTF-8, tab-indented, to fileName.tmp next to the target, so a failed
					// write leaves the real file as it was.
					w = new XmlRawTextWriter(filePath + "\\" + fileName + ".tmp", Encoding.UTF8);
					w.Formatting = Formatting.Indented;
					w.Indentation = 1;
					w.IndentChar = '\t';

					ser.Serialize(w, pictures);
					w.Close();
					// The rename's code becomes the result, so a failed rename keeps status at
					// Saving.
					ret = SystemUtil.RenameFile(filePath, fileName, fileName + ".tmp", true);
				}
			}
			catch (Exception __e)
			{
				// Closes the writer so the file handle is released. The old file is still in
				// place.
				if (w != null)
				{
					if (w.WriteState != WriteState.Closed)
					{
						w.Close();
					}
				}
				ret = GigaTouchGlobal.WriteException(__e);
			}
			finally
			{
				w = null;
			}

			if (ret == GigaTouchGlobal.RetCodes.Ok)
			{
				status = GigaTouchGlobal.XmlStatus.Ready;
			}

			return ret;
		}

		public GigaTouchGlobal.RetCodes Load(string filePath)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

			// Without a successful Open this returns Closed and the picture list is not touched.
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
			XmlReader rd = null;
			XmlReaderSettings settings = new XmlReaderSettings();

			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

			status = GigaTouchGlobal.XmlStatus.Loading;

			try
			{
				settings.CloseInput = true;
				rd = XmlReader.Create(filePath + "\\" + fileName, settings);

				// If deserialization throws, pictures is left as this empty object, not the
				// earlier content.
				pictures = new XmlProducts_Pictures();
				pictures = (XmlProducts_Pictures)ser.Deserialize(rd);
				rd.Close();

				// A second reader reopens the file to read its first node, the XML declaration
				// when present, to learn the encoding.
				XmlTextReader tr = new XmlTextReader(filePath + "\\" + fileName);
				tr.Read();
				// A declaration without encoding= keeps the previous encoding; one naming utf-8
				// selects UTF8, any other name selects Default.
				if (tr.Value.ToLower().Contains("encoding="))
				{
					if (tr.Value.ToLower().Contains("utf-8"))
					{
						encoding = Encoding.UTF8;
					}
					else
					{
						encoding = Encoding.Default;
					}
				}
				tr.Close();
			}
			catch (Exception __e)
			{
				ret = GigaTouchGlobal.WriteException(__e);
			}
			finally
			{
				rd = null;
			}

			if (ret == GigaTouchGlobal.RetCodes.Ok)
			{
				status = GigaTouchGlobal.XmlStatus.Loaded;
			}

			return ret;
		}

		public GigaTouchGlobal.RetCodes Close()
		{
			int retCheck = 0;

			status = GigaTouchGlobal.XmlStatus.Closing;

			// The serializer is released here and built again by Open when the instance is
			// reopened.
			ser = null;

			if (retCheck == 0)
			{
				status = GigaTouchGlobal.XmlStatus.Closed;

				statusOpened = false;
				statusLoaded = false;
				statusEdited = false;
			}
			return (GigaTouchGlobal.RetCodes)retCheck;
		}

		public GigaTouchGlobal.RetCodes SetReady()
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

			// Only Loaded, CheckedLogic or Ready can become Ready; from any other status this
			// returns Fail and changes nothing.
			if (statusLoaded)
			{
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

		public GigaTouchGlobal.RetCodes SetEdited(bool pStateToSet)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

			// Before a load this returns Fail and the edited flag is not changed.
			if (statusLoaded)
			{
				statusEdited = pStateToSet;
				ret = GigaTouchGlobal.RetCodes.Ok;
			}

			return ret;
		}
		#endregion

		#region Edit&Action

		/// <summary>
		/// Ordering is left to the picture collection; Save calls this before every write so the
		/// file is written in that order.
		/// </summary>
		public GigaTouchGlobal.RetCodes Sort()
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

			try
			{
				if (pictures != null)
				{
					pictures.Sort();
				}
			}
			catch (Exception __e)
			{
				ret = GigaTouchGlobal.WriteException(__e);
			}

			return ret;
		}

		/// <summary>
		/// Both lists are filled from the same picture at each index, so pFullNames[i] belongs to
		/// pIds[i].
		/// </summary>
		public GigaTouchGlobal.RetCodes GetFiles(out List<string> pFullNames, out List<int> pIds)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

			pFullNames = new List<string>();
			pIds = new List<int>();

			try
			{
				if (pictures != null)
				{
					for (int i = 0; i < pictures.Pictures.Count; i++)
					{
						pFullNames.Add(pictures.Pictures[i].FullFileName);
						pIds.Add(pictures.Pictures[i].Id);
					}
				}
			}
			catch (Exception __e)
			{
				ret = GigaTouchGlobal.WriteException(__e);
			}

			// An empty list is replaced with null, so callers must check for null rather than
			// Count 0; after an exception the entries already added are kept.
			if (pFullNames.Count == 0) { pFullNames = null; }
			if (pIds.Count == 0) { pIds = null; }

			return ret;
		}
		#endregion

		#endregion
	}
}
