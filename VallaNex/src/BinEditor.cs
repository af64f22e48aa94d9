using System;
using System.IO;

namespace VallaNex
{
	/// <summary>
	/// Interfaccia pubblica dei file .bin: elenco dei moduli, estrazione, accodamento e creazione
	/// dei moduli ad albero, svolti dalle classi interne BinEdit, TreeEdit e AnalisiFile. I metodi
	/// statici lavorano sui file indicati; un'istanza tiene l'elenco dei moduli letto da SetFile.
	/// </summary>
	public class BinEditor
	{
		/// <summary>
		/// Tipo del primo modulo di un file di libreria.
		/// </summary>
		public const AnalisiFile.TipoProg LibraryModuleType = AnalisiFile.TipoProg.Libreria;

		/// <summary>
		/// Versioni di compatibilita` dei moduli ad albero: dalla 320 c'e` il blocco descrittivo
		/// con tipo, sottotipo e descrizione, dalla 500 anche il blocco ausiliario.
		/// </summary>
		const uint VERS_COMPATIBILE_BIOS = 500;
		const uint VERS_COMPATIBILE = 400;

		uint m_NumModuli = 0;
		AnalisiFile.ProgDescr[] m_Moduli = null;

		public static Error LoadModuleDir(string BinFileName, bool VerifyCrc, out uint ModulesNum, out AnalisiFile.ProgDescr[] Modules)
		{
			bool TuttoCaricabile;
			Error Errore;

			BinEdit.LoadModuleDir(BinFileName, VerifyCrc, out ModulesNum, out Modules, out TuttoCaricabile, out Errore);
			return Errore;
		}

		/// <summary>
		/// Copia il modulo Index di BinFile, crc compreso, in DestFile; senza Overwrite il modulo
		/// si accoda a DestFile.
		/// </summary>
		public static Error ExtractModule(string DestFile, string BinFile, uint Index, bool Overwrite)
		{
			Error Errore;

			BinEdit.ExtractAppendModule(BinFile, DestFile, Index, !Overwrite, out Errore);
			return Errore;
		}

		/// <summary>
		/// Decomprime il modulo ad albero Index di BinFile nella cartella DestFolder, al posto
		/// della destinazione registrata nell'archivio.
		/// </summary>
		public static Error ExtractTree(string DestFolder, string BinFile, uint Index)
		{
			uint NumModuli;
			AnalisiFile.ProgDescr[] Moduli;
			bool TuttoCaricabile;
			Error Errore;

			if (!BinEdit.LoadModuleDir(BinFile, false, out NumModuli, out Moduli, out TuttoCaricabile, out Errore))
				return Errore;
			if (Index >= NumModuli)
				return Error.ProgramNotExist;

			TreeEdit.DecomprimiModulo(BinFile, Moduli[Index], DestFolder, false, out Errore);
			return Errore;
		}

		/// <summary>
		/// Crea il file .bin vuoto FileName, a cui poi si accodano i moduli con AppendFile; senza
		/// Overwrite un file gia` presente non viene toccato.
		/// </summary>
		public static Error CreateClearFile(string FileName, bool Overwrite)
		{
			if (!Overwrite && FileWin.Esiste(FileName))
				return Error.FileAlreadyExist;
			if (!BinEdit.AzzeraFile(FileName))
				return Error.FileCreate;
			return Error.None;
		}

		/// <summary>
		/// Accoda a DestBinFile tutti i moduli di ModuleFile ricalcolandone il crc; Excluded e
		/// Included forzano l'esclusione del modulo, e Included prevale.
		/// </summary>
		public static Error AppendFile(string DestBinFile, string ModuleFile, bool Excluded, bool Included)
		{
			Error Errore;

			BinEdit.AppendFile(DestBinFile, ModuleFile, Excluded, Included, out Errore);
			return Errore;
		}

