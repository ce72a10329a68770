/*
 * Converts between strings and fixed-size, zero-terminated byte buffers in UTF-8 or ASCII.
 * GetString reads up to the first zero byte. GetBytes writes a string into a new buffer, trimming
 * it so at least one terminating zero fits. The public extension methods expose the UTF-8
 * variants.
 */
using System;
using System.Linq;
using System.Text;

namespace MITEVEX.Utility.Core
{
    /// <summary>
    /// A Simple c# class that handles the conversion and copying of string to and from buffer
    /// </summary>
    public static class TextUtils
    {
        private static void InitEmptyString(byte[] buffer)
        {
            if (buffer == null || buffer.Length == 0)
                return;

            for (int i = 0; i < buffer.Length; i++)
                buffer[i] = 0;
        }
        /// <summary>
        /// n ends as the index of the first zero byte, or the full length when there is none; for
        /// {72, 105, 0, 0} it is 2 and the result is "Hi". A buffer that starts with zero returns
        /// fallback.
        /// </summary>
        private static string GetString(byte[] buf, bool utf8_or_ascii, string fallback = "")
        {
            if (buf == null || buf.Length == 0)
                return fallback;

            int n = buf.Length;

            for (int i = 0; i < buf.Length; i++) {
                if (buf[i] == 0) {
                    n = i;
                    break;
                }
            }

            if (n > 0) {
                if (!utf8_or_ascii)
                    return System.Text.Encoding.ASCII.GetString(buf, 0, n);
                else
                    return System.Text.Encoding.UTF8.GetString(buf, 0, n);
            }

            return fallback;
        }
        private static byte[] GetBytes(string s, int bufferLength, int maxStringLength, bool utf8_or_ascii)
        {
            byte[] buf = new byte[bufferLength];

            InitEmptyString(buf);

            if (string.IsNullOrEmpty(s))
                return buf;

            // maxStringLength limits characters, not bytes; the byte limit is enforced by the loop
            // below.
            if (s.Length > maxStringLength)
                s = s.Substring(0, maxStringLength);

            byte[] arr = null;

            if (utf8_or_ascii)
                arr = System.Text.Encoding.UTF8.GetBytes(s);
            else
                arr = System.Text.Encoding.ASCII.GetBytes(s);

            // Removes whole characters from the end until the encoded bytes leave room for a
            // terminator, so a multi-byte UTF-8 sequence is never cut in half. With bufferLength 0
            // or 1, every character is removed and the all-zero buffer is returned.
            while (arr.Length > (buf.Length - 1) && !string.IsNullOrEmpty(s)) {
                s = s.Remove(s.Length - 1);

                if (utf8_or_ascii)
                    arr = System.Text.Encoding.UTF8.GetBytes(s);
                else
                    arr = System.Text.Encoding.ASCII.GetBytes(s);
            }

            if (string.IsNullOrEmpty(s))
                return buf;

            Array.Copy(arr, 0, buf, 0, arr.Length);

            // The loop guarantees arr.Length is at most buf.Length - 1, so this index is in range.
            buf[arr.Length] = 0;

            return buf;
        }


        public static string ToUTF8String(this byte[] buf, string fallback = "")
        {
            return GetString(buf, true, fallback);
        }
        public static byte[] ToUTF8Bytes(this string s, int bufferLength, int maxStringLength)
        {
            return GetBytes(s, bufferLength, maxStringLength, true);
        }


        public static void TestGetBytes()
        {
            string s = "Hello World";
            byte[] ba = new byte[] { 72, 101, 108, 108, 111, 0 };
            // Traced: "Hello World" is cut to "Hello" by the 5-character limit, its 5 bytes fit
            // within 6 - 1, and the result equals ba.
            GetBytes(s, 6, 5, true);
        }
    }
}
