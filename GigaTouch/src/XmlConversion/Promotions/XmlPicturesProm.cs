/*
 * Keeps the promotions picture list and moves it between memory and an XML file through a
 * lifecycle: construct, Open to check the path and name, the optional validity checks, Load to
 * deserialize, SetEdited after changes, Save to sort and write, and Close. The flags statusOpened,
 * statusLoaded and statusEdited gate these steps: Load needs Open, SetEdited and SetReady need
 * Load, and Save needs Load unless forced. Open, the syntax and schema checks, Deserialize and
 * Serialize each set an in-progress status and reach their finished status only on success. One
 * XmlSerializer, built at construction or again by Open after Close, serves both reading and
 * writing.
 */
#region   --- NAMESPACES ---
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

using GigaTouch;
using GigaTouch.GTGlobal;
using GigaTouch.Properties;
#endregion --- NAMESPACES ---

namespace GigaTouch.XmlConversion.Promotions
{
	public class XmlPicturesProm
	{
		// PROPERTIES
		public XmlPromotions_Pictures Pictures
		{
			get { return pictures; }
			set
			{
				// Stores a new object built from value by the XmlPromotions_Pictures constructor,
				// so the field does not hold the caller's reference; the getter, by contrast,
				// hands out the field itself.
				pictures = new XmlPromotions_Pictures(value);
			}
		}

		// PROPERTIES - COMMON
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

		// ATTRIBUTES
		private XmlPromotions_Pictures pictures;

		// ATTRIBUTES - COMMON
		private string fileName = "";
		private System.Xml.Serialization.XmlSerializer ser;
		private GigaTouchGlobal.XmlStatus status = GigaTouchGlobal.XmlStatus.Closed;
		/// <summary>
		/// Stays Default until Deserialize finds an encoding attribute in the file's declaration;
		/// Serialize writes UTF-8 whatever this holds.
		/// </summary>
		private System.Text.Encoding encoding = System.Text.Encoding.Default;
		/// <summary>
		/// Set by a successful Open and cleared by Close; while false, Load returns Closed.
		/// </summary>
		private bool statusOpened;
		/// <summary>
		/// Set by a successful Load; required by SetEdited, SetReady and an unforced Save.
		/// </summary>
		private bool statusLoaded;
		/// <summary>
		/// Changed through SetEdited and cleared by a successful Save; while false, an unforced
		/// Save returns SaveUnnecessary.
		/// </summary>
		private bool statusEdited;

		public XmlPicturesProm()
		{
			this.Init_XmlPicturesProm("PicturesProm.xml", null);
		}
		public XmlPicturesProm(string pFileName)
		{
			this.Init_XmlPicturesProm(pFileName, null);
		}
		public XmlPicturesProm(XmlPromotions_Pictures pPictures)
		{
			this.Init_XmlPicturesProm("PicturesProm.xml", pPictures);
		}
		/// <summary>
		/// A null pPictures gives a new empty list; a non-null one is stored as given. If building
		/// the serializer throws, the exception goes to WriteException, ser stays null until Open
		/// builds it, and status still ends at Created.
		/// </summary>
		private void Init_XmlPicturesProm(string pFileName, XmlPromotions_Pictures pPictures)
		{
			this.status = GigaTouchGlobal.XmlStatus.Creating;
			this.fileName = pFileName;
			if (pPictures != null)
			{
				this.pictures = pPictures;
			}
			else
			{
				this.pictures = new XmlPromotions_Pictures();
			}
			try
			{
				ser = new XmlSerializer(typeof(GigaTouch.XmlConversion.Promotions.XmlPromotions_Pictures));
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.WriteException(ex);
			}

			this.status = GigaTouchGlobal.XmlStatus.Created;
		}
		/// <summary>
		/// A null source falls back to the default file name and an empty list. A non-null source
		/// takes its file name and pictures.
		/// </summary>
		public XmlPicturesProm(XmlPicturesProm pCopy)
		{
			this.status = GigaTouchGlobal.XmlStatus.Creating;
			if (pCopy != null)
			{
				// The source's pictures object is shared, since the Pictures getter returns the
				// field and Init stores it directly; the opened, loaded and edited flags start
				// false rather than being carried over.
				Init_XmlPicturesProm(pCopy.fileName, pCopy.Pictures);
			}
			else
			{
				Init_XmlPicturesProm("PicturesProm.xml", null);
			}
		}

