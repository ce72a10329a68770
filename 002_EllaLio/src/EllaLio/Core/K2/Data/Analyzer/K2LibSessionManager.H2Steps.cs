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
            if (qn is null)
            {
                SSM_W("H2 Periodic ERROR. No Stopwatch", null, nameof(Request.e_SessionPath.H2Periodic));
                qo.Minutes = "00";
                qo.Seconds = "00";
                return H2Steps.Idle;
            }
            if (qo.StopRequest == true)
            {
                SSM_W("H2 Periodic MANUAL STOP !", null, nameof(Request.e_SessionPath.H2Periodic));
                qo.Minutes = "00";
                qo.Seconds = "00";
                return H2Steps.Done;
            }
            int seconds = (int)(qn.ElapsedMilliseconds / 1000);
            int minutes = seconds / 60;
            qo.Minutes = minutes.ToString().PadLeft(2, '0');
            qo.Seconds = (seconds - (minutes * 60)).ToString().PadLeft(2, '0');


            if (minutes >= H2ZERO_CAL_GAS_DURATION + qu + (qs == GAS_LINE_ENUM.GAS_LINE_AUTO ? qv + qw : 0) + qx + qy)
            {
                if (qo.CurrentCycle >= qo.TotalCycles)
                {
                    return H2Steps.Done;
                }
                else
                {
                    return H2Steps.autozero1;
                }
            }
            if (qy > 0)
            {
                if (minutes >= H2ZERO_CAL_GAS_DURATION + qu + (qs == GAS_LINE_ENUM.GAS_LINE_AUTO ? qv + qw : 0) + qx)
                {
                    return H2Steps.Pause;
                }
            }
            if (qx > 0)
            {
                if (minutes >= H2ZERO_CAL_GAS_DURATION + qu + (qs == GAS_LINE_ENUM.GAS_LINE_AUTO ? qv + qw : 0))
                {
                    return H2Steps.Clean;
                }
            }
            if (qs == GAS_LINE_ENUM.GAS_LINE_AUTO)
            {
                if (minutes >= H2ZERO_CAL_GAS_DURATION + qu + qv)
                {
                    return H2Steps.L2;
                }
                if (qv > 0 && minutes >= H2ZERO_CAL_GAS_DURATION + qu)
                {
                    return H2Steps.CleanL1L2;
                }
            }


            if (minutes >= qp * 3)
            {
                return H2Steps.Datalogger;
            }
            if (minutes >= qp * 2)
            {
                if (!full_datalogger) return H2Steps.autozero3;
                return H2Steps.Datalogger;
            }

            if (minutes >= qp)
            {
                if (!full_datalogger) return H2Steps.autozero2;
                return H2Steps.Datalogger;
            }

            return H2Steps.autozero1;
        }

        protected void H2PeriodicFinalSwitchOffResponse(byte[] rawData, Request callerRequest)
        {
            try
            {
                V("H2 Periodic final switch OFF : {0}", Stringify(rawData));

                if (rawData?.Length >= 2 && rawData[1] != (byte)Commands.ACK_NACK.ACK)
                {
                    E(null, "H2 Periodic final switch OFF wrong protocol", Stringify(rawData));
                }


                if (ra != null)
                {
                    // Restore configuration 4 in  Analyzer
                    V("H2 Periodic Restore K2 Configuration 4");
                    AnalyzerDataProvider.AnalyzerData.Configuration4K2.AutozeroTimeSec = ra.AutozeroTimeSec;
                    AnalyzerDataProvider.AnalyzerData.Configuration4K2.AutozeroAuto = ra.AutozeroAuto;
                    AnalyzerDataProvider.AnalyzerData.Configuration4K2.DataloggerAutocleanTime = ra.DataloggerAutocleanTime;
                    AnalyzerDataProvider.AnalyzerData.Configuration4K2.GasLineSwitchMode = ra.GasLineSwitchMode;
                    Request request = Request.New(Commands.H2WriteConfigurationRAM(Commands.OPERATOR, AnalyzerDataProvider.AnalyzerData.Configuration4K2.ToRawByte(), (byte)Commands.CONFIGURATION_RAM.CONFIG4), callerRequest.SessionPath);
                    request.Action = H2PeriodicWriteResponse;
                    request.ActionFail = protocolActionFailed;
                    V("H2 Periodic Send K2 Configuration 4 AutozeroTimeSec {0} | AutozeroAuto {1} | DataloggerAutocleanTime {2} | GasLineSwitchMode {3}", AnalyzerDataProvider.AnalyzerData.Configuration4K2.AutozeroTimeSec, AnalyzerDataProvider.AnalyzerData.Configuration4K2.AutozeroAuto, AnalyzerDataProvider.AnalyzerData.Configuration4K2.DataloggerAutocleanTime, AnalyzerDataProvider.AnalyzerData.Configuration4K2.GasLineSwitchMode);
                    AddRequest(request, false);
                }
                else
                {
                    V("H2 Periodic Can't restore Configuration 4");
                    H2PeriodicWriteResponse(rawData, callerRequest);
                }

            }
            catch (Exception ex)
            {
                protocolActionFailed("H2PeriodicFinalSwitchOffResponse : " + ex.Message, callerRequest, ex, qo);
            }
        }

        private void H2PeriodicWriteResponse(byte[] rawData, Request callerRequest)
        {
            try
            {
                V("H2 Periodic Write OK: {0}", Stringify(rawData));

                if (rawData?.Length >= 2 && rawData[1] != 41)
                {
                    E(null, "H2 Periodic Write wrong protocol", Stringify(rawData));
                }

                V("H2 Periodic next step...");
                H2PeriodicNextStep(callerRequest);
            }
            catch (Exception ex)
            {
                protocolActionFailed("H2PeriodicWriteResponse : " + ex.Message, callerRequest, ex, qo);
            }
        }

        private void H2PeriodicCleanWaitingResponse(K2DataOutput cleanWaitingResponse, Request callerRequest)
        {
            try
            {
                V("H2 Periodic H2PeriodicCleanWaitingResponse...{0}", cleanWaitingResponse);
                if (cleanWaitingResponse != null)
                {
                    if (cleanWaitingResponse.DataLoggerSample.CleanDone())
                    {
                        qz.DataloggerAutocleanTime = (ushort)(qx * 60);
                        Request request = Request.New(Commands.H2WriteConfigurationRAM(Commands.OPERATOR, qz.ToRawByte(), (byte)Commands.CONFIGURATION_RAM.CONFIG4), Request.e_SessionPath.H2Periodic);
                        request.Action = H2PeriodicPresetCfg4WriteResponse;
                        request.ActionFail = protocolActionFailed;
                        V("H2 Periodic Send New Configuration 4 AutozeroTimeSec {0} | AutozeroAuto {1} | DataloggerAutocleanTime {2} | GasLineSwitchMode {3}", qz.AutozeroTimeSec, qz.AutozeroAuto, qz.DataloggerAutocleanTime, qz.GasLineSwitchMode);
                        AddRequest(request, false);
                    }
                    else
                    {
                        V("H2 Periodic CleanWaiting...");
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
                protocolActionFailed("DatalogReceived : " + ex.Message, null, ex, qo);
            }
        }

        protected void H2PeriodicSwitchBeforeAZResponse(byte[] rawData, Request callerRequest)
        {
            try
            {
                V("H2 Periodic Switch BTW-EXT : {0}", Stringify(rawData));

                if (rawData?.Length >= 2 && rawData[1] != (byte)Commands.ACK_NACK.ACK)
                {
                    E(null, "H2 Periodic Switch BTW-EXT wrong protocol", Stringify(rawData));
                }

                V("H2 Periodic Switch BTW-EXT OK {0} -> {1}", qo.CurrentCycle, qo.TotalCycles);

                Request request = Request.New(Commands.PUMP_ON, callerRequest.SessionPath).SetPrivilege(Commands.OPERATOR);
                request.Action = H2PeriodicPumpOnResponse;
                request.ActionFail = protocolActionFailed;
                AddRequest(request, false);
            }
            catch (Exception ex)
            {
                protocolActionFailed("H2PeriodicSwitchBeforeAZResponse : " + ex.Message, callerRequest, ex, qo);
            }
        }
    }
}
