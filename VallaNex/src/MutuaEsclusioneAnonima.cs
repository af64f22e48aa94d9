using System.Threading;

namespace VallaNex
{
	/// <summary>
	/// gestisco una mutua esclusione generica per l'accesso contemporaneo di intere cartelle 
	/// diversamente dalla mutua esclusione standard che opera su file
	/// </summary>
	public class MutuaEsclusioneAnonima
	{
		/*
		 * classe per la creazione di una mutua esclusione
		 */

		private const int	g_Timeout = 2000;	// 2 secondi di timeout

		/// <summary>
		/// Null until Crea succeeds; Blocca and Sblocca return false while it is null.
		/// </summary>
		private Mutex	m_Semaforo;				// semaforo di windows

		public MutuaEsclusioneAnonima()			// costruttore
		{
			m_Semaforo = null;
		}

		/// <summary>
		/// The finalizer only drops the reference; a held mutex is not released here.
		/// </summary>
		~MutuaEsclusioneAnonima()				// distruttore
		{
			Elimina();
		}

		/// <summary>
		/// Creates an unnamed mutex not initially owned, so it only excludes threads that share
		/// this same instance.
		/// </summary>
		public bool Crea()
		{
			/*
			 * crea una mutua esclusione anonima
			 * 
			 * parametri:
			 * nessun parametro
			 * 
			 * valori di ritorno:
			 * true	corretta terminazione
			 * false errore durante la creazione
			 */

			try
			{
				m_Semaforo = new Mutex(false);
				return true;
			}
			catch
			{
				return false;
			}
		}

		public bool Elimina()
		{
			/*
			 * elimina la mutua esclusione
			 * 
			 * parametri:
			 * nessuno
			 * 
			 * valori di ritorno:
			 * true per corretta terminazione
			 * false se non inizializzarla precedentemente
			 */

			if (m_Semaforo != null)
			{
				// Drops the reference without releasing or disposing the handle; a later Blocca
				// then fails until Crea is called again.
				m_Semaforo = null;
				return true;
			}
			else
				return false;
		}

		public bool Blocca()
		{
			/*
			 * richiesta della mutua per l'accesso alla risorsa
			 * 
			 * parametri:
			 * nessuno
			 * 
			 * valori di ritorno:
			 * true	blocco acquisito
			 * false	blocco non acquisito
			 */

			if (m_Semaforo == null)
				return false;

			// Waits at most g_Timeout (2000 ms); false means the lock was not acquired and Sblocca
			// must not be called.
			try
			{
				// blocco richiesto in mutua esclusione con timeout
				return m_Semaforo.WaitOne(g_Timeout, false);
			}
			catch (AbandonedMutexException)
			{
				// il semaforo abbandonato risulta comunque acquisito
				return true;
			}
			catch
			{
				return false;
			}
		}

		public bool Sblocca()
		{
			/*
			 * rilascio della mutua per l'accesso alla risorsa
			 * 
			 * parametri:
			 * nessuno
			 * 
			 * valori di ritorno:
			 * true	rilascio effettuato
			 * false	rilascio non riuscito
			 */

			if (m_Semaforo == null)
				return false;
			// ReleaseMutex throws when the calling thread does not own the mutex, which is
			// reported here as false.
			try
			{
				// rilascio del semaforo
				m_Semaforo.ReleaseMutex();
				return true;
			}
			catch
			{
				return false;
			}
		}
	}
}
