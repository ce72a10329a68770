/*
 * Defines fixed-layout structs that map byte buffers field for field, along with integer constants
 * for the byte length of each record and of its string, array and padding fields. The StructLayout
 * Size and Pack settings and the ByValArray SizeConst counts decide where each field lands, and
 * the length constants equal the totals worked out below, so a change to one must be matched in
 * the other. Many records end in free padding that rounds them to 256 or 512 bytes, and several
 * end in a crc16. The only logic is a few helpers: date conversions that fall back on invalid
 * fields, flag tests on status bits, and a constructor that fills a calibration command with the
 * current date and with floats passed through CommunicationUtils.Reverse.
 */
using System;
using System.Runtime.InteropServices;
using EllaLio.Core.Communication;
using EllaLio.Core.K1;

#pragma warning disable 1591
#pragma warning disable 169

namespace EllaLio.Core.Data.Analyzer
{
    /// <summary>
    /// Works only as a container: it has no instance members, and each record type is nested, so
    /// callers write DataStructs.X. The nested structs are laid out for marshaling, so field order
    /// is part of the byte format and reordering fields changes it.
    /// </summary>
    public class DataStructs
    {
        /// <summary>
        /// Primitive sizes in bytes. SIZE_OF_CHAR is 2 because a .NET char is one UTF-16 code unit,
        /// and SIZE_OF_M64 equals the 8 bytes of M64RAW, an int value plus a uint flags packed to
        /// 1.
        /// </summary>
        public const int SIZE_OF_INT = 4;
        public const int SIZE_OF_BYTE = 1;
        public const int SIZE_OF_SHORT = 2;
        public const int SIZE_OF_CHAR = 2;
        public const int SIZE_OF_M64 = 8;
        /// <summary>
        /// 256 equals the Size of CONFIGURATION_1, CONFIGURATION_3 and CONFIGURATION_7 and the
        /// COMBUSTIBLE and MAINTENANCE lengths, so each of those records fills exactly one page.
        /// </summary>
        public const int FLASH_DATA_PAGE_SIZE = 256;
        /// <summary>
        /// Matches the Size = 3 on CONFIGURATION_TYPE, which VCOM_VERSION_DATA_T embeds twice.
        /// </summary>
        public const int STRUCT_CONFIGURATION_TYPE_SIZE = 3;
        public const int STRUCT_CONFIGURATION_0_PASSWORD_1_LENGTH = 5;
        public const int STRUCT_CONFIGURATION_0_PASSWORD_2_LENGTH = 5;
        public const int STRUCT_CONFIGURATION_0_SERNUM_LENGTH = 9;
        public const int STRUCT_CONFIGURATION_0_MODEL_LENGTH = 49;
        /// <summary>
        /// Used by CONFIGURATION_1 and CONFIGURATION_3: one logo byte, two 54-byte splash rows, 145
        /// free bytes and a 2-byte crc give 1 + 108 + 145 + 2 = 256. SPLASHSCREEN_ROW_T is packed
        /// to 1, so no padding appears and the crc lands at offset 254.
        /// </summary>
        public const int STRUCT_CONFIGURATION_1_SPLASHSCREEN_ROW_LENGTH = 2;
        public const int STRUCT_CONFIGURATION_1_FREE_LENGTH = 145;
        public const int STRUCT_CONFIGURATION_2_PASSWORD_1_LENGTH = 5;
        public const int STRUCT_CONFIGURATION_2_PASSWORD_2_LENGTH = 5;
        public const int STRUCT_CONFIGURATION_2_SERNUM_LENGTH = 9;
        public const int STRUCT_CONFIGURATION_2_MODEL_LENGTH = 49;
        public const int STRUCT_CONFIGURATION_3_SPLASHSCREEN_ROW_LENGTH = 2;
        public const int STRUCT_CONFIGURATION_3_FREE_LENGTH = 145;
        /// <summary>
        /// 54 is the packed size of SPLASHSCREEN_ROW_T: 49 string bytes, 1 font byte and 4 bytes of
        /// pos.
        /// </summary>
        public const int STRUCT_SPLASHSCREEN_ROW_T_SIZE = 54;
        public const int STRUCT_SPLASHSCREEN_ROW_T_STR_LENGTH = 49;
        /// <summary>
        /// These equal the two VERSION_FW array lengths; adding its 4-byte crc gives
        /// STRUCT_VERSION_FW_LENGTH, 5 + 7 + 4 = 16.
        /// </summary>
        public const int STRUCT_CONFIGURATION_4_FW_LENGTH = 5;
        public const int STRUCT_CONFIGURATION_4_PROTOCOL_LENGTH = 7;
        public const byte CONFIG_PATTERN = 170;
        /// <summary>
        /// SINGLE_ALARM has Size = 8: type, mode, unit and resol come before the int thres, which
        /// aligns to offset 4 when mode is one byte.
        /// </summary>
        public const int STRUCT_SINGLE_ALARM_LENGTH = 8;
        /// <summary>
        /// ALARM totals 512 as 4 leading bytes, ten 8-byte alarms, the relay array, 416 free bytes
        /// and the crc16: 4 + 80 + 10 + 416 + 2 = 512 when each relay entry is one byte.
        /// </summary>
        public const int STRUCT_ALARM_LENGTH = 512;
        public const int STRUCT_ALARM_0_FREE_LENGTH = 2;
        public const int STRUCT_ALARM_1_FREE_LENGTH = 416;
        public const byte ALARM_PATTERN = 170;
        /// <summary>
        /// HEADERS and INFOSERVICE hold six 49-byte rows and 218 free bytes, 294 + 218 = 512.
        /// OPERATOR holds eight rows and 120 free bytes, 392 + 120 = 512.
        /// </summary>
        public const int STRUCT_HEADER_LENGTH = 512;
        public const int STRUCT_HEADER_ROW_LENGTH = 49;
        public const int STRUCT_HEADER_FREE_LENGTH = 218;
        public const int STRUCT_OPERATOR_LENGTH = 512;
        public const int STRUCT_OPERATOR_ROW_LENGTH = 49;
        public const int STRUCT_OPERATOR_FREE_LENGTH = 120;
        public const int STRUCT_INFOSERVICE_LENGTH = 512;
        public const int STRUCT_INFOSERVICE_ROW_LENGTH = 49;
        public const int STRUCT_INFOSERVICE_FREE_LENGTH = 218;
        /// <summary>
        /// IDN_ZIV_CODE is packed, so its length is the sum of its six arrays: 3 + 7 + 5 + 4 + 3 +
        /// 3 = 25.
        /// </summary>
        public const int STRUCT_IDN_ZIV_CODE_LENGTH = 25;
        public const int STRUCT_IDN_MANUF_LENGTH = 3;
        public const int STRUCT_IDN_PCODE_LENGTH = 7;
        public const int STRUCT_IDN_SERNUM_LENGTH = 5;
        public const int STRUCT_IDN_CENTER_LENGTH = 4;
        public const int STRUCT_IDN_MONTH_LENGTH = 3;
        public const int STRUCT_IDN_YEAR_LENGTH = 3;
        /// <summary>
        /// MAINTENANCE is packed and has no Size attribute. Its 25 bytes of leading fields, the
        /// 25-byte IDN_ZIV_CODE, the 4-byte work_time_partial and 202 free bytes give 25 + 25 + 4 +
        /// 202 = 256.
        /// </summary>
        public const int STRUCT_MAINTENANCE_LENGTH = 256;
        public const int STRUCT_MAINTENANCE_FREE_LENGTH = 202;
        public const byte MAINTENANCE_PATTERN = 170;
        public const int STRUCT_M64RAW_LENGTH = 8;
        /// <summary>
        /// COMBUSTIBLE has Size = 256 and Pack = 1. Number, pattern, version and the 49-byte name
        /// take 52 bytes and the ten M64RAW fields take 80. Then come phase, 121 free bytes and the
        /// crc16: 52 + 80 + 1 + 121 + 2 = 256 for a one-byte phase.
        /// </summary>
        public const int STRUCT_COMBUSTIBLE_LENGTH = 256;
        public const int STRUCT_COMBUSTIBLE_NAME_LENGTH = 49;
        public const int STRUCT_COMBUSTIBLE_FREE_LENGTH = 121;
        public const byte COMBUSTIBLE_PATTERN = 170;
        public const byte COMBUSTIBLE_PATTERN_INDEX = 1;
        public const byte CALIB_PATTERN = 170;
        public const int STRUCT_SENS_FIRM_LEN = 10;
        /// <summary>
        /// SENSOR_DATA is 204 bytes: SENSOR_ID 72 + SENSOR_CALIB 104 + SENSITIVITY 24 = 200,
        /// followed by three enum fields and one padding byte.
        /// </summary>
        public const int STRUCT_SENSOR_DATA_LENGTH = 204;
        /// <summary>
        /// Each of the four calibration table structs has Size = 104. The _FREE counts size each
        /// variant's int padding so that status and crc16 take the last four bytes, given an 8-byte
        /// header of index, three date bytes and Tcal.
        /// </summary>
        public const int STRUCT_SENS_CALIB_LENGTH = 104;
        public const int STRUCT_SENS_CALIB_FREE = 23;
        public const int STRUCT_TAB_1_GAS_FREE = 16;
        public const int STRUCT_TAB_2_GAS_FREE = 8;
        public const int STRUCT_TAB_4_GAS_FREE = 11;
        /// <summary>
        /// Equals the Size = 576 on STATISTICS; STATISTIC_STRUCT_LENGTH below repeats the same
        /// value.
        /// </summary>
        public const int STRUCT_STATS_LENGTH = 576;
        /// <summary>
        /// Calibration status words. All of them fit the 16-bit status field of the SENSOR_CALIB
        /// layouts, and the NOK value 65535 has every one of those 16 bits set.
        /// </summary>
        public const uint SENS_CALIB_1_GAS_STATUS_OK = 65532u;
        public const uint SENS_CALIB_2_GAS_STATUS_OK = 65528u;
        public const uint SENS_CALIB_4_GAS_STATUS_OK = 65504u;
        public const uint SENS_CALIB_STATUS_NOK = 65535u;
        /// <summary>
        /// Six 4-byte ints, 6 × 4 = 24, the same as the Size on SENSITIVITY.
        /// </summary>
        public const int STRUCT_SENSITIVITY_LENGTH = 24;
        public const byte SENSOR_PATTERN = 170;
        /// <summary>
        /// DATE is six packed bytes: seconds, minutes, hours, day, month and year.
        /// </summary>
        public const int STRUCT_DATE_DATA_LENGTH = 6;
        /// <summary>
        /// PLANT is packed. Its leading fields take 2 + 1 + 6 + 3 + 4 + 2 + 1 + 1 = 20 bytes and
        /// its fifteen 49-byte text fields take 735; with one trailing byte that gives 20 + 735 + 1
        /// = 756.
        /// </summary>
        public const int STRUCT_PLANT_LENGTH = 756;
        public const int PLANT_FREE_0_LEN = 3;
        public const int SERNUM_PROBE_LEN = 9;
        /// <summary>
        /// Packed sizes with M64RAW at 8 bytes and DATE at 6: DRAFT is 3 × 8 + 6 + 9 + 1 = 40,
        /// SMOKE is 4 + 6 + 2 = 12, AMBIENT_GAS and IONIZATION are 8 + 6 + 9 + 1 = 24, and PITOT is
        /// 24 + 2 + 2 + 1 + 6 + 1 = 36.
        /// </summary>
        public const int STRUCT_DRAFT_LENGTH = 40;
        public const int STRUCT_SMOKE_LENGTH = 12;
        public const int STRUCT_SMOKE_FREE_LENGTH = 2;
        public const int STRUCT_AMBIENT_GAS_LENGTH = 24;
        public const int STRUCT_IONIZ_LENGTH = 24;
        public const int STRUCT_PITOT_LENGTH = 36;
        /// <summary>
        /// TIGHTNESS has 18 bytes before plant, vol_type after it and eight M64RAW values: 18 + 1 +
        /// 1 + 64 = 84 for a one-byte plant.
        /// </summary>
        public const int STRUCT_TIGHTNESS_LENGTH = 84;
        /// <summary>
        /// TEMPERATURE is 3 × 8 + 6 + 2 = 32, PRESSURE is 8 + 6 + 9 + 1 = 24 and THERMAL_POWER is 4
        /// + 6 + 2 = 12.
        /// </summary>
        public const int STRUCT_TEMPERATURE_LENGTH = 32;
        public const int STRUCT_TEMPERATURE_FREE_LENGTH = 2;
        public const int STRUCT_PRESSURE_LENGTH = 24;
        public const int STRUCT_THERMAL_POWER_LENGTH = 12;
        public const int STRUCT_THERMAL_POWER_FREE_LENGTH = 2;
        public const int STRUCT_ANALYSIS_FIRST_PART_LENGTH = 512;
        public const int STRUCT_RECORD_LENGTH = 1024;
        public const int STRUCT_RECORD_FREE_LEN = 2;
        public const int STRUCT_SAMPLE_LENGTH = 1024;
        public const int STRUCT_VERSION_HW_LENGTH = 2;
        /// <summary>
        /// VCOM_VERSION_DATA_T is packed. It starts with 4 bytes of protocol and hardware version.
        /// The manufacturer and dealer blocks each have a pattern byte, a 3-byte
        /// CONFIGURATION_TYPE, a 9-byte serial and a 49-byte model, 62 bytes each. Twelve trailing
        /// version and free bytes give 4 + 62 + 62 + 12 = 140.
        /// </summary>
        public const int STRUCT_VCOM_DATA_VERSION_T_LENGTH = 140;
        public const int STRUCT_VCOM_DATA_VERSION_T_PROD_SERNUM_LENGTH = 9;
        public const int STRUCT_VCOM_DATA_VERSION_T_PROD_MODEL_LENGTH = 49;
        public const int STRUCT_VCOM_DATA_VERSION_T_DEAL_SERNUM_LENGTH = 9;
        public const int STRUCT_VCOM_DATA_VERSION_T_DEAL_MODEL_LENGTH = 49;
        public const int STRUCT_VERSION_FW_LENGTH = 16;
        public const int STRUCT_VERSION_FW_VERSION_LEN = 5;
        public const int STRUCT_VERSION_FW_PROTOCOL_LEN = 7;
        /// <summary>
        /// VCOM_VERSION_SYSTEM_T is packed: 2 hardware bytes, 2 free, two 16-byte VERSION_FW and 12
        /// product code bytes, 2 + 2 + 32 + 12 = 48.
        /// </summary>
        public const int STRUCT_VCOM_VERSION_SYSTEM_T_LENGTH = 48;
        public const int STRUCT_VCOM_VERSION_SYSTEM_T_FREE_LEN = 2;
        public const int STRUCT_VCOM_VERSION_SYSTEM_T_PRODUCT_CODE_LEN = 12;
        /// <summary>
        /// ANALYSIS_AVG_RANGE holds two ushorts, 2 + 2 = 4. DATA_LOGGER_SAMPLE reaches 16 as 6
        /// bytes of flags and counters, two status enums and two ints, when each enum is one byte.
        /// </summary>
        public const int STRUCT_ANALYSIS_AVG_RANGE_SIZE = 4;
        public const int STRUCT_DATALOGGER_SAMPLE_SIZE = 16;
        public const int STRUCT_DATA_OUTPUT_FREE_LENGTH = 2;
        public const int STRUCT_FUEL_LENGTH = 256;
        /// <summary>
        /// Element counts, not byte counts, of the ushort arrays period_free and sample_free in
        /// DLOG_SETTINGS; they take 30 and 28 bytes.
        /// </summary>
        public const int STRUCT_DLOG_PERIOD_FREE_LEN = 15;
        public const int STRUCT_DLOG_SAMPLE_FREE_LEN = 14;
        /// <summary>
        /// 24 × 3600. 86400 is larger than ushort.MaxValue (65535), so this constant is an int, and
        /// products such as 24 * SECONDS_PER_HOUR are computed as int.
        /// </summary>
        public const int DATALOGGER_24H_SECONDS = 86400;
        /// <summary>
        /// SENSOR_ID fills 72 bytes with no padding when its enums are one byte. In order: 10
        /// firmware bytes, 6 bytes of name, revisions, date code and table type, serNumManuf (4), 4
        /// date and gas bytes, four uint ADC values (16), the 7, 3 and 14 byte arrays (24),
        /// serNumGalrelia (4), and table, free and crc16 (4). Total: 10 + 6 + 4 + 4 + 16 + 24 + 4 +
        /// 4 = 72.
        /// </summary>
        public const int STRUCT_SENS_ID_LENGTH = 72;
        public const int STRUCT_SENS_INT_FREE = 14;
        /// <summary>
        /// Lengths of SENSOR_ID.ndir_sernum and ndir_hw_rev.
        /// </summary>
        public const int NDIR_RESP_SYSTEM_ID_SN_LEN = 7;
        public const int NDIR_RESP_SYSTEM_ID_HWREV_LEN = 3;

