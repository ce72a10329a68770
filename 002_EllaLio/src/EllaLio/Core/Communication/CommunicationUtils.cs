/*
 * Provides helpers for framed device communication: two CRC-16 variants, COBS encoding and
 * decoding, and reading fields out of frame headers. CalcCRC and CheckCRC append an ASCII password
 * after the payload before running a shared XModem CRC routine, so sender and receiver must use
 * the same password. EncodeCOBS and DecodeCOBS collect output as a list of small chunk arrays and
 * flatten them at the end. RemoveFirstFrame and GetLinearBuffer split and join raw receive
 * buffers, while the header readers take their offsets from Commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MITEVEX.Lang.Core;

namespace EllaLio.Core.Communication
{
    public static class CommunicationUtils
    {
        public static readonly string CRC_FLASH_DATA = "<CRC_FLASH_DATA_PASSWORD>";
        public static readonly string FLEX_ID_PSW = "<FLEX_ID_PASSWORD>";
        public static readonly string FLEX_CAL_PSW = "<FLEX_CAL_PASSWORD>";

        /// <summary>
        /// Computes the CRC over the first length bytes followed by the password's ASCII bytes; a
        /// length of zero, a negative length or one past the buffer end means the whole buffer.
        /// Example: a 10-byte buffer, length 8 and password "ab" hash a new 10-byte array of 8 data
        /// bytes then 'a','b'. With no password the original buffer is hashed directly, and only
        /// its first length bytes are used.
        /// </summary>
        public static UInt16 CalcCRC(byte[] buf, string password, int length = 0)
        {
            if (length <= 0 || length > buf.Length)
                length = buf.Length;

            byte[] pswBuffer = new byte[0];
            if (!string.IsNullOrEmpty(password))
            {
                pswBuffer = System.Text.Encoding.ASCII.GetBytes(password);
            }

            byte[] lCRCBuffer = null;
            if (pswBuffer.Length > 0)
            {
                lCRCBuffer = new byte[length + pswBuffer.Length];
                Buffer.BlockCopy(buf, 0, lCRCBuffer, 0, length);
                Buffer.BlockCopy(pswBuffer, 0, lCRCBuffer, length, pswBuffer.Length);
            }
            else
            {
                lCRCBuffer = buf;
            }

            return CalcXModemCRC(lCRCBuffer, 0, length + pswBuffer.Length);
        }

        /// <summary>
        /// Fills the last two bytes of buf with the CRC of all preceding bytes, so the caller must
        /// reserve those two slots. BitConverter writes in machine order; bigEndian swaps the value
        /// first, putting the high byte first on a little-endian machine.
        /// </summary>
        public static void CalcCRC(string password, ref byte[] buf, bool bigEndian = false)
        {
            UInt16 lCRC = CommunicationUtils.CalcCRC(buf, password, buf.Length - 2);
            byte[] lCRCArray = BitConverter.GetBytes(bigEndian ? Reverse(lCRC) : lCRC);

            // store crc in the last 2 bytes of the buffer
            buf[buf.Length - 2] = lCRCArray[0];
            buf[buf.Length - 1] = lCRCArray[1];
        }

        /// <summary>
        /// Byte-wise CRC-16/XModem (polynomial 0x1021, initial value 0) over positions lm up to but
        /// not including ln. The shift and XOR steps replace the per-bit loop and a lookup table.
        /// </summary>
        private static UInt16 CalcXModemCRC(byte[] ll, int lm, int ln)
        {
            UInt16 lCrc = 0;
            for (int lPos = lm; lPos < ln; lPos++)
            {
                lCrc = (UInt16)((byte)(lCrc >> 8) | (lCrc << 8));
                lCrc ^= ll[lPos];
                lCrc ^= (UInt16)((byte)(lCrc & 0xFF) >> 4);
                lCrc ^= (UInt16)(lCrc << 12);
                lCrc ^= (UInt16)((lCrc & 0xFF) << 5);
            }
            return lCrc;
        }

        /// <summary>
        /// Checks a buffer whose last two bytes hold a CRC by hashing data, then password, then the
        /// stored CRC. For XModem this comes out zero when the stored CRC matches and sits high
        /// byte first. With an empty password the buffer is hashed as is.
        /// </summary>
        public static bool CheckCRC(byte[] buf, string password)
        {
            var pswBuffer = System.Text.Encoding.ASCII.GetBytes(password);
            byte[] temp = null;
            if (pswBuffer.Length > 0)
            {
                temp = new byte[buf.Length + pswBuffer.Length];
                Array.Copy(buf, 0, temp, 0, buf.Length - 2);
                Array.Copy(pswBuffer, 0, temp, buf.Length - 2, pswBuffer.Length);
                Array.Copy(buf, buf.Length - 2, temp, temp.Length - 2, 2);
            }
            else
                temp = buf;

            var crc = CalcXModemCRC(temp, 0, temp.Length);
            if (pswBuffer != null)
            {
                Array.Resize(ref pswBuffer, 0);
                pswBuffer = null;
            }
            if (temp != null)
            {
                Array.Resize(ref temp, 0);
                temp = null;
            }
            return (crc == 0);
        }

        /// <summary>
        /// Compares an already extracted CRC with the one computed over the whole buffer and
        /// password. In K8K9 compatibility mode only frames starting with CAL_FRAME_RESULT are
        /// checked, against the byte-swapped CRC; every other frame is accepted without a check.
        /// </summary>
        public static bool CheckCRC(byte[] buf, string password, ushort crc, bool K8K9DownCompatibility = false)
        {
            if (K8K9DownCompatibility)
            {
                if (buf[0] == (byte)DataType.CAL_FRAME_RESULT)
                    return Reverse(crc) == CalcCRC(buf, password);
                else
                    return true;
            }
            else
                return crc == CalcCRC(buf, password);
        }

        /// <summary>
        /// CRC-16/Modbus: initial value 0xFFFF and reflected polynomial 0xA001, processed bit by
        /// bit over the first n_byte bytes.
        /// </summary>
        public static UInt16 CRC16Modbus(byte[] vect_crc, int n_byte)
        {
            UInt16 crc = 0xffff;

            for (uint pos = 0; pos < n_byte; pos++)
            {
                crc = (UInt16)(crc ^ vect_crc[pos]);          // XOR byte into least sig. byte of crc

                for (byte i = 0; i < 8; i++)
                {    // Loop over each bit
                    if ((crc & 1) == (1))
                    {  // If the LSB is set
                        crc >>= 1;                    // Shift right and XOR 0xA001
                        crc ^= 0xA001;
                    }
                    else
                        // Else LSB is not set
                        crc >>= 1;                    // Just shift right
                }
            }
            return crc;
        }
        /// <summary>
        /// The list capacity comes from the worst-case encoded size. The output carries no trailing
        /// zero delimiter.
        /// </summary>
        public static byte[] EncodeCOBS(byte[] src)
        {
            var buffer = new List<byte[]>(EncodedCalcReserveBuffer(src.Length));
            COBSEncoder(src, 0, src.Length, buffer);
            buffer.TrimExcess();

            return (buffer.SelectMany(l => l)).ToArray();
        }

        /// <summary>
        /// The last trimEnd bytes of src are left out of decoding.
        /// </summary>
        public static byte[] DecodeCOBS(byte[] src, int trimEnd = 0)
        {
            var buffer = new List<byte[]>(src.Length - trimEnd);
            COBSDecode(src, 0, src.Length - trimEnd, buffer);
            buffer.TrimExcess();

            return (buffer.SelectMany(l => l)).ToArray();
        }

        /// <summary>
        /// Example: {0x11, 0x00, 0x22} is flushed as [02 11] at the zero and [02 22] at the end,
        /// giving 02 11 02 22. lengthIdx is the code byte, one more than the pending run length,
        /// and startIdx is -1 while no run is pending.
        /// </summary>
        private static void COBSEncoder(byte[] src, int srcOfs, int srcLen, List<byte[]> buffer)
        {
            COBSSanityCheck(srcOfs, srcLen, src);

            int lengthIdx = 1, startIdx = -1;

            for (int i = srcOfs; i < srcLen; i++)
            {
                if (src[i] == 0)
                {
                    EncoderFlush(lengthIdx, src, startIdx, buffer, i - startIdx);

                    lengthIdx = 1;
                    startIdx = -1;
                }
                else
                {
                    if (startIdx < 0)
                        startIdx = i;

                    // A run of 254 non-zero bytes reaches code 255 and is flushed with no implied
                    // zero, which is the COBS rule for long runs.
                    if (++lengthIdx == 255)
                    {
                        EncoderFlush(lengthIdx, src, startIdx, buffer, i - startIdx + 1);
                        lengthIdx = 1;
                        startIdx = -1;
                    }
                }
            }

            // The final block is always emitted. If no run is pending it is the single code byte
            // 1, and the computed length is ignored.
            EncoderFlush(lengthIdx, src, startIdx, buffer, srcLen - startIdx);
        }

        /// <summary>
        /// Emits the code byte and then, if a run is pending, copies dataLength source bytes
        /// starting at srcOfs2.
        /// </summary>
        private static void EncoderFlush(int lengthIdx, byte[] src, int srcOfs2, List<byte[]> buffer, int dataLength)
        {
            byte[] lengthIdxBuf = new byte[1];
            lengthIdxBuf[0] = (byte)lengthIdx;
            buffer.Add(lengthIdxBuf);

            if (srcOfs2 >= 0)
            {
                byte[] data = new byte[dataLength];

                for (int j = 0; j < dataLength; j++)
                    data[j] = src[srcOfs2 + j];

                buffer.Add(data);
            }
        }

        /// <summary>
        /// One overhead byte plus one more per 254 source bytes. For example, 508 bytes give 511.
        /// </summary>
        private static int EncodedCalcReserveBuffer(int srcCount)
        {
            return srcCount + 1 + srcCount / 254;
        }

        private static void COBSSanityCheck(int srcOfs, int srcLen, byte[] src)
        {
            if (srcOfs < 0 || srcLen < srcOfs || srcLen > src.Length)
                throw new Exception("Encoding error - invalid source buffer offset " + srcOfs.ToString() + "," + srcLen.ToString()
                    + " for buffer size " + src.Length.ToString());
        }

        /// <summary>
        /// Each code byte is followed by code minus 1 literal bytes. A code of 0, or a block
        /// running past srcLen, throws.
        /// </summary>
        private static void COBSDecode(byte[] src, int srcOfs, int srcLen, List<byte[]> buffer)
        {
            COBSSanityCheck(srcOfs, srcLen, src);

            while (srcOfs < srcLen)
            {
                int code = src[srcOfs++] & 0xff;
                int dataLength = code - 1;

                int toRead = srcOfs + dataLength;

                if (code == 0 || toRead > srcLen)
                    throw new Exception("Decoding error - destination buffer underflow");

                // read the data                
                byte[] data = new byte[dataLength];

                for (int i = 0; i < dataLength; i++)
                    data[i] = src[srcOfs + i];

                buffer.Add(data);
                srcOfs += dataLength;

                // if not a special case of 254 non-zero bytes followed by a zero, write the zero
                if (code < 255)
                {
                    // The implied zero is written only when more input follows, so the zero the
                    // final block would otherwise add is dropped. Decoding 02 11 02 22 yields 11
                    // 00 22.
                    if (srcOfs < srcLen)
                    {
                        byte[] zero = new byte[1];
                        zero[0] = 0x00;
                        buffer.Add(zero);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the two bytes at FRAMES_COUNT_INDEX as a UInt16 in machine byte order. It returns
        /// 0 for a null or too-short frame, when k8k9skip is set, or if conversion fails.
        /// </summary>
        public static int GetRemainingFrames(this byte[] frame, bool k8k9skip = false)
        {
            if (k8k9skip)
                return 0;
            int remaining = 0;

            if (frame != null && frame.Length >= Commands.FRAMES_COUNT_INDEX + 1)
            {
                var temp = new byte[2];
                Array.Copy(frame, Commands.FRAMES_COUNT_INDEX, temp, 0, temp.Length);
                try
                {
                    remaining = BitConverter.ToUInt16(temp, 0);
                }
                catch { }
                Array.Resize(ref temp, 0);
            }

            return remaining;
        }

        /// <summary>
        /// Reads the two bytes at PAYLOAD_LENGTH_INDEX as a UInt16 in machine byte order, returning
        /// 0 for a null or too-short frame.
        /// </summary>
        public static int GetDataLength(this byte[] frame)
        {
            int dataLength = 0;
            if (frame != null && frame.Length >= Commands.PAYLOAD_LENGTH_INDEX + 1)
            {
                var temp = new byte[2];
                Array.Copy(frame, Commands.PAYLOAD_LENGTH_INDEX, temp, 0, temp.Length);
                try
                {
                    dataLength = BitConverter.ToUInt16(temp, 0);
                }
                catch { }
                Array.Resize(ref temp, 0);
            }

            return dataLength;
        }

        /// <summary>
        /// Swaps the two bytes, turning 0x1234 into 0x3412.
        /// </summary>
        public static UInt16 Reverse(UInt16 nValue)
        {
            return (UInt16)((nValue >> 8) | (nValue << 8));
        }

        /// <summary>
        /// Reverses the four bytes of the float's machine representation to convert between byte
        /// orders.
        /// </summary>
        public static float Reverse(float f)
        {
            var arr = BitConverter.GetBytes(f);
            Array.Reverse(arr);
            return BitConverter.ToSingle(arr, 0);
        }

        /// <summary>
        /// Returns a new array holding length elements copied from index.
        /// </summary>
        public static T[] SubArray<T>(this T[] data, int index, int length)
        {
            T[] result = new T[length];
            Array.Copy(data, index, result, 0, length);
            return result;
        }

        /// <summary>
        /// Builds a text "major&lt;sep&gt;minor" with the language manager's decimal separator and
        /// parses it, so major 1 and minor 2 give 1.2 when that separator is ".". A parse failure,
        /// or a frame shorter than the header, leaves 0.0.
        /// </summary>
        public static double GetProtocolVersion(byte[] frame)
        {
            double ver = 0.0;

            if (frame != null && frame.Length >= Commands.HEADER_LENGTH)
            {
                var verString = frame[Commands.PROTOCOL_MAJOR_INDEX].ToString() + LanguageManager.Instance.Culture.NumberFormat.NumberDecimalSeparator + frame[Commands.PROTOCOL_MINOR_INDEX].ToString();
                try
                {
                    ver = double.Parse(verString);
                }
                catch { }
            }

            return ver;
        }

        /// <summary>
        /// Splits off the first frame ending in the 0x00 0x00 stop pair, terminator included, and
        /// shifts the rest of data down in place. Example: {05 01 00 00 07} returns {05 01 00 00}
        /// and leaves data as {07}. With no stop pair it returns null and leaves data unchanged.
        /// </summary>
        public static byte[] RemoveFirstFrame(ref byte[] data, bool k8k9compatibility)
        {
            if (!k8k9compatibility)
            {
                byte[] ret = null;
                int index = -1;

                if (data != null)
                {
                    for (int i = 0; i < data.Length - 1; i++)
                    {
                        if (data[i] == 0 && data[i + 1] == 0)
                        {     // Stop byte: 0x00 0x00                                   
                            index = i + 2;
                            break;
                        }
                    }
                }

                if (index > -1)
                {
                    // primera trama
                    ret = new byte[index];
                    Array.Copy(data, 0, ret, 0, index);

                    // quitamos la primera trama de 'data'         
                    Array.Copy(data, index, data, 0, data.Length - index);
                    Array.Resize(ref data, data.Length - index);
                }

                return ret;
            }
            else
            {
                // k8k9compatibility == true
                byte[] ret = new byte[data.Length];
                Array.Copy(data, ret, ret.Length);
                Array.Resize(ref data, 0);
                return ret;
            }
        }

        /// <summary>
        /// Appends each non-null array to buffer in order, resizing it once per array. buffer must
        /// already exist and may start empty.
        /// </summary>
        public static void GetLinearBuffer(ref byte[] buffer, byte[][] data)
        {
            foreach (byte[] arr in data)
            {
                if (arr != null)
                {
                    int pos = buffer.Length;
                    Array.Resize(ref buffer, buffer.Length + arr.Length);
                    Array.Copy(arr, 0, buffer, pos, arr.Length);
                }
            }
        }
    }
}
