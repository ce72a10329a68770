using EllaLio.Core.Communication.PM;
using MITEVEX.Utility.Core;
using MITEVEX.VCom;
using System;
using System.Collections.Generic;
using static EllaLio.Core.Communication.CommunicationEnums;

namespace EllaLio.Core.Communication
{
    /// <summary>
    /// Frame helpers that work for every device family. PM frames are handed to
    /// PmCommandsExtensions. Other families touch a fixed header byte, return an empty array, or
    /// throw.
    /// </summary>
    public static class CommandExtensions
    {        
        #region basic 

        /// <summary>
        /// Clone the byte array shorcut
        /// </summary>
        /// <param name="original"></param>
        /// <returns></returns>
        public static byte[] Clona(this byte[] original)
        {
            // Returns a new array with the same bytes, so writes to the copy never reach the
            // original.
            return (original.Clone()) as byte[];
        }

        /// <summary>
        /// Append CRC and encode packet to COBS
        /// </summary>
        /// <param name="command"></param>
        /// <param name="addon"></param>
        /// <returns></returns>
        public static byte[] AppendCRCAndEncodeCOBS(this byte[] command, string addon = "")
        {
            // The CRC covers the command plus the addon string and is written in BitConverter's
            // machine byte order. Example on a little-endian machine: CRC 0x1234 is appended as
            // 0x34, 0x12.
            byte[] tmp_crc = BitConverter.GetBytes(CommunicationUtils.CalcCRC(command, addon, 0));

            byte[] com_encoded = new byte[command.Length + 2];
            Array.Copy(command, 0, com_encoded, 0, command.Length);
            com_encoded[com_encoded.Length - 2] = tmp_crc[0];
            com_encoded[com_encoded.Length - 1] = tmp_crc[1];

            // Encoding happens after the CRC is appended, so the CRC travels inside the COBS frame
            // and can only be checked after decoding.
            com_encoded = CommunicationUtils.EncodeCOBS(com_encoded, true);

            return com_encoded;
        }

        /// <summary>
        /// Decode COBS and check the CRC of rearived packet
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public static byte[] DecodeCOBSAndCheckCRC(this byte[] buffer, string addon)
        {
            // Null or empty input, a COBS error, a frame of two bytes or fewer, and a CRC mismatch
            // all give an empty array, never null. Callers cannot tell these cases apart.
            if (buffer != null && buffer.Length > 0)
            {
                byte[] response = new byte[0];
                try
                {
                    // On a decoding exception, response stays empty and the length check below
                    // rejects it.
                    response = CommunicationUtils.DecodeCOBS(buffer, 2);
                }
                catch (Exception e)
                {
                    Logger.E("cobs decoding error", e);
                }
                // More than two bytes means at least one data byte besides the trailing CRC.
                if (response.Length > 2)
                {
                    ushort rec_crc = 0;
                    try
                    {
                        // Read in the same byte order that AppendCRCAndEncodeCOBS writes it.
                        rec_crc = BitConverter.ToUInt16(response, response.Length - 2);
                    }
                    catch (Exception e)
                    {
                        Logger.E("can't get CRC", e);
                    }
             
                    // The CRC is checked over the data without its own two bytes, matching how it
                    // was computed on send.
                    byte[] response_crc_stripped = new byte[response.Length - 2];
                    Array.Copy(response, 0, response_crc_stripped, 0, response.Length - 2);
                    Array.Resize(ref response, 0);
                    response = null;
              
                    // check CRC
                    if (CommunicationUtils.CheckCRC(response_crc_stripped, addon, rec_crc, false))
                        return response_crc_stripped;
                }
            }

            return new byte[0];
        }

        #endregion

        #region privilege

