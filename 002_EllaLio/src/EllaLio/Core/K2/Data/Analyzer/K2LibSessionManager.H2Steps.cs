/*
 * Runs the timed H2 periodic cycle. It works out the current phase from the cycle stopwatch and
 * the configured phase lengths, and it chains analyzer replies so that each handler checks a
 * response and queues the next command. The handlers share h2MeasuredPerPeriodicStats, which holds
 * the displayed time, the stop flag and the cycle counters, along with savedConfig4 and
 * configuration4. Switching before autozero leads to pump-on. Clean waiting keeps polling
 * snapshots until cleaning is done and then writes configuration 4. The final switch-off restores
 * the saved configuration 4, and its write response moves on through H2PeriodicNextStep.
 */
using EllaLio.Core.Communication;
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.Data.Models;
using System;
using System.Diagnostics;
using static EllaLio.Core.Data.Analyzer.AnalyzerDataProvider;
using static EllaLio.Core.Data.Analyzer.DataStructs;

namespace EllaLio.Core.K2.Data.Analyzer
{
    public partial class K2LibSessionManager : KxSessionManager
    {
        private H2Steps H2GetCurrentStep(bool full_datalogger)
        {
            // With no stopwatch, the elapsed time cannot be measured, so the display is reset to
            // 00:00 and the step is Idle.
            if (h2CycleStopwatch is null)
            {
                SSM_W("H2 Periodic ERROR. No Stopwatch", null, nameof(Request.e_SessionPath.H2Periodic));
                h2MeasuredPerPeriodicStats.Minutes = "00";
                h2MeasuredPerPeriodicStats.Seconds = "00";
                return H2Steps.Idle;
            }
            // A manual stop takes priority over any time-based phase and ends the run as Done.
            if (h2MeasuredPerPeriodicStats.StopRequest == true)
            {
                SSM_W("H2 Periodic MANUAL STOP !", null, nameof(Request.e_SessionPath.H2Periodic));
                h2MeasuredPerPeriodicStats.Minutes = "00";
                h2MeasuredPerPeriodicStats.Seconds = "00";
                return H2Steps.Done;
            }
            // Milliseconds are truncated to whole seconds. For example, 125400 ms gives 125 s, so
            // minutes = 2 and the display shows "02" and "05".
            int seconds = (int)(h2CycleStopwatch.ElapsedMilliseconds / 1000);
            int minutes = seconds / 60;
            h2MeasuredPerPeriodicStats.Minutes = minutes.ToString().PadLeft(2, '0');
            h2MeasuredPerPeriodicStats.Seconds = (seconds - (minutes * 60)).ToString().PadLeft(2, '0');


            // This is the full cycle length. The L1/L2 clean and L2 phases count only in auto
            // gas-line mode. Once it has elapsed, the run is Done if the last cycle has been
            // reached; otherwise it reports autozero1 so that a new cycle can start.
            if (minutes >= H2ZERO_CAL_GAS_DURATION + h2DataloggerMinutes + (gasLine == GAS_LINE_ENUM.GAS_LINE_AUTO ? h2CleanL1L2Minutes + h2L2Minutes : 0) + h2CleanMinutes + h2PauseMinutes)
            {
                if (h2MeasuredPerPeriodicStats.CurrentCycle >= h2MeasuredPerPeriodicStats.TotalCycles)
                {
                    return H2Steps.Done;
                }
                else
                {
                    return H2Steps.autozero1;
                }
            }
            // The pause starts where the clean phase ends.
            if (h2PauseMinutes > 0)
            {
                if (minutes >= H2ZERO_CAL_GAS_DURATION + h2DataloggerMinutes + (gasLine == GAS_LINE_ENUM.GAS_LINE_AUTO ? h2CleanL1L2Minutes + h2L2Minutes : 0) + h2CleanMinutes)
                {
                    return H2Steps.Pause;
                }
            }
            if (h2CleanMinutes > 0)
            {
                if (minutes >= H2ZERO_CAL_GAS_DURATION + h2DataloggerMinutes + (gasLine == GAS_LINE_ENUM.GAS_LINE_AUTO ? h2CleanL1L2Minutes + h2L2Minutes : 0))
                {
                    return H2Steps.Clean;
                }
            }
            // In auto gas-line mode, L2 follows the L1/L2 clean. CleanL1L2 is returned only when
            // it has a nonzero length and the datalogger window has ended.
            if (gasLine == GAS_LINE_ENUM.GAS_LINE_AUTO)
            {
                if (minutes >= H2ZERO_CAL_GAS_DURATION + h2DataloggerMinutes + h2CleanL1L2Minutes)
                {
                    return H2Steps.L2;
                }
                if (h2CleanL1L2Minutes > 0 && minutes >= H2ZERO_CAL_GAS_DURATION + h2DataloggerMinutes)
                {
                    return H2Steps.CleanL1L2;
                }
            }


            // The autozero steps are spaced h2AutozeroMinutes apart. When full_datalogger is true,
            // every boundary from the first one onward reports Datalogger instead of autozero2 or
            // autozero3.
            if (minutes >= h2AutozeroMinutes * 3)
            {
                return H2Steps.Datalogger;
            }
            if (minutes >= h2AutozeroMinutes * 2)
            {
                if (!full_datalogger) return H2Steps.autozero3;
                return H2Steps.Datalogger;
            }

            if (minutes >= h2AutozeroMinutes)
            {
                if (!full_datalogger) return H2Steps.autozero2;
                return H2Steps.Datalogger;
            }

            return H2Steps.autozero1;
        }

