/*
 * Builds report data and averaged analyses for K6 analyzers. BindReportData turns the raw analyses
 * list into a reports list and count, then hands them to the inherited record binder.
 * GetAVGAnalysis copies the last sample of a selection and clears several of its measurements to
 * absent. It then feeds every sample in order to SetChanges, which keeps running sums, types and
 * statuses in static fields and rewrites the averages after each sample. Because that state is
 * static and is reset only when the counter is 1, the calls for one selection must run in sequence
 * starting from 1.
 */
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.K6.Data.Analyzer;
using EllaLio.Core.Report;
using System.Collections.Generic;
using System.Linq;

namespace EllaLio.Core.K6.Report
{
    /// <summary>Контроллер печати отчётов по анализаторам K6.</summary>
    public class K6ReportManager : ReportManager
    {
        #region ВНУТРЕННИЕ ПЕРЕМЕННЫЕ

        /// <summary>
        /// Running totals for each averaged quantity, one sumGas slot per K6 sensor; SetChanges
        /// rebuilds them on the first sample and adds to them on each later one.
        /// </summary>
        private static decimal[] sumGas;
        private static decimal sumTair;
        private static decimal sumTflue;
        private static decimal sumPdraft;
        private static decimal sumPgas;
        private static decimal sumGasCOAuto;
        private static decimal sumGasCOExt;

        /// <summary>
        /// Measurement types taken from the first sample; later samples are compared against them
        /// to decide whether the average stays consistent.
        /// </summary>
        private static MEAS_TYPE_ENUM[] typeGas;
        private static MEAS_TYPE_ENUM typeTair;
        private static MEAS_TYPE_ENUM typeTflue;
        private static MEAS_TYPE_ENUM typePdraft;
        private static MEAS_TYPE_ENUM typePgas;
        private static MEAS_TYPE_ENUM typeGasCOAuto;
        private static MEAS_TYPE_ENUM typeGasCOExt;

        /// <summary>
        /// Statuses taken from the first sample and copied into the averaged values; a quantity
        /// whose status or type changes between samples is switched to MEAS_ERR_CALC.
        /// </summary>
        private static MEAS_STATUS_ENUM[] statusGas;
        private static MEAS_STATUS_ENUM statusTair;
        private static MEAS_STATUS_ENUM statusTflue;
        private static MEAS_STATUS_ENUM statusPdraft;
        private static MEAS_STATUS_ENUM statusPgas;
        private static MEAS_STATUS_ENUM statusGasCOAuto;
        private static MEAS_STATUS_ENUM statusGasCOExt;

        #endregion

        #region КОНСТРУКТОР

        /// <summary>Конструктор.</summary>
        internal K6ReportManager()
        {
            // Sets the inherited strings manager to the K6 version, so report text comes from
            // K6-specific strings.
            this.reportStringsManager = new K6ReportStringsManager();
        }

        protected override ReportData BindReportData(MemorySlotLib record, byte[] analysesList, string model, string serialNum, List<Sensor> sensors, Configuration5 cfg5, FuelLib fuel, byte altitudeMu, ANALYSIS_AVAIL_ENUM fraAnalysisAvailable, bool H2, EllaLio.Core.K1.Data.Analyzer.K1AnalyzerData k1Adata)
        {
            // ReportsListGet derives the reports list from the analyses list and returns its
            // element count through the out parameter; both go to the shared binder.
            byte[] reportList = K6DataStructsFunctions.ReportsListGet(analysesList, out int count);
            return bindRecordReportData(record, reportList, count, model, serialNum, sensors, cfg5, fuel, altitudeMu, fraAnalysisAvailable, H2);
        }

        #endregion

        #region ФУНКЦИИ ПОЛУЧЕНИЯ ОТОБРАЖАЕМЫХ ДАННЫХ

        #region FEATURE: Средние значения

