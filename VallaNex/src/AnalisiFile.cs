/*
 * Reads a firmware container file and builds one ProgDescr per program it holds, each with its
 * load type, micro family, baud pair, slave addresses and a validity state. ScansioneContenutoFile
 * takes the 16-bit code from the last two bytes, high byte first, and looks it up in
 * g_TabProgrammi. A code whose entry is monolithic is treated as one program covering the whole
 * file minus its 4-byte crc-and-code trailer, unless the file ends in a closing directive;
 * everything else goes to a walker that reads 8-byte directives and data headers until each
 * program is closed. After the walk, every descriptor is completed from its own PARAMETRI fields
 * or from its table entry, and its CRC is checked up to its trailer. The layout structs at the end
 * convert to and from bytes through implicit byte[] operators. The m_pFile reader is shared by the
 * walker, the destination extractor and the CRC helpers, and the CRC helpers replace it only after
 * the walk has closed it.
 */
using System;
using System.Collections.Generic;

namespace VallaNex
{
    public partial class AnalisiFile
    {
        #region Costanti private
        // seed per il calcolo cifrato della cartella di destinazione
        private const uint SEED_DESTINAZIONI = 0x97A89BF6;

        // firma del blocco di direttiva
        internal const uint BLODIR_FIRMA_DIRETTIVA = 0xffffffff;

        // comandi per blocco direttiva
        internal const ushort BLODIR_COMANDO_CHIUSURA = 0xffff;
        /// <summary>
        /// Command values found in the Comando field of a directive whose Firma is
        /// BLODIR_FIRMA_DIRETTIVA. REMOTO has no payload and carries the slave address in
        /// Parametro. PARAMETRI, CAN and AUSILIARIO are followed by SParametriInvio (134 bytes),
        /// SParametriCan (8 bytes) and NUM_DATI_AUSILIARI (32) bytes. CHIUSURA, above, is followed
        /// by the 4-byte crc and code. The walker skips any other command by treating Parametro as
        /// the length of the whole block, directive included.
        /// </summary>
        internal const ushort BLODIR_COMANDO_REMOTO = 0x0000;
        internal const ushort BLODIR_COMANDO_PARAMETRI = 0x0001;
        internal const ushort BLODIR_COMANDO_CAN = 0x0002;
        internal const ushort BLODIR_COMANDO_AUSILIARIO = 0x0003;
        /// <summary>
        /// FILE and ALBERO appear inside the payload of a tree module rather than between blocks.
        /// The walker peeks an ALBERO directive at the start of a data payload, and
        /// EstrazionePrimaDestinazione expects a FILE directive right after the tree header.
        /// </summary>
        internal const ushort BLODIR_COMANDO_FILE = 0x0004; // file all'interno dell'albero
        internal const ushort BLODIR_COMANDO_ALBERO = 0x0005; // albero di file aggregato


        // velocita` di comunicazione
        private const int BAUD_MC68331 = 38400;
        /// <summary>
        /// Each program keeps a pair of rates in BaudCaricamento. For applications, index 0 takes
        /// the _PRIM rate and index 1 the _SEC rate, in LeggiBloccoProgramma and in the table
        /// factories alike.
        /// </summary>
        private const int BAUD_90F497_PRIM = 38400;
        private const int BAUD_90F497_SEC = 19200;
        private const int BAUD_90F549_PRIM = 38400;
        private const int BAUD_90F549_SEC = 19200;
        private const int BAUD_90F345_PRIM = 38400;
        private const int BAUD_90F345_SEC = 38400;
        private const int BAUD_96F338_PRIM = 38400;
        private const int BAUD_96F338_SEC = 38400;
        private const int BAUD_91F465_PRIM = 38400;
        private const int BAUD_91F465_SEC = 38400;
        /// <summary>
        /// For boot images the pair becomes the _BOOT rate at index 0 and the _POST_BIROM rate at
        /// index 1. For the 90F345 and 91F465 boot cases the parser fills index 1 from the _PRIM
        /// constant instead, which currently holds the same 38400 as the matching _POST_BIROM.
        /// </summary>
        private const int BAUD_90F497_BOOT = 4800;
        private const int BAUD_90F497_POST_BIROM = 9600;
        private const int BAUD_90F549_BOOT = 4800;
        private const int BAUD_90F549_POST_BIROM = 9600;
        private const int BAUD_90F345_BOOT = 4800;
        private const int BAUD_90F345_POST_BIROM = 38400;
        private const int BAUD_96F338_BOOT = 19200;
        private const int BAUD_96F338_POST_BIROM = 38400;
        private const int BAUD_91F465_BOOT = 9600;
        private const int BAUD_91F465_POST_BIROM = 38400;

        private const int AUSILIARI_MAX_LUNGHEZZA = 128;

        // offset dei dati all'interno del blocco direttiva di informazione
        private const uint PROG_DESCR_MAX_LUNGHEZZA = 128;
        /// <summary>
        /// Exact payload size of an AUSILIARIO directive and of SAusiliario, 32 bytes, copied into
        /// the start of the 128-byte ProgDescr.DatiAusiliari; the rest of that buffer stays zero.
        /// PROG_DESCR_MAX_LUNGHEZZA, above, must stay equal to SParametriInvio.DescrLunghezza,
        /// because the SParametriInvio conversions allocate with one and loop with the other.
        /// </summary>
        private const uint NUM_DATI_AUSILIARI = 32;

        // quantita` di dati caricati per blocco nella procedura di calcolo crc
        private const uint LUNG_BLOCCO = 8192;

        // definizione degli indirizzi degli slave
        internal const uint INDIRIZZO_SLAVE_NON_DEFINITO = 0x00000000;
        #endregion

        #region Indirizzi e indici delle tabelle

        // indirizzi standard degli slave
        private const uint SK_NESSUNO = 0xffffffff;
        /// <summary>
        /// Default slave addresses, placed as the first element of a table entry's IndirizziCan.
        /// Several names resolve to one value (the Astro, Canto, Samba and Concerto families, among
        /// others). Some unrelated names also share a number: SK_MAK_SAMBA_TOP_SL and SK_MAK_MICHOS
        /// are both 0x40c, and SK_MAK_SOLISTA and SK_CARD_611 are both 0x40b. An address therefore
        /// cannot be mapped back to a single program.
        /// </summary>
        private const uint SK_INTERFACCIA_CAN = 0x300;
        private const uint SK_SNIFFER_CAN = 0x302;
        private const uint SK_BOOTLOADER = 0x303;
        private const uint SK_SNIX = 0x304;
        /// <summary>
        /// The BOOTH range spans 0x380 to 0x38f, sixteen addresses; the table entry for COD_BOOTH
        /// uses the first one.
        /// </summary>
        private const uint SK_BOOTH_PRIMO = 0x380;
        private const uint SK_BOOTH_ULTIMO = 0x38f;
        private const uint SK_MAK_KIKKO = 0x400;
        private const uint SK_MAK_KIKKO_DALTENO = SK_MAK_KIKKO;
        private const uint SK_MAK_ASTRO = 0x401;
        private const uint SK_MAK_ASTRO_TRENI = SK_MAK_ASTRO;
        private const uint SK_MAK_ASTRO_P = SK_MAK_ASTRO;
        private const uint SK_MAK_ASTRO_DALTENO = SK_MAK_ASTRO;
        private const uint SK_MAK_ASTRO_P_DALTENO = SK_MAK_ASTRO;
        private const uint SK_MAK_MATRIX = SK_MAK_ASTRO;
        private const uint SK_MAK_ASTRO_BRIRAVIA = SK_MAK_ASTRO;
        /// <summary>
        /// The _LIKE names are placed by the factories as the second element of IndirizziCan, so
        /// they end up in the PredefinitoSecondario slot of each program built from those
        /// factories.
        /// </summary>
        private const uint SK_MAK_KIKKO_LIKE = 0x402;
        private const uint SK_MAK_KIKKO_MAX = 0x403;
        private const uint SK_MAK_KIKKO_MAX_DALTENO = SK_MAK_KIKKO_MAX;
        private const uint SK_MAK_BRIO3 = 0x404;
        private const uint SK_MAK_BRIO3_DALTENO = SK_MAK_BRIO3;
        private const uint SK_MAK_KOBALTO = 0x405;
        private const uint SK_MAK_KONVIVIO = SK_MAK_KOBALTO;
        private const uint SK_CPU_KIKKO = 0x480;
        private const uint SK_CPU_KIKKO_DALTENO = SK_CPU_KIKKO;
        private const uint SK_CPU_ASTRO = 0x481;
        private const uint SK_CPU_ASTRO_TRENI = SK_CPU_ASTRO;
        private const uint SK_CPU_ASTRO_P = SK_CPU_ASTRO;
        private const uint SK_CPU_ASTRO_DALTENO = SK_CPU_ASTRO;
        private const uint SK_CPU_ASTRO_P_DALTENO = SK_CPU_ASTRO;
        private const uint SK_CPU_MATRIX = SK_CPU_ASTRO;
        private const uint SK_CPU_ASTRO_BRIRAVIA = SK_CPU_ASTRO;
        private const uint SK_SNAKKY = 0x482;
        private const uint SK_SNAKKY_SL = 0x483;
        private const uint SK_SFERA = 0x484;
        private const uint SK_SFERA_P = SK_SFERA;
        private const uint SK_CPU_KIKKO_LIKE = 0x485;
        private const uint SK_MINI_SFERA = 0x486;
        private const uint SK_SFERA_SL = SK_MINI_SFERA;
        private const uint SK_SNAKKY_MAX = 0x487;
        private const uint SK_CPU_KIKKO_MAX = 0x489;
        private const uint SK_CPU_KIKKO_MAX_DALTENO = SK_CPU_KIKKO_MAX;
        private const uint SK_CPU_BRIO3 = 0x48a;
        private const uint SK_CPU_BRIO3_DALTENO = SK_CPU_BRIO3;
        private const uint SK_SNAKKY_MINI = 0x48b;
        private const uint SK_CPU_KOBALTO = 0x48c;
        private const uint SK_CPU_KONVIVIO = SK_CPU_KOBALTO;
        private const uint SK_CPU_NEW_INSTANT = 0x48f;
        private const uint SK_KORO = 0x488;
        private const uint SK_KORO_LIKE = 0x490;
        private const uint SK_COLIBRI_TOP = 0x48d;
        private const uint SK_DIESIS = 0x48e;
        private const uint SK_CPU_CANTO = 0x492;
        private const uint SK_CPU_CANTO_DALTENO = SK_CPU_CANTO;
        private const uint SK_CPU_CANTO_P = SK_CPU_CANTO;
        private const uint SK_CPU_CANTO_P_DALTENO = SK_CPU_CANTO;
        private const uint SK_CPU_CANTO_DALTENO_ES = SK_CPU_CANTO;
        private const uint SK_CPU_SAMBA = 0x493;
        private const uint SK_CPU_SAMBA_P = SK_CPU_SAMBA;
        private const uint SK_CPU_SAMBA_TOP = SK_CPU_SAMBA;
        private const uint SK_SAMBA_CLASSIC = 0x494;
        private const uint SK_SAMBA_CLASSIC_SL = 0x496;
        private const uint SK_CPU_SAMBA_TOP_SL = 0x497;
        private const uint SK_MELODIA_CLASSIC = 0x49a;
        private const uint SK_MELODIA_CLASSIC_SL = 0x49c;
        private const uint SK_MAK_NEW_INSTANT = 0x406;
        private const uint SK_MAK_CANTO = 0x407;
        private const uint SK_MAK_CANTO_DALTENO = SK_MAK_CANTO;
        private const uint SK_MAK_CANTO_P = SK_MAK_CANTO;
        private const uint SK_MAK_CANTO_P_DALTENO = SK_MAK_CANTO;
        private const uint SK_MAK_CANTO_DALTENO_ES = SK_MAK_CANTO;
        private const uint SK_MAK_SAMBA = 0x408;
        private const uint SK_MAK_SAMBA_P = SK_MAK_SAMBA;
        private const uint SK_MAK_SAMBA_TOP = SK_MAK_SAMBA;
        private const uint SK_MAK_SAMBA_TOP_SL = 0x40c;
        private const uint SK_MAK_SOLISTA = 0x40b;
        private const uint SK_MAK_CONCERTO = 0x40e;
        private const uint SK_MAK_OPERA = SK_MAK_CONCERTO;
        private const uint SK_MAK_OPERA_FBI = SK_MAK_CONCERTO;
        private const uint SK_MAK_CONCERTO_CIRIL = SK_MAK_CONCERTO;
        private const uint SK_CPU_SOLISTA = 0x495;
        private const uint SK_CPU_CONCERTO = 0x499;
        private const uint SK_CPU_OPERA = SK_CPU_CONCERTO;
        private const uint SK_CPU_OPERA_FBI = SK_CPU_CONCERTO;
        private const uint SK_CPU_CONCERTO_CIRIL = SK_CPU_CONCERTO;
        private const uint SK_MAK_FESTIVAL = 0x414;
        private const uint SK_CPU_FESTIVAL = 0x49f;
        private const uint SK_MAK_CLICK_CLICK = 0x412;
        private const uint SK_CPU_CLICK_CLICK = 0x49e;
        private const uint SK_MAK_NEW_HORECA = 0x410;
        private const uint SK_MAK_MICHOS = 0x40c;
        /// <summary>
        /// Card addresses used as the secondary default by the factory that carries the same
        /// number; for example, TabProgAppCpu556 pairs the program's own address with SK_CARD_556
        /// (0x491).
        /// </summary>
        private const uint SK_CARD_555 = 0x409;
        private const uint SK_CARD_556 = 0x491;
        private const uint SK_CARD_558 = 0x40a;
        private const uint SK_CARD_575 = 0x40d;
        private const uint SK_CARD_576 = 0x498;
        private const uint SK_CARD_576_8M = 0x49d;
        private const uint SK_CARD_589 = 0x40f;
        private const uint SK_CARD_595 = 0x413;
        private const uint SK_CARD_602 = 0x411;
        private const uint SK_CARD_611 = 0x40b;

        // indirizzi standard per numeratori da 7600
        private const uint SK_LORLAVIO_7600 = 0x600;
        /// <summary>
        /// The two 7600 ranges span four addresses each, 0x700..0x703 and 0x704..0x707. The PIC
        /// entries for SB and ND use the first address of their range.
        /// </summary>
        private const uint SK_SIGMA_LORLAVIO_7600_PRIMO = 0x700;
        private const uint SK_SIGMA_LORLAVIO_7600_ULTIMO = 0x703;
        private const uint SK_SIGMA_NEW_DISPENSER_PRIMO = 0x704;
        private const uint SK_SIGMA_NEW_DISPENSER_ULTIMO = 0x707;


        // indici degli indirizzi da ritorno
        private const uint SK_LORLAVIO_VMC = 0x000a;
        /// <summary>
        /// Small values used as the primary address of PIC table entries. FB has two values, and
        /// the table uses SK_LORLAVIO_FB_1.
        /// </summary>
        private const uint SK_LORLAVIO_SPC = 0x000b;
        private const uint SK_LORLAVIO_FB_1 = 0x000f;
        private const uint SK_LORLAVIO_ES = 0x0010;
        private const uint SK_LORLAVIO_FB_2 = 0x0011;

        #endregion

        #region Codici

        // codice di alcuni programmi per cui serve sapere un valore specifico
        private const uint SK_TOUCH_SCREEN = 0x049B;

        // codici per il caricamento immagini dei boot, indipendenti da architettura
        private const ushort COD_BOOT_FUJITSU_549 = 0x0030;
        /// <summary>
        /// Codes that pre-3.0 programs carry in their trailer for the two old boot images.
        /// LeggiProgrammaPre30 rewrites them to the 0xff30/0xff31 codes so that the lookup lands on
        /// the BootOldFujitsu entries. For example, a trailer ending 00 30 gives Codice 0x0030,
        /// which becomes COD_BOOT_OLD_FUJITSU_549 (0xff30).
        /// </summary>
        private const ushort COD_BOOT_FUJITSU_497 = 0x0031;

        // codici tabella programmi
        private const ushort COD_ZENITH = 0;
        /// <summary>
        /// Program codes, compared with the 16-bit value in the last two bytes of a program
        /// trailer. Lookups in g_TabProgrammi stop at the first entry with the code, so a code
        /// listed twice hides its later entry. The Zenith, Starfood and Zenith Dalteno codes are
        /// the table's only monolithic entries, all built with TabProg68331.
        /// </summary>
        private const ushort COD_STARFOOD = 1;
        private const ushort COD_ZENITH_DALTENO = 2;
        private const ushort COD_SNAKKY = 16;
        private const ushort COD_KIKKO_CPU = 17;
        private const ushort COD_KIKKO_MACCHINA = 18;
        private const ushort COD_INTERFACCIA_CAN = 19;
        private const ushort COD_ASTRO_CPU = 20;
        private const ushort COD_ASTRO_MACCHINA = 21;
        private const ushort COD_SFERA = 22;
        private const ushort COD_BOOTH = 23;
        private const ushort COD_SNAKKY_SL = 24;
        private const ushort COD_ASTRO_TRENI_CPU = 25;
        private const ushort COD_ASTRO_TRENI_MACCHINA = 26;
        private const ushort COD_ASTRO_P_CPU = 27;
        private const ushort COD_ASTRO_P_MACCHINA = 28;
        private const ushort COD_SNIFFER_CAN = 29;
        private const ushort COD_BOOTLOADER = 30;
        private const ushort COD_ASTRO_DALTENO_CPU = 31;
        private const ushort COD_ASTRO_DALTENO_MACCHINA = 32;
        private const ushort COD_SFERA_P = 33;
        private const ushort COD_MATRIX_CPU = 34;
        private const ushort COD_MATRIX_MACCHINA = 35;
        private const ushort COD_BRIRAVIA_CPU = 36;
        private const ushort COD_BRIRAVIA_MACCHINA = 37;
        private const ushort COD_SNIX = 38;
        private const ushort COD_KORO = 39;
        private const ushort COD_KIKKO_DALTENO_CPU = 40;
        private const ushort COD_KIKKO_DALTENO_MACCHINA = 41;
        private const ushort COD_SNAKKY_MAX = 42;
        private const ushort COD_SFERA_SL = 43;
        private const ushort COD_KIKKO_MAX_CPU = 44;
        private const ushort COD_KIKKO_MAX_MACCHINA = 45;
        private const ushort COD_BRIO3_CPU = 46;
        private const ushort COD_BRIO3_MACCHINA = 47;

