/*
 * Runs the two background loops that carry requests to the device and turn its replies into
 * responses. The reader loop starts first and launches the exchanger loop itself. The exchanger
 * takes the head of the queue as the current request, writes it and times the reply, resending
 * until the retry limit is reached and then failing the request. The reader drains the chunks
 * queued by the data-received callback, splits them into frames, decodes COBS unless legacy mode
 * is on, checks the CRC and feeds valid data into the current request, closing it on the last
 * frame. Both loops share currentRequest, responseTimer, attempt and receiving, and both end once
 * cancelled is set.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics;
using MITEVEX.Lang;
using MITEVEX.Utility.Core;
using MITEVEX.VCom;

namespace EllaLio.Core.Communication
{
    public partial class LibCommunicationManager
    {
        /// <summary>
        /// Polls every TIMING_MAINEXCHANGER ms. A null responseTimer means no send is waiting for a
        /// reply, and that is the signal both to take a new request and to send or resend the
        /// current one. For example, responseTimeoutMs 1000 and allowedRetries 3 give three sends,
        /// each followed by a wait of about 1000 ms, and the failure is reported after the third
        /// timeout.
        /// </summary>
        private void MainExchangerHandler()
        {
            while (!this.cancelled)
            {
                try
                {
                    if (this.currentRequest == null)
                    {
                        bool check = (this.requestQueue != null) && (this.requestQueue.Count > 0);
                        // A new request is pulled only when no reply is awaited.
                        // MaterializeRequest runs under queueLock because AddRequest and
                        // ResetQueue change the same list.
                        if (check && this.responseTimer == null) //If no effective command is waiting, start new one.
                        {
                            this.SafeLock(queueLock, 500, this.MaterializeRequest);
                        }
                    }
                    if (this.responseTimer == null)
                    {
                        if (this.currentRequest != null)
                        {
                            // The reader is still processing frames, so the send is held back
                            // until a later pass finds receiving cleared.
                            if (this.receiving)
                            {
                                this.LogWarning(false, "Waiting for free bus!");
                            }
                            else
                            {
                                // The attempt is counted and the timer started even when the port
                                // is closed, so a closed port still uses up retries and ends in
                                // the timeout failure path below.
                                this.attempt++;
                                this.responseTimer = new Stopwatch();
                                this.responseTimer.Restart();
                                if (this.IsOpen)
                                {
                                    this.LogInfo(false, "Sent:", this.currentRequest.Command);
                                    this.vcom.Write(this.currentRequest.Command);
                                    Thread.Sleep(TIMING_MAINEXCHANGER);
                                }
                                else
                                {
                                    this.LogError(false, "Connection not made cannot send!", this.currentRequest.Command);
                                }
                            }
                        }

                    }

                    // Elapsed time runs from the send, or from the last received chunk because the
                    // reader restarts this timer, so a reply made of several frames does not time
                    // out while data keeps arriving.
                    if (this.responseTimer != null)
                    {
                        int num = (int) this.responseTimer.ElapsedMilliseconds;
                        bool slow = num > this.responseTimeoutMs;
                        if (slow)
                        {
                            this.LogError(false, "Waited " + num.ToString() + " ms more than " + this.responseTimeoutMs.ToString() + ".", this.currentRequest?.CommandOriginal);
                            this.currentRequest?.MarkTimeout();
                            // attempt counts the sends of this request. Once it reaches
                            // allowedRetries the request is failed and cleared; otherwise dropping
                            // the timer makes the next pass resend the same command. The reader
                            // sets attempt to allowedRetries to force this give-up at the next
                            // timeout.
                            if (this.attempt >= this.allowedRetries)
                            {
                                this.LogError(true, "RS232RETRYSTOP Time " + num.ToString() + " > " + this.responseTimeoutMs.ToString() + ".Try " + this.attempt.ToString() + ">" + this.allowedRetries.ToString(), this.currentRequest?.Command);
                                this.currentRequest?.NotifyFailed("RS232RETRYSTOP Time " + num.ToString() + " > " + this.responseTimeoutMs.ToString() + ".Try " + this.attempt.ToString() + ">" + this.allowedRetries.ToString());
                                this.LogError(true, "Request given up.", this.currentRequest?.CommandOriginal);
                                this.CloseRequest();
                            }
                            else
                            {
                                this.responseTimer = null;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failed pass is reported to the session manager as a COM port error, but
                    // the loop keeps running until cancelled.
                    this.LogError(true, "MainExchangerHandler failed!", null, ex);
                    if (sessionManager != null)
                    {
                        sessionManager.ChangeStatus(LibSessionManager.ExitCode.COMPortConnectionError);
                    }
                }
                Thread.Sleep(TIMING_MAINEXCHANGER);
            }


            this.LogWarning(true, "MainExchangerHandler thread finished!");
        }

        /// <summary>
        /// Clears the transfer state under requestLock so the exchanger can take the next request.
        /// If the lock is not obtained within 500 ms the state is left as it was and only an error
        /// is logged.
        /// </summary>
        private void CloseRequest()
        {
            if (!this.SafeLock(requestLock, 500, this.ResetTransfer))
            {
                this.LogError(true, "Main thread locked! Closing.", null, null, "LIB");
            }
        }

        /// <summary>
        /// Sets cancelled back to false, after Stop set it, before launching the exchanger, so both
        /// loops run for the same session. buffer lives outside the loop, so whatever
        /// RemoveFirstFrame leaves in it is kept and combined with the next chunks.
        /// </summary>
        private void BufferReaderHandler() // BufferReader Handler Main Thread
        {
            this.cancelled = false;
            byte[] buffer = new byte[0];
            this.requestHandlerTask = Task.Run(new Action(this.RunMainExchanger));

            while (!this.cancelled)
            {
                try
                {
                    if (this.receiveBuffer?.Count > 0)
                    {
                        byte[][] portAnswers = new byte[0][];
                        // The chunks are copied and the shared list emptied in one locked step, so
                        // chunks added by OnDataReceived are neither lost nor read twice. When the
                        // lock fails, they stay in the list for a later pass.
                        if (!this.SafeLock(bufferLock, 100, delegate
                        {
                            portAnswers = this.receiveBuffer.ToArray();
                            this.receiveBuffer.Clear();
                        }))
                        {
                            LogError(true, "Main thread locked! Cannot read data.");
                            continue;
                        }

                        // Any received data counts as a sign of life for IsAlive and pushes the
                        // current reply timeout forward.
                        this.aliveTimer?.Restart();
                        this.responseTimer?.Restart();

                        //There is some data in the container accumulate to linear buffer.
                        CommunicationUtils.GetLinearBuffer(ref buffer, portAnswers);

                        while (buffer.Length != 0 && !this.cancelled)
                        {
                            this.receiving = true;

                            // Takes one frame off the front of buffer. A missing frame, or one of
                            // two bytes or fewer that cannot hold data plus a two-byte CRC, ends
                            // this pass.
                            var partialPart = CommunicationUtils.RemoveFirstFrame(ref buffer, K8K9DownCompatibility);
                            if (partialPart == null || partialPart.Length <= 2)
                            {
                                break;
                            }

                            byte[] bufferToProcess = new byte[0];
                            if (K8K9DownCompatibility)
                            {
                                // Non-COBS mode: use partialPart directly (already has CRC)
                                bufferToProcess = new byte[partialPart.Length];
                                Array.Copy(partialPart, 0, bufferToProcess, 0, partialPart.Length);
                            }
                            else
                            {
                                // COBS mode: decode COBS (CRC must be decoded first)
                                try
                                {
                                    bufferToProcess = CommunicationUtils.DecodeCOBS(partialPart, 2);
                                }
                                catch (Exception ex)
                                {
                                    // COBS decode failed - likely framing error during device wake-up
                                    this.LogError(true, "COBS decode exception!.", partialPart, ex);

                                    // Over BLE a decode failure raises the inter-packet sleep one
                                    // step, from 30 to 200 and then to 400 ms. Any other value,
                                    // including 400, is left as it is, so the backoff stops after
                                    // two steps.
                                    if (vcom?.Layer == e_VComLayer.Ble)
                                    {
                                        this.LogError(true, $"COBS decode exception! {nameof(BLE_BLAST_INTERPACKET_SLEEP_TIME_MS)}: {BLE_BLAST_INTERPACKET_SLEEP_TIME_MS}");
                                        bool increased = false;
                                        if (BLE_BLAST_INTERPACKET_SLEEP_TIME_MS == 30)
                                        {
                                            BLE_BLAST_INTERPACKET_SLEEP_TIME_MS = 200;
                                            increased = true;
                                        }
                                        else if (BLE_BLAST_INTERPACKET_SLEEP_TIME_MS == 200)
                                        {
                                            BLE_BLAST_INTERPACKET_SLEEP_TIME_MS = 400;
                                            increased = true;
                                        }

                                        if (increased)
                                        {
                                            this.LogWarning(true, $"TryBatteryInfo. {nameof(BLE_BLAST_INTERPACKET_SLEEP_TIME_MS)}: {BLE_BLAST_INTERPACKET_SLEEP_TIME_MS}");
                                            // A battery-info request carrying the new sleep value
                                            // is inserted at position 1, behind the queue head, or
                                            // appended when the queue holds fewer than two
                                            // requests.
                                            Request request = Request.New(Commands.BATTERY_INFO(BLE_BLAST_INTERPACKET_SLEEP_TIME_MS), Request.e_SessionPath.Xml);
                                            request.TimeoutMs = 1000;
                                            AddRequestInternal(request, false, 1);
                                            this.LogWarning(false, $"Battery Info Will sent again.", request.Command);

                                            // Setting attempt to the limit makes the current
                                            // request give up at its next timeout instead of being
                                            // resent.
                                            attempt = allowedRetries;
                                        }
                                    }

                                    // bufferToProcess is still the empty array set above, so after
                                    // marking the request the length check below ends this pass.
                                    if (currentRequest != null)
                                    {
                                        currentRequest?.MarkCRCError();
                                    }
                                    else
                                    { 
                                        this.LogWarning(true, "Bluetooth decode failed, no Request Text to check.", null);
                                    }
                                }

                                this.LogInfo(true, $"COBS decoded", bufferToProcess);
                            }

                            if (bufferToProcess.Length <= 2)
                            {
                                LogWarning(true, "Discarding buffer because of wrong buffer. buffer length+CRC is 2!", bufferToProcess);
                                break;
                            }

                            ushort rxCRC = 0;
                            byte[] data;
                            try
                            {
                                // Reads the last two bytes as the received CRC in the machine's
                                // byte order. The length check above guarantees at least three
                                // bytes.
                                rxCRC = BitConverter.ToUInt16(bufferToProcess, bufferToProcess.Length-2);
                            }
                            catch (Exception ex)
                            {
                                LogError(true, $"Response CRC calculation failed!", bufferToProcess, ex);
                            }
                            //Since CRC  works only for Whole buffer; instead of copying the buffer everytime the buffer is build up; it is copied and CRC is calculated only at this CRC Check part.
                            data = new byte[bufferToProcess.Length - 2];
                            Array.Copy(bufferToProcess, 0, data, 0, bufferToProcess.Length - 2);
                            if (CommunicationUtils.CheckCRC(data, currentRequest?.CRCAddon, rxCRC, K8K9DownCompatibility))
                            {
                                // The count read from the frame decides whether more frames
                                // follow; zero means this frame ends the reply.
                                int remainingFrames = CommunicationUtils.GetRemainingFrames(data, K8K9DownCompatibility);
                                bool lastPart = remainingFrames == 0;
                                string partText = lastPart ? "last part" : $"delayed part, frames left:{remainingFrames}";
                                // A valid frame with no current request is only logged, because
                                // nothing is waiting for it.
                                if (currentRequest == null)
                                {
                                    LogWarning(true, $"Response {partText} ARRIVED but not sent by this {nameof(LibCommunicationManager)} session.");
                                }
                                else if (currentRequest?.CRCErrors ?? false)
                                {
                                    LogError(true, $"Data at {nameof(currentRequest.CRCErrors)} state! But packet {partText} could be a partial part of history! Look at the next message", data);
                                    this.attempt = allowedRetries; // Break the loop immediately.
                                }
                                else
                                {
                                    LogDebug(true, $"PacketCaster request not null:{currentRequest != null}. {partText} of response ARRIVED!", data);
                                    this.currentRequest?.FillWithData(data);
                                    LogInfo(true, $"Response {partText} READ!", this.currentRequest?.CommandOriginal);
                                }

                                // A last frame closes the request only when no CRC error was
                                // recorded. Otherwise the branch above has already set attempt to
                                // the limit, so the request fails at its next timeout.
                                if (lastPart)
                                {
                                    if (currentRequest?.CRCErrors ?? false)
                                    {
                                        LogError(true, $"Data at {nameof(currentRequest.CRCErrors)} state! And packet {partText} is the last part of the protocol, no need to check history.", data);
                                    }
                                    else
                                    {
                                        CloseRequest(); //Close Request! We found end frame.
                                    }
                                }
                                else
                                {
                                    LogDebug(true, $"Response {remainingFrames} FULL parts left on next receive! untill now CRC OK!");
                                }
                            }
                            else
                            {
                                // A CRC mismatch marks the request but does not close it; the
                                // reply timeout decides what happens next.
                                currentRequest?.MarkCRCError();
                                LogError(true, $"COBS Decoded Buffer has CRC ERROR({nameof(currentRequest)}:{currentRequest?.ToString()})!", partialPart);
                            }

                            Array.Resize(ref partialPart, 0);
                            partialPart = null;
                            Array.Resize(ref bufferToProcess, 0);
                            bufferToProcess = null;
                            Array.Resize(ref data, 0);
                            data = null;
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.LogError(true, "BufferReaderHandler failed.", null, ex);
                }
                finally
                {
                    // receiving is cleared after every pass, including one that threw, so a failed
                    // pass does not keep the exchanger from sending.
                    receiving = false;
                }
                Thread.Sleep(TIMING_BUFFERREADER);

            }
            this.LogWarning(true, "BufferReaderHandler thread finished!");
        }
    }
}
