namespace VallaNex {
    /// <summary>
    /// Counting wait-and-release signal built on one counting semaphore, so two releases sent to
    /// waiters wake two of them. A positive Contatore counts releases that no one has waited for
    /// yet, and a negative one counts threads now waiting. The counter is updated under a lock.
    /// </summary>
    public class Semaforo {
        private System.Threading.Semaphore m_Evento;
        private int Contatore;
        private readonly object m_Blocco = new object();

        public Semaforo() {
            m_Evento = null;
            Contatore = 0;
        }
        ~Semaforo() {
            // Only drops the reference; the semaphore handle is not disposed here.
            Elimina();
        }
        /// <summary>Crea il semaforo</summary>
        /// <param name="NumRichieste">indica il numero di threads in attesa sul semaforo</param>
        public bool Crea(int NumRichieste) {
            try {
                m_Evento = new System.Threading.Semaphore(0, int.MaxValue);
                return true;
            } catch { }
            return false;
        }
        /// <summary>cancella un semaforo</summary>
        public bool Elimina() {
            if (m_Evento != null) {
                m_Evento = null;
                return true;
            }
            return false;
        }
        /// <summary>Aspetta un semaforo</summary>
        /// <returns>Indica se ha aspettato o dato il timeout</returns>
        public bool Aspetta(uint msTimeOut) {
            bool esito;
            // Before Crea, or after Elimina, both Aspetta and Rilascia return false.
            if (m_Evento == null)
                esito = false;
            else {
                bool attendi;
                lock (m_Blocco) {
                    attendi = Contatore <= 0;
                    Contatore--;
                }
                // A release that is already stored is used up without blocking.
                if (!attendi) {
                    esito = true;
                } else {
                    try {
                        // A uint above int.MaxValue turns negative when cast, and -1 means an
                        // infinite wait to WaitOne.
                        esito = m_Evento.WaitOne((int)msTimeOut, false);
                        // On timeout the waiter is removed from the count again, unless a release
                        // already reached it, so a later release is stored instead of signalling nobody.
                        lock (m_Blocco) {
                            esito = esito || m_Evento.WaitOne(0, false);
                            if (!esito) Contatore++;
                        }
                    } catch {
                        esito = false;
                    }
                }
            }
            return esito;
        }
        /// <summary>Rilascia un semaforo</summary>
        /// <returns>Indica se il rilascio è stato possibile o meno</returns>
        public bool Rilascia() {
            bool esito;
            if (m_Evento == null)
                esito = false;
            else {
                lock (m_Blocco) {
                    Contatore++;
                    // A count still at or below zero after the increment means a thread is waiting, so
                    // the semaphore is released to wake exactly one.
                    if (Contatore <= 0) {
                        try {
                            m_Evento.Release();
                            esito = true;
                        } catch {
                            esito = false;
                        }
                    } else {
                        esito = true;
                    }
                }
            }
            return esito;
        }
    }
}
