/*
 * Runs the analyzer session as a chain of request and response callbacks. Each request method
 * builds a Request with a command, a privilege and success and failure callbacks, and queues it
 * with AddRequest. Each response handler then picks the next request. The version reply is checked
 * and stored, then the session path decides the next call. The configuration reply comes in four
 * frames that are joined into 256-byte configuration blocks. Record download rebuilds nodes from
 * half-node frames into records, samples and calculations, builds an averaged sample per memory,
 * and then saves the memories to XML. The fields buffer, lastCopiedBytes, tmpNode,
 * lastDownloadedMemorySlotIndex and averageSample carry state between callbacks, so each sequence
 * depends on its responses arriving one at a time and in order.
 */
using EllaLio.Core.Communication;
using static EllaLio.Core.Communication.Request;
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.Data.Models;
using EllaLio.Core.K2.Report;
using EllaLio.Core.Utils;
using MITEVEX.Lang.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EllaLio.Core.K2.Data.Analyzer
{
    /// <summary>
    /// Session manager for K2 analyzers.
    /// </summary>
    public partial class K2LibSessionManager : KxSessionManager
    {
        /// <summary>
        /// Index into MemorySlots of the memory whose average is being built. It is reset to 0 when
        /// a download finishes and is advanced by setSampleReady and sampleReady as each memory is
        /// handled.
        /// </summary>
        int lastDownloadedMemorySlotIndex = 0;

        /// <summary>
        /// Averaged sample for the memory at lastDownloadedMemorySlotIndex. It is set in
        /// downloadAverage, completed in sampleReady and cleared before moving to the next memory,
        /// so null means no average is pending.
        /// </summary>
        Sample averageSample;

        /// <summary>
        /// Product of the two fields. With DoNotSaveAllMeasurements at its initial 1 it equals
        /// comingNodesCnt, and with 2 and 5 nodes it would be 10.
        /// </summary>
        int nodesToSkip => DoNotSaveAllMeasurements * comingNodesCnt;

        int DoNotSaveAllMeasurements = 1;

        System.Diagnostics.Stopwatch fullDownloadTimer;

        H2PeriodicStats h2MeasuredPerPeriodicStats;

        ushort comingNodesCnt;

        GAS_LINE_ENUM gasLine;

        ushort SystemTypeConfigValue;

        ushort inspirationPauseTimeConfigValue;

        ushort expirationPauseTimeConfigValue;

        ushort ControlModeConfigValue;

        ushort ArterialConfigValue;

        ushort TransferConfig;

        K2Configuration4 savedConfig4;
        K2Configuration4 redundConfig4;

        System.Diagnostics.Stopwatch updateSnapDataTimer;

        System.Diagnostics.Stopwatch pdaDataExchangeTimer;

        bool resetPumpState = false;

        // The other pieces of this class come from other versions, where the fields above stand under other names.
        H2PeriodicStats h2PeriodicStats { get => h2MeasuredPerPeriodicStats; set => h2MeasuredPerPeriodicStats = value; }

        // H2 periodic cycle: configuration 4 being written, cycle and sample stopwatches, step durations (minutes),
        // autozero repetition, seconds between samples
        const int H2ZERO_CAL_GAS_DURATION = 1;
        K2Configuration4 configuration4;
        System.Diagnostics.Stopwatch h2CycleStopwatch;
        System.Diagnostics.Stopwatch h2SampleStopwatch = new System.Diagnostics.Stopwatch();
        int h2AutozeroMinutes, h2AutozeroNumber, h2SampleSeconds, h2DataloggerMinutes, h2CleanL1L2Minutes, h2L2Minutes, h2CleanMinutes, h2PauseMinutes;

        // H2 datalogger PC mode
        K2Configuration4 h2DataloggerPCConfiguration4;
        /// <summary>
        /// Created with the field, so H2DataloggerPCResponse can read its elapsed time even before
        /// it was ever started (reading 0).
        /// </summary>
        System.Diagnostics.Stopwatch h2DataloggerPCStopwatch = new System.Diagnostics.Stopwatch();

        /// <summary>
        /// Reports elapsed datalogger time in whole seconds. The integer division truncates, so
        /// 65999 ms gives 65. The ushort cast wraps once elapsed seconds pass 65535. The event is
        /// invoked only if a handler is attached.
        /// </summary>
        void H2DataloggerPCResponse(K2DataOutput dataOutput, Request callerRequest)
        {
            _H2DataloggerPCResponse?.Invoke((ushort)(h2DataloggerPCStopwatch.ElapsedMilliseconds / 1000), LibSessionManager.ExitCode.Success, callerRequest);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="comm">communication manager</param>
        public K2LibSessionManager(LibCommunicationManager comm) : base()
        {
            // Status stays Undefined until a session step calls StatusChanged with a real exit
            // code.
            _Comm = comm;
            _ReportManager = new K2ReportManager();
            Status = LibSessionManager.ExitCode.Undefined;
        }

        /// <summary>
        /// Require version when execute bootstrap process.
        /// </summary>
        /// <param name="sessionPath"></param>
        protected override void versionRequest(e_SessionPath sessionPath)
        {
            // A cancelled bootstrap returns without queuing anything or calling any callback, so
            // the whole request chain simply stops here.
            if (_CancelTokenBootstrap.IsCancellationRequested)
            {
                return; // cancel request
            }

            // Progress is reported only on the Bootstrap path. Other paths send the version
            // request without a progress update.
            switch (sessionPath)
            {
                case e_SessionPath.Bootstrap:
                    ProgressUpdater?.Invoke(e_ProgressType.Bootstrap, 50,
                        LanguageManager.Instance[3115, false]);
                    break;
            }

            // Replies go to versionResponse and protocol failures go to protocolActionFailed,
            // which is how every step in this class continues or ends the chain.
            Request request = Request.New(Commands.VERSION, sessionPath).SetPrivilege(Commands.OPERATOR);
            request.Action = new Request.Callback(versionResponse);
            request.ActionFail = new Request.CallbackFail(protocolActionFailed);

            AddRequest(request, false);
        }

        /// <summary>
        /// Handles the version reply: checks cancellation, null input and the presence of
        /// AnalyzerData, then validates the version block and either moves the session to its next
        /// request or ends it with a specific exit code.
        /// </summary>
        void versionResponse(byte[] rawData, Request callerRequest)
        {
            if (_CancelTokenBootstrap.IsCancellationRequested)
            {
                return; // cancel request
            }

            if (rawData == null)
            {
                protocolActionFailed("K2LibSessionManager.versionResponse() exception: rawData was null.", callerRequest);
                return;
            }

            if (AnalyzerDataProvider.AnalyzerData == null)
            {
                protocolActionFailed("K2LibSessionManager.versionResponse() AnalyzerDataProvider.AnalyzerData was null.",
                    callerRequest);
                return;
            }

            // The length comes from the frame header. A payload shorter than 140 bytes is treated
            // as a version-structure mismatch in the else branch below.
            int dataLength = CommunicationUtils.GetDataLength(rawData);

            if (dataLength >= 140)
            {
                // remove header
                byte[] buffer = new byte[140];
                // Takes exactly the 140 payload bytes after the header. Any extra payload bytes
                // are ignored.
                Array.Copy(rawData, Commands.HEADER_LENGTH, buffer, 0, 140);

                VComVersionDataT newVersion = new K2VComVersionDataT(buffer);

                // check structures and protocol versions
                switch (newVersion.Validation)
                {
                    // Only a valid version is stored and lets the session continue. Every other
                    // validation result ends the session through StatusChanged with a matching
                    // exit code.
                    case e_VersionDataValidation.OK:
                        AnalyzerDataProvider.AnalyzerData.VComVersionDataT = newVersion;

                        // The next step depends on the path. Xml goes on to the remote lock,
                        // Bootstrap to the pump-off request and SerialNumber to the serial number
                        // request. Any other path fails the protocol.
                        switch (callerRequest.SessionPath)
                        {
                            case e_SessionPath.Xml:
                                remoteLockRequest(callerRequest.SessionPath);
                                break;
                            case e_SessionPath.Bootstrap:
                                PumpOffRequest(callerRequest.SessionPath);
                                break;
                            case e_SessionPath.SerialNumber:
                                serialNumberRequest(callerRequest.SessionPath);
                                break;
                            default:
                                protocolActionFailed("K2LibSessionManager.versionResponse(): Impossible sessionPath = " +
                                    callerRequest.SessionPath, callerRequest);
                                break;
                        }
                        break;
                    // DATA and ERROR both map to the same DataStructsError exit code.
                    case e_VersionDataValidation.DATA:
                    case e_VersionDataValidation.ERROR:
                        StatusChanged(LibSessionManager.ExitCode.DataStructsError, callerRequest, callerRequest.SessionPath,
                            null, null);
                        break;
                    case e_VersionDataValidation.PROTOCOL_VERSION:
                        StatusChanged(LibSessionManager.ExitCode.ProtocolVersionError, callerRequest, callerRequest.SessionPath,
                            null, null);
                        break;
                    case e_VersionDataValidation.VERSION:
                        StatusChanged(LibSessionManager.ExitCode.DataStructsVersionError, callerRequest, callerRequest.SessionPath,
                            null, null);
                        break;
                    case e_VersionDataValidation.MANUFACTURER:
                        StatusChanged(LibSessionManager.ExitCode.DataStructsManufacturerMismatch, callerRequest, callerRequest.SessionPath,
                            null, null);
                        break;
                    case e_VersionDataValidation.DEALER:
                        StatusChanged(LibSessionManager.ExitCode.DataStructsDealerMismatch, callerRequest, callerRequest.SessionPath,
                            null, null);
                        break;
                    default:
                        StatusChanged(LibSessionManager.ExitCode.GenericError, callerRequest, callerRequest.SessionPath,
                            null, null);
                        break;
                } // switch validation
            }
            else
            {
                StatusChanged(LibSessionManager.ExitCode.DataStructsVersionError, callerRequest, callerRequest.SessionPath,
                    null, null);
            }
        }

        /// <summary>
        /// Request analyzer configuration.
        /// </summary>
        /// <param name="sessionPath">session path</param>
        protected override void configurationRequest(e_SessionPath sessionPath)
        {
            if (_CancelTokenBootstrap.IsCancellationRequested)
            {
                return; // cancel request
            }

            // One CONFIG_ALL_REQ request yields the multi-frame reply that configurationResponse
            // reassembles.
            Request request = Request.New(Commands.CONFIG_ALL_REQ, sessionPath).SetPrivilege(Commands.OPERATOR);
            request.Action = new Request.Callback(configurationResponse);
            request.ActionFail = new Request.CallbackFail(protocolActionFailed);

            // Resets the join state before the first frame. The frame with 3 remaining must fill a
            // fresh 256-byte buffer from offset 0, and later frames finish the partial block left
            // in buffer at lastCopiedBytes.
            lastCopiedBytes = 0;
            buffer = new byte[256];

            AddRequest(request, false);
        }

        /// <summary>
        /// Rebuilds the analyzer configuration from four reply frames, counted down by
        /// remainingFrames from 3 to 0. Each frame finishes the block the previous frame started,
        /// reads whole 256-byte blocks, and leaves its tail in buffer for the next frame. This only
        /// works if the frames arrive in exact 3, 2, 1, 0 order.
        /// </summary>
        void configurationResponse(byte[] rawData, Request callerRequest)
        {
            if (_CancelTokenBootstrap.IsCancellationRequested)
            {
                return; // cancel request
            }

            if (rawData == null)
            {
                protocolActionFailed("K2LibSessionManager.configurationResponse() exception: rawData was null.", callerRequest);
                return;
            }

            // -1 marks that the frame count could not be read, which the catch block below treats
            // like the last frame.
            int remainingFrames = -1;

            try
            {
                remainingFrames = CommunicationUtils.GetRemainingFrames(rawData, false);

                int srcIndex = Commands.HEADER_LENGTH;

                switch (remainingFrames)
                {
                    // The first frame holds Configuration0 and Configuration1 whole plus the start
                    // of Configuration2. For a payload of 600 bytes, 600 - 256 - 256 = 88 bytes go
                    // into the new buffer and lastCopiedBytes becomes 88.
                    case 3:
                        ProgressUpdater?.Invoke(e_ProgressType.Bootstrap, 30,
                            LanguageManager.Instance[3115, false]);

                        int restDataLength = CommunicationUtils.GetDataLength(rawData);

                        Array.Copy(rawData, srcIndex, buffer, 0, buffer.Length);

                        restDataLength -= buffer.Length;

                        AnalyzerDataProvider.AnalyzerData.Configuration0 = new K2Configuration0(buffer);

                        srcIndex += 256;
                        buffer = new byte[256];

                        Array.Copy(rawData, srcIndex, buffer, 0, buffer.Length);

                        restDataLength -= buffer.Length;

                        AnalyzerDataProvider.AnalyzerData.Configuration1 = new Configuration1(buffer);

                        srcIndex += 256;

                        buffer = new byte[256];

                        lastCopiedBytes = restDataLength;

                        Array.Copy(rawData, srcIndex, buffer, 0, restDataLength);
                        break;
                    // Finishes Configuration2 with the missing 256 - lastCopiedBytes bytes (168 in
                    // the example above), then steps past the next 256-byte block. The remaining
                    // bytes become the start of Configuration4.
                    case 2:
                        ProgressUpdater?.Invoke(e_ProgressType.Bootstrap, 40,
                            LanguageManager.Instance[3115, false]);

                        restDataLength = CommunicationUtils.GetDataLength(rawData);

                        Array.Copy(rawData, srcIndex, buffer, lastCopiedBytes,
                            buffer.Length - lastCopiedBytes);

                        // restDataLength tracks how many payload bytes are still unread in this
                        // frame, so after the two subtractions it is exactly the tail to carry
                        // over.
                        restDataLength -= buffer.Length - lastCopiedBytes;

                        AnalyzerDataProvider.AnalyzerData.Configuration2 = new K2Configuration2(buffer);

                        // 2nd part
                        srcIndex += 256 - lastCopiedBytes;

                        buffer = new byte[256];

                        // 1st part of 3rd
                        Array.Copy(rawData, srcIndex, buffer, 0, buffer.Length);
                        restDataLength -= buffer.Length;

                        srcIndex += 256;

                        buffer = new byte[256];

                        lastCopiedBytes = restDataLength;

                        Array.Copy(rawData, srcIndex, buffer, 0, restDataLength);
                        break;
                    // Finishes Configuration4 from the carried part, reads Configuration5 whole,
                    // and keeps the tail as the start of Configuration6.
                    case 1:
                        ProgressUpdater?.Invoke(e_ProgressType.Bootstrap, 50,
                            LanguageManager.Instance[3115, false]);

                        restDataLength = CommunicationUtils.GetDataLength(rawData);

                        Array.Copy(rawData, srcIndex, buffer, lastCopiedBytes, buffer.Length - lastCopiedBytes);

                        restDataLength -= buffer.Length - lastCopiedBytes;

                        AnalyzerDataProvider.AnalyzerData.Configuration4 =
                            new K2Configuration4(buffer);

                        // 2nd part
                        srcIndex += 256 - lastCopiedBytes;

                        buffer = new byte[256];

                        Array.Copy(rawData, srcIndex, buffer, 0, buffer.Length);

                        restDataLength -= buffer.Length;

                        AnalyzerDataProvider.AnalyzerData.Configuration5 =
                            new K2Configuration5(buffer);

                        srcIndex += 256;

                        buffer = new byte[256];
                        lastCopiedBytes = restDataLength;

                        Array.Copy(rawData, srcIndex, buffer, 0, restDataLength);
                        break;
                    // The last frame finishes Configuration6 and reads Configuration7 whole.
                    // Nothing is carried over, so the method then moves on to fuel handling.
                    case 0:
                        ProgressUpdater?.Invoke(e_ProgressType.Bootstrap, 60,
                            LanguageManager.Instance[3115, false]);

                        restDataLength = CommunicationUtils.GetDataLength(rawData);

                        Array.Copy(rawData, srcIndex, buffer, lastCopiedBytes,
                            buffer.Length - lastCopiedBytes);

                        restDataLength -= buffer.Length - lastCopiedBytes;

                        AnalyzerDataProvider.AnalyzerData.Configuration6 = new K2Configuration6(buffer);

                        // 2nd part
                        srcIndex += 256 - lastCopiedBytes;

                        // config 7
                        buffer = new byte[256];

                        // 1st part
                        Array.Copy(rawData, srcIndex, buffer, 0, buffer.Length);

                        restDataLength -= buffer.Length;

                        AnalyzerDataProvider.AnalyzerData.Configuration7 =
                            new Configuration7(buffer);
                        // Empties the shared buffer once all blocks are parsed. The next
                        // configurationRequest allocates a new one.
                        Array.Resize(ref buffer, 0);

                        // In snap mode the current fuel is always requested. Otherwise only the
                        // Xml path downloads the fuel list, and all other paths request the
                        // current fuel.
                        if (_Snap)
                        {
                            CurrentFuelRequest(callerRequest.SessionPath);
                        }
                        else
                        {
                            if (callerRequest.SessionPath == e_SessionPath.Xml)
                            {
                                DownloadFuels(callerRequest.SessionPath);
                            }
                            else
                            {
                                CurrentFuelRequest(callerRequest.SessionPath);
                            }
                        }
                        break;
                    default:
                        protocolActionFailed("K2LibaSessionManager.configurationResponse() impossible remainingFrames = " +
                            remainingFrames, callerRequest);
                        break;
                } // switch
            }
            catch (Exception ex)
            {
                // A failure on the last frame, or before the frame count could be read (still -1),
                // restarts the whole configuration request from the first frame. A failure in an
                // earlier frame fails the protocol instead.
                if (remainingFrames <= 0)
                {
                    configurationRequest(callerRequest.SessionPath);
                }
                else
                {
                    protocolActionFailed("K2LibSessionManager.configurationResponse() ex = " + ex.Message,
                        callerRequest);
                }
            }
        }

        /// <summary>
        /// Download one on many records session response.
        /// </summary>
        /// <param name="rawData">raw data</param>
        /// <param name="callerRequest">caller request</param>
        protected override void downloadRecordsResponse(byte[] rawData, Request callerRequest)
        {
            if (rawData == null)
            {
                protocolActionFailed("K2LibSessionManager.downloadRecordsResponse() exception: rawData was null.", callerRequest);
                return;
            }

            int remainingFrames = CommunicationUtils.GetRemainingFrames(rawData, false);

            // A zero total marks the first frame of this download. It clears only the destination
            // that matches the path (current record, import slot, or the whole memory list) and
            // stores the countdown value as the total.
            if (_DownloadRecordsFramesTotal == 0)
            {
                switch (callerRequest.SessionPath)
                {
                    case e_SessionPath.DownloadCurrentRecord:
                        AnalyzerDataProvider.AnalyzerData.MemorySlotCurrent = null;
                        break;
                    case e_SessionPath.DownloadOneRecordMobile:
                        AnalyzerDataProvider.AnalyzerData.MemorySlotForImport = null;
                        break;
                    default:
                        AnalyzerDataProvider.AnalyzerData.MemorySlots.Clear();
                        break;
                }

                _DownloadRecordsFramesTotal = remainingFrames;
            }

            if (_DownloadRecordsFramesTotal > 0)
            {
                // Progress is the share of frames already received. With a total of 40 and 30
                // remaining, 100 * 10 / 40 = 25 percent. Integer division truncates fractions.
                ProgressUpdater?.Invoke(e_ProgressType.MemoriesDownload,
                    (100 * (_DownloadRecordsFramesTotal - remainingFrames) / _DownloadRecordsFramesTotal),
                    LanguageManager.Instance[252, false]);
            }

            // A frame that is only a header has no node data. The download ends at once through
            // the same completion switch, without decoding.
            if (rawData.Length == Commands.HEADER_LENGTH)
            {
                switch (callerRequest.SessionPath)
                {
                    case e_SessionPath.DownloadCurrentRecord:
                        downloadCurrentRecordForSnapMobileCompleted(callerRequest);
                        break;
                    case e_SessionPath.DownloadOneRecordMobile:
                        downloadOneRecordMobileCompleted(callerRequest);
                        break;
                    case e_SessionPath.DownloadAllRecords:
                        downloadAllRecordsForMobileCompleted(callerRequest);
                        break;
                    default:
                        // Averages start from the first memory. The default path goes on to build
                        // per-memory averages before saving.
                        lastDownloadedMemorySlotIndex = 0;
                        downloadAverage(callerRequest);
                        break;
                }
                return;
            }

            // The last frame is decoded first and only then completes the download, so its node is
            // stored before completion runs. Earlier frames are only decoded.
            if (remainingFrames == 0)
            {
                DecodeSingleMeasurement(remainingFrames, rawData, callerRequest.SessionPath);

                switch (callerRequest.SessionPath)
                {
                    case e_SessionPath.DownloadCurrentRecord:
                        downloadCurrentRecordForSnapMobileCompleted(callerRequest);
                        break;
                    case e_SessionPath.DownloadOneRecordMobile:
                        downloadOneRecordMobileCompleted(callerRequest);
                        break;
                    case e_SessionPath.DownloadAllRecords:
                        downloadAllRecordsForMobileCompleted(callerRequest);
                        break;
                    default:
                        lastDownloadedMemorySlotIndex = 0;
                        downloadAverage(callerRequest);
                        break;
                }
            }
            else
            {
                DecodeSingleMeasurement(remainingFrames, rawData, callerRequest.SessionPath);
            }
        }

        /// <summary>
        /// Decode single measurement.
        /// </summary>
        /// <param name="remainingFrames">countdown from total frames</param>
        /// <param name="rawData">raw data</param>
        /// <param name="sessionPath">session path</param>
        void DecodeSingleMeasurement(int remainingFrames, byte[] rawData, e_SessionPath sessionPath)
        {
            if (rawData == null)
            {
                return;
            }

            // Each frame carries half a node, so the chunk is NODE_SIZE / 2 bytes.
            byte[] chunk = new byte[NODE_SIZE / 2];

            byte[] src = rawData;
            int srcStartIndex = Commands.HEADER_LENGTH;
            byte[] dst = chunk;
            int dstStartIndex = 0;
            // Payload byte count of this frame: the frame length minus the offset where download
            // data begins.
            int nodesCnt = rawData.Length - Commands.DOWNLOAD_RECORDS_DATA_INDEX; // without 2B commandCode+DataSize

            Array.Copy(src, srcStartIndex, dst, dstStartIndex, nodesCnt);

            // first chunk of node
            if (tmpNode == null)
            {
                // With no pending half, this frame is a node's first half. Type 0 is a record, 1 a
                // sample and 2 a calculation. The half is kept at the start of tmpNode, and the
                // method returns to wait for the second half.
                byte nodeType = chunk[0];

                if (nodeType == 0)
                {
                    // Record type decoding.
                    tmpNode = new byte[NODE_SIZE];
                    Array.Copy(chunk, tmpNode, chunk.Length);
                    return;
                }

                if (chunk[0] == 1)
                {
                    // Sample type decoding.
                    tmpNode = new byte[NODE_SIZE];
                    Array.Copy(chunk, tmpNode, chunk.Length);
                    return;
                }

                if (chunk[0] == 2)
                {
                    // Calculation type decoding.
                    tmpNode = new byte[NODE_SIZE];
                    Array.Copy(chunk, tmpNode, chunk.Length);
                    return;
                }

                // Any other type byte is dropped and tmpNode stays null, so the next frame is
                // again read as a first half.
                return;
            }

            // Combining in one type
            try
            {
                // The second half is appended at offset chunk.Length, which fills the second half
                // of the NODE_SIZE node.
                if (tmpNode[0] == 0)
                {
                    Array.Copy(chunk, 0, tmpNode, chunk.Length, chunk.Length);
                    // A record becomes the current record, the import record, or a new entry at
                    // the end of MemorySlots, depending on the path.
                    Record record = new K2Record(tmpNode);

                    switch (sessionPath)
                    {
                        case e_SessionPath.DownloadCurrentRecord:
                            AnalyzerDataProvider.AnalyzerData.MemorySlotCurrent = record;
                            break;
                        case e_SessionPath.DownloadOneRecordMobile:
                            AnalyzerDataProvider.AnalyzerData.MemorySlotForImport = record;
                            break;
                        default:
                            AnalyzerDataProvider.AnalyzerData.MemorySlots.Add(record);
                            break;
                    }
                }
                else if (tmpNode[0] == 1)
                {
                    Array.Copy(chunk, 0, tmpNode, chunk.Length, chunk.Length);
                    // A sample joins the record chosen by the path. On the default path it goes to
                    // the newest memory, and it is dropped if no memory exists yet.
                    Sample sample = new K2Sample(tmpNode);

                    switch (sessionPath)
                    {
                        case e_SessionPath.DownloadCurrentRecord:
                            AnalyzerDataProvider.AnalyzerData?.MemorySlotCurrent.Samples.Add(sample);
                            break;
                        case e_SessionPath.DownloadOneRecordMobile:
                            AnalyzerDataProvider.AnalyzerData?.MemorySlotForImport.Samples.Add(sample);
                            break;
                        default:
                            if (AnalyzerDataProvider.AnalyzerData.MemorySlots.Count > 0)
                            {
                                AnalyzerDataProvider.AnalyzerData.MemorySlots[
                                    AnalyzerDataProvider.AnalyzerData.MemorySlots.Count - 1].Samples.Add(sample);
                            }
                            break;
                    }
                }
                else if (tmpNode[0] == 2)
                {
                    Array.Copy(chunk, 0, tmpNode, chunk.Length, chunk.Length);
                    // A calculation is attached to the last sample of the record chosen by the
                    // path. If there is no such sample, it is dropped.
                    K2Calculation calculation = new K2Calculation(tmpNode);

                    switch (sessionPath)
                    {
                        case e_SessionPath.DownloadCurrentRecord:
                            var MemoryCurrentLast  = AnalyzerDataProvider.AnalyzerData?.MemorySlotCurrent.Samples.LastOrDefault();
                            if (MemoryCurrentLast is Sample MemoryCurrentLastSample)
                            {
                                MemoryCurrentLastSample.Calculation = calculation;
                            }
                            break;
                        case e_SessionPath.DownloadOneRecordMobile:
                            var MemoryOneLast = AnalyzerDataProvider.AnalyzerData?.MemorySlotForImport.Samples.LastOrDefault();
                            if (MemoryOneLast is Sample MemoryOneLastSample)
                            {
                                MemoryOneLastSample.Calculation = calculation;
                            }
                            break;
                        default:
                            var lastMemory = AnalyzerDataProvider.AnalyzerData?.MemorySlots.LastOrDefault();

                            if (lastMemory != null)
                            {
                                var MemoryLast = lastMemory.Samples.LastOrDefault();
                                if (MemoryLast is Sample lastSample)
                                {
                                    lastSample.Calculation = calculation;
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // Decoding errors are logged with the raw frame and not rethrown, so the download
                // keeps going with the next frame.
                SSM_ERR("Analysis Error:", rawData, e, "");
            }

            // Cleared after every second half, even after an error, so the next frame always
            // starts a new node.
            tmpNode = null;
        }

        /// <summary>
        /// Resumes at lastDownloadedMemorySlotIndex and skips memories with fewer than two samples.
        /// For the first memory with two or more, it builds an average sample and sends it through
        /// setSampleReady, then returns. The chain comes back here through sampleReady. With sample
        /// counts 1, 3, 0, 2 it averages memories 1 and 3 and then calls updateSnapData with 4.
        /// </summary>
        void downloadAverage(Request callerRequest)
        {
            // Counted once on entry. Averages are added as samples, not memories, so this count
            // stays valid for the final export.
            int totalMemories = AnalyzerDataProvider.AnalyzerData.MemorySlots.Count;

            for (; lastDownloadedMemorySlotIndex < AnalyzerDataProvider.AnalyzerData.MemorySlots.Count; lastDownloadedMemorySlotIndex++)
            {
                List<MemorySlotSampleLib> validSamples = AnalyzerDataProvider.AnalyzerData.MemorySlots[
                    lastDownloadedMemorySlotIndex].Samples;

                if (validSamples != null &&
                    AnalyzerDataProvider.AnalyzerData.MemorySlots[lastDownloadedMemorySlotIndex].Samples.Count > 1)
                {
                    // The average starts from a 1024-byte zero buffer and takes its Analysis from
                    // GetAVGAnalysis over that memory's samples. Number is set to 65535.
                    averageSample = new K2Sample(new byte[1024])
                    {
                        Number = 65535
                    };
                    averageSample.Analysis = K2ReportManager.GetAVGAnalysis(AnalyzerDataProvider.AnalyzerData.MemorySlots[lastDownloadedMemorySlotIndex].Samples);

                    setSampleReady(callerRequest);
                    return;
                }
            }

            // Reached only when no memory from the current index onward needs an average.
            updateSnapData(totalMemories, callerRequest);
        }

        /// <summary>
        /// Sends the average sample's analysis to the analyzer so a calculation can be made for it.
        /// With no pending average, it moves straight on to the next memory.
        /// </summary>
        void setSampleReady(Request callerRequest)
        {
            if (averageSample == null)
            {
                ++lastDownloadedMemorySlotIndex;
                downloadAverage(callerRequest);
                return;
            }

            // The serialized analysis must be at least 512 bytes. Only its first 512 bytes are
            // sent, and a shorter or null result fails the protocol.
            byte[] rawBuffer = averageSample.Analysis.ToRawByte();
            byte[] tmp = rawBuffer;

            if (tmp == null)
            {
                protocolActionFailed("K2LibSessionManager.setSampleReady() exception: rawBuffer was null.", callerRequest);
                return;
            }
            else if (tmp.Length < 512)
            {
                protocolActionFailed("K2LibSessionManager.setSampleReady() - rawBuffer too small.", callerRequest);
                return;
            }
            else
            {
                rawBuffer = new byte[512];
                Array.Copy(tmp, 0, rawBuffer, 0, 512);
            }

            Request req = new Request(null, e_SessionPath.Xml);
            // The command is built from the memory's Number, 0 and the 512-byte analysis. The
            // privilege byte is written straight into the command bytes at PRIVILEGES_LEVEL_INDEX.
            req.Command = new GetCalculationOperation(AnalyzerDataProvider.AnalyzerData.MemorySlots[lastDownloadedMemorySlotIndex].Number, 0, rawBuffer).GetWriteCommand();
            req.Command[Commands.PRIVILEGES_LEVEL_INDEX] = Commands.OPERATOR;
            req.Action = new Request.Callback(sampleReady);
            AddRequest(req, false);
        }

        // calculation of the average sample received: add it to its memory and go on with the next one
        void sampleReady(byte[] rawData, Request callerRequest)
        {
            // The average is stored only if the reply has a payload. Its payload bytes after the
            // header become the calculation, and the sample is then appended to its memory's
            // Samples.
            if (rawData != null && averageSample != null && CommunicationUtils.GetDataLength(rawData) > 0)
            {
                byte[] calculation = new byte[CommunicationUtils.GetDataLength(rawData)];
                Array.Copy(rawData, Commands.HEADER_LENGTH, calculation, 0, calculation.Length);
                averageSample.Calculation = new K2Calculation(calculation);
                AnalyzerDataProvider.AnalyzerData.MemorySlots[lastDownloadedMemorySlotIndex].Samples.Add(averageSample);
            }
            // Runs whether or not the reply was usable, so an empty reply loses only this memory's
            // average and the chain still moves to the next memory.
            averageSample = null;
            ++lastDownloadedMemorySlotIndex;
            downloadAverage(callerRequest);
        }

        // all averages done: export the memories
        void updateSnapData(int totalMemories, Request callerRequest)
        {
            // Any memory at all, with or without an average, leads to saving all memories to XML
            // and passing the result to checkFile. An empty list ends the session with
            // NoAnalysisFound.
            if (totalMemories > 0)
                checkFile(K2SdkConsoleXmlSaver.saveToXML(AnalyzerDataProvider.AnalyzerData, AnalyzerDataProvider.AnalyzerData.MemorySlots), callerRequest);
            else
                StatusChanged(LibSessionManager.ExitCode.NoAnalysisFound, callerRequest, callerRequest.SessionPath);
        }
    }
}
