/*
 * Builds factory default settings for PM4 instruments, either from fixed built-in values or from a
 * CSV spreadsheet downloaded over HTTPS. The CSV download runs through a hidden PowerShell process
 * and lands in the temp folder. Each row is parsed into a CSVRow, and its text fields go through
 * the string extensions into a PM4FactoryDefaults holding up to five per-position
 * SensorDefaultData entries. The results sit in a static cache keyed by product code, reloaded
 * when empty or older than the timeout. LoadSpreadsheetDefaults is the only public entry point
 * that triggers the download, and it blocks until the load finishes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using CsvHelper;
using CsvHelper.Configuration;
using CsvHelper.Configuration.Attributes;
using Newtonsoft.Json.Linq;
using SW.j1grpc;
using MITEVEX.Lang;
using MITEVEX.Utility.Core;
using MITEVEX.VCom.Svc;
using static EllaLio.Core.DataStructs;
using static EllaLio.Core.PM.DataEnumExtensions;

namespace EllaLio.Core.PM
{
    /// <summary>
    /// Default alarm thresholds and unit for one sensor position; a NaN threshold means no value
    /// was supplied, whether the column was blank or could not be parsed.
    /// </summary>
    public class SensorDefaultData
    {    
        public Nullable<e_COMB> Comb { get; set; } = null; // Only for combustible sensors (LEL)
        public float LowAlarm { get; set; } = float.NaN;
        public float HighAlarm { get; set; } = float.NaN;
        public float STELAlarm { get; set; } = float.NaN;
        public float TWAAlarm { get; set; } = float.NaN;
        public e_MEASURE_UNIT Udm { get; set; } = e_MEASURE_UNIT.UNIT_ppm;
        /// <summary>
        /// Sets Comb only when the template's sensor code is combustible, so other sensors keep a
        /// null Comb; thresholds come from the JSON template and the unit from the gas's default.
        /// </summary>
        internal static SensorDefaultData FromHardCodedDefaults(SENSOR_CAL template, senJson templateJson)
        {
            var res = new SensorDefaultData();
            if (template.code.SensorIsComb())
                res.Comb = PM4FactoryDefaults.HardCodedComb;
            res.TWAAlarm = templateJson.DefaultAlarmTWA;
            res.STELAlarm = templateJson.DefaultAlarmSTEL;
            res.HighAlarm = templateJson.DefaultAlarmHigh;
            res.LowAlarm = templateJson.DefaultAlarmLow;
            res.Udm = template.gas.DefaultMeasureUnit();
            return res;
        }
    }

    /// <summary>
    /// The static HardCoded members are the fixed fallbacks, while instance properties hold the
    /// values for one product, whether built from those fallbacks or from a spreadsheet row.
    /// </summary>
    public class PM4FactoryDefaults
    {
        public static ushort HardCodedPassword { get => 1973; }
        public static e_COMB HardCodedComb { get => e_COMB.TYPE_COMB_METANO; }
        public static e_LANGUAGE HardCodedLang { get => e_LANGUAGE.LANGUAGE_ENGLISH; }
        public static e_DateFormat HardCodedDateFormat { get => e_DateFormat.DATE_FORMAT_EU; }
        public static e_TimeFormat HardCodedTimeFormat { get => e_TimeFormat.TIME_FORMAT_24H; }
        public static bool HardCodedTempUnitF { get => false; }
        
        /// <summary>
        /// Instance settings start at the enum and numeric defaults until an initializer or the
        /// spreadsheet loader sets them.
        /// </summary>
        public e_LANGUAGE Lang { get; set; }
        public e_DateFormat DateFormat { get; set; }
        public e_TimeFormat TimeFormat { get; set; }
        public ushort Password { get; set; }
        public bool TempUnitF { get; set; }
              
        /// <summary>
        /// Keyed by sensor position; positions never added simply have no entry.
        /// </summary>
        private readonly Dictionary<int, SensorDefaultData> _sensorData = new Dictionary<int, SensorDefaultData>();

        /// <summary>
        /// Index 0-4
        /// </summary>
        /// <param name="position"></param>
        /// <param name="data"></param>
        public void AddSensorData(int position, SensorDefaultData data)
        {
            // Indexer assignment, so adding the same position twice keeps the later data instead
            // of throwing.
            _sensorData[position] = data;
        }

        /// <summary>
        /// Returns null for any position without data, so callers must handle a missing sensor.
        /// </summary>
        public SensorDefaultData GetSensorDataForPosition(int position)
        {
            if (_sensorData.TryGetValue(position, out SensorDefaultData data))
                return data;

            return null; // No data found for this position
        }
        
        /// <summary>
        /// Copies the hard-coded scalar settings and adds no sensor data, so every position lookup
        /// on the result returns null.
        /// </summary>
        internal static PM4FactoryDefaults FromHardCodedDefaultsConfig() => new PM4FactoryDefaults
        {
            Lang = HardCodedLang,
            DateFormat = HardCodedDateFormat,
            TimeFormat = HardCodedTimeFormat,
            Password = HardCodedPassword,
            TempUnitF = HardCodedTempUnitF
        };
    }

    /// <summary>
    /// One spreadsheet row, kept as raw strings so that blank or odd cells do not fail CSV reading;
    /// conversion happens later through the ConfigurationExtensions methods. Each header must match
    /// a Name attribute as written for the column to bind.
    /// </summary>
    public class CSVRow
    {
        /// <summary>
        /// Used as the cache key; rows sharing a code overwrite each other, so the last one wins.
        /// </summary>
        [Name("Codice Prodotto")]
        public string ProductCode { get; set; }

        [Name("Unità di misura Temperatura")]
        public string TempUdm { get; set; }

        [Name("Lingua")]
        public string Lang { get; set; }

        [Name("Password di Default")]
        public string Password { get; set; }

        [Name("Formato data")]
        public string DateFormat { get; set; }

        [Name("Formato ora")]
        public string TimeFormat { get; set; }

        // Sensor 1 (index 0)
        [Name("S1 - GAS")]
        public string S1Gas { get; set; }

        [Name("S1 - Unità di misura")]
        public string S1Udm { get; set; }

        [Name("S1 - Alarm Low (% v/v)")]
        public string S1LowAlarm { get; set; }

        [Name("S1 - Alarm High (% v/v)")]
        public string S1HighAlarm { get; set; }

        // Sensor 2 (index 1)
        [Name("S2 - GAS COMBUSTIBILE")]
        public string S2Comb { get; set; }

        [Name("S2 - Unità di misura")]
        public string S2Udm { get; set; }

        [Name("S2 - Alarm Low (% LEL)")]
        public string S2LowAlarm { get; set; }

        [Name("S2 - Alarm High (% LEL)")]
        public string S2HighAlarm { get; set; }

        // Sensor 3 (index 2)
        [Name("S3 - GAS")]
        public string S3Gas { get; set; }

        [Name("S3 - Unità di misura")]
        public string S3Udm { get; set; }

        [Name("S3 - Low Alarm (ppm)")]
        public string S3LowAlarm { get; set; }

        [Name("S3 - High Alarm (ppm)")]
        public string S3HighAlarm { get; set; }

        [Name("S3 - STEL Alarm (ppm)")]
        public string S3STELAlarm { get; set; }

        [Name("S3 - TWA Alarm (ppm)")]
        public string S3TWAAlarm { get; set; }

        // Sensor 4 (index 3)
        [Name("S4 - GAS")]
        public string S4Gas { get; set; }

        [Name("S4 - Unità di misura")]
        public string S4Udm { get; set; }

        [Name("S4 - Low Alarm (ppm)")]
        public string S4LowAlarm { get; set; }

        [Name("S4 - High Alarm (ppm)")]
        public string S4HighAlarm { get; set; }

        [Name("S4 - STEL Alarm (ppm)")]
        public string S4STELAlarm { get; set; }

        [Name("S4 - TWA Alarm (ppm)")]
        public string S4TWAAlarm { get; set; }

        // Sensor 5 (index 4)
        [Name("S5 - GAS")]
        public string S5Gas { get; set; }

        [Name("S5 - Unità di misura")]
        public string S5Udm { get; set; }

        [Name("S5 - Low Alarm (ppm)")]
        public string S5LowAlarm { get; set; }

        [Name("S5 - High Alarm (ppm)")]
        public string S5HighAlarm { get; set; }

        [Name("S5 - STEL Alarm (ppm)")]
        public string S5STELAlarm { get; set; }

        [Name("S5 - TWA Alarm (ppm)")]
        public string S5TWAAlarm { get; set; }
    }

    /// <summary>
    /// Static cache shared by all callers, with no locking around refresh.
    /// </summary>
    public class ConfigurationPM4
    {
        /// <summary>
        /// Null until the first successful load; replaced wholesale on each reload.
        /// </summary>
        private static Dictionary<string, PM4FactoryDefaults> _spreadsheetCache;
        /// <summary>
        /// Path of the CSV behind the current cache, used only in log messages.
        /// </summary>
        private static string _tempPath;

        /// <summary>
        /// Downloads the spreadsheet using PowerShell's Invoke-WebRequest
        /// </summary>
        private static async Task<string> DownloadSpreadsheetWithPowerShell()
        {
            // Any failure is logged and rethrown unchanged, so the caller sees the original
            // exception.
            try
            {
                // A fixed file name, so each download overwrites the previous one.
                string tempFilePath = Path.Combine(Path.GetTempPath(), "pm4cfgs.csv");

                // Create PowerShell script to download the file
                string psScript = $"Invoke-WebRequest -Uri '{SpreadsheetUrl.Replace("'", "''")}' -OutFile '{tempFilePath.Replace("'", "''")}' -v";

                // Execute PowerShell script
                var processInfo = new System.Diagnostics.ProcessStartInfo
                {
                    FileName = "powershell.exe",
                    Arguments = "-EncodedCommand " + Convert.ToBase64String(Encoding.Unicode.GetBytes(psScript)),
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    CreateNoWindow = true
                };

                // The old file is deleted first because the loop below treats the file's existence
                // as proof of a successful download.
                if (File.Exists(tempFilePath))
                    File.Delete(tempFilePath);

                // Tested with post-decrement after each launch: values 10 down to 0 pass through,
                // so at most eleven launches happen before the exception.
                var safeguard = 10;
                // Each pass starts a new PowerShell process; the command is sent as Base64 of
                // UTF-16LE text, the form -EncodedCommand expects, and single quotes are doubled
                // to escape them inside PowerShell's quoted strings.
                do
                {
                    try
                    {
                        using (var process = System.Diagnostics.Process.Start(processInfo))
                        {
                            // Waits up to ten seconds; if the process is still running, reading
                            // ExitCode throws, and the catch below logs it and lets the loop try
                            // again.
                            process.WaitForExit(10000);
                            Logger.D($"PowerShell output: {process.ExitCode}");
                        }
                    }
                    catch (Exception E)
                    {
                        Logger.E(E, $"csv downloader");
                    }

                    if (safeguard-- <= 0)
                        throw new Exception("Failed to download spreadsheet after multiple attempts.");
                }
                while (!File.Exists(tempFilePath));

                Logger.D($"Spreadsheet downloaded successfully into " + tempFilePath);
                return tempFilePath;
            }
            catch (Exception ex)
            {
                Logger.E($"Error downloading spreadsheet with PowerShell: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// Returns null when zzz992 is false or the CustomDefaults flag is set, and also when the
        /// product code has no row. Otherwise it reloads the cache if it is null or older than
        /// CacheTimeout, blocking on the async loader, then looks the code up. For example, a cache
        /// loaded 70 minutes ago is reloaded, while one loaded 30 minutes ago is used as is.
        /// </summary>
        public static PM4FactoryDefaults LoadSpreadsheetDefaults(bool zzz992, string productCode, e_SoftwareMissingFeatures featuresMissing)
        {
            try
            {
                // These early returns happen before any download, so a disabled caller never
                // touches the network.
                if (!zzz992) return null;
                if (featuresMissing.HasFlag(e_SoftwareMissingFeatures.CustomDefaults)) return null;

                // Load cache if needed
                if (_spreadsheetCache == null || DateTime.Now - _lastCacheRefresh > CacheTimeout)
                    LoadSpreadsheetDataAsync().GetAwaiter().GetResult();
                else
                    Logger.D($"Looking for product code '{productCode}' in spreadsheet defaults cache loaded on {_lastCacheRefresh} from {_tempPath}.");

                // Look up results by product code
                return _spreadsheetCache?.TryGetValue(productCode, out var defaults) ?? false ? defaults : null;
            }
            catch (Exception e) // Network failure, parsing issues.
            {
                // Every failure, including download, CSV parsing, an unknown combustible name or a
                // null product code, is rethrown as one wrapping exception that carries the
                // original as its inner exception.
                Logger.E($"Error loading spreadsheet defaults for product code '{productCode}'", e);

                //... so stop.
                throw new Exception("Impossibile caricare il database protocollo 046021.\r\nContattare UFT\r\nErrore: " + e.Message, e);
            }
        }

        /// <summary>
        /// Downloads the CSV, parses every row into the static cache, then stamps the refresh time
        /// and path; errors are logged and rethrown.
        /// </summary>
        private static async Task LoadSpreadsheetDataAsync()
        {
            try
            {
                // Runs synchronously apart from this call, since the downloader performs no real
                // awaits.
                string tempPath = await DownloadSpreadsheetWithPowerShell();
                using (FileStream fileStream = System.IO.File.OpenRead(tempPath))
                using (StreamReader reader = new StreamReader(fileStream))
                using (var csv = new CsvReader(reader, new CsvConfiguration(CultureInfo.InvariantCulture)
                {
                    Delimiter = ",",
                    HasHeaderRecord = true,
                }))
                {
                    // ToList reads the whole file before the cache is rebuilt.
                    var records = csv.GetRecords<CSVRow>().ToList();

                    // A fresh dictionary is built here, so product codes missing from the new
                    // sheet drop out of the cache.
                    _spreadsheetCache = new Dictionary<string, PM4FactoryDefaults>();

                    foreach (var row in records)
                    {
                        // Text fields fall back to defaults on unknown values: for example, an
                        // unrecognised language becomes English, and an unparsable password
                        // becomes the hard-coded one.
                        var defaults = new PM4FactoryDefaults()
                        {
                            TempUnitF = row.TempUdm.ToFahrenheit(),
                            Lang = row.Lang.ToLanguage(),
                            DateFormat = row.DateFormat.ToDateFormat(),
                            TimeFormat = row.TimeFormat.ToTimeFormat(),
                            Password = row.Password.ToPassword(),
                        };

                        // A sensor position is added only when its gas cell is filled and not
                        // "n.a."; otherwise the position stays empty.
                        if (row.S1Gas.IsValidGas())
                        {
                            // Sensor 1 thresholds are entered as percent by volume and stored in
                            // ppm: "0,5" parses to 0.5, and 0.5 × 10000 gives 5000. A NaN from a
                            // blank cell stays NaN.
                            defaults.AddSensorData(0, new SensorDefaultData
                            {
                                LowAlarm = row.S1LowAlarm.FromItalianString() * PCT2PPM,
                                HighAlarm = row.S1HighAlarm.FromItalianString() * PCT2PPM,
                                Udm = row.S1Udm.ToMeasureUnit(),
                            });
                        }

                        // Sensor 2 is the combustible slot; its %LEL thresholds are stored
                        // unscaled.
                        if (row.S2Comb.IsValidGas())
                        {
                            // Throws if the gas name has no matching e_COMB member, which aborts
                            // the whole load.
                            e_COMB combType = row.S2Comb.ToCombustibleType();
                            defaults.AddSensorData(1, new SensorDefaultData
                            {
                                Comb = combType,
                                LowAlarm = row.S2LowAlarm.FromItalianString(),
                                HighAlarm = row.S2HighAlarm.FromItalianString(),
                                Udm = row.S2Udm.ToMeasureUnit(),
                            });
                        }

                        // Sensors 3 to 5 also carry STEL and TWA thresholds, stored in ppm as
                        // written.
                        if (row.S3Gas.IsValidGas())
                        {
                            defaults.AddSensorData(2, new SensorDefaultData
                            {
                                LowAlarm = row.S3LowAlarm.FromItalianString(),
                                HighAlarm = row.S3HighAlarm.FromItalianString(),
                                STELAlarm = row.S3STELAlarm.FromItalianString(),
                                TWAAlarm = row.S3TWAAlarm.FromItalianString(),
                                Udm = row.S3Udm.ToMeasureUnit()
                            });
                        }

                        if (row.S4Gas.IsValidGas())
                        {
                            defaults.AddSensorData(3, new SensorDefaultData
                            {
                                LowAlarm = row.S4LowAlarm.FromItalianString(),
                                HighAlarm = row.S4HighAlarm.FromItalianString(),
                                STELAlarm = row.S4STELAlarm.FromItalianString(),
                                TWAAlarm = row.S4TWAAlarm.FromItalianString(),
                                Udm = row.S4Udm.ToMeasureUnit()
                            });
                        }

                        if (row.S5Gas.IsValidGas())
                        {
                            defaults.AddSensorData(4, new SensorDefaultData
                            {
                                LowAlarm = row.S5LowAlarm.FromItalianString(),
                                HighAlarm = row.S5HighAlarm.FromItalianString(),
                                STELAlarm = row.S5STELAlarm.FromItalianString(),
                                TWAAlarm = row.S5TWAAlarm.FromItalianString(),
                                Udm = row.S5Udm.ToMeasureUnit()
                            });
                        }

                        // Indexer assignment: a repeated product code replaces the earlier row.
                        _spreadsheetCache[row.ProductCode] = defaults;
                    }

                    // Set only after every row has parsed, so a failed load leaves the previous
                    // timestamp in place.
                    _lastCacheRefresh = DateTime.Now;
                    _tempPath = tempPath;
                    return;
                }
            }
            catch (Exception ex)
            {
                Logger.E($"Error loading spreadsheet data: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// CSV export address of the published spreadsheet.
        /// </summary>
        private static readonly string SpreadsheetUrl = "https://docs.google.com/spreadsheets/d/SPREADSHEET_ID/export?format=csv";

        /// <summary>
        /// Starts at DateTime.MinValue, which makes the age check in LoadSpreadsheetDefaults exceed
        /// the timeout.
        /// </summary>
        private static DateTime _lastCacheRefresh;
        /// <summary>
        /// Measured with local DateTime.Now on both sides.
        /// </summary>
        private static readonly TimeSpan CacheTimeout = TimeSpan.FromHours(1); // Cache for 1 hours

        /// <summary>
        /// Applied only to sensor 1 values.
        /// </summary>
        private static float PCT2PPM = 10000f; // 1 %v/v = 10,000 ppm
    }

    /// <summary>
    /// Converts spreadsheet text to settings. Every match is exact and case-sensitive, and most
    /// unknown inputs fall back to a default instead of throwing.
    /// </summary>
    public static class ConfigurationExtensions
    {
        /// <summary>
        /// Only the exact text "°F" gives true; anything else, including null, means Celsius.
        /// </summary>
        public static bool ToFahrenheit(this string csvField) => csvField == "°F";

        /// <summary>
        /// The switch compares ordinal strings, so "italiano" in lower case falls through to
        /// English.
        /// </summary>
        public static e_LANGUAGE ToLanguage(this string csvField)
        {
            switch (csvField)
            {
                case "Italiano": return e_LANGUAGE.LANGUAGE_ITALIAN;
                case "Tedesco": return e_LANGUAGE.LANGUAGE_GERMAN;
                case "Spagnolo": return e_LANGUAGE.LANGUAGE_SPANISH;
                case "Francese": return e_LANGUAGE.LANGUAGE_FRENCH;
                case "Portoghese": return e_LANGUAGE.LANGUAGE_PORTUGUESE;
                case "Russo": return e_LANGUAGE.LANGUAGE_RUSSIAN;
                // "Inglese" shares the default branch, so English is also the fallback for blank
                // or unknown cells.
                case "Inglese":
                default: return e_LANGUAGE.LANGUAGE_ENGLISH;
            }
        }

        /// <summary>
        /// Only the exact EU label selects the EU format; any other text, null included, gives the
        /// EN format.
        /// </summary>
        public static e_DateFormat ToDateFormat(this string csvField) => csvField == "EU (gg/mm/aa)" ? e_DateFormat.DATE_FORMAT_EU : e_DateFormat.DATE_FORMAT_EN;

        public static e_TimeFormat ToTimeFormat(this string csvField) => csvField == "24 h" ? e_TimeFormat.TIME_FORMAT_24H : e_TimeFormat.TIME_FORMAT_AM_PM;

        /// <summary>
        /// Values outside 0–65535 or non-numeric text fail the parse, so "70000" or "abc" yields
        /// HardCodedPassword.
        /// </summary>
        public static ushort ToPassword(this string csvField) => ushort.TryParse(csvField, out var result) ? result : PM4FactoryDefaults.HardCodedPassword;
                
        /// <summary>
        /// Unknown or blank units default to ppm.
        /// </summary>
        public static e_MEASURE_UNIT ToMeasureUnit(this string csvField)
        {
            switch (csvField)
            {
                case "%Vol": return e_MEASURE_UNIT.UNIT_percVol;
                case "%LEL": return e_MEASURE_UNIT.UNIT_percLel;
                // The spreadsheet label "mg/Nm3" maps to the mg/m3 unit.
                case "mg/Nm3": return e_MEASURE_UNIT.UNIT_mg_m3;
                case "ppm":
                default: return e_MEASURE_UNIT.UNIT_ppm;
            }
        }

        /// <summary>
        /// Keeps the text before the first space, upper-cases it and prefixes "TYPE_COMB_": "metano
        /// (META)" becomes TYPE_COMB_METANO.
        /// </summary>
        public static e_COMB ToCombustibleType(this string csvField)
        {
            // Extract gas name from string like "METANO (META)" -> "METANO"
            string gasName = csvField.Split(' ')[0].Trim().ToUpperInvariant();

            // Try to parse the enum value, e.g. "TYPE_COMB_METANO"
            string enumName = "TYPE_COMB_" + gasName;

            // Enum.Parse is case-sensitive here and throws ArgumentException when no member has
            // that name; callers check IsValidGas first, so the input is never null.
            return (e_COMB)Enum.Parse(typeof(e_COMB), enumName);
        }

        /// <summary>
        /// Accepts a comma as the decimal separator: "1,5" becomes 1.5. Thousands separators are
        /// not supported, since "1.234,5" turns into "1.234.5" and fails to parse.
        /// </summary>
        public static float FromItalianString(this string s)
        {
            // Blank input and parse failures both give NaN, matching the "not set" value in
            // SensorDefaultData.
            if (string.IsNullOrWhiteSpace(s))
                return float.NaN;

            // Swap commas with periods for decimal parsing
            if (float.TryParse(s.Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture, out var result))
                return result;

            return float.NaN;
        }

        /// <summary>
        /// "n.a." is treated as an empty slot, alongside null, empty and whitespace-only cells.
        /// </summary>
        public static bool IsValidGas(this string csvGasName) => !string.IsNullOrWhiteSpace(csvGasName) && csvGasName != "n.a.";

    }
}
