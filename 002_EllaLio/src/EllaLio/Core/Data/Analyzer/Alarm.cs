/*
 * Models analyzer alarms. An Alarm holds one alarm's type, mode, unit, signed power-of-ten
 * exponent and integer threshold, and tracks whether any of them was edited. Alarms wraps the
 * whole device alarm block: it is built from a raw byte image, rebuilt from a list of Alarm
 * objects through NumberSet, and turned back into bytes for copying and .NET serialization. Static
 * helpers supply choice lists for the UI. Measure types and units are chosen by analyzer family,
 * while modes and relays come from fixed lists of localized texts.
 */
using System;
using System.Collections.Generic;
using MITEVEX.Lang;
using System.Runtime.Serialization;
using MITEVEX.Lang.Core;
using EllaLio.Core.K0.Data.Analyzer;
using EllaLio.Core.K2.Data.Analyzer;
using EllaLio.Core.K6.Data.Analyzer;
using EllaLio.Core.Data.Attributes;

namespace EllaLio.Core.Data.Analyzer
{
    /// <summary>
    /// Base for per-family alarms. Each public setter sets IsChanged only when the new value
    /// differs, so callers can detect edits and clear the flag with ResetIsChanged once they are
    /// handled.
    /// </summary>
    public abstract class Alarm
    {
        private int id;

        protected byte type;
        protected ALARM_MODE_ENUM mode;
        protected byte unit;
        /// <summary>
        /// Kept as a raw byte, but Resol reads it as a signed exponent of ten, so 0xFE stands for
        /// -2.
        /// </summary>
        private byte resol;   // 小数桁数
        protected int thres;

        public bool IsChanged { get; protected set; }

        /// <summary>
        /// Derived classes decide how Unit maps to the text that UnitS returns.
        /// </summary>
        protected abstract string getMUByAlarm();

        public int ID {
            get {
                return id;
            }
            set {
                id = value;
            }
        }

        public string UnitS {
            get {
                return getMUByAlarm();
            }
        }

        public byte Type {
            get {
                return type;
            }
            set {
                if (type != value)
                    IsChanged = true;
                type = value;
            }
        }

        public ALARM_MODE_ENUM Mode {
            get {
                return mode;
            }
            set {
                if (mode != value)
                    IsChanged = true;
                mode = value;
            }
        }

        public byte Unit {
            get {
                return unit;
            }
            set {
                if (unit != value)
                    IsChanged = true;
                unit = value;
            }
        }

        public int Resol {
            get {
                int ret = (int)resol;
                // Sign-extends the byte: 0xFE is 254, bit 7 is set, so the upper bits are filled
                // in and the result is -2.
                if ((ret & 0x80) != 0)
                    ret = unchecked((int)0xFFFFFF00) | ret;
                return ret;
            }
            set {
                if (resol != value)
                    IsChanged = true;
                // The cast keeps only the low byte, so -2 is stored as 0xFE, and the getter reads
                // it back as -2.
                resol = (byte)value;
            }
        }

        public int Threshold {
            get {
                return thres;
            }
            set {
                if (thres != value)
                    IsChanged = true;
                thres = value;
            }
        }

        public void ResetIsChanged()
        {
            this.IsChanged = false;
        }

        public decimal ThresholdForHumans {
            get {
                // Scales the integer by ten to the power Resol: a thres of 125 with a Resol of -2
                // gives 1.25.
                return (decimal)(thres * Math.Pow(10, Resol));
            }
            set {
                // The decimal count from GetDecimal sets both the scale and the exponent. If it is
                // 2, then 1.25 becomes a threshold of 125 and a Resol of -2, which reads back as
                // 1.25. Any digits beyond that count are cut off by the int cast.
                byte decimals = DataStructsFunctions.GetDecimal(value);
                int threshold = (int)((decimal)(int)Math.Pow(10, decimals) * value);
                this.Threshold = threshold;
                this.Resol = -decimals;
            }
        }

        public abstract string TypeS { get; }

