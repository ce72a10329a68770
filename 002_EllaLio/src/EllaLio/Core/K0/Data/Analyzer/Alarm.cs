/*
 * Alarm kinds, numbered from ALARM_EMPTY (0). ALARM_TYPE_MAX is 16, one past ALARM_H2, so it works
 * as a count of alarm kinds.
 */
namespace EllaLio.Core.K0.Data.Analyzer
{
    #region Enum
    public enum ALARM_TYPE_ENUM
    {
        ALARM_EMPTY = 0,
        ALARM_O2,
        ALARM_CO,
        ALARM_NO,
        ALARM_NO2,
        ALARM_SO2,
        ALARM_CxHy,
        ALARM_H2S,
        ALARM_CO2IR,
        ALARM_PdiffInt,
        ALARM_PlowInt,
        ALARM_PlowExt,
        ALARM_T1,
        ALARM_T2,
        ALARM_NH3,
        ALARM_H2,

        ALARM_TYPE_MAX
    }

    #endregion Enum
}
