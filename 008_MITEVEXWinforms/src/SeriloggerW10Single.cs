/*
 * Builds a Serilog logger with a console sink and a rolling file sink, each filtered by
 * Logger.LogLevel, installs it as the static Serilog.Log logger and writes a separator banner.
 */
using System;
using MITEVEX.Utility.Core;
using Serilog;

namespace MITEVEX.Winforms
{
    public class SeriloggerW10Single : ISerilogCreator
    {
        /// <summary>
        /// 140 * 1024 * 1024 = 146,800,640 bytes per file before it rolls.
        /// </summary>
        public long FileSizeLimit => (long)(140 * 1024 * 1024 * 1.0);// Default size limit 140 MB
        public int FileCountLimit => 21; // Default retained file count
        public Serilog.ILogger Create()
        {
            // Verbose at the root lets every event reach both sub-loggers, where the
            // Logger.LogLevel switch does the actual filtering.
            Serilog.ILogger logger = new Serilog.LoggerConfiguration()
                   .MinimumLevel.Verbose()
                   .Enrich.WithProperty(nameof(Logger.Prefix), Logger.Prefix)
                   .WriteTo.Logger(x => x.WriteTo.Console(outputTemplate: Logger.OutputTemplate).MinimumLevel.ControlledBy(Logger.LogLevel))
                   .WriteTo.Logger(x => x.WriteTo.File(Logger.FullPath, outputTemplate: Logger.OutputTemplate
                   , fileSizeLimitBytes: FileSizeLimit, retainedFileCountLimit: FileCountLimit, rollingInterval: (RollingInterval)Logger.RollingInterval).MinimumLevel.ControlledBy(Logger.LogLevel))
                   .CreateLogger();
            // From here on, static Serilog.Log calls, including the banner below, go to this
            // logger.
            Serilog.Log.Logger = logger;
            Serilog.Log.Fatal("");
            Serilog.Log.Fatal("=============UPDATE=================");
            Serilog.Log.Fatal("");
            Serilog.Log.Verbose($"Created {nameof(SeriloggerW10Single)} Log to {{path}}", this, Logger.FullPath);
            return logger;
        }
    }
}
