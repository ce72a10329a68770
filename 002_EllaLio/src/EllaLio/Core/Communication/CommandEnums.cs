/*
 * Defines the byte-sized privilege, result and device-family codes that command frames carry, plus
 * analyzer session path names.
 */
using EllaLio.Core.Communication.PM;

namespace EllaLio.Core.Communication
{
    public class CommunicationEnums
    {
        /// <summary>
        /// PM frames pack this into the top two bits of the flag byte, so values must stay within 0
        /// to 3.
        /// </summary>
        public enum e_CommandPrivilege : byte
        {
            OPERATOR,
            DEALER,
            MANUF
        }

        /// <summary>
        /// A NACK carries one of these as its two-byte payload; a too-short NACK reads back as
        /// UNKNOWN.
        /// </summary>
        public enum e_CommandResult : byte
        {
            OK,
            UNKNOWN,
            COMMAND_ID_ERROR,
            CRC16_ERROR,
            PROTOCOL_VERSION_ERROR,
            DATA_ERROR,
            PRIVILEGE_ERROR,
            NO_CONNECTION
        }

        public enum e_DeviceFamily : byte
        {
            UNKNOWN,
            Analyzer,
            PM
        }

        public enum e_AnalyzerSessionPath
        {
            Xml,
            SerialNumber,
            Bootstrap,
            DownloadSingleRecord,
            DownloadAllRecords,
            Snap,
            UpdateConfig,
            Fuels,

            InfoService,

            H2PeriodicCleanWaiting,
            H2Periodic,
            H2DataLoggerPC,
            H2DataLoggerPCAZWaiting,
        }
    }
}
