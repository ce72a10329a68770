/*
 * Byte device codes 1 to 3, with 0 as none and EVO_DEVICE_COUNT as 4.
 */
namespace EllaLio.Core.EVO
{
    public enum e_EvoManufId : byte
    {
        EVO_DEVICE_NONE = 0,
        EVO_DEVICE_POVG02,
        EVO_DEVICE_SBT001,
        EVO_DEVICE_POFD02,
        EVO_DEVICE_COUNT
    };
}
