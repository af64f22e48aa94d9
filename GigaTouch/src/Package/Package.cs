using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Text;
using System.Data;
using GigaTouch.XmlConversion;
using GigaTouch.ReviewPanel;
using GigaTouch.Localization;
using static GigaTouch.GigaTouchGlobal;
using GigaTouch.GTGlobal;

namespace GigaTouch.Package
{
	/// <summary>
	/// Classe che gestisce pacchetti GigaTouch, la quale è in grado di aprire pacchetti
	/// da file system o repository, di modificare gli oggetti che lo compongono, e salvare
	/// le modifiche a pacchetto aperto.
	/// </summary>
	public partial class Package
	{
		private ReviewPackage packageReview = null; // Dati per creazione popup con informazioni deployment
		private MMI mmi = null;						// Oggetto per la gestione di un package MMI
		private Database database = null;			// Oggetto per la gestione di un package Database
		private LanguagesInfo languages = null;		// Oggetto per la gestione delle informazioni sulle lingue a partire dai EXE
		private PackageStatus status = PackageStatus.Unknown;
		private LanguageValues languageValues = null;	// Tabella delle lingue
		private DataTable languageTable = null;			// Tabella delle lingue
		private List<string> definedFontNames = null;	// Elenco dei font definiti in package.glob
		private bool statusEdited = false;
		private List<string> errorMessages;
		private List<string> filesToDeleteOnSave;
		private PackageStructure structure;

		#region Campi e Proprietà di tipo String

		// Nome del package (viene letto per primo, di norma, per cui può essere null)
		[XmlAttribute("Name")]
		public String Name
		{
			get { return name; }
			set { name = value; }
		}
		private String name = "";

		[XmlAttribute("RelativePath")]
		public String RelativePath
		{
			get { return relativePath; }
			set { relativePath = value; }
		}

		[XmlIgnore]
		public string FullRepositoryPath
		{
			// Trailing backslashes are trimmed at each join so an empty relative path adds no
			// double separator. Example: base "C:\Repo\", relative "", name "P1" gives
			// "C:\Repo\P1"; with relative "Line1" it gives "C:\Repo\Line1\P1".
			get { return (baseRepositoryPath.TrimEnd('\\') + "\\" + relativePath).TrimEnd('\\') + "\\" + name; }
		}

		[XmlIgnore]
		public string FullUnpackedPath
		{
			get { return (baseUnpackedPath.TrimEnd('\\') + "\\" + relativePath).TrimEnd('\\') + "\\" + name; }
		}

		[XmlIgnore]
		public string PackageRepositoryPath
		{
			get { return (baseRepositoryPath.TrimEnd('\\') + "\\" + relativePath).TrimEnd('\\'); }
		}

		[XmlIgnore]
		public string PackageUnpackedPath
		{
			get { return (baseUnpackedPath.TrimEnd('\\') + "\\" + relativePath).TrimEnd('\\'); }
		}

		[XmlIgnore]
		public string BaseRepositoryPath
		{
			get { return baseRepositoryPath.TrimEnd('\\'); }
		}

		[XmlIgnore]
		public string BaseUnpackedPath
		{
			get { return baseUnpackedPath.TrimEnd('\\'); }
		}

		/// <summary>
		/// Se è presente l'elemento MMI, il percorso da cui sono stati aggiornati
		/// l'eseguibile GigaTouch del quale è stato fatto build e l'eseguibile
		/// Messages.exe
		/// </summary>
		[XmlIgnore]
		internal string UpdatesFromGTPath
		{
			get
			{
				if (mmi == null)
					return "";

				return mmi.UpdatesFromGTPath;
			}
		}

		// Descrizione del package (può essere anche null)
		[XmlAttribute("Description")]
		public String Description
		{
			get { return description; }
			set { description = value; }
		}
		private string description = "";
		
