/*
 * Runs multi-step request/response sessions with an analyzer through a shared communication
 * manager. Each public Start method resets Status, stores the caller's completion callback and
 * queues a first Request. That request's Action callback parses the reply into
 * AnalyzerDataProvider.AnalyzerData and queues the next request, while its ActionFail callback
 * ends the session. StatusChanged ends every session: it records Status and routes the exit code
 * to the callback that matches the request's session path. The steps share mutable state: the
 * scratch buffer, partial fuel-record counters, stored callbacks and the bootstrap cancellation
 * token. Bootstrap is the one awaited session; it blocks on a semaphore that StatusChanged
 * releases.
 */
using EllaLio.Core.Communication;
using EllaLio.Core.Data.Models;
using EllaLio.Core.K2.Data.Analyzer;
using EllaLio.Core.Report;
using EllaLio.Core.Utils;
using MITEVEX.Lang.Core;
using MITEVEX.Utility.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using static EllaLio.Core.Communication.CommunicationUtils;
using static MITEVEX.Utility.Core.Logger;
using static MITEVEX.Utility.Core.Utility;

namespace EllaLio.Core.Data.Analyzer
{
    /// <summary>
    /// Abstract base. Derived classes supply the version and configuration requests, snap download,
    /// record-frame parsing, serial-number parsing and the final step of the bootstrap chain. The
    /// shared methods here call into those steps in the middle of their chains.
    /// </summary>
    public abstract class KxSessionManager
    {
        #region VARIABLES
        /// <summary>
        /// Taken from LibSessionManager, so derived managers use the same node size as the library.
        /// </summary>
        protected static int NODE_SIZE => LibSessionManager.NODE_SIZE;
        protected LibCommunicationManager _Comm;
        protected ReportManager _ReportManager;
        /// <summary>
        /// LibSessionManager ExitCode of the session's inital request, not the calling request.
        /// </summary>
        public LibSessionManager.ExitCode Status { get; protected set; }

        /// <summary>
        /// Used by checkFile as the export target. A null or blank name makes the saver run with
        /// null instead of a path.
        /// </summary>
        protected string _XmlFilename;
        protected Action<string> _XmlChanged;
        /// <summary>
        /// Read by CurrentFuelResponse on the Xml path to choose between a snap download and a
        /// record download.
        /// </summary>
        protected bool _Snap;
        /// <summary>
        /// Holds a 1-based memory slot. downloadRecordsRequestSDK fills it from the analyzer data,
        /// or with 0, when it is still null.
        /// </summary>
        protected ushort? _MemoryPosition;
        protected int _DownloadRecordsFramesTotal;
        /// <summary>
        /// Counts bytes of a partly built 256-byte fuel record carried over from the previous
        /// frame; 0 means no record is in progress. Each fuel request resets it before queuing.
        /// </summary>
        protected int lastCopiedBytes;
        /// <summary>
        /// Scratch array shared by the sensor, info-service, alarm, operator and fuel parsers. Each
        /// parser allocates a new array before filling it, except that fuel parsing continues the
        /// array left by keepFuelExcess while lastCopiedBytes is nonzero.
        /// </summary>
        protected byte[] buffer;

        #region ACTIONS
        /// <summary>
        /// Cleared by StatusChanged after its first call, so an Xml session reports once.
        /// </summary>
        protected Action<LibSessionManager.ExitCode> _StatusChangedXML;
        protected Action<EllaLio.Core.Utils.e_ProgressType, int, string> ProgressUpdater { get; private set; }
        /// <summary>
        /// StatusChanged always passes null stats to this callback.
        /// </summary>
        private Action<LibSessionManager.ExitCode, H2PeriodicStats, Request> _SnapResponse;
        protected Action<LibSessionManager.ExitCode, Request> _DownloadRecord1Response;
        protected Action<LibSessionManager.ExitCode, Request> _DownloadRecordsAllResponse;
        protected Action<LibSessionManager.ExitCode, Request> _DownloadRecordMobileResponse;
        protected Action<LibSessionManager.ExitCode, Request> _ConfigurationUpdatedResponse;
        protected Action<LibSessionManager.ExitCode, Request> _FuelsDownloadedResponse;
        protected Action<LibSessionManager.ExitCode, Request> _InfoServiceDownloadedResponse;
        protected Action<LibSessionManager.ExitCode, H2PeriodicStats, Request> _H2PeriodicResponse;
        protected Action<ushort, LibSessionManager.ExitCode, Request> _H2DataloggerPCResponse;
        protected Action<ushort, long, LibSessionManager.ExitCode, Request> _H2DataloggerPCAZWaitingResponse;
        #endregion

        #region TIMINGS
        /// <summary>
        /// Restarted by every AddRequest, so Bps measures throughput since the most recent request
        /// was queued.
        /// </summary>
        protected Stopwatch _Bps;
        /// <summary>
        /// Bytes logged through SSM, SSM_ERR and SSM_W since the last AddRequest.
        /// </summary>
        int _speedbytes;

        Stopwatch _DownloadSnapStopwatch;
        /// <summary>
        /// Reports 500 until StartSnap has first started the stopwatch. After that it reports the
        /// milliseconds since the latest StartSnap.
        /// </summary>
        public int DownloadSnapElapsedMs => _DownloadSnapStopwatch?.IsRunning != true ? 500 : (int)_DownloadSnapStopwatch.ElapsedMilliseconds;

        /// <summary>
        /// Speed tag added to log lines. Example: 4096 logged bytes after 2000 ms give
        /// "[B/s:2048]".
        /// </summary>
        protected string Bps
        {
            get
            {
                var ms = _Bps?.ElapsedMilliseconds;
                // Returns an empty tag before any request has been queued, or when no time has
                // passed, so the division below never uses zero seconds.
                if (ms == null || ms <= 0) return "";

                var s = ((ms ?? 0) / 1000d);
                return s <= 0 ? "" : $"[B/s:{(_speedbytes / s):0.#}]";
            }
        }
        #endregion

        /// <summary>
        /// Created per bootstrap with count 0 and maximum 1. StatusChanged releases it for the
        /// SerialNumber and Bootstrap paths and then drops the reference, so each semaphore is
        /// released once by that method.
        /// </summary>
        private SemaphoreSlim _SessionWaiter;
        /// <summary>
        /// Checked at the start of most request builders and response callbacks. Once it is
        /// cancelled, those chains stop queuing work until StartBootstrap or
        /// RefreshCancelTokenBootstrap replaces it.
        /// </summary>
        protected CancellationToken _CancelTokenBootstrap;
        #endregion

