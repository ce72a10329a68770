/*
 * Bit flags in a uint that enable measurements. Bits 0 through 8 each stand for one measurement,
 * and they combine with bitwise OR.
 */
using System;

namespace EllaLio.Core.K1
{
    [Flags]
    public enum EEpEnableMeas : uint
    {
        tightness = (1 << 0),
        draftUnused = (1 << 1),
        blackSmoke = (1 << 2),
        COambient = (1 << 3),
        Taux = (1 << 4),
        pressure = (1 << 5),
        speed = (1 << 6),
        thermalPwr = (1 << 7),
        draftUNI10845 = (1 << 8),

        free = (1 << 8) + 1,
    };
}