		[XmlIgnore]
		internal DataTable LanguageTable
		{
			get
			{
				// The table is built once and cached. It is rebuilt only while the field is still
				// null, so later language changes do not refresh it.
				if ((languageTable == null) && (Languages != null))
					languageTable = XmlLanguagesToLanguageTable();

				return languageTable;
			}
		}

		// Pseudo-enumerazione con lo stato possibile pacchetto
		[XmlIgnore]
		public String StatusString
		{
			get { return status.ToString(); }
		}

		[XmlIgnore]
		public PackageStatus Status
		{
			get { return status; }
		}

		#endregion

		#region Campi e Proprietà di tipo Package

		[XmlIgnore]
		public MMI MMI
		{
			get { return mmi; }
			set { mmi = value; }
		}

		#endregion

		#region Campi e Proprietà di tipo intero

		[XmlIgnore]
		public int DefaultLanguageId
		{
			get
			{
				// -1 means there is no MMI part.
				if (mmi == null)
					return -1;
				else
					return mmi.DefaultLanguageId;
			}

			// The setter pushes the id to both the MMI and database parts, while the getter reads
			// only the MMI.
			set
			{
				if (mmi != null)
					mmi.DefaultLanguageId = value;
				if (database != null)
					database.DefaultLanguageId = value;
			}

		}

		[XmlIgnore]
		public int CurrentLanguageId
		{
			get
			{
				if (mmi == null)
					return -1;
				else
					return mmi.CurrentLanguageId;
			}

			set
			{
				if (mmi != null)
					mmi.CurrentLanguageId = value;
				if (database != null)
					database.CurrentLanguageId = value;
			}

		}

		#endregion

		#region Campi e proprietà di tipo XmlCommon_Languages
		[XmlIgnore]
		public XmlCommon_Languages Languages
		{
			get
			{
				// Languages read from the executables take precedence over those held by the MMI
				// part. Returns null when neither source has them.
				if ((languages != null)
					 && (languages.Languages != null))
					return languages.Languages;
				else
					if ((mmi != null)
						 && (mmi.Languages != null))
					return mmi.Languages;

				return null;
			}
		}
		#endregion

		#region Campi e proprietà di tipo booleano.

		// Indica se le lingue sono caricate dal MMI
		[XmlIgnore]
		public bool LanguagesAreIntoMMI
		{
			get
			{
				// Also true when no languages are loaded at all, since only the executable source
				// is checked.
				bool outValue = true;

				if ((languages != null) && (languages.Languages != null))
					outValue = false;

				return outValue;
			}
		}
	
		[XmlIgnore]
		public bool HasDefaultLanguage
		{
			get
			{
				if (Languages == null)
					return false;
				// Expects at least one entry in the list. Id 0 in the first position marks a
				// default language.
				return (Languages.Languages[0].Id == 0);
			}
		}

		#endregion

		#region Campi e proprietà di tipo LanguageValues
		[XmlIgnore]
		internal LanguageValues LanguageValues
		{
			get
			{
				// Same one-time cache as LanguageTable.
				if ((languageValues == null) && (Languages != null))
					languageValues = XmlLanguagesToLanguageValues();
				return languageValues;
			}
		}
		#endregion

		#region Campi e proprietà di tipo Database
		[XmlIgnore]
		public Database Database
		{
			get
			{
				return database;
			}

			set
			{
				database = value;
			}
		}
		#endregion

		#region Campi e proprietà di tipo ReviewPackage
		[XmlIgnore]
		public ReviewPackage ReviewPackage
		{
			get { return packageReview; }
			set { packageReview = value; }
		}
		#endregion

		[XmlIgnore]
		public List<string> ErrorMessages
		{
			get
			{
				return errorMessages;
			}
		}

		[XmlIgnore]
		public bool Edited
		{
			get { return statusEdited; }
			set { statusEdited = value; }
		}