        /// <summary>
        /// Returns the privilege level of input command
        /// </summary>
        /// <param name="command"></param>
        /// <param name="family"></param>
        /// <param name="layer"></param>
        /// <returns></returns>
        public static e_CommandPrivilege GetPrivilege(this byte[] command, e_DeviceFamily family, e_VComLayer layer)
        {
            // PM reads the privilege from the flag byte. VCom protocol frames hold it as a whole
            // byte at PRIVILEGES_LEVEL_INDEX. Anything else reports OPERATOR. The frame must reach
            // the index read, or indexing throws.
            if(CommunicationUtils.IsPmFamily(family))
                return command.PmGetPrivilege();
            else if (CommunicationUtils.VComProtocol(family, layer))
                return (e_CommandPrivilege)command[CommandConstants.PRIVILEGES_LEVEL_INDEX];
            return e_CommandPrivilege.OPERATOR;
        }

        /// <summary>
        /// Set the privilege level somewhere in the header
        /// </summary>
        /// <param name="command"></param>
        /// <param name="privilege"></param>
        public static void SetPrivilege(this byte[] command, e_CommandPrivilege privilege, e_DeviceFamily family, e_VComLayer layer)
        {
            // Changes the frame in place. For PM this rewrites the whole flag byte, which also
            // resets the version to CMD_VERSION. Other families are left unchanged.
            if (CommunicationUtils.IsPmFamily(family))
                command.PmSetFlag(privilege: privilege);
            else if (CommunicationUtils.VComProtocol(family, layer))
                command[CommandConstants.PRIVILEGES_LEVEL_INDEX] = (byte)privilege;
        }

        #endregion

        #region getters setters (length,part)

        /// <summary>
        /// Gets the data length of the given frame
        /// </summary>
        /// <param name="frame"></param>
        /// <param name="family"></param>
        /// <param name="layer"></param>
        /// <returns></returns>
        public static ushort GetDataLength(this byte[] frame, e_DeviceFamily family, e_VComLayer layer)
            => frame.GetPartLength(CommunicationUtils.ProtocolPartLengthIndex(family, layer));

        /// <summary>
        /// Gets the part length from the desired range. Mostly used to extract payload length
        /// </summary>
        /// <param name="data"></param>
        /// <param name="lengthLowIndex"></param>
        /// <returns></returns>
        public static ushort GetPartLength(this byte[] data, int lengthLowIndex)
        {
            // Reads two bytes at lengthLowIndex in machine byte order. Example on little-endian:
            // 0x00, 0x02 gives 512. A frame too short for both bytes gives 0, the same as a real
            // zero length.
            ushort length = 0;
            if (data.Length > lengthLowIndex + 1)
            {
                byte[] tmp = new byte[2];
                Array.Copy(data, lengthLowIndex, tmp, 0, tmp.Length);
                try
                {
                    length = BitConverter.ToUInt16(tmp, 0);
                }
                catch { }
                Array.Resize(ref tmp, 0);
            }

            return length;
        }

        /// <summary>
        /// Sets the part length of the given frame
        /// </summary>
        /// <param name="data"></param>
        /// <param name="lengthLowIndex"></param>
        /// <param name="partLength"></param>
        public static void SetPartLength(this byte[] data, int lengthLowIndex, ushort partLength)
        {
            // Writes nothing when the frame is too short for both bytes, and raises no error.
            if (data.Length > lengthLowIndex + 1)
            {
                byte[] tmp = BitConverter.GetBytes(partLength);
                data[lengthLowIndex] = tmp[0];
                data[lengthLowIndex + 1] = tmp[1];
            }
        }

        /// <summary>
        /// Sets the data length of the given frame
        /// </summary>
        /// <param name="frame"></param>
        /// <param name="dataLength"></param>
        /// <param name="family"></param>
        /// <param name="layer"></param>
        public static void SetDataLength(this byte[] frame, ushort dataLength, e_DeviceFamily family, e_VComLayer layer)
            => frame.SetPartLength(CommunicationUtils.ProtocolPartLengthIndex(family, layer), dataLength);