		/// <summary>
		/// Crea ModuleFile, un modulo ad albero con il contenuto di SourceFolder (o dei percorsi
		/// elencati in ListFile quando UseListFile), da installare in LinuxDestination. SubType va
		/// nell'intestazione dell'albero, Description nel blocco descrittivo e MachineBlockCode
		/// e` il codice del modulo scritto dopo il crc. Excluded segna il modulo come non
		/// selezionato: i chiamanti passano la selezione negata. BiosVersion scrive i blocchi fino
		/// alla versione 500.
		/// </summary>
		public static Error CreateTreeFile(string ModuleFile, string SourceFolder, string LinuxDestination, bool UseListFile, string ListFile, byte SubType, string Description, int MachineBlockCode, bool Excluded, bool BiosVersion)
		{
			string Archivio = Path.GetTempFileName();
			string ParErrore = "";
			Error Errore;

			// prima l'archivio dell'albero, poi il modulo che lo contiene come unico blocco dati
			if (TreeEdit.ComprimiAlbero(SourceFolder, Archivio, UseListFile, ListFile, AnalisiFile.SAlbero.TipoAlbero.Torlano, SubType, new string[] { LinuxDestination }, 1, true, false, out Errore, ref ParErrore))
			{
				BinEdit.AddCrc(Archivio, ModuleFile, AnalisiFile.TipoProg.Albero, AnalisiFile.TipoMicro.F9xFxxx, (ushort)MachineBlockCode,
				               Conversioni.StringaToByteArray(Description, AnalisiFile.SParametriInvio.DescrLunghezza),
				               false, 0, true, false, 0, false, 0, false, null,
				               BiosVersion ? VERS_COMPATIBILE_BIOS : VERS_COMPATIBILE, Excluded, false, false, out Errore);
			}

			try {
				File.Delete(Archivio);
			} catch {
			}
			return Errore;
		}

		/// <summary>
		/// Legge l'elenco dei moduli di FileName, crc compreso; in caso di errore l'elenco resta
		/// vuoto.
		/// </summary>
		public Error SetFile(string FileName)
		{
			Error Errore = LoadModuleDir(FileName, true, out m_NumModuli, out m_Moduli);
			if (Errore != Error.None)
				m_NumModuli = 0;
			return Errore;
		}

		public uint GetModuleNum()
		{
			return m_NumModuli;
		}

		public Error GetModuleParameters(uint Index, out bool Selected, out string Description, out ModuleType Type, out byte SubType, out uint MachineCode, out uint SlavePrimaryAddress, out uint SlaveSecondaryAddress, out uint Length, out string Destination, out byte[] Extra)
		{
			if (Index >= m_NumModuli)
			{
				Selected = false;
				Description = "";
				Type = ModuleType.Unknown;
				SubType = 0;
				MachineCode = 0;
				SlavePrimaryAddress = 0;
				SlaveSecondaryAddress = 0;
				Length = 0;
				Destination = "";
				Extra = null;
				return Error.ModuleMissing;
			}

			AnalisiFile.ProgDescr Modulo = m_Moduli[Index];
			Selected = !Modulo.Escluso;
			Description = TorlanoTavole.ByteArrayToString(Modulo.Descrizione, 0, Modulo.Descrizione.Length);
			// ModuleType segue l'ordine di TipoProg: Libreria e` Reserved, Albero e` Mmi
			Type = Modulo.TipoProgramma <= AnalisiFile.TipoProg.Albero ? (ModuleType)Modulo.TipoProgramma : ModuleType.Unknown;
			SubType = (byte)Modulo.SottoTipoModulo;
			MachineCode = Modulo.Codice;
			SlavePrimaryAddress = Modulo.IndirizziSlave[(int)AnalisiFile.IndirSlave.Primario];
			SlaveSecondaryAddress = Modulo.IndirizziSlave[(int)AnalisiFile.IndirSlave.Secondario];
			Length = Modulo.LunghezzaDati;
			Destination = Modulo.Destinazione == null ? "" : Modulo.Destinazione;
			Extra = Modulo.DatiAusiliari;
			return Error.None;
		}
	}
}
