/*
 * Runs the K-protocol exchanges of a K6 analyzer as a chain of queued requests, where each answer
 * callback stores its data in AnalyzerDataProvider.AnalyzerData and then queues the next step or
 * ends the session through StatusChanged or protocolActionFailed. Answers spread over several
 * frames, such as the configuration and the snap, build up in _frames, which collect fills and
 * empties. The request methods clear it before they send. Record downloads come in as nodes that
 * are split over two frames, and tmpNode holds the first half until the second half arrives. The
 * bootstrap steps check the cancellation token first and stop quietly when it is set.
 */
using System;
using System.IO;
using System.Linq;
using EllaLio.Core.Communication;
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.K6.Report;
using EllaLio.Core.Utils;
using MITEVEX.Lang.Core;
using static EllaLio.Core.Communication.Request;
using static EllaLio.Core.LibSessionManager;

namespace EllaLio.Core.K6.Data.Analyzer
{
    /// <summary>
    /// Session manager for K6 analyzers: the K-protocol exchanges of the K0 session manager with the K6 data classes.
    /// The configuration answer is one stream of 256 byte pages (0 to 7); K6 uses pages 0, 2, 4, 5 and 6.
    /// </summary>
    public class K6LibSessionManager : KxSessionManager
    {
        /// <summary>
        /// A page is the size of one configuration page: page n starts at byte n * 256, so page 6
        /// covers bytes 1536 to 1791.
        /// </summary>
        const int PAGE = 256;
        /// <summary>
        /// Holds the payloads of the frames received so far for the current multi-frame answer. It
        /// is null when no answer is being collected.
        /// </summary>
        MemoryStream _frames;

        public K6LibSessionManager(LibCommunicationManager comm)
        {
            _Comm = comm;
            _ReportManager = new K6ReportManager();
            Status = ExitCode.Undefined;
        }

        /// <summary>
        /// Queues a request with operator privilege. A success calls action, and a failure goes to
        /// protocolActionFailed.
        /// </summary>
        void send(byte[] command, e_SessionPath sessionPath, Request.Callback action)
        {
            Request request = Request.New(command, sessionPath).SetPrivilege(Commands.OPERATOR);
            request.Action = action;
            request.ActionFail = protocolActionFailed;
            AddRequest(request);
        }

        /// <summary>
        /// Collects the payload of a multi-frame answer; gives the whole payload with the last frame, null before
        /// </summary>
        byte[] collect(byte[] rawData)
        {
            if (_frames == null)
                _frames = new MemoryStream();
            // Copies the smaller of the declared data length and the bytes actually present after
            // the header. For example, a declared 300 bytes in a frame that holds only 200 after
            // the header copies 200 bytes, so Write never reads past the array.
            int length = Math.Min(CommunicationUtils.GetDataLength(rawData), rawData.Length - Commands.HEADER_LENGTH);
            _frames.Write(rawData, Commands.HEADER_LENGTH, length);
            // When more frames are still to come, the caller gets null and returns to wait for the
            // next callback. The last frame returns the joined payload and clears _frames, so the
            // next answer starts empty.
            if (CommunicationUtils.GetRemainingFrames(rawData, false) != 0)
                return null;
            byte[] data = _frames.ToArray();
            _frames = null;
            return data;
        }

        static byte[] page(byte[] data, int index)
        {
            byte[] result = new byte[PAGE];
            // The count is limited to what the data still holds, and Math.Max turns a negative
            // count into 0. Any missing bytes stay zero. For example, with 1300 bytes of data,
            // page 5 gets bytes 1280 to 1299 followed by zeros, and page 6 starts beyond the end
            // and is all zeros.
            Array.Copy(data, index * PAGE, result, 0, Math.Max(0, Math.Min(PAGE, data.Length - index * PAGE)));
            return result;
        }

