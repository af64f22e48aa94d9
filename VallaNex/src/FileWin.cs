/*
 * Wraps a single FileStream per instance and turns most stream exceptions into a false result,
 * while the static helpers test for and create folders and files. A caller opens the stream with
 * ApriInLettura, ApriPerAppendere or ApriInSovrascrittura, then positions, reads or writes, and
 * finally calls Chiudi. The instance methods use m_TrasfFile without a null check, so they need a
 * successful open first.
 */
using System.IO;

namespace VallaNex
{
	internal class FileWin
	{
		#region Variabili Standard

		System.IO.FileStream m_TrasfFile = null;

		internal System.IO.FileStream File => m_TrasfFile;

		#endregion

		#region Funzioni Statiche

		internal static bool EsisteCartella(string NomeCartella)
		{
			return System.IO.Directory.Exists(NomeCartella);
		}
		internal static bool CreaCartella(string NomeCartella)
		{
			try
			{
				System.IO.Directory.CreateDirectory(NomeCartella);
				return true;
			}
			catch
			{
				return false;
			}
		}
		/// <summary>
		/// Existence is tested by opening the file for reading, so a file that exists but cannot be
		/// opened also gives false.
		/// </summary>
		internal static bool Esiste(string NomeFile)
		{
			try {
				System.IO.FileStream Tmp = new System.IO.FileStream(NomeFile, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				Tmp.Close();
				return true;
			} catch {
				return false;
			}
		}

		#endregion

		#region Gestione File

		internal bool ApriInLettura(string NomeFile)
		{
			try
			{
				m_TrasfFile = new System.IO.FileStream(NomeFile, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				return true;
			}
			catch
			{
				return false;
			}
		}

		internal bool ApriPerAppendere(string NomeFile)
		{
			try
			{
				// FileMode.Append always positions the stream at the end of the file and creates
				// the file if it is missing.
				m_TrasfFile = new System.IO.FileStream(NomeFile, System.IO.FileMode.Append, System.IO.FileAccess.Write);
				return true;
			}
			catch
			{
				return false;
			}
		}

		internal bool ApriInSovrascrittura(string NomeFile)
		{
			try
			{
				// FileMode.Create truncates an existing file to zero length before writing.
				m_TrasfFile = new System.IO.FileStream(NomeFile, System.IO.FileMode.Create, System.IO.FileAccess.Write);
				return true;
			}
			catch
			{
				return false;
			}
		}

		internal uint Lunghezza() { return (uint)m_TrasfFile.Length; }

		internal uint Posizione() { return (uint)m_TrasfFile.Position; }

		internal bool PosizionaInizio() { return PosizionaDaInizio(0); }
		internal bool PosizionaDaInizio(long Offset)
		{
			try
			{
				m_TrasfFile.Seek(Offset, System.IO.SeekOrigin.Begin);
				return true;
			}
			catch
			{
				return false;
			}
		}
		internal bool PosizionaDaCorrente(long Offset)
		{
			try
			{
				m_TrasfFile.Seek(Offset, System.IO.SeekOrigin.Current);
				return true;
			}
			catch
			{
				return false;
			}
		}
		internal bool PosizionaDaFine(long Offset)
		{
			// This rejects offsets that would fall before the start. For example, with a length of
			// 100, an offset of -120 gives false and an offset of -20 moves to position 80.
			if (Offset < 0 && -Offset > m_TrasfFile.Length)
				return false;

			try
			{
				m_TrasfFile.Seek(m_TrasfFile.Length + Offset, System.IO.SeekOrigin.Begin);
				return true;
			}
			catch
			{
				return false;
			}
		}

		internal bool Leggi(ref byte[] DaLeggere, uint NumDaLeggere)
		{
			// One Read call is made, and any short count, including end of file, gives false;
			// TreeEdit's line readers rely on this to detect the end of input.
			if (m_TrasfFile.Read(DaLeggere, 0, (int)NumDaLeggere) != NumDaLeggere)
				return false;
			return true;
		}

		internal bool Scrivi(byte[] DaScrivere, uint NumDaScrivere)
		{
			try
			{
				m_TrasfFile.Write(DaScrivere, 0, (int)NumDaScrivere);
				return true;
			}
			catch
			{
				return false;
			}
		}

		internal bool Chiudi()
		{
			try
			{
				m_TrasfFile.Close();
				return true;
			}
			catch
			{
				return false;
			}
		}

		#endregion
	}
}
