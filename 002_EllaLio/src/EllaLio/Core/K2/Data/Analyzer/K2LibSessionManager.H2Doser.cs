/*
 * Drives a periodic K2 autozero as a chain of asynchronous requests, where each response handler
 * checks the reply's function byte and queues the next step through AddRequest. First page-4
 * configuration is read and a modified copy is written with the autozero time, manual autozero, a
 * clean count of 3 and the datalogger gas line. Then a clean is started and datalogger snapshots
 * are polled until the clean is done, after which the saved clean time and, if it was automatic,
 * the gas line are written back. Any mismatched reply or exception ends the chain through
 * protocolActionFailed with h2MeasuredPerPeriodicStats.
 */
namespace EllaLio.Core.K2.Data.Analyzer
{

	using global::System;
	using global::System.Diagnostics;
	using global::System.Text;
	using global::System.Threading;
	using 	EllaLio.Core.Communication;
	using 	EllaLio.Core.Data.Analyzer;
	using 	EllaLio.Core.Data.Models;


	public partial class K2LibSessionManager : KxSessionManager
	{

		#region H2 Periodic Start Autozero

		/// <summary>
		/// Verify if a periodic autozero is running.
		/// </summary>
		public bool H2PeriodicRunning
		{
			get
			{
				// Reports running only while h2CycleStopwatch holds an instance, so whatever
				// clears that field is what ends the running state.
				return h2CycleStopwatch != null;
			}
		}


		private void H2PeriodicDoserStateResponse(byte[] rawData, Request callerRequest)
		{
			try
			{
				V(
					@"K2 Start autozero-4 (set doser state) response: {0}", new object[] { Stringify(rawData) });
				// When re is set, the thrown exception is caught below and reported as a failed
				// start, so no stopwatch is started.
				bool failFlag = re;
				if (failFlag)
				{
					throw new Exception(@"Error!");
				}
				else if (rawData != null && rawData.Length > 1 && rawData[1] == 55)
				{
					// The time comes from savedConfig4, the page-4 snapshot taken in
					// H2PeriodicPresetCfg4Response, not from the preset copy that was written.
					ushort autozeroTime = savedConfig4.AutozeroTimeSec;
					rc = Stopwatch.StartNew();
					V(@"K2 autozero-2 starting", Array.Empty<object>());
					_H2DataloggerPCResponse.Invoke(autozeroTime, LibSessionManager.ExitCode.Success, callerRequest);
				}
				else
				{
					protocolActionFailed(@"Response nothing!", callerRequest, null, h2MeasuredPerPeriodicStats);
				}

			}
			catch (Exception ex)
			{
				protocolActionFailed(@"Start autozero exception: " + ex.Message, callerRequest, ex, h2MeasuredPerPeriodicStats);
			}

		}

		#region "AUTOZERO/CLEAN state machine"
		/// <summary>
		/// K2: waits for the datalogger clean to finish, then writes the configuration back.
		/// </summary>
		private void H2PeriodicCleanState(K2DataOutput output, Request callerRequest)
		{
			try
			{
				V(@"K2 autozero state: {0}.", new object[] { output });
				// When re is set, the thrown exception goes to the catch, which reports the
				// failure and stops polling.
				bool failFlag = re;
				if (failFlag)
				{
					throw new Exception(@"Error!");
				}
				if (output != null)
				{
					EllaLio.Core.Data.Analyzer.DataStructs.DATA_LOGGER_SAMPLE sample;
					sample = output.DataLoggerSample;
					// Only a finished clean ends the poll loop; a null output or an unfinished
					// clean falls through to another snapshot request.
					if (sample.CleanDone())
					{

						V(@"K2 autozero, preset datalogger clean time: {0}", new object[] { savedConfig4.DataloggerAutocleanTime });
						AnalyzerDataProvider.AnalyzerData.Configuration4K2.DataloggerAutocleanTime = savedConfig4.DataloggerAutocleanTime;
						// The gas line is reset only when it was originally automatic; otherwise
						// the value currently in Configuration4K2 is written unchanged.
						if (savedConfig4.GasLineSwitchMode == GAS_LINE_ENUM.GAS_LINE_AUTO)
						{

							V(@"No need to write gas line before/after autozero, set back to: GAS_LINE_AUTO", Array.Empty<object>());
							AnalyzerDataProvider.AnalyzerData.Configuration4K2.GasLineSwitchMode = GAS_LINE_ENUM.GAS_LINE_AUTO;
						}
						Request request;
						request = Request.New(Commands.H2WriteConfigurationRAM(Commands.OPERATOR, AnalyzerDataProvider.AnalyzerData.Configuration4K2.ToRawByte(), 5), callerRequest.SessionPath);
						request.Action = m;
						request.ActionFail = protocolActionFailed;
						V(@"K2 written cfg (back to normal state), datalogger clean time: {0}, GasLineSwitchMode: {1}", new object[] { AnalyzerDataProvider.AnalyzerData.Configuration4K2.DataloggerAutocleanTime, AnalyzerDataProvider.AnalyzerData.Configuration4K2.GasLineSwitchMode });
						AddRequest(request, false);
						// Returning here skips the wait-and-poll path below, so no further
						// snapshot is requested after the restore write is queued.
						return;
					}
				}

				V(@"K2 autozero state, waiting for clean function.", Array.Empty<object>());
				// Blocks the calling thread for half a second between polls, so each round trip is
				// at least 500 ms.
				Thread.Sleep(500);
				// Requests the next snapshot on the same session path, whose handling is expected
				// to call this method again and keep the loop going.
				DownloadSnap(callerRequest.SessionPath);

			}
			catch (Exception ex)
			{
				// Unlike the other handlers, this passes no request to the failure handler.
				protocolActionFailed(@"K2 autozero state ex: " + ex.Message, null, ex, h2MeasuredPerPeriodicStats);
			}

		}
		#endregion


