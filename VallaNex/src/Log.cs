namespace VallaNex
{
	/// <summary>
	/// classe statica per la gestione del log di sistama e dei canali di comunicazione
	/// </summary>
	public static class Log
	{
		/*
		 * classe per la gestione dei file di log
		 */
		static bool			canale;
		static bool			comunicazione;
		static bool			protocollo;
		static bool			elaborazione;
		static bool			file;
		static string		cartella;

		#region Proprietà

		/// <summary>
		/// cartella dove si troverà i file di log
		/// </summary>
		public static string Folder
		{
			get
			{
				return cartella;
			}
			set
			{
				cartella = value;
			}
		}

		/// <summary>
		/// canale in log
		/// </summary>
		public static bool Channel
		{
			get
			{
				return canale;
			}
			set
			{
				canale = value;
			}
		}

		/// <summary>
		/// salvataggio del log in un file
		/// </summary>
		public static bool File
		{
			get
			{
				return file;
			}
			set
			{
				file = value;
			}
		}

		/// <summary>
		/// log per le comunicazioni Clipper-SYRATOTablet
		/// </summary>
		public static bool Communication
		{
			get
			{
				return comunicazione;
			}
			set
			{
				comunicazione = value;
			}
		}

		/// <summary>
		/// log per informazioni sul protocollo di comunicazione
		/// </summary>
		public static bool Protocol
		{
			get
			{
				return protocollo;
			}
			set
			{
				protocollo = value;
			}
		}

		/// <summary>
		/// log per le elaborazioni di Clipper e di sistema SYRATOTablet
		/// </summary>
		public static bool Elaboration
		{
			get
			{
				return elaborazione;
			}
			set
			{
				elaborazione = value;
			}
		}

		#endregion

	}
}
