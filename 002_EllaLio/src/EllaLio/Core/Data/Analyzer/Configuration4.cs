/*
 * Declares the abstract settings of a configuration record whose storage and byte layout are left
 * to subclasses, and adds logic shared across them. Data logger settings are kept per mode:
 * SetDataLogger routes an interval, a time unit and a sample count into the field set for the
 * chosen mode. The abstract getters let each subclass report which values apply. Helper methods
 * derive defaults, a logger mode from the available analysis standard and a tightness type from an
 * identifier. Serialization stores the subclass's raw bytes under "data", and a static check tests
 * a nullable dealer value against a fixed set.
 */
namespace EllaLio.Core.Data.Analyzer
{
    using System;
    using System.Linq;
    using System.Runtime.Serialization;
    using MITEVEX.Lang.Core;

    /// <summary>
    /// Configuration4.
    /// </summary>
    [Serializable]
    public abstract class Configuration4 : VComBindable, ISerializable
    {
#pragma warning disable
        /// <summary>
        /// Only abstract accessors are declared here, so each subclass decides where every value
        /// lives in its bytes. The Free variants are arrays, and SetDataLogger never writes them.
        /// </summary>
        public abstract Byte Version { get; set; }
        public abstract Byte Combustible { get; set; }
        public abstract Byte Operator { get; set; }
        public abstract Byte Language { get; set; }
        public abstract Byte Brightness { get; set; }
        public abstract Byte Clock24h { get; set; }
        public abstract Byte DateDmy { get; set; }
        public abstract Byte BuzzerCfg { get; set; }
        public abstract Byte BluetoothOn { get; set; }
        public abstract Byte DilutorMode { get; set; }
        public abstract UInt16 DilutorThres { get; set; }
        public abstract UInt16 Record { get; set; }
        public abstract Byte RecordAuto { get; set; }
        public abstract Byte AutozeroMode { get; set; }
        public abstract UInt16 AutozeroTimeSec { get; set; }
        public abstract UInt16 AutozeroPeriod { get; set; }
        public abstract UInt16 AutocleanTime { get; set; }
        public abstract UInt16 Altitude { get; set; }
        public abstract Byte AltitudeUnit { get; set; }
        public abstract Byte RHAir { get; set; }
        public abstract UInt16 NOxRatio { get; set; }
        public abstract DraftInletPlowNegativeEnum PlowNegative { get; set; }
        public abstract Byte ReportType { get; set; }
        public abstract Byte ReportNumber { get; set; }
        public abstract Byte PrinterType { get; set; }
        public abstract Byte PrinterModel { get; set; }
        public abstract DATA_LOGGER_MODE_ENUM DataloggerMode { get; set; }
        public abstract UInt16 DataloggerPeriodDataLogger { get; set; }
        public abstract UInt16 DataloggerPeriodUNI10389 { get; set; }
        public abstract UInt16 DataloggerPeriodBImSchV { get; set; }
        public abstract UInt16[] DataloggerPeriodFree { get; set; }
        public abstract UInt16 DataloggerSampleDataLogger { get; set; }
        public abstract UInt16 DataloggerSampleUNI10389 { get; set; }
        public abstract UInt16 DataloggerSampleBImSchV { get; set; }
        public abstract UInt16[] DataloggerSampleFree { get; set; }
        public abstract UNIT_TIME_ENUM DataloggerUnitDataLogger { get; set; }
        public abstract UNIT_TIME_ENUM DataloggerUnitUNI10389 { get; set; }
        public abstract UNIT_TIME_ENUM DataloggerUnitBImSchV { get; set; }
        public abstract Byte[] DataloggerUnitFree { get; set; }
        public abstract Byte DataloggerAutoMemory { get; set; }
        public abstract Byte DataloggerAutoPrint { get; set; }
        public abstract Byte VComSlaveAddress { get; set; }
        public abstract UInt16 ComProtocolVersion { get; set; }
        public abstract UInt16 TightnessVolume { get; set; }
        public abstract Byte TightnessAutoPrint { get; set; }
        public abstract Byte TightnessType { get; set; }
        public abstract Byte TightnessComb { get; set; }
        public abstract Byte TightnessGas { get; set; }
        public abstract Byte TightnessStabUNI11137 { get; set; }
        public abstract Byte TightnessStabUNI7129 { get; set; }
        public abstract Byte TightnessStabTRGI100L { get; set; }
        public abstract Byte TightnessStabTRGI100200L { get; set; }
        public abstract Byte TightnessStabTRGI200L { get; set; }
        public abstract Byte TightnessTestTRGI100L { get; set; }
        public abstract Byte TightnessTestTRGI100200L { get; set; }
        public abstract Byte TightnessTestTRGI200L { get; set; }
        public abstract Byte ThermalPwrMode { get; set; }
        public abstract Byte ThermalPwrType { get; set; }
        public abstract UInt16 ThermalPwrTime { get; set; }
        public abstract Byte ReportDateTime { get; set; }
#pragma warning restore