        protected override void versionRequest(e_SessionPath sessionPath)
        {
            // When the session is cancelled, this returns without sending and without raising a
            // status.
            if (_CancelTokenBootstrap.IsCancellationRequested) return;
            if (sessionPath == e_SessionPath.Bootstrap)
                ProgressUpdater?.Invoke(e_ProgressType.Bootstrap, 50, LanguageManager.Instance[3115, false]);
            send(Commands.VERSION, sessionPath, versionResponse);
        }

        void versionResponse(byte[] rawData, Request callerRequest)
        {
            if (_CancelTokenBootstrap.IsCancellationRequested) return;
            if (rawData == null || AnalyzerDataProvider.AnalyzerData == null) { protocolActionFailed("", callerRequest); return; }
            // The version block needs 140 data bytes. A shorter answer is reported as a version
            // error before anything is parsed.
            if (CommunicationUtils.GetDataLength(rawData) < 140) { StatusChanged(ExitCode.DataStructsVersionError, callerRequest, callerRequest.SessionPath); return; }

            byte[] versionBytes = new byte[140];
            Array.Copy(rawData, Commands.HEADER_LENGTH, versionBytes, 0, versionBytes.Length);
            VComVersionDataT version = new K6VComVersionDataT(versionBytes);
            // Only NO_ERROR stores the version and goes on. Every other validation result ends the
            // session with its matching exit code.
            switch (version.Validation)
            {
                case e_VersionDataValidation.NO_ERROR:
                    AnalyzerDataProvider.AnalyzerData.VComVersionDataT = version;
                    break;
                case e_VersionDataValidation.DATA:
                case e_VersionDataValidation.ERROR:
                    StatusChanged(ExitCode.DataStructsError, callerRequest, callerRequest.SessionPath); return;
                case e_VersionDataValidation.PROTOCOL_VERSION:
                    StatusChanged(ExitCode.ProtocolVersionError, callerRequest, callerRequest.SessionPath); return;
                case e_VersionDataValidation.VERSION:
                    StatusChanged(ExitCode.DataStructsVersionError, callerRequest, callerRequest.SessionPath); return;
                case e_VersionDataValidation.MANUFACTURER:
                    StatusChanged(ExitCode.DataStructsManufacturerMismatch, callerRequest, callerRequest.SessionPath); return;
                case e_VersionDataValidation.DEALER:
                    StatusChanged(ExitCode.DataStructsDealerMismatch, callerRequest, callerRequest.SessionPath); return;
                default:
                    StatusChanged(ExitCode.GenericError, callerRequest, callerRequest.SessionPath); return;
            }

            // The next step depends on the session path: pump off for Bootstrap, remote lock for
            // Xml and serial number for SerialNumber. Any other path fails the request.
            switch (callerRequest.SessionPath)
            {
                case e_SessionPath.Bootstrap: PumpOffRequest(callerRequest.SessionPath); break;
                case e_SessionPath.Xml: remoteLockRequest(callerRequest.SessionPath); break;
                case e_SessionPath.SerialNumber: serialNumberRequest(callerRequest.SessionPath); break;
                default: protocolActionFailed("profile not implemented for " + callerRequest.SessionPath, callerRequest); break;
            }
        }

        protected override void configurationRequest(e_SessionPath sessionPath)
        {
            if (_CancelTokenBootstrap.IsCancellationRequested) return;
            // Clears any bytes left over from an earlier, unfinished answer, so they cannot be
            // prepended to this one.
            _frames = null;
            send(Commands.CONFIG_ALL_REQ, sessionPath, configurationResponse);
        }

