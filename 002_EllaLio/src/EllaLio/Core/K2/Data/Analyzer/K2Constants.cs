/*
 * Holds one pattern byte and a set of version numbers, one for each data structure, as static
 * readonly fields that other code reads without making an instance.
 */
namespace EllaLio.Core.K2.Data.Analyzer
{
    public class K2Constants
    {
        /// <summary>
        /// These are static readonly rather than const, so their values are read at run time
        /// instead of being copied into the code of the assemblies that use them.
        /// </summary>
        public static readonly byte PATTERN = 0xAA;
        public static readonly byte USER_CFG_VERSION = 2;
        public static readonly byte ALARM_VERSION = 2;
        public static readonly byte MAINTENANCE_VERSION = 1;
        public static readonly byte COMB_VERSION = 1;
        public static readonly byte CALIB_VERSION = 1;
        public static readonly byte PLANT_VERSION = 1;
        public static readonly byte ANALYSIS_VERSION = 1;
        public static readonly byte CALCULATION_VERSION = 2;
        public static readonly byte DATA_OUTPUT_VERSION = 2;
        public static readonly byte RECORD_VERSION = 2;
        public static readonly byte SAMPLE_VERSION = 2;
    }
}
