/*
 * Runs the analyzer protocol steps for the K0 device family. Each step queues a Request with a
 * success callback and a failure callback, and that callback parses the reply into
 * AnalyzerDataProvider.AnalyzerData and then queues the next step. Replies spread over several
 * frames (configuration blocks, the snapshot, record nodes, the read-back calculation) are rebuilt
 * across successive callbacks in the shared fields buffer, lastCopiedBytes, tmpNode and
 * tmpNodeLength, so those callbacks depend on getting frames one at a time and in order. After a
 * record download on a path with no dedicated completion handler, each record with more than one
 * sample gets an averaged sample, which is written to the device, read back, appended, and then
 * everything is exported to XML.
 */
using System;
using System.Linq;
using EllaLio.Core.Communication;
using static EllaLio.Core.Communication.Request;
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.K0.Report;
using EllaLio.Core.Report;
using EllaLio.Core.Utils;
using MITEVEX.Lang.Core;
using static EllaLio.Core.LibSessionManager;

namespace EllaLio.Core.K0.Data.Analyzer
{
    /// <summary>
    /// Session manager for the K0 family. It chains requests through callbacks and reports outcomes
    /// through StatusChanged or protocolActionFailed.
    /// </summary>
    public class K0LibSessionManager : KxSessionManager
    {
        /// <summary>
        /// Position in MemorySlots of the record being averaged. It is set to 0 when a download
        /// finishes on the averaging path and advanced each time a record is finished or skipped.
        /// </summary>
        private int _avgRecordIndex;
        /// <summary>
        /// Averaged sample for the record at _avgRecordIndex. processAverageSamples builds it, the
        /// two write steps send it, and samplePrepareResponseActionFinal appends it to that
        /// record's Samples.
        /// </summary>
        private Sample _avgSample;

        /// <summary>
        /// Status starts as Undefined. The K0ReportManager created here is used later to build
        /// snapshot report data.
        /// </summary>
        public K0LibSessionManager(LibCommunicationManager comm)
        {
            _Comm = comm;
            _ReportManager = new K0ReportManager();

            Status = ExitCode.Undefined;
        }

        /// <summary>
        /// Queues the VERSION command at operator privilege, and versionResponse handles the reply.
        /// Only the Bootstrap path reports progress here, at 50.
        /// </summary>
        protected override void versionRequest(e_SessionPath sessionPath)
        {
            if (_CancelTokenBootstrap.IsCancellationRequested) return;

            switch (sessionPath)
            {
                case e_SessionPath.Bootstrap:
                    ProgressUpdater?.Invoke(e_ProgressType.Bootstrap, 50, LanguageManager.Instance[3115, false]);
                    break;
            }

            Request versionRequest = Request.New(Commands.VERSION, sessionPath)
                                                      .SetPrivilege(Commands.OPERATOR);
            versionRequest.Action = versionResponse;
            versionRequest.ActionFail = protocolActionFailed;

            AddRequest(versionRequest);
        }

        /// <summary>
        /// Checks the version reply and parses its 140-byte payload. Each validation failure is
        /// mapped to its own ExitCode and ends the chain. On success the next request is chosen by
        /// the session path.
        /// </summary>
        void versionResponse(byte[] rawData, Request callerRequest)
        {
            if (_CancelTokenBootstrap.IsCancellationRequested) return;

            if (rawData == null) { protocolActionFailed("",callerRequest); return; }
            // The parsed version is stored in AnalyzerData, so a missing AnalyzerData is treated
            // as a protocol failure.
            if (AnalyzerDataProvider.AnalyzerData == null) { protocolActionFailed("", callerRequest); return; }

            int commandLength = CommunicationUtils.GetDataLength(rawData);
            // A short payload is reported as a version error, not a generic failure. For example,
            // a data length of 120 gives DataStructsVersionError before any bytes are copied.
            if (commandLength < 140)
            {
                StatusChanged(ExitCode.DataStructsVersionError, callerRequest, callerRequest.SessionPath);
                return;
            }

            byte[] _versionBytes = new byte[140];

            // The payload starts right after the HEADER_LENGTH header bytes.
            Array.Copy(rawData, Commands.HEADER_LENGTH, _versionBytes, 0, 140);

            VComVersionDataT vComStructure = new K0VComVersionDataT(_versionBytes);

            // Only NO_ERROR stores the structure and falls through to the path switch. Every other
            // value returns from inside the inner switch.
            switch (vComStructure.Validation)
            {
                case e_VersionDataValidation.NO_ERROR:
                    AnalyzerDataProvider.AnalyzerData.VComVersionDataT = vComStructure;
                    break;
                default:
                    // DATA and ERROR share DataStructsError. Any value not listed here becomes
                    // GenericError.
                    switch (vComStructure.Validation)
                    {
                        case e_VersionDataValidation.DATA:
                        case e_VersionDataValidation.ERROR:
                            StatusChanged(ExitCode.DataStructsError, callerRequest, callerRequest.SessionPath);
                            return;
                        case e_VersionDataValidation.PROTOCOL_VERSION:
                            StatusChanged(ExitCode.ProtocolVersionError, callerRequest, callerRequest.SessionPath);
                            return;
                        case e_VersionDataValidation.VERSION:
                            StatusChanged(ExitCode.DataStructsVersionError, callerRequest, callerRequest.SessionPath);
                            return;
                        case e_VersionDataValidation.MANUFACTURER:
                            StatusChanged(ExitCode.DataStructsManufacturerMismatch, callerRequest, callerRequest.SessionPath);
                            return;
                        case e_VersionDataValidation.DEALER:
                            StatusChanged(ExitCode.DataStructsDealerMismatch, callerRequest, callerRequest.SessionPath);
                            return;
                        default:
                            StatusChanged(ExitCode.GenericError, callerRequest, callerRequest.SessionPath);
                            return;
                    }
            }

            // Bootstrap continues with PumpOffRequest, Xml with remoteLockRequest and SerialNumber
            // with serialNumberRequest. Any other path ends in protocolActionFailed.
            switch (callerRequest.SessionPath)
            {
                case e_SessionPath.Bootstrap:
                    PumpOffRequest(callerRequest.SessionPath);
                    break;
                case e_SessionPath.Xml:
                    remoteLockRequest(callerRequest.SessionPath);
                    break;
                case e_SessionPath.SerialNumber:
                    serialNumberRequest(callerRequest.SessionPath);
                    break;
                default:
                    protocolActionFailed($"profile not implemented for" + callerRequest.SessionPath, callerRequest);
                    break;
            }
        }

