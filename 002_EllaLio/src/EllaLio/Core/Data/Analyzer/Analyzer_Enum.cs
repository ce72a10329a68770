#pragma warning disable IDE1006 // Naming Styles

namespace EllaLio.Core.Data.Analyzer
{
    /// <summary>
    /// Defines Alarms enum
    /// </summary>
    public enum ALARM_ENUM : int
    {
        /// <summary>
        /// Default Alarm
        /// </summary>
        ALARM_0,
        /// <summary>
        /// Inlet Temperature Alarm
        /// </summary>
        ALARM_1,
        /// <summary>
        /// O2 Alarm
        /// </summary>
        ALARM_2,
        /// <summary>
        /// Q Alarm
        /// </summary>
        ALARM_3,

        /// <summary>
        /// Default Alarm
        /// </summary>
        ALARM_4,
        /// <summary>
        /// Default Alarm
        /// </summary>
        ALARM_5,
        /// <summary>
        /// Default Alarm
        /// </summary>
        ALARM_6,
        /// <summary>
        /// Default Alarm
        /// </summary>
        ALARM_7,
        /// <summary>
        /// Default Alarm
        /// </summary>
        ALARM_8,
        /// <summary>
        /// Default Alarm
        /// </summary>
        ALARM_9,

        /// <summary>
        /// Number of existing alarms
        /// </summary>
        ALARM_MAX
    }

    /// <summary>
    /// Defines Alarms Mode enum
    /// </summary>
    public enum ALARM_MODE_ENUM : byte
    {
        /// <summary>
        /// Alarm OFF
        /// </summary>
        ALARM_OFF = 0,
        /// <summary>
        /// Alarm MIN
        /// </summary>
        ALARM_MINIMUM,
        /// <summary>
        /// Alarm MAX
        /// </summary>
        ALARM_MAXIMUM,
        /// <summary>
        /// Number of existing modes
        /// </summary>
        ALARM_MODE_MAX,
        /// <summary>
        /// Aliases used by the alarm code: OFF is 0, BELOW is 1 and OVER is 2. Each is set
        /// explicitly, so declaring them after ALARM_MODE_MAX leaves that count at 3.
        /// </summary>
        OFF = ALARM_OFF,
        /// <summary>
        /// OVER maps to the maximum mode and BELOW to the minimum; swapping them would invert every
        /// stored alarm mode.
        /// </summary>
        OVER = ALARM_MAXIMUM,
        BELOW = ALARM_MINIMUM
    }

    /// <summary>
    /// Defines Alarm Analysis Availability enum
    /// </summary>
    public enum ANALYSIS_AVAIL_ENUM : byte
    {
        /// <summary>
        /// Analysis is Not Available
        /// </summary>
        ANALYSIS_NOT_AVAILABLE = 0,
        /// <summary>
        /// Analysis is available in Italy
        /// </summary>
        ANALYSIS_AVAIL_ITA = 1,
        /// <summary>
        /// Analysis is available in Germany
        /// </summary>
        ANALYSIS_AVAIL_GER = 2,
        /// <summary>
        /// Analysis is available in France
        /// </summary>
        ANALYSIS_AVAIL_FRA = 3,
        /// <summary>
        /// Number of existing available states
        /// </summary>
        ANALYSIS_AVAIL_MAX = 15,
        /// <summary>
        /// Alias of 0. Enum.ToString on a value with two names may return either name.
        /// </summary>
        ANALYSIS_STD_NONE = ANALYSIS_NOT_AVAILABLE,
        /// <summary>
        /// 4 and 5 lie below ANALYSIS_AVAIL_MAX (15), so a range check against that bound accepts
        /// them too.
        /// </summary>
        ANALYSIS_STD_EMISSION = 4,
        ANALYSIS_STD_EMI_PRESS = 5
    }

    /// <summary>
    /// Defines Combustible list enum
    /// </summary>
    public enum COMBUSTIBLE_ENUM : byte
    {
        /// <summary>
        /// String for standard combustible #0
        /// </summary>
        COMB_STANDARD_0 = 0,
        /// <summary>
        /// String for standard combustible #1
        /// </summary>
        COMB_STANDARD_1,
        /// <summary>
        /// String for standard combustible #2
        /// </summary>
        COMB_STANDARD_2,
        /// <summary>
        /// String for standard combustible #3
        /// </summary>
        COMB_STANDARD_3,
        /// <summary>
        /// String for standard combustible #4
        /// </summary>
        COMB_STANDARD_4,
        /// <summary>
        /// String for standard combustible #5
        /// </summary>
        COMB_STANDARD_5,
        /// <summary>
        /// String for standard combustible #6
        /// </summary>
        COMB_STANDARD_6,
        /// <summary>
        /// String for standard combustible #7
        /// </summary>
        COMB_STANDARD_7,
        /// <summary>
        /// String for standard combustible #8
        /// </summary>
        COMB_STANDARD_8,
        /// <summary>
        /// String for standard combustible #9
        /// </summary>
        COMB_STANDARD_9,
        /// <summary>
        /// String for standard combustible #10
        /// </summary>
        COMB_STANDARD_10,
        /// <summary>
        /// String for standard combustible #11
        /// </summary>
        COMB_STANDARD_11,
        /// <summary>
        /// String for standard combustible #12
        /// </summary>
        COMB_STANDARD_12,
        /// <summary>
        /// String for standard combustible #13
        /// </summary>
        COMB_STANDARD_13,
        /// <summary>
        /// String for standard combustible #14
        /// </summary>
        COMB_STANDARD_14,
        /// <summary>
        /// String for standard combustible #15
        /// </summary>
        COMB_STANDARD_15,
        /// <summary>
        /// String for standard combustible #16
        /// </summary>
        COMB_STANDARD_16,
        /// <summary>
        /// String for standard combustible #17
        /// </summary>
        COMB_STANDARD_17,
        /// <summary>
        /// String for standard combustible #18
        /// </summary>
        COMB_STANDARD_18,
        /// <summary>
        /// String for standard combustible #19
        /// </summary>
        COMB_STANDARD_19,
        /// <summary>
        /// String for standard combustible #20
        /// </summary>
        COMB_STANDARD_20,
        /// <summary>
        /// String for standard combustible #21
        /// </summary>
        COMB_STANDARD_21,
        /// <summary>
        /// String for standard combustible #22
        /// </summary>
        COMB_STANDARD_22,
        /// <summary>
        /// String for standard combustible #23
        /// </summary>
        COMB_STANDARD_23,
        /// <summary>
        /// String for standard combustible #24
        /// </summary>
        COMB_STANDARD_24,
        /// <summary>
        /// String for standard combustible #25
        /// </summary>
        COMB_STANDARD_25,
        /// <summary>
        /// String for standard combustible #26
        /// </summary>
        COMB_STANDARD_26,
        /// <summary>
        /// String for standard combustible #27
        /// </summary>
        COMB_STANDARD_27,
        /// <summary>
        /// String for standard combustible #28
        /// </summary>
        COMB_STANDARD_28,
        /// <summary>
        /// String for standard combustible #29
        /// </summary>
        COMB_STANDARD_29,
        /// <summary>
        /// String for standard combustible #30
        /// </summary>
        COMB_STANDARD_30,
        /// <summary>
        /// String for standard combustible #31
        /// </summary>
        COMB_STANDARD_31,