        void configurationResponse(byte[] rawData, Request callerRequest)
        {
            if (_CancelTokenBootstrap.IsCancellationRequested) return;
            if (rawData == null) { protocolActionFailed("", callerRequest); return; }
            try
            {
                byte[] data = collect(rawData);
                // Every frame before the last one ends here. Only the last frame gets past this
                // point and parses the configuration.
                if (data == null) return;

                AnalyzerData analyzerData = AnalyzerDataProvider.AnalyzerData;
                // Only pages 0, 2, 4, 5 and 6 are parsed, and pages 1, 3 and 7 of the payload are
                // skipped.
                analyzerData.Configuration0 = new K6Configuration0(page(data, 0));
                analyzerData.Configuration2 = new K6Configuration2(page(data, 2));
                analyzerData.Configuration4 = new K6Configuration4(page(data, 4));
                analyzerData.Configuration5 = new K6Configuration5(page(data, 5));
                analyzerData.Configuration6 = new K6Configuration6(page(data, 6));
                ProgressUpdater?.Invoke(e_ProgressType.Bootstrap, 60, LanguageManager.Instance[3115, false]);

                // Fuels are downloaded only on the Xml path when no snap is running. All other
                // cases ask for the current fuel instead.
                if (!_Snap && callerRequest.SessionPath == e_SessionPath.Xml)
                    DownloadFuels(callerRequest.SessionPath);
                else
                    CurrentFuelRequest(callerRequest.SessionPath);
            }
            catch (Exception ex)
            {
                // A parse error from any page constructor fails the request and carries the
                // exception message.
                protocolActionFailed("" + ex.Message, callerRequest, ex);
            }
        }

        protected override void downloadRecordsResponse(byte[] rawData, Request callerRequest)
        {
            try
            {
                if (rawData == null) { StatusChanged(ExitCode.ProtocolFailure, callerRequest, callerRequest.SessionPath, new Exception("no raw data?")); return; }
                int remainingFrames = CommunicationUtils.GetRemainingFrames(rawData, false);
                // A total of zero marks the first frame of a download. The method clears the
                // target, which is the current slot, the import slot or the whole list depending
                // on the path. It then takes the remaining-frame count of that first frame as the
                // total.
                if (_DownloadRecordsFramesTotal == 0)
                {
                    if (callerRequest.SessionPath == e_SessionPath.DownloadCurrentRecord)
                        AnalyzerDataProvider.AnalyzerData.MemorySlotCurrent = null;
                    else if (callerRequest.SessionPath == e_SessionPath.DownloadOneRecordMobile)
                        AnalyzerDataProvider.AnalyzerData.MemorySlotForImport = null;
                    else
                        AnalyzerDataProvider.AnalyzerData.MemorySlots.Clear();
                    _DownloadRecordsFramesTotal = remainingFrames;
                }
                // The progress is the share of frames already received. For example, a total of 40
                // with 10 frames remaining gives 100 * 30 / 40 = 75. The check on the total avoids
                // a division by zero.
                if (_DownloadRecordsFramesTotal > 0)
                    ProgressUpdater?.Invoke(e_ProgressType.MemoriesDownload, 100 * (_DownloadRecordsFramesTotal - remainingFrames) / _DownloadRecordsFramesTotal, LanguageManager.Instance[252, false]);

                // A frame that holds only the header carries no node data.
                if (rawData.Length > Commands.HEADER_LENGTH)
                    addNode(rawData, callerRequest.SessionPath);
                // The method waits for more frames only while the frame has data and frames
                // remain. A header-only frame therefore ends the download.
                if (rawData.Length > Commands.HEADER_LENGTH && remainingFrames != 0)
                    return;

                // The completion step depends on the session path. Any path not listed here
                // exports all downloaded records to an XML file.
                switch (callerRequest.SessionPath)
                {
                    case e_SessionPath.DownloadCurrentRecord: downloadCurrentRecordForSnapMobileCompleted(callerRequest); break;
                    case e_SessionPath.DownloadAllRecords: downloadAllRecordsForMobileCompleted(callerRequest); break;
                    case e_SessionPath.DownloadOneRecordMobile: downloadOneRecordMobileCompleted(callerRequest); break;
                    default: exportRecords(callerRequest); break;
                }
            }
            catch (Exception ex)
            {
                SSM_ERR("Records Download Error:", rawData, ex, "");
                StatusChanged(ExitCode.GenericError, callerRequest, callerRequest.SessionPath, ex);
            }
        }

