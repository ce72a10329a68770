namespace EllaLio.Core.Data.Models
{
    /// <summary>
    /// Datalogger values shared by the session managers
    /// </summary>
    public static class DataLoggerCommon
    {
    }
}
