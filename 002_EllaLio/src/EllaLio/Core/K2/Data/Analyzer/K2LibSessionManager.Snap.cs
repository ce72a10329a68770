/*
 * Handles two response steps of the K2 analyzer session: the reply to a periodic H2
 * configuration-4 write, and the multi-frame download of a SNAP record. DownloadSnap resets the
 * shared buffer and lastCopiedBytes offset, then queues a request. Each received frame goes to
 * DownloadSnap_Received, which appends its payload to buffer until the frame reporting zero
 * remaining frames completes it. The finished buffer becomes a K2DataOutput, which is either saved
 * as XML or turned into report data and handed to the H2 periodic, data-logger or plain status
 * flow chosen by the request's session path.
 */
using EllaLio.Core.Communication;
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.Data.Models;
using EllaLio.Core.K1.Data.Analyzer;
using EllaLio.Core.K2.Report;
using System;
using static EllaLio.Core.LibSessionManager;

namespace EllaLio.Core.K2.Data.Analyzer
{
    public partial class K2LibSessionManager: KxSessionManager
    {
        /// <summary>
        /// Commits the locally held configuration4 into AnalyzerData only after the analyzer
        /// confirms the write, so the shared data keeps the old settings on any rejected or short
        /// reply. The periodic sequence advances only on success; every failure, including
        /// exceptions, is reported through protocolActionFailed with the H2 periodic statistics.
        /// </summary>
        protected void H2PeriodicPresetCfg4WriteResponse(byte[] rawData, Request callerRequest)
        {
            try
            {
                V("H2PeriodicPresetCfg4WriteResponse: Received: {0}", Stringify(rawData));

                // Index 1 is read below, so at least two bytes are required before it is checked.
                if ((rawData != null) && (rawData.Length > 1))
                {
                    // Any value other than 41 at index 1 counts as a rejected write.
                    if (rawData[1] == 41)
                    {
                        AnalyzerDataProvider.AnalyzerData.Configuration4 = configuration4;
                    }
                    else
                    {
                        protocolActionFailed("H2PeriodicPresetCfg4WriteResponse: Bad response received!", callerRequest, null, h2PeriodicStats);
                        return;
                    }
                }
                else
                {
                    protocolActionFailed("H2PeriodicPresetCfg4WriteResponse: Bad response received!", callerRequest, null, h2PeriodicStats);
                    return;
                }

                H2PeriodicNextStep(callerRequest);
            }
            catch (Exception ex)
            {
                protocolActionFailed("H2PeriodicPresetCfg4WriteResponse Error! " + ex.Message, callerRequest, ex, h2PeriodicStats);
            }
        }
        #region Download SNAP

        protected override void DownloadSnap(Request.e_SessionPath sessionPath)
        {
            // Requests the SNAP command at operator privilege on whichever session path the caller
            // selected; that path later decides how the completed record is handled.
            Request request = Request.New(Commands.SNAP, sessionPath).SetPrivilege(Commands.OPERATOR);

            // The offset and buffer are shared by all frames of one download, so both are reset
            // before the first frame can arrive.
            lastCopiedBytes = 0;

            // A complete SNAP record is 2656 bytes; the final frame copies exactly enough to fill
            // this size.
            buffer = new byte[2656];

            request.Action = DownloadSnap_Received;
            request.ActionFail = protocolActionFailed;

            AddRequest(request, true);
        }