		/// <summary>
		/// Indica se il contenuto dei file Messages.ts.xml e Messages.vm.xml è in formato
		/// Win1252. Se true, il pacchetto è stato prodotto da versioni precedenti di
		/// GigaTouch in cui i simboli € '°' e simili, se presenti nei messaggi, venivano
		/// rappresentati da singoli caratteri in Win1252 (che nel seguito viene convertito
		/// sempre in UTF-8) mentre se il flag vale false, il pacchetto è stato prodotto da 
		/// versioni successive in cui i simboli, se presenti nei messaggi, vengono
		/// rappresentati da multipli caratteri nel seguente formato "{0532}".
		/// </summary>
		[XmlIgnore]
		public bool Win1252MessagesFormat
		{
			get
			{
				bool win1252MessagesFormat = false;

				// Encoding.Default on .NET Framework is the system ANSI code page. One of the two
				// message files read with it is enough to report the old format. This requires a
				// loaded MMI part.
				if ((mmi.MessagesTSXml.Encoding == Encoding.Default)
					 || (mmi.MessagesVMXml.Encoding == Encoding.Default))
					win1252MessagesFormat = true;

				return win1252MessagesFormat;
			}
		}

		[XmlIgnore]
		public List<string> FilesToDeleteOnSave
		{
			get
			{
				// Never returns null. A null set through the setter is replaced by a new empty
				// list on the next read.
				if (filesToDeleteOnSave == null)
					filesToDeleteOnSave = new List<string>();
				return filesToDeleteOnSave;
			}
			set
			{
				filesToDeleteOnSave = value;
			}
		}

		/// <summary>
		/// Indica se il pacchetto supera la dimensione della memoria FLASH del MMI di riferimento
		/// </summary>
		[XmlIgnore]
		public bool FlashOverload
		{
			get
			{
				// Without review data there is nothing to compare, so no overload is reported.
				// When review data exists, mmi must be set.
				if (packageReview == null)
					return false;

				return packageReview.IsFlashOverloaded(mmi.FlashSize);
			}
		}

		/// <summary>
		/// Indica se il pacchetto supera la dimensione della memoria SD del MMI di riferimento
		/// </summary>
		[XmlIgnore]
		public bool SDOverload
		{
			get
			{
				if (packageReview == null)
					return false;

				return packageReview.IsSDOverloaded(mmi.SDCardSize);
			}
		}

		/// <summary>
		/// Indica se il pacchetto supera la dimensione della memoria HDD del MMI di riferimento
		/// </summary>
		[XmlIgnore]
		public bool HddOverload
		{
			get
			{
				if (packageReview == null)
					return false;

				return packageReview.IsHddOverloaded(mmi.HddSize);
			}
		}

		/// <summary>
		/// Indica se il pacchetto supera la dimensione della memoria USB del MMI di riferimento
		/// </summary>
		[XmlIgnore]
		public bool UsbOverload
		{
			get
			{
				if (packageReview == null)
					return false;

				return packageReview.IsUsbOverloaded(mmi.UsbSize);
			}
		}

		[XmlIgnore]
		public bool Oversize
		{
			// True if any of the four memories is exceeded.
			get { return FlashOverload || SDOverload || HddOverload || UsbOverload; }
		}

		// Percorso della memoria SD
		[XmlIgnore]
		public String SDCardPath
		{
			get
			{
				// These fallback device paths are used when no MMI part is loaded.
				if (mmi == null)
					return "/mnt/mmcblk0p1";
				else
					return mmi.SDCardPath;
			}
		}

		// Percorso della memoria FLASH
		[XmlIgnore]
		public String FlashPath
		{
			get
			{
				if (mmi == null)
					return "/app/app";
				else
					return mmi.FlashPath;
			}
		}

		// Percorso della memoria USB
		[XmlIgnore]
		public String UsbPath
		{
			get
			{
				if (mmi == null)
					return "/mnt/sda1";
				else
					return mmi.UsbPath;
			}
		}

		// Percorso della memoria HDD
		[XmlIgnore]
		public String HddPath
		{
			get
			{
				if (mmi == null)
					return "/mnt/hdd1";
				else
					return mmi.HddPath;
			}
		}

