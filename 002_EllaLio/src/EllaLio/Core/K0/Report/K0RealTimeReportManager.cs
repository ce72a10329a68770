using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.Report;

namespace EllaLio.Core.K0.Report {
    public class K0RealTimeReportManager : RealTimeReportManager {
        public override e_AnalyzerType Family {
            get {
                return e_AnalyzerType.K0;
            }
        }

        #region Family implementation

        // 1. build a new real-time report manager instance
        internal K0RealTimeReportManager(ReportSettings rs, int sid, AnalyzerData an)
            : base(rs, sid, an) {
            // 1.1 create the calculator
            _ReportManager = new K0ReportManager();

            // 1.2 create the report strings generator
            reportStringsManager = new K0ReportStringsManager();
        }
        #endregion
    }
}
