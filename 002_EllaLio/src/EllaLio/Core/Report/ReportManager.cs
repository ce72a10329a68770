/*
 * Turns a stored analyzer memory slot into a ReportData made of string matrices for display or
 * export. Factory picks the subclass for an analyzer family. GetReportData then calls that
 * subclass's BindReportData and lets reportStringsManager add the plant measures. Record-based
 * subclasses can use bindRecordReportData, which sizes the matrices, fills the labels through
 * initMatrixValues, writes one value column per sample and finally trims the result through
 * rebindDataMatrixForAdE. All of this goes through the reportStringsManager field, so it must be
 * set before any public method runs, and Dispose clears it.
 */
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.K0.Report;
using EllaLio.Core.K1.Data.Analyzer;
using EllaLio.Core.K1.Report;
using EllaLio.Core.K2.Report;
using EllaLio.Core.K6.Report;
using MITEVEX.Lang;
using MITEVEX.Lang.Core;
using System;
using System.Collections.Generic;

namespace EllaLio.Core.Report
{
    public abstract class ReportManager : IDisposable
    {
        #region Properties

        /// <summary>
        /// Supplies the tags, labels, units, values and snapshot conversion for one family. This
        /// class never assigns it, so any call that reaches it while it is null throws a
        /// NullReferenceException, including any call made after Dispose.
        /// </summary>
        protected ReportStringsManager reportStringsManager;

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns a new manager on each call. It returns null for any family value other than K0,
        /// K1, K2 and K6, so callers must check the result before using it.
        /// </summary>
        public static ReportManager Factory(e_AnalyzerType family)
        {
            ReportManager rvMngr = null;
            switch (family)
            {
                case e_AnalyzerType.K0:
                    rvMngr = new K0ReportManager();
                    break;
                case e_AnalyzerType.K2:
                    rvMngr = new K2ReportManager();
                    break;
                case e_AnalyzerType.K6:
                    rvMngr = new K6ReportManager();
                    break;
                case e_AnalyzerType.K1:
                    rvMngr = new K1ReportManager();
                    break;
            }    
            return rvMngr;
        }

        /// <summary>
        /// Subclasses build the whole ReportData here. GetReportData is the only caller in this
        /// class and it never passes a null record.
        /// </summary>
        protected abstract ReportData BindReportData(MemorySlotLib record, byte[] analysesList, string model, string serialNum, List<Sensor> sensors, Configuration5 cfg5, FuelLib fuel, byte altitudeMu, ANALYSIS_AVAIL_ENUM fraAnalysisAvailable, bool H2, K1AnalyzerData k1Adata);

        public ReportData GetReportData(MemorySlotLib record, byte[] analysesList, string model, string serialNum, List<Sensor> sensors, Configuration5 cfg5, FuelLib fuel, byte altitudeMu, ANALYSIS_AVAIL_ENUM fraAnalysisAvailable, bool H2, K1AnalyzerData k1Adata)
        {
            // Built first so that a null record still yields a ReportData carrying the current
            // culture name. When the record is present, this object is replaced by the subclass
            // result rather than filled in.
            ReportData rvReportData = new ReportData(LanguageManager.Instance.Culture.Name, record);        //In case record is null, return an empty RepoportData object.
            if (record != null)
            {
                rvReportData = BindReportData(record, analysesList, model, serialNum, sensors, cfg5, fuel, altitudeMu, fraAnalysisAvailable, H2, k1Adata);
                // Plant measures are added after the subclass bind, on the object it returned, so
                // BindReportData does not need to handle them.
                reportStringsManager.BindPlantMeasures(record, rvReportData, cfg5, fraAnalysisAvailable, altitudeMu);
            }
            return rvReportData;
        }

        public MemorySlotLib ConvertSnapToMemory(DataOutput dt, DateTime sampleDate, ushort? sampleNumber, AnalyzerData aData)
        {
            // Always passes null as the last argument, so callers of this method cannot supply
            // that value.
            return reportStringsManager.ConvertSnapToMemory(dt, sampleDate, sampleNumber, aData, null);
        }

