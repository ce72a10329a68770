using MITEVEX.Utility.Core;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using static EllaLio.Core.Communication.CommunicationEnums;
using static EllaLio.Core.Communication.PM.PmCommands;

namespace EllaLio.Core.Communication.PM
{
    /// <summary>
    /// PM frame helpers. Frame layout and offsets come from PmCommands.
    /// </summary>
    public static class PmCommandsExtensions
    {
        #region request operation

        /// <summary>
        /// Both overloads only wrap the frames into Request.PmNewAsync; the single-frame one makes
        /// a one-element list.
        /// </summary>
        public static Request PmBuilRequestAsync(this List<byte[]> frames,
            (e_CommandPrivilege, string)? privilege = null)
            => Request.PmNewAsync(frames, privilege);

        public static Request PmBuilRequestAsync(this byte[] frame,
            (e_CommandPrivilege, string)? privilege = null)
            => Request.PmNewAsync(new List<byte[]> { frame }, privilege);

        #endregion

        #region header

        /// <summary>
        /// Builds header for takend command id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static byte[] PmBuildHeader(this e_PmCommandId id)
        {
            // Zeroed 6-byte header with the id in byte 0. Flag, length and part number stay 0, so
            // the version is 0 and the privilege OPERATOR until PmSetFlag is called.
            byte[] header = new byte[0];
            try
            {
                header = HEADER.Clona();
                header[0] = (byte)id;
                return header;
            }
            catch (Exception e)
            {
                PMEXT_E("error building header for " + id, header, e);
                return new byte[0];
            }
            finally
            {
                Array.Resize(ref header, 0);
                header = null;
            }
        }

        /// <summary>
        /// Header derived from a request: id with the CMD_FAIL bit cleared, flag copied, length and
        /// part number zeroed. Example: id 0x85 becomes 0x05. A request shorter than two bytes
        /// throws inside and returns an empty array.
        /// </summary>
        public static byte[] PmBuildHeader(this byte[] request)
        {
            byte[] header = new byte[0];
            try
            {
                header = HEADER.Clona();
                header[CMD_HEADER_ID] = (byte)(request[CMD_HEADER_ID] & ~CMD_FAIL);
                header[CMD_HEADER_FLAG] = request[CMD_HEADER_FLAG];
                return header.Clona();
            }
            catch (Exception e)
            {
                PMEXT_E("error building header", exception: e);
                return new byte[0];
            }
            finally
            {
                Array.Resize(ref header, 0);
                header = null;
            }
        }

        #endregion

        #region request creation

        /// <summary>
        /// Building a frame starting with the given header and payload. Payload length is chalculated by this operation.
        /// </summary>
        /// <param name="header"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public static byte[] PmBuildFrame(this byte[] header, ushort args)
        {
            // Two-byte payload in machine byte order, with part number 0.
            byte[] tmp = BitConverter.GetBytes(args);
            return header.PmBuildFrame(0, new byte[] { tmp[0], tmp[1] });
        }

        /// <summary>
        /// Building a frame starting with the given header and payload. Payload length is chalculated by this operation.
        /// </summary>
        /// <param name="header"></param>
        /// <param name="args0"></param>
        /// <param name="args1"></param>
        /// <returns></returns>
        public static byte[] PmBuildFrame(this byte[] header, ushort args0, ushort args1)
        {
            // args0 then args1, each in machine byte order.
            byte[] tmp0 = BitConverter.GetBytes(args0);
            byte[] tmp1 = BitConverter.GetBytes(args1);
            return header.PmBuildFrame(0, new byte[] { tmp0[0], tmp0[1], tmp1[0], tmp1[1] });
        }