        #region START
        /// <summary>
        /// Starts the Xml session. Its result reaches statusChanged once, through StatusChanged;
        /// the Xml path may also save a file through checkFile.
        /// </summary>
        public void StartSessionXML(Action<LibSessionManager.ExitCode> statusChanged, ushort? memoryPosition1based, string filePath, Action<string> xmlChanged, bool snap)
        {
            Status = LibSessionManager.ExitCode.Undefined;
            _StatusChangedXML = statusChanged;
            _MemoryPosition = memoryPosition1based;
            _XmlFilename = filePath;
            _XmlChanged = xmlChanged;

            _Snap = snap;


            int? mp;
            // Comparing a null position with a number is false in C#, so a null slot skips the
            // range check. Example: slot 10 with MaxRecordNumber 5 ends at once with
            // MemoryOutOfRange. Missing analyzer data also gives MemoryOutOfRange.
            if (AnalyzerDataProvider.AnalyzerData == null || (mp = _MemoryPosition == null ? (int?)null : _MemoryPosition) > AnalyzerDataProvider.AnalyzerData.MaxRecordNumber)
            {
                StatusChanged(LibSessionManager.ExitCode.MemoryOutOfRange, null, Request.e_SessionPath.Xml);
            }
            else
            {
                versionRequest(Request.e_SessionPath.Xml);
            }
        }
        /// <summary>
        /// Queues the version request and waits until the chain reaches StatusChanged on the
        /// SerialNumber or Bootstrap path. Returns true only when the final Status is Success.
        /// Pair-fast mode runs the chain under the SerialNumber path.
        /// </summary>
        public async Task<bool> StartBootstrap(int timeoutMs, bool pairFastMode, Action<e_ProgressType, int, string> progressUpdater, CancellationToken cancelToken)
        {
            var sessionPath = pairFastMode ? Request.e_SessionPath.SerialNumber : Request.e_SessionPath.Bootstrap;
            ProgressUpdater = progressUpdater;

            try
            {
                Status = LibSessionManager.ExitCode.Undefined;
                _CancelTokenBootstrap = cancelToken;
                // Must exist before versionRequest is queued, because a fast reply could reach
                // StatusChanged before the wait begins.
                _SessionWaiter = new SemaphoreSlim(0, 1);

                versionRequest(sessionPath);

                // WaitAsync returns false on timeout and throws OperationCanceledException if
                // cancelToken fires. Both cases end in the catch block below.
                if (await _SessionWaiter.WaitAsync(timeoutMs, cancelToken) == false)
                {
                    // Replacing the token with a cancelled one makes later response callbacks in
                    // this chain return early instead of continuing after the caller has given up.
                    _CancelTokenBootstrap = new CancellationToken(true);
                    throw new OperationCanceledException($"Bootstrap timeout (ms): {timeoutMs}");
                }

                return Status == LibSessionManager.ExitCode.Success;
            }
            catch (OperationCanceledException)
            {
                // Sets Status to OperationCancelled. Because the path is SerialNumber or
                // Bootstrap, this also releases and drops the semaphore, which nobody awaits any
                // longer.
                StatusChanged(LibSessionManager.ExitCode.OperationCancelled, null, sessionPath);
                return false;
            }
        }
        /// <summary>
        /// Lets the caller swap in a fresh token, for example after a timeout left a cancelled one,
        /// so later request chains can run again.
        /// </summary>
        public void RefreshCancelTokenBootstrap(CancellationToken token) =>
            _CancelTokenBootstrap = token;
        /// <summary>
        /// The record start methods clear the frame counter and tmpNode before queuing, so parsing
        /// in downloadRecordsResponse starts from an empty state. The result goes to the stored
        /// callback through StatusChanged on the DownloadCurrentRecord path.
        /// </summary>
        public void StartDownloadRecord1(ushort memoryPosition1based, Action<LibSessionManager.ExitCode, Request> downloadRecord1Response)
        {
            Status = LibSessionManager.ExitCode.Undefined;
            _DownloadRecordsFramesTotal = 0;
            tmpNode = null;

            _DownloadRecord1Response = downloadRecord1Response;

            var request = Request.New(Commands.DOWNLOAD_RECORDS(Commands.OPERATOR, memoryPosition1based, true), Request.e_SessionPath.DownloadCurrentRecord);
            request.Action = downloadRecordsResponse;
            request.ActionFail = protocolActionFailed;
            AddRequest(request);
        }
        /// <summary>
        /// Same request as StartDownloadRecord1, but on the DownloadOneRecordMobile path. It also
        /// sets the progress reporter used while frames arrive.
        /// </summary>
        public void StartDownloadRecordMobile(ushort memoryPosition1based, Action<LibSessionManager.ExitCode, Request> downloadRecordMobileResponse, Action<e_ProgressType, int, string> progressUpdater)
        {
            Status = LibSessionManager.ExitCode.Undefined;

            ProgressUpdater = progressUpdater;
            _DownloadRecordsFramesTotal = 0;

            tmpNode = null;

            _DownloadRecordMobileResponse = downloadRecordMobileResponse;

            var request = Request.New(Commands.DOWNLOAD_RECORDS(Commands.OPERATOR, memoryPosition1based, true), Request.e_SessionPath.DownloadOneRecordMobile);
            request.Action = downloadRecordsResponse;
            request.ActionFail = protocolActionFailed;
            AddRequest(request);
        }
        public void StartDownloadRecordsAll(Action<LibSessionManager.ExitCode, Request> downloadRecordsAllResponse, Action<e_ProgressType, int, string> progressUpdater)
        {
            Status = LibSessionManager.ExitCode.Undefined;

            ProgressUpdater = progressUpdater;
            _DownloadRecordsFramesTotal = 0;

            tmpNode = null;

            _DownloadRecordsAllResponse = downloadRecordsAllResponse;

            // Asks for slot 0 here, where the single-record starts pass the caller's 1-based slot.
            var request = Request.New(Commands.DOWNLOAD_RECORDS(Commands.OPERATOR, 0, true), Request.e_SessionPath.DownloadAllRecords);
            request.Action = downloadRecordsResponse;
            request.ActionFail = protocolActionFailed;
            AddRequest(request);
        }
        /// <summary>
        /// The snap stopwatch is started or restarted after DownloadSnap has queued its request.
        /// DownloadSnapElapsedMs therefore counts from this call.
        /// </summary>
        public void StartSnap(Action<LibSessionManager.ExitCode, H2PeriodicStats, Request> snapResponse)
        {
            Status = LibSessionManager.ExitCode.Undefined;

            _SnapResponse = snapResponse;
            DownloadSnap(Request.e_SessionPath.Snap);

            if (_DownloadSnapStopwatch == null) _DownloadSnapStopwatch = Stopwatch.StartNew();
            else _DownloadSnapStopwatch.Restart();
        }
        /// <summary>
        /// Shares _ConfigurationUpdatedResponse with the configuration updates, because both run on
        /// the UpdateConfig path.
        /// </summary>
        public void StartUpdateInfoService(InfoService infoservice, Action<LibSessionManager.ExitCode, Request> infoserviceUpdatedResponse, string addon)
        {
            Status = LibSessionManager.ExitCode.Undefined;
            _ConfigurationUpdatedResponse = infoserviceUpdatedResponse;
            UpdateInfoService(infoservice, addon);
        }
        public void StartUpdateConfiguration4(AnalyzerConfiguration config, Action<LibSessionManager.ExitCode, Request> configUpdatedResponse)
        {
            Status = LibSessionManager.ExitCode.Undefined;
            _ConfigurationUpdatedResponse = configUpdatedResponse;
            UpdateConfiguration4(config);
        }
        public void StartUpdateConfiguration4(AnalyzerConfigurationH2 configH2, Action<LibSessionManager.ExitCode, Request> configUpdatedResponse)
        {
            Status = LibSessionManager.ExitCode.Undefined;
            _ConfigurationUpdatedResponse = configUpdatedResponse;
            UpdateConfiguration4(configH2);
        }
        public void StartUpdateConfiguration6(AnalyzerConfiguration config, Action<LibSessionManager.ExitCode, Request> configUpdatedResponse)
        {
            Status = LibSessionManager.ExitCode.Undefined;
            _ConfigurationUpdatedResponse = configUpdatedResponse;
            UpdateConfiguration6(config);
        }
        public void StartUpdateConfiguration6(AnalyzerConfigurationH2 configH2, Action<LibSessionManager.ExitCode, Request> configUpdatedResponse)
        {
            Status = LibSessionManager.ExitCode.Undefined;
            _ConfigurationUpdatedResponse = configUpdatedResponse;
            UpdateConfiguration6(configH2);
        }

