#if !__IOS__ && !NETSTANDARD && !NETCOREAPP3_1
namespace MITEVEX.Winforms
{
    using System;
    using System.Collections.Generic;
    using System.IO.Ports;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    /// <summary>
    /// USB Event Detector
    /// </summary>
    public static class USBDetector
    {
        const int DBT_DEVNODES_CHANGED = 0x0007;
        const int DBT_DEVICEARRIVAL = 0x8000;
        const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
        const int WM_DEVICECHANGE = 0x0219;
        const int DBT_DEVTYP_DEVICEINTERFACE = 0x00000005;
        static IntPtr DevNotifyHandle = default;
        static DeviceNotificationWindow notificationHandle = default;
        /// <summary>
        /// bool is true when plugged, false when removed;
        /// string is the port.
        /// </summary>
        static List<Action<bool, string>> callbacks = default;
        static Action<string> logCallback = default;

        public static void Register(Action<bool, string> plugged, Action<string> log)
        {
            try
            {
                logCallback = log;
                if (callbacks == null) callbacks = new List<Action<bool, string>>();
                if (!callbacks.Contains(plugged)) callbacks.Add(plugged);
                if (notificationHandle != null) return;
                notificationHandle = new DeviceNotificationWindow();
                var b = new DeviceHandleBroadcast
                {
                    DeviceType = DBT_DEVTYP_DEVICEINTERFACE,
                    Reserved = 0,
                    EventGuid = GUID_DEVINTERFACE_USB_DEVICE,
                    NameOffset = 0
                };
                b.Size = Marshal.SizeOf(b);
                var buffer = Marshal.AllocHGlobal(b.Size);
                Marshal.StructureToPtr(b, buffer, true);
                DevNotifyHandle = RegisterDeviceNotification(notificationHandle.Handle, buffer, 0);//0x00000000 DEVICE_NOTIFY_WINDOW_HANDLE
            }
            catch { }
        }
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern nint RegisterDeviceNotification(IntPtr hRecipient, IntPtr notificationFilter, int flags);

        [DllImport("user32.dll")]
        static extern bool UnregisterDeviceNotification(nint notify);
        [DllImport("user32.dll")]
        static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        static void UnregisterDevices()
        {
            UnregisterDeviceNotification(DevNotifyHandle);
        }
        static readonly Guid GUID_DEVINTERFACE_USB_DEVICE = new Guid("A5DCBF10-6530-11D2-901F-00C04FB951ED");

        public static void Unregister(Action<bool, string> plugged)
        {
            try
            {
                if (callbacks == null) return;
                if (!callbacks.Contains(plugged)) return;
                callbacks.Remove(plugged);
            }
            catch { }
        }
       
        class DeviceNotificationWindow : System.Windows.Forms.Form
        {
            static string[] last = new string[] { };
            public DeviceNotificationWindow()
            {
                _ = Handle;
            }
            protected override void OnHandleCreated(EventArgs e)
            {
                base.OnHandleCreated(e);
                SetParent();
            }
            void SetParent()
            {
                var p = new IntPtr(-3);//HWND_Message
                try { USBDetector.SetParent(Handle, p); } catch { } // no user32 (Mono on Linux): a handle-creation message, out of Register's catch
            }
            bool IsXpOrWindows7() { var s = Environment.OSVersion; return s.Platform == PlatformID.Win32NT && (s.Version.Major == 5 || s.Version.Major == 6) && s.Version.Minor == 1; }
            protected override void WndProc(ref Message m)
            {
                try
                {
                    if (m.Msg == WM_DEVICECHANGE)
                    {
                        var title = (int)m.WParam;
                        string port = String.Empty;
                        if (title == DBT_DEVNODES_CHANGED && IsXpOrWindows7())
                        {
                            foreach (var s in SerialPort.GetPortNames())
                            {
                                if (last.Contains(s)) continue;
                                title = DBT_DEVICEARRIVAL;
                                port = s;
                                break;
                            }
                            last = SerialPort.GetPortNames();
                        }
                        if (title == DBT_DEVICEREMOVECOMPLETE || title == DBT_DEVICEARRIVAL)
                        {
                            var plugged = title == DBT_DEVICEARRIVAL;
                            if (!plugged && IsXpOrWindows7())
                            {
                                var current = SerialPort.GetPortNames();
                                foreach (var s in last)
                                {
                                    if (current.Contains(s)) continue;
                                    port = s;
                                    break;
                                }
                                last = SerialPort.GetPortNames();
                            }
                            if (string.IsNullOrEmpty(port))
                                port = GetDeviceDigitalDescription(plugged, m.LParam);
                            if (!string.IsNullOrEmpty(port) && callbacks != null)
                            {
                                foreach (var callback in callbacks)
                                {
                                    if (callback == null) continue;
                                    try { callback(plugged, port); } catch { }
                                }
                            }
                        }
                    }
                }
                catch { }
                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// The lParam is a pointer to a structure containing information about the device.
        /// </summary>
        static string GetDeviceDigitalDescription(bool plug, nint log)
        {
            const string startsKey = @"USB[\\#](VID_\w+&PID_\w+)#";
            const string endsKey = @"#(\w+)#"; 
            var e = (DeviceBroadcastType)Marshal.ReadInt32(log, 4);
            if (e == DeviceBroadcastType.DeviceInterface)
            {
                string vidpid = string.Empty;
                string uuid = string.Empty;
                DeviceInterfaceBroadcast devinfo =
              (DeviceInterfaceBroadcast)Marshal.PtrToStructure(log, typeof(DeviceInterfaceBroadcast));
                logCallback?.Invoke("DBT_DEVTYP_DEVICEINTERFACE " + (plug ? "USB arrival " : "USB removed ") + devinfo.Name);
                if (!string.IsNullOrEmpty(devinfo.Name))
                {
                    var match = Regex.Match(devinfo.Name.ToUpperInvariant(), startsKey);
                    if (match != default)
                    {
                        if (match.Success)
                            if (match.Value.Length > 5) vidpid = match.Groups[1].Value;
                    }

                    match = Regex.Match(devinfo.Name.ToUpperInvariant(), endsKey);
                    if (match?.Success ?? false)
                        if (match.Value.Length > 5) uuid = match.Groups[1].Value;
                }
                const string VID_PID_FILTER_FTD2XX_CONST = "VID_0403&PID_6001";
                if (vidpid == VID_PID_FILTER_FTD2XX_CONST && uuid == "50374017")
                {
                    return "FTDI-USB";
                }
                return null;
            }
            else if (e == DeviceBroadcastType.Port)
            {
                PortBroadcast dataPort = (PortBroadcast)Marshal.PtrToStructure(log, typeof(PortBroadcast));
                logCallback?.Invoke("DBT_DEVTYP_PORT " + (plug ? "USB arrival " : "USB removed ") + dataPort.PortName);
                return dataPort.PortName;
            }
            return null;
        }

        private enum DeviceBroadcastType : uint
        {
            Unknown = 0,
            Volume = 1,
            Oem = 2,
            Port = 3,
            Reserved = 4,
            DeviceInterface = 5,
            Handle = 6,
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct DeviceInterfaceBroadcast
        {
            public int Size;
            public int DeviceType;
            public int Reserved;
            public Guid ClassGuid;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
            public string Name;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct PortBroadcast
        {
            public int Size; // size of the structure
            public int DeviceType;
            public int Reserved; // reserved 
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
            public string PortName;
        }

        struct DeviceHandleBroadcast
        {
            internal int Size;
            internal int DeviceType;
            internal int Reserved;
            internal Guid EventGuid;
            internal short NameOffset;
        }
    }
}
#endif
