/*
 * Specializes the shared real-time report manager for the K2 family: after the base constructor
 * runs, it installs K2 report and report-string managers and reports K2 as its family.
 */
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.Report;

namespace EllaLio.Core.K2.Report
{
    public class K2RealTimeReportManager : Core.Report.RealTimeReportManager
    {
        internal K2RealTimeReportManager(ReportSettings dm, int dn, AnalyzerData dp) : base(dm, dn, dp)
        {
            _ReportManager = new K2ReportManager();
            reportStringsManager = new K2ReportStringsManager();
        }

        public override e_AnalyzerType Family { get => e_AnalyzerType.K2; }
    }
}
