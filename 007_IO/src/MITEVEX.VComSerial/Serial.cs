/*
 * Wraps a System.IO.Ports.SerialPort behind the IVCom interface, so callers can list COM ports,
 * open one at fixed line settings (115200 baud, 8 data bits, no parity, one stop bit), write
 * bytes, clear the input buffer and close it. Every touch of the port after creation goes through
 * Utility.SafeLocker on mSerialPortLocker with a 3000 ms limit, which serializes ConnectStart,
 * Write, ClearBuffer, Disconnect and the receive handler. Incoming bytes arrive through the port's
 * DataReceived event and are forwarded to the DataReceived callback. Status changes are pushed to
 * StatusChanged, and found port names to DeviceFound.
 */
using MITEVEX.VCom;
using MITEVEX.Utility.Core;
using System;
using System.IO.Ports;
using System.Collections.Generic;

namespace MITEVEX.VComSerial
{
    public class VComSerial : IVCom
    {
        /// <summary>
        /// Null until ConnectStart succeeds and reset to null by Disconnect, so members reading it
        /// check for null or IsOpen first.
        /// </summary>
        private SerialPort mSerialPort = null;
        /// <summary>
        /// Shared lock object handed to SafeLocker; a false return from SafeLocker is treated as a
        /// timeout by every caller.
        /// </summary>
        private readonly object mSerialPortLocker = new object();
        private int mBaudrate = 115200;
        private System.IO.Ports.Parity mParity = System.IO.Ports.Parity.None;
        private int mByteSize = 8;
        private System.IO.Ports.StopBits mStopBits = System.IO.Ports.StopBits.One;

        public VComSerial()
        {
            mStatus = e_VComStatus.Closed;
            CurrentDevice = "";
        }

        /// <summary>
        /// 取得用戶 COM Purt 名稱陣列, Ex: COM1, COM3, ...
        /// </summary>
        public static string[] GetSerialPorts()
        {
            // A trailing non-digit character is stripped from each name and duplicates are
            // dropped, so "COM3" and "COM3a" both give a single "COM3" entry.
            List<string> preList = new List<string>();
            foreach (string item in SerialPort.GetPortNames())
            {
                string numName = "";
                numName = char.IsNumber(item[item.Length - 1]) ? item : item.Remove(item.Length - 1);
                if (preList.Contains(numName))
                    continue;
                preList.Add(numName);
            }
            return preList.ToArray();
        }

        /// <summary>
        /// Backing fields for the callbacks; none is set here, so callers assign them before use.
        /// </summary>
        private Action<e_VComStatus> mStatusChanged;
        private Action<byte[]> mDataReceived;
        private Action<string, string> mDeviceFoundFoundHandler;

        public e_VComLayer Layer => e_VComLayer.SerialPort;

        private e_VComStatus mStatus;
        public e_VComStatus Status
        {
            get
            {
                return mStatus;
            }
            set
            {
                // Raises StatusChanged only on an actual change, so setting the same value twice
                // notifies once.
                if (mStatus != value)
                {
                    mStatus = value;
                    StatusChanged?.Invoke(mStatus);
                }
            }
        }
        public Action<e_VComStatus> StatusChanged { get => mStatusChanged; set => mStatusChanged = value; }
        public Action<byte[]> DataReceived { get => mDataReceived; set => mDataReceived = value; }
        public bool IsOpen
        {
            get
            {
                // False both before the first ConnectStart and after Disconnect, because the field
                // is null then.
                return (mSerialPort != null && mSerialPort.IsOpen) ? true : false;
            }
        }
        public string PortName
        {
            get
            {
                if (mSerialPort == null)
                    return "";
                return mSerialPort.PortName;
            }
        }
        public Action<string, string> DeviceFound
        {
            get
            {
                return mDeviceFoundFoundHandler;
            }
            set
            {
                mDeviceFoundFoundHandler = value;
            }
        }
        /// <summary>
        /// Runs synchronously: status goes ConnectStarted, each port name is reported through
        /// DeviceFound with an empty first argument using the same trimming and de-duplication as
        /// GetSerialPorts, then status returns to Closed and 0 is returned.
        /// </summary>
        public int FindDevicesStart(int timeoutMs)
        {
            Status = e_VComStatus.ConnectStarted;
            List<string> preList = new List<string>();
            foreach (string item in SerialPort.GetPortNames())
            {
                string numName = "";
                numName = char.IsNumber(item[item.Length - 1]) ? item : item.Remove(item.Length - 1);
                if (preList.Contains(numName))
                    continue;
                preList.Add(numName);
                DeviceFound?.Invoke("", numName);
            }
            Status = e_VComStatus.Closed;
            return 0;
        }
        public void FindDevicesStop()
        {
            Status = e_VComStatus.Closed;
        }

        string mCurrentDevice;
        public string CurrentDevice { get => mCurrentDevice; private set => mCurrentDevice = value; }
        public byte Errors => 0;