        /// <summary>
        /// Number of standard combustibles
        /// </summary>
        COMB_STANDARD_MAX,

        /// <summary>
        /// String for customized combustible #0
        /// </summary>
        COMB_USER_DEFINED_0 = 32,
        /// <summary>
        /// String for customized combustible #1
        /// </summary>
        COMB_USER_DEFINED_1,
        /// <summary>
        /// String for customized combustible #2
        /// </summary>
        COMB_USER_DEFINED_2,
        /// <summary>
        /// String for customized combustible #3
        /// </summary>
        COMB_USER_DEFINED_3,
        /// <summary>
        /// String for customized combustible #4
        /// </summary>
        COMB_USER_DEFINED_4,
        /// <summary>
        /// String for customized combustible #5
        /// </summary>
        COMB_USER_DEFINED_5,
        /// <summary>
        /// String for customized combustible #6
        /// </summary>
        COMB_USER_DEFINED_6,
        /// <summary>
        /// String for customized combustible #7
        /// </summary>
        COMB_USER_DEFINED_7,
        /// <summary>
        /// String for customized combustible #8
        /// </summary>
        COMB_USER_DEFINED_8,
        /// <summary>
        /// String for customized combustible #9
        /// </summary>
        COMB_USER_DEFINED_9,
        /// <summary>
        /// String for customized combustible #10
        /// </summary>
        COMB_USER_DEFINED_10,
        /// <summary>
        /// String for customized combustible #11
        /// </summary>
        COMB_USER_DEFINED_11,
        /// <summary>
        /// String for customized combustible #12
        /// </summary>
        COMB_USER_DEFINED_12,
        /// <summary>
        /// String for customized combustible #13
        /// </summary>
        COMB_USER_DEFINED_13,
        /// <summary>
        /// String for customized combustible #14
        /// </summary>
        COMB_USER_DEFINED_14,
        /// <summary>
        /// String for customized combustible #15
        /// </summary>
        COMB_USER_DEFINED_15,
        /// <summary>
        /// String for customized combustible #16
        /// </summary>
        COMB_USER_DEFINED_16,
        /// <summary>
        /// String for customized combustible #17
        /// </summary>
        COMB_USER_DEFINED_17,
        /// <summary>
        /// String for customized combustible #18
        /// </summary>
        COMB_USER_DEFINED_18,
        /// <summary>
        /// String for customized combustible #19
        /// </summary>
        COMB_USER_DEFINED_19,
        /// <summary>
        /// String for customized combustible #20
        /// </summary>
        COMB_USER_DEFINED_20,
        /// <summary>
        /// String for customized combustible #21
        /// </summary>
        COMB_USER_DEFINED_21,
        /// <summary>
        /// String for customized combustible #22
        /// </summary>
        COMB_USER_DEFINED_22,
        /// <summary>
        /// String for customized combustible #23
        /// </summary>
        COMB_USER_DEFINED_23,
        /// <summary>
        /// String for customized combustible #24
        /// </summary>
        COMB_USER_DEFINED_24,
        /// <summary>
        /// String for customized combustible #25
        /// </summary>
        COMB_USER_DEFINED_25,
        /// <summary>
        /// String for customized combustible #26
        /// </summary>
        COMB_USER_DEFINED_26,
        /// <summary>
        /// String for customized combustible #27
        /// </summary>
        COMB_USER_DEFINED_27,
        /// <summary>
        /// String for customized combustible #28
        /// </summary>
        COMB_USER_DEFINED_28,
        /// <summary>
        /// String for customized combustible #29
        /// </summary>
        COMB_USER_DEFINED_29,
        /// <summary>
        /// String for customized combustible #30
        /// </summary>
        COMB_USER_DEFINED_30,
        /// <summary>
        /// String for customized combustible #31
        /// </summary>
        COMB_USER_DEFINED_31,

        /// <summary>
        /// Number of customized combustibles
        /// </summary>
        COMB_USER_DEFINED_MAX,

        /// <summary>
        /// Number of combustibles
        /// </summary>
        COMB_MAX = COMB_USER_DEFINED_MAX,
        /// <summary>
        /// Empty combustible
        /// </summary>
        COMB_EMPTY = 255
    }

    /// <summary>
    /// Defines Combustible Phase enum
    /// </summary>
    public enum COMB_PHASE_ENUM : byte
    {
        /// <summary>
        /// Combustible Phase - Gas
        /// </summary>
        COMB_PHASE_GAS = 0,
        /// <summary>
        /// Combustible Phase - Liquid
        /// </summary>
        COMB_PHASE_LIQUID,
        /// <summary>
        /// Combustible Phase - Solid
        /// </summary>
        COMB_PHASE_SOLID,

        /// <summary>
        /// Number of existing phases
        /// </summary>
        COMB_PHASE_MAX,
        /// <summary>
        /// Invalid phase
        /// </summary>
        COMB_PHASE_INVALID = 255,
        /// <summary>
        /// Aliases of 0, 1 and 2; they add no new values.
        /// </summary>
        COMB_GAS = COMB_PHASE_GAS,
        COMB_LIQ = COMB_PHASE_LIQUID,
        /// <summary>
        /// COMB_OIL has the value 2, the same as COMB_PHASE_SOLID.
        /// </summary>
        COMB_OIL = COMB_PHASE_SOLID
    }

    /// <summary>
    /// Defines Data Logger Mode enum
    /// </summary>
    public enum DATA_LOGGER_MODE_ENUM : byte
    {
        /// <summary>
        /// Data Logger Mode - manual
        /// </summary>
        DATA_LOGGER_MANUAL = 0,
        /// <summary>
        /// Data Logger Mode - UNI10389
        /// </summary>
        DATA_LOGGER_UNI10389,
        /// <summary>
        /// Data Logger Mode - BImSchV
        /// </summary>
        DATA_LOGGER_BImSchV,

        /// <summary>
        /// Data Logger Mode - normal logger functioning
        /// </summary>
        DATA_LOGGER_DATALOGGER,

        /// <summary>
        /// Data Logger Mode - UNI10389 periodic checking
        /// </summary>
        DATA_LOGGER_PERIODIC,
        /// <summary>
        /// Data Logger Mode - OWI ATestation
        /// </summary>
        DATA_LOGGER_ATESTATION,