        /// <summary>
        /// Queues CONFIG_ALL_REQ. Resetting lastCopiedBytes and allocating a fresh 256-byte buffer
        /// makes rebuilding start empty, which also matters when configurationResponse restarts the
        /// whole download by calling here again.
        /// </summary>
        protected override void configurationRequest(e_SessionPath sessionPath)
        {
            if (_CancelTokenBootstrap.IsCancellationRequested) return;

            Request configurationRequest = Request.New(Commands.CONFIG_ALL_REQ, sessionPath)
                                                          .SetPrivilege(Commands.OPERATOR);
            configurationRequest.Action = configurationResponse;
            configurationRequest.ActionFail = protocolActionFailed;

            lastCopiedBytes = 0;
            buffer = new byte[256];

            AddRequest(configurationRequest);
        }

        /// <summary>
        /// Handles one frame of the configuration reply. The remaining-frames count in the frame
        /// goes 3, 2, 1, 0 and decides which 256-byte configuration blocks the frame holds. A block
        /// can be split across two frames: the tail of one frame is kept in buffer with its length
        /// in lastCopiedBytes, and the next frame first fills the rest of that buffer.
        /// </summary>
        void configurationResponse(byte[] rawData, Request callerRequest)
        {
            if (_CancelTokenBootstrap.IsCancellationRequested) return;

            if (rawData == null) { protocolActionFailed("", callerRequest); return; }

            SSM("<-", rawData, "");

            // Starts at -1 so the catch below can tell that GetRemainingFrames itself threw.
            int consumedFrames = -1;

            try
            {
                consumedFrames = CommunicationUtils.GetRemainingFrames(rawData, false);

                int indexData = Commands.HEADER_LENGTH;
                int dataLength = 0;

                switch (consumedFrames)
                {
                    // Last frame. It completes Configuration6 from the carried bytes plus the
                    // start of this frame, then reads Configuration7 whole. For example, with
                    // lastCopiedBytes at 100, the first 156 payload bytes finish Configuration6
                    // and indexData moves forward 156 bytes to where Configuration7 begins.
                    case 0:
                        ProgressUpdater?.Invoke(e_ProgressType.Bootstrap, 60, LanguageManager.Instance[3115, false]);
                        dataLength = CommunicationUtils.GetDataLength(rawData);
                        Array.Copy(rawData, indexData, buffer, lastCopiedBytes, buffer.Length - lastCopiedBytes);
                        dataLength -= buffer.Length - lastCopiedBytes;
                        AnalyzerDataProvider.AnalyzerData.Configuration6 = new K0Configuration6(buffer);
                        indexData += 256 - lastCopiedBytes;
                        buffer = new byte[256];
                        Array.Copy(rawData, indexData, buffer, 0, buffer.Length);
                        dataLength -= buffer.Length;
                        AnalyzerDataProvider.AnalyzerData.Configuration7 = new Configuration7(buffer);
                        // The buffer is emptied because no more configuration blocks follow.
                        Array.Resize(ref buffer, 0);


                        // With _Snap set, the next step is always CurrentFuelRequest. Otherwise
                        // only the Xml path goes on to DownloadFuels.
                        if (_Snap)
                        {
                            CurrentFuelRequest(callerRequest.SessionPath);
                        }
                        else

                        switch (callerRequest.SessionPath)
                        {

                            case e_SessionPath.Xml:
                                DownloadFuels(callerRequest.SessionPath);
                                break;
                            default:
                                CurrentFuelRequest(callerRequest.SessionPath);
                                break;
                        }

                        break;
                    // Completes Configuration4 from the carried bytes, reads Configuration5 whole,
                    // and then carries the remaining payload into a new buffer as the first part
                    // of Configuration6.
                    case 1:
                        ProgressUpdater?.Invoke(e_ProgressType.Bootstrap, 50, LanguageManager.Instance[3115, false]);
                        dataLength = CommunicationUtils.GetDataLength(rawData);
                        Array.Copy(rawData, indexData, buffer, lastCopiedBytes, buffer.Length - lastCopiedBytes);
                        dataLength -= buffer.Length - lastCopiedBytes;
                        AnalyzerDataProvider.AnalyzerData.Configuration4 = new K0Configuration4(buffer);
                        indexData += 256 - lastCopiedBytes;
                        buffer = new byte[256];
                        Array.Copy(rawData, indexData, buffer, 0, buffer.Length);
                        dataLength -= buffer.Length;
                        AnalyzerDataProvider.AnalyzerData.Configuration5 = new K0Configuration5(buffer);
                        indexData += 256;
                        buffer = new byte[256];
                        // By now dataLength holds only the bytes left after both blocks. It
                        // becomes the offset where the next frame resumes filling buffer.
                        lastCopiedBytes = dataLength;
                        Array.Copy(rawData, indexData, buffer, 0, dataLength);
                        break;
                    // Completes Configuration2. The 256 bytes after it are copied, but the buffer
                    // is replaced before anything is built from them, so they are not stored in
                    // AnalyzerData. The remainder is carried toward Configuration4.
                    case 2:
                        ProgressUpdater?.Invoke(e_ProgressType.Bootstrap, 40, LanguageManager.Instance[3115, false]);
                        dataLength = CommunicationUtils.GetDataLength(rawData);
                        Array.Copy(rawData, indexData, buffer, lastCopiedBytes, buffer.Length - lastCopiedBytes);
                        dataLength -= buffer.Length - lastCopiedBytes;
                        AnalyzerDataProvider.AnalyzerData.Configuration2 = new K0Configuration2(buffer);
                        indexData += 256 - lastCopiedBytes;
                        buffer = new byte[256];
                        Array.Copy(rawData, indexData, buffer, 0, buffer.Length);
                        dataLength -= buffer.Length;
                        indexData += 256;
                        buffer = new byte[256];
                        lastCopiedBytes = dataLength;
                        Array.Copy(rawData, indexData, buffer, 0, dataLength);
                        break;
                    // First frame, so nothing is carried over and Configuration0 starts right at
                    // the header. For example, a 600-byte payload fills Configuration0 and
                    // Configuration1 with 512 bytes and leaves 88 in buffer. The next frame then
                    // copies 168 bytes to finish the following block.
                    case 3:
                        ProgressUpdater?.Invoke(e_ProgressType.Bootstrap, 30, LanguageManager.Instance[3115, false]);
                        dataLength = CommunicationUtils.GetDataLength(rawData);
                        Array.Copy(rawData, indexData, buffer, 0, buffer.Length);
                        dataLength -= buffer.Length;
                        AnalyzerDataProvider.AnalyzerData.Configuration0 = new K0Configuration0(buffer);
                        indexData += 256;
                        buffer = new byte[256];
                        Array.Copy(rawData, indexData, buffer, 0, buffer.Length);
                        dataLength -= buffer.Length;
                        AnalyzerDataProvider.AnalyzerData.Configuration1 = new Configuration1(buffer);
                        indexData += 256;
                        buffer = new byte[256];
                        lastCopiedBytes = dataLength;
                        Array.Copy(rawData, indexData, buffer, 0, dataLength);
                        break;
                    // Any other frame count is not part of the expected four-frame sequence.
                    default:
                        protocolActionFailed("", callerRequest);
                        break;
                }
            }
            catch (Exception ex)
            {
                // If the failing frame still had frames to come, the request fails. On the last
                // frame, or when the count could not be read (-1), the whole configuration
                // download is requested again from scratch.
                if (consumedFrames > 0)
                {
                    protocolActionFailed("" + ex.Message, callerRequest);
                    return;
                }

                configurationRequest(callerRequest.SessionPath);
            }
        }

