using System;

namespace VallaNex {
    /// <summary>Funzioni di utilità per le informazioni nell'intestazione del file</summary>
    public static class InfoData {
        /// <summary>
        /// Offsets inside the 32-byte header: the five date bytes fill 27 to 31, the last bytes of
        /// the header.
        /// </summary>
        private const uint InfoLungData = 5;
        private const uint InfoOffsetAnno = 27;
        private const uint InfoOffsetMese = 28;
        private const uint InfoOffsetGiorno = 29;
        private const uint InfoOffsetOra = 30;
        private const uint InfoOffsetMinuto = 31;
        private const uint InfoLunghezza = 32;

        /// <summary>Ritorna la lunghezza del campo data</summary>
        public static uint LungData { get { return InfoLungData; } }
        /// <summary>Ritorna la lunghezza dell'intestazione</summary>
        public static uint Lunghezza { get { return InfoLunghezza; } }
        /// <summary>Crea il nome 8.3 partendo dal nome completo</summary>
        /// <returns>Il nome nel formato 8.3</returns>
        public static string CalcolaNome83(string NomeCompleto, string Estensione) {
            int Indice;
            string NewNome;
            // Only backslash counts as a path separator; a name with forward slashes keeps its
            // folders.
            Indice = NomeCompleto.LastIndexOf('\\');
            if (Indice != -1) NewNome = NomeCompleto.Substring(Indice + 1); else NewNome = NomeCompleto;
            Indice = NewNome.LastIndexOf('.');
            // Drops the last extension only, so "a.b.c" becomes "a.b". The dot left inside can
            // make the result not a true 8.3 name.
            if (Indice != -1) NewNome = NewNome.Substring(0, Indice);
            // The base is cut to 8 characters, e.g. "C:\x\LongProgramName.bin" with "PRG" becomes
            // "LongProg.PRG". The extension is not shortened or validated.
            if (NewNome.Length > 8) NewNome = NewNome.Substring(0, 8);
            NewNome += "." + Estensione;
            return NewNome;
        }
        /// <summary>Estrae informazioni relative data e ora da un array di byte</summary>
        /// <param name="Info">Array di byte contenente le informazioni in formato binario</param>
        /// <returns>La data e ora correttamente assemblata</returns>
        public static System.DateTime EstraiDataOra(byte[] Info) {
            try {
                // The year byte counts from 2000, so 24 becomes 2024. Out-of-range fields, or an
                // array that is too short, fall through to the catch.
                System.DateTime Data =
                	new System.DateTime(2000 + (byte)Info.GetValue(InfoOffsetAnno),
                	                    (byte)Info.GetValue(InfoOffsetMese),
                	                    (byte)Info.GetValue(InfoOffsetGiorno),
                	                    (byte)Info.GetValue(InfoOffsetOra),
                	                    (byte)Info.GetValue(InfoOffsetMinuto), 0);
                return Data;
            } catch {
                // 1 January 1900 stands for a missing or invalid date.
                return new DateTime(1900,1,1,0,0,0);
            }
        }
        /// <summary>Inserisce data e ora come attributo di un file</summary>
        /// <param name="Info">Array di byte contenente le informazioni</param>
        public static void InserisciDataOra(ref byte[] Info) {
            System.DateTime Fileinfo;
            Fileinfo = System.DateTime.Now;
            // Only two year digits are stored; the reader always adds 2000, so years before 2000
            // would not come back the same. Seconds are not stored.
            Info[InfoOffsetAnno] = (byte)(Fileinfo.Year % 100);
            Info[InfoOffsetMese] = (byte)Fileinfo.Month;
            Info[InfoOffsetGiorno] = (byte)Fileinfo.Day;
            Info[InfoOffsetOra] = (byte)Fileinfo.Hour;
            Info[InfoOffsetMinuto] = (byte)Fileinfo.Minute;
        }
    }
}
