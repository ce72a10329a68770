/*
 * Builds K0-specific report data and averages a selection of stored samples into a single
 * analysis. BindReportData turns the analyses list into a report list before handing off to the
 * inherited binder. GetAVGAnalysis builds a template analysis from the last sample, then passes
 * each sample in order to PartialResult. PartialResult keeps running sums, types and statuses in
 * static fields and rewrites the template with the current means after every step. Those static
 * fields are shared by every call, so an averaging pass relies on numSample starting at 1 and
 * rising by one per sample.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.Core.Data.Analyzer;
using static EllaLio.Core.Data.Analyzer.DataStructs;
using EllaLio.Core.K0.Data.Analyzer;
using static EllaLio.Core.Data.Analyzer.Configuration5;

namespace EllaLio.Core.K0.Report
{
    /// <summary>
    /// A class responsible for the management of the reports.
    /// </summary>
    public class K0ReportManager : EllaLio.Core.Report.ReportManager
    {
        /// <summary>
        /// Assigns the inherited reportStringsManager field, so report text for this manager comes
        /// from the K0 strings manager.
        /// </summary>
        internal K0ReportManager()
        {
            reportStringsManager = new K0ReportStringsManager();
        }

        protected override EllaLio.Core.Report.ReportData BindReportData(MemorySlotLib record, byte[] analysesList, string model, string serialNum, List<Sensor> sensors, Configuration5 cfg5, FuelLib fuel, byte altitudeMu, ANALYSIS_AVAIL_ENUM fraAnalysisAvailable, bool H2, EllaLio.Core.K1.Data.Analyzer.K1AnalyzerData k1Adata)
        {
            // ReportsListGet derives the report list from the raw analyses bytes and returns its
            // entry count through the out parameter; the array and count are passed on together to
            // the inherited binder.
            byte[] reportList = K0DataStructsFunctions.ReportsListGet(analysesList, out int count);
            return bindRecordReportData(record, reportList, count, model, serialNum, sensors, cfg5, fuel, altitudeMu, fraAnalysisAvailable, H2);
        }
        public static Analysis GetAVGAnalysis(List<MemorySlotSampleLib> selection)
        {

            // Default result: when selection is null, this fresh analysis is returned as is,
            // without its Number set.
            K0Analysis avg = new K0Analysis();
            List<MemorySlotSampleLib> list = selection;

            if (list != null)
            {
                int count = selection.Count;
                // Each pass rebuilds the same template from the last element; with an empty list
                // no pass runs, and avg stays a fresh K0Analysis that still gets the average
                // Number below.
                for (int i = 0; i < count; i++)
                {
                    // The template comes from Copy() of the last sample's analysis, so any field
                    // PartialResult does not write keeps that sample's value.
                    K0Analysis last = (K0Analysis)(((Sample)(object)selection[selection.Count - 1]).Analysis.Copy());
                    // A raw value with status MEAS_ABSENT, reused for COmax, Tflow, P, the Pitot v
                    // and I, which the average marks as absent.
                    m64 temp = new m64(m64.SetM64RAWStatus(new M64RAW(), MEAS_STATUS_ENUM.MEAS_ABSENT));
                    last.AmbientGas = new AMBIENT_GAS() { COmax = temp.ToM64RAW() };
                    last.Temperature = new TEMPERATURE() { Tflow = temp.ToM64RAW() };
                    last.Pressure = new PRESSURE() { P = temp.ToM64RAW() };
                    // The Pitot gas setting is taken over from the copied analysis; only its v is
                    // replaced.
                    last.Pitot = new PITOT() { v = temp.ToM64RAW(), gas = last.Pitot.gas };
                    last.Ionization = new IONIZATION() { I = temp.ToM64RAW() };
                    avg = last;
                }
                // Number takes the ANALYSIS_AVG marker here; PartialResult never changes it.
                avg.Number = MemorySlotSampleLib.ANALYSIS_AVG;
                // Counting from 1 makes PartialResult reset the static accumulators on the first
                // sample; after the last call the template holds the mean over all samples. Every
                // element must be a Sample, or the foreach cast throws InvalidCastException.
                int numSample = 1;
                foreach (Sample sample in selection)
                {
                    PartialResult(avg, sample, numSample);
                    numSample++;
                }
            }
            return avg;
        }
        /// <summary>
        /// Running sums of the ten averaged quantities, kept between PartialResult calls; they keep
        /// the last pass's totals until the next pass resets them.
        /// </summary>
        private static decimal gs1, gs2, gs3, gs4, tair, tflue, pdraft, pgas, gcoauto, gcoext;
        /// <summary>
        /// Type of each quantity as read from the first sample, used to spot a later sample whose
        /// type differs.
        /// </summary>
        private static MEAS_TYPE_ENUM gs1type, gs2type, gs3type, gs4type, tairtype, tfluetype, pdrafttype, pgastype, gcoautotype, gcoexttype;
        /// <summary>
        /// Status written into the averaged result; it starts as the first sample's status and
        /// becomes MEAS_ERR_CALC on any mismatch.
        /// </summary>
        private static MEAS_STATUS_ENUM gs1status, gs2status, gs3status, gs4status, tairstatus, tflluestatus, pdraftstatus, pgasstatus, gcoautostatus, gcoextstatus;
        private byte ToSensorIUPAC(byte id)
        {
            byte ret = 255;
            // Ids from GAS2_INDEX up to but not including SENSORS_COUNT map to 16 + id, so an id
            // of 3 inside that range gives 17 + 2 = 19; any other id yields 255.
            if (id < K0AnalyzerData.SENSORS_COUNT && id >= GAS2_INDEX)
                ret = (byte)(17 + (id - 1));
            return ret;
        }

        private byte[] GetLineK0(List<Sensor> sensors)
        {
            // A fixed seven-entry byte list whose third entry is the mapped code of the ambient CO
            // sensor index found in sensors, so that entry becomes 255 when the index falls
            // outside the mapped range.
            return new List<byte>()
            { 2, 1, ToSensorIUPAC(Sensor.COAmbientSensorIndexForAde(sensors)), 5, 6, 4, 11 }.ToArray();
        }
        /// <summary>
        /// Folds one sample into the running sums and writes the current means into total;
        /// numSample is the sample's 1-based position and serves as the divisor.
        /// </summary>
        private static void PartialResult(K0Analysis total, Sample sm, int numSample)
        {
            // The first sample overwrites every sum, type and status, so totals from an earlier
            // pass do not carry over.
            if (numSample == 1)
            {
                gs1 = new m64(sm.Analysis.GetGasValue(GAS1_INDEX)).ToDecimal();
                gs2 = new m64(sm.Analysis.GetGasValue(GAS2_INDEX)).ToDecimal();
                gs3 = new m64(sm.Analysis.GetGasValue(GAS3_INDEX)).ToDecimal();
                gs4 = new m64(sm.Analysis.GetGasValue(GAS4_INDEX)).ToDecimal();
                tair = new m64(sm.Analysis.Tair).ToDecimal();
                tflue = new m64(sm.Analysis.Tflue).ToDecimal();
                pdraft = new m64(sm.Analysis.Pdraft).ToDecimal();
                pgas = new m64(sm.Analysis.Pgas).ToDecimal();
                gcoauto = new m64(sm.Analysis.GasCOAuto).ToDecimal();
                gcoext = new m64(((K0Analysis)sm.Analysis).GasCOExt).ToDecimal();

                gs1type = new m64(sm.Analysis.GetGasValue(GAS1_INDEX)).Type;
                gs2type = new m64(sm.Analysis.GetGasValue(GAS2_INDEX)).Type;
                gs3type = new m64(sm.Analysis.GetGasValue(GAS3_INDEX)).Type;
                gs4type = new m64(sm.Analysis.GetGasValue(GAS4_INDEX)).Type;
                tairtype = new m64(sm.Analysis.Tair).Type;
                tfluetype = new m64(sm.Analysis.Tflue).Type;
                pdrafttype = new m64(sm.Analysis.Pdraft).Type;
                pgastype = new m64(sm.Analysis.Pgas).Type;
                gcoautotype = new m64(sm.Analysis.GasCOAuto).Type;
                gcoexttype = new m64(((K0Analysis)sm.Analysis).GasCOExt).Type;

                gs1status = new m64(sm.Analysis.GetGasValue(GAS1_INDEX)).Status;
                gs2status = new m64(sm.Analysis.GetGasValue(GAS2_INDEX)).Status;
                gs3status = new m64(sm.Analysis.GetGasValue(GAS3_INDEX)).Status;
                gs4status = new m64(sm.Analysis.GetGasValue(GAS4_INDEX)).Status;
                tairstatus = new m64(sm.Analysis.Tair).Status;
                tflluestatus = new m64(sm.Analysis.Tflue).Status;
                pdraftstatus = new m64(sm.Analysis.Pdraft).Status;
                pgasstatus = new m64(sm.Analysis.Pgas).Status;
                gcoautostatus = new m64(sm.Analysis.GasCOAuto).Status;
                gcoextstatus = new m64(((K0Analysis)sm.Analysis).GasCOExt).Status;
            }
            else
            {
                // Later samples add their values whatever their status, so a reading with a bad or
                // absent status still adds its decimal value to the sum.
                gs1 += new m64(sm.Analysis.GetGasValue(GAS1_INDEX)).ToDecimal();
                gs2 += new m64(sm.Analysis.GetGasValue(GAS2_INDEX)).ToDecimal();
                gs3 += new m64(sm.Analysis.GetGasValue(GAS3_INDEX)).ToDecimal();
                gs4 += new m64(sm.Analysis.GetGasValue(GAS4_INDEX)).ToDecimal();
                tair += new m64(sm.Analysis.Tair).ToDecimal();
                tflue += new m64(sm.Analysis.Tflue).ToDecimal();
                pdraft += new m64(sm.Analysis.Pdraft).ToDecimal();
                pgas += new m64(sm.Analysis.Pgas).ToDecimal();
                gcoauto += new m64(sm.Analysis.GasCOAuto).ToDecimal();
                gcoext += new m64(((K0Analysis)sm.Analysis).GasCOExt).ToDecimal();
                // A status or type differing from the stored one turns the status into
                // MEAS_ERR_CALC; once set it stays, since a match leaves it alone and a mismatch
                // sets it again.
                if (new m64(sm.Analysis.GetGasValue(GAS1_INDEX)).Status != gs1status || new m64(sm.Analysis.GetGasValue(GAS1_INDEX)).Type != gs1type)
                    gs1status = MEAS_STATUS_ENUM.MEAS_ERR_CALC;
                if (new m64(sm.Analysis.GetGasValue(GAS2_INDEX)).Status != gs2status || new m64(sm.Analysis.GetGasValue(GAS2_INDEX)).Type != gs2type)
                    gs2status = MEAS_STATUS_ENUM.MEAS_ERR_CALC;
                if (new m64(sm.Analysis.GetGasValue(GAS3_INDEX)).Status != gs3status || new m64(sm.Analysis.GetGasValue(GAS3_INDEX)).Type != gs3type)
                    gs3status = MEAS_STATUS_ENUM.MEAS_ERR_CALC;
                if (new m64(sm.Analysis.GetGasValue(GAS4_INDEX)).Status != gs4status || new m64(sm.Analysis.GetGasValue(GAS4_INDEX)).Type != gs4type)
                    gs4status = MEAS_STATUS_ENUM.MEAS_ERR_CALC;
                if (new m64(sm.Analysis.Tair).Status != tairstatus || new m64(sm.Analysis.Tair).Type != tairtype)
                    tairstatus = MEAS_STATUS_ENUM.MEAS_ERR_CALC;
                if (new m64(sm.Analysis.Tflue).Status != tflluestatus || new m64(sm.Analysis.Tflue).Type != tfluetype)
                    tflluestatus = MEAS_STATUS_ENUM.MEAS_ERR_CALC;
                if (new m64(sm.Analysis.Pdraft).Status != pdraftstatus || new m64(sm.Analysis.Pdraft).Type != pdrafttype)
                    pdraftstatus = MEAS_STATUS_ENUM.MEAS_ERR_CALC;
                if (new m64(sm.Analysis.Pgas).Status != pgasstatus || new m64(sm.Analysis.Pgas).Type != pgastype)
                    pgasstatus = MEAS_STATUS_ENUM.MEAS_ERR_CALC;
                if (new m64(sm.Analysis.GasCOAuto).Status != gcoautostatus || new m64(sm.Analysis.GasCOAuto).Type != gcoautotype)
                    gcoautostatus = MEAS_STATUS_ENUM.MEAS_ERR_CALC;
                if (new m64(((K0Analysis)sm.Analysis).GasCOExt).Status != gcoextstatus || new m64(((K0Analysis)sm.Analysis).GasCOExt).Type != gcoexttype)
                    gcoextstatus = MEAS_STATUS_ENUM.MEAS_ERR_CALC;
            }
            // Each mean is the sum divided by numSample, built with the current total value as the
            // second m64 argument, then given the tracked status. Example: Tair readings 20, 22
            // and 24 give sums 20, 42 and 66, so total.Tair reads 20, then 21, then 22.
            m64 mgs1 = new m64(gs1 / numSample, new m64(total.GetGasValue(GAS1_INDEX))); mgs1.Status = gs1status;
            m64 mgs2 = new m64(gs2 / numSample, new m64(total.GetGasValue(GAS2_INDEX))); mgs2.Status = gs2status;
            m64 mgs3 = new m64(gs3 / numSample, new m64(total.GetGasValue(GAS3_INDEX))); mgs3.Status = gs3status;
            m64 mgs4 = new m64(gs4 / numSample, new m64(total.GetGasValue(GAS4_INDEX))); mgs4.Status = gs4status;
            m64 mtair = new m64(tair / numSample, new m64(total.Tair)); mtair.Status = tairstatus;
            m64 mtflue = new m64(tflue / numSample, new m64(total.Tflue)); mtflue.Status = tflluestatus;
            m64 mpdraft = new m64(pdraft / numSample, new m64(total.Pdraft)); mpdraft.Status = pdraftstatus;
            m64 mpgas = new m64(pgas / numSample, new m64(total.Pgas)); mpgas.Status = pgasstatus;
            m64 mgcoauto = new m64(gcoauto / numSample, new m64(total.GasCOAuto)); mgcoauto.Status = gcoautostatus;
            m64 mgcoext = new m64(gcoext / numSample, new m64(total.GasCOExt)); mgcoext.Status = gcoextstatus;
            // Writing back after every sample keeps total equal to the mean of the samples seen so
            // far, not only after the last call.
            total.SetGasValue(GAS1_INDEX, mgs1.ToM64RAW());
            total.SetGasValue(GAS2_INDEX, mgs2.ToM64RAW());
            total.SetGasValue(GAS3_INDEX, mgs3.ToM64RAW());
            total.SetGasValue(GAS4_INDEX, mgs4.ToM64RAW());
            total.Tair = mtair.ToM64RAW();
            total.Tflue = mtflue.ToM64RAW();
            total.Pdraft = mpdraft.ToM64RAW();
            total.Pgas = mpgas.ToM64RAW();
            total.GasCOAuto = mgcoauto.ToM64RAW();
            total.GasCOExt = mgcoext.ToM64RAW();
        }
    }
}
