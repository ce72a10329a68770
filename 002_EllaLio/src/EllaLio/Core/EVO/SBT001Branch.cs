/*
 * Byte branch codes: Hot is 1 and Cold is 2, with 0 as none and Count as 3.
 */
namespace EllaLio.Core.EVO
{
    public enum e_SBT001Branch : byte
    {
        None = 0,
        Hot,
        Cold,
        Count,
    }
}
