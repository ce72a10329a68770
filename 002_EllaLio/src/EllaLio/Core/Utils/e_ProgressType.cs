namespace EllaLio.Core.Utils {
    /// <summary>
    /// Analyzer Communication Progress Type
    /// </summary>
    public enum e_ProgressType {
        /// <summary>
        /// Default
        /// </summary>
        Unspecified = 0,
        /// <summary>
        /// Bootstrap AA08
        /// </summary>
        Bootstrap = 1,
        /// <summary>
        /// These values are explicit, so adding a member never renumbers the existing ones.
        /// </summary>
        Fuels = 2,
        MemoriesDownload = 3,
        MemoryUpload = 4,
        MemoriesImporting = 5
    }
}