        public abstract string ModeS { get; }

        public abstract string ThresholdS { get; }

        /// <summary>
        /// By default, assignments are ignored and RELAY_1 is always reported. Derived classes may
        /// override this to keep a relay choice.
        /// </summary>
        public virtual RELAY_ENUM VolatileRelay {
            get {
                return RELAY_ENUM.RELAY_1;
            }
            set { }
        }

        /// <summary>
        /// Assigns through the property setters, which may set IsChanged, and clears the flag last
        /// so that a freshly loaded alarm counts as unchanged. Clearing it any earlier would leave
        /// every loaded alarm marked as edited.
        /// </summary>
        protected Alarm(int id, DataStructs.SINGLE_ALARM singleAlarm)
        {
            this.ID = id;
            this.Type = singleAlarm.type;
            this.Mode = singleAlarm.mode;
            this.Unit = singleAlarm.unit;
            this.Resol = singleAlarm.resol;
            this.Threshold = singleAlarm.thres;
            this.IsChanged = false;
        }

        /// <summary>
        /// Packs the fields back into the device struct, with the byte cast storing a negative
        /// Resol in two's complement.
        /// </summary>
        public virtual DataStructs.SINGLE_ALARM ToSingleAlarm(out RELAY_ENUM relay)
        {
            DataStructs.SINGLE_ALARM singleAlarm = new DataStructs.SINGLE_ALARM(){
                type = this.Type,
                mode = this.Mode,
                unit = this.Unit,
                resol = (byte)this.Resol,
                thres = this.Threshold
            };

            // Only a K2Alarm contributes its VolatileRelay; every other alarm reports RELAY_NONE
            // through the out parameter.
            K2Alarm k2Alarm = this as K2Alarm;
            if (k2Alarm != null)
                relay = k2Alarm.VolatileRelay;
            else
                relay = RELAY_ENUM.RELAY_NONE;

            return singleAlarm;
        }
    }

    /// <summary>
    /// The raw byte image is the only thing written during serialization, and the constructors
    /// parse it back into the struct.
    /// </summary>
    [Serializable]
    public class Alarms : VComBindable, ISerializable
    {
        private DataStructs.ALARM alarm;

        private Alarms()
        {
            this.Relays = new RELAY_ENUM[10];
        }

        public Alarms(byte[] rawData)
            : this()
        {
            this.alarm = this.FromRawByte<DataStructs.ALARM>(rawData);
        }

        public Alarms(SerializationInfo info, StreamingContext ctxt)
            : this()
        {
            // This key must match the one written in GetObjectData, or deserialization fails.
            byte[] rawData = (byte[])info.GetValue("ALARM", typeof(byte[]));
            this.alarm = this.FromRawByte<DataStructs.ALARM>(rawData);
        }

        // なんらか目的があってプロパティが定義されているの限り、基本、メンバ変数には直接触らない
        public byte Pattern
        {
            get {
                return this.alarm.pattern;
            }
            set {
                this.alarm.pattern = value;
            }
        }

        public byte Version
        {
            get {
                return this.alarm.version;
            }
            set {
                this.alarm.version = value;
            }
        }

        public DataStructs.SINGLE_ALARM[] Number
        {
            get {
                return this.alarm.number;
            }
        }

        /// <summary>
        /// Replaces the alarm array with one entry per given alarm and writes each relay into the
        /// existing relay array at the same index. That array must therefore exist and have at
        /// least alarms.Count slots, or the loop throws.
        /// </summary>
        public void NumberSet(List<Alarm> alarms)
        {
            this.alarm.number = new DataStructs.SINGLE_ALARM[alarms.Count];
            for (int i = 0; i < alarms.Count; i++)
            {
                RELAY_ENUM relay;
                this.alarm.number[i] = alarms[i].ToSingleAlarm(out relay);
                this.alarm.relay[i] = relay;
            }
        }

        public RELAY_ENUM[] Relays { 
            get {
                return this.alarm.relay;
            } 
            set {
                this.alarm.relay = value;
            } 
        }