        /// <summary>
        /// Builds single frames starting from the header and the payload. Mainly used to build the requests. 
        /// A new computed frame is added for each "CMD_PAYLOAD_MAX_LEN" bytes of payload
        /// <para>
        /// - If payload is not available, just one frame is created with args and header
        /// </para>
        /// <para>
        /// - If payload is available, payload length and remaining frames are automatically computed 
        /// args provided in argument is put before the payload in each frame
        /// </para>
        /// </summary>
        /// <param name="header"></param>
        /// <param name="args"></param>
        /// <param name="payload"></param>
        public static List<byte[]> PmBuildFrames(this byte[] header, byte[] args = null, byte[] payload = null)
        {
            // The frame count is the payload length rounded up to a multiple of
            // CMD_PAYLOAD_MAX_LEN. Example: 1100 bytes give 3 frames of 512, 512 and 76 bytes,
            // with remaining-part numbers 2, 1, 0. args are repeated before each chunk, so a frame
            // payload is args plus up to 512 bytes.
            var frames = new List<byte[]>();

            if (payload != null && payload.Length > 0)
            {
                int N = payload.Length / CMD_PAYLOAD_MAX_LEN;
                if (payload.Length % CMD_PAYLOAD_MAX_LEN != 0)
                    N++;

                for (int i = 0; i < N; i++)
                {
                    byte[] pl = new byte[0];

                    int index = i * CMD_PAYLOAD_MAX_LEN;
                    // Only the last chunk can be shorter than CMD_PAYLOAD_MAX_LEN.
                    int len_pl = Math.Min(CMD_PAYLOAD_MAX_LEN, payload.Length - index);

                    if (args != null && args.Length > 0)
                    {
                        Array.Resize(ref pl, args.Length + len_pl);
                        Array.Copy(args, 0, pl, 0, args.Length);
                        Array.Copy(payload, index, pl, args.Length, len_pl);
                    }
                    else
                    {
                        Array.Resize(ref pl, len_pl);
                        Array.Copy(payload, index, pl, 0, len_pl);
                    }

                    // Rebuilding the header for every frame clears the fail bit and zeroes the
                    // length and part fields taken from header before they are set again.
                    var frame = header.PmBuildHeader().PmBuildFrame((ushort)(N - i - 1), pl);
                    frames.Add(frame.Clona());

                    Array.Resize(ref pl, 0);
                    Array.Resize(ref frame, 0);
                }
            }
            else
            {
                // Without payload there is always exactly one frame: the bare header with length
                // 0, or the header plus args.
                byte[] pck = header.PmBuildHeader();

                if (args != null && args.Length > 0)
                    pck = pck.PmBuildFrame(0, args);

                frames.Add(pck.Clona());
                Array.Resize(ref pck, 0);
            }

            return frames;
        }
        #endregion

        #region response extraction

        /// <summary>
        /// Gets the args of the taken frame
        /// </summary>
        /// <param name="frame"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static byte[] PmGetArgs(this byte[] frame, byte length)
        {
            // Reads length bytes right after the header; a frame too short for them gives an empty
            // array.
            if (frame.Length >= CMD_PAYLOAD_LOW + length)
            {
                byte[] arg = new byte[(int)length];
                Array.Copy(frame, CMD_PAYLOAD_LOW, arg, 0, arg.Length);
                return arg;
            }
            return new byte[0];
        }

        /// <summary>
        /// Gets the payload from the received packet starting from the command resonse data
        /// </summary>
        /// <param name="responses"></param>
        public static byte[] PmGetPayload(this List<byte[]> responses, bool hasData = false)
        {
            // Concatenates payloads in list order; frames are not sorted by part number. Frames
            // whose part number is 0xFFFF are skipped. With hasData the first two bytes of each
            // frame payload are dropped. Example: payloads of 514 and 78 bytes give 512 + 76 = 588
            // bytes.
            byte[] payload = new byte[0];
            try
            {
                for (int i = 0; i < responses.Count; i++)
                {
                    int ndx = payload.Length;
                    var remainingFrames = responses[i].GetPartNumber(CMD_HEADER_PART_NUM_LOW);
                    if (remainingFrames != ushort.MaxValue)
                    {
                        // A frame whose declared length exceeds its bytes yields an empty payload
                        // and adds nothing.
                        var pl = responses[i].GetPayload(CMD_PAYLOAD_LOW, CMD_HEADER_LENGTH_LOW);
                        PMEXT_I("payloading frame " + remainingFrames + ", length=" + pl.Length);
                        if (hasData)
                        {
                            // Frame payloads shorter than two bytes add nothing when hasData is
                            // set.
                            if (pl.Length >= 2)
                            {
                                Array.Resize(ref payload, ndx + pl.Length - 2);
                                Array.Copy(pl, 2, payload, ndx, pl.Length - 2);
                            }
                        }
                        else
                        {
                            Array.Resize(ref payload, ndx + pl.Length);
                            Array.Copy(pl, 0, payload, ndx, pl.Length);
                        }
                    }
                }
                return payload.Clona();
            }
            catch(Exception e)
            {
                // Any exception, including one from a null list, gives an empty array.
                PMEXT_E("error getting payload, #responses=" + responses?.Count, exception: e);
                return new byte[0];
            }
            finally
            {
                Array.Resize(ref payload, 0);
            }
        }
        #endregion

