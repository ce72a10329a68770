/*
 * Byte-sized commands that stop, start, pause or restart the analysis datalogger, numbered 0 to 3.
 */
namespace EllaLio.Core.Data.Analyzer
{
    public enum e_AnalysisDataloggerCmd : byte
    {

        Stop=0,
        Start=1,
        Pause=2,
        RestartFromPause=3
    }
}