        /// <summary>
        /// A node is two frames of half a node; its first byte tells a record (0), a sample (1) or a calculation (2)
        /// </summary>
        void addNode(byte[] rawData, e_SessionPath sessionPath)
        {
            byte[] half = new byte[NODE_SIZE / 2];
            // A frame shorter than half a node leaves the rest of the half filled with zeros.
            Array.Copy(rawData, Commands.HEADER_LENGTH, half, 0, Math.Min(half.Length, rawData.Length - Commands.DOWNLOAD_RECORDS_DATA_INDEX));
            if (tmpNode == null)
            {
                // When a first half has a type byte above 2, it is dropped, and the next frame is
                // again treated as a first half.
                if (half[0] <= 2)
                {
                    tmpNode = new byte[NODE_SIZE];
                    Array.Copy(half, tmpNode, half.Length);
                }
                return;
            }

            Array.Copy(half, 0, tmpNode, half.Length, half.Length);
            AnalyzerData analyzerData = AnalyzerDataProvider.AnalyzerData;
            // Samples and calculations attach to the slot that this path fills. For the full
            // download that is the last record in the list, and it is null when no record has
            // arrived yet.
            MemorySlotLib slot = sessionPath == e_SessionPath.DownloadCurrentRecord ? analyzerData.MemorySlotCurrent
                : sessionPath == e_SessionPath.DownloadOneRecordMobile ? analyzerData.MemorySlotForImport
                : analyzerData.MemorySlots.LastOrDefault();
            try
            {
                // A record (0) replaces the single target or is appended to the list. A sample (1)
                // goes to the slot, and a calculation (2) goes to the last sample of the slot. A
                // sample or calculation with no slot or no sample is dropped.
                switch (tmpNode[0])
                {
                    case 0:
                        Record record = new K6Record(tmpNode);
                        if (sessionPath == e_SessionPath.DownloadCurrentRecord)
                            analyzerData.MemorySlotCurrent = record;
                        else if (sessionPath == e_SessionPath.DownloadOneRecordMobile)
                            analyzerData.MemorySlotForImport = record;
                        else
                            analyzerData.MemorySlots.Add(record);
                        break;
                    case 1:
                        slot?.Samples.Add(new K6Sample(tmpNode));
                        break;
                    case 2:
                        if (slot?.Samples.LastOrDefault() is Sample sample)
                            sample.Calculation = new K6Calculation(tmpNode);
                        break;
                }
            }
            catch (Exception ex)
            {
                // A node that cannot be parsed is only logged, and the download goes on.
                SSM_ERR("Analysis Error:", rawData, ex, "");
            }
            // This is reset even after an error, so the next frame always starts a new node.
            tmpNode = null;
        }

        void exportRecords(Request callerRequest)
        {
            try
            {
                // The export writes a file only when at least one record was downloaded. Otherwise
                // it reports NoAnalysisFound.
                if (AnalyzerDataProvider.AnalyzerData.MemorySlots.Count > 0)
                    checkFile(K6SdkConsoleXmlSaver.Save(AnalyzerDataProvider.AnalyzerData, AnalyzerDataProvider.AnalyzerData.MemorySlots), callerRequest);
                else
                    StatusChanged(ExitCode.NoAnalysisFound, callerRequest, callerRequest.SessionPath);
            }
            catch (Exception e) { StatusChanged(ExitCode.ErrorOnExportingFile, callerRequest, callerRequest.SessionPath, e); }
        }

        protected override void DownloadSnap(e_SessionPath sessionPath)
        {
            // Clears leftover frames before a new snap answer is collected.
            _frames = null;
            Request request = Request.New(Commands.SNAP, sessionPath).SetPrivilege(Commands.OPERATOR);
            request.Action = downloadSnapResponse;
            request.ActionFail = protocolActionFailed;
            AddRequest(request, true);
        }

