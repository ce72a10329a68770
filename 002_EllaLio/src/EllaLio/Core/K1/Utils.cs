namespace EllaLio.Core.K1
{
	#region Constants
	/// <summary>
	/// Classe contenitrice di costanti specifiche per
	/// il dispositivo e il relativo protocollo
	/// </summary>
	public class K1Constants
	{
		/// <summary>
		/// Identificativo strutture dati per riconoscimento messaggi protocollo
		/// </summary>
		public static readonly byte PATTERN = 0xAA;
		/// <summary>
		/// Versione aggiornamento EEPROM per dati: Calibrazione, Sensibilità e SN sonda
		/// </summary>
		public static readonly byte EEPCALSENCALIB_VERSION = 1;
		/// <summary>
		/// Versione aggiornamento EEPROM per dati: Custom Logo
		/// </summary>
		public static readonly byte EEPLOGO_VERSION = 1;
		/// <summary>
		/// Valore minimo periodo di campionamento
		/// </summary>
		public static readonly ushort DLOG_PERIOD_MIN = 1;
		/// <summary>
		/// Valore massimo periodo di campionamento
		/// </summary>
		public static readonly ushort DLOG_PERIOD_MAX = 900;
		/// <summary>
		/// Valore impostato di periodo di campionamento per utenze UNI10389
		/// </summary>
		public static readonly ushort DLOG_PERIOD_UNI10389 = 120;

		/// <summary>
		/// Numero di memorie EPROM ZTVOC
		/// </summary>
		public static readonly byte MEMORY_NUM = 5;

		internal static byte K1_CALIB_SEN_ID = 1;
		internal static byte K1_CALIB_SEN_CALON = 1;
		internal static byte K1_CALIB_SEN_CALIB = 1;
		internal static byte K1_CFG_MANUF = 1;
		internal static byte K1_CFG_DEALER = 1;
		internal static byte K1_CFG_INSTRUMENT = 1;
		internal static byte K1_CFG_ANALYSIS = 1;
		internal static byte K1_CFG_PRINTER = 1;
		internal static byte K1_CFG_TIGHTNESS = 1;
		internal static byte K1_CFG_MEMORY = 1;
		internal static byte K1_CFG_MAINTENANCE = 1;
		internal static byte K1_CFG_INFO_SERVICE = 1;
		internal static byte K1_CFG_PITOT = 0;
		internal static byte K1_CFG_BURNER_PWR = 0;
		internal static byte K1_CFG_ALARM = 1;
	}
	#endregion
}