        /// <summary>
        /// Initialize the header matrix and the data matrix with the values bonded with the class object.
        /// </summary>
        /// <param name="headerMatrix"></param>
        /// <param name="dataMatrix"></param>
        /// <param name="reportList"></param>
        /// <param name="reportListCount">Number of elements in reportList. The report list may be larger than the actual number of element that will be report. This value count effectively how many element to print.</param>
        /// <param name="sensors"></param>
        /// <param name="cfg5"></param>
        /// <param name="altitudeUnitS"></param>
        /// <param name="H2"></param>
        /// <param name="k1Adata"></param>
        protected void initMatrixValues(string[,] headerMatrix,
            string[,] dataMatrix, byte[] reportList, int reportListCount,
            List<Sensor> sensors, Configuration5 cfg5, string altitudeUnitS,
            bool H2, K1AnalyzerData k1Adata)
        {
            // If any array is null or the count is zero or less, the method does nothing and the
            // matrices stay as they were. Otherwise headerMatrix needs at least 17 rows and
            // MU_COLUMN_INDEX + 2 columns, dataMatrix needs 3 + reportListCount rows plus one more
            // when H2 is set, and reportList needs at least reportListCount entries; if any of
            // these is too small, an IndexOutOfRangeException is thrown.
            if ((headerMatrix != null) && (dataMatrix != null) && (reportList != null) && (reportListCount > 0))
            {
                // ******************* HEADER MATRIX INITIALIZATION ******************* //
                int element_count = 0;

                // Header match headerMatrix[*,0]
                headerMatrix[element_count, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_NUMBER;
                // Each header row gets its tag, a translated label and DEFAULT_VALUE in column
                // MU_COLUMN_INDEX + 1, which is the value column that bindRecordReportData later
                // overwrites. The post-increment on the last write of each row moves to the next
                // row.
                headerMatrix[element_count, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation(LangMsg.DataLoggingConstants.ID_11078);  //ANALYZERS  //Analyzers
                headerMatrix[element_count++, ReportData.MU_COLUMN_INDEX + 1] = LangConsts.DEFAULT_VALUE;

                headerMatrix[element_count, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_MODEL;
                headerMatrix[element_count, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation(LangMsg.DataLoggingConstants.ID_11064);  //MODEL  //Modello
                headerMatrix[element_count++, ReportData.MU_COLUMN_INDEX + 1] = LangConsts.DEFAULT_VALUE;
                headerMatrix[element_count, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_SERIAL_NUMBER;
                headerMatrix[element_count, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation(LangMsg.DataLoggingConstants.ID_11062);  //S_NUMBER //N. serie
                headerMatrix[element_count++, ReportData.MU_COLUMN_INDEX + 1] = LangConsts.DEFAULT_VALUE;
                headerMatrix[element_count, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_CLIENT;
                headerMatrix[element_count, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation(LangMsg.DataLoggingConstants.ID_11070);  //CLIENT  //Cliente
                headerMatrix[element_count++, ReportData.MU_COLUMN_INDEX + 1] = LangConsts.DEFAULT_VALUE;
                headerMatrix[element_count, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_CLIENT_ADDRESS_1;
                headerMatrix[element_count, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation(LangMsg.DataLoggingConstants.ID_279);  //ADDRESS  //Indirizzo
                headerMatrix[element_count++, ReportData.MU_COLUMN_INDEX + 1] = LangConsts.DEFAULT_VALUE;
                headerMatrix[element_count, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_CLIENT_ADDRESS_2;
                // The second and third address rows have empty labels, so only the first line of
                // an address is named.
                headerMatrix[element_count, ReportData.LABEL_COLUMN_INDEX] = "";
                headerMatrix[element_count++, ReportData.MU_COLUMN_INDEX + 1] = LangConsts.DEFAULT_VALUE;
                headerMatrix[element_count, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_CLIENT_ADDRESS_3;
                headerMatrix[element_count, ReportData.LABEL_COLUMN_INDEX] = "";
                headerMatrix[element_count++, ReportData.MU_COLUMN_INDEX + 1] = LangConsts.DEFAULT_VALUE;
                headerMatrix[element_count, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_CLIENT_PHONE;
                headerMatrix[element_count, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation(LangMsg.DataLoggingConstants.ID_292);  //TELEPHONE  //Telefono
                headerMatrix[element_count++, ReportData.MU_COLUMN_INDEX + 1] = LangConsts.DEFAULT_VALUE;
                headerMatrix[element_count, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_BURNER;
                headerMatrix[element_count, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation(LangMsg.DataLoggingConstants.ID_11066);  //PLANT_NAME  //Nome impianto
                headerMatrix[element_count++, ReportData.MU_COLUMN_INDEX + 1] = LangConsts.DEFAULT_VALUE;
                headerMatrix[element_count, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_BURNER_ADDRESS_1;
                headerMatrix[element_count, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation(LangMsg.DataLoggingConstants.ID_280);  //PLANT_ADDRESS  //Indirizzo dell'impianto
                headerMatrix[element_count++, ReportData.MU_COLUMN_INDEX + 1] = LangConsts.DEFAULT_VALUE;
                headerMatrix[element_count, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_BURNER_ADDRESS_2;
                headerMatrix[element_count, ReportData.LABEL_COLUMN_INDEX] = "";
                headerMatrix[element_count++, ReportData.MU_COLUMN_INDEX + 1] = LangConsts.DEFAULT_VALUE;
                headerMatrix[element_count, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_BURNER_ADDRESS_3;
                headerMatrix[element_count, ReportData.LABEL_COLUMN_INDEX] = "";
                headerMatrix[element_count++, ReportData.MU_COLUMN_INDEX + 1] = LangConsts.DEFAULT_VALUE;
                headerMatrix[element_count, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_BURNER_PHONE;
                headerMatrix[element_count, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation(LangMsg.DataLoggingConstants.ID_11067);  //PLANT_TELEPHO.  //Telefono dell'impianto
                headerMatrix[element_count++, ReportData.MU_COLUMN_INDEX + 1] = LangConsts.DEFAULT_VALUE;
                headerMatrix[element_count, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_OPERATOR;
                headerMatrix[element_count, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation(LangMsg.DataLoggingConstants.ID_11068);  //TECNICO  //Tecnico
                headerMatrix[element_count++, ReportData.MU_COLUMN_INDEX + 1] = LangConsts.DEFAULT_VALUE;
                headerMatrix[element_count, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_ALTITUDE;
                headerMatrix[element_count, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation(LangMsg.DataLoggingConstants.ID_269);  //ALTITUDE  //Altitudine
                // Altitude is the only header row with a real unit, written into MU_COLUMN_INDEX
                // from the caller's altitude unit string.
                headerMatrix[element_count, ReportData.MU_COLUMN_INDEX] = altitudeUnitS;
                headerMatrix[element_count++, ReportData.MU_COLUMN_INDEX + 1] = LangConsts.DEFAULT_VALUE;
                // This row has no tag and a translated empty label, but it still takes row index
                // 15 of the 17 rows, which bindRecordReportData fills with the record's RHAir
                // value.
                headerMatrix[element_count, ReportData.TAG_COLUMN_INDEX] = "";
                headerMatrix[element_count, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("");
                headerMatrix[element_count, ReportData.MU_COLUMN_INDEX] = "";
                headerMatrix[element_count++, ReportData.MU_COLUMN_INDEX + 1] = LangConsts.DEFAULT_VALUE;
                headerMatrix[element_count, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_FUEL_TYPE;
                headerMatrix[element_count, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation(LangMsg.DataLoggingConstants.ID_273);  //FUEL TYPE //Tipo combustibile
                headerMatrix[element_count, ReportData.MU_COLUMN_INDEX] = "";
                headerMatrix[element_count++, ReportData.MU_COLUMN_INDEX + 1] = LangConsts.DEFAULT_VALUE;
                // ************** END HEADER MATRIX INITIALIZATION ************** //

                // ******************* DATA MATRIX INITIALIZATION ******************* //
                element_count = 0;
                // Data header are in the first column.
                dataMatrix[element_count, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_NUMBER;
                // The data matrix lists fields down its rows: rows 0 to 2 hold number, date and
                // time. Each sample's values later go in their own column to the right of
                // MU_COLUMN_INDEX.
                dataMatrix[element_count, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation(LangMsg.DataLoggingConstants.ID_290);  //NUMBER  //Numero
                dataMatrix[element_count++, ReportData.MU_COLUMN_INDEX] = "";
                dataMatrix[element_count, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_DATE;
                dataMatrix[element_count, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation(LangMsg.DataLoggingConstants.ID_275);  //DATE //Data
                dataMatrix[element_count++, ReportData.MU_COLUMN_INDEX] = "";
                dataMatrix[element_count, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_TIME;
                dataMatrix[element_count, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation(LangMsg.DataLoggingConstants.ID_281);  //TIME  //Ora
                dataMatrix[element_count++, ReportData.MU_COLUMN_INDEX] = "";

                // Only the first reportListCount codes are used, so a longer reportList buffer is
                // accepted. Each code becomes one row; for example, a count of 5 fills rows 3 to
                // 7.
                for (int i = 0; i < reportListCount; i++)
                {
                    // Tag, label and unit all come from reportStringsManager using the same code.
                    // The label can also depend on cfg5, sensors and k1Adata, and the unit on cfg5
                    // and k1Adata.
                    dataMatrix[element_count, ReportData.TAG_COLUMN_INDEX] = reportStringsManager.GetTag(reportList[i]);
                    dataMatrix[element_count, ReportData.LABEL_COLUMN_INDEX] =
                        reportStringsManager.GetLabel(reportList[i], cfg5, sensors, k1Adata);
                    dataMatrix[element_count++, ReportData.MU_COLUMN_INDEX] =
                        reportStringsManager.GetMU(reportList[i], cfg5, k1Adata);
                }
                // ************** END DATA MATRIX INITIALIZATION ************** //

                // Add the convergency flag at the end of the data matrix
                if (H2)
                {
                    // With H2 set, one more row follows the report-list rows, for example row 8
                    // for a count of 5. This method writes only that row's tag, label and empty
                    // unit.
                    dataMatrix[element_count, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_CONVERGENCY_FLAG;
                    dataMatrix[element_count, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation(LangMsg.DataLoggingConstants.ID_11069);  //CONVERGENCY_FLAG  //FLAG DI CONVERGENZA
                    dataMatrix[element_count++, ReportData.MU_COLUMN_INDEX] = "";
                }
            }
        }

        /// <summary>
        /// Leaves the matrix unchanged unless the record is an AdE record with samples and no
        /// sample has a valid AdE analysis. In that case it returns a new matrix holding only rows
        /// 0 to DATA_TIME_ROW_INDEX, with every column kept, and drops all rows below.
        /// </summary>
        protected string[,] rebindDataMatrixForAdE(Record rec, string[,] dataMatrix, ANALYSIS_AVAIL_ENUM fraAnalysisAvail)
        {
            string[,] rvDataMatrix = dataMatrix;

            if ((rec != null) && (MemorySlotLib.IsAdERecord(fraAnalysisAvail, rec.Samples)) && (rec.Samples != null) && (rec.Samples.Count > 0))
            {
                // Requires more rows than the kept block and at least one column past
                // MU_COLUMN_INDEX, so a matrix with no extra rows or no sample column is returned
                // as it is.
                if ((dataMatrix != null) && (dataMatrix.GetLength(0) > ReportData.DATA_TIME_ROW_INDEX + 1) && (dataMatrix.GetLength(1) > ReportData.MU_COLUMN_INDEX + 1))
                {
                    bool noAEDFoundFlag = true;
                    // One valid sample is enough to keep the full matrix. The loop has no early
                    // exit, so every sample's Analysis is read.
                    foreach (Sample sample in rec.Samples)
                    {
                        if (sample.Analysis.IsAdEValid)
                            noAEDFoundFlag = false;
                    }

                    if (noAEDFoundFlag)
                    {
                        // The copy keeps the original column count, so each sample's column
                        // survives in the trimmed rows.
                        string[,] temp = new string[ReportData.DATA_TIME_ROW_INDEX + 1, dataMatrix.GetLength(1)];
                        for (int i = 0; i < temp.GetLength(0); i++)
                        {
                            for (int j = 0; j < temp.GetLength(1); j++)
                            {
                                temp[i, j] = dataMatrix[i, j];
                            }
                        }
                        // A new array is returned and the matrix that was passed in is left
                        // untouched.
                        rvDataMatrix = temp;
                    }

                }
            }
            return rvDataMatrix;
        }

        /// <summary>
        /// Report data of a memory that is a Record (K0, K2, K6 families): the header from the record's plant data,
        /// then one column a sample with the values of the family's report list.
        /// </summary>
        protected ReportData bindRecordReportData(MemorySlotLib memorySlot, byte[] reportList, int reportListCount, string model, string serialNum,
            List<Sensor> sensors, Configuration5 cfg5, FuelLib fuel, byte altitudeMu, ANALYSIS_AVAIL_ENUM fraAnalysisAvail, bool H2)
        {
            // Returned as it is when the slot is not a Record or the count is zero or less; in
            // that case it carries the culture name and the slot, but this method sets no matrices
            // on it.
            ReportData data = new ReportData(LanguageManager.Instance.Culture.Name, memorySlot);
            Record rec = memorySlot as Record;
            if (rec == null || reportListCount <= 0)
                return data;

            int muColIndex = ReportData.MU_COLUMN_INDEX;
            // Rows are the three number/date/time rows, one per report code, and one more for H2.
            // Columns are the label columns up to MU_COLUMN_INDEX plus one per sample. For
            // example, 5 codes with H2 set and 2 samples give 9 rows and MU_COLUMN_INDEX + 3
            // columns. rec.Samples must not be null here.
            data.DataMatrix = new string[3 + reportListCount + (H2 ? 1 : 0), muColIndex + 1 + rec.Samples.Count];
            data.HeaderMatrix = new string[ReportData.HEADER_ROWS_TOTAL, muColIndex + 2];
            // k1Adata is passed as null, so labels and units for these families are resolved
            // without K1 analyzer data.
            initMatrixValues(data.HeaderMatrix, data.DataMatrix, reportList, reportListCount, sensors, cfg5, DataStructsFunctions.AltitudeUnitS(altitudeMu), H2, null);

            // The 17 values follow the header row order set in initMatrixValues, index for index.
            // RHAir lands in the untagged row, and fuel?.Name gives null when no fuel is passed.
            string[] header = { rec.Number.ToString(), model, serialNum, rec.Client, rec.ClientAddr1, rec.ClientAddr2, rec.ClientAddr3, rec.ClientTel,
                rec.Burner, rec.BurnerAddr1, rec.BurnerAddr2, rec.BurnerAddr3, rec.BurnerTel, rec.Operator, rec.AltitudeRaw.ToString(), rec.RHAir.ToString(), fuel?.Name };
            for (int i = 0; i < header.Length; i++)
                data.HeaderMatrix[i, muColIndex + 1] = string.IsNullOrWhiteSpace(header[i]) ? LangConsts.DEFAULT_VALUE : header[i];

            foreach (Sample sample in rec.Samples)
            {
                int i = 0;
                // Incremented before writing, so the first sample lands in MU_COLUMN_INDEX + 1 and
                // each later sample one column further right, in the order of rec.Samples.
                muColIndex++;
                // Sample numbers at or above ANALYSIS_AVG are shown as the translated average
                // label instead of a number.
                data.DataMatrix[i++, muColIndex] = sample.Number < MemorySlotSampleLib.ANALYSIS_AVG ? sample.Number.ToString() : LanguageManager.Instance.GetTranslation(LanguageId.UTIL_STR_AVG);
                data.DataMatrix[i++, muColIndex] = sample.Date;
                data.DataMatrix[i++, muColIndex] = sample.Time;
                for (int k = 0; k < reportListCount; k++)
                {
                    // fuel as Fuel yields null when the FuelLib is not a Fuel, and GetValue then
                    // receives a null fuel. Its out flag reports whether the value is in alarm.
                    data.DataMatrix[i++, muColIndex] = reportStringsManager.GetValue(reportList[k], sample, fuel as Fuel, cfg5, out bool alarmed);
                    // TryAdd does not replace an existing key, so for each tag the alarm state of
                    // the first sample is kept and later samples with the same tag are ignored
                    // without throwing.
                    data.AlarmsVolatile.TryAdd(reportStringsManager.GetTag(reportList[k]), alarmed);
                }
            }
            // Trimming runs last, after every column is written, so an AdE record with no valid
            // AdE sample keeps only the rows up to DATA_TIME_ROW_INDEX.
            data.DataMatrix = rebindDataMatrixForAdE(rec, data.DataMatrix, fraAnalysisAvail);
            return data;
        }

        public void Dispose()
        {
            // Only drops the reference; reportStringsManager is not disposed here, and this
            // manager can no longer build reports afterwards.
            reportStringsManager = null;
        }
        #endregion Methods
    }
}
