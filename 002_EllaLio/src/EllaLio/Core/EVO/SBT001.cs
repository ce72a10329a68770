/*
 * Packed, fixed-size structs for another device's configuration, current measurement and stored
 * flash event. With no padding, positions follow declaration order.
 */
using System;
using System.Runtime.InteropServices;

namespace EllaLio.Core.EVO
{
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 32)]
    public struct SBT001_CONFIG
    {
        public byte version;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[] snASCIIReadOnly;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[] nameASCII;

        public UInt32 serialNumber;
        public byte fwv;
        public e_SBT001Branch branch;
        public e_RecPeriod recInterval;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] free_4bytes;

    }

    /// <summary>
    /// version is at offset 0, the Int16 t at 1–2, and batteryPct at 3; the rest fills the declared
    /// 8 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 8)]
    public struct SBT001_MEASURES
    {
        public byte version;
        public Int16 t;
        public byte batteryPct;
        public e_EvoStatus state;
        public e_SBT001MeasErrors measErrors;
        public byte storageBusyPct;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public byte[] free;

    }


    /// <summary>
    /// version is at offset 0, session at 1–2, epoch at 3–6, t at 7–8, and measErrors starts at 9.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 12)]
    public struct SBT001_FLASH_EVENT
    {
        public byte version;
        public UInt16 session;
        public UInt32 epoch;
        public Int16 t;
        public e_SBT001MeasErrors measErrors;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] free;

    }





}
