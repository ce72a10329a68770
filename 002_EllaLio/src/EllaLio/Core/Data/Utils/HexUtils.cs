/*
 * Converts between strings and fixed-size byte fields and fits names and addresses into
 * 24-character lines. SetClassString blanks the buffer through EraseString, then writes the
 * encoded text and a closing zero, trimming characters until it fits; GetClassString reads back up
 * to the first 0 or 255 byte. GetStringsAsByteArray packs a list into 49-byte slots through the
 * same writer, and the two line-fitting methods report dropped text through an out flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MITEVEX.Lang.Core;
using MITEVEX.Utility.Core;
using MITEVEX.Lang;

namespace EllaLio.Core.Data.Utils
{
    public static class HexUtils
    {
        /// <summary>
        /// Each string gets its own 49-byte slot at offset 49 × index, so 3 strings give 147 bytes
        /// with the second starting at byte 49. Text over 48 encoded bytes is cut and the
        /// truncation result is discarded. A null or empty list returns null, not an empty array.
        /// </summary>
        public static byte[] GetStringsAsByteArray(List<string> strings, byte padding = 0xff)
        {
            if (strings != null && strings.Count > 0)
            {
                var ret = new byte[49 * strings.Count];

                for (var i = 0; i < strings.Count; i++)
                {
                    var buf = new byte[49];

                    SetString4Class(strings[i], buf, padding);

                    Array.Copy(buf, 0, ret, 49 * i, buf.Length);
                }

                return ret;
            }

            return null;
        }

        /// <summary>
        /// The caller's variable ends null in every case, whether it held an array or was already
        /// null.
        /// </summary>
        public static void ResetByteArray(ref byte[] array)
        {
            if (array != null)
            {
                Array.Resize(ref array, 0);
            }

            array = null;
        }

        public static bool ArraysEqual<T>(T[] a1, T[] a2)
        {
           // Reference equality covers both being null or the same instance; after that, one null,
           // a length mismatch or the first unequal element returns false.
           if (a1 == a2) return true;
           if (a1 == null || a2 == null) return false;
           if (a1.Length != a2.Length) return false;

           var comparer = EqualityComparer<T>.Default;
           for (var i = 0; i < a1.Length; i++)
           {
              if (!comparer.Equals(a1[i], a2[i])) return false;
           }
           return true;
        }

        public static string Stringify(byte[] array)
        {
            // BitConverter gives uppercase hex pairs joined by hyphens, so {0x0A, 0xFF} becomes
            // "0A-FF".
            return array != null ? BitConverter.ToString(array) : "";
        }

        public static void EraseString(byte[] buffer, byte padding)
        {
            // A 5-byte buffer with padding 0xFF becomes 00 FF FF FF 00; buffers of length 1 or 2
            // end up all zeros because the loop body never runs.
            if (buffer != null && buffer.Length > 0)
            {
                buffer[0] = 0x00;
                for (var i = 1; i < buffer.Length - 1; i++)
                {
                    buffer[i] = padding;
                }
                buffer[buffer.Length - 1] = 0x00;
            }
        }

        public static string GetString4Class(this byte[] buf)
        {
            return GetClassString(true, buf);
        }


        public static bool SetString4Class(string s, byte[] buffer, byte padding = 0xff)
        {
            return SetClassString(true, s, buffer, padding);
        }

      internal static string GetClassString(bool utf8, byte[] buffer)
      {
         // Decodes only the bytes before the first 0 or 255: "AB" then 00 gives "AB", a leading 00
         // or FF gives an empty string, and a buffer with neither is decoded whole.
         if (buffer != null)
         {
            var index = buffer.Length;
            if (buffer.Length > 0)
            {
               index = buffer.Length;
               for (var i = 0; i < buffer.Length; i++)
               {
                  if (buffer[i] == 0 || buffer[i] == 255)
                  {
                     index = i;
                     break;
                  }
               }
            }

            if (index > 0)
            {
               if (utf8)
                  return System.Text.Encoding.UTF8.GetString(buffer, 0, index);
               return System.Text.Encoding.ASCII.GetString(buffer, 0, index);
            }
            return string.Empty;
         }

         return string.Empty;
      }

      internal static bool SetClassString(bool utf8, string text, byte[] buffer, byte padding)
      {
         if (buffer != null)
         {
            // Erasing comes first, so the buffer is blanked even when no text is written. Null or
            // empty text, text equal to LangConsts.DEFAULT_VALUE, or a one-byte buffer leaves it
            // erased and returns true.
            EraseString(buffer, padding);
            if (buffer.Length > 1 && !string.IsNullOrEmpty(text) && text != LangConsts.DEFAULT_VALUE)
            {
               var isValid = true;
               byte[] dataEnc = null;
               if (utf8)
                  dataEnc = System.Text.Encoding.UTF8.GetBytes(text);
               else
                  dataEnc = System.Text.Encoding.ASCII.GetBytes(text);
               var encLength = dataEnc.Length;
               // One character at a time is dropped and the text re-encoded until it fits in
               // Length - 1 bytes, leaving room for the closing zero; with a 49-byte buffer, 60
               // ASCII characters are cut to 48 and false is returned.
               while (dataEnc.Length > buffer.Length - 1)
               {
                  isValid = false;
                  text = text.Remove(text.Length - 1);
                  dataEnc = System.Text.Encoding.UTF8.GetBytes(text);
                  encLength = dataEnc.Length;
               }
               Array.Copy(dataEnc, 0, buffer, 0, encLength);
               buffer[encLength] = 0x00;
               return isValid;
            }
            return true;
         }
         return false;
      }

      public static string[] SplitAddress(string addressComplete, out bool dataLoss)
        {
            try
            {
                dataLoss = false;

                if (string.IsNullOrWhiteSpace(addressComplete))
                {
                    return new[] { string.Empty, string.Empty, string.Empty };
                }

                var retValue = new[] { string.Empty, string.Empty, string.Empty };

                var isEasy = true;

                // Splitting on each newline character with empty entries removed drops blank
                // lines, so up to three non-empty lines of at most 24 characters are returned as
                // they stand, padded with empty strings.
                var lines = addressComplete.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (lines.Length <= 3)
                {
                    foreach (var line in lines)
                    {
                        if (line.Length > 24)
                        {
                            isEasy = false;
                        }
                    }

                    if (isEasy)
                    {
                        var ret = new string[3];

                        for (var i=0; i<ret.Length; i++)
                        {
                            ret[i] = lines.Length > i ? lines[i] : string.Empty;
                        }

                        return ret;
                    }

                }

                // Otherwise words are rewrapped: a word, plus a trailing space, joins the current
                // line only while 24 minus the line's length exceeds the word's length, else the
                // next line starts. A word of 24 or more characters never fits, so it pushes ptr
                // past the remaining lines.
                var ptr = 0;
                var list = addressComplete.Split((Environment.NewLine + " ").ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList();

                while(list.Count > 0 && ptr < 3)
                {
                    var part = list[0];

                    if (24 - retValue[ptr].Length > part.Length)
                    {
                        retValue[ptr] = retValue[ptr] + part + " ";
                        list.RemoveAt(0);
                    }
                    else
                    {
                        ptr++;
                    }
                }

                // ptr reaches 3 only while words are still waiting, so dataLoss is true exactly
                // when some words were left out.
                dataLoss = ptr > 2;

                return retValue;

            }
            catch(Exception e)
            {
                Logger.E(e, "Splitting address", addressComplete);
                dataLoss = true;
                return new[] { string.Empty, string.Empty, string.Empty };
            }
        }

        public static string MapNameSurname(bool surnameFirst, string name, string surname, out bool dataLoss)
        {
            // Trimming makes whitespace-only input count as missing. If one part is missing the
            // other is returned cut to 24 characters, and if both are null the result is null.
            dataLoss = false;

            if (name?.Length > 0)
            {
                name = name.Trim();
            }
            
            if(surname?.Length > 0)
            {
                surname = surname.Trim();
            }


            if (string.IsNullOrWhiteSpace(name))
            {
                if (surname?.Length > 24)
                {
                    surname = surname.Remove(24);
                    dataLoss = true;
                }
                return surname;
            }

            if (string.IsNullOrWhiteSpace(surname))
            {
                if (name?.Length > 24)
                {
                    name = name.Remove(24);
                    dataLoss = true;
                }
                return name;
            }

            // A combined length under 24 gives at most 24 characters with the space; for example,
            // lengths 10 and 13 give 24.
            if (name.Length + surname.Length < 24)
            {
                return name + " " + surname;
            }

            dataLoss = true;

            // From here dataLoss is true. The leading part is cut to 24 if longer; at 21
            // characters or fewer it gets a space, the other part's uppercase initial and a dot,
            // so a 20-character surname gives 23 characters; at 22 to 24 it is returned alone.
            if (surnameFirst) 
            {
                if (surname.Length > 24)
                {
                    surname = surname.Remove(24);
                    return surname;
                }

                if (surname.Length + 3 <= 24)
                {
                    return surname + " " + name[0].ToString().ToUpperInvariant() + ".";
                }

                return surname;
           }
            else
            {
                if (name.Length > 24)
                {
                    name = name.Remove(24);
                    return name;
                }

                if (name.Length + 3 <= 24)
                {
                    return name + " " + surname[0].ToString().ToUpperInvariant() + ".";
                }

                return name;
            }
        }
    }
}
