/*
 * Defines byte-backed enumerations for measurement channels, sensor codes, models and gases,
 * status codes, and settings for reports, tightness tests, thermal power, printers, operators,
 * Pitot probes and passwords. Apart from a few sentinels and the printer model codes, no member
 * has an explicit value, so each value is the member's zero-based position. Inserting or
 * reordering a member shifts every later value. Most enums end in a MAX-style member that equals
 * the count of the members before it.
 */
namespace EllaLio.Core.K1 {

    /// <summary>
    /// DUMMY takes 0 and the 72 entries from DUMMY to V_PRESS_H_01Pa fill 0 to 71, so MAX is 72.
    /// </summary>
    public enum MeasureType : byte
    {
        DUMMY,
        V_IN,
        V_BAT,
        V_RTC,
        V_ADC_EXT_MOD_SELECTION,
        V_TFLUE,
        V_PRESS_H,
        V_O2_GAS,
        V_CO_SEN,
        V_CO_AUX,
        V_NOx,
        V_RTD_SPAN,
        V_RTD_ZERO,
        V_RTD_GND,
        I_O2_GAS,
        I_CO_SEN,
        I_CO_AUX,
        I_NOx,
        T_ADC,
        T_INSTR,
        T_FLUE,
        T_AIR,
        T_DT,
        T_MEAS_FLUE,
        T_MEAS_AIR,
        T_MEAS_DT,
        T_AZ,
        CNC_O2_GAS,
        CNC_CO_GAS,
        CNC_CO_GAS_ref0,
        CNC_CO_GAS_refO2,
        CNC_MEAS_CO_GAS,
        CNC_CO_MAX,
        CNC_NO_GAS,
        CNC_NO_GAS_ref0,
        CNC_NO_GAS_refO2,
        CNC_CO2_T,
        LAMBDA,
        EXC_AIR,
        QS,
        ES,
        M_AIR,
        M_FLUE,
        V_ZERO_PRESS,
        V_ZERO_PRESS_01Pa,
        T_ZERO_01Pa,
        T_INSTR_PCOMP,
        P_MEAS_DRAFT,
        P_MEAS_DRAFT_RIF,
        T_MEAS_DRAFT,
        P_MEAS_PRESSURE,
        P_ATM,
        X_AIR,
        X_FLUE,
        T_DEW,
        X_RES,
        Q_LAT,
        Q_LAT_COND,
        EC,
        ET,
        QS_HHV,
        ES_HHV,
        EC_HHV,
        ET_HHV,
        QT_HHV,
        CNC_NOx_GAS,
        CNC_NOx_GAS_ref0,
        CNC_NOx_GAS_refO2,
        RHO_FLUE,
        POISON_INDEX,
        ALTITUDE,
        V_PRESS_H_01Pa,
        MAX
    }

    /// <summary>
    /// AACSE50 to AACSE70 take 0 to 6 and CODE_MAX is 7. CODE_INVALID is pinned at 255, well above
    /// CODE_MAX, so a bound check against CODE_MAX also rejects it.
    /// </summary>
    public enum SensorCode : byte
    {
        AACSE50,
        AACSE54,
        AACSE58,
        AACSE60,
        AACSE64,
        AACSE67,
        AACSE70,
        CODE_MAX,
        CODE_INVALID = 255
    }

    /// <summary>
    /// The 33 models take 0 to 32, so MODEL_MAX is 33.
    /// </summary>
    public enum SensorModel : byte
    {
        MODEL_5FO,
        MODEL_A5F,
        MODEL_5NF,
        MODEL_O2C2,
        MODEL_O2C3,
        MODEL_5SFF,
        MODEL_5ND,
        MODEL_5F,
        MODEL_5MF,
        MODEL_NP17,
        MODEL_COCX,
        MODEL_HCO2,
        MODEL_INP20CO2T,
        MODEL_INP20CO2P,
        MODEL_INP20CO2V,
        MODEL_TGS2611,
        MODEL_H2SA1,
        MODEL_LUM6511_CO2,
        MODEL_LUM6511_CO,
        MODEL_LUM6511_CH4,
        MODEL_NO_AE,
        MODEL_LFO2_A4,
        MODEL_4OXLL,
        MODEL_O2M_100,
        MODEL_S_4OX,
        MODEL_COAX,
        MODEL_GS_4NH3_300,
        MODEL_O2A2NI,
        MODEL_GS_4COF,
        MODEL_GS_4NO,
        MODEL_NE4_NO,
        MODEL_NO_A1,
        MODEL_4OXV,
        MODEL_MAX
    }

    /// <summary>
    /// The named gases take 0 to 8 and FREE1 to FREE7 take 9 to 15, so GAS_MAX is 16. The trailing
    /// comma and semicolon are legal C# and change no value.
    /// </summary>
    public enum SensorGas : byte
    {
        O2,
        CO,
        NO,
        SO2,
        NO2,
        CxHy,
        CO2IR,
        H2S,
        NH3,
        FREE1,
        FREE2,
        FREE3,
        FREE4,
        FREE5,
        FREE6,
        FREE7,
        GAS_MAX,
    };

