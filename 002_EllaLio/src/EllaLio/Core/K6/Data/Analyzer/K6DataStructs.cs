/*
 * Defines the fixed binary layouts of the K6 blocks as sequentially marshalled structs: analysis
 * results, calculated values, six-part device configuration, data output, records and samples.
 * Field order is byte order, and ByValArray sizes plus the free padding arrays fix every offset,
 * so adding, removing or resizing a field shifts all later bytes. The length constants size many
 * of these arrays and give some block totals. Blocks nest: ANALYSIS sits inside DATA_OUTPUT and
 * SAMPLE, and CALCULATION inside DATA_OUTPUT, which K6DataOutput parses from raw bytes and writes
 * back.
 */
using EllaLio.Core.Data.Analyzer;
using System.Runtime.InteropServices;

namespace EllaLio.Core.K6.Data.Analyzer
{
    public class K6DataStructs : DataStructs
    {
        /// <summary>
        /// Array and padding lengths for the structs below. Some structs use these constants in
        /// SizeConst, others repeat the same number as a literal, so a change to one of those
        /// lengths must be made in both places to keep the constant and the layout in step.
        /// </summary>
        public const int STRUCT_CONFIGURATION_0_FREE_LENGTH = 169;
        public const int STRUCT_CONFIGURATION_2_FREE_LENGTH = 169;
        public const int STRUCT_CONFIGURATION_4_DATALOG_PERIOD_LENGTH = 15;
        public const int STRUCT_CONFIGURATION_4_DATALOG_SAMPLE_LENGTH = 14;
        public const int STRUCT_CONFIGURATION_4_DATALOG_UNIT_LENGTH = 15;
        public const int STRUCT_CONFIGURATION_4_FREE_LENGTH = 83;
        public const int STRUCT_CONFIGURATION_5_SENS_GAS_SIZE = 16;
        public const int STRUCT_CONFIGURATION_5_REFO2_FREE_LENGTH = 22;
        public const int STRUCT_CONFIGURATION_5_UNIT_GAS_FREE_LENGTH = 22;
        public const int STRUCT_CONFIGURATION_5_UNIT_FREE_LENGTH = 13;
        public const int STRUCT_CONFIGURATION_5_FREE_LENGTH = 139;
        public const int STRUCT_CONFIGURATION_6_ANALYSIS_LIST_LENGTH = 64;
        public const int STRUCT_CONFIGURATION_6_REPORT_LIST_LENGTH = 64;
        public const int STRUCT_CONFIGURATION_6_PRINTER = 32;
        public const int STRUCT_CONFIGURATION_6_BT_MAC_LENGTH = 6;
        public const int STRUCT_CONFIGURATION_6_FREE_LENGTH = 82;
        public const int STRUCT_ANALYSIS_LENGTH = 548;
        public const int STRUCT_ANALYSIS_FREE_LEN = 2;
        public const int STRUCT_ANALYSIS_GAS_LEN = 6;
        public const int STRUCT_ANALYSIS_GAS_FREE_LEN = 10;
        public const int STRUCT_ANALYSIS_MEAS_FREE_LEN = 8;
        public const int STRUCT_SAMPLE_FREE_LEN = 2;
        public const int STRUCT_SAMPLE_FREE_1_LEN = 460;
        public const int STRUCT_CALCULATION_LENGTH = 1024;
        public const int STRUCT_CALCULATION_FREE_LEN = 2;
        public const int STRUCT_CALCULATION_GAS_0_LENGTH = 6;
        public const int STRUCT_CALCULATION_GAS_0_FREE_LENGTH = 10;
        public const int STRUCT_CALCULATION_GAS_O2_LENGTH = 6;
        public const int STRUCT_CALCULATION_GAS_O2_FREE_LENGTH = 10;
        public const int STRUCT_CALCULATION_CALC_FREE_LEN = 508;
        public const int STRUCT_DATA_OUTPUT_LENGTH = 2608;
        public const int STRUCT_RECORD_DATALOGGER_PERIOD_FREE = 15;
        public const int STRUCT_RECORD_DATALOGGER_SAMPLE_FREE = 14;
        public const int STRUCT_RECORD_FREE_1_LEN = 141;