        /// <summary>
        /// Starts a standalone fuel download. fuelsSecondHalfResponse reports completion to
        /// fuelsDownloadedResponse after both fuel halves arrive.
        /// </summary>
        public void StartDownloadFuels(Action<LibSessionManager.ExitCode, Request> fuelsDownloadedResponse, Action<e_ProgressType, int, string> progressUpdater)
        {
            Status = LibSessionManager.ExitCode.Undefined;

            _FuelsDownloadedResponse = fuelsDownloadedResponse;
            ProgressUpdater = progressUpdater;

            DownloadFuels(Request.e_SessionPath.Fuels);
        }
        /// <summary>
        /// Completion reaches infoServiceDownloadedResponse through StatusChanged on the
        /// InfoService path.
        /// </summary>
        public void StartDownloadInfoService(Action<LibSessionManager.ExitCode, Request> infoServiceDownloadedResponse)
        {
            Status = LibSessionManager.ExitCode.Undefined;

            _InfoServiceDownloadedResponse = infoServiceDownloadedResponse;
            DownloadInfoService();
        }
        #endregion

        #region REQUEST
        protected abstract void versionRequest(Request.e_SessionPath sessionPath);

        #region SENSOR
        /// <summary>
        /// 1-based index of the sensor being requested. A derived class must set it before the
        /// first sensorRequest. sensorResponse increments it until it equals
        /// AnalyzerData.SensorsCount.
        /// </summary>
        protected byte _CurrSensorRequest1Based;
        /// <summary>
        /// Writes the sensor index into the command bytes, so every sensor is fetched by its own
        /// request in sequence.
        /// </summary>
        protected void sensorRequest(Request.e_SessionPath sessionPath)
        {
            var request = new Request(Commands.SENSOR_REQ, sessionPath).SetPrivilege(Commands.OPERATOR);
            request.Command[Commands.SENSOR_NUMBER_INDEX] = _CurrSensorRequest1Based;
            request.Action = sensorResponse;
            request.ActionFail = protocolActionFailed;
            AddRequest(request);
        }
        /// <summary>
        /// Does nothing when the reply or the analyzer data is null; no status is reported then.
        /// </summary>
        protected void sensorResponse(byte[] rawData, Request callerRequest)
        {
            if (AnalyzerDataProvider.AnalyzerData == null || rawData == null)
            {
                return;
            }
            buffer = new byte[204];
            // Copies 204 bytes after the header only when the reply has at least 204 bytes. A
            // shorter reply still adds a Sensor, built from a zero-filled buffer.
            if (rawData.Length >= buffer.Length)
            {
                Array.Copy(rawData, Commands.HEADER_LENGTH, buffer, 0, buffer.Length);
            }
            AnalyzerDataProvider.AnalyzerData.Sensors.Add(new Sensor(buffer));
            // Example: with 3 sensors, replies for indexes 1 and 2 queue the next request, and the
            // reply for index 3 ends the session with Success.
            if (_CurrSensorRequest1Based == AnalyzerDataProvider.AnalyzerData.SensorsCount)
            {
                StatusChanged(LibSessionManager.ExitCode.Success, callerRequest, callerRequest.SessionPath);
                return;
            }
            _CurrSensorRequest1Based++;
            sensorRequest(callerRequest.SessionPath);
        }
        #endregion

        protected abstract void DownloadSnap(Request.e_SessionPath sessionPath);
        /// <summary>
        /// Completion hooks for derived classes; each ends the caller's session path with Success.
        /// </summary>
        protected void downloadCurrentRecordForSnapMobileCompleted(Request callerRequest)
        {
            StatusChanged(LibSessionManager.ExitCode.Success, callerRequest, callerRequest.SessionPath);
        }


        protected abstract void downloadRecordsResponse(byte[] rawData, Request callerRequest);
        protected void downloadAllRecordsForMobileCompleted(Request callerRequest)
        {
            StatusChanged(LibSessionManager.ExitCode.Success, callerRequest, callerRequest.SessionPath);
        }
        protected void downloadOneRecordMobileCompleted(Request callerRequest)
        {
            StatusChanged(LibSessionManager.ExitCode.Success, callerRequest, callerRequest.SessionPath);
        }

