/*
 * Handles device replies in the periodic H2 measurement sequence as a chain of callbacks. Most
 * handlers log the reply and check its second byte against the code expected for that command,
 * reporting a mismatch through E. Each handler then either queues the next command, with the
 * following handler as its Action, or hands control back to H2PeriodicNextStep. Every queued
 * request reuses the caller's SessionPath and sends failures to protocolActionFailed, and every
 * exception caught in a handler goes there too, together with the shared
 * h2MeasuredPerPeriodicStats. Autozero-off is reached two ways: after PUMP_ON, which also starts
 * the cycle stopwatch, and by a retry path that does not start it.
 */
using EllaLio.Core.Communication;
using EllaLio.Core.Data.Models;
using MITEVEX.Lang;
using System;
using System.Diagnostics;
using EllaLio.Core.Data.Analyzer;

namespace EllaLio.Core.K2.Data.Analyzer
{
    public partial class K2LibSessionManager : KxSessionManager
    {
        /// <summary>
        /// Runs after PUMP_ON and expects 53 at index 1; a null or one-byte reply fails the same
        /// check, because the length test short-circuits before the index is read.
        /// </summary>
        protected void H2PeriodicPumpOnResponse(byte[] rawData, Request callerRequest)
        {
            try
            {
                V("H2PeriodicPumpOnResponse <= {0}", Stringify(rawData));
                if (rawData == null || rawData.Length < 2 || rawData[1] != 53)
                {
                    E(null, "PUMP_ON request failed with answer: {0}", Stringify(rawData));
                }
                V("PUMP_ON succeeded, cycle {0}/{1}", h2MeasuredPerPeriodicStats.CurrentCycle, h2MeasuredPerPeriodicStats.TotalCycles);

                // Queues autozero-off next, and its reply is handled by
                // H2PeriodicAutozeroStartResponse.
                var req = Request.New(Commands.AUTOZERO_SET(false), callerRequest.SessionPath);
                req.Action = H2PeriodicAutozeroStartResponse;
                req.ActionFail = protocolActionFailed;
                AddRequest(req);
            }
            catch (Exception ex)
            {
                protocolActionFailed("H2PeriodicPumpOnResponse failed: " + ex.Message, callerRequest, ex, h2MeasuredPerPeriodicStats);
            }
        }

        protected void H2PeriodicAutozeroStartResponse(byte[] rawData, Request callerRequest)
        {
            try
            {
                V("H2PeriodicAutozeroStartResponse <= {0}", Stringify(rawData));
                if (rawData == null || rawData.Length < 2 || rawData[1] != 55)
                {
                    E(null, "AUTOZERO_SET(false) request failed with answer: {0}", Stringify(rawData));
                }
                V("AUTOZERO_SET(false) succeeded, cycle {0}/{1}", h2MeasuredPerPeriodicStats.CurrentCycle, h2MeasuredPerPeriodicStats.TotalCycles);

                // The cycle stopwatch starts only here, after the autozero-off reply, so the pump
                // and autozero round trips fall outside the cycle's timing.
                h2CycleStopwatch = Stopwatch.StartNew();

                H2PeriodicNextStep(callerRequest);
            }
            catch (Exception ex)
            {
                protocolActionFailed("H2PeriodicAutozeroStartResponse failed: " + ex.Message, callerRequest, ex, h2MeasuredPerPeriodicStats);
            }
        }

        /// <summary>
        /// Retry path: the reply is logged but its bytes are not checked, and autozero-off is
        /// requested again with H2PeriodicAutozeroRetryStartResponse as its handler.
        /// </summary>
        protected void H2PeriodicAutozeroRetryStopResponse(byte[] rawData, Request callerRequest)
        {
            try
            {
                V("H2PeriodicAutozeroRetryStopResponse <= {0}", Stringify(rawData));
                V("H2PeriodicAutozeroRetryStopResponse succeeded, cycle {0}/{1}, setting autozero", h2MeasuredPerPeriodicStats.CurrentCycle, h2MeasuredPerPeriodicStats.TotalCycles);
                var req = Request.New(Commands.AUTOZERO_SET(false), callerRequest.SessionPath);
                req.Action = H2PeriodicAutozeroRetryStartResponse;
                req.ActionFail = protocolActionFailed;
                AddRequest(req);
            }
            catch (Exception ex)
            {
                protocolActionFailed("H2PeriodicAutozeroRetryStopResponse failed: " + ex.Message, callerRequest, ex, h2MeasuredPerPeriodicStats);
            }
        }

