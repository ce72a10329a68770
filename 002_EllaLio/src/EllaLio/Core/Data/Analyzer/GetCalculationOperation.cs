/*
 * Builds the outgoing frame for a GET_CALCULATION upload: a header of length
 * GET_CALCULATION_HEADER_LENGTH followed by the payload. The payload length and the record and
 * part numbers given to the constructor are each written into the header as two bytes, low byte
 * first, at offsets fixed by Commands.
 */
using EllaLio.Core.Communication;
using System;
using System.Globalization;

namespace EllaLio.Core.Data.Analyzer
{
    public class GetCalculationOperation : UploadOperation
    {

        /// <summary>
        /// Kept only so GetWriteCommand can encode them into the header.
        /// </summary>
        private int gCalculationRecordNum;
        private int gCalculationPartNum;

        public GetCalculationOperation(int recordNum, int partNum, byte[] rawData) : base(Upload.GET_CALCULATION, rawData, Commands.GET_CALCULATION_FUNCTION)
        {
            gCalculationRecordNum = recordNum;
            gCalculationPartNum = partNum;
        }

        public override byte[] GetWriteCommand()
        {
            byte[] writeCommand = null;

            string hex = "";
            byte firstHex = 0;
            byte secondHex = 0;
            // Sized for header plus payload; the payload is copied in right after the header at
            // the end.
            byte[] fullCommand = new byte[this.Data.Length + Commands.GET_CALCULATION_HEADER_LENGTH];

            writeCommand = fullCommand;

            writeCommand[0] = 0x01;
            writeCommand[Commands.WRITE_FUNCTION_CODE_INDEX] = this.WriteFunction;

            Array.Copy(Commands.VOID_HEADER, 0, writeCommand, Commands.VOID_INDEX, Commands.VOID_HEADER.Length);

            writeCommand[Commands.PROTOCOL_MINOR_INDEX] = Commands.PROTOCOL_MINOR;
            writeCommand[Commands.PROTOCOL_MAJOR_INDEX] = Commands.PROTOCOL_MAJOR;
            // The offset field is always written as two zero bytes.
            writeCommand[Commands.EDIT_RECORD_OFFSET_OFFSET] = 0x00;
            writeCommand[Commands.EDIT_RECORD_OFFSET_OFFSET + 1] = 0x00;

            // Encodes the length as four hex digits: the first two become secondHex (high byte),
            // the last two firstHex (low byte). For 300, "012C" gives 0x01 and 0x2C, written as 2C
            // 01. Values above 0xFFFF give five or more digits and only the first four are read;
            // if parsing fails, both bytes stay 0x00.
            hex = this.Data.Length.ToString("X4");
            firstHex = 0x00;
            secondHex = 0x00;

            try
            {
                secondHex = Byte.Parse((hex[0].ToString() + hex[1].ToString()), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                firstHex = Byte.Parse((hex[2].ToString() + hex[3].ToString()), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
            catch
            {
            }

            writeCommand[Commands.EDIT_RECORD_LENGTH_OFFSET] = firstHex;
            writeCommand[Commands.EDIT_RECORD_LENGTH_OFFSET + 1] = secondHex;

            // Same two-byte, low-byte-first encoding for the record number; 5 gives "0005",
            // written as 05 00.
            hex = gCalculationRecordNum.ToString("X4");
            firstHex = 0x00;
            secondHex = 0x00;

            try
            {
                secondHex = Byte.Parse((hex[0].ToString() + hex[1].ToString()), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                firstHex = Byte.Parse((hex[2].ToString() + hex[3].ToString()), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
            catch
            {
            }

            writeCommand[Commands.EDIT_RECORD_RECORD_OFFSET] = firstHex;
            writeCommand[Commands.EDIT_RECORD_RECORD_OFFSET + 1] = secondHex;

            // Same encoding again for the part number.
            hex = gCalculationPartNum.ToString("X4");
            firstHex = 0x00;
            secondHex = 0x00;

            try
            {
                secondHex = Byte.Parse((hex[0].ToString() + hex[1].ToString()), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                firstHex = Byte.Parse((hex[2].ToString() + hex[3].ToString()), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
            catch
            {
            }

            writeCommand[Commands.EDIT_RECORD_PART_NO_OFFSET] = firstHex;
            writeCommand[Commands.EDIT_RECORD_PART_NO_OFFSET + 1] = secondHex;

            Array.Copy(this.Data, 0, writeCommand, Commands.GET_CALCULATION_HEADER_LENGTH, this.Data.Length);

            return writeCommand;
        }
    }
}
