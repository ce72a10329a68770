using System;
using System.Runtime.InteropServices;
using EllaLio.Core.Data.Analyzer;

namespace EllaLio.Core.K0.Data.Analyzer
{
    /// <summary>
    /// Fields are marshalled in declaration order, so field order is byte order. Removing or
    /// resizing any field, free ones included, shifts the offset of every field after it.
    /// </summary>
    public class K0DataStructs : EllaLio.Core.Data.Analyzer.DataStructs
    {

        //--------------------------------------------------------
        // KILO STRUCT LENGTH
        //--------------------------------------------------------

        // CONFIGURATION_0
        public const int STRUCT_CONFIGURATION_0_FREE_LENGTH = 171;
        // CONFIGURATION_2
        public const int STRUCT_CONFIGURATION_2_FREE_LENGTH = 171;
        // CONFIGURATION_4
        public const int STRUCT_CONFIGURATION_4_FREE_LENGTH = 96;
        public const int STRUCT_CONFIGURATION_4_DATALOG_LENGTH = 16;
        // CONFIGURATION_5
        public const int STRUCT_CONFIGURATION_5_GAS_FREE_LENGTH = 12;
        public const int STRUCT_CONFIGURATION_5_REFO2_FREE_LENGTH = 24;
        public const int STRUCT_CONFIGURATION_5_UNIT_GAS_FREE_LENGTH = 24;
        public const int STRUCT_CONFIGURATION_5_UNIT_FREE_LENGTH = 13;
        public const int STRUCT_CONFIGURATION_5_FREE_LENGTH = 139;
        // CONFIGURATION_6
        public const int STRUCT_CONFIGURATION_6_ANALYSIS_LIST_LENGTH = 32;
        public const int STRUCT_CONFIGURATION_6_REPORT_LIST_LENGTH = 64;
        public const int STRUCT_CONFIGURATION_6_PRINTER = 32;
        public const int STRUCT_CONFIGURATION_6_FREE_LENGTH = 125;
        // CALIBRATION
        public const int STRUCT_CALIBRATION_LENGTH = 256;
        public const int STRUCT_CALIBRATION_FREE_LENGTH = 202;
        public const int STRUCT_CALIBRATION_PDI_LENGTH = 8;
        // ANALYSIS
        public const int STRUCT_ANALYSIS_LENGTH = 575;
        public const int STRUCT_ANALYSIS_FREE_LEN = 2;
        public const int STRUCT_ANALYSIS_GAS_FREE_LEN = 12;
        public const int STRUCT_ANALYSIS_MEAS_FREE_LEN = 9;
        // SAMPLE
        public const int STRUCT_SAMPLE_FREE_LEN = 2;
        public const int STRUCT_SAMPLE_FREE_1_LEN = 433;
        // CALCULATION
        public const int STRUCT_CALCULATION_LENGTH = 1024;
        public const int STRUCT_CALCULATION_FREE_LEN = 2;
        public const int STRUCT_CALCULATION_CALC_FREE_LEN = 700;
        // RECORD
        public const int STRUCT_RECORD_FREE_1_LEN = 232;
        // DATA_OUTPUT
        public const int STRUCT_DATA_OUTPUT_LENGTH = 2635;

        //--------------------------------------------------------
        // KILO DATALOGER CONSTANTS
        //--------------------------------------------------------
        public const ushort DATA_LOGGER_PERIOD_s_MIN = 1;
        /// <summary>
        /// These are the allowed datalogger period per time unit (seconds, minutes, hours) and the
        /// allowed sample count. The struct fields below are plain ushorts, so nothing in these
        /// layouts rejects values outside these limits.
        /// </summary>
        public const ushort DATA_LOGGER_PERIOD_s_MAX = 1000;
        public const ushort DATA_LOGGER_PERIOD_min_MIN = 1;
        public const ushort DATA_LOGGER_PERIOD_min_MAX = 1000;
        public const ushort DATA_LOGGER_PERIOD_h_MIN = 1;
        public const ushort DATA_LOGGER_PERIOD_h_MAX = 100;
        public const ushort SAMPLE_MIN = 1;
        public const ushort SAMPLE_MAX = 1000;

        //--------------------------------------------------------
        // KILO STRUCTS
        //--------------------------------------------------------

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ANALYSIS
        {
            /// <summary>
            /// Pack = 1 leaves no padding, so each field starts right after the previous one.
            /// STRUCT_ANALYSIS_LENGTH records 575 bytes for this layout, and SAMPLE and DATA_OUTPUT
            /// embed it whole.
            /// </summary>
            public ushort number; // prog

            public byte version;

            public DATE date;

            public DATA_LOGGER_MODE_ENUM mode;
            public byte analysisStatus;

            public byte free_0; // free

            /// <summary>
            /// Four named gas channels plus 12 in gas_free give 16 gas slots. A new gas takes one
            /// slot from gas_free so later offsets stay put.
            /// </summary>
            public M64RAW gas1;
            public M64RAW gas2;
            public M64RAW gas3;
            public M64RAW gas4;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_ANALYSIS_GAS_FREE_LEN)]
            public M64RAW[] gas_free;