        protected void H2PeriodicAutozeroRetryStartResponse(byte[] rawData, Request callerRequest)
        {
            try
            {
                V("H2PeriodicAutozeroRetryStartResponse <= {0}", Stringify(rawData));
                V("H2PeriodicAutozeroRetryStartResponse succeeded, cycle {0}/{1}", h2MeasuredPerPeriodicStats.CurrentCycle, h2MeasuredPerPeriodicStats.TotalCycles);
                // Unlike H2PeriodicAutozeroStartResponse, this leaves h2CycleStopwatch untouched,
                // so a retry keeps the elapsed time of the current cycle.
                H2PeriodicNextStep(callerRequest);
            }
            catch (Exception ex)
            {
                protocolActionFailed("H2PeriodicAutozeroRetryStartResponse failed: " + ex.Message, callerRequest, ex, h2MeasuredPerPeriodicStats);
            }
        }
        /// <summary>
        /// Takes one snapshot for the current cycle; rawData is never read.
        /// </summary>
        private void H2PeriodicTakeSample(byte[] rawData, Request req)
        {
            try
            {
                // The format indices are out of order: #{4} is Samples, {2}/{3} is the cycle, and
                // the threshold shows Seconds, then Minutes.
                V("H2PeriodicNextStep - #{4}, cycle {2}/{3}, th: {1}s/{0}s",
                    h2MeasuredPerPeriodicStats.Minutes, h2MeasuredPerPeriodicStats.Seconds, h2MeasuredPerPeriodicStats.CurrentCycle, h2MeasuredPerPeriodicStats.TotalCycles,
                    h2MeasuredPerPeriodicStats.Samples);

                // SaveToCSV is set before DownloadSnap is called.
                h2MeasuredPerPeriodicStats.SaveToCSV = true;

                // take sample
                DownloadSnap(req.SessionPath);

                // The sample stopwatch restarts once the download has been requested, which resets
                // the interval to the next sample, and Samples counts the snapshots taken; if
                // DownloadSnap throws, neither step runs.
                h2SampleStopwatch.Restart();
                h2MeasuredPerPeriodicStats.Samples++;
            }
            catch (Exception ex)
            {
                protocolActionFailed("H2PeriodicNextStep failed: " + ex.Message, req, ex, h2MeasuredPerPeriodicStats);
            }
        }

        protected void H2PeriodicSwitchResponse(byte[] rawData, Request callerRequest)
        {
            try
            {
                V("H2PeriodicSwitchResponse <= {0}", Stringify(rawData));
                // 57 is the same reply code that H2PeriodicSwitchBeforeCleanResponse expects for
                // SWITCH.
                if (rawData == null || rawData.Length < 2 || rawData[1] != 57)
                {
                    E(null, "SWITCH request failed with answer: {0}", Stringify(rawData));
                }

                H2PeriodicNextStep(callerRequest);
            }
            catch (Exception ex)
            {
                protocolActionFailed("H2PeriodicSwitchResponse failed: " + ex.Message, callerRequest, ex, h2MeasuredPerPeriodicStats);
            }
        }

        /// <summary>
        /// Checks the same SWITCH reply as H2PeriodicSwitchResponse, but chains CLEAN_SET instead
        /// of returning to H2PeriodicNextStep.
        /// </summary>
        protected void H2PeriodicSwitchBeforeCleanResponse(byte[] rawData, Request callerRequest)
        {
            try
            {
                V("H2PeriodicSwitchBeforeCleanResponse <= {0}", Stringify(rawData));
                if (rawData == null || rawData.Length < 2 || rawData[1] != 57)
                {
                    E(null, "SWITCH request failed with answer: {0}", Stringify(rawData));
                }
                V("SWITCH succeeded, cycle {0}/{1}, switching to valve", h2MeasuredPerPeriodicStats.CurrentCycle, h2MeasuredPerPeriodicStats.TotalCycles);

                var req = Request.New(Commands.CLEAN_SET(), callerRequest.SessionPath);
                req.Action = H2PeriodicCleanResponse;
                req.ActionFail = protocolActionFailed;
                AddRequest(req);
            }
            catch (Exception ex)
            {
                protocolActionFailed("H2PeriodicSwitchResponse failed: " + ex.Message, callerRequest, ex, h2MeasuredPerPeriodicStats);
            }
        }
        protected void H2PeriodicCleanResponse(byte[] rawData, Request callerRequest)
        {
            try
            {
                V("H2PeriodicCleanResponse <= {0}", Stringify(rawData));
                // CLEAN_SET is confirmed by 56 at index 1, and only after this reply does the
                // sequence go back to H2PeriodicNextStep.
                if (rawData == null || rawData.Length < 2 || rawData[1] != 56)
                {
                    E(null, "VALVE request failed with answer: {0}", Stringify(rawData));
                }

                H2PeriodicNextStep(callerRequest);
            }
            catch (Exception ex)
            {
                protocolActionFailed("H2PeriodicCleanResponse failed: " + ex.Message, callerRequest, ex, h2MeasuredPerPeriodicStats);
            }
        }
    }
}
