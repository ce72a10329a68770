namespace EllaLio.Core.Communication
{
    /// <summary>
    /// First byte of the K8/K9 frames (the frames sent without COBS): the calibration result frame is checked with its CRC reversed
    /// </summary>
    public enum DataType : byte
    {
        CAL_FRAME_RESULT = 0x43
    }
}
