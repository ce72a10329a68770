/*
 * K1 real-time report manager: it reports family K1 and installs the K1 report and report-string
 * managers after base construction.
 */
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.Report;

namespace EllaLio.Core.K1.Report
{
	public class K1RealTimeReportManager : RealTimeReportManager
	{
		public override e_AnalyzerType Family => e_AnalyzerType.K1;

		internal K1RealTimeReportManager(ReportSettings gr, int gs, AnalyzerData gt)
			: base(gr, gs, gt)
		{
			_ReportManager = new K1ReportManager();
      reportStringsManager = new K1ReportStringsManager();
		}
	}
}