        /// <summary>
        /// static readonly fixes each array reference but not its elements, so any code can
        /// overwrite an entry and every reader sees the change. The lengths differ per quantity,
        /// from one to eight entries, so an index into one of these arrays must stay below that
        /// array's own length.
        /// </summary>
        public static readonly string[] MU_O2_CONCENTRATION = new string[] { "" };
        public static readonly string[] MU_STANDARD_CONCENTRATION = new string[] { "", "", "", "", "", "", "", "" };
        public static readonly string[] MU_CO_CONCENTRATION = new string[] { "", "", "", "", "", "", "", "" };
        public static readonly string[] MU_NO_CONCENTRATION = new string[] { "", "", "", "", "", "", "", "" };
        /// <summary>
        /// Indexes the first entry of MU_NO_CONCENTRATION, which has eight entries.
        /// </summary>
        public static readonly int MU_NO_CONCENTRATION_PPM_INDEX = 0;
        public static readonly string[] MU_SO_CONCENTRATION = new string[] { "", "", "", "", "", "", "", "" };
        public static readonly string[] MU_CxHy_CONCENTRATION = new string[] { "", "" };
        public static readonly string[] MU_H2S_CONCENTRATION = new string[] { "", "", "", "", "", "", "", "" };
        public static readonly string[] MU_CO2IR_CONCENTRATION = new string[] { "" };
        public static readonly string[] MU_COIR_CONCENTRATION = new string[] { "", "", "", "", "", "", "", "" };
        public static readonly string[] MU_HCIR_CONCENTRATION = new string[] { "", "" };
        public static readonly string[] MU_NH3_CONCENTRATION = new string[] { "", "", "", "", "", "", "", "" };
        public static readonly string[] MU_H2_CONCENTRATION = new string[] { "", "", "", "", "", "", "", "" };
        public static readonly string[] MU_PRESSURE = new string[] { "", "", "", "", "", "", "" };
        public static readonly string[] MU_TEMPERATURE = new string[] { "", "" };
        public static readonly string[] MU_ALTITUDE = new string[] { "", "" };
        public static readonly string[] MU_EMPTY = new string[] { "" };
        public static readonly string[] MU_VELOCITY = new string[] { "", "", "", "" };
        public static readonly string[] MU_I_ION = new string[] { "" };
        public static readonly string[] MU_TIME = new string[] { "", "", "" };
        public static readonly string[] MU_DENSITY = new string[] { "" };
        public static readonly string[] MU_TIGHTNESS = new string[] { "" };
        public static readonly string[] MU_VOLUME = new string[] { "", "" };
        public static readonly string[] MU_FLOW = new string[] { "" };

