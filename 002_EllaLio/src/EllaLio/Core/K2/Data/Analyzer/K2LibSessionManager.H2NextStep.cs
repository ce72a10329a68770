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

        protected void H2PeriodicNextStep(Request callerRequest)
        {
            void Send(Request request, Request.Callback action)
            {
                request.Action = action;
                request.ActionFail = protocolActionFailed;
                AddRequest(request, false);
            }

            try
            {
                bool? autozeroDone = null;
                string autozeroMark = "";
                string cleanMark = "";
                K2DataOutput output = callerRequest?.UserState as K2DataOutput;
                if (output is object)
                {
                    autozeroDone = output.DataLoggerSample.AutozeroDone();
                    qo.AutoZeroDone = output.DataLoggerSample.AutozeroDone();
                    qo.CleanDone = output.DataLoggerSample.CleanDone();
                    qo.L1 = (output.DataLoggerSample.statuses & DL_STATUSES_ENUM.L1_STATUS) == DL_STATUSES_ENUM.L1_STATUS;
                    qo.L2 = (output.DataLoggerSample.statuses & DL_STATUSES_ENUM.L2_STATUS) == DL_STATUSES_ENUM.L2_STATUS;
                    if (qo.AutoZeroDone)
                    {
                        autozeroMark = ("✓");
                    }
                    else
                    {
                        autozeroMark = ("✗");
                    }
                    if (qo.CleanDone)
                    {
                        cleanMark = ("✓");
                    }
                    else
                    {
                        cleanMark = ("✗");
                    }

                    _H2PeriodicResponse?.Invoke(ExitCode.Success, qo, callerRequest);
                }
                qo.SaveToCSV = false;
                K2LibSessionManager.H2Steps nextStep = H2GetCurrentStep(autozeroDone == true);
                if (nextStep != qo.CurrentStep)
                {
                    V("StateChanged - First execution if statement", qo.CurrentStep, nextStep, qo.Minutes, qo.Seconds, qo.CurrentCycle, qo.TotalCycles, qo.Samples, autozeroMark, cleanMark);
                    qo.CurrentStep = nextStep;
                    switch (qo.CurrentStep)
                    {
                        case K2LibSessionManager.H2Steps.autozero1:
                            {
                                qo.CurrentCycle += 1;
                                qq = 1;
                                if (qs == GAS_LINE_ENUM.NONE)
                                {
                                    V("StateChanged - CurrentStep case K2LibSessionManager.H2Steps.autozero1 - line none", qo.Minutes, qo.Seconds, qo.CurrentCycle, qo.TotalCycles, qo.Samples, autozeroMark, cleanMark);
                                    Send(Request.New(Commands.SWITCH_LINE(null), callerRequest.SessionPath), H2PeriodicSwitchBeforeAZResponse);
                                }
                                else if (qs == GAS_LINE_ENUM.GAS_LINE_L2)
                                {
                                    V("StateChanged - CurrentStep case K2LibSessionManager.H2Steps.autozero1 - line L2", qo.Minutes, qo.Seconds, qo.CurrentCycle, qo.TotalCycles, qo.Samples, autozeroMark, cleanMark);
                                    Send(Request.New(Commands.SWITCH_LINE(false), callerRequest.SessionPath), H2PeriodicSwitchBeforeAZResponse);
                                }
                                else
                                {
                                    V("StateChanged - CurrentStep case K2LibSessionManager.H2Steps.autozero1 - line L1", qo.Minutes, qo.Seconds, qo.CurrentCycle, qo.TotalCycles, qo.Samples, autozeroMark, cleanMark);
                                    Send(Request.New(Commands.SWITCH_LINE(true), callerRequest.SessionPath), H2PeriodicSwitchBeforeAZResponse);
                                }
                                break;
                            }

                        case K2LibSessionManager.H2Steps.autozero2:
                            {
                                qq = 2;
                                V("StateChanged - CurrentStep case K2LibSessionManager.H2Steps.autozero2", qo.Minutes, qo.Seconds, qo.CurrentCycle, qo.TotalCycles, qo.Samples, autozeroMark, cleanMark);
                                Send(Request.New(Commands.AUTOZERO_SET(true), callerRequest.SessionPath), H2PeriodicAutozeroRetryStopResponse);
                                break;
                            }

                        case K2LibSessionManager.H2Steps.autozero3:
                            {
                                qq = 3;
                                V("StateChanged - CurrentStep case K2LibSessionManager.H2Steps.autozero3", qo.Minutes, qo.Seconds, qo.CurrentCycle, qo.TotalCycles, qo.Samples, autozeroMark, cleanMark);
                                Send(Request.New(Commands.AUTOZERO_SET(true), callerRequest.SessionPath), H2PeriodicAutozeroRetryStopResponse);
                                break;
                            }

                        case K2LibSessionManager.H2Steps.Datalogger:
                            {
                                V("StateChanged - CurrentStep case K2LibSessionManager.H2Steps.Datalogger", qo.Minutes, qo.Seconds, qo.CurrentCycle, qo.TotalCycles, qo.Samples, autozeroMark, cleanMark);
                                Send(Request.New(Commands.AUTOZERO_SET(true), callerRequest.SessionPath), H2PeriodicTakeSample);
                                break;
                            }

                        case K2LibSessionManager.H2Steps.CleanL1L2:
                            {
                                V("StateChanged - CurrentStep case K2LibSessionManager.H2Steps.CleanL1L2", qo.Minutes, qo.Seconds, qo.CurrentCycle, qo.TotalCycles, qo.Samples);
                                qo.Samples = 0;
                                Send(Request.New(Commands.SWITCH_LINE(false), callerRequest.SessionPath), H2PeriodicSwitchBeforeCleanResponse);
                                break;
                            }

                        case K2LibSessionManager.H2Steps.L2:
                            {
                                V("StateChanged - CurrentStep case K2LibSessionManager.H2Steps.L2", qo.Minutes, qo.Seconds, qo.CurrentCycle, qo.TotalCycles, qo.Samples);
                                qo.Samples = 0;
                                Send(Request.New(Commands.SWITCH_LINE(false), callerRequest.SessionPath), H2PeriodicSwitchResponse);
                                break;
                            }

                        case K2LibSessionManager.H2Steps.Clean:
                            {
                                if (qs == GAS_LINE_ENUM.NONE)
                                {
                                    V("StateChanged - CurrentStep case K2LibSessionManager.H2Steps.Clean - line none", qo.Minutes, qo.Seconds, qo.CurrentCycle, qo.TotalCycles, qo.Samples, autozeroMark, cleanMark);
                                    Send(Request.New(Commands.SWITCH_LINE(null), callerRequest.SessionPath), H2PeriodicSwitchBeforeCleanResponse);
                                }
                                else if (qs == GAS_LINE_ENUM.GAS_LINE_L2)
                                {
                                    V("StateChanged - CurrentStep case K2LibSessionManager.H2Steps.Clean - line L2", qo.Minutes, qo.Seconds, qo.CurrentCycle, qo.TotalCycles, qo.Samples, autozeroMark, cleanMark);
                                    Send(Request.New(Commands.SWITCH_LINE(false), callerRequest.SessionPath), H2PeriodicSwitchBeforeCleanResponse);
                                }
                                else
                                {
                                    V("StateChanged - CurrentStep case K2LibSessionManager.H2Steps.Clean - line L1", qo.Minutes, qo.Seconds, qo.CurrentCycle, qo.TotalCycles, qo.Samples, autozeroMark, cleanMark);
                                    Send(Request.New(Commands.SWITCH_LINE(true), callerRequest.SessionPath), H2PeriodicSwitchBeforeCleanResponse);
                                }
                                qo.Samples = 0;
                                break;
                            }

                        case K2LibSessionManager.H2Steps.Pause:
                            {
                                V("StateChanged - CurrentStep case K2LibSessionManager.H2Steps.Pause", qo.Minutes, qo.Seconds, qo.CurrentCycle, qo.TotalCycles, qo.Samples, autozeroMark, cleanMark);
                                Send(Request.New(Commands.PUMP_OFF, callerRequest.SessionPath).SetPrivilege(Commands.OPERATOR), H2PeriodicPumpOffResponse);
                                break;
                            }

                        case K2LibSessionManager.H2Steps.Idle:
                            {
                                V("StateChanged - CurrentStep case K2LibSessionManager.H2Steps.Idle", qo.Minutes, qo.Seconds, qo.CurrentCycle, qo.TotalCycles, qo.Samples, autozeroMark, cleanMark);
                                DownloadSnap(Request.e_SessionPath.Snap);
                                break;
                            }

                        case K2LibSessionManager.H2Steps.Done:
                            {
                                V("StateChanged - CurrentStep case K2LibSessionManager.H2Steps.Done - final switch off", qo.Minutes, qo.Seconds, qo.CurrentCycle, qo.TotalCycles, qo.Samples, autozeroMark, cleanMark);
                                qn.Stop();
                                Send(Request.New(Commands.SWITCH_LINE(null), callerRequest.SessionPath), H2PeriodicFinalSwitchOffResponse);
                                break;
                            }

                        default:
                            {
                                SSM_ERR("[ERR] invalid state '" + qo.CurrentStep.ToString() + "' (exec_datalogger() called)", null, null, "BUG");
                                break;
                            }
                    }
                }
                else
                {
                    V("StateChanged - Second execution CurrentStep switch(qo.CurrentStep)", qo.CurrentStep, qo.Minutes, qo.Seconds, qo.CurrentCycle, qo.TotalCycles, qo.Samples, autozeroMark, cleanMark);
                    switch (qo.CurrentStep)
                    {
                        case K2LibSessionManager.H2Steps.autozero1:
                        case K2LibSessionManager.H2Steps.autozero2:
                        case K2LibSessionManager.H2Steps.autozero3:
                            {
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
                                int i = 0;
                                if (qo.Samples > 0)
                                {
                                    int j = (int)(rb.ElapsedMilliseconds);
                                    int k = qt * 1000;
                                    if (k > j)
                                    {
                                        i = k - j;
                                    }
                                    // max ( 0, (qt * 1000) - rb.ElapsedMilliseconds )
                                    if (i < 2000)
                                    {
                                        Thread.Sleep(i);
                                        qo.SaveToCSV = true;
                                    }
                                    else
                                    {
                                        Thread.Sleep(1000);
                                        V("StateChanged - CurrentStep Datalogger/L2 - i<2000", i, qo.Minutes, qo.Seconds, qo.CurrentCycle, qo.TotalCycles, qo.Samples, autozeroMark, cleanMark);
                                        DownloadSnap(callerRequest.SessionPath);
                                        return;
                                    }
                                }
                                V("StateChanged - CurrentStep Datalogger/L2", i, qo.Minutes, qo.Seconds, qo.CurrentCycle, qo.TotalCycles, qo.Samples, autozeroMark, cleanMark);
                                DownloadSnap(callerRequest.SessionPath);
                                rb.Restart();
                                qo.Samples += 1;
                                break;
                            }

                        case K2LibSessionManager.H2Steps.CleanL1L2:
                            {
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
                                RealTimeReportManager.Instance?.StopCsv();
                                V("adkbvxzvkhi");
                                qn = null;
                                DownloadSnap(callerRequest.SessionPath);
                                break;
                            }

                        default:
                            {
                                SSM_ERR("[ERR] invalid state '" + qo.CurrentStep.ToString() + "' (exec_datalogger() called)", null, null, "BUG");
                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                protocolActionFailed("Exception in exec_datalogger" + ex.Message, callerRequest, ex, qo);
            }
        }


    }
}