        public UInt16 CRC16
        {
            get {
                return this.alarm.crc16;
            }
            set {
                this.alarm.crc16 = value;
            }
        }

        public Alarms Copy()
        {
            // Builds a separate instance by round-tripping through this block's raw byte image.
            return new Alarms(this.ToRawByte());
        }

        public byte[] ToRawByte()
        {
            return this.ToRawByte(this.alarm);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("ALARM", this.ToRawByte());
        }

        public static List<EnumTrans<byte>> Measures(AnalyzerData aData)
        {
            // A null aData gives a null family, which falls to the default branch and throws. Any
            // family other than K0, K2 or K6 throws the same way.
            switch (aData?.Family)
            {
                case e_AnalyzerType.K0:
                    return K0Alarm.GetAlarmTypes(aData);

                case e_AnalyzerType.K2:
                    return K2Alarm.GetAlarmTypeTranslations(aData);

                case e_AnalyzerType.K6:
                    return K6Alarm.LoadCOtypes(aData);

                default:
                    throw new NotImplementedException(nameof(Measures) + aData?.Family);
            }
        }

        public static List<EnumTrans<ALARM_MODE_ENUM>> Modes {
            get {
                // A new list is built on each access, with the texts looked up from
                // LanguageManager at that moment.
                return new List<EnumTrans<ALARM_MODE_ENUM>>() {
                    new EnumTrans<ALARM_MODE_ENUM>() {
                        Enum = ALARM_MODE_ENUM.OFF,
                        Trans = LanguageManager.Instance[617]
                    },
                    new EnumTrans<ALARM_MODE_ENUM>() {
                        Enum = ALARM_MODE_ENUM.OVER,
                        Trans = LanguageManager.Instance[618]
                    },
                    new EnumTrans<ALARM_MODE_ENUM>() {
                        Enum = ALARM_MODE_ENUM.BELOW,
                        Trans = LanguageManager.Instance[619]
                    }
                };
            }
        }

        public static List<EnumTrans<byte>> Mus(AnalyzerData aData, byte alarmTypeEnum)
        {
            // Uses the same family dispatch as Measures and passes the chosen alarm type byte
            // through; null data or an unknown family throws.
            switch (aData?.Family)
            {
                case e_AnalyzerType.K0:
                    return K0Alarm.GetAlarmUnits(aData, alarmTypeEnum);

                case e_AnalyzerType.K2:
                    return K2Alarm.GetMUsByAlarmType(aData, alarmTypeEnum);

                case e_AnalyzerType.K6:
                    return K6Alarm.LoadCOMUs(aData, alarmTypeEnum);

                default:
                    throw new NotImplementedException(nameof(Mus) + aData?.Family);
            }
        }

        public static List<EnumTrans<RELAY_ENUM>> RelaysCombo {
            get {
                // Four relay entries share one localized label followed by the relay digit, and a
                // final entry stands for no relay.
                return new List<EnumTrans<RELAY_ENUM>>() {
                    new EnumTrans<RELAY_ENUM>() {
                        Enum = RELAY_ENUM.RELAY_1,
                        Trans = LanguageManager.Instance[3264] + "1"
                    },
                    new EnumTrans<RELAY_ENUM>() {
                        Enum = RELAY_ENUM.RELAY_2,
                        Trans = LanguageManager.Instance[3264] + "2"
                    },
                    new EnumTrans<RELAY_ENUM>() {
                        Enum = RELAY_ENUM.RELAY_3,
                        Trans = LanguageManager.Instance[3264] + "3"
                    },
                    new EnumTrans<RELAY_ENUM>() {
                        Enum = RELAY_ENUM.RELAY_4,
                        Trans = LanguageManager.Instance[3264] + "4"
                    },
                    new EnumTrans<RELAY_ENUM>() {
                        Enum = RELAY_ENUM.RELAY_NONE,
                        Trans = LanguageManager.Instance[454]
                    }
                };
            }
        }
    }
}