            /// <summary>
            /// Six named measurements plus 9 in meas_free give 15 slots.
            /// </summary>
            public M64RAW Tair;
            public M64RAW Tflue;
            public M64RAW Pdraft;
            public M64RAW Pgas;
            public M64RAW gasCOAuto;
            public M64RAW gasCOExt;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_ANALYSIS_MEAS_FREE_LEN)]
            public M64RAW[] meas_free; // free

            public DRAFT draft;
            public SMOKE smoke;
            public AMBIENT_GAS ambient_gas;
            public TEMPERATURE temperature;
            public PRESSURE pressure;
            public IONIZATION ionization;
            public PITOT pitot;
            public TIGHTNESS tightness;
            public THERMAL_POWER thermal_power;
            public VENTILATION ventilation;
        }

        /// <summary>
        /// The 4-byte header, 40 M64RAW values and 700 calc_free bytes make
        /// STRUCT_CALCULATION_LENGTH when M64RAW is 8 bytes: 4 + 40 × 8 + 700 = 1024.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct CALCULATION
        {
            public byte tag_id;
            public byte version;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] free; // free

            public M64RAW gasO2;
            public M64RAW gas1_ref0;
            public M64RAW gas2_ref0;
            public M64RAW gas3_ref0;
            public M64RAW gas4_ref0;
            public M64RAW gas1_refO2;
            public M64RAW gas2_refO2;
            public M64RAW gas3_refO2;
            public M64RAW gas4_refO2;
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
            /// <summary>
            /// This unused slot is kept so the fields after it keep their offsets.
            /// </summary>
            public M64RAW calc_free_0; // free
            public M64RAW gasCOAuto_ref0;
            public M64RAW gasCOAuto_refO2;
            public M64RAW PI;
            /// <summary>
            /// New calculated values must take their bytes from calc_free to keep the total
            /// unchanged.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CALCULATION_CALC_FREE_LEN)]
            public byte[] calc_free; // free
        }

        /// <summary>
        /// Size = 256 matches STRUCT_CALIBRATION_LENGTH. Under default packing the fields fit with
        /// no padding: 4 + 4 × 4 + 8 × 4 + 202 + 2 = 256. That puts crc16 in the last two bytes, at
        /// offset 254.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 256)]
        public struct CALIBRATION
        {
            public byte pattern;
            public byte version;

            public ushort status;

            public int TcGasZero;
            public int TcAirZero;

            public int DilutorPwmTon;

            public int FlowRateSpan;
            /// <summary>
            /// STRUCT_CALIBRATION_PDI_LENGTH counts ints, so this array is 8 × 4 = 32 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CALIBRATION_PDI_LENGTH)]
            public int[] PdiffInt;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CALIBRATION_FREE_LENGTH)]
            public byte[] free_0; // free

            public ushort crc16;
        }

        /// <summary>
        /// Size = 256 only sets a minimum, and if the fields outgrow it the marshalled size grows
        /// too, so additions should come out of free_0. Without Pack = 1, a ushort that follows an
        /// odd number of bytes gets a padding byte before it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 256)]
        public struct CONFIGURATION_0
        {
            public byte pattern; // 0xAA;
            public CONFIGURATION_TYPE type;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public byte[] password_calib_standard;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public byte[] password_calib_gas;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            public byte[] sernum;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] model;

            public ushort gas_position;

            public byte standard;
            public byte dilutor;

            public byte evalv_flue;
            public byte evalv_press;
            public byte bluetooth;
            public byte PlowInt;
            public byte PlowExt;
            public byte Iion;
            public byte std_type;
            public byte pitot;
            public byte int_printer_off;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_0_FREE_LENGTH)]
            public byte[] free_0; // free
        }

        /// <summary>
        /// This has field-for-field the same layout as CONFIGURATION_0; only the trailing free
        /// array is named differently.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 256)]
        public struct CONFIGURATION_2
        {
            public byte pattern; // 0xAA;
            public CONFIGURATION_TYPE type;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public byte[] password_calib_standard;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public byte[] password_calib_gas;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            public byte[] sernum;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] model;

            public ushort gas_position;

            public byte standard;
            public byte dilutor;

            public byte evalv_flue;
            public byte evalv_press;
            public byte bluetooth;
            public byte PlowInt;
            public byte PlowExt;
            public byte Iion;
            public byte std_type;
            public byte pitot;
            public byte int_printer_off;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_2_FREE_LENGTH)]
            public byte[] free_2; // free
        }

         
        /// <summary>
        /// The same 256-byte Size rule and default packing apply as for CONFIGURATION_0. Moving a
        /// single byte field can add or remove padding before the next ushort.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 256)]
        public struct CONFIGURATION_4
        {
            public byte version;

            public byte combustible; // combustible type
            public byte operator_; // sequence

            public byte language_all; // language_active[4] + language_all[4]
            public byte brightness; // display brightness 0 - 100 MIN\MAX
            public byte clock_24h; // hour format  1 - 24h, 0 - AM/PM
            public byte date_dmy; // 1 - dd-mm-yyyy, 0 - mm-dd-yyyy
            public byte buzzer;
            public byte bluetooth_on;

            public byte dilutor_mode;
            public ushort dilutor_thres;

            public ushort record; // 0 - 999
            public byte record_auto; // 0 - off, 1 - on

            public byte autozero_mode; // 0 - Disable; 1 - Enable
            public ushort autozero_time; // cycles number of parameter using to auto-zero GAS_CO
            public ushort autozero_period; // step number for period auto-zero
            public ushort autoclean_time;
            public ushort altitude; // metri
            public byte altitude_unit; // unit
            public byte RHair;

            public ushort NOx_ratio;

            public DraftInletPlowNegativeEnum Plow_negative; // manager Plow negative

            public byte report_type; // 0 - Certified
                                     // 1 - NOT certified, nr copie 
            public byte report_number; // 1 - 9
            public byte printer_type; // 0 - Off, 1 - BT, 2 - Serial
            public byte printer_model; // 0 - GoojPrinter, 1 - BizerbaPrinte

            //DATA LOGGER
            public DATA_LOGGER_MODE_ENUM datalogger_mode; // 0 - DateTime, 1 - Second, 2 -Minutes, 3 - Hours
            
            /// <summary>
            /// The 1 - 1000 range matches DATA_LOGGER_PERIOD_s_MIN and DATA_LOGGER_PERIOD_s_MAX.
            /// </summary>
            public ushort datalogger_period_DataLogger; // 1 - 1000 seconds
            public ushort datalogger_period_UNI10389; // 1
            public ushort datalogger_period_BImSchV; // 1
            /// <summary>
            /// STRUCT_CONFIGURATION_4_DATALOG_LENGTH counts elements. The 16 ushorts here take 32
            /// bytes, while the byte array datalogger_unit_free takes 16.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=STRUCT_CONFIGURATION_4_DATALOG_LENGTH)]
            public ushort[] datalogger_period_free;

            public ushort datalogger_sample_DataLogger;
            public ushort datalogger_sample_UNI10389;
            public ushort datalogger_sample_BImSchV;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=STRUCT_CONFIGURATION_4_DATALOG_LENGTH)]
            public ushort[] datalogger_sample_free;

            public UNIT_TIME_ENUM datalogger_unit_DataLogger;
            public UNIT_TIME_ENUM datalogger_unit_UNI10389;
            public UNIT_TIME_ENUM datalogger_unit_BImSchV;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=STRUCT_CONFIGURATION_4_DATALOG_LENGTH)]
            public byte[] datalogger_unit_free;
            public byte datalogger_auto_memory;
            public byte datalogger_auto_print;

            public byte vcom_slave_address;
            public ushort vcom_protocol_version;

            public ushort tightness_volume;
            public byte tightness_auto_print;
            public byte tightness_type;
            public byte tightness_comb;
            public byte tightness_gas;
            public byte tightness_stab_UNI11137; // minuti
            public byte tightness_stab_UNI7129; // minuti
            public byte tightness_stab_TRGI_100L; // minuti
            public byte tightness_stab_TRGI_100_200L; // minuti
            public byte tightness_stab_TRGI_200L; // minuti
            public byte tightness_test_TRGI_100L; // minuti
            public byte tightness_test_TRGI_100_200L; // minuti
            public byte tightness_test_TRGI_200L; // minuti

            public byte thermal_pwr_mode;

            public byte thermal_pwr_type;
            public ushort thermal_pwr_time; //secondi

            public byte report_datetime;

            public byte tightness_stab_NFDTU; // seconds
            public byte tightness_test_NFDTU; // seconds

            public byte printer_contrast;

            public byte ventilation_wait;
            public byte ventilation_time;
            public byte ventilation_number;

            public TIGHTNESS_PLANT_ENUM tightness_plant_UNI11137;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_4_FREE_LENGTH)]
            public byte[] free_4; //Free
        }

        /// <summary>
        /// The per-gas blocks are fixed-width: output_gas takes 4 + 12 = 16 bytes and refO2 takes 8
        /// + 24 = 32. A new gas should take its byte from its block's free array so later offsets
        /// stay put.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 256)]
        public struct CONFIGURATION_5
        {
            public MEAS_TYPE_ENUM type_gas1;
            public MEAS_TYPE_ENUM type_gas2;
            public MEAS_TYPE_ENUM type_gas3;
            public MEAS_TYPE_ENUM type_gas4;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_5_GAS_FREE_LENGTH)]
            public byte[] type_gas_free; // free

            public byte output_gas1;
            public byte output_gas2;
            public byte output_gas3;
            public byte output_gas4;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_5_GAS_FREE_LENGTH)]
            public byte[] output_gas_free; // free

            // REFERENCE O2 GAS
            public byte refO2_CO;
            public byte refO2_NOx;
            public byte refO2_SO2;
            public byte refO2_CxHy;
            public byte refO2_H2S;
            public byte refO2_CO2IR;
            public byte refO2_NH3;
            public byte refO2_H2; // 4.0% LEL = 0.21% O2; 25% LEL = 1.32% O2

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_5_REFO2_FREE_LENGTH)]
            public byte[] refO2_free; // free

            // UNIT GAS
            public UNIT_GAS_ENUM unit_CO;
            public UNIT_GAS_ENUM unit_NOx;
            public UNIT_GAS_ENUM unit_SO2;
            public UNIT_GAS_ENUM unit_CxHy;
            public UNIT_GAS_ENUM unit_H2S;
            public UNIT_GAS_ENUM unit_CO2IR;
            public UNIT_GAS_ENUM unit_NH3;
            public UNIT_GAS_ENUM unit_H2; // H2 = 2% VOL (o LEL = 0)
            
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_5_UNIT_GAS_FREE_LENGTH)]
            public byte[] unit_gas_free; // free

            public UNIT_TEMP_ENUM unit_T;
            public UNIT_PRESS_ENUM unit_P;
            public UNIT_PRESS_ENUM unit_Pdraft;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_5_UNIT_FREE_LENGTH)]
            public byte[] unit_free; // free

            // PITOT
            public ushort pitot_K;
            public byte pitot_gas; // gas: 0 - air, 1 - flue
            public byte pitot_TcK;
            public byte pitot_unit;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_5_FREE_LENGTH)]
            public byte[] free_5; // free
        }

        /// <summary>
        /// All fields are bytes, so there is no padding: 1 + 1 + 32 + 64 + 32 + 1 + 125 = 256,
        /// exactly the declared Size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 256)]
        public struct CONFIGURATION_6
        {
            public byte analysis_zoom;
            public byte analysis_page;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_6_ANALYSIS_LIST_LENGTH)]
            public byte[] analysis_list;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_6_REPORT_LIST_LENGTH)]
            public byte[] report_list;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_6_PRINTER)]
            public byte[] bt_printer_name;
            public byte bt_detect;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_6_FREE_LENGTH)]
            public byte[] free_6; // free
        }

        /// <summary>
        /// K0DataOutput reads and writes this whole struct as its raw buffer, so any change here
        /// changes the bytes it accepts and produces. STRUCT_DATA_OUTPUT_LENGTH records 2635 bytes.
        /// The 4-byte header, ANALYSIS (575) and CALCULATION (1024) leave 1032 for the other four
        /// members.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DATA_OUTPUT
        {
            public byte type;
            public byte version;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] free; // free
            public PLANT plant;
            public ANALYSIS analysis;
            public COMBUSTIBLE combustible;
            public CALCULATION calculation;
            public ANALYSIS_AVG_RANGE analysis_avg_range;
            public DATA_LOGGER_SAMPLE datalogger_sample;
        }

        /// <summary>
        /// Each of the three orderings has its own prev/next pair, so a record sits in all three
        /// lists at once. Relinking one list leaves the other pairs as they are.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RECORD
        {
            public byte tag_id;
            public byte version;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] free_0; // free

            // sorted by PROG
            public int number_prev;
            public int number_next;

            // sorted by CLIENT
            public int client_prev;
            public int client_next;

            // sorted by DATE
            public int date_prev;
            public int date_next;

            public int sample; // (-1) -> off
            public PLANT plant;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_RECORD_FREE_1_LEN)]
            public byte[] free_1; // free

            public int reserved;
        }

        /// <summary>
        /// With ANALYSIS at 575 bytes the total is 4 header + 8 links + 575 + 433 free_1 + 4
        /// reserved = 1024. If ANALYSIS grows, free_1 must shrink by the same amount to keep that
        /// total.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SAMPLE
        {
            public byte tag_id;
            public byte version;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_SAMPLE_FREE_LEN)]
            public byte[] free_0; // free

            public int prev;
            public int next;

            public ANALYSIS analysis;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_SAMPLE_FREE_1_LEN)]
            public byte[] free_1; // free
            public int reserved;
        }
    }
}
