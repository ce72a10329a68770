/*
 * Owns the link to a device through an IVCom layer: it connects, queues outgoing requests,
 * collects incoming chunks and shuts the worker loops down. Connect resets state, waits on a
 * semaphore for the layer to report Connected or TimedOut, stops earlier loops and then starts the
 * reader loop, which starts the exchanger. AddRequest appends the CRC and, unless
 * K8K9DownCompatibility is set, COBS-encodes the command before queueing it. The worker loops
 * consume the queue, and OnDataReceived fills the receive buffer. Shared lists are changed under
 * the static queueLock and bufferLock, and Stop nulls them, so requests and data arriving after
 * Stop are dropped.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using MITEVEX.Lang;
using MITEVEX.Utility.Core;
using MITEVEX.VCom;

namespace EllaLio.Core.Communication
{
    public partial class LibCommunicationManager
    {
        /// <summary>
        /// When true, commands are sent without COBS and with the CRC high byte first. When false,
        /// the low byte goes first and the frame is COBS-encoded. Connect always sets it to false,
        /// so legacy mode has to be switched on after connecting.
        /// </summary>
        public bool K8K9DownCompatibility ;


        #region Data Buffering
        private IVCom vcom; //Hardware Specific Communications Layer.
        /// <summary>
        /// The locks are static, so every instance of the manager shares them.
        /// </summary>
        private static readonly object queueLock = new object(); //Security locker to rush lock mechanism.
        private static readonly object requestLock = new object(); //Security locker to rush lock mechanism.
        private static object bufferLock = new object(); //Security locker to rush lock mechanism.
        private bool receiving; //Indicates received data is being processed.
        private int defaultTimeoutMs; //Command waiting timeout.
        /// <summary>
        /// Holds the current request's own timeout when it sets a positive one, otherwise
        /// defaultTimeoutMs. ResetTransfer and ResetQueue restore the default.
        /// </summary>
        private int responseTimeoutMs; //Response timeout value.
        private int aliveTimeoutMs; //Connection timeout, also used as alive limit.
        private bool hideTxRx; //HideTxRx
        private int defaultRetries; //Retries count, received from caller.
        /// <summary>
        /// Holds the current request's Retries when positive, otherwise defaultRetries. The
        /// exchanger compares it with attempt to decide when a request is given up.
        /// </summary>
        private int allowedRetries; //Calculated retry count allowed.
        private bool cancelled; //Threads are requested to stop.
        /// <summary>
        /// Null means no send is waiting for a reply. The exchanger creates it on each send, and
        /// the reader restarts it on every received chunk.
        /// </summary>
        private Stopwatch responseTimer; //Response time of last request.
        private List<Request> requestQueue; //Queue for requests from UI.
        private Request currentRequest; //Only a single request can be sent to HAL, ACK will release channel for next request.
        private List<byte[]> receiveBuffer; //HAL Buffer for parts comes from HAL.
        /// <summary>
        /// Number of sends of the current request so far; reset to 0 when a transfer closes.
        /// </summary>
        private int attempt; //Current attempt for the command.
        #endregion

        #region Communication manager thread control
        /// <summary>
        /// Exists only during Connect's wait; OnStatusChanged ignores status events while it is
        /// null.
        /// </summary>
        private SemaphoreSlim connectSignal; //Thread sync object.
        private Task requestHandlerTask; //Request Handler Thread
        private Task bufferReaderTask; //Buffer reader thread.
        #endregion

        /// <summary>
        /// Optional. When set, the exchanger reports COMPortConnectionError to it after a failed
        /// pass.
        /// </summary>
        private LibSessionManager sessionManager; //Session To be closed when critical failures like USB stick revomed or cable moved.

        /// <summary>
        /// BLE_BLAST_INTERPACKET_SLEEP_TIME_MS
        /// </summary>
        public ushort BLE_BLAST_INTERPACKET_SLEEP_TIME_MS = 30;
        private Stopwatch aliveTimer; //Alive Timer Of Device

        /// <summary>
        /// Starts the alive timer and subscribes to the layer's data and status events. The queue
        /// and receive buffer stay null until Connect, so data arriving earlier is discarded.
        /// </summary>
        public LibCommunicationManager(IVCom vcomService)
        {
            aliveTimer = Stopwatch.StartNew();

            vcom = vcomService;
            vcom.DataReceived = new Action<byte[]>(this.OnDataReceived);
            vcom.StatusChanged += new Action<e_VComStatus>(this.OnStatusChanged);
        }


        /// <summary>
        /// True while data from the device arrived within the connection timeout.
        /// </summary>
        public bool IsAlive => aliveTimer != null && aliveTimer.ElapsedMilliseconds < aliveTimeoutMs;
        public e_VComLayer Layer
        {
            get { return vcom.Layer; }
        }
        public e_VComStatus Status
        {
            get { return vcom.Status; }
        }
        /// <summary>
        /// 0 : No Errors!
        /// 1~255 If layer is BLE.
        /// </summary>
        public byte? BleErrorCode => vcom?.Errors;
        public bool IsOpen
        {
            get { return vcom.IsOpen; }
        }

        /// <summary>
        /// Current com adapter mamanaged by LibCommunicationService and provides to library user.
        /// </summary>
        public string CurrentDevice
        {
            get { return vcom.CurrentDevice; }
        }


        /// <summary>
        /// Registers the callback for found devices and starts the layer's search, returning its
        /// result code unchanged.
        /// </summary>
        public int GetPorts(int timeoutMs, Action<string, string> deviceFound)
        {
            vcom.DeviceFound = deviceFound;
           return vcom.FindDevicesStart(timeoutMs);
        }

        /// <summary>
        /// Returns 0 on success and the layer's own nonzero code when ConnectStart fails. It
        /// returns 256 when no status event arrives within connectTimeoutMs plus 1000 ms, 257 on
        /// any other exception, 258 on cancellation and 259 when the layer ends up not connected.
        /// When the layer is already connected to portName, the connect step is skipped and only
        /// the worker loops are restarted.
        /// </summary>
        public async Task<int> Connect(string portName, int scanTimeoutMs, int connectTimeoutMs, int writeRetriesDefault, int writeReplayDefaultTimeoutMs, CancellationToken cancellationToken = default, bool xamarin = false, LibSessionManager lsm = null)
        {
            const int RC_CONNECTION_FAILED_UNDEFINED = -1;
            const int RC_CONNECTION_FAILED_STATUS_END_OUT_OF_TIME = 256;
            const int RC_CONNECTION_FAILED_STATUS_START_ERROR = 257;
            const int RC_CONNECTION_FAILED_STATUS_END_USER_REQUEST = 258;
            const int RC_CONNECTION_FAILED_STATUS_NOT_CONNECTED = 259;

            int returnCode = RC_CONNECTION_FAILED_UNDEFINED;
            try
            {
                this.LogInfo(true, $"{nameof(LibCommunicationManager)}.{nameof(Connect)} called on {portName} with adapter {vcom.Status} connecttimeout:{connectTimeoutMs} writeRetriesDefault:{writeRetriesDefault} writeReplayDefaultTimeoutMs:{writeReplayDefaultTimeoutMs} forCurrentXamarin:{xamarin} sessionmanager:{lsm?.ToString()}");

                // Waiting requests are dropped without fail notifications before the new settings
                // are stored.
                ResetQueue(nameof(Connect), false);

                defaultRetries = writeRetriesDefault;
                defaultTimeoutMs = writeReplayDefaultTimeoutMs;
                aliveTimeoutMs = connectTimeoutMs;
                hideTxRx = xamarin;
                sessionManager = lsm;
                K8K9DownCompatibility = false;

                aliveTimer = Stopwatch.StartNew();

                bool alreadyConnected = vcom.Status == e_VComStatus.Connected && vcom.CurrentDevice == portName;
                if (!alreadyConnected)
                {
                    // Created before ConnectStart so that a status event raised during the start
                    // can release it.
                    connectSignal = new SemaphoreSlim(0, 1);

                    int rcVCom = vcom.ConnectStart(portName, scanTimeoutMs, connectTimeoutMs);
                    if (rcVCom != 0)
                    {
                        this.LogError(true, $"{nameof(LibCommunicationManager)}.{nameof(Connect)} | ConnectStart is called rc:{rcVCom}");
                        returnCode = rcVCom;
                        return returnCode;
                    }

                    aliveTimer.Restart();

                    // OnStatusChanged releases the semaphore on either Connected or TimedOut, so
                    // the status is checked afterwards to tell the two apart. The extra 1000 ms
                    // leaves room for the layer's own timeout to report.
                    bool innerCompleted = await connectSignal.WaitAsync(connectTimeoutMs + 1000, cancellationToken);
                    if (!innerCompleted)
                    {
                        this.LogError(true, $"{nameof(LibCommunicationManager)}.{nameof(Connect)} | Inner Task did not finish");
                        returnCode = RC_CONNECTION_FAILED_STATUS_END_OUT_OF_TIME;
                        return returnCode;
                    }

                    if (vcom.Status != e_VComStatus.Connected)
                    {
                        this.LogError(true, $"{nameof(LibCommunicationManager)}.{nameof(Connect)} | {nameof(vcom)}.{nameof(vcom.Status)} is not connected rc:{vcom.Status}");
                        returnCode = RC_CONNECTION_FAILED_STATUS_NOT_CONNECTED;
                        return returnCode;
                    }
                }

                // Stops the loops of an earlier session without disconnecting the link. Stop nulls
                // the lists, so they are recreated right after.
                Stop(false);

                requestQueue = new List<Request>();
                currentRequest = null;
                receiveBuffer = new List<byte[]>();
                responseTimer = null;

                responseTimeoutMs = defaultTimeoutMs;
                allowedRetries = defaultRetries;
                attempt = 0;
                // The reader loop sets cancelled back to false when it starts, after the Stop call
                // above set it.
                bufferReaderTask = Task.Run(new Action(this.StartThreads));

                vcom.ClearBuffer();

                returnCode = 0;
                return returnCode;
            }
            catch (OperationCanceledException)
            {
                // cancelled is set so any loops still running end.
                cancelled = true;
                this.LogError(true, $"{nameof(LibCommunicationManager)}.{nameof(Connect)} | Operation cancelled");
                return RC_CONNECTION_FAILED_STATUS_END_USER_REQUEST;
            }
            catch (Exception ex)
            {
                cancelled = true;
                this.LogError(true, $"{nameof(LibCommunicationManager)}.{nameof(Connect)} | Connection Exception", null, ex);
                return RC_CONNECTION_FAILED_STATUS_START_ERROR;
            }
            finally
            {
                // Cleared on every exit so later status events no longer touch the semaphore.
                connectSignal = null;
            }
        }

        
        /// <summary>
        /// Each loop gets up to 500 ms to notice cancelled and end. A loop that does not end is
        /// only logged, and its task reference is dropped either way. Nulling the queue and buffers
        /// makes AddRequest and OnDataReceived drop their input until Connect runs again.
        /// </summary>
        public void Stop(bool disconnectVcom = true)
        {
            this.LogInfo(true, $"{nameof(Stop)}() {nameof(disconnectVcom)} {disconnectVcom}");

            this.cancelled = true;

            if (this.requestHandlerTask != null)
            {
                try
                {
                    if (!this.requestHandlerTask.Wait(500))
                    {
                        this.LogError(true, "One of the threads cannot ended in 500 ms!");
                    }
                }
                catch (Exception ex)
                {
                    this.LogError(true, "Failed while wait for task thread finished.", null, ex);
                }
                this.requestHandlerTask = null;
            }

            if (this.bufferReaderTask != null)
            {
                try
                {
                    if (!this.bufferReaderTask.Wait(500))
                    {
                        this.LogError(true, "Task not end with 500 ms!");
                    }
                }
                catch (Exception ex)
                {
                    this.LogError(true, "Failed while wait for task thread finished.", null, ex);
                }
                this.bufferReaderTask = null;
            }

            if (disconnectVcom)
            {
                this.vcom.Disconnect();
            }
            this.currentRequest = null;
            this.requestQueue = null;
            this.receiveBuffer = null;

            this.attempt = 0;

            GC.Collect();

            this.LogInfo(true, $"{nameof(Stop)}() ends.");
        }

        /// <summary>
        /// Only requests flagged IsAsync are accepted. The wait budget is computed after AddRequest
        /// has filled in default Retries and TimeoutMs: Retries 2 and TimeoutMs 1000 give (2 + 1) *
        /// 1000 = 3000 ms. The result is true only when the request finishes in time and reports
        /// Success.
        /// </summary>
        public async Task<bool> AddRequestAsync(Request cmd, CancellationToken cancellationToken)
        {
            try
            {
                if (!cmd.IsAsync)
                {
                    this.LogError(false, $"{nameof(LibCommunicationManager)}.{nameof(AddRequestAsync)}() IsAsync" );
                    return false;
                }

                AddRequest(cmd);

                int timeout = (cmd.Retries + 1) * cmd.TimeoutMs;
                var returnValue = await cmd.WaitForFinish(timeout, cancellationToken).ConfigureAwait(false);
                if (!returnValue)
                {
                    this.LogError(false, $"{nameof(LibCommunicationManager)}.{nameof(AddRequestAsync)}() Awaiting Stopwatch.ElapsedMilliseconds:{timeout} more than resendLimit:{cmd.Retries} * retry:{1} * timeout:{cmd.TimeoutMs} " );
                }

                return returnValue && cmd.Success;
            }
            catch (OperationCanceledException)
            {
                this.LogError(false, $"{nameof(LibCommunicationManager)}.{nameof(AddRequestAsync)}():{nameof(cancellationToken)}:{nameof(cancellationToken.IsCancellationRequested)} is cancelled!");
                return false;
            }

        }

        /// <summary>
        /// This method add command to waiting queue to the device. We can wait a response if we need.
        /// </summary>
        /// <param name="cmd">Request to enqueue. Contains answer result for different threads.</param>
        /// <param name="avoidDuplicates">If a similar packet is found on the queue the request is not added.</param>
        public void AddRequest(Request cmd, bool avoidDuplicates = false)
        {
            AddRequestInternal(cmd, avoidDuplicates);
        }

        /// <summary>
        /// The do/while(false) lets each check leave early with break. The stored command becomes
        /// the payload plus its CRC, which is then COBS-encoded and followed by two zero bytes
        /// unless K8K9DownCompatibility is set. A position inside the queue inserts there; any
        /// other position, or none, appends.
        /// </summary>
        private void AddRequestInternal(Request request, bool avoidDuplicates = false, int? position = null)
        {
            const byte RESERVE_FOR_CRC_SIZE = 2;

            do
            {
                if (request.Command.Length == 0)
                {
                    this.LogError(false, $"{nameof(LibCommunicationManager)}.{nameof(AddRequest)} not possible! Empty command!");
                    break;
                }

                if (this.requestQueue == null)
                {
                    this.LogError(false, $"{nameof(LibCommunicationManager)}.{nameof(AddRequest)} not possible! {nameof(this.requestQueue)} null?!");
                    break;
                }

                this.LogInfo(false, $"{nameof(AddRequest)}() original command", request.Command);

                //Calculate CRC on original data
                ushort checksum = CommunicationUtils.CalcCRC(request.Command, request.CRCAddon, 0);
                // Example: checksum 0x1234 gives low byte 0x34 and high byte 0x12. Legacy mode
                // appends 12 34, while COBS mode appends 34 12 before encoding.
                byte checksumLow = (byte)((checksum	) & 0xFF);
                byte checksumHigh = (byte)((checksum >> 8) & 0xFF);

                byte[] commandWithCRC = new byte[request.Command.Length + RESERVE_FOR_CRC_SIZE];
                Array.Copy(request.Command, 0, commandWithCRC, 0, request.Command.Length);
                if (K8K9DownCompatibility)
                {
                    commandWithCRC[commandWithCRC.Length -RESERVE_FOR_CRC_SIZE] = checksumHigh;
                    commandWithCRC[commandWithCRC.Length -1] = checksumLow;
                }
                else
                {
                    commandWithCRC[commandWithCRC.Length -RESERVE_FOR_CRC_SIZE] = checksumLow;
                    commandWithCRC[commandWithCRC.Length -1] = checksumHigh;
                }

                //Check if we should use COBS encoding
                if (!K8K9DownCompatibility)
                {
                    byte[] encodedCommand = CommunicationUtils.EncodeCOBS(commandWithCRC);
                    // After this call request.Command is used as a buffer of the encoded length
                    // plus two. The copy fills the front, and the last two bytes are set to zero.
                    request.EditBufferForCOBS(new byte[encodedCommand.Length + RESERVE_FOR_CRC_SIZE]);
                    Array.Copy(encodedCommand, 0, request.Command, 0, encodedCommand.Length);

                    // Clear the encoded command buffer
                    Array.Resize(ref encodedCommand, 0);
                    encodedCommand = null;

                    //Clear addon area for COBS encoding
                    request.Command[request.Command.Length-2] = 0;
                    request.Command[request.Command.Length-1] = 0;
                }
                else
                {
                    //Previous Behavior for non-COBS packets
                    request.EditBufferForCOBS(new byte[commandWithCRC.Length]);
                    Array.Copy(commandWithCRC, request.Command, request.Command.Length);
                }
                
                // Clear the intermediate command buffer to prevent memory leaks
                Array.Resize(ref commandWithCRC, 0);
                commandWithCRC = null;

                // Zero counts as unset and takes the manager default, so a request cannot ask for
                // a zero timeout or zero retries.
                if (request.TimeoutMs == 0)
                {
                    request.TimeoutMs = this.defaultTimeoutMs;
                }
                if (request.Retries == 0)
                {
                    request.Retries = this.defaultRetries;
                }

                bool addonWasThere = false;
                // Duplicates are compared against queued commands in their final encoded form. The
                // request currently being sent is not in the queue, so it is not checked.
                if (avoidDuplicates)
                {
                    if (!this.SafeLock(queueLock, 500, delegate
                    {
                        if (this.requestQueue == null)
                        {
                            this.LogWarning(false, $"{nameof(AddRequest)} {nameof(this.requestQueue)} is null!");
                            return;
                        }

                        for (int sameCount = 0; sameCount < this.requestQueue.Count; sameCount++)
                        {
                            if (System.Linq.Enumerable.SequenceEqual(this.requestQueue[sameCount].Command, request.Command))
                            {
                                this.LogWarning(false, $"{nameof(Request)}({nameof(sameCount)}) found similar packet:", this.requestQueue[sameCount].Command);
                                addonWasThere = true;
                                break;
                            }
                        }
                    }))
                    {
                        // Not getting queueLock within 500 ms throws to the caller, and the
                        // request is not queued.
                        throw new Exception($"{nameof(LibCommunicationManager)}.Main thread locked!");
                    }
                }

                if (addonWasThere) break;

                if (!this.SafeLock(LibCommunicationManager.queueLock, 500, delegate
                {
                    if (this.requestQueue == null)
                    {
                        this.LogWarning(false, $"{nameof(AddRequest)} {nameof(this.requestQueue)} is null!");
                        return;
                    }

                    if (position.HasValue && position.Value < this.requestQueue.Count)
                    {
                        this.LogWarning(false, $"AddRequest() inserted at {position} of {this.requestQueue.Count}");
                        this.requestQueue.Insert(position.Value, request);
                    }
                    else
                    {
                        this.requestQueue.Add(request);
                    }

                    this.LogInfo(false, $"AddRequest() Total queue size:{this.requestQueue.Count}", request.Command);
                }))
                {
                    throw new Exception($"{nameof(LibCommunicationManager)}.Main thread locked!");
                }
            } while (false);
        }


        /// <summary>
        /// Resets command queue
        /// </summary>
        public void ResetQueue(string caller, bool throwFailCallback)
        {
            // With throwFailCallback, each waiting request is notified as failed before it is
            // removed. An exception in this pass is logged, and the second locked pass clears
            // whatever is left. The request already being sent is not touched, but its reply timer
            // and limits are reset, so the exchanger sends it again on a later pass.
            try
            {
                if (!this.SafeLock(queueLock, 500, delegate
                {
                    if (this.requestQueue == null)
                    {
                        this.LogWarning(true, $"{nameof(ResetQueue)} {nameof(this.requestQueue)} is null!");
                        return;
                    }

                    while (this.requestQueue.Count > 0)
                    {
                        var requestInListWaiting = this.requestQueue[0];
                        if (throwFailCallback)
                        {
                            LogError(true, $"{requestInListWaiting} notify as failed because of reset queue call.");

                            requestInListWaiting?.NotifyFailed($"Failed because queue reset by {caller}");
                        }
                        this.requestQueue.RemoveAt(0);
                    }
                }))
                {
                    throw new Exception($"{nameof(LibCommunicationManager)}.Main thread locked!");
                }
            }
            catch (Exception ex)
            {
                this.LogError(false, $"{nameof(LibCommunicationManager)}.Queue cannot reset at {caller}! Waiting commands discarded!", null, ex);
            }

            this.SafeLock(queueLock, 500, delegate
            {
                if (this.requestQueue == null)
                {
                    this.LogWarning(true, $"{nameof(ResetQueue)} {nameof(this.requestQueue)} is null!");
                    return;
                }

                if (this.requestQueue.Count > 0)
                {
                    this.requestQueue.Clear();
                    this.LogWarning(false, $"{nameof(ResetQueue)}({nameof(caller)}:{caller}) queue cleaned");
                }
            });

            // Chunks the reader has not yet taken are dropped as well.
            this.SafeLock(bufferLock, 100, delegate
            {
                this.receiveBuffer?.Clear();
            });


            this.responseTimer = null;

            this.responseTimeoutMs = this.defaultTimeoutMs;
            this.allowedRetries = this.defaultRetries;

            this.LogInfo(true, $"ResetQueue() ends by {caller}");
        }

        /// <summary>
        /// Adds the queue length to the log prefix, and whether a reply is awaited.
        /// </summary>
        private string GetQueueString()
        {
            string original = "";
            return $"{original}queue:{requestQueue?.Count}{ (responseTimer != null ? " Req:ON":" Req:OFF" )}";
        }

        /// <summary>
        /// Pads the device name to a fixed width, wider for BLE, so log columns line up.
        /// </summary>
        private string GetDeviceString()
        {
            if (vcom.Layer == e_VComLayer.Ble)
            {
                return CurrentDevice.PadRight(22);
            }
            return CurrentDevice.PadRight(6);
        }

        /// <summary>
        /// Every log line carries the link status, the legacy-mode tag, TX or RX as chosen by
        /// transmit, the queue state, attempt against the limit and the current timeout. caller
        /// defaults to the calling member's name.
        /// </summary>
        private void LogInfo(bool transmit, string text, byte[] data = null, [CallerMemberName] string caller = "LIB")
        {
            Logger.IS($"{nameof(Status)}:{Status.ToString().PadRight(10)} {( K8K9DownCompatibility ? "OK8OK9MODE ": "")}{(transmit ? "TX" : "RX")} {GetQueueString()} {nameof(attempt)}:{attempt}/{allowedRetries} {nameof(responseTimeoutMs)}:{responseTimeoutMs} | {text}", data, null,$"{GetDeviceString()} {caller}");
        }
        private void LogDebug(bool transmit, string text, byte[] data = null, [CallerMemberName] string caller = "LIB")
        {
            // Debug output is suppressed when Connect was called with xamarin set.
            if (this.hideTxRx)
            {
                return;
            }
            Logger.DS($"{nameof(Status)}:{Status.ToString().PadRight(10)} {( K8K9DownCompatibility ? "OK8OK9MODE ": "")}{(transmit ? "TX" : "RX")} {GetQueueString()} {nameof(this.attempt)}:{this.attempt}/{this.allowedRetries} {nameof(this.responseTimeoutMs)}:{this.responseTimeoutMs} | {text}", data, null, $"{GetDeviceString()} {caller}");
        }
        private void LogWarning(bool transmit, string text, byte[] data = null, [CallerMemberName] string caller = "LIB")
        {
            Logger.WS($"{nameof(Status)}:{Status.ToString().PadRight(10)} {( K8K9DownCompatibility ? "OK8OK9MODE ": "")}{(transmit ? "TX" : "RX")} {GetQueueString()} {nameof(attempt)}:{attempt}/{allowedRetries} {nameof(responseTimeoutMs)}:{responseTimeoutMs} | {text}", data, null,$"{GetDeviceString()} {caller}");
        }
        private void LogError(bool transmit, string text, byte[] data = null, Exception exception = null, [CallerMemberName] string caller = "LIB")
        {
            Logger.ES($"{nameof(Status)}:{Status.ToString().PadRight(10)} {( K8K9DownCompatibility ? "OK8OK9MODE ": "")}{(transmit ? "TX" : "RX")} {GetQueueString()} {nameof(attempt)}:{attempt}/{allowedRetries} {nameof(responseTimeoutMs)}:{responseTimeoutMs} | {text}", data, exception, $"{GetDeviceString()} {caller}");
        }
        /// <summary>
        /// Passes on the result of Utility.SafeLocker. Callers treat false as the lock not being
        /// taken within timeoutMs.
        /// </summary>
        private bool SafeLock(object locker, int timeoutMs, Action action)
        {
            // Need For Locker
            return Utility.SafeLocker(locker, timeoutMs, action);
        }
        /// <summary>
        /// Called by the layer with each chunk. It only queues the chunk under bufferLock with a 10
        /// ms wait and leaves parsing to the reader loop. When the lock is not taken, it calls
        /// itself again with the same chunk.
        /// </summary>
        private void OnDataReceived(byte[] data) // Data Received comes from SerialPort.
        {
            try
            {
                this.LogDebug(true, $"Data received buffer count:{receiveBuffer?.Count} to buffer, response elapsed ms:{responseTimer?.ElapsedMilliseconds.ToString("000")}", data);

                if (this.receiveBuffer == null)
                {
                    this.LogWarning(true, "Receive buffer is null! Data discarded.", data);
                    return;
                }

                if (!this.SafeLock(bufferLock, 10, delegate { this.receiveBuffer.Add(data); }))
                {
                    this.LogError(true, "Main thread locked! Retrying.");
                    this.OnDataReceived(data);
                }
            }
            catch (Exception ex)
            {
                this.LogError(true, "Data reading exception!.", null, ex);
            }
        }

        /// <summary>
        /// Acts only during Connect's wait. TimedOut and Connected both release the semaphore, and
        /// Connect tells them apart by reading vcom.Status.
        /// </summary>
        private void OnStatusChanged(e_VComStatus status)
        {
            this.LogWarning(true, $"{nameof(LibCommunicationManager.OnStatusChanged)} {nameof(e_VComStatus)}:{status}");
            if (this.connectSignal == null)
            {
                return;
            }
            if (status == e_VComStatus.TimedOut)
            {
                this.connectSignal.Release();
                return;
            }
            if (status == e_VComStatus.Connected)
            {
                this.connectSignal.Release();
            }
        }

        #region Thread Control
        /// <summary>
        /// The reader polls every 10 ms, and the exchanger every 50 ms plus another 50 ms after
        /// each write.
        /// </summary>
        private const int TIMING_BUFFERREADER = 10;
        private const int TIMING_MAINEXCHANGER = 50;

        /// <summary>
        /// Starts communication manager private threads.
        /// </summary>
        private void StartThreads()
        {
            // Only the reader is started here; it launches the exchanger itself.
            this.BufferReaderHandler();
        }

        /// <summary>
        /// Materialized from request buffer
        /// </summary>
        private void MaterializeRequest()
        {
            // Takes the head of the queue as the current request. Its TimeoutMs and Retries
            // override the limits only when positive. The exchanger calls this under queueLock.
            if (this.requestQueue == null)
            {
                this.LogWarning(false, $"{nameof(LibCommunicationManager)}.{nameof(MaterializeRequest)}({nameof(this.requestQueue)} is null)");
                return;
            }

            int count = this.requestQueue.Count;
            if (count == 0)
            {
                this.LogWarning(false, $"{nameof(LibCommunicationManager)}.{nameof(MaterializeRequest)}({nameof(count)}:{count})");
                return;
            }

            this.currentRequest = this.requestQueue[0];
            this.requestQueue.RemoveAt(0);

            if (this.currentRequest.TimeoutMs > 0)
            {
                this.responseTimeoutMs = this.currentRequest.TimeoutMs;
            }

            if (this.currentRequest.Retries > 0)
            {
                this.allowedRetries = this.currentRequest.Retries;
            }

            this.LogInfo(false, $"{nameof(MaterializeRequest)}({nameof(this.currentRequest.Command)})", this.currentRequest.Command);
        }

        /// <summary>
        /// Reset the variables for next transfer
        /// </summary>
        private void ResetTransfer()
        {
            // Clearing responseTimer and currentRequest together lets the exchanger pull the next
            // queued request on its next pass, with limits back at the defaults.
            this.attempt = 0;
            this.responseTimer = null;

            this.currentRequest = null;
            this.responseTimeoutMs = this.defaultTimeoutMs;
            this.allowedRetries = this.defaultRetries;
            this.LogInfo(true, $"{nameof(ResetTransfer)}() Transfer variables reset. {nameof(this.responseTimeoutMs)}", null, "LIB");
        }

        /// <summary>
        /// Entry point that the reader loop passes to Task.Run.
        /// </summary>
        private void RunMainExchanger()
        {
            this.MainExchangerHandler();
        }
        #endregion
    }
}
