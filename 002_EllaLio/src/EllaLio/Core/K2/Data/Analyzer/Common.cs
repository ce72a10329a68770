// @formatter:off 
namespace EllaLio.Core.K2.Data.Analyzer {

    // @formatter:off

    #region [SENS_GAS_ENUM]

    public enum SENS_GAS_ENUM : int {
        /// <summary>
        /// SENS_GAS_1 to SENS_GAS_9 take 0 to 8 and the three NDIR entries take 9 to 11, so
        /// SENS_GAS_MAX is 12. SENS_GAS_SIZE is pinned at 16, four above SENS_GAS_MAX, so an array
        /// sized by one holds a different number of slots than one sized by the other.
        /// </summary>
        SENS_GAS_1,
        SENS_GAS_2,
        SENS_GAS_3,
        SENS_GAS_4,
        SENS_GAS_5,
        SENS_GAS_6,
        SENS_GAS_7,
        SENS_GAS_8,
        SENS_GAS_9,
        SENS_GAS_NDIR_CO2,
        SENS_GAS_NDIR_CO,
        SENS_GAS_NDIR_HC,
        SENS_GAS_MAX,
        SENS_GAS_SIZE = 16
    }

    #endregion

    #region [ANALYSIS_LIST_ENUM]

    public enum ANALYSIS_LIST_ENUM : byte {
        /// <summary>
        /// Values run by position from ANALYSIS_LIST_EMPTY = 0, so ANALYSIS_LIST_GasO2 is 1 and
        /// ANALYSIS_LIST_NOxRefO2 is 46.
        /// </summary>
        ANALYSIS_LIST_EMPTY,
        ANALYSIS_LIST_GasO2,
        ANALYSIS_LIST_GasCO2,
        ANALYSIS_LIST_Lambda,
        ANALYSIS_LIST_ExcAir,
        ANALYSIS_LIST_Tflue,
        ANALYSIS_LIST_Tair,
        ANALYSIS_LIST_Taux,
        ANALYSIS_LIST_Tpeltier,
        ANALYSIS_LIST_Thead,
        ANALYSIS_LIST_Those,
        ANALYSIS_LIST_dT,
        ANALYSIS_LIST_Qs,
        ANALYSIS_LIST_Es,
        ANALYSIS_LIST_Ec,
        ANALYSIS_LIST_Et,
        ANALYSIS_LIST_Qs_HHV,
        ANALYSIS_LIST_Qt_HHV,
        ANALYSIS_LIST_Es_HHV,
        ANALYSIS_LIST_Ec_HHV,
        ANALYSIS_LIST_Et_HHV,
        ANALYSIS_LIST_Gas1,
        ANALYSIS_LIST_Gas2,
        ANALYSIS_LIST_Gas3,
        ANALYSIS_LIST_Gas4,
        ANALYSIS_LIST_Gas5,
        ANALYSIS_LIST_Gas6,
        ANALYSIS_LIST_Gas7,
        ANALYSIS_LIST_Gas8,
        ANALYSIS_LIST_Gas9,
        ANALYSIS_LIST_NDIR_CO2,
        ANALYSIS_LIST_NDIR_CO,
        ANALYSIS_LIST_NDIR_HC,
        ANALYSIS_LIST_NOx,
        ANALYSIS_LIST_Gas1RefO2,
        ANALYSIS_LIST_Gas2RefO2,
        ANALYSIS_LIST_Gas3RefO2,
        ANALYSIS_LIST_Gas4RefO2,
        ANALYSIS_LIST_Gas5RefO2,
        ANALYSIS_LIST_Gas6RefO2,
        ANALYSIS_LIST_Gas7RefO2,
        ANALYSIS_LIST_Gas8RefO2,
        ANALYSIS_LIST_Gas9RefO2,
        ANALYSIS_LIST_NDIR_CO2RefO2,
        ANALYSIS_LIST_NDIR_CORefO2,
        ANALYSIS_LIST_NDIR_HCRefO2,
        ANALYSIS_LIST_NOxRefO2,
        ANALYSIS_LIST_Draft,
        ANALYSIS_LIST_Tsen,
        ANALYSIS_LIST_COAUTO,
        ANALYSIS_LIST_COAUTORefO2,
        ANALYSIS_LIST_FlowRate,
        ANALYSIS_LIST_PI,
        ANALYSIS_LIST_P,
        ANALYSIS_LIST_NOx_ppm,
        ANALYSIS_LIST_NOxRefO2_ppm,
        ANALYSIS_LIST_VPitot,
        ANALYSIS_LIST_Gas1_ppm,
        ANALYSIS_LIST_Gas2_ppm,
        ANALYSIS_LIST_Gas3_ppm,
        ANALYSIS_LIST_Gas4_ppm,
        ANALYSIS_LIST_Gas5_ppm,
        ANALYSIS_LIST_Gas6_ppm,
        ANALYSIS_LIST_Gas7_ppm,
        ANALYSIS_LIST_Gas8_ppm,
        ANALYSIS_LIST_Gas9_ppm,
        ANALYSIS_LIST_NDIR_CO_ppm,
        ANALYSIS_LIST_NDIR_HC_ppm,
        ANALYSIS_LIST_Gas1RefO2_ppm,
        ANALYSIS_LIST_Gas2RefO2_ppm,
        ANALYSIS_LIST_Gas3RefO2_ppm,
        ANALYSIS_LIST_Gas4RefO2_ppm,
        ANALYSIS_LIST_Gas5RefO2_ppm,
        ANALYSIS_LIST_Gas6RefO2_ppm,
        ANALYSIS_LIST_Gas7RefO2_ppm,
        ANALYSIS_LIST_Gas8RefO2_ppm,
        ANALYSIS_LIST_Gas9RefO2_ppm,
        ANALYSIS_LIST_NDIR_CORefO2_ppm,
        ANALYSIS_LIST_NDIR_HCRefO2_ppm,
        /// <summary>
        /// The 79 entries before it take 0 to 78, so ANALYSIS_LIST_MAX is 79.
        /// </summary>
        ANALYSIS_LIST_MAX,
        /// <summary>
        /// ANALYSIS_LIST_DUMMY sits at 255, the top of the byte range. Every member after it
        /// therefore needs an explicit value, since an implicit 256 would not fit in a byte.
        /// </summary>
        ANALYSIS_LIST_DUMMY = 0xFF,
        /// <summary>
        /// These four names are aliases with the same values as ExcAir (4), Tflue (5), Tair (6) and
        /// Taux (7). When such a value is turned into a name, either spelling may come back.
        /// </summary>
        ANALYSIS_LIST_EXC_AIR = ANALYSIS_LIST_ExcAir,
        ANALYSIS_LIST_TFlue = ANALYSIS_LIST_Tflue,
        ANALYSIS_LIST_TAir = ANALYSIS_LIST_Tair,
        ANALYSIS_LIST_TAUX = ANALYSIS_LIST_Taux,
        /// <summary>
        /// A separate block starts at 200, and the following entries count on from it: VCO2 is 201,
        /// Luft 202, Rus 203 and Russ 204. All of them lie above ANALYSIS_LIST_MAX.
        /// </summary>
        ANALYSIS_LIST_VO2 = 200,
        ANALYSIS_LIST_VCO2,
        ANALYSIS_LIST_Luft,
        ANALYSIS_LIST_Rus,
        ANALYSIS_LIST_Russ
    }