        /// <summary>Получить анализ для средних значений (на основании отображаемой выборки выгрузки).</summary>
        public static Analysis GetAVGAnalysis(List<MemorySlotSampleLib> selection)
        {
            // An empty selection, or a null one, returns this fresh analysis unchanged.
            K6Analysis avgAnal = new K6Analysis();

            if (selection != null)
            {
                if (selection.Count > 0)
                {
                    // The last sample's analysis is the template, so fields that are not averaged
                    // keep its values. The element must be a Sample whose Analysis is a
                    // K6Analysis, or the cast fails.
                    avgAnal = (K6Analysis)(selection[selection.Count - 1] as Sample).Analysis.Copy();

                    // These groups are replaced with values marked MEAS_ABSENT, so the averaged
                    // analysis reports no CO max, flow temperature, pressure, Pitot velocity or
                    // ionization.
                    avgAnal.AmbientGas = new DataStructs.AMBIENT_GAS()
                    {
                        COmax = new m64(m64.SetM64RAWStatus(new DataStructs.M64RAW(), MEAS_STATUS_ENUM.MEAS_ABSENT)).ToM64RAW()
                    };
                    avgAnal.Temperature = new DataStructs.TEMPERATURE()
                    {
                        Tflow = new m64(m64.SetM64RAWStatus(new DataStructs.M64RAW(), MEAS_STATUS_ENUM.MEAS_ABSENT)).ToM64RAW()
                    };
                    avgAnal.Pressure = new DataStructs.PRESSURE()
                    {
                        P = new m64(m64.SetM64RAWStatus(new DataStructs.M64RAW(), MEAS_STATUS_ENUM.MEAS_ABSENT)).ToM64RAW()
                    };
                    // Only the velocity is cleared; the Pitot gas field is carried over from the
                    // copied analysis.
                    avgAnal.Pitot = new DataStructs.PITOT()
                    {
                        v = new m64(m64.SetM64RAWStatus(new DataStructs.M64RAW(), MEAS_STATUS_ENUM.MEAS_ABSENT)).ToM64RAW(),
                        gas = avgAnal.Pitot.gas
                    };
                    avgAnal.Ionization = new DataStructs.IONIZATION()
                    {
                        I = new m64(m64.SetM64RAWStatus(new DataStructs.M64RAW(), MEAS_STATUS_ENUM.MEAS_ABSENT)).ToM64RAW()
                    };

                    // Marks the result as the average entry rather than a numbered analysis.
                    avgAnal.Number = MemorySlotSampleLib.ANALYSIS_AVG;

                    // Starting at 1 makes SetChanges reset its static state on the first sample;
                    // each later value is the count of samples seen so far, used as the divisor.
                    int facticN = 1;

                    // Every element is cast to Sample, and its analysis is later cast to
                    // K6Analysis, so mixed element types throw here.
                    foreach (Sample each in selection)
                    {
                        SetChanges(avgAnal, each, facticN);
                        ++facticN;
                    }
                }
            }

            return avgAnal;
        }

        #endregion

        #endregion

        #region ВНУТРЕННИЕ ФУНКЦИИ

        #region FEATURE: Средние значения

        /// <summary>
        /// Получить индекс профиля для датчика CO ambient по индексу сенсора.
        /// </summary>
        private byte GetCOAmbientProfileIndex(byte sensorIndex)
        {
            // 255 is returned when the index lies outside the gas sensor range.
            byte result = 255;

            // An index from GAS1_INDEX up to, but not including, SENSORS_COUNT maps to 17 plus the
            // index; for example, an in-range index of 3 gives 20.
            if (sensorIndex >= Configuration5.GAS1_INDEX && sensorIndex < K6AnalyzerData.SENSORS_COUNT)
                result = (byte)(17 + sensorIndex);

            return result;
        }

        /// <summary>
        /// Получить значения профиля выборки измерения газа вручную
        /// </summary>
        private byte[] GetManualProfile(List<Sensor> sensors)
        {
            // Seven profile bytes; only the third depends on the sensors, through the CO ambient
            // sensor index, and becomes 255 when that index is out of range.
            return (new List<byte>() {
                2,
                (byte)1,
                GetCOAmbientProfileIndex(Sensor.COAmbientSensorIndexForAde(sensors)),
                (byte)5,
                (byte)6,
                (byte)4,
                (byte)11
            }).ToArray();
        }

