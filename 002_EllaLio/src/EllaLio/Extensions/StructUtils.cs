using System.Collections.Generic;
using MITEVEX.Utility.Core;
using System;

namespace EllaLio.Extensions
{
    /// <summary>
    /// Class to provide extensions to work with structs.
    /// </summary>
    public static class StructUtils
    {
        /// <summary>
        /// Compare two structs with the same Type using RAW byte comparison to compare values.
        /// </summary>
        /// <typeparam name="T">Type of structs to compare.</typeparam>
        /// <param name="input">First struct.</param>
        /// <param name="second">Second struct.</param>
        public static bool CompareStructRaw<T>(this T input, T second)
        {
            byte[] inputbyte = Utility.ToRawByte(input);
            byte[] secundbyte = Utility.ToRawByte(second);

            return Utility.ArrayCompare(inputbyte, secundbyte);
        }

        /// <summary>
        /// Clone an array reversed.
        /// </summary>
        /// <param name="original">Original array.</param>
        public static byte[] ReverseClone(this byte[] original)
        {
            if (original == null)
                return null;
            var reversed = new byte[original.Length];
            for (int i = reversed.Length - 1; i >= 0; i--)
            {
                reversed[i] = original[reversed.Length - i - 1];
            }
            return reversed;
        }

        /// <summary>
        /// Separate an array UInt16 to max size in bytes.
        /// </summary>
        /// <param name="original">Original array.</param>
        /// <param name="modbusMaxSize">Max size in bytes.</param>
        public static List<ushort[]> SplitToMaxModbus(this ushort[] original, int modbusMaxSize)
        {
            List<ushort[]> result = new List<ushort[]>();
            if (original != null && original.Length > 0 && modbusMaxSize > 0)
            {
                int numIterations = (original.Length / modbusMaxSize) + ((original.Length % modbusMaxSize == 0) ? 0 : 1);
                for (int i = 0; i < numIterations; i++)
                {
                    ushort[] body = new ushort[Math.Min(modbusMaxSize, original.Length - i * modbusMaxSize)];
                    Array.Copy(original, i * modbusMaxSize, body, 0, body.Length);
                    result.Add(body);
                }
            }
            return result;
        }
    }
}
