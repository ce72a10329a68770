/*
 * Two error bits in a byte, 1 and 2, which can be set together.
 */
using System;

namespace EllaLio.Core.EVO
{
    [Flags]
    public enum e_SBT001MeasErrors : byte
    {
        tCalError = (1 << 0),
        tOutOfRangeError = (1 << 1),
    }
}