        /// <summary>
        /// Boot image codes; those present in the table are built with TabProgBoot549 or
        /// TabProgBoot497, which set Boot true so that GetTipoModulo reports TipoProg.Boot.
        /// </summary>
        private const ushort COD_BOOT_SNAKKY = 48;
        private const ushort COD_BOOT_KIKKO_CPU = 49;
        private const ushort COD_BOOT_KIKKO_MACCHINA = 50;
        private const ushort COD_BOOT_SCHEDA_480 = 51;
        private const ushort COD_BOOT_ASTRO_CPU = 52;
        private const ushort COD_BOOT_ASTRO_MACCHINA = 53;
        private const ushort COD_BOOT_SFERA = 54;
        private const ushort COD_BOOT_BOOTH = 55;
        private const ushort COD_BOOT_SNAKKY_SL = 56;
        private const ushort COD_BOOT_ASTRO_TRENI_CPU = 57;
        private const ushort COD_BOOT_ASTRO_TRENI_MACCHINA = 58;
        private const ushort COD_BOOT_ASTRO_P_CPU = 59;
        private const ushort COD_BOOT_ASTRO_P_MACCHINA = 60;
        private const ushort COD_BOOT_SNIFFER_CAN = 61;
        private const ushort COD_BOOT_BOOTLOADER = 64;
        /// <summary>
        /// The remapping applies only to pre-3.0 programs. Because 0x0030 and 0x0031 equal
        /// COD_BOOT_SNAKKY (48) and COD_BOOT_KIKKO_CPU (49), those codes resolve to the
        /// BootOldFujitsu entries after a bare trailer, but to the Snakky and Kikko CPU boot
        /// entries when the program is closed by a CHIUSURA directive.
        /// </summary>
        private const ushort COD_BOOT_OLD_FUJITSU_549 = 0xff30;
        private const ushort COD_BOOT_OLD_FUJITSU_497 = 0xff31;

        private const ushort COD_ASTRO_P_DALTENO_CPU = 128;
        private const ushort COD_ASTRO_P_DALTENO_MACCHINA = 129;
        private const ushort COD_SNAKKY_MINI = 130;
        private const ushort COD_KOBALTO_CPU = 131;
        private const ushort COD_KOBALTO_MACCHINA = 132;
        private const ushort COD_COLIBRI_TOP = 133;
        private const ushort COD_BRIO3_DALTENO_CPU = 134;
        private const ushort COD_BRIO3_DALTENO_MACCHINA = 135;
        private const ushort COD_KONVIVIO_CPU = 136;
        private const ushort COD_KONVIVIO_MACCHINA = 137;
        private const ushort COD_DIESIS = 138;
        private const ushort COD_NEW_INSTANT_MACCHINA = 139;
        private const ushort COD_NEW_INSTANT_CPU = 140;
        private const ushort COD_CANTO_CPU = 141;
        private const ushort COD_CANTO_MACCHINA = 142;
        private const ushort COD_SAMBA_CPU = 143;
        private const ushort COD_SAMBA_MACCHINA = 144;
        private const ushort COD_SAMBA_P_CPU = 145;
        private const ushort COD_SAMBA_P_MACCHINA = 146;
        private const ushort COD_SAMBA_CLASSIC = 147;
        private const ushort COD_KIKKO_MAX_DALTENO_CPU = 148;
        private const ushort COD_KIKKO_MAX_DALTENO_MACCHINA = 149;
        private const ushort COD_SAMBA_TOP_CPU = 150;
        private const ushort COD_SAMBA_TOP_MACCHINA = 151;
        private const ushort COD_SOLISTA_CPU = 152;
        private const ushort COD_SOLISTA_MACCHINA = 153;
        private const ushort COD_CANTO_DALTENO_CPU = 154;
        private const ushort COD_CANTO_DALTENO_MACCHINA = 155;
        private const ushort COD_CANTO_P_CPU = 156;
        private const ushort COD_CANTO_P_MACCHINA = 157;
        private const ushort COD_SAMBA_CLASSIC_SL = 158;
        private const ushort COD_SAMBA_TOP_SL_CPU = 159;
        private const ushort COD_SAMBA_TOP_SL_MACCHINA = 160;
        private const ushort COD_CONCERTO_CPU = 161;
        private const ushort COD_CONCERTO_MACCHINA = 162;
        private const ushort COD_MELODIA_CLASSIC = 163;
        private const ushort COD_NEW_HORECA_MACCHINA = 164;
        private const ushort COD_MELODIA_CLASSIC_SL = 165;
        private const ushort COD_CANTO_DALTENO_ES_CPU = 166;
        private const ushort COD_CANTO_DALTENO_ES_MACCHINA = 167;
        private const ushort COD_CLICK_CLICK_CPU = 168;
        private const ushort COD_CLICK_CLICK_MACCHINA = 169;
        private const ushort COD_CANTO_P_DALTENO_CPU = 170;
        private const ushort COD_CANTO_P_DALTENO_MACCHINA = 171;
        private const ushort COD_FESTIVAL_CPU = 172;
        private const ushort COD_FESTIVAL_MACCHINA = 173;
        private const ushort COD_MICHOS_MACCHINA = 174;
        private const ushort COD_OPERA_CPU = 175;
        private const ushort COD_OPERA_MACCHINA = 176;
        private const ushort COD_OPERA_FBI_CPU = 177;
        private const ushort COD_OPERA_FBI_MACCHINA = 178;
        private const ushort COD_CONCERTO_CIRIL_CPU = 179;
        private const ushort COD_CONCERTO_CIRIL_MACCHINA = 180;

        /// <summary>
        /// Codes with the 0x1000 bit set. COD_LORLAVIO_7600 is built with TabProgAppCpu549, while
        /// the other six are PIC entries.
        /// </summary>
        private const ushort COD_LORLAVIO_7600 = 0x1000;
        private const ushort COD_LORLAVIO_VMC = 0x1020;
        private const ushort COD_LORLAVIO_SPC = 0x1021;
        private const ushort COD_LORLAVIO_FB = 0x1022;
        private const ushort COD_LORLAVIO_ES = 0x1023;
        private const ushort COD_LORLAVIO_SB = 0x1024;
        private const ushort COD_LORLAVIO_ND = 0x1025;

        #endregion

        // tabella programmi riconosciuti
        private readonly SProgElem[] g_TabProgrammi = new SProgElem[]
        {
            SProgElem.TabProg68331(COD_ZENITH, DescrDa.Zenith),
            SProgElem.TabProg68331(COD_STARFOOD, DescrDa.Starfood),
            SProgElem.TabProg68331(COD_ZENITH_DALTENO, DescrDa.ZenithDalteno),

            // programmi per 90F549
            SProgElem.TabProgAppCpu549(COD_SNAKKY, DescrDa.Snakky, SK_SNAKKY),
            SProgElem.TabProgAppCpu549(COD_KIKKO_CPU, DescrDa.KikkoCpu, SK_CPU_KIKKO),
            SProgElem.TabProgAppEng549(COD_KIKKO_MACCHINA, DescrDa.KikkoMacchina, SK_MAK_KIKKO),
            SProgElem.TabProgAppCpu549(COD_ASTRO_CPU, DescrDa.AstroCpu, SK_CPU_ASTRO),
            SProgElem.TabProgAppEng549(COD_ASTRO_MACCHINA, DescrDa.AstroMacchina, SK_MAK_ASTRO),
            SProgElem.TabProgAppCpu549(COD_SFERA, DescrDa.Sfera, SK_SFERA),
            SProgElem.TabProgAppCpu549(COD_SNAKKY_SL, DescrDa.SnakkySl, SK_SNAKKY_SL),
            SProgElem.TabProgAppCpu549(COD_ASTRO_TRENI_CPU, DescrDa.AstroTreniCpu, SK_CPU_ASTRO_TRENI),
            SProgElem.TabProgAppEng549(COD_ASTRO_TRENI_MACCHINA, DescrDa.AstroTreniMacchina, SK_MAK_ASTRO_TRENI),
            SProgElem.TabProgAppCpu549(COD_ASTRO_P_CPU, DescrDa.AstroPCpu, SK_CPU_ASTRO_P),
            SProgElem.TabProgAppEng549(COD_ASTRO_P_MACCHINA, DescrDa.AstroPMacchina, SK_MAK_ASTRO_P),
            SProgElem.TabProgAppCpu549(COD_SNIFFER_CAN, DescrDa.SnifferCan, SK_SNIFFER_CAN),
            SProgElem.TabProgAppCpu549(COD_ASTRO_DALTENO_CPU, DescrDa.AstroDaltenoCpu, SK_CPU_ASTRO_DALTENO),
            SProgElem.TabProgAppEng549(COD_ASTRO_DALTENO_MACCHINA, DescrDa.AstroDaltenoMacchina, SK_MAK_ASTRO_DALTENO),
            SProgElem.TabProgAppCpu549(COD_SFERA_P, DescrDa.SferaP, SK_SFERA_P),
            SProgElem.TabProgAppCpu549(COD_MATRIX_CPU, DescrDa.MatrixCpu, SK_CPU_MATRIX),
            SProgElem.TabProgAppEng549(COD_MATRIX_MACCHINA, DescrDa.MatrixMacchina, SK_MAK_MATRIX),
            SProgElem.TabProgAppCpu549(COD_BRIRAVIA_CPU, DescrDa.BriraviaCpu, SK_CPU_ASTRO_BRIRAVIA),
            SProgElem.TabProgAppEng549(COD_BRIRAVIA_MACCHINA, DescrDa.BriraviaMacchina, SK_MAK_ASTRO_BRIRAVIA),
            SProgElem.TabProgAppKoro549(COD_KORO, DescrDa.Koro, SK_KORO),
            SProgElem.TabProgAppCpu549(COD_KIKKO_DALTENO_CPU, DescrDa.KikkoDaltenoCpu, SK_CPU_KIKKO_DALTENO),
            SProgElem.TabProgAppEng549(COD_KIKKO_DALTENO_MACCHINA, DescrDa.KikkoDaltenoMacchina, SK_MAK_KIKKO_DALTENO),
            SProgElem.TabProgAppCpu549(COD_SNAKKY_MAX, DescrDa.SnakkyMax, SK_SNAKKY_MAX),
            SProgElem.TabProgAppCpu549(COD_SFERA_SL, DescrDa.SferaSl, SK_SFERA_SL),
            SProgElem.TabProgAppCpu549(COD_KIKKO_MAX_CPU, DescrDa.KikkoMaxCpu, SK_CPU_KIKKO_MAX),
            SProgElem.TabProgAppEng549(COD_KIKKO_MAX_MACCHINA, DescrDa.KikkoMaxMacchina, SK_MAK_KIKKO_MAX),
            SProgElem.TabProgAppCpu549(COD_BRIO3_CPU, DescrDa.Brio3Cpu, SK_CPU_BRIO3),
            SProgElem.TabProgAppEng549(COD_BRIO3_MACCHINA, DescrDa.Brio3Macchina, SK_MAK_BRIO3),
            SProgElem.TabProgAppCpu549(COD_ASTRO_P_DALTENO_CPU, DescrDa.AstroPDaltenoCpu, SK_CPU_ASTRO_P_DALTENO),
            SProgElem.TabProgAppEng549(COD_ASTRO_P_DALTENO_MACCHINA, DescrDa.AstroPDaltenoMacchina, SK_MAK_ASTRO_P_DALTENO),
            SProgElem.TabProgAppCpu345(COD_SNAKKY_MINI, DescrDa.SnakkyMini, SK_SNAKKY_MINI),
            SProgElem.TabProgAppCpu549(COD_KOBALTO_CPU, DescrDa.KobaltoCpu, SK_CPU_KOBALTO),
            SProgElem.TabProgAppEng549(COD_KOBALTO_MACCHINA, DescrDa.KobaltoMacchina, SK_MAK_KOBALTO),
            SProgElem.TabProgAppKoro345(COD_COLIBRI_TOP, DescrDa.ColibriTop, SK_COLIBRI_TOP),
            SProgElem.TabProgAppCpu549(COD_BRIO3_DALTENO_CPU, DescrDa.Brio3DaltenoCpu, SK_CPU_BRIO3_DALTENO),
            SProgElem.TabProgAppEng549(COD_BRIO3_DALTENO_MACCHINA, DescrDa.Brio3DaltenoMacchina, SK_MAK_BRIO3_DALTENO),
            SProgElem.TabProgAppCpu549(COD_KONVIVIO_CPU, DescrDa.KonvivioCpu, SK_CPU_KONVIVIO),
            SProgElem.TabProgAppEng549(COD_KONVIVIO_MACCHINA, DescrDa.KonvivioMacchina, SK_MAK_KONVIVIO),
            SProgElem.TabProgAppCpu549(COD_KIKKO_MAX_DALTENO_CPU, DescrDa.KikkoMaxDaltenoCpu, SK_CPU_KIKKO_MAX_DALTENO),
            SProgElem.TabProgAppEng549(COD_KIKKO_MAX_DALTENO_MACCHINA, DescrDa.KikkoMaxDaltenoMacchina, SK_MAK_KIKKO_MAX_DALTENO),
            SProgElem.TabProgAppCpu549(COD_LORLAVIO_7600, DescrDa.Obmetec7xxx, SK_LORLAVIO_7600),

            // programmi per 90F345
            SProgElem.TabProgAppCpu556(COD_DIESIS, DescrDa.Diesis, SK_DIESIS),
            SProgElem.TabProgAppCpu345(COD_NEW_INSTANT_CPU, DescrDa.NewInstantCpu, SK_CPU_NEW_INSTANT),
            SProgElem.TabProgAppEng345(COD_NEW_INSTANT_MACCHINA, DescrDa.NewInstantMacchina, SK_MAK_NEW_INSTANT),
            SProgElem.TabProgAppCpu556(COD_CANTO_CPU, DescrDa.CantoCpu, SK_CPU_CANTO),
            SProgElem.TabProgAppEng555(COD_CANTO_MACCHINA, DescrDa.CantoMacchina, SK_MAK_CANTO),
            SProgElem.TabProgAppCpu556(COD_SAMBA_CPU, DescrDa.SambaCpu, SK_CPU_SAMBA),
            SProgElem.TabProgAppEng558(COD_SAMBA_MACCHINA, DescrDa.SambaMacchina, SK_MAK_SAMBA),
            SProgElem.TabProgAppCpu556(COD_SAMBA_P_CPU, DescrDa.SambaPCpu, SK_CPU_SAMBA_P),
            SProgElem.TabProgAppEng558(COD_SAMBA_P_MACCHINA, DescrDa.SambaPMacchina, SK_MAK_SAMBA_P),
            SProgElem.TabProgAppCpu556(COD_SAMBA_CLASSIC, DescrDa.SambaClassic, SK_SAMBA_CLASSIC),
            SProgElem.TabProgAppCpu556(COD_SAMBA_TOP_CPU, DescrDa.SambaTopCpu, SK_CPU_SAMBA_TOP),
            SProgElem.TabProgAppEng558(COD_SAMBA_TOP_MACCHINA, DescrDa.SambaTopMacchina, SK_MAK_SAMBA_TOP),
            SProgElem.TabProgAppCpu556(COD_SAMBA_CLASSIC_SL, DescrDa.SambaClassicSl, SK_SAMBA_CLASSIC_SL),
            SProgElem.TabProgAppCpu556(COD_SAMBA_TOP_SL_CPU, DescrDa.SambaTopSlCpu, SK_CPU_SAMBA_TOP_SL),
            SProgElem.TabProgAppEng558(COD_SAMBA_TOP_SL_MACCHINA, DescrDa.SambaTopSlMacchina, SK_MAK_SAMBA_TOP_SL),
            SProgElem.TabProgAppCpu556(COD_CANTO_DALTENO_CPU, DescrDa.CantoDaltenoCpu, SK_CPU_CANTO_DALTENO),
            SProgElem.TabProgAppEng555(COD_CANTO_DALTENO_MACCHINA, DescrDa.CantoDaltenoMacchina, SK_MAK_CANTO_DALTENO),
            SProgElem.TabProgAppCpu556(COD_CANTO_P_CPU, DescrDa.CantoPCpu, SK_CPU_CANTO_P),
            SProgElem.TabProgAppEng555(COD_CANTO_P_MACCHINA, DescrDa.CantoPMacchina, SK_MAK_CANTO_P),
            SProgElem.TabProgAppCpu556(COD_CONCERTO_CPU, DescrDa.ConcertoCpu, SK_CPU_CONCERTO),
            SProgElem.TabProgAppCpu556(COD_MELODIA_CLASSIC, DescrDa.MelodiaClassic, SK_MELODIA_CLASSIC),
            SProgElem.TabProgAppCpu556(COD_MELODIA_CLASSIC_SL, DescrDa.MelodiaClassicSl, SK_MELODIA_CLASSIC_SL),
            SProgElem.TabProgAppCpu556(COD_CANTO_DALTENO_ES_CPU, DescrDa.CantoDaltenoEsCpu, SK_CPU_CANTO_DALTENO),
            SProgElem.TabProgAppEng555(COD_CANTO_DALTENO_ES_MACCHINA, DescrDa.CantoDaltenoEsMacchina, SK_MAK_CANTO_DALTENO),
            SProgElem.TabProgAppCpu556(COD_CANTO_P_DALTENO_CPU, DescrDa.CantoPDaltenoCpu, SK_CPU_CANTO_P_DALTENO),
            SProgElem.TabProgAppEng555(COD_CANTO_P_DALTENO_MACCHINA, DescrDa.CantoPDaltenoMacchina, SK_MAK_CANTO_P_DALTENO),
            SProgElem.TabProgAppCpu556(COD_FESTIVAL_CPU, DescrDa.FestivalCpu, SK_CPU_FESTIVAL),
            SProgElem.TabProgAppCpu556(COD_OPERA_CPU, DescrDa.OperaCpu, SK_CPU_OPERA),
            SProgElem.TabProgAppCpu556(COD_OPERA_FBI_CPU, DescrDa.OperaFbiCpu, SK_CPU_OPERA_FBI),
            SProgElem.TabProgAppEng555(COD_OPERA_FBI_MACCHINA, DescrDa.OperaFbiMacchina, SK_MAK_OPERA_FBI),
            SProgElem.TabProgAppCpu556(COD_CONCERTO_CIRIL_CPU, DescrDa.ConcertoCirillicoCpu, SK_CPU_CONCERTO_CIRIL),

            // programmi per 96F338
            SProgElem.TabProgAppCpu576(COD_SOLISTA_CPU, DescrDa.SolistaCpu, SK_CPU_SOLISTA),
            SProgElem.TabProgAppEng575(COD_SOLISTA_MACCHINA, DescrDa.SolistaMacchina, SK_MAK_SOLISTA),
            SProgElem.TabProgAppEng575(COD_CONCERTO_MACCHINA, DescrDa.ConcertoMacchina, SK_MAK_CONCERTO),
            SProgElem.TabProgAppCpu576_8M(COD_CLICK_CLICK_CPU, DescrDa.ClickClickCpu, SK_CPU_CLICK_CLICK),
            SProgElem.TabProgAppEng595(COD_FESTIVAL_MACCHINA, DescrDa.FestivalMacchina, SK_MAK_FESTIVAL),
            SProgElem.TabProgAppEng575(COD_OPERA_MACCHINA, DescrDa.OperaMacchina, SK_MAK_OPERA),
            SProgElem.TabProgAppEng575(COD_CONCERTO_CIRIL_MACCHINA, DescrDa.ConcertoCirillicoMacchina, SK_MAK_CONCERTO_CIRIL),
            
            // programmi per 91F465
            SProgElem.TabProgAppEng589(COD_NEW_HORECA_MACCHINA, DescrDa.KarismaMacchina, SK_MAK_NEW_HORECA),
            SProgElem.TabProgAppEng602(COD_CLICK_CLICK_MACCHINA, DescrDa.ClickClickMacchina, SK_MAK_CLICK_CLICK),
            SProgElem.TabProgAppEng611(COD_MICHOS_MACCHINA, DescrDa.MichosMacchina, SK_MAK_MICHOS),
            
            // programmi sperimentali 90F497
            SProgElem.TabProgApp497(COD_INTERFACCIA_CAN, DescrDa.IntefacciaCan, SK_INTERFACCIA_CAN),
            SProgElem.TabProgApp497(COD_BOOTH, DescrDa.Booth, SK_BOOTH_PRIMO),
            SProgElem.TabProgApp497(COD_BOOTLOADER, DescrDa.Bootloader, SK_BOOTLOADER),
            SProgElem.TabProgApp497(COD_SNIX, DescrDa.Snix, SK_SNIX),

            // programmi per PIC16
            SProgElem.TabProgAppPic(COD_LORLAVIO_VMC, DescrDa.Vmc, SK_LORLAVIO_VMC),
            SProgElem.TabProgAppPic(COD_LORLAVIO_SPC, DescrDa.Spc, SK_LORLAVIO_SPC),
            SProgElem.TabProgAppPic(COD_LORLAVIO_FB, DescrDa.Fb, SK_LORLAVIO_FB_1),
            SProgElem.TabProgAppPic(COD_LORLAVIO_ES, DescrDa.Es, SK_LORLAVIO_ES),
            SProgElem.TabProgAppPic(COD_LORLAVIO_SB, DescrDa.Sb, SK_SIGMA_LORLAVIO_7600_PRIMO),
            SProgElem.TabProgAppPic(COD_LORLAVIO_ND, DescrDa.Nd, SK_SIGMA_NEW_DISPENSER_PRIMO),

            // programmi di boot per 90F549
            SProgElem.TabProgBoot549(COD_BOOT_SNAKKY, DescrDa.BootSnakky),
            SProgElem.TabProgBoot549(COD_BOOT_KIKKO_CPU, DescrDa.BootKikkoCpu),
            SProgElem.TabProgBoot549(COD_BOOT_KIKKO_MACCHINA, DescrDa.BootKikkoMacchina),
            SProgElem.TabProgBoot549(COD_BOOT_ASTRO_CPU, DescrDa.BootAstroCpu),
            SProgElem.TabProgBoot549(COD_BOOT_ASTRO_MACCHINA, DescrDa.BootAstroMacchina),
            SProgElem.TabProgBoot549(COD_BOOT_SFERA, DescrDa.BootSfera),
            SProgElem.TabProgBoot549(COD_BOOT_SNAKKY_SL, DescrDa.BootSnakkySl),
            SProgElem.TabProgBoot549(COD_BOOT_ASTRO_TRENI_CPU, DescrDa.BootAstroTreniCpu),
            SProgElem.TabProgBoot549(COD_BOOT_ASTRO_TRENI_MACCHINA, DescrDa.BootAstroTreniMacchina),
            SProgElem.TabProgBoot549(COD_BOOT_ASTRO_P_CPU, DescrDa.BootAstroPCpu),
            SProgElem.TabProgBoot549(COD_BOOT_ASTRO_P_MACCHINA, DescrDa.BootAstroPMacchina),
            SProgElem.TabProgBoot549(COD_BOOT_SNIFFER_CAN, DescrDa.BootSnifferCan),
            SProgElem.TabProgBoot549(COD_BOOT_OLD_FUJITSU_549,DescrDa.BootOldFujitsu549),
           
            // programmi di boot per 90F497
            SProgElem.TabProgBoot497(COD_BOOT_SCHEDA_480, DescrDa.BootIntefacciaCan),
            SProgElem.TabProgBoot497(COD_BOOT_BOOTH, DescrDa.Booth),
            SProgElem.TabProgBoot497(COD_BOOT_OLD_FUJITSU_497, DescrDa.BootOldFujitsu497),
       };

