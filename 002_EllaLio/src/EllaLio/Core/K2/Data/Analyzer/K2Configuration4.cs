/*
 * Holds one analyzer configuration record as a single structure value and exposes each of its
 * members as a typed property that reads and writes it directly. An instance is built in one of
 * three ways: with fixed fill values, from a raw byte array, or from serialization info that
 * carries such a byte array. ToRawByte turns the current structure back into bytes, and Copy
 * builds a new instance from those bytes. The three GetDataLogger methods read the stored
 * data-logger mode and return the period, time unit or sample count that belongs to that mode.
 * SwitchProbes supplies the gas-line switch choices, each paired with a translated label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using EllaLio.Core.Data.Analyzer;
using MITEVEX.Lang;
using MITEVEX.Lang.Core;

namespace EllaLio.Core.K2.Data.Analyzer
{
    [Serializable]
    // ReSharper disable once InconsistentNaming
    public class K2Configuration4 : Configuration4, ISerializable
    {
        /// <summary>
        /// The only state of the object. Every property below works on a member of this value, so a
        /// setter takes effect as soon as it returns and shows up in the next ToRawByte call.
        /// </summary>
        private K2DataStructs.CONFIGURATION_4 m_Config;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:EllaLio.Core.K2.Data.Analyzer.K2Configuration4" /> class.
        /// </summary>
        public K2Configuration4()
        {
            // The default constructor fills most members with the all-ones value of their width:
            // 255 for bytes and ushort.MaxValue for 16-bit fields. A few members instead get a
            // fixed enum value, 120, or zero.
            m_Config.version = 255;
            m_Config.combustible = m_Config.operator_ = m_Config.language_all = m_Config.brightness = m_Config.clock_24h = m_Config.date_dmy = 255;
            m_Config.buzzer = m_Config.bluetooth_on = m_Config.dilutor_mode = 255;
            m_Config.dilutor_thres = m_Config.record = ushort.MaxValue;
            m_Config.record_auto = m_Config.autozero_mode = 255;
            // These four properties are 16-bit, but they are set to 255 here rather than
            // ushort.MaxValue, so a fresh object reads 255 from AutozeroTimeSec, AutozeroPeriod,
            // AutocleanTime and Altitude.
            m_Config.autozero_time = m_Config.autozero_period = m_Config.autoclean_time = m_Config.altitude = 255;
            m_Config.altitude_unit = m_Config.RHair = 255;
            m_Config.NOx_ratio = ushort.MaxValue;
            m_Config.Plow_negative = DraftInletPlowNegativeEnum.P_PLUS;
            m_Config.report_type = m_Config.report_number = m_Config.printer_type = m_Config.printer_model = 255;
            // Because the mode starts at DATA_LOGGER_MODE_MAX, which none of the GetDataLogger
            // switches handle, a default-built object reports interval 0, unit MINUTES and 0
            // samples until a real mode is assigned.
            m_Config.datalogger_mode = DATA_LOGGER_MODE_ENUM.DATA_LOGGER_MODE_MAX;
            m_Config.datalogger_period_DataLogger = m_Config.datalogger_period_UNI10389 = m_Config.datalogger_period_BImSchV = m_Config.datalogger_period_Cycles = ushort.MaxValue;

            // The free arrays are allocated with fixed lengths of 15, 14 and 15 elements (and 67
            // bytes for free_4 below), and they are left all zero.
            m_Config.datalogger_period_free = new ushort[15];

            m_Config.datalogger_sample_DataLogger = m_Config.datalogger_sample_UNI10389 = m_Config.datalogger_sample_BImSchV = m_Config.datalogger_number_Cycles = m_Config.datalogger_number_Repeat = ushort.MaxValue;

            m_Config.datalogger_sample_free = new ushort[14];

            m_Config.datalogger_unit_DataLogger = m_Config.datalogger_unit_UNI10389 = m_Config.datalogger_unit_BImSchV = m_Config.datalogger_unit_Cycles = UNIT_TIME_ENUM.MINUTES;
            m_Config.datalogger_unit_free = new byte[15];

            m_Config.datalogger_auto_memory = m_Config.datalogger_auto_print = m_Config.vcom_slave_address = 255;
            // ComProtocolVersion and TightnessVolume are 16-bit, but like the autozero group they
            // start at 255, not ushort.MaxValue.
            m_Config.vcom_protocol_version = m_Config.tightness_volume = 255;
            m_Config.tightness_auto_print = m_Config.tightness_type = m_Config.tightness_comb = m_Config.tightness_gas = m_Config.tightness_stab_UNI11137 = m_Config.tightness_stab_UNI7129 = m_Config.tightness_stab_TRGI_100L = m_Config.tightness_stab_TRGI_100_200L = m_Config.tightness_stab_TRGI_200L = m_Config.tightness_test_TRGI_100L = m_Config.tightness_test_TRGI_100_200L = m_Config.tightness_test_TRGI_200L = 255;
            m_Config.thermal_pwr_mode = m_Config.thermal_pwr_type = 255;
            // The one member here given a non-fill, non-zero value; ThermalPwrTime reads 120 on a
            // fresh object.
            m_Config.thermal_pwr_time = 120;
            // From here on, the members that are set are cleared to zero instead of filled with
            // 255, so the two fill styles must not be confused when checking whether a value was
            // ever set.
            m_Config.datalogger_autozero_time = m_Config.datalogger_autoclean_time = 0;
            m_Config.peristaltic_work_time = 0;
            // Each component of the start date is set to 255, one value for each field of the
            // date.
            m_Config.datalogger_start.yer = m_Config.datalogger_start.mth = m_Config.datalogger_start.day = m_Config.datalogger_start.hrs = m_Config.datalogger_start.min = m_Config.datalogger_start.sec = 255;
            m_Config.heatedProbe_T = 0;
            m_Config.peltier_on = m_Config.ndir = 0;
            m_Config.heated_smoke = m_Config.heatedProbe_on = 0;
            m_Config.flow_rate = m_Config.peristaltic_Toff = 0;
            m_Config.report_datetime = 0;
            // The gas-line switch, automatic autozero and Modbus members are never assigned in
            // this constructor, so they keep the default value the field holds.
            m_Config.free_4 = new byte[67];

        }

        /// <summary>
        /// Decodes the structure from the given bytes using the base-class FromRawByte; this
        /// constructor does no length or content check of its own.
        /// </summary>
        public K2Configuration4(byte[] rawData)
        {
            m_Config = FromRawByte<K2DataStructs.CONFIGURATION_4>(rawData);
        }

        /// <summary>
        /// Serialization constructor used by the ISerializable machinery. It expects a byte array
        /// stored under the key "Sensor" and decodes it exactly as the raw-byte constructor does,
        /// so both paths yield the same structure from the same bytes.
        /// </summary>
        public K2Configuration4(SerializationInfo info, StreamingContext ctxt)
        {
            // GetValue throws if the key is absent, and the cast throws if the stored object is
            // not a byte array.
            var data = (byte[])info.GetValue("Sensor", typeof(byte[]));
            m_Config = FromRawByte<K2DataStructs.CONFIGURATION_4>(data);
        }


        /// <summary>
        /// Each pass-through property from here on reads or writes one structure member with no
        /// range check, so any value of the property type is stored as given and later emitted by
        /// ToRawByte.
        /// </summary>
        public override byte Version
        {
            get => m_Config.version;
            set => m_Config.version = value;
        }
        public override byte Combustible
        {
            get => m_Config.combustible;
            set => m_Config.combustible = value;
        }

        public override byte Operator
        {
            get => m_Config.operator_;
            set => m_Config.operator_ = value;
        }

        public override byte Language
        {
            get => m_Config.language_all;
            set => m_Config.language_all = value;
        }

        public override byte Brightness
        {
            get => m_Config.brightness;
            set => m_Config.brightness = value;
        }

        public override byte Clock24h
        {
            get => m_Config.clock_24h;
            set => m_Config.clock_24h = value;
        }

        public override byte DateDmy
        {
            get => m_Config.date_dmy;
            set => m_Config.date_dmy = value;
        }

        public override byte BuzzerCfg
        {
            get => m_Config.buzzer;
            set => m_Config.buzzer = value;
        }

        public override byte BluetoothOn
        {
            get => m_Config.bluetooth_on;
            set => m_Config.bluetooth_on = value;
        }

        public override byte DilutorMode
        {
            get => m_Config.dilutor_mode;
            set => m_Config.dilutor_mode = value;
        }

        /// <summary>
        /// Unlike the neighboring byte settings, this and Record are 16-bit, and the default
        /// constructor sets them to ushort.MaxValue.
        /// </summary>
        public override ushort DilutorThres
        {
            get => m_Config.dilutor_thres;
            set => m_Config.dilutor_thres = value;
        }

        public override ushort Record
        {
            get => m_Config.record;
            set => m_Config.record = value;
        }

        public override byte RecordAuto
        {
            get => m_Config.record_auto;
            set => m_Config.record_auto = value;
        }

        public override byte AutozeroMode
        {
            get => m_Config.autozero_mode;
            set => m_Config.autozero_mode = value;
        }

        public override ushort AutozeroTimeSec
        {
            get => m_Config.autozero_time;
            set => m_Config.autozero_time = value;
        }

        public override ushort AutozeroPeriod
        {
            get => m_Config.autozero_period;
            set => m_Config.autozero_period = value;
        }

        public override ushort AutocleanTime
        {
            get => m_Config.autoclean_time;
            set => m_Config.autoclean_time = value;
        }

        public override ushort Altitude
        {
            get => m_Config.altitude;
            set => m_Config.altitude = value;
        }

        public override byte AltitudeUnit
        {
            get => m_Config.altitude_unit;
            set => m_Config.altitude_unit = value;
        }

        public override byte RHAir
        {
            get => m_Config.RHair;
            set => m_Config.RHair = value;
        }

        public override ushort NOxRatio
        {
            get => m_Config.NOx_ratio;
            set => m_Config.NOx_ratio = value;
        }

        /// <summary>
        /// Enum-typed members are stored as given. A value outside the enum's named constants is
        /// kept as is and is not rejected.
        /// </summary>
        public override DraftInletPlowNegativeEnum PlowNegative
        {
            get => m_Config.Plow_negative;
            set => m_Config.Plow_negative = value;
        }

        public override byte ReportType
        {
            get => m_Config.report_type;
            set => m_Config.report_type = value;
        }

        public override byte ReportNumber
        {
            get => m_Config.report_number;
            set => m_Config.report_number = value;
        }

        public override byte PrinterType
        {
            get => m_Config.printer_type;
            set => m_Config.printer_type = value;
        }

        public override byte PrinterModel
        {
            get => m_Config.printer_model;
            set => m_Config.printer_model = value;
        }

        /// <summary>
        /// This value drives the GetDataLogger methods; changing it switches which period, unit and
        /// sample fields they read.
        /// </summary>
        public override DATA_LOGGER_MODE_ENUM DataloggerMode
        {
            get => m_Config.datalogger_mode;
            set => m_Config.datalogger_mode = value;
        }

        public override ushort DataloggerPeriodDataLogger
        {
            get => m_Config.datalogger_period_DataLogger;
            set => m_Config.datalogger_period_DataLogger = value;
        }

        public override ushort DataloggerPeriodUNI10389
        {
            get => m_Config.datalogger_period_UNI10389;
            set => m_Config.datalogger_period_UNI10389 = value;
        }

        public override ushort DataloggerPeriodBImSchV
        {
            get => m_Config.datalogger_period_BImSchV;
            set => m_Config.datalogger_period_BImSchV = value;
        }

        /// <summary>
        /// Declared without override, so this property and the other non-override ones are
        /// reachable only through a K2Configuration4 reference, not through the base Configuration4
        /// type.
        /// </summary>
        public ushort DataloggerPeriodCycles
        {
            get => m_Config.datalogger_period_Cycles;
            set => m_Config.datalogger_period_Cycles = value;
        }

        /// <summary>
        /// The getter hands out the stored array itself, so changing its elements changes the
        /// configuration directly.
        /// </summary>
        public override ushort[] DataloggerPeriodFree
        {
            get => m_Config.datalogger_period_free;
            set
            {
                // A null assignment is ignored and keeps the current array. A non-null one is
                // copied into a new array of the input's length, so later changes to the caller's
                // array do not leak in. The length follows the input rather than the 15 elements
                // the default constructor allocates.
                if (value != null)
                {
                    var newArr = value;
                    m_Config.datalogger_period_free = new ushort[newArr.Count()];
                    Array.Copy(newArr, m_Config.datalogger_period_free, newArr.Count());
                }
            }
        }

        public override ushort DataloggerSampleDataLogger
        {
            get => m_Config.datalogger_sample_DataLogger;
            set => m_Config.datalogger_sample_DataLogger = value;
        }

        public override ushort DataloggerSampleUNI10389
        {
            get => m_Config.datalogger_sample_UNI10389;
            set => m_Config.datalogger_sample_UNI10389 = value;
        }

        public override ushort DataloggerSampleBImSchV
        {
            get => m_Config.datalogger_sample_BImSchV;
            set => m_Config.datalogger_sample_BImSchV = value;
        }

        /// <summary>
        /// Like DataloggerPeriodCycles, the cycle count and repeat count start at ushort.MaxValue
        /// and are not used by GetDataLoggerSamples.
        /// </summary>
        public ushort DataloggerNumberCycles
        {
            get => m_Config.datalogger_number_Cycles;
            set => m_Config.datalogger_number_Cycles = value;
        }

        public ushort DataloggerNumberRepeat
        {
            get => m_Config.datalogger_number_Repeat;
            set => m_Config.datalogger_number_Repeat = value;
        }

        /// <summary>
        /// Same copy rule as DataloggerPeriodFree: null is ignored, and any other array is copied
        /// at its own length, not the 14 elements allocated by default.
        /// </summary>
        public override ushort[] DataloggerSampleFree
        {
            get => m_Config.datalogger_sample_free;
            set
            {
                if (value != null)
                {
                    var newArr = value;
                    m_Config.datalogger_sample_free = new ushort[newArr.Count()];
                    Array.Copy(newArr, m_Config.datalogger_sample_free, newArr.Count());
                }
            }
        }

        public override UNIT_TIME_ENUM DataloggerUnitDataLogger
        {
            get => m_Config.datalogger_unit_DataLogger;
            set => m_Config.datalogger_unit_DataLogger = value;
        }

        public override UNIT_TIME_ENUM DataloggerUnitUNI10389
        {
            get => m_Config.datalogger_unit_UNI10389;
            set => m_Config.datalogger_unit_UNI10389 = value;
        }

        public override UNIT_TIME_ENUM DataloggerUnitBImSchV
        {
            get => m_Config.datalogger_unit_BImSchV;
            set => m_Config.datalogger_unit_BImSchV = value;
        }

        public UNIT_TIME_ENUM DataloggerUnitCycles
        {
            get => m_Config.datalogger_unit_Cycles;
            set => m_Config.datalogger_unit_Cycles = value;
        }

        /// <summary>
        /// Byte-array variant of the same rule: null leaves the current array, and otherwise a copy
        /// of the given length replaces it.
        /// </summary>
        public override byte[] DataloggerUnitFree
        {
            get => m_Config.datalogger_unit_free;
            set
            {
                if (value != null)
                {
                    var newArr = value;
                    m_Config.datalogger_unit_free = new byte[newArr.Count()];
                    Array.Copy(newArr, m_Config.datalogger_unit_free, newArr.Count());
                }
            }
        }

        public override byte DataloggerAutoMemory
        {
            get => m_Config.datalogger_auto_memory;
            set => m_Config.datalogger_auto_memory = value;
        }

        public override byte DataloggerAutoPrint
        {
            get => m_Config.datalogger_auto_print;
            set => m_Config.datalogger_auto_print = value;
        }

        public override byte VComSlaveAddress
        {
            get => m_Config.vcom_slave_address;
            set => m_Config.vcom_slave_address = value;
        }

        /// <summary>
        /// Backed by the vcom_protocol_version member; the property name differs from the member
        /// name, but it is the same value.
        /// </summary>
        public override ushort ComProtocolVersion
        {
            get => m_Config.vcom_protocol_version;
            set => m_Config.vcom_protocol_version = value;
        }

        public override ushort TightnessVolume
        {
            get => m_Config.tightness_volume;
            set => m_Config.tightness_volume = value;
        }

        public override byte TightnessAutoPrint
        {
            get => m_Config.tightness_auto_print;
            set => m_Config.tightness_auto_print = value;
        }

        public override byte TightnessType
        {
            get => m_Config.tightness_type;
            set => m_Config.tightness_type = value;
        }

        public override byte TightnessComb
        {
            get => m_Config.tightness_comb;
            set => m_Config.tightness_comb = value;
        }

        public override byte TightnessGas
        {
            get => m_Config.tightness_gas;
            set => m_Config.tightness_gas = value;
        }

        public override byte TightnessStabUNI11137
        {
            get => m_Config.tightness_stab_UNI11137;
            set => m_Config.tightness_stab_UNI11137 = value;
        }

        public override byte TightnessStabUNI7129
        {
            get => m_Config.tightness_stab_UNI7129;
            set => m_Config.tightness_stab_UNI7129 = value;
        }

        public override byte TightnessStabTRGI100L
        {
            get => m_Config.tightness_stab_TRGI_100L;
            set => m_Config.tightness_stab_TRGI_100L = value;
        }

        public override byte TightnessStabTRGI100200L
        {
            get => m_Config.tightness_stab_TRGI_100_200L;
            set => m_Config.tightness_stab_TRGI_100_200L = value;
        }

        public override byte TightnessStabTRGI200L
        {
            get => m_Config.tightness_stab_TRGI_200L;
            set => m_Config.tightness_stab_TRGI_200L = value;
        }

        public override byte TightnessTestTRGI100L
        {
            get => m_Config.tightness_test_TRGI_100L;
            set => m_Config.tightness_test_TRGI_100L = value;
        }

        public override byte TightnessTestTRGI100200L
        {
            get => m_Config.tightness_test_TRGI_100_200L;
            set => m_Config.tightness_test_TRGI_100_200L = value;
        }

        public override byte TightnessTestTRGI200L
        {
            get => m_Config.tightness_test_TRGI_200L;
            set => m_Config.tightness_test_TRGI_200L = value;
        }

        public override byte ThermalPwrMode
        {
            get => m_Config.thermal_pwr_mode;
            set => m_Config.thermal_pwr_mode = value;
        }

        public override byte ThermalPwrType
        {
            get => m_Config.thermal_pwr_type;
            set => m_Config.thermal_pwr_type = value;
        }

        public override ushort ThermalPwrTime
        {
            get => m_Config.thermal_pwr_time;
            set => m_Config.thermal_pwr_time = value;
        }

        public ushort DataloggerAutozeroTime
        {
            get => m_Config.datalogger_autozero_time;
            set => m_Config.datalogger_autozero_time = value;
        }

        public ushort DataloggerAutocleanTime
        {
            get => m_Config.datalogger_autoclean_time;
            set => m_Config.datalogger_autoclean_time = value;
        }

        /// <summary>
        /// The property width follows the member, so this is an int unlike the surrounding 16-bit
        /// times.
        /// </summary>
        public int PeristalticWorkTime
        {
            get => m_Config.peristaltic_work_time;
            set => m_Config.peristaltic_work_time = value;
        }

        /// <summary>
        /// Assigning replaces the whole start date at once. The default constructor sets each of
        /// its components to 255.
        /// </summary>
        public DataStructs.DATE DataloggerStart
        {
            get => m_Config.datalogger_start;
            set => m_Config.datalogger_start = value;
        }

        public ushort HeatedProbeT
        {
            get => m_Config.heatedProbe_T;
            set => m_Config.heatedProbe_T = value;
        }

        public byte PeltierOn
        {
            get => m_Config.peltier_on;
            set => m_Config.peltier_on = value;
        }

        public byte NDIR
        {
            get => m_Config.ndir;
            set => m_Config.ndir = value;
        }

        public byte HeatedSmoke
        {
            get => m_Config.heated_smoke;
            set => m_Config.heated_smoke = value;
        }

        public byte HeatedProbeOn
        {
            get => m_Config.heatedProbe_on;
            set => m_Config.heatedProbe_on = value;
        }

        public ushort FlowRate
        {
            get => m_Config.flow_rate;
            set => m_Config.flow_rate = value;
        }

        public ushort PeristalticToff
        {
            get => m_Config.peristaltic_Toff;
            set => m_Config.peristaltic_Toff = value;
        }

        public override byte ReportDateTime
        {
            get => m_Config.report_datetime;
            set => m_Config.report_datetime = value;
        }


        /// <summary>
        /// This and the following autozero and Modbus properties start at the field's default value
        /// on a default-built object, because the constructor does not assign them.
        /// </summary>
        public GAS_LINE_ENUM GasLineSwitchMode
        {
            get => m_Config.gasLineSwitch_mode;
            set => m_Config.gasLineSwitch_mode = value;
        }

        public ushort GasLineSwitchTimeMin
        {
            get => m_Config.gasLineSwitch_time;
            set => m_Config.gasLineSwitch_time = value;
        }

        /// <summary>
        /// The byte is treated as true only when it equals exactly 1. Any other stored value, such
        /// as 255 or 2 from raw data, reads false. Writing always stores 1 or 0, so reading back
        /// after a set is consistent.
        /// </summary>
        public bool AutozeroAuto
        {
            get => m_Config.azAuto_on == 1;
            set => m_Config.azAuto_on = (byte) (value ? 1 : 0);
        }

        public ushort AutozeroAutoCycleMin
        {
            get => m_Config.azAuto_time;
            set => m_Config.azAuto_time = value;
        }

        /// <summary>
        /// The Modbus properties reach into the nested modbus_cfg member of the stored structure
        /// and change it in place, without copying it out.
        /// </summary>
        public MODBUS_BAUD_ENUM ModbusSpeed
        {
            get => m_Config.modbus_cfg.ModbusBaudRate;
            set => m_Config.modbus_cfg.ModbusBaudRate = value;
        }
        public byte ModbusAddress
        {
            get => m_Config.modbus_cfg.ModbusAddr;
            set => m_Config.modbus_cfg.ModbusAddr = value;
        }

        public ushort ModbusDelay
        {
            get => m_Config.modbus_cfg.ModbusResponseDelay;
            set => m_Config.modbus_cfg.ModbusResponseDelay = value;
        }

        /// <summary>
        /// Builds a new list on every call with five entries, one for each gas-line switch mode
        /// listed, in the order off, gas, smoke, gas-smoke, smoke-gas. Each label is fetched from
        /// LanguageManager.Instance by index at the time of the call, so callers get the text
        /// current at that moment, and changes to the returned list affect only that caller.
        /// </summary>
        public static List<EnumTrans<GAS_LINE_ENUM>> SwitchProbes()
        {

            return new List<EnumTrans<GAS_LINE_ENUM>>
            {
                new EnumTrans<GAS_LINE_ENUM>
                {
                    Enum = GAS_LINE_ENUM.GAS_SWITCH_OFF,
                    Trans = LanguageManager.Instance[617]
                },
                new EnumTrans<GAS_LINE_ENUM>
                {
                    Enum = GAS_LINE_ENUM.GAS_SWITCH_GAS,
                    Trans = LanguageManager.Instance[612]
                },
                new EnumTrans<GAS_LINE_ENUM>
                {
                    Enum = GAS_LINE_ENUM.GAS_SWITCH_SMOKE,
                    Trans = LanguageManager.Instance[254]
                },
                new EnumTrans<GAS_LINE_ENUM>
                {
                    Enum = GAS_LINE_ENUM.GAS_SWITCH_GAS_SMOKE,
                    Trans = LanguageManager.Instance[3269]
                },
                new EnumTrans<GAS_LINE_ENUM>
                {
                    Enum = GAS_LINE_ENUM.GAS_SWITCH_SMOKE_GAS,
                    Trans = LanguageManager.Instance[3254]
                }
            };
        }

        /// <summary>
        /// Serializes the current structure through the base-class helper. This is the byte form
        /// that the raw-byte constructor and Copy read back.
        /// </summary>
        public override byte[] ToRawByte()
        {
            return ToRawByte(m_Config);
        }
        /// <summary>
        /// Builds the copy by encoding to bytes and decoding again, instead of assigning m_Config.
        /// This way the copy is produced by the same FromRawByte path as data read from bytes.
        /// </summary>
        public override Configuration4 Copy()
        {
            return new K2Configuration4(ToRawByte());
        }
        /// <summary>
        /// Picks the period that matches the current logger mode. UNI10389 and BImSchV each use
        /// their own period, and DATALOGGER and PERIODIC share the DataLogger period. Any other
        /// mode, including the DATA_LOGGER_MODE_MAX set by the default constructor, falls through
        /// and returns 0. For example, with the mode set to BImSchV and DataloggerPeriodBImSchV
        /// equal to 30, the result is 30 whatever the other periods hold.
        /// </summary>
        public override ushort GetDataLoggerInterval()
        {
            ushort interval = 0;
            switch (m_Config.datalogger_mode)
            {
                case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_UNI10389:
                    interval = this.DataloggerPeriodUNI10389;
                    break;
                case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_BImSchV:
                    interval = this.DataloggerPeriodBImSchV;
                    break;
                case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_DATALOGGER:
                case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_PERIODIC:
                    interval = this.DataloggerPeriodDataLogger;
                    break;
            }

            return interval;


        }


        /// <summary>
        /// Same mode mapping as GetDataLoggerInterval, but an unmatched mode yields MINUTES instead
        /// of 0. A default-built object therefore reports MINUTES, which here also matches the
        /// stored unit fields.
        /// </summary>
        public override UNIT_TIME_ENUM GetDataLoggerUnit()
        {
            var unit = UNIT_TIME_ENUM.MINUTES;
            switch (m_Config.datalogger_mode)
            {
                case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_UNI10389:
                    unit = this.DataloggerUnitUNI10389;
                    break;
                case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_BImSchV:
                    unit = this.DataloggerUnitBImSchV;
                    break;
                case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_DATALOGGER:
                case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_PERIODIC:
                    unit = this.DataloggerUnitDataLogger;
                    break;
            }

            return unit;


        }

        /// <summary>
        /// Same mode mapping again, this time for the sample count. UNI10389 and BImSchV read their
        /// own sample fields, DATALOGGER and PERIODIC read the DataLogger one, and every other mode
        /// returns 0. The free sample array and the cycle and repeat counts are never consulted
        /// here.
        /// </summary>
        public override ushort GetDataLoggerSamples()
        {
            ushort value = 0; 


            switch (m_Config.datalogger_mode)
            {
                case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_UNI10389:
                    value = this.DataloggerSampleUNI10389;
                    break;
                case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_BImSchV:
                    value = this.DataloggerSampleBImSchV;
                    break;
                case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_DATALOGGER:
                case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_PERIODIC:
                    value = this.DataloggerSampleDataLogger;
                    break;
            }

            return value;
        }


    }
}