    #endregion

    #region [REPORT_LIST_ENUM]

    /// <summary>
    /// This enum is int-backed and matches ANALYSIS_LIST_ENUM value for value only from EMPTY = 0
    /// through Draft = 47. After Draft it inserts Smoke through I_ion, so Tsen is 48 in the
    /// analysis list but 55 here, and a plain numeric cast between the two lists maps the wrong
    /// entry past 47.
    /// </summary>
    public enum REPORT_LIST_ENUM : int {
        REPORT_LIST_EMPTY,
        REPORT_LIST_GasO2,
        REPORT_LIST_GasCO2,
        REPORT_LIST_Lambda,
        REPORT_LIST_ExcAir,
        REPORT_LIST_Tflue,
        REPORT_LIST_Tair,
        REPORT_LIST_Taux,
        REPORT_LIST_Tpeltier,
        REPORT_LIST_Thead,
        REPORT_LIST_Those,
        REPORT_LIST_dT,
        REPORT_LIST_Qs,
        REPORT_LIST_Es,
        REPORT_LIST_Ec,
        REPORT_LIST_Et,
        REPORT_LIST_Qs_HHV,
        REPORT_LIST_Qt_HHV,
        REPORT_LIST_Es_HHV,
        REPORT_LIST_Ec_HHV,
        REPORT_LIST_Et_HHV,
        REPORT_LIST_Gas1,
        REPORT_LIST_Gas2,
        REPORT_LIST_Gas3,
        REPORT_LIST_Gas4,
        REPORT_LIST_Gas5,
        REPORT_LIST_Gas6,
        REPORT_LIST_Gas7,
        REPORT_LIST_Gas8,
        REPORT_LIST_Gas9,
        REPORT_LIST_NDIR_CO2,
        REPORT_LIST_NDIR_CO,
        REPORT_LIST_NDIR_HC,
        REPORT_LIST_NOx,
        REPORT_LIST_Gas1RefO2,
        REPORT_LIST_Gas2RefO2,
        REPORT_LIST_Gas3RefO2,
        REPORT_LIST_Gas4RefO2,
        REPORT_LIST_Gas5RefO2,
        REPORT_LIST_Gas6RefO2,
        REPORT_LIST_Gas7RefO2,
        REPORT_LIST_Gas8RefO2,
        REPORT_LIST_Gas9RefO2,
        REPORT_LIST_NDIR_CO2RefO2,
        REPORT_LIST_NDIR_CORefO2,
        REPORT_LIST_NDIR_HCRefO2,
        REPORT_LIST_NOxRefO2,
        REPORT_LIST_Draft,
        REPORT_LIST_Smoke,
        REPORT_LIST_COmax,
        REPORT_LIST_Tflow,
        REPORT_LIST_Pgas,
        REPORT_LIST_Pitot,
        REPORT_LIST_ThermalPower,
        REPORT_LIST_I_ion,
        REPORT_LIST_Tsen,
        REPORT_LIST_COAUTO,
        REPORT_LIST_COAUTORefO2,
        REPORT_LIST_FlowRate,
        REPORT_LIST_PI,
        REPORT_LIST_P,
        REPORT_LIST_NOx_ppm,
        REPORT_LIST_NOxRefO2_ppm,
        REPORT_LIST_Gas1_ppm,
        REPORT_LIST_Gas2_ppm,
        REPORT_LIST_Gas3_ppm,
        REPORT_LIST_Gas4_ppm,
        REPORT_LIST_Gas5_ppm,
        REPORT_LIST_Gas6_ppm,
        REPORT_LIST_Gas7_ppm,
        REPORT_LIST_Gas8_ppm,
        REPORT_LIST_Gas9_ppm,
        REPORT_LIST_NDIR_CO_ppm,
        REPORT_LIST_NDIR_HC_ppm,
        REPORT_LIST_Gas1RefO2_ppm,
        REPORT_LIST_Gas2RefO2_ppm,
        REPORT_LIST_Gas3RefO2_ppm,
        REPORT_LIST_Gas4RefO2_ppm,
        REPORT_LIST_Gas5RefO2_ppm,
        REPORT_LIST_Gas6RefO2_ppm,
        REPORT_LIST_Gas7RefO2_ppm,
        REPORT_LIST_Gas8RefO2_ppm,
        REPORT_LIST_Gas9RefO2_ppm,
        REPORT_LIST_NDIR_CORefO2_ppm,
        REPORT_LIST_NDIR_HCRefO2_ppm,
        /// <summary>
        /// The 85 entries before it take 0 to 84, six more than ANALYSIS_LIST_MAX: seven
        /// report-only entries are added and VPitot is missing. REPORT_LIST_DUMMY is pinned at 255,
        /// above every other value.
        /// </summary>
        REPORT_LIST_MAX,
        REPORT_LIST_DUMMY = 0xFF,
    }