        // firme dei moduli grafici
        private static readonly byte[] FirmaFont = new byte[] { 78, 38, 87, 32, 71, 46, 32, 86, 46, 32, 70, 111, 110, 116, 115, 0 };
        /// <summary>
        /// Two 16-byte signatures. LeggiBloccoProgramma peeks the first SBloccoFile.Length (16)
        /// bytes of each data payload. When those bytes are not a tree directive, it compares them
        /// whole against these two to set the Font or Image subtype; any other content gives
        /// Generic.
        /// </summary>
        internal static readonly byte[] FirmaImmagine = new byte[] { 78, 38, 87, 32, 71, 46, 32, 86, 46, 32, 73, 109, 97, 103, 101, 0 };

        /// <summary>
        /// Indices into ProgDescr.IndirizziSlave; Numero (4) is the array size. Primario and
        /// Secondario come from the file's CAN or REMOTO directive, and the two Predefinito slots
        /// from the table entry's IndirizziCan.
        /// </summary>
        internal enum IndirSlave
        {
            Primario = 0,
            Secondario,
            PredefinitoPrimario,
            PredefinitoSecondario,
            Numero
        }

        /// <summary>
        /// Outcome of a scan. Malformato also covers any exception caught while a block is read.
        /// FileCrc is reported only after all descriptors have been completed, so Programmi still
        /// holds the result for each program.
        /// </summary>
        public enum ScanErr
        {
            Nessuno = 0,            // caricamento ok
            AperturaFile,           // errore in apertura file
            FileCrc,                // verifica crc file fallita
            Malformato,             // struttura del file malformata
            FormatoSconosciuto      // formato/immagine senza pregresso
        }

        /// <summary>
        /// Reader shared by the block walk, EstrazionePrimaDestinazione and CrcProgramma.
        /// ScansioneFilePost30, VerificaCrcFile, CalcolaCrcProgramma and VerificaCrcProgramma each
        /// replace it with a new FileWin. CrcProgramma reads from whatever file it currently has
        /// open and seeks it itself.
        /// </summary>
        private FileWin m_pFile = null;

        // simple ... methods used to decode the ProgDescr structure
        private bool IsBoot(ProgDescr Programma) { return Programma.DescrizioneEstesa ? Programma.TipoProgramma == TipoProg.Boot : (g_TabProgrammi[Programma.NumElemTabProgrammi].Boot); }
        /// <summary>
        /// Size of a program including its 4-byte trailer. Fine points at the crc-and-code pair, so
        /// Inizio 0 and Fine 996 give 1000.
        /// </summary>
        internal static uint GetLunghezzaModulo(ProgDescr Programma) { return Programma.Fine - Programma.Inizio + 4; }
        /// <summary>
        /// An extended descriptor (one that had a PARAMETRI directive) answers from its own field.
        /// Any other answers from the table entry at NumElemTabProgrammi, where only Boot or
        /// Programma can result.
        /// </summary>
        private TipoProg GetTipoModulo(ProgDescr Programma) { return Programma.DescrizioneEstesa ? Programma.TipoProgramma : (g_TabProgrammi[Programma.NumElemTabProgrammi].Boot ? TipoProg.Boot : TipoProg.Programma); }
        /// <summary>
        /// Only an extended descriptor can be excluded; table entries have no such flag.
        /// </summary>
        private bool IsEscluso(ProgDescr Programma) { return Programma.DescrizioneEstesa ? Programma.Escluso : false; }
        private bool IsDescrizioneEstesa(ProgDescr Programma) { return Programma.DescrizioneEstesa; }
        /// <summary>
        /// Null for a descriptor without an extended description.
        /// </summary>
        private byte[] GetDescrizioneEstesa(ProgDescr Programma) { return Programma.DescrizioneEstesa ? Programma.Descrizione : null; }
        /// <summary>
        /// Reads the table entry at NumElemTabProgrammi whether or not the description is extended.
        /// </summary>
        private DescrDa GetDescrizione(ProgDescr Programma) { return g_TabProgrammi[Programma.NumElemTabProgrammi].Descrizione; }
        /// <summary>
        /// GetTipoLoad, GetTipoMicro and GetTabBaudCaricamento make the same choice as
        /// GetTipoModulo: the descriptor's own field when extended, the table entry otherwise.
        /// </summary>
        private TipoLoad GetTipoLoad(ProgDescr Programma) { return Programma.DescrizioneEstesa ? Programma.Tipo : g_TabProgrammi[Programma.NumElemTabProgrammi].Tipo; }
        private TipoMicro GetTipoMicro(ProgDescr Programma) { return Programma.DescrizioneEstesa ? Programma.Micro : g_TabProgrammi[Programma.NumElemTabProgrammi].Micro; }
        private int[] GetTabBaudCaricamento(ProgDescr Programma) { return Programma.DescrizioneEstesa ? Programma.BaudCaricamento : g_TabProgrammi[Programma.NumElemTabProgrammi].BaudCaricamento; }
        /// <summary>
        /// Searches the table by Codice rather than by NumElemTabProgrammi, so extended descriptors
        /// also get default addresses when their code is listed. Returns the entry's two-element
        /// IndirizziCan, or null when no entry has the code.
        /// </summary>
        private uint[] GetIndirizziCanPredefiniti(ProgDescr Programma)
        {
            for (uint i = 0; i < g_TabProgrammi.Length; i++)
                if (g_TabProgrammi[i].Codice == Programma.Codice)
                    return g_TabProgrammi[i].IndirizziCan;
            return null;
        }

        // calcolo crc in base al file
        private bool m_VerificaCrc = true;
        /// <summary>
        /// Write-only switch read at scan time. False skips both the whole-file CRC of monolithic
        /// files and the per-program CRC of block files, so the CRC can then cause neither ErrCrc
        /// nor ScanErr.FileCrc.
        /// </summary>
        internal bool VerificaCrc { set { m_VerificaCrc = value; } }

        /// <summary>
        /// Entry point. Fills Programmi, which must have room for MaxNumProgrammi entries, and
        /// reports whether the file is monolithic and whether all, or none, of its programs can be
        /// loaded. Returns false with Errore set when the file cannot be opened or is malformed, or
        /// when a block-format program fails its CRC.
        /// </summary>
        internal bool ScansioneContenutoFile(
            string NomeFile,
            ref ProgDescr[] Programmi, uint MaxNumProgrammi,
            out uint NumProgrammi,
            out bool TuttoCaricabile,
            out bool NonCaricabile,
            out bool IsMonolitico,
            out ScanErr Errore)
        {
            // These defaults are what the caller gets when CalcolaCodiceFile fails: no programs
            // and nothing loadable.
            NumProgrammi = 0;
            IsMonolitico = false;                // true se è un file monolitico
            TuttoCaricabile = false;            // true se il file contiene un caricabile, solo o multip
            NonCaricabile = true;               // true se il file non contiene nessun programma caricabile

            // determina il codice identificativo del file tramite i due bytes finali
            ushort Codice;
            // Example: a file ending in bytes 00 01 yields Codice 1 (COD_STARFOOD), a TabProg68331
            // entry, so the file becomes a candidate for the monolithic path.
            if (!CalcolaCodiceFile(NomeFile, out Codice, out Errore))
                return false;

            // ricerca il codice all'interno della tabella programmi
            uint NumElemTabProgrammi = 0;
            // Linear search. On a miss the index ends equal to g_TabProgrammi.Length, which the
            // test below uses as its not-found marker.
            for (NumElemTabProgrammi = 0; NumElemTabProgrammi < g_TabProgrammi.Length; NumElemTabProgrammi++)
                if (g_TabProgrammi[NumElemTabProgrammi].Codice == Codice)
                    break;
            // se il codice non è in tabella oppure non è monolitico si tratta di un file post 3.0
            if ((NumElemTabProgrammi != g_TabProgrammi.Length && !g_TabProgrammi[NumElemTabProgrammi].Monolitico) ||
                NumElemTabProgrammi == g_TabProgrammi.Length)
                return ScansioneFilePost30(NomeFile, ref Programmi, MaxNumProgrammi, ref NumProgrammi, ref TuttoCaricabile, ref NonCaricabile, ref Errore);
            else if (IsMonoliticoNuovo(NomeFile))
                return ScansioneFilePost30(NomeFile, ref Programmi, MaxNumProgrammi, ref NumProgrammi, ref TuttoCaricabile, ref NonCaricabile, ref Errore);
            else
            {
                // Reached only when the code's entry is monolithic and the last 12 bytes are not a
                // closing directive followed by the trailer. A monolithic code that ends in such a
                // directive is walked as a block file instead.
                IsMonolitico = true;
                return ScansioneFileMonolitico(NomeFile, Codice, NumElemTabProgrammi, ref Programmi, ref NumProgrammi, ref TuttoCaricabile, ref NonCaricabile, ref Errore);
            }
        }

