/*
 * xUnit checks on the analyzer library: datalogger settings, raw byte forms and their copies,
 * analyzer data without configuration, report values, units and labels, the upload frame, logo
 * parsing, record download and file export. Several tests set shared static state before use,
 * namely AnalyzerDataProvider.AnalyzerData and LanguageManager.Instance, so each test sets what it
 * reads rather than relying on test order. Non-public methods are reached by name, through Call or
 * through reflection with an exact parameter list. Each test that creates temporary files or
 * folders deletes them at its end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using EllaLio.Core.Communication;
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.J1;
using EllaLio.Core.K0.Data.Analyzer;
using EllaLio.Core.K0.Report;
using EllaLio.Core.K1;
using EllaLio.Core.K1.Data.Analyzer;
using EllaLio.Core.K2.Data.Analyzer;
using EllaLio.Core.K2.Report;
using EllaLio.Core.K6.Data.Analyzer;
using EllaLio.Core.K6.Report;
using EllaLio.Core.Report;
using MITEVEX.Lang.Core;
using Language = MITEVEX.Lang.Core.Language;
using Xunit;
using static AASW14.Tests.Gui;

namespace AASW14.Tests
{
    /// <summary>
    /// Rules of the analyzer data library (002) that its data, frames and reports rest on
    /// </summary>
    public class EllaLioTests
    {
        /// <summary>
        /// Holds one nullable column, so ToDataTable is tried with both a set value and a missing
        /// one.
        /// </summary>
        public class Row { public int? Value { get; set; } }

        [Fact]
        public void DataloggerIntervalComesFromTheConfigurationAsked()
        {
            // Clearing the shared provider leaves each configuration object as the only place the
            // interval and mode can come from.
            AnalyzerDataProvider.AnalyzerData = null;
            foreach (Configuration4 cfg in new Configuration4[] { new K0Configuration4(), new K2Configuration4(), new K6Configuration4() })
            {
                cfg.DataloggerMode = DATA_LOGGER_MODE_ENUM.DATA_LOGGER_UNI10389;
                cfg.DataloggerPeriodUNI10389 = 15;
                Assert.Equal(15, cfg.GetDataLoggerInterval());
                // The default mode asked for FRA analysis is expected to switch the configuration
                // to attestation mode; the three zero arguments are passed as they stand.
                cfg.SetDataLogger(cfg.GetDefaultDataloggerMode(ANALYSIS_AVAIL_ENUM.ANALYSIS_AVAIL_FRA), 0, 0, 0);
                Assert.Equal(DATA_LOGGER_MODE_ENUM.DATA_LOGGER_ATESTATION, cfg.DataloggerMode);
            }
        }

        [Fact]
        public void RawFormsKeepWhatWasSetOnCopyAndRoundTrip()
        {
            // Zero-filled buffers sized by the marshalled struct give empty samples of exactly the
            // raw layout.
            var target = new K6Sample(new byte[Marshal.SizeOf(typeof(K6DataStructs.SAMPLE))]);
            var updated = new K6Sample(new byte[Marshal.SizeOf(typeof(K6DataStructs.SAMPLE))]);
            // The draft is read, changed and assigned back, so the change reaches the sample and
            // not only the local variable.
            var draft = updated.Analysis.Draft;
            draft.P.value = 123;
            updated.Analysis.Draft = draft;
            target.updatePlantMeasures(updated);
            // Parsing target's bytes again proves updatePlantMeasures carried the value into the
            // raw form and not only into a parsed view.
            Assert.Equal(123, new K6Sample(target.ToRawByte()).Analysis.Draft.P.value);

            // Building an m64 from another one must keep the alarm flag set here.
            var alarmed = new m64(5, 0, true, MEAS_STATUS_ENUM.MEAS_OK, MEAS_TYPE_ENUM.TYPE_O2);
            Assert.True(new m64(alarmed).Alarm);
            var overLimit = new m64(5, 0, false, MEAS_STATUS_ENUM.MEAS_LIM_SUP, MEAS_TYPE_ENUM.TYPE_O2).ToM64RAW();
            // Setting a new status on the raw value replaces the earlier over-limit status rather
            // than keeping it.
            Assert.Equal(MEAS_STATUS_ENUM.MEAS_ERR_SENS, m64.GetM64RAWStatus(m64.SetM64RAWStatus(overLimit, MEAS_STATUS_ENUM.MEAS_ERR_SENS)));

            // A 1080-byte memory numbered 1, given one analysis and one average, so the copy can
            // be checked for both.
            var memory = new K1Memory(new byte[1080], 1);
            memory.SetAnalysis(0, new byte[Marshal.SizeOf(typeof(K1DataStructs.ANALYSIS))]);
            memory.SetAnalysisAvg(new byte[Marshal.SizeOf(typeof(K1DataStructs.ANALYSIS))]);
            var copy = (K1Memory)memory.Copy();
            Assert.Single(copy.Samples);
            Assert.NotNull(copy.SampleAvg);
        }

        [Fact]
        public void AnalyzerDataWithoutConfigurationIsCopiedAndComparedSafely()
        {
            // Neither Reset nor GetSerializationHash may throw when no configuration has been
            // loaded.
            foreach (AnalyzerData analyzerData in new AnalyzerData[] { new K0AnalyzerData(), new K1AnalyzerData(), new K2AnalyzerData(), new K6AnalyzerData() })
            {
                analyzerData.Reset();
                analyzerData.GetSerializationHash();
            }
            // Records from two analyzer families are never equal, even when both are all zero.
            Assert.False(new K2Record(new byte[Marshal.SizeOf(typeof(K2DataStructs.RECORD))]).Equals(new K0Record(new byte[Marshal.SizeOf(typeof(K0DataStructs.RECORD))])));
        }

        [Fact]
        public void ReportValuesAreGivenInTheirLabelledUnit()
        {
            // Report text and units are looked up through the language manager, so English is
            // loaded first.
            LanguageManager.Instance.Init("en-US", new List<Language> { new Language(e_Languages.EN) }, "");
            var sample = new K0Sample(new byte[Marshal.SizeOf(typeof(K0DataStructs.SAMPLE))]) { Calculation = new K0Calculation(new byte[Marshal.SizeOf(typeof(K0DataStructs.CALCULATION))]) };
            var cfg5 = new K0Configuration5(new byte[Marshal.SizeOf(typeof(K0DataStructs.CONFIGURATION_5))]) { UnitT = UNIT_TEMP_ENUM.UNIT_TEMP_oF, UnitCO = UNIT_GAS_ENUM.UNIT_mg_m3 };
            var temperature = sample.Analysis.Temperature;
            // A difference of 10 is stored, so the °F output shows scaling only: 10 × 9/5 = 18.0,
            // with no 32° offset.
            temperature.Tdiff = new m64(10, 0, false, MEAS_STATUS_ENUM.MEAS_OK, MEAS_TYPE_ENUM.TYPE_T_TcK).ToM64RAW();
            sample.Analysis.Temperature = temperature;
            sample.Analysis.SetGasValue(Configuration5.GAS2_INDEX, new m64(100, 0, false, MEAS_STATUS_ENUM.MEAS_OK, MEAS_TYPE_ENUM.TYPE_CO).ToM64RAW());

            var data = new ReportData("en-US", null);
            Call(new K0ReportStringsManager(), "bindTemperature", sample, data, cfg5);
            // Row 3 of the first plant-measure table holds the difference; its value sits in the
            // column after the unit column.
            Assert.Equal("18.0", data.PlantMeasures[0][3, ReportData.MU_COLUMN_INDEX + 1]);
            // The ppm entry gives the raw 100 even though CO is configured in mg/m3.
            Assert.Equal("100", new K0ReportStringsManager().GetValue((byte)EllaLio.Core.K0.Data.Analyzer.REPORT_LIST_ENUM.REPORT_LIST_Gas2_ppm, sample, Fuel.FromEmpty(0), cfg5, out _));

            var k6cfg5 = new K6Configuration5(new byte[Marshal.SizeOf(typeof(K6DataStructs.CONFIGURATION_5))]) { UnitCOIR = UNIT_GAS_ENUM.UNIT_g_m3 };
            // With g/m3 chosen for the IR CO reading, a value of 100 comes out as 0.125.
            Assert.Equal(0.125m, K6DataStructsFunctions.UnitConvGas(new m64(100, 0, false, MEAS_STATUS_ENUM.MEAS_OK, MEAS_TYPE_ENUM.TYPE_COIR), Fuel.FromEmpty(0), k6cfg5).ToDecimal());
            k6cfg5.UnitCOIR = UNIT_GAS_ENUM.UNIT_mg_kWh;
            // An energy-based unit such as mg/kWh is reported as one by UnitGasEnergy.
            Assert.True(K6DataStructsFunctions.UnitGasEnergy(new m64(100, 0, false, MEAS_STATUS_ENUM.MEAS_OK, MEAS_TYPE_ENUM.TYPE_COIR), k6cfg5));
            // H2 of 100 is expected as 9 in mg/m3 with an empty fuel.
            Assert.Equal(9m, DataStructsFunctions.UnitConv_H2(new m64(100, 0, false, MEAS_STATUS_ENUM.MEAS_OK, MEAS_TYPE_ENUM.TYPE_H2), Fuel.FromEmpty(0), UNIT_GAS_ENUM.UNIT_mg_m3).ToDecimal());

            var tooLarge = new m64(0, -3, false, MEAS_STATUS_ENUM.MEAS_OK, MEAS_TYPE_ENUM.TYPE_CO);
            tooLarge.SetDecimal(3000000m);
            // A value too large for the m64 form is not stored silently; the status turns to a
            // calculation error.
            Assert.Equal(MEAS_STATUS_ENUM.MEAS_ERR_CALC, tooLarge.Status);
        }

        [Fact]
        public void UserFuelIsUpdatedByItsNumber()
        {
            var analyzerData = new K1AnalyzerData();
            // Fuel 32 is added beside fuel 0, so the update has one match and one non-match.
            analyzerData.FuelsAdd(new List<FuelLib> { Fuel.FromEmpty(0), Fuel.FromEmpty(32) });
            var edited = Fuel.FromEmpty(32);
            analyzerData.FuelUpdateUser(edited);
            // The edited object itself is stored under its number, not a copy of it.
            Assert.Same(edited, analyzerData.FuelByNumber(32));
        }

        [Fact]
        public void ListWithNullableValuesBecomesATable()
        {
            var table = new List<Row> { new Row { Value = 5 }, new Row() }.ToDataTable();
            Assert.Equal(5, table.Rows[0]["Value"]);
            // A null property value turns into DBNull.Value in the table.
            Assert.Equal(DBNull.Value, table.Rows[1]["Value"]);
        }

        [Fact]
        public void UploadFrameCarriesThePayloadLength()
        {
            byte[] frame = new UploadOperation(Upload.CONFIGURATION, new byte[570], Commands.WRITE_CONFIGURATION_FUNCTION).GetWriteCommand();
            // 570 is 0x023A, written low byte first, so the two bytes at the payload length index
            // are 0x3A then 0x02.
            Assert.Equal(new byte[] { 0x3A, 0x02 }, frame.Skip(Commands.PAYLOAD_LENGTH_INDEX).Take(2));
        }

        [Fact]
        public void LogoIsReadFromASymbolFile()
        {
            string path = Path.GetTempFileName();
            // Dimensions come from the first array and data bytes from the second, in hex and
            // split by tabs and line breaks.
            File.WriteAllText(path, "const uint8_t _eepromLogoDim[2] = {128, 64};\nconst uint8_t _eepromLogoStreamData[] = {\n\t0x01,\t0x02,\t0xFF\n};\n");
            // The raw logo starts with the two dimensions, 128 and 64, followed by the stream
            // bytes 1, 2 and 0xFF.
            Assert.Equal(new byte[] { 128, 64, 1, 2, 0xFF }, new EEpLogo(path).ToRawByte().Take(5));
            File.Delete(path);
        }

        [Fact]
        public void ReportLabelsNameTheirOwnReading()
        {
            LanguageManager.Instance.Init("en-US", new List<Language> { new Language(e_Languages.EN) }, "");
            // Units are wrapped in double backticks when turned into report text.
            Assert.Equal("``ppm``", K1DataStructsFunctions.MU(MeasUnitType.ppm));
            Assert.Equal("``°C``", K1DataStructsFunctions.MU(MeasUnitType.oC));
            Assert.Equal("{Gas 1 ppm}", new K6ReportStringsManager().GetTag((byte)EllaLio.Core.K6.Data.Analyzer.REPORT_LIST_ENUM.REPORT_LIST_Gas1_ppm));
            // A filter limit of uint.MaxValue must still leave the sensor lifetime label
            // non-empty.
            Assert.NotEqual("", new ModbusDataStructs.ID { lifeTimeSensorMax = 48, lifeTimeFilterMax = uint.MaxValue }.UILifeTimeSensorMax);

            var sample = new K6Sample(new byte[Marshal.SizeOf(typeof(K6DataStructs.SAMPLE))]);
            var smoke = sample.Analysis.Smoke;
            smoke.smoke1 = 1;
            sample.Analysis.Smoke = smoke;
            var data = new ReportData("en-US", null);
            Call(new K6ReportStringsManager(), "bindSmoke", sample, data);
            // The smoke label ends with its reading number, here " 1" for the first smoke reading.
            Assert.EndsWith(" 1", data.PlantMeasures[0][1, ReportData.LABEL_COLUMN_INDEX]);

            var temperature = sample.Analysis.Temperature;
            temperature.Tflow = new m64(70, 0, false, MEAS_STATUS_ENUM.MEAS_OK, MEAS_TYPE_ENUM.TYPE_T_TcK).ToM64RAW();
            temperature.Treturn = new m64(50, 0, false, MEAS_STATUS_ENUM.MEAS_OK, MEAS_TYPE_ENUM.TYPE_T_TcK).ToM64RAW();
            sample.Analysis.Temperature = temperature;
            Call(new K6ReportStringsManager(), "bindTemperature", sample, data, new K6Configuration5(new byte[Marshal.SizeOf(typeof(K6DataStructs.CONFIGURATION_5))]));
            var temperatures = data.PlantMeasures[1];
            // Flow and return are bound to rows 1 and 2 of the second plant-measure table, each
            // with its own tag and value.
            Assert.Equal(new[] { ReportStringsManager.TAG_T_FLOW, "70.0", ReportStringsManager.TAG_T_RETURN, "50.0" },
                new[] { temperatures[1, ReportData.TAG_COLUMN_INDEX], temperatures[1, ReportData.MU_COLUMN_INDEX + 1], temperatures[2, ReportData.TAG_COLUMN_INDEX], temperatures[2, ReportData.MU_COLUMN_INDEX + 1] });
        }

        [Fact]
        public void OneRecordIsDownloadedInItsSixFrames()
        {
            // The response handler stores into the shared provider, so a fresh K1 data object is
            // set first.
            AnalyzerDataProvider.AnalyzerData = new K1AnalyzerData();
            var session = new K1LibSessionManager(null);
            var request = new Request(null, Request.e_SessionPath.DownloadOneRecordMobile);
            // Frames count down the ones still to come, 5 to 0, so the last frame carries 0 and
            // ends the download.
            for (int remaining = 5; remaining >= 0; remaining--)
            {
                // Each frame is a header plus one zero-filled analysis, and only the frame count
                // byte is set.
                byte[] frame = new byte[Commands.HEADER_LENGTH + Marshal.SizeOf(typeof(K1DataStructs.ANALYSIS))];
                frame[Commands.FRAMES_COUNT_INDEX] = (byte)remaining;
                Call(session, "downloadRecordsResponse", frame, request);
            }
            Assert.Equal(EllaLio.Core.LibSessionManager.ExitCode.Success, session.Status);
            // After the six frames the import slot is expected to hold three samples.
            Assert.Equal(3, AnalyzerDataProvider.AnalyzerData.MemorySlotForImport.Samples.Count);
        }

        [Fact]
        public void EachRecordIsExportedToItsOwnFile()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            // SWITCH_MEMORY is the creation type given, and the test expects one file per record
            // from it.
            var settings = new ReportSettings("", 1, 1, ";", null, null, "", "", "", "", "", AnalyzerReportFileCreationType.SWITCH_MEMORY, false, false, false, true, false);
            var records = new[] { 1, 2 }.Select(n => new ReportData("en-US", new K1Memory(new byte[1080], (ushort)n))
                { HeaderMatrix = new string[1, 4], DataMatrix = new string[1, 4] }).ToList();
            records.ForEach(r => r.PlantMeasures.Add(new[,] { { "T", "Draft", "hPa", "1" } }));

            // Each exporter returns one path per record, so two distinct paths for two records.
            Assert.Equal(2, CSVReportCreator.Instance.ExportData(records, Path.Combine(folder, "r.csv"), settings, CSV_REPORT_TYPE_FORMAT.MAN, false, "", null, ANALYSIS_AVAIL_ENUM.ANALYSIS_NOT_AVAILABLE).Distinct().Count());
            Assert.Equal(2, XMLReportCreator.Instance.ExportData(records, Path.Combine(folder, "r.xml"), settings, CSV_REPORT_TYPE_FORMAT.MAN, false, "", null, ANALYSIS_AVAIL_ENUM.ANALYSIS_NOT_AVAILABLE).Distinct().Count());
            // Two CSV and two XML files make four in the folder.
            Assert.Equal(4, Directory.GetFiles(folder).Length);
            // The XML files leave out the plantMeasures element, though each record has a
            // plant-measure table.
            Assert.All(Directory.GetFiles(folder, "*.xml"), f => Assert.DoesNotContain("plantMeasures", File.ReadAllText(f)));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void XmlExportSkipsASlotWithoutData()
        {
            // The list holds a single null slot, the case each saver must get past.
            var slots = new List<MemorySlotLib> { null };
            var types = new[] { typeof(AnalyzerData), typeof(List<MemorySlotLib>) };
            // The exact parameter types pick the overload taking analyzer data and a slot list.
            var k2 = typeof(K2SdkConsoleXmlSaver).GetMethod("saveToXML", BindingFlags.NonPublic | BindingFlags.Static, null, types, null);
            var k6 = typeof(K6SdkConsoleXmlSaver).GetMethod("Save", BindingFlags.NonPublic | BindingFlags.Static, null, types, null);
            // The returned function is called with a null path and must still return text holding
            // markup.
            Assert.Contains("<", ((Func<string, string>)k2.Invoke(null, new object[] { null, slots }))(null));
            Assert.Contains("<Memory", ((Func<string, string>)k6.Invoke(null, new object[] { null, slots }))(null));

            string path = Path.GetTempFileName();
            var k0 = typeof(K0SdkConsoleXmlSaver).GetMethod("CreateMemorySlotsSaver", BindingFlags.NonPublic | BindingFlags.Static);
            ((Func<string, string>)k0.Invoke(null, new object[] { null, new List<MemorySlotLib>() }))(path);
            // With an empty slot list the written file still holds the C02AnalyzerData element.
            Assert.Contains("<C02AnalyzerData", File.ReadAllText(path));
            File.Delete(path);
        }
    }
}
