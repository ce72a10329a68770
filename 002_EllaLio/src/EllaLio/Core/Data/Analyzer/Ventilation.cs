/*
 * Gives a read-only view of one VENTILATION record, built from raw bytes or from an existing
 * struct, exposing its date, result, timing, sample count, pressure and probe serial number.
 * ResultToString maps the result code to localized text through LanguageManager.Instance.
 * ToRawByte and Copy reuse the marshalling in VComBindable.
 */
using MITEVEX.Lang.Core;
using static EllaLio.Core.Data.Analyzer.DataStructs;
using static MITEVEX.Lang.Core.LanguageManager;
using EllaLio.Core.Data.Utils;

namespace EllaLio.Core.Data.Analyzer
{
    public class Ventilation : VComBindable
    {
        private DataStructs.VENTILATION _instance;

        /// <summary>
        /// Null or empty rawData produces a default record.
        /// </summary>
        public Ventilation(byte[] rawData) => _instance = FromRawByte<DataStructs.VENTILATION>(rawData);

        public Ventilation(ref DataStructs.VENTILATION s) => _instance = s;

        public DataStructs.DATE Date => _instance.date;

        public VENTILATION_STATUS_RESULT_ENUM Result => _instance.result;

        public byte WaitTimeMinutes => _instance.wait;

        public byte SamplingTimeMinutes => _instance.time;

        public byte SamplesCount => _instance.number;

        public m64 PressureAVG => new m64(_instance.P);

        public string ProbeSerialNumber => HexUtils.GetString4Class(_instance.sernum);

        /// <summary>
        /// OK, ERROR and ANOMALIE each map to one localized string; NONE and any other value return
        /// an empty string.
        /// </summary>
        public string ResultToString
        {
            get
            {
                var value = "";
                switch (Result)
                {
                    case VENTILATION_STATUS_RESULT_ENUM.VENTILATION_STATUS_RESULT_OK:
                        value = Instance[string_id.STR_OK];
                        break;
                    case VENTILATION_STATUS_RESULT_ENUM.VENTILATION_STATUS_RESULT_ERROR:
                        value = Instance[string_id.STR_DIAGTERINI_FAILED];
                        break;
                    case VENTILATION_STATUS_RESULT_ENUM.VENTILATION_STATUS_RESULT_ANOMALIE:
                        value = Instance[string_id.STR_ALARM];
                        break;
                    case VENTILATION_STATUS_RESULT_ENUM.VENTILATION_STATUS_RESULT_NONE:
                    default:
                        break;                       
                }
                return value;
            }
        }

        public byte[] ToRawByte()
            => ToRawByte(_instance);

        /// <summary>
        /// Round-trips through marshalled bytes, so the copy's arrays are separate from this
        /// object's.
        /// </summary>
        public Ventilation Copy() => new Ventilation(ToRawByte());
    }
}