        // scansione file post 3.0: programmi in sequenza, ognuno chiuso dalla direttiva di
        // chiusura (o, prima della 3.0, dal solo crc finale) e da crc e codice
        private bool ScansioneFilePost30(
            string NomeFile,
            ref ProgDescr[] Programmi, uint MaxNumProgrammi,
            ref uint NumProgrammi,
            ref bool TuttoCaricabile, ref bool NonCaricabile,
            ref ScanErr Errore)
        {
            // Replaces the shared reader, which stays open for the whole walk,
            // EstrazionePrimaDestinazione included. It is closed after the walk, or as soon as a
            // block fails, before the CRC helpers replace it.
            m_pFile = new FileWin();
            if (!m_pFile.ApriInLettura(NomeFile))
            {
                Errore = ScanErr.AperturaFile;
                return false;
            }

            // PosAttuale is kept by hand alongside the reader position. Each read below advances
            // both by the same amount, and Inizio and Fine are taken from PosAttuale, so the two
            // must stay in step.
            uint LungFile = m_pFile.Lunghezza();
            uint PosAttuale = 0;
            // CercaInizio true means the next block starts a new program. It turns false once a
            // program's first block is read, and true again at the program's closing directive or
            // bare trailer.
            bool CercaInizio = true;
            // Subtype seen in the current program's data blocks. It is reset at each new program
            // and copied into the descriptor when a PARAMETRI directive is read.
            ModuleSubType SottoTipo = ModuleSubType.Generic;
            ProgDescr Programma = null;
            NumProgrammi = 0;
            Errore = ScanErr.Nessuno;

            // lettura dei blocchi fino alla fine del file o della tabella
            while (PosAttuale < LungFile && NumProgrammi < MaxNumProgrammi)
            {
                if (CercaInizio)
                {
                    // A fresh descriptor with four zero slave addresses for each program, so
                    // entries already stored in Programmi are not touched by later blocks.
                    Programma = new ProgDescr(new uint[(int)IndirSlave.Numero], false, false, 0);
                    SottoTipo = ModuleSubType.Generic;
                }

                // NumPrecedente detects the block that completed a program: only then does the
                // count change, and the descriptor is stored at the old count as its index.
                uint NumPrecedente = NumProgrammi;
                bool Esito;
                // un programma pre 3.0 non ha la direttiva di chiusura: dopo i suoi dati restano
                // solo crc e codice
                if (!CercaInizio && PosAttuale + SCrcId.Length == LungFile)
                {
                    // Example: in a 1000-byte file, once a program's blocks have brought
                    // PosAttuale to 996, the last 4 bytes are its crc and code. Fine becomes 996
                    // and the program is counted without a closing directive.
                    Esito = LeggiProgrammaPre30(ref Programma, ref NumProgrammi, ref PosAttuale, ref Errore);
                    CercaInizio = true;
                }
                else
                    Esito = LeggiBloccoProgramma(ref Programma, ref NumProgrammi, ref PosAttuale, LungFile, ref CercaInizio, ref SottoTipo, ref Errore);

                // A failed block ends the whole scan. Programs already stored stay in Programmi
                // and are still counted in NumProgrammi.
                if (!Esito)
                {
                    m_pFile.Chiudi();
                    return false;
                }
                // ProgDescr is a class, so the stored element is the same object the walk filled.
                if (NumProgrammi != NumPrecedente)
                    Programmi[NumPrecedente] = Programma;
            }
            m_pFile.Chiudi();

            // un programma iniziato e non chiuso vuol dire file troncato
            if (!CercaInizio)
            {
                Errore = ScanErr.Malformato;
                return false;
            }

            // completamento dei descrittori: quanto manca alla descrizione estesa viene dalla
            // tabella programmi, poi verifica del crc di ciascun programma
            bool ErroreCrc = false;
            // TuttoCaricabile starts true only when at least one program was found, and the first
            // program that is not VaBene clears it. The first VaBene program clears NonCaricabile.
            // With three programs of which one fails its CRC, both end false.
            TuttoCaricabile = NumProgrammi > 0;
            NonCaricabile = true;
            for (uint i = 0; i < NumProgrammi; i++)
            {
                uint NumElem;
                // Same first-match search as in ScansioneContenutoFile; a miss leaves NumElem
                // equal to the table length.
                for (NumElem = 0; NumElem < g_TabProgrammi.Length; NumElem++)
                    if (g_TabProgrammi[NumElem].Codice == Programmi[i].Codice)
                        break;

                if (!IsDescrizioneEstesa(Programmi[i]) && NumElem == g_TabProgrammi.Length)
                {
                    // senza descrizione estesa e fuori tabella non si sa come caricarlo
                    Programmi[i].Valido = ValPr.FormatoSconosciuto;
                }
                else
                {
                    // Extended descriptors keep the NumElemTabProgrammi of 0 set by the PARAMETRI
                    // branch; only table-described ones take the index found here.
                    if (!IsDescrizioneEstesa(Programmi[i]))
                        Programmi[i].NumElemTabProgrammi = NumElem;
                    // Writes the resolved values back into the descriptor, so later readers can
                    // use its fields directly without the table. For an extended descriptor these
                    // assignments copy its own values onto themselves.
                    Programmi[i].TipoProgramma = GetTipoModulo(Programmi[i]);
                    Programmi[i].Tipo = GetTipoLoad(Programmi[i]);
                    Programmi[i].Micro = GetTipoMicro(Programmi[i]);
                    GetTabBaudCaricamento(Programmi[i]).CopyTo(Programmi[i].BaudCaricamento, 0);
                    Programmi[i].Escluso = IsEscluso(Programmi[i]);
                    // Defaults go only into the Predefinito slots. The Primario and Secondario
                    // slots keep what the file's CAN or REMOTO directive put there, or zero.
                    uint[] Predefiniti = GetIndirizziCanPredefiniti(Programmi[i]);
                    if (Predefiniti != null)
                    {
                        Programmi[i].IndirizziSlave[(int)IndirSlave.PredefinitoPrimario] = Predefiniti[0];
                        Programmi[i].IndirizziSlave[(int)IndirSlave.PredefinitoSecondario] = Predefiniti[1];
                    }

                    // The CRC covers Inizio up to Fine and is compared with the two bytes stored
                    // at Fine. When the check is off or passes, a 68331 program goes to the
                    // narrowing below and any other program is marked VaBene.
                    if (m_VerificaCrc && !VerificaCrcProgramma(NomeFile, Programmi[i].Inizio, Programmi[i].Fine))
                    {
                        Programmi[i].Valido = ValPr.ErrCrc;
                        ErroreCrc = true;
                    }
                    else if (Programmi[i].Tipo == TipoLoad.M68331)
                    {
                        // per il 68331 si carica solo il primo blocco dati
                        CorreggiInizioFinePer68331(NomeFile, ref Programmi[i]);
                    }
                    else
                    {
                        Programmi[i].Valido = ValPr.VaBene;
                    }
                }

                if (Programmi[i].Valido == ValPr.VaBene)
                    NonCaricabile = false;
                else
                    TuttoCaricabile = false;
            }

            // A CRC failure in any program makes the whole scan return false, but only after every
            // descriptor has been completed, so the caller can still see which ones failed.
            if (ErroreCrc)
            {
                Errore = ScanErr.FileCrc;
                return false;
            }
            return true;
        }

        // --------------------------------------

        private void CorreggiInizioFinePer68331(string NomeFile, ref ProgDescr Programma)
        {
            // Narrows a 68331 program from its whole block range to the payload of its first
            // non-empty data block; the CRC has already been checked over the whole range.
            // Example: a 142-byte PARAMETRI block at 0 followed by a data header with NumDati 4096
            // gives Inizio 150 and Fine 4246. When no such block is found, the program becomes
            // ErrFormato.
            uint BloccoNumDati = 0;
            uint BloccoIndirizzoInizio = 0;

            if (!TrovaPrimoBloccoDati(NomeFile, Programma.Inizio, ref Programma.Inizio, ref BloccoNumDati, ref BloccoIndirizzoInizio))
            {
                Programma.Valido = ValPr.ErrFormato;
                return;
            }

            Programma.Fine = Programma.Inizio + BloccoNumDati;
            Programma.Valido = ValPr.VaBene;
        }

        /// <summary>
        /// Walks blocks from InizioRicerca on a separate reader, tracking the offset by hand, and
        /// stops at the first data block with a non-zero NumDati. It returns that block's payload
        /// offset, size and target address. It returns false and leaves the ref values untouched
        /// when the file cannot be opened, a read fails, a CHIUSURA directive comes first, or a
        /// skippable directive has a Parametro below 8.
        /// </summary>
        private bool TrovaPrimoBloccoDati(
            string NomeFile,
            uint InizioRicerca,
            ref uint BloccoInizio,
            ref uint BloccoNumDati,
            ref uint BloccoIndirizzoInizio)
        {
            FileWin File = new FileWin();
            bool CambiaDati;

            // apertura file di lettura
            if (File.ApriInLettura(NomeFile))
            {
                File.PosizionaDaInizio(InizioRicerca);

                bool BloccoOk = false;
                CambiaDati = false;
                while (!BloccoOk)
                {
                    // lettura dati direttiva di blocco ed intestazione
                    SBloccoDirettiva Direttiva = new SBloccoDirettiva();
                    SBloccoIntestazione Intestazione = new SBloccoIntestazione();

                    // The offset is advanced before the read, so when a data block is found
                    // InizioRicerca already points past its 8-byte header, at the first payload
                    // byte.
                    InizioRicerca += SBloccoDirettiva.Length;
                    if (!LeggiDirettivaIntestazione(File, ref Direttiva, ref Intestazione))
                    {
                        BloccoOk = true;
                    }
                    else if (Direttiva.Firma != BLODIR_FIRMA_DIRETTIVA)
                    {
                        // A data header with NumDati 0 has no payload to skip, so the loop simply
                        // reads the next 8 bytes.
                        if (Intestazione.NumDati != 0)
                        {
                            BloccoInizio = InizioRicerca;
                            BloccoNumDati = Intestazione.NumDati;
                            BloccoIndirizzoInizio = Intestazione.IndirizzoInizio;
                            BloccoOk = true;
                            CambiaDati = true;
                        }
                    }
                    else
                    {
                        switch (Direttiva.Comando)
                        {
                            // REMOTO has no payload beyond the 8 bytes already read.
                            case BLODIR_COMANDO_REMOTO:
                                break;
                            // A closing directive before any non-empty data block means the
                            // program has no data to load.
                            case BLODIR_COMANDO_CHIUSURA:
                                BloccoOk = true;
                                break;
                            default:
                                // Same rule as in LeggiBloccoProgramma: Parametro is the block
                                // length including the 8-byte directive. A value under 8 cannot be
                                // skipped and ends the search without a result; Parametro 142
                                // skips the 134 bytes that follow.
                                if (Direttiva.Parametro < SBloccoDirettiva.Length)
                                {
                                    BloccoOk = true;
                                    break;
                                }
                                File.PosizionaDaCorrente(Direttiva.Parametro - SBloccoDirettiva.Length);
                                InizioRicerca += (uint)Direttiva.Parametro - SBloccoDirettiva.Length;
                                break;
                        }
                    }
                }

                File.Chiudi();
            }
            else
                CambiaDati = false;

            return CambiaDati;
        }

        // scansione file monolitico, già interessato da crc
        private bool ScansioneFileMonolitico(
            string NomeFile,
            ushort CodiceFile,
            uint NumElemTabProgrammi,
            ref ProgDescr[] Programmi,
            ref uint NumProgrammi,
            ref bool TuttoCaricabile, ref bool NonCaricabile,
            ref ScanErr Errore)
        {
            // Only Programmi[0] is used. The file is one program whatever its content, bounded by
            // offset 0 and the start of the 4-byte trailer.
            Programmi[0] = new ProgDescr(new uint[(int)IndirSlave.Numero], false, false, 0);
            bool Esito;

            // The whole-file CRC is checked first. On a mismatch the descriptor keeps Codice 0 and
            // entry 0 and is marked ErrCrc, yet the method still returns true with Errore Nessuno.
            // The caller learns of the failure only through Valido and the two flags.
            if (m_VerificaCrc && !VerificaCrcFile(NomeFile))
            {
                NumProgrammi = 1;
                Programmi[0].NumElemTabProgrammi = 0;
                Programmi[0].Valido = ValPr.ErrCrc;
                TuttoCaricabile = false;
                NonCaricabile = true;
            }
            else
            {
                NumProgrammi = 1;
                Programmi[0].Codice = CodiceFile;
                Programmi[0].Inizio = 0;
                // Fine is the file length without the 4-byte trailer; for example, a 65540-byte
                // file gives Fine and LunghezzaDati 65536.
                Programmi[0].Fine = LunghezzaDatiFile(NomeFile);
                // Monolithic programs carry no addresses, so all four slots, defaults included,
                // are set to INDIRIZZO_SLAVE_NON_DEFINITO (zero).
                Programmi[0].IndirizziSlave[(int)IndirSlave.Primario] = INDIRIZZO_SLAVE_NON_DEFINITO;
                Programmi[0].IndirizziSlave[(int)IndirSlave.Secondario] = INDIRIZZO_SLAVE_NON_DEFINITO;
                Programmi[0].IndirizziSlave[(int)IndirSlave.PredefinitoPrimario] = INDIRIZZO_SLAVE_NON_DEFINITO;
                Programmi[0].IndirizziSlave[(int)IndirSlave.PredefinitoSecondario] = INDIRIZZO_SLAVE_NON_DEFINITO;
                Programmi[0].EsisteVecchioRemoto = false;
                Programmi[0].DescrizioneEstesa = false;
                Programmi[0].LunghezzaDati = Programmi[0].Fine;
                // The index found by the caller, through which the table getters resolve the 68331
                // load type and rates for this program.
                Programmi[0].NumElemTabProgrammi = NumElemTabProgrammi;
                Programmi[0].Valido = ValPr.VaBene;
                // Clears the whole 128-byte auxiliary area, which the constructor has already
                // zeroed.
                for (int i = 0; i < Programmi[0].DatiAusiliari.Length; i++)
                    Programmi[0].DatiAusiliari[i] = 0;
                TuttoCaricabile = true;
                NonCaricabile = false;
            }

            Errore = ScanErr.Nessuno;
            Esito = true;

            return Esito;
        }

