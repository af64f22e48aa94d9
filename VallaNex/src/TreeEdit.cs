/*
 * Packs a folder tree, a single file or the paths named in a list file into one archive, and
 * unpacks such an archive again. Writing goes through ComprimiAlbero in a fixed order: a tree
 * header block, then destination blocks, then one block per file or empty folder. Each of those
 * blocks holds a file header, the name as 16-bit characters with a closing zero processed by Cifra
 * and, for files, the data processed by Cifra in 512-byte chunks. DecomprimiModulo and
 * DecomprimiArchivio read back the same order up to the module end. Each Cifra seed is XORed with
 * the length of the bytes it covers, so writer and reader must agree on those lengths.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace VallaNex
{
	/// <summary>
	/// compressione e decompressione di alberi di cartelle in un archivio
	/// </summary>
	internal static class TreeEdit
	{
		/// <summary>
		/// Size of the chunks CopiaBloccoDati reads, processes and writes.
		/// </summary>
		private const uint		LUNG_BLOCCO = 512;
		/// <summary>
		/// Each seed is XORed with the byte count before Cifra.Init; destinations, entry names and
		/// file data each use their own seed, and the reader must use the same one for each kind.
		/// </summary>
		private const uint		SEED_DESTINAZIONI = 2544409590;
		private const uint		SEED_NOME_FILE = 2276943070;
		private const uint		SEED_DATI_FILE = 159884619;
		/// <summary>
		/// GOOD_SLASH is the separator stored inside the archive; NormalizzaSlash rewrites
		/// BAD_SLASH into it.
		/// </summary>
		private const char		GOOD_SLASH = '\\';
		private const char		BAD_SLASH = '/';
		private const string	GOOD_SLASH_STR = "\\";
		private const string	BAD_SLASH_STR = "/";
		/// <summary>
		/// Inside the archive paths always use GOOD_SLASH; on disk they use the platform's
		/// separator, so a tree packed on one system unpacks on the other.
		/// </summary>
		private static readonly char	DISK_SLASH = System.IO.Path.DirectorySeparatorChar;
		private static readonly string	DISK_SLASH_STR = DISK_SLASH.ToString();

		#region Compressione

		/// <summary>
		/// Three source modes exist: a list file whose paths must all exist and share a parent
		/// under CartellaOrg, a single file when CartellaOrg is not a folder but opens as a file,
		/// or a whole folder. ParErrore receives the offending path from VerificaLista.
		/// </summary>
		internal static bool ComprimiAlbero(string CartellaOrg, string FileArchivio, bool UsaFileLista, string FileLista, AnalisiFile.SAlbero.TipoAlbero Tipo, byte SottoTipo, string[] Destinazioni, uint NumDestinazioni, bool Sovrascrivi, bool Verboso, out Error Errore, ref string ParErrore)
		{
			FileWin Archivio = new FileWin();
			bool SingoloFile = false;
			bool Esito;

			// Converting to disk form first lets input paths use either slash.
			CartellaOrg = PercorsoDisco(CartellaOrg);
			FileArchivio = PercorsoDisco(FileArchivio);
			if (UsaFileLista)
				FileLista = PercorsoDisco(FileLista);

			// verifica della sorgente
			if (UsaFileLista)
			{
				if (!FileWin.Esiste(FileLista))
				{
					Errore = Error.FileNotExist;
					Esito = false;
				}
				else if (!VerificaLista(FileLista, CartellaOrg, ref ParErrore))
				{
					Errore = Error.ProgramNotExist;
					Esito = false;
				}
				else
				{
					Errore = Error.None;
					Esito = true;
				}
			}
			else if (!FileWin.EsisteCartella(CartellaOrg))
			{
				if (!FileWin.Esiste(CartellaOrg))
				{
					Errore = Error.FileNotExist;
					Esito = false;
				}
				else
				{
					SingoloFile = true;
					Errore = Error.None;
					Esito = true;
				}
			}
			else
			{
				Errore = Error.None;
				Esito = true;
			}

			if (!Esito)
				return false;

			// creazione dell'archivio
			if (!Sovrascrivi && FileWin.Esiste(FileArchivio))
			{
				// An archive that already exists without Sovrascrivi being set is reported with
				// this same code.
				Errore = Error.FileNotExist;
				return false;
			}
			if (!Archivio.ApriInSovrascrittura(FileArchivio))
			{
				Errore = Error.FileCreate;
				return false;
			}

			// This order is the layout DecomprimiArchivio expects: tree header first, destinations
			// next, entries last.
			if (!AggiungiIntestazione(Archivio, Tipo, SottoTipo))
			{
				Errore = Error.Write;
				Esito = false;
			}
			else if (!AggiungiDestinazioni(Archivio, Destinazioni, NumDestinazioni))
			{
				Errore = Error.Write;
				Esito = false;
			}
			else if (SingoloFile)
			{
				Esito = InserisciFile(Archivio, CartellaOrg, Verboso);
				if (!Esito)
					Errore = Error.Write;
			}
			else if (UsaFileLista)
			{
				Esito = ComprimiLista(Archivio, CartellaOrg, FileLista, Verboso);
				Errore = Esito ? Error.None : Error.Compress;
			}
			else
			{
				// In folder mode, Torlano packs the tree recursively and Tar stores CartellaOrg as
				// one file entry; any other Tipo fails with Error.Compress.
				switch (Tipo)
				{
					case AnalisiFile.SAlbero.TipoAlbero.Torlano:
						Esito = ComprimiSottoAlbero(Archivio, CartellaOrg, CartellaOrg, null, Verboso);
						break;
					case AnalisiFile.SAlbero.TipoAlbero.Tar:
						Esito = InserisciTar(Archivio, CartellaOrg);
						break;
					default:
						Esito = false;
						break;
				}
				Errore = Esito ? Error.None : Error.Compress;
			}

			Archivio.Chiudi();
			return Esito;
		}

		/// <summary>
		/// Each line must name an existing folder or file, otherwise its text goes to FileMancante
		/// and the loop stops. Meanwhile Radice shrinks to the common folder prefix, compared
		/// case-insensitively. For example, C:\a\b\x.txt and C:\a\c\y.txt give C:\a, which is then
		/// accepted for a NodoRadice of C:\a or C:\.
		/// </summary>
		private static bool VerificaLista(string ListaFile, string NodoRadice, ref string FileMancante)
		{
			FileWin Lista = new FileWin();

			if (!Lista.ApriInLettura(ListaFile))
			{
				FileMancante = "";
				return false;
			}

			string Radice = "";
			// This detects the UTF-16 mark and leaves the stream at the first character of the
			// first line.
			bool Unicode = FileIsUnicode(Lista);
			bool Esito = true;
			string Riga;

			while (Esito && EstraiRiga(Lista, out Riga, Unicode))
			{
				if (!FileWin.EsisteCartella(PercorsoDisco(Riga)) && !FileWin.Esiste(PercorsoDisco(Riga)))
				{
					FileMancante = Riga;
					Esito = false;
					continue;
				}

				NormalizzaSlash(ref Riga);
				int PosSlash = Riga.LastIndexOf(GOOD_SLASH_STR);

				if (Radice.Length == 0)
				{
					// prima riga: la radice è la cartella che la contiene
					if (PosSlash != -1)
						Radice = Riga.Remove(PosSlash, Riga.Length - PosSlash);
					else
						Radice = "";
				}
				else if (PosSlash != -1)
				{
					// riduzione della radice alla parte comune
					uint MinLung = (uint)Math.Min(Radice.Length, Riga.Length);
					// UltimoSlash keeps the index of the last separator inside the matching
					// prefix. For example, Radice C:\a\b against C:\a\c\y.txt mismatches at index
					// 5 with the last separator at 4, so Radice becomes C:\a.
					uint UltimoSlash = 0;
					uint Indice;
					for (Indice = 0; Indice < MinLung; Indice++)
					{
						if (Radice.ToUpper()[(int)Indice] != Riga.ToUpper()[(int)Indice])
							break;
						if (Radice[(int)Indice] == GOOD_SLASH)
							UltimoSlash = Indice;
					}
					// When one string is a prefix of the other, the whole shorter length is kept;
					// for example, C:\a against C:\a\d.txt stays C:\a.
					if (Indice == MinLung)
						UltimoSlash = Indice;
					if (UltimoSlash < Radice.Length)
						Radice = Radice.Remove((int)UltimoSlash, Radice.Length - (int)UltimoSlash);
				}
				else
				{
					Radice = "";
				}
			}

			NormalizzaSlash(ref NodoRadice);
			if (Esito)
			{
				// Radice is cut to the length of NodoRadice and must then equal it exactly
				// (case-sensitive), so the root has to be a leading part of the common folder.
				string Confronto = Radice;
				if (NodoRadice.Length < Confronto.Length)
					Confronto = Confronto.Remove(NodoRadice.Length, Confronto.Length - NodoRadice.Length);

				if (Radice.Length == 0)
				{
					FileMancante = "missing common parent";
					Esito = false;
				}
				else if (!string.Equals(Confronto, NodoRadice))
				{
					FileMancante = "missing common parent";
					Esito = false;
				}
			}

			Lista.Chiudi();
			return Esito;
		}

		/// <summary>
		/// Each line is taken as CartellaOrg, one separator and a relative part; for example, C:\a
		/// with C:\a\b\x.txt gives b\x.txt. CartellaOrg stays the root in both calls, so stored
		/// names are relative to it, and the loop stops at the first failure.
		/// </summary>
		private static bool ComprimiLista(FileWin FileDest, string CartellaOrg, string ListaFile, bool Verboso)
		{
			FileWin Lista = new FileWin();

			if (!Lista.ApriInLettura(ListaFile))
				return false;

			bool Unicode = FileIsUnicode(Lista);
			bool Esito = true;
			string Riga;

			while (Esito && EstraiRiga(Lista, out Riga, Unicode))
			{
				Riga = PercorsoDisco(Riga);
				string Relativo = Riga.Substring(CartellaOrg.Length + 1);
				if (FileWin.EsisteCartella(Riga))
					Esito = ComprimiSottoAlbero(FileDest, CartellaOrg, CartellaOrg, Relativo, Verboso);
				else
					Esito = AggiungiFile(FileDest, CartellaOrg, CartellaOrg, Relativo, Verboso);
			}

			Lista.Chiudi();
			return Esito;
		}

		/// <summary>
		/// Only the bytes FF FE (UTF-16 little endian) count as a mark; after a true result the
		/// stream is just past them.
		/// </summary>
		private static bool FileIsUnicode(FileWin File)
		{
			byte[] Bom = new byte[2];

			if (!File.Leggi(ref Bom, 2))
				return false;

			if (Bom[0] == 0xFF && Bom[1] == 0xFE)
				return true;

			// nessun BOM: si torna all'inizio della riga
			File.PosizionaDaCorrente(-2);
			return false;
		}

		/// <summary>
		/// This returns false when no text was collected, which ends the callers' loops. UTF-16
		/// lines are gathered byte by byte, while ANSI lines go through LeggiRiga and
		/// StringaToUnicode.
		/// </summary>
		private static bool EstraiRiga(FileWin File, out string Stringa, bool IsUnicode)
		{
			if (IsUnicode)
			{
				byte[] Buffer = new byte[512];
				Encoding Codifica = new UnicodeEncoding();
				uint NumByte = 0;
				bool Continua = true;

				do
				{
					byte[] Carattere = new byte[1];
					if (!File.Leggi(ref Carattere, 1))
					{
						Continua = false;
					}
					else
					{
						Buffer[NumByte] = Carattere[0];
						// A zero right after byte 10 is the UTF-16 unit 0A 00. Tracing bytes 41 00
						// 0D 00 0A 00: reading stops at index 5, NumByte drops to 4, then the 0D
						// 00 pair removes two more, leaving 2 bytes that decode to the text A.
						if (Buffer[NumByte] == 0 && NumByte > 0 && Buffer[NumByte - 1] == 10)
						{
							// fine riga: si eliminano LF ed eventuale CR
							NumByte--;
							Buffer[NumByte] = 0;
							if (NumByte >= 2 && Buffer[NumByte - 1] == 0 && Buffer[NumByte - 2] == 13)
							{
								NumByte -= 2;
								Buffer[NumByte] = 0;
							}
							Continua = false;
						}
						else if (++NumByte == Buffer.Length - 1)
						{
							Continua = false;
						}
					}
				} while (Continua);

				if (NumByte > 0)
				{
					byte[] Riga = new byte[NumByte];
					Array.Copy(Buffer, Riga, NumByte);
					Stringa = Codifica.GetString(Riga);
					return true;
				}

				Stringa = "";
				return false;
			}

			byte[] RigaAnsi = new byte[512];
			if (!LeggiRiga(File, ref RigaAnsi, (uint)RigaAnsi.Length))
			{
				Stringa = "";
				return false;
			}

			StringaToUnicode(RigaAnsi, out Stringa);
			return true;
		}

		/// <summary>
		/// Reading stops at LF or at MaxRiga-1 bytes; the LF is stored but not counted, and a CR
		/// before it is stripped afterwards. A line holding only LF therefore gives NumByte 0 and
		/// returns false, just as end of file does.
		/// </summary>
		private static bool LeggiRiga(FileWin File, ref byte[] Riga, uint MaxRiga)
		{
			uint NumByte = 0;
			bool Continua = true;

			do
			{
				byte[] Carattere = new byte[1];
				if (!File.Leggi(ref Carattere, 1))
				{
					Continua = false;
				}
				else
				{
					Riga[NumByte] = Carattere[0];
					if (Riga[NumByte] == 10)
						Continua = false;
					else if (++NumByte == MaxRiga - 1)
						Continua = false;
				}
			} while (Continua);

			if (NumByte == 0)
				return false;

			// eliminazione dei terminatori di riga
			while (NumByte > 0 && (Riga[NumByte - 1] == 10 || Riga[NumByte - 1] == 13))
				NumByte--;

			// StringaToUnicode stops on this zero terminator.
			Riga[NumByte] = 0;
			if (NumByte + 1 < Riga.Length)
				Riga[NumByte + 1] = 0;
			return true;
		}

		private static bool InserisciTar(FileWin FileDest, string NomeArchivioTar)
		{
			return InserisciFile(FileDest, NomeArchivioTar, false);
		}

		/// <summary>
		/// Only the file name is stored, because the folder serves as both root and parent. For
		/// example, /tmp/x.bin gives folder /tmp and the entry x.bin; without a separator the
		/// folder is the current one.
		/// </summary>
		private static bool InserisciFile(FileWin FileDest, string FileDaInserire, bool Verboso)
		{
			int PosSlash = FileDaInserire.LastIndexOf(DISK_SLASH_STR);
			string Cartella, NomeFile;

			if (PosSlash == -1)
			{
				Cartella = ".";
				NomeFile = FileDaInserire;
			}
			else
			{
				Cartella = FileDaInserire.Remove(PosSlash, FileDaInserire.Length - PosSlash);
				NomeFile = FileDaInserire.Substring(PosSlash + 1);
			}

			return AggiungiFile(FileDest, Cartella, Cartella, NomeFile, Verboso);
		}

		/// <summary>
		/// The signature uint.MaxValue and the tree command are what EstraiComandoAlbero checks,
		/// and it also requires the Torlano type.
		/// </summary>
		private static bool AggiungiIntestazione(FileWin FileDest, AnalisiFile.SAlbero.TipoAlbero Type, byte SubType)
		{
			AnalisiFile.SBloccoAlbero Blocco = new AnalisiFile.SBloccoAlbero(new AnalisiFile.SBloccoDirettiva(uint.MaxValue, AnalisiFile.BLODIR_COMANDO_ALBERO, AnalisiFile.SBloccoAlbero.Length), new AnalisiFile.SAlbero(Type, SubType));
			byte[] Dati = (byte[])Blocco;
			return FileDest.Scrivi(Dati, AnalisiFile.SBloccoAlbero.Length);
		}

		/// <summary>
		/// Each destination becomes a DirDest block with file length 0 followed by its name:
		/// (length+1)*2 bytes, so "out" takes 8, processed with LungDati ^ SEED_DESTINAZIONI. The
		/// directive length SBloccoFile.Length + LungDati is checked by the reader.
		/// </summary>
		private static bool AggiungiDestinazioni(FileWin FileDest, string[] Destinazioni, uint NumDestinazioni)
		{
			bool Esito = true;

			for (uint Indice = 0; Indice < NumDestinazioni && Esito; Indice++)
			{
				string Destinazione = Destinazioni[Indice];
				uint LungNome = (uint)Destinazione.Length;
				uint LungDati = (LungNome + 1) * 2;
				byte[] Nome = new byte[LungDati];

				AnalisiFile.SBloccoFile Blocco = new AnalisiFile.SBloccoFile(new AnalisiFile.SBloccoDirettiva(uint.MaxValue, AnalisiFile.BLODIR_COMANDO_FILE, (ushort)(AnalisiFile.SBloccoFile.Length + LungDati)), new AnalisiFile.SFile(AnalisiFile.SFile.TipoFile.DirDest, (ushort)LungDati, 0));
				byte[] Intestazione = (byte[])Blocco;

				if (!FileDest.Scrivi(Intestazione, AnalisiFile.SBloccoFile.Length))
				{
					Esito = false;
				}
				else
				{
					for (uint Car = 0; Car < LungNome; Car++)
						Conversioni.UInt16ToByteArray(Destinazione[(int)Car], ref Nome, Car * 2);
					Conversioni.UInt16ToByteArray(0, ref Nome, LungNome * 2);

					// A fresh Cifra is built for each name, just as the reader builds one for each
					// name it reads.
					Cifra Cifratura = new Cifra();
					Cifratura.Init(LungDati ^ SEED_DESTINAZIONI);
					Cifratura.Exec(Nome, LungDati);

					Esito = FileDest.Scrivi(Nome, LungDati);
				}
			}

			return Esito;
		}

		/// <summary>
		/// NomeCartellaPrincipale is passed down unchanged so every stored name stays relative to
		/// the top folder. Subfolders are packed before files, and the first failure stops the
		/// walk.
		/// </summary>
		private static bool ComprimiSottoAlbero(FileWin FileDest, string NomeCartellaPrincipale, string NomeCartella, string SottoCartella, bool Verboso)
		{
			bool Esito;
			bool NonVuota;
			string Cartella = NomeCartella;

			if (SottoCartella != null)
			{
				Cartella += DISK_SLASH_STR;
				Cartella += SottoCartella;
			}

			// Both calls return full paths; the loops keep only the part after the last separator.
			string[] Files = System.IO.Directory.GetFiles(Cartella);
			string[] Cartelle = System.IO.Directory.GetDirectories(Cartella);

			if (Files.Length == 0 && Cartelle.Length == 0)
			{
				NonVuota = false;
				Esito = true;
			}
			else
			{
				Esito = true;
				NonVuota = true;

				for (int Indice = 0; Indice < Cartelle.Length && Esito; Indice++)
				{
					int PosSlash = Cartelle[Indice].LastIndexOf(DISK_SLASH_STR);
					string Nome = Cartelle[Indice].Substring(PosSlash + 1);
					Esito = ComprimiSottoAlbero(FileDest, NomeCartellaPrincipale, Cartella, Nome, Verboso);
				}

				for (int Indice = 0; Indice < Files.Length && Esito; Indice++)
				{
					int PosSlash = Files[Indice].LastIndexOf(DISK_SLASH_STR);
					string Nome = Files[Indice].Substring(PosSlash + 1);
					Esito = AggiungiFile(FileDest, NomeCartellaPrincipale, Cartella, Nome, Verboso);
				}
			}

			// le cartelle vuote vengono registrate esplicitamente
			if (!NonVuota)
				Esito = AggiungiCartella(FileDest, NomeCartellaPrincipale, Cartella);

			return Esito;
		}

		/// <summary>
		/// The stored name is the path relative to the root, with archive slashes. For example,
		/// root C:\src, folder C:\src\sub and file a.txt give sub\a.txt, 9 characters, so LungDati
		/// is 20.
		/// </summary>
		private static bool AggiungiFile(FileWin FileDest, string NomeCartellaPrincipale, string NomeCartella, string NomeFile, bool Verboso)
		{
			FileWin Sorgente = new FileWin();
			string Percorso = NomeCartella;
			Percorso += DISK_SLASH_STR;
			Percorso += NomeFile;

			if (!Sorgente.ApriInLettura(Percorso))
				return false;

			bool Esito;
			string Relativo = Percorso.Substring(NomeCartellaPrincipale.Length + 1);
			NormalizzaSlash(ref Relativo);
			uint LungNome = (uint)Relativo.Length;
			uint LungDati = (LungNome + 1) * 2;
			byte[] Nome = new byte[LungDati];

			// The source length recorded in the header is also the length CopiaBloccoDati copies
			// and XORs into its seed.
			AnalisiFile.SBloccoFile Blocco = new AnalisiFile.SBloccoFile(new AnalisiFile.SBloccoDirettiva(uint.MaxValue, AnalisiFile.BLODIR_COMANDO_FILE, (ushort)(AnalisiFile.SBloccoFile.Length + LungDati)), new AnalisiFile.SFile(AnalisiFile.SFile.TipoFile.Completo, (ushort)LungDati, Sorgente.Lunghezza()));
			byte[] Intestazione = (byte[])Blocco;

			if (!FileDest.Scrivi(Intestazione, AnalisiFile.SBloccoFile.Length))
			{
				Esito = false;
			}
			else
			{
				for (uint Car = 0; Car < LungNome; Car++)
					Conversioni.UInt16ToByteArray(Relativo[(int)Car], ref Nome, Car * 2);
				Conversioni.UInt16ToByteArray(0, ref Nome, LungNome * 2);

				Cifra Cifratura = new Cifra();
				Cifratura.Init(LungDati ^ SEED_NOME_FILE);
				Cifratura.Exec(Nome, LungDati);

				if (!FileDest.Scrivi(Nome, LungDati))
					Esito = false;
				else
					Esito = CopiaBloccoDati(Sorgente, FileDest, Sorgente.Lunghezza());
			}

			Sorgente.Chiudi();
			return Esito;
		}

		/// <summary>
		/// An entry of type Cartella carries no data, so an empty folder is recreated on unpacking;
		/// the root itself gets an empty name. It uses the name seed, so DecomprimiFile handles it
		/// like a file name.
		/// </summary>
		private static bool AggiungiCartella(FileWin FileDest, string NomeCartellaPrincipale, string NomeCartella)
		{
			string Relativo;

			if (NomeCartellaPrincipale != NomeCartella)
				Relativo = NomeCartella.Substring(NomeCartellaPrincipale.Length + 1);
			else
				Relativo = "";
			NormalizzaSlash(ref Relativo);

			uint LungNome = (uint)Relativo.Length;
			uint LungDati = (LungNome + 1) * 2;
			byte[] Nome = new byte[LungDati];

			AnalisiFile.SBloccoFile Blocco = new AnalisiFile.SBloccoFile(new AnalisiFile.SBloccoDirettiva(uint.MaxValue, AnalisiFile.BLODIR_COMANDO_FILE, (ushort)(AnalisiFile.SBloccoFile.Length + LungDati)), new AnalisiFile.SFile(AnalisiFile.SFile.TipoFile.Cartella, (ushort)LungDati, 0));
			byte[] Intestazione = (byte[])Blocco;

			if (!FileDest.Scrivi(Intestazione, AnalisiFile.SBloccoFile.Length))
				return false;

			for (uint Car = 0; Car < LungNome; Car++)
				Conversioni.UInt16ToByteArray(Relativo[(int)Car], ref Nome, Car * 2);
			Conversioni.UInt16ToByteArray(0, ref Nome, LungNome * 2);

			Cifra Cifratura = new Cifra();
			Cifratura.Init(LungDati ^ SEED_NOME_FILE);
			Cifratura.Exec(Nome, LungDati);

			return FileDest.Scrivi(Nome, LungDati);
		}

		#endregion

		#region Decompressione

		/// <summary>
		/// The stream is placed at Modulo.Inizio and the block read there comes before the tree
		/// header, so DecomprimiArchivio starts at that header.
		/// </summary>
		internal static bool DecomprimiModulo(string FileArchivio, AnalisiFile.ProgDescr Modulo, string Destination, bool Verboso, out Error Errore)
		{
			FileWin Archivio = new FileWin();

			if (!FileWin.Esiste(FileArchivio))
			{
				Errore = Error.FileNotExist;
				return false;
			}
			if (!Archivio.ApriInLettura(FileArchivio))
			{
				Errore = Error.FileOpen;
				return false;
			}
			if (!Archivio.PosizionaDaInizio(Modulo.Inizio))
			{
				Errore = Error.FileRead;
				return false;
			}

			bool Esito;
			AnalisiFile.SBloccoDirettiva Direttiva = default(AnalisiFile.SBloccoDirettiva);
			AnalisiFile.SBloccoIntestazione Intestazione = default(AnalisiFile.SBloccoIntestazione);

			if (!AnalisiFile.LeggiDirettivaIntestazione(Archivio, ref Direttiva, ref Intestazione))
			{
				Errore = Error.FileRead;
				Esito = false;
			}
			else
			{
				// FineModulo is the absolute offset where the module ends, and the readers that
				// follow stop exactly there.
				uint FineModulo = Modulo.Inizio + 8 + Modulo.LunghezzaDati;
				Esito = DecomprimiArchivio(Archivio, FineModulo, Verboso, Destination);
				Errore = Esito ? Error.None : Error.Decompress;
			}

			Archivio.Chiudi();
			return Esito;
		}

		/// <summary>
		/// Only Torlano trees can be unpacked; CartellaDest, when not null, replaces the first
		/// recorded destination.
		/// </summary>
		internal static bool DecomprimiArchivio(FileWin FileOrig, uint FineModulo, bool Verboso, string CartellaDest)
		{
			bool TrovatoPrimoFile = false;
			string CartellaArchivio;

			// The tree header must come first and the destinations next; EstraiComandiDestinazioni
			// stops at the first file or folder entry.
			if (!EstraiComandoAlbero(FileOrig))
				return false;
			if (!EstraiComandiDestinazioni(FileOrig, FineModulo, out CartellaArchivio, out TrovatoPrimoFile))
				return false;
			if (FileOrig.Posizione() > FineModulo)
				return false;

			if (!TrovatoPrimoFile)
			{
				// archivio senza file: si crea solo la cartella
				return CreaCartellaRadice(PercorsoDisco(CartellaDest != null ? CartellaDest : CartellaArchivio), true);
			}

			bool FileFinito = false;
			uint NumDati;
			// Each call unpacks one entry. The loop ends on a failed call or on FileFinito, and
			// the result is true only when the position lands exactly on FineModulo.
			while (DecomprimiFile(FileOrig, CartellaDest != null ? CartellaDest : CartellaArchivio, FineModulo, Verboso, out FileFinito, out NumDati) && !FileFinito)
			{
			}

			return FileFinito;
		}

		/// <summary>
		/// This accepts only a tree block with signature uint.MaxValue whose type is Torlano.
		/// </summary>
		private static bool EstraiComandoAlbero(FileWin FileOrig)
		{
			AnalisiFile.SBloccoDirettiva Direttiva = default(AnalisiFile.SBloccoDirettiva);
			AnalisiFile.SBloccoIntestazione Intestazione = default(AnalisiFile.SBloccoIntestazione);
			AnalisiFile.SAlbero Albero = default(AnalisiFile.SAlbero);

			if (!AnalisiFile.LeggiDirettivaIntestazione(FileOrig, ref Direttiva, ref Intestazione))
				return false;
			if (Direttiva.Firma != uint.MaxValue)
				return false;
			if (Direttiva.Comando != AnalisiFile.BLODIR_COMANDO_ALBERO)
				return false;
			if (!AnalisiFile.LeggiParametriAlbero(FileOrig, ref Albero))
				return false;

			return Albero.Tipo == AnalisiFile.SAlbero.TipoAlbero.Torlano;
		}

		/// <summary>
		/// Blocks are read while they lie before FineModulo. Each DirDest block is checked and its
		/// name processed, but only the first one found is kept; any other type fails.
		/// </summary>
		private static bool EstraiComandiDestinazioni(FileWin FileOrig, uint FineModulo, out string NomeCartellaDestinazione, out bool TrovatoPrimoFile)
		{
			bool Esito = true;
			TrovatoPrimoFile = false;
			NomeCartellaDestinazione = "";

			while (Esito && !TrovatoPrimoFile && FileOrig.Posizione() < FineModulo)
			{
				AnalisiFile.SBloccoDirettiva Direttiva = default(AnalisiFile.SBloccoDirettiva);
				AnalisiFile.SBloccoIntestazione Intestazione = default(AnalisiFile.SBloccoIntestazione);
				AnalisiFile.SFile ParFile = default(AnalisiFile.SFile);

				if (!AnalisiFile.LeggiDirettivaIntestazione(FileOrig, ref Direttiva, ref Intestazione))
				{
					Esito = false;
				}
				else if (Direttiva.Firma != uint.MaxValue)
				{
					Esito = false;
				}
				else if (Direttiva.Comando != AnalisiFile.BLODIR_COMANDO_FILE)
				{
					Esito = false;
				}
				else if (!AnalisiFile.LeggiParametriFile(FileOrig, ref ParFile))
				{
					Esito = false;
				}
				else
				{
					uint Parametro = Direttiva.Parametro;
					uint LungDati = ParFile.LungNomeFile;
					uint LungFile = ParFile.LunghezzaFile;

					if (ParFile.Tipo == AnalisiFile.SFile.TipoFile.DirDest)
					{
						if (LungFile != 0)
						{
							Esito = false;
						}
						else if (Parametro != AnalisiFile.SBloccoFile.Length + LungDati)
						{
							Esito = false;
						}
						else
						{
							byte[] Nome = new byte[LungDati];
							// This drops the closing zero, so 8 bytes give 3 characters.
							uint LungNome = LungDati / 2 - 1;

							if (!FileOrig.Leggi(ref Nome, LungDati))
							{
								Esito = false;
							}
							else
							{
								Cifra Cifratura = new Cifra();
								Cifratura.Init(LungDati ^ SEED_DESTINAZIONI);
								Cifratura.Exec(Nome, LungDati);

								// si tiene solo la prima destinazione
								if (NomeCartellaDestinazione.Length == 0)
								{
									for (uint Car = 0; Car < LungNome; Car++)
										NomeCartellaDestinazione += (char)Conversioni.ByteArrayToUInt16(Nome, Car * 2);
								}
							}
						}
					}
					else if (ParFile.Tipo == AnalisiFile.SFile.TipoFile.Completo || ParFile.Tipo == AnalisiFile.SFile.TipoFile.Cartella)
					{
						// primo file trovato: si torna all'inizio del blocco
						FileOrig.PosizionaDaCorrente(-AnalisiFile.SBloccoFile.Length);
						// The step back is SBloccoFile.Length, the header size the writer gives a
						// file block, so DecomprimiFile starts at this block again.
						TrovatoPrimoFile = true;
					}
					else
					{
						Esito = false;
					}
				}
			}

			return Esito;
		}

		private static bool DecomprimiFile(FileWin FileOrig, string CartellaDest, uint FineModulo, bool Verboso, out bool FileFinito, out uint NumDati)
		{
			AnalisiFile.SBloccoDirettiva Direttiva = default(AnalisiFile.SBloccoDirettiva);
			AnalisiFile.SBloccoIntestazione Intestazione = default(AnalisiFile.SBloccoIntestazione);
			AnalisiFile.SFile ParFile = default(AnalisiFile.SFile);

			FileFinito = false;
			NumDati = 0;

			// Landing exactly on FineModulo is the normal end; going past it counts as failure.
			if (FileOrig.Posizione() == FineModulo)
			{
				FileFinito = true;
				return true;
			}
			if (FileOrig.Posizione() > FineModulo)
				return false;
			if (!AnalisiFile.LeggiDirettivaIntestazione(FileOrig, ref Direttiva, ref Intestazione))
				return false;
			if (Direttiva.Firma != uint.MaxValue)
				return false;
			if (Direttiva.Comando != AnalisiFile.BLODIR_COMANDO_FILE)
				return false;
			if (!AnalisiFile.LeggiParametriFile(FileOrig, ref ParFile))
				return false;

			uint Parametro = Direttiva.Parametro;
			uint LungDati = ParFile.LungNomeFile;
			byte[] Nome = new byte[LungDati];
			uint LungNome = LungDati / 2 - 1;
			string NomeFile = "";
			NumDati = ParFile.LunghezzaFile;

			if (Parametro != AnalisiFile.SBloccoFile.Length + LungDati)
				return false;
			if (!FileOrig.Leggi(ref Nome, LungDati))
				return false;

			// The same length and seed as in AggiungiFile and AggiungiCartella are used, and the
			// characters are then read from the processed bytes.
			Cifra Cifratura = new Cifra();
			Cifratura.Init(LungDati ^ SEED_NOME_FILE);
			Cifratura.Exec(Nome, LungDati);

			for (uint Car = 0; Car < LungNome; Car++)
				NomeFile += (char)Conversioni.ByteArrayToUInt16(Nome, Car * 2);
			NormalizzaSlash(ref NomeFile);

			string Percorso = CartellaDest;
			NormalizzaSlash(ref Percorso);
			// An empty destination becomes the root separator; otherwise a trailing separator is
			// ensured. For example, out plus sub\a.txt gives out\sub\a.txt, then the disk form.
			if (Percorso.Length == 0)
			{
				Percorso = GOOD_SLASH_STR;
			}
			else
			{
				int PosSlash = Percorso.LastIndexOf(GOOD_SLASH_STR);
				if (PosSlash != Percorso.Length - 1)
					Percorso += GOOD_SLASH_STR;
			}
			string Base = PercorsoDisco(Percorso);
			Percorso = PercorsoDisco(Percorso + NomeFile);

			// il file deve restare all'interno della cartella di destinazione
			if (!PercorsoInterno(Base, Percorso))
				return false;

			// Only the parent folders are created here; the last part is the file or folder
			// handled below.
			bool Esito = CreaCartellaRadice(Percorso, false);
			if (Esito)
			{
				if (ParFile.Tipo == AnalisiFile.SFile.TipoFile.Cartella)
				{
					if (!FileWin.EsisteCartella(Percorso))
						Esito = FileWin.CreaCartella(Percorso);
				}
				else
				{
					FileWin Destinazione = new FileWin();
					// An existing file is overwritten, and exactly NumDati bytes are copied,
					// leaving the archive at the next block.
					if (!Destinazione.ApriInSovrascrittura(Percorso))
					{
						Esito = false;
					}
					else
					{
						Esito = CopiaBloccoDati(FileOrig, Destinazione, NumDati);
						Destinazione.Chiudi();
					}
				}
			}

			return Esito;
		}

		#endregion

		#region Funzioni di Supporto

		/// <summary>
		/// Both paths are made absolute, and the base gets a trailing separator. The path must
		/// start with that base (ignoring case) or be the base itself; for example, base /out and
		/// /out/../x resolve to /out/ and /x, which gives false. Invalid paths also give false.
		/// </summary>
		private static bool PercorsoInterno(string Base, string Percorso)
		{
			try
			{
				string BaseCompleta = System.IO.Path.GetFullPath(Base);
				string PercorsoCompleto = System.IO.Path.GetFullPath(Percorso);
				if (!BaseCompleta.EndsWith(DISK_SLASH_STR))
					BaseCompleta += DISK_SLASH_STR;
				return PercorsoCompleto.StartsWith(BaseCompleta, StringComparison.OrdinalIgnoreCase)
					|| string.Equals(PercorsoCompleto + DISK_SLASH_STR, BaseCompleta, StringComparison.OrdinalIgnoreCase);
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// This converts to disk form and creates the whole chain, including the last part.
		/// </summary>
		private static bool CreaModuloSoloCartella(ref string NomeFileAssoluto)
		{
			NomeFileAssoluto = PercorsoDisco(NomeFileAssoluto);
			return CreaCartellaRadice(NomeFileAssoluto, true);
		}

		/// <summary>
		/// Creates every folder before each separator of the disk path; the last part is created
		/// only when UltimoNonFile is true.
		/// </summary>
		private static bool CreaCartellaRadice(string NomeFileAssoluto, bool UltimoNonFile)
		{
			bool Esito = true;
			int Posizione = 0;

			// creazione di tutte le cartelle intermedie
			do
			{
				// The search starts at index 1, so a leading separator does not produce an empty
				// folder. For /a/b/c.txt it creates /a and /a/b, then stops; the first failure
				// also stops it.
				int PosSlash = NomeFileAssoluto.IndexOf(DISK_SLASH_STR, Posizione + 1);
				if (PosSlash != -1)
				{
					string Cartella = NomeFileAssoluto.Remove(PosSlash, NomeFileAssoluto.Length - PosSlash);
					if (!FileWin.EsisteCartella(Cartella))
						Esito = FileWin.CreaCartella(Cartella);
				}
				Posizione = PosSlash;
			} while (Esito && Posizione != -1);

			if (Esito && UltimoNonFile && !FileWin.EsisteCartella(NomeFileAssoluto))
				Esito = FileWin.CreaCartella(NomeFileAssoluto);

			return Esito;
		}

		/// <summary>
		/// Cifra is initialised once from NumByte ^ SEED_DATI_FILE and runs over the chunks in
		/// order. For example, 1300 bytes go as 512, 512 and 276, while 0 bytes copy nothing and
		/// give true.
		/// </summary>
		private static bool CopiaBloccoDati(FileWin FileOrg, FileWin FileDest, uint NumByte)
		{
			Cifra Cifratura = new Cifra();
			Cifratura.Init(NumByte ^ SEED_DATI_FILE);

			while (NumByte > 0)
			{
				byte[] Blocco = new byte[LUNG_BLOCCO];
				uint DaCopiare = Math.Min(LUNG_BLOCCO, NumByte);

				if (!FileOrg.Leggi(ref Blocco, DaCopiare))
					return false;

				Cifratura.Exec(Blocco, DaCopiare);

				if (!FileDest.Scrivi(Blocco, DaCopiare))
					return false;

				NumByte -= DaCopiare;
			}

			return true;
		}

		/// <summary>
		/// First each \/ pair becomes /, then every / becomes \; for example, a\/b/c gives a\b\c.
		/// </summary>
		private static void NormalizzaSlash(ref string Stringa)
		{
			CleanBackslashSlash(ref Stringa);
			ChangeChar(ref Stringa, BAD_SLASH, GOOD_SLASH);
		}

		private static void CleanBackslashSlash(ref string Stringa)
		{
			Stringa = Stringa.Replace("\\/", BAD_SLASH_STR);
		}

		private static void ChangeChar(ref string Stringa, char Orig, char Dest)
		{
			Stringa = Stringa.Replace(Orig, Dest);
		}

		/// <summary>
		/// Path for the file system: normalised as in the archive, then with the platform's
		/// separator.
		/// </summary>
		private static string PercorsoDisco(string Percorso)
		{
			NormalizzaSlash(ref Percorso);
			ChangeChar(ref Percorso, GOOD_SLASH, DISK_SLASH);
			return Percorso;
		}

		/// <summary>
		/// Each byte is widened to one char until the zero terminator, and the result is the number
		/// of bytes copied.
		/// </summary>
		private static uint StringaToUnicode(byte[] Stringa, out string StringaUni)
		{
			uint Indice = 0;
			StringaUni = "";

			while (Stringa[Indice] != 0)
				StringaUni += (char)Stringa[Indice++];

			return Indice;
		}

		#endregion
	}
}