        protected abstract void configurationRequest(Request.e_SessionPath sessionPath);
        protected abstract void serialNumberResponse(byte[] rawData, Request callerRequest);
        /// <summary>
        /// Returns early once the bootstrap token is cancelled. On the SerialNumber path it first
        /// reports progress 70; the reply goes to the derived serialNumberResponse.
        /// </summary>
        protected virtual void serialNumberRequest(Request.e_SessionPath sessionPath)
        {
            if (_CancelTokenBootstrap.IsCancellationRequested) return;

            switch (sessionPath)
            {
                case Request.e_SessionPath.SerialNumber:

                    ProgressUpdater(e_ProgressType.Bootstrap, 70, LanguageManager.Instance[3115]);
                    break;
            }

            var request = Request.New(Commands.CONFIG_PAGE_2_REQ, sessionPath).SetPrivilege(Commands.OPERATOR);
            request.Action = serialNumberResponse;
            request.ActionFail = protocolActionFailed;
            AddRequest(request);
        }
        /// <summary>
        /// Resets the frame state, then asks for records at the stored slot. If that slot is null
        /// it uses the analyzer's current memory position, and then 0.
        /// </summary>
        protected void downloadRecordsRequestSDK(Request.e_SessionPath sessionPath)
        {
            _DownloadRecordsFramesTotal = 0;
            tmpNode = null;

            if (_MemoryPosition == null)
            {
                _MemoryPosition = AnalyzerDataProvider.AnalyzerData.MemoryPosition;
            }
            if (_MemoryPosition == null) _MemoryPosition = 0;

            var request = Request.New(Commands.DOWNLOAD_RECORDS(Commands.OPERATOR, _MemoryPosition.Value, false), sessionPath);
            request.Action = downloadRecordsResponse;
            request.ActionFail = protocolActionFailed;
            AddRequest(request);
        }
        /// <summary>
        /// Writes the info service in two 256-byte halves. This first request sends bytes 0 to 255
        /// with manufacturer privilege and carries the InfoService in UserState for the second
        /// step.
        /// </summary>
        protected virtual void UpdateInfoService(InfoService infoService, string addon)
        {
            var request = Request.New(new UploadOperation(Upload.INFOSERVICE1, infoService.ToRawByte().SubArray(0, 256), Commands.WRITE_CONFIGURATION_FUNCTION, (byte)1, Commands.WRITE_INFOSERVICE_CODE).GetWriteCommand(), Request.e_SessionPath.UpdateConfig);
            request.Command[Commands.PRIVILEGES_LEVEL_INDEX] = Commands.PRIV_MANUFACT;
            request.CRCAddon = addon;
            request.Action = updatedInfoServiceResponse1;
            request.ActionFail = protocolActionFailed;
            request.UserState = infoService;
            AddRequest(request);
        }
        /// <summary>
        /// Treats the reply as accepted when byte 1 echoes the write-configuration function code.
        /// Only then does it send bytes 256 to 511, with the same CRC addon. Any other reply fails
        /// the session on the UpdateConfig path.
        /// </summary>
        protected void updatedInfoServiceResponse1(byte[] data, Request request)
        {
            if (data?.Length > 1 && data[1] == Commands.WRITE_CONFIGURATION_FUNCTION &&
                request.UserState is InfoService infoService)
            {
                var next = Request.New(new UploadOperation(Upload.INFOSERVICE2, infoService.ToRawByte().SubArray(256, 256), Commands.WRITE_CONFIGURATION_FUNCTION, (byte)2, Commands.WRITE_INFOSERVICE_CODE).GetWriteCommand(), Request.e_SessionPath.UpdateConfig);
                next.Command[Commands.PRIVILEGES_LEVEL_INDEX] = Commands.PRIV_MANUFACT;
                next.CRCAddon = request.CRCAddon;
                next.Action = updatedInfoServiceResponse2;
                next.ActionFail = protocolActionFailed;
                next.UserState = infoService;
                AddRequest(next);
            }
            else
            {
                protocolActionFailed("UpdateInfoServiceFailWrite1", request);
            }
        }
        /// <summary>
        /// Success goes straight to the callback without StatusChanged, so Status keeps its
        /// previous value and the request is not disposed here.
        /// </summary>
        protected void updatedInfoServiceResponse2(byte[] data, Request request)
        {
            if (data?.Length > 1 && data[1] == Commands.WRITE_CONFIGURATION_FUNCTION)
            {
                _ConfigurationUpdatedResponse?.Invoke(LibSessionManager.ExitCode.Success, request);
            }
            else
            {
                protocolActionFailed("UpdateInfoServiceFailWrite2", request);
            }
        }
        /// <summary>
        /// Builds the new configuration on a copy of the stored one and sends it along with the
        /// write request in UserState. The stored AnalyzerData configuration is not changed here.
        /// </summary>
        protected virtual void UpdateConfiguration4(AnalyzerConfiguration config)
        {
            var cfg = AnalyzerDataProvider.AnalyzerData.Configuration4.Copy();
            cfg.Combustible = config.Fuel.Number;
            cfg.Operator = config.Operator;
            cfg.Record = config.MemorySlotNumber;

            cfg.SetDataLogger(config.DataLoggerMode, config.DataLoggerUNIInterval, config.DataLoggerTimeUnit, config.DataLoggerSamples);
            if (cfg is K2Configuration4 k2cfg)
            {
                k2cfg.DataloggerNumberCycles = config.PeriodicCycleSamples;
                k2cfg.DataloggerPeriodCycles = config.PeriodicCycleInterval;
                k2cfg.DataloggerUnitCycles = config.PeriodicCycleTimeUnit;
                k2cfg.DataloggerNumberRepeat = config.PeriodicRepeats;
                // The minute values are multiplied by 60 and cast to ushort. Example: 5 minutes
                // gives 300.
                k2cfg.DataloggerAutozeroTime = (ushort)(config.PeriodicAutoZeroMin * 60);
                k2cfg.DataloggerAutocleanTime = (ushort)(config.PeriodicCleanMin * 60);

                DataStructs.DATE dl_start = new DataStructs.DATE();
                // The year is stored as an offset from 2000 in one byte. Example: 2031-04-09 14:30
                // gives yer 31, mth 4, day 9, hrs 14, min 30, sec 0.
                if (config.PeriodicScheduledTime > DateTime.MinValue && config.PeriodicScheduledTime < DateTime.MaxValue && config.PeriodicScheduled)
                {
                    dl_start.yer = (byte)(config.PeriodicScheduledTime.Year - 2000);
                    dl_start.mth = (byte)config.PeriodicScheduledTime.Month;
                    dl_start.day = (byte)config.PeriodicScheduledTime.Day;
                    dl_start.hrs = (byte)config.PeriodicScheduledTime.Hour;
                    dl_start.min = (byte)config.PeriodicScheduledTime.Minute;
                    dl_start.sec = 0;
                }
                else
                {
                    // When scheduling is off or the time is a MinValue or MaxValue boundary, every
                    // date field is set to 255.
                    dl_start.yer = 255;
                    dl_start.mth = 255;
                    dl_start.day = 255;
                    dl_start.hrs = 255;
                    dl_start.min = 255;
                    dl_start.sec = 255;
                }
                k2cfg.DataloggerStart = dl_start;
            }

            var r = Request.New(Commands.K026WriteConfiguration(Commands.OPERATOR, cfg.ToRawByte(), 5), Request.e_SessionPath.UpdateConfig);
            r.Action = updateConfigurationResponse;
            r.ActionFail = protocolActionFailed;
            r.UserState = cfg;
            AddRequest(r);
        }
        /// <summary>
        /// Copies only the probe, Peltier, auto-zero and Modbus settings, and only when the stored
        /// configuration is a K2Configuration4. Other types are written back unchanged.
        /// </summary>
        protected virtual void UpdateConfiguration4(AnalyzerConfigurationH2 configH2)
        {
            var cfg = AnalyzerDataProvider.AnalyzerData.Configuration4.Copy();

            if (cfg is K2Configuration4 k2cfg)
            {
                k2cfg.GasLineSwitchMode = configH2.ProbeSwitchMode;
                k2cfg.GasLineSwitchTimeMin = configH2.ProbeSwitchTimeMin;
                k2cfg.PeltierOn = configH2.PeltierOn;
                k2cfg.HeatedProbeOn = configH2.HeatedProbeOn;
                k2cfg.HeatedProbeT = configH2.HeatedProbeT;
                k2cfg.AutozeroAuto = configH2.AutoAutozeroOn;
                k2cfg.AutozeroAutoCycleMin = configH2.AutoAutozeroCycleMin;

                k2cfg.ModbusSpeed = configH2.ModbusSpeed;
                k2cfg.ModbusAddress = configH2.ModbusAddress;
                k2cfg.ModbusDelay = configH2.ModbusDelay;
            }

            var r = Request.New(Commands.K026WriteConfiguration(Commands.OPERATOR, cfg.ToRawByte(), 5), Request.e_SessionPath.UpdateConfig);
            r.Action = updateConfigurationResponse;
            r.ActionFail = protocolActionFailed;
            r.UserState = cfg;
            AddRequest(r);
        }
        /// <summary>
        /// Replaces the analysis and report lists on a copy of the second configuration block and
        /// writes it back.
        /// </summary>
        protected virtual void UpdateConfiguration6(AnalyzerConfiguration config)
        {
            var cfg = AnalyzerDataProvider.AnalyzerData.Configuration6.Copy();
            cfg.AnalysisList = config.AnalysesList;
            cfg.ReportList = config.ReportsList;

            var r = Request.New(Commands.K026WriteConfiguration(Commands.OPERATOR, cfg.ToRawByte(), 7), Request.e_SessionPath.UpdateConfig);
            r.Action = updateConfigurationResponse;
            r.ActionFail = protocolActionFailed;
            r.UserState = cfg;
            AddRequest(r);
        }
        /// <summary>
        /// Sets the four current-output entries by index 0 to 3, and only for a K2Configuration6.
        /// The Out_4_20mA array must have at least four elements.
        /// </summary>
        protected virtual void UpdateConfiguration6(AnalyzerConfigurationH2 configH2)
        {
            var cfg = AnalyzerDataProvider.AnalyzerData.Configuration6.Copy();

            if (cfg is K2Configuration6 k2cfg)
            {
                k2cfg.Out_4_20mA[0] = configH2.Out_4_20mA_1;
                k2cfg.Out_4_20mA[1] = configH2.Out_4_20mA_2;
                k2cfg.Out_4_20mA[2] = configH2.Out_4_20mA_3;
                k2cfg.Out_4_20mA[3] = configH2.Out_4_20mA_4;
            }

            var r = Request.New(Commands.K026WriteConfiguration(Commands.OPERATOR, cfg.ToRawByte(), 7), Request.e_SessionPath.UpdateConfig);
            r.Action = updateConfigurationResponse;
            r.ActionFail = protocolActionFailed;
            r.UserState = cfg;
            AddRequest(r);
        }
        /// <summary>
        /// Like the info-service handler, success here calls the callback directly rather than
        /// going through StatusChanged.
        /// </summary>
        protected void updateConfigurationResponse(byte[] data, Request request)
        {
            if (data?.Length > 1 && data[1] == Commands.WRITE_CONFIGURATION_FUNCTION)
            {
                _ConfigurationUpdatedResponse?.Invoke(LibSessionManager.ExitCode.Success, request);
            }
            else
            {
                protocolActionFailed("Update configuration write failed.", request);
            }
        }
        #region FUELS
        /// <summary>
        /// Cleared by every record download start. Its contents are managed by the derived record
        /// parser.
        /// </summary>
        protected byte[] tmpNode;
        protected int tmpNodeLength;
        protected int currFuelRequest;
        protected List<FuelLib> _TemporaryFuels;
        /// <summary>
        /// Frame count taken from the first reply of each fuel half. It serves as the 100 percent
        /// base for progress within that half.
        /// </summary>
        private int _FuelsTotal;
        /// <summary>
        /// Resets the fuel counters and a new temporary list before queuing. The reply handler
        /// relies on lastCopiedBytes being 0 and currFuelRequest being 1 when the first frame
        /// arrives.
        /// </summary>
        protected virtual void DownloadFuels(Request.e_SessionPath sessionPath)
        {
            if (_CancelTokenBootstrap.IsCancellationRequested) return;
            var request = Request.New(Commands.FUEL_REQ(Commands.OPERATOR, false, 0), sessionPath);
            request.Action = (rawData, callerRequest) =>
            {
                if (_CancelTokenBootstrap.IsCancellationRequested) return;

                if (rawData == null)
                {
                    protocolActionFailed("Fuels download failed: no data received.", callerRequest);
                    return;
                }

                SSM("FuelsREQ:", rawData, "DownloadFuels");

                // Each reply says how many frames remain. 1 to 15 means more frames follow for
                // this request, 0 means this frame is the last one, and any other count fails the
                // session.
                var remainingFrames = rawData.GetRemainingFrames(false);

                if (_FuelsTotal == 0) _FuelsTotal = remainingFrames;
                // Covers 0 to 50 percent. Example: with 8 frames at the start, a reply with 4
                // remaining reports 50 - 50/8*4 = 25.
                if (_FuelsTotal > 0)
                    ProgressUpdater?.Invoke(e_ProgressType.Fuels, (int)(50d - 50d / _FuelsTotal * remainingFrames), LanguageManager.Instance[42]);

                switch (remainingFrames)
                {
                    case 0:
                        addFuels(rawData, 0);

                        // Fuel numbering restarts at 1 for the second half. The offset of 32
                        // passed to addFuels in that half keeps the numbers distinct.
                        currFuelRequest = 1;

                        fuelsSecondHalfRequest(callerRequest.SessionPath);
                        break;
                    case int frames when frames >= 1 && frames <= 15:
                        // Fuels completed in this frame are added, and the leftover bytes are
                        // saved for the next frame.
                        keepFuelExcess(rawData, addFuels(rawData, 0));
                        break;
                    default:
                        protocolActionFailed("Fuels download failed: unexpected remaining frames.", callerRequest);
                        break;
                }
            };
            request.ActionFail = protocolActionFailed;
            lastCopiedBytes = 0;
            currFuelRequest = 1;
            _TemporaryFuels = new List<FuelLib>();
            _FuelsTotal = 0;
            AddRequest(request);
        }
        /// <summary>
        /// Pauses the thread running the response callback for one second, then asks for the second
        /// half. _FuelsTotal is reset so that progress restarts from the next reply.
        /// </summary>
        private void fuelsSecondHalfRequest(Request.e_SessionPath sessionPath)
        {
            if (_CancelTokenBootstrap.IsCancellationRequested) return;

            var request = Request.New(Commands.FUEL_REQ(Commands.OPERATOR, true, 0), sessionPath);
            request.Action = fuelsSecondHalfResponse;
            request.ActionFail = protocolActionFailed;
            lastCopiedBytes = 0;
            Thread.Sleep(1000);
            SSM_W("Requesting second half of fuels.", request.Command, "fuelsSecondHalfRequest");
            _FuelsTotal = 0;
            AddRequest(request);
        }
        private void fuelsSecondHalfResponse(byte[] rawData, Request callerRequest)
        {
            if (_CancelTokenBootstrap.IsCancellationRequested) return;

            if (rawData == null)
            {
                protocolActionFailed("Fuels download failed: no data received.", callerRequest);
                return;
            }

            SSM("FuelsREQ:", rawData, "fuelsSecondHalfResponse");

            var remainingFrames = rawData.GetRemainingFrames(false);

            if (_FuelsTotal == 0) _FuelsTotal = remainingFrames;
            if (_FuelsTotal > 0)
                ProgressUpdater?.Invoke(e_ProgressType.Fuels, (int)(100d - 50d / _FuelsTotal * remainingFrames), LanguageManager.Instance[42]);

            switch (remainingFrames)
            {
                case 0:
                    addFuels(rawData, 32);

                    // The full list moves into the analyzer data only after the last frame of the
                    // second half. A failure part way leaves the stored fuels untouched.
                    AnalyzerDataProvider.AnalyzerData.FuelsAdd(_TemporaryFuels);
                    _TemporaryFuels.Clear();

                    // What follows depends on the path: the Xml path goes on to download records,
                    // bootstrap paths finish with Success, and the Fuels path calls the stored
                    // callback directly.
                    switch (callerRequest.SessionPath)
                    {
                        case Request.e_SessionPath.Xml:
                            downloadRecordsRequestSDK(callerRequest.SessionPath);
                            break;
                        case Request.e_SessionPath.SerialNumber:
                        case Request.e_SessionPath.Bootstrap:
                            StatusChanged(LibSessionManager.ExitCode.Success, callerRequest, callerRequest.SessionPath);
                            break;
                        case Request.e_SessionPath.Fuels:
                            _FuelsDownloadedResponse.Invoke(LibSessionManager.ExitCode.Success, callerRequest);
                            break;
                        default:
                            protocolActionFailed("Fuels download failed for session path: " + callerRequest.SessionPath, callerRequest);
                            break;
                    }
                    break;
                case int frames when frames >= 1 && frames <= 15:
                    keepFuelExcess(rawData, addFuels(rawData, 32));
                    break;
                default:
                    protocolActionFailed("Fuels download failed: unexpected remaining frames.", callerRequest);
                    break;
            }
        }
        /// <summary>
        /// Cuts the frame payload into 256-byte fuel records, first topping up any partial record
        /// from earlier frames. Returns the bytes left over. Example: 100 carried bytes and a
        /// 300-byte payload fill one record with 156 bytes and return 144.
        /// </summary>
        private int addFuels(byte[] rawData, int numberOffset)
        {
            int dataLeft = rawData.GetDataLength();

            int offset = Commands.HEADER_LENGTH;

            while (dataLeft + lastCopiedBytes >= 256)
            {
                if (lastCopiedBytes == 0) buffer = new byte[256];
                Array.Copy(rawData, offset, buffer, lastCopiedBytes, buffer.Length - lastCopiedBytes);
                dataLeft -= (buffer.Length - lastCopiedBytes);
                lastCopiedBytes = 0;
                // Sets the next read point from the end of the frame, so the payload must run to
                // the last byte of rawData.
                offset = (rawData.Length - dataLeft);
                var fuel = new Fuel(buffer);
                // Example: in the first half, the third record gets number 3 + 0 - 1 = 2. In the
                // second half the first record gets 1 + 32 - 1 = 32.
                fuel.Number = (byte)(currFuelRequest + numberOffset - 1); // 0-indexed
                _TemporaryFuels.Add(fuel);
                currFuelRequest++;
            }
            return dataLeft;
        }
        /// <summary>
        /// Saves the trailing dataLeft bytes at the start of a new buffer. addFuels then writes the
        /// rest of that record after them.
        /// </summary>
        private void keepFuelExcess(byte[] rawData, int dataLeft)
        {
            buffer = new byte[256];
            lastCopiedBytes = dataLeft;
            Array.Copy(rawData, rawData.Length - dataLeft, buffer, 0, dataLeft);
        }
        protected virtual void CurrentFuelRequest(Request.e_SessionPath sessionPath)
        {
            if(_CancelTokenBootstrap.IsCancellationRequested) return;

            // The stored fuel number is 0-based, while the request index here is 1-based. Above 32
            // it moves to the second half. Example: fuel 40 gives i = 41, a second-half request
            // with index 9.
            var i = (byte)(AnalyzerDataProvider.AnalyzerData.Configuration4.Combustible + 1);
            var requestIndex = i > 32 ? (byte)(i - 32) : i;

            var request = Request.New(Commands.FUEL_REQ(Commands.OPERATOR, i > 32, requestIndex), sessionPath);
            request.Action = CurrentFuelResponse;
            request.ActionFail = protocolActionFailed;
            lastCopiedBytes = 0;
            AddRequest(request);
        }
        /// <summary>
        /// Expects the whole single fuel in one frame; any remaining frames fail the session. The
        /// parsed fuel keeps the configured fuel number and is stored as the current fuel.
        /// </summary>
        protected virtual void CurrentFuelResponse(byte[] rawData, Request callerRequest)
        {
            if (_CancelTokenBootstrap.IsCancellationRequested) return;

            if (rawData == null)
            {
                protocolActionFailed("Current fuel download failed: no data received.", callerRequest);
                return;
            }

            if (ProgressUpdater != null)
                ProgressUpdater(e_ProgressType.Bootstrap, 80, LanguageManager.Instance[3115]);

            SSM("FuelREQ:", rawData, "CurrentFuelResponse");

            var remainingFrames = rawData.GetRemainingFrames(false);

            if (remainingFrames != 0)
            {
                protocolActionFailed("Current fuel download failed: unexpected remaining frames.", callerRequest);
                return;
            }

            int dataLeft = rawData.GetDataLength();

            int offset = Commands.HEADER_LENGTH;

            while (dataLeft + lastCopiedBytes >= 256)
            {
                if (lastCopiedBytes == 0) buffer = new byte[256];
                Array.Copy(rawData, offset, buffer, lastCopiedBytes, buffer.Length - lastCopiedBytes);
                dataLeft -= (buffer.Length - lastCopiedBytes);
                lastCopiedBytes = 0;
                offset = (rawData.Length - dataLeft);

                var fuel = new Fuel(buffer);
                fuel.Number = AnalyzerDataProvider.AnalyzerData.Configuration4.Combustible;
                AnalyzerDataProvider.AnalyzerData.FuelsAddCurrent(fuel);
            }

            // On the Xml path a snap session downloads the snap and any other goes on to records.
            // SerialNumber finishes with Success, and Bootstrap goes on to alarms, then operators,
            // then the derived PlowExtRequest.
            switch (callerRequest.SessionPath)
            {
                case Request.e_SessionPath.Xml when _Snap:
                    {
                        DownloadSnap(callerRequest.SessionPath);
                        break;
                    }
                case Request.e_SessionPath.Xml:
                    {
                        downloadRecordsRequestSDK(callerRequest.SessionPath);
                        break;
                    }
                case Request.e_SessionPath.SerialNumber:
                    StatusChanged(LibSessionManager.ExitCode.Success, callerRequest, callerRequest.SessionPath);
                    break;
                case Request.e_SessionPath.Bootstrap:
                    plowAlarmsRequests(callerRequest.SessionPath);
                    break;
                default:
                    protocolActionFailed("Current fuel download failed for session path: " + callerRequest.SessionPath, callerRequest);
                    break;
            }
        }
        #endregion

