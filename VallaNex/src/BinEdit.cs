/*
 * Reads, edits and builds multi-module binary files whose modules are made of 8-byte directives
 * and data blocks, closed by a 4-byte CRC and identifier word. Most entry points first scan the
 * file with AnalisiFile.ScansioneContenutoFile into a descriptor table that gives each module's
 * start, end, type and code. They then reopen the file through FileWin, seek to the chosen module
 * and walk or copy its blocks. Copying goes through CopiaBlocco, which moves data in 8 KB chunks
 * and can feed a Crc, so a rewritten module gets a checksum that matches its new bytes. AddCrc
 * builds a module from a raw program file, while CopiaModulo and MixProg rewrite existing modules
 * and recompute the trailing checksum. Every method reports success as a bool and the cause of
 * failure through an out Error, with scanner errors translated by MappaErroreScanToErrore.
 */
using System;
using System.IO;

namespace VallaNex
{
	static class BinEdit
	{
		/// <summary>
		/// Size in bytes of each chunk moved by CopiaBlocco and of the read buffer in AddCrc; a
		/// 20000-byte block is copied as 8192, 8192 and 3616 bytes.
		/// </summary>
		const uint LUNG_BLOCCO = 8192;
		/// <summary>
		/// Capacity of every descriptor table passed to the scanner; LoadModuleDir treats a scan
		/// that fills it exactly as possibly truncated.
		/// </summary>
		const uint MAX_CODICI_FILE = 1000;
		
		/// <summary>
		/// Scans with CRC checking chosen by the caller and accepts the file only if it is
		/// loadable, not fragmented, linked and within the table size; Modules and ModulesNum keep
		/// what the scan produced even when false is returned.
		/// </summary>
		static internal bool LoadModuleDir(string BinFileName, bool VerificaCrc, out uint ModulesNum, out AnalisiFile.ProgDescr[] Modules, out bool TuttoCaricabile, out Error Errore)
		{
			AnalisiFile AF = new AnalisiFile();
			Modules = new AnalisiFile.ProgDescr[MAX_CODICI_FILE];
			AF.VerificaCrc = VerificaCrc;
			bool Frammentato;
			bool NonLinkato;
			AnalisiFile.ScanErr ErroreScan;

			if (!AF.ScansioneContenutoFile(BinFileName, ref Modules, MAX_CODICI_FILE, out ModulesNum, out TuttoCaricabile, out Frammentato, out NonLinkato, out ErroreScan))
			{
				Errore = MappaErroreScanToErrore(ErroreScan);
				return false;
			}
			if (!TuttoCaricabile || Frammentato || NonLinkato)
			{
				Errore = Error.BadFile;
				return false;
			}

			// With 1000 modules found the table is full, so more modules may exist beyond it and
			// the listing cannot be taken as complete.
			if (ModulesNum == MAX_CODICI_FILE)
			{
				Errore = Error.TooManyModules;
				return false;
			}
				
			Errore = Error.None;
			return true;
		}
		
		/// <summary>
		/// After checking the index and the program type, walks the module's blocks from its start
		/// looking for an auxiliary directive; Info is filled only if one is met before the closing
		/// directive or the module end, yet true is returned either way.
		/// </summary>
		static internal bool GetUserInfo(string FileBin, uint NumModulo, AnalisiFile.TipoProg TipoProgramma, ref byte[] Info, out Error Errore)
		{
			AnalisiFile AF = new AnalisiFile();
			AnalisiFile.ProgDescr[] Programmi = new AnalisiFile.ProgDescr[MAX_CODICI_FILE];
			uint ProgTot;
			bool Frammentato;
			bool NonLinkato;
			bool NonCaricabile;
			AnalisiFile.ScanErr ErroreScan;
			FileWin FWFile = new FileWin();
			
			AF.VerificaCrc = false;
			if (!AF.ScansioneContenutoFile(FileBin, ref Programmi, MAX_CODICI_FILE, out ProgTot, out Frammentato, out NonLinkato, out NonCaricabile, out ErroreScan))
			{
				Errore = MappaErroreScanToErrore(ErroreScan);
				return false;
			}
			if (NumModulo >= ProgTot)
			{
				Errore = Error.ProgramNotExist;
				return false;
			}
			
			if (Programmi[NumModulo].TipoProgramma != TipoProgramma)
			{
				Errore = Error.ProgramNotValid;
				return false;
			}
			
			if (!FWFile.ApriInLettura(FileBin))
			{
				Errore = Error.FileNotExist;
				return false;
			}
			
			AnalisiFile.ProgDescr Mod = Programmi[NumModulo];
			bool Fine;
			uint PosizioneCorrente = Mod.Inizio;
			// A module that begins with an old-style remote directive has those 8 bytes skipped;
			// that directive has no payload, since MixProg writes it with only its parameter.
			if (Mod.EsisteVecchioRemoto) { PosizioneCorrente += 8; }
			FWFile.PosizionaDaInizio(PosizioneCorrente);
			Fine = false;
			Errore = Error.None;
			bool Riuscito = true;
			// Each step reads an 8-byte block start, so the loop runs only while a whole one still
			// fits before Mod.Fine.
			while (!Fine && Riuscito && PosizioneCorrente + 8 <= Mod.Fine)
			{
				AnalisiFile.SBloccoDirettiva Direttiva = new AnalisiFile.SBloccoDirettiva();
				AnalisiFile.SBloccoIntestazione Intestazione = new AnalisiFile.SBloccoIntestazione();
				if (!AnalisiFile.LeggiDirettivaIntestazione(FWFile, ref Direttiva, ref Intestazione))
				{
					Errore = Error.FileRead;
					Riuscito = false;
					continue;
				}
				PosizioneCorrente += 8;
				
				// A block whose first word is not all ones is a data block, and its header's
				// NumDati payload bytes are skipped both in the counter and in the file.
				if (Direttiva.Firma != uint.MaxValue)
				{
					PosizioneCorrente += Intestazione.NumDati;
					FWFile.PosizionaDaCorrente(Intestazione.NumDati);
					continue;
				}
				
				switch(Direttiva.Comando) {
				// A remote directive has no payload, so there is nothing to skip.
				case AnalisiFile.BLODIR_COMANDO_REMOTO:
					break;
				case AnalisiFile.BLODIR_COMANDO_AUSILIARIO:
					// The auxiliary payload follows its directive directly; SAusiliario.Length
					// bytes are read into Info and the search ends.
					Riuscito = FWFile.Leggi(ref Info, AnalisiFile.SAusiliario.Length);
					PosizioneCorrente += (uint) (Direttiva.Parametro - 8);
					Fine = true;
					break;
				case AnalisiFile.BLODIR_COMANDO_CHIUSURA:
					Fine = true;
					break;
				default:
					// For command directives Parametro is the length of the whole block including
					// its 8-byte directive, as AddCrc builds them, so a Parametro of 40 advances
					// the counter by 32.
					PosizioneCorrente += (uint) (Direttiva.Parametro - 8);
					break;
				}
			}
			FWFile.Chiudi();
			return Riuscito;
		}
		
