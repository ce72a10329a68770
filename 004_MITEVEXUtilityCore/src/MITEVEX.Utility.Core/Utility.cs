/*
 * Static helpers that check remote release indexes and cache update packages, convert structs to
 * and from raw byte or 16-bit word arrays, format byte arrays, fixed-point shorts and multi-line
 * text for display, wrap JSON and BSON serialization, convert epoch seconds and temperatures, run
 * an external version-check script and take a lock with a timeout. The update path starts in
 * GetLatestSoftwareVersion, which asks GetSoftwareVersion for a release from two index addresses
 * in turn, compares protocol numbers, then either reuses a matching folder under the temp
 * directory or downloads and extracts the package there. ToRawByte and FromRawByte form a
 * marshaling pair, and ToRawUshortReversed and FromRawUshortReversed undo each other on top of
 * them. Every member is static and no field is shared, so the only state between calls is on disk,
 * in the per-product temp folder and the temp download file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
#nullable enable

namespace MITEVEX.Utility.Core
{
    public class Utility
    {

        /// <summary>
        /// Returns the folder holding the executing assembly; any exception while reading its
        /// location yields an empty string instead of propagating.
        /// </summary>
        public static string? GetCurrentDirectory()
        {
            try { return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location); } catch { return ""; }
        }

        public static string GetAppDataDirectory()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        }


        /// <summary>
        /// Builds a comma-separated column list, prefixing each column with "table." only when a
        /// table name is given: ("t", ["a","b"]) gives "t.a,t.b", and ("", ["a","b"]) gives "a,b".
        /// </summary>
        public static string Join(string tableName, string[] columns)
        {
            List<string> columnsFullName = new();
            foreach (var column in columns)
                if (!String.IsNullOrEmpty(tableName))
                    columnsFullName.Add(tableName + "." + column);
                else
                    columnsFullName.Add(column);

            return string.Join(",", columnsFullName.ToArray());
        }

        /// <summary>
        /// Writes a fixed Updater, with FW and MITEVEX release lists, as compact JSON to path,
        /// overwriting any existing file; this is the same Updater shape that GetSoftwareVersion
        /// deserializes.
        /// </summary>
        public static void SetLatestSoftwareVersions(string path)
        {
            var latests = new Updater()
            {

                FW = new List<Release> { new Release () { ProductCode = "PBQ4HP35", CurrentVersion = "11.03.2024" },
                    new Release () { ProductCode = "PASRTKY4", CurrentVersion = "09.09.2024" },
                    new Release () { ProductCode = "KC55MPFF", CurrentVersion = "09.16.2024" },
                    new Release () { ProductCode = "U1LF9JWT", CurrentVersion = "05.28.2024" },
                    new Release () { ProductCode = "LZRLBUCD", CurrentVersion = "09.09.2024" },
                    new Release () { ProductCode = "QVJNGV3D", CurrentVersion = "10.17.2024" }
                },

                MITEVEX = new List<Release> { new Release () { ProductCode = "BE4SX3Q6", CurrentVersion = "11.12.2024", CurrentProtocol = "1.0.3", URL = "https://downloads.example/v1.0.3.zip" },
                    new Release () { ProductCode = "YJ19T2Y5", CurrentVersion = "09.10.2024", CurrentProtocol = "1.0.4800", URL = "https://mirror.example/Repository/raw/30e594bc41bd09b720bf9d80b554dd1bb00fb1c7/Software/1.0.4800/PRJ.4800.STM32F205.Release.zip" }
                }

            };

            File.WriteAllText(path, Utility.SerializeObject(latests));
        }

        /// <summary>
        /// Returns a local folder holding the newest package for productCode when the remote
        /// release's protocol number is higher than currentProtocol, or null when the protocol
        /// can't be parsed, no release is found, the local one isn't older or the archive is empty.
        /// </summary>
        public static string? GetLatestSoftwareVersion(string productCode, string currentProtocol, CancellationTokenSource? cancel)
        {
            if (!int.TryParse(currentProtocol, out int currentProtocolParsed))
            {
                Logger.E($"GetLatestSoftwareVersion [{productCode}] Protocol : [{currentProtocol}] can't be parsed", null, nameof(Utility));
                return null;
            }

            Release? currentRelease = null;

            // The indexes are tried in order and ??= skips the second request once the first has
            // returned a release; GetSoftwareVersion returns null on any error, so a failed first
            // source falls through to the second.
            currentRelease ??= GetSoftwareVersion(productCode, "https://updates.example/Updates/updates.json");

            currentRelease ??= GetSoftwareVersion(productCode, "https://mirror.example/Repository/raw/main/Updates/updates.json");
            if (currentRelease == null)
            {
                Logger.D($"GetLatestSoftwareVersion [{productCode}] Protocol : [{currentProtocol}] not found on any remote repository", nameof(Utility));
                return null;
            }
            //if protocol >= latest then quit ... because it is the latest, nothing to get 
            if (currentProtocolParsed >= currentRelease.CurrentProtocolParsed)
            {
                Logger.D($"GetLatestSoftwareVersion [{productCode}] Protocol : [{currentProtocol}] [{currentProtocolParsed}] isn't older than already latest [{currentRelease.CurrentProtocolParsed}", nameof(Utility));
                return null;
            }


            //download the file
            var found = false;
            string fileName = null;
            // Each product gets its own cache folder under the temp directory, and that folder is
            // both searched for earlier extractions and used as the extraction target below.
            string newPath = Path.Combine(Path.GetTempPath(), productCode);

            if (!Directory.Exists(newPath)) Directory.CreateDirectory(newPath);

            // Among matching subfolders, one whose name before its first '_' parses to the latest
            // protocol number is reused; any other folder with a numeric prefix is deleted, with
            // errors ignored, and names with no '_' or a non-numeric prefix are left alone.
            foreach (string ff in Directory.GetDirectories(newPath, "*" + productCode + "*", SearchOption.TopDirectoryOnly))
            {
                var dd = Path.GetFileName(ff);
                var ix = dd.IndexOf('_');
                if (ix > 0)
                {
                    if (int.TryParse(dd.Remove(ix), out var newp))
                    {
                        if (newp == currentRelease.CurrentProtocolParsed)
                        {
                            fileName = ff;
                            found = true;
                            break;
                        }
                        else try { Directory.Delete(ff, true); } catch { }
                    }
                }
            }


            if (found)
            {
                Logger.D($"GetLatestSoftwareVersion [{productCode}] Protocol : [{currentProtocol}]  Already downloaded [{fileName}", nameof(Utility));
                return fileName;
            }

            Logger.D($"GetLatestSoftwareVersion [{productCode}] Protocol : [{currentProtocol}] Downloading [{currentRelease.URL}", nameof(Utility));
            var tempFile = (string)null;
            // The download and extraction are not inside a try block, so network, file and zip
            // errors reach the caller.
            using (WebClient webClient = new())
            {
                using (Stream stream = webClient.OpenRead(currentRelease.URL))
                using (new StreamReader(stream))
                {
                    using (FileStream file = new(Path.GetTempFileName(), FileMode.Create))
                    {

                        var bytesRead = 0;
                        var buffer = new byte[1024];

                        // Copies the response in 1 KB chunks so cancellation is checked between
                        // reads; a cancel request throws ThreadInterruptedException and leaves the
                        // partly written temp file behind.
                        while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            if (cancel?.IsCancellationRequested == true) throw new ThreadInterruptedException("GetLatestSoftwareVersion Download canceled");
                            file.Write(buffer, 0, bytesRead);
                            buffer = new byte[1024];
                        }
                        tempFile = file.Name;
                    }
                }
            }


            if (string.IsNullOrWhiteSpace(tempFile))
            {
                Logger.E($"GetLatestSoftwareVersion [{productCode}] Protocol : [{currentProtocol}] Download failed", null, nameof(Utility));
                return null;
            }

            //zip folder pexists
            Logger.D($"GetLatestSoftwareVersion [{productCode}] Protocol : [{currentProtocol}] Downloaded [{tempFile}", nameof(Utility));
            using (var archive = ZipFile.OpenRead(tempFile))
            {
                // Only a non-empty archive is extracted; the returned path joins the cache folder
                // with the directory part of the first entry, which is the cache folder itself
                // when that entry sits at the archive root.
                if (archive.Entries?.Count != null && archive.Entries?.Count > 0)
                {
                    ZipFile.ExtractToDirectory(tempFile, newPath);
                    newPath = Path.Combine(newPath, Path.GetDirectoryName(archive.Entries[0].FullName));
                }
                else
                    newPath = null;
            }
            // Runs after the using block so the archive handle is closed before the temp file is
            // deleted.
            File.Delete(tempFile);

            Logger.D($"GetLatestSoftwareVersion [{productCode}] Protocol : [{currentProtocol}] Extracted to [{newPath}", nameof(Utility));
            return newPath;

        }

        /// <summary>
        /// Compares two byte arrays element by element: two nulls are equal, a single null or a
        /// length difference gives false.
        /// </summary>
        public static bool ArrayCompare(byte[] rawData, byte[] checl)
        {
            if (rawData == null && checl == null) return true;
            if (rawData?.Length != checl?.Length) return false;
            for (int i = 0; i < rawData.Length; i++) if (rawData[i] != checl[i]) return false;
            return true;
        }

        /// <summary>
        /// Throws when the packed bytes differ from the expected bytes, after writing both arrays
        /// to the console in the decimal form of Stringify so the mismatch can be read.
        /// </summary>
        public static void CheckStructPack(object caller, byte[] rawData, byte[] checl)
        {
            if (!ArrayCompare(rawData, checl))
            {
                Console.WriteLine("rawData: " + Utility.Stringify(rawData));
                Console.WriteLine("checl: " + Utility.Stringify(checl));
                throw new Exception("Struct packing failed. " + caller?.ToString());
            }
        }


        /// <summary>
        /// Downloads one JSON release index, deserializes it as an Updater and returns the first
        /// entry of its MITEVEX list whose ProductCode matches exactly; the FW list is not
        /// searched.
        /// </summary>
        private static Release? GetSoftwareVersion(string productCode, string theURL)
        {
            try
            {
                Logger.D($"GetSoftwareVersion [{productCode}] get latest software version from repo at [{theURL}", nameof(GetSoftwareVersion));
                using var webClient = new System.Net.WebClient();
                using var stream = webClient.OpenRead(theURL);
                using var reader = new StreamReader(stream);
                Updater latests = Utility.DeserializeObject<Updater>(reader.ReadToEnd());
                foreach (var latest in latests.MITEVEX)
                    if (latest.ProductCode == productCode) return latest;
            }
            catch (Exception ex)
            {
                // Any failure, including network errors, bad JSON or a missing list, is logged
                // here and turned into a null result.
                Logger.E($"GetSoftwareVersion [{productCode}] Protocol : [] Halt! Get software [{ex.Message}", null, nameof(GetSoftwareVersion));
            }
            return null;
        }





        /// <summary>
        /// Counts occurrences of Environment.NewLine, stepping past each match so the two-character
        /// Windows separator is counted once; with that separator "a\r\nb\r\n" gives 2, and null or
        /// empty text gives 0.
        /// </summary>
        public static int RowsNumberEOF(string text)
        {
            try
            {

                if (string.IsNullOrEmpty(text)) return 0;
                int total = 0;
                int lineIndex = 0;
                int nl = Environment.NewLine.Length;

                while ((lineIndex = text.IndexOf(Environment.NewLine, lineIndex)) >= 0)
                {
                    total++;
                    lineIndex += nl;
                }

                return total;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// A text with n line separators has n + 1 rows, so an empty string still counts as one
        /// row.
        /// </summary>
        public static int TextRowsNumber(string text)
        {
            return RowsNumberEOF(text) + 1;
        }

        /// <summary>
        /// Recursively forces text to exactly rows rows: short text gets newlines appended, long
        /// text has its last separator replaced by a space; with "\n" as the separator, ("a\nb\nc",
        /// 2) becomes "a\nb c".
        /// </summary>
        public static string RowPad(string val, int rows)
        {
            if (TextRowsNumber(val) < rows) return RowPad(val + Environment.NewLine, rows);
            if (TextRowsNumber(val) > rows)
            {
                var ind = val.LastIndexOf(Environment.NewLine);
                return RowPad(val.Remove(ind) + " " + val.Substring(ind + Environment.NewLine.Length), rows);
            }
            return val;
        }





        /// <summary>
        /// Formats bytes as three-digit decimals joined by dots, optionally stopping at cut
        /// elements: {1,2,3} with cut 2 gives "Array length: 3-&gt; 001.002...".
        /// </summary>
        public static string Stringify(byte[] comm, int? cut = null, bool noHeader = false)
        {

            var rezult = "";
            if (comm == null) return rezult;
            if (!noHeader)
                rezult = "Array length: " + comm.Length + "-> ";

            int i;
            for (i = 0; i < comm.Length; i++)
            {
                if (cut != null && i >= cut) break;
                rezult += comm[i].ToString("D3") + ".";
            }
            // The trailing dot is trimmed only when the header is shown; with noHeader each value
            // keeps its dot.
            if (!noHeader)
                rezult = rezult.Trim('.');

            // "..." is added whenever the loop ends with i equal to cut, which also happens when
            // the array length equals cut.
            if (i == cut) rezult += "...";

            return rezult;
        }


        /// <summary>
        /// Formats bytes as two-digit hex joined by sep, with no separator after the last byte:
        /// {0x0A, 0xFF} with "-" gives "0A-FF".
        /// </summary>
        public static string Stringify(byte[] comm, string sep)
        {
            var rezult = "";
            for (int i = 0; i < comm.Length - 1; i++)
            {
                rezult += comm[i].ToString("X2") + sep;
            }
            rezult += comm[comm.Length - 1].ToString("X2");

            return rezult;
        }



        /// <summary>
        /// Formats each 16-bit value as four hex digits split into its high and low byte by '|', so
        /// 0x12AB becomes "12|AB"; the cut and header rules match the byte overload.
        /// </summary>
        public static string Stringify(ushort[] comm, int? cut = null, bool noHeader = false)
        {

            var rezult = "";
            if (comm == null) return rezult;
            if (!noHeader)
                rezult = " Array16u length: " + comm.Length + "-> ";

            int i;
            for (i = 0; i < comm.Length; i++)
            {
                if (cut != null && i >= cut) break;
                rezult += comm[i].ToString("X4")[0].ToString() + comm[i].ToString("X4")[1].ToString() + "|" + comm[i].ToString("X4")[2].ToString() + comm[i].ToString("X4")[3].ToString() + ".";
            }
            if (!noHeader)
                rezult = rezult.Trim('.');

            if (i == cut) rezult += "...";

            return rezult;
        }

        /// <summary>
        /// Shows printable ASCII (32 to 126) as characters and every other byte as &lt;XX&gt; hex,
        /// so {0x41, 0x0D} gives "chars length: 2-&gt; A&lt;0D&gt;..."; the trailing "..." is
        /// always added.
        /// </summary>
        public static string Charify(byte[] comm)
        {

            var rezult = "chars";
            if (comm == null) return rezult;
            rezult += " length: " + comm.Length + "-> ";

            for (int i = 0; i < comm.Length; i++)
            {
                if (comm[i] < 32) rezult += "<" + comm[i].ToString("X2") + ">";
                else if (comm[i] <= 126)
                {
                    rezult += ((char)comm[i]).ToString();
                }
                else rezult += "<" + comm[i].ToString("X2") + ">";
            }
            rezult += "...";
            return rezult;
        }





        /// <summary>
        /// Returns the integer part of a fixed-point short with dec as the scale, and both Int16
        /// extremes render as "---"; the explicit minus keeps small negatives signed, so -5 gives
        /// "-0" while -25 gives "-2".
        /// </summary>
        public static string ValueIntegerify(short val, int dec = 10)
        {
            if (val ==
             Int16.MaxValue)
                return "---";
            if (val ==
             Int16.MinValue)
                return "---";
            return (val < 0 && val / dec == 0 ? "-" : "") + ((val /
                dec)
        ).ToString();
        }
        /// <summary>
        /// Returns sep plus the absolute remainder, the fractional digit paired with
        /// ValueIntegerify: -25 with "." gives ".5", so the two calls together print "-2.5".
        /// </summary>
        public static string ValueDecimalfy(short val, string sep, int dec = 10)
        {
            if (val ==
             Int16.MaxValue)
                return sep + "---";
            if (val ==
             Int16.MinValue)
                return sep + "---";

            return sep + Math.Abs(val % dec).ToString();
        }

        /// <summary>
        /// Reinterprets the 16 bits of an unsigned value as signed, so 65535 becomes -1 and 32768
        /// becomes -32768.
        /// </summary>
        public static short ValueToShort(ushort value)
        {
            return BitConverter.ToInt16(BitConverter.GetBytes(value), 0);
        }

        /// <summary>
        /// Parses the text as an unsigned 16-bit number before reinterpreting it; text that doesn't
        /// parse, including negatives or values above 65535, gives 0.
        /// </summary>
        public static short ValueToShort(string value)
        {
            if (ushort.TryParse(value, out ushort ints))
                return ValueToShort(ints);
            else return 0;
        }



        /// <summary>
        /// Turns any object into a single line: null or an empty ToString gives "", text longer
        /// than lengthNull is cut to that length plus "...", and each CR or LF becomes a space.
        /// </summary>
        public static string Linefy(object logItem, int? lengthNull = null)
        {
            string logItemString = null;
            if (logItem != null) logItemString = logItem.ToString();
            string strResult = logItemString;
            if (string.IsNullOrEmpty(strResult)) return "";
            if (lengthNull != null)
            {
                var length = (int)lengthNull;
                if (strResult.Length > length) strResult = strResult.Remove(length) + "...";
            }
            return strResult.Replace('\r', ' ').Replace('\n', ' ');
        }



        /// <summary>
        /// Plays a three-tone rising cue for success with melody 0, a two-tone cue for any other
        /// melody and one low tone for failure; Console.Beep with frequency and duration is
        /// supported only on Windows.
        /// </summary>
        public static void Beep(bool success, int melody = 0)
        {
            if (success)
            {
                switch (melody)
                {
                    case 0:
                        Console.Beep(523, 100);
                        Console.Beep(784, 100);
                        Console.Beep(1046, 100);
                        break;
                    default:
                        Console.Beep(784, 150);
                        Console.Beep(1046, 600);
                        break;
                }
            }
            else
                Console.Beep(196, 500);
        }



        /// <summary>
        /// A null dictionary is serialized as an empty one, so the result is "{}" rather than
        /// "null".
        /// </summary>
        public static string Serialize(Dictionary<string, string> timers)
        {
            if (timers == null) timers = new Dictionary<string, string>();
            return JsonConvert.SerializeObject(timers);
        }
        public static Dictionary<string, string> Deserialize(string timersString)
        {
            // Null or empty input gives a new empty dictionary instead of a parse error.
            if (string.IsNullOrEmpty(timersString)) return new Dictionary<string, string>();
            return JsonConvert.DeserializeObject<Dictionary<string, string>>(timersString);
        }


        /// <summary>
        /// Returns null for a null object; indent chooses indented rather than compact JSON.
        /// </summary>
        public static string? SerializeObject(object one, bool indent = false)
        {
            if (one == null) return null;
            var formatting = Formatting.None;
            if (indent) formatting = Formatting.Indented;
            return JsonConvert.SerializeObject(one, formatting);
        }

        public static byte[] BsonSerialize(object one)
        {
            MemoryStream ms = new MemoryStream();
            // The writer is disposed before ToArray so its buffered output is flushed;
            // MemoryStream.ToArray still works after the stream is closed.
            using (BsonDataWriter writer = new BsonDataWriter(ms))
            {
                new Newtonsoft.Json.JsonSerializer().Serialize(writer, one);
            }
            return ms.ToArray();
        }

        public static T BsonDeserialize<T>(byte[] one)
        {
            using BsonDataReader reader = new BsonDataReader(new MemoryStream(one));
            return new Newtonsoft.Json.JsonSerializer().Deserialize<T>(reader);
        }

        public static T? DeserializeObject<T>(string one)
        {
            // Null, empty or whitespace-only text returns default(T) without calling the parser.
            if (string.IsNullOrWhiteSpace(one)) return default;
            return JsonConvert.DeserializeObject<T>(one);
        }





        /// <summary>
        /// Counts seconds from the Unix epoch in UTC and then adds offsetSeconds, which may be
        /// negative to shift the result back.
        /// </summary>
        public static DateTime DateTimeFromSNTP(uint sntpSeconds, int offsetSeconds = 0)
        {
            DateTime rv = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            rv = rv.AddSeconds(sntpSeconds);
            return rv.AddSeconds(offsetSeconds);
        }

        /// <summary>
        /// Returns whole seconds since the Unix epoch for dt, or for the current UTC time when dt
        /// is null; the fraction is truncated by the cast, and dt's Kind is not converted before
        /// subtracting.
        /// </summary>
        public static uint DateTimeToSNTP(DateTime? dt = null)
        {
            DateTime now = dt ?? DateTime.UtcNow;
            DateTime startOfEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            TimeSpan t = now - startOfEpoch;
            return (uint)t.TotalSeconds;
        }



        public static double TempFahrenheitToCelsius(double temperature)
        {
            // 212 °F gives (212 - 32) / 1.8 = 100 °C.
            return (temperature - 32.0) / 1.8;
        }

        public static double TempKelvinToCelsius(double temperature)
        {
            return temperature - 273.15;
        }

        public static double TempCelsiusToFahrenheit(double temperature)
        {
            return (temperature * 1.8 + 32.0);
        }

        public static double TempCelsiusToKelvin(double temperature)
        {
            return temperature + 273.15;
        }




        /// <summary>
        /// Packs each ulong into eight bytes in the machine's byte order, inverts every bit,
        /// decodes the bytes as UTF-8 and trims trailing '^' characters.
        /// </summary>
        public static string Log(params ulong[] input)
        {
            var result = new byte[input.Length * sizeof(ulong)];
            for (var i = 0; i < input.Length; i++)
            {
                byte[] numberinbytes = BitConverter.GetBytes(input[i]);
                result[i * 8 + 0] = numberinbytes[0];
                result[i * 8 + 1] = numberinbytes[1];
                result[i * 8 + 2] = numberinbytes[2];
                result[i * 8 + 3] = numberinbytes[3];
                result[i * 8 + 4] = numberinbytes[4];
                result[i * 8 + 5] = numberinbytes[5];
                result[i * 8 + 6] = numberinbytes[6];
                result[i * 8 + 7] = numberinbytes[7];
            }
            for (int i = 0; i < result.Length; i++) result[i] = (byte)~result[i];

            return System.Text.Encoding.UTF8.GetString(result).TrimEnd('^');
        }


        /// <summary>
        /// Runs LatestVersionCheck.bat from the Scripts folder under the application base directory
        /// with productCode and doc as arguments, and returns the script's trimmed output when it
        /// exits with 0 and differs from currentProtocol, or null otherwise.
        /// </summary>
        public static string? LatestProtocolCheck(string currentProtocol, string productCode, string doc = "SOF")
        {
            try
            {
                // Both arguments are joined into the command line, so only letters, digits, '_',
                // '.' and '-' are accepted; an empty or null value still passes the check.
                if (!Regex.IsMatch(productCode ?? "", @"^[A-Za-z0-9_.\-]*$") || !Regex.IsMatch(doc ?? "", @"^[A-Za-z0-9_.\-]*$"))
                    throw new Exception("LatestProtocolCheck Invalid arguments");

                using (Process proc = new Process())
                {
                    proc.StartInfo.WorkingDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Scripts");
                    proc.StartInfo.FileName = Path.Combine(proc.StartInfo.WorkingDirectory, "LatestVersionCheck.bat");
                    proc.StartInfo.Arguments = productCode + " " + doc;
                    proc.StartInfo.CreateNoWindow = true;
                    proc.StartInfo.UseShellExecute = false;
                    proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    proc.StartInfo.RedirectStandardError = true;
                    proc.StartInfo.RedirectStandardOutput = true;

                    Logger.D($"LatestProtocolCheck Starting [{proc.StartInfo.FileName} {proc.StartInfo.Arguments}", nameof(LatestProtocolCheck));
                    if (!proc.Start()) throw new Exception("LatestProtocolCheck Process failed");

                    // Standard error is drained asynchronously alongside standard output so that
                    // neither redirected pipe can fill and block the script before it exits.
                    proc.StandardError.ReadToEndAsync();
                    var output = proc.StandardOutput.ReadToEndAsync();
                    // After three seconds the wait gives up and throws, which the catch below
                    // turns into a returned string.
                    if (!proc.WaitForExit(3000)) throw new Exception("LatestProtocolCheck Timeout 3 s");

                    var latestProtocol = output.Result;
                    Logger.D(latestProtocol, nameof(LatestProtocolCheck));

                    if (proc.ExitCode != 0) return null;
                    if (string.IsNullOrEmpty(latestProtocol) || currentProtocol == latestProtocol.Trim()) return null;
                    return latestProtocol.Trim();
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and its full text is returned as a non-null string, the
                // same type a found protocol has.
                Logger.E(ex.ToString(), null, nameof(LatestProtocolCheck));
                return ex.ToString();
            }
        }

        /// <summary>
        /// Runs action while holding locker's monitor, waiting at most timeoutMs to acquire it;
        /// returns false without running action on timeout, and true once action has run, even when
        /// action is null.
        /// </summary>
        public static bool SafeLocker(object locker, int timeoutMs, Action? action)
        {
            bool gotIt = false;
            try
            {
                Monitor.TryEnter(locker, timeoutMs, ref gotIt);
                if (gotIt)
                {
                    action?.Invoke();
                    return true;
                }
                return false;
            }
            catch
            {
                throw;
            }
            finally
            {
                // The lock is released only when it was acquired, and also when action throws, so
                // the exception rethrown above leaves no monitor held.
                if (gotIt) Monitor.Exit(locker);
            }
        }



        /// <summary>
        /// Replaces each character the current platform forbids in file names with '_'.
        /// </summary>
        public static string SafeFileName(string filenameonly)
        {
            var invalids = System.IO.Path.GetInvalidFileNameChars();
            foreach (char c in invalids) filenameonly = filenameonly.Replace(c, '_');
            return filenameonly;
        }


        /// <summary>
        /// Replaces every character other than ASCII letters, digits and '_' with '.', then removes
        /// ".." pairs left to right: "a b" gives "a.b", "a  b" gives "ab" and "a   b" gives "a.b".
        /// </summary>
        public static string SafeASCIIName(string badString)
        {
            if (string.IsNullOrEmpty(badString)) return "";
            List<char> allowed = new();
            for (char c = '0'; c <= '9'; c++) allowed.Add(c);
            for (char c = 'A'; c <= 'Z'; c++) allowed.Add(c);
            for (char c = 'a'; c <= 'z'; c++) allowed.Add(c);
            allowed.Add('_');
            foreach (var one in badString)
            {
                if (!allowed.Contains(one)) badString = badString.Replace(one, '.');
            }
            return badString.Replace("..", "");
        }



        /// <summary>
        /// Finds the first Markdown-style [text](url) link and returns one part of it, checking the
        /// flags in the order before, linkText, linkUrl, after; for "see [doc](x) now" these give
        /// "see ", "doc", "x" and " now".
        /// </summary>
        public static string Delinker(string richText, bool before = false, bool linkText = false, bool linkUrl = false, bool after = false)
        {
            try
            {
                Regex regex = new Regex(@"\[.+?\]\(.*?\)");

                Match found = regex.Match(richText);

                if (found.Success)
                {
                    if (before) return richText.Remove(found.Index);
                    if (linkText) return found.Value.Substring(1, found.Value.IndexOf(']') - 1);
                    if (linkUrl) return found.Value.Substring(found.Value.IndexOf('(') + 1, found.Value.Length - found.Value.IndexOf('(') - 2);
                    if (after) return richText.Substring(found.Index + found.Length);
                }
            }
            catch (Exception ex)
            {
                Logger.E(@"Delinker", ex, nameof(Delinker));
            }

            // With no match or no flag set, the input comes back unchanged; a null input makes
            // Match throw, which is logged and null is returned.
            return richText;
        }





        /// <summary>
        /// Marshals instance into a byte array of Marshal.SizeOf&lt;T&gt;() bytes and, when length
        /// is positive, returns only bytes offset to offset + length - 1: size 8, offset 2 and
        /// length 4 give bytes 2 to 5.
        /// </summary>
        public static byte[] ToRawByte<T>(T instance, int offset = 0, int length = 0)
        {
            int size = System.Runtime.InteropServices.Marshal.SizeOf<T>();

            if (length < 0) throw new Exception("Length must be positive");
            if (offset < 0) throw new Exception("Offset outside of packages range");

            if (size <= offset) throw new Exception("Offset outside of packages range");

            byte[] rawdatas = new byte[size];
            IntPtr buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);

            // Zeroes the unmanaged buffer before marshaling so that padding bytes the structure
            // doesn't write come out as 0.
            System.Runtime.InteropServices.Marshal.Copy(rawdatas, 0, buffer, size);

            try
            {
                System.Runtime.InteropServices.Marshal.StructureToPtr(instance, buffer, true);
                System.Runtime.InteropServices.Marshal.Copy(buffer, rawdatas, 0, size);
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
            }

            // The range check on offset + length comes after marshaling, so a bad length still
            // pays for the copy before throwing.
            if (size < offset + length) throw new Exception("Length outside of packages range");

            if (length > 0)
            {
                var _rawdatas = new byte[length];
                Array.Copy(rawdatas, offset, _rawdatas, 0, _rawdatas.Length);
                rawdatas = _rawdatas;
            }

            return rawdatas;
        }

        /// <summary>
        /// Returns the structure's bytes as 16-bit words in reverse word order: after the whole
        /// array is reversed, each pair is swapped back, so on a little-endian machine the first
        /// word is the structure's last word; an odd trailing byte is dropped.
        /// </summary>
        public static ushort[] ToRawUshortReversed<T>(T instance)
        {
            var byteData = ToRawByte<T>(instance);
            Array.Reverse(byteData);
            ushort[] ushortArray = new ushort[byteData.Length / 2];
            for (int i = 0; i < ushortArray.Length; i++)
                ushortArray[i] = BitConverter.ToUInt16(new byte[] { byteData[(i * 2) + 1], byteData[(i * 2)] }, 0);
            return ushortArray;
        }


        /// <summary>
        /// Unmarshals T from a chunk of rawData: with subSize positive, subSize bytes start at
        /// index * subSize, so subSize 4 and index 2 read bytes 8 to 11; with subSize 0 the whole
        /// array is read and index has no effect.
        /// </summary>
        public static T FromRawByte<T>(byte[] rawData, int index, int subSize)
        {
            T thestruct = default;
            // A null or empty array returns default(T) without allocating.
            if (rawData == null || rawData.Length == 0) return thestruct;

            int subarraySize = rawData.Length;
            if (subSize > 0) subarraySize = subSize;

            // The buffer is at least the size of T and is zeroed first, so input shorter than T
            // leaves the remaining fields zero.
            int size = Math.Max(subarraySize, System.Runtime.InteropServices.Marshal.SizeOf<T>());
            IntPtr buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);

            try
            {
                System.Runtime.InteropServices.Marshal.Copy(new byte[size], 0, buffer, size);
                System.Runtime.InteropServices.Marshal.Copy(rawData, (index * subSize), buffer, subarraySize);
                thestruct = (T)System.Runtime.InteropServices.Marshal.PtrToStructure(buffer, typeof(T));
                return thestruct;
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
            }
        }

        public static T FromRawByte<T>(byte[] rawData)
        {
            return FromRawByte<T>(rawData, 0, 0);
        }

        /// <summary>
        /// Inverse of ToRawUshortReversed: each word is written high byte first and the whole array
        /// is then reversed, so on a little-endian machine words [w0, w1] become the structure
        /// bytes of w1 followed by w0 before unmarshaling.
        /// </summary>
        public static T FromRawUshortReversed<T>(ushort[] rawDataU)
        {
            T rez = default;
            if (rawDataU == null || rawDataU.Length == 0) return rez;
            int twoByteArray = rawDataU.Length * 2;
            byte[] rawData = new byte[twoByteArray];
            for (int i = 0; i < twoByteArray / 2; i++)
            {
                rawData[(i * 2) + 1] = BitConverter.GetBytes(rawDataU[i])[0];
                rawData[i * 2] = BitConverter.GetBytes(rawDataU[i])[1];
            }
            Array.Reverse(rawData);

            rez = FromRawByte<T>(rawData);
            return rez;
        }

    }
}
