/*
 * Packed, fixed-size structs for a device's configuration, beacon, live measurements and stored
 * flash events. Pack = 1 removes padding, so the byte positions follow declaration order.
 */
using System;
using System.Runtime.InteropServices;

namespace EllaLio.Core.EVO
{
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 32)]
    public struct POVG02_CONFIG
    {
        public byte version;
        public e_EvoUdm udmT;
        public e_EvoUdm udmP;
        public e_RecPeriod recInterval;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[] snASCIIReadOnly;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[] nameASCII;

        public UInt32 serialNumber;
        public byte fwv;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] free_3bytes;

    }

    /// <summary>
    /// The 4-byte BEACON_HEADER plus 2+2+2 bytes of readings, battery_pct and a one-byte errs add
    /// up to the declared 12 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 12)]
    public struct POVG02_BEACON
    {
        public BEACON_HEADER header;

        public UInt16 vacuum_mtorr;
        public Int16 tAmb_C_tenth;
        public Int16 tEva_C_tenth;
        public byte battery_pct;
        public e_BeaconMeasErrors errs;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 16)]
    public struct POVG02_MEASURES
    {
        public byte version;
        public e_EvoStatus state;
        public UInt16 p;
        public Int16 tAmb;
        public Int16 tEva;
        public e_EvoUdm udmT;
        public e_EvoUdm udmP;

        public e_RecPeriod recInterval;

        public byte batteryPct;

        public byte storageBusyPct;

        public e_POVG02MeasErrors measErrors;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] free;
    }

    /// <summary>
    /// version is at offset 0, session at 1–2, epoch at 3–6, and p at 7–8; the layout keeps these
    /// unaligned.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 16)]
    public struct POVG02_FLASH_EVENT
    {
        public byte version;
        public UInt16 session;
        public UInt32 epoch;
        public UInt16 p;
        public Int16 tAmb;
        public Int16 tEva;
        public e_POVG02MeasErrors measErrors;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] free;
    }

}