        /// <summary>
        /// Внести изменения.
        /// </summary>
        private static void SetChanges(K6Analysis avgAnal, Sample each, int facticN)
        {
            // The first sample replaces all sums, types and statuses, so leftovers from an earlier
            // selection are discarded.
            if (facticN == 1)
            {
                #region СОСТАВЛЕНИЕ СРЕДНИХ ИЗМЕРЕНИЙ И СТАТУСОВ

                sumGas = new decimal[K6AnalyzerData.SENSORS_COUNT];
                for (int index = 0; index < K6AnalyzerData.SENSORS_COUNT; ++index)
                    sumGas[index] = new m64(each.Analysis.GetGasValue(index)).ToDecimal();

                sumTair = new m64(each.Analysis.Tair).ToDecimal();
                sumTflue = new m64(each.Analysis.Tflue).ToDecimal();
                sumPdraft = new m64(each.Analysis.Pdraft).ToDecimal();
                sumPgas = new m64(each.Analysis.Pgas).ToDecimal();
                sumGasCOAuto = new m64(each.Analysis.GasCOAuto).ToDecimal();
                sumGasCOExt = new m64(((K6Analysis)each.Analysis).GasCOExt).ToDecimal();

                typeGas = new MEAS_TYPE_ENUM[K6AnalyzerData.SENSORS_COUNT];
                for (int index = 0; index < K6AnalyzerData.SENSORS_COUNT; ++index)
                    typeGas[index] = new m64(each.Analysis.GetGasValue(index)).Type;

                typeTair = new m64(each.Analysis.Tair).Type;
                typeTflue = new m64(each.Analysis.Tflue).Type;
                typePdraft = new m64(each.Analysis.Pdraft).Type;
                typePgas = new m64(each.Analysis.Pgas).Type;
                typeGasCOAuto = new m64(each.Analysis.GasCOAuto).Type;
                typeGasCOExt = new m64(((K6Analysis)each.Analysis).GasCOExt).Type;

                statusGas = new MEAS_STATUS_ENUM[K6AnalyzerData.SENSORS_COUNT];
                for (int index = 0; index < K6AnalyzerData.SENSORS_COUNT; ++index)
                    statusGas[index] = new m64(each.Analysis.GetGasValue(index)).Status;

                statusTair = new m64(each.Analysis.Tair).Status;
                statusTflue = new m64(each.Analysis.Tflue).Status;
                statusPdraft = new m64(each.Analysis.Pdraft).Status;
                statusPgas = new m64(each.Analysis.Pgas).Status;
                statusGasCOAuto = new m64(each.Analysis.GasCOAuto).Status;
                statusGasCOExt = new m64(((K6Analysis)each.Analysis).GasCOExt).Status;

                #endregion
            }
            else
            {
                #region СЛОЖЕНИЕ СРЕДНИХ ИЗМЕРЕНИЙ

                // Later samples only add their values; types and statuses are not updated here but
                // checked below.
                for (int index = 0; index < K6AnalyzerData.SENSORS_COUNT; ++index)
                    sumGas[index] = sumGas[index] + new m64(each.Analysis.GetGasValue(index)).ToDecimal();

                sumTair = sumTair + new m64(each.Analysis.Tair).ToDecimal();
                sumTflue = sumTflue + new m64(each.Analysis.Tflue).ToDecimal();
                sumPdraft = sumPdraft + new m64(each.Analysis.Pdraft).ToDecimal();
                sumPgas = sumPgas + new m64(each.Analysis.Pgas).ToDecimal();
                sumGasCOAuto = sumGasCOAuto + new m64(each.Analysis.GasCOAuto).ToDecimal();
                sumGasCOExt = sumGasCOExt + new m64(((K6Analysis)each.Analysis).GasCOExt).ToDecimal();

                #endregion

                #region СОВМЕСТИМОСТЬ ОБРАБАТЫВАЕМОГО ИЗМЕРЕНИЯ СО СРЕДНИМИ СТАТУСАМИ И ТИПАМИ ИЗМЕРЕНИЙ

                // A mismatch in either status or type sets the stored status to MEAS_ERR_CALC.
                // Once set, it stays for the rest of the selection, because a later sample would
                // have to match that error status and the original type to leave it unchanged.
                for (int index = 0; index < K6AnalyzerData.SENSORS_COUNT; ++index)
                    if (new m64(each.Analysis.GetGasValue(index)).Status != statusGas[index] ||
                    new m64(each.Analysis.GetGasValue(index)).Type != typeGas[index])
                        statusGas[index] = MEAS_STATUS_ENUM.MEAS_ERR_CALC;

                if (new m64(each.Analysis.Tair).Status != statusTair ||
                    new m64(each.Analysis.Tair).Type != typeTair)
                    statusTair = MEAS_STATUS_ENUM.MEAS_ERR_CALC;

                if (new m64(each.Analysis.Tflue).Status != statusTflue ||
                    new m64(each.Analysis.Tflue).Type != typeTflue)
                    statusTflue = MEAS_STATUS_ENUM.MEAS_ERR_CALC;

                if (new m64(each.Analysis.Pdraft).Status != statusPdraft ||
                    new m64(each.Analysis.Pdraft).Type != typePdraft)
                    statusPdraft = MEAS_STATUS_ENUM.MEAS_ERR_CALC;

                if (new m64(each.Analysis.Pgas).Status != statusPgas ||
                    new m64(each.Analysis.Pgas).Type != typePgas)
                    statusPgas = MEAS_STATUS_ENUM.MEAS_ERR_CALC;

                if (new m64(each.Analysis.GasCOAuto).Status != statusGasCOAuto ||
                    new m64(each.Analysis.GasCOAuto).Type != typeGasCOAuto)
                    statusGasCOAuto = MEAS_STATUS_ENUM.MEAS_ERR_CALC;

                if (new m64(((K6Analysis)each.Analysis).GasCOExt).Status != statusGasCOExt ||
                    new m64(((K6Analysis)each.Analysis).GasCOExt).Type != typeGasCOExt)
                    statusGasCOExt = MEAS_STATUS_ENUM.MEAS_ERR_CALC;

                #endregion
            }

            #region ЗАПИСЬ СРЕДНИХ ЗНАЧЕНИЙ

            // The averages are recomputed after every sample, so avgAnal is valid at every step
            // and holds the full mean after the last one. For Tair values 20, 22 and 24 the result
            // moves from 20/1=20 to 42/2=21 to 66/3=22.
            m64[] avgGas = new m64[K6AnalyzerData.SENSORS_COUNT];
            for (int index = 0; index < K6AnalyzerData.SENSORS_COUNT; ++index)
            {
                // Each value is built from the mean and the current field of avgAnal, then given
                // the tracked status, so the status written out comes from the sample comparison.
                avgGas[index] = new m64(sumGas[index] / facticN, new m64(avgAnal.GetGasValue(index)));
                avgGas[index].Status = statusGas[index];
            }

            m64 avgTair = new m64(sumTair / facticN, new m64(avgAnal.Tair));
            avgTair.Status = statusTair;
            m64 avgTflue = new m64(sumTflue / facticN, new m64(avgAnal.Tflue));
            avgTflue.Status = statusTflue;
            m64 avgPdraft = new m64(sumPdraft / facticN, new m64(avgAnal.Pdraft));
            avgPdraft.Status = statusPdraft;
            m64 avgPgas = new m64(sumPgas / facticN, new m64(avgAnal.Pgas));
            avgPgas.Status = statusPgas;
            m64 avgGasCOAuto = new m64(sumGasCOAuto / facticN, new m64(avgAnal.GasCOAuto));
            avgGasCOAuto.Status = statusGasCOAuto;
            m64 avgGasCOExt = new m64(sumGasCOExt / facticN, new m64(avgAnal.GasCOExt));
            avgGasCOExt.Status = statusGasCOExt;

            // Writing back into avgAnal means the next call reads these averaged fields when it
            // builds its new values.
            for (int index = 0; index < K6AnalyzerData.SENSORS_COUNT; ++index)
                avgAnal.SetGasValue(index, avgGas[index].ToM64RAW());

            avgAnal.Tair = avgTair.ToM64RAW();
            avgAnal.Tflue = avgTflue.ToM64RAW();
            avgAnal.Pdraft = avgPdraft.ToM64RAW();
            avgAnal.Pgas = avgPgas.ToM64RAW();
            avgAnal.GasCOAuto = avgGasCOAuto.ToM64RAW();
            avgAnal.GasCOExt = avgGasCOExt.ToM64RAW();

            #endregion
        }

        #endregion

        #endregion
    }
}