        /// <summary>
        /// Handles one frame of a record download. The first frame clears the destination for the
        /// path and records the total frame count. Each frame's node data goes to
        /// addRecordsWithCalculationsAndSamples. A header-only frame, or the frame whose remaining
        /// count is 0, completes the download through the handler for the path.
        /// </summary>
        protected override void downloadRecordsResponse(byte[] rawData, Request callerRequest)
        {
            try
            {
                if (rawData == null) { StatusChanged(ExitCode.ProtocolFailure, callerRequest, callerRequest.SessionPath,new Exception("no raw data?")); return; }

                int remainingFrame = CommunicationUtils.GetRemainingFrames(rawData, false);

                // A zero total marks the first frame of this download. The count stored below is
                // used for progress on later frames.
                if (_DownloadRecordsFramesTotal == 0)
                {
                    V("{0} remaining frames {1}", callerRequest.SessionPath, remainingFrame);

                    // DownloadCurrentRecord clears MemorySlotCurrent, DownloadOneRecordMobile
                    // clears MemorySlotForImport, and every other path empties the MemorySlots
                    // list.
                    switch (callerRequest.SessionPath)
                    {
                        case e_SessionPath.DownloadCurrentRecord:
                            AnalyzerDataProvider.AnalyzerData.MemorySlotCurrent = null;
                            break;
                        default:
                        {
                            if (callerRequest.SessionPath == e_SessionPath.DownloadOneRecordMobile)
                            {
                                AnalyzerDataProvider.AnalyzerData.MemorySlotForImport = null;
                            }
                            else
                            {
                                AnalyzerDataProvider.AnalyzerData.MemorySlots.Clear();
                            }

                                break;
                        }
                    }

                    _DownloadRecordsFramesTotal = remainingFrame;
                }

                // Progress is the share of frames already received. With a total of 10 and 4
                // remaining, it is 100 * 6 / 10 = 60. The guard skips this when the first frame
                // reported zero frames, which would divide by zero.
                if (_DownloadRecordsFramesTotal > 0)
                ProgressUpdater?.Invoke(e_ProgressType.MemoriesDownload, 100 * (_DownloadRecordsFramesTotal - remainingFrame) / _DownloadRecordsFramesTotal, LanguageManager.Instance[252, false]);

                // A frame holding only the header carries no node bytes, so completion runs
                // without adding anything.
                if (rawData.Length == Commands.HEADER_LENGTH)
                {
                    switch (callerRequest.SessionPath)
                    {
                        case e_SessionPath.DownloadCurrentRecord:
                            downloadCurrentRecordForSnapMobileCompleted(callerRequest);
                            break;
                        case e_SessionPath.DownloadAllRecords:
                            downloadAllRecordsForMobileCompleted(callerRequest);
                            break;
                        case e_SessionPath.DownloadOneRecordMobile:
                            downloadOneRecordMobileCompleted(callerRequest);
                            break;
                        default:
                            // Paths without their own completion handler go on to averaging,
                            // starting from the first record.
                            _avgRecordIndex = 0;
                            this.processAverageSamples(callerRequest);
                            break;
                    }
                    return;
                }
                else if (remainingFrame == 0)
                {
                    // The last frame still carries node data, so that data is added before the
                    // completion handler runs.
                    addRecordsWithCalculationsAndSamples(remainingFrame, rawData, callerRequest.SessionPath);
                    switch (callerRequest.SessionPath)
                    {
                        case e_SessionPath.DownloadCurrentRecord:
                            downloadCurrentRecordForSnapMobileCompleted(callerRequest);
                            break;
                        case e_SessionPath.DownloadAllRecords:
                            downloadAllRecordsForMobileCompleted(callerRequest);
                            break;
                        case e_SessionPath.DownloadOneRecordMobile:
                            downloadOneRecordMobileCompleted(callerRequest);
                            break;
                        default:
                            _avgRecordIndex = 0;
                            this.processAverageSamples(callerRequest);
                            break;
                    }
                }
                else
                {
                    addRecordsWithCalculationsAndSamples(remainingFrame, rawData, callerRequest.SessionPath);
                }
            }
            catch (Exception ex)
            {
                // Any exception logs the raw frame and ends the download with GenericError.
                SSM_ERR("Records Download Error:", rawData, ex, "");
                StatusChanged(ExitCode.GenericError, callerRequest, callerRequest.SessionPath, ex);
            }
        }