        /// <summary>
        /// Number of Data Logger Modes
        /// </summary>
        DATA_LOGGER_MODE_MAX
    }

    /// <summary>
    /// Defines Acq. Analysis Data output enum
    /// </summary>
    public enum DATA_OUTPUT_ENUM : int
    {
        /// <summary>
        /// Snap Analysis data - standard fuel
        /// </summary>
        SNAP_ANALYSIS,
        /// <summary>
        /// Snap Analysis data - draft limited fuel
        /// </summary>
        SNAP_DRAFT,
        /// <summary>
        /// Snap Analysis data - smoke limited fuel
        /// </summary>
        SNAP_SMOKE,
        /// <summary>
        /// Snap Analysis data - ambient IR gas
        /// </summary>
        SNAP_AMBIENT_GAS,
        /// <summary>
        /// Snap Analysis data - temperature
        /// </summary>
        SNAP_TEMPERATURE,
        /// <summary>
        /// Snap Analysis data - pressure
        /// </summary>
        SNAP_PRESSURE,
        /// <summary>
        /// Snap Analysis data - iIon
        /// </summary>
        SNAP_I_ION,
        /// <summary>
        /// Snap Analysis data - pitot
        /// </summary>
        SNAP_PITOT,
        /// <summary>
        /// Snap Analysis data - tightness
        /// </summary>
        SNAP_TIGHTNESS,
        /// <summary>
        /// Snap Analysis data - ventilation
        /// </summary>
        SNAP_VENTILATION,

        /// <summary>
        /// Memory Analysis data - standard fuel
        /// </summary>
        MEM_ANALYSIS = 128,
        /// <summary>
        /// Memory Analysis data - standard fuel, average time
        /// </summary>
        MEM_ANALYSIS_AVG,
        /// <summary>
        /// Memory Analysis data - standard BImSchV fuel, average time
        /// </summary>
        MEM_ANALYSIS_BImSchV,
        /// <summary>
        /// Memory Analysis data - draft limited fuel
        /// </summary>
        MEM_DRAFT,
        /// <summary>
        /// Memory Analysis data - smoke limited fuel
        /// </summary>
        MEM_SMOKE,
        /// <summary>
        /// Memory Analysis data - ambient IR gas
        /// </summary>
        MEM_AMBIENT_GAS,
        /// <summary>
        /// Memory Analysis data - temperature
        /// </summary>
        MEM_TEMPERATURE,
        /// <summary>
        /// Memory Analysis data - pressure
        /// </summary>
        MEM_PRESSURE,
        /// <summary>
        /// Memory Analysis data - iIon
        /// </summary>
        MEM_I_ION,
        /// <summary>
        /// Memory Analysis data - pitot
        /// </summary>
        MEM_PITOT,
        /// <summary>
        /// Memory Analysis data - tightness
        /// </summary>
        MEM_TIGHTNESS,
        /// <summary>
        /// Memory Analysis data - ventilation
        /// </summary>
        MEM_VENTILATION,

        /// <summary>
        /// Invalid source 
        /// </summary>
        DATA_OUTPUT_INVALID = 255
    }

    /// <summary>
    /// Defines dealers that handle the product
    /// </summary>
    public enum DEALER_ENUM : byte
    {
        /// <summary>
        /// Dealer GALRELIA
        /// </summary>
        DEALER_GALRELIA = 0,
        /// <summary>
        /// Dealer TALNENIX
        /// </summary>
        DEALER_E_INSTRUMENTS,
        /// <summary>
        /// Dealer DRARENOR
        /// </summary>
        DEALER_DRARENOR,
        /// <summary>
        /// Dealer LANMEFEN
        /// </summary>
        DEALER_LANMEFEN,
        /// <summary>
        /// Dealer ALVIFEN
        /// </summary>
        DEALER_ALVIFEN,
        /// <summary>
        /// Dealer ELTATEC
        /// </summary>
        DEALER_ELTATEC,
        /// <summary>
        /// Dealer TELRIREN
        /// </summary>
        DEALER_TELRIREN,
        /// <summary>
        /// Dealer LORROTEC
        /// </summary>
        DEALER_LORROTEC,
        /// <summary>
        /// Dealer TELDAVEX
        /// </summary>
        DEALER_TELDAVEX,
        /// <summary>
        /// Dealer TALNENIX French
        /// </summary>
        DEALER_E_INSTRUMENTS_FR,
        /// <summary>
        /// Dealer KIP
        /// </summary>
        DEALER_KIP,
        /// <summary>
        /// Dealer PRIVELIX French
        /// </summary>
        DEALER_PRIVELIX_FR,
        /// <summary>
        /// Dealer PRIVELIX US
        /// </summary>
        DEALER_PRIVELIX_US,
        /// <summary>
        /// Dealer SYNEFEN
        /// </summary>
        DEALER_SYNEFEN,
        /// <summary>
        /// Dealer GALRELIA Americas
        /// </summary>
        DEALER_GALRELIA_AMERICAS,

        /// <summary>
        /// Number of existing dealers
        /// </summary>
        DEALER_MAX,

        /// <summary>
        /// Invalid State
        /// </summary>
        DEALER_GALRELIA_OLD = 255,
        /// <summary>
        /// Aliases of 11 and 9. Their explicit values leave DEALER_MAX at 15.
        /// </summary>
        DEALER_AD_FRANCE = DEALER_PRIVELIX_FR,
        DEALER_AD_INSTRUMENTS_FR = DEALER_E_INSTRUMENTS_FR
    }

    /// <summary>
    /// Defines Data Logger Statuses bits enum
    /// </summary>
    public enum DL_STATUSES_ENUM : byte
    {
        /// <summary>
        /// Azero doned
        /// </summary>
        AZERO_DONE_STATUS = 1,
        /// <summary>
        /// Probe Cleaning doned
        /// </summary>
        CLEANING_DONE_STATUS = 2,
        /// <summary>
        /// L1 Bit
        /// </summary>
        L1_STATUS = 4,
        /// <summary>
        /// L2 Bit
        /// </summary>
        L2_STATUS = 8
    }

    /// <summary>
    /// Defines Data Logger Status enum
    /// </summary>
    public enum DL_STATUS_ENUM : byte
    {
        /// <summary>
        /// State for DL1 or DL2 Running
        /// </summary>
        DL_RUN = 0,
        /// <summary>
        /// State for Probe cleaning in DL1 - DL2 is waiting
        /// </summary>
        DL_WAIT = 1,
        /// <summary>
        /// State for "pause" and "time monitoring/acquisition" in DL1 and DL2
        /// </summary>
        DL_PAUSE = 2
    }

