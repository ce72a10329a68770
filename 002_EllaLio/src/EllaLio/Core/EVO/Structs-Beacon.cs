/*
 * Packed beacon layouts that share a 4-byte header, so ManufID is at offsets 0–1 and DeviceId at
 * offset 2 in every beacon.
 */
using System;
using System.Runtime.InteropServices;


namespace EllaLio.Core.EVO
{
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 4)]
    public struct BEACON_HEADER
    {
        public ushort ManufID;
        public e_BleManufDevId DeviceId;
        public byte version;
    }


    /// <summary>
    /// After the 4-byte header, the pressures fill offsets 4–11 and the temperatures 12–17, leaving
    /// the last three fields at offsets 18 to 20 of the declared 21 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 21)]
    public struct POFD02_BEACON
    {
        public BEACON_HEADER header;

        public Int32 pLow_mBar;
        public Int32 pHigh_mBar;
        public Int16 tAmb_C_tenth;
        public Int16 tLow_C_tenth;
        public Int16 tHigh_C_tenth;
        public e_EvoGasMQ refrigerantId;
        public byte battery_pct;
        public e_BeaconMeasErrors errs;

    };



 }