        /// <summary>
        /// Rebuilds one NODE_SIZE node from two frames of NODE_SIZE / 2 bytes. The first half is
        /// kept in tmpNode only when its first byte is 0, 1 or 2. The second half completes it, and
        /// the node is parsed as a record, sample or calculation and attached for the session path.
        /// tmpNode is cleared after a second half even if parsing threw, so the next frame counts
        /// as a new first half.
        /// </summary>
        void addRecordsWithCalculationsAndSamples(int remainingFrames, byte[] rawData, e_SessionPath sessionPath)
        {
            if (rawData == null) return;

            byte[] tmp_node_buffer = new byte[NODE_SIZE / 2];

            byte[] buffer = rawData;

            int indexData = Commands.HEADER_LENGTH;
            // If this length is larger than NODE_SIZE / 2, Array.Copy throws, and the exception
            // reaches the caller's catch, which reports GenericError.
            int dataLenght = rawData.Length - Commands.DOWNLOAD_RECORDS_DATA_INDEX;

            Array.Copy(buffer, indexData, tmp_node_buffer, 0, dataLenght);

            // A null tmpNode means this frame is the first half of a node.
            if (tmpNode == null)
            {
                if (tmp_node_buffer[0] == 0)
                {
                    tmpNode = new byte[NODE_SIZE];
                    Array.Copy(tmp_node_buffer, tmpNode, tmp_node_buffer.Length);
                    return;
                }

                if (tmp_node_buffer[0] == 1)
                {
                    tmpNode = new byte[NODE_SIZE];
                    Array.Copy(tmp_node_buffer, tmpNode, tmp_node_buffer.Length);
                    return;
                }

                if (tmp_node_buffer[0] == 2)
                {
                    tmpNode = new byte[NODE_SIZE];
                    Array.Copy(tmp_node_buffer, tmpNode, tmp_node_buffer.Length);
                    return;
                }

                // A first half with any other type byte is dropped, and tmpNode stays null.
                return;
            }


            try
            {
                // The type byte comes from the first half kept in tmpNode. The second half is
                // copied in right after it.
                if (tmpNode[0] == 0)
                {
                    Array.Copy(tmp_node_buffer, 0, tmpNode, tmp_node_buffer.Length, tmp_node_buffer.Length);
                    // A completed record becomes the current or import slot for those paths.
                    // Otherwise it is appended to MemorySlots, which later samples and
                    // calculations attach to.
                    Record record = new K0Record(tmpNode);

                    if (sessionPath == e_SessionPath.DownloadCurrentRecord)
                    {
                        AnalyzerDataProvider.AnalyzerData.MemorySlotCurrent = record;
                    }
                    else
                        if (sessionPath == e_SessionPath.DownloadOneRecordMobile)
                    {
                        AnalyzerDataProvider.AnalyzerData.MemorySlotForImport = record;
                    }
                    else
                    {
                        AnalyzerDataProvider.AnalyzerData.MemorySlots.Add(record);
                    }
                }

                else if (tmpNode[0] == 1)
                {
                    Array.Copy(tmp_node_buffer, 0, tmpNode, tmp_node_buffer.Length, tmp_node_buffer.Length);
                    // A sample joins the record for its path. On list paths it goes to the last
                    // record in MemorySlots, and it is dropped while the list is empty.
                    Sample sample = new K0Sample(tmpNode);

                    if (sessionPath == e_SessionPath.DownloadCurrentRecord)
                    {
                        AnalyzerDataProvider.AnalyzerData?.MemorySlotCurrent.Samples.Add(sample);
                    }
                    else
                    if (sessionPath == e_SessionPath.DownloadOneRecordMobile)
                    {
                        AnalyzerDataProvider.AnalyzerData?.MemorySlotForImport.Samples.Add(sample);
                    }
                    else
                        if (AnalyzerDataProvider.AnalyzerData.MemorySlots.Count > 0)
                        AnalyzerDataProvider.AnalyzerData.MemorySlots[AnalyzerDataProvider.AnalyzerData.MemorySlots.Count - 1].Samples.Add(sample);

                }
                else if (tmpNode[0] == 2)
                {
                    Array.Copy(tmp_node_buffer, 0, tmpNode, tmp_node_buffer.Length, tmp_node_buffer.Length);
                    // A calculation is attached to the most recent sample of the relevant record.
                    // It is dropped when there is no such sample.
                    Calculation calculation = new K0Calculation(tmpNode);

                    if (sessionPath == e_SessionPath.DownloadCurrentRecord)
                    {
                            if (AnalyzerDataProvider.AnalyzerData?.MemorySlotCurrent.Samples.LastOrDefault() is Sample sample)
                            sample.Calculation = calculation;
                    }
                    else
                    if (sessionPath == e_SessionPath.DownloadOneRecordMobile)
                    {
                            if (AnalyzerDataProvider.AnalyzerData?.MemorySlotForImport.Samples.LastOrDefault() is Sample sample)
                            sample.Calculation = calculation;
                    }
                    else
                    {
                            if (AnalyzerDataProvider.AnalyzerData?.MemorySlots.LastOrDefault()?.Samples.LastOrDefault() is Sample sample)
                            sample.Calculation = calculation;
                    }
                }
            }
            catch (Exception ex)
            {
                // A parse error is only logged, so the download goes on with the next node.
                SSM_ERR("Analysis Error:", rawData, ex, "");
            }
            tmpNode = null;
        }

