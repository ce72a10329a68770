using System;

namespace EllaLio.Core.Communication.PM
{
    /// <summary>
    /// Frame layout: byte 0 is the command id with bit 7 as fail flag; byte 1 is the flag, with the
    /// version in bits 3..0 and the privilege in bits 7..6. Bytes 2..3 hold the payload length,
    /// bytes 4..5 the remaining parts, and the payload starts at byte 6.
    /// </summary>
    public class PmCommands
    {
        #region command constants

        /// <summary>
        /// Chunk size used by PmBuildFrames. args are added on top, so a frame payload can exceed
        /// it.
        /// </summary>
        public const ushort CMD_PAYLOAD_MAX_LEN = 512; 

        public const byte CMD_VERSION = 1; 
        /// <summary>
        /// Marks a NACK in the id byte, so command ids must stay below 0x80.
        /// </summary>
        public const byte CMD_FAIL = 0x80; 

        public const short CMD_HEADER_ID = 0;
        public const short CMD_HEADER_FLAG = 1; 
        /// <summary>
        /// Length and part fields are read and written with BitConverter, so the low byte comes
        /// first only on little-endian machines.
        /// </summary>
        public const short CMD_HEADER_LENGTH_LOW = 2; 
        public const short CMD_HEADER_LENGTH_HIGH = 3;
        public const short CMD_HEADER_PART_NUM_LOW = 4;
        public const short CMD_HEADER_PART_NUM_HIGH = 5;
        public const short CMD_PAYLOAD_LOW = 6;

        /// <summary>
        /// A new zeroed array on every read, so callers may modify it; HEADER_LEN allocates one
        /// too. Its size must match CMD_PAYLOAD_LOW.
        /// </summary>
        public static byte[] HEADER { get => new byte[6]; }
        public static short HEADER_LEN { get => (short)HEADER.Length; }
        #endregion

        #region command enums

        /// <summary>
        /// Command IDs
        /// </summary>
        public enum e_PmCommandId : byte
        {
            /// <summary>
            /// Written to byte 0 of the header; keep values below CMD_FAIL (0x80).
            /// </summary>
            PING = 1,

            READ_INSTRUMENT_CONFIG = 2,
            WRITE_INSTRUMENT_CONFIG = 3,

            BUMP_TEST = 4,
            ZERO = 5,

            READ_RTC = 6,
            WRITE_RTC = 7,

            READ_MEASURE = 32,

            READ_FLASH_INDEX = 33,
            READ_FLASH = 34,
            RESET_FLASH_DATALOGGER = 35,
            RESET_FLASH_EVENTS = 36,

            WRITE_EVENT = 37,

            READ_SENSOR_DATA = 48,
            WRITE_SENSOR_DATA = 49,
            CALIBRATE_SENSOR = 50,
            DIAGNOSTIC = 51,

            FW_UPDATE = 64,

            TEST_DEVICE = 65,
        }

        public enum e_RMeasureStatus : byte
        {
            MEASURE_0 = 0x00,
            MEASURE_1 = 0x01,
            MEASURE_2 = 0x02,
            MEASURE_3 = 0x03,
            MEASURE_4 = 0x04,
            MEASURE_ALL = 0xFF
        }

        public enum e_RWInstrumentConfig : byte
        {
            INSTR_CFG = 0x00,
            ERROR_CFG = 0x01,
            HW_OFFSET_ADC_ACQUISISITION = 0x02,
        }

        public enum e_RWSensorConfig : byte
        {
            SENSOR_CAL_0 = 0x00,
            SENSOR_CAL_1 = 0x01,
            SENSOR_CAL_2 = 0x02,
            SENSOR_CAL_3 = 0x03,
            SENSOR_CAL_4 = 0x04,
            SENSOR_DATA_CONFIG = 0x0F,
            CALIB_HISTORY = 0x10,
            SENSOR_DATA_ALL = 0xFF
        }

        public enum e_WriteEventType : byte
        {
            SW_NOTIFY_NEW_SENSOR,
            SW_NOTIFY_NEW_BATTERY,
            SW_NOTIFY_NEW_DISPLAY,
            SW_NOTIFY_NEW_MOTOR,
            SW_NOTIFY_NEW_FILTER,
            SW_NOTIFY_NEW_SUP_CASING,
            SW_NOTIFY_NEW_CLIP,
            SW_NOTIFY_SET_INSTRUM_FIRSTON,
            SW_NOTIFY_EVENT_RESET,
            SW_NOTIFY_CONFIG_RESET,
            SW_NOTIFY_DATALOGER_RESET,
            SW_NOTIFY_SET_ALARM_CHANGED, /* alarm settings changed from field */
            SW_NOTIFY_SET_MU_CHANGED, /*   measurement unit changed from field */
            SW_NOTIFY_NEW_SCREWS,
            SW_NOTIFY_NEW_REPLACEMENTS_FREE_0,
            SW_NOTIFY_NEW_REPLACEMENTS_FREE_1,
            SW_NOTIFY_NEW_REPLACEMENTS_FREE_2,
            SW_NOTIFY_NEW_REPLACEMENTS_FREE_3,
            SW_NOTIFY_NEW_REPLACEMENTS_FREE_4,
            SW_NOTIFY_NEW_REPLACEMENTS_FREE_5
        }

