/*
 * Builds the command frames sent to the instrument, all through the single private Frame builder.
 * The constants give the byte positions and codes that callers use to read or patch frames, and
 * the fixed commands are properties that rebuild their frame on every access. Parameterised
 * commands are methods that place their values in the two argument bytes or, for configuration
 * writes, in the payload.
 */
using System;

namespace EllaLio.Core.Communication
{
    /// <summary>
    /// Command frames of the K-family VCom protocol.
    /// Every frame starts with a 14 byte header:
    /// [0] 0x01, [1] function code, [2] privilege, [3] 0xFF, [4] protocol minor, [5] protocol major, [6..7] 0xFF,
    /// [8..9] frames left after this one (LE), [10..11] payload length + 2 (LE), [12..13] arguments; then the payload.
    /// The function codes of the read (0x11) and write (0x21) configuration frames are the ones frmStart builds;
    /// the other codes are this table's own numbering.
    /// </summary>
    public static class Commands
    {
        public const byte PROTOCOL_MINOR = 0x00;
        public const byte PROTOCOL_MAJOR = 0x01;

        public const byte OPERATOR = (byte)CommunicationEnums.e_CommandPrivilege.OPERATOR;
        public const byte PRIV_MANUFACT = (byte)CommunicationEnums.e_CommandPrivilege.MANUF;

        public const int HEADER_LENGTH = 14;
        public const int WRITE_HEADER_LENGTH = HEADER_LENGTH;
        /// <summary>
        /// 20 bytes: the 14-byte header plus 6 extra bytes.
        /// </summary>
        public const int GET_CALCULATION_HEADER_LENGTH = HEADER_LENGTH + 6;
        public const int WRITE_FUNCTION_CODE_INDEX = 1;
        public const int PRIVILEGES_LEVEL_INDEX = 2;
        public const int VOID_INDEX = 3;
        public const int PROTOCOL_MINOR_INDEX = 4;
        public const int PROTOCOL_MAJOR_INDEX = 5;
        public const int FRAMES_COUNT_INDEX = 8;
        public const int PAYLOAD_LENGTH_INDEX = 10;
        public const int WRITE_ARG1_INDEX = 12;
        public const int WRITE_ARG2_INDEX = 13;
        public const int SENSOR_NUMBER_INDEX = WRITE_ARG1_INDEX;
        /// <summary>
        /// The edit-record fields follow the header: offset at 14, length at 16 and part number at
        /// 18, while the record number is in argument byte 12.
        /// </summary>
        public const int EDIT_RECORD_OFFSET_OFFSET = HEADER_LENGTH;
        public const int EDIT_RECORD_LENGTH_OFFSET = HEADER_LENGTH + 2;
        public const int EDIT_RECORD_RECORD_OFFSET = WRITE_ARG1_INDEX;
        public const int EDIT_RECORD_PART_NO_OFFSET = HEADER_LENGTH + 4;
        public const int DOWNLOAD_RECORDS_DATA_INDEX = HEADER_LENGTH;

        /// <summary>
        /// Frame copies these five bytes over indices 3 to 7 and then overwrites 4 and 5 with the
        /// protocol version, so only 3, 6 and 7 keep 0xFF.
        /// </summary>
        public static readonly byte[] VOID_HEADER = { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };

        public const byte VERSION_FUNCTION = 0x01;
        public const byte REBOOT_FUNCTION = 0x02;
        public const byte SNAP_FUNCTION = 0x03;
        public const byte PUMP_FUNCTION = 0x04;
        public const byte SENSOR_FUNCTION = 0x05;
        public const byte PLOW_FUNCTION = 0x06;
        public const byte REMOTE_LOCK_FUNCTION = 0x07;
        public const byte STOP_EXECUTION_FUNCTION = 0x08;
        public const byte SYS_INFO_FUNCTION = 0x09;
        public const byte BATTERY_INFO_FUNCTION = 0x0A;
        public const byte READ_CONFIGURATION_FUNCTION = 0x11;
        public const byte DOWNLOAD_RECORDS_FUNCTION = 0x12;
        public const byte FUEL_FUNCTION = 0x13;
        public const byte SWITCH_LINE_FUNCTION = 0x14;
        public const byte AUTOZERO_FUNCTION = 0x15;
        public const byte CLEAN_FUNCTION = 0x16;
        public const byte WRITE_CONFIGURATION_FUNCTION = 0x21;
        public const byte WRITE_CONFIGURATION_RAM_FUNCTION = 0x22;
        public const byte GET_CALCULATION_FUNCTION = 0x23;
        public const byte WRITE_INFOSERVICE_CODE = 0x0C;

