/*
 * Builds report data for a K1 memory slot. The analyses list is filtered to report indexes, the
 * matrices are sized from the kept count and the sample count, and initMatrixValues fills the
 * labels. This method then fills the header value column and one data column per sample. A slot
 * that is not a K1Memory gets back a ReportData whose matrices this method never set.
 */
using MITEVEX.Lang.Core;
using System.Collections.Generic;
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.Report;
using EllaLio.Core.K1.Data.Analyzer;

namespace EllaLio.Core.K1.Report
{
  public class K1ReportManager : ReportManager
  {
    internal K1ReportManager()
    {
      reportStringsManager = new K1ReportStringsManager();
    }

    protected override ReportData BindReportData(MemorySlotLib memorySlot, byte[] analysesListAll, string model, string serialNum,
      List<Sensor> bogusens, Configuration5 bogus, FuelLib fuel, byte altitudeMu, ANALYSIS_AVAIL_ENUM fraAnalysisAvail,
      bool H2, K1AnalyzerData k1Adata)
    {
      var analysesList = K1DataStructsFunctions.ReportsListGet(analysesListAll, out var nonDummyCount);

      var k1Mem = memorySlot as K1Memory;

      // Create report data.
      var data = new ReportData(LanguageManager.Instance.Culture.Name, memorySlot);

      if (k1Mem != null)
      {
        // Calculate total columns. (MU + samples)
        var totalCols = ReportData.MU_COLUMN_INDEX + 1 + k1Mem.Samples.Count;

        // Constant MU col. index.
        var muColIndex = ReportData.MU_COLUMN_INDEX;

        // Rows are: [SampleNum][SampleDate][SampleTime][Analysis #0...Analysis#n]
        var dataRows = 3 + nonDummyCount;
        // Rows are three fixed rows plus one per kept analysis, and the columns run through the MU
        // column plus one per sample. Example: 5 kept analyses and 3 samples give 8 rows, with the
        // samples in columns MU_COLUMN_INDEX+1 to MU_COLUMN_INDEX+3.
        data.DataMatrix = new string[dataRows, totalCols];

        // The header has a single value column, just right of the MU column.
        data.HeaderMatrix = new string[ReportData.HEADER_ROWS_TOTAL, ReportData.MU_COLUMN_INDEX + 2];

        // Update the data structure with all the translations.
        initMatrixValues(data.HeaderMatrix, data.DataMatrix,
          analysesList, dataRows - 3,
          bogusens, bogus, K1DataStructsFunctions.MU((MeasUnitType)altitudeMu), H2, k1Adata);

        var j = 0;

        // Header values are placed by position through the running index j: number, model and
        // serial, then ten blank rows, then altitude, RHair and fuel name.
        data.HeaderMatrix[j++, muColIndex + 1] = k1Mem.Number.ToString();
        data.HeaderMatrix[j++, muColIndex + 1] = model;
        data.HeaderMatrix[j++, muColIndex + 1] = serialNum;

        data.HeaderMatrix[j++, muColIndex + 1] = "";
        data.HeaderMatrix[j++, muColIndex + 1] = "";
        data.HeaderMatrix[j++, muColIndex + 1] = "";
        data.HeaderMatrix[j++, muColIndex + 1] = "";

        data.HeaderMatrix[j++, muColIndex + 1] = "";
        data.HeaderMatrix[j++, muColIndex + 1] = "";
        data.HeaderMatrix[j++, muColIndex + 1] = "";
        data.HeaderMatrix[j++, muColIndex + 1] = "";
        data.HeaderMatrix[j++, muColIndex + 1] = "";
        data.HeaderMatrix[j++, muColIndex + 1] = "";

        data.HeaderMatrix[j++, muColIndex + 1] = k1Mem.Conditions.Altitude.ToString();
        data.HeaderMatrix[j++, muColIndex + 1] = k1Mem.Conditions.RHair.ToString();
        // A null fuel falls back to LangConsts.DEFAULT_VALUE.
        data.HeaderMatrix[j++, muColIndex + 1] = (fuel != null) ? fuel.Name : LangConsts.DEFAULT_VALUE;

        // Every null, empty or whitespace header value becomes the translated not-available text.
        // This covers the ten blank rows and any empty model or serial.
        for (var i = 0; i < ReportData.HEADER_ROWS_TOTAL; i++)
        {
          if (string.IsNullOrWhiteSpace(data.HeaderMatrix[i, muColIndex + 1]))
            data.HeaderMatrix[i, muColIndex + 1] = LanguageManager.Instance.GetTranslation(LanguageId.UTIL_STR_NA);
        }

        // For each sample, Analyses for all not null samples.
        foreach (K1MemorySample sample in k1Mem.Samples)
        {
          // i restarts at the top row for each sample, while muColIndex moves one column right
          // after each sample. The header writes above therefore used the unshifted index.
          var i = 0;

          // Samples numbered at or above ANALYSIS_AVG get the translated average label instead of
          // a number.
          if (sample.Number < MemorySlotSampleLib.ANALYSIS_AVG)
          {
            data.DataMatrix[i++, muColIndex + 1] = sample.Number.ToString();
          }
          else
          {
            data.DataMatrix[i++, muColIndex + 1] = LanguageManager.Instance.GetTranslation(LanguageId.UTIL_STR_AVG);
          }

          data.DataMatrix[i++, muColIndex + 1] = sample.Date;
          data.DataMatrix[i++, muColIndex + 1] = sample.Time;

          // The loop is bounded by both the analyses count and the row count, so a longer list
          // cannot write past the matrix.
          for(int k = 0; k < analysesList.Length && i < data.DataMatrix.GetLength(0); k++)
          {
            data.DataMatrix[i++, muColIndex + 1] = reportStringsManager.GetValue(analysesList[k], sample, null, null, out var isAlarm);
            // Alarm flags are keyed by analysis tag, not by sample column.
            data.AlarmsVolatile.TryAdd(reportStringsManager.GetTag(analysesList[k]),  isAlarm);
          }

          // Next column.
          muColIndex++;
        }
      }

      // Return report.
      return data;
    }
  }
}