        /// <summary>
        /// Gets remaining frames of response/data payload
        /// </summary>
        /// <param name="frame"></param>
        /// <param name="family"></param>
        /// <param name="layer"></param>
        /// <returns></returns>
        public static ushort GetRemainingFrames(this byte[] frame, e_DeviceFamily family, e_VComLayer layer)
            => frame.GetPartNumber(CommunicationUtils.ProtocolPartNumberIndex(family, layer));

        /// <summary>
        /// Gets the part length from the desired range. Mostly used to get the remaining number of parts
        /// </summary>
        /// <param name="data"></param>
        /// <param name="partLowIndex"></param>
        /// <returns></returns>
        public static ushort GetPartNumber(this byte[] data, int partLowIndex)
        {
            // Same two-byte read as GetPartLength; gives 0 when the frame is too short.
            ushort length = 0;
            if (data.Length > partLowIndex + 1)
            {
                byte[] tmp = new byte[2];
                Array.Copy(data, partLowIndex, tmp, 0, tmp.Length);
                try
                {
                    length = BitConverter.ToUInt16(tmp, 0);
                }
                catch { }
                Array.Resize(ref tmp, 0);
            }

            return length;
        }

        /// <summary>
        /// Sets the part number in the desired range. Mostly used to set the remaining number of parts
        /// </summary>
        /// <param name="data"></param>
        /// <param name="partLowIndex"></param>
        /// <param name="partNumber"></param>
        public static void SetPartNumber(this byte[] data, int partLowIndex, ushort partNumber)
        {
            // Silently skipped when the frame is too short for both bytes.
            if (data.Length > partLowIndex + 1)
            {
                byte[] tmp = BitConverter.GetBytes(partNumber);
                data[partLowIndex] = tmp[0];
                data[partLowIndex + 1] = tmp[1];
            }
        }
        #endregion

        #region Frame operations

        /// <summary>
        /// Builds the single frames, eventually using the request frame as header (it depends on the custom command/response protocol format), where appropriate 
        /// </summary>
        /// <param name="lastRequest"></param>
        /// <param name="payload"></param>
        /// <param name="family"></param>
        /// <param name="layer"></param>
        /// <returns></returns>
        public static List<byte[]> BuildFrames(this byte[] lastRequest, byte[] payload, e_DeviceFamily family, e_VComLayer layer)
        {
            // Only PM is supported. lastRequest supplies the header id and flag, no args are
            // added, and the payload is split into chunks. Any other family throws
            // NotImplementedException.
            if (CommunicationUtils.IsPmFamily(family))
                return PmCommandsExtensions.PmBuildFrames(lastRequest, null, payload);

            throw new NotImplementedException("not implemented in analyzers");
        }       

        /// <summary>
        /// Gets the payload length from a given packet, where appropriate
        /// </summary>
        /// <param name="response"></param>
        /// <param name="family"></param>
        /// <param name="layer"></param>
        /// <returns></returns>
        public static ushort? GetPayloadLength(this byte[] response, e_DeviceFamily family, e_VComLayer layer)
            => response.GetPayloadLength(CommunicationUtils.ProtocolHeaderLength(family, layer), CommunicationUtils.ProtocolPartLengthIndex(family, layer));
        
        /// <summary>
        /// Get data payload length of the desired packet
        /// </summary>
        /// <param name="response"></param>
        /// <param name="headerLength"></param>
        /// <param name="lengthLow"></param>
        /// <returns></returns>
        public static ushort? GetPayloadLength(this byte[] response, int headerLength, int lengthLow)
        {
            // Returns null when the declared length is larger than the bytes after the header;
            // extra trailing bytes are allowed. Example: header 6, declared 10, frame of 14 bytes
            // leaves 8, so null. A frame too short to hold the length field reads as length 0 and
            // returns 0.
            try
            {
                ushort payloadLength = response.GetPartLength(lengthLow);
                if (response.Length - headerLength >= payloadLength)
                    return payloadLength;
            }
            catch (Exception e)
            {
                Logger.ES("error getting payload length, len="+ response.Length, response, e);
            }
            return null;
        }
       