        /// <summary>
        /// Walks MemorySlots from _avgRecordIndex. For the first record with more than one sample,
        /// it builds an averaged sample and starts writing it, and the write chain comes back here
        /// once that record is done. Records with zero or one sample are skipped through a
        /// recursive call each. Once the index passes the end, the records are exported.
        /// </summary>
        void processAverageSamples(Request callerRequest)
        {
            int count = AnalyzerDataProvider.AnalyzerData.MemorySlots.Count;
            if (count > 0 && _avgRecordIndex < count)
            {
                var samples = AnalyzerDataProvider.AnalyzerData.MemorySlots[_avgRecordIndex].Samples;
                if (samples != null && samples.Count > 1)
                {
                    // The averaged sample starts from a zeroed 1024-byte image before its number
                    // and the averaged analysis are set.
                    _avgSample = new K0Sample(new byte[1024]);
                    _avgSample.Number = 0xFFFF;
                    _avgSample.Analysis = K0ReportManager.GetAVGAnalysis(samples);
                    writeAverageAnalysisRequest(callerRequest);
                    return;
                }

                _avgRecordIndex++;
                processAverageSamples(callerRequest);
                return;
            }
            // Also reached when MemorySlots is empty. exportRecordsToXml then reports
            // NoAnalysisFound.
            exportRecordsToXml(AnalyzerDataProvider.AnalyzerData.MemorySlots.Count, callerRequest);
        }