    /// <summary>
    /// Defines Data Logger Download state enum
    /// </summary>
    public enum Download : int
    {
        /// <summary>
        /// System state
        /// </summary>
        SYS_INFO = 0,
        /// <summary>
        /// Configuration
        /// </summary>
        CONFIGURATION,
        /// <summary>
        /// Alarms
        /// </summary>
        ALARMS,
        /// <summary>
        /// Headers
        /// </summary>
        HEADERS,
        /// <summary>
        /// Operators
        /// </summary>
        OPERATORS,
        /// <summary>
        /// InfoService paramters
        /// </summary>
        INFOSERVICE,
        /// <summary>
        /// Maintenance paramters
        /// </summary>
        MAINTENANCE,
        /// <summary>
        /// Fix Combustible list
        /// </summary>
        FIXED_FUELS,
        /// <summary>
        /// User Combustible List
        /// </summary>
        USER_FUELS,
        /// <summary>
        /// Sensors
        /// </summary>
        SENSORS,
        /// <summary>
        /// Languages
        /// </summary>
        LANGUAGES,
        /// <summary>
        /// RTC
        /// </summary>
        RTC,

        /// <summary>
        /// Start get std session
        /// </summary>
        START_RECORDS,
        /// <summary>
        /// Std Session
        /// </summary>
        RECORDS,

        /// <summary>
        /// Start get avg session
        /// </summary>
        START_RECORDS_AVG,
        /// <summary>
        /// Avg Session
        /// </summary>
        RECORDS_AVG,

        /// <summary>
        /// Start get single record
        /// </summary>
        START_RECORD,
        /// <summary>
        /// Single record
        /// </summary>
        RECORD,

        /// <summary>
        /// Program completed
        /// </summary>
        COMPLETED
    }

    /// <summary>
    /// Defines Draft Plow Negative Position enum
    /// </summary>
    public enum DraftInletPlowNegativeEnum : byte
    {
        /// <summary>
        /// Positive Plow
        /// </summary>
        P_PLUS = 0,
        /// <summary>
        /// Negative Plow
        /// [not calculated]
        /// </summary>
        P_MINUS,
        /// <summary>
        /// Invalid
        /// </summary>
        INLET_NOT_VALID = 255
    }

    /// <summary>
    /// Language of the all analysis application enum
    /// </summary>
    public enum LANGUAGE_ALL_ENUM : int
    {
        /// <summary>
        /// Italian
        /// </summary>
        LANGUAGE_ALL_ITALIAN,
        /// <summary>
        /// English
        /// </summary>
        LANGUAGE_ALL_ENGLISH,
        /// <summary>
        /// French
        /// </summary>
        LANGUAGE_ALL_FRENCH,
        /// <summary>
        /// Spanish
        /// </summary>
        LANGUAGE_ALL_SPANISH,
        /// <summary>
        /// German
        /// </summary>
        LANGUAGE_ALL_GERMAN,
        /// <summary>
        /// Russian
        /// </summary>
        LANGUAGE_ALL_RUSSIAN,
        /// <summary>
        /// Brazilian
        /// </summary>
        LANGUAGE_ALL_BRAZILIAN,
        /// <summary>
        /// Romanian
        /// </summary>
        LANGUAGE_ALL_ROMANIAN,
        /// <summary>
        /// Slovak
        /// </summary>
        LANGUAGE_ALL_SLOVAK,
        /// <summary>
        /// Norwegian
        /// </summary>
        LANGUAGE_ALL_NORWEGIAN,
        /// <summary>
        /// Portuguese
        /// </summary>
        LANGUAGE_ALL_PORTUGUESE,
        /// <summary>
        /// Chinese
        /// </summary>
        LANGUAGE_ALL_CHINESE,
        /// <summary>
        /// Catalan
        /// </summary>
        LANGUAGE_ALL_CATALAN,
        /// <summary>
        ///galician 
        /// </summary>
        LANGUAGE_ALL_GALICIAN,
        /// <summary>
        ///czech 
        /// </summary>
        LANGUAGE_ALL_CZECH,
        /// <summary>
        ///polish 
        /// </summary>
        LANGUAGE_ALL_POLISH,
        /// <summary>
        ///dutch 
        /// </summary>
        LANGUAGE_ALL_DUTCH,
        /// <summary>
        /// Number of existing Languages
        /// </summary>
        LANGUAGE_ALL_MAX
    }

    /// <summary>
    /// Defines Printer custom logo mode enum
    /// </summary>
    public enum LOGO_MODE_ENUM : int
    {
        /// <summary>
        /// Logo ON
        /// </summary>
        LOGO_MODE_ON = 0,
        /// <summary>
        /// Logo OFF
        /// </summary>
        LOGO_MODE_OFF = 1,
        /// <summary>
        /// Logo OLD
        /// </summary>
        LOGO_MODE_OLD = 255
    }

    /// <summary>
    /// Defines Measurements status enum
    /// </summary>
    public enum MEAS_STATUS_ENUM : int
    {
        /// <summary>
        /// Measurement OK : measurement is available and valid
        /// </summary>
        MEAS_OK = 0,
        /// <summary>
        /// Measurement error calcs : indicates that sensor is correctly working, but some conversions on weighted ADC
        /// samples caused overflow of calculation type
        /// </summary>
        MEAS_ERR_CALC = 1,
        /// <summary>
        /// Measurement error sensor : indicates that sensor is not working properly and/or returns a value out of the 
        /// data-sheet range
        /// </summary>
        MEAS_ERR_SENS = 2,
        /// <summary>
        /// Measurement limit inferior : indicates that sensor is working properly, the calculation is right but the result 
        /// falls into "userRange" under the "lower" limit
        /// </summary>
        MEAS_LIM_INF = 3,
        /// <summary>
        /// Measurement limit superior : indicates that sensor is working properly, the calculation is right but the result 
        /// falls into "userRange" over the "higher" limit
        /// </summary>
        MEAS_LIM_SUP = 4,
        /// <summary>
        /// Measurement Auto zero is running of sensor : indicates that autozero for that sensor is running 
        /// (measuring is blocked)
        /// </summary>
        MEAS_AZ_RUN = 5,
        /// <summary>
        /// Measurement Auto zero fault of sensor : indicates that the last autozero failed.
        /// </summary>
        MEAS_AZ_ERR = 6,
        /// <summary>
        /// Measurement missing : measurement has not yet been made
        /// </summary>
        MEAS_NO_MEAS = 7,
        /// <summary>
        /// Measure not available. The instrument has not the device to acquire what's required
        /// </summary>
        MEAS_ABSENT = 63,
        /// <summary>
        /// These four names all equal 63, so a status read from data cannot distinguish them, and a
        /// switch can carry only one label for that value.
        /// </summary>
        MEAS_SENSOR_OFFLINE = MEAS_ABSENT,
        MEAS_OFF = MEAS_ABSENT,
        NOT_PRESENT = MEAS_ABSENT,
        STATUS_INVALID = MEAS_ABSENT,
        /// <summary>
        /// Equals MEAS_NO_MEAS (7).
        /// </summary>
        STATUS_EMPTY = MEAS_NO_MEAS
    }

