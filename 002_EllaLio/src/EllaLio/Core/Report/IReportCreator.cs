namespace EllaLio.Core.Report {
    using EllaLio.Core.Data.Analyzer;
    using System.Collections.Generic;
    /// <summary>
    /// The result is a list because a single export call may produce more than one report file.
    /// fraAnalysisAvailable and fuelsForAdE are passed alongside the report data rather than read
    /// from it.
    /// </summary>
    public interface IReportCreator {
        /// <summary>
        /// Metodo per la creazione delle parti comuni del report
        /// </summary>
        /// <param name="toExport">ReportData</param>
        /// <param name="fullFilePath">percorso completo</param>
        /// <param name="settings">ReportSettings</param>
        /// <param name="csvMode">formato CSV</param>
        /// <param name="notes">note presenti</param>
        /// <param name="notesValue">testo delle note</param>
        /// <param name="fuelsForAdE">lista fuels per AdE</param>
        /// <param name="fraAnalysisAvailable">FRA</param>
        /// <returns>File report(s)</returns>
        List<string> ExportData(List<ReportData> toExport, string fullFilePath, ReportSettings settings, CSV_REPORT_TYPE_FORMAT csvMode, bool notes, string notesValue, List<FuelLib> fuelsForAdE, ANALYSIS_AVAIL_ENUM fraAnalysisAvailable);
    }
}