        /// <summary>
        /// Selectors passed as the first argument byte of a read-configuration frame; 0x0C is also
        /// the value of WRITE_INFOSERVICE_CODE.
        /// </summary>
        public const byte CONFIG_ALL = 0xFF;
        public const byte CONFIG_OPERATORS = 0x0A;
        public const byte CONFIG_ALARMS = 0x0B;
        public const byte CONFIG_INFOSERVICE = 0x0C;

        /// <summary>
        /// The values are sparse: bytes 1 and 3 have no member and cast to an unnamed value.
        /// </summary>
        public enum CONFIGURATION_RAM : byte
        {
            CONFIG0 = 0,
            CONFIG2 = 2,
            CONFIG4 = 4,
            CONFIG5 = 5,
            CONFIG6 = 6,
            CONFIG7 = 7
        }

        public enum ACK_NACK : byte
        {
            /// <summary>
            /// A positive reply carries the write-configuration function code 0x21.
            /// </summary>
            ACK = WRITE_CONFIGURATION_FUNCTION,
            NACK = 0xFF
        }

        /// <summary>
        /// Builds a frame: header, arguments and payload (a new array each call)
        /// </summary>
        static byte[] Frame(byte function, byte privilege = OPERATOR, byte arg1 = 0, byte arg2 = 0, byte[] payload = null)
        {
            // With no payload the frame is just the 14-byte header.
            payload = payload ?? new byte[0];
            byte[] frame = new byte[HEADER_LENGTH + payload.Length];
            frame[0] = 0x01;
            frame[WRITE_FUNCTION_CODE_INDEX] = function;
            frame[PRIVILEGES_LEVEL_INDEX] = privilege;
            // This copy must come before the protocol bytes are set, because it covers indices 4
            // and 5 as well. Indices 8 and 9 are never written, so the frames-left count stays 0
            // from the zeroed array.
            Array.Copy(VOID_HEADER, 0, frame, VOID_INDEX, VOID_HEADER.Length);
            frame[PROTOCOL_MINOR_INDEX] = PROTOCOL_MINOR;
            frame[PROTOCOL_MAJOR_INDEX] = PROTOCOL_MAJOR;
            // The length counts the payload plus the 2 argument bytes. For example, a 10-byte
            // payload gives 12, stored as 0x0C, 0x00. A payload of 65534 bytes or more wraps in
            // the ushort cast.
            byte[] length = BitConverter.GetBytes((ushort)(payload.Length + 2));
            frame[PAYLOAD_LENGTH_INDEX] = length[0];
            frame[PAYLOAD_LENGTH_INDEX + 1] = length[1];
            frame[WRITE_ARG1_INDEX] = arg1;
            frame[WRITE_ARG2_INDEX] = arg2;
            Array.Copy(payload, 0, frame, HEADER_LENGTH, payload.Length);
            return frame;
        }

        /// <summary>
        /// Each read builds a fresh array, so a caller may change the bytes it gets without
        /// affecting later reads.
        /// </summary>
        public static byte[] VERSION => Frame(VERSION_FUNCTION);
        public static byte[] REBOOT => Frame(REBOOT_FUNCTION);
        public static byte[] SNAP => Frame(SNAP_FUNCTION);
        /// <summary>
        /// Argument byte 12 selects the state: 1 turns the pump on and 0 turns it off.
        /// </summary>
        public static byte[] PUMP_ON => Frame(PUMP_FUNCTION, OPERATOR, 1);
        public static byte[] PUMP_OFF => Frame(PUMP_FUNCTION, OPERATOR, 0);
        public static byte[] SENSOR_REQ => Frame(SENSOR_FUNCTION);
        public static byte[] PLOW_EXT_REQ => Frame(PLOW_FUNCTION, OPERATOR, 1);
        public static byte[] PLOW_INT_REQ => Frame(PLOW_FUNCTION, OPERATOR, 0);
        public static byte[] REMOTE_LOCK => Frame(REMOTE_LOCK_FUNCTION);
        public static byte[] STOP_EXECUTION => Frame(STOP_EXECUTION_FUNCTION);
        public static byte[] SYS_INFO => Frame(SYS_INFO_FUNCTION);
        /// <summary>
        /// Differs from SNAP only by argument byte 1.
        /// </summary>
        public static byte[] SNAP_K1 => Frame(SNAP_FUNCTION, OPERATOR, 1);
        /// <summary>
        /// Argument 0xFF requests every configuration page, while the page requests below pass the
        /// page number itself.
        /// </summary>
        public static byte[] CONFIG_ALL_REQ => Frame(READ_CONFIGURATION_FUNCTION, OPERATOR, CONFIG_ALL);
        public static byte[] CONFIG_PAGE_2_REQ => Frame(READ_CONFIGURATION_FUNCTION, OPERATOR, 2);
        public static byte[] CONFIG_PAGE_4_REQ => Frame(READ_CONFIGURATION_FUNCTION, OPERATOR, 4);
        public static byte[] ALARMS_ALL_REQ => Frame(READ_CONFIGURATION_FUNCTION, OPERATOR, CONFIG_ALARMS);
        public static byte[] OPERATORS_ALL_REQ => Frame(READ_CONFIGURATION_FUNCTION, OPERATOR, CONFIG_OPERATORS);