		/// <summary>
		/// Overload for callers that don't need the load address; it is received in a local and
		/// discarded.
		/// </summary>
		static internal bool ExtractUserData(string FileOrg, string FileDest, uint NumModulo, AnalisiFile.TipoProg TipoProgramma, ref string Descrizione, out Error Errore)
		{
			uint IndirizzoInizio = 0;
			return ExtractUserData(FileOrg, FileDest, NumModulo, TipoProgramma, ref IndirizzoInizio, ref Descrizione, out Errore);
		}
		
		/// <summary>
		/// Writes to FileDest only the payload of the module's first data block, without its
		/// header, and returns that block's load address and the module's description; the walk
		/// also stops at a closing directive or at the module end.
		/// </summary>
		static internal bool ExtractUserData(string FileOrg, string FileDest, uint NumModulo, AnalisiFile.TipoProg TipoProgramma, ref uint IndirizzoInizio, ref string Descrizione, out Error Errore)
		{
			AnalisiFile AF = new AnalisiFile();
			AnalisiFile.ProgDescr[] Programmi = new AnalisiFile.ProgDescr[MAX_CODICI_FILE];
			uint ProgTot;
			bool Frammentato;
			bool NonLinkato;
			bool NonCaricabile;
			AnalisiFile.ScanErr ErroreScan;
			FileWin FWFileOrg = new FileWin();
			FileWin FWFileDest = new FileWin();
			
			AF.VerificaCrc = false;
			if (!AF.ScansioneContenutoFile(FileOrg, ref Programmi, MAX_CODICI_FILE, out ProgTot, out Frammentato, out NonLinkato, out NonCaricabile, out ErroreScan))
			{
				Errore = MappaErroreScanToErrore(ErroreScan);
				return false;
			}
			if (NumModulo >= ProgTot)
			{
				Errore = Error.ProgramNotExist;
				return false;
			}
			
			if (Programmi[NumModulo].TipoProgramma != TipoProgramma)
			{
				Errore = Error.ProgramNotValid;
				return false;
			}
			
			if (!FWFileOrg.ApriInLettura(FileOrg))
			{
				Errore = Error.FileNotExist;
				return false;
			}
			if (!FWFileDest.ApriInSovrascrittura(FileDest))
			{
				Errore = Error.FileCreate;
				FWFileOrg.Chiudi();
				return false;
			}
			
			AnalisiFile.ProgDescr Mod = Programmi[NumModulo];
			bool Finito;
			uint PosizioneCorrente = Mod.Inizio;
			if (Mod.EsisteVecchioRemoto) { PosizioneCorrente += 8; }
			FWFileOrg.PosizionaDaInizio(PosizioneCorrente);
			// The description comes from the scanned descriptor, taking its first 255 bytes, not
			// from the blocks walked below.
			Descrizione = TorlanoTavole.ByteArrayToString(Mod.Descrizione, 0, 255);
			Finito = false;
			Errore = Error.None;
			bool Riuscito = true;
			while (!Finito && Riuscito && PosizioneCorrente + 8 <= Mod.Fine)
			{
				AnalisiFile.SBloccoDirettiva Direttiva = new AnalisiFile.SBloccoDirettiva();
				AnalisiFile.SBloccoIntestazione Intestazione = new AnalisiFile.SBloccoIntestazione();
				if (!AnalisiFile.LeggiDirettivaIntestazione(FWFileOrg, ref Direttiva, ref Intestazione))
				{
					Errore = Error.FileRead;
					Riuscito = false;
					continue;
				}
				PosizioneCorrente += 8;
				
				if (Direttiva.Firma != uint.MaxValue)
				{
					if (!CopiaBlocco(FWFileOrg, FWFileDest, Intestazione.NumDati, null, out Errore))
					{
						Riuscito = false;
						continue;
					}
					// IndirizzoInizio changes only when a data block is found; otherwise it keeps
					// the caller's value, which is 0 in the short overload.
					IndirizzoInizio = Intestazione.IndirizzoInizio;
					PosizioneCorrente += Intestazione.NumDati;
					Finito = true;
					continue;
				}
				
				switch(Direttiva.Comando) {
				case AnalisiFile.BLODIR_COMANDO_REMOTO:
					break;
				case AnalisiFile.BLODIR_COMANDO_CHIUSURA:
					Finito = true;
					break;
				default:
					PosizioneCorrente += (uint) (Direttiva.Parametro - 8);
					break;
				}
			}
			FWFileDest.Chiudi();
			FWFileOrg.Chiudi();
			return Riuscito;
		}

