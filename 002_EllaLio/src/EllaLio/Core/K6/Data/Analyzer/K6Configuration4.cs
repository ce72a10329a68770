/*
 * Wraps a single K6 CONFIGURATION_4 struct and exposes it through the abstract Configuration4
 * contract, so callers read and write analyzer settings without handling the struct layout. Every
 * property getter and setter goes straight to one field of that private struct, and no other state
 * is kept. The struct moves in and out as a byte image: the raw-byte and serialization
 * constructors fill it with FromRawByte, ToRawByte turns it back into bytes, and Copy joins the
 * two. The three GetDataLogger methods pick the period, unit or sample count for the active
 * datalogger mode.
 */
namespace EllaLio.Core.K6.Data.Analyzer
{
    using System;
    using System.Linq;
    using System.Runtime.Serialization;
    using EllaLio.Core.Data.Analyzer;

    /// <summary>
    /// Holds every setting in one struct value, so the byte image from ToRawByte always reflects
    /// the latest setter calls, with no separate cache to keep in step.
    /// </summary>
    [Serializable]
    public class K6Configuration4 : Configuration4, ISerializable
    {
        #region Parameters

        #region Private data

        /// <summary>
        /// The only backing store for the class; every property below reads or writes a field of
        /// this struct directly.
        /// </summary>
        private K6DataStructs.CONFIGURATION_4 configuration4;

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Builds a configuration from fixed default values rather than from device bytes. Most
        /// Byte fields are set to 255 and most UInt16 fields to 65535, the largest value of each
        /// type. A few fields get other values: PlowNegative is P_PLUS, thermal_pwr_time is 120,
        /// and the autozero, autoclean, peristaltic, probe, peltier, NDIR and report-datetime
        /// fields are 0.
        /// </summary>
        public K6Configuration4()
        {
            this.configuration4.version = 255;
            this.configuration4.combustible = this.configuration4.operator_ = this.configuration4.language_all = this.configuration4.brightness = this.configuration4.clock_24h = this.configuration4.date_dmy = 255;
            this.configuration4.buzzer = this.configuration4.bluetooth_on = 255;
            this.configuration4.dilutor_mode = 255;
            this.configuration4.dilutor_thres = 65535;
            this.configuration4.record = 65535;
            this.configuration4.record_auto = 255;
            this.configuration4.autozero_mode = 255;
            this.configuration4.autozero_time = this.configuration4.autozero_period = this.configuration4.autoclean_time = this.configuration4.altitude = 255;
            this.configuration4.altitude_unit = this.configuration4.RHair = 255;
            this.configuration4.NOx_ratio = 65535;
            // The enum-typed fields get named members instead of numeric fills, because an enum
            // field takes a member of its enum type.
            this.configuration4.Plow_negative = DraftInletPlowNegativeEnum.P_PLUS;
            this.configuration4.report_type = this.configuration4.report_number = this.configuration4.printer_type = this.configuration4.printer_model = 255;
            // With DATA_LOGGER_MODE_MAX as the mode, none of the cases in GetDataLoggerInterval,
            // GetDataLoggerUnit or GetDataLoggerSamples match. A freshly built instance therefore
            // reports interval 0, unit UNIT_TIME_MINUTE and 0 samples until DataloggerMode is set.
            this.configuration4.datalogger_mode = DATA_LOGGER_MODE_ENUM.DATA_LOGGER_MODE_MAX;
            this.configuration4.datalogger_period_DataLogger = this.configuration4.datalogger_period_UNI10389 = this.configuration4.datalogger_period_BImSchV = this.configuration4.datalogger_period_Cycles = 65535;
            // Array fields of a struct start as null, so each is allocated here. Period uses 15
            // elements, sample 14, unit 15 and free_4 83, and ToRawByte then sees arrays of those
            // lengths.
            this.configuration4.datalogger_period_free = new UInt16[15];
            this.configuration4.datalogger_sample_DataLogger = this.configuration4.datalogger_sample_UNI10389 = this.configuration4.datalogger_sample_BImSchV = this.configuration4.datalogger_number_Cycles = this.configuration4.datalogger_number_Repeat = 65535;
            this.configuration4.datalogger_sample_free = new UInt16[14];
            this.configuration4.datalogger_unit_DataLogger = this.configuration4.datalogger_unit_UNI10389 = this.configuration4.datalogger_unit_BImSchV = this.configuration4.datalogger_unit_Cycles = UNIT_TIME_ENUM.UNIT_TIME_MINUTE;
            // Unit arrays are Byte, while the period and sample arrays are UInt16, matching the
            // property types exposed below.
            this.configuration4.datalogger_unit_free = new Byte[15];
            this.configuration4.datalogger_auto_memory = this.configuration4.datalogger_auto_print = 255;
            this.configuration4.vcom_slave_address = 255;
            this.configuration4.vcom_protocol_version = 255;
            this.configuration4.tightness_volume = 255;
            this.configuration4.tightness_auto_print = this.configuration4.tightness_type = this.configuration4.tightness_comb = this.configuration4.tightness_gas = 255;
            this.configuration4.tightness_stab_UNI11137 = this.configuration4.tightness_stab_UNI7129 = this.configuration4.tightness_stab_TRGI_100L = this.configuration4.tightness_stab_TRGI_100_200L = this.configuration4.tightness_stab_TRGI_200L = this.configuration4.tightness_test_TRGI_100L = this.configuration4.tightness_test_TRGI_100_200L = this.configuration4.tightness_test_TRGI_200L = 255;
            this.configuration4.thermal_pwr_mode = this.configuration4.thermal_pwr_type = 255;
            this.configuration4.thermal_pwr_time = 120;
            // These three times start at 0, unlike most numeric settings above, which start at
            // their type's maximum.
            this.configuration4.datalogger_autozero_time = 0;
            this.configuration4.datalogger_autoclean_time = 0;
            this.configuration4.peristaltic_work_time = 0;
            // The start date has all six parts (year, second, minute, hour, day, month) set to
            // 255, the same fill used for most Byte settings.
            DataStructs.DATE date = new DataStructs.DATE();
            date.yer = date.sec = date.min = date.hrs = date.day = date.mth = 255;
            this.configuration4.datalogger_start = date;
            this.configuration4.heatedProbe_T = 0;
            this.configuration4.peltier_on = this.configuration4.ndir = this.configuration4.report_datetime = 0;
            // free_4 is allocated so the struct has no null array left after default construction.
            this.configuration4.free_4 = new Byte[83];

        }