        /// <summary>
        /// Serializes the averaged analysis and sends its first 512 bytes as block 0 for the
        /// current record's Number. The rest is sent as block 1 by samplePrepareResponseAction2
        /// after the device replies.
        /// </summary>
        void writeAverageAnalysisRequest(Request callerRequest)
        {
            Sample sample = _avgSample;
            if (sample == null)
            {
                _avgRecordIndex++;
                processAverageSamples(callerRequest);
                return;
            }

            byte[] data = _avgSample.Analysis.ToRawByte();
            if (data == null) { protocolActionFailed("", callerRequest); return; }
            // Block 0 is always exactly 512 bytes, so a shorter serialization fails the request
            // instead of writing a partial block.
            if (data.Length < 512) { protocolActionFailed("", callerRequest); return; }

            byte[] first_block = new byte[512];
            Array.Copy(data, 0, first_block, 0, 512);

            // The request starts without a command. The command comes from
            // GetCalculationOperation, and the operator privilege is then written directly into
            // the command bytes.
            Request writeAnalysisRawDataRequest1 = new Request(null, e_SessionPath.Xml);
            writeAnalysisRawDataRequest1.Command = new GetCalculationOperation(AnalyzerDataProvider.AnalyzerData.MemorySlots[_avgRecordIndex].Number, 0, first_block).GetWriteCommand();
            writeAnalysisRawDataRequest1.Command[Commands.PRIVILEGES_LEVEL_INDEX] = Commands.OPERATOR;
            writeAnalysisRawDataRequest1.Action = samplePrepareResponseAction1;
            writeAnalysisRawDataRequest1.ActionFail = protocolActionFailed;
            AddRequest(writeAnalysisRawDataRequest1);
        }

        /// <summary>
        /// The reply content is not checked. It only triggers the second block, or skips the record
        /// if no averaged sample exists.
        /// </summary>
        void samplePrepareResponseAction1(byte[] rawData, Request callerRequest)
        {
            Sample sample = _avgSample;
            // Switching on a bool: the default branch is the true case, meaning no sample is
            // pending.
            switch (sample == null)
            {
                default:
                    _avgRecordIndex++; processAverageSamples(callerRequest);
                    break;
                case false:
                    samplePrepareResponseAction2(callerRequest);
                    break;
            }
        }

        /// <summary>
        /// Serializes the analysis again and sends the bytes after the first 512 as block 1. For
        /// example, 700 bytes give a 188-byte second block. A null serialization skips the record
        /// instead of failing.
        /// </summary>
        void samplePrepareResponseAction2(Request callerRequest)
        {
            var data = _avgSample.Analysis.ToRawByte();

            if (data == null)
            {
                _avgRecordIndex++;
                processAverageSamples(callerRequest);
                return;
            }
            if (data.Length < 512) { protocolActionFailed("", callerRequest); return; }

            byte[] second_block = new byte[data.Length - 512];
            Array.Copy(data, 512, second_block, 0, data.Length - 512);
            Request writeAnalysisRawDataRequest = new Request(null, e_SessionPath.Xml);
            writeAnalysisRawDataRequest.Command = new GetCalculationOperation(AnalyzerDataProvider.AnalyzerData.MemorySlots[_avgRecordIndex].Number, 1, second_block).GetWriteCommand();
            writeAnalysisRawDataRequest.Command[Commands.PRIVILEGES_LEVEL_INDEX] = Commands.OPERATOR;
            writeAnalysisRawDataRequest.Action = samplePrepareResponseActionFinal;
            writeAnalysisRawDataRequest.ActionFail = protocolActionFailed;
            AddRequest(writeAnalysisRawDataRequest);
        }