        /// <summary>
        /// Matches the eight text fields row_0 to row_7 of OPERATOR.
        /// </summary>
        public const int STRUCT_OPERATOR_MAX_SLOTS = 8;
        public const ushort SECONDS_PER_HOUR = 3600;
        public const ushort SECONDS_PER_MIN = 60;
        public const ushort MINS_PER_HOUR = 60;
        /// <summary>
        /// Equals the 49-byte text arrays used in PLANT, HEADERS, OPERATOR, INFOSERVICE, the model
        /// fields and SPLASHSCREEN_ROW_T.
        /// </summary>
        public const int STRING_DATA_LENGTH = 49;
        public const int STRING_UTF8_LENGTH = 24;
        /// <summary>
        /// Equals the Size = 116 of MODBUS_FLASH_ID.
        /// </summary>
        public const int MODBUS_FLASH_ID_SIZE = 116;
        /// <summary>
        /// STATISTICS holds 8-entry analysisNum and tightnessNum arrays and 12 STATISTIC_MEASURE
        /// entries of 36 bytes, which match these counts.
        /// </summary>
        public const int STATISTIC_STRUCT_LENGTH = 576;
        public const int STATISTIC_DATALOGGER_MODE_MAX = 8;
        public const int STATISTIC_TIGHTNESS_MODE_MAX = 8;
        public const int STATISTIC_MEASURE_LENGTH = 36;
        public const int STATISTIC_MEASURE_MAX = 12;

