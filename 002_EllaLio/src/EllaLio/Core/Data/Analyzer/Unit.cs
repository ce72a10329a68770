/*
 * Unit codes for time, gas concentration, pressure and temperature, which are byte-sized, plus
 * int-backed altitude and velocity codes. Each group numbers its units from 0 and ends with a _MAX
 * member equal to its unit count, usable as a range bound. Aliases declared after _MAX reuse
 * existing values and add no units.
 */
namespace EllaLio.Core.Data.Analyzer
{
    #region Enum
    public enum UNIT_TIME_ENUM : byte
    {
        UNIT_TIME_s = 0,
        UNIT_TIME_min,
        UNIT_TIME_h,
        UNIT_TIME_MAX,
        /// <summary>
        /// MINUTES, UNIT_TIME_MINUTE and M are all 1, TIME_UNIT_SEC and S are 0, and H is 2.
        /// </summary>
        MINUTES = UNIT_TIME_min,
        UNIT_TIME_MINUTE = UNIT_TIME_min,
        TIME_UNIT_SEC = UNIT_TIME_s,
        S = UNIT_TIME_s,
        M = UNIT_TIME_min,
        H = UNIT_TIME_h
    }

    public enum UNIT_GAS_ENUM : byte
    {
        UNIT_ppm = 0,
        UNIT_mg_m3,
        UNIT_mg_kWh,
        UNIT_g_GJ,
        UNIT_g_m3,
        UNIT_g_kWh,
        UNIT_pct,
        UNIT_GAS_ng_J,
        UNIT_GAS_MAX
    }

    public enum UNIT_PRESS_ENUM : byte
    {
        UNIT_hPa = 0,
        UNIT_Pa,
        UNIT_mbar,
        UNIT_mmH2O,
        UNIT_mmHg,
        UNIT_inH2O,
        UNIT_psi,
        UNIT_PRESS_MAX,
        /// <summary>
        /// UNIT_P_mbar is an alias with value 2.
        /// </summary>
        UNIT_P_mbar = UNIT_mbar
    }

    public enum UNIT_TEMP_ENUM : byte
    {
        UNIT_TEMP_oC = 0,
        UNIT_TEMP_oF,
        UNIT_TEMP_MAX,
        CELCIUS = UNIT_TEMP_oC,
        FAHRENHEIT = UNIT_TEMP_oF
    }

    public enum UNIT_ALTITUDE_ENUM
    {
        UNIT_ALTITUDE_m = 0,
        UNIT_ALTITUDE_ft,
        UNIT_ALTITUDE_MAX
    }

    public enum UNIT_VELOCITY_ENUM
    {
        UNIT_VELOCITY_m_s = 0,
        UNIT_VELOCITY_km_h,
        UNIT_VELOCITY_fpm,
        UNIT_VELOCITY_mph,
        UNIT_VELOCITY_MAX
    }
    #endregion Enum
}
