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

		internal static byte FLAG_01 = 1;
		internal static byte FLAG_02 = 1;
		internal static byte FLAG_03 = 1;
		internal static byte FLAG_04 = 1;
		internal static byte FLAG_05 = 1;
		internal static byte FLAG_06 = 1;
		internal static byte FLAG_07 = 1;
		internal static byte FLAG_08 = 1;
		internal static byte FLAG_09 = 1;
		internal static byte FLAG_10 = 1;
		internal static byte FLAG_11 = 1;
		internal static byte FLAG_12 = 1;
		internal static byte FLAG_13 = 0;
		internal static byte FLAG_14 = 0;
		internal static byte FLAG_15 = 1;
	}
	#endregion
}
