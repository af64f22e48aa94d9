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

        // Altri nomi usati dal programma di impacchettamento per gli stessi tipi: i moduli ad
        // albero (TipoProg.Albero) sono i moduli MMI, il setup e' il modulo di StopUpdate.
        MMIModule = Mmi,
        MTypeMMI = Mmi,
        GIGA3_SW = Mmi,
        StopUpdate = Setup,
        MTypeSetup = Setup,
        GIGA_MASTER = Program,
        MTypeCPU = Program,
        GIGA_SLAVE = Expansion,
        MTypeFlex = Expansion,
        NATION = Reserved,
        // Tipi senza corrispondenza nei moduli letti dai file .bin.
        HXMASTER = 11,
        HXSLAVE = 12,
        MTypeApplication = 13,
        MTypeProgram = 14,
        MTypeStartupPictures = 15,
        MTypeAnimationsArchive = 16,
        MTypePicturesArchive = 17,
        MTypeFontsArchive = 18,
        MTypeDatabaseArchive = 19,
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
