/*
 * Defines the fixed binary layouts through which instrument data is marshaled: configuration
 * blocks, calibration, analysis samples, calculation results, stored records and a combined data
 * output. It also holds the size constants these layouts use and the value limits for data
 * logging. Every struct is sequential, so field order in the source is byte order, and Pack = 1 on
 * most of them removes alignment padding. Array fields use ByValArray, so their element counts
 * come from the constants rather than from the runtime array. Larger structs nest smaller ones by
 * value, so SAMPLE carries an ANALYSIS inline, and DATA_OUTPUT carries ANALYSIS and CALCULATION
 * inline. Two static helpers pair gas line modes with translated labels and look one up.
 */
using EllaLio.Core.Data.Analyzer;
using MITEVEX.Lang;
using MITEVEX.Lang.Core;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace EllaLio.Core.K2.Data.Analyzer
{
    /// <summary>
    /// Extends DataStructs, whose DATE, PLANT and DLOG_SETTINGS types are embedded in several
    /// structs here. The constants with FREE in their names are spare byte or element counts that
    /// pad a block out to its fixed total. Adding a field therefore means lowering the matching
    /// FREE count by the field's size, so that later offsets and the total stay unchanged.
    /// </summary>
    public class K2DataStructs : DataStructs
    {

        /// <summary>
        /// Spare bytes at the tail of CONFIGURATION_0 and CONFIGURATION_2. Both blocks share the
        /// same field list, so they share the same spare count.
        /// </summary>
        public const int STRUCT_CONFIGURATION_0_FREE_LENGTH = 169;
        public const int STRUCT_CONFIGURATION_2_FREE_LENGTH = 169;

        /// <summary>
        /// Spare counts in CONFIGURATION_4. Four named periods plus 15 spare make 19 UInt16 values
        /// (38 bytes). Five named samples plus 14 spare also make 19 UInt16 values. Four unit
        /// entries plus 15 spare bytes make 19 entries.
        /// </summary>
        public const int STRUCT_CONFIGURATION_4_DATALOG_PERIOD_LENGTH = 15;
        public const int STRUCT_CONFIGURATION_4_DATALOG_SAMPLE_LENGTH = 14;
        public const int STRUCT_CONFIGURATION_4_DATALOG_UNIT_LENGTH = 15;
        public const int STRUCT_CONFIGURATION_4_FREE_LENGTH = 67;

        /// <summary>
        /// Element count of the type_gas and output_gas arrays in CONFIGURATION_5.
        /// </summary>
        public const int STRUCT_CONFIGURATION_5_SENS_GAS_SIZE = 16;

        /// <summary>
        /// Ten named refO2 bytes plus 22 spare give a 32-byte block. The ten unit_ entries plus 22
        /// spare give 32 entries.
        /// </summary>
        public const int STRUCT_CONFIGURATION_5_REFO2_FREE_LENGTH = 22;
        public const int STRUCT_CONFIGURATION_5_UNIT_GAS_FREE_LENGTH = 22;
        public const int STRUCT_CONFIGURATION_5_UNIT_FREE_LENGTH = 13;
        public const int STRUCT_CONFIGURATION_5_FREE_LENGTH = 139;

        /// <summary>
        /// Byte lengths of analysis_list and report_list in CONFIGURATION_6.
        /// </summary>
        public const int STRUCT_CONFIGURATION_6_ANALYSIS_LIST_LENGTH = 64;
        public const int STRUCT_CONFIGURATION_6_REPORT_LIST_LENGTH = 64;
        /// <summary>
        /// Evaluates to 32, the byte length of bt_printer_name.
        /// </summary>
        public const int STRUCT_CONFIGURATION_6_PRINTER = (256 / 8);
        public const int STRUCT_CONFIGURATION_6_FREE_LENGTH = 82;
        public const int STRUCT_CONFIGURATION_6_BT_MAC_LENGTH = 6;

        /// <summary>
        /// Entry count of out_4_20mA_list. The CalOut_4mA and CalOut_20mA arrays in CALIBRATION
        /// also hold four entries, but they use a literal 4, so changing this constant alone leaves
        /// them as they are.
        /// </summary>
        public const int STRUCT_CONFIGURATION_6_OUT_4_20mA_MAX = 4;

        /// <summary>
        /// Sets CALIBRATION's Size. Its fields take 94 bytes before free_0, then 160 spare bytes
        /// follow, and the 2-byte crc16 sits at offset 254, ending exactly at 256.
        /// </summary>
        public const int STRUCT_CALIBRATION_LENGTH = 256;
        public const int STRUCT_CALIBRATION_FREE_LENGTH = 160;
        public const int STRUCT_CALIBRATION_PDI_LENGTH = 8;

        /// <summary>
        /// For HEATED_PROBE to span 48 bytes, the three M64RAW readings and the DATE must fit in
        /// the 30 bytes left after the four status bytes and the 14 spare bytes.
        /// </summary>
        public const int STRUCT_HEATED_PROBE_LENGTH = 48;
        public const int STRUCT_HEATED_PROBE_FREE_LEN = 14;

        /// <summary>
        /// ANALYSIS has no explicit Size, so 596 holds only while its fields add up to it. SAMPLE
        /// depends on this value: 4 header bytes, two Int32 fields, 596 for ANALYSIS, 412 spare
        /// bytes and the 4-byte reserved field total 1024.
        /// </summary>
        public const int STRUCT_ANALYSIS_LENGTH = 596;
        public const int STRUCT_ANALYSIS_GAS_LEN = 12;
        public const int STRUCT_ANALYSIS_GAS_FREE_LEN = 4;
        public const int STRUCT_ANALYSIS_MEAS_FREE_LEN = 6;

        /// <summary>
        /// The two spare bytes after tag_id and version put SAMPLE's Int32 fields at offset 4. The
        /// 412 spare bytes fill the tail.
        /// </summary>
        public const int STRUCT_SAMPLE_FREE_LEN = 2;
        public const int STRUCT_SAMPLE_FREE_1_LEN = 412;

        /// <summary>
        /// CALCULATION declares no Size either. It reaches 1024 as 4 header bytes, 64 M64RAW values
        /// and 508 spare bytes, which works only when each M64RAW takes 8 bytes (4 + 64 × 8 + 508 =
        /// 1024).
        /// </summary>
        public const int STRUCT_CALCULATION_LENGTH = 1024;
        public const int STRUCT_CALCULATION_FREE_LEN = 2;
        public const int STRUCT_CALCULATION_GAS_0_LENGTH = 12;
        public const int STRUCT_CALCULATION_GAS_0_FREE_LENGTH = 4;
        public const int STRUCT_CALCULATION_GAS_O2_LENGTH = 12;
        public const int STRUCT_CALCULATION_GAS_O2_FREE_LENGTH = 4;
        public const int STRUCT_CALCULATION_CALC_FREE_LEN = 508;

        /// <summary>
        /// The period and sample values equal the CONFIGURATION_4 spare counts of 15 and 14. The
        /// 141 spare bytes fill RECORD before its reserved field.
        /// </summary>
        public const int STRUCT_RECORD_DATALOGGER_PERIOD_FREE = 15;
        public const int STRUCT_RECORD_DATALOGGER_SAMPLE_FREE = 14;
        public const int STRUCT_RECORD_FREE_1_LEN = 141;

        /// <summary>
        /// DATA_OUTPUT sets no Size, so this value equals the sum of its head and its nested
        /// structs only while each nested struct keeps its current size.
        /// </summary>
        public const int STRUCT_DATA_OUTPUT_LENGTH = 2656;

        /// <summary>
        /// Data logger period bounds per time unit: 1 to 1000 seconds, 1 to 1000 minutes, 1 to 100
        /// hours.
        /// </summary>
        public const ushort DATA_LOGGER_PERIOD_s_MIN = 1;
        public const ushort DATA_LOGGER_PERIOD_s_MAX = 1000;
        public const ushort DATA_LOGGER_PERIOD_min_MIN = 1;
        public const ushort DATA_LOGGER_PERIOD_min_MAX = 1000;
        public const ushort DATA_LOGGER_PERIOD_h_MIN = 1;
        public const ushort DATA_LOGGER_PERIOD_h_MAX = 100;

        /// <summary>
        /// Sample count bounds. DLOG_PERIODIC_SAMPLE_MAX is 32768, above SAMPLE_MAX but still
        /// within the ushort limit of 65535.
        /// </summary>
        public const ushort SAMPLE_MIN = 1;
        public const ushort SAMPLE_MAX = 16000;

        public const ushort DLOG_PERIODIC_SAMPLE_MAX = 32768;

        /// <summary>
        /// Periodic logging bounds: repeats run from 1 to 9999, and zero and clean counts from 1 to
        /// 10. Cycles have only a lower bound of 1.
        /// </summary>
        public const ushort DLOG_PERIODIC_REPEAT_MAX = 9999;
        public const ushort DLOG_PERIODIC_REPEAT_MIN = 1;
        public const ushort DLOG_PERIODIC_CYCLE_MIN = 1;
        public const ushort DLOG_PERIODIC_ZERO_MIN = 1;
        public const ushort DLOG_PERIODIC_ZERO_MAX = 10;
        public const ushort DLOG_PERIODIC_CLEAN_MIN = 1;
        public const ushort DLOG_PERIODIC_CLEAN_MAX = 10;

        // monocanale
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 256)]
        public struct CONFIGURATION_0
        {
            /// <summary>
            /// Pack = 1 removes gaps between fields, and Size = 256 makes the marshaled block at
            /// least 256 bytes. The offsets in the trailing comments count from this byte, so 1 + 1
            /// + 5 + 5 puts sernum at 12, and 12 + 9 puts model at 21.
            /// </summary>
            public Byte pattern;                        //  B         0 -- internal id pattern
            public CONFIGURATION_TYPE type;             //   B         1
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public Byte[] password_calib_standard;      // 5B         2
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public Byte[] password_calib_gas;           // 5B         7
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            public Byte[] sernum;                       // 9B         12
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public Byte[] model;                        // 49B        21
            /// <summary>
            /// Taking type as the one byte its offset comments give it, gas_position sits at 70.
            /// The 13 single bytes numbered 0 to 12 follow from 72 to 84, and free_0 runs to 254.
            /// Size = 256 supplies the last two bytes.
            /// </summary>
            public UInt16 gas_position;                 // UI16 2B
            public Byte standard;                       // B          =>0  ISO7987=0 EPA7=1 EN50379_2=2
            public Byte dilutor;                        // B          =>1
            public Byte evalv_flue;                     // B          =>2
            public Byte evalv_press;                    // B          =>3
            public Byte bluetooth;                      // B          =>4
            public Byte PlowInt;                        // B          =>5
            public Byte PlowExt;                        // B          =>6
            public Byte Iion;                           // B          =>7  Dongle iion: 1 Internal; 2 External
            public Byte std_type;                       // B          =>8
            public Byte pitot;                          // B          =>9

            public Byte peltier;                        // B          =>10
            public Byte ndir;                           // B          =>11
            public Byte manufactured;                   // B          =>12
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_0_FREE_LENGTH)]
            public Byte[] free_0;                       // 169B
        }

        // bicanale
        [StructLayout(LayoutKind.Sequential, Size = 256)]
        public struct CONFIGURATION_2
        {
            /// <summary>
            /// Same fields in the same order as CONFIGURATION_0, with free_2 in place of free_0,
            /// but no Pack is set, so default alignment applies. The offsets match CONFIGURATION_0
            /// only while each multi-byte field already falls on its natural boundary, as
            /// gas_position does at offset 70 when type is one byte.
            /// </summary>
            public Byte pattern;                        //  B
            public CONFIGURATION_TYPE type;             //   B
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public Byte[] password_calib_standard;      // 5B
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public Byte[] password_calib_gas;           // 5B
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            public Byte[] sernum;                       // 9B
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public Byte[] model;                        // 49B
            public UInt16 gas_position;
            public Byte standard;
            public Byte dilutor;
            public Byte evalv_flue;
            public Byte evalv_press;
            public Byte bluetooth;
            public Byte PlowInt;
            public Byte PlowExt;
            public Byte Iion;
            public Byte std_type;
            public Byte pitot;
            public Byte peltier;
            public Byte ndir;
            public Byte manufactured;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_2_FREE_LENGTH)]
            public Byte[] free_2;
        }

        // __________________________________________________[
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 256)]
        public struct CONFIGURATION_4
        {
            // https://stackoverflow.com/questions/51186436/serialization-large-c-sharp-structure-to-byte-array
            // https://stackoverflow.com/questions/2624198/how-to-map-bytes-to-struct  marshalAs byvaltstr nella reference è fondamentale
            // https://stackoverflow.com/questions/12428438/marshalling-a-managed-c-sharp-structure-to-an-unmanaged-c-dll
            // https://stackoverflow.com/questions/43865099/c-sharp-passing-struct-with-char-array-through-pinvoke
            public Byte version;
            /// <summary>
            /// With Pack = 1, the UInt16 and Int32 fields sit at whatever offset the preceding
            /// fields leave, odd or even. Reordering or resizing any field moves every later field,
            /// and the change must be balanced in free_4 to keep the 256-byte total.
            /// </summary>
            public Byte combustible;
            public Byte operator_;
            public Byte language_all;
            public Byte brightness;
            public Byte clock_24h;
            public Byte date_dmy;
            public Byte buzzer;
            public Byte bluetooth_on;
            public Byte dilutor_mode;
            public UInt16 dilutor_thres;
            public UInt16 record;
            public Byte record_auto;
            public Byte autozero_mode;
            public UInt16 autozero_time;
            public UInt16 autozero_period;
            public UInt16 autoclean_time;
            public UInt16 altitude;
            public Byte altitude_unit;
            public Byte RHair;
            public UInt16 NOx_ratio;
            /// <summary>
            /// An enum-typed field takes the size of its enum's underlying type, so changing that
            /// type in the enum's declaration shifts every later field in the block.
            /// </summary>
            public DraftInletPlowNegativeEnum Plow_negative;
            public Byte report_type;
            public Byte report_number;
            public Byte printer_type;
            public Byte printer_model;
            public DATA_LOGGER_MODE_ENUM datalogger_mode;
            /// <summary>
            /// The period, sample and unit blocks run in parallel. DataLogger, UNI10389 and BImSchV
            /// each have an entry in all three, while the cycles setting keeps a period and a unit,
            /// plus number_Cycles and number_Repeat in the sample block.
            /// </summary>
            public UInt16 datalogger_period_DataLogger;
            public UInt16 datalogger_period_UNI10389;
            public UInt16 datalogger_period_BImSchV;
            public UInt16 datalogger_period_Cycles;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_4_DATALOG_PERIOD_LENGTH)]
            public UInt16[] datalogger_period_free;
            public UInt16 datalogger_sample_DataLogger;
            public UInt16 datalogger_sample_UNI10389;
            public UInt16 datalogger_sample_BImSchV;
            public UInt16 datalogger_number_Cycles;
            public UInt16 datalogger_number_Repeat;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_4_DATALOG_SAMPLE_LENGTH)]
            public UInt16[] datalogger_sample_free;
            public UNIT_TIME_ENUM datalogger_unit_DataLogger;
            public UNIT_TIME_ENUM datalogger_unit_UNI10389;
            public UNIT_TIME_ENUM datalogger_unit_BImSchV;
            public UNIT_TIME_ENUM datalogger_unit_Cycles;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_4_DATALOG_UNIT_LENGTH)]
            public Byte[] datalogger_unit_free;
            public Byte datalogger_auto_memory;
            public Byte datalogger_auto_print;
            public Byte vcom_slave_address;
            public UInt16 vcom_protocol_version;
            public UInt16 tightness_volume;
            public Byte tightness_auto_print;
            public Byte tightness_type;
            public Byte tightness_comb;
            public Byte tightness_gas;
            public Byte tightness_stab_UNI11137;
            public Byte tightness_stab_UNI7129;
            public Byte tightness_stab_TRGI_100L;
            public Byte tightness_stab_TRGI_100_200L;
            public Byte tightness_stab_TRGI_200L;
            public Byte tightness_test_TRGI_100L;
            public Byte tightness_test_TRGI_100_200L;
            public Byte tightness_test_TRGI_200L;
            public Byte thermal_pwr_mode;
            public Byte thermal_pwr_type;
            public UInt16 thermal_pwr_time;
            public UInt16 datalogger_autozero_time;
            public UInt16 datalogger_autoclean_time;
            public Int32 peristaltic_work_time;

            /// <summary>
            /// DATE from DataStructs is embedded by value, so its whole size sits inline at this
            /// point of the block.
            /// </summary>
            public DataStructs.DATE datalogger_start;
            public UInt16 heatedProbe_T;
            public Byte peltier_on;
            public Byte ndir;
            public Byte heated_smoke;
            public Byte heatedProbe_on;
            public UInt16 flow_rate;
            public UInt16 peristaltic_Toff;
            public Byte report_datetime;
            public GAS_LINE_ENUM gasLineSwitch_mode;
            public Byte azAuto_on;
            public UInt16 gasLineSwitch_time;
            public UInt16 azAuto_time;
            public MODBUS_CFG modbus_cfg;  // by value struct inside another struct
            public TIGHTNESS_PLANT_ENUM tightness_plant_UNI11137;

            /// <summary>
            /// Spare tail of CONFIGURATION_4. Its count must drop by the size of any field added
            /// above to keep the block at 256 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_4_FREE_LENGTH)]
            public Byte[] free_4;
        }
        // __________________________________________________]

        // __________________________________________________[
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 256)]
        public struct CONFIGURATION_5
        {
            /// <summary>
            /// type_gas holds enum entries, so its byte length is 16 times the underlying size of
            /// MEAS_TYPE_ENUM. The per-gas oxygen reference and unit settings follow, each in its
            /// own padded block.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_5_SENS_GAS_SIZE)]
            public MEAS_TYPE_ENUM[] type_gas;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_5_SENS_GAS_SIZE)]
            public Byte[] output_gas;
            public Byte refO2_CO;
            public Byte refO2_NOx;
            public Byte refO2_SO2;
            public Byte refO2_CxHy;
            public Byte refO2_H2S;
            public Byte refO2_CO2IR;
            public Byte refO2_COIR;
            public Byte refO2_HCIR;
            public Byte refO2_NH3;
            public Byte refO2_H2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_5_REFO2_FREE_LENGTH)]
            public Byte[] refO2_free;
            public UNIT_GAS_ENUM unit_CO;
            public UNIT_GAS_ENUM unit_NOx;
            public UNIT_GAS_ENUM unit_SO2;
            public UNIT_GAS_ENUM unit_CxHy;
            public UNIT_GAS_ENUM unit_H2S;
            public UNIT_GAS_ENUM unit_CO2IR;
            public UNIT_GAS_ENUM unit_COIR;
            public UNIT_GAS_ENUM unit_HCIR;
            public UNIT_GAS_ENUM unit_NH3;
            public UNIT_GAS_ENUM unit_H2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_5_UNIT_GAS_FREE_LENGTH)]
            public Byte[] unit_gas_free;
            public UNIT_TEMP_ENUM unit_T;
            public UNIT_PRESS_ENUM unit_P;
            public UNIT_PRESS_ENUM unit_Pdraft;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_5_UNIT_FREE_LENGTH)]
            public Byte[] unit_free;
            public UInt16 pitot_K;
            public Byte pitot_gas;
            public Byte pitot_TcK;
            public Byte pitot_unit;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_5_FREE_LENGTH)]
            public Byte[] free_5;
        }
        // __________________________________________________]

        // __________________________________________________[
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 256)]
        public struct CONFIGURATION_6
        {
            /// <summary>
            /// The fields other than out_4_20mA_list add to 252 bytes (1 + 1 + 64 + 64 + 32 + 1 + 6
            /// + 1 + 82). The block therefore fills its 256-byte Size exactly when each of the four
            /// ANALYSIS_LIST_ENUM entries is one byte.
            /// </summary>
            public Byte analysis_zoom;
            public Byte analysis_page;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_6_ANALYSIS_LIST_LENGTH)]
            public Byte[] analysis_list;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_6_REPORT_LIST_LENGTH)]
            public Byte[] report_list;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_6_PRINTER)]
            public Byte[] bt_printer_name;
            public Byte bt_detect;              // Attiva la ricerca stampanti solo dopo monitor/analisi
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_6_BT_MAC_LENGTH)]
            public Byte[] bt_printer_mac;// 6
            public Byte bt_le_err_msg; // 1
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_6_OUT_4_20mA_MAX)]
            public ANALYSIS_LIST_ENUM[] out_4_20mA_list;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_6_FREE_LENGTH)]
            public Byte[] free_6;
        }
        // __________________________________________________]

        // __________________________________________________[
        [StructLayout(LayoutKind.Sequential, Size = STRUCT_CALIBRATION_LENGTH)]
        public struct CALIBRATION
        {
            /// <summary>
            /// No Pack is set, but the field order needs no padding. status sits at 2, the Int32
            /// values start at 4, and PdiffInt's eight Int32 values run from 24 to 55. The float
            /// arrays cover 60 to 91, and the two status bytes sit at 92 and 93.
            /// </summary>
            public Byte pattern;
            public Byte version;
            public UInt16 status;
            public Int32 TcHeadZero;
            public Int32 TcFlueZero;

            public Int32 TcAirExtZero;
            public Int32 DilutorPwmTon;
            public Int32 FlowRateSpan;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CALIBRATION_PDI_LENGTH)]
            public Int32[] PdiffInt;
            public Int32 FlowRateZero;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public float[] CalOut_4mA;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public float[] CalOut_20mA;
            public Byte status_4mA;
            public Byte status_20mA;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CALIBRATION_FREE_LENGTH)]
            public Byte[] free_0;
            /// <summary>
            /// Occupies the last two bytes, 254 and 255, of the 256-byte block. Anything inserted
            /// above must come out of free_0, or crc16 moves.
            /// </summary>
            public UInt16 crc16;
        }
        // __________________________________________________]

        // __________________________________________________[
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct HEATED_PROBE
        {
            /// <summary>
            /// Embedded by value at the end of ANALYSIS. A size change here shifts ANALYSIS away
            /// from its 596-byte length and changes every struct that holds it.
            /// </summary>
            public M64RAW Tpeltier;
            public M64RAW Thead;
            public M64RAW Those;
            public Byte status_probe;
            public Byte status_peltier;
            public Byte status_head;
            public Byte status_hose;
            public DataStructs.DATE date;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_HEATED_PROBE_FREE_LEN)]
            public Byte[] free;
        }
        // __________________________________________________]

        // __________________________________________________[
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ANALYSIS
        {
            /// <summary>
            /// With Pack = 1 and no Size, ANALYSIS is exactly the sum of its fields, including the
            /// nested structs at its end. The gas and gas_free arrays together hold 16 M64RAW
            /// entries: 12 named as gas and 4 spare.
            /// </summary>
            public UInt16 number;
            public Byte version;
            public DataStructs.DATE date;
            public DATA_LOGGER_MODE_ENUM mode;
            public Byte analysisStatus;
            public Byte free_0;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_ANALYSIS_GAS_LEN)]
            public M64RAW[] gas;   //12
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_ANALYSIS_GAS_FREE_LEN)]
            public M64RAW[] gas_free; // 4
            public M64RAW Tair;
            public M64RAW Tflue;
            public M64RAW Pdraft;
            public M64RAW Taux;
            public M64RAW Tsen;
            public M64RAW flow_rate;
            public M64RAW Pgas;
            public M64RAW gasCOAuto;
            public M64RAW Vpitot;

            public M64RAW VbattDBG;
            public M64RAW CbattDBG;
            public M64RAW LbattDBG;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public M64RAW[] meas_free; // 3
            /// <summary>
            /// Each of these nested blocks adds its whole size to ANALYSIS in this order. SAMPLE
            /// and DATA_OUTPUT take on that layout through their embedded ANALYSIS.
            /// </summary>
            public DRAFT draft;
            public SMOKE smoke;
            public AMBIENT_GAS ambient_gas;
            public TEMPERATURE temperature;
            public PRESSURE pressure;
            public IONIZATION ionization;
            public PITOT pitot;
            public TIGHTNESS tightness;
            public THERMAL_POWER thermal_power;
            public HEATED_PROBE heated_probe;
        }
        // __________________________________________________]

        // __________________________________________________[
        // configjson sample with even number bytes
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SAMPLE
        {
            /// <summary>
            /// The 1024-byte total holds only while ANALYSIS stays at 596 bytes. Any growth of
            /// ANALYSIS has to be taken from free_1 to keep later fields in place.
            /// </summary>
            public Byte tag_id;
            public Byte version;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_SAMPLE_FREE_LEN)]
            public Byte[] free_0;
            public Int32 prev;
            public Int32 next;
            public K2DataStructs.ANALYSIS analysis;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_SAMPLE_FREE_1_LEN)]
            public Byte[] free_1;
            public Int32 reserved;// 4B
        }
        // __________________________________________________]

        // __________________________________________________[
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct CALCULATION
        {
            /// <summary>
            /// Every value here is an M64RAW. The arrays hold 12 used and 4 spare entries twice,
            /// once for gas_ref0 and once for gas_refO2. A new M64RAW field requires calc_free to
            /// shrink by its size, 8 bytes if the 1024 total is to hold.
            /// </summary>
            public Byte tag_id;
            public Byte version;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CALCULATION_FREE_LEN)]
            public Byte[] free;
            public M64RAW gasO2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CALCULATION_GAS_0_LENGTH)]
            public M64RAW[] gas_ref0;   // 12
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CALCULATION_GAS_0_FREE_LENGTH)]
            public M64RAW[] gas_ref0_free; // 4
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CALCULATION_GAS_O2_LENGTH)]
            public M64RAW[] gas_refO2;  // 12
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CALCULATION_GAS_O2_FREE_LENGTH)]
            public M64RAW[] gas_refO2_free; // 4
            public M64RAW gasNOx;
            public M64RAW gasNOx_ref0;
            public M64RAW gasNOx_refO2;
            public M64RAW gasCO2;
            public M64RAW lambda;
            public M64RAW exc_air;
            public M64RAW dT;
            public M64RAW Qs;
            public M64RAW Es;
            public M64RAW Patm;
            public M64RAW m_air;
            public M64RAW m_gas;
            public M64RAW x_air;
            public M64RAW x_gas;
            public M64RAW x_res;
            public M64RAW Tdew;
            public M64RAW rh_gas;
            public M64RAW q_lat;
            public M64RAW Qc;
            public M64RAW Ec;
            public M64RAW Et;
            public M64RAW Qs_HHV;
            public M64RAW Qt_HHV;
            public M64RAW Es_HHV;
            public M64RAW Ec_HHV;
            public M64RAW Et_HHV;
            public M64RAW Rho_gas;
            public M64RAW calc_free_0;
            public M64RAW gasCOAuto_ref0;
            public M64RAW gasCOAuto_refO2;
            public M64RAW PI;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CALCULATION_CALC_FREE_LEN)]
            public Byte[] calc_free;
        }
        // __________________________________________________]

        // __________________________________________________]
        // reading from monocanale instrument
        // __________________________________________________[
        // __________________________________________________[
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RECORD
        {
            /// <summary>
            /// The four header bytes come first, then seven Int32 fields at offsets 4 through 28.
            /// PLANT and DLOG_SETTINGS from DataStructs follow by value, then the spare tail and a
            /// final Int32.
            /// </summary>
            public Byte tag_id;
            public Byte version;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public Byte[] free_0;// 2
            public Int32 number_prev;
            public Int32 number_next;
            public Int32 client_prev;
            public Int32 client_next;
            public Int32 date_prev;
            public Int32 date_next;
            public Int32 sample;
            public DataStructs.PLANT plant;
            public DataStructs.DLOG_SETTINGS settings;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_RECORD_FREE_1_LEN)]
            public Byte[] free_1;
            public Int32 reserved;
        }
        // __________________________________________________]

        // __________________________________________________[
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DATA_OUTPUT
        {// head
            /// <summary>
            /// The length is the 4-byte head plus the six nested structs. With ANALYSIS at 596 and
            /// CALCULATION at 1024, reaching STRUCT_DATA_OUTPUT_LENGTH leaves 2656 − 4 − 596 − 1024
            /// = 1032 bytes for PLANT, COMBUSTIBLE, ANALYSIS_AVG_RANGE and DATA_LOGGER_SAMPLE
            /// together.
            /// </summary>
            public Byte type;
            public Byte version;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public Byte[] free;
            public PLANT plant;
            public ANALYSIS analysis;
            public COMBUSTIBLE combustible;
            public CALCULATION calculation;
            public ANALYSIS_AVG_RANGE analysis_avg_range;
            public DATA_LOGGER_SAMPLE datalogger_sample;
        }
        // __________________________________________________]

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct MODBUS_CFG
        {
            /// <summary>
            /// Held by value inside CONFIGURATION_4. Pack = 1 keeps ModbusResponseDelay directly
            /// after ModbusAddr, so the struct adds 3 bytes plus the size of MODBUS_BAUD_ENUM to
            /// that block.
            /// </summary>
            public Byte ModbusCfgReg;
            public MODBUS_BAUD_ENUM ModbusBaudRate;
            public Byte ModbusAddr;
            public UInt16 ModbusResponseDelay;
        }
        // __________________________________________________]

        // __________________________________________________]
        public static List<EnumTrans<GAS_LINE_ENUM>> InputModesLangs()
        {
            // Builds a new list on each call, with four entries. Each entry pairs a gas line mode
            // with the string the LanguageManager.Instance indexer returns for a translation key
            // when the list is built. The keys are chosen per entry and do not always share the
            // enum's wording: GAS_LINE_FREE reads PLANT_TYPE_FREE, and GAS_LINE_FLUE_GAS_ALT reads
            // LINE_SELECTOR_MODE_GAS_2.
            var result = new List<EnumTrans<GAS_LINE_ENUM>>
            {
                new EnumTrans<GAS_LINE_ENUM>()
                {
                    Enum = GAS_LINE_ENUM.GAS_LINE_FREE,
                    Trans = LanguageManager.Instance[(int)TranslationKeyEnum.PLANT_TYPE_FREE]
                },
                new EnumTrans<GAS_LINE_ENUM>()
                {
                    Enum = GAS_LINE_ENUM.GAS_LINE_FLUE_GAS,
                    Trans = LanguageManager.Instance[(int)TranslationKeyEnum.LINE_SELECTOR_MODE_SMOKE]
                },
                new EnumTrans<GAS_LINE_ENUM>()
                {
                    Enum = GAS_LINE_ENUM.GAS_LINE_CALIBRATION_GAS_1,
                    Trans = LanguageManager.Instance[(int)TranslationKeyEnum.LINE_SELECTOR_MODE_GAS_1]
                },
                new EnumTrans<GAS_LINE_ENUM>()
                {
                    Enum = GAS_LINE_ENUM.GAS_LINE_FLUE_GAS_ALT,
                    Trans = LanguageManager.Instance[(int)TranslationKeyEnum.LINE_SELECTOR_MODE_GAS_2]
                }
            };
            return result;
        }

        /// <summary>
        /// Runs a linear search over a freshly built list, so each call reads all four translations
        /// again, and the first entry whose Enum equals lineMode wins. For example,
        /// GAS_LINE_CALIBRATION_GAS_1 returns the LINE_SELECTOR_MODE_GAS_1 text. A value outside
        /// the four, such as an integer cast to GAS_LINE_ENUM, falls through and returns an empty
        /// string, not null.
        /// </summary>
        public static string Translate(GAS_LINE_ENUM lineMode)
        {
            foreach (var x in InputModesLangs())
            {
                if (x.Enum == lineMode)
                {
                    return x.Trans;
                }
            }
            return "";
        }
        // __________________________________________________]
    }
}