        /// <summary>K1 configuration read with the serial number (true), or the configuration alone (null)</summary>
        public static byte[] K1_CONFIG_READ_SN(byte privilege, bool? withSerialNumber) => Frame(READ_CONFIGURATION_FUNCTION, privilege, CONFIG_ALL, (byte)(withSerialNumber == true ? 1 : 0));

        /// <summary>
        /// Unlike the fixed requests, the caller supplies the privilege, such as PRIV_MANUFACT.
        /// </summary>
        public static byte[] INFOSERVICE_ALL_REQ(byte privilege) => Frame(READ_CONFIGURATION_FUNCTION, privilege, CONFIG_INFOSERVICE);

        /// <summary>
        /// The value is split into a low byte and a high byte. For example, 300 ms gives arg1 0x2C
        /// and arg2 0x01. Any bits above 16 are dropped.
        /// </summary>
        public static byte[] BATTERY_INFO(int interPacketSleepMs) => Frame(BATTERY_INFO_FUNCTION, OPERATOR, (byte)interPacketSleepMs, (byte)(interPacketSleepMs >> 8));

        /// <summary>true: line 1, false: line 2, null: all lines off</summary>
        public static byte[] SWITCH_LINE(bool? line1) => Frame(SWITCH_LINE_FUNCTION, OPERATOR, (byte)(line1 == null ? 0 : line1.Value ? 1 : 2));

        /// <summary>
        /// Argument 1 starts the autozero and 0 stops it.
        /// </summary>
        public static byte[] AUTOZERO_SET(bool start) => Frame(AUTOZERO_FUNCTION, OPERATOR, (byte)(start ? 1 : 0));

        public static byte[] CLEAN_SET() => Frame(CLEAN_FUNCTION);

        /// <summary>
        /// Only the low byte of the position is sent, so position 256 is sent as 0. Argument 2 is 1
        /// for a single record.
        /// </summary>
        public static byte[] DOWNLOAD_RECORDS(byte privilege, int memoryPosition1based, bool single) => Frame(DOWNLOAD_RECORDS_FUNCTION, privilege, (byte)memoryPosition1based, (byte)(single ? 1 : 0));

        /// <summary>
        /// The index goes in the first argument byte and the custom flag in the second.
        /// </summary>
        public static byte[] FUEL_REQ(byte privilege, bool custom, int index) => Frame(FUEL_FUNCTION, privilege, (byte)index, (byte)(custom ? 1 : 0));

        /// <summary>
        /// The configuration bytes become the payload. For example, a 100-byte configuration gives
        /// a length field of 102 (0x66, 0x00) and a 114-byte frame.
        /// </summary>
        public static byte[] K026WriteConfiguration(byte privilege, byte[] configuration, byte configurationIndex) => Frame(WRITE_CONFIGURATION_FUNCTION, privilege, configurationIndex, 0, configuration);

        /// <summary>
        /// The layout is the same as the write to flash; only the function code, 0x22, differs.
        /// </summary>
        public static byte[] H2WriteConfigurationRAM(byte privilege, byte[] configuration, byte configurationIndex) => Frame(WRITE_CONFIGURATION_RAM_FUNCTION, privilege, configurationIndex, 0, configuration);
    }
}
