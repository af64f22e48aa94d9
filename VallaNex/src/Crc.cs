namespace VallaNex
{
	/// <summary>
	/// MSB-first CRC16 with zero initial value and no final xor; only CRC16_POLYNOMIAL is used by
	/// Calcola.
	/// </summary>
	internal class Crc
	{
		/*
		 * classe per il calcolo del crc
		 */

		const ushort		CRC16_POLYNOMIAL_1 = 0x8005;
		const ushort		CRC16_POLYNOMIAL_2 = 0x4003;
		const ushort		CRC16_POLYNOMIAL_3 = 0x1021;
		const ushort		CRC16_POLYNOMIAL_4 = 0x0811;
		const ushort		CRC16_POLYNOMIAL_5 = 0x8408;
		const ushort		CRC16_INIT_XOR_VALUE = 0x0;
		const ushort		CRC16_FINAL_XOR_VALUE = 0x0;
		const ushort		CRC16_POLYNOMIAL = 0x8005;

		ushort	m_Crc;

		public void Init()
		{
			/*
			 * Init del Crc
			 * 
			 * parametri:
			 * nessuno
			 * 
			 * valori di ritorno:
			 * nessuno
			 */

			m_Crc = 0;
		}

		/// <summary>
		/// Accumulates across calls, so data may be fed in chunks between Init and Leggi; NumDati
		/// must not exceed Dati.Length.
		/// </summary>
		public void Calcola(byte[] Dati, uint NumDati)
		{
			/*
			 * Calcolo del crc
			 * 
			 * parametri:
			 * Dati:	dati per il calcolo del crc
			 * NumDati: numero byte da calcolare
			 * 
			 * valori di ritorno:
			 * nessuno
			 */

			for (uint Count = 0; Count < NumDati; Count++)
			{
				// The byte is xored into the low 8 bits of the register, not the high 8 as in the
				// usual MSB-first form, so results differ from standard CRC16 tables.
				m_Crc ^= Dati[Count];
				for (uint Shift = 0; Shift < 8; Shift++)
				{
					if ((m_Crc & 0x8000) != 0)
					{
						m_Crc = (ushort)((m_Crc << 1) ^ CRC16_POLYNOMIAL);
					}
					else
					{
						m_Crc <<= 1;
					}
				}
			}
		}

		/// <summary>
		/// Leaves the value unchanged, matching the zero final xor.
		/// </summary>
		public void Quit()
		{
			/*
			 * fine del crc
			 * 
			 * parametri:
			 * nessuno
			 * 
			 * valori di ritorno:
			 * nessuno
			 */

			m_Crc = m_Crc;
		}

		public ushort Leggi()
		{
			/*
			 * Lettura del crc
			 * 
			 * parametri:
			 * nessuno
			 * 
			 * valori di ritorno:
			 * valore dell'ushort contenente il crc calcolato
			 */

			return m_Crc;
		}
	}
}