        /// <summary>
        /// Pack = 1 leaves no alignment gaps, so the ushort number is followed directly by the
        /// version byte and each later field starts right where the previous one ends.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ANALYSIS
        {
            public ushort number; // Count of saved sample
            public byte version;
            public DATE date;
            public DATA_LOGGER_MODE_ENUM mode;
            public byte analysisStatus;
            public byte free_0;

            /// <summary>
            /// gas holds STRUCT_ANALYSIS_GAS_LEN (6) values and gas_free pads with
            /// STRUCT_ANALYSIS_GAS_FREE_LEN (10) more, 16 M64RAW slots in all; the SizeConst values
            /// here are literals, not the constants.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public M64RAW[] gas; // Sensor gas measures
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public M64RAW[] gas_free;

            /// <summary>
            /// Seven named M64RAW measurements follow, then meas_free adds
            /// STRUCT_ANALYSIS_MEAS_FREE_LEN (8) spare slots, 15 in total, before the nested result
            /// blocks.
            /// </summary>
            public M64RAW Tair; // Ambient temp (°C)
            public M64RAW Tflue; // Flue temp [°C] -> T flue [°C] - 10s average
            public M64RAW Pdraft; // Flue draft [Pa] -> Draft pressure [Pa] - 10s average
            public M64RAW Taux; // Aux temp [°C] -> Aux temp [C] - 10s average
            public M64RAW Pgas; // Gas pressure [mbar] -> Gas pressure [mbar] - 10s average 
            public M64RAW gasCOAuto; // CO auto [ppm] -> CO / CO auto - 10s average
            public M64RAW gasCOExt; // CO ext [ppm] -> CO ext - 10s average
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public M64RAW[] meas_free;

            /// <summary>
            /// The nested result blocks follow the measurements in this fixed order; each is
            /// marshalled inline, so its size moves the offset of every block after it.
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
        }

        /// <summary>
        /// With Pack = 1 the layout is 4 header bytes, 64 M64RAW values (1 + 6 + 10 + 6 + 10 + 10
        /// named + 5 + 12 + 4) and 508 free bytes; for the whole to total STRUCT_CALCULATION_LENGTH
        /// (1024), each M64RAW would take (1024 − 4 − 508) / 64 = 8 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct CALCULATION
        {
            public byte tag_id;
            public byte version;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] free;

            public M64RAW gasO2; // O2 [%] -> O2 [%] - 10s average

            /// <summary>
            /// gas_ref0 and gas_refO2 each have 6 entries, the same count as ANALYSIS.gas, and each
            /// is padded by 10 free entries to 16 slots, matching the STRUCT_CALCULATION_GAS_*
            /// constants.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public M64RAW[] gas_ref0; // CO ref0 [ppm] -> CO ref0 [ppm] - 10s average
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public M64RAW[] gas_ref0_free;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public M64RAW[] gas_refO2; // CO refO2 [ppm] -> CO refO2 [ppm] - 10s average
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public M64RAW[] gas_refO2_free;

            public M64RAW gasNOx; // NOx - 10s average
            public M64RAW gasNOx_ref0; // NOx ref0 [ppm]
            public M64RAW gasNOx_refO2; // NOx refO2 [ppm]
            public M64RAW gasCO2; // CO2 [%] -> CO2 [%] - 10s average
            public M64RAW lambda; // Lambda
            public M64RAW exc_air; // Excess air [%]
            public M64RAW dT; // ΔT flue-air [°C]
            public M64RAW Qs; // Loss of sensible heat (LHV) [%] -> qS [%], LHV
            public M64RAW Es; // Flue efficiency (LHV) [%] -> Eta S [%], LHV
            public M64RAW Patm; // Atmospheric pressure [mbar] -> Atmospheric pressure [mbar] - 10s average