        /// <summary>
        /// Rebuilds the struct from a byte image produced by ToRawByte, and is the constructor Copy
        /// uses. No other default is applied, so every value comes from the bytes.
        /// </summary>
        public K6Configuration4(byte[] rawData)
        {
            this.configuration4 = this.FromRawByte<K6DataStructs.CONFIGURATION_4>(rawData);
        }

        /// <summary>
        /// Serialization constructor, used when a serializer rebuilds this object rather than
        /// through direct calls. It holds the whole struct as one byte array rather than as one
        /// entry per field.
        /// </summary>
        public K6Configuration4(SerializationInfo info, StreamingContext ctxt)
        {
            // The entry must be named "configuration4" and hold a byte[]; the cast fails if the
            // stored value is another type.
            var raw = (byte[])info.GetValue("configuration4", typeof(byte[]));
            this.configuration4 = this.FromRawByte<K6DataStructs.CONFIGURATION_4>(raw);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each property from here on is a direct pass-through to one struct field, with no range
        /// check. Values written here appear unchanged in the next ToRawByte.
        /// </summary>
        public override Byte Version
        {
            get { return this.configuration4.version; }
            set { this.configuration4.version = value; }
        }
        public override Byte Combustible
        {
            get { return this.configuration4.combustible; }
            set { this.configuration4.combustible = value; }
        }
        public override Byte Operator
        {
            get { return this.configuration4.operator_; }
            set { this.configuration4.operator_ = value; }
        }
        public override Byte Language
        {
            get { return this.configuration4.language_all; }
            set { this.configuration4.language_all = value; }
        }
        public override Byte Brightness
        {
            get { return this.configuration4.brightness; }
            set { this.configuration4.brightness = value; }
        }
        public override Byte Clock24h
        {
            get { return this.configuration4.clock_24h; }
            set { this.configuration4.clock_24h = value; }
        }
        public override Byte DateDmy
        {
            get { return this.configuration4.date_dmy; }
            set { this.configuration4.date_dmy = value; }
        }
        public override Byte BuzzerCfg
        {
            get { return this.configuration4.buzzer; }
            set { this.configuration4.buzzer = value; }
        }
        /// <summary>
        /// Same pass-through pattern as the other properties.
        /// </summary>
        public override Byte BluetoothOn
            {
                get { return this.configuration4.bluetooth_on; }
                set { this.configuration4.bluetooth_on = value; }
            }

        public override Byte DilutorMode
        {
            get { return this.configuration4.dilutor_mode; }
            set { this.configuration4.dilutor_mode = value; }
        }
        public override UInt16 DilutorThres
        {
            get { return this.configuration4.dilutor_thres; }
            set { this.configuration4.dilutor_thres = value; }
        }
        public override UInt16 Record
        {
            get { return this.configuration4.record; }
            set { this.configuration4.record = value; }
        }
        public override Byte RecordAuto
        {
            get { return this.configuration4.record_auto; }
            set { this.configuration4.record_auto = value; }
        }
        public override Byte AutozeroMode
        {
            get { return this.configuration4.autozero_mode; }
            set { this.configuration4.autozero_mode = value; }
        }
        public override UInt16 AutozeroTimeSec
        {
            get { return this.configuration4.autozero_time; }
            set { this.configuration4.autozero_time = value; }
        }
        public override UInt16 AutozeroPeriod
        {
            get { return this.configuration4.autozero_period; }
            set { this.configuration4.autozero_period = value; }
        }
        public override UInt16 AutocleanTime
        {
            get { return this.configuration4.autoclean_time; }
            set { this.configuration4.autoclean_time = value; }
        }
        public override UInt16 Altitude
        {
            get { return this.configuration4.altitude; }
            set { this.configuration4.altitude = value; }
        }
        public override Byte AltitudeUnit
        {
            get { return this.configuration4.altitude_unit; }
            set { this.configuration4.altitude_unit = value; }
        }
        public override Byte RHAir
        {
            get { return this.configuration4.RHair; }
            set { this.configuration4.RHair = value; }
        }
        public override UInt16 NOxRatio
        {
            get { return this.configuration4.NOx_ratio; }
            set { this.configuration4.NOx_ratio = value; }
        }
        public override DraftInletPlowNegativeEnum PlowNegative
        {
            get { return this.configuration4.Plow_negative; }
            set { this.configuration4.Plow_negative = value; }
        }
        public override Byte ReportType
        {
            get { return this.configuration4.report_type; }
            set { this.configuration4.report_type = value; }
        }
        public override Byte ReportNumber
        {
            get { return this.configuration4.report_number; }
            set { this.configuration4.report_number = value; }
        }
        public override Byte PrinterType
        {
            get { return this.configuration4.printer_type; }
            set { this.configuration4.printer_type = value; }
        }
        public override Byte PrinterModel
        {
            get { return this.configuration4.printer_model; }
            set { this.configuration4.printer_model = value; }
        }
        public override DATA_LOGGER_MODE_ENUM DataloggerMode
        {
            get { return this.configuration4.datalogger_mode; }
            set { this.configuration4.datalogger_mode = value; }
        }
        public override UInt16 DataloggerPeriodDataLogger
        {
            get { return this.configuration4.datalogger_period_DataLogger; }
            set { this.configuration4.datalogger_period_DataLogger = value; }
        }
        public override UInt16 DataloggerPeriodUNI10389
        {
            get { return this.configuration4.datalogger_period_UNI10389; }
            set { this.configuration4.datalogger_period_UNI10389 = value; }
        }
        public override UInt16 DataloggerPeriodBImSchV
        {
            get { return this.configuration4.datalogger_period_BImSchV; }
            set { this.configuration4.datalogger_period_BImSchV = value; }
        }
        /// <summary>
        /// Not an override, unlike most properties here: the Cycles period, count and unit belong
        /// only to this class. None of the GetDataLogger methods read them.
        /// </summary>
        public UInt16 DataloggerPeriodCycles
        {
            get { return this.configuration4.datalogger_period_Cycles; }
            set { this.configuration4.datalogger_period_Cycles = value; }
        }
        /// <summary>
        /// The getter hands out the struct's own array, so changing its elements through the
        /// returned reference changes this configuration directly.
        /// </summary>
        public override UInt16[] DataloggerPeriodFree
        {
            get { return this.configuration4.datalogger_period_free; }
            set
            {
                // A null value is ignored and the current array kept, so the field never becomes
                // null through this setter.
                if (value == null) return;
                var local = value;
                // Copies into a new array sized to the incoming value, which can differ from the
                // 15 elements the default constructor allocates. Example: assigning a 10-element
                // array leaves a 10-element field, and the caller's array stays separate from this
                // object afterwards.
                this.configuration4.datalogger_period_free = new UInt16[local.Count()];
                Array.Copy(local, this.configuration4.datalogger_period_free, local.Count());
            }
        }
        public override UInt16 DataloggerSampleDataLogger
        {
            get { return this.configuration4.datalogger_sample_DataLogger; }
            set { this.configuration4.datalogger_sample_DataLogger = value; }
        }
        public override UInt16 DataloggerSampleUNI10389
        {
            get { return this.configuration4.datalogger_sample_UNI10389; }
            set { this.configuration4.datalogger_sample_UNI10389 = value; }
        }
        public override UInt16 DataloggerSampleBImSchV
        {
            get { return this.configuration4.datalogger_sample_BImSchV; }
            set { this.configuration4.datalogger_sample_BImSchV = value; }
        }
        /// <summary>
        /// The Cycles count and repeat values are, like DataloggerPeriodCycles, members of this
        /// class only, with no base override.
        /// </summary>
        public UInt16 DataloggerNumberCycles
        {
            get { return this.configuration4.datalogger_number_Cycles; }
            set { this.configuration4.datalogger_number_Cycles = value; }
        }
        public UInt16 DataloggerNumberRepeat
        {
            get { return this.configuration4.datalogger_number_Repeat; }
            set { this.configuration4.datalogger_number_Repeat = value; }
        }
        /// <summary>
        /// Same rules as DataloggerPeriodFree: the getter returns the live array, a null value is
        /// ignored, and a non-null value is copied into a fresh array of the value's length.
        /// </summary>
        public override UInt16[] DataloggerSampleFree
        {
            get { return this.configuration4.datalogger_sample_free; }
            set
            {
                if (value == null) return;
                var local = value;
                this.configuration4.datalogger_sample_free = new UInt16[local.Count()];
                Array.Copy(local, this.configuration4.datalogger_sample_free, local.Count());
            }
        }
        public override UNIT_TIME_ENUM DataloggerUnitDataLogger
        {
            get { return this.configuration4.datalogger_unit_DataLogger; }
            set { this.configuration4.datalogger_unit_DataLogger = value; }
        }
        public override UNIT_TIME_ENUM DataloggerUnitUNI10389
        {
            get { return this.configuration4.datalogger_unit_UNI10389; }
            set { this.configuration4.datalogger_unit_UNI10389 = value; }
        }
        public override UNIT_TIME_ENUM DataloggerUnitBImSchV
        {
            get { return this.configuration4.datalogger_unit_BImSchV; }
            set { this.configuration4.datalogger_unit_BImSchV = value; }
        }
        public UNIT_TIME_ENUM DataloggerUnitCycles
        {
            get { return this.configuration4.datalogger_unit_Cycles; }
            set { this.configuration4.datalogger_unit_Cycles = value; }
        }
        /// <summary>
        /// Same copy-on-set and null-ignore rules as the other free arrays, applied to a Byte
        /// array.
        /// </summary>
        public override Byte[] DataloggerUnitFree
        {
            get { return this.configuration4.datalogger_unit_free; }
            set
            {
                if (value == null) return;
                var local = value;
                this.configuration4.datalogger_unit_free = new Byte[local.Count()];
                Array.Copy(local, this.configuration4.datalogger_unit_free, local.Count());
            }
        }
        public override Byte DataloggerAutoMemory
        {
            get { return this.configuration4.datalogger_auto_memory; }
            set { this.configuration4.datalogger_auto_memory = value; }
        }
        public override Byte DataloggerAutoPrint
        {
            get { return this.configuration4.datalogger_auto_print; }
            set { this.configuration4.datalogger_auto_print = value; }
        }
        public override Byte VComSlaveAddress
        {
            get { return this.configuration4.vcom_slave_address; }
            set { this.configuration4.vcom_slave_address = value; }
        }
        public override UInt16 ComProtocolVersion
        {
            get { return this.configuration4.vcom_protocol_version; }
            set { this.configuration4.vcom_protocol_version = value; }
        }
        public override UInt16 TightnessVolume
        {
            get { return this.configuration4.tightness_volume; }
            set { this.configuration4.tightness_volume = value; }
        }
        public override Byte TightnessAutoPrint
            {
                get { return this.configuration4.tightness_auto_print; }
                set { this.configuration4.tightness_auto_print = value; }
            }
        public override Byte TightnessType
            {
                get { return this.configuration4.tightness_type; }
                set { this.configuration4.tightness_type = value; }
            }
        public override Byte TightnessComb
            {
                get { return this.configuration4.tightness_comb; }
                set { this.configuration4.tightness_comb = value; }
            }
        public override Byte TightnessGas
            {
                get { return this.configuration4.tightness_gas; }
                set { this.configuration4.tightness_gas = value; }
            }
        public override Byte TightnessStabUNI11137
            {
                get { return this.configuration4.tightness_stab_UNI11137; }
                set { this.configuration4.tightness_stab_UNI11137 = value; }
            }
        public override Byte TightnessStabUNI7129
            {
                get { return this.configuration4.tightness_stab_UNI7129; }
                set { this.configuration4.tightness_stab_UNI7129 = value; }
            }
        public override Byte TightnessStabTRGI100L
            {
                get { return this.configuration4.tightness_stab_TRGI_100L; }
                set { this.configuration4.tightness_stab_TRGI_100L = value; }
            }
        public override Byte TightnessStabTRGI100200L
            {
                get { return this.configuration4.tightness_stab_TRGI_100_200L; }
                set { this.configuration4.tightness_stab_TRGI_100_200L = value; }
            }
        public override Byte TightnessStabTRGI200L
            {
                get { return this.configuration4.tightness_stab_TRGI_200L; }
                set { this.configuration4.tightness_stab_TRGI_200L = value; }
            }
        public override Byte TightnessTestTRGI100L
            {
                get { return this.configuration4.tightness_test_TRGI_100L; }
                set { this.configuration4.tightness_test_TRGI_100L = value; }
            }
        public override Byte TightnessTestTRGI100200L
            {
                get { return this.configuration4.tightness_test_TRGI_100_200L; }
                set { this.configuration4.tightness_test_TRGI_100_200L = value; }
            }
        public override Byte TightnessTestTRGI200L
            {
                get { return this.configuration4.tightness_test_TRGI_200L; }
                set { this.configuration4.tightness_test_TRGI_200L = value; }
            }
        public override Byte ThermalPwrMode
        {
            get { return this.configuration4.thermal_pwr_mode; }
            set { this.configuration4.thermal_pwr_mode = value; }
        }
        public override Byte ThermalPwrType
        {
            get { return this.configuration4.thermal_pwr_type; }
            set { this.configuration4.thermal_pwr_type = value; }
        }
        public override UInt16 ThermalPwrTime
        {
            get { return this.configuration4.thermal_pwr_time; }
            set { this.configuration4.thermal_pwr_time = value; }
        }
        /// <summary>
        /// These two datalogger times are not overrides and start at 0 in the default constructor.
        /// </summary>
        public UInt16 DataloggerAutozeroTime
        {
            get { return this.configuration4.datalogger_autozero_time; }
            set { this.configuration4.datalogger_autozero_time = value; }
        }
        public UInt16 DataloggerAutocleanTime
        {
            get { return this.configuration4.datalogger_autoclean_time; }
            set { this.configuration4.datalogger_autoclean_time = value; }
        }
        /// <summary>
        /// Exposed as int; the value goes straight into the struct field with no conversion step.
        /// </summary>
        public int PeristalticWorkTime
        {
            get { return this.configuration4.peristaltic_work_time; }
            set { this.configuration4.peristaltic_work_time = value; }
        }
        /// <summary>
        /// The start date is read and written as a whole DATE value; the default constructor fills
        /// all its parts with 255.
        /// </summary>
        public DataStructs.DATE DataloggerStart
        {
            get { return this.configuration4.datalogger_start; }
            set { this.configuration4.datalogger_start = value; }
        }
        public UInt16 HeatedProbeT
        {
            get { return this.configuration4.heatedProbe_T; }
            set { this.configuration4.heatedProbe_T = value; }
        }
        public Byte PeltierOn
        {
            get { return this.configuration4.peltier_on; }
            set { this.configuration4.peltier_on = value; }
        }
        public Byte NDIR
        {
            get { return this.configuration4.ndir; }
            set { this.configuration4.ndir = value; }
        }
        public override Byte ReportDateTime
        {
            get { return this.configuration4.report_datetime; }
            set { this.configuration4.report_datetime = value; }
        }
        #endregion

        #region Functions

        /// <summary>
        /// Produces the byte image of the whole struct through the generic helper. The same image
        /// feeds the raw-byte constructor, so the two form a round trip.
        /// </summary>
        public override byte[] ToRawByte()
        {
            return this.ToRawByte<K6DataStructs.CONFIGURATION_4>(this.configuration4);
        }

        /// <summary>
        /// Builds a new instance from a fresh byte image instead of sharing this instance's struct.
        /// Later setter calls on either object do not reach the other, including changes to the
        /// free arrays.
        /// </summary>
        public override Configuration4 Copy()
        {
            // The copy holds the struct as it stands now; changes made to this object after Copy
            // returns are not carried over.
            return new K6Configuration4(ToRawByte());
        }

        /// <summary>
        /// Returns the period for the active mode. UNI10389 and BImSchV each have their own field,
        /// while DATALOGGER and PERIODIC share the DataLogger period. Example: with the mode set to
        /// PERIODIC and DataloggerPeriodDataLogger set to 30, the result is 30.
        /// </summary>
        public override UInt16 GetDataLoggerInterval()
        {
            // Switches on the raw field rather than the DataloggerMode property; both give the
            // same value.
            switch (this.configuration4.datalogger_mode)
            {
                case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_UNI10389:
                    {
                        return this.DataloggerPeriodUNI10389;
                    }
                case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_BImSchV:
                    {
                        return this.DataloggerPeriodBImSchV;
                    }
                // DATALOGGER and PERIODIC fall through to one case, so both modes read the same
                // DataLogger fields in all three GetDataLogger methods.
                case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_DATALOGGER:
                case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_PERIODIC:
                    {
                        return this.DataloggerPeriodDataLogger;
                    }
            }
            // Any mode not listed, such as DATA_LOGGER_MODE_MAX from the default constructor,
            // gives an interval of 0.
            return 0;
        }
        /// <summary>
        /// Picks the time unit using the same mode mapping as GetDataLoggerInterval, so an interval
        /// and its unit always come from the same mode's fields.
        /// </summary>
        public override UNIT_TIME_ENUM GetDataLoggerUnit()
        {
            switch (this.configuration4.datalogger_mode)
            {
                case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_UNI10389:
                    {
                        return this.DataloggerUnitUNI10389;
                    }
                case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_BImSchV:
                    {
                        return this.DataloggerUnitBImSchV;
                    }
                case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_DATALOGGER:
                case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_PERIODIC:
                    {
                        return this.DataloggerUnitDataLogger;
                    }
            }
            // Unmatched modes fall back to UNIT_TIME_MINUTE, the same unit the default constructor
            // gives all four unit fields.
            return UNIT_TIME_ENUM.UNIT_TIME_MINUTE;
        }
        /// <summary>
        /// Picks the sample count with the same mode mapping as the interval and unit methods.
        /// Example: in BImSchV mode it returns DataloggerSampleBImSchV, even if the DataLogger
        /// sample field holds another value.
        /// </summary>
        public override UInt16 GetDataLoggerSamples()
        {
            switch (this.configuration4.datalogger_mode)
            {
                case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_UNI10389:
                    {
                        return this.DataloggerSampleUNI10389;
                    }
                case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_BImSchV:
                    {
                        return this.DataloggerSampleBImSchV;
                    }
                case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_DATALOGGER:
                case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_PERIODIC:
                    {
                        return this.DataloggerSampleDataLogger;
                    }
            }
            // Unmatched modes report 0 samples, matching the 0 interval GetDataLoggerInterval
            // returns for the same modes.
            return 0;
        }
        #endregion
    }
}
