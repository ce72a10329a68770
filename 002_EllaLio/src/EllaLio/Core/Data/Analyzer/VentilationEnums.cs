/*
 * Byte-sized result states of a ventilation check, with NONE (0) meaning no result.
 */
namespace EllaLio.Core.Data.Analyzer
{
    #region Enum
    public enum VENTILATION_STATUS_RESULT_ENUM : byte
    {
        VENTILATION_STATUS_RESULT_NONE = 0,
        VENTILATION_STATUS_RESULT_OK,
        VENTILATION_STATUS_RESULT_ERROR,
        VENTILATION_STATUS_RESULT_ANOMALIE
    }
    #endregion Enum
}
