namespace VallaNex {
    /// <summary>Type of module</summary>
    public enum ModuleType {
        /// <summary>Program module with executable code</summary>
        Program = 0,
        /// <summary>Primary file</summary>
        Boot = 1,
        Data = 2,
        Setup = 3,
        Statistics = 4,
        Expansion = 5,
        NewProgram = 6,
        EvaDts = 7,
        Reserved = 8,
        Mmi = 9,
        Unknown = 10,
    }
    /// <summary>Enum per descrivere il sottotipo</summary>
    internal enum ModuleSubType {
        /// <summary>Modulo per file di altra natura</summary>
        Generic = 0,
        /// <summary>Bitmap</summary>
        Image = 1,
        /// <summary>Definizione di font</summary>
        Font = 2,
        /// <summary>Modulo sconosciuto</summary>
        Unknown = 3,
    }

}
