/*
 * Builds MEMORY_INSTRUMENT_CONFIG structs from bytes. InitFrom fills a 1024-byte buffer with one
 * repeated value, decodes it through FromRawByte, and then overwrites the initialized field with
 * 0x5A before returning the struct.
 */
using MITEVEX.Utility.Core;

namespace EllaLio.Core.PM
{
    //extensions written for PM devices are defined as static functions
    public static class MemoryConfigExtensions
    {
        public static DataStructs.MEMORY_INSTRUMENT_CONFIG FromRawByte(byte[] raw)
        {
            return Utility.FromRawByte<DataStructs.MEMORY_INSTRUMENT_CONFIG>(raw);
        }

        public static DataStructs.MEMORY_INSTRUMENT_CONFIG InitFrom(byte ee)
        {
            byte[] rawE = new byte[1024];
            for (int i = 0; i < rawE.Length; i++)
            {
                rawE[i] = ee;
            }

            DataStructs.MEMORY_INSTRUMENT_CONFIG config = MemoryConfigExtensions.FromRawByte(rawE);
            config.initialized = 0x5A;
            return config;
        }
    }
}