		/// <summary>
		/// Copies one module byte for byte into FileDest, opened for overwriting.
		/// </summary>
		static internal bool ExtractModule(string FileOrg, string FileDest, uint NumModulo, out Error Errore)
		{
			return ExtractAppendModule(FileOrg, FileDest, NumModulo, false, out Errore);
		}

		/// <summary>
		/// Same byte-for-byte copy, added at the end of FileDest.
		/// </summary>
		static internal bool AppendModule(string FileOrg, string FileDest, uint NumModulo, out Error Errore)
		{
			return ExtractAppendModule(FileOrg, FileDest, NumModulo, true, out Errore);
		}
		
		/// <summary>
		/// Scans FileOrg without CRC checking, then hands the descriptor table to the overload
		/// below.
		/// </summary>
		static internal bool ExtractAppendModule(string FileOrg, string FileDest, uint NumModulo, bool Append, out Error Errore)
		{
			AnalisiFile AF = new AnalisiFile();
			AnalisiFile.ProgDescr[] Programmi = new AnalisiFile.ProgDescr[MAX_CODICI_FILE];
			AF.VerificaCrc = false;
			uint ProgTot;
			bool Frammentato;
			bool NonLinkato;
			bool NonCaricabile;
			AnalisiFile.ScanErr ErroreScan;
			if (!AF.ScansioneContenutoFile(FileOrg, ref Programmi, MAX_CODICI_FILE, out ProgTot, out Frammentato, out NonLinkato, out NonCaricabile, out ErroreScan))
			{
				Errore = MappaErroreScanToErrore(ErroreScan);
				return false;
			}
			return ExtractAppendModule(FileOrg, FileDest, Programmi, ProgTot, NumModulo, Append, out Errore);
		}
		
		/// <summary>
		/// Raw copy of GetLunghezzaModulo bytes from the module's Inizio, with no CRC recomputation
		/// because nothing changes; taking a scanned table lets ChangeModuleDescription copy many
		/// modules after one scan.
		/// </summary>
		static internal bool ExtractAppendModule(string FileOrg, string FileDest, AnalisiFile.ProgDescr[] Programmi, uint NumProgrammi, uint NumModulo, bool Append, out Error Errore)
		{
			FileWin FWFileOrg = new FileWin();
			FileWin FWFileDest = new FileWin();

			if (NumModulo >= NumProgrammi)
			{
				Errore = Error.ProgramNotExist;
				return false;
			}
			if (!FWFileOrg.ApriInLettura(FileOrg))
			{
				Errore = Error.FileNotExist;
				return false;
			}
			if (Append ? !FWFileDest.ApriPerAppendere(FileDest) : !FWFileDest.ApriInSovrascrittura(FileDest))
			{
				Errore = Error.FileCreate;
				FWFileOrg.Chiudi();
				return false;
			}
			
			FWFileOrg.PosizionaDaInizio(Programmi[NumModulo].Inizio);
			bool Riuscito = CopiaBlocco(FWFileOrg, FWFileDest, AnalisiFile.GetLunghezzaModulo(Programmi[NumModulo]), null, out Errore);
			FWFileDest.Chiudi();
			FWFileOrg.Chiudi();
			return Riuscito;
		}
		
		/// <summary>
		/// Like ExtractAppendModule in append mode, but routes the module through CopiaModulo, so
		/// its parameters block gets NuovaDescrizione and its checksum is recomputed.
		/// </summary>
		static bool SostituisciDescrizione(string FileOrg, string FileDest, AnalisiFile.ProgDescr[] Programmi, uint NumProgrammi, uint NumModulo, string NuovaDescrizione, out Error Errore)
		{
			FileWin FWFileOrg = new FileWin();
			FileWin FWFileDest = new FileWin();

			if (NumModulo >= NumProgrammi)
			{
				Errore = Error.ProgramNotExist;
				return false;
			}
			if (!FWFileOrg.ApriInLettura(FileOrg))
			{
				Errore = Error.FileNotExist;
				return false;
			}
			if (!FWFileDest.ApriPerAppendere(FileDest))
			{
				Errore = Error.FileCreate;
				FWFileOrg.Chiudi();
				return false;
			}
			
			FWFileOrg.PosizionaDaInizio(Programmi[NumModulo].Inizio);
			bool Riuscito = CopiaModulo(FWFileOrg, FWFileDest, AnalisiFile.GetLunghezzaModulo(Programmi[NumModulo]), NuovaDescrizione, out Errore);
			FWFileDest.Chiudi();
			FWFileOrg.Chiudi();
			return Riuscito;
		}
		