		// Dimensione della memoria SD
		[XmlIgnore]
		public long SDCardSize
		{
			get
			{
				// The size is 0 when there is no MMI part.
				if (mmi == null)
					return 0;
				else
					return mmi.SDCardSize;
			}
		}

		// Dimensione della memoria FLASH
		[XmlIgnore]
		public long FlashSize
		{
			get
			{
				if (mmi == null)
					return 0;
				else
					return mmi.FlashSize;
			}
		}

		// Dimensione della memoria USB
		[XmlIgnore]
		public long UsbSize
		{
			get
			{
				if (mmi == null)
					return 0;
				else
					return mmi.UsbSize;
			}
		}

		// Dimensione della memoria HDD
		[XmlIgnore]
		public long HddSize
		{
			get
			{
				if (mmi == null)
					return 0;
				else
					return mmi.HddSize;
			}
		}


		[XmlIgnore]
		public PackageStructure Structure
		{
			get { return structure; }
		}

		[XmlIgnore]
		public DatabaseElementStatus DatabaseStatus
		{
			get
			{
				// A package without a database part counts as Available.
				if (database == null)
					return DatabaseElementStatus.Available;
				else
					return database.GetDatabaseStatus();
			}
		}
		
		[XmlIgnore]
		public List<string> DefinedFontNames
		{
			get { return definedFontNames; }
		}

		string baseRepositoryPath = "";
		string baseUnpackedPath = "";
		string relativePath = "";

		public Package(string pFullPath, string pBaseRepositoryPath, string pBaseUnpackedPath)
		{
			InitPackage(pFullPath, pBaseRepositoryPath, pBaseUnpackedPath);
		}

		/// <summary>
		/// Reuses the bases already stored, so a later SetPaths keeps the original repository and
		/// unpacked roots.
		/// </summary>
		private void InitPackage(string pFullPath)
		{
			InitPackage(pFullPath, baseRepositoryPath, baseUnpackedPath);
		}

		private void InitPackage(string pFullPath, string pBaseRepositoryPath, string pBaseUnpackedPath)
		{
			// The full path may lie under either base. The unpacked base is tested first, and any
			// other path is taken as relative to the repository base. The result is then split by
			// SystemUtil into name and relativePath.
			if (pFullPath.StartsWith(pBaseUnpackedPath))
				relativePath = SystemUtil.GetRelativePath(pFullPath, pBaseUnpackedPath).TrimEnd('\\');
			else
				relativePath = SystemUtil.GetRelativePath(pFullPath, pBaseRepositoryPath).TrimEnd('\\');
			name = SystemUtil.GetFolderName(relativePath);
			relativePath = SystemUtil.GetFolderPath(relativePath);
			// The bases are stored only after the split, so the path properties see the new bases
			// once this method returns.
			baseRepositoryPath = pBaseRepositoryPath;
			baseUnpackedPath = pBaseUnpackedPath;
		}

		// Restituisce rappresentazione umanamente comprensibile del contenuto del pacchetto
		public override String ToString()
		{
			String outValue = "";

			if (mmi != null)
				outValue = "mmi: " + mmi.ToString();
			// The newline only separates the two parts when the MMI part was written.
			if (outValue != "")
				outValue += Environment.NewLine;
			if (database != null)
				outValue += "database: " + database.ToString();

			return outValue;

		}

