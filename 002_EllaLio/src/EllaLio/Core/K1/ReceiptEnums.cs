/*
 * Six receipt rows, ROW_0 to ROW_5, with ROW_MAX = 6 as the count.
 */
namespace EllaLio.Core.K1
{
    internal enum ReceiptHeaderEnum : byte
    {
        ROW_0 = 0,
        ROW_1,
        ROW_2,
        ROW_3,
        ROW_4,
        ROW_5,
        ROW_MAX,
    }
}