        void downloadSnapResponse(byte[] rawData, Request callerRequest)
        {
            try
            {
                if (rawData == null) { protocolActionFailed("", callerRequest); return; }
                byte[] data = collect(rawData);
                if (data == null) return;

                K6DataOutput output = new K6DataOutput(data);
                AnalyzerData analyzerData = AnalyzerDataProvider.AnalyzerData;
                // On the Xml path the snap is saved as a file. On the Snap path it becomes a
                // memory slot with report data, which is returned in UserState with Success. On
                // any other path the data is not used and no status is raised.
                switch (callerRequest.SessionPath)
                {
                    case e_SessionPath.Xml:
                        checkFile(K6SdkConsoleXmlSaver.Save(output), callerRequest);
                        break;
                    case e_SessionPath.Snap:
                        MemorySlotLib snap = _ReportManager.ConvertSnapToMemory(output, DateTime.Now, null, analyzerData);
                        output.PrintReportData = _ReportManager.GetReportData(snap, analyzerData.Configuration6.AnalysisList, analyzerData.Model, analyzerData.SerialNumber, analyzerData.Sensors,
                            analyzerData.Configuration5, analyzerData.FuelCurrent, analyzerData.AltitudeUnit, analyzerData.Configuration2.Analysis, analyzerData.H2, null);
                        callerRequest.UserState = output;
                        StatusChanged(ExitCode.Success, callerRequest, callerRequest.SessionPath);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any failure while parsing, saving or building the report is reported as an
                // export error.
                StatusChanged(ExitCode.ErrorOnExportingFile, callerRequest, callerRequest.SessionPath, ex);
            }
        }

        protected override void serialNumberResponse(byte[] rawData, Request callerRequest)
        {
            if (_CancelTokenBootstrap.IsCancellationRequested) return;
            if (rawData == null) { protocolActionFailed("", callerRequest); return; }
            SSM("<-", rawData, "");
            byte[] data = new byte[PAGE];
            // The serial number answer is read as configuration page 2. It takes at most 256
            // payload bytes, and a short answer is padded with zeros. The SerialNumber session
            // ends here with Success.
            Array.Copy(rawData, Commands.HEADER_LENGTH, data, 0, Math.Min(data.Length, rawData.Length - Commands.HEADER_LENGTH));
            AnalyzerDataProvider.AnalyzerData.Configuration2 = new K6Configuration2(data);
            StatusChanged(ExitCode.Success, callerRequest, callerRequest.SessionPath);
        }

        protected override void PlowExtRequest(e_SessionPath sessionPath)
        {
            // The external pressure is read first. Its callback then asks for the internal
            // pressure, and that callback starts the sensor requests from sensor 1.
            send(Commands.PLOW_EXT_REQ, sessionPath, (rawData, callerRequest) =>
            {
                if (rawData == null || AnalyzerDataProvider.AnalyzerData == null) { protocolActionFailed("", callerRequest); return; }
                AnalyzerDataProvider.AnalyzerData.Diagnostic.PlowExt = plow(rawData);
                send(Commands.PLOW_INT_REQ, callerRequest.SessionPath, (intData, intRequest) =>
                {
                    if (intData == null || AnalyzerDataProvider.AnalyzerData == null) { protocolActionFailed("", intRequest); return; }
                    AnalyzerDataProvider.AnalyzerData.Diagnostic.PlowInt = plow(intData);
                    _CurrSensorRequest1Based = 1;
                    sensorRequest(intRequest.SessionPath);
                });
            });
        }

        /// <summary>
        /// Reads the 8 bytes after the header as one m64 value. A frame too short to hold them
        /// gives a value built from all-zero bytes.
        /// </summary>
        static m64 plow(byte[] rawData)
        {
            byte[] data = new byte[8];
            if (rawData.Length >= Commands.HEADER_LENGTH + data.Length)
                Array.Copy(rawData, Commands.HEADER_LENGTH, data, 0, data.Length);
            return new m64(data);
        }
    }
}
