/*
 * Status bits 0 to 6 in one byte. Several can be set at once, such as e_Recording | e_Vacuuming =
 * 3.
 */
using System;

namespace EllaLio.Core.EVO
{
    [Flags]
    public enum e_EvoStatus : byte
    {
        e_Recording = (1 << 0),
        e_Vacuuming = (1 << 1),
        e_Weighting = (1 << 2),
        e_Tightness = (1 << 3),
        e_Pt = (1 << 4),
        e_Compensating = (1 << 5),
        e_CompensatingFreezed = (1 << 6),
    };
}