    /// <summary>
    /// Defines Measurement Types
    /// </summary>
    public enum MEAS_TYPE_ENUM : byte
    {
        /// <summary>
        /// V
        /// </summary>
        TYPE_V = 0,
        /// <summary>
        /// I
        /// </summary>
        TYPE_I,
        /// <summary>
        /// T_NTC
        /// </summary>
        TYPE_T_NTC,
        /// <summary>
        /// T_RTD
        /// </summary>
        TYPE_T_RTD,
        /// <summary>
        /// T_TcK
        /// </summary>
        TYPE_T_TcK,
        /// <summary>
        /// T_TcT
        /// </summary>
        TYPE_T_TcT,
        /// <summary>
        /// P >= 0
        /// </summary>
        TYPE_P_HIGH,
        /// <summary>
        /// P < 0
        /// </summary>
        TYPE_P_LOW_INT,
        /// <summary>
        /// P < 0
        /// </summary>
        TYPE_P_LOW_EXT,
        /// <summary>
        /// sIsens
        /// </summary>
        TYPE_SENS_I,
        /// <summary>
        /// sVsens
        /// </summary>
        TYPE_SENS_V,

        /// <summary>
        /// O2
        /// </summary>
        TYPE_O2,
        /// <summary>
        /// CO Std
        /// </summary>
        [Core.Data.Attributes.GasRemovable]
        TYPE_CO,
        /// <summary>
        /// CO Inlet Diluted
        /// </summary>
        [Core.Data.Attributes.GasRemovable]
        TYPE_CO_DIL,
        /// <summary>
        /// CO Low Range
        /// </summary>
        [Core.Data.Attributes.GasRemovable]
        TYPE_CO_LOW,
        /// <summary>
        /// CO Low Inlet Diluted
        /// </summary>
        [Core.Data.Attributes.GasRemovable]
        TYPE_CO_LOW_DIL,
        /// <summary>
        /// CO Very High Level
        /// </summary>
        [Core.Data.Attributes.GasRemovable]
        TYPE_CO_20000,
        /// <summary>
        /// CO Inlet Diluted CO
        /// </summary>
        [Core.Data.Attributes.GasRemovable]
        TYPE_CO_20000_DIL,
        /// <summary>
        /// CO Inlet Diluted CO Super
        /// </summary>
        [Core.Data.Attributes.GasRemovable]
        TYPE_CO_100000,

        /// <summary>
        /// NO
        /// </summary>
        [Core.Data.Attributes.GasRemovable]
        TYPE_NO,
        /// <summary>
        /// NO Low Range
        /// </summary>
        [Core.Data.Attributes.GasRemovable]
        TYPE_NO_LOW,
        /// <summary>
        /// NO2
        /// </summary>
        [Core.Data.Attributes.GasRemovable]
        TYPE_NO2,
        /// <summary>
        /// NO2 Low Range
        /// </summary>
        [Core.Data.Attributes.GasRemovable]
        TYPE_NO2_LOW,

        /// <summary>
        /// SO2
        /// </summary>
        [Core.Data.Attributes.GasRemovable]
        TYPE_SO2,
        /// <summary>
        /// SO2 Low Range
        /// </summary>
        [Core.Data.Attributes.GasRemovable]
        TYPE_SO2_LOW,

        /// <summary>
        /// NOx - Calc
        /// </summary>
        [Core.Data.Attributes.GasRemovable]
        TYPE_NOx_CALC,
        /// <summary>
        /// NOx Low Range - Calc
        /// </summary>
        [Core.Data.Attributes.GasRemovable]
        TYPE_NOx_CALC_LOW,

        /// <summary>
        /// NOx - True
        /// </summary>
        [Core.Data.Attributes.GasRemovable]
        TYPE_NOx_TRUE,
        /// <summary>
        /// NOx Low Range - True
        /// </summary>
        [Core.Data.Attributes.GasRemovable]
        TYPE_NOx_TRUE_LOW,

        /// <summary>
        /// CxHy
        /// </summary>
        [Core.Data.Attributes.GasRemovable]
        TYPE_CxHy,

        /// <summary>
        /// CO2 IR - 20 %
        /// </summary>
        [Core.Data.Attributes.GasRemovable]
        TYPE_CO2IR_20,

        /// <summary>
        /// Velocity Gas
        /// </summary>
        TYPE_VELOCITY_GAS,
        /// <summary>
        /// Ionization Current
        /// </summary>
        TYPE_Iion,

        /// <summary>
        /// Flow Rt
        /// </summary>
        TYPE_FLOW_RATE,

        /// <summary>
        /// Sniffer
        /// </summary>
        TYPE_SNIFFER,

        /// <summary>
        /// SENS_CNC
        /// </summary>
        TYPE_SENS_CNC,

        /// <summary>
        /// COIR
        /// </summary>
        [Core.Data.Attributes.GasRemovable]
        TYPE_COIR,
        /// <summary>
        /// HCIR
        /// </summary>
        [Core.Data.Attributes.GasRemovable]
        TYPE_HCIR,
        /// <summary>
        /// H2S-Low(DH)
        /// </summary>
        [Core.Data.Attributes.GasRemovable]
        TYPE_H2S_LOW,


        /// <summary>
        /// T_BOILER
        /// </summary>
        TYPE_T_BOILER,


        /// <summary>
        /// CO2IRLum
        /// </summary>
        [Core.Data.Attributes.GasRemovable]
        TYPE_CO2IR_LUM,

        /// <summary>
        /// CO_AUTO
        /// </summary>
        TYPE_CO_AUTO,

        /// <summary>
        /// CO2 IR - 50 %
        /// </summary>
        [Core.Data.Attributes.GasRemovable]
        TYPE_CO2IR_50,

        /// <summary>
        /// CO_EXT
        /// </summary>
        TYPE_CO_EXT,

        /// <summary>
        /// NH3
        /// </summary>
        [Core.Data.Attributes.GasRemovable]
        TYPE_NH3,
        /// <summary>
        /// NH3-LOW(DH)
        /// </summary>
        [Core.Data.Attributes.GasRemovable]
        TYPE_NH3_LOW,
        /// <summary>
        /// H2
        /// </summary>
        [Core.Data.Attributes.GasRemovable]
        TYPE_H2,
        /// <summary>
        /// H2-Low(DH)
        /// </summary>
        [Core.Data.Attributes.GasRemovable]
        TYPE_H2_LOW,
        /// <summary>
        /// Value 48 by position. Every member above the explicit block is numbered by order, so
        /// inserting or removing one renumbers everything after it.
        /// </summary>
        [Core.Data.Attributes.GasRemovable]
        TYPE_H2S,

