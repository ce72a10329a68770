/*
 * Byte- and flag-sized codes for analyzer settings: date and clock formats, buzzer, Bluetooth,
 * analysis pages and zoom, fuel tables, measure and auxiliary slot indexes, menu and print enable
 * bits, unit choices, and datalogger, draft, autozero, alarm and IR modes. Most enums count from 0
 * and end with a _MAX member equal to the count, and 0xFF marks an invalid or uninitialised value.
 * ANALYSIS_AUX and MeasureCode are defined from AuxiliaryIndex and AnalysisIndex, so reordering
 * those base enums changes them too.
 */
namespace EllaLio.Core.K1
{
    public enum DateEnum : byte
    {
        DATE_EU = 0,
        DATE_USA
    }

    public enum BuzzerEnum : byte
    {
        BUZZER_DISABLE = 0,
        BUZZER_ERROR,
        BUZZER_KEY,
        BUZZER_MAX
    }

    public enum ClockEnum : byte
    {
        CLOCK_24H = 0,
        CLOCK_12H,
    }

    public enum BtStatus : byte
    {
        BT_OFF = 0,
        BT_ON,
        // it is not initialized
        NO_INIT = 0xFF,
    }

    public enum BtDetectEnum : byte
    {
        BT_NOT_FOUND = 0,
        BT_FOUND,
        // it is not initialized
        BT_NO_INIT = 0xFF
    }

    public enum AnalysisEnum : byte
    {
        ANALYSIS_NONE = 0,
        ANALYSIS_ITA,
        ANALYSIS_GER,
        ANALYSIS_FRA,
        ANALYSIS_MAX
    }

    public enum LogoModeEnum : byte
    {
        LOGO_MODE_OFF = 0,
        LOGO_MODE_LOGO,
        LOGO_MODE_TEXT,
    }

    public enum CombustibleTypeEnum : byte
    {
        COMBUSTIBLE_TYPE_EU = 0,
        COMBUSTIBLE_TYPE_USA,
        COMBUSTIBLE_TYPE_MAX
    }

    public enum CombustibleEnum : byte
    {
        COMB_STANDARD_0 = 0,
        COMB_STANDARD_1,
        COMB_STANDARD_2,
        COMB_STANDARD_3,
        COMB_STANDARD_4,
        COMB_STANDARD_5,
        COMB_STANDARD_6,
        COMB_STANDARD_7,
        COMB_STANDARD_8,
        COMB_STANDARD_9,
        COMB_STANDARD_10,
        COMB_STANDARD_11,
        COMB_STANDARD_12,
        COMB_STANDARD_13,
        COMB_STANDARD_14,
        COMB_STANDARD_15,
        COMB_STANDARD_16,
        COMB_STANDARD_MAX,

        /// <summary>
        /// Standard fuels take 0 to 16, and user fuels continue from COMB_STANDARD_MAX. That makes
        /// COMB_USER_0 17, COMB_USER_7 24 and COMB_USER_MAX 25, which gives eight user slots.
        /// </summary>
        COMB_USER_0 = COMB_STANDARD_MAX,
        COMB_USER_1,
        COMB_USER_2,
        COMB_USER_3,
        COMB_USER_4,
        COMB_USER_5,
        COMB_USER_6,
        COMB_USER_7,
        COMB_USER_MAX,

        /// <summary>
        /// 0xFF lies outside both the standard and the user range.
        /// </summary>
        COMB_DUMMY = 0xFF
    }

    public enum AnalysisPageEnum : byte
    {
        /// <summary>
        /// Pages 0 to 15; ANALYSIS_PAGE_MAX is 16.
        /// </summary>
        ANALYSIS_PAGE_0 = 0,
        ANALYSIS_PAGE_1,
        ANALYSIS_PAGE_2,
        ANALYSIS_PAGE_3,
        ANALYSIS_PAGE_4,
        ANALYSIS_PAGE_5,
        ANALYSIS_PAGE_6,
        ANALYSIS_PAGE_7,
        ANALYSIS_PAGE_8,
        ANALYSIS_PAGE_9,
        ANALYSIS_PAGE_10,
        ANALYSIS_PAGE_11,
        ANALYSIS_PAGE_12,
        ANALYSIS_PAGE_13,
        ANALYSIS_PAGE_14,
        ANALYSIS_PAGE_15,
        ANALYSIS_PAGE_MAX
    }

    /// <summary>
    /// Each member's value is its position (0, 1, 2), not the number in its name.
    /// </summary>
    public enum AnalysisZoomEnum : byte
    {
        ZOOM_ANALYSIS_8 = 0,
        ZOOM_ANALYSIS_4,
        ZOOM_ANALYSIS_2,
        ZOOM_ANALYSIS_MAX
    }