        public enum e_FlashOp
        {
            DlIndex,
            DlSectorData,
            DlClear,
            DlDownloadAll,
            SysIndex,
            SysSectorData,
            SysClear,
            SysAddEvent,
            SysDownloadAll,
        }

        /// <summary>
        /// Flash index read modes
        /// </summary>
        public enum e_FlashIndexReadMode : byte
        {
            /// <summary>
            /// Values are implicit from 0, so reordering members changes their numbers.
            /// </summary>
            DATALOGGER_INDEX_FULL,
            DATALOGGER_INDEX_SHORT,
            EVENTS_INDEX_FULL,
            EVENTS_INDEX_SHORT,
        }

        /// <summary>
        /// Flash type read modes
        /// </summary>
        public enum e_FlashTypeReadMode : byte
        {
            None,
            Datalogger,
            EventSystem,
        }

        /// <summary>
        /// Shutdown and egineering debug commands
        /// </summary>
        [Flags]
        public enum e_DiagnosticCmd : ushort
        {
            /// <summary>
            /// Bit values that can be combined; TESTSECONDBYTE is the only one in the high byte.
            /// </summary>
            Reboot = 0x0001, //Reboot all MCU
            EEMicroWhitening = 0x0002,   //Erase EE of micro Ad107
            EECPUWhitening = 0x0004,     //Erase EE of micro Attiny
            EESensorWhitening = 0x0008, //Erase EE of sensor tmp1075
            PowerOff = 0x0010, //Power Off All
            TESTSECONDBYTE = 0x0100,

        }

        /// <summary>
        /// Plain values, not flags. The COLL_OUT_ entries share low byte 0x02 and differ in the
        /// high byte; COLL_OUT_NONE has high byte 0.
        /// </summary>
        public enum e_TestDeviceArgs : ushort
        {
            COLLAUDO_ON = 0x0000,       /* (NOK) it marks COLLAUDO is currently running on device; in action tlv must be written */
            COLLAUDO_WCLOCK = 0x0001,   /* it writes clock with the calendar taken from command header; in action tlv must be written */

            COLL_OUT_RED = 0x0102,      /* RED led full power ON (for battery check) */
            COLL_OUT_GREEN = 0x0202,    /* GREEN led full power ON (for battery check) */
            COLL_OUT_BUZZ = 0x0402,     /* buzzer full power ON (for battery check) */
            COLL_OUT_MOTOR = 0x0802,    /* motor full power ON (for battery check) */
            COLL_OUT_NONE = 0x0002,     /* LEDs and motor turned off by the collaudo (after a tack test).*/

            COLLAUDO_PB_POWER = 0x0003, /* (NOK) check power button */
            COLLAUDO_PB_MODE = 0x0004,  /* (NOK) check mode button */

            COLLAUDO_DISPLAY = 0x0005,  /* turn display on (user can check if segments are properly displayed; functional/visual check by user) */

            COLLAUDO_ADC = 0x0006,      /* (NOK) start ADC collaudo => is SHUTDOWM after test */
            COLLAUDO_OSHW = 0x0007,     /* (NOK) start ADC's temperature compensation => is SHUTDOWM after test */
            COLLAUDO_RCLOCK = 0x0008,   /* (NOK) RTC check => it flashes the LED blue after the test */
            COLLAUDO_ESC = 0x0009,      /* (NOK) EEPROM check => is SHUTDOWM after test */
            COLLAUDO_OFF = 0x000A,      /* (NOK) power off */
            COLLAUDO_SN = 0x000B,       /* Write serial number  */
        }

        public enum e_TestResult : byte
        {
            OK_RESULT = 0x00,
            FAIL_RESULT = 0x01,
            TOUT_RESULT = 0x02,
            NULL_RESULT = 0x03
        }

        public enum e_TestIndex : byte
        {
            RED_INDEX = 0x00,
            GREEN_INDEX = 0x01,
            BUZZER_INDEX = 0x02,
            MOTOR_INDEX = 0x03,
            POWER_INDEX = 0x04,
            MODE_INDEX = 0x05,
            DISPLAY_INDEX = 0x06,
            CHANAL_INDEX = 0x07,
            OFFSETHW_INDEX = 0x08,
            OROLOGIO_INDEX = 0x09,
            SN_INDEX = 0x0A,
            /// <summary>
            /// Equals the number of members before it (11).
            /// </summary>
            TEST_MAX = 0x0B,
        }

        #endregion
    }
}
