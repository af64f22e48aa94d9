namespace VallaNex {
    /// <summary>Definisce gli errori possibili durante il ciclo vendita GVTextLib</summary>
    public enum Error {
        None = 0,
        /// <summary>Nessun errore, stesso valore di None</summary>
        NoError = None,
        /// <summary>Operazione riuscita, stesso valore di None</summary>
        Ok = None,
        /// <summary>Impossibile aprire il file</summary>
        FileOpen = 1,
        /// <summary>Il file contiene errori CRC</summary>
        FileCrc = 2,
        /// <summary>Impossibile inizializzare il programma del distributore</summary>
        ProgramNotExist = 3,
        /// <summary>Il file di origine dei programmi non è valido</summary>
        ProgramNotValid = 4,
        /// <summary>Il programma non è riconosciuto come caricabile</summary>
        ProgramNotLoadable = 5,
        /// <summary>Il file contiene dati nulli</summary>
        EmptyFile = 6,
        NoneSelected = 7,
        /// <summary>Il programma è stato aggiornato in maniera corretta ma con linea di comunicazione non ottimale, poo affidabile</summary>
        IncompatibleLine = 8,
        NotGold = 9,
        /// <summary>Non riesce ad aprire la porta seriale richiesta</summary>
        LineOpen = 10,
        LineWrite = 11,
        Internal = 12,
        NoRemote = 13,
        FileCode = 14,
        Transmission = 15,
        ProgramCrc = 16,
        /// <summary>Fallita creazione del thread di comunicazione con il distributore</summary>
        ThreadCreate = 17,
        /// <summary>Fallita la cancellazione del thread di comunicazione con il distributore</summary>
        ThreadStop = 18,
        NotStarted = 19,
        AlreadyStarted = 20,
        Sending = 21,
        Overrun = 22,
        BadDA = 23,
        OutOfRange = 24,
        OutOfSequence = 25,
        Answer = 26,
        /// <summary>Il PC non ha ricevuto risposta dal distributore nei tempi stabiliti</summary>
        Timeout = 27,
        AnswerCrc = 28,
        Erase = 29,
        Write = 30,
        Compare = 31,
        TooLong = 32,
        Remote = 33,
        Nack = 34,
        NoAnswer = 35,
        RemoteCardNotFound = 36,
        Reboot = 37,
        NoFreeMemory = 38,
        NotLoadable = 39,
        BootNoData = 40,
        NoPrimaryAddress = 41,
        NoRead = 42,
        Read = 43,
        UpKeyEmpty = 44,
        FileCreate = 45,
        BadAddrWrite = 46,
        NoFlash = 47,
        NoFlashPriBlock = 48,
        BootWriteBadAddr = 49,
        BootReadBadAddr = 50,
        UpKeyClear = 51,
        FileAlreadyExist = 52,
        FileNotExist = 53,
        ArrayDim = 54,
        ArrayBound = 55,
        ArrayLowerBound = 56,
        ArrayUpperBound = 57,
        ArrayPointer = 58,
        UpKeyMissing = 59,
        UpKeyUnknown = 60,
        UpKeyNotManageable = 61,
        UpKeyBroken = 62,
        BadMicro = 63,
        UpKeyTooSmall = 64,
        LineMan = 65,
        BootNoFlashType = 66,
        BootNoUniverMemory = 67,
        SetupCorrupted = 68,
        
        /// <summary>
        /// This block follows the order of LoadByApplErr from GiaCollegato on, but offset by 68.
        /// Keep the two lists in step if codes are mapped between them.
        /// </summary>
        AlreadyConnected,
        NotConnected,
        AlreadyOpen,
        NotOpen,
        AnswerNone,
        AnswerShort,
        AnswerLong,
        AnswerNoStart,
        AnswerNoStop,
        AnswerCheck,
        DataTooLong,
        AnswerNotWait,
        /// <summary>Lunghezza non corretta</summary>
        BadDataLength,
        AckNotCorrect,
        NoAck,
        /// <summary>Creazione mutex log file</summary>
        LogFileMutexCreate,
        DataBaseOpen,
        DataBaseClose,
        DataBaseLoad,
        /// <summary>Distributore non trovato</summary>
        DANotFound,
        /// <summary>Campo malformato</summary>
        BadField,
        /// <summary>Numero destinatario non definito</summary>
        DestNotDefined,
        /// <summary>Nessuna descrizione sul numero destinatario</summary>
        DestNoDescr,
        /// <summary>Transazione interrotta</summary>
        TransactionInterrupted,
        /// <summary>Parametri GSM non trovati</summary>
        NoGsmParameters,
        NoDescrText,
        GeneralParamNotFound,
        /// <summary>Creazione Mutex elaborazione</summary>
        ElabMutexCreate,
        /// <summary>Creazione thread elaborazione</summary>
        ElabThreadCreate,
        /// <summary>Non esiste file ini</summary>
        NoIniFile,
        DataBaseNotLoaded,
        /// <summary>Accesso al database bloccato (forse aperto con Excel?)</summary>
        Busy,
        SerComm,
        /// <summary>Il file */CFG/CREDITI.INI non è sufficiente per inizializzare la comunicazione</summary>
        FileIniNotSuff,
        DataBaseReadStatus,
        NotBlocked,
        AlreayBlocked,
        /// <summary>Non premuto LoadBeginWork</summary>
        NotInitialized,
        /// <summary>Cancellazione semaforo finito lo script</summary>
        ElabThreadDelete,
        
        /// <summary>La provider non ha dato risposta e non ha chiuso</summary>
        AnswerNoCarrier,
        /// <summary>Nessuna connessione con provider</summary>
        NoConnection,
        AnswerBusy,
        AnswerNoSuperProgrammer,
        GroupLength,
        GroupCorrisp,
        /// <summary>Gruppo di chiamata non trovato</summary>
        CallGroupNotFound,
        NoDA,
        DACodeError,
        SpringNum,
        BadTab,
        NothingToSave,
        ExcelApplication,
        ExcelWorksheet,
        ExcelRange,
        NoStatFolder,
        NoServerNumber,
        NoServerId,
        ExcelSave,
        ExcelOpen,
        TextOpen,
        FileWrite,
        FileRead,
        ModuleMissing,
        BadModule,
        BadFile,
        NotLocalPath,
        ModuleNotWritable,
        SetupPrimaryLength,
        SetupGroupTooLong,
        SetupGroupMissingData,
        SetupGroupTooShort,
        SetupGroupUnknown,
        FolderNotExist,
        FileBadName,
        MissingParametersInGroup,
        SetupGroupAlreadyLoaded,
        SetupStructNotLoaded,
        MalformedLine,
        MalformedSetup,
        SetupGroupEmpty,
        SetupGroupWithKeysUncorrect,
        SetupGroupWithKeysIncongruent,
        BitmapNotCompatible,
        BadNation,
        BadLayout,
        TooManyModules,
        BadSecurityOrPasswordCode,
        CopyFailure,
        MemoryTooSmall,
        UniversalCodeNoData,
        UnknownFlash,
        /// <summary>Compressione dell'albero di cartelle fallita</summary>
        Compress,
        /// <summary>Decompressione dell'albero di cartelle fallita</summary>
        Decompress,
        /// <summary>
        /// Unknown must stay last, after every real code.
        /// </summary>
        Unknown,
    }
}