        /// <summary>
        /// Receives the read-back calculation, possibly in two frames. A frame with frames still to
        /// come is held in tmpNode with its length in tmpNodeLength, and the method waits. The
        /// final frame is appended after the held part and parsed into a Calculation on _avgSample.
        /// The sample is then added to the record and the next record is processed.
        /// </summary>
        void samplePrepareResponseActionFinal(byte[] rawData, Request callerRequest)
        {
            // If the reply or any needed state is missing, the record is skipped instead of
            // failing the whole session.
            if (rawData == null
                || AnalyzerDataProvider.AnalyzerData.MemorySlots == null
                || _avgSample == null
                || AnalyzerDataProvider.AnalyzerData.MemorySlots[_avgRecordIndex].Samples == null)
            {
                _avgRecordIndex++;
                processAverageSamples(callerRequest);
                return;
            }

            int remainingFrames = CommunicationUtils.GetRemainingFrames(rawData, false);
            int dataLength = CommunicationUtils.GetDataLength(rawData);
            if (dataLength < Commands.HEADER_LENGTH) { protocolActionFailed("", callerRequest); return; }

            if (remainingFrames != 0)
            {
                tmpNode = new byte[1024];
                Array.Copy(rawData, Commands.HEADER_LENGTH, tmpNode, 0, dataLength);
                tmpNodeLength = dataLength;
                return;
            }

            // A single-frame reply leaves tmpNode null, so the sample is appended without a
            // calculation.
            if (tmpNode != null)
            {
                Array.Copy(rawData, Commands.HEADER_LENGTH, tmpNode, tmpNodeLength, dataLength);
                Calculation calculation = new K0Calculation(tmpNode);
                _avgSample.Calculation = calculation;
            }

            AnalyzerDataProvider.AnalyzerData.MemorySlots[_avgRecordIndex].Samples.Add(_avgSample);
            _avgRecordIndex++;
            processAverageSamples(callerRequest);
            tmpNode = null;
        }

        /// <summary>
        /// Builds the XML from all MemorySlots and hands it to checkFile. A count of 0 ends with
        /// NoAnalysisFound, and any exception ends with ErrorOnExportingFile.
        /// </summary>
        void exportRecordsToXml(int recordsCount, Request callerRequest)
        {
            try
            {
                if (recordsCount > 0)
                {
                    var xmlData = K0SdkConsoleXmlSaver.CreateMemorySlotsSaver(AnalyzerDataProvider.AnalyzerData, AnalyzerDataProvider.AnalyzerData.MemorySlots);
                    checkFile(xmlData, callerRequest);
                }
                else
                {
                    StatusChanged(ExitCode.NoAnalysisFound, callerRequest, callerRequest.SessionPath);
                }
            }
            catch (Exception e) { StatusChanged(ExitCode.ErrorOnExportingFile, callerRequest, callerRequest.SessionPath, e); }
        }

        /// <summary>
        /// Queues the SNAP request and prepares a 2635-byte buffer, which downloadSnapResponse
        /// fills across frames starting from offset 0.
        /// </summary>
        protected override void DownloadSnap(e_SessionPath sessionPath)
        {
            Request downloadSnapRequest = Request.New(Commands.SNAP, sessionPath)
                                                      .SetPrivilege(Commands.OPERATOR);
            downloadSnapRequest.Action = downloadSnapResponse;
            downloadSnapRequest.ActionFail = protocolActionFailed;

            buffer = new byte[2635];
            lastCopiedBytes = 0;

            AddRequest(downloadSnapRequest, true);
        }

        /// <summary>
        /// Handles one snapshot frame. Frames with frames still to come are appended at
        /// lastCopiedBytes, and a frame reporting 4 remaining resets that offset to 0 first. The
        /// last frame fills whatever the buffer still lacks and parses a K0DataOutput. The Xml path
        /// saves it as XML, and the Snap path builds report data and returns it in UserState with
        /// Success.
        /// </summary>
        void downloadSnapResponse(byte[] rawData, Request callerRequest)
        {
            try
            {
                if (rawData == null) { protocolActionFailed("", callerRequest); return; }

                int consumedFrames = CommunicationUtils.GetRemainingFrames(rawData, false);
                int index = Commands.HEADER_LENGTH;
                int dataLength = 0;

                switch (consumedFrames)
                {
                    case (0):
                        dataLength = CommunicationUtils.GetDataLength(rawData);
                        // The whole frame length, header included, is compared with the bytes
                        // still needed. For example, with 2400 bytes already copied, 235 more are
                        // needed.
                        if (rawData.Length >= buffer.Length - lastCopiedBytes)
                        {
                            Array.Copy(rawData, index, buffer, lastCopiedBytes, buffer.Length - lastCopiedBytes);
                            K0DataOutput rdo = new K0DataOutput(buffer);
                            switch (callerRequest.SessionPath)
                            {
                                case e_SessionPath.Xml:
                                    var xmlData = K0SdkConsoleXmlSaver.CreateDataOutputSaver(rdo);
                                    checkFile(xmlData, callerRequest);
                                    break;
                                case e_SessionPath.Snap:
                                    // The report reads Configuration6, Configuration5 and
                                    // Configuration2 loaded earlier. If any of them is null the
                                    // access throws, and the catch reports ErrorOnExportingFile.
                                    var snap = _ReportManager.ConvertSnapToMemory(rdo, DateTime.Now, null, AnalyzerDataProvider.AnalyzerData);
                                    rdo.PrintReportData = _ReportManager.GetReportData(snap, AnalyzerDataProvider.AnalyzerData.Configuration6.AnalysisList, AnalyzerDataProvider.AnalyzerData.Model, AnalyzerDataProvider.AnalyzerData.SerialNumber, AnalyzerDataProvider.AnalyzerData.Sensors, AnalyzerDataProvider.AnalyzerData.Configuration5, AnalyzerDataProvider.AnalyzerData.FuelCurrent, AnalyzerDataProvider.AnalyzerData.AltitudeUnit, AnalyzerDataProvider.AnalyzerData.Configuration2.Analysis, AnalyzerDataProvider.AnalyzerData.H2, null);
                                    callerRequest.UserState = rdo;
                                    StatusChanged(ExitCode.Success, callerRequest, callerRequest.SessionPath);
                                    break;
                                default:
                                    break;
                            }

                        }
                        else
                        {
                            protocolActionFailed("", callerRequest);
                        }

                        // Reset after the last frame whether parsing succeeded or not.
                        lastCopiedBytes = 0;
                        return;
                    case (4):
                        lastCopiedBytes = 0;
                        dataLength = CommunicationUtils.GetDataLength(rawData);
                        break;
                    default:
                        dataLength = CommunicationUtils.GetDataLength(rawData);
                        break;
                }

                // Frames before the last are appended whole. A payload that overruns the 2635-byte
                // buffer throws and is reported as ErrorOnExportingFile.
                Array.Copy(rawData, index, buffer, lastCopiedBytes, dataLength);
                lastCopiedBytes += dataLength;
            }
            catch (Exception ex)
            {
                StatusChanged(ExitCode.ErrorOnExportingFile, callerRequest, callerRequest.SessionPath, ex);
            }
        }