    #endregion

    #region [ALARM_TYPE_ENUM]

    /// <summary>
    /// No underlying type is given, so the enum is int-backed. ALARM_EMPTY is 0 and ALARM_TYPE_MAX
    /// is 17.
    /// </summary>
    public enum ALARM_TYPE_ENUM {
        ALARM_EMPTY,
        ALARM_O2,
        ALARM_CO,
        ALARM_NO,
        ALARM_NO2,
        ALARM_SO2,
        ALARM_CxHy,
        ALARM_H2S,
        ALARM_CO2IR,
        ALARM_COIR,
        ALARM_HCIR,
        ALARM_PdiffInt,
        ALARM_PlowExt,
        ALARM_T1,
        ALARM_T2,
        ALARM_NH3,
        ALARM_H2,
        ALARM_TYPE_MAX
    }

    #endregion

    #region [GAS_LINE_ENUM]

    /// <summary>
    /// Only five distinct values exist, GAS_LINE_OFF = 0 through GAS_LINE_DATALOGGER = 4, and
    /// GAS_LINE_MAX is 5.
    /// </summary>
    public enum GAS_LINE_ENUM : byte {
        GAS_LINE_OFF,
        GAS_LINE_L1,
        GAS_LINE_L2,
        GAS_LINE_AUTO,
        GAS_LINE_DATALOGGER,
        GAS_LINE_MAX,
        /// <summary>
        /// Every member from here on is an alias of those five values under other naming schemes.
        /// NONE, GAS_SWITCH_OFF and GAS_LINE_FREE all equal 0, and GAS_SWITCH_SMOKE_GAS equals
        /// GAS_LINE_DATALOGGER (4).
        /// </summary>
        NONE = GAS_LINE_OFF,
        GAS_SWITCH_OFF = GAS_LINE_OFF,
        GAS_SWITCH_GAS = GAS_LINE_L1,
        GAS_SWITCH_SMOKE = GAS_LINE_L2,
        GAS_SWITCH_GAS_SMOKE = GAS_LINE_AUTO,
        GAS_SWITCH_SMOKE_GAS = GAS_LINE_DATALOGGER,
        GAS_LINE_FREE = GAS_LINE_OFF,
        GAS_LINE_FLUE_GAS = GAS_LINE_L1,
        GAS_LINE_CALIBRATION_GAS_1 = GAS_LINE_L2,
        GAS_LINE_FLUE_GAS_ALT = GAS_LINE_AUTO
    }