        /// <summary>
        /// This handles the reply to the final switch-off and then restores the analyzer
        /// configuration that was in place before the run.
        /// </summary>
        protected void H2PeriodicFinalSwitchOffResponse(byte[] rawData, Request callerRequest)
        {
            try
            {
                V("H2 Periodic final switch OFF : {0}", Stringify(rawData));

                // A non-ACK reply is only logged and processing continues. A null reply or one
                // shorter than two bytes skips this check.
                if (rawData?.Length >= 2 && rawData[1] != (byte)Commands.ACK_NACK.ACK)
                {
                    E(null, "H2 Periodic final switch OFF wrong protocol", Stringify(rawData));
                }


                // Four saved fields are copied back into the shared AnalyzerData configuration 4
                // before it is serialized and written to RAM. H2PeriodicWriteResponse then
                // continues the sequence.
                if (savedConfig4 != null)
                {
                    // Restore configuration 4 in  Analyzer
                    V("H2 Periodic Restore K2 Configuration 4");
                    AnalyzerDataProvider.AnalyzerData.Configuration4K2.AutozeroTimeSec = savedConfig4.AutozeroTimeSec;
                    AnalyzerDataProvider.AnalyzerData.Configuration4K2.AutozeroAuto = savedConfig4.AutozeroAuto;
                    AnalyzerDataProvider.AnalyzerData.Configuration4K2.DataloggerAutocleanTime = savedConfig4.DataloggerAutocleanTime;
                    AnalyzerDataProvider.AnalyzerData.Configuration4K2.GasLineSwitchMode = savedConfig4.GasLineSwitchMode;
                    Request request = Request.New(Commands.H2WriteConfigurationRAM(Commands.OPERATOR, AnalyzerDataProvider.AnalyzerData.Configuration4K2.ToRawByte(), (byte)Commands.CONFIGURATION_RAM.CONFIG4), callerRequest.SessionPath);
                    request.Action = H2PeriodicWriteResponse;
                    request.ActionFail = protocolActionFailed;
                    V("H2 Periodic Send K2 Configuration 4 AutozeroTimeSec {0} | AutozeroAuto {1} | DataloggerAutocleanTime {2} | GasLineSwitchMode {3}", AnalyzerDataProvider.AnalyzerData.Configuration4K2.AutozeroTimeSec, AnalyzerDataProvider.AnalyzerData.Configuration4K2.AutozeroAuto, AnalyzerDataProvider.AnalyzerData.Configuration4K2.DataloggerAutocleanTime, AnalyzerDataProvider.AnalyzerData.Configuration4K2.GasLineSwitchMode);
                    AddRequest(request, false);
                }
                else
                {
                    V("H2 Periodic Can't restore Configuration 4");
                    // Without a saved configuration there is nothing to write, so the switch-off
                    // reply goes straight to the write handler to continue.
                    H2PeriodicWriteResponse(rawData, callerRequest);
                }

            }
            catch (Exception ex)
            {
                protocolActionFailed("H2PeriodicFinalSwitchOffResponse : " + ex.Message, callerRequest, ex, h2MeasuredPerPeriodicStats);
            }
        }