            public M64RAW m_air; // Dry humid air mass flow m_B [kg/s]
            public M64RAW m_gas; // Dry flue gas mass flow m_Fg_t [kg/s]
            public M64RAW x_air; // Combustion air H2O content x [g/kg d.a.] -> Air: x (g/kg)
            public M64RAW x_gas; // Raw flue gas H2O content x_Fg [g/kg w.w.] -> Gas: x (g/kg w.w./d.a.)
            public M64RAW x_res; // Residual water mass flow x_res [kg/kg d.a.] -> Res: x (kg/kg d.a.)

            public M64RAW Tdew; // Dew point [°C] -> Tdew [C]
            public M64RAW rh_gas; // Raw flue gas relative humidity (RH) [%RH] -> RH gas [%] - 10s average
            public M64RAW q_lat; // Loss of latent heat (HHV) [%] -> qL [%], HHV
            public M64RAW Qc; // Loss of heat (LHV) [%] -> qc [%], LHV
            public M64RAW Ec; // Flue efficiency (LHV) [%] -> Eta c [%], LHV
            public M64RAW Et; // Combustion efficiency (HHV) [%]
            public M64RAW Qs_HHV; // Loss of sensible heat (HHV) [%] -> qS [%], HHV
            public M64RAW Qt_HHV; // Total loss of heat [%], HHV
            public M64RAW Es_HHV; // Flue efficiency (HHV) [%] -> Eta S [%], HHV
            public M64RAW Ec_HHV; // Combustion efficiency (LHV) [%] -> Eta c [%], LHV
            public M64RAW Et_HHV; // Total flue efficiency (HHV) [%] -> Eta t [%], HHV
            public M64RAW Rho_gas; // Raw flue gas density [kg/m3n d.g.] -> Gas: density [kg/m3n (d.v.)]

            public M64RAW calc_free_0;
            public M64RAW gasCOAuto_ref0;
            public M64RAW gasCOAuto_refO2;
            public M64RAW PI;

            /// <summary>
            /// calc_free fills the tail of the block; its 508 matches
            /// STRUCT_CALCULATION_CALC_FREE_LEN but is written as a literal, so adding an M64RAW
            /// field above means shrinking this by that field's size to keep the total unchanged.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 508)]
            public byte[] calc_free;
        }