		/// <summary>
		/// Copies NumByte bytes of a module from the source's current position, block by block,
		/// feeding every written byte into a fresh CRC; the parameters payload is rewritten with
		/// NuovaDescrizione and the closing word receives the new checksum.
		/// </summary>
		static bool CopiaModulo(FileWin FileWinOrg, FileWin FileWinDest, uint NumByte, string NuovaDescrizione, out Error Errore)
		{
			bool Fine;
			bool Riuscito;
			Crc CrcFile = new Crc();
			uint NumByteCorrente = 0;
			
			CrcFile.Init();
			Fine = false;
			Errore = Error.None;
			Riuscito = true;
			// Each pass consumes an 8-byte block start, so the walk stops when fewer than 8 bytes
			// of the module remain.
			while (!Fine && Riuscito && NumByteCorrente + 8 <= NumByte)
			{
				AnalisiFile.SBloccoDirettiva Direttiva = new AnalisiFile.SBloccoDirettiva();
				AnalisiFile.SBloccoIntestazione Intestazione = new AnalisiFile.SBloccoIntestazione();
				if (!AnalisiFile.LeggiDirettivaIntestazione(FileWinOrg, ref Direttiva, ref Intestazione))
				{
					Errore = Error.FileRead;
					Riuscito = false;
					continue;
				}				
				if (!AnalisiFile.ScriviDirettivaIntestazione(FileWinDest, Direttiva))
				{
					Errore = Error.FileRead;
					Riuscito = false;
					continue;				
				}
				// Directive bytes enter the CRC in the order they are written, so the checksum
				// covers the module from its first byte.
				CrcFile.Calcola((byte[]) Direttiva, 8);
				NumByteCorrente += 8;
				
				if (Direttiva.Firma != uint.MaxValue)
				{
					if (!CopiaBlocco(FileWinOrg, FileWinDest, Intestazione.NumDati, CrcFile, out Errore))
					{
						Fine = true;
						Riuscito = false;
					}
					NumByteCorrente += Intestazione.NumDati;
					continue;
				}
				
				byte[] LaBuffa;
				ushort Comando = Direttiva.Comando;
				switch(Comando) {
				// A remote directive has no payload and has already been copied and checksummed
				// above.
				case AnalisiFile.BLODIR_COMANDO_REMOTO:
					break;
				case AnalisiFile.BLODIR_COMANDO_CHIUSURA:
					// After the closing directive come the 4 bytes of the CRC and identifier word;
					// only its CRC field is replaced, the rest is kept, and these bytes are not
					// fed to the CRC.
					LaBuffa = new byte[4];
					if (!FileWinOrg.Leggi(ref LaBuffa, (uint) LaBuffa.Length))
					{
						Errore = Error.FileRead;
						Fine = true;
						Riuscito = false;
					} else {
						AnalisiFile.SCrcId Id = new AnalisiFile.SCrcId(LaBuffa);
						Id.Crc = CrcFile.Leggi();
						Riuscito = FileWinDest.Scrivi((byte[]) Id, 4);
					}
					Fine = true;
					break;
				case AnalisiFile.BLODIR_COMANDO_PARAMETRI:
					// The parameters payload is read whole, its description replaced, then written
					// and checksummed in its modified form, so the CRC matches the new content.
					LaBuffa = new byte[AnalisiFile.SParametriInvio.Length];
					if (!FileWinOrg.Leggi(ref LaBuffa, (uint) LaBuffa.Length))
					{
						Errore = Error.FileRead;
						Fine = true;
						Riuscito = false;
						continue;
					}
					AnalisiFile.SParametriInvio Parametri = (AnalisiFile.SParametriInvio) LaBuffa;
					Parametri.SetDescrizione(NuovaDescrizione);
					if (!FileWinDest.Scrivi((byte[]) Parametri, AnalisiFile.SParametriInvio.Length))
					{
						Errore = Error.Write;
						Fine = true;
						Riuscito = false;
						continue;
					}
					CrcFile.Calcola((byte[]) Parametri, AnalisiFile.SParametriInvio.Length);
					NumByteCorrente += AnalisiFile.SParametriInvio.Length;
					break;
				default:
					// Any other command block is copied as its Parametro − 8 payload bytes and
					// added to the checksum.
					if (!CopiaBlocco(FileWinOrg, FileWinDest, (uint) (Direttiva.Parametro - 8), CrcFile, out Errore))
					{
						Fine = true;
						Riuscito = false;
					}
					NumByteCorrente += (uint) (Direttiva.Parametro - 8);
					break;
				}
			}
			CrcFile.Quit();
			return Riuscito;
		}

		/// <summary>
		/// Rebuilds FileOrg into FileDest with one module's description replaced: modules before
		/// NumModulo are appended verbatim, the target goes through SostituisciDescrizione and the
		/// rest follow verbatim. Each step reopens both files, and the first failure stops the
		/// sequence, leaving the modules already written in FileDest.
		/// </summary>
		static internal bool ChangeModuleDescription(string FileOrg, string FileDest, uint NumModulo, string NewDescription, out Error Errore)
		{
			AnalisiFile AF = new AnalisiFile();
			AnalisiFile.ProgDescr[] Programmi = new AnalisiFile.ProgDescr[MAX_CODICI_FILE];
			AF.VerificaCrc = false;
			uint ProgTot;
			bool Frammentato;
			bool NonLinkato;
			bool NonCaricabile;
			AnalisiFile.ScanErr ErroreScan;

			if (!AF.ScansioneContenutoFile(FileOrg, ref Programmi, MAX_CODICI_FILE, out ProgTot, out Frammentato, out NonLinkato, out NonCaricabile, out ErroreScan))
			{
				Errore = MappaErroreScanToErrore(ErroreScan);
				return false;
			}
			if (NumModulo >= ProgTot)
			{
				Errore = Error.ProgramNotExist;
				return false;
			}

			// FileDest is emptied first because every later write appends to it.
			if (!AzzeraFile(FileDest)) {
				Errore = Error.FileCreate;
				return false;
			}
			
			Errore = Error.None;
			bool Riuscito = true;
			uint Programma = 0;
			while (Programma < NumModulo && Riuscito != false) {
				Riuscito = ExtractAppendModule(FileOrg, FileDest, Programmi, ProgTot, Programma++, true, out Errore);
			}
			
			//usa descrizione.
			if (Riuscito != false) {
				// On success the first loop ran exactly NumModulo times, so Programma equals
				// NumModulo here; the post-increment moves on to the next module.
				Riuscito = SostituisciDescrizione(FileOrg, FileDest, Programmi, ProgTot, Programma++, NewDescription, out Errore);
			}
			
			while (Programma < ProgTot && Riuscito != false) {
				Riuscito = ExtractAppendModule(FileOrg, FileDest, Programmi, ProgTot, Programma++, true, out Errore);
			}
			
			return Riuscito;
		}
		
