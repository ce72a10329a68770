/*
 * Opens a serial port with the given settings and keeps the port and its base stream for the
 * object's lifetime. The constructor opens the port, takes its base stream and clears both
 * buffers. If any of that fails, it closes whatever was created and rethrows. Only after success
 * does it attach logging handlers for disposal, line errors and pin changes. Disposal and
 * constructor failure share CloseAll, which first uses reflection to make the stream's internal
 * I/O thread finish, then closes the stream and the port, logging close errors instead of throwing
 * them.
 */
using System;
using System.IO;
using System.IO.Ports;
using MITEVEX.Utility.Core;
using System.Threading;
using System.Reflection;

namespace MITEVEX.VComSerial
{
    public class SerialPortIo
    {
        private readonly SerialPort _port;
        private readonly Stream _stream;

        /// <summary>
        /// Timeouts are in milliseconds, as SerialPort's ReadTimeout and WriteTimeout use. Open()
        /// runs outside the try, so an open failure propagates with nothing to clean up.
        /// </summary>
        public SerialPortIo(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits, bool dtr, int rTimeOut, int wTimeOut)
        {
            SerialPortFixer.Execute(portName);
            var tmpPort = new SerialPort(portName, baudRate, parity, dataBits, stopBits)
            {
                DtrEnable = dtr,
                ReadTimeout = rTimeOut,
                WriteTimeout = wTimeOut
            };
            tmpPort.Open();
            try
            {
                var tmpStream = tmpPort.BaseStream;
                _port = tmpPort;
                _stream = tmpStream;
                _port.DiscardInBuffer();
                _port.DiscardOutBuffer();
            }
            catch (Exception exp)
            {
                // If BaseStream threw, _stream is still null, so the stream is read from
                // SerialPort's non-public internalSerialStream field by reflection; if that field
                // is absent the original exception is rethrown without closing anything.
                var tmpStream = _stream;
                if (tmpStream == null)
                {
                    var fieldInfo = typeof(SerialPort).GetField("internalSerialStream", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (fieldInfo == null)
                    {
                        Logger.ES($"Не удалось получить доступ к локальному полю internalSerialStream для синхронизации закрытия COM-порта", null, ex: exp, caller: "ctor");
                        throw;
                    }
                    tmpStream = (Stream)fieldInfo.GetValue(tmpPort);
                }
                Logger.ES($"Не удалось инициализировать COM-порт", null, ex: exp, caller: "ctor");
                CloseAll(tmpPort, tmpStream);
                throw;
            }

            // Handlers are attached only after the port opened and its buffers were cleared, so a
            // failed construction leaves none attached.
            _port.Disposed += OnPortDisposed;
            _port.ErrorReceived += OnPortErrorReceived;
            _port.PinChanged += OnPortPinChanged;
            Logger.IS("New COM-port object created", null, caller: "ctor");
        }

        private void OnPortPinChanged(object sender, SerialPinChangedEventArgs e)
        {
            Logger.E("COM pin changed: " + e.EventType, caller: "OnPortPinChanged");
        }

        private void OnPortErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            Logger.E("COM error detected: " + e.EventType, caller: "OnPortErrorReceived");
        }

        private void OnPortDisposed(object sender, EventArgs e)
        {
            Logger.E($"{nameof(SerialPortIo)}->OnComDisposed");
        }

        public SerialPort  Port     => _port;
        public bool        IsOpen   => _port.IsOpen;

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Both overloads close the same port and stream; the flag only decides whether this
        /// object's own finalizer is suppressed.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            var tmpPort = _port;
            var tmpStream = _stream;
            CloseAll(tmpPort, tmpStream);
            if (disposing)
            {
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Finalizers of the port and stream are suppressed so they won't run after this explicit
        /// close. The stream is closed before the port, and each step's exception is logged and
        /// swallowed so a failing stream close still lets the port close.
        /// </summary>
        private static void CloseAll(SerialPort hPort, Stream hStream)
        {
            var hPrt = hPort;
            GC.SuppressFinalize(hPrt);
            GC.SuppressFinalize(hStream);
            CloseStream(hStream);
            try
            {
                Logger.D("Closing COM-port (stream)…", caller: "Dispose");
                hStream.Close();
            }
            catch (Exception exp)
            {
                Logger.ES("Не удалось закрыть COM-port (stream) " + hPort.PortName, null, ex: exp, caller: "Dispose");
            }
            try
            {
                Logger.D("Closing COM-port...", caller: "Dispose");
                hPort.Close();
            }
            catch (Exception exp)
            {
                Logger.ES("Не удалось закрыть COM-port " + hPort.PortName, null, ex: exp, caller: "Dispose");
            }
        }

        /// <summary>
        /// Reaches into the stream's non-public _ioThread object; if that field or any of
        /// _onClosed, _closedEvent and _stopEvent is missing, it logs a warning and returns,
        /// leaving the plain Close calls to do the work.
        /// </summary>
        private static void CloseStream(Stream hStream)
        {
            try
            {
                const string src = "Closing COM-port (base stream thread)...";
                const string dtl = "Dispose";
                Logger.D(src, dtl);
                var threadField = hStream.GetType().GetField(name: "_ioThread", bindingAttr: BindingFlags.NonPublic | BindingFlags.Instance);
                if(threadField == null)
                {
                    Logger.W("Не удалось получить доступ к закрытому полю: \"_ioThread\", do use the reflection", dtl);
                    return;
                }
                var thread = threadField.GetValue(hStream);
                var threadType = thread.GetType();
                var closedField = threadType.GetField(name: "_onClosed", bindingAttr: BindingFlags.NonPublic | BindingFlags.Instance);
                var evtField = threadType.GetField(name: "_closedEvent", bindingAttr: BindingFlags.NonPublic | BindingFlags.Instance);
                var stopField = threadType.GetField(name: "_stopEvent", bindingAttr: BindingFlags.NonPublic | BindingFlags.Instance);
                const string threadErr = "Не удалось запросить состояние IO-нити COM-port-а";
                var fld = stopField;
                if (closedField == null || evtField == null || fld == null)
                {
                    Logger.W(threadErr, dtl);
                    return;
                }
                Logger.D("IO thread is obtained successfully, do force sync operations of closing", dtl);
                var stopEvt = (WaitHandle)evtField.GetValue(thread);
                var closedEvt = (ManualResetEvent)fld.GetValue(thread);
                // Marks the thread closed, then keeps setting the event read from _stopEvent and
                // waits up to 2000 ms each time on the event read from _closedEvent, looping until
                // that one is signalled; if it becomes set 3 s in, the loop runs twice.
                closedField.SetValue(thread, true);
                do
                {
                    closedEvt.Set();
                }
                while (!stopEvt.WaitOne(millisecondsTimeout: 2000));
                Logger.D("Closed successfully", dtl);
            } catch(Exception exp)
            {
                // Any reflection or cast failure here is only logged, so CloseAll still goes on to
                // close the stream and the port.
                Logger.E("Failed to force to close an IO-thread of an underlying COM-port stream", exp, caller: "Dispose");
            }
        }
    }
}