        #region INFOSERVICE
        protected virtual void DownloadInfoService()
        {
            if (_CancelTokenBootstrap.IsCancellationRequested) return;
            var request = Request.New(Commands.INFOSERVICE_ALL_REQ(Commands.OPERATOR), Request.e_SessionPath.InfoService);
            request.Action = infoserviceResponse;
            request.ActionFail = protocolActionFailed;
            AddRequest(request);
        }
        /// <summary>
        /// Reads 512 bytes after the header when the reply is long enough, otherwise the info
        /// service is built from zeros. A null reply or missing analyzer data ends without
        /// reporting any status.
        /// </summary>
        protected void infoserviceResponse(byte[] rawData, Request callerRequest)
        {
            if (rawData != null && AnalyzerDataProvider.AnalyzerData != null)
            {
                buffer = new byte[512];
                if (rawData.Length >= buffer.Length)
                {
                    Array.Copy(rawData, Commands.HEADER_LENGTH, buffer, 0, buffer.Length);
                }
                AnalyzerDataProvider.AnalyzerData.InfoService = new InfoService(buffer);
                StatusChanged(LibSessionManager.ExitCode.Success, callerRequest, Request.e_SessionPath.InfoService);
            }
        }
        #endregion
        #region REMOTECONTROL
        /// <summary>
        /// Remote lock, then pump off, then a configuration request through pumpResponse. A null
        /// reply to the lock fails the session.
        /// </summary>
        protected void remoteLockRequest(Request.e_SessionPath sessionPath)
        {
            if (_CancelTokenBootstrap.IsCancellationRequested) return;
            var request = Request.New(Commands.REMOTE_LOCK, sessionPath).SetPrivilege(Commands.OPERATOR);
            request.Action = (rawData, callerRequest) =>
            {
                if (_CancelTokenBootstrap.IsCancellationRequested) return;

                if (rawData != null)
                {
                    PumpOffRequest(callerRequest.SessionPath);
                    return;
                }

                protocolActionFailed("Local lock failed.", callerRequest);
            };
            request.ActionFail = protocolActionFailed;
            AddRequest(request);
        }
        protected void PumpOffRequest(Request.e_SessionPath sessionPath)
        {
            if (_CancelTokenBootstrap.IsCancellationRequested) return;
            var request = Request.New(Commands.PUMP_OFF, sessionPath).SetPrivilege(Commands.OPERATOR);
            request.Action = pumpResponse;
            request.ActionFail = protocolActionFailed;
            AddRequest(request);
        }
        protected void PumpOnRequest(Request.e_SessionPath sessionPath)
        {
            if (_CancelTokenBootstrap.IsCancellationRequested) return;
            var request = Request.New(Commands.PUMP_ON, sessionPath).SetPrivilege(Commands.OPERATOR);
            request.Action = pumpResponse;
            request.ActionFail = protocolActionFailed;
            AddRequest(request);
        }
        /// <summary>
        /// Both pump commands continue to the derived configuration request after a 500 ms blocking
        /// pause, so either pump step leads into a configuration read.
        /// </summary>
        private void pumpResponse(byte[] rawData, Request callerRequest)
        {
            if (_CancelTokenBootstrap.IsCancellationRequested) return;

            if (rawData != null)
            {
                Thread.Sleep(500); //wait for MCU to receive request

                configurationRequest(callerRequest.SessionPath);
                return;
            }

            protocolActionFailed("Pump on/off failed.", callerRequest);
        }
        #endregion
        #region ALARMSOPERATORS
        /// <summary>
        /// Bootstrap step that reports 85 percent progress and stores the alarm table. On success
        /// it moves on to operators. A null reply or missing data stops the chain without reporting
        /// a status.
        /// </summary>
        void plowAlarmsRequests(Request.e_SessionPath sessionPath)
        {
            if (_CancelTokenBootstrap.IsCancellationRequested) return;
            var request = Request.New(Commands.ALARMS_ALL_REQ, sessionPath).SetPrivilege(Commands.OPERATOR);
            request.Action = (rawData, callerRequest) =>
            {
                ProgressUpdater?.Invoke(e_ProgressType.Bootstrap, 85, LanguageManager.Instance[43]);
                if (rawData != null && AnalyzerDataProvider.AnalyzerData != null)
                {
                    buffer = new byte[512];
                    if (rawData.Length >= buffer.Length)
                    {
                        Array.Copy(rawData, Commands.HEADER_LENGTH, buffer, 0, buffer.Length);
                    }
                    AnalyzerDataProvider.AnalyzerData.UpdateAlarms(buffer);
                    plowOperatorsRequests(callerRequest.SessionPath);
                }
            };
            request.ActionFail = protocolActionFailed;
            AddRequest(request);
        }
        /// <summary>
        /// Unlike the other steps, this one does not check the cancellation token before queuing.
        /// It stores the operator table and hands over to PlowExtRequest.
        /// </summary>
        void plowOperatorsRequests(Request.e_SessionPath sessionPath)
        {
            var request = Request.New(Commands.OPERATORS_ALL_REQ, sessionPath).SetPrivilege(Commands.OPERATOR);
            request.Action = (rawData, callerRequest) =>
            {
                if (rawData != null && AnalyzerDataProvider.AnalyzerData != null)
                {
                    buffer = new byte[512];
                    if (rawData.Length >= buffer.Length)
                    {
                        Array.Copy(rawData, Commands.HEADER_LENGTH, buffer, 0, buffer.Length);
                    }
                    AnalyzerDataProvider.AnalyzerData.Operators = new Operators(buffer);
                    PlowExtRequest(callerRequest.SessionPath);
                }
            };
            request.ActionFail = protocolActionFailed;
            AddRequest(request);
        }
        #endregion
        #endregion
        protected abstract void PlowExtRequest(Request.e_SessionPath sessionPath);
        /// <summary>
        /// Every queued request restarts the throughput stopwatch and byte count. avoidDuplicates
        /// is passed on to the communication manager unchanged.
        /// </summary>
        protected void AddRequest(Request cmd, bool avoidDuplicates = false)
        {
            _Bps = Stopwatch.StartNew();
            _speedbytes = 0;

            _Comm.AddRequest(cmd, avoidDuplicates);
        }