		/// <summary>
		/// Creates the file or truncates it to zero length; any exception gives false.
		/// </summary>
		static internal bool AzzeraFile(string FileName)
		{
			try {
				using (Stream File = new FileStream(FileName, FileMode.Create)) {}
				return true;
			}
			catch {
				return false;
			}
		}
		
		/// <summary>
		/// Copies NumByte bytes from the source's current position in chunks of at most
		/// LUNG_BLOCCO, adding each chunk to CrcFile when one is given; a NumByte of 0 copies
		/// nothing and returns true.
		/// </summary>
		static bool CopiaBlocco(FileWin FileWinOrg, FileWin FileWinDest, uint NumByte, Crc CrcFile, out Error Errore)
		{
			Errore = Error.None;
			bool Riuscito = true;
			while (NumByte > 0 && Riuscito != false)
			{
				byte[] Buffer = new byte[LUNG_BLOCCO];
				uint NumByteBlocco = System.Math.Min(NumByte, LUNG_BLOCCO);
				if (!FileWinOrg.Leggi(ref Buffer, NumByteBlocco))
				{
					Errore = Error.FileRead;
					Riuscito = false;
				}
				else if (! FileWinDest.Scrivi(Buffer, NumByteBlocco))
				{
					Errore = Error.FileWrite;
					Riuscito = false;
				}

				if (CrcFile != null)
				{
					CrcFile.Calcola(Buffer, NumByteBlocco);
				}
				NumByte -= NumByteBlocco;
			}
			return Riuscito;
		}




