// STAND-IN: SerialPortFixer, the Win32 helper that SerialPortIo (007) calls before it opens a port.
// The original helper is outside code and not in the tree. This replacement, written from its one
// caller, does the same job on Windows: it clears the "abort on error" flag of the port's DCB
// (kernel32 GetCommState/SetCommState), so that a line error does not stall all later reads and writes.
// On other systems there is no DCB and it does nothing.
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace MITEVEX.VComSerial
{
    public static class SerialPortFixer
    {
        const uint GENERIC_READ_WRITE = 0xC0000000;
        const uint OPEN_EXISTING = 3;
        const int DCB_FLAGS_OFFSET = 8;
        const int ABORT_ON_ERROR = 1 << 14;

        public static void Execute(string portName)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return;
            using (SafeFileHandle handle = CreateFile(@"\\.\" + portName, GENERIC_READ_WRITE, 0, IntPtr.Zero, OPEN_EXISTING, 0, IntPtr.Zero))
            {
                if (handle.IsInvalid)
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                byte[] dcb = new byte[28];
                BitConverter.GetBytes(dcb.Length).CopyTo(dcb, 0);
                if (!GetCommState(handle, dcb))
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                int flags = BitConverter.ToInt32(dcb, DCB_FLAGS_OFFSET) & ~ABORT_ON_ERROR;
                BitConverter.GetBytes(flags).CopyTo(dcb, DCB_FLAGS_OFFSET);
                if (!SetCommState(handle, dcb))
                    throw new Win32Exception(Marshal.GetLastWin32Error());
            }
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern SafeFileHandle CreateFile(string name, uint access, uint share, IntPtr security, uint creation, uint flags, IntPtr template);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool GetCommState(SafeFileHandle handle, byte[] dcb);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool SetCommState(SafeFileHandle handle, byte[] dcb);
    }
}