		public RetCodes SetPaths(String pFullPath)
		{
			RetCodes retCode = RetCodes.Ok;
			Int32 idx = -1;
			String s = "";

			InitPackage(pFullPath);

			// Si processano quali MMI e il DataBase
			if (mmi != null)
				retCode = mmi.SetPaths(pFullPath);
			if (database != null)
				retCode = database.SetPaths(pFullPath);

			// The structure path is only rebuilt when the last part processed returned Ok.
			if ((retCode == RetCodes.Ok) && (structure != null))
			{
				// Rebases the structure file onto the current package name. The first folder under
				// the temp path is dropped and replaced by name. Example: temp "C:\Tmp", file
				// "C:\Tmp\Old\sub\s.bin" becomes "C:\Tmp\P1\sub\s.bin". If the relative path has
				// no backslash, it is kept whole.
				s = SystemUtil.GetRelativePath(structure.FilePath, TemporaryFilesManager.TempPath.TrimEnd('\\'));
				idx = s.IndexOf('\\');
				if (idx >= 0)
					s = s.Substring(idx);
				structure.FilePath = TemporaryFilesManager.TempPath.TrimEnd() + "\\" + name + "\\" + s.TrimStart('\\');
			}
			return retCode;
		}

		public RetCodes Open(SubPackages pSubPackages, Boolean pSkipCheck, Boolean pLoadAdditionalInfo, Boolean pUseBinStructure, out List<String> pErrorMessages)
		{
			// These locals only receive out values that this overload's caller does not get back.
			Boolean s = false, o = false, f = false, sd = false, h = false, u = false;

			return Open(pSubPackages, pSkipCheck, pLoadAdditionalInfo, pUseBinStructure, out pErrorMessages, out s, out o, out f, out sd, out h, out u);
		}

		public RetCodes Open(SubPackages pSubPackages, Boolean pSkipCheck, Boolean pLoadAdditionalInfo, Boolean pUseBinStructure, out List<String> pErrorMessages, out Boolean pSolvedPlaylistIssues, out Boolean pGlobalsEdited)
		{
			Boolean f = false, sd = false, h = false, u = false;

			return Open(pSubPackages, pSkipCheck, pLoadAdditionalInfo, pUseBinStructure, out pErrorMessages, out pSolvedPlaylistIssues, out pGlobalsEdited, out f, out sd, out h, out u);
		}

		public RetCodes Open(SubPackages pSubPackages, Boolean pSkipCheck, out List<String> pErrorMessages, out Boolean pFlashOverload, out Boolean pSDOverload, out Boolean pHddOverload, out Boolean pUsbOverload)
		{
			// Parametri di default - su carica le informazioni aggiuntive se presenti
			Boolean pSolvedPlaylistIssues = false;
			Boolean pGlobalsEdited = false;
			// Overloads without these flags always load the additional info and use the binary
			// structure.
			return Open(pSubPackages, pSkipCheck, true, true, out pErrorMessages, out pSolvedPlaylistIssues, out pGlobalsEdited, out pFlashOverload, out pSDOverload, out pHddOverload, out pUsbOverload);
		}

		public RetCodes Open(SubPackages pSubPackages, Boolean pSkipCheck, out List<String> pErrorMessages,  out Boolean pSolvedPlaylistIssues, out Boolean pGlobalsEdited, out Boolean pFlashOverload, out Boolean pSDOverload, out Boolean pHddOverload, out Boolean pUsbOverload)
		{
			return Open(pSubPackages, pSkipCheck, true, true, out pErrorMessages, out pSolvedPlaylistIssues, out pGlobalsEdited, out pFlashOverload, out pSDOverload, out pHddOverload, out pUsbOverload);
		}

		public RetCodes Open(SubPackages pSubPackages, Boolean pSkipCheck, Boolean pLoadAdditionalInfo, Boolean pUseBinStructure, out List<String> pErrorMessages, out Boolean pFlashOverload, out Boolean pSDOverload, out Boolean pHddOverload, out Boolean pUsbOverload)
		{
			Boolean pSolvedPlaylistIssues = false, pGlobalsEdited = false;
			return Open(pSubPackages, pSkipCheck, pLoadAdditionalInfo, pUseBinStructure, out pErrorMessages, out pSolvedPlaylistIssues, out pGlobalsEdited, out pFlashOverload, out pSDOverload, out pHddOverload, out pUsbOverload);
		}
	}
}
