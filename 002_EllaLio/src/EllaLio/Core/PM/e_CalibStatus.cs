/*
 * Byte calibration result: 0 is OK, 1 is not OK, 0xFF is invalid.
 */
namespace EllaLio.Core.PM
{
    public enum e_CalibStatus : byte
    {
        CALIB_STATUS_OK = 0,
        CALIB_STATUS_NOK,
        CALIB_STATUS_INVALID = 0xFF
    }
}