        /// <summary>
        /// Tells whether a file whose code names a monolithic entry was in fact written in block
        /// form. It reads the last 12 bytes and checks that their first 8 form a closing directive
        /// with Firma 0xffffffff, Comando 0xffff and Parametro 0xffff, the form that
        /// SBloccoDirettiva.Init produces. The 4 bytes counted by SAlbero.Length sit where the
        /// crc-and-code trailer is. A file under 12 bytes, or any failed seek or read, gives false.
        /// </summary>
        private bool IsMonoliticoNuovo(string NomeFile)
        {
            FileWin File = new FileWin();

            if (File.ApriInLettura(NomeFile))
            {
                int Dimensione = SBloccoDirettiva.Length + SAlbero.Length;  // lunghezza dei dati finali...

                if (File.Lunghezza() < Dimensione)
                {
                    File.Chiudi();
                    return false;
                }

                byte[] Dati = new byte[Dimensione];

                if (!File.PosizionaDaFine(-Dimensione))
                {
                    File.Chiudi();
                    return false;
                }

                if (!File.Leggi(ref Dati, (uint)Dati.Length))
                {
                    File.Chiudi();
                    return false;
                }

                File.Chiudi();

                SBloccoDirettiva Direttiva = new SBloccoDirettiva(Conversioni.ByteArrayToUInt32(Dati, 0),
                                                                  Conversioni.ByteArrayToUInt16(Dati, 4),
                                                                  Conversioni.ByteArrayToUInt16(Dati, 6));
                if (Direttiva.Firma != BLODIR_FIRMA_DIRETTIVA || Direttiva.Comando != BLODIR_COMANDO_CHIUSURA || Direttiva.Parametro != BLODIR_COMANDO_CHIUSURA)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        // determina il codice identificativo del file tramite i due bytes finali
        private bool CalcolaCodiceFile(string NomeFile, out ushort Codice, out ScanErr Errore)
        {
            // Opens its own reader, reads the last two bytes and combines them high byte first:
            // 0x00 0x94 gives 148 (COD_KIKKO_MAX_DALTENO_CPU). A failed open gives AperturaFile. A
            // failed seek or read, or an exception while doing them, gives Malformato with Codice
            // 0. The reader is closed whenever it was opened.
            bool Esito;
            FileWin File = new FileWin();

            if (File.ApriInLettura(NomeFile))
            {
                try
                {
                    byte[] Dati = new byte[2];
                    if (!File.PosizionaDaFine(-2))
                    {
                        Codice = 0;
                        Errore = ScanErr.Malformato;
                        Esito = false;
                    }
                    else if (!File.Leggi(ref Dati, (uint)Dati.Length))
                    {
                        Codice = 0;
                        Errore = ScanErr.Malformato;
                        Esito = false;
                    }
                    else
                    {
                        Codice = (ushort)((Dati[0] << 8) | Dati[1]);
                        Errore = ScanErr.Nessuno;
                        Esito = true;
                    }
                }
                catch
                {
                    Codice = 0;
                    Errore = ScanErr.Malformato;
                    Esito = false;
                }
                File.Chiudi();
            }
            else
            {
                Codice = 0;
                Errore = ScanErr.AperturaFile;
                Esito = false;
            }
            return Esito;
        }

        /// <summary>
        /// 8-byte header in front of every block: Firma (4 bytes at 0), Comando (2 at 4) and
        /// Parametro (2 at 6). A directive is recognised only by Firma equal to
        /// BLODIR_FIRMA_DIRETTIVA; any other value means the same 8 bytes are a data header
        /// (SBloccoIntestazione). The byte order is whatever the Conversioni helpers use, in both
        /// directions.
        /// </summary>
        internal struct SBloccoDirettiva
        {
            private enum Offset
            {
                Firma = 0,
                Comando = 4,
                Parametro = 6
            }
            /// <summary>
            /// 8 bytes: Parametro starts at 6 and takes 2 bytes.
            /// </summary>
            internal const int Length = (int)Offset.Parametro + 2;
            internal uint Firma;
            internal ushort Comando;
            internal ushort Parametro;

            internal SBloccoDirettiva(uint firma, ushort comando, ushort parametro)
            {
                Firma = firma;
                Comando = comando;
                Parametro = parametro;
            }

            /// <summary>
            /// Decodes from offset 0 of the array. Callers pass 8 bytes or, in
            /// LeggiBloccoProgramma, the 16 peeked bytes, of which only the first 8 are used.
            /// </summary>
            internal SBloccoDirettiva(byte[] Dati)
            {
                Firma = Conversioni.ByteArrayToUInt32(Dati, (uint)Offset.Firma);
                Comando = Conversioni.ByteArrayToUInt16(Dati, (uint)Offset.Comando);
                Parametro = Conversioni.ByteArrayToUInt16(Dati, (uint)Offset.Parametro);
            }

            public static implicit operator SBloccoDirettiva(byte[] from) { return new SBloccoDirettiva(from); }
            public static implicit operator byte[](SBloccoDirettiva from)
            {
                byte[] temp = new byte[SBloccoDirettiva.Length];
                Conversioni.UInt32ToByteArray(from.Firma, ref temp, (uint)Offset.Firma);
                Conversioni.UInt16ToByteArray(from.Comando, ref temp, (uint)Offset.Comando);
                Conversioni.UInt16ToByteArray(from.Parametro, ref temp, (uint)Offset.Parametro);
                return temp;
            }

            /// <summary>
            /// Builds a directive whose Parametro is 0xffff, the value of BLODIR_COMANDO_CHIUSURA.
            /// With Comando CHIUSURA this is exactly the pattern IsMonoliticoNuovo looks for. For a
            /// command that readers skip by length, 0xffff would mean a 65535-byte block.
            /// </summary>
            internal static SBloccoDirettiva Init(uint firma, ushort comando) { return new SBloccoDirettiva(firma, comando, BLODIR_COMANDO_CHIUSURA); }
        } 

        /// <summary>
        /// Reads 8 bytes once and decodes them both as a directive and as a data header; the caller
        /// picks the view by testing Firma. The ref values are assigned only when the read
        /// succeeds.
        /// </summary>
        internal static bool LeggiDirettivaIntestazione(FileWin fs, ref SBloccoDirettiva Direttiva, ref SBloccoIntestazione Intestazione)
        {
            byte[] Dati = new byte[8];

            if (fs.Leggi(ref Dati, (uint)Dati.Length))
            {
                Direttiva = new SBloccoDirettiva(Dati);
                Intestazione = new SBloccoIntestazione(Dati);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Writes only the 8-byte directive; any payload after it is written by the caller.
        /// </summary>
        internal static bool ScriviDirettivaIntestazione(FileWin fs, SBloccoDirettiva Direttiva)
        {
            byte[] Dati = (byte[])Direttiva;

            if (!fs.Scrivi(Dati, (uint)Dati.Length))
                return false;

            return true;
        }

        /// <summary>
        /// Reads a 4-byte SAlbero; File is assigned only when the read succeeds.
        /// </summary>
        internal static bool LeggiParametriAlbero(FileWin fs, ref SAlbero File)
        {
            byte[] Dati = new byte[SAlbero.Length];

            if (fs.Leggi(ref Dati, (uint)Dati.Length))
            {
                File = new SAlbero(Dati);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads an 8-byte SFile; File is assigned only when the read succeeds.
        /// EstrazionePrimaDestinazione calls it right after the FILE directive.
        /// </summary>
        internal static bool LeggiParametriFile(FileWin fs, ref SFile File)
        {
            byte[] Dati = new byte[SFile.Length];

            if (fs.Leggi(ref Dati, (uint)Dati.Length))
            {
                File = new SFile(Dati);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Data block header: the same 8 bytes as a directive, read as NumDati (payload size) at 0
        /// and IndirizzoInizio at 4, with the NumDati payload bytes following directly. Because
        /// readers tell the two forms apart by the first 4 bytes, a data block cannot have a
        /// NumDati of 0xffffffff.
        /// </summary>
        public struct SBloccoIntestazione
        {
            private enum Offset
            {
                NumDati = 0,
                IndirizzoInizio = 4
            }
            public const int Length = (int)Offset.IndirizzoInizio + 4;
            public uint NumDati;
            public uint IndirizzoInizio;

            public SBloccoIntestazione(uint numDati, uint indirizzoInizio) { NumDati = numDati; IndirizzoInizio = indirizzoInizio; }
            public SBloccoIntestazione(byte[] Dati)
            {
                NumDati = Conversioni.ByteArrayToUInt32(Dati, (uint)Offset.NumDati);
                IndirizzoInizio = Conversioni.ByteArrayToUInt32(Dati, (uint)Offset.IndirizzoInizio);
            }

            public static implicit operator SBloccoIntestazione(byte[] from) { return new SBloccoIntestazione(from); }
            public static implicit operator byte[](SBloccoIntestazione from)
            {
                byte[] temp = new byte[SBloccoIntestazione.Length];
                Conversioni.UInt32ToByteArray(from.NumDati, ref temp, (uint)Offset.NumDati);
                Conversioni.UInt32ToByteArray(from.IndirizzoInizio, ref temp, (uint)Offset.IndirizzoInizio);
                return temp;
            }
        }

        // struct utilizzabili direttamente nei file generati:
        internal struct SParametriInvio
        {
            /// <summary>
            /// Payload of a PARAMETRI directive, 134 bytes: the micro type as 2 bytes at 0; single
            /// bytes for the program type, modem flag, exclusion flag and a spare byte; then a
            /// 128-byte description. The numeric values of TipoMicro and TipoProg are stored as
            /// they are, so the order of those enums is part of the file format.
            /// </summary>
            private enum Offset
            {
                Tipo = 0,
                TipoProgramma = 2,
                AncheModem = 3,
                Escluso = 4,
                Stub = 5,
                Descrizione = 6
            }
            /// <summary>
            /// Must equal PROG_DESCR_MAX_LUNGHEZZA. The byte-array constructor allocates
            /// DescrLunghezza bytes but copies PROG_DESCR_MAX_LUNGHEZZA of them, and the conversion
            /// back to bytes does the same.
            /// </summary>
            internal const int DescrLunghezza = 128;
            internal const int Length = (int)Offset.Descrizione + DescrLunghezza;
            internal TipoMicro Tipo;
            internal TipoProg TipoProgramma;
            internal byte AncheModem;
            internal byte Escluso;
            internal byte Stub;
            internal byte[] Descrizione;

            internal SParametriInvio(TipoMicro tipo, TipoProg tipoProgramma, byte ancheModem, byte escluso, byte stub, byte[] descrizione)
            {
                Tipo = tipo;
                TipoProgramma = tipoProgramma;
                AncheModem = ancheModem;
                Escluso = escluso;
                Stub = stub;
                Descrizione = SetDescr(descrizione);
            }

            /// <summary>
            /// Returns a fresh 128-byte array. Null gives all zeros, a shorter input is padded with
            /// zeros, and a longer one is cut at 128 bytes, so the constructor leaves Descrizione
            /// at the length the byte conversion expects.
            /// </summary>
            private static byte[] SetDescr(byte[] descrizione)
            {
                byte[] temp = new byte[DescrLunghezza];
                if (descrizione == null)
                {
                    for (int i = 0; i < temp.Length; i++)
                        temp[i] = 0;
                }
                else
                {
                    for (uint i = 0; i < Math.Min(temp.Length, descrizione.Length); i++)
                    {
                        temp[i] = descrizione[i];
                    }
                }
                return temp;
            }

            /// <summary>
            /// Replaces the description with the bytes of a string, using the Conversioni helper
            /// with the 128-byte limit.
            /// </summary>
            internal void SetDescrizione(string descrizione)
            {
                Descrizione = Conversioni.StringaToByteArray(descrizione, AnalisiFile.PROG_DESCR_MAX_LUNGHEZZA);
            }

            /// <summary>
            /// Decodes a PARAMETRI payload; Dati must hold at least 134 bytes. The two enum fields
            /// are cast as read, so an unknown micro value reaches the default branch of the switch
            /// in LeggiBloccoProgramma.
            /// </summary>
            internal SParametriInvio(byte[] Dati)
            {
                Tipo = (TipoMicro)Conversioni.ByteArrayToUInt16(Dati, (uint)Offset.Tipo);
                TipoProgramma = (TipoProg)(Dati[(uint)Offset.TipoProgramma]);
                AncheModem = Dati[(uint)Offset.AncheModem];
                Escluso = Dati[(uint)Offset.Escluso];
                Stub = Dati[(uint)Offset.Stub];
                Descrizione = new byte[DescrLunghezza];
                for (uint i = 0; i < PROG_DESCR_MAX_LUNGHEZZA; i++)
                    Descrizione[i] = Dati[(uint)Offset.Descrizione + i];
            }

            public static implicit operator SParametriInvio(byte[] from) { return new SParametriInvio(from); }
            /// <summary>
            /// Produces the 134-byte payload without its directive; SBloccoParametri prepends that.
            /// </summary>
            public static implicit operator byte[](SParametriInvio from)
            {
                byte[] temp = new byte[SParametriInvio.Length];
                Conversioni.UInt16ToByteArray((ushort)from.Tipo, ref temp, (uint)Offset.Tipo);
                temp[(uint)Offset.TipoProgramma] = (byte)from.TipoProgramma;
                temp[(uint)Offset.AncheModem] = from.AncheModem;
                temp[(uint)Offset.Escluso] = from.Escluso;
                temp[(uint)Offset.Stub] = from.Stub;
                for (uint i = 0; i < AnalisiFile.PROG_DESCR_MAX_LUNGHEZZA; i++)
                    temp[(uint)Offset.Descrizione + i] = from.Descrizione[i];
                return temp;
            }
        }

        /// <summary>
        /// Directive plus PARAMETRI payload, 8 + 134 = 142 bytes, serialised with the directive
        /// first.
        /// </summary>
        internal struct SBloccoParametri
        {
            public const int Length = SBloccoDirettiva.Length + SParametriInvio.Length;
            internal SBloccoDirettiva DirParametri;
            internal SParametriInvio Parametri;

            internal SBloccoParametri(SBloccoDirettiva dirParametri, SParametriInvio parametri)
            {
                DirParametri = dirParametri;
                Parametri = parametri;
            }

            public static implicit operator byte[](SBloccoParametri from)
            {
                byte[] temp1 = (byte[])from.DirParametri;
                byte[] temp2 = (byte[])from.Parametri;
                byte[] temp = new byte[SBloccoParametri.Length];
                temp1.CopyTo(temp, 0);
                for (uint i = 0; i < SParametriInvio.Length; i++)
                    temp[SBloccoDirettiva.Length + i] = temp2[i];
                return temp;
            }
        }

        /// <summary>
        /// CAN payload: the primary address at 0 and the secondary at 4, 4 bytes each.
        /// LeggiBloccoProgramma copies them into the Primario and Secondario slots.
        /// </summary>
        internal struct SParametriCan
        {
            private enum Offset
            {
                Primario = 0,
                Secondario = 4,
            }
            internal const int Length = (int)Offset.Secondario + 4;
            internal uint IndirizzoPrimario;
            internal uint IndirizzoSecondario;

            internal SParametriCan(uint indirizzoPrimario, uint indirizzoSecondario)
            {
                IndirizzoPrimario = indirizzoPrimario;
                IndirizzoSecondario = indirizzoSecondario;
            }

            internal SParametriCan(byte[] Dati)
            {
                IndirizzoPrimario = Conversioni.ByteArrayToUInt32(Dati, (uint)Offset.Primario);
                IndirizzoSecondario = Conversioni.ByteArrayToUInt32(Dati, (uint)Offset.Secondario);
            }

            public static implicit operator SParametriCan(byte[] from) { return new SParametriCan(from); }
            public static implicit operator byte[](SParametriCan from)
            {
                byte[] temp = new byte[SParametriCan.Length];
                Conversioni.UInt32ToByteArray(from.IndirizzoPrimario, ref temp, (uint)Offset.Primario);
                Conversioni.UInt32ToByteArray(from.IndirizzoSecondario, ref temp, (uint)Offset.Secondario);
                return temp;
            }
        }

        /// <summary>
        /// Directive plus CAN payload, 8 + 8 = 16 bytes.
        /// </summary>
        internal struct SBloccoCan
        {
            internal const int Length = SBloccoDirettiva.Length + SParametriCan.Length;
            internal SBloccoDirettiva DirParametri;
            internal SParametriCan Parametri;

            internal SBloccoCan(SBloccoDirettiva dirParametri, SParametriCan parametri)
            {
                DirParametri = dirParametri;
                Parametri = parametri;
            }

            public static implicit operator byte[](SBloccoCan from)
            {
                byte[] temp1 = (byte[])from.DirParametri;
                byte[] temp2 = (byte[])from.Parametri;
                byte[] temp = new byte[SBloccoCan.Length];

                temp1.CopyTo(temp, 0);
                for (uint i = 0; i < SParametriCan.Length; i++)
                    temp[SBloccoDirettiva.Length + i] = temp2[i];
                return temp;
            }
        }

        /// <summary>
        /// Auxiliary payload of exactly NUM_DATI_AUSILIARI (32) bytes.
        /// </summary>
        internal struct SAusiliario
        {
            internal const int Length = (int)NUM_DATI_AUSILIARI;
            internal byte[] Dati;

            /// <summary>
            /// Null gives 32 zero bytes. A shorter array fills the start and leaves the rest zero,
            /// while one longer than 32 bytes makes CopyTo throw.
            /// </summary>
            internal SAusiliario(byte[] dati)
            {
                Dati = new byte[NUM_DATI_AUSILIARI];
                if (dati == null)
                {
                    for (int i = 0; i < Dati.Length; i++)
                        Dati[i] = 0;
                }
                else
                    dati.CopyTo(Dati, 0);
            }

            public static implicit operator SAusiliario(byte[] from) { return new SAusiliario(from); }
            public static implicit operator byte[](SAusiliario from)
            {
                byte[] temp = new byte[SAusiliario.Length];
                from.Dati.CopyTo(temp, 0);
                return temp;
            }
        }

        /// <summary>
        /// Directive plus auxiliary payload, 8 + 32 = 40 bytes.
        /// </summary>
        internal struct SBloccoAusiliario
        {
            internal const int Length = SBloccoDirettiva.Length + SAusiliario.Length;
            internal SBloccoDirettiva DirParametri;
            internal SAusiliario Ausiliario;

            internal SBloccoAusiliario(SBloccoDirettiva dirParametri, SAusiliario ausiliario)
            {
                DirParametri = dirParametri;
                Ausiliario = ausiliario;
            }

            public static implicit operator byte[](SBloccoAusiliario from)
            {
                byte[] temp1 = (byte[])from.DirParametri;
                byte[] temp2 = (byte[])from.Ausiliario;
                byte[] temp = new byte[SBloccoAusiliario.Length];

                temp1.CopyTo(temp, 0);
                for (uint i = 0; i < SAusiliario.Length; i++)
                    temp[SBloccoDirettiva.Length + i] = temp2[i];
                return temp;
            }
        }

        /// <summary>
        /// Handles a program that ends in a bare crc-and-code trailer instead of a CHIUSURA
        /// directive. Fine is the offset of the trailer, and LunghezzaDati is set to Fine,
        /// replacing the sum built from the data blocks. The code comes from bytes 2 and 3, high
        /// byte first, and the two old boot codes are remapped. A short read gives Malformato.
        /// </summary>
        private bool LeggiProgrammaPre30(ref ProgDescr Programma, ref uint NumProgrammi, ref uint PosAttuale, ref ScanErr Errore)
        {
            byte[] Dati = new byte[4];
            if (m_pFile.Leggi(ref Dati, (uint)Dati.Length))
            {
                Programma.Fine = PosAttuale;
                PosAttuale += (uint)Dati.Length;
                Programma.Codice = (ushort)((Dati[2] << 8) | Dati[3]);
                Programma.LunghezzaDati = Programma.Fine;

                switch (Programma.Codice)
                {
                    case COD_BOOT_FUJITSU_549:
                        Programma.Codice = COD_BOOT_OLD_FUJITSU_549;
                        break;
                    case COD_BOOT_FUJITSU_497:
                        Programma.Codice = COD_BOOT_OLD_FUJITSU_497;
                        break;
                    default:
                        break;
                }

                NumProgrammi++;
                return true;
            }
            else
            {
                Errore = ScanErr.Malformato;
                return false;
            }   // !Leggi
        }

        /// <summary>
        /// Reads one block at PosAttuale and updates the open descriptor. A data block adds its
        /// size and may set the subtype and destination; a directive fills addresses, parameters or
        /// auxiliary data; CHIUSURA closes the program. PosAttuale advances by exactly the bytes
        /// consumed, and any exception is turned into Malformato.
        /// </summary>
        private bool LeggiBloccoProgramma(
            ref ProgDescr Programma, ref uint NumProgrammi,
            ref uint PosAttuale, uint LungFile, ref bool CercaInizio,
            ref ModuleSubType SottoTipo, ref ScanErr Errore)
        {
            try
            {
                byte[] Dati;

                // le direttive di blocco sono sempre precedenti al blocco di destinazione
                SBloccoDirettiva Direttiva = new SBloccoDirettiva();
                SBloccoIntestazione Intestazione = new SBloccoIntestazione();

                // solo per il primo blocco
                if (CercaInizio)
                {
                    // Inizio is the offset of the program's first block, whether directive or
                    // data, so the CRC range starts there.
                    Programma.Inizio = PosAttuale;
                    CercaInizio = false;
                }
                // Advanced before the read, so in every branch below PosAttuale already points
                // past the 8-byte header.
                PosAttuale += SBloccoDirettiva.Length;
                // lettura dati direttiva di blocco ed intestazione
                if (!LeggiDirettivaIntestazione(m_pFile, ref Direttiva, ref Intestazione))
                {
                    Errore = ScanErr.Malformato;
                    return false;
                }

                if (Direttiva.Firma != BLODIR_FIRMA_DIRETTIVA)
                {   // blocco di dati, caso più semplice: assumo che sia la prima riga di dati dopo una direttiva
                    // The payload must end strictly before the end of the file. In a 1000-byte
                    // file with PosAttuale 150, NumDati 846 passes (996 < 1000), while 850 is
                    // rejected as Malformato.
                    if ((PosAttuale + Intestazione.NumDati) < LungFile)
                    {
                        // Peeks the first 16 bytes of the payload and steps back, so the reader is
                        // again at the payload start for the tree check and the skip below.
                        byte[] FirmaDatiAggregati = new byte[SBloccoFile.Length];
                        m_pFile.Leggi(ref FirmaDatiAggregati, (uint)FirmaDatiAggregati.Length);

                        // dopo la lettura torna indietro di quanto letto					
                        m_pFile.PosizionaDaCorrente(-FirmaDatiAggregati.Length);
                        SBloccoDirettiva FirmaDatiAggregatiDirettiva = new SBloccoDirettiva(FirmaDatiAggregati);

                        // A payload that opens with an ALBERO directive is a tree module. Bytes 8
                        // to 15 of the peek hold its SAlbero, of which only the first 4 are
                        // decoded, giving the subtype. The first destination folder is then read
                        // without moving the reader.
                        if (FirmaDatiAggregatiDirettiva.Firma == BLODIR_FIRMA_DIRETTIVA && FirmaDatiAggregatiDirettiva.Comando == BLODIR_COMANDO_ALBERO)
                        {
                            byte[] DatiIniziali = new byte[SBloccoFile.Length - SBloccoDirettiva.Length];
                            for (int i = 0; i < DatiIniziali.Length; i++)
                            {
                                DatiIniziali[i] = FirmaDatiAggregati[SBloccoDirettiva.Length + i];
                            }

                            SAlbero Filesystem = new SAlbero(DatiIniziali);
                            SottoTipo = (ModuleSubType)Filesystem.SottoTipo;
                            ScanErr ErrFile = ScanErr.Nessuno;
                            // The result and error of this call are discarded, so a tree whose
                            // first entry cannot be read leaves Destinazione empty without failing
                            // the scan.
                            EstrazionePrimaDestinazione(ref Programma.Destinazione, ref ErrFile);
                        }
                        else
                        {
                            // The peeked bytes are passed as Modello and the signature as Matrice.
                            // Both are 16 bytes long, so the match is on all 16.
                            if (ByteArrayCompare(FirmaDatiAggregati, FirmaFont, 0))
                                SottoTipo = ModuleSubType.Font;
                            else if (ByteArrayCompare(FirmaDatiAggregati, FirmaImmagine, 0))
                                SottoTipo = ModuleSubType.Image;
                            else
                                SottoTipo = ModuleSubType.Generic;
                            // Stored for every non-tree data block, so when there are several, the
                            // first 16 bytes of the last one remain.
                            Programma.FirmaGrafica = FirmaDatiAggregati;
                        }
                        // LunghezzaDati sums the payload sizes of the program's data blocks,
                        // without their headers or the directives.
                        Programma.LunghezzaDati += Intestazione.NumDati;
                        m_pFile.PosizionaDaCorrente(Intestazione.NumDati);
                        PosAttuale += Intestazione.NumDati;
                    }
                    else
                    {
                        Errore = ScanErr.Malformato;
                        return false;
                    }
                }
                else
                {   // blocco direttiva
                    switch (Direttiva.Comando)
                    {
                        case BLODIR_COMANDO_CHIUSURA:	// fine programma o fine albero
                            Dati = new byte[4];
                            if (!m_pFile.Leggi(ref Dati, (uint)Dati.Length))
                            {
                                Errore = ScanErr.Malformato;
                                return false;
                            }

                            // va gestito il caso in cui esista l'indirizzo di scheda ma non il bloccodi chiusura carattere
                            if (Programma.Inizio + 8 == PosAttuale)
                            {
                                // Inizio + 8 equal to PosAttuale means the closing directive is
                                // the program's first block, so a program with no other block is
                                // rejected.
                                Errore = ScanErr.Malformato;
                                return false;
                            }

                            // Fine is the offset just past the closing directive, where the 4-byte
                            // trailer starts, so the CRC range includes the closing directive. The
                            // code comes from the last two trailer bytes, high byte first, and old
                            // boot codes are not remapped here.
                            Programma.Fine = PosAttuale;
                            CercaInizio = true;
                            PosAttuale += (uint)Dati.Length;
                            Programma.Codice = (ushort)((Dati[2] << 8) | Dati[3]);

                            NumProgrammi++;
                            break;

                        case BLODIR_COMANDO_REMOTO:	// intestazioni vecchio stile
                            Programma.EsisteVecchioRemoto = true;
                            // The address comes from the 16-bit Parametro, so an old-style
                            // directive can give at most 0xffff. The secondary slot is cleared.
                            Programma.IndirizziSlave[(int)IndirSlave.Primario] = Direttiva.Parametro;
                            Programma.IndirizziSlave[(int)IndirSlave.Secondario] = INDIRIZZO_SLAVE_NON_DEFINITO;
                            break;

                        case BLODIR_COMANDO_CAN:	// indirizzi e/o porta di comunicazione
                            Dati = new byte[SParametriCan.Length];
                            if (!m_pFile.Leggi(ref Dati, (uint)Dati.Length))
                            {
                                Errore = ScanErr.Malformato;
                                return false;
                            }

                            SParametriCan Indirizzi = new SParametriCan(Dati);
                            PosAttuale += (uint)Dati.Length;
                            // A later CAN or REMOTO directive in the same program overwrites these
                            // slots.
                            Programma.IndirizziSlave[(int)IndirSlave.Primario] = Indirizzi.IndirizzoPrimario;
                            Programma.IndirizziSlave[(int)IndirSlave.Secondario] = Indirizzi.IndirizzoSecondario;
                            break;

                        case BLODIR_COMANDO_PARAMETRI:	// parametri di intestazione
                            Dati = new byte[SParametriInvio.Length];
                            if (!m_pFile.Leggi(ref Dati, (uint)Dati.Length))
                            {
                                Errore = ScanErr.Malformato;
                                return false;
                            }
                            SParametriInvio Invio = new SParametriInvio(Dati);

                            PosAttuale += (uint)Dati.Length;
                            // From here on, the Get helpers except GetDescrizione and
                            // GetIndirizziCanPredefiniti read this descriptor's own fields instead
                            // of the table.
                            Programma.DescrizioneEstesa = true;
                            Programma.NumElemTabProgrammi = 0;
                            Programma.TipoProgramma = Invio.TipoProgramma;
                            // Takes the subtype set by data blocks read earlier in this program.
                            // If the PARAMETRI directive comes before any data block, the value is
                            // Generic.
                            Programma.SottoTipoModulo = SottoTipo;
                            Programma.Micro = Invio.Tipo;
                            Programma.AncheModem = (Invio.AncheModem == 0) ? false : true;
                            Programma.Escluso = (Invio.Escluso == 0) ? false : true;
                            for (int i = 0; i < SParametriInvio.DescrLunghezza; i++)
                                Programma.Descrizione[i] = Invio.Descrizione[i];

                            // Chooses TipoLoad and the two rates from the micro type and the boot
                            // flag. Example: F90F549 with TipoProg.Boot gives F90F549Boot at 4800
                            // then 9600, while the same micro for an application gives F90F549 at
                            // 38400 and 19200.
                            switch (Invio.Tipo)
                            {
                                case TipoMicro.M68331:
                                    Programma.Tipo = TipoLoad.M68331;
                                    Programma.BaudCaricamento[0] = BAUD_MC68331;
                                    Programma.BaudCaricamento[1] = BAUD_MC68331;
                                    break;

                                case TipoMicro.F90F497:
                                    if (Programma.TipoProgramma == TipoProg.Boot)
                                    {
                                        Programma.Tipo = TipoLoad.F90F497Boot;
                                        Programma.BaudCaricamento[0] = BAUD_90F497_BOOT;
                                        Programma.BaudCaricamento[1] = BAUD_90F497_POST_BIROM;
                                    }
                                    else
                                    {
                                        Programma.Tipo = TipoLoad.F90F497;
                                        Programma.BaudCaricamento[0] = BAUD_90F497_PRIM;
                                        Programma.BaudCaricamento[1] = BAUD_90F497_SEC;
                                    }
                                    break;

                                case TipoMicro.F90F345:
                                    if (Programma.TipoProgramma == TipoProg.Boot)
                                    {
                                        Programma.Tipo = TipoLoad.F90F345Boot;
                                        Programma.BaudCaricamento[0] = BAUD_90F345_BOOT;
                                        Programma.BaudCaricamento[1] = BAUD_90F345_PRIM;
                                    }
                                    else
                                    {
                                        Programma.Tipo = TipoLoad.F90F345;
                                        Programma.BaudCaricamento[0] = BAUD_90F345_PRIM;
                                        Programma.BaudCaricamento[1] = BAUD_90F345_SEC;
                                    }
                                    break;

                                case TipoMicro.F90F549:
                                    if (Programma.TipoProgramma == TipoProg.Boot)
                                    {
                                        Programma.Tipo = TipoLoad.F90F549Boot;
                                        Programma.BaudCaricamento[0] = BAUD_90F549_BOOT;
                                        Programma.BaudCaricamento[1] = BAUD_90F549_POST_BIROM;
                                    }
                                    else
                                    {
                                        Programma.Tipo = TipoLoad.F90F549;
                                        Programma.BaudCaricamento[0] = BAUD_90F549_PRIM;
                                        Programma.BaudCaricamento[1] = BAUD_90F549_SEC;
                                    }
                                    break;
                                // The generic micro types load like a concrete family: F90Fxxx as
                                // F90F549 and, below, F9xFxxx as F90F345. A boot image for either
                                // is rejected as FormatoSconosciuto.
                                case TipoMicro.F90Fxxx:
                                    if (Programma.TipoProgramma == TipoProg.Boot)
                                    {
                                        Errore = ScanErr.FormatoSconosciuto;
                                        return false;
                                    }
                                    else
                                    {
                                        Programma.Tipo = TipoLoad.F90F549;
                                        Programma.BaudCaricamento[0] = BAUD_90F549_PRIM;
                                        Programma.BaudCaricamento[1] = BAUD_90F549_SEC;
                                    }
                                    break;

                                case TipoMicro.F9xFxxx:
                                    if (Programma.TipoProgramma == TipoProg.Boot)
                                    {
                                        Errore = ScanErr.FormatoSconosciuto;
                                        return false;
                                    }
                                    else
                                    {
                                        Programma.Tipo = TipoLoad.F90F345;
                                        Programma.BaudCaricamento[0] = BAUD_90F345_PRIM;
                                        Programma.BaudCaricamento[1] = BAUD_90F345_SEC;
                                    }
                                    break;

                                case TipoMicro.F96F338:
                                    if (Programma.TipoProgramma == TipoProg.Boot)
                                    {
                                        Programma.Tipo = TipoLoad.F96F338Boot;
                                        Programma.BaudCaricamento[0] = BAUD_96F338_BOOT;
                                        Programma.BaudCaricamento[1] = BAUD_96F338_POST_BIROM;
                                    }
                                    else
                                    {
                                        Programma.Tipo = TipoLoad.F96F338;
                                        Programma.BaudCaricamento[0] = BAUD_96F338_PRIM;
                                        Programma.BaudCaricamento[1] = BAUD_96F338_SEC;
                                    }
                                    break;

                                case TipoMicro.F91F465:
                                    if (Programma.TipoProgramma == TipoProg.Boot)
                                    {
                                        Programma.Tipo = TipoLoad.F91F465Boot;
                                        Programma.BaudCaricamento[0] = BAUD_91F465_BOOT;
                                        Programma.BaudCaricamento[1] = BAUD_91F465_PRIM;
                                    }
                                    else
                                    {
                                        Programma.Tipo = TipoLoad.F91F465;
                                        Programma.BaudCaricamento[0] = BAUD_91F465_PRIM;
                                        Programma.BaudCaricamento[1] = BAUD_91F465_SEC;
                                    }
                                    break;

                                // PIC programs use TipoLoad.Pic whether boot or not, with the
                                // 90F549 rate pair, as TabProgAppPic does.
                                case TipoMicro.Pic:
                                    if (Programma.TipoProgramma == TipoProg.Boot)
                                        Programma.Tipo = TipoLoad.Pic;
                                    else
                                        Programma.Tipo = TipoLoad.Pic;
                                    Programma.BaudCaricamento[0] = BAUD_90F549_PRIM;
                                    Programma.BaudCaricamento[1] = BAUD_90F549_SEC;
                                    break;

                                // A micro value outside the enum, read straight from the file,
                                // ends the scan as FormatoSconosciuto.
                                default:
                                    Errore = ScanErr.FormatoSconosciuto;
                                    return false;
                            }   // micro
                            break;

                        case BLODIR_COMANDO_AUSILIARIO:  // dati ausiliari
                            Dati = new byte[NUM_DATI_AUSILIARI];
                            if (!m_pFile.Leggi(ref Dati, (uint)Dati.Length))
                            {
                                Errore = ScanErr.Malformato;
                                return false;
                            }
                            PosAttuale += (uint)Dati.Length;
                            // Copies the 32 bytes into the start of the 128-byte DatiAusiliari.
                            Dati.CopyTo(Programma.DatiAusiliari, 0);
                            break;

                        default:
                            // Other commands, FILE and ALBERO included, are skipped using
                            // Parametro as the whole block length. A value under 8 would seek
                            // backwards or not at all, so it is malformed. Parametro 20 skips the
                            // 12 bytes after the directive.
                            if (Direttiva.Parametro < SBloccoDirettiva.Length)
                            {
                                Errore = ScanErr.Malformato;
                                return false;
                            }
                            PosAttuale += (uint)Direttiva.Parametro - SBloccoDirettiva.Length;
                            m_pFile.PosizionaDaCorrente(Direttiva.Parametro - SBloccoDirettiva.Length);
                            break;

                    }   // switch comando
                }   // blocco direttiva
                return true;
            }
            catch
            {
                // Any exception from the reader or a decoder ends the scan as Malformato; the
                // caller then closes the reader.
                Errore = ScanErr.Malformato;
                return false;
            }
        }   // LeggiBloccoProgramma


        /// <summary>
        /// True when Modello appears in Matrice starting at Offset, compared byte by byte; false
        /// when Matrice is too short to hold it from there. An empty Modello matches whenever
        /// Offset does not exceed Matrice.Length.
        /// </summary>
        internal static bool ByteArrayCompare(byte[] Modello, byte[] Matrice, uint Offset)
        {
            if (Matrice.Length < Modello.Length + Offset)
                return false;

            for (uint i = 0; i < Modello.Length; i++)
            {
                if (Modello[i] != Matrice[Offset + i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the destination folder of a tree module from the first entry after its header,
        /// starting with the reader at the payload start. It then seeks back by the bytes it
        /// consumed, leaving the reader where it was. Every branch of the loop ends it, so only
        /// that first entry is examined. A DirDest entry yields the deciphered folder name, a
        /// Completo or Cartella entry stops with an empty name, and anything else returns false.
        /// </summary>
        private bool EstrazionePrimaDestinazione(ref string NomeCartellaDestinazione, ref ScanErr Errore)
        {
            SBloccoDirettiva Direttiva = new SBloccoDirettiva();
            SBloccoIntestazione Intestazione = new SBloccoIntestazione();
            bool Esito;
            bool TrovatoCartella = false;
            uint DimensioneLetta = 0;

            // Stays empty unless a DirDest entry is decoded.
            NomeCartellaDestinazione = "";

            // spostamento nel file dopo gli elementi che abbiamo gia` incontrato
            m_pFile.PosizionaDaCorrente(12);
            // The 12 bytes are the ALBERO directive and its SAlbero (SBloccoAlbero.Length),
            // already examined through the peek.
            DimensioneLetta += 12;
            Esito = true;

            while (Esito && !TrovatoCartella)
            {
                if (!LeggiDirettivaIntestazione(m_pFile, ref Direttiva, ref Intestazione))
                {
                    Errore = ScanErr.Malformato;
                    Esito = false;
                    break;
                }

                SFile File = new SFile();
                // Counts the 8 bytes just read, so the final seek-back covers them even when the
                // entry is rejected.
                DimensioneLetta += 8;
                if (Direttiva.Firma != BLODIR_FIRMA_DIRETTIVA)
                {
                    Errore = ScanErr.Malformato;
                    Esito = false;
                    break;
                }

                // The first entry after the tree header must be a FILE directive.
                if (Direttiva.Comando != BLODIR_COMANDO_FILE)
                {
                    Errore = ScanErr.Malformato;
                    Esito = false;
                    break;
                }

                if (!LeggiParametriFile(m_pFile, ref File))
                {
                    Errore = ScanErr.Malformato;
                    Esito = false;
                    break;
                }

                // Parametro of a FILE directive is the length of the whole entry, while
                // LungNomeFile in SFile is the length of the name alone.
                uint DimensioneNomeFile = Direttiva.Parametro;
                uint LunghezzaNomeFile = File.LungNomeFile;
                DimensioneLetta += SFile.Length;

                if (File.Tipo == SFile.TipoFile.DirDest)
                {
                    // A DirDest entry names a folder, so it must carry no file data.
                    if (File.LunghezzaFile != 0)
                    {
                        Errore = ScanErr.Malformato;
                        Esito = false;
                        break;
                    }

                    // Parametro holds the whole block length: 8 bytes of directive, 8 bytes of
                    // SFile (together SBloccoFile.Length), then the name, so a 10-byte name must
                    // give a Parametro of 26. Any other value means the block is malformed.
                    if (DimensioneNomeFile != (SBloccoFile.Length + LunghezzaNomeFile))
                    {
                        Errore = ScanErr.Malformato;
                        Esito = false;
                        break;
                    }

                    // The name bytes follow the 16-byte entry header directly; a short read ends
                    // with false and no error code.
                    byte[] NomeCartella = new byte[LunghezzaNomeFile];
                    if (!m_pFile.Leggi(ref NomeCartella, LunghezzaNomeFile))
                    {
                        Esito = false;
                        break;
                    }

                    DimensioneLetta += LunghezzaNomeFile;

                    // The name is stored enciphered. The cipher is seeded with the name length XOR
                    // SEED_DESTINAZIONI and applied in place to the bytes read, and the result is
                    // converted to a string by Conversioni.
                    Cifra DecifraNomeCartella = new Cifra();
                    DecifraNomeCartella.Init(LunghezzaNomeFile ^ SEED_DESTINAZIONI);
                    DecifraNomeCartella.Exec(NomeCartella, LunghezzaNomeFile);
                    NomeCartellaDestinazione = Conversioni.ByteArrayToStringa(NomeCartella);
                    TrovatoCartella = true;
                    // continue goes to the loop test, which now stops because TrovatoCartella is
                    // true.
                    continue;
                }


                switch (File.Tipo)
                {
                    case SFile.TipoFile.Completo:
                    case SFile.TipoFile.Cartella:
                        TrovatoCartella = true;
                        break;
                    default:
                        Esito = false;
                        break;
                }
            }           

            // Undoes every byte this method consumed; for one DirDest entry with a 10-byte name
            // that is 12 + 8 + 8 + 10 = 38 bytes. LeggiBloccoProgramma then skips NumDati from the
            // payload start as if nothing had been read.
            m_pFile.PosizionaDaCorrente(-(int)DimensioneLetta);
            return Esito;
        }

        /// <summary>
        /// Size of a monolithic program: the file length without the 4-byte trailer, or 0 for a
        /// file of 4 bytes or less, or one that cannot be opened.
        /// </summary>
        uint LunghezzaDatiFile(string NomeFile)
        {
            uint Dati;
            FileWin f = new FileWin();
            if (f.ApriInLettura(NomeFile))
            {
                Dati = f.Lunghezza();
                Dati = (Dati > SCrcId.Length) ? (Dati - SCrcId.Length) : 0;
                f.Chiudi();
            }
            else
                Dati = 0;
            return Dati;
        }

        /// <summary>
        /// Checks a monolithic file. The first two bytes of the 4-byte trailer hold the stored CRC,
        /// high byte first, and it is compared with the CRC over all bytes before the trailer. Any
        /// open, seek or read failure counts as a mismatch.
        /// </summary>
        private bool VerificaCrcFile(string NomeFile)
        {
            m_pFile = new FileWin();

            if (m_pFile.ApriInLettura(NomeFile))
            {
                ushort CrcCalcolato;
                byte[] Crc = new byte[SCrcId.Length];

                // lettura del crc dal file
                if (!m_pFile.PosizionaDaFine(-SCrcId.Length))
                {
                    m_pFile.Chiudi();
                    return false;
                }
                if (!m_pFile.Leggi(ref Crc, (uint)Crc.Length))
                {
                    m_pFile.Chiudi();
                    return false;
                }

                CrcCalcolato = (ushort)((Crc[(int)CrcIdOffset.CrcHigh] << 8) | Crc[(int)CrcIdOffset.CrcLow]);
                bool risultato = (CrcCalcolato == CrcFile());
                m_pFile.Chiudi();
                return risultato;
            }
            return false;
        }

        /// <summary>
        /// CRC over the whole file except its trailer, using the shared reader, which must already
        /// be open; 0 for a file of 4 bytes or less.
        /// </summary>
        private ushort CrcFile()
        {
            if (m_pFile.Lunghezza() <= SCrcId.Length)
                return 0;
            return CrcProgramma(0, m_pFile.Lunghezza() - SCrcId.Length);
        }

        /// <summary>
        /// Opens the shared reader, computes the CRC from InizioProgramma up to FineProgramma, and
        /// closes it. Crc is 0 and the result false when the file cannot be opened.
        /// </summary>
        private bool CalcolaCrcProgramma(string NomeFile, uint InizioProgramma, uint FineProgramma, out ushort Crc)
        {
            m_pFile = new FileWin();

            if (m_pFile.ApriInLettura(NomeFile))
            {
                Crc = CrcProgramma(InizioProgramma, FineProgramma);
                m_pFile.Chiudi();
                return true;
            }
            else
            {
                Crc = 0;
                return false;
            }
        }

        /// <summary>
        /// Reads the stored CRC from the first two bytes of the trailer at FineProgramma, high byte
        /// first, and compares it with the CRC from InizioProgramma up to FineProgramma. An open,
        /// seek or read failure returns false, which the caller treats as a CRC error.
        /// </summary>
        private bool VerificaCrcProgramma(string NomeFile, uint InizioProgramma, uint FineProgramma)
        {
            m_pFile = new FileWin();

            if (m_pFile.ApriInLettura(NomeFile))
            {
                ushort CrcCalcolato;
                byte[] Crc = new byte[SCrcId.Length];

                // lettura del crc dal file
                if (!m_pFile.PosizionaDaInizio(FineProgramma))
                {
                    m_pFile.Chiudi();
                    return false;
                }
                if (!m_pFile.Leggi(ref Crc, (uint)Crc.Length))
                {
                    m_pFile.Chiudi();
                    return false;
                }

                CrcCalcolato = (ushort)((Crc[(int)CrcIdOffset.CrcHigh] << 8) | Crc[(int)CrcIdOffset.CrcLow]);
                bool risultato = (CrcCalcolato == CrcProgramma(InizioProgramma, FineProgramma));
                m_pFile.Chiudi();
                return risultato;
            }
            return false;
        }

        /// <summary>
        /// Computes the CRC of a byte range using the shared reader, which must be open. It reads
        /// in chunks of LUNG_BLOCCO, so a 20000-byte range is read as 8192, 8192 and 3616 bytes. An
        /// empty range feeds no data, and the result is whatever Crc yields after Init and Quit.
        /// </summary>
        private ushort CrcProgramma(uint InizioProgramma, uint FineProgramma)
        {
            Crc CalcoloCrc = new Crc();
            // Unsigned subtraction, so a Fine below Inizio would wrap to a huge length; callers
            // keep Fine at or after Inizio.
            uint LunghezzaProgramma = FineProgramma - InizioProgramma;
            byte[] Dati = new byte[LUNG_BLOCCO];
            uint NumLetti = 0;

            m_pFile.PosizionaDaInizio(InizioProgramma);
            CalcoloCrc.Init();
            while (NumLetti < LunghezzaProgramma)
            {
                uint LetturaDesiderata = Math.Min(LUNG_BLOCCO, LunghezzaProgramma - NumLetti);
                m_pFile.Leggi(ref Dati, LetturaDesiderata);
                CalcoloCrc.Calcola(Dati, LetturaDesiderata);
                NumLetti += LetturaDesiderata;
            }
            CalcoloCrc.Quit();
            return CalcoloCrc.Leggi();
        }

        /// <summary>
        /// 4-byte trailer after each program: the CRC in bytes 0-1 and the program code in bytes
        /// 2-3, converted with the Msb helpers of Conversioni. The scan code reads the same bytes
        /// by hand, high byte first.
        /// </summary>
        internal struct SCrcId
        {
            private enum Offset
            {
                CrcHigh = 0,
                CrcLow = 1,
                IdProgrammaHigh = 2,
                IdProgrammaLow = 3,
                Length = 4
            }
            internal const int Length = (int)Offset.Length;
            internal ushort Crc;
            private ushort IdProgramma;

            internal SCrcId(byte[] Dati)
            {
                Crc = Conversioni.ByteArrayToUInt16Msb(Dati, (uint)Offset.CrcHigh);
                IdProgramma = Conversioni.ByteArrayToUInt16Msb(Dati, (uint)Offset.IdProgrammaHigh);
            }

            internal SCrcId(ushort crc, ushort idProgramma)
            {
                Crc = crc;
                IdProgramma = idProgramma;
            }

            public static implicit operator SCrcId(byte[] from) { return new SCrcId(from); }
            public static implicit operator byte[](SCrcId from)
            {
                byte[] temp = new byte[SCrcId.Length];
                Conversioni.UInt16ToByteArrayMsb(from.Crc, ref temp, (uint)Offset.CrcHigh);
                Conversioni.UInt16ToByteArrayMsb(from.IdProgramma, ref temp, (uint)Offset.IdProgrammaHigh);
                return temp;
            }
        }

        /// <summary>
        /// Validity of a program. Descriptors start as Sconosciuto, and every scan path then sets
        /// one of the other values.
        /// </summary>
        public enum ValPr { VaBene, ErrCrc, Sconosciuto, ErrFormato, FormatoSconosciuto };
        /// <summary>
        /// How a program is sent to its target, chosen from the micro type and the boot flag. The
        /// Boot variants pair with the _BOOT/_POST_BIROM rate pairs.
        /// </summary>
        public enum TipoLoad
        {
            M68331,
            F90F497Boot,
            F90F549Boot,
            F90F549,
            F90F497,
            Pic,
            F90F345Boot,
            F90F345,
            F96F338Boot,
            F96F338,
            F91F465Boot,
            F91F465
        };
        /// <summary>
        /// Micro family, read as a 16-bit value from a PARAMETRI payload and cast directly. The
        /// numeric order of these members is therefore part of the file format: 0 is M68331, 1 is
        /// F90F549, and so on.
        /// </summary>
        internal enum TipoMicro
        {
            M68331,
            F90F549,
            F90F497,
            Pic,
            F90F345,
            F90Fxxx,
            F96F338,
            F9xFxxx,
            F91F465
        };
        /// <summary>
        /// Program type, stored as one byte in a PARAMETRI payload. Only Boot changes the load
        /// choice in the parser, and table-described programs can only be Programma or Boot.
        /// </summary>
        public enum TipoProg
        {
            Programma,
            Boot,
            Dati,
            Setup,
            Statistiche,
            Espansione,
            NuovoProg,
            EvaDts,
            Libreria,
            Albero
        };
        /// <summary>
        /// Names paired with table entries; GetDescrizione returns the one belonging to a
        /// descriptor's table entry.
        /// </summary>
        private enum DescrDa
        {
            Zenith,
            Starfood,
            ZenithDalteno,
            Snakky,
            KikkoCpu,
            KikkoMacchina,
            AstroCpu,
            AstroMacchina,
            Sfera,
            SnakkySl,
            AstroTreniCpu,
            AstroTreniMacchina,
            AstroPCpu,
            AstroPMacchina,
            SnifferCan,
            AstroDaltenoCpu,
            AstroDaltenoMacchina,
            SferaP,
            MatrixCpu,
            MatrixMacchina,
            BriraviaCpu,
            BriraviaMacchina,
            Koro,
            KikkoDaltenoCpu,
            KikkoDaltenoMacchina,
            SnakkyMax,
            SferaSl,
            KikkoMaxCpu,
            KikkoMaxMacchina,
            Brio3Cpu,
            Brio3Macchina,
            AstroPDaltenoCpu,
            AstroPDaltenoMacchina,
            SnakkyMini,
            KobaltoCpu,
            KobaltoMacchina,
            ColibriTop,
            Brio3DaltenoCpu,
            Brio3DaltenoMacchina,
            KonvivioCpu,
            KonvivioMacchina,
            KikkoMaxDaltenoCpu,
            KikkoMaxDaltenoMacchina,
            Obmetec7xxx,
            Diesis,
            NewInstantCpu,
            NewInstantMacchina,
            CantoCpu,
            CantoMacchina,
            SambaCpu,
            SambaMacchina,
            SambaPCpu,
            SambaPMacchina,
            SambaClassic,
            SambaTopCpu,
            SambaTopMacchina,
            SambaClassicSl,
            SambaTopSlCpu,
            SambaTopSlMacchina,
            CantoDaltenoCpu,
            CantoDaltenoMacchina,
            CantoPCpu,
            CantoPMacchina,
            ConcertoCpu,
            MelodiaClassic,
            MelodiaClassicSl,
            CantoDaltenoEsCpu,
            CantoDaltenoEsMacchina,
            CantoPDaltenoCpu,
            CantoPDaltenoMacchina,
            FestivalCpu,
            OperaCpu,
            OperaFbiCpu,
            OperaFbiMacchina,
            ConcertoCirillicoCpu,
            SolistaCpu,
            SolistaMacchina,
            ConcertoMacchina,
            ClickClickCpu,
            FestivalMacchina,
            OperaMacchina,
            ConcertoCirillicoMacchina,
            KarismaMacchina,
            ClickClickMacchina,
            MichosMacchina,
            IntefacciaCan,
            Booth,
            Bootloader,
            Snix,
            Vmc,
            Spc,
            Fb,
            Es,
            Sb,
            Nd,
            BootSnakky,
            BootKikkoCpu,
            BootKikkoMacchina,
            BootAstroCpu,
            BootAstroMacchina,
            BootSfera,
            BootSnakkySl,
            BootAstroTreniCpu,
            BootAstroTreniMacchina,
            BootAstroPCpu,
            BootAstroPMacchina,
            BootSnifferCan,
            BootIntefacciaCan,
            BootBooth,
            BootOldFujitsu549,
            BootOldFujitsu497
        }

        // struttura tabella programmi
        private struct SProgElem
        {
            /// <summary>
            /// Code matched against the program trailer; lookups take the first entry with this
            /// code.
            /// </summary>
            internal ushort Codice;
            /// <summary>
            /// Boot selects TipoProg.Boot for table-described programs. Monolitico is true only in
            /// TabProg68331 entries and decides, in ScansioneContenutoFile, whether the monolithic
            /// path is considered.
            /// </summary>
            internal bool Boot;
            internal bool Monolitico;
            internal bool PossibileCommutato;
            internal DescrDa Descrizione;
            /// <summary>
            /// Two-element arrays. IndirizziCan gives the PredefinitoPrimario and
            /// PredefinitoSecondario addresses, and BaudCaricamento is the rate pair copied into
            /// each descriptor.
            /// </summary>
            internal uint[] IndirizziCan;
            internal int[] BaudCaricamento;
            internal TipoLoad Tipo;
            internal TipoMicro Micro;

            internal SProgElem(ushort codice, bool boot, bool monolitico, bool possibileCommutato, DescrDa descrizione, uint[] indirizziCan, int[] baudCaricamento, TipoLoad tipo, TipoMicro micro)
            {
                Codice = codice;
                Boot = boot;
                Monolitico = monolitico;
                PossibileCommutato = possibileCommutato;
                Descrizione = descrizione;
                IndirizziCan = indirizziCan;
                BaudCaricamento = baudCaricamento;
                Tipo = tipo;
                Micro = micro;
            }

            #region Applicativo

            /// <summary>
            /// 68331 programs: monolithic, with no default addresses and 38400 at both indices.
            /// </summary>
            internal static SProgElem TabProg68331(ushort cod, DescrDa descr)
            {
                return new SProgElem(cod,
                            false, true, false, descr,
                            new uint[] { INDIRIZZO_SLAVE_NON_DEFINITO, INDIRIZZO_SLAVE_NON_DEFINITO },
                            new int[] { AnalisiFile.BAUD_MC68331, AnalisiFile.BAUD_MC68331 },
                            TipoLoad.M68331, TipoMicro.M68331);
            }

            /// <summary>
            /// Boot images for 90F549: no addresses, with 4800 at index 0 and 9600 at index 1.
            /// </summary>
            internal static SProgElem TabProgBoot549(ushort cod, DescrDa descr)
            {
                return new SProgElem(cod,
                            true, false, false, descr,
                            new uint[] { INDIRIZZO_SLAVE_NON_DEFINITO, INDIRIZZO_SLAVE_NON_DEFINITO },
                            new int[] { AnalisiFile.BAUD_90F549_BOOT, AnalisiFile.BAUD_90F549_POST_BIROM },
                            TipoLoad.F90F549Boot, TipoMicro.F90F549);
            }

            /// <summary>
            /// 90F549 applications whose secondary default is the CPU _LIKE address. The Eng and
            /// Koro variants below differ only in that second address.
            /// </summary>
            internal static SProgElem TabProgAppCpu549(ushort cod, DescrDa descr, uint ind)
            {
                return new SProgElem(cod,
                            false, false, true, descr,
                            new uint[] { ind, SK_CPU_KIKKO_LIKE },
                            new int[] { AnalisiFile.BAUD_90F549_PRIM, AnalisiFile.BAUD_90F549_SEC },
                            TipoLoad.F90F549, TipoMicro.F90F549);
            }

            internal static SProgElem TabProgAppEng549(ushort cod, DescrDa descr, uint ind)
            {
                return new SProgElem(cod,
                            false, false, true, descr,
                            new uint[] { ind, SK_MAK_KIKKO_LIKE },
                            new int[] { AnalisiFile.BAUD_90F549_PRIM, AnalisiFile.BAUD_90F549_SEC },
                            TipoLoad.F90F549, TipoMicro.F90F549);
            }

            internal static SProgElem TabProgAppKoro549(ushort cod, DescrDa descr, uint ind)
            {
                return new SProgElem(cod,
                            false, false, true, descr,
                            new uint[] { ind, SK_KORO_LIKE },
                            new int[] { AnalisiFile.BAUD_90F549_PRIM, AnalisiFile.BAUD_90F549_SEC },
                            TipoLoad.F90F549, TipoMicro.F90F549);
            }

            /// <summary>
            /// 90F345 counterparts of the 549 factories, with 38400 at both indices.
            /// </summary>
            internal static SProgElem TabProgAppCpu345(ushort cod, DescrDa descr, uint ind)
            {
                return new SProgElem(cod,
                            false, false, true, descr,
                            new uint[] { ind, SK_CPU_KIKKO_LIKE },
                            new int[] { AnalisiFile.BAUD_90F345_PRIM, AnalisiFile.BAUD_90F345_SEC },
                            TipoLoad.F90F345, TipoMicro.F90F345);
            }

            internal static SProgElem TabProgAppEng345(ushort cod, DescrDa descr, uint ind)
            {
                return new SProgElem(cod,
                            false, false, true, descr,
                            new uint[] { ind, SK_MAK_KIKKO_LIKE },
                            new int[] { AnalisiFile.BAUD_90F345_PRIM, AnalisiFile.BAUD_90F345_SEC },
                            TipoLoad.F90F345, TipoMicro.F90F345);
            }

            /// <summary>
            /// 90F345 applications whose secondary default is a card address; the 556, 555 and 558
            /// factories differ only in which card.
            /// </summary>
            internal static SProgElem TabProgAppCpu556(ushort cod, DescrDa descr, uint ind)
            {
                return new SProgElem(cod,
                            false, false, true, descr,
                            new uint[] { ind, SK_CARD_556 },
                            new int[] { AnalisiFile.BAUD_90F345_PRIM, AnalisiFile.BAUD_90F345_SEC },
                            TipoLoad.F90F345, TipoMicro.F90F345);
            }

            internal static SProgElem TabProgAppEng555(ushort cod, DescrDa descr, uint ind)
            {
                return new SProgElem(cod,
                            false, false, true, descr,
                            new uint[] { ind, SK_CARD_555 },
                            new int[] { AnalisiFile.BAUD_90F345_PRIM, AnalisiFile.BAUD_90F345_SEC },
                            TipoLoad.F90F345, TipoMicro.F90F345);
            }

            internal static SProgElem TabProgAppEng558(ushort cod, DescrDa descr, uint ind)
            {
                return new SProgElem(cod,
                            false, false, true, descr,
                            new uint[] { ind, SK_CARD_558 },
                            new int[] { AnalisiFile.BAUD_90F345_PRIM, AnalisiFile.BAUD_90F345_SEC },
                            TipoLoad.F90F345, TipoMicro.F90F345);
            }

            internal static SProgElem TabProgAppKoro345(ushort cod, DescrDa descr, uint ind)
            {
                return new SProgElem(cod,
                            false, false, true, descr,
                            new uint[] { ind, SK_KORO_LIKE },
                            new int[] { AnalisiFile.BAUD_90F345_PRIM, AnalisiFile.BAUD_90F345_SEC },
                            TipoLoad.F90F345, TipoMicro.F90F345);
            }

            /// <summary>
            /// Boot factories for 96F338 and 91F465: no addresses, with the _BOOT rate at index 0
            /// and _POST_BIROM at index 1.
            /// </summary>
            internal static SProgElem TabProgBoot338(ushort cod, DescrDa descr)
            {
                return new SProgElem(cod,
                            true, false, false, descr,
                            new uint[] { INDIRIZZO_SLAVE_NON_DEFINITO, INDIRIZZO_SLAVE_NON_DEFINITO },
                            new int[] { AnalisiFile.BAUD_96F338_BOOT, BAUD_96F338_POST_BIROM },
                            TipoLoad.F96F338Boot, TipoMicro.F96F338);
            }

            internal static SProgElem TabProgBoot465(ushort cod, DescrDa descr)
            {
                return new SProgElem(cod,
                            true, false, false, descr,
                            new uint[] { INDIRIZZO_SLAVE_NON_DEFINITO, INDIRIZZO_SLAVE_NON_DEFINITO },
                            new int[] { AnalisiFile.BAUD_91F465_BOOT, AnalisiFile.BAUD_91F465_POST_BIROM },
                            TipoLoad.F91F465Boot, TipoMicro.F91F465);
            }

            /// <summary>
            /// 96F338 and 91F465 applications: like the 345 card factories, but with
            /// PossibileCommutato false and their own micro's rates.
            /// </summary>
            internal static SProgElem TabProgAppCpu576(ushort cod, DescrDa descr, uint ind)
            {
                return new SProgElem(cod,
                            false, false, false, descr,
                            new uint[] { ind, SK_CARD_576 },
                            new int[] { AnalisiFile.BAUD_96F338_PRIM, AnalisiFile.BAUD_96F338_SEC },
                            TipoLoad.F96F338, TipoMicro.F96F338);
            }

            internal static SProgElem TabProgAppCpu576_8M(ushort cod, DescrDa descr, uint ind)
            {
                return new SProgElem(cod,
                            false, false, false, descr,
                            new uint[] { ind, SK_CARD_576_8M },
                            new int[] { AnalisiFile.BAUD_96F338_PRIM, AnalisiFile.BAUD_96F338_SEC },
                            TipoLoad.F96F338, TipoMicro.F96F338);
            }

            internal static SProgElem TabProgAppEng575(ushort cod, DescrDa descr, uint ind)
            {
                return new SProgElem(cod,
                            false, false, false, descr,
                            new uint[] { ind, SK_CARD_575 },
                            new int[] { AnalisiFile.BAUD_96F338_PRIM, AnalisiFile.BAUD_96F338_SEC },
                            TipoLoad.F96F338, TipoMicro.F96F338);
            }

            internal static SProgElem TabProgAppEng589(ushort cod, DescrDa descr, uint ind)
            {
                return new SProgElem(cod,
                            false, false, false, descr,
                            new uint[] { ind, SK_CARD_589 },
                            new int[] { AnalisiFile.BAUD_91F465_PRIM, AnalisiFile.BAUD_91F465_SEC },
                            TipoLoad.F91F465, TipoMicro.F91F465);
            }

            internal static SProgElem TabProgAppEng595(ushort cod, DescrDa descr, uint ind)
            {
                return new SProgElem(cod,
                            false, false, false, descr,
                            new uint[] { ind, SK_CARD_595 },
                            new int[] { AnalisiFile.BAUD_96F338_PRIM, AnalisiFile.BAUD_96F338_SEC },
                            TipoLoad.F96F338, TipoMicro.F96F338);
            }

            internal static SProgElem TabProgAppEng602(ushort cod, DescrDa descr, uint ind)
            {
                return new SProgElem(cod,
                            false, false, false, descr,
                            new uint[] { ind, SK_CARD_602 },
                            new int[] { AnalisiFile.BAUD_91F465_PRIM, AnalisiFile.BAUD_91F465_SEC },
                            TipoLoad.F91F465, TipoMicro.F91F465);
            }

            internal static SProgElem TabProgAppEng611(ushort cod, DescrDa descr, uint ind)
            {
                return new SProgElem(cod,
                            false, false, false, descr,
                            new uint[] { ind, SK_CARD_611 },
                            new int[] { AnalisiFile.BAUD_91F465_PRIM, AnalisiFile.BAUD_91F465_SEC },
                            TipoLoad.F91F465, TipoMicro.F91F465);
            }

            /// <summary>
            /// 90F497 boot images: 4800 at index 0 and 9600 at index 1.
            /// </summary>
            internal static SProgElem TabProgBoot497(ushort cod, DescrDa descr)
            {
                return new SProgElem(cod,
                            true, false, false, descr,
                            new uint[] { INDIRIZZO_SLAVE_NON_DEFINITO, INDIRIZZO_SLAVE_NON_DEFINITO },
                            new int[] { AnalisiFile.BAUD_90F497_BOOT, AnalisiFile.BAUD_90F497_POST_BIROM },
                            TipoLoad.F90F497Boot, TipoMicro.F90F497);
            }

            /// <summary>
            /// 90F497 applications: one address, an undefined secondary default, and the primary
            /// rate at both indices.
            /// </summary>
            internal static SProgElem TabProgApp497(ushort cod, DescrDa descr, uint ind)
            {
                return new SProgElem(cod,
                            false, false, true, descr,
                            new uint[] { ind, INDIRIZZO_SLAVE_NON_DEFINITO },
                            new int[] { AnalisiFile.BAUD_90F497_PRIM, AnalisiFile.BAUD_90F497_PRIM },
                            TipoLoad.F90F497, TipoMicro.F90F497);
            }

            /// <summary>
            /// PIC programs: one address, the 90F549 rate pair, and PossibileCommutato false.
            /// </summary>
            internal static SProgElem TabProgAppPic(ushort cod, DescrDa descr, uint ind)
            {
                return new SProgElem(cod,
                            false, false, false, descr,
                            new uint[] { ind, INDIRIZZO_SLAVE_NON_DEFINITO },
                            new int[] { AnalisiFile.BAUD_90F549_PRIM, AnalisiFile.BAUD_90F549_SEC },
                            TipoLoad.Pic, TipoMicro.Pic);
            }
            #endregion
        }

        /// <summary>
        /// Offsets inside the 4-byte trailer, for code that indexes a raw trailer array; they match
        /// the private offsets of SCrcId.
        /// </summary>
        private enum CrcIdOffset
        {
            CrcHigh = 0,
            CrcLow = 1,
            IdProgrammaHigh = 2,
            IdProgrammaLow = 3,
            Length = 4
        }

        /// <summary>
        /// One program found in the file. Offsets are absolute: Inizio is the first block and Fine
        /// the start of the 4-byte trailer, or, after the 68331 narrowing, the bounds of the first
        /// data payload.
        /// </summary>
        public class ProgDescr
        {
            internal ushort Codice;
            internal uint Inizio;
            internal uint Fine;
            internal bool EsisteVecchioRemoto;
            /// <summary>
            /// Sum of the data payload sizes for block programs; for monolithic and pre-3.0
            /// programs, the value of Fine.
            /// </summary>
            internal uint LunghezzaDati;
            /// <summary>
            /// Initialised here and then replaced by a copy in the constructor, so the array passed
            /// in is not shared.
            /// </summary>
            internal uint[] IndirizziSlave = new uint[(int)IndirSlave.Numero];
            internal bool DescrizioneEstesa;
            internal uint NumElemTabProgrammi;
            internal TipoLoad Tipo;
            public TipoProg TipoProgramma;
            internal ModuleSubType SottoTipoModulo;
            /// <summary>
            /// First 16 bytes of the last non-tree data block; null for a monolithic program or one
            /// without such a block.
            /// </summary>
            internal byte[] FirmaGrafica;
            internal TipoMicro Micro;
            internal bool AncheModem;
            internal bool Escluso;
            internal ValPr Valido;
            /// <summary>
            /// Destination folder of a tree module: empty when none was decoded, null when the
            /// program has no tree block.
            /// </summary>
            public string Destinazione;
            /// <summary>
            /// Rate pair: index 0 holds the primary or boot rate, index 1 the secondary or
            /// post-boot rate.
            /// </summary>
            internal int[] BaudCaricamento = new int[2];
            public byte[] Descrizione = new byte[PROG_DESCR_MAX_LUNGHEZZA];
            /// <summary>
            /// 128 bytes, of which an AUSILIARIO directive fills the first 32.
            /// </summary>
            public byte[] DatiAusiliari = new byte[128];

            /// <summary>
            /// Copies the address array, so callers may reuse theirs; the descriptor starts as
            /// Sconosciuto with zeroed auxiliary data.
            /// </summary>
            internal ProgDescr(uint[] indirizziSlave, bool esisteVecchioRemoto, bool descrizioneEstesa, uint lunghezzaDati)
            {
                IndirizziSlave = new uint[indirizziSlave.Length];
                indirizziSlave.CopyTo(IndirizziSlave, 0);
                EsisteVecchioRemoto = esisteVecchioRemoto;
                DescrizioneEstesa = descrizioneEstesa;
                LunghezzaDati = lunghezzaDati;
                Valido = ValPr.Sconosciuto;
                for (int i = 0; i < DatiAusiliari.Length; i++)
                    DatiAusiliari[i] = 0;
            }
        }

        /// <summary>
        /// 4-byte header of a tree module, right after its ALBERO directive: tree type, subtype
        /// (cast to ModuleSubType by the walker) and two spare bytes.
        /// </summary>
        internal struct SAlbero
        {
            private enum Offset
            {
                Tipo = 0,
                SottoTipo = 1,
                Stub0 = 2,
                Stub1 = 3
            }
            internal const int Length = (int)Offset.Stub1 + 1;

            internal TipoAlbero Tipo;
            internal byte SottoTipo;
            internal byte Stub0;
            internal byte Stub1;

            internal SAlbero(TipoAlbero tipo, byte sottoTipo)
            {
                Tipo = tipo;
                SottoTipo = sottoTipo;
                Stub0 = 0;
                Stub1 = 0;
            }

            internal SAlbero(byte[] Dati)
            {
                Tipo = (TipoAlbero)Dati[(uint)Offset.Tipo];
                SottoTipo = Dati[(uint)Offset.SottoTipo];
                Stub0 = Dati[(uint)Offset.Stub0];
                Stub1 = Dati[(uint)Offset.Stub1];
            }

            public static implicit operator SAlbero(byte[] from) { return new SAlbero(from); }
            public static implicit operator byte[](SAlbero from)
            {
                byte[] temp = new byte[Length];
                temp[(uint)Offset.Tipo] = (byte)from.Tipo;
                temp[(uint)Offset.SottoTipo] = from.SottoTipo;
                temp[(uint)Offset.Stub0] = from.Stub0;
                temp[(uint)Offset.Stub1] = from.Stub1;
                return temp;
            }

            /// <summary>
            /// Stored as one byte, so the member values are part of the file format.
            /// </summary>
            internal enum TipoAlbero
            {
                Torlano = 0,
                Tar
            }
        }   // SAlbero

        /// <summary>
        /// ALBERO directive plus SAlbero, 8 + 4 = 12 bytes, the amount EstrazionePrimaDestinazione
        /// skips at the start of a tree payload.
        /// </summary>
        internal struct SBloccoAlbero
        {
            internal const int Length = SBloccoDirettiva.Length + SAlbero.Length;
            internal SBloccoDirettiva DirParametri;
            internal SAlbero Parametri;

            internal SBloccoAlbero(SBloccoDirettiva dirParametri, SAlbero parametri)
            {
                DirParametri = dirParametri;
                Parametri = parametri;
            }

            public static implicit operator byte[](SBloccoAlbero from)
            {
                byte[] temp1 = (byte[])from.DirParametri;
                byte[] temp2 = (byte[])from.Parametri;
                byte[] temp = new byte[SBloccoAlbero.Length];

                temp1.CopyTo(temp, 0);
                for (uint i = 0; i < SAlbero.Length; i++)
                    temp[SBloccoDirettiva.Length + i] = temp2[i];
                return temp;
            }
        }   // SBloccoAlbero

        /// <summary>
        /// 8-byte entry header inside a tree, after a FILE directive: type (1 byte), a spare byte,
        /// name length (2 bytes at 2) and file length (4 bytes at 4). The name follows directly.
        /// </summary>
        internal struct SFile
        {
            private enum Offset
            {
                Tipo = 0,
                Stub = 1,
                LungNomeFile = 2,
                LunghezzaFile = 4
            }
            internal const int Length = (int)Offset.LunghezzaFile + 4;
            internal TipoFile Tipo;
            internal byte Stub;
            internal ushort LungNomeFile;
            internal uint LunghezzaFile;

            /// <summary>
            /// Stored as one byte. DirDest entries carry the enciphered destination folder name and
            /// a zero file length.
            /// </summary>
            internal enum TipoFile
            {
                Completo = 0,
                DirDest = 1,
                Cartella = 2
            }

            internal SFile(TipoFile tipo, ushort lungNomeFile, uint lunghezzaFile)
            {
                Tipo = tipo;
                Stub = 0;
                LungNomeFile = lungNomeFile;
                LunghezzaFile = lunghezzaFile;
            }

            internal SFile(byte[] Dati)
            {
                Tipo = (TipoFile)Dati[(int)Offset.Tipo];
                Stub = Dati[(int)Offset.Stub];
                LungNomeFile = Conversioni.ByteArrayToUInt16(Dati, (uint)Offset.LungNomeFile);
                LunghezzaFile = Conversioni.ByteArrayToUInt32(Dati, (uint)Offset.LunghezzaFile);
            }

            public static implicit operator SFile(byte[] from) { return new SFile(from); }
            public static implicit operator byte[](SFile from)
            {
                byte[] temp = new byte[SFile.Length];
                temp[(uint)Offset.Tipo] = (byte)from.Tipo;
                temp[(uint)Offset.Stub] = from.Stub;
                Conversioni.UInt16ToByteArray(from.LungNomeFile, ref temp, (uint)Offset.LungNomeFile);
                Conversioni.UInt32ToByteArray(from.LunghezzaFile, ref temp, (uint)Offset.LunghezzaFile);
                return temp;
            }
        }

        /// <summary>
        /// FILE directive plus SFile, 8 + 8 = 16 bytes; also the size of the peek taken at the
        /// start of each data payload.
        /// </summary>
        internal struct SBloccoFile
        {
            internal const int Length = SBloccoDirettiva.Length + SFile.Length;
            internal SBloccoDirettiva DirParametri;
            internal SFile Parametri;

            internal SBloccoFile(SBloccoDirettiva dirParametri, SFile parametri)
            {
                DirParametri = dirParametri;
                Parametri = parametri;
            }

            public static implicit operator byte[](SBloccoFile from)
            {
                byte[] temp1 = (byte[])from.DirParametri;
                byte[] temp2 = (byte[])from.Parametri;
                byte[] temp = new byte[SBloccoFile.Length];

                temp1.CopyTo(temp, 0);
                for (uint i = 0; i < SFile.Length; i++)
                    temp[SBloccoDirettiva.Length + i] = temp2[i];
                return temp;
            }
        }
    }
}
