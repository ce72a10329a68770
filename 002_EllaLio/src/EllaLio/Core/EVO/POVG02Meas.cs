/*
 * e_POVG02Meas numbers three measures 0 to 2. e_POVG02MeasErrors gives each of them a calibration
 * bit and an out-of-range bit, in that same order.
 */
using System;

namespace EllaLio.Core.EVO
{
	public enum e_POVG02Meas
    {
		p = 0,
		tAmb = 1,
		tEva = 2,
    }

    [Flags]
    public enum e_POVG02MeasErrors : byte
    {
        pCalError = (1 << 0),
        pOutOfRangeError = (1 << 1),
        tAmbCalError = (1 << 2),
        tAmbOutOfRangeError = (1 << 3),
        tEvaCalError = (1 << 4),
        tEvaOutOfRangeError = (1 << 5),
    }
}
