/*
 * Defines fixed-size, byte-packed layouts that mirror the K1 instrument's binary records, so that
 * raw byte buffers can be converted to and from these structs with System.Runtime.InteropServices
 * marshaling. Each struct uses sequential layout with Pack = 1 and an explicit Size, so field
 * order and declared array lengths fix every byte offset, and the length constants repeat those
 * sizes for code that sizes or checks buffers. Small structs nest inside larger ones: TIME and
 * DATE form TIMEDATE, which opens CONDITIONS and ANALYSIS, and those plus EEREP arrays make up
 * MEMORY. The EEPCFG blocks are laid end to end inside EEPCONFIGURATION, and many of them close
 * with status, version, initialized, padding bytes and a trailing crc16. TIMEDATE converts its
 * stored fields to and from DateTime, and K1_LABEL_MAP maps the indexes 0 to 31 to characters.
 */
using EllaLio.Core.Data.Analyzer;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace EllaLio.Core.K1
{
    /// <summary>
    /// Acts only as a container for constants and nested struct layouts; nothing here holds
    /// instance state.
    /// </summary>
    public class K1DataStructs
    {
        /// <summary>
        /// Sensor count kept as a constant beside the layouts rather than read from any struct
        /// below.
        /// </summary>
        public const int K1_SENSORS_COUNT = 3;

        //**** K1 Data Structs ****************************************************
        public const int STRUCT_K1_EEP_LENGTH = 8;
        /// <summary>
        /// Byte lengths of the marshalled records; several are reused as the Size of a StructLayout
        /// below, while others are repeated there as literals (MEMORY uses 1080, VERSIONDATA uses
        /// 139), so a change to one must be matched in the other.
        /// </summary>
        public const int STRUCT_K1_SNAP_RESPONSE_LENGTH = 56;
        public const int STRUCT_K1_EEPCALSENCALIB_LENGTH = 42;
        public const int STRUCT_K1_VERSION_DATA_LENGTH = 139;
        public const int STRUCT_K1_CONDITIONS_LENGTH = 24;
        public const int STRUCT_K1_ANALYSIS_LENGTH = 266;
        public const int STRUCT_K1_MEMORY_LENGTH = 1080;
        public const int STRUCT_K1_COMBUSTIBLE_LENGTH = 128;
        public const int STRUCT_K1_DATAOUTPUT_LENGTH = 392;
        /// <summary>
        /// Count of characters used for an encoded label; this constant is separate from
        /// K1_LABEL_MAP, whose 32 entries are the characters themselves.
        /// </summary>
        public const int K1_LABEL_ENCODED_CHARACTERS_COUNT = 26;
        /// <summary>
        /// Total of EEPCONFIGURATION: its sixteen sub-blocks add up to 3056 bytes, and the
        /// 1548-byte free array brings this to exactly 4604.
        /// </summary>
        public const int STRUCT_K1_EEPCONFIGURATION_LENGTH_4 = 4604;
        /// <summary>
        /// Equals the Size of EEPCFGMANUF0; STRUCT_K1_EEPCFGCOMBUSER_LENGTH equals COMBUSTIBLE's
        /// 128 bytes.
        /// </summary>
        public const int STRUCT_K1_EEPCFGMANUF0_LENGTH = 256;
        public const int STRUCT_K1_EEPCFGCOMBUSER_LENGTH = 128;
        public const int STRUCT_K1_EEREP_LENGTH = 8;
        /// <summary>
        /// String lengths without the extra byte; array fields such as COMBUSTIBLE.name declare
        /// this value plus one.
        /// </summary>
        public const int INFOSERVICE_STRING_LEN = 48;
        public const int PRINTER_STRING_LEN = 48;
        public const int COMBUSTIBLE_STRING_LEN = 48;
        public const int MODEL_LEN_MAX = 20;

        /// <summary>
        /// A MAC written as 12 ASCII characters; EEPCFGPRINTER.btPrinter_mac reserves this plus
        /// one, 13 bytes.
        /// </summary>
        public const int BT_ASCII_MAC_LENGTH = 12;

        /// <summary>
        /// The list index is the value and the entry is its character: index 9 gives '9', index 10
        /// gives 'A', index 31 gives 'V'. IndexOf maps a character back to its value, returning -1
        /// for anything outside 0-9 and A-V, including lowercase letters.
        /// </summary>
        public static readonly List<char> K1_LABEL_MAP = new List<char>(32) {
          '0', '1', '2', '3', '4', '5', '6', '7', '8', '9',
          'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U',
          'V'
        };

        //**** STRUCTS ******************************************************************
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 10)]
        public struct TIMEDATE
        {
            /// <summary>
            /// TIME (3 bytes) followed by DATE (7 bytes) gives the declared Size of 10, with no
            /// padding under Pack = 1.
            /// </summary>
            public TIME time;
            public DATE date;

            /// <summary>
            /// Only year, month, dayMonth and the three time fields are read; dayWeek and dayYear
            /// play no part in the result.
            /// </summary>
            public DateTime ToDateTime()
            {
                // Fallback value: if the stored fields do not form a valid date, the method
                // returns the current local time instead of throwing.
                var returnable = DateTime.Now;
                try
                {
                    // The stored year is an offset from 2000. An out-of-range field, for example
                    // month 13, hour 24 or day 30 with month 2, makes the DateTime constructor
                    // throw, and the empty catch leaves the DateTime.Now fallback in place.
                    returnable = new DateTime((2000 + date.year), date.month, date.dayMonth, time.hrs, time.min, time.sec);
                }
                catch { }
                return returnable;
            }

            /// <summary>
            /// Reverses ToDateTime: a DateTime in year 2000 + y stores y, and 14:07:09 stores hrs
            /// 14, min 7, sec 9. Milliseconds and the DateTime Kind are dropped, and dayWeek and
            /// dayYear are left at zero.
            /// </summary>
            public static TIMEDATE FromDateTime(DateTime datetime)
            {
                var timedate = new TIMEDATE()
                {
                    time = new TIME()
                    {
                        sec = (byte)datetime.Second,
                        min = (byte)datetime.Minute,
                        hrs = (byte)datetime.Hour
                    },
                    date = new DATE()
                    {
                        year = (ushort)(datetime.Year - 2000),
                        month = (byte)datetime.Month,
                        dayMonth = (byte)datetime.Day,
                    }
                };
                return timedate;
            }
        }

        /// <summary>
        /// Sixteen fixed-size blocks laid end to end; manuf and dealer share the EEPCFGMANUF0
        /// layout, and instrument, analysis, alarm and printer each appear twice, once with the Def
        /// suffix and once with the User suffix.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = STRUCT_K1_EEPCONFIGURATION_LENGTH_4)]
        public struct EEPCONFIGURATION
        {
            public EEPCFGMANUF0 manuf;
            public EEPCFGMANUF0 dealer;
            public EEPCFGINSTRUMENT instrumentDef;
            public EEPCFGANALYSIS analysisDef;
            public EEPCFGPRINTER printerUser;
            public EEPCFGTIGHTNESS tightness;
            public EEPCFGMEMORY memory;
            public EEPMAINTENANCE maintenance;
            public EEPCFGINFOSERVICE infoService;
            public EEPCFGPITOT pitot;
            public EEPCFGBURNERPWR burnerPwr;
            public EEPCFGINSTRUMENT instrumentUser;
            public EEPCFGANALYSIS analysisUser;
            public EEPCFGALARM alarmUser;
            public EEPCFGALARM alarmDef;
            public EEPCFGPRINTER printerDef;
            /// <summary>
            /// Padding that fills the struct from byte 3056 to byte 4604.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1548)] public byte[] free;

            /// <summary>
            /// The bugfix argument is never read; calling this constructor is the way to get free
            /// allocated at its 1548-byte marshalled length. With new EEPCONFIGURATION() or
            /// default, every field keeps its default and free stays null. Sub-blocks created here
            /// still have null arrays of their own, for example manuf.model.
            /// </summary>
            public EEPCONFIGURATION(bool bugfix)
            {
                manuf = new EEPCFGMANUF0();
                dealer = new EEPCFGMANUF0();
                instrumentDef = new EEPCFGINSTRUMENT();
                analysisDef = new EEPCFGANALYSIS();
                printerUser = new EEPCFGPRINTER();
                tightness = new EEPCFGTIGHTNESS();
                memory = new EEPCFGMEMORY();
                maintenance = new EEPMAINTENANCE();
                infoService = new EEPCFGINFOSERVICE();
                pitot = new EEPCFGPITOT();
                burnerPwr = new EEPCFGBURNERPWR();
                instrumentUser = new EEPCFGINSTRUMENT();
                analysisUser = new EEPCFGANALYSIS();
                alarmUser = new EEPCFGALARM();
                alarmDef = new EEPCFGALARM();
                printerDef = new EEPCFGPRINTER();

                free = new byte[1548];
            }
        }

        /// <summary>
        /// 10 bytes of timeDate, 4 of altitude, 1 of RHair and 7 of free make 22, so the declared
        /// 24 bytes are reached only when combustible and datalogger_mode each marshal as one byte.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = STRUCT_K1_CONDITIONS_LENGTH)]
        public struct CONDITIONS
        {
            public TIMEDATE timeDate;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            private float[] _altitude;
            public byte RHair;
            public CombustibleEnum combustible;
            public DataloggerMode datalogger_mode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)] public byte[] free;

            /// <summary>
            /// Gives the stored float as a whole number: 152.9 reads back as 152, and -0.5 as 0,
            /// because the int cast truncates toward zero.
            /// </summary>
            public int Altitude
            {
                get
                {
                    // A struct that was never filled by marshaling or the setter has a null array,
                    // so the null-conditional check makes the getter return 0 instead of throwing.
                    if (_altitude?.Length > 0)
                    {
                        return (int)_altitude[0];
                    }
                    else
                    {
                        return 0;
                    }
                }
                set
                {
                    // Replaces a null array, or one of the wrong length, with a new one-element
                    // array, so the value always sits at index 0 and the array length matches the
                    // ByValArray SizeConst of 1.
                    if (_altitude?.Length != 1)
                    {
                        _altitude = new float[1];
                    }

                    _altitude[0] = value;
                }
            }
        }

        /// <summary>
        /// A 10-byte TIMEDATE plus 32 EEREP entries of 8 bytes each: 10 + 256 = 266, the value of
        /// STRUCT_K1_ANALYSIS_LENGTH.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = STRUCT_K1_ANALYSIS_LENGTH)]
        public struct ANALYSIS
        {
            public TIMEDATE timeDate;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public EEREP[] measures;
        }

        /// <summary>
        /// 49 bytes of name plus the floats, counters, 30 bytes of free and crc16 add up to 126, so
        /// the 128-byte size holds only when number and phase each marshal as one byte.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = STRUCT_K1_COMBUSTIBLE_LENGTH)]
        public struct COMBUSTIBLE
        {
            /// <summary>
            /// COMBUSTIBLE_STRING_LEN plus one, 49 bytes in total.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = COMBUSTIBLE_STRING_LEN + 1)]
            public byte[] name;
            public CombustibleEnum number;
            public COMB_PHASE_ENUM phase;
            /// <summary>
            /// Each single-element float array marshals as 4 bytes, the same as a plain float, so
            /// ten of them take 40 bytes; each holds its value at index 0.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public float[] A1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public float[] A2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public float[] B;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public float[] CO2t;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public float[] LHV;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public float[] HHV;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public float[] m_air;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public float[] m_H2O;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public float[] Vgas_dry;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public float[] rho;
            public byte status;
            public byte version;
            public ushort translation;
            public byte initialized;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
            public byte[] free;
            public ushort crc16;
        }

        /// <summary>
        /// 1 + 1 + 1 + 2 + 2 = 7 bytes. With Pack = 1 the two ushort fields stay at the unaligned
        /// offsets 3 and 5.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 7)]
        public struct DATE
        {
            public byte dayMonth;
            public byte dayWeek;
            public byte month;
            public ushort dayYear;
            /// <summary>
            /// Holds the year as an offset from 2000; TIMEDATE adds and subtracts that 2000.
            /// </summary>
            public ushort year;
        }

        /// <summary>
        /// Five enum fields plus effHHV, status and 9 free bytes must come to 16, which holds only
        /// if each enum is one byte wide.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 16)]
        public struct EEPBRAND
        {
            public DEALER_ENUM dealer;
            public TRADEMARK_ENUM trademark;
            public AnalysisEnum analysisType;
            public TightnessCountryEnum tightnessType;
            public CombustibleTypeEnum combType;
            public byte effHHV;
            public byte status;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            public byte[] free;
        };

        /// <summary>
        /// 4 bytes of sn, 16 of parameters, 3 of status, version and initialized, 15 of free and 2
        /// of crc make 40, leaving the 42-byte total to code and model. This block names its
        /// checksum crc rather than crc16.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = STRUCT_K1_EEPCALSENCALIB_LENGTH)]
        public struct EEPCALSENCALIB
        {
            public uint sn;
            public float parA;
            public float parB;
            public float parC;
            public float parD;
            public SensorCode code;
            public SensorModel model;
            public byte status;
            public byte version;
            public byte initialized;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
            public byte[] free;
            public ushort crc;
        }

        /// <summary>
        /// The two float values, three status bytes, 17 free bytes and crc16 take 30 of the 32
        /// bytes; the other 2 belong to type and mode.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 32)]
        public struct EEPCFGALARM
        {
            public MeasureType type;
            public AlarmModeEnum mode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public float[] value;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public float[] valueO2;
            public byte status;
            public byte version;
            public byte initialized;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 17)]
            public byte[] free;
            public ushort crc16;
        }

        /// <summary>
        /// Without the enum and MeasureType/MeasUnitType fields the bytes add up to 203, so 256 is
        /// reached when each of those 53 elements marshals as one byte.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 256)]
        public struct EEPCFGANALYSIS
        {
            public byte rSet;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public float[] refO2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public float[] NOx_ratio;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public float[] altitude;
            public ushort cleanTime;
            public ushort autozeroTime;
            public ushort autozeroPeriod;
            public AutozeroModeEnum autozero_mode;
            public AnalysisZoomEnum analysis_zoom;
            public AnalysisPageEnum analysis_page;
            public CombustibleEnum combustible;
            public byte RHair;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public MeasureType[] analysis_list;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public MeasUnitType[] unit;
            public byte TairSource;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public float[] Tair;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public float[] TcompUni10845;
            public byte status;
            public byte version;
            public byte initialized;
            public DraftInletEnum draftInlet;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 109)]
            public byte[] free;
            public ushort crc16;
        }

        /// <summary>
        /// 1 + 2 + 3 + 6 + 2 = 14 known bytes, so the two enum fields must take the remaining 2 for
        /// the 16-byte size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 16)]
        public struct EEPCFGBURNERPWR
        {
            public byte rSet;
            public ushort thermal_pwr_time;
            public ThermalPwrModeEnum thermal_pwr_mode;
            public ThermalPwrTypeEnum thermal_pwr_type;
            public byte status;
            public byte version;
            public byte initialized;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public byte[] free_1;
            public ushort crc16;
        }

        /// <summary>
        /// 294 + 5 + 3 + 208 + 2 = 512 bytes exactly, so crc16 fills the last two bytes, offsets
        /// 510 and 511.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 512)]
        public struct EEPCFGINFOSERVICE
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 294)]
            public byte[] str;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public byte[] fakeFwVersion;
            public byte status;
            public byte version;
            public byte initialized;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 208)]
            public byte[] free;
            public ushort crc16;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 64)]
        public struct EEPCFGINSTRUMENT
        {
            public BtStatus btOn;
            public BtDetectEnum btDetect;
            public BuzzerEnum buzzer;
            public Language language;
            public byte brightness;
            public byte contrast;
            public byte status;
            public byte version;
            public ClockEnum clockFormat;
            public DateEnum dateFormat;
            public byte initialized;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 51)]
            public byte[] free;
            public ushort crc16;
        }

        /// <summary>
        /// The known fields come to 255 bytes, so snFamily is the one byte that completes 256;
        /// VERSIONDATA repeats this block's opening fields, without password, once for manuf and
        /// once for dealer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 256)]
        public struct EEPCFGMANUF0
        {
            public uint snInstrument;
            public PRODUCT_FAMILY_ENUM snFamily;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] freeFamily;
            /// <summary>
            /// Eight ushort values, 16 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public ushort[] password;
            /// <summary>
            /// Each text array is MODEL_LEN_MAX plus one, 21 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (MODEL_LEN_MAX + 1))]
            public byte[] model;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (MODEL_LEN_MAX + 1))]
            public byte[] slogan;
            /// <summary>
            /// Two nested fixed-size structs placed inline: 16 bytes of EEPBRAND, then 32 bytes of
            /// EEPENABLECFG.
            /// </summary>
            public EEPBRAND cfgBrand;
            public EEPENABLECFG CfgEnable;
            public byte status;
            public byte version;

            public byte initialized;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 137)]
            public byte[] free;
            public ushort crc16;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 64)]
        public struct EEPCFGMEMORY
        {
            public byte rSet;
            public DataloggerMode datalogger_mode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public ushort[] datalogger_period;
            public byte memory_num;
            public byte status;
            public byte version;
            public byte initialized;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
            public byte[] free;
            public ushort crc16;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 32)]
        public struct EEPCFGPITOT
        {
            public byte rSet;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public float[] pitot_K;
            public PitotGasEnum pitot_gas;
            public PitotTckEnum pitot_TcK;
            public byte status;
            public byte version;
            public byte initialized;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            public byte[] free_1;
            public ushort crc16;
        }

        /// <summary>
        /// The fixed parts come to 475 bytes, and 32 reportList entries plus five single enums fill
        /// the remaining 37, which holds when each is one byte.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 512)]
        public struct EEPCFGPRINTER
        {
            public byte rSet;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 294)]
            public byte[] header;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public MeasureType[] reportList;
            public ReportTypeEnum reportType;

            public PrinterTypeEnum printerType;
            public PrinterModelEnum printerModel;
            public ReportDateTimeEnum reportDatetime;
            public uint printerNumRows;
            public ushort reportNumber;
            public byte qrCodeSelectable;

            /// <summary>
            /// BT_ASCII_MAC_LENGTH plus one, 13 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = K1DataStructs.BT_ASCII_MAC_LENGTH + 1)]
            public byte[] btPrinter_mac;
            public byte status;
            public byte version;
            public byte initialized;
            public IrSpeedEnum printerSpeed;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 155)]
            public byte[] Free;
            public ushort crc16;
        }

        /// <summary>
        /// The total of 64 bytes includes the two private enum fields below.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 64)]
        public struct EEPCFGTIGHTNESS
        {
            public byte rSet;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public float[] VolSet;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] tightnessStab;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public ushort[] tightnessTest;
            public TightnessTypeEnum tightnessType;
            public TightnessCombEnum tightnessComb;
            public TightnessGasEnum tightnessGas;
            public Uni11137Type testType;
            public byte volumeType;
            public byte materialType;
            public byte stDiameter;
            public byte coDiameter;
            public byte peDiameter;
            public byte status;
            public byte version;
            public byte initialized;
            /// <summary>
            /// Private fields with no access modifier are still laid out and marshalled in
            /// declaration order, so these two take space between initialized and pService and
            /// cannot be removed without moving every later offset.
            /// </summary>
            TightnessInstal _instalType;
            TightnessSpecie _econType;
            public float pService;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
            public byte[] Free;
            public ushort crc16;
        }


        /// <summary>
        /// The fixed-width fields add up to 26 bytes; whatever enPrint and enMenu do not fill is
        /// padding up to the declared 32, because Size only sets a minimum.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 32)]
        public struct EEPENABLECFG
        {
            public ushort enSensorPos;
            public ushort enComm;
            public ushort enHw;
            public uint enMeas;
            public EEpEnablePrint enPrint;
            public EEpEnableMenu enMenu;
            public byte status;
            /// <summary>
            /// Under Pack = 1 this uint follows the status byte with no alignment padding.
            /// </summary>
            public uint enDebug;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
            public byte[] free;
        };

        /// <summary>
        /// The 2048-byte logo bitmap makes up most of the 2304 bytes; the rest, including the
        /// nested 26-byte EEPLOGOTEXT, adds up to 2302 plus the dealer and mode enums.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 2304)]
        public struct EEPLOGO
        {
            public byte logoDimX;
            public byte logoDimY;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2048)]
            public byte[] logo;
            public uint snFamily;
            public EEPLOGOTEXT text;
            public DEALER_ENUM dealer;
            public LogoModeEnum mode;
            public byte status;
            public byte version;
            public byte initialized;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 217)]
            public byte[] free;
            public ushort crc16;
        }

        /// <summary>
        /// 21 bytes of str plus a 4-byte pos make 25, so font is the single byte that reaches 26.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 26)]
        public struct EEPLOGOTEXT
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (MODEL_LEN_MAX + 1))]
            public byte[] str;
            public LogoFont font;
            public uint pos;
        }

        /// <summary>
        /// Every field has a known width: 1 + 25 + 16 + 4 + 4 + 2 + 2 + 1 + 1 + 7 + 3 + 60 + 2 =
        /// 128, so crc16 sits at offsets 126 and 127.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 128)]
        public struct EEPMAINTENANCE
        {
            public byte rSet;
            /// <summary>
            /// The 25-byte IDNZIVCODE and, further on, the 7-byte DATE are stored inline, not as
            /// references.
            /// </summary>
            public IDNZIVCODE ziv_code;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] memoryStatus;
            public uint work_time;
            public uint work_time_partial;
            public ushort wdt_form;
            public ushort wdt_cmd;
            public byte notice;
            public byte wdt_state;
            public DATE date;
            public byte status;
            public byte version;
            public byte initialized;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
            public byte[] free;
            public ushort crc16;
        }

        /// <summary>
        /// 4-byte float, three bytes and one private byte: exactly 8, the value of
        /// STRUCT_K1_EEREP_LENGTH.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = STRUCT_K1_EEREP_LENGTH)]
        public struct EEREP
        {
            public float value;
            public byte decimalDigits;
            public byte status;
            public byte type;
            /// <summary>
            /// Private but still marshalled; it is the eighth byte of each record.
            /// </summary>
            byte _free;
        }

        /// <summary>
        /// 3 + 7 + 5 + 4 + 3 + 3 = 25 bytes of fixed-length byte arrays, with no field beyond them.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 25)]
        public struct IDNZIVCODE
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
        };


        /// <summary>
        /// 24 bytes of conditions, 3 x 266 = 798 bytes of analysis, 17 x 8 = 136 bytes of
        /// analysisAux and 122 free bytes add up to exactly 1080.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 1080)]
        public struct MEMORY
        {
            public CONDITIONS conditions;
            /// <summary>
            /// Each ByValArray must hold as many elements as its SizeConst: 3 ANALYSIS entries here
            /// and 17 EEREP entries below.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public ANALYSIS[] analysis;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 17)]
            public EEREP[] analysisAux;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 122)]
            public byte[] free;
        }

        /// <summary>
        /// Stored in the order seconds, minutes, hours, three bytes with no padding.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 3)]
        public struct TIME
        {
            public byte sec;
            public byte min;
            public byte hrs;
        }

        /// <summary>
        /// The known fields total 110 bytes, and the seven enum-typed fields in the manuf and
        /// dealer groups fill the rest of the 139 when each is one byte.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 139)]
        public struct VERSIONDATA
        {
            /// <summary>
            /// The manuf group and the dealer group repeat the opening fields of EEPCFGMANUF0
            /// followed by the first four fields of EEPBRAND, in the same order and with the same
            /// types.
            /// </summary>
            public ushort vcomProtocol;
            public uint manufSnInstrument;
            public PRODUCT_FAMILY_ENUM manufSnFamily;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] freeManufFamily;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (MODEL_LEN_MAX + 1))]
            public byte[] manufModel;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (MODEL_LEN_MAX + 1))]
            public byte[] manufSlogan;
            public DEALER_ENUM manufDealer;
            public TRADEMARK_ENUM manufTrademark;
            public AnalysisEnum manufAnalysis;
            public TightnessCountryEnum manufTightness;
            public uint dealerSerialNumber;
            public PRODUCT_FAMILY_ENUM dealerSnFamily;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] freeDealerFamily;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (MODEL_LEN_MAX + 1))]
            public byte[] dealerModel;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (MODEL_LEN_MAX + 1))]
            public byte[] dealerSlogan;
            public DEALER_ENUM dealerDealer;
            public TRADEMARK_ENUM dealerTrademark;
            public AnalysisEnum dealerAnalysis;
            public TightnessCountryEnum dealerTightness;
            /// <summary>
            /// Sixteen single-byte fields; cfgManuf through cfgAlarm follow the order of the blocks
            /// in EEPCONFIGURATION but list alarm only once.
            /// </summary>
            public byte logoVersion;
            public byte calibSenId;
            public byte calibSenCalOnSite;
            public byte calibSenCalib;
            public byte cfgManuf;
            public byte cfgDealer;
            public byte cfgInstrument;
            public byte cfgAnalysis;
            public byte cfgPrinter;
            public byte cfgTightness;
            public byte cfgMemory;
            public byte cfgMaintenance;
            public byte cfgInfoService;
            public byte cfgPitot;
            public byte cfgBurnerPwr;
            public byte cfgAlarm;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
            public byte[] free;
        }
    }
}