        private void H2PeriodicWriteResponse(byte[] rawData, Request callerRequest)
        {
            try
            {
                V("H2 Periodic Write OK: {0}", Stringify(rawData));

                // A second byte other than 41 is logged as a protocol error, but the sequence
                // still moves on to the next step.
                if (rawData?.Length >= 2 && rawData[1] != 41)
                {
                    E(null, "H2 Periodic Write wrong protocol", Stringify(rawData));
                }

                V("H2 Periodic next step...");
                H2PeriodicNextStep(callerRequest);
            }
            catch (Exception ex)
            {
                protocolActionFailed("H2PeriodicWriteResponse : " + ex.Message, callerRequest, ex, h2MeasuredPerPeriodicStats);
            }
        }

        /// <summary>
        /// This polls datalogger snapshots until the analyzer reports that cleaning is done, and
        /// then pushes the periodic clean time into configuration 4.
        /// </summary>
        private void H2PeriodicCleanWaitingResponse(K2DataOutput cleanWaitingResponse, Request callerRequest)
        {
            try
            {
                V("H2 Periodic H2PeriodicCleanWaitingResponse...{0}", cleanWaitingResponse);
                if (cleanWaitingResponse != null)
                {
                    // The clean time is stored in seconds as a ushort. For example, h2CleanMinutes
                    // = 3 is written as 180.
                    if (cleanWaitingResponse.DataLoggerSample.CleanDone())
                    {
                        configuration4.DataloggerAutocleanTime = (ushort)(h2CleanMinutes * 60);
                        Request request = Request.New(Commands.H2WriteConfigurationRAM(Commands.OPERATOR, configuration4.ToRawByte(), (byte)Commands.CONFIGURATION_RAM.CONFIG4), Request.e_SessionPath.H2Periodic);
                        request.Action = H2PeriodicPresetCfg4WriteResponse;
                        request.ActionFail = protocolActionFailed;
                        V("H2 Periodic Send New Configuration 4 AutozeroTimeSec {0} | AutozeroAuto {1} | DataloggerAutocleanTime {2} | GasLineSwitchMode {3}", configuration4.AutozeroTimeSec, configuration4.AutozeroAuto, configuration4.DataloggerAutocleanTime, configuration4.GasLineSwitchMode);
                        AddRequest(request, false);
                    }
                    else
                    {
                        V("H2 Periodic CleanWaiting...");
                        // This blocks the calling thread for 500 ms before requesting another
                        // snapshot under the CleanWaiting session path. A null response is retried
                        // in the same way.
                        System.Threading.Thread.Sleep(500);
                        DownloadSnap(Request.e_SessionPath.H2PeriodicCleanWaiting);
                    }
                }
                else
                {
                    V("H2 Periodic CleanWaiting...");
                    System.Threading.Thread.Sleep(500);
                    DownloadSnap(Request.e_SessionPath.H2PeriodicCleanWaiting);
                }
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, this one passes no caller request to the failure
                // handler.
                protocolActionFailed("DatalogReceived : " + ex.Message, null, ex, h2MeasuredPerPeriodicStats);
            }
        }

        /// <summary>
        /// After the switch reply is checked, this queues pump-on with operator privilege under the
        /// caller's session path. A non-ACK reply is logged but does not stop the request.
        /// </summary>
        protected void H2PeriodicSwitchBeforeAZResponse(byte[] rawData, Request callerRequest)
        {
            try
            {
                V("H2 Periodic Switch BTW-EXT : {0}", Stringify(rawData));

                if (rawData?.Length >= 2 && rawData[1] != (byte)Commands.ACK_NACK.ACK)
                {
                    E(null, "H2 Periodic Switch BTW-EXT wrong protocol", Stringify(rawData));
                }

                V("H2 Periodic Switch BTW-EXT OK {0} -> {1}", h2MeasuredPerPeriodicStats.CurrentCycle, h2MeasuredPerPeriodicStats.TotalCycles);

                Request request = Request.New(Commands.PUMP_ON, callerRequest.SessionPath).SetPrivilege(Commands.OPERATOR);
                request.Action = H2PeriodicPumpOnResponse;
                request.ActionFail = protocolActionFailed;
                AddRequest(request, false);
            }
            catch (Exception ex)
            {
                protocolActionFailed("H2PeriodicSwitchBeforeAZResponse : " + ex.Message, callerRequest, ex, h2MeasuredPerPeriodicStats);
            }
        }
    }
}