        /// <summary>
        /// Single exit point for sessions. It records the exit code, disposes the request with the
        /// optional exception, and calls the callback for the session path. A path with no case
        /// here throws NotImplementedException.
        /// </summary>
        protected void StatusChanged(LibSessionManager.ExitCode exitCode, Request request, Request.e_SessionPath sessionPath, Exception ex = null, H2PeriodicStats h2Stats = null)
        {
            Status = exitCode;
            request?.Dispose(ex);

            switch (sessionPath)
            {
                case Request.e_SessionPath.Xml:
                    _StatusChangedXML?.Invoke(exitCode);
                    _StatusChangedXML = null;
                    break;
                case Request.e_SessionPath.SerialNumber:
                case Request.e_SessionPath.Bootstrap:
                    // Wakes StartBootstrap. Dropping the reference keeps a second status on the
                    // same path from releasing a semaphore that is already at its maximum of 1.
                    _SessionWaiter?.Release();
                    _SessionWaiter = null;
                    break;
                case Request.e_SessionPath.DownloadCurrentRecord:
                    _DownloadRecord1Response?.Invoke(exitCode, request);
                    break;
                case Request.e_SessionPath.DownloadAllRecords:
                    _DownloadRecordsAllResponse?.Invoke(exitCode, request);
                    break;
                case Request.e_SessionPath.DownloadOneRecordMobile:
                    _DownloadRecordMobileResponse?.Invoke(exitCode, request);
                    break;
                case Request.e_SessionPath.Snap:
                    _SnapResponse?.Invoke(exitCode, null, request);
                    break;
                case Request.e_SessionPath.UpdateConfig:
                    _ConfigurationUpdatedResponse?.Invoke(exitCode, request);
                    break;
                case Request.e_SessionPath.Fuels:
                    _FuelsDownloadedResponse?.Invoke(exitCode, request);
                    break;
                case Request.e_SessionPath.InfoService:
                    _InfoServiceDownloadedResponse?.Invoke(exitCode, request);
                    break;
                case Request.e_SessionPath.H2PeriodicCleanWaiting:
                case Request.e_SessionPath.H2Periodic:
                    _H2PeriodicResponse?.Invoke(exitCode, h2Stats, request);
                    break;
                case Request.e_SessionPath.H2DataLoggerPC:
                    _H2DataloggerPCResponse?.Invoke(0, exitCode, request);
                    break;
                case Request.e_SessionPath.H2DataLoggerPCAZWaiting:
                    _H2DataloggerPCAZWaitingResponse(0, 0, exitCode, request);
                    break;
                default:
                    throw new NotImplementedException("Session path not covered: " + sessionPath);
            }
        }

