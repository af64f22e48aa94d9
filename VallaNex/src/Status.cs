namespace VallaNex {
    /// <summary>Stato di esecuzione delle operazione di carico e scarico dei programmi</summary>
    public enum Status {
        /// <summary>
        /// Unknown is not numbered, so it takes 17; values are compared or stored by number.
        /// </summary>
        Idle = 0,
        Wait = 1,
        /// <summary>Prima parte della connessione prima dell'inizializzazione del programma</summary>
        Connected = 2,
        /// <summary>Alla fine del carico del programma</summary>
        Completed = 3,
        /// <summary>Alla fine degli aggiornamenti</summary>
        Interrupted = 4,
        /// <summary>Errore durante operazioni</summary>
        Fault = 5,
        MicroVerify = 6,
        WriteVerify = 7,
        Writing = 8,
        Reading = 9,
        Connecting = 10,
        Unconnecting = 11,
        Synchronization = 12,
        WaitingAnswer = 13,
        LoaderInjection = 14,
        Erasing = 15,
        BootCheck = 16,
        Unknown,
    }
}