        /// <summary>
        /// CH4IR (CEL K2 Premix)
        /// </summary>
        [Core.Data.Attributes.GasRemovable]
        TYPE_CH4IR_PEL,

        /// <summary>
        /// SO2
        /// </summary>
        [Core.Data.Attributes.GasRemovable]
        TYPE_SO2_200_LOW,


        /// <summary>
        /// The explicit members 200 to 225 and 255 sit above the last positional value,
        /// TYPE_SO2_200_LOW at 50. Positional members must stay below 200, or they will collide
        /// with TYPE_T.
        /// </summary>
        TYPE_DUMMY = 255,
        TYPE_T = 200,
        TYPE_T1 = 201,
        TYPE_T2 = 202,
        TYPE_T3 = 203,
        TYPE_U = 204,
        /// <summary>
        /// TYPE_I_ION (205) differs from TYPE_Iion (32), and TYPE_ION (212) differs from both. The
        /// similar names are separate values.
        /// </summary>
        TYPE_I_ION = 205,
        TYPE_PlowExt = 206,
        TYPE_PlowInt = 207,
        TYPE_PdiffInt = 208,
        TYPE_T_EXT = 209,
        /// <summary>
        /// TYPE_CO2IR (210) is neither TYPE_CO2IR_20 (30) nor TYPE_CO2IR_50 (42), and unlike them
        /// it carries no GasRemovable attribute.
        /// </summary>
        TYPE_CO2IR = 210,
        TYPE_PITOT = 211,
        TYPE_ION = 212,
        /// <summary>
        /// TYPE_FLOW (213) differs from TYPE_FLOW_RATE (33).
        /// </summary>
        TYPE_FLOW = 213,
        TYPE_P = 214,
        /// <summary>
        /// TYPE_VELOCITY (215) differs from TYPE_VELOCITY_GAS (31).
        /// </summary>
        TYPE_VELOCITY = 215,
        /// <summary>
        /// TYPE_O2_CALC (216) and TYPE_O2_CALC_AIR (218) are separate from TYPE_O2 (11).
        /// </summary>
        TYPE_O2_CALC = 216,
        TYPE_O2rv = 217,
        TYPE_O2_CALC_AIR = 218,
        TYPE_T1F = 219,
        TYPE_P1int = 220,
        TYPE_P2int = 221,
        TYPE_P2ext = 222,
        TYPE_PD2 = 223,
        TYPE_PB = 224,
        TYPE_Vpitot = 225
    }

    /// <summary>
    /// Defines Pitot's Gas union enum
    /// </summary>
    public enum PITOT_GAS_ENUM : int
    {
        /// <summary>
        /// Air is used in Pitot's
        /// </summary>
        PITOT_GAS_AIR = 0,
        /// <summary>
        /// Smoke is used in Pitot's
        /// </summary>
        PITOT_GAS_SMOKE,

        /// <summary>
        /// Number of existing products
        /// </summary>
        PITOT_GAS_MAX
    }

    /// <summary>
    /// Defines available product's family enum
    /// </summary>
    public enum PRODUCT_FAMILY_ENUM : byte
    {
        /// <summary>
        /// Family: Root - Plugger K0
        /// </summary>
        PRODUCT_FAMILY_ROOT_K0 = 0,
        /// <summary>
        /// Family: AlphaSense - NO2-Risk K0
        /// </summary>
        PRODUCT_FAMILY_ALPHASENSE_K0,
        /// <summary>
        /// Family: Root - Plugger K6
        /// </summary>
        PRODUCT_FAMILY_ROOT_K6,
        /// <summary>
        /// Family: AlphaSense - NO2-Risk K6
        /// </summary>
        PRODUCT_FAMILY_ALPHASENSE_K6,
        /// <summary>
        /// Family: Root - Plugger POM X01
        /// </summary>
        PRODUCT_FAMILY_POMX01,
        /// <summary>
        /// Family: Root - Plugger H2
        /// </summary>
        PRODUCT_FAMILY_ROOT_H2,

        /// <summary>
        /// Family: Root - Plugger K1
        /// </summary>
        PRODUCT_FAMILY_ROOT_K1 = 255,
        /// <summary>
        /// K2 here is 5, the ROOT_H2 value, while e_AnalyzerType.K2 is 4. The two enums are
        /// numbered independently, so casting one to the other changes the meaning.
        /// </summary>
        K2 = PRODUCT_FAMILY_ROOT_H2,
        /// <summary>
        /// ASW is the value 3, shared with PRODUCT_FAMILY_ALPHASENSE_K6.
        /// </summary>
        ASW = PRODUCT_FAMILY_ALPHASENSE_K6
    }

    /// <summary>
    /// Defines Relay List Enum
    /// </summary>
    public enum RELAY_ENUM : byte
    {
        /// <summary>
        /// Relay nÂ°1
        /// </summary>
        RELAY_1 = 0,
        /// <summary>
        /// Relay nÂ°2
        /// </summary>
        RELAY_2,
        /// <summary>
        /// Relay nÂ°3
        /// </summary>
        RELAY_3,
        /// <summary>
        /// Relay nÂ°4
        /// </summary>
        RELAY_4,
        /// <summary>
        /// There is no relay defined
        /// </summary>
        RELAY_NONE,
        /// <summary>
        /// Number of relays
        /// </summary>
        RELAY_MAX
    }

    /// <summary>
    /// Defines type of gas measured by a given sensor position - var 2.0.6
    /// </summary>
    public enum SENS_GAS_TYPE_ENUM : byte
    {
        /// <summary>
        /// Type of sensing gas O2
        /// </summary>
        SENS_GAS_O2 = 0,
        /// <summary>
        /// Type of sensing gas CO - including both CO, COH
        /// </summary>
        SENS_GAS_CO,
        /// <summary>
        /// Type of sensing gas NO
        /// </summary>
        SENS_GAS_NO,
        /// <summary>
        /// Type of sensing gas SO2
        /// </summary>
        SENS_GAS_SO2,
        /// <summary>
        /// Type of sensing gas NO2
        /// </summary>
        SENS_GAS_NO2,
        /// <summary>
        /// Type of sensing gas CxHy (H2 not included)
        /// </summary>
        SENS_GAS_CxHy,
        /// <summary>
        /// Type of sensing gas CO2IR 20%
        /// </summary>
        SENS_GAS_CO2IR,
        /// <summary>
        /// Type of sensing gas H2S
        /// </summary>
        SENS_GAS_H2S,
        /// <summary>
        /// Type of sensing gas NH3
        /// </summary>
        SENS_GAS_NH3,
        /// <summary>
        /// Type of sensing gas H2
        /// </summary>
        SENS_GAS_H2,
        /// <summary>
        /// Number of types of sensing gas
        /// </summary>
        SENS_GAS_TYPE_MAX
    }

