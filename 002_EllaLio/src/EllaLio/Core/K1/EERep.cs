using EllaLio.Core.Data.Analyzer;
using MITEVEX.Lang.Core;

namespace EllaLio.Core.K1
{
	#region EERepVC
	/// <summary>
	/// Classe di rappresentazione di un valore di rilevazione del MDIO
	/// </summary>
	public class EERep : VComBindable
	{
		private K1DataStructs.EEREP d;

		public K1DataStructs.EEREP Instance { get { return d; } }

		/// <summary>
		/// Valore del campione analizzato
		/// </summary>
		public float Value { get { return d.value; } set { d.value = value; } }

		public byte DecimalDigits { get { return d.decimalDigits; } set { d.decimalDigits = value; } }

		/// <summary>
		/// Stato della lettura
		/// </summary>
		public Status Status { get { return (Status)d.status; } set { d.status = (byte)value; } }
		/// <summary>
		/// Tipo di misura eseguito
		/// </summary>
		public MeasureType Type { get { return (MeasureType)d.type; } set { d.type = (byte)value; } }
		/// <summary>
		/// Converte il valore di questa istanza da oggetto a stringa
		/// </summary>
		/// <returns>Stringa rappresentativa dell'oggetto</returns>
		public string ToString(bool full)
		{
			return Type.ToString() + " " + Value.ToString() + " " + Status.ToString();
		}

		/// <summary>
		/// Inizializzatore di un oggetto EERep
		/// </summary>
		/// <param name="rawData">Array di byte contenente i dati ricevuti dal dispositivo</param>
		/// <param name="measNumber">N° della misura richiesta</param>
		public EERep(byte[] rawData, int measNumber = 0)
		{
			d = FromRawByte<K1DataStructs.EEREP>(rawData, measNumber, 8);
		}

		/// <summary>
		/// Inizializzatore di un oggetto EERep
		/// </summary>
		/// <param name="instance">Istanza della struct Data</param>
		public EERep(ref K1DataStructs.EEREP instance)
		{
			d = instance;
		}

		/// <summary>
		/// Converte la struttura-dati in un array di byte
		/// </summary>
		/// <returns>Array di byte rappresentante la struttura-dati</returns>
		public byte[] ToRawByte()
		{
			return ToRawByte<K1DataStructs.EEREP>(d);
		}

		/// <summary>
		/// Converte il valore di questa istanza da oggetto a stringa
		/// </summary>
		/// <returns>Stringa rappresentativa dell'oggetto</returns>
		public override string ToString()
		{
			var ret = "";

			switch (Status)
			{
				case Status.MEAS_OK:
					float val = Value;
					if (val >= -1e4f)
						ret = MITEVEX.Lang.NumUtils.Stored(val, DecimalDigits, LanguageManager.Instance.Culture.Name);
					else
						ret = LanguageManager.Instance.GetTranslation("Z250_RESP");
					break;
				case Status.MEAS_ERR:
					ret = LanguageManager.Instance.GetTranslation("Z250_RESP");
					break;
				case Status.MEAS_LIM_INF:
					ret = LanguageManager.Instance.GetTranslation("Z250_LESS");
					break;
				case Status.MEAS_LIM_SUP:
					ret = LanguageManager.Instance.GetTranslation("Z250_OVER");
					break;
				case Status.MEAS_ABSENT:
					ret = LanguageManager.Instance.GetTranslation("Z250_RESP");
					break;
				case Status.MEAS_AZ_RUN:
					ret = LanguageManager.Instance.GetTranslation("Z250_AZ_RUN");
					break;
				case Status.MEAS_AZ_ERR:
					ret = LanguageManager.Instance.GetTranslation("Z250_AZ_ERR");
					break;
			}

			return ret;
		}
	}
	#endregion

}