        /// <summary>
        /// Size = 3 matches STRUCT_CONFIGURATION_TYPE_SIZE; the struct is placed unpadded inside
        /// the packed VCOM_VERSION_DATA_T.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 3)]
        public struct CONFIGURATION_TYPE
        {
            public PRODUCT_FAMILY_ENUM product_family;
            public byte trademark;
            public byte dealer;

            public CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM family, byte tradeMk, byte dealr)
            {
                product_family = family;
                trademark = tradeMk;
                dealer = dealr;
            }

            /// <summary>
            /// Both operators use ValueType.Equals, which compares the fields, so two values are
            /// equal only when family, trademark and dealer all match.
            /// </summary>
            public static bool operator ==(CONFIGURATION_TYPE c1, CONFIGURATION_TYPE c2)
            {
                return c1.Equals(c2);
            }

            public static bool operator !=(CONFIGURATION_TYPE c1, CONFIGURATION_TYPE c2)
            {
                return !c1.Equals(c2);
            }
        }

        /// <summary>
        /// Pairs a raw int reading with a uint of status bits. Pack = 1 makes it exactly 8 bytes,
        /// so the ten-entry and eight-entry runs in COMBUSTIBLE and TIGHTNESS advance by 8.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct M64RAW
        {
            public int value;
            public uint flags;

            public M64RAW(int v, uint f)
            {
                value = v;
                flags = f;
            }

            /// <summary>
            /// Tests bit 5 of flags: masking with 32 and shifting right by 5 leaves 1 or 0. For
            /// flags = 36 the mask leaves 32 and the shift gives 1, so it is true; for flags = 16
            /// it is false. Other bits are ignored.
            /// </summary>
            public bool Alarmed
            {
                get { return ((flags & 32u) >> 5) == 1u; }
            }
        }