    /// <summary>
    /// Defines available sensors' manufacturer enum
    /// </summary>
    public enum SENS_NAME_ENUM : byte
    {
        /// <summary>
        /// Sensor Model: AACSE11
        /// </summary>
        SENS_AACSE11 = 0,
        /// <summary>
        /// Sensor Model: AACSE12
        /// </summary>
        SENS_AACSE12,
        /// <summary>
        /// Sensor Model: AACSE10
        /// </summary>
        SENS_AACSE10,
        /// <summary>
        /// Sensor Model: AACSE15
        /// </summary>
        SENS_AACSE15,
        /// <summary>
        /// Sensor Model: AACSExx (generic)
        /// </summary>
        SENS_AACSExx,
        /// <summary>
        /// Sensor Model: AACSE13
        /// </summary>
        SENS_AACSE13,
        /// <summary>
        /// Sensor Model: AACSE14
        /// </summary>
        SENS_AACSE14,
        /// <summary>
        /// Sensor Model: AACSE18
        /// </summary>
        SENS_AACSE18,
        /// <summary>
        /// Sensor Model: AACSE17
        /// </summary>
        SENS_AACSE17,
        /// <summary>
        /// Sensor Model: AACSE33
        /// </summary>
        SENS_AACSE33,
        /// <summary>
        /// Sensor Model: AACSE20
        /// </summary>
        SENS_AACSE20,
        /// <summary>
        /// Sensor Model: AACSE34
        /// </summary>
        SENS_AACSE34,
        /// <summary>
        /// Sensor Model: AACSE21
        /// </summary>
        SENS_AACSE21,
        /// <summary>
        /// Sensor Model: AACSE30
        /// </summary>
        SENS_AACSE30,
        /// <summary>
        /// Sensor Model: AACSE19
        /// </summary>
        SENS_AACSE19,
        /// <summary>
        /// Sensor Model: AACSE35
        /// </summary>
        SENS_AACSE35,
        /// <summary>
        /// Sensor Model: AACSE38_1 CO2IR 20%
        /// </summary>
        SENS_AACSE38_1,
        /// <summary>
        /// Sensor Model: AACSE38_2 CO2IR 12%
        /// </summary>
        SENS_AACSE38_2,
        /// <summary>
        /// Sensor Model: AACSE38_3 CO2IR 50%
        /// </summary>
        SENS_AACSE38_3,
        /// <summary>
        /// Sensor Model: AACSE24
        /// </summary>
        SENS_AACSE24,
        /// <summary>
        /// Sensor Model: AACSE25
        /// </summary>
        SENS_AACSE25,
        /// <summary>
        /// Sensor Model: AACSE26
        /// </summary>
        SENS_AACSE26,
        /// <summary>
        /// Sensor Model: AACSE28
        /// </summary>
        SENS_AACSE28,
        /// <summary>
        /// Sensor Model: AACSE39
        /// </summary>
        SENS_AACSE39,

        /// <summary>
        /// Sensor Model: AACSE40
        /// </summary>
        SENS_AACSE40,
        /// <summary>
        /// Sensor Model: AACSE41
        /// </summary>
        SENS_AACSE41,
        /// <summary>
        /// Sensor Model: AACSE42
        /// </summary>
        SENS_AACSE42,
        /// <summary>
        /// Sensor Model: AACSE43
        /// </summary>
        SENS_AACSE43,
        /// <summary>
        /// Sensor Model: AACSE44
        /// </summary>
        SENS_AACSE44,
        /// <summary>
        /// Sensor Model: AACSE45
        /// </summary>
        SENS_AACSE45,

        /// <summary>
        /// Sensor Model: AACSE47
        /// </summary>
        SENS_AACSE47,
        /// <summary>
        /// Sensor Model: AACSE48
        /// </summary>
        SENS_AACSE48,

        /// <summary>
        /// Sensor Model: AACSE56 = NO
        /// </summary>
        SENS_AACSE56,

        /// <summary>
        /// Sensor Model: AACSE57 = NO2
        /// </summary>
        SENS_AACSE57,

        /// <summary>
        /// Sensor Model: AACSE68
        /// </summary>
        SENS_AACSE68,
        /// <summary>
        /// Sensor Model: AACSE71
        /// </summary>
        SENS_AACSE71,
        /// <summary>
        /// Sensor Model: AACSE72
        /// </summary>
        SENS_AACSE72,
        /// <summary>
        /// Sensor Model: AACSE73
        /// </summary>
        SENS_AACSE73,
        /// <summary>
        /// Sensor Model: AACSE74
        /// </summary>
        SENS_AACSE74,
        /// <summary>
        /// Sensor Model: AACSE75
        /// </summary>
        SENS_AACSE75,
        /// <summary>
        /// Sensor Model: AACSE76_1 H2 range 1%
        /// </summary>
        SENS_AACSE76_1,
        /// <summary>
        /// Sensor Model: AACSE76_2 H2 range 2%
        /// </summary>
        SENS_AACSE76_2,
        /// <summary>
        /// Sensor Model: AACSE76_3 H2 range 4%
        /// </summary>
        SENS_AACSE76_3,
        /// <summary>
        /// Sensor Model: AACSE77
        /// </summary>
        SENS_AACSE77,

        /// <summary>
        /// Number of existing sensors
        /// </summary>
        SENS_NAME_MAX
    }

    /// <summary>
    /// Defines type of output from a given sensor position
    /// </summary>
    public enum SENS_OUTPUT_ENUM : int
    {
        /// <summary>
        /// corresponding to MEAS_TYPE_ENUM: TYPE_I 
        /// </summary>
        SENS_OUTPUT_I = 0,
        /// <summary>
        /// corresponding to MEAS_TYPE_ENUM: TYPE_V 
        /// </summary>
        SENS_OUTPUT_V = 1,
        /// <summary>
        /// corresponding to MEAS_TYPE_ENUM: TYPE_SENS_CNC 
        /// </summary>
        SENS_OUTPUT_CNC = 2
    }

    /// <summary>
    /// Defines Sensors status enum
    /// </summary>
    public enum SENS_STATUS_ENUM : byte
    {
        /// <summary>
        /// Sensors OK, identifier is OK, zero and span converted values are OK
        /// </summary>
        SENS_OK = 0, // [0]
        /// <summary>
        /// Sensors absent
        /// </summary>
        SENS_ABSENT = 1, // [1]
        /// <summary>
        /// Sensors with an error in data id
        /// </summary>
        SENS_ERR_DATA_ID = 2, // [2]
        /// <summary>
        /// Sensors that are recognized as unknown
        /// </summary>
        SENS_UNKNOWN = 3, // [3]
        /// <summary>
        /// Sensors with wrong position
        /// </summary>
        SENS_ERR_POS = 4, // [4]
        /// <summary>
        /// Sensors with wrong calibration factors
        /// </summary>
        SENS_ERR_DATA_CAL = 5, // [5]
        /// <summary>
        /// Sensors with missing calibration factors (cal not made yet)
        /// </summary>
        SENS_ERR_NO_CAL = 6, // [6]

