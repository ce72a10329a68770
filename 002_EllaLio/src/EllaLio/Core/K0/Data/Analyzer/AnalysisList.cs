/*
 * Codes for the quantities an analysis list entry can show. They are numbered from
 * ANALYSIS_LIST_Empty (0) in declaration order, so inserting a member shifts every later code.
 */
namespace EllaLio.Core.K0.Data.Analyzer
{
    #region Enum
    public enum ANALYSIS_LIST_ENUM
    {
        ANALYSIS_LIST_Empty = 0,
        ANALYSIS_LIST_GasO2,
        ANALYSIS_LIST_GasCO2,
        ANALYSIS_LIST_Lambda,
        ANALYSIS_LIST_ExcAir,
        ANALYSIS_LIST_Tflue,
        ANALYSIS_LIST_Tair,
        ANALYSIS_LIST_dT,
        ANALYSIS_LIST_Qs,
        ANALYSIS_LIST_Es,
        ANALYSIS_LIST_Ec,
        ANALYSIS_LIST_Et,
        ANALYSIS_LIST_Qs_HHV,
        ANALYSIS_LIST_Qt_HHV,
        ANALYSIS_LIST_Es_HHV,
        ANALYSIS_LIST_Ec_HHV,
        ANALYSIS_LIST_Et_HHV,
        ANALYSIS_LIST_Gas2,
        ANALYSIS_LIST_Gas3,
        ANALYSIS_LIST_Gas4,
        ANALYSIS_LIST_NOx,
        ANALYSIS_LIST_Gas2RefO2,
        ANALYSIS_LIST_Gas3RefO2,
        ANALYSIS_LIST_Gas4RefO2,
        ANALYSIS_LIST_NOxRefO2,
        ANALYSIS_LIST_Draft,
        ANALYSIS_LIST_PI,
        ANALYSIS_LIST_COAUTO,
        ANALYSIS_LIST_COAUTORefO2,
        ANALYSIS_LIST_P,
        ANALYSIS_LIST_NOx_ppm,
        ANALYSIS_LIST_NOxRefO2_ppm,
        ANALYSIS_LIST_CO_EXT,
        /// <summary>
        /// The _ppm variants come after CO_EXT (32) instead of next to their base entries; for
        /// example, Gas2 is 17 while Gas2_ppm is 33.
        /// </summary>
        ANALYSIS_LIST_Gas2_ppm,
        ANALYSIS_LIST_Gas3_ppm,
        ANALYSIS_LIST_Gas4_ppm,
        ANALYSIS_LIST_Gas2RefO2_ppm,
        ANALYSIS_LIST_Gas3RefO2_ppm,
        ANALYSIS_LIST_Gas4RefO2_ppm,

        /// <summary>
        /// ANALYSIS_LIST_MAX is 39, the count of real entries, while ANALYSIS_LIST_DUMMY sits
        /// outside that range at 255.
        /// </summary>
        ANALYSIS_LIST_MAX,
        ANALYSIS_LIST_DUMMY = 255
    }
    #endregion Enum
}
