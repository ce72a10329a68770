/*
 * Fixed-layout structs for a device's configuration block and measurement block, each 48 bytes.
 * Sequential layout with Pack = 1 puts the fields in declaration order with no padding, so each
 * field's position in the byte image follows from the sizes of the fields before it. The byte
 * arrays are marshalled inline as fixed-length runs.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;


namespace EllaLio.Core.EVO
{
    /// <summary>
    /// Size = 48 fixes the marshalled size at 48 bytes. Field offsets after version depend on the
    /// enum field sizes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 48)]
    public struct POFD02_CONFIG
    {

        public byte     version;
        public e_EvoUdm udmT;
        public e_EvoUdm udmP;
        public e_EvoUdm udmVacuum;
        public e_EvoUdm udmWeight;
        public e_EvoGas refrigerantId;
        public e_EvoRefrMode mode;

        public e_RecPeriod      recInterval;
        public byte             brightness; // min-med-max
        public e_RecPeriod      auto_off; // min: OFF [0] - 5MIN [1]- 10MIN [2]- 15MIN [3]
        public e_RecPeriod      auto_energy_save; // min: OFF [0] - 3 sec [1] - 5 sec [2] - 10 sec [3]

        public e_EvoLanguages   language;

        public e_EvoPofd02Settings  settings;

        public byte      tighness_acceptable_leak_percentage;
        public e_RecPeriod  tighness_test_duration;

        public UInt16   vacuum_target_value;
        public UInt16   vacuum_test_alarm_threshold;

        public e_RecPeriod  vacuum_target_time; // min: OFF [0] - 5MIN [1]- 10MIN [2]- 15MIN [3]

        public e_RecPeriod  vacuum_test_duration;

        /// <summary>
        /// ByValArray stores the field inline as exactly SizeConst bytes. A default instance leaves
        /// these arrays null until they are assigned.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[]   snASCIIReadOnly;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[]   nameASCII;

        public UInt32 serialNumber;
        public byte fwv;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] free_2byte;
    };



    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 48)]
    public struct POFD02_MEASURES
    {
        /// <summary>
        /// With no padding, version is at offset 0, p_left_mbar at 1–4, p_right_mbar at 5–8, and
        /// the seven Int16 values at 9–22, so refrigerantId starts at offset 23.
        /// </summary>
        public byte version;
        public Int32 p_left_mbar;
        public Int32 p_right_mbar;
        public Int16 tAmb_C_tenth;
        public Int16 sat_left_C_tenth;
        public Int16 sat_right_C_tenth;
        public Int16 t_left_C_tenth;
        public Int16 t_right_C_tenth;
        public Int16 s_left_C_tenth;
        public Int16 s_right_C_tenth;

        public e_EvoGas    refrigerantId;
        public e_EvoRefrMode mode;
        public UInt16       vaacum;
        public e_EvoStatus  state;
        public UInt16       weight_dag;

        public e_EvoUdm     udmT;
        public e_EvoUdm     udmP;
        public e_EvoUdm     udmVacuum;
        public e_EvoUdm     udmWeight;
        public e_RecPeriod  recInterval;

        public byte batteryPct;

        public byte storageBusyPct;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] measStatuses;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] free;
    }



}