        #region frame flag operation

        public static e_CommandPrivilege PmGetPrivilege(this byte[] header)
        {
            // The privilege sits in bits 7..6 of the flag byte. Example: flag 0x41 gives DEALER
            // and version 1.
            return (e_CommandPrivilege)((byte)(header[CMD_HEADER_FLAG] >> 6) & 0x03);
        }

        public static byte PmGetVersion(this byte[] header)
        {
            // The version sits in bits 3..0; bits 5..4 are not read.
            return (byte)(header[CMD_HEADER_FLAG] & 0x0F);
        }

        public static void PmSetFlag(this byte[] header, byte version = CMD_VERSION, e_CommandPrivilege privilege = e_CommandPrivilege.OPERATOR)
        {
            // Overwrites the whole flag byte, clearing bits 5..4. An omitted argument takes its
            // default, so setting only the privilege also sets the version to CMD_VERSION.
            header[CMD_HEADER_FLAG] = (byte)((version & 0x0F) | (((byte)privilege & 0x03) << 6));
        }
        #endregion

        #region positive / negative response

        /// <summary>
        /// Building ACK packet starting from request packet
        /// </summary>
        /// <param name="pck"></param>
        public static byte[] PmBuildACK(this byte[] pck)
        {
            // The ACK is a header with no payload that echoes the request's id, flag and part
            // number, so it acknowledges a specific part.
            byte[] pck_ack = new byte[0];
            try
            {
                pck_ack = pck.PmBuildHeader();
                pck_ack.SetPartNumber(CMD_HEADER_PART_NUM_LOW, pck.GetPartNumber(CMD_HEADER_PART_NUM_LOW));

                return pck_ack.Clona();
            }
            catch (Exception e)
            {
                PMEXT_E("error building ack", exception: e);
                return new byte[0];
            }
            finally
            {
                Array.Resize(ref pck_ack, 0);
                pck_ack = null;
            }
        }

        /// <summary>
        /// Building NACK packet starting from reaquest packet, using the error as payload
        /// </summary>
        /// <param name="pck"></param>
        /// <param name="error"></param>
        public static byte[] PmBuildNACK(this byte[] pck, e_CommandResult error)
        {
            // The NACK carries the error as a two-byte payload and sets CMD_FAIL in the id.
            // Example: id 0x05 with DATA_ERROR (5) gives id 0x85, length 2, and payload 0x05 0x00
            // on little-endian.
            byte[] pck_nack = new byte[0];
            try
            {
                pck_nack = pck.PmBuildHeader().PmBuildFrame((ushort)error);
                pck_nack[CMD_HEADER_ID] = (byte)(CMD_FAIL | (pck[CMD_HEADER_ID] & ~CMD_FAIL));

                return pck_nack.Clona();
            }
            catch (Exception e)
            {
                PMEXT_E($"error building nack, err={error}", exception:  e);
                return new byte[0];
            }
            finally
            {
                Array.Resize(ref pck_nack, 0);
                pck_nack = null;
            }
        }

