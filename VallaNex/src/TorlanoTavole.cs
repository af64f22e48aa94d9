namespace VallaNex {
    /// <summary>Conversioni di testo delle tavole dei moduli</summary>
    internal static class TorlanoTavole {
        /// <summary>
        /// Legge un testo a un byte per carattere da Inizio, fermandosi al primo byte zero, dopo
        /// Max caratteri o alla fine dell'array.
        /// </summary>
        internal static string ByteArrayToString(byte[] Dati, int Inizio, int Max) {
            string Testo = "";
            for (int i = Inizio; i < Dati.Length && i - Inizio < Max; i++) {
                if (Dati[i] == 0) {
                    break;
                }
                Testo += (char)Dati[i];
            }
            return Testo;
        }
    }
}