		/// <summary>
		/// Builds a module from the raw program file FileOrg: an optional start header, the program
		/// bytes, then the blocks allowed by VersCompatibile, and finally the CRC of all those
		/// bytes and CodiceMacchina as big-endian 16-bit words. Append adds the module after
		/// FileDest's existing content instead of replacing it.
		/// </summary>
		static internal bool AddCrc(string FileOrg, string FileDest, AnalisiFile.TipoProg TipoProgramma, AnalisiFile.TipoMicro TipoScheda, ushort CodiceMacchina, byte[] Descrizione, bool BloccoPuro, uint PartenzaBloccoPuro, bool AncheBloccoDescrittivo, bool AncheIndirizzoPrimario, uint IndirizzoPrimario, bool AncheIndirizzoSecondario, uint IndirizzoSecondario, bool AncheAusiliario, byte[] DatiAusiliari, uint VersCompatibile, bool Escluso, bool AncheModem, bool Append, out Error Errore)
		{
			// Value placed in the parameters block when AncheModem is set.
			const char PARAMETRI_MODEM = (char) 1;
			
			// End directive: an all-ones signature with command 65535.
			AnalisiFile.SBloccoDirettiva DirFine = AnalisiFile.SBloccoDirettiva.Init(uint.MaxValue, 65535);
			
			byte[] Buffer = new byte[LUNG_BLOCCO];
			bool Fine;
			bool Riuscito;
			
			//Impostazione della direttiva avvio caricamento dati utente
			bool AvvioPresente;
			// A start header is written for a pure block at PartenzaBloccoPuro, and always for the
			// Setup, Statistiche, EvaDts and Albero types, which load at address 0.
			if (BloccoPuro) {
				AvvioPresente = true;
			} else if (TipoProgramma == AnalisiFile.TipoProg.Setup || TipoProgramma == AnalisiFile.TipoProg.Statistiche || TipoProgramma == AnalisiFile.TipoProg.EvaDts || TipoProgramma == AnalisiFile.TipoProg.Albero) {
				AvvioPresente = true;
				PartenzaBloccoPuro = 0;
			} else {
				AvvioPresente = false;
			}
			
			
			//Impostazione della direttiva dati ausiliari
			AnalisiFile.SBloccoAusiliario BlockAus;
			
			// The auxiliary block's directive carries the full block length as Parametro and is
			// followed by DatiAusiliari; it is built here but written only when VersCompatibile is
			// at least 500.
			if (AncheAusiliario) {
				BlockAus = new AnalisiFile.SBloccoAusiliario(new AnalisiFile.SBloccoDirettiva(uint.MaxValue, AnalisiFile.BLODIR_COMANDO_AUSILIARIO, AnalisiFile.SBloccoAusiliario.Length), new AnalisiFile.SAusiliario(DatiAusiliari));
			} else {
				BlockAus = new AnalisiFile.SBloccoAusiliario();
			}
			
			try {
				using (FileStream FileOrigine = new FileStream(FileOrg, FileMode.Open, FileAccess.Read))
				{
					try {
						using (FileStream FileDestinazione = new FileStream(FileDest, Append ? FileMode.Append : FileMode.Create, FileAccess.Write))
						{
							Errore = Error.None;
							Riuscito = true;
							Crc AFile = new Crc();
							
							//Inserimento direttiva avvio caricamento dati utente
							AFile.Init();
							if (AvvioPresente) {
								// NumDati is the whole source file length cast to uint, so the
								// data block spans the entire program copied after it.
								uint Lunghezza = (uint) FileOrigine.Length;
								AnalisiFile.SBloccoIntestazione ABlock = new AnalisiFile.SBloccoIntestazione();
								ABlock.NumDati = Lunghezza; //uint32 numero di byte del campo dati
								ABlock.IndirizzoInizio = PartenzaBloccoPuro;//indirizzo di caricamento del blocco dati
								try {
									byte[] CampoDati = (byte[]) ABlock;
									FileDestinazione.Write(CampoDati, 0, CampoDati.Length);

									AFile.Calcola(CampoDati, (uint) CampoDati.Length);
								} catch {
									Errore = Error.FileWrite;
									Riuscito = false;
								}
							}
							
							//Inserimento dati del programma
							if (Riuscito != false) {
								Fine = false;
								while (!Fine)
								{
									try {
										// Copying ends when Read returns 0; each chunk is
										// checksummed after it has been written.
										uint NByteLetti = (uint) FileOrigine.Read(Buffer, 0, (int) LUNG_BLOCCO);
										if (NByteLetti == 0)
										{
											Fine = true;
										} else {
											try {
												FileDestinazione.Write(Buffer, 0, (int) NByteLetti);
												AFile.Calcola(Buffer, NByteLetti);
											} catch {
												Errore = Error.FileWrite;
												Fine = true;
												Riuscito = false;
												continue;
											}
										}
									} catch {
										Errore = Error.FileRead;
										Fine = true;
										Riuscito = false;
									}
								}
							}
							
							//Inserimento dati ausiliari nel file e calcolo crc
							if (VersCompatibile >= 500) {
								if (AncheAusiliario) {
									
									try  {
										byte[] CampoDati = (byte[]) BlockAus;
										FileDestinazione.Write(CampoDati, 0, CampoDati.Length);
										AFile.Calcola(CampoDati, (uint) CampoDati.Length);
									} catch {
										Errore = Error.FileWrite;
										Riuscito = false;
									}
								}
							}
							
							//Inserimento della direttiva dati descrittivi
							if (VersCompatibile >= 320) {
								if (AncheBloccoDescrittivo) {
									// The parameters payload holds the board type, the program
									// type, the modem flag, the excluded flag as 1 or 0, a zero
									// field and the description.
									AnalisiFile.SBloccoParametri BlockParametri = new AnalisiFile.SBloccoParametri(new AnalisiFile.SBloccoDirettiva(uint.MaxValue, AnalisiFile.BLODIR_COMANDO_PARAMETRI, AnalisiFile.SBloccoParametri.Length), new AnalisiFile.SParametriInvio(TipoScheda, TipoProgramma, (byte) (AncheModem ? PARAMETRI_MODEM : 0), (byte) (Escluso ? 1 : 0), 0, Descrizione));

									try {
										byte[] CampoDati = (byte[]) BlockParametri;
										FileDestinazione.Write(CampoDati, 0, CampoDati.Length);
										AFile.Calcola(CampoDati, (uint) CampoDati.Length);
									} catch {
										Errore = Error.FileWrite;
										Riuscito = false;
									}
								}
							}


							//Inserimento indirizzi remoti del gestore trasmissioni
							if (VersCompatibile >= 400)
							{
								// When only one address is given it is copied into the other, so
								// primary 5 alone writes 5 in both fields.
								if (AncheIndirizzoPrimario || AncheIndirizzoSecondario)
								{
									if (AncheIndirizzoPrimario && !AncheIndirizzoSecondario) {
										IndirizzoSecondario = IndirizzoPrimario;
									}
									if (AncheIndirizzoSecondario && !AncheIndirizzoPrimario) {
										IndirizzoPrimario = IndirizzoSecondario;
									}
									AnalisiFile.SBloccoCan BlockCan = new AnalisiFile.SBloccoCan();
									BlockCan.DirParametri.Firma = uint.MaxValue;
									BlockCan.DirParametri.Comando = AnalisiFile.BLODIR_COMANDO_CAN;
									BlockCan.DirParametri.Parametro = AnalisiFile.SBloccoCan.Length;
									BlockCan.Parametri.IndirizzoPrimario = IndirizzoPrimario;
									BlockCan.Parametri.IndirizzoSecondario = IndirizzoSecondario;
									
									try {
										byte[] CampoDati = (byte[]) BlockCan;
										FileDestinazione.Write(CampoDati, 0, CampoDati.Length);
										AFile.Calcola(CampoDati, (uint) CampoDati.Length);
									} catch {
										Errore = Error.FileWrite;
										Riuscito = false;
									}
								}
							}
							
							//Inserimento direttiva di fine caricamento dati utente
							if (Riuscito != false && VersCompatibile >= 300) {
								try {
									byte[] CampoDati = (byte[]) DirFine;
									FileDestinazione.Write(CampoDati, 0, CampoDati.Length);
									AFile.Calcola(CampoDati, (uint) CampoDati.Length);
								} catch {
									Errore = Error.FileWrite;
									Riuscito = false;
								}
							}
							
							//Inserimento Crc e identificazione macchina
							AFile.Quit();
							// The CRC word is the checksum of every byte written above for this
							// module, and the machine code follows it.
							if (Riuscito != false && !InserimentoWordMsb(FileDestinazione, AFile.Leggi())) {
								Errore = Error.FileWrite;
								Riuscito = false;
							}
							if (Riuscito != false && !InserimentoWordMsb(FileDestinazione, CodiceMacchina)) {
								Errore = Error.FileWrite;
								Riuscito = false;
							}
						}
					} catch {
						// Failing to create or open FileDest, or any exception escaping the inner
						// block, is reported as FileCreate.
						Errore = Error.FileCreate;
						return false;
					}
				}
			} catch {
				// Failing to open FileOrg is reported as FileNotExist.
				Errore = Error.FileNotExist;
				return false;
			}

			return Riuscito;
		}
		
