namespace EllaLio.Core.K0.Data.Analyzer
{
    /// <summary>
    /// PATTERN is the marker byte the configuration structs carry in their pattern field; each
    /// *_VERSION byte names a layout revision of the matching K0 struct.
    /// </summary>
    public class K0Constants
    {
        public static readonly byte PATTERN = 0xAA;

        // Configuration K0
        public static readonly byte USER_CFG_VERSION = 3;
        // Alarm threshold K0
        public static readonly byte ALARM_VERSION = 2;
        // Maintenance
        public static readonly byte MAINTENANCE_VERSION = 2;
        // Combustibili
        public static readonly byte COMB_VERSION = 1;
        // Calibration
        public static readonly byte CALIB_VERSION = 1;
        // Plant
        public static readonly byte PLANT_VERSION = 3;
        // Analysis
        public static readonly byte ANALYSIS_VERSION = 5;
        // Calculation
        public static readonly byte CALCULATION_VERSION = 3;
        // Data Output
        public static readonly byte DATA_OUTPUT_VERSION = 6;
        // Record
        public static readonly byte RECORD_VERSION = 3;
        // DataLogger sample
        public static readonly byte SAMPLE_VERSION = 3;
    }
}