        /// <summary>
        /// Called once per received frame, so progress between frames lives only in buffer and
        /// lastCopiedBytes.
        /// </summary>
        private void DownloadSnap_Received(byte[] rawDataReceived, Request callerRequest)
        {
            if (rawDataReceived == null)
            {
                // On the H2 periodic paths a missing snapshot is logged and the sequence keeps
                // going instead of aborting the whole periodic session.
                if ((callerRequest.SessionPath == Request.e_SessionPath.H2Periodic) || (callerRequest.SessionPath == Request.e_SessionPath.H2PeriodicCleanWaiting))
                {
                    E(null, "H2PeriodicSnapRead_Response: Response is empty!");
                    H2PeriodicNextStep(callerRequest);
                }
                else
                {
                    protocolActionFailed("DownloadSnap: Response is empty!", callerRequest, null, h2PeriodicStats);
                }
                return;
            }

            // The remaining-frame count chooses the branch: zero marks the last frame, four
            // restarts accumulation, and any other value appends.
            int responseLength = CommunicationUtils.GetRemainingFrames(rawDataReceived);

            switch (responseLength) 
            {
                case 0:
                    {
                        // The last frame must carry at least the bytes still missing; any surplus
                        // is ignored. For example, after 2400 bytes are copied, 256 are missing,
                        // so a final frame with 300 payload bytes copies 256 and one with 200
                        // takes the else branch.
                        if (rawDataReceived.Length - Commands.HEADER_LENGTH >= buffer.Length - lastCopiedBytes)
                        {
                            Array.Copy(rawDataReceived, Commands.HEADER_LENGTH, buffer, lastCopiedBytes, buffer.Length - lastCopiedBytes);

                            K2DataOutput dataOutput = new K2DataOutput(buffer);

                            switch (callerRequest.SessionPath)
                            {
                                case Request.e_SessionPath.Xml:
                                    {
                                        // The saver returns a path function that checkFile uses to
                                        // finish the XML request.
                                        Func<string, string> pathFunc = K2SdkConsoleXmlSaver.saveToXML(dataOutput);
                                        checkFile(pathFunc, callerRequest);
                                    } 
                                    break;
                                case Request.e_SessionPath.Snap:
                                case Request.e_SessionPath.H2Periodic:
                                case Request.e_SessionPath.H2PeriodicCleanWaiting:
                                case Request.e_SessionPath.H2DataLoggerPC:
                                case Request.e_SessionPath.H2DataLoggerPCAZWaiting:
                                    {
                                        // The snapshot is stamped with the current local time,
                                        // since the record is converted as it arrives.
                                        MemorySlotLib memorySlot = _ReportManager.ConvertSnapToMemory(dataOutput, DateTime.Now,
                                                                                                       null, AnalyzerDataProvider.AnalyzerData);

                                        dataOutput.PrintReportData = _ReportManager.GetReportData
                                            (memorySlot,
                                               AnalyzerDataProvider.AnalyzerData.AnalysesListAll,
                                               AnalyzerDataProvider.AnalyzerData.Model,
                                               AnalyzerDataProvider.AnalyzerData.SerialNumber,
                                               AnalyzerDataProvider.AnalyzerData.Sensors,
                                               AnalyzerDataProvider.AnalyzerData.Configuration5,
                                               AnalyzerDataProvider.AnalyzerData.FuelCurrent,
                                               AnalyzerDataProvider.AnalyzerData.AltitudeUnit,
                                               AnalyzerDataProvider.AnalyzerData.Configuration2.Analysis,
                                               AnalyzerDataProvider.AnalyzerData.H2,
                                               null);

                                        // The parsed output is attached to the request so that
                                        // later steps of the sequence can read it.
                                        callerRequest.UserState = dataOutput;
                                
                                        if (callerRequest.SessionPath == Request.e_SessionPath.H2PeriodicCleanWaiting)
                                        {
                                            H2PeriodicCleanWaitingResponse(dataOutput, callerRequest);
                                        }
                                        else if (callerRequest.SessionPath == Request.e_SessionPath.H2Periodic)
                                        {
                                            H2PeriodicNextStep(callerRequest);
                                        }
                                        else if (callerRequest.SessionPath == Request.e_SessionPath.H2DataLoggerPC)
                                        {
                                            H2DataloggerPCResponse(dataOutput, callerRequest);
                                        }
                                        else if (callerRequest.SessionPath == Request.e_SessionPath.H2DataLoggerPCAZWaiting)
                                        {
                                            // Elapsed time is passed in whole seconds; integer
                                            // division truncates, so 2999 ms becomes 2.
                                            _H2DataloggerPCAZWaitingResponse.Invoke(h2DataloggerPCConfiguration4.AutozeroTimeSec, 
                                                ((long)h2DataloggerPCStopwatch.ElapsedMilliseconds / 1000), ExitCode.Success, callerRequest);
                                        }
                                        else
                                        {
                                            StatusChanged(ExitCode.Success, callerRequest, callerRequest.SessionPath);
                                        }                                       
                                    } 
                                    break;
                                // Other session paths complete the buffer but trigger no
                                // follow-up.
                                default:
                                    break;
                            }
                        }
                        else if ((callerRequest.SessionPath == Request.e_SessionPath.H2Periodic) || (callerRequest.SessionPath == Request.e_SessionPath.H2PeriodicCleanWaiting))
                        {
                            E(null, "H2PeriodicSnapRead_Response: SnapUnknown!");
                            H2PeriodicNextStep(callerRequest);
                        }
                        else
                        {
                            protocolActionFailed("DownloadSnap: Bad path!", callerRequest, null, h2PeriodicStats);
                        }

                        // Resets the offset whatever the outcome, so the next download starts at
                        // the buffer's beginning.
                        lastCopiedBytes = 0;
                        return;
                    }
                case 4:
                    {
                        // A frame reporting four remaining frames restarts accumulation at offset
                        // zero and discards any bytes already copied.
                        lastCopiedBytes = 0;

                        int dataLength = CommunicationUtils.GetDataLength(rawDataReceived);

                        // The check runs after the reset, so this frame may use the whole buffer.
                        if (!IsSnapFrameLengthValid(rawDataReceived, dataLength))
                        {
                            // Kept at zero so a failed download does not leave a stale offset.
                            lastCopiedBytes = 0;
                            protocolActionFailed("DownloadSnap: Bad frame length!", callerRequest, null, h2PeriodicStats);
                            return;
                        }

                        Array.Copy(rawDataReceived, Commands.HEADER_LENGTH, buffer, lastCopiedBytes, dataLength);

                        lastCopiedBytes += dataLength;
                        return;
                    }
                default:
                    {
                        // Intermediate frames append at the current offset without resetting it.
                        int dataLength = CommunicationUtils.GetDataLength(rawDataReceived);

                        if (!IsSnapFrameLengthValid(rawDataReceived, dataLength))
                        {
                            // Discards partial progress so that a later download does not continue
                            // from this one.
                            lastCopiedBytes = 0;
                            protocolActionFailed("DownloadSnap: Bad frame length!", callerRequest, null, h2PeriodicStats);
                            return;
                        }

                        Array.Copy(rawDataReceived, Commands.HEADER_LENGTH, buffer, lastCopiedBytes, dataLength);

                        lastCopiedBytes += dataLength;
                        return;
                    }
            }
        }

        /// <summary>
        /// Guards both Array.Copy bounds: the declared length must be non-negative, must fit in the
        /// payload after the header, and must fit in the space left in buffer. For example, with
        /// 2600 bytes copied, a declared length of 100 fails because only 56 bytes remain.
        /// </summary>
        private bool IsSnapFrameLengthValid(byte[] rawDataReceived, int dataLength)
        {
            return dataLength >= 0
                && dataLength <= rawDataReceived.Length - Commands.HEADER_LENGTH
                && dataLength <= buffer.Length - lastCopiedBytes;
        }
        #endregion
    }
}
