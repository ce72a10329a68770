/*
 * Byte-sized trademark codes: 0 to 2 run in sequence, and TRADEMARK_GALRELIA_OLD stands apart at
 * 0xFF.
 */
using EllaLio.Core.Data;

namespace EllaLio.Core.Data.Analyzer
{
    public enum TRADEMARK_ENUM : byte
    {
        TRADEMARK_GALRELIA = 0,
        TRADEMARK_TALNENIX,
        TRADEMARK_PRIVELIX,
        TRADEMARK_GALRELIA_OLD = 0xFF
    }
}