        /// <summary>
        /// A 36-byte calibration command. The header, legacy, free and reserved fields are private
        /// and are set only by the constructor, so a default instance leaves them all zero.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 36)]
        public struct CALIB_UART_TX_DATI
        {
            private byte header_0;
            private byte header_1;
            private byte header_2;
            private byte header_3;
            public e_CalibUARTAction azione;
            public SENS_GAS_TYPE_ENUM tipo_gas;
            /// <summary>
            /// Still occupies a byte in the layout; removing it would shift punto and every later
            /// field. The constructor sets it to 255.
            /// </summary>
            [Obsolete]
            private byte point_legacy;
            private byte punto;
            public byte day;
            public byte month;
            public byte year;
            private byte free_0;
            /// <summary>
            /// With one-byte enums the 12 bytes before reserved_0 end at offset 12, so it, the
            /// three floats and the last two uints fill 12 + 4 + 12 + 8 = 36.
            /// </summary>
            private uint reserved_0;
            public float gas1;
            public float gas2;
            public float temperatura;
            private uint reserved_1;
            private uint reserved_2;

            /// <summary>
            /// Builds the command from the action, gas and point, stamps it with the local date and
            /// stores the three floats through CommunicationUtils.Reverse. When omitted, gas2
            /// defaults to 0 and temperature to 9999.
            /// </summary>
            public CALIB_UART_TX_DATI(e_CalibUARTAction action, SENS_GAS_TYPE_ENUM gas, e_K0GASCalibrationPoint point, float concRefGas1, float concRefGas2 = 0f, float temperature = 9999f)
            {
                header_0 = 48;
                header_1 = 49;
                header_2 = 48;
                header_3 = 48;
                point_legacy = 255;
                free_0 = 0;
                reserved_0 = 0u;
                reserved_1 = 0u;
                reserved_2 = 0u;
                azione = action;
                tipo_gas = gas;
                // Stores the bit position of point as the base-2 log of its numeric value,
                // truncated to a byte. A point of 4 yields 2 and a point of 1 yields 0, so point
                // values map cleanly only when they are single bits; 6 truncates to 2, the same as
                // 4.
                punto = (byte)Math.Log((uint)point, 2d);
                // The date comes from DateTime.Now at construction, not from an argument. The year
                // is stored as an offset from 2000 so it fits one byte, and Convert.ToByte throws
                // OverflowException if that offset falls outside 0 to 255.
                day = Convert.ToByte(DateTime.Now.Day);
                month = Convert.ToByte(DateTime.Now.Month);
                year = Convert.ToByte(DateTime.Now.Year - 2000);
                // Each float is stored as CommunicationUtils.Reverse returns it, so reading gas1,
                // gas2 or temperatura back gives the reversed form, not the value passed in.
                gas1 = CommunicationUtils.Reverse(concRefGas1);
                gas2 = CommunicationUtils.Reverse(concRefGas2);
                temperatura = CommunicationUtils.Reverse(temperature);
            }

            /// <summary>
            /// Recomputes punto with the same base-2 log rule as the constructor and changes no
            /// other field; the header and date keep their earlier values.
            /// </summary>
            public void puntoSet(e_K0GASCalibrationPoint point)
            {
                punto = (byte)Math.Log((uint)point, 2d);
            }
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DATE
        {
            public byte sec;
            public byte min;
            public byte hrs;
            public byte day;
            public byte mth;
            public byte yer;

            /// <summary>
            /// Combines the six bytes into a DateTime, adding 2000 to yer. An out-of-range part,
            /// such as mth = 0 or day = 30 with mth = 2, makes the constructor throw
            /// ArgumentOutOfRangeException. That exception is swallowed and the current local time
            /// is returned, so a caller cannot tell a stored date from a failed conversion.
            /// </summary>
            public DateTime ToDateTime()
            {
                DateTime result = DateTime.Now;
                try
                {
                    result = new DateTime(yer + 2000, mth, day, hrs, min, sec);
                }
                catch
                {
                }
                return result;
            }
        }

        /// <summary>
        /// A packed snapshot of data-logger state. Each of the four helpers tests one flag of
        /// statuses and returns true only when all bits of that flag are set, whatever the other
        /// bits hold.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DATA_LOGGER_SAMPLE
        {
            public byte on;
            public byte out_of_memory;
            public ushort number;
            public ushort sample;
            public DL_STATUS_ENUM status;
            public DL_STATUSES_ENUM statuses;
            public int time;
            public int period_s;

            public bool AutozeroDone()
            {
                return (statuses & DL_STATUSES_ENUM.AZERO_DONE_STATUS) == DL_STATUSES_ENUM.AZERO_DONE_STATUS;
            }

            public bool CleanDone()
            {
                return (statuses & DL_STATUSES_ENUM.CLEANING_DONE_STATUS) == DL_STATUSES_ENUM.CLEANING_DONE_STATUS;
            }

            public bool L1()
            {
                return (statuses & DL_STATUSES_ENUM.L1_STATUS) == DL_STATUSES_ENUM.L1_STATUS;
            }

            public bool L2()
            {
                return (statuses & DL_STATUSES_ENUM.L2_STATUS) == DL_STATUSES_ENUM.L2_STATUS;
            }
        }

        /// <summary>
        /// The arrays are reference fields, so a default instance holds them as null until they are
        /// assigned arrays of the SizeConst lengths 8, 8, 12 and 49.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 576)]
        public struct STATISTICS
        {
            public uint working_secs;      /* Total working seconds              */
            public uint charge_cycles;     /* Total charging sessions            */
            public uint charging_secs;     /* Total charging seconds             */

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public uint[] analysisNum;
            public uint draftNum;          /* N°of draft measures                */
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public uint[] tightnessNum;    /* N°of tightness measures            */