    /// <summary>
    /// Slot indexes for computed analysis values. AN_FREE_01 to AN_FREE_06 take 26 to 31, so
    /// ANALYSIS_INDEX_MAX and its alias ANA_INDEX_MAX are 32.
    /// </summary>
    public enum AnalysisIndex : byte
    {
        T_FLUE = 0,
        T_AIR,                      // T_STACK = T_FLUE - T_AIR
        T_DT,
        CNC_O2_GAS,
        CNC_CO_GAS,
        CNC_CO_GAS_refO2,
        CNC_NO_GAS,
        CNC_NO_GAS_refO2,
        CNC_CO2_T,
        LAMBDA,
        EXC_AIR,
        QS,
        ES,
        EC,
        ET,
        QS_HHV,
        ES_HHV,
        EC_HHV,
        ET_HHV,
        QT_HHV,                     // qt = es_hhv  + ec_hhv
        CNC_NOx_GAS,
        CNC_NOx_GAS_refO2,
        POISON_INDEX,
        CNC_CO_GAS_ref0,
        CNC_NO_GAS_ref0,
        CNC_NOx_GAS_ref0,
        AN_FREE_01,
        AN_FREE_02,
        AN_FREE_03,
        AN_FREE_04,
        AN_FREE_05,
        AN_FREE_06,

        ANALYSIS_INDEX_MAX,
        ANALYSIS_INDEX_INVALID = 0xFF,
        ANA_INDEX_MAX = ANALYSIS_INDEX_MAX
    }

    public enum AuxiliaryIndex : byte
    {
        T_MEAS_FLUE = 0,
        T_MEAS_AIR,
        T_MEAS_DT,
        P_MEAS_DRAFT,
        P_MEAS_DRAFT_RIF,   // Pa positive
        T_MEAS_DRAFT,
        P_MEAS_PRESSURE,
        CNC_CO_MAX,         // measurement of CO maximum
        AUX_FREE_01,
        AUX_FREE_02,
        AUX_FREE_03,
        AUX_FREE_04,
        AUX_FREE_05,
        AUX_FREE_06,
        AUX_FREE_07,
        AUX_FREE_08,
        AUX_FREE_09,

        AUXILIARY_INDEX_MAX,              // 17
        AUXILIARY_INDEX_INVALID = 0xFF,
    }

    /// <summary>
    /// Slots of EEPCFGANALYSIS.unit: gas units from 0, temperature 10, pressure 11, draft 12, altitude 13
    /// </summary>
    public enum ANALYSIS_INDEX : byte
    {
        /// <summary>
        /// 13 is the same value as MeasUnitConfig.Altitude. In that enum, gas slots run 0 to 9 and
        /// T, P and Pdraft are 10 to 12.
        /// </summary>
        ANA_INDEX_ALTITUDE = 13
    }

    /// <summary>
    /// Range of the auxiliary measures written to reports
    /// </summary>
    public enum ANALYSIS_AUX : byte
    {
        /// <summary>
        /// SOOT1 takes the first auxiliary slot (0) and OTHER1 the auxiliary count (17), so
        /// together they bracket every AuxiliaryIndex slot.
        /// </summary>
        ANA_AUX_SOOT1 = AuxiliaryIndex.T_MEAS_FLUE,
        ANA_AUX_OTHER1 = AuxiliaryIndex.AUXILIARY_INDEX_MAX
    }

    /// <summary>
    /// Last analysis measure of a K1 sample
    /// </summary>
    public enum MeasureCode : byte
    {
        /// <summary>
        /// Evaluates to 31, the value of AnalysisIndex.AN_FREE_06, and moves with
        /// ANALYSIS_INDEX_MAX if analysis slots are added or removed.
        /// </summary>
        MEASURE_STACK_CO_MAX = AnalysisIndex.ANALYSIS_INDEX_MAX - 1
    }

    /// <summary>
    /// Analyses of a K1 memory
    /// </summary>
    public enum e_IndexAnalysis : uint
    {
        ZERO = 0,
        ONE,
        TWO
    }

    public enum LogoFont : byte
    {
        FONT_BOOT_REGULAR24 = 0,
        FONT_BOOT_BOLD32,
    }

    /// <summary>
    /// Each member is a single bit, 0 to 5. The enum has no Flags attribute, so combine members
    /// with bitwise OR on the underlying uint and test them with AND.
    /// </summary>
    public enum EEpEnableMenu : uint
    {
        bEnaMenuCalGasEnable = (1 << 0),
        bEnaMenuCalVerifyEnable = (1 << 1),
        bEnaMenuCalOnSiteEnable = (1 << 2),
        bEnaMenuReminderEnable = (1 << 3),
        bEnaMenuMemory = (1 << 4),
        bEnaMenu10389 = (1 << 5)
    }

