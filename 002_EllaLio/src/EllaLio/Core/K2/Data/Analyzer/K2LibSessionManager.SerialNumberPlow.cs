/*
 * Handles analyzer replies for one part of the session manager. The pump-off reply is logged and
 * always moves the periodic sequence on, even when it is flagged as a NACK. The serial-number
 * reply copies a 256-byte block into the analyzer's second configuration and reports success for
 * the session path. PlowExtRequest queues a request whose reply handler stores 8 bytes as the
 * PlowExt diagnostic value. That handler then resets the 1-based sensor counter and starts the
 * sensor requests, so each step triggers the next.
 */
using MITEVEX.VCom;
using MITEVEX.Lang;
using System;

using EllaLio.Core.Communication;
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.Data.Models;

namespace EllaLio.Core.K2.Data.Analyzer
{
    public partial class K2LibSessionManager : KxSessionManager
    {
        /// <summary>
        /// Idle is fixed at 0, and each later member takes the next integer in the order written.
        /// </summary>
        public enum H2Steps
        {
            Idle = 0,
            autozero1,
            autozero2,
            autozero3,
            Datalogger,
            CleanL1L2,
            L2,
            Clean,
            Pause,
            Done,
            autozeroretry
        };

        protected void H2PeriodicPumpOffResponse(byte[] rawData, Request callerRequest)
        {
            try
            {
                V("H2PeriodicPumpOffResponse: {0}", Stringify(rawData));
                
                // A reply counts as a NACK when it is null, shorter than 2 bytes, or has a second
                // byte other than 53. Only an error is logged here; the next step below still
                // runs.
                if (rawData == null || rawData.Length < 2 || rawData[1] != 53)
                {
                    E(null, "H2PeriodicPumpOffResponse NACK: {0}", Stringify(rawData));
                }

                // This runs whether or not the reply was a NACK, so a bad pump-off reply does not
                // stop the periodic sequence.
                H2PeriodicNextStep(callerRequest);
                
            }
            catch (Exception ex)
            {
                // Any exception from logging or from the next step ends up here, along with the
                // periodic statistics object.
                protocolActionFailed("H2PeriodicPumpOffResponse: " + ex.Message, callerRequest, ex, h2MeasuredPerPeriodicStats);
            }
        }



        protected override void serialNumberResponse(byte[] rawData, Request callerRequest)
        {
            // After bootstrap is cancelled the reply is dropped without any success or failure
            // status.
            if (_CancelTokenBootstrap.IsCancellationRequested)
                return;
            if (rawData != null)
            {
                SSM("serialNumberResponse", rawData, "Data");
                byte[] serial = new byte[256];
                // This step needs rawData to hold at least HEADER_LENGTH + 256 bytes; Array.Copy
                // throws on a shorter array, and the catch-free method passes that exception to
                // its caller.
                Array.Copy(rawData, Core.Communication.Commands.HEADER_LENGTH, serial, 0, serial.Length);
                AnalyzerDataProvider.AnalyzerData.Configuration2 = new K2Configuration2(serial);
                // Success is reported only after Configuration2 has been replaced, so listeners
                // see the new configuration.
                StatusChanged(LibSessionManager.ExitCode.Success, callerRequest, callerRequest.SessionPath, null, null);
                return;
            }
            protocolActionFailed("serialNumberResponse: null rawData", callerRequest);
        }

        protected override void PlowExtRequest(Request.e_SessionPath sessionPath)
        {


            // The request needs OPERATOR privilege, and its reply goes to plowExtResponse.
            Request selectMaintenanceCmd = new Request(Communication.Commands.PLOW_EXT_REQ, sessionPath)
                .SetPrivilege(Commands.OPERATOR);
            selectMaintenanceCmd.Action = plowExtResponse;
            selectMaintenanceCmd.ActionFail = protocolActionFailed;

            AddRequest(selectMaintenanceCmd);
        }

        private void plowExtResponse(byte[] rawData, Request callerRequest)
        {
            if ( rawData != null )
            {
                var data = AnalyzerDataProvider.AnalyzerData;
                if (data == null)
                {
                    protocolActionFailed("plowExtResponse: null AnalyzerData", callerRequest);
                    return;
                }

                buffer = new byte[8];
                // When the reply is too short to hold the 8 payload bytes, the buffer stays
                // zero-filled and is still stored below.
                if (rawData.Length >= Commands.HEADER_LENGTH + buffer.Length)
                {
                    Array.Copy(rawData, Commands.HEADER_LENGTH, buffer, 0, buffer.Length);
                }

                AnalyzerDataProvider.AnalyzerData.Diagnostic.PlowExt = new m64(buffer);

                // The sensor counter is 1-based and is reset before the sensor requests begin, so
                // they start from the first sensor.
                _CurrSensorRequest1Based = 1;
                this.sensorRequest(callerRequest.SessionPath);
            }
            else
                protocolActionFailed("plowExtResponse: null rawData", callerRequest);
        }

    }
}
