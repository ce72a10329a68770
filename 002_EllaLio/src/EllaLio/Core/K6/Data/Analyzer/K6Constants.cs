/*
 * Holds fixed byte constants: one pattern byte and a version number for each kind of stored block,
 * from user configuration and alarms through analysis, calculation, records and samples.
 */
namespace EllaLio.Core.K6.Data.Analyzer
{
    public class K6Constants
    {
        public static readonly byte PATTERN;

        public static readonly byte USER_CFG_VERSION;
        public static readonly byte ALARM_VERSION;
        public static readonly byte MAINTENANCE_VERSION;
        public static readonly byte COMB_VERSION;
        public static readonly byte CALIB_VERSION;
        public static readonly byte PLANT_VERSION;
        public static readonly byte ANALYSIS_VERSION;
        public static readonly byte CALCULATION_VERSION;
        public static readonly byte DATA_OUTPUT_VERSION;
        public static readonly byte RECORD_VERSION;
        public static readonly byte SAMPLE_VERSION;

        /// <summary>
        /// The fields are static readonly and assigned in this static constructor, so callers read
        /// them at run time on first use of the class instead of having the values compiled into
        /// their own code as const would do.
        /// </summary>
        static K6Constants()
        {
            PATTERN = 0xAA;

            USER_CFG_VERSION = 4;
            ALARM_VERSION = 2;
            MAINTENANCE_VERSION = 3;
            COMB_VERSION = 1;
            CALIB_VERSION = 1;
            PLANT_VERSION = 3;
            ANALYSIS_VERSION = 5;
            CALCULATION_VERSION = 4;
            DATA_OUTPUT_VERSION = 6;
            RECORD_VERSION = 4;
            SAMPLE_VERSION = 4;
        }
    }
}
