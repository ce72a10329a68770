/*
 * Real-time report manager for the K6 analyzer family: it reports its Family as K6 and, after base
 * construction, installs the K6 report manager and K6 report-strings manager.
 */
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.Report;

namespace EllaLio.Core.K6.Report
{
    public class K6RealTimeReportManager : RealTimeReportManager
    {
        public override e_AnalyzerType Family { get { return e_AnalyzerType.K6; } }

        internal K6RealTimeReportManager(ReportSettings reportSettings, int i2seconds, AnalyzerData analyzerData)
            : base(reportSettings, i2seconds, analyzerData)
        {
            _ReportManager = new K6ReportManager();
            reportStringsManager = new K6ReportStringsManager();
        }
    }
}