        /// <summary>
        /// Get data payload from the desired packet
        /// </summary>
        /// <param name="response"></param>
        /// <param name="headerLength"></param>
        /// <param name="lengthLow"></param>
        /// <returns></returns>
        public static byte[] GetPayload(this byte[] response, int headerLength, int lengthLow)
        {
            // Gives an empty array when the declared length does not fit or on any error.
            // Otherwise gives a new array of exactly the declared length, starting right after the
            // header.
            byte[] data = new byte[0];
            try
            {
                var len = response.GetPayloadLength(headerLength, lengthLow);
                if (len != null)
                {
                    Array.Resize(ref data, (int)len);
                    Array.Copy(response, headerLength, data, 0, (int)len);
                }
                return data.Clona();
            }
            catch (Exception e)
            {
                Logger.ES("error getting payload, len=" + response.Length, response, e);
                return new byte[0];
            }
            finally
            {
                Array.Resize(ref data, 0);
            }
        }
        #endregion

        #region ack/nack common operations

        /// <summary>
        /// Building ACK packet starting from request packet, where appropriate
        /// </summary>
        /// <param name="request"></param>
        /// <param name="family"></param>
        /// <param name="layer"></param>
        /// <returns></returns>
        public static byte[] BuildACK(this byte[] request, e_DeviceFamily family, e_VComLayer layer)
        {
            // Only PM has an ACK; an empty result means nothing is to be sent.
            if (CommunicationUtils.IsPmFamily(family))
                return PmCommandsExtensions.PmBuildACK(request);

            return new byte[0];
        }

        /// <summary>
        /// Build ACK packet and encode into COBS (if needed)
        /// </summary>
        /// <param name="request"></param>
        /// <param name="addon"></param>
        /// <param name="ack"></param>
        static public byte[] BuildCOBSACK(this byte[] request, string addon, e_DeviceFamily family, e_VComLayer layer, out byte[] ack)
        {
            // ack receives the raw ACK and the return value its CRC- and COBS-encoded form. Any
            // exception returns an empty array.
            ack = new byte[0];

            try
            {
                ack = request.BuildACK(family, layer);

                // An empty ACK is returned as is, without CRC or COBS.
                if (ack.Length > 0)
                    return AppendCRCAndEncodeCOBS(ack, addon).Clona();

                return ack;
            }
            catch
            {
                return new byte[0];
            }
        }

        /// <summary>
        /// Building NACK packet starting from reaquest packet, where appropriate
        /// </summary>
        /// <param name="request"></param>
        /// <param name="error"></param>
        /// <param name="family"></param>
        /// <param name="layer"></param>
        /// <returns></returns>
        public static byte[] BuildNACK(this byte[] request, e_CommandResult error, e_DeviceFamily family, e_VComLayer layer)
        {
            if(CommunicationUtils.IsPmFamily(family))
                return request.PmBuildNACK(error);
            
            return new byte[0];
        }

        /// <summary>
        /// build NACK packet and encode into COBS (if needed)
        /// </summary>
        /// <param name="request"></param>
        /// <param name="error"></param>
        /// <param name="addon"></param>
        /// <returns></returns>
        static public byte[] BuildCOBSNACK(this byte[] request, e_CommandResult error, string addon, e_DeviceFamily family, e_VComLayer layer)
        {
            // Same contract as BuildCOBSACK, but the raw frame is not handed out. Returns empty
            // when the family has no NACK or on error.
            byte[] nack = new byte[0];

            try
            {
                nack = request.BuildNACK(error, family, layer);
                if (nack.Length > 0)
                    return AppendCRCAndEncodeCOBS(nack, addon).Clona();

                return nack;
            }
            catch
            {
                return new byte[0];
            }
            finally
            {
                Array.Resize(ref nack, 0);
                nack = null;
            }            
        }
        #endregion
    }
}
