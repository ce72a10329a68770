/*
 * Holds one pending upload (its kind, a private copy of its payload, a write function code, two
 * argument bytes and an optional privilege byte) and turns it into a framed write command. The
 * constructor only stores values, and GetWriteCommand builds a fresh header plus payload buffer
 * from them on each call, using offsets and constants from Commands.
 */
using EllaLio.Core.Communication;

namespace EllaLio.Core.Data.Analyzer
{
    public class UploadOperation
    {
        protected static readonly int DATA_LENGTH = 4;

        public Upload Type;

        public byte[] Data;

        public byte WriteFunction;

        private byte m_idxLowByte;

        private byte m_idxHighByte;

        private byte? m_privileges;

        /// <summary>
        /// The payload is copied, so later changes to the caller's array do not alter the command;
        /// when rawData is null, Data stays null and must be set before GetWriteCommand runs.
        /// </summary>
        public UploadOperation(Upload uploadType, byte[] rawData, byte writeFunctionCode, byte arg1 = 0, byte arg2 = 0, byte? privilege = null)
        {
            Type = uploadType;
            if (rawData != null)
            {
                Data = new byte[rawData.Length];
                System.Array.Copy(rawData, Data, rawData.Length);
            }
            WriteFunction = writeFunctionCode;
            m_idxLowByte = arg1;
            m_idxHighByte = arg2;
            m_privileges = privilege;
        }

        public virtual byte[] GetWriteCommand()
        {
            // The buffer starts zeroed, so header bytes not written below, including the privilege
            // byte when none was given, go out as 0.
            byte[] output = new byte[Data.Length + Commands.WRITE_HEADER_LENGTH];
            output[0] = 1;
            output[Commands.WRITE_FUNCTION_CODE_INDEX] = WriteFunction;
            System.Array.Copy(Commands.VOID_HEADER, 0, output, Commands.VOID_INDEX, Commands.VOID_HEADER.Length);
            output[Commands.PROTOCOL_MINOR_INDEX] = Commands.PROTOCOL_MINOR;
            output[Commands.PROTOCOL_MAJOR_INDEX] = Commands.PROTOCOL_MAJOR;
            // The length is split into two bytes through its four-digit hex text: for 300 bytes,
            // "012C" gives b2 = 0x01 and b = 0x2C.
            string s = Data.Length.ToString("X4");
            byte b = 0;
            byte b2 = 0;
            try
            {
                b2 = byte.Parse(s[0].ToString() + s[1], System.Globalization.NumberStyles.HexNumber);
                b = byte.Parse(s[2].ToString() + s[3], System.Globalization.NumberStyles.HexNumber);
            }
            catch
            {
            }
            // The length is stored low byte first, so 300 is written as 0x2C then 0x01.
            output[Commands.PAYLOAD_LENGTH_INDEX] = b;
            output[Commands.PAYLOAD_LENGTH_INDEX + 1] = b2;
            output[Commands.WRITE_ARG1_INDEX] = m_idxLowByte;
            output[Commands.WRITE_ARG2_INDEX] = m_idxHighByte;
            if (m_privileges.HasValue)
            {
                output[Commands.PRIVILEGES_LEVEL_INDEX] = m_privileges.Value;
            }
            System.Array.Copy(Data, 0, output, Commands.WRITE_HEADER_LENGTH, Data.Length);
            return output;
        }
    }
}
