/*
 * Bit flags in a byte, values 1, 2, 4 and 8, combinable by bitwise OR.
 */
using System;

namespace EllaLio.Core.EVO
{
    [Flags]
    public enum e_EvoPofd02Settings : byte
    {
        darkMode = 1,
        tightnessTempComp = 2,
        timeFormat12h = 4,
        dateFormat = 8,
    };
}
