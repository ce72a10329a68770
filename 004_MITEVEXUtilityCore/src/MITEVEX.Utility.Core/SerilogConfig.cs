/*
 * Two enums whose members repeat, in the same order, Serilog's LogEventLevel and RollingInterval
 * value names.
 */
namespace MITEVEX.Utility.Core
{
    public class SerilogConfig
    {
        public enum e_LogEventLevel
        {
            Verbose,
            Debug,
            Information,
            Warning,
            Error,
            Fatal
        }

        public enum e_RollingInterval
        {
            Infinite,
            Year,
            Month,
            Day,
            Hour,
            Minute
        }
    }
}
