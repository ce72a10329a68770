/*
 * Byte codes for combustible gases. All values are explicit, from 23 to 48, with 0 marking invalid
 * and TYPE_COMB_MAX fixed at 100. Values 1 to 22 and 49 to 99 are unused. Because MAX is not
 * derived from the members before it, appending a gas does not move it on its own.
 */
namespace EllaLio.Core.PM
{
    public enum e_COMB : byte        // Numeri comuni a J2
    {
        /// <summary>
        /// Zero is reserved as the invalid code, below the first real gas at 23.
        /// </summary>
        TYPE_COMB_INVALID           = 0x00,
        TYPE_COMB_ACETONE           = 23,
        TYPE_COMB_ACETILENE         = 24,
        TYPE_COMB_N_BUTANO          = 25,
        TYPE_COMB_CICLOESANO        = 26,
        TYPE_COMB_N_EPTANO          = 27,
        TYPE_COMB_ETANOLO           = 28,
        TYPE_COMB_BENZINA           = 29,
        TYPE_COMB_N_ESANO           = 30,
        TYPE_COMB_IDROGENO          = 31,
        TYPE_COMB_ISOPR_ALCOL       = 32,
        TYPE_COMB_METANO            = 33,
        TYPE_COMB_METANOLO          = 34,
        TYPE_COMB_MEK               = 35,
        TYPE_COMB_N_PENTANO         = 36,
        TYPE_COMB_PROPANO           = 37,
        TYPE_COMB_TOLUENE           = 38,
        TYPE_COMB_N_OTTANO          = 39,
        TYPE_COMB_OSSIDO_CARBONIO   = 40,
        TYPE_COMB_ETILE_ACETATO     = 41,
        TYPE_COMB_XILENE            = 42,
        TYPE_COMB_ETERE             = 43,
        TYPE_COMB_ETILENE           = 44,
        TYPE_COMB_ISOBUTANO         = 45,
        TYPE_COMB_NONANO            = 46,
        TYPE_COMB_METANO5           = 47,
        TYPE_COMB_R290              = 48,
        /// <summary>
        /// Set explicitly to 100 rather than one past TYPE_COMB_R290 (48), so it is a bound, not a
        /// member count.
        /// </summary>
        TYPE_COMB_MAX               = 100, // commutare il numero in base alle modifiche
    }
}