        /// <summary>
        /// Returns 0 when the port is open afterwards, 1 when the locked block ran but the port is
        /// not open, and 2 when SafeLocker returns false, in which case status becomes
        /// ConnectFailed.
        /// </summary>
        public int ConnectStart(string portName, int bogusScanTimeoutMs, int bogusConnectTimeoutMs)
        {
            //可能會無法連線
            Status = e_VComStatus.ConnectStarted;
            CurrentDevice = portName;
            if (MITEVEX.Utility.Core.Utility.SafeLocker(mSerialPortLocker, 3000, () =>
            {
                // Any earlier port is closed before being replaced, so calling ConnectStart twice
                // does not leave two instances open on this object.
                mSerialPort?.Close();
                mSerialPort = new SerialPort(portName, mBaudrate, mParity, mByteSize, mStopBits);

                mSerialPort.DtrEnable = true;
                mSerialPort.RtsEnable = (true);
                GC.SuppressFinalize(mSerialPort);
                mSerialPort.Open();

                // The receive handler is attached only after Open succeeds, and each new
                // SerialPort instance gets its own subscription.
                mSerialPort.DataReceived += MSerialPort_DataReceived;

                GC.SuppressFinalize(mSerialPort.BaseStream);
            }))
            {
                // ConnectSuccess is reported as soon as the locked block completes, before the
                // IsOpen check below decides the return value.
                Status = e_VComStatus.ConnectSuccess;
            }
            else
            {
                FE(true, "無法連線開啟通訊埠 Port:");
                Status = e_VComStatus.ConnectFailed;
                return 2;
            }
            //先確認有無open成功
            if (IsOpen)
            {
                return 0;
            }
            return 1;
        }
        public void Write(byte[] cmd)
        {
            if (MITEVEX.Utility.Core.Utility.SafeLocker(mSerialPortLocker, 3000, () =>
            {
                // Throws if ConnectStart has not run, because mSerialPort is still null then.
                mSerialPort.Write(cmd, 0, cmd.Length);
            }))
            {
            }
            else
                throw new Exception("逾時");
        }
        public void ClearBuffer()
        {
            if (!MITEVEX.Utility.Core.Utility.SafeLocker(mSerialPortLocker, 3000, () =>
            {
                // A null port gives a null count, and null > 0 is false, so nothing is discarded
                // when no port exists.
                int? si = mSerialPort?.BytesToRead;
                if (si > 0)
                {
                    FE(true, "BytesToRead:" + si.ToString());
                    mSerialPort.DiscardInBuffer();
                }
            }))
            {
                FE(true, "clear buff時發生錯誤: 逾時");
            }
        }

        public void Disconnect()
        {
            try
            {
                F(true, "close racing when device disconnect");
                // A timeout inside this try is thrown and then caught by the general handler
                // below, so Disconnect logs failures and never passes them to the caller.
                if (!MITEVEX.Utility.Core.Utility.SafeLocker(mSerialPortLocker, 3000, () =>
                {
                    if (mSerialPort == null)
                        return;
                    F(true, "IsOpen? " + IsOpen);
                    // Locks the port object itself in addition to the SafeLocker lock.
                    lock (mSerialPort)
                    {
                        if (mSerialPort.IsOpen)
                        {
                            F(true, "before disconnect finalize basestream " + PortName);
                            GC.ReRegisterForFinalize(mSerialPort.BaseStream);
                            mSerialPort.Close();
                            F(true, "after disconnect finalize basestream " + PortName);
                            mSerialPort.Dispose();
                            F(true, "after disconnect dispose " + PortName);
                            GC.ReRegisterForFinalize(mSerialPort);
                        }
                    }
                    // The pause runs after the close, still inside the locked block, before the
                    // field is cleared, so other locked calls wait for it.
                    System.Threading.Thread.Sleep(200);
                    mSerialPort = null;
                }))
                {
                    throw new Exception("逾時");
                }
            }
            catch (System.IO.IOException ex)
            {
                FE(true, "關閉通訊埠Port時發生錯誤", null, ex);
            }
            catch (Exception ex)
            {
                FE(true, "關閉通訊埠Port共用(unexpected)錯誤", null, ex);
            }
            finally
            {
                // Runs on every path, including timeouts and IO errors, so callers always see
                // Closed after Disconnect.
                Status = e_VComStatus.Closed;
            }
        }
        /// <summary>
        /// Raised by SerialPort on a worker thread; taking the shared lock keeps it from reading
        /// while Disconnect is closing the port.
        /// </summary>
        private void MSerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            if (MITEVEX.Utility.Core.Utility.SafeLocker(mSerialPortLocker, 3000, () =>
            {
                bool isOpen = IsOpen;
                if (isOpen)
                {
                    int bytes = mSerialPort.BytesToRead;
                    if (bytes > 0)
                    {
                        // The buffer is sized from a fresh BytesToRead call, and the count Read
                        // actually returns is only logged.
                        byte[] recv = new byte[mSerialPort.BytesToRead];
                        var s = mSerialPort.Read(recv, 0, recv.Length);
                        F(true, "收到[每次收到，直到讀完bytetoread到零止](讀到" + s.ToString() + "x" + "bytes/剩下" + mSerialPort.BytesToRead.ToString() + "bytes)", recv);
                        // Invoked while the lock is still held, so a handler that waits on another
                        // thread's Write or Disconnect can hold up that call until the lock
                        // attempt runs out.
                        DataReceived?.Invoke(recv);
                    }
                }
            }))
            {
            }
            else
            {
                FE(true, "收Port資料時發生錯誤: 逾時");
            }
        }

        /// <summary>
        /// log
        /// </summary>
        void F(bool ok, string title, byte[] data = null)
        {
            // Prefixes each entry with the port name padded to seven characters, or an empty
            // padded name when no port exists, then a tag chosen by ok.
            Logger.DS(PortName.PadRight(7) + " > " + (ok ? "Ta" : "Tx") + title, data, caller: "Serial");
        }
        /// <summary>
        /// log error
        /// </summary>
        void FE(bool ok, string title, byte[] data = null, Exception ex = null)
        {
            Logger.ES(PortName.PadRight(7) + " > " + (ok ? "Rx" : "Rr") + title, data, ex);
        }
    }
}
