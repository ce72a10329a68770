/*
 * Byte enums for datalogger modes, numbered implicitly from 0 (DATA_LOGGER_MODE_TODO is 9), and
 * for flow units.
 */
namespace EllaLio.Core.Data.Analyzer
{
    public enum e_DataLoggerModesU : byte
    {
        DATA_LOGGER_UNDEFINED = 0,
        DATA_LOGGER_MANUAL,
        DATA_LOGGER_UNI10389,
        DATA_LOGGER_BImSchV,
        DATA_LOGGER_DATALOGGER,
        DATA_LOGGER_PERIODIC,
        DATA_LOGGER_ATESTATION,
        DATA_LOGGER_SNAPSHOT,
        DATA_LOGGER_UNI10389_2,
        DATA_LOGGER_MODE_TODO
    }

    /// <summary>
    /// UNIT_TIME_lmin is 0 and UNIT_TIME_MAX is 1; MAX marks the end of the list rather than a
    /// unit.
    /// </summary>
    public enum UNIT_FLOW_ENUM : byte
    {

        UNIT_TIME_lmin = 0,
        UNIT_TIME_MAX
    }

}
