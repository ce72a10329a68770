/*
 * Two byte codes, 0 and 1, with CNC_MAX = 2 as the count.
 */
namespace EllaLio.Core.PM
{
    public enum e_CNC : byte
    {
        CNC_0 = 0,
        CNC_1,
        CNC_MAX
    }
}
