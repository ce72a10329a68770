/*
 * Runs the conversations with a K1 analyzer that set up a session and download its data. Each
 * request method builds a Request, attaches a success callback and a failure callback, and queues
 * it with AddRequest. Each response callback parses the returned frame and either queues the next
 * request or ends the session with an ExitCode through StatusChanged. Bootstrap goes from version
 * to configuration or serial number, then to fuels, then to a snapshot or a record download.
 * Replies that span several frames are joined in the shared buffer and lastCopiedBytes fields, so
 * only one such reply can be joined at a time, and results are stored on the K1AnalyzerData
 * reached through AnalyzerDataProvider.
 */
using EllaLio.Core.Communication;
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.Data.Models;
using static EllaLio.Core.LibSessionManager;
using EllaLio.Core.K1.Report;
using EllaLio.Core.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EllaLio.Core.K1.Data.Analyzer
{
    /// <summary>
    /// K1 variant of the session manager; it overrides the base request and response hooks, and the
    /// response callbacks chain the next request themselves instead of returning to a caller.
    /// </summary>
    public class K1LibSessionManager : KxSessionManager
    {
        #region Fields

        #endregion

        #region Properties

        /// <summary>
        /// Uses an as cast, so this is null whenever the provider holds analyzer data of another
        /// type; versionResponse checks for that, and in the other callbacks a null here throws and
        /// their catch blocks report it as a protocol failure.
        /// </summary>
        private K1AnalyzerData _AnalyzerData
        {
            get
            {
                return AnalyzerDataProvider.AnalyzerData as K1AnalyzerData;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="comm"></param>
        public K1LibSessionManager(LibCommunicationManager comm)
        {
            _Comm = comm;
            _ReportManager = new K1ReportManager();
            // Status stays Undefined until some response calls StatusChanged.
            Status = ExitCode.Undefined;
        }

        #endregion

        #region Bootstrap procedure

        /// <summary>
        /// Request for Version command
        /// </summary>
        protected override void versionRequest(Request.e_SessionPath sessionPath)
        {
            Request r = null;
            try
            {
                // A cancelled bootstrap returns without calling StatusChanged or the failure
                // callback, so the request chain simply stops here; every bootstrap step repeats
                // this check.
                if (_CancelTokenBootstrap.IsCancellationRequested) { return; }
                // Progress is reported only on the SerialNumber path; this step reports 50 and
                // serialNumberRequest reports 70, with a localized text looked up by index.
                if (sessionPath == Request.e_SessionPath.SerialNumber)
                {
                    //progress
                    ProgressUpdater.Invoke(e_ProgressType.Bootstrap, 50, MITEVEX.Lang.Core.LanguageManager.Instance[3115]);
                }
                // The reply is routed to versionResponse, and transport failures go to
                // protocolActionFailed through ActionFail.
                r = Request.New(Commands.VERSION, sessionPath).SetPrivilege(Commands.OPERATOR);
                r.Action = versionResponse;
                r.ActionFail = protocolActionFailed;
                AddRequest(r);
            }
            catch (Exception ex)
            {
                // r is still null here if Request.New or SetPrivilege threw, so the failure
                // handler can receive a null request.
                protocolActionFailed("Version request failed: " + ex.Message, r);
            }
        }

        /// <summary>
        /// Response for Version request
        /// </summary>
        private void versionResponse(byte[] rawData, Request callerRequest)
        {
            try
            {
                if (_CancelTokenBootstrap.IsCancellationRequested) { return; }

                // Missing K1 analyzer data is reported the same way as a missing reply.
                if (rawData == null || _AnalyzerData == null)
                {
                    protocolActionFailed("rawData == null", callerRequest);
                    return;
                }

                // GetDataLength reads the payload length from the frame header; a payload shorter
                // than 139 bytes ends the session with a version error instead of a protocol
                // failure.
                if (CommunicationUtils.GetDataLength(rawData) < 139)
                {
                    StatusChanged(ExitCode.DataStructsVersionError, callerRequest, callerRequest.SessionPath);
                    return;
                }

                // Only the first 139 payload bytes after the header are parsed; any longer payload
                // is ignored.
                byte[] temp = new byte[139];
                Array.Copy(rawData, Commands.HEADER_LENGTH, temp, 0, 139);

                IVersionData versionData = new K1VComVersionDataT(temp);

                // Only NO_ERROR stores the version data and goes on to the session-path switch
                // below; every other result ends the session with its own ExitCode, and DATA and
                // ERROR share DataStructsError.
                switch (versionData.Validation)
                {
                    case e_VersionDataValidation.NO_ERROR:
                        _AnalyzerData.VComVersionDataT = versionData;
                        break;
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

                
                // The next step depends on why the session was opened: Xml goes to the remote lock
                // request, Bootstrap to the configuration read, SerialNumber to the serial number
                // read, and any other path fails.
                switch (callerRequest.SessionPath)
                {
                    case Request.e_SessionPath.Xml:
                        remoteLockRequest(callerRequest.SessionPath);
                        break;

                    case Request.e_SessionPath.Bootstrap:
                        // The dealer reported by the analyzer must match this one value before the
                        // configuration is read; otherwise the session ends with InvalidDealer and
                        // the received dealer in the message.
                        if (versionData.Dealer == DEALER_ENUM.DEALER_KIP)
                            configurationRequest(callerRequest.SessionPath);
                        else
                            protocolActionFailedWithStatus(ExitCode.InvalidDealer, "Wrong dealer: got " + versionData.Dealer, callerRequest);
                        break;

                    case Request.e_SessionPath.SerialNumber:
                        if (versionData.Dealer == DEALER_ENUM.DEALER_KIP)
                            serialNumberRequest(callerRequest.SessionPath);
                        else
                            protocolActionFailedWithStatus(ExitCode.InvalidDealer, "Wrong dealer: got " + versionData.Dealer, callerRequest);
                        break;
                    default:
                        protocolActionFailed("Wrong session path: got " + callerRequest.SessionPath.ToString(), callerRequest);
                        break;
                }
            }
            catch (Exception e)
            {
                protocolActionFailed("Version response failed: " + e.Message, callerRequest);
            }
        }
        #endregion

        #region COMMANDS

        #region SERIALNUMBER
        /// <summary>
        /// Reads the instrument serial number with the same command builder as
        /// configurationRequest, but with true as its second argument instead of null.
        /// </summary>
        protected override void serialNumberRequest(Request.e_SessionPath sessionPath)
        {
            Request r = null;
            try
            {
                if (_CancelTokenBootstrap.IsCancellationRequested) { return; }
                if (sessionPath == Request.e_SessionPath.SerialNumber)
                {
                    //progress
                    ProgressUpdater.Invoke(e_ProgressType.Bootstrap, 70, MITEVEX.Lang.Core.LanguageManager.Instance[3115]);
                }
                r = Request.New(Commands.K1_CONFIG_READ_SN(Commands.OPERATOR, true), sessionPath);
                r.Action = serialNumberResponse;
                r.ActionFail = protocolActionFailed;
                // Clears the frame-joining state shared with the other multi-frame reads, so
                // leftovers from an earlier reply cannot leak into this one.
                lastCopiedBytes = 0;
                buffer = null;
                AddRequest(r);
            }
            catch (Exception ex)
            {
                protocolActionFailed("SerialNumber request failed: " + ex.Message, r);
            }
        }
        protected override void serialNumberResponse(byte[] rawData, Request callerRequest)
        {
            try
            {
                if (_CancelTokenBootstrap.IsCancellationRequested) { return; }

                if (rawData != null)
                {
                    try
                    {
                        // The serial number is the first four payload bytes read as an unsigned
                        // 32-bit value in the machine's byte order; a frame too short for four
                        // bytes makes BitConverter throw, which the inner catch reports as a parse
                        // failure.
                        UInt32 sn = BitConverter.ToUInt32(rawData, Commands.HEADER_LENGTH);
                        SSM("\r\n" + "Sn: " + sn.ToString(), rawData, "SNIn");
                        // Builds a zero-filled configuration of the configuration length whose
                        // only field set here is the instrument serial number, and hands it to
                        // K1UpdateConfiguration.
                        EEpConfiguration c = new EEpConfiguration(new byte[K1DataStructs.STRUCT_K1_EEPCONFIGURATION_LENGTH_4]);
                        K1DataStructs.EEPCONFIGURATION _config = c.Instance;
                        _config.dealer.snInstrument = sn;
                        // The edited value is written back through the Instance setter so that c
                        // carries the new serial number.
                        c.Instance = _config;

                        ((K1AnalyzerData)AnalyzerDataProvider.AnalyzerData).K1UpdateConfiguration(c);
                        // The SerialNumber path ends here with Success; no fuels or records are
                        // read on this path.
                        StatusChanged(ExitCode.Success, callerRequest, callerRequest.SessionPath);
                    }
                    catch (Exception ex)
                    {
                        protocolActionFailed("SerialNumber response won't parse: " + ex.Message, callerRequest);
                    }
                }
                else
                {
                    protocolActionFailed("SerialNumber response returned null", callerRequest);
                }

            }
            catch (Exception ex)
            {
                protocolActionFailed("SerialNumber response failed: " + ex.Message, callerRequest);
            }
        }
        #endregion

        #region CONFIGURATION

        /// <summary>
        /// Reads the analyzer configuration; its reply may span several frames, all handled by
        /// CONFIGURATION_ResponseReadEeprom.
        /// </summary>
        protected override void configurationRequest(Request.e_SessionPath sessionPath)
        {
            Request r = null;
            try
            {
                if (_CancelTokenBootstrap.IsCancellationRequested) { return; }

                r = Request.New(Commands.K1_CONFIG_READ_SN(Commands.OPERATOR, null), sessionPath);
                r.Action = CONFIGURATION_ResponseReadEeprom;
                r.ActionFail = protocolActionFailed;
                lastCopiedBytes = 0;
                buffer = null;
                AddRequest(r);
            }
            catch (Exception ex)
            {
                protocolActionFailed("Configuration request failed: " + ex.Message, r);
            }
        }
        private void CONFIGURATION_ResponseReadEeprom(byte[] rawData, Request callerRequest)
        {
            try
            {
                if (_CancelTokenBootstrap.IsCancellationRequested) { return; }

                if (rawData == null)
                {
                    protocolActionFailed("rawData == null", callerRequest);
                    return;
                }

                SSM("\r\nCONF", rawData, "ConfIn");

                // Starts at -1 so the catch below can tell whether the frame header was read
                // before the failure.
                int remaining = -1;
                try
                {
                    //Check remaining frames
                    remaining = CommunicationUtils.GetRemainingFrames(rawData);

                    int offset = Commands.HEADER_LENGTH;
                    int bytesToCopy = CommunicationUtils.GetDataLength(rawData);

                    // A remaining count of 0 marks the last frame. Each frame's payload is copied
                    // at lastCopiedBytes; for example frames of 100 and 60 bytes land at offsets 0
                    // and 100, and a total larger than the configuration length makes Array.Copy
                    // throw.
                    if (remaining == 0)
                    {
                        //last segment
                        if (buffer == null)
                        {
                            // A reply that fits in one frame reaches this branch with no buffer
                            // allocated yet.
                            buffer = new byte[K1DataStructs.STRUCT_K1_EEPCONFIGURATION_LENGTH_4];
                        }
                        Array.Copy(rawData, offset, buffer, lastCopiedBytes, bytesToCopy);

                        // Only the joined buffer is turned into the configuration, and only after
                        // the last frame; the counter is not advanced for this frame because it is
                        // reset right after.
                        _AnalyzerData.K1UpdateConfiguration(new EEpConfiguration(buffer));

                        Array.Resize(ref buffer, 0);
                        lastCopiedBytes = 0;
                        buffer = null;
                        // Once the configuration is stored, the fuel list is read on the same
                        // session path.
                        FuelsDownloadRequest(callerRequest.SessionPath);
                    }
                    else
                    {
                        if (buffer == null)
                        {
                            lastCopiedBytes = 0;
                            buffer = new byte[K1DataStructs.STRUCT_K1_EEPCONFIGURATION_LENGTH_4];
                        }
                        Array.Copy(rawData, offset, buffer, lastCopiedBytes, bytesToCopy);
                        lastCopiedBytes += bytesToCopy;

                    }
                }
                catch (Exception ex)
                {
                    // If reading the remaining-frame count itself threw, the whole configuration
                    // read is queued again, and configurationRequest clears the joined data;
                    // failures after the header was read end the session instead.
                    if (remaining < 0)
                    {
                        configurationRequest(callerRequest.SessionPath);
                    }
                    else
                    {
                        protocolActionFailed("Configuration response won't parse: " + ex.Message, callerRequest);

                    }
                }
            }
            catch (Exception ex)
            {
                protocolActionFailed("Configuration response failed: " + ex.Message, callerRequest);
            }


        }
        #endregion

        #region FUELS
        /// <summary>
        /// Starts the fuel list download on the given session path, asking with index 0 and then
        /// setting the command's payload length byte to 2.
        /// </summary>
        private void FuelsDownloadRequest(Request.e_SessionPath sessionPath)
        {
            Request r = null;
            try
            {
                if (_CancelTokenBootstrap.IsCancellationRequested) { return; }

                r = Request.New(Commands.FUEL_REQ(Commands.OPERATOR, false, 0), sessionPath);
                r.Command[Commands.PAYLOAD_LENGTH_INDEX] = 2;
                r.Action = FuelsForBootstrapResponse;
                r.ActionFail = protocolActionFailed;

                // Resets the byte counter, the fuel counter and the list that collects parsed
                // fuels; the buffer is allocated by the response handler when the counter is zero.
                lastCopiedBytes = 0;
                currFuelRequest = 1;
                _TemporaryFuels = new List<FuelLib>();
                AddRequest(r);
            }
            catch (Exception ex)
            {
                protocolActionFailed("Fuels request failed: " + ex.Message, r);
            }
        }

        private void FuelsForBootstrapResponse(byte[] rawData, Request callerRequest)
        {
            try
            {
                if (_CancelTokenBootstrap.IsCancellationRequested) { return; }

                if (rawData == null)
                {
                    protocolActionFailed("rawData == null", callerRequest);
                    return;
                }

                //Check remaining frames
                int remaining = CommunicationUtils.GetRemainingFrames(rawData);
                int offset = Commands.HEADER_LENGTH;
                int bytesToCopy = CommunicationUtils.GetDataLength(rawData);

                // Fuel records are 128 bytes each and may be split across frames, so this loop
                // cuts out every whole record. For example, with 50 bytes carried over and a
                // 300-byte payload, the first pass copies 78 bytes to finish that record, the
                // second takes 128 more, and 94 bytes are left.
                while (bytesToCopy + lastCopiedBytes >= 128)
                {
                    if (lastCopiedBytes == 0)
                    {
                        buffer = new byte[128];
                    }

                    // Copies only the bytes still needed to fill the current 128-byte record,
                    // which is the whole record when nothing was carried over.
                    Array.Copy(rawData, offset, buffer, lastCopiedBytes, buffer.Length - lastCopiedBytes);
                    bytesToCopy -= (buffer.Length - lastCopiedBytes);
                    lastCopiedBytes = 0;
                    // The next read position is counted back from the end of rawData, so this
                    // relies on the payload reaching the end of the frame array.
                    offset = rawData.Length - bytesToCopy;

                    K1Combustible fuel = new K1Combustible(buffer);

                    _TemporaryFuels.Add(fuel);
                    // Counts parsed fuel records; it is set to 1 by FuelsDownloadRequest.
                    currFuelRequest++;
                }

                // On a frame that is not the last, the leftover bytes of a partly received record
                // go to the start of a fresh buffer, and lastCopiedBytes records how many there
                // are, so the next frame can finish that record.
                if (remaining != 0)
                {
                    buffer = new byte[128];

                    lastCopiedBytes = bytesToCopy;

                    Array.Copy(rawData, rawData.Length - bytesToCopy, buffer, 0, bytesToCopy);

                    return;
                }

                // After the last frame all collected fuels go to the analyzer data in one call.
                _AnalyzerData.FuelsAdd(_TemporaryFuels);
                _TemporaryFuels.Clear();
                // Bootstrap goes on to a snapshot or to the full record download, chosen by _Snap;
                // the SerialNumber and Xml paths finish with Success here.
                switch (callerRequest.SessionPath)
                {
                    case Request.e_SessionPath.Bootstrap:
                        if (_Snap)
                        {
                            DownloadSnap(callerRequest.SessionPath);
                        }
                        else
                        {
                            downloadRecordsRequestSDK(callerRequest.SessionPath);
                        }
                        break;
                    case Request.e_SessionPath.SerialNumber:
                    case Request.e_SessionPath.Xml:
                        StatusChanged(ExitCode.Success, callerRequest, callerRequest.SessionPath);
                        break;
                    default:
                        protocolActionFailed("Wrong session path: got " + callerRequest.SessionPath.ToString(), callerRequest);
                        break;
                }


            }
            catch (Exception ex)
            {
                protocolActionFailed("Fuels response failed: " + ex.Message, callerRequest);
            }

        }
        #endregion
        #endregion
        #region SESSION START COMMUNICATION
        #region CURRENT FUEL

        protected override void CurrentFuelRequest(Request.e_SessionPath sessionPath)
        {
        }
        protected override void CurrentFuelResponse(byte[] rawData, Request callerRequest)
        {
        }

        #endregion
        #region DOWNLOAD RECORDS
        /// <summary>
        /// Handles every frame of a record download. Which slot is filled depends on the session
        /// path: the current record, the record for import, or the list of all memory slots.
        /// </summary>
        protected override void downloadRecordsResponse(byte[] rawData, Request callerRequest)
        {
            try
            {
                if (rawData == null)
                {
                    protocolActionFailed("rawData == null", callerRequest);
                    return;
                }

                int remaining = CommunicationUtils.GetRemainingFrames(rawData);
                // A total of zero marks the first frame of this reply; its remaining count becomes
                // the total, and the slot for this path is emptied so the download starts clean.
                if (this._DownloadRecordsFramesTotal == 0)
                {
                    //first response frame
                    _DownloadRecordsFramesTotal = remaining;
                    if (callerRequest.SessionPath == Request.e_SessionPath.DownloadCurrentRecord)
                    {
                        AnalyzerDataProvider.AnalyzerData.MemorySlotCurrent = null;
                    }
                    else if (callerRequest.SessionPath == Request.e_SessionPath.DownloadOneRecordMobile)
                    {
                        AnalyzerDataProvider.AnalyzerData.MemorySlotForImport = null;
                    }
                    else
                    {
                        AnalyzerDataProvider.AnalyzerData.MemorySlots.Clear();
                    }
                }
                // Progress is the share of frames already received, in integer percent; with a
                // total of 12 and 9 remaining it is 100 * 3 / 12 = 25, and the first frame shows
                // 0. The check skips the division when the total is zero.
                if (_DownloadRecordsFramesTotal > 0)
                    ProgressUpdater?.Invoke(e_ProgressType.MemoriesDownload, (100 * (_DownloadRecordsFramesTotal - remaining) / _DownloadRecordsFramesTotal), MITEVEX.Lang.Core.LanguageManager.Instance[252]);

                // Both branches store the frame; only the last frame then moves on to the
                // completion step for the path.
                if (remaining != 0)
                {
                    writeMemoryData(remaining, rawData, callerRequest);
                }
                else
                {
                    //last segment
                    writeMemoryData(remaining, rawData, callerRequest);
                    if (callerRequest.SessionPath == Request.e_SessionPath.DownloadCurrentRecord)
                    {
                        //all done
                        downloadCurrentRecordForSnapMobileCompleted(callerRequest);
                    }
                    else if (callerRequest.SessionPath == Request.e_SessionPath.DownloadOneRecordMobile)
                    {
                        //all done
                        downloadOneRecordMobileCompleted(callerRequest);
                    }
                    else
                    {
                        // The number of slots filled decides whether anything is exported; zero
                        // ends with NoAnalysisFound in memorySaveAndCreateXml.
                        memorySaveAndCreateXml(_AnalyzerData.MemorySlots.Count, callerRequest);
                    }
                }
            }
            catch (Exception ex)
            {
                protocolActionFailed("DownloadRecords response failed: " + ex.Message, callerRequest);
            }
        }
        private void memorySaveAndCreateXml(int memories, Request callerRequest)
        {
            try
            {
                if (memories <= 0)
                {
                    StatusChanged(ExitCode.NoAnalysisFound, callerRequest, callerRequest.SessionPath);
                    return;
                }
                // Builds a delegate that writes all memory slots as XML and passes it to
                // checkFile; any exception ends the session with ErrorOnExportingFile and the
                // exception attached.
                Func<string, string> fileWriter = K1SdkConsoleXmlSaver.GetXmlSaveDelegate(AnalyzerDataProvider.AnalyzerData, AnalyzerDataProvider.AnalyzerData.MemorySlots);
                checkFile(fileWriter, callerRequest);
            }
            catch (Exception ex)
            {
                StatusChanged(ExitCode.ErrorOnExportingFile, callerRequest, callerRequest.SessionPath, ex);
            }
        }
        /// <summary>
        /// Each record takes six frames, and the remaining count modulo 6 tells which part a frame
        /// holds: 5 starts a new record with its conditions, 4 to 2 are three analyses, 1 is the
        /// auxiliary measures and 0 is the average. For example, a 12-frame reply begins with
        /// remaining 11, so frames 11 to 6 fill record one and frames 5 to 0 fill record two.
        /// </summary>
        private void writeMemoryData(int remaining, byte[] rawData, Request callerRequest)
        {
            try
            {
                int fr = remaining % 6;
                int offset = Commands.HEADER_LENGTH;

                // The part passed on is everything after the header, sized from the array length
                // rather than from the header's data length.
                byte[] tmp = new byte[rawData.Length - Commands.HEADER_LENGTH];
                Array.Copy(rawData, offset, tmp, 0, tmp.Length);
                K1Memory m = null;
                if (callerRequest.SessionPath == Request.e_SessionPath.DownloadCurrentRecord)
                {
                    m = _AnalyzerData.MemorySlotCurrent as K1Memory;
                }
                else if (callerRequest.SessionPath == Request.e_SessionPath.DownloadOneRecordMobile)
                {
                    m = _AnalyzerData.MemorySlotForImport as K1Memory;
                }
                else
                {
                    // For a full download the last slot is the one created by the most recent
                    // first-part frame.
                    m = _AnalyzerData.MemorySlots.LastOrDefault() as K1Memory;
                }
                switch (fr)
                {
                    case 5:
                        //first
                        if (callerRequest.SessionPath == Request.e_SessionPath.DownloadCurrentRecord)
                        {
                            m = new K1Memory(1);
                            _AnalyzerData.MemorySlotCurrent = m;
                        }
                        else if (callerRequest.SessionPath == Request.e_SessionPath.DownloadOneRecordMobile)
                        {
                            m = new K1Memory(1);
                            _AnalyzerData.MemorySlotForImport = m;
                        }
                        else
                        {
                            // Slot numbers are 1-based, so the first record gets 1 and each new
                            // one gets the list count plus one.
                            m = new K1Memory((ushort)(_AnalyzerData.MemorySlots.Count + 1));
                            _AnalyzerData.MemorySlots.Add(m);
                        }
                        m.SetConditions(tmp);
                        break;
                    case 4:
                        //analysis 0
                        m.SetAnalysis((int)e_IndexAnalysis.ZERO, tmp);
                        break;
                    case 3:
                        m.SetAnalysis((int)e_IndexAnalysis.ONE, tmp);
                        break;
                    case 2:
                        m.SetAnalysis((int)e_IndexAnalysis.TWO, tmp);
                        break;
                    case 1:
                        m.SetAuxMeasures(tmp);
                        break;
                    case 0:
                        // Only the average part checks for a missing record; in the other cases a
                        // null m throws and is reported by the catch below.
                        if (m != null)
                        {
                            m.SetAnalysisAvg(tmp);
                        }
                        break;
                    default:
                        // Reached only when remaining is negative, since in C# a negative count
                        // modulo 6 is negative, for example -1 % 6 is -1.
                        throw new Exception("Wrong memory segment " + fr.ToString());
                } //switch
            }
            catch (Exception ex)
            {
                protocolActionFailed("Cannot write memory data: " + ex.Message, callerRequest);
            }
        }
        #endregion

        #region SNAP
        /// <summary>
        /// Requests a snapshot and preallocates the 392-byte buffer that its frames are joined
        /// into; the request is queued with true as AddRequest's second argument.
        /// </summary>
        protected override void DownloadSnap(Request.e_SessionPath sessionPath)
        {
            Request r = null;
            try
            {
                r = Request.New(Commands.SNAP_K1, sessionPath).SetPrivilege(Commands.OPERATOR);
                r.Action = SNAP_Response;
                r.ActionFail = protocolActionFailed;
                buffer = new byte[392];
                lastCopiedBytes = 0;

                AddRequest(r, true);
            }
            catch (Exception ex)
            {
                protocolActionFailed("Download snap failed: " + ex.Message, r);
            }
        }
        private void SNAP_Response(byte[] rawData, Request callerRequest)
        {
            try
            {
                if (rawData != null)
                {
                    // The remaining-frame count from the header tells intermediate frames apart
                    // from the last one.
                    int strfrm = CommunicationUtils.GetRemainingFrames(rawData);
                    int offset = Commands.HEADER_LENGTH;
                    int bytesToCopy;

                    if (strfrm == 0)
                    {
                        //last segment

                        if (rawData.Length < buffer.Length - lastCopiedBytes)
                        {
                            protocolActionFailed("Snap is bigger than expected, you cannot parse it!", callerRequest);
                        }
                        else
                        {
                            // Copies only the bytes still needed, so any extra payload in the last
                            // frame is ignored.
                            Array.Copy(rawData, offset, buffer, lastCopiedBytes, buffer.Length - lastCopiedBytes);

                            K1DataOutput dataOutput = new K1DataOutput(buffer);

                            // Xml writes the snapshot to a file through checkFile, Snap converts
                            // it into a memory slot and builds report data, and Bootstrap only
                            // reports Success; any other path makes no status call here.
                            switch (callerRequest.SessionPath)
                            {
                                case Request.e_SessionPath.Xml:
                                    Func<string, string> snapWriter = K1SdkConsoleXmlSaver.GetXmlSaveDelegate(dataOutput);
                                    checkFile(snapWriter, callerRequest);
                                    break;
                                case Request.e_SessionPath.Snap:
                                    // The snapshot is converted into a memory slot stamped with
                                    // the local current time.
                                    MemorySlotLib m = _ReportManager.ConvertSnapToMemory(dataOutput, DateTime.Now, null, AnalyzerDataProvider.AnalyzerData);

                                    ANALYSIS_AVAIL_ENUM analysisAvail = ANALYSIS_AVAIL_ENUM.ANALYSIS_NOT_AVAILABLE;

                                    // One menu-enable bit in the stored K1 configuration decides
                                    // whether the report is built with ANALYSIS_AVAIL_ITA or with
                                    // analysis not available.
                                    if ((_AnalyzerData.K1Configuration.Instance.manuf.CfgEnable.enMenu & EEpEnableMenu.bEnaMenu10389) != 0)
                                        analysisAvail = ANALYSIS_AVAIL_ENUM.ANALYSIS_AVAIL_ITA; 

                                    dataOutput.PrintReportData = _ReportManager.GetReportData(m,
                                    _AnalyzerData.AnalysesListAll,
                                    _AnalyzerData.Model,
                                    _AnalyzerData.SerialNumber,
                                    _AnalyzerData.Sensors,
                                    _AnalyzerData.Configuration5,
                                    _AnalyzerData.FuelCurrent,
                                    _AnalyzerData.AltitudeUnit,
                                    analysisAvail,
                                    false,
                                    _AnalyzerData
                                    );
                                    // The parsed snapshot, with its report data, travels on the
                                    // request's UserState to whoever handles the Success status.
                                    callerRequest.UserState = dataOutput;


                                    StatusChanged(ExitCode.Success, callerRequest, callerRequest.SessionPath);
                                    break;
                                case Request.e_SessionPath.Bootstrap:
                                    StatusChanged(ExitCode.Success, callerRequest, callerRequest.SessionPath);
                                    break;
                            }
                        }
                        // Resets the byte counter after the last frame whatever the outcome, while
                        // the buffer itself is allocated again by the next DownloadSnap.
                        lastCopiedBytes = 0;

                    }
                    else
                    {
                        // An intermediate frame is appended at the current byte count; if the
                        // frames add up to more than 392 bytes Array.Copy throws and the outer
                        // catch reports it.
                        bytesToCopy = CommunicationUtils.GetDataLength(rawData);
                        Array.Copy(rawData, offset, buffer, lastCopiedBytes, bytesToCopy);
                        lastCopiedBytes += bytesToCopy;
                    }
                }
                else
                {
                    protocolActionFailed("rawData == null", callerRequest);
                }
            }
            catch (Exception ex)
            {
                protocolActionFailed("Snap response failed: " + ex.Message, callerRequest);
            }
        }

        #endregion
        #region REMOTE LOCK
        protected override void UpdateConfiguration4(AnalyzerConfiguration config)
        {
            Request r = Request.New(null, Request.e_SessionPath.UpdateConfig);
            r.Action = updateConfigurationResponse;
            r.ActionFail = protocolActionFailed;
            r.UserState = new K1DataStructs.EEPCONFIGURATION();
        }
        protected override void UpdateConfiguration6(AnalyzerConfiguration config)
        {
        }
        #endregion
        
        /// <summary>
        /// Reports Success at once with a null payload for the Fuels path, without sending anything
        /// to the analyzer; any other path fails with no request attached.
        /// </summary>
        protected override void DownloadFuels(Request.e_SessionPath sessionPath)
        {
            if (sessionPath == Request.e_SessionPath.Fuels)
                _FuelsDownloadedResponse(ExitCode.Success, null);
            else
                protocolActionFailed("wrong path:" + sessionPath.ToString(), null);
        }

        protected override void DownloadInfoService()
        {
        }

        protected override void UpdateInfoService(InfoService infoService, string addon)
        {
        }

        protected override void PlowExtRequest(Request.e_SessionPath sessionPath)
        {
        }

        #endregion
    }
}
