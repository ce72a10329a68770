/*
 * Four alarm enable bits in a byte, 1, 2, 4 and 8, combinable.
 */
using System;

namespace EllaLio.Core.PM
{
    [Flags]
    public enum e_ALARMENABLE : byte
    {
        Min = (1 << 0),
        Max = (1 << 1),
        Stel = (1 << 2),
        TWA = (1 << 3),
    }
}