		// METHODS - COMMON
		public override string ToString()
		{
			return this.ToString(0);
		}
		/// <summary>
		/// The pictures are rendered one level deeper than tabLevel; with no pictures the result is
		/// an empty string.
		/// </summary>
		public string ToString(int tabLevel)
		{
			string ret = "";
			if (this.pictures != null)
			{
				ret += this.pictures.ToString(tabLevel + 1);
			}
			return ret;
		}
		public GigaTouchGlobal.RetCodes IsValidSyntax(string filePath, SyntaxChecker xmlChecker, out List<string> errorMessages)
		{

			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			GigaTouch.SyntaxChecker.SyntaxRetCodes retParsXml = GigaTouch.SyntaxChecker.SyntaxRetCodes.Ok;
			this.status = GigaTouchGlobal.XmlStatus.CheckingSyntax;
			errorMessages = new List<string>();

			// The checker gets the stored name passed through SystemUtil.GetFileName_noExt plus
			// the folder, and fills errorMessages itself.
			xmlChecker.XmlFile = SystemUtil.GetFileName_noExt(this.fileName);
			xmlChecker.XmlPath = filePath;
			retParsXml = xmlChecker.CheckXmlSyntax(out errorMessages);
			switch (retParsXml)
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

			// Only Ok moves status to CheckedSyntax; other results leave it at CheckingSyntax.
			if (ret == GigaTouchGlobal.RetCodes.Ok)
			{
				this.status = GigaTouchGlobal.XmlStatus.CheckedSyntax;
			}

			return ret;
		}
		public GigaTouchGlobal.RetCodes IsValidSchema(string filePath, SchemaChecker xsdChecker, out List<string> errorMessages)
		{
			GigaTouch.SchemaChecker.SchemaRetCodes retCheckSchema = GigaTouch.SchemaChecker.SchemaRetCodes.Ok;
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			this.status = GigaTouchGlobal.XmlStatus.CheckingSchema;
			errorMessages = new List<string>();

			xsdChecker.XmlFile = SystemUtil.GetFileName_noExt(this.fileName);
			xsdChecker.XmlPath = filePath;
			// Schemas are looked up in the XsdSchemas folder under the resource files path, keyed
			// by the same extension-less name given as XmlFile.
			retCheckSchema = xsdChecker.CheckXmlOnSchema(SystemUtil.GetFileName_noExt(this.fileName), PathManager.ResourceFilesPath + "\\XsdSchemas", out errorMessages);
			switch (retCheckSchema)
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
				this.status = GigaTouchGlobal.XmlStatus.CheckedSchema;
			}

			return ret;
		}
		public GigaTouchGlobal.RetCodes IsValidLogic(out List<string> errorMessages)
		{
			// Initialization
			this.status = GigaTouchGlobal.XmlStatus.CheckingLogic;
			errorMessages = new List<string>();

			int ret = 0;


			// Set status
			if (ret == 0)
			{
				this.status = GigaTouchGlobal.XmlStatus.Ready;
			}

			return (GigaTouchGlobal.RetCodes)ret;
		}
		/// <summary>
		/// Only checks that the location and name are usable and the file exists; nothing is read.
		/// The name is stored before any check, so later Load and Save use it even after a failed
		/// Open.
		/// </summary>
		public GigaTouchGlobal.RetCodes Open(string filePath, string pFileName, out List<string> errorMessages)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			string invalidChars = "";
			this.status = GigaTouchGlobal.XmlStatus.Opening;
			this.fileName = pFileName;
			errorMessages = new List<string>();

			try
			{
				if (this.ser == null)
				{
					this.ser = new XmlSerializer(typeof(GigaTouch.XmlConversion.Promotions.XmlPromotions_Pictures));
				}
				// The test is on the parent folder of filePath: for C:\data\promo it checks
				// C:\data. An empty filePath passes, and the file is then sought as a backslash
				// followed by the name.
				if (Directory.Exists(Path.GetDirectoryName(filePath)) || filePath == "")
				{
					invalidChars = GigaTouch.GTGlobal.StringManager.InvalidCharsInName(this.fileName);
					if (invalidChars != "")
					{
						errorMessages.Add("Apertura file con l'elenco dei messaggi: (" + filePath + "\\" + this.fileName + ") caratteri non accettabili individuati: " + invalidChars);
						ret = GigaTouchGlobal.RetCodes.FileNameInvalid;
					}
					else if (!File.Exists(filePath + "\\" + this.fileName))
					{
						ret = GigaTouchGlobal.RetCodes.FileDoesNotExist;
					}
				}
				else
				{
					ret = GigaTouchGlobal.RetCodes.PathDoesNotExist;
				}
			}
			catch (System.Exception ex)
			{
				// The code returned by WriteException becomes the result, so the failure branch
				// below still adds its messages.
				ret = GigaTouchGlobal.WriteException(ex);
			}