        /// <summary>
        /// Check if given packet is an NACK
        /// </summary>
        /// <param name="pck"></param>
        /// <returns></returns>
        public static bool PmPacketIsNACK(this byte[] pck)
        {
            // Frames shorter than the header are never reported as NACK.
            return (pck.Length >= HEADER_LEN) && ((byte)(pck[CMD_HEADER_ID] & CMD_FAIL) == CMD_FAIL);
        }

        /// <summary>
        /// Gets the error contained in the NACK packets
        /// </summary>
        /// <param name="pck"></param>
        /// <returns></returns>
        public static e_CommandResult PmNACKErrorCode(this byte[] pck)
        {
            try
            {
                // A NACK without two payload bytes reports UNKNOWN. Other codes are cast as
                // received, even when they match no member.
                if (pck.Length >= HEADER_LEN + 2)
                    return (e_CommandResult)BitConverter.ToUInt16(pck, CMD_PAYLOAD_LOW);
            }
            catch { }
            return e_CommandResult.UNKNOWN;
        }

        /// <summary>
        /// Checks is given frame is either a NACK, and in case it returns NACK reason.
        /// </summary>
        /// <param name="pck"></param>
        /// <returns></returns>
        public static e_CommandResult PmPacketResult(this byte[] pck)
        {
            if (!pck.PmPacketIsNACK())
                return e_CommandResult.OK;
            return pck.PmNACKErrorCode();
        }

        /// <summary>
        /// Returns eventual error code on responses received from device
        /// </summary>
        /// <param name="pcks"></param>
        /// <returns></returns>
        public static e_CommandResult PmPacketResult(this List<byte[]> pcks)
        {
            // The first non-OK frame decides the result; an empty list is OK.
            foreach (var p in pcks)
            {
                var result = PmPacketResult(p);
                if (result != e_CommandResult.OK)
                    return result;
            }
            return e_CommandResult.OK;
        }

        /// <summary>
        /// Adds a progress callback for the given request
        /// </summary>
        /// <param name="request"></param>
        /// <param name="progressCallback"></param>
        /// <returns></returns>
        public static Request PmAddProgressCallback(this Request request, Action<(int perc, string msg)> progressCallback)
        {
            // Replaces any earlier callback and returns the same request for chaining.
            request.ProgressCallback = progressCallback;
            return request;
        }
        #endregion

        #region private

        /// <summary>
        /// Building a frame starting with the given header and payload and pointer informations
        /// </summary>
        /// <param name="header"></param>
        /// <param name="partNumber"></param>
        /// <param name="payload"></param>
        /// <returns></returns>
        static private byte[] PmBuildFrame(this byte[] header, ushort partNumber, byte[] payload)
        {
            // With an empty payload the header is returned unchanged, so partNumber is not
            // written. Otherwise the length field is set to the payload length.
            byte[] frame = new byte[0];
            try
            {
                if (payload.Length > 0)
                {
                    frame = new byte[header.Length + payload.Length];
                    Array.Copy(header, 0, frame, 0, header.Length);
                    Array.Copy(payload, 0, frame, header.Length, payload.Length);
                    frame.SetPartLength(CMD_HEADER_LENGTH_LOW, (ushort)payload.Length);
                    frame.SetPartNumber(CMD_HEADER_PART_NUM_LOW, partNumber);
                    return frame.Clona();
                }
                else
                {
                    return header.Clona();
                }
            }
            catch (Exception e)
            {
                PMEXT_E("error building payload",header, e);
                return new byte[0];
            }            
            finally
            {
                Array.Resize(ref frame, 0);
                frame = null;
            }
        }

        private static void PMEXT_I(string message, [CallerMemberName] string caller = "PMEXT_I")
            => Logger.IS(message, caller: caller);

        private static void PMEXT_W(string message, byte[] raw = null, [CallerMemberName] string caller = "PMEXT_W")
            => Logger.WS(message, raw, caller: caller);

        private static void PMEXT_E(string message, byte[] raw = null, Exception exception = null, [CallerMemberName] string caller = "PMEXT_E")
            => Logger.ES(message, raw, exception, caller);
        #endregion
    }
}