        /// <summary>
        /// Finishes an export after data has been parsed. With no file name, the saver runs with
        /// null and its result goes to _XmlChanged. An existing file gives FileAlreadyExists
        /// without saving, a throwing saver gives ErrorOnSavingFile, and a null saver gives
        /// ErrorOnExportingFile.
        /// </summary>
        protected void checkFile(Func<string, string> saver, Request callerRequest)
        {
            if (string.IsNullOrWhiteSpace(_XmlFilename))
            {
                if (saver != null)
                {
                    _XmlChanged?.Invoke(saver(null));
                    StatusChanged(LibSessionManager.ExitCode.Success, callerRequest, callerRequest.SessionPath);
                }
                else
                {
                    StatusChanged(LibSessionManager.ExitCode.ErrorOnExportingFile, callerRequest, callerRequest.SessionPath);
                }
            }
            else
            {
                if (System.IO.File.Exists(_XmlFilename))
                {
                    StatusChanged(LibSessionManager.ExitCode.FileAlreadyExists, callerRequest, callerRequest.SessionPath);
                }
                else
                {
                    if (saver != null)
                    {
                        try
                        {
                            _XmlChanged?.Invoke(saver(_XmlFilename));
                            StatusChanged(LibSessionManager.ExitCode.Success, callerRequest, callerRequest.SessionPath);
                        }
                        catch (Exception ex)
                        {
                            StatusChanged(LibSessionManager.ExitCode.ErrorOnSavingFile, callerRequest, callerRequest.SessionPath, ex);
                        }
                    }
                    else
                    {
                        StatusChanged(LibSessionManager.ExitCode.ErrorOnExportingFile, callerRequest, callerRequest.SessionPath);
                    }
                }
            }
        }