			if (ret == GigaTouchGlobal.RetCodes.Ok)
			{
				this.status = GigaTouchGlobal.XmlStatus.Opened;
				this.statusOpened = true;
			}
			else
			{
				// Super users also see the full path; every failure adds problem and solution
				// lines built from the return code.
				if (GigaTouch.Program.SuperUser)
				{
					errorMessages.Add(filePath + "\\" + this.fileName);
				}
				errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
				errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret));
			}

			return ret;
		}
		/// <summary>
		/// forceIfNotEdited skips both the loaded and the edited checks, so even a never-loaded
		/// object writes its current list. The pictures are sorted before writing, and Sort's own
		/// return code is not used.
		/// </summary>
		public GigaTouchGlobal.RetCodes Save(string filePath, GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited = false)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

			if (this.statusLoaded || forceIfNotEdited == true)
			{
				if (this.statusEdited || forceIfNotEdited == true)
				{
					// Sort grouped elements
					this.Sort();

					// Commit edits on the file
					ret = this.Serialize(filePath, saveMode);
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

			// Only a successful write clears the edited flag; SaveUnnecessary, Closed or a failed
			// write keep it.
			if (ret == GigaTouchGlobal.RetCodes.Ok)
			{
				this.statusEdited = false;
			}

			return ret;
		}
		private GigaTouchGlobal.RetCodes Serialize(string filePath)
		{
			return this.Serialize(filePath, GigaTouchGlobal.SaveMode.Overwrite);
		}
		private GigaTouchGlobal.RetCodes Serialize(string filePath, GigaTouchGlobal.SaveMode saveMode)
		{
			GigaTouch.Editors.XmlRawTextWriter w = null;
			XmlWriterSettings s = new XmlWriterSettings();
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			this.status = GigaTouchGlobal.XmlStatus.Saving;

			try
			{
				// Overwrite replaces the old file once the new one is written whole; any other mode
				// stops with FileExists and writes nothing.
				if (System.IO.File.Exists(filePath + "\\" + this.fileName))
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
					// The content goes first to the name plus .tmp in the same folder, e.g.
					// PicturesProm.xml.tmp, as UTF-8 indented with one tab per level.
					w = new GigaTouch.Editors.XmlRawTextWriter(filePath + "\\" + this.fileName + ".tmp", Encoding.UTF8);
					w.Formatting = Formatting.Indented;
					w.Indentation = 1;
					w.IndentChar = '\t';
					this.ser.Serialize(w, this.pictures);
					w.Close();
					ret = GigaTouch.SystemUtil.RenameFile(filePath, this.fileName, this.fileName + ".tmp", true);
				}
			}
			catch (Exception ex)
			{
				// Closing here releases the file handle. The old file is still in place.
				if (w != null)
				{
					if (w.WriteState != System.Xml.WriteState.Closed)
					{
						w.Close();
					}
				}
				ret = GigaTouchGlobal.WriteException(ex);
			}
			finally
			{
				w = null;
			}

			// On failure status stays at Saving.
			if (ret == GigaTouchGlobal.RetCodes.Ok)
			{
				this.status = GigaTouchGlobal.XmlStatus.Ready;
			}

			return ret;
		}
		/// <summary>
		/// Without a prior successful Open this returns Closed without touching the file.
		/// </summary>
		public GigaTouchGlobal.RetCodes Load(string filePath)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

			if (this.statusOpened)
			{
				ret = this.Deserialize(filePath);
			}
			else
			{
				ret = GigaTouchGlobal.RetCodes.Closed;
			}

			if (ret == GigaTouchGlobal.RetCodes.Ok)
			{
				this.statusLoaded = true;
			}

			return ret;
		}
		private GigaTouchGlobal.RetCodes Deserialize(string filePath)
		{
			System.Xml.XmlReader reader = null;
			XmlReaderSettings settings = new XmlReaderSettings();
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			this.status = GigaTouchGlobal.XmlStatus.Loading;

			try
			{
				settings.CloseInput = true;
				reader = XmlReader.Create(filePath + "\\" + this.fileName, settings);
				// The list is replaced before deserializing, so if Deserialize throws the object
				// holds an empty list; if creating the reader throws, the previous list stays.
				this.pictures = new XmlPromotions_Pictures();
				this.pictures = (XmlPromotions_Pictures)ser.Deserialize(reader);
				reader.Close();
				// The file is opened again only to read its first node; for a declaration such as
				// version="1.0" encoding="utf-8" that Value selects UTF8, any other named encoding
				// selects Default, and no encoding attribute leaves the field unchanged.
				System.Xml.XmlTextReader r = new System.Xml.XmlTextReader(filePath + "\\" + this.fileName);
				r.Read();

				if (r.Value.ToLower().Contains("encoding="))
				{
					if (r.Value.ToLower().Contains("utf-8"))
					{
						// UTF-8
						this.encoding = System.Text.Encoding.UTF8;
					}
					else
					{
						this.encoding = System.Text.Encoding.Default;
					}
				}
				r.Close();
			}
			catch (System.Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}
			finally
			{
				reader = null;
			}

			if (ret == GigaTouchGlobal.RetCodes.Ok)
			{
				this.status = GigaTouchGlobal.XmlStatus.Loaded;
			}

			return ret;
		}
		/// <summary>
		/// Drops the serializer and clears all three flags, so Load, SetEdited, SetReady and an
		/// unforced Save fail until Open and Load run again; the picture list itself stays in
		/// memory.
		/// </summary>
		public GigaTouchGlobal.RetCodes Close()
		{
			// Return value
			int ret = 0;

			// Set phase
			this.status = GigaTouchGlobal.XmlStatus.Closing;

			// Release objects
			this.ser = null;

			// Set status
			if (ret == 0)
			{
				this.status = GigaTouchGlobal.XmlStatus.Closed;
				this.statusOpened = false;
				this.statusLoaded = false;
				this.statusEdited = false;
			}

			return (GigaTouchGlobal.RetCodes)ret;
		}

		/// <summary>
		/// Succeeds only for a loaded object whose status is Loaded, CheckedLogic or Ready; every
		/// other status returns Fail and leaves status unchanged.
		/// </summary>
		public GigaTouchGlobal.RetCodes SetReady()
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;
			if (this.statusLoaded)
			{
				switch (this.status)
				{
					case GigaTouchGlobal.XmlStatus.Loaded:
					case GigaTouchGlobal.XmlStatus.CheckedLogic:
					case GigaTouchGlobal.XmlStatus.Ready:
						ret = GigaTouchGlobal.RetCodes.Ok;
						this.status = GigaTouchGlobal.XmlStatus.Ready;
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
					default:
						break;
				}
			}

			return ret;
		}

		/// <summary>
		/// Only a loaded object can change the flag; otherwise it returns Fail and the flag stays.
		/// Passing false makes a later unforced Save return SaveUnnecessary.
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
		/// <summary>
		/// A null list is skipped; an exception from the pictures' Sort is passed to WriteException
		/// for the return code.
		/// </summary>
		public GigaTouchGlobal.RetCodes Sort()
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

			try
			{
				if (this.pictures != null)
				{
					this.pictures.Sort();
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}

			return ret;
		}

		/// <summary>
		/// Both lists are filled in one pass, so index i of each refers to the same picture. An
		/// empty result comes back as null rather than an empty list, so callers must test for
		/// null; if an entry throws, those read before it are kept.
		/// </summary>
		public GigaTouchGlobal.RetCodes GetFiles( out List<string> pFullNames , out List<int>pIds)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			pFullNames = new List<string>();  
			pIds=new List<int>();  
			try
			{
				if (this.pictures != null)
				{
					for (int i = 0; i < pictures.Pictures.Count; i++)
					{
						 pFullNames.Add(pictures.Pictures[i].FullFileName);
						 pIds.Add(pictures.Pictures[i].Id);

					}
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}
			if (pFullNames.Count == 0)
			{
				pFullNames = null;
			}
			if (pIds.Count == 0)
			{
				pIds = null;
			}
			return ret;
		}
	}
}
