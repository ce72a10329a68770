/*
 * Runs LangExporter.exe as a child process in a fresh temporary folder that holds lang_EN.txt and
 * lang_PT.txt, then checks its exit code and the lang.csv it writes there. Under Mono the exe is
 * started through mono.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace AASW14.Tests
{
    public class LangExporterTests : IDisposable
    {
        /// <summary>
        /// A unique folder per test instance; Dispose deletes it, and a failed delete is ignored.
        /// </summary>
        readonly string _dir = Path.Combine(Path.GetTempPath(), "langexp_" + Guid.NewGuid().ToString("N"));

        public LangExporterTests()
        {
            Directory.CreateDirectory(_dir);
            // EN has codes 1, 2 and 5 plus a comment line, and PT has 1 and 3, so codes 3 and 4
            // are missing in EN and 2, 4 and 5 are missing in PT.
            File.WriteAllLines(Path.Combine(_dir, "lang_EN.txt"), new[] { "1 Hello", "// comment", "2 World", "5 Five" });
            File.WriteAllLines(Path.Combine(_dir, "lang_PT.txt"), new[] { "1 Ola", "3 Tres" });
        }

        public void Dispose()
        {
            try { Directory.Delete(_dir, true); } catch { }
        }

        int Run(params string[] args)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LangExporter.exe");
            bool mono = Type.GetType("Mono.Runtime") != null;
            // Every argument is quoted, and under Mono the exe path comes first.
            var info = new ProcessStartInfo(mono ? "mono" : exe, string.Join(" ", (mono ? new[] { exe } : new string[0]).Concat(args).Select(a => "\"" + a + "\"")))
            {
                WorkingDirectory = _dir,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            using (var p = Process.Start(info))
            {
                // Sends one empty line and then closes input, so a read from console input gets a
                // line and then end of stream.
                p.StandardInput.WriteLine();
                p.StandardInput.Close();
                // Reads all output before WaitForExit, so that a full output pipe cannot block the
                // child.
                p.StandardOutput.ReadToEnd();
                Assert.True(p.WaitForExit(60000));
                return p.ExitCode;
            }
        }

        string[] Csv() => File.ReadAllLines(Path.Combine(_dir, "lang.csv"));

        [Fact]
        public void ExportsEveryLanguageFileIntoOneRowPerCode()
        {
            Assert.Equal(0, Run(_dir));
            string[] csv = Csv();
            string[] header = csv[0].Split(';');
            Assert.Equal(new[] { "EN", "PT" }, header.OrderBy(h => h).ToArray());
            // A header row plus one row per code from 1 to 5, including codes that no file has.
            // Example: row 3 in the EN column is "0003 ", the code padded to four digits with
            // empty text.
            Assert.Equal(6, csv.Length);
            int en = Array.IndexOf(header, "EN"), pt = Array.IndexOf(header, "PT");
            Assert.Equal("0001 Hello", csv[1].Split(';')[en]);
            Assert.Equal("0001 Ola", csv[1].Split(';')[pt]);
            Assert.Equal("0003 ", csv[3].Split(';')[en]);
            Assert.Equal("0005 Five", csv[5].Split(';')[en]);
        }

        [Fact]
        public void RangeAndFilterLimitRowsAndLanguages()
        {
            // Arguments are the folder, codes 2 to 3, and filter "pt": only the PT column remains,
            // each cell followed by ';', and code 2 has empty text.
            Assert.Equal(0, Run(_dir, "2", "3", "pt"));
            Assert.Equal(new[] { "PT", "0002 ;", "0003 Tres;" }, Csv());
        }

        [Fact]
        public void NoArgumentPrintsUsageAndReturns2()
        {
            // With no folder given, the exit code must be 2 and no CSV may be written.
            Assert.Equal(2, Run());
            Assert.False(File.Exists(Path.Combine(_dir, "lang.csv")));
        }
    }
}