    /// <summary>
    /// There is no count member, and AZ_INVALID is the highest value at 25. Each prefix forms a
    /// contiguous block; for example, the MEAS_ entries run from MEAS_ABSENT = 4 to MEAS_AZ_ERR =
    /// 12.
    /// </summary>
    public enum Status : byte
    {
        SENS_ABSENT,
        SENS_OK,
        SENS_UNKNOWN,
        SENS_WRONG_POS,
        MEAS_ABSENT,
        MEAS_OK,
        MEAS_OK_LOW,
        MEAS_OK_HIGH,
        MEAS_ERR,
        MEAS_LIM_INF,
        MEAS_LIM_SUP,
        MEAS_AZ_RUN,
        MEAS_AZ_ERR,
        ADC_LIM_INF,
        ADC_LIM_SUP,
        CAL_ABSENT,
        CAL_OK,
        CAL_ERR_ADC,
        CAL_ERR_CRC_ID,
        CAL_ERR_CRC_CAL_ONSITE,
        CAL_ERR_CRC_CAL,
        CAL_ERR_CRC_CAL_NONE,
        CAL_TCOMP_ABSENT,
        AZ_ERR,
        AZ_OUTRANGE,
        AZ_INVALID
    };

    public enum ReportTypeEnum : byte
    {
        REPORT_PARTIAL,
        REPORT_FULL,
        REPORT_TOTAL,
        REPORT_MAX
    };

    public enum ReportDateTimeEnum : byte
    {
        REPORT_DATETIME_AUTO,
        REPORT_DATETIME_MANUAL,
        REPORT_DATETIME_MAX
    };

    /// <summary>
    /// N_0 to N_5 equal 0 to 5, and N_MAX is 6.
    /// </summary>
    public enum RowInfoServiceEnum : byte
    {
        N_0,
        N_1,
        N_2,
        N_3,
        N_4,
        N_5,
        N_MAX
    };

    /// <summary>
    /// TYPE_FREE0 to TYPE_FREE2 take 5 to 7, so TYPE_MAX is 8.
    /// </summary>
    public enum TightnessTypeEnum : byte
    {
        TYPE_TRGI_100L,
        TYPE_TRGI_100_200L,
        TYPE_TRGI_200L,
        TYPE_UNI_11137,
        TYPE_UNI_7129,
        TYPE_FREE0,
        TYPE_FREE1,
        TYPE_FREE2,
        TYPE_MAX
    }

    public enum TightnessInstal : byte
    {
        INDOOR,
        OUTDOOR
    }

    public enum TightnessSpecie : byte
    {
        HOME_7th,
        INDUSTRIAL_6th
    }

    public enum TightnessGasEnum : byte
    {
        GAS_AIR,
        GAS_COMB
    }

    public enum TightnessCombEnum : byte
    {
        COMB_NAT_GAS,
        COMB_LPG
    }

    public enum TightnessCountryEnum : byte
    {
        TIGHTNESS_NONE,
        TIGHTNESS_ITA,
        TIGHTNESS_GER,
        TIGHTNESS_FRA,
        TIGHTNESS_COUNTRY_MAX
    }

    /// <summary>
    /// The three error entries take 0, 1 and 2, while TYPE_DEF is pinned at 0xFF (255), apart from
    /// them.
    /// </summary>
    public enum Uni11137Type : byte
    {
        AIR_GAS_ERR,
        NATURAL_GAS_ERR,
        GPL_GAS_ERR,
        TYPE_DEF = 0xFF
    }

    public enum ThermalPwrTypeEnum : byte
    {
        THERMAL_PWR_TYPE_FLOW,
        THERMAL_PWR_TYPE_COUNT,
        THERMAL_PWR_TYPE_MAX
    };

    public enum ThermalPwrModeEnum : byte
    {
        THERMAL_PWR_MODE_MANUAL,
        THERMAL_PWR_MODE_MEASURE,
        THERMAL_PWR_MODE_MAX
    };

    public enum PrinterTypeEnum : byte
    {
        PRINTER_NONE,
        PRINTER_BLUETOOTH,
        PRINTER_IR,
        PRINTER_MAX
    };

    /// <summary>
    /// The explicit codes 0x00 to 0x03 equal the implicit positions, so PRINTER_MODEL_MAX follows
    /// at 4.
    /// </summary>
    public enum PrinterModelEnum : byte
    {
        PRINTER_MODEL_UNDEFINED = 0x00,
        PRINTER_MODEL_EXTECH = 0x01,
        PRINTER_MODEL_SPP_R200 = 0x02,
        PRINTER_MODEL_MPT_II = 0x03,
        PRINTER_MODEL_MAX
    };

    public enum OperatorEnum : byte
    {
        OPERATOR_0,
        OPERATOR_1,
        OPERATOR_2,
        OPERATOR_3,
        OPERATOR_MAX
    };

    public enum PitotTckEnum : byte
    {
        PITOT_TcK_PITOT,
        PITOT_TcK_PROBE,
        PITOT_TcK_MAX
    };

    public enum PitotGasEnum : byte
    {
        PITOT_GAS_AIR,
        PITOT_GAS_SMOKE,
        PITOT_GAS_MAX
    };

    /// <summary>
    /// The eight password slots take 0 to 7, so PASSWORD_MAX is 8.
    /// </summary>
    public enum PasswordEnum : byte
    {
        PASSWORD_CALIB_STD,				// Calibrazione standard
        PASSWORD_CALIB_GAS,				// Calibrazione bombola
        PASSWORD_CALIB_ONSITE,			// Calibrazione double point
        PASSWORD_CALIB_VERIFY,			// Verifica di calibrazione
        PASSWORD_REMINDER,				// Reminder
        PASSWORD_FREE_1,				// Password programmabile #1
        PASSWORD_FREE_2,				// Password programmabile #2
        PASSWORD_FREE_3,				// Password programmabile #3
        PASSWORD_MAX
    };

    /// <summary>
    /// Being internal, this enum is visible only inside its own assembly. Item0 to Item6 equal 0 to
    /// 6, and there is no count member.
    /// </summary>
    internal enum InternalIndex : byte
    {
        Item0, Item1, Item2, Item3, Item4, Item5, Item6
    };

}
