/*
 * Converts between managed values and their marshalled byte layout through a temporary unmanaged
 * buffer, which is released in a finally block on every path. Serves as the base for the version
 * and ventilation wrappers, which build their structs from raw bytes and write them back with
 * these methods.
 */
using System;
using System.Runtime.InteropServices;

namespace EllaLio.Core.Data.Analyzer
{
    public class VComBindable
    {
        public byte[] ToRawByte<T>(T instance)
        {
            int cb = Marshal.SizeOf<T>();
            byte[] array = new byte[cb];
            IntPtr output = Marshal.AllocHGlobal(cb);
            // Zeroing the unmanaged block first matters because fDeleteOld: true frees whatever
            // the block already appears to reference; zeroed memory gives it nothing to free.
            Marshal.Copy(array, 0, output, cb);
            try
            {
                Marshal.StructureToPtr(instance, output, fDeleteOld: true);
                Marshal.Copy(output, array, 0, cb);
            }
            finally
            {
                Marshal.FreeHGlobal(output);
            }
            return array;
        }

        public T FromRawByte<T>(byte[] rawData, int index, int subSize)
        {
            // Null or empty input returns default(T) without touching unmanaged memory.
            T result = default(T);
            if (rawData == null || rawData.Length == 0)
            {
                return result;
            }
            int num = rawData.Length;
            if (subSize > 0)
            {
                num = subSize;
            }
            // The buffer is at least the struct size and zero-filled, so input shorter than T
            // leaves the trailing fields zero.
            int size = Math.Max(num, Marshal.SizeOf<T>());
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.Copy(new byte[size], 0, buffer, size);
                // With subSize > 0 this reads record number index: subSize 16 and index 2 copy
                // bytes 32 to 47, and the range must lie inside rawData; with subSize 0 the whole
                // array is copied from offset 0.
                Marshal.Copy(rawData, index * subSize, buffer, num);
                result = Marshal.PtrToStructure<T>(buffer);
                return result;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        public T FromRawByte<T>(byte[] rawData)
        {
            return FromRawByte<T>(rawData, 0, 0);
        }
    }
}