		/// <summary>
		/// Writes a 16-bit value most significant byte first: 0x1234 becomes 0x12 then 0x34; any
		/// exception gives false.
		/// </summary>
		static bool InserimentoWordMsb(FileStream File, ushort Valore)
		{
			try {
				byte[] ABuffa = new byte[2];
				ABuffa[0] = (byte) (Valore >> 8);
				ABuffa[1] = (byte) Valore;
				File.Write(ABuffa, 0, ABuffa.Length);
				return true;
			} catch {
				return false;
			}
		}
		
		/// <summary>
		/// Scanner errors map as follows: an open failure becomes FileOpen; CRC, malformed and
		/// unknown-format errors become FileCrc; anything else becomes Internal.
		/// </summary>
		static Error MappaErroreScanToErrore(AnalisiFile.ScanErr ErroreScan)
		{
			switch (ErroreScan) {
			case AnalisiFile.ScanErr.AperturaFile:
				return Error.FileOpen;
			case AnalisiFile.ScanErr.FileCrc:
			case AnalisiFile.ScanErr.Malformato:
			case AnalisiFile.ScanErr.FormatoSconosciuto:
				return Error.FileCrc;
			default:
				return Error.Internal;
			}
		}
		
		/// <summary>
		/// Returns a module's code from the descriptor table, or leaves Codice at 65535 on any
		/// failure.
		/// </summary>
		static internal bool GetModuleCode(string BinFileName, uint NumModulo, out ushort Codice, out Error Errore)
		{
			AnalisiFile AF = new AnalisiFile();
			uint ProgTot;
			AnalisiFile.ProgDescr[] Programmi = new AnalisiFile.ProgDescr[MAX_CODICI_FILE];
			
			Codice = 65535;
			AF.VerificaCrc = false;
			bool Frammentato;
			bool NonLinkato;
			bool NonCaricabile;
			AnalisiFile.ScanErr ErroreScan;
			if (!AF.ScansioneContenutoFile(BinFileName, ref Programmi, MAX_CODICI_FILE, out ProgTot, out Frammentato, out NonLinkato, out NonCaricabile, out ErroreScan))
			{
				Errore = MappaErroreScanToErrore(ErroreScan);
				return false;
			}
			// An out-of-range index is reported here as ModuleMissing rather than ProgramNotExist.
			if (NumModulo >= ProgTot)
			{
				Errore = Error.ModuleMissing;
				return false;
			}
				
				
			Codice = Programmi[NumModulo].Codice;
			Errore = Error.None;
			return true;
		}
		
		
		/// <summary>
		/// Appends every module of OrgFileName to DestFileName through MixProg with no new remote
		/// directive, optionally forcing the excluded flag; the first failure stops the loop,
		/// leaving the earlier modules appended.
		/// </summary>
		static internal bool AppendFile(string DestFileName, string OrgFileName, bool Excluded, bool Included, out Error Errore)
		{
			AnalisiFile AF = new AnalisiFile();
			uint ProgTot;
			AnalisiFile.ProgDescr[] Programmi = new AnalisiFile.ProgDescr[MAX_CODICI_FILE];
			
			AF.VerificaCrc = false;
			bool Frammentato;
			bool NonLinkato;
			bool NonCaricabile;
			AnalisiFile.ScanErr ErroreScan;
			if (!AF.ScansioneContenutoFile(OrgFileName, ref Programmi, MAX_CODICI_FILE, out ProgTot, out Frammentato, out NonLinkato, out NonCaricabile, out ErroreScan))
			{
				Errore = MappaErroreScanToErrore(ErroreScan);
				return false;
			}
			Errore = Error.None;
			bool Riuscito = true;
			for (uint Programma = 0; Programma < ProgTot && Riuscito != false; Programma++)
			{
				Riuscito = MixProg(OrgFileName, DestFileName, Programmi[Programma], true, 0, false, Excluded, Included, out Errore);
			}
			
			return Riuscito;
		}
		
