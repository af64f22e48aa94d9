namespace VallaNex {
    /// <summary>Defines the different error types when work with an external application</summary>
    public enum LoadByApplErr {
        /// <summary>Nessun errore</summary>
        Nessuno = 0,
        /// <summary>Collegamento seriale con GVTextLib già eseguito</summary>
        GiaCollegato,
        /// <summary>Collegamento non ancora eseguito</summary>
        NonCollegato,
        /// <summary>Porta di comunicazione già aperta</summary>
        GiaAperto,
        /// <summary>Porta di comunicazione non ancora aperta</summary>
        NonAperto,
        /// <summary>Nessuna risposta</summary>
        RispNessuna,
        /// <summary>Lunghezza risposta non corretta</summary>
        RispCorta,
        /// <summary>Lunghezza risposta non corretta</summary>
        RispLunga,
        /// <summary>Manca START nella risposta</summary>
        RispNoStart,
        /// <summary>Manca STOP nella risposta</summary>
        RispNoStop,
        /// <summary>Errore di check</summary>
        RispCheck,
        /// <summary>
        /// DatiLunghi and RispNonAttesa sit in the same places as DataTooLong and AnswerNotWait in
        /// Error.
        /// </summary>
        DatiLunghi,
        RispNonAttesa,
        /// <summary>Errore lunghezza campo dati</summary>
        LungDatiErrata,
        AckNonCorretto,
        NoAck,
        /// <summary>Creazione mutex log file</summary>
        CreaMutexLogFile,
        /// <summary>Errore apertura DataBase</summary>
        ApriDataBase,
        /// <summary>Errore chiusura DataBase</summary>
        ChiudiDataBase,
        /// <summary>Errore caricamento DataBase</summary>
        CaricaDataBase,
        /// <summary>Distributore non trovato</summary>
        DistributoreNonTrovato,
        /// <summary>Campo malformato</summary>
        CampoMalFormato,
        /// <summary>Numero destinatario non definito</summary>
        NumDestinatarioNonDefinito,
        /// <summary>Nessuna descrizione sul numero destinatario</summary>
        NoDescrDestinazione,
        /// <summary>Transazione interrotta</summary>
        TransazioneInterrotta,
        /// <summary>Parametri GSM non trovati</summary>
        ParametriGsmNonTrovati,
        NoDescrTesto,
        /// <summary>Tabella parametri generali non trovata</summary>
        TabellaParametriGeneraliNonTrovata,
        /// <summary>Creazione Mutex elaborazione</summary>
        CreaMutexElaborazione,
        /// <summary>Creazione thread elaborazione</summary>
        CreaThreadElaborazione,
        /// <summary>Non esiste file ini</summary>
        NonEsisteFileIni,
        /// <summary>Il database non è ancora caricato</summary>
        DatabaseNonCaricato,
        /// <summary>Occupato, indisponibile</summary>
        Occupato,
        /// <summary>Errore di comunicazione con GsmExtra</summary>
        ErroreSerComm,
        /// <summary>Il file */CFG/CREDITI.INI non è sufficiente per inizializzare la comunicazione</summary>
        ContenutoFileIniNonSufficiente,
        /// <summary>Non riesce a leggere il campo IsOpen</summary>
        LetturaStatoDatabase,
        /// <summary>Applicazione non bloccata</summary>
        NonBloccato,
        /// <summary>Applicazione già bloccata</summary>
        GiaBloccato,
        /// <summary>Applicazione non inizializzata, premere LoadBeginWork prima</summary>
        NonInizializzato,
        /// <summary>Eliminazione thread elaborazione</summary>
        EliminaThreadElaborazione,
        /// <summary>Nessuna risposta dal MODEM GSM</summary>
        RispNoPortante,
        /// <summary>Non c'è connessione con il MODEM GSM</summary>
        NoConnessione,
        /// <summary>Il chiamato è occupato</summary>
        RispOccupato,
        RispNoSuperProgrammer,
        LungGruppo,
        CorrispondenzaGruppo,
        /// <summary>Gruppo di chiamata non trovato</summary>
        GruppoChiamataNonTrovato,
        NessunDistributore,
        DistributoreCodiceErrato,
        NumeroSpirali,
        TabelleIncoerenti,
        NienteDaSalvare,
        ExcelApplication,
        ExcelWorksheet,
        ExcelRange,
        CartellaStatisticheNonDefinita,
        TelefonoServerNonDefinito,
        IdServerNonDefinito,
        ExcelSave,
        ExcelOpen,
        TextOpen,
        /// <summary>
        /// RejectedResponse has no matching member in Error at this position, so CopyFailure here
        /// and CopyFailure there no longer match by offset.
        /// </summary>
        RejectedResponse,
        /// <summary>Errore nella copia dei files</summary>
        CopyFailure,
    }
}