        /// <summary>
        /// Number of statuses
        /// </summary>
        SENS_ERR_MAX
    }

    /// <summary>
    /// Defines usable sensor's table enum - var 5.0.4 or superior
    /// </summary>
    public enum SENS_TABLE_ENUM : byte
    {
        /// <summary>
        /// Sensor's table nÂ°0
        /// </summary>
        SENS_TABLE_0 = 0,
        /// <summary>
        /// Sensor's table nÂ°1
        /// </summary>
        SENS_TABLE_1,
        /// <summary>
        /// Sensor's table nÂ°2
        /// </summary>
        SENS_TABLE_2,
        /// <summary>
        /// Sensor's table nÂ°3
        /// </summary>
        SENS_TABLE_3,
        /// <summary>
        /// Sensor's table nÂ°4
        /// </summary>
        SENS_TABLE_4,
        /// <summary>
        /// Sensor's table nÂ°5
        /// </summary>
        SENS_TABLE_5,
        /// <summary>
        /// Sensor's table nÂ°6
        /// </summary>
        SENS_TABLE_6,
        /// <summary>
        /// Sensor's table nÂ°7
        /// </summary>
        SENS_TABLE_7,
        /// <summary>
        /// Sensor's table nÂ°8
        /// </summary>
        SENS_TABLE_8,

        /// <summary>
        /// Number of existing fixed sensor's tables
        /// </summary>
        SENS_TABLE_MAX
    }

    /// <summary>
    /// Defines total type of sensor's table enum - var 5.0.4 or superior
    /// </summary>
    public enum SENS_TABLE_TYPE_ENUM : byte
    {
        /// <summary>
        /// Sensor's table nÂ° with only one gas x
        /// </summary>
        SENS_TABLE_1_GAS = 0,
        /// <summary>
        /// Sensor's table nÂ° with two gas x
        /// </summary>
        SENS_TABLE_2_GAS,
        /// <summary>
        /// Sensor's table nÂ° with four gas x
        /// </summary>
        SENS_TABLE_4_GAS,

        /// <summary>
        /// Number of existing fixed sensor's tables
        /// </summary>
        SENS_TABLE_TYPE_MAX
    }

    /// <summary>
    /// Defines splash screen alignment choices - text will be aligned inside the bounds - splash screen gui alignment uses the textAlignFlags, like GUI_TA_[H|V]*
    /// So, for example, for having the text horizontally centered inside the text bounds and vertically centered with respect to the text bounds you'll need the following flag:
    /// GUI_TA_HCENTER | GUI_TA_VCENTER = 2 | 12 = 14
    /// </summary>
    public enum SPLASHSCREEN_ALIGNMENT : int
    {
        /// <summary>
        /// Horizontal Left
        /// </summary>
        GUI_TA_LEFT,
        /// <summary>
        /// Horizontal Right
        /// </summary>
        GUI_TA_RIGHT,
        /// <summary>
        /// Horizontal Center
        /// </summary>
        GUI_TA_CENTER,
        /// <summary>
        /// Vertical Top
        /// </summary>
        GUI_TA_TOP = GUI_TA_LEFT,
        /// <summary>
        /// Vertical Bottom
        /// </summary>
        GUI_TA_BOTTOM = 0x04,
        /// <summary>
        /// Vertical Center
        /// </summary>
        GUI_TA_VCENTER = 0x0c,
        /// <summary>
        /// Mask Center
        /// </summary>
        HR_MASK = 0x03,
        /// <summary>
        /// Mask Middle
        /// </summary>
        VR_MASK = 0x0c
    }

    /// <summary>
    /// Defines fonts for splash screen 
    /// </summary>
    public enum SPLASHSCREEN_FONT : int
    {
        /// <summary>
        /// Regular 24 px
        /// </summary>
        FONT_BOOT_REGULAR24 = 1,
        /// <summary>
        /// Bold 32 px
        /// </summary>
        FONT_BOOT_BOLD32 = 2
    }

    /// <summary>
    /// Defines Tags types
    /// </summary>
    public enum TAG_ID_ENUM : int
    {
        /// <summary>
        /// Tag type Record Start
        /// </summary>
        TAG_ID_RECORD,
        /// <summary>
        /// Tag type Sample
        /// </summary>
        TAG_ID_SAMPLE,
        /// <summary>
        /// Tag type Calculation Start
        /// </summary>
        TAG_ID_CALCULATION,
        /// <summary>
        /// Tag empty - unable to convert
        /// </summary>
        TAG_ID_EMPTY = 255
    }

    /// <summary>
    /// Defines total type of available thermal powey modes applying enum - var 5.0.8 or superior
    /// </summary>
    public enum THERMAL_PWR_MODE_ENUM : int
    {
        /// <summary>
        /// Manual mode: only last manual value as option
        /// </summary>
        THERMAL_PWR_MODE_MANUAL,
        /// <summary>
        /// Mmeasure mode: only last measured value as option
        /// </summary>
        THERMAL_PWR_MODE_MEASURE,

        /// <summary>
        /// Number of existing fixed modes
        /// </summary>
        THERMAL_PWR_MODE_MAX
    }

    /// <summary>
    /// Defines type of available thermal power acquisition - var 5.0.8 or superior
    /// </summary>
    public enum THERMAL_PWR_TYPE_ENUM : int
    {
        /// <summary>
        /// Multiluent mode: Both Flue and Specific gases flows are evaluated
        /// </summary>
        THERMAL_PWR_TYPE_FLOW,
        /// <summary>
        /// Traditional mode : only the specific gas flow
        /// </summary>
        THERMAL_PWR_TYPE_COUNT,

        /// <summary>
        /// Number of existing types
        /// </summary>
        THERMAL_PWR_TYPE_MAX
    }

    /// <summary>
    /// Defines Analysis Availability Statuses enum
    /// </summary>
    public enum TIGHTNESS_AVAIL_ENUM : int
    {
        /// <summary>
        /// Tightness Not Available
        /// </summary>
        TIGHTNESS_NOT_AVAILABLE = 0,

        /// <summary>
        /// Tightness Available in Italy
        /// </summary>
        TIGHTNESS_AVAIL_ITA = 1,
        /// <summary>
        /// Tightness Available in Germany
        /// </summary>
        TIGHTNESS_AVAIL_GER = 2,
        /// <summary>
        /// Tightness Available in France
        /// </summary>
        TIGHTNESS_AVAIL_FRA = 3,

        /// <summary>
        /// Number of existing statuse
        /// </summary>
        TIGHTNESS_AVAIL_MAX = 15
    }
}
