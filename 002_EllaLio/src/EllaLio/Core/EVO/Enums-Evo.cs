/*
 * Flags for beacon measurement errors, one bit per byte value, and the BLE device ids used in
 * beacon headers.
 */
using System;

namespace EllaLio.Core.EVO
{
    /// <summary>
    /// Flags let several errors combine in one byte; for example, p1Error with vacuumError gives
    /// 33.
    /// </summary>
    [Flags]
    public enum e_BeaconMeasErrors : byte
    {
        p1Error = 1,
        p2Error = 2,
        tAmbError = 4,
        tLowError = 8,
        tHighError = 16,
        vacuumError = 32,
        tEvaError = 64,
    };


    /// <summary>
    /// Ids run from 0 to 4; EVO_DEVICE_COUNT (4) counts the three devices plus NONE.
    /// </summary>
    public enum e_BleManufDevId : byte
    {
        EVO_DEVICE_NONE = 0,
        EVO_DEVICE_POVG02,
        EVO_DEVICE_SBT001,
        EVO_DEVICE_POFD02,
        EVO_DEVICE_COUNT,

    }

}
