/*
 * Drives a K2 analyzer's memory-slot download and H2 protocol sequences as chains of requests.
 * Each step builds a Request, sets Action to the next handler and ActionFail to
 * protocolActionFailed, and queues it with AddRequest, so control advances only when an answer
 * arrives. For memory slots, the tail of each sample's analysis is sent to get its calculation, a
 * two-frame answer is joined in tmpNode, the sample is stored and _dataStorageID moves to the next
 * slot. For H2, test parameters are stored in fields, a cleaning configuration is written and each
 * answer byte is checked before the snapshot download; _DLPC_pause aborts the chain at its next
 * answer.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using EllaLio.Core.Communication;
using EllaLio.Core.Communication.Exceptions;
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.K2.Report;
using EllaLio.Core.Data.Models;

using SetPool;
using EllaLio.Core.Logs;
using EllaLio.Core.Instrument;
using MITEVEX.Utility.Core;


using MITEVEX.VCom;

using static EllaLio.Core.Communication.Commands;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Security.Cryptography;
using MITEVEX.Utility.Core.Extensions;
using MITEVEX.Utility.Core.Utils;
using EllaLio.Core.Processor.Data.ModalCalibration;

namespace EllaLio.Core.K2.Data.Analyzer
{
    public partial class K2LibSessionManager : KxSessionManager
    {
        #region Memory slot calculations

        /// <summary>
        /// With no current sample the slot is skipped by advancing the storage ID. Otherwise the
        /// calculation is requested before the sample is stored.
        /// </summary>
        private void ReadSampleAnalysis(byte[] response, Request previousRequest)
        {
            if (_sample == null)
            {
                _dataStorageID++;
                DownloadNextMemorySlot(previousRequest);
            }
            else
            {
                RequestSampleCalculation(previousRequest);
            }
        }

        /// <summary>
        /// Sends the analysis bytes from offset 512 onward as the calculation query. A 600-byte
        /// analysis, for example, sends 88 bytes, and exactly 512 bytes sends an empty array.
        /// Anything shorter fails the protocol, and a null serialisation skips the slot.
        /// </summary>
        private void RequestSampleCalculation(Request previousRequest)
        {
            byte[] analysis = _sample.Analysis.ToRawByte();
            if (analysis == null)
            {
                _dataStorageID++;
                DownloadNextMemorySlot(previousRequest);
                return;
            }

            if (analysis.Length < 512)
            {
                protocolActionFailed("Sample analysis too short", previousRequest, null, null);
                return;
            }

            byte[] calculationData = new byte[analysis.Length - 512];
            Array.Copy(analysis, 512, calculationData, 0, analysis.Length - 512);

            Request calculationRequest = new Request(null, Request.e_SessionPath.Xml);
            // The slot number is taken from the memory slot at _dataStorageID, so that ID must
            // still point at the slot being processed.
            calculationRequest.Command = new GetCalculationOperation(AnalyzerDataProvider.AnalyzerData.MemorySlots[_dataStorageID].Number, 1, calculationData).GetWriteCommand();
            calculationRequest.Command[PRIVILEGES_LEVEL_INDEX] = OPERATOR;
            calculationRequest.Action = CalculationReceived;
            calculationRequest.ActionFail = protocolActionFailed;
            AddRequest(calculationRequest, false);
        }

        /// <summary>
        /// Handles each frame of the calculation answer. Missing data, slots or sample skip to the
        /// next slot. A length field below HEADER_LENGTH, or longer than the bytes after the
        /// header, fails the protocol.
        /// </summary>
        private void CalculationReceived(byte[] response, Request previousRequest)
        {
            if (response == null
                || AnalyzerDataProvider.AnalyzerData.MemorySlots == null
                || _sample == null
                || AnalyzerDataProvider.AnalyzerData.MemorySlots[_dataStorageID].Samples == null)
            {
                _dataStorageID++;
                DownloadNextMemorySlot(previousRequest);
                return;
            }

            int remainingFrames = CommunicationUtils.GetRemainingFrames(response, false);
            int dataLength = CommunicationUtils.GetDataLength(response);
            if (dataLength < HEADER_LENGTH || response.Length - HEADER_LENGTH < dataLength)
            {
                protocolActionFailed("Invalid calculation frame length", previousRequest, null, null);
                return;
            }

            if (remainingFrames != 0)
            {
                // First frame of the calculation, wait for the next one
                tmpNode = new byte[1024];
                // A first frame that does not fit the 1024-byte buffer is refused, and the buffer
                // is cleared so no partial data is reused.
                if (dataLength > tmpNode.Length)
                {
                    tmpNode = null;
                    protocolActionFailed("Invalid calculation frame length", previousRequest, null, null);
                    return;
                }
                Array.Copy(response, HEADER_LENGTH, tmpNode, 0, dataLength);
                // tmpNodeLength marks where the final frame is appended. A later non-final frame
                // would start a fresh buffer, so only one non-final frame is joined to the final
                // one.
                tmpNodeLength = dataLength;
                return;
            }

            // A final frame with nothing buffered stores the sample without setting a calculation.
            // Otherwise both frames must fit in 1024 bytes: with 700 bytes buffered, at most 324
            // more are accepted.
            if (tmpNode != null)
            {
                if (dataLength > tmpNode.Length - tmpNodeLength)
                {
                    tmpNode = null;
                    protocolActionFailed("Invalid calculation frame length", previousRequest, null, null);
                    return;
                }
                Array.Copy(response, HEADER_LENGTH, tmpNode, tmpNodeLength, dataLength);
                // The calculation is parsed from the whole 1024-byte buffer, including the zero
                // bytes after the received data.
                Calculation calculation = new K2Calculation(tmpNode);
                _sample.Calculation = calculation;
            }
            // The sample is stored in the current slot before the ID advances and the next slot is
            // requested.
            AnalyzerDataProvider.AnalyzerData.MemorySlots[_dataStorageID].Samples.Add((MemorySlotSampleLib)_sample);
            _dataStorageID++;
            DownloadNextMemorySlot(previousRequest);
            tmpNode = null;
        }

        /// <summary>
        /// Exports only when at least one analysis was counted, and an empty download reports
        /// NoAnalysisFound. Any exception while building or checking the file reports
        /// ErrorOnExportingFile with the exception attached.
        /// </summary>
        private void ExportXml(int analysisCount, Request previousRequest)
        {
            try
            {
                if (analysisCount > 0)
                {
                    Func<string, string> xmlSaver = K2SdkConsoleXmlSaver.CreateSaver(AnalyzerDataProvider.AnalyzerData, AnalyzerDataProvider.AnalyzerData.MemorySlots);
                    checkFile(xmlSaver, previousRequest);
                }
                else
                {
                    StatusChanged(ExitCode.NoAnalysisFound, previousRequest, previousRequest.SessionPath, null, null);
                }
            }
            catch (Exception ex)
            {
                StatusChanged(ExitCode.ErrorOnExportingFile, previousRequest, previousRequest.SessionPath, ex, null);
            }
        }

        #endregion

        #region H2 periodic

        /// <summary>
        /// Stores the H2 periodic test parameters and starts the H2 periodic protocol sequence.
        /// </summary>
        public void StartH2Periodic(Action<ExitCode, H2PeriodicStats, Request> H2PeriodicResponse, ushort testDataVRR, GAS_LINE_ENUM H2PeriodicStartGasLine,
                                     ushort calibrationLength, ushort l1tl, ushort l1l2c, ushort l2tl, ushort cl, ushort p, ushort numberOfCycles, string csvPath)
        {
            // Marks the session as running and resets the sample stopwatch, the global stopwatch
            // and the statistics before the sequence starts. The statistics start at the idle
            // step, with the cycle count from numberOfCycles and the CSV path.
            Status = ExitCode.Running;
            _SampleDelay = new Stopwatch();
            _H2PeriodicStatistics = new H2PeriodicStats(H2Steps.Idle, 0, numberOfCycles, null, null, 0, false, false, false, false, csvPath);
            _H2PeriodicResponse = H2PeriodicResponse;
            _gasLineDelay = testDataVRR;
            _H2PeriodicStartGasLine = H2PeriodicStartGasLine;
            _calibrationLength = calibrationLength;
            // The short parameter names map to fields: l1tl to _purgeLineDelay, l1l2c to
            // _H2cycleLength, l2tl to _purgeL2Delay, cl to _analysisDelay and p to
            // _numberOfCycles. numberOfCycles only seeds the statistics.
            _purgeLineDelay = l1tl;
            _H2cycleLength = l1l2c;
            _purgeL2Delay = l2tl;
            _analysisDelay = cl;
            _numberOfCycles = p;
            // Clears both saved configuration copies so nothing from an earlier run is carried
            // over.
            _K2Configuration4H2Periodic_mainSet = null;
            _K2Configuration4H2Periodic_channelSet = null;
            _globalTimer = new Stopwatch();

            Log.WriteDEBUG("StartH2Periodic: gasLineDelay {0} _H2PeriodicStartGasLine {1} calibrationLength {2}",
                _gasLineDelay, _H2PeriodicStartGasLine, _calibrationLength);

            ProtocolActions(Request.e_SessionPath.H2Periodic);
        }

        /// <summary>
        /// Only raises StopRequest on the current statistics; no command is sent from here. When no
        /// statistics exist, nothing happens.
        /// </summary>
        public void StopH2Periodic()
        {
            Log.WriteDEBUG("StopH2Periodic");
            if (_H2PeriodicStatistics != null)
                _H2PeriodicStatistics.StopRequest = true;
        }

        #endregion

        #region H2 PC Datalogger

        /// <summary>
        /// Begins the PC datalogger run with the cleaning step. It clears the saved configuration
        /// copies and the pause flag, then CleanConf writes the cleaning configuration on the
        /// H2DataLoggerPC path.
        /// </summary>
        public void StartH2DataloggerPC(Action<ushort, ExitCode, Request> H2DlPcResponse)
        {
            Status = ExitCode.Running;
            _H2DataloggerPCResponse = H2DlPcResponse;
            _K2Configuration4H2Periodic_mainSet = null;
            _K2Configuration4H2Periodic_channelSet = null;
            _DLPC_pause = false;
            Log.WriteDEBUG("StartH2_DLPC");
            CleanConf(Request.e_SessionPath.H2DataLoggerPC);
        }

        /// <summary>
        /// Sets the pause flag and nothing else. CleanSet, CleanOperation and AutozeroSet check the
        /// flag when their next answer arrives and fail the chain there.
        /// </summary>
        public void StopH2DataloggerPC()
        {
            Log.WriteDEBUG("StopH2_DLPC");
            _DLPC_pause = true;
        }

        /// <summary>
        /// Skips the cleaning chain and goes straight to the snapshot download on the auto-zero
        /// waiting path.
        /// </summary>
        public void StartH2DataloggerPCAutoZeroWaiting(Action<ushort, long, ExitCode, Request> snapAZWaitingResponse)
        {
            Status = ExitCode.Running;
            _H2DataloggerPCAZWaitingResponse = snapAZWaitingResponse;
            _DLPC_pause = false;
            Log.WriteDEBUG("H2_DataloggerPCAZWaiting");
            DownloadSnap(Request.e_SessionPath.H2DataLoggerPCAZWaiting);
        }

        /// <summary>
        /// Writes the configuration used to clean the datalogger
        /// </summary>
        public void CleanConf(Request.e_SessionPath SPTarget)
        {
            try
            {
                // Autoclean time written into the configuration for the cleaning step.
                ushort autocleanTime = 3;
                Log.WriteDEBUG("Trying to clean" + autocleanTime.ToString());

                // Prepare config for flush
                _K2Configuration4H2Periodic_channelSet = AnalyzerDataProvider.AnalyzerData.Configuration4K2.Copy() as K2Configuration4;

                // From here the live configuration is modified. The copy above must therefore be
                // taken first, so it keeps the settings as they were before cleaning.
                AnalyzerDataProvider.AnalyzerData.Configuration4K2.DataloggerAutocleanTime = autocleanTime;

                // Temp disable Gaz diretion during clean
                if (AnalyzerDataProvider.AnalyzerData.Configuration4K2.GasLineSwitchMode == EllaLio.Core.Instrument.GAS_LINE_ENUM.GAS_LINE_AUTO)
                {
                    Log.WriteDEBUG("Force GAS LINE OFF for CLEAN");
                    // Only the automatic gas line mode is switched off; any other mode is written
                    // unchanged.
                    AnalyzerDataProvider.AnalyzerData.Configuration4K2.GasLineSwitchMode = EllaLio.Core.Instrument.GAS_LINE_ENUM.GAS_LINE_OFF;
                }
                // The whole modified configuration is written to RAM with OPERATOR privilege on
                // the caller's session path, and the later steps reuse that path.
                Request analyzerWriteRequest = Request.New(Commands.H2WriteConfigurationRAM(
                                                        OPERATOR,
                                                        AnalyzerDataProvider.AnalyzerData.Configuration4K2.ToRawByte(),
                                                        5), SPTarget);

                // Init configs sequence
                Log.WriteDEBUG("Write K2 7604 config for clean: dlc = {0} ; gls = {1}",
                    AnalyzerDataProvider.AnalyzerData.Configuration4K2.DataloggerAutocleanTime,
                    AnalyzerDataProvider.AnalyzerData.Configuration4K2.GasLineSwitchMode);
                analyzerWriteRequest.Action = CleanSet;
                analyzerWriteRequest.ActionFail = protocolActionFailed;
                AddRequest(analyzerWriteRequest, false);
            }
            catch (Exception ex)
            {
                // Any exception while preparing or queuing the write fails the protocol without a
                // request.
                protocolActionFailed("ERROR in StopH2Periodic: " + ex.Message, null, ex, _H2PeriodicStatistics);
            }
        }

        /// <summary>
        /// First answer of the cleaning chain. If the pause flag is set, the chain ends here.
        /// Otherwise the byte at index 1 must equal 41 before CLEAN_SET is sent; a short or
        /// different answer is reported as missing operator privilege.
        /// </summary>
        private void CleanSet(byte[] response, Request previousRequest)
        {
            try
            {
                Log.WriteDEBUG("H2_periodic_CleanSet: Response:{0}", Stringify(response));
                if (_DLPC_pause)
                    throw new Exception("H2 datalogger PC stopped");

                if (response != null && response.Length > 1 && response[1] == 41)
                {
                    // set management
                    Request analyzerCommandRequest = Request.New(CLEAN_SET(), previousRequest.SessionPath); // flush
                    analyzerCommandRequest.Action = CleanOperation;
                    analyzerCommandRequest.ActionFail = protocolActionFailed;
                    AddRequest(analyzerCommandRequest, false);
                }
                else
                {
                    protocolActionFailed("Operator privilege needed to clean", previousRequest, null, _H2PeriodicStatistics);
                }
            }
            catch (Exception ex)
            {
                protocolActionFailed("ERROR in CleanSet:" + ex.Message, previousRequest, ex, _H2PeriodicStatistics);
            }
        }

        /// <summary>
        /// Second answer of the cleaning chain. Byte 1 must equal 56 for the clean to count as
        /// done, and then the snapshot download continues on the same session path. An exception
        /// here is reported without the request.
        /// </summary>
        private void CleanOperation(byte[] response, Request previousRequest)
        {
            try
            {
                Log.WriteDEBUG("H2_periodic_CleanOperation: Response:{0}", response);
                if (_DLPC_pause)
                    throw new Exception("H2 datalogger PC stopped");

                if (response != null && response.Length > 1 && response[1] == 56)
                {
                    Log.WriteDEBUG("Clean done");
                    DownloadSnap(previousRequest.SessionPath);
                }
                else
                {
                    protocolActionFailed("Operator privilege needed to clean", previousRequest, null, _H2PeriodicStatistics);
                }
            }
            catch (Exception ex)
            {
                protocolActionFailed("ERROR in CleanOperation:" + ex.Message, null, ex, _H2PeriodicStatistics);
            }

        }        

        

        /// <summary>
        /// Applies the same byte-1 check against 41 as CleanSet. It then blocks the handling thread
        /// for one second before sending AUTOZERO_SET(false), whose answer goes to
        /// AutozeroOperation.
        /// </summary>
        private void AutozeroSet(byte[] response, Request previousRequest)
        {
            try
            {
                Log.WriteDEBUG("H2_periodic_AutozeroSet: Response:{0}", Stringify(response));
                if (_DLPC_pause)
                    throw new Exception("H2 datalogger PC stopped");

                if (response != null && response.Length > 1 && response[1] == 41)
                {
                    Log.WriteDEBUG("Autozero requested");
                    Thread.Sleep(1000);
                    // set management
                    Request analyzerCommandRequest = Request.New(AUTOZERO_SET(false), previousRequest.SessionPath); // Autozero
                    analyzerCommandRequest.Action = AutozeroOperation;
                    analyzerCommandRequest.ActionFail = protocolActionFailed;
                    AddRequest(analyzerCommandRequest, false);

                }
                else
                {
                    protocolActionFailed("Operator privilege needed to Autozero", previousRequest, null, _H2PeriodicStatistics);
                }
            }
            catch (Exception ex)
            {
                protocolActionFailed("ERROR in AutozeroSet:" + ex.Message, previousRequest, ex, _H2PeriodicStatistics);
            }

        }
        #endregion
    }
}
