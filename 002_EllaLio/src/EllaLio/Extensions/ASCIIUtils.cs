using EllaLio.Core.Data.Utils;
using MITEVEX.Utility.Core;
using System;

namespace EllaLio.Extensions
{
    /// <summary>
    /// Class to provide extensions to work with ASCII bytes.
    /// </summary>
    public static class ASCIIUtils
    {
        /// <summary>
        /// Get bytes from string.
        /// </summary>
        /// <param name="input">String to complete the return type of original type.</param>
        /// <param name="bytesLength">Lenght to work with string.</param>
        public static byte[] GetASCIIBytes(this string input, int bytesLength)
        {
            byte[] result = new byte[bytesLength];
            HexUtils.SetClassString(false, input, result, 255);
            Array.Reverse(result);
            return result;
        }

        /// <summary>
        /// Get ASCII string from bytes.
        /// </summary>
        /// <param name="buf">Bytes.</param>
        public static string GetASCIIString(this byte[] buf)
        {
            byte[] temp = buf.ReverseClone();
            return HexUtils.GetClassString(false, temp);
        }
    }
}
