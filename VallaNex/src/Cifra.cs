namespace VallaNex
{
	/// <summary>
	/// Codifica dei nomi e dei dati dell'archivio ad albero: ogni byte va in xor con un byte di una
	/// sequenza pseudocasuale nata dalla chiave di Init. La stessa Exec codifica e decodifica, e la
	/// sequenza prosegue da una chiamata all'altra, per cui la lunghezza dei blocchi in cui si
	/// dividono i dati non cambia il risultato.
	/// </summary>
	internal class Cifra
	{
		uint m_Stato;

		internal void Init(uint Chiave)
		{
			m_Stato = Chiave;
		}

		internal void Exec(byte[] Dati, uint NumDati)
		{
			for (uint Indice = 0; Indice < NumDati; Indice++)
			{
				// generatore congruenziale a 32 bit; si usa il byte alto, che ha il periodo piu` lungo
				m_Stato = m_Stato * 1664525 + 1013904223;
				Dati[Indice] ^= (byte)(m_Stato >> 24);
			}
		}
	}
}
