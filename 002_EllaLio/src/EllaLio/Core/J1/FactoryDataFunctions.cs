/*
 * Extension methods that build ID and CALPARAM values whose every byte is 0xFF, by filling a
 * fixed-size buffer and converting it with Utility.FromRawByte.
 */
using static EllaLio.Core.J1.ModbusDataStructs;
using MITEVEX.Utility.Core;
namespace EllaLio.Core.J1
{
    public static class DataStructExtensions
    {
        public static ID CreateBlankFromFF(this ID id)
        {

            // The receiver is never read; only the buffer length, 180 here and 276 below, shapes
            // the result.
            byte[] rawData = new byte[180];
            for (int i = 0; i < rawData.Length; i++)
            {
                rawData[i] = 0xFF;
            }
            return Utility.FromRawByte<ID>(rawData);
        }
        public static CALPARAM CreateBlankFromFF(this CALPARAM cp)
        {

            byte[] rawData = new byte[276];
            for (int i = 0; i < rawData.Length; i++)
            {
                rawData[i] = 0xFF;
            }
            return Utility.FromRawByte<CALPARAM>(rawData);

        }
    }
}