        /// <summary>
        /// The serial-number reply carries one 256-byte block, stored as Configuration2 like the
        /// matching configuration-download block. Success then ends the SerialNumber path.
        /// </summary>
        protected override void serialNumberResponse(byte[] rawData, Request callerRequest)
        {
            if (_CancelTokenBootstrap.IsCancellationRequested) return;
            if (rawData == null) { protocolActionFailed("", callerRequest); return; }

            SSM("<-", rawData, "");

            byte[] _buffer = new byte[256];
            Array.Copy(rawData, Commands.HEADER_LENGTH, _buffer, 0, _buffer.Length);

            AnalyzerDataProvider.AnalyzerData.Configuration2 = new K0Configuration2(_buffer);

            StatusChanged(ExitCode.Success, callerRequest, callerRequest.SessionPath);
        }

        /// <summary>
        /// Starts the diagnostic chain PLOW_EXT_REQ, then PLOW_INT_REQ, then the sensor requests.
        /// </summary>
        protected override void PlowExtRequest(e_SessionPath sessionPath)
        {
            Request outputDCommand = new Request(Commands.PLOW_EXT_REQ, sessionPath).SetPrivilege(Commands.OPERATOR);
            outputDCommand.Action = plowExtResponse;
            outputDCommand.ActionFail = protocolActionFailed;
            AddRequest(outputDCommand);
        }

        /// <summary>
        /// Stores an 8-byte value as PlowExt. If the frame is shorter than 8 bytes, nothing is
        /// copied and the m64 is built from eight zero bytes.
        /// </summary>
        void plowExtResponse(byte[] rawData, Request callerRequest)
        {
            if (rawData == null) { protocolActionFailed("", callerRequest); return; }
            if (AnalyzerDataProvider.AnalyzerData == null) { protocolActionFailed("", callerRequest); return; }

            buffer = new byte[8];

            if (rawData.Length >= buffer.Length)
            {
                Array.Copy(rawData, Commands.HEADER_LENGTH, buffer, 0, buffer.Length);
            }

            AnalyzerDataProvider.AnalyzerData.Diagnostic.PlowExt = new m64(buffer);
            plowIntRequest(callerRequest.SessionPath);
        }

        /// <summary>
        /// Second diagnostic request, queued only from plowExtResponse.
        /// </summary>
        void plowIntRequest(e_SessionPath sessionPath)
        {
            Request outputDCommand = new Request(Commands.PLOW_INT_REQ, sessionPath).SetPrivilege(Commands.OPERATOR);
            outputDCommand.Action = plowIntResponse;
            outputDCommand.ActionFail = protocolActionFailed;
            AddRequest(outputDCommand);
        }

        /// <summary>
        /// Stores PlowInt the same way as PlowExt. It then sets _CurrSensorRequest1Based to 1 so
        /// sensorRequest begins with that value.
        /// </summary>
        void plowIntResponse(byte[] rawData, Request callerRequest)
        {
            if (rawData == null) { protocolActionFailed("", callerRequest); return; }
            if (AnalyzerDataProvider.AnalyzerData == null) { protocolActionFailed("", callerRequest); return; }

            buffer = new byte[8];

            if (rawData.Length >= buffer.Length)
            {
                Array.Copy(rawData, Commands.HEADER_LENGTH, buffer, 0, buffer.Length);
            }

            AnalyzerDataProvider.AnalyzerData.Diagnostic.PlowInt = new m64(buffer);
            _CurrSensorRequest1Based = 1;
            sensorRequest(callerRequest.SessionPath);
        }
    }
}