        /// <summary>
        /// Turns a failure reason into a ProtocolFailure status carrying an exception with that
        /// reason. A null request reports on the Xml path. Only H2 periodic paths also write an
        /// error log line.
        /// </summary>
        protected void protocolActionFailed(string reason, Request request, Exception ex = null, H2PeriodicStats h2Stats = null)
        {
            if (request is not null and { SessionPath: Request.e_SessionPath.H2Periodic or Request.e_SessionPath.H2PeriodicCleanWaiting })
            {
                E(ex, "Request rejected by analyzer due to reason: {0}", reason);
            }
            
            StatusChanged(LibSessionManager.ExitCode.ProtocolFailure, request, request?.SessionPath ?? Request.e_SessionPath.Xml, new Exception(reason), h2Stats);
        }

        /// <summary>
        /// Like protocolActionFailed, but with the caller's exit code. It reads request.SessionPath
        /// directly, so the request must not be null.
        /// </summary>
        protected void protocolActionFailedWithStatus(LibSessionManager.ExitCode exitcode, string reason, Request request)
        {
            StatusChanged(exitcode, request, request.SessionPath, new Exception(reason));
        }

        #region VERBOSE
        /// <summary>
        /// The logging helpers add the logged byte count to the throughput counter and prefix the
        /// caller member name and speed tag to each message.
        /// </summary>
        protected void SSM(string message, byte[] raw = null, [CallerMemberName] string caller = "SSM")
        {
            if (raw != null) _speedbytes += raw.Length;
            Logger.DS(caller + Bps + "> " + message, raw, 14, "Logs");
        }
        protected void SSM_ERR(string message, byte[] raw = null, Exception ex = null, [CallerMemberName] string caller = "SSM_ERR")
        {
            if (raw != null) _speedbytes += raw.Length;
            Logger.ES(caller + Bps + "> ErrorDescription: " + message, raw, ex, "Logs");
        }
        protected void SSM_W(string message, byte[] raw = null, [CallerMemberName] string caller = "SSM_W")
        {
            if (raw != null) _speedbytes += raw.Length;
            Logger.WS(caller + Bps + "> Context: " + message, raw, 14, "Logs");
        }
        protected void V(string template, params object[] props)
        {
            Logger.V("> " + template, props);
        }
        protected void E(Exception ex, string template, params object[] props)
        {
            Logger.E(ex, "ErrorDescription: " + template, props);
        }

        protected string Stringify(byte[] raw, int? cut = null)
        {
            return Utility.Stringify(raw, cut: cut);
        }
        #endregion
    }
}
