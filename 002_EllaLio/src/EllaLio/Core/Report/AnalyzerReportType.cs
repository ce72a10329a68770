/*
 * Declares int-backed enums for report format, CSV layout, file creation and file-report progress.
 * MAN, AUTOMATIC and SWITCH_MEMORY reuse existing values, so MAN equals ANALYZER, AUTOMATIC equals
 * ONE_FILE and SWITCH_MEMORY equals SEPARATE_FILES.
 */
namespace EllaLio.Core.Report {

    #region *** Analyzer Report Type ***
    /// <summary>
    /// Enumerazione dei tipi di report: ADE; CSV; PDF; XML
    /// </summary>
    public enum AnalyzerReportType {
        ADE, 
        CSV,
        PDF,
        XML
    }

    public enum CSV_REPORT_TYPE_FORMAT {
        ANALYZER,
        PC,
        MAN = ANALYZER
    }
    #endregion

    #region * AnalyzerReportFileCreationType
    public enum AnalyzerReportFileCreationType {
        SEPARATE_FILES,
        ONE_FILE,
        AUTOMATIC = ONE_FILE,
        SWITCH_MEMORY = SEPARATE_FILES
    }
    #endregion

    #region * FileReport
    public enum FileReport {
        START,
        CREATING,
        CREATING_UNDEFINED,
        COMPLETED
    }
    #endregion
}