		/*	FUNZIONE : Mescola un programma tra quelli del file origine nel file
		                destinazione, apportando le modifiche necessarie.
			RITORNA : TRUE se riuscita, FALSE se fallita.
		*/
		static bool MixProg(string FileOrg, string FileDest, AnalisiFile.ProgDescr Module, bool Append, uint NumRemoto, bool EsisteDirettivaRemoto, bool Escluso, bool Incluso, out Error Errore)
		{
			// Copies one module to the end of FileDest, optionally preceded by a remote directive
			// and with its excluded flag rewritten, then closes it with a CRC and identifier word
			// built from the recomputed checksum and Module.Codice.
			AnalisiFile.SBloccoDirettiva DirFine = AnalisiFile.SBloccoDirettiva.Init(uint.MaxValue, 65535);
			
			FileWin FWFileOrg = new FileWin();
			FileWin FWFileDest = new FileWin();
			if (!FWFileOrg.ApriInLettura(FileOrg))
			{
				Errore = Error.FileNotExist;
				return false;
			}
			if (!FWFileDest.ApriPerAppendere(FileDest))
			{
				Errore = Error.FileCreate;
				FWFileOrg.Chiudi();
				return false;
			}
			
			AnalisiFile.SBloccoDirettiva DirRemoto = new AnalisiFile.SBloccoDirettiva();
			bool LaEsisteDirettiva;
			Crc AF = new Crc();
			Errore = Error.None;
			bool Riuscito = true;
			AF.Init();
			// With EsisteDirettivaRemoto, a new remote directive carrying NumRemoto is written
			// unless both slave addresses are nonzero; otherwise an old-style remote directive is
			// reproduced with the first slave address; else none is written.
			if (EsisteDirettivaRemoto)
			{
				if (Module.IndirizziSlave[0] != 0 && Module.IndirizziSlave[1] != 0)
				{
					LaEsisteDirettiva = false;
				} else {
					DirRemoto.Firma = uint.MaxValue;
					DirRemoto.Comando = AnalisiFile.BLODIR_COMANDO_REMOTO;
					DirRemoto.Parametro = (ushort) NumRemoto;
					LaEsisteDirettiva = true;
				}
			} else if (Module.EsisteVecchioRemoto) {
				DirRemoto.Firma = uint.MaxValue;
				DirRemoto.Comando = AnalisiFile.BLODIR_COMANDO_REMOTO;
				DirRemoto.Parametro = (ushort) Module.IndirizziSlave[0];
				LaEsisteDirettiva = true;
			} else {
				LaEsisteDirettiva = false;
			}

			// Moves to the end of the destination, since the module is added after its existing
			// content.
			FWFileDest.PosizionaDaFine(0);
			if (LaEsisteDirettiva)
			{
				try {
					byte[] CampoDati = (byte[]) DirRemoto;
					FWFileDest.Scrivi(CampoDati, (uint) CampoDati.Length);
					AF.Calcola(CampoDati, (uint) CampoDati.Length);
				} catch {
					Errore = Error.FileWrite;
					Riuscito = false;
				}
			}
			
			uint PosizioneCorrente = Module.Inizio;
			// The source's old remote directive is skipped, since it was reproduced above or
			// deliberately left out.
			if (Module.EsisteVecchioRemoto) { PosizioneCorrente += 8; }
			FWFileOrg.PosizionaDaInizio(PosizioneCorrente);
			bool Fine = false;
			while (!Fine && Riuscito && PosizioneCorrente + 8 <= Module.Fine)
			{
				AnalisiFile.SBloccoDirettiva Direttiva = new AnalisiFile.SBloccoDirettiva();
				AnalisiFile.SBloccoIntestazione Intestazione = new AnalisiFile.SBloccoIntestazione();
				if (!AnalisiFile.LeggiDirettivaIntestazione(FWFileOrg, ref Direttiva, ref Intestazione))
				{
					Errore = Error.FileRead;
					Riuscito = false;
					continue;
				}				

				if (!AnalisiFile.ScriviDirettivaIntestazione(FWFileDest, Direttiva))
				{
					Errore = Error.FileRead;
					Riuscito = false;
					continue;
				}
			
				AF.Calcola((byte[]) Direttiva, 8);
				PosizioneCorrente += 8;
				
				if (Direttiva.Firma != uint.MaxValue)
				{
					if (! CopiaBlocco(FWFileOrg, FWFileDest, Intestazione.NumDati, AF, out Errore)) {
						Fine = true;
						Riuscito = false;
						continue;
					}
					PosizioneCorrente += Intestazione.NumDati;
					continue;
				}
				
				switch(Direttiva.Comando) {
				case AnalisiFile.BLODIR_COMANDO_REMOTO:
					break;
				// The source's 4-byte closing word is not copied; a new one is written after the
				// loop.
				case AnalisiFile.BLODIR_COMANDO_CHIUSURA:
					Fine = true;
					break;
				case AnalisiFile.BLODIR_COMANDO_PARAMETRI:
					// When both Escluso and Incluso are set, Incluso is applied last, so the flag
					// ends as 0.
					if (Escluso || Incluso) {
						byte[] ABuffa = new byte[AnalisiFile.SParametriInvio.Length];
						if (!FWFileOrg.Leggi(ref ABuffa, (uint) ABuffa.Length))
						{
							Errore = Error.FileRead;
							Fine = true;
							Riuscito = false;
							continue;
						}
						AnalisiFile.SParametriInvio Parametri = (AnalisiFile.SParametriInvio) ABuffa;
						if (Escluso) { Parametri.Escluso = 1; }
						if (Incluso) { Parametri.Escluso = 0; }
						if (!FWFileDest.Scrivi((byte[]) Parametri, AnalisiFile.SParametriInvio.Length))
						{
							Errore = Error.Write;
							Fine = true;
							Riuscito = false;
							continue;
						}
						AF.Calcola((byte[]) Parametri, AnalisiFile.SParametriInvio.Length);
						PosizioneCorrente += AnalisiFile.SParametriInvio.Length;
						break;
					}
					
					// With neither flag set, the parameters payload is copied unchanged as
					// Parametro − 8 bytes.
					if (!CopiaBlocco(FWFileOrg, FWFileDest, (uint) (Direttiva.Parametro - 8), AF, out Errore))
					{
						Fine = true;
						Riuscito = false;
					}
					PosizioneCorrente += (uint) (Direttiva.Parametro - 8);
					break;
				default:
					if (!CopiaBlocco(FWFileOrg, FWFileDest, (uint) (Direttiva.Parametro - 8), AF, out Errore))
					{
						Fine = true;
						Riuscito = false;
					}
					PosizioneCorrente += (uint) (Direttiva.Parametro - 8);
					break;
				}
			}
			if (Riuscito != false)
			{
				// The 4-byte word joins the CRC of every byte written for this module, including a
				// new remote directive, with the module's code.
				AnalisiFile.SCrcId Id = new AnalisiFile.SCrcId(AF.Leggi(), Module.Codice);
				Riuscito = FWFileDest.Scrivi((byte[]) Id, 4);
			}
			FWFileDest.Chiudi();
			FWFileOrg.Chiudi();
			return Riuscito;
		}
		
	}

}
