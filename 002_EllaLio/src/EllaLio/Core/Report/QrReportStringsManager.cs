/*
 * Strings manager for QR reports that supports none of the base class's sample-driven work.
 * Converting snapshots, building labels, units, tags and values, and binding draft, pressure,
 * temperature, tightness, velocity and ventilation rows all throw NotSupportedException. Only
 * bindPGas is a no-op, so a caller that reaches it gets no rows instead of an exception.
 * QrReportManager.GetReportData fills its rows from the QR text and does not call these methods.
 */
using EllaLio.Core.Data.Analyzer;
using sw.j1grpc;
using System;
using System.Collections.Generic;

namespace EllaLio.Core.Report {
  public class QrReportStringsManager : ReportStringsManager {
    /// <summary>
    /// The dealer goes only to the base class; this class keeps no state of its own.
    /// </summary>
    public QrReportStringsManager(DEALER_ENUM? dealer) : base(dealer) { }

    public override MemorySlotLib ConvertSnapToMemory(DataOutput dt, DateTime sampleDate, ushort? sampleNumber, AnalyzerData aData, string notes = null) {
      throw new NotSupportedException();
    }

    public override string GetLabel(byte reportListEnum, Configuration5 cfg5, List<SensorLib> sensors, K1.Data.Analyzer.K1AnalyzerData k1AData = null, J1MeasLabel j1Meas = null) {
      throw new NotSupportedException();
    }

    public override string GetMU(byte rpt, Configuration5 cfg5, byte? analysesMUForJ1 = null, K1.Data.Analyzer.K1AnalyzerData k1AData = null) {
      throw new NotSupportedException();
    }

    public override string GetTag(byte rpt, J1MeasLabel j1Meas) {
      throw new NotSupportedException();
    }

    public override string GetValue(byte rpt, MemorySlotSampleLib sample, FuelLib fuel, Configuration5 cfg5, J1MeasLabel j1Meas, out bool alarmed) {
      throw new NotSupportedException();
    }

    protected override void bindDraft(MemorySlotSampleLib sample, ReportData rd, Configuration5 cfg5, List<J1MeasLabel> j1Meas) {
      throw new NotSupportedException();
    }

    protected override void bindPressure(MemorySlotSampleLib sample, ReportData rd, Configuration5 cfg5, List<J1MeasLabel> j1Meas) {
      throw new NotSupportedException();
    }

    protected override void bindTemperature(MemorySlotSampleLib sample, ReportData rd, Configuration5 cfg5, List<J1MeasLabel> j1Meas) {
      throw new NotSupportedException();
    }

    protected override void bindTightness(MemorySlotSampleLib sample, ReportData rd, Configuration5 cfg5, List<J1MeasLabel> j1Meas) {
      throw new NotSupportedException();
    }

    protected override void bindVelocity(MemorySlotSampleLib sample, ReportData rd, Configuration5 cfg5, byte altitudeMu, List<J1MeasLabel> j1Meas) {
      throw new NotSupportedException();
    }

    protected override void bindVentilation(MemorySlotSampleLib sample, ReportData rd, Configuration5 cfg5, List<J1MeasLabel> j1Meas) {
      throw new NotSupportedException();
    }
    /// <summary>
    /// Returns without touching rd, while every other override here throws.
    /// </summary>
    protected override void bindPGas(MemorySlotSampleLib sample, ReportData rd, Configuration5 cfg5, List<J1MeasLabel> j1Meas) {
      return;
    }
  }
}
