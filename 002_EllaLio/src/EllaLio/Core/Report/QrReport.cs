/*
 * Parses a comma-separated QR text into report items of three tokens each: description, value and
 * unit. The constructor assigns RawContent, and its private setter rebuilds Items from scratch, so
 * Items always matches the last parsed string. Split is called on the input, so it must not be
 * null.
 */
using System.Collections.Generic;

namespace EllaLio.Core.Report {
  public class QrReport {
    private string _RawContent;
    public string RawContent {
      get { return _RawContent; }
      private set {
        _RawContent = value;
        _Items = new List<QrReportItem>();
        string[] tokens = _RawContent.Split(',');
        // Only whole triples count: 7 tokens give 7 / 3 = 2 items, and the seventh token is
        // ignored.
        for(int t = 0; t < (tokens.Length / 3); t++) {
          if((3 * t + 1) < tokens.Length) {
            Items.Add(new QrReportItem() {
              Description = tokens[3 * t],
              Value = tokens[3 * t + 1],
              UM = tokens[3 * t + 2]
            });
          }
        }
      }
    }
    private List<QrReportItem> _Items;
    public List<QrReportItem> Items {
      get { return _Items; }
    }

    public QrReport(string rawContent) {
      RawContent = rawContent;
    }

    public class QrReportItem {
      public string Description { get; set; }
      public string Value { get; set; }
      public string UM { get; set; }
      /// <summary>
      /// The unit follows the value with no space, e.g. "O2 4.5%".
      /// </summary>
      public override string ToString() {
        return Description + " " + Value + UM;
      }
    }
  }
}