        public string DataLoggerType
        {
            get
            {
                // Yields a single character. Manual and atestation modes take the first character
                // of one translation, and every other mode takes the first character of the other.
                // An empty translation would make ElementAt throw.
                return this.DataloggerMode == DATA_LOGGER_MODE_ENUM.DATA_LOGGER_MANUAL
                    || this.DataloggerMode == DATA_LOGGER_MODE_ENUM.DATA_LOGGER_ATESTATION ?
                        LanguageManager.Instance.GetTranslation("String_SWDataLoggerGermany").ElementAt(0).ToString() :
                        LanguageManager.Instance.GetTranslation("String_DataLoggerEmission").ElementAt(0).ToString();
            }
        }

        public abstract Byte[] ToRawByte();

        public abstract Configuration4 Copy();

        /// <summary>
        /// SetDataLogger writes to several mode-specific field sets, and these getters leave it to
        /// the subclass to choose which set to report.
        /// </summary>
        public abstract UInt16 GetDataLoggerInterval();

        public abstract UNIT_TIME_ENUM GetDataLoggerUnit();

        public abstract UInt16 GetDataLoggerSamples();

        /// <summary>
        /// Stores the bytes returned by the subclass's ToRawByte under the key "data", so the
        /// serialized form is just the raw record.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("data", this.ToRawByte());
        }

        /// <summary>
        /// Virtual, so subclasses can override it. DATALOGGER and PERIODIC share the DataLogger
        /// fields. MANUAL and ATESTATION change only the mode and ignore the other three arguments.
        /// Any other mode leaves every field untouched, including the mode itself. For example,
        /// SetDataLogger(DATA_LOGGER_UNI10389, 30, unit, 5) stores period 30, the unit and 5
        /// samples in the UNI10389 fields and leaves the DataLogger and BImSchV fields as they
        /// were.
        /// </summary>
        public virtual void SetDataLogger(DATA_LOGGER_MODE_ENUM dataLoggerMode, UInt16 interval, UNIT_TIME_ENUM timeUnit, UInt16 samplesCount)
        {
            switch (dataLoggerMode)
            {
                case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_DATALOGGER:
                case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_PERIODIC:
                    this.DataloggerMode = dataLoggerMode;
                    this.DataloggerPeriodDataLogger = interval;
                    this.DataloggerUnitDataLogger = timeUnit;
                    this.DataloggerSampleDataLogger = samplesCount;
                    break;

                case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_MANUAL:
                case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_ATESTATION:
                    this.DataloggerMode = dataLoggerMode;
                    break;

                case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_UNI10389:
                    this.DataloggerMode = dataLoggerMode;
                    this.DataloggerPeriodUNI10389 = interval;
                    this.DataloggerUnitUNI10389 = timeUnit;
                    this.DataloggerSampleUNI10389 = samplesCount;
                    break;

                case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_BImSchV:
                    this.DataloggerMode = dataLoggerMode;
                    this.DataloggerPeriodBImSchV = interval;
                    this.DataloggerUnitBImSchV = timeUnit;
                    this.DataloggerSampleBImSchV = samplesCount;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Only ANALYSIS_AVAIL_FRA maps to atestation. The three other listed standards and any
        /// unlisted value give manual.
        /// </summary>
        public DATA_LOGGER_MODE_ENUM GetDefaultDataloggerMode(ANALYSIS_AVAIL_ENUM analysis_std_available)
        {
            switch (analysis_std_available)
            {
                case ANALYSIS_AVAIL_ENUM.ANALYSIS_STD_EMI_PRESS:
                case ANALYSIS_AVAIL_ENUM.ANALYSIS_STD_EMISSION:
                case ANALYSIS_AVAIL_ENUM.ANALYSIS_STD_NONE:
                    return DATA_LOGGER_MODE_ENUM.DATA_LOGGER_MANUAL;

                case ANALYSIS_AVAIL_ENUM.ANALYSIS_AVAIL_FRA:
                    return DATA_LOGGER_MODE_ENUM.DATA_LOGGER_ATESTATION;

                default:
                    return DATA_LOGGER_MODE_ENUM.DATA_LOGGER_MANUAL;
            }
        }

        /// <summary>
        /// Identifiers 1, 2 and 3 map to 0, 3 and 6, which is (id - 1) * 3. Any other identifier,
        /// including 0 or a negative one, gives 0.
        /// </summary>
        public byte GetDefaultTightnessType(int tightnessID)
        {
            switch (tightnessID)
            {
                case 1:
                    return 0;

                case 2:
                    return 3;

                case 3:
                    return 6;

                default:
                    return 0;
            }
        }

        /// <summary>
        /// Compares a nullable dealer against five fixed enum values. Null equals none of them, so
        /// it returns false, as does any unlisted dealer.
        /// </summary>
        public static bool AdEEnabled(DEALER_ENUM? dealer)
        {
            return dealer == DEALER_ENUM.DEALER_AD_FRANCE
                    || dealer == DEALER_ENUM.DEALER_AD_INSTRUMENTS_FR
                    || dealer == DEALER_ENUM.DEALER_E_INSTRUMENTS_FR
                    || dealer == DEALER_ENUM.DEALER_PRIVELIX_FR
                    || dealer == DEALER_ENUM.DEALER_PRIVELIX_US;
        }
    }
}
