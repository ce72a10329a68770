/*
 * Keeps a single process-wide AnalyzerData in a static field that is null until assigned.
 */
namespace EllaLio.Core.Data.Analyzer
{
    public static class AnalyzerDataProvider
    {
        private static AnalyzerData analyzerData;

        public static AnalyzerData AnalyzerData
        {
            get { return analyzerData; }
            set { analyzerData = value; }
        }

    }
}