    /// <summary>
    /// Single-bit switches for bits 0 to 10 of a 16-bit word.
    /// </summary>
    public enum EEpEnablePrint : ushort
    {
        bEnaPrintStdTightness = (1 << 0),
        bEnaPrintStdDraft = (1 << 1),
        bEnaPrintStdAnalysis = (1 << 2),
        bEnaPrintStdNotes = (1 << 3),
        bEnaPrintAnalysisList = (1 << 4),
        bEnaPrintAnalysisMatrix = (1 << 5),
        bEnaPrintGraphics = (1 << 6),
        bEnaPrintBluetooth = (1 << 7),
        bEnaPrintNONUSARE = (1 << 8),
        bEnaPrintQrCode = (1 << 9),
        bEnaPrintIr = (1 << 10),
        /// <summary>
        /// 1025 sets bits 0 and 10, the same value as bEnaPrintStdTightness combined with
        /// bEnaPrintIr.
        /// </summary>
        bEnafree = 1025
    }

    /// <summary>
    /// These values run 0 to 4 one after another, not as powers of two like the menu and print
    /// enums.
    /// </summary>
    public enum EEpEnableDebugflags : byte
    {
        AZ_5s = 0,
        TURN_ON_USB = 1,
        PASSWORD_SKIP = 2,
        SHOW_DEBUG = 3,
        bEnaDebugCalPressCompTemp = 4
    }

    /// <summary>
    /// Order of the per-measure unit setting slots; MAX is 16.
    /// </summary>
    public enum MeasUnitConfig : byte
    {
        O2 = 0,
        CO,
        NO,
        SO2,
        NO2,
        CxHy,
        CO2T,
        CO2IR,
        H2S,
        NH3,
        T,
        P,
        Pdraft,
        Altitude,
        Speed,
        Free0,
        MAX
    }

    /// <summary>
    /// Units sit in consecutive groups where each group's Max is also the next group's Min, so unit
    /// u belongs to a group when Min &lt;= u &lt; Max. For example, pressure runs from hPa (10) to
    /// psi (16), and PressMax is 17, which is also m, the first altitude unit. Default (0) lies
    /// below every group.
    /// </summary>
    public enum MeasUnitType : byte
    {
        Default = 0,

        Min = 1,
        GasMin = Min,
        ppm = GasMin,
        mg_m3,
        mg_kWh,
        g_GJ,
        g_m3,
        g_kWh,
        pct,

        TempMin,
        oC = TempMin,
        oF,
        TempMax,

        PressMin = TempMax,
        hPa = PressMin,
        Pa,
        mbar,
        mmH2O,
        mmHg,
        inH2O,
        psi,
        PressMax,

        AltitudeMin = PressMax,
        m = AltitudeMin,
        ft,
        AltitudeMax,

        SpeedMin = AltitudeMax,
        m_s = SpeedMin,
        km_h,
        fpm,
        mph,
        SpeedMax,

        VoltageMin = SpeedMax,
        mV = VoltageMin,
        uV,
        VoltageMax,

        CurrentMin = VoltageMax,
        uA = CurrentMin,
        CurrentMax,

        /// <summary>
        /// OtherMin is 26 and is not itself a unit; kg_m3 follows at 27. ng_J (31) belongs to this
        /// group rather than the gas group, so OtherMax and Max are 32.
        /// </summary>
        OtherMin = CurrentMax,
        kg_m3,
        kg_kg,
        kJ_kg,
        dimensionless,
        ng_J,
        OtherMax,
        Max = OtherMax
    };

    public enum HWVersions : byte 
    {
        PRESS_SENS_MPX2010 = 1
    }

    /// <summary>
    /// Modes 0 to 2 are named, FREE0 to FREE4 fill 3 to 7, and DATALOGGER_MODE_MAX is 8.
    /// </summary>
    public enum DataloggerMode : byte
    {
        DATALOGGER_MODE_MANUAL = 0,
        DATALOGGER_MODE_AUTO,
        DATALOGGER_MODE_UNI10389,
        DATALOGGER_MODE_FREE0,
        DATALOGGER_MODE_FREE1,
        DATALOGGER_MODE_FREE2,
        DATALOGGER_MODE_FREE3,
        DATALOGGER_MODE_FREE4,
        DATALOGGER_MODE_MAX,
    }

    /// <summary>
    /// INLET_NOT_VALID (0xFF) is outside the two real inlets, 0 and 1.
    /// </summary>
    public enum DraftInletEnum : byte
    {
        PMINUS = 0,
        PPLUS,
        INLET_NOT_VALID = 0xFF
    }

    public enum AutozeroModeEnum : byte
    {
        AUTOZERO_MANUAL = 0,
        AUTOZERO_AUTO,
    }

    public enum AlarmModeEnum : byte
    {
        OFF = 0,
        MINIMUM,
        MAXIMUM,
    }

    /// <summary>
    /// SPEED_MAX (2) counts the real speeds, while NOT_VALID uses 0xFF.
    /// </summary>
    public enum IrSpeedEnum : byte
    {
        SPEED_SLOW = 0,
        SPEED_FAST,
        SPEED_MAX,
        NOT_VALID = 0xFF
    }
}
