/*
 * Dispenser models with their numeric codes, where each member without an explicit value takes the
 * previous code plus one.
 */
namespace VallaNex {
    /// <summary>Tipi di distrubutori supportati</summary>
    public enum DispenserType {
        Zenith = 0,
        StarFood = 1,
        GranMattino,
        Colibrì,
        Snakky,
        Kikko,
        SferaRondò,
        AstroOblòAstroP,
        AstroPMonocaldaia,
        SnakkySL,
        /// <summary>
        /// The explicit 11 leaves code 10 unnamed, since SnakkySL ends the first run at 9.
        /// </summary>
        k_Bar = 11,
        KikkoMax,
        SnakkyMax,
        Brio3,
        SferaSL,
        /// <summary>
        /// The explicit 17 skips 16, because SferaSL is 15.
        /// </summary>
        Koro = 17,
        SferaP,
        MiniSnakky,
        ColibrìTop,
        Korinto,
        Kobalto,
        Konvivio,
        SnakkyRy,
        KikkoRy,
        Diesis,
        SambaClassic, // 27
        Rock,
        SambaPlus,
        Canto,
        SambaTop,
        SambaClassicSL, // 32
        SambaTopSL,
        Solista,
        CantoP,
        CantoDalteno,
        Concerto, // 37
        MelodiaClassicTop,
        MelodiaClassicSL,
        Krea,
        CantoDaltenoES,
        CantoDaltenoP, // 42
        Festival,
        Opera,
        Karisma,
        ClickClick,
        /// <summary>
        /// Codes 47 to 52 have no name, because ClickClick is 46.
        /// </summary>
        BrioUpEpresso = 53,
        BrioUpDalteno,
        BrioUpInstant,
        BrioUpFreshBrew,
        Obmetec = 128,
        /// <summary>
        /// 256 and 257 lie beyond the 0 to 255 range of a single byte.
        /// </summary>
        NotFound = 256,
        Unknown = 257,
    }
}
