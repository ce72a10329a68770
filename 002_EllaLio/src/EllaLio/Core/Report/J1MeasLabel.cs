/*
 * Plain holder for one report measure label: position, display position, measure type, unit,
 * optional suffix and optional counter.
 */
using sw.j1grpc;

namespace EllaLio.Core.Report {
  public class J1MeasLabel {
    public int Position { get; set; }
    public uint DisplayPos { get; set; } = 0;
    public MeasureType Measure { get; set; }
    public MeasureUnitType MU { get; set; }
    public string Suffix { get; set; } = null;
    public int? IncrementalCounter { get; set; } = null;
  }
}
