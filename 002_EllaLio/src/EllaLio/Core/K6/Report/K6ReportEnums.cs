namespace EllaLio.Core.K6.Report
{
    /// <summary>
    /// Tightness test types as the K6 reports them
    /// </summary>
    public enum REPORT_REPORT_TIGHTNESS_ENUM : byte
    {
        /// <summary>
        /// Compared as bytes with Tightness.Type, so the member order fixes the codes 0 to 5.
        /// Reordering changes which rows bindTightness prints.
        /// </summary>
        REPORT_ENUM_TIGHTNESS_ACIRCUIT = 0,
        REPORT_ENUM_TIGHTNESS_ACIRCUIT_NORMAL,
        REPORT_ENUM_TIGHTNESS_ANORMAL,
        REPORT_ENUM_TIGHTNESS_INT_FREE,
        REPORT_ENUM_TIGHTNESS_EXT_CONT,
        REPORT_ENUM_TIGHTNESS_EXT_FREE
    }

    /// <summary>
    /// Altitude units of the K6 reports (index of Conversions.Unit_Altitude)
    /// </summary>
    public enum REPORT_ALTITUDE_UNIT_ENUM : byte
    {
        /// <summary>
        /// Compared with the altitudeMu byte in bindVelocity to enable rounding to hundreds.
        /// </summary>
        REPORT_ALTITUDE_UNIT_METERS = 0
    }
}