            public uint working_days;
            public K1DataStructs.DATE last_powerup;  /* Last power up date       */

            /// <summary>
            /// Twelve 36-byte entries, 432 bytes, the largest part of the 576-byte record.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public STATISTIC_MEASURE[] measures; /* Measure statistics        */

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] free;            /* Alignment bytes                    */

            public byte version;
            public byte initialized;
            public ushort crc16;

            /// <summary>
            /// Builds a date only, at midnight, from last_powerup's year, month and dayMonth.
            /// Unlike DATE.ToDateTime, it uses the year as stored, with no 2000 offset. An invalid
            /// combination throws inside the constructor, and DateTime.MinValue is returned
            /// instead.
            /// </summary>
            public DateTime LastPowerup
            {
                get
                {
                    DateTime result = DateTime.MinValue;
                    try
                    {
                        result = new DateTime(last_powerup.year, last_powerup.month, last_powerup.dayMonth);
                    }
                    catch
                    {
                    }
                    return result;
                }
            }
        }

        [StructLayout(LayoutKind.Sequential, Size = 512)]
        public struct ALARM
        {
            public byte pattern;
            public byte version;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] free_alarm_0;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public SINGLE_ALARM[] number;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public RELAY_ENUM[] relay;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 416)]
            public byte[] free_alarm_1;
            public ushort crc16;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        [Obsolete]
        public struct AMBIENT_GAS
        {
            public M64RAW COmax;
            public DATE date;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            public byte[] sernum;
            public byte free;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ANALYSIS_AVG_RANGE
        {
            public ushort first;
            public ushort last;
        }

        /// <summary>
        /// The ten M64RAW values start right after the name at offset 52, with no padding because
        /// of Pack = 1.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 256)]
        public struct COMBUSTIBLE
        {
            public byte number;
            public byte pattern;
            public byte version;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] name;
            public M64RAW A1;
            public M64RAW A2;
            public M64RAW B;
            public M64RAW CO2t;
            public M64RAW LHV;
            public M64RAW HHV;
            public M64RAW m_air;
            public M64RAW m_H2O;
            public M64RAW Vgas_dry;
            public M64RAW rho;
            public COMB_PHASE_ENUM phase;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 121)]
            public byte[] free_combustible;
            public ushort crc16;
        }

        /// <summary>
        /// Same layout as CONFIGURATION_3; only the name of the trailing checksum differs.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 256)]
        public struct CONFIGURATION_1
        {
            public byte logo;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public SPLASHSCREEN_ROW_T[] splashscreen_r;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 145)]
            public byte[] free_3;
            public ushort crc16_manuf;
        }

        [StructLayout(LayoutKind.Sequential, Size = 256)]
        public struct CONFIGURATION_3
        {
            public byte logo;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public SPLASHSCREEN_ROW_T[] splashscreen_r;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 145)]
            public byte[] free_3;
            public ushort crc16_deal;
        }

        /// <summary>
        /// 116-byte MODBUS_FLASH_ID + 138 free bytes + 2-byte crc = 256.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 256)]
        public struct CONFIGURATION_7
        {
            public MODBUS_FLASH_ID flashID;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 138)]
            public byte[] free_7;
            public ushort crc16_user;
        }

        /// <summary>
        /// Packed to 91 bytes: 1 mode byte, four ushort periods (8), 30 free, five ushort sample
        /// counts (10), 28 free, four unit bytes, a 6-byte DATE and two ushort times (4).
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DLOG_SETTINGS
        {
            public byte mode;
            public ushort period_DataLogger;
            public ushort period_UNI10389;
            public ushort period_BImSchV;
            public ushort period_Cycles;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
            public ushort[] period_free;
            public ushort sample_DataLogger;
            public ushort sample_UNI10389;
            public ushort sample_BImSchV;
            public ushort number_Cycles;
            public ushort number_Repeat;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
            public ushort[] sample_free;
            public byte unit_DataLogger;
            public byte unit_UNI10389;
            public byte unit_BImSchV;
            public byte unit_Cycles;
            public DATE start;
            public ushort autozero_time;
            public ushort autoclean_time;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DRAFT
        {
            public M64RAW Pcomp;
            public M64RAW P;
            public M64RAW T;
            public DATE date;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            public byte[] sernum;
            public byte free;
        }

        /// <summary>
        /// The rows are plain byte arrays laid out in sequence with no padding, so row n starts at
        /// n × 49 and free_header starts at 294.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 512)]
        public struct HEADERS
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] row_0;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] row_1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] row_2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] row_3;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] row_4;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] row_5;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 218)]
            public byte[] free_header;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct IDN_ZIV_CODE
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] idn_manuf;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
            public byte[] idn_prod_code;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public byte[] idn_sernum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] idn_test_center;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] idn_calib_month;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] idn_calib_year;
        }

        [StructLayout(LayoutKind.Sequential, Size = 512)]
        public struct INFOSERVICE
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] row_0;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] row_1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] row_2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] row_3;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] row_4;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] row_5;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 218)]
            public byte[] free_infoservice;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct IONIZATION
        {
            public M64RAW I;
            public DATE date;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            public byte[] sernum;
            public byte free;
        }

        /// <summary>
        /// With no Size attribute, the 256 bytes come only from the field sum, so adding or
        /// resizing a field changes STRUCT_MAINTENANCE_LENGTH.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct MAINTENANCE
        {
            public byte pattern;
            public byte version;
            public ushort memory_ok;
            public int work_time;
            public int printer_step;
            public ushort wdt_form;
            public ushort wdt_cmd;
            public byte wdt_state;
            public DATE date;
            public byte reminder;
            public byte notice;
            /// <summary>
            /// Starts at offset 25, right after the packed leading fields.
            /// </summary>
            public IDN_ZIV_CODE ziv_code;
            public int work_time_partial;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 202)]
            public byte[] free_0;
        }

        /// <summary>
        /// Has no StructLayout attribute, but C# structs default to sequential layout, so its two
        /// bytes appear in order inside the packed MODBUS_FLASH_ID.
        /// </summary>
        public struct MODBUS_FAMILY
        {
            public byte ModbusFamily;
            public byte ModbusFamilyAddrMapRev;
        }

        /// <summary>
        /// Packed to 116 bytes: three 16-byte strings (48), three uints (12), two more 16-byte
        /// strings (32), family and subfamily (2 + 2), two ushorts (4) and a final 16-byte code: 48
        /// + 12 + 32 + 4 + 4 + 16 = 116.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 116)]
        public struct MODBUS_FLASH_ID
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] ProductCodeCustomer;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] Oem;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] Brand;
            public uint FwProtocol;
            public uint Sn;
            public uint Lot;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] Svn;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] Note;
            public MODBUS_FAMILY Family;
            public MODBUS_SUBFAMILY SubFamily;
            public ushort ModbusCommonAddrMapRev;
            public ushort HwRevision;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] ProductCodeGalrelia;
        }

        public struct MODBUS_SUBFAMILY
        {
            public byte ModbusSubFamily;
            public byte ModbusSubFamilyAddrMapRev;
        }

        [StructLayout(LayoutKind.Sequential, Size = 512)]
        public struct OPERATOR
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] row_0;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] row_1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] row_2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] row_3;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] row_4;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] row_5;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] row_6;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] row_7;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 120)]
            public byte[] free_operator;
        }

        /// <summary>
        /// Unlike the other measurement records it has no serial number; K, altitude and gas sit
        /// between the M64RAW values and the date.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct PITOT
        {
            public M64RAW v;
            public M64RAW T;
            public M64RAW Rho;
            public ushort K;
            public ushort altitude;
            public byte gas;
            public DATE date;
            public byte free;
        }

        /// <summary>
        /// With no Size attribute, the 756 bytes depend only on these fields; adding one changes
        /// STRUCT_PLANT_LENGTH.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct PLANT
        {
            public ushort number;
            public byte version;
            public DATE date;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] free_0;
            public int customer;
            public ushort altitude;
            public byte rh_air;
            public byte combustible;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] operator_name;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] client_name;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] client_addr1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] client_addr2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] client_addr3;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] client_tel;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] burner_model;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] burner_addr1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] burner_addr2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] burner_addr3;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] burner_tel;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] meter_0;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] meter_1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] meter_2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] meter_3;
            public byte free_1;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct PRESSURE
        {
            public M64RAW P;
            public DATE date;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            public byte[] sernum;
            public byte free;
        }

        [StructLayout(LayoutKind.Sequential, Size = 24)]
        public struct SENSITIVITY
        {
            public int a;
            public int b;
            public int c;
            public int d;
            public int e;
            public int Tcal;
        }

        /// <summary>
        /// The generic 104-byte calibration table. The tab_1, tab_2 and tab_4 structs keep index,
        /// date and Tcal in the first 8 bytes and status and crc16 in the last 4. They differ only
        /// in how the middle 92 bytes are split, so the same bytes can be read as whichever variant
        /// applies.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 104)]
        public struct SENSOR_CALIB
        {
            public SENS_TABLE_ENUM index;
            public byte day;
            public byte month;
            public byte year;
            public float Tcal;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 23)]
            public int[] free;
            public ushort status;
            public ushort crc16;
        }

        /// <summary>
        /// Middle part: two ADC readings and two floats (16), 64 free bytes and 12 on-site bytes, 8
        /// + 16 + 64 + 12 = 100 before status.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 104)]
        public struct SENSOR_CALIB_tab_1_gas
        {
            public SENS_TABLE_ENUM index;
            public byte day;
            public byte month;
            public byte year;
            public float Tcal;
            public uint AdcSenGas0;
            public uint AdcSenGas1;
            public float Gas0;
            public float Gas1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public int[] free;
            public uint NdirCalOnSite;
            public uint AdcSenOnSite;
            public float GasOnSite;
            public ushort status;
            public ushort crc16;
        }

        /// <summary>
        /// Middle part: six ADC uints (24), six floats (24), 32 free bytes and 12 on-site bytes, 8
        /// + 24 + 24 + 32 + 12 = 100 before status.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 104)]
        public struct SENSOR_CALIB_tab_2_gas
        {
            public SENS_TABLE_ENUM index;
            public byte day;
            public byte month;
            public byte year;
            public float Tcal;
            public uint AdcSenGas0;
            public uint AdcSenGas1;
            public uint AdcSenGas2;
            public uint AdcAuxGas0;
            public uint AdcAuxGas1;
            public uint AdcAuxGas2;
            public float Gas0Cnc1;
            public float Gas0Cnc2;
            public float Gas1Cnc1;
            public float Gas1Cnc2;
            public float Gas2Cnc1;
            public float Gas2Cnc2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public int[] free;
            public uint AdcAuxOnSite;
            public uint AdcSenOnSite;
            public float GasOnSite;
            public ushort status;
            public ushort crc16;
        }

        /// <summary>
        /// Middle part: five ADC uints (20), five floats (20), 44 free bytes and 8 on-site bytes, 8
        /// + 20 + 20 + 44 + 8 = 100 before status.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 104)]
        public struct SENSOR_CALIB_tab_4_gas
        {
            public SENS_TABLE_ENUM index;
            public byte day;
            public byte month;
            public byte year;
            public float Tcal;
            public uint AdcSenGas0;
            public uint AdcSenGas1;
            public uint AdcSenInterf1;
            public uint AdcSenInterf2;
            public uint AdcSenInterf3;
            public float Gas0;
            public float Gas1;
            public float GasInterf1;
            public float GasInterf2;
            public float GasInterf3;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
            public int[] free;
            public uint AdcSenOnSite;
            public float GasOnSite;
            public ushort status;
            public ushort crc16;
        }

        /// <summary>
        /// The padding byte completes 204 bytes after the three enums. calib_table_x_gas uses the
        /// generic SENSOR_CALIB, not a per-gas variant.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 204)]
        public struct SENSOR_DATA
        {
            public SENSOR_ID id;
            public SENSOR_CALIB calib_table_x_gas;
            public SENSITIVITY param;
            public SENS_STATUS_ENUM status;
            public MEAS_TYPE_ENUM type;
            public SENS_OUTPUT_ENUM output;
            private byte padding;
        }

        [StructLayout(LayoutKind.Sequential, Size = 72)]
        public struct SENSOR_ID
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] firm;
            public SENS_NAME_ENUM sensor_name;
            public byte sensor_revision;
            public ushort date_code;
            public byte hw_revision;
            public SENS_TABLE_TYPE_ENUM table_type;
            public uint serNumManuf;
            public byte day;
            public byte month;
            public byte year;
            public SENS_GAS_TYPE_ENUM gas;
            public uint AdcSenZero;
            public uint AdcSenSpan;
            public uint AdcAuxZero;
            public uint AdcAuxSpan;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
            public byte[] ndir_sernum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] ndir_hw_rev;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
            public byte[] free_0;
            public uint serNumGalrelia;
            public SENS_TABLE_ENUM table;
            public byte free;
            public ushort crc16;
        }

        [StructLayout(LayoutKind.Sequential, Size = 8)]
        public struct SINGLE_ALARM
        {
            public byte type;
            public ALARM_MODE_ENUM mode;
            public byte unit;
            public byte resol;
            public int thres;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SMOKE
        {
            public byte smoke1;
            public byte smoke2;
            public byte smoke3;
            public byte smokeAVG;
            public DATE date;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] free;
        }

        /// <summary>
        /// Pack = 1 puts pos right after font at offset 50 instead of aligning it to 52.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SPLASHSCREEN_ROW_T
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] str;
            public byte font;
            public int pos;
        }

        /// <summary>
        /// Each float array has SizeConst = 1, so one float is stored inline and read as element 0.
        /// The layout is five floats (20), working_sec (4), measType (1), SerialNumber (4) and 7
        /// free bytes, 36 in all. Pack = 1 leaves IsAzFail and SerialNumber at the odd offsets 17
        /// and 21.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 36)]
        public struct STATISTIC_MEASURE
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public float[] min;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public float[] max;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public float[] avg;
            public uint working_sec;
            public byte measType;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public float[] IsAzFail;
            public uint SerialNumber;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public float[] CncAccumulation;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
            public byte[] free;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TEMPERATURE
        {
            public M64RAW Tflow;
            public M64RAW Treturn;
            public M64RAW Tdiff;
            public DATE date;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] free;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct THERMAL_POWER
        {
            public int pwr;
            public DATE date;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] free;
        }

        /// <summary>
        /// Packed, so the four ushort timers start at offset 10 and the eight M64RAW values take
        /// the last 64 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TIGHTNESS
        {
            public byte type;
            public DATE date;
            public byte result;
            public byte gas_comb;
            public byte gas_test;
            public ushort stab_time;
            public ushort test_time;
            public ushort stab_countdown;
            public ushort test_countdown;
            public TIGHTNESS_PLANT_ENUM plant;
            public byte vol_type;
            public M64RAW Pref;
            public M64RAW Pmin;
            public M64RAW P1;
            public M64RAW P2;
            public M64RAW dP;
            public M64RAW volume;
            public M64RAW Qtest;
            public M64RAW Qref;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct VCOM_VERSION_DATA_T
        {
            public byte vcom_protocol_version_minor;
            public byte vcom_protocol_version_major;
            public VERSION_HW hardware;
            public byte cfg_manuf_pattern;
            public CONFIGURATION_TYPE cfg_type_manuf;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            public byte[] cfg_manuf_sernum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] cfg_manuf_model;
            public byte cfg_deal_pattern;
            public CONFIGURATION_TYPE cfg_type_deal;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            public byte[] cfg_deal_sernum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] cfg_deal_model;
            /// <summary>
            /// Eleven one-byte version numbers and the free byte close the 140-byte total.
            /// </summary>
            public byte cfg_user_version;
            public byte alarm_version;
            public byte maintenance_version;
            public byte combustible_version;
            public byte calibration_version;
            public byte plant_version;
            public byte analysis_version;
            public byte calculation_version;
            public byte dataout_version;
            public byte record_version;
            public byte sample_version;
            public byte free;
        }

        /// <summary>
        /// Packed offsets: free_0 at 2, firmware at 4, bootloader at 20 and product_code at 36.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct VCOM_VERSION_SYSTEM_T
        {
            public VERSION_HW hardware;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] free_0;
            public VERSION_FW firmware;
            public VERSION_FW bootloader;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public byte[] product_code;
        }

        /// <summary>
        /// Packed: an 8-byte P, the wait, time and number bytes, a 6-byte date and a 9-byte serial
        /// take 26 bytes before the result enum.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct VENTILATION
        {
            public M64RAW P;
            public byte wait;
            public byte time;
            public byte number;
            public DATE date;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            public byte[] sernum;
            public VENTILATION_STATUS_RESULT_ENUM result;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct VERSION_FW
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public byte[] version;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
            public byte[] protocol;
            public int crc;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct VERSION_HW
        {
            public byte cpu_board;
            public byte mother_board;
        }
    }
}

#pragma warning restore 169


#pragma warning restore 1591