        /// <summary>
        /// No Pack is given, so default alignment applies: gas_position, a ushort, starts on an
        /// even offset, with a pad byte inserted if the bytes before it sum to an odd count. Size =
        /// 256 makes the marshalled struct 256 bytes as long as the fields fit, with free_0 taking
        /// up the remaining space.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 256)]
        public struct CONFIGURATION_0
        {
            public byte pattern;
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
            public byte peltier;
            public byte ndir;
            public byte int_printer_off;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_0_FREE_LENGTH)]
            public byte[] free_0;
        }

        /// <summary>
        /// Field for field the same layout as CONFIGURATION_0, with only the name of the free array
        /// differing, so the same bytes read the same way through either struct.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 256)]
        public struct CONFIGURATION_2
        {
            public byte pattern;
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
            public byte peltier;
            public byte ndir;
            public byte int_printer_off;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_2_FREE_LENGTH)]
            public byte[] free_2;
        }

        /// <summary>
        /// Also default-aligned: the ten single bytes from version to dilutor_mode end at offset 9,
        /// so dilutor_thres starts at offset 10, already even, and the later ushorts and the int
        /// stay aligned only while the bytes before them keep an even or 4-byte total.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 256)]
        public struct CONFIGURATION_4
        {
            public byte version;
            public byte combustible;
            public byte operator_;
            public byte language_all;
            public byte brightness;
            public byte clock_24h;
            public byte date_dmy;
            public byte buzzer;
            public byte bluetooth_on;
            public byte dilutor_mode;
            public ushort dilutor_thres;
            public ushort record;
            public byte record_auto;
            public byte autozero_mode;
            public ushort autozero_time;
            public ushort autozero_period;
            public ushort autoclean_time;
            public ushort altitude;
            public byte altitude_unit;
            public byte RHair;
            public ushort NOx_ratio;
            public DraftInletPlowNegativeEnum Plow_negative;
            public byte report_type;
            public byte report_number;
            public byte printer_type;
            public byte printer_model;

            public DATA_LOGGER_MODE_ENUM datalogger_mode;
            /// <summary>
            /// The four named periods plus datalogger_period_free's 15 make a 19-ushort (38-byte)
            /// block, the same 19 slots the sample block below gets from 5 named values and 14 free
            /// ones.
            /// </summary>
            public ushort datalogger_period_DataLogger;
            public ushort datalogger_period_UNI10389;
            public ushort datalogger_period_BImSchV;
            public ushort datalogger_period_Cycles;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_4_DATALOG_PERIOD_LENGTH)]
            public ushort[] datalogger_period_free;

            public ushort datalogger_sample_DataLogger;
            public ushort datalogger_sample_UNI10389;
            public ushort datalogger_sample_BImSchV;
            public ushort datalogger_number_Cycles;
            public ushort datalogger_number_Repeat;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_4_DATALOG_SAMPLE_LENGTH)]
            public ushort[] datalogger_sample_free;

            public UNIT_TIME_ENUM datalogger_unit_DataLogger;
            public UNIT_TIME_ENUM datalogger_unit_UNI10389;
            public UNIT_TIME_ENUM datalogger_unit_BImSchV;
            public UNIT_TIME_ENUM datalogger_unit_Cycles;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_4_DATALOG_UNIT_LENGTH)]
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
            public byte tightness_stab_UNI11137;
            public byte tightness_stab_UNI7129;
            public byte tightness_stab_TRGI_100L;
            public byte tightness_stab_TRGI_100_200L;
            public byte tightness_stab_TRGI_200L;
            public byte tightness_test_TRGI_100L;
            public byte tightness_test_TRGI_100_200L;
            public byte tightness_test_TRGI_200L;

            public byte thermal_pwr_mode;
            public byte thermal_pwr_type;
            public ushort thermal_pwr_time;

            public ushort datalogger_autozero_time;
            public ushort datalogger_autoclean_time;

            public int peristaltic_work_time;

            public DATE datalogger_start;

            public ushort heatedProbe_T;

            public byte peltier_on;
            public byte ndir;

            public byte report_datetime;

            public byte printer_contrast;

            // 0=UNI11137(4.3.1), 1=UNI11137(4.3.2), 2=TRGI_100L, 3=TRGI_100_200L, 4=TRGI_200L, 5=UNI7129(4.2.1), 6=UNI7129(4.2.2)
            public TIGHTNESS_PLANT_ENUM tightness_plant_UNI11137;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_4_FREE_LENGTH)]
            public byte[] free_4;
        }

        /// <summary>
        /// type_gas and output_gas are both sized by STRUCT_CONFIGURATION_5_SENS_GAS_SIZE, so each
        /// has 16 entries.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 256)]
        public struct CONFIGURATION_5
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_5_SENS_GAS_SIZE)]
            public MEAS_TYPE_ENUM[] type_gas;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_5_SENS_GAS_SIZE)]
            public byte[] output_gas;

            /// <summary>
            /// Ten refO2 bytes plus refO2_free's 22 make a 32-byte block.
            /// </summary>
            public byte refO2_CO;
            public byte refO2_NOx;
            public byte refO2_SO2;
            public byte refO2_CxHy;
            public byte refO2_H2S;
            public byte refO2_CO2IR;
            public byte refO2_COIR;
            public byte refO2_CH4;
            public byte refO2_NH3;
            public byte refO2_H2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_5_REFO2_FREE_LENGTH)]
            public byte[] refO2_free;

            /// <summary>
            /// The ten gas units follow the same gas order as the refO2 bytes above, CO first and
            /// H2 last, and unit_gas_free adds 22 spare entries after them.
            /// </summary>
            public UNIT_GAS_ENUM unit_CO;
            public UNIT_GAS_ENUM unit_NOx;
            public UNIT_GAS_ENUM unit_SO2;
            public UNIT_GAS_ENUM unit_CxHy;
            public UNIT_GAS_ENUM unit_H2S;
            public UNIT_GAS_ENUM unit_CO2IR;
            public UNIT_GAS_ENUM unit_COIR;
            public UNIT_GAS_ENUM unit_CH4IR;
            public UNIT_GAS_ENUM unit_NH3;
            public UNIT_GAS_ENUM unit_H2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_5_UNIT_GAS_FREE_LENGTH)]
            public byte[] unit_gas_free;

            public UNIT_TEMP_ENUM unit_T;
            public UNIT_PRESS_ENUM unit_P;
            public UNIT_PRESS_ENUM unit_Pdraft;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_5_UNIT_FREE_LENGTH)]
            public byte[] unit_free;

            public ushort pitot_K;
            public byte pitot_gas;
            public byte pitot_TcK;
            public byte pitot_unit;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_5_FREE_LENGTH)]
            public byte[] free_5;
        }

        /// <summary>
        /// Pack = 1 with Size = 256: the fields add up to exactly 2 + 64 + 64 + 32 + 1 + 6 + 1 + 2
        /// + 2 + 82 = 256 bytes, so growing any array means shrinking free_6 by the same amount.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 256)]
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

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_6_BT_MAC_LENGTH)]
            public byte[] bt_printer_mac;
            /// <summary>
            /// free_byte brings the offset to 170, so record_max starts on an even offset with no
            /// gap.
            /// </summary>
            public byte free_byte;

            public ushort record_max;
            public ushort sample_max;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_CONFIGURATION_6_FREE_LENGTH)]
            public byte[] free_6;
        }

        /// <summary>
        /// K6DataOutput deserializes raw bytes into this struct and passes analysis, calculation
        /// and combustible to its wrappers, while type and version back its Type and Version
        /// properties; Pack = 1 keeps the 4-byte header directly ahead of plant.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DATA_OUTPUT
        {
            public byte type;
            public byte version;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] free;

            public PLANT plant;
            public ANALYSIS analysis;
            public COMBUSTIBLE combustible;
            public CALCULATION calculation;
            public ANALYSIS_AVG_RANGE analysis_avg_range;
            public DATA_LOGGER_SAMPLE datalogger_sample;
        }

        /// <summary>
        /// Packed layout: 4 header bytes, seven int fields (three prev/next pairs and sample), the
        /// plant and settings blocks, 141 free bytes and a trailing int.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RECORD
        {
            public byte tag_id;
            public byte version;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] free_0;

            public int number_prev;
            public int number_next;
            public int client_prev;
            public int client_next;
            public int date_prev;
            public int date_next;
            public int sample;

            public PLANT plant;
            public DLOG_SETTINGS settings;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_RECORD_FREE_1_LEN)]
            public byte[] free_1;

            public int reserved;
        }

        /// <summary>
        /// If ANALYSIS marshals to STRUCT_ANALYSIS_LENGTH (548) bytes, a SAMPLE is 4 header + 8 for
        /// prev and next + 548 + 460 free + 4 reserved = 1024 bytes, so resizing ANALYSIS requires
        /// adjusting free_1 to keep that total.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SAMPLE
        {
            public byte tag_id;
            public byte version;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_SAMPLE_FREE_LEN)]
            public byte[] free_0;

            public int prev;
            public int next;

            public ANALYSIS analysis;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = STRUCT_SAMPLE_FREE_1_LEN)]
            public byte[] free_1;

            public int reserved;
        }
    }
}