    #endregion

    #region [MODBUS_BIT_ENUM]

    /// <summary>
    /// The values are positions, not bit counts: MODBUS_7BIT is 0 and MODBUS_8BIT is 1.
    /// </summary>
    public enum MODBUS_BIT_ENUM : byte {
        MODBUS_7BIT,
        MODBUS_8BIT
    }

    #endregion

    #region [MODBUS_PARITY_ENUM]

    /// <summary>
    /// MARK is 0, EVEN 1, ODD 2 and NONE 3, so a zero byte means MARK.
    /// </summary>
    public enum MODBUS_PARITY_ENUM : byte {
        MODBUS_PARITY_MARK,
        MODBUS_PARITY_EVEN,
        MODBUS_PARITY_ODD,
        MODBUS_PARITY_NONE
    }

    #endregion

    #region [MODBUS_FAMILY_ENUM]

    /// <summary>
    /// The families take 0 (FAMILY_FREE) to 8 (FAMILY_GENERIC), and there is no count member.
    /// </summary>
    public enum MODBUS_FAMILY_ENUM : byte {
        FAMILY_FREE,
        FAMILY_GAS,
        FAMILY_SOLAR,
        FAMILY_CLIMATIC,
        FAMILY_RADIO,
        FAMILY_THERMOSTAT,
        FAMILY_INSTRUMENT,
        FAMILY_ANALIZER,
        FAMILY_GENERIC
    }

    #endregion

    #region [MODBUS_MODE_ENUM]

    /// <summary>
    /// MODBUS_MODE_ASCII is 0 and MODBUS_MODE_RTU is 1.
    /// </summary>
    public enum MODBUS_MODE_ENUM : byte {
        MODBUS_MODE_ASCII,
        MODBUS_MODE_RTU
    }

    #endregion

    #region [MODBUS_BAUD_ENUM]

    /// <summary>
    /// The entries are positions rather than rates, so MODBUS_BAUD_9600 is 3, not 9600.
    /// MODBUS_BAUD_MAX is 6.
    /// </summary>
    public enum MODBUS_BAUD_ENUM : byte {
        MODBUS_BAUD_1200,
        MODBUS_BAUD_2400,
        MODBUS_BAUD_4800,
        MODBUS_BAUD_9600,
        MODBUS_BAUD_19200,
        MODBUS_BAUD_38400,
        MODBUS_BAUD_MAX
    }

    #endregion
}
