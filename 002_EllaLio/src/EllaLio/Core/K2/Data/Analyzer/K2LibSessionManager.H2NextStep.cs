/*
 * Runs one tick of the periodic H2 measurement sequence as a step machine. It reads the datalogger
 * sample carried in the caller request's UserState, copies its autozero, clean and line flags into
 * the shared h2MeasuredPerPeriodicStats, reports them through _H2PeriodicResponse, and asks
 * H2GetCurrentStep which step applies now. When the step has changed, it queues the device command
 * that enters the new step, along with the callback that handles the reply. When the step is
 * unchanged, it waits a step-specific time and requests another snapshot with DownloadSnap. State
 * shared across ticks includes the stats object, h2AutozeroNumber, gasLine and the sample and
 * cycle stopwatches. Any exception is routed to protocolActionFailed.
 */
using System;
using System.Threading;

using EllaLio.Core.Communication;
using EllaLio.Core.Data.Models;
using EllaLio.Core.Data.Analyzer;
using static EllaLio.Core.Data.Analyzer.DataStructs;
using EllaLio.Core.Report;
using static EllaLio.Core.LibSessionManager;

namespace EllaLio.Core.K2.Data.Analyzer
{
    public partial class K2LibSessionManager : KxSessionManager
    {

        /// <summary>
        /// callerRequest may be null, or may carry no K2DataOutput; then nothing is reported and
        /// the step is judged as if autozero were not done. Nearly every branch reads
        /// callerRequest.SessionPath, so a null request ends in the catch block.
        /// </summary>
        protected void H2PeriodicNextStep(Request callerRequest)
        {
            // Every command in this method goes through here. It attaches the step-specific
            // success callback and the shared failure handler protocolActionFailed, then hands the
            // request to AddRequest with false as its second argument.
            void Send(Request request, Request.Callback action)
            {
                request.Action = action;
                request.ActionFail = protocolActionFailed;
                AddRequest(request, false);
            }

            try
            {
                // Stays null when no sample arrived. It feeds both the step decision, where null
                // counts as false, and the autozero poll delay further down.
                bool? autozeroDone = null;
                // These marks are used only in the log lines. They stay empty when the request
                // carries no sample.
                string autozeroMark = "";
                string cleanMark = "";
                // The as-cast together with ?. gives null both for a null request and for a
                // UserState of another type, so both cases skip the block below.
                K2DataOutput output = callerRequest?.UserState as K2DataOutput;
                if (output is object)
                {
                    autozeroDone = output.DataLoggerSample.AutozeroDone();
                    h2MeasuredPerPeriodicStats.AutoZeroDone = output.DataLoggerSample.AutozeroDone();
                    h2MeasuredPerPeriodicStats.CleanDone = output.DataLoggerSample.CleanDone();
                    // Flag test on the status bitmask: L1 is true only when every bit of L1_STATUS
                    // is set in statuses. The L2 test on the next line works the same way.
                    h2MeasuredPerPeriodicStats.L1 = (output.DataLoggerSample.statuses & DL_STATUSES_ENUM.L1_STATUS) == DL_STATUSES_ENUM.L1_STATUS;
                    h2MeasuredPerPeriodicStats.L2 = (output.DataLoggerSample.statuses & DL_STATUSES_ENUM.L2_STATUS) == DL_STATUSES_ENUM.L2_STATUS;
                    if (h2MeasuredPerPeriodicStats.AutoZeroDone)
                    {
                        autozeroMark = ("✓");
                    }
                    else
                    {
                        autozeroMark = ("✗");
                    }
                    if (h2MeasuredPerPeriodicStats.CleanDone)
                    {
                        cleanMark = ("✓");
                    }
                    else
                    {
                        cleanMark = ("✗");
                    }

                    // Listeners receive the stats before the step is re-evaluated. They therefore
                    // see the previous CurrentStep, and a SaveToCSV value set during the previous
                    // tick, which is cleared just below.
                    _H2PeriodicResponse?.Invoke(ExitCode.Success, h2MeasuredPerPeriodicStats, callerRequest);
                }
                // SaveToCSV is true for at most one report. A dwell tick in Datalogger or L2 sets
                // it after waiting out the sample interval, the next tick reports it, and then it
                // is reset here.
                h2MeasuredPerPeriodicStats.SaveToCSV = false;
                // H2GetCurrentStep receives true only when the sample explicitly reported autozero
                // done; null and false both pass false.
                K2LibSessionManager.H2Steps nextStep = H2GetCurrentStep(autozeroDone == true);
                // A step change leads to exactly one entry command for the new step. An unchanged
                // step falls through to the dwell handling in the else branch.
                if (nextStep != h2MeasuredPerPeriodicStats.CurrentStep)
                {
                    V("StateChanged - First execution if statement", h2MeasuredPerPeriodicStats.CurrentStep, nextStep, h2MeasuredPerPeriodicStats.Minutes, h2MeasuredPerPeriodicStats.Seconds, h2MeasuredPerPeriodicStats.CurrentCycle, h2MeasuredPerPeriodicStats.TotalCycles, h2MeasuredPerPeriodicStats.Samples, autozeroMark, cleanMark);
                    // CurrentStep is stored before the command is queued, so the entry command's
                    // callback sees the new step.
                    h2MeasuredPerPeriodicStats.CurrentStep = nextStep;
                    switch (h2MeasuredPerPeriodicStats.CurrentStep)
                    {
                        case K2LibSessionManager.H2Steps.autozero1:
                            {
                                // CurrentCycle rises only on entering autozero1, so it counts the
                                // cycles that have started. h2AutozeroNumber records which of the
                                // three autozero passes is active: 1, 2 or 3.
                                h2MeasuredPerPeriodicStats.CurrentCycle += 1;
                                h2AutozeroNumber = 1;
                                // Line selection maps gasLine NONE to SWITCH_LINE(null) and
                                // GAS_LINE_L2 to SWITCH_LINE(false). Any other value, L1 included,
                                // maps to SWITCH_LINE(true). The Clean step uses the same mapping.
                                if (gasLine == GAS_LINE_ENUM.NONE)
                                {
                                    V("StateChanged - CurrentStep case K2LibSessionManager.H2Steps.autozero1 - line none", h2MeasuredPerPeriodicStats.Minutes, h2MeasuredPerPeriodicStats.Seconds, h2MeasuredPerPeriodicStats.CurrentCycle, h2MeasuredPerPeriodicStats.TotalCycles, h2MeasuredPerPeriodicStats.Samples, autozeroMark, cleanMark);
                                    Send(Request.New(Commands.SWITCH_LINE(null), callerRequest.SessionPath), H2PeriodicSwitchBeforeAZResponse);
                                }
                                else if (gasLine == GAS_LINE_ENUM.GAS_LINE_L2)
                                {
                                    V("StateChanged - CurrentStep case K2LibSessionManager.H2Steps.autozero1 - line L2", h2MeasuredPerPeriodicStats.Minutes, h2MeasuredPerPeriodicStats.Seconds, h2MeasuredPerPeriodicStats.CurrentCycle, h2MeasuredPerPeriodicStats.TotalCycles, h2MeasuredPerPeriodicStats.Samples, autozeroMark, cleanMark);
                                    Send(Request.New(Commands.SWITCH_LINE(false), callerRequest.SessionPath), H2PeriodicSwitchBeforeAZResponse);
                                }
                                else
                                {
                                    V("StateChanged - CurrentStep case K2LibSessionManager.H2Steps.autozero1 - line L1", h2MeasuredPerPeriodicStats.Minutes, h2MeasuredPerPeriodicStats.Seconds, h2MeasuredPerPeriodicStats.CurrentCycle, h2MeasuredPerPeriodicStats.TotalCycles, h2MeasuredPerPeriodicStats.Samples, autozeroMark, cleanMark);
                                    Send(Request.New(Commands.SWITCH_LINE(true), callerRequest.SessionPath), H2PeriodicSwitchBeforeAZResponse);
                                }
                                break;
                            }

                        case K2LibSessionManager.H2Steps.autozero2:
                            {
                                h2AutozeroNumber = 2;
                                V("StateChanged - CurrentStep case K2LibSessionManager.H2Steps.autozero2", h2MeasuredPerPeriodicStats.Minutes, h2MeasuredPerPeriodicStats.Seconds, h2MeasuredPerPeriodicStats.CurrentCycle, h2MeasuredPerPeriodicStats.TotalCycles, h2MeasuredPerPeriodicStats.Samples, autozeroMark, cleanMark);
                                // autozero2 and autozero3 send the same AUTOZERO_SET(true) command
                                // with the same callback. The only difference between them is the
                                // h2AutozeroNumber value.
                                Send(Request.New(Commands.AUTOZERO_SET(true), callerRequest.SessionPath), H2PeriodicAutozeroRetryStopResponse);
                                break;
                            }

                        case K2LibSessionManager.H2Steps.autozero3:
                            {
                                h2AutozeroNumber = 3;
                                V("StateChanged - CurrentStep case K2LibSessionManager.H2Steps.autozero3", h2MeasuredPerPeriodicStats.Minutes, h2MeasuredPerPeriodicStats.Seconds, h2MeasuredPerPeriodicStats.CurrentCycle, h2MeasuredPerPeriodicStats.TotalCycles, h2MeasuredPerPeriodicStats.Samples, autozeroMark, cleanMark);
                                Send(Request.New(Commands.AUTOZERO_SET(true), callerRequest.SessionPath), H2PeriodicAutozeroRetryStopResponse);
                                break;
                            }

                        case K2LibSessionManager.H2Steps.Datalogger:
                            {
                                V("StateChanged - CurrentStep case K2LibSessionManager.H2Steps.Datalogger", h2MeasuredPerPeriodicStats.Minutes, h2MeasuredPerPeriodicStats.Seconds, h2MeasuredPerPeriodicStats.CurrentCycle, h2MeasuredPerPeriodicStats.TotalCycles, h2MeasuredPerPeriodicStats.Samples, autozeroMark, cleanMark);
                                // Entering Datalogger also sends AUTOZERO_SET(true), but its reply
                                // goes to H2PeriodicTakeSample instead of the autozero callback.
                                Send(Request.New(Commands.AUTOZERO_SET(true), callerRequest.SessionPath), H2PeriodicTakeSample);
                                break;
                            }

                        case K2LibSessionManager.H2Steps.CleanL1L2:
                            {
                                V("StateChanged - CurrentStep case K2LibSessionManager.H2Steps.CleanL1L2", h2MeasuredPerPeriodicStats.Minutes, h2MeasuredPerPeriodicStats.Seconds, h2MeasuredPerPeriodicStats.CurrentCycle, h2MeasuredPerPeriodicStats.TotalCycles, h2MeasuredPerPeriodicStats.Samples);
                                // The sample counter restarts on entering CleanL1L2, L2 or Clean.
                                // CleanL1L2 and L2 both switch with SWITCH_LINE(false) and differ
                                // only in the callback that handles the reply.
                                h2MeasuredPerPeriodicStats.Samples = 0;
                                Send(Request.New(Commands.SWITCH_LINE(false), callerRequest.SessionPath), H2PeriodicSwitchBeforeCleanResponse);
                                break;
                            }

                        case K2LibSessionManager.H2Steps.L2:
                            {
                                V("StateChanged - CurrentStep case K2LibSessionManager.H2Steps.L2", h2MeasuredPerPeriodicStats.Minutes, h2MeasuredPerPeriodicStats.Seconds, h2MeasuredPerPeriodicStats.CurrentCycle, h2MeasuredPerPeriodicStats.TotalCycles, h2MeasuredPerPeriodicStats.Samples);
                                h2MeasuredPerPeriodicStats.Samples = 0;
                                Send(Request.New(Commands.SWITCH_LINE(false), callerRequest.SessionPath), H2PeriodicSwitchResponse);
                                break;
                            }

                        case K2LibSessionManager.H2Steps.Clean:
                            {
                                if (gasLine == GAS_LINE_ENUM.NONE)
                                {
                                    V("StateChanged - CurrentStep case K2LibSessionManager.H2Steps.Clean - line none", h2MeasuredPerPeriodicStats.Minutes, h2MeasuredPerPeriodicStats.Seconds, h2MeasuredPerPeriodicStats.CurrentCycle, h2MeasuredPerPeriodicStats.TotalCycles, h2MeasuredPerPeriodicStats.Samples, autozeroMark, cleanMark);
                                    Send(Request.New(Commands.SWITCH_LINE(null), callerRequest.SessionPath), H2PeriodicSwitchBeforeCleanResponse);
                                }
                                else if (gasLine == GAS_LINE_ENUM.GAS_LINE_L2)
                                {
                                    V("StateChanged - CurrentStep case K2LibSessionManager.H2Steps.Clean - line L2", h2MeasuredPerPeriodicStats.Minutes, h2MeasuredPerPeriodicStats.Seconds, h2MeasuredPerPeriodicStats.CurrentCycle, h2MeasuredPerPeriodicStats.TotalCycles, h2MeasuredPerPeriodicStats.Samples, autozeroMark, cleanMark);
                                    Send(Request.New(Commands.SWITCH_LINE(false), callerRequest.SessionPath), H2PeriodicSwitchBeforeCleanResponse);
                                }
                                else
                                {
                                    V("StateChanged - CurrentStep case K2LibSessionManager.H2Steps.Clean - line L1", h2MeasuredPerPeriodicStats.Minutes, h2MeasuredPerPeriodicStats.Seconds, h2MeasuredPerPeriodicStats.CurrentCycle, h2MeasuredPerPeriodicStats.TotalCycles, h2MeasuredPerPeriodicStats.Samples, autozeroMark, cleanMark);
                                    Send(Request.New(Commands.SWITCH_LINE(true), callerRequest.SessionPath), H2PeriodicSwitchBeforeCleanResponse);
                                }
                                // Here the counter is cleared after the switch command is queued,
                                // whereas the CleanL1L2 and L2 cases clear it before queuing.
                                h2MeasuredPerPeriodicStats.Samples = 0;
                                break;
                            }

                        case K2LibSessionManager.H2Steps.Pause:
                            {
                                V("StateChanged - CurrentStep case K2LibSessionManager.H2Steps.Pause", h2MeasuredPerPeriodicStats.Minutes, h2MeasuredPerPeriodicStats.Seconds, h2MeasuredPerPeriodicStats.CurrentCycle, h2MeasuredPerPeriodicStats.TotalCycles, h2MeasuredPerPeriodicStats.Samples, autozeroMark, cleanMark);
                                // Pause turns the pump off. The request is raised to operator
                                // privilege before it is sent.
                                Send(Request.New(Commands.PUMP_OFF, callerRequest.SessionPath).SetPrivilege(Commands.OPERATOR), H2PeriodicPumpOffResponse);
                                break;
                            }

                        case K2LibSessionManager.H2Steps.Idle:
                            {
                                V("StateChanged - CurrentStep case K2LibSessionManager.H2Steps.Idle", h2MeasuredPerPeriodicStats.Minutes, h2MeasuredPerPeriodicStats.Seconds, h2MeasuredPerPeriodicStats.CurrentCycle, h2MeasuredPerPeriodicStats.TotalCycles, h2MeasuredPerPeriodicStats.Samples, autozeroMark, cleanMark);
                                // Idle sends no command. It only requests a snapshot, and does so
                                // on the Snap session path rather than the caller's path.
                                DownloadSnap(Request.e_SessionPath.Snap);
                                break;
                            }

                        case K2LibSessionManager.H2Steps.Done:
                            {
                                V("StateChanged - CurrentStep case K2LibSessionManager.H2Steps.Done - final switch off", h2MeasuredPerPeriodicStats.Minutes, h2MeasuredPerPeriodicStats.Seconds, h2MeasuredPerPeriodicStats.CurrentCycle, h2MeasuredPerPeriodicStats.TotalCycles, h2MeasuredPerPeriodicStats.Samples, autozeroMark, cleanMark);
                                // The cycle stopwatch is stopped here, and its reference is
                                // cleared only on a later tick that finds the step still at Done.
                                // All lines are then switched off with SWITCH_LINE(null).
                                h2CycleStopwatch.Stop();
                                Send(Request.New(Commands.SWITCH_LINE(null), callerRequest.SessionPath), H2PeriodicFinalSwitchOffResponse);
                                break;
                            }

                        default:
                            {
                                // Reached for any step value this switch does not list. The error
                                // is logged with a BUG tag and no command is sent.
                                SSM_ERR("[ERR] invalid state '" + h2MeasuredPerPeriodicStats.CurrentStep.ToString() + "' (exec_datalogger() called)", null, null, "BUG");
                                break;
                            }
                    }
                }
                else
                {
                    // No step change: each case below waits, then requests another snapshot.
                    V("StateChanged - Second execution CurrentStep switch(h2MeasuredPerPeriodicStats.CurrentStep)", h2MeasuredPerPeriodicStats.CurrentStep, h2MeasuredPerPeriodicStats.Minutes, h2MeasuredPerPeriodicStats.Seconds, h2MeasuredPerPeriodicStats.CurrentCycle, h2MeasuredPerPeriodicStats.TotalCycles, h2MeasuredPerPeriodicStats.Samples, autozeroMark, cleanMark);
                    switch (h2MeasuredPerPeriodicStats.CurrentStep)
                    {
                        case K2LibSessionManager.H2Steps.autozero1:
                        case K2LibSessionManager.H2Steps.autozero2:
                        case K2LibSessionManager.H2Steps.autozero3:
                            {
                                // The condition holds only when autozeroDone has the value true.
                                // In that case the poll comes after 250 ms; it waits 1000 ms when
                                // the flag is false or no sample arrived.
                                if ((autozeroDone != null && autozeroDone.GetValueOrDefault()) & autozeroDone.HasValue)
                                    Thread.Sleep(250);
                                else
                                    Thread.Sleep(1000);
                                DownloadSnap(callerRequest.SessionPath);
                                break;
                            }
                        case K2LibSessionManager.H2Steps.Datalogger:
                        case K2LibSessionManager.H2Steps.L2:
                            {
                                // i is the time in ms still to wait before the next sample is due,
                                // clamped at 0. For example, with h2SampleSeconds = 5 and 3200 ms
                                // elapsed, k = 5000, j = 3200 and i = 1800. When Samples is 0, no
                                // wait is applied and SaveToCSV stays false.
                                int i = 0;
                                if (h2MeasuredPerPeriodicStats.Samples > 0)
                                {
                                    int j = (int)(h2SampleStopwatch.ElapsedMilliseconds);
                                    int k = h2SampleSeconds * 1000;
                                    if (k > j)
                                    {
                                        i = k - j;
                                    }
                                    // max ( 0, (h2SampleSeconds * 1000) - h2SampleStopwatch.ElapsedMilliseconds )
                                    if (i < 2000)
                                    {
                                        Thread.Sleep(i);
                                        h2MeasuredPerPeriodicStats.SaveToCSV = true;
                                    }
                                    else
                                    {
                                        // With 2 s or more left, for example i = 4000 after 1000
                                        // ms elapsed, it sleeps only 1 s and polls again. The
                                        // return skips the stopwatch restart and the Samples
                                        // increment, so the next tick recomputes the remaining
                                        // time.
                                        Thread.Sleep(1000);
                                        V("StateChanged - CurrentStep Datalogger/L2 - i<2000", i, h2MeasuredPerPeriodicStats.Minutes, h2MeasuredPerPeriodicStats.Seconds, h2MeasuredPerPeriodicStats.CurrentCycle, h2MeasuredPerPeriodicStats.TotalCycles, h2MeasuredPerPeriodicStats.Samples, autozeroMark, cleanMark);
                                        DownloadSnap(callerRequest.SessionPath);
                                        return;
                                    }
                                }
                                V("StateChanged - CurrentStep Datalogger/L2", i, h2MeasuredPerPeriodicStats.Minutes, h2MeasuredPerPeriodicStats.Seconds, h2MeasuredPerPeriodicStats.CurrentCycle, h2MeasuredPerPeriodicStats.TotalCycles, h2MeasuredPerPeriodicStats.Samples, autozeroMark, cleanMark);
                                DownloadSnap(callerRequest.SessionPath);
                                // The interval is timed from the moment this snapshot is
                                // requested, so consecutive samples are spaced roughly
                                // h2SampleSeconds apart.
                                h2SampleStopwatch.Restart();
                                h2MeasuredPerPeriodicStats.Samples += 1;
                                break;
                            }

                        case K2LibSessionManager.H2Steps.CleanL1L2:
                            {
                                // CleanL1L2, Clean and Pause all poll at a fixed one-second pace
                                // until H2GetCurrentStep moves on.
                                Thread.Sleep(1000);
                                DownloadSnap(callerRequest.SessionPath);
                                break;
                            }

                        case K2LibSessionManager.H2Steps.Clean:
                            {
                                Thread.Sleep(1000);
                                DownloadSnap(callerRequest.SessionPath);
                                break;
                            }

                        case K2LibSessionManager.H2Steps.Pause:
                            {
                                Thread.Sleep(1000);
                                DownloadSnap(callerRequest.SessionPath);
                                break;
                            }

                        case K2LibSessionManager.H2Steps.Done:
                            {
                                V("StateChanged - CurrentStep case K2LibSessionManager.H2Steps.Done");
                                // On the dwell tick after Done has been entered, the real-time CSV
                                // report is stopped if a report manager instance exists. The cycle
                                // stopwatch reference is dropped, and another snapshot is still
                                // requested.
                                RealTimeReportManager.Instance?.StopCsv();
                                V("adkbvxzvkhi");
                                h2CycleStopwatch = null;
                                DownloadSnap(callerRequest.SessionPath);
                                break;
                            }

                        default:
                            {
                                // Same handling as the entry switch: an unlisted step is only
                                // logged as an error with a BUG tag.
                                SSM_ERR("[ERR] invalid state '" + h2MeasuredPerPeriodicStats.CurrentStep.ToString() + "' (exec_datalogger() called)", null, null, "BUG");
                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception message is appended directly after the fixed text, with no
                // separator. The current stats go to the failure handler along with the request
                // and the exception.
                protocolActionFailed("Exception in exec_datalogger" + ex.Message, callerRequest, ex, h2MeasuredPerPeriodicStats);
            }
        }


    }
}
