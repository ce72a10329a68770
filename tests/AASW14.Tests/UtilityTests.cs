/*
 * Checks helpers in MITEVEX.Utility.Core: the inverted key text, byte stringification, tenths
 * splitting, the version-check timeout, and logging with its zipped archives. Logger is static, so
 * each logging test first calls Logging, which sets it up with Capture as the sink; the zip test
 * resets DatabaseFullPath at its end.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using MITEVEX.Utility.Core;
using Serilog;
using ILogEventSink = Serilog.Core.ILogEventSink;
using Serilog.Events;
using Xunit;

namespace AASW14.Tests
{
    public class UtilityTests
    {
        [Fact]
        public void LogInvertsKeyBytesIntoTheCrcAddon()
        {
            // frmStart's keys are 0: every byte becomes 0xFF, which is no UTF-8 text and goes out as '?'
            string addon = Utility.Log(0UL, 0UL);
            Assert.Equal("????????????????", Encoding.ASCII.GetString(Encoding.ASCII.GetBytes(addon)));
            // bytes are little endian, inverted, and trailing '^' are cut
            Assert.Equal("AB", Utility.Log(~0x5E5E5E5E5E5E4241UL));
        }

        /// <summary>
        /// Serves as the logger factory and its sink at once, so every event written by Logger
        /// lands in Events.
        /// </summary>
        class Capture : ISerilogCreator, ILogEventSink
        {
            public readonly List<LogEvent> Events = new List<LogEvent>();
            public long FileSizeLimit => 0;
            public int FileCountLimit => 0;
            public ILogger Create() => new LoggerConfiguration().MinimumLevel.Verbose().WriteTo.Sink(this).CreateLogger();
            public void Emit(LogEvent logEvent) => Events.Add(logEvent);
        }

        /// <summary>
        /// Starting and stopping the bug report right away leaves Logger set up for the test, with
        /// an optional database path.
        /// </summary>
        static Capture Logging(string databaseFullPath = null)
        {
            var capture = new Capture();
            Logger.Init("", Path.GetTempPath(), "log.txt", "com.txt", capture, SerilogConfig.e_LogEventLevel.Verbose, SerilogConfig.e_LogEventLevel.Verbose, databaseFullPath);
            Logger.BugReportStart();
            Logger.BugReportStop();
            return capture;
        }

        [Fact]
        public void LoggedPacketsAndTheirCallerAreKept()
        {
            var capture = Logging();
            Logger.IS("Sent", new byte[] { 1, 2 }, caller: "Send");

            LogEvent logged = capture.Events.Last();
            // The pkg property holds the bytes in Stringify's form, and Caller holds the name
            // passed in.
            Assert.Equal("\"Array length: 2-> 001.002\"", logged.Properties["pkg"].ToString());
            Assert.Equal("\"Send\"", logged.Properties["Caller"].ToString());
        }

        [Fact]
        public void LogsAreZippedAgainWithTheDatabase()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "log1.txt"), "line");
            File.WriteAllText(Path.Combine(folder, "data.db"), "db");
            Logging(Path.Combine(folder, "data.db"));
            // Points Logger at the temporary folder holding the log file and the database file.
            Logger.Folder = folder;

            using (var zipper = new LogZipper())
            {
                Assert.NotNull(zipper.ZipLastLog(false, false, false));
                // A second zip must succeed too, so the first one must not have removed what the
                // second needs.
                Assert.NotNull(zipper.ZipLastLog(false, false, false));
            }
            // Logger is static, so the database path is cleared before the folder is deleted.
            Logger.DatabaseFullPath = null;
            Directory.Delete(folder, true);
        }

        [Fact]
        public void VersionCheckScriptThatHangsTimesOut()
        {
            string scripts = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Scripts");
            Directory.CreateDirectory(scripts);
            string script = Path.Combine(scripts, "LatestVersionCheck.bat");
            // The script sleeps 10 seconds, and the chmod makes it runnable as a shell script
            // despite its .bat name.
            File.WriteAllText(script, "#!/bin/sh\nsleep 10\n");
            Process.Start("chmod", "+x " + script).WaitForExit();

            var sw = Stopwatch.StartNew();
            Assert.Contains("Timeout", Utility.LatestProtocolCheck("1", "AASW14"));
            // Getting back in under 8 seconds shows the check gave up on its own and did not wait
            // for the sleep.
            Assert.True(sw.ElapsedMilliseconds < 8000);
            Directory.Delete(scripts, true);
        }

        [Fact]
        public void StringifyFormatsCutsAndSeparates()
        {
            byte[] data = { 1, 2, 255 };
            Assert.Equal("Array length: 3-> 001.002.255", Utility.Stringify(data));
            // A limit of 2 prints two bytes and ends in "...", while the header still gives the
            // full length.
            Assert.Equal("Array length: 3-> 001.002...", Utility.Stringify(data, 2));
            // With the last flag set, the header is dropped and each byte ends with a dot.
            Assert.Equal("001.002.255.", Utility.Stringify(data, null, true));
            // A separator switches output to two-digit hex with no header.
            Assert.Equal("01 02 FF", Utility.Stringify(data, " "));
            Assert.Equal("", Utility.Stringify((byte[])null));
        }

        [Fact]
        public void TenthsAreSplitKeepingTheSign()
        {
            // -5 tenths gives "-0.5": the sign is kept even though the whole part is zero.
            Assert.Equal("-0.5", Utility.ValueIntegerify(-5) + Utility.ValueDecimalfy(-5, "."));
            Assert.Equal("-1.5", Utility.ValueIntegerify(-15) + Utility.ValueDecimalfy(-15, "."));
        }
    }
}