		#endregion


		/// <summary>
		/// K2 autozero: reads configuration page 4, then presets it.
		/// - Step 1: write configuration as OPERATOR
		/// - Step 2: set datalogger clean count time -> 3-time cleaning
		/// - Step 3: set gas line as [GAS_LINE_DATALOGGER]
		/// </summary>
		private void H2PeriodicReadCfg4(Request.e_SessionPath sessionPath)
		{

			Request request;
			request = Request.New(Commands.CONFIG_PAGE_4_REQ, sessionPath).SetPrivilege(Commands.OPERATOR);
			request.Action = H2PeriodicPresetCfg4Response;
			request.ActionFail = protocolActionFailed;

			// A fresh 256-byte buffer is allocated for every read so the response copy starts from
			// an empty buffer.
			buffer = new byte[256];
			lastCopiedBytes = 0;

			V(@"K2 send read cfg-4 (autozero-4)", Array.Empty<object>());
			AddRequest(request, false);
		}

		private void H2PeriodicPresetCfg4Response(byte[] rawData, Request callerRequest)
		{
			try
			{
				V(@"K2 rawdata length: {0}", new object[] { rawData.Length });
				if (rawData != null && rawData.Length > 1 && rawData[1] == Commands.READ_CONFIGURATION_FUNCTION)
				{
					// Copies exactly 256 bytes after the header, so a reply shorter than
					// HEADER_LENGTH + 256 throws and is reported through the catch below.
					Array.Copy(rawData, Commands.HEADER_LENGTH, buffer, 0, buffer.Length);
					configuration4 = new K2Configuration4(buffer);
					// A second instance is built from the same bytes and kept as the snapshot that
					// later steps restore from.
					savedConfig4 = new K2Configuration4(buffer);
					// Minutes become seconds, e.g. 5 gives 300; the ushort cast wraps results
					// above 65535, e.g. 1093 minutes gives 65580, which becomes 44.
					configuration4.AutozeroTimeSec = (ushort)(h2AutozeroMinutes * 60);
					configuration4.AutozeroAuto = false;
					configuration4.DataloggerAutocleanTime = 3;
					configuration4.GasLineSwitchMode = GAS_LINE_ENUM.GAS_LINE_DATALOGGER;
					Request request;
					request = Request.New(Commands.H2WriteConfigurationRAM(Commands.OPERATOR, configuration4.ToRawByte(), 5), callerRequest.SessionPath);
					request.Action = H2PeriodicPresetCfg4WriteResponse0Clean;
					request.ActionFail = protocolActionFailed;
					V(@"K2 autozero-3-write-task-1 (preset cfg-4) AZTime={0} AZAuto={1} CleanTime={2} GasLineMode={3}", new object[] { configuration4.AutozeroTimeSec, configuration4.AutozeroAuto, configuration4.DataloggerAutocleanTime, configuration4.GasLineSwitchMode });
					AddRequest(request, false);
				}
				else
				{
					protocolActionFailed(@"No rawdata received (K2) at periodic-autozero preset cfg-4", callerRequest, null, h2MeasuredPerPeriodicStats);
				}

			}
			catch (Exception ex)
			{
				protocolActionFailed(@"K2 periodic preset cfg4 exception: " + ex.Message, callerRequest, ex, h2MeasuredPerPeriodicStats);
			}

		}

		protected void H2PeriodicPresetCfg4WriteResponse0Clean(byte[] rawData, Request callerRequest)
		{
			try
			{
				V(@"K2 preset cfg-4 write response ok: {0}", new object[] { Stringify(rawData) });
				if (rawData != null && rawData.Length > 1 && rawData[1] == 41)
				{
					// The written preset is published only after the device replies with function
					// byte 41.
					AnalyzerDataProvider.AnalyzerData.Configuration4 = configuration4;
					Request request;
					request = Request.New(Commands.CLEAN_SET(), callerRequest.SessionPath);
					request.Action = H2Periodic0CleanResponse;
					request.ActionFail = protocolActionFailed;
					AddRequest(request, false);
				}
				else
				{
					protocolActionFailed(@"No data received at preset cfg-4 write response", callerRequest, null, h2MeasuredPerPeriodicStats);
				}

			}
			catch (Exception ex)
			{
				protocolActionFailed(@"K2 preset cfg4 write response exception: " + ex.Message, callerRequest, ex, h2MeasuredPerPeriodicStats);
			}

		}

		protected void H2Periodic0CleanResponse(byte[] rawData, Request callerRequest)
		{
			try
			{
				V(@"K2 start autozero(0CLEAN) response: {0}", new object[] { Stringify(rawData) });
				if (rawData != null && rawData.Length > 1 && rawData[1] == 56)
				{
					V(@"K2 okay, state machine verifying autozero/clean process", Array.Empty<object>());
					// Polling starts on the H2PeriodicCleanWaiting path instead of the caller's
					// path; H2PeriodicCleanState then continues on whichever path its request
					// carries.
					DownloadSnap(Request.e_SessionPath.H2PeriodicCleanWaiting);
					return;
				}
				protocolActionFailed(@"No response or start autozero function not match", callerRequest, null, h2MeasuredPerPeriodicStats);

			}
			catch (Exception ex)
			{
				protocolActionFailed(@"K2 autozero start function exception: " + ex.Message, callerRequest, ex, h2MeasuredPerPeriodicStats);
			}

		}

	}
}
