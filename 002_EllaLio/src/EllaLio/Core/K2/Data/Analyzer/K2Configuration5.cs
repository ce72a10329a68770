/*
 * Wraps one K2DataStructs.CONFIGURATION_5 struct held in udValue and exposes its fields as
 * Configuration5 properties. Raw bytes come in through the byte-array or serialization constructor
 * via FromRawByte and go back out through ToRawByte, which Copy also uses to clone. Per-gas
 * reference oxygen is stored as bytes in tenths and shown as Decimal, so getRefO2ForGas divides by
 * 10 and setRefO2ForGas multiplies by 10. The index-based methods map a sensor slot to its gas
 * type with GetTypeGas, normalize that type through
 * DataStructsFunctions.GetMeasTypeNormalizedType, then switch to the property that holds that
 * gas's reference oxygen or unit. Some gas types share one stored field, for example the three
 * CO2IR types all use refO2_CO2IR and unit_CO2IR.
 */
using System;
using System.Runtime.Serialization;
using MITEVEX.Lang;
using EllaLio.Core.Data.Analyzer;

namespace EllaLio.Core.K2.Data.Analyzer
{
    /// <summary>
    /// K2 configuration 5 class
    /// </summary>
    [Serializable]
    public class K2Configuration5 : Configuration5, ISerializable
    {
        /// <summary>
        /// The ordinal number of NOx gas measuring unit
        /// </summary>
        public static readonly byte GASNOx_INDEX = 12;

        /// <summary>
        /// Data
        /// </summary>
        private K2DataStructs.CONFIGURATION_5 udValue;

        /// <summary>
        /// Constructor
        /// </summary>
        private K2Configuration5()
        {
            // Sixteen slots of measured-gas types, read by GetTypeGas and CheckTypeGas; GetTypeGas
            // also caps the index at K2AnalyzerData.SENSORS_COUNT.
            udValue.type_gas = new MEAS_TYPE_ENUM[16];

            // Sixteen output-gas bytes, exposed as they are through OutputGas.
            udValue.output_gas = new Byte[16];

            // Reference oxygen bytes start at 0, which getRefO2ForGas reports as 0.0; refO2_NH3
            // and refO2_H2 are not assigned here and keep the struct's default.
            udValue.refO2_CO = udValue.refO2_NOx = udValue.refO2_SO2 = udValue.refO2_CxHy = udValue.refO2_H2S = udValue.refO2_CO2IR = udValue.refO2_COIR = udValue.refO2_HCIR = 0;
            // Filler bytes that follow the reference oxygen fields, allocated at their fixed
            // length.
            udValue.refO2_free = new byte[22];

            // Each listed per-gas unit starts as ppm; unit_NH3 and unit_H2 are not assigned here
            // and keep the struct's default.
            udValue.unit_CO = udValue.unit_NOx = udValue.unit_SO2 = udValue.unit_CxHy = udValue.unit_H2S = udValue.unit_CO2IR = udValue.unit_COIR = udValue.unit_HCIR = UNIT_GAS_ENUM.UNIT_ppm;
            udValue.unit_gas_free = new byte[22];

            // Temperature defaults to Celsius, and both pressure units below default to mbar.
            udValue.unit_T = UNIT_TEMP_ENUM.UNIT_TEMP_oC;
            udValue.unit_P = udValue.unit_Pdraft = UNIT_PRESS_ENUM.UNIT_P_mbar;
            udValue.unit_free = new byte[13];
            // Pitot values start at zero; pitot_K is the only sixteen-bit one.
            udValue.pitot_K = 0;
            udValue.pitot_gas = udValue.pitot_TcK = udValue.pitot_unit = 0;
            // Trailing filler of 139 bytes.
            udValue.free_5 = new byte[139];
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rawData">Raw data</param>
        public K2Configuration5(Byte[] rawData)
        {
            // The whole state is decoded from rawData in one step, so the array must match the
            // layout that FromRawByte expects for CONFIGURATION_5.
            udValue = FromRawByte<K2DataStructs.CONFIGURATION_5>(rawData);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="info">Serialization information</param>
        /// <param name="ctxt">Streaming context</param>
        public K2Configuration5(SerializationInfo info, StreamingContext ctxt)
        {
            // The serialized form is the raw byte image stored under the key "argumentb", so
            // whatever writes this object must use the same key and layout; GetValue throws
            // SerializationException when the key is absent.
            Byte[] rawData = (Byte[])info.GetValue("argumentb", typeof(Byte[]));
            // Decoding is the same as in the byte-array constructor, so identical bytes give
            // identical state on both paths.
            udValue = FromRawByte<K2DataStructs.CONFIGURATION_5>(rawData);
        }

        /// <summary>
        /// Output gas
        /// </summary>
        public Byte[] OutputGas
        {
            get
            {
                // Returns the struct's own array reference, so changing the returned array's
                // elements changes this configuration's output gas bytes.
                return udValue.output_gas;
            }
            set
            {
                // Stores the given array reference as it is, with no length check.
                udValue.output_gas = value;
            }
        }

        /// <summary>
        /// Reference oxygen for CO
        /// </summary>
        public override Byte RefO2CO
        {
            get
            {
                // Raw stored byte in tenths, as read by getRefO2ForGas; for example 210 is
                // reported there as 21.0.
                return udValue.refO2_CO;
            }
            set
            {
                // Writes the raw tenths value directly and skips the Decimal scaling that
                // setRefO2ForGas applies.
                udValue.refO2_CO = value;
            }
        }

        /// <summary>
        /// Reference oxygen for NOx
        /// </summary>
        public override Byte RefO2NOx
        {
            get
            {
                // Backs RefO2NOxDec and the TYPE_NO branches of getRefO2ForGas and setRefO2ForGas.
                return udValue.refO2_NOx;
            }
            set
            {
                udValue.refO2_NOx = value;
            }
        }

        /// <summary>
        /// Reference oxygen for SO2
        /// </summary>
        public override Byte RefO2SO2
        {
            get
            {
                // Reached by the TYPE_SO2 branches of the per-gas switches.
                return udValue.refO2_SO2;
            }
            set
            {
                udValue.refO2_SO2 = value;
            }
        }

        /// <summary>
        /// Reference oxygen for CxHy
        /// </summary>
        public override Byte RefO2CxHy
        {
            get
            {
                // Shared by the TYPE_CxHy and TYPE_CH4IR_PEL gas types in the per-gas switches.
                return udValue.refO2_CxHy;
            }
            set
            {
                udValue.refO2_CxHy = value;
            }
        }

        /// <summary>
        /// Reference oxygen for H2S
        /// </summary>
        public override Byte RefO2H2S
        {
            get
            {
                // Reached by the TYPE_H2S branches of the per-gas switches.
                return udValue.refO2_H2S;
            }
            set
            {
                udValue.refO2_H2S = value;
            }
        }

        /// <summary>
        /// Reference oxygen for CO2IR
        /// </summary>
        public override Byte RefO2CO2IR
        {
            get
            {
                // Shared by the TYPE_CO2IR_20, TYPE_CO2IR_50 and TYPE_CO2IR_LUM gas types.
                return udValue.refO2_CO2IR;
            }
            set
            {
                udValue.refO2_CO2IR = value;
            }
        }

        /// <summary>
        /// Reference oxygen for COIR
        /// </summary>
        public Byte RefO2COIR
        {
            // Declared without override, so a Configuration5 reference does not dispatch to this
            // property.
            get
            {
                return udValue.refO2_COIR;
            }
            set
            {
                udValue.refO2_COIR = value;
            }
        }

        /// <summary>
        /// Reference oxygen for HCIR
        /// </summary>
        public Byte RefO2HCIR
        {
            // Also declared without override; reached by the TYPE_HCIR branches.
            get
            {
                return udValue.refO2_HCIR;
            }
            set
            {
                udValue.refO2_HCIR = value;
            }
        }

        /// <summary>
        /// Reference oxygen for NH3
        /// </summary>
        public override Byte RefO2NH3
        {
            get
            {
                return udValue.refO2_NH3;
            }
            set
            {
                udValue.refO2_NH3 = value;
            }
        }

        /// <summary>
        /// Reference oxygen for H2
        /// </summary>
        public Byte RefO2H2
        {
            // Also declared without override; reached by the TYPE_H2 branches.
            get
            {
                return udValue.refO2_H2;
            }
            set
            {
                udValue.refO2_H2 = value;
            }
        }

        /// <summary>
        /// Unit for CO
        /// </summary>
        public override UNIT_GAS_ENUM UnitCO
        {
            get
            {
                // Passes the enum straight through; GetMUGas and SetMUGas reach it for TYPE_CO.
                return udValue.unit_CO;
            }
            set
            {
                udValue.unit_CO = value;
            }
        }

        /// <summary>
        /// Unit for NOx
        /// </summary>
        public override UNIT_GAS_ENUM UnitNOx
        {
            get
            {
                return udValue.unit_NOx;
            }
            set
            {
                udValue.unit_NOx = value;
            }
        }

        /// <summary>
        /// Unit for SO2
        /// </summary>
        public override UNIT_GAS_ENUM UnitSO2
        {
            get
            {
                return udValue.unit_SO2;
            }
            set
            {
                udValue.unit_SO2 = value;
            }
        }

        /// <summary>
        /// Unit for CxHy
        /// </summary>
        public override UNIT_GAS_ENUM UnitCxHy
        {
            get
            {
                // Shared by TYPE_CxHy and TYPE_CH4IR_PEL in GetMUGas and SetMUGas.
                return udValue.unit_CxHy;
            }
            set
            {
                udValue.unit_CxHy = value;
            }
        }

        /// <summary>
        /// Unit for H2S
        /// </summary>
        public override UNIT_GAS_ENUM UnitH2S
        {
            get
            {
                return udValue.unit_H2S;
            }
            set
            {
                udValue.unit_H2S = value;
            }
        }

        /// <summary>
        /// Unit for CO2IR
        /// </summary>
        public override UNIT_GAS_ENUM UnitCO2IR
        {
            get
            {
                // Shared by all three CO2IR types in GetMUGas and SetMUGas.
                return udValue.unit_CO2IR;
            }
            set
            {
                udValue.unit_CO2IR = value;
            }
        }

        /// <summary>
        /// Unit for COIR
        /// </summary>
        public UNIT_GAS_ENUM UnitCOIR
        {
            // Declared without override, like UnitHCIR below.
            get
            {
                return udValue.unit_COIR;
            }
            set
            {
                udValue.unit_COIR = value;
            }
        }

        /// <summary>
        /// Unit for HCIR
        /// </summary>
        public UNIT_GAS_ENUM UnitHCIR
        {
            get
            {
                return udValue.unit_HCIR;
            }
            set
            {
                udValue.unit_HCIR = value;
            }
        }

        /// <summary>
        /// Unit for NH3
        /// </summary>
        public override UNIT_GAS_ENUM UnitNH3
        {
            get
            {
                return udValue.unit_NH3;
            }
            set
            {
                udValue.unit_NH3 = value;
            }
        }

        /// <summary>
        /// Unit for H2
        /// </summary>
        public override UNIT_GAS_ENUM UnitH2
        {
            get
            {
                return udValue.unit_H2;
            }
            set
            {
                udValue.unit_H2 = value;
            }
        }

        /// <summary>
        /// Unit for T
        /// </summary>
        public override UNIT_TEMP_ENUM UnitT
        {
            get
            {
                // Passes the temperature unit enum straight through, with no conversion of stored
                // readings.
                return udValue.unit_T;
            }
            set
            {
                udValue.unit_T = value;
            }
        }

        /// <summary>
        /// Unit for P
        /// </summary>
        public override UNIT_PRESS_ENUM UnitP
        {
            get
            {
                return udValue.unit_P;
            }
            set
            {
                udValue.unit_P = value;
            }
        }

        /// <summary>
        /// Unit for Pdraft
        /// </summary>
        public override UNIT_PRESS_ENUM UnitPDraft
        {
            get
            {
                // Stored apart from unit_P, although the private constructor gives both the same
                // mbar default.
                return udValue.unit_Pdraft;
            }
            set
            {
                udValue.unit_Pdraft = value;
            }
        }
        
        /// <summary>
        /// Pitot K
        /// </summary>
        public override UInt16 PitotK
        {
            // Sixteen-bit field, unlike the other pitot values, which are single bytes.
            get { return udValue.pitot_K; }
            set { udValue.pitot_K = value; }
        }

        /// <summary>
        /// Pitot gas
        /// </summary>
        public override Byte PitotGas
        {
            get { return udValue.pitot_gas; }
            set { udValue.pitot_gas = value; }
        }

        /// <summary>
        /// Pitot TcK
        /// </summary>
        public override Byte PitotTcK
        {
            get { return udValue.pitot_TcK; }
            set { udValue.pitot_TcK = value; }
        }

        /// <summary>
        /// Pitot unit
        /// </summary>
        public override Byte PitotUnit
        {
            get { return udValue.pitot_unit; }
            set { udValue.pitot_unit = value; }
        }

        /// <summary>
        /// Reference oxygen for NOx
        /// </summary>
        public override Decimal RefO2NOxDec
        {
            get
            {
                // Reads through the normalized NO type, so the result is RefO2NOx divided by 10.
                return getRefO2ForGas(DataStructsFunctions.GetMeasTypeNormalizedType(MEAS_TYPE_ENUM.TYPE_NO));
            }
            set
            {
                // Scales value by 10 into RefO2NOx; for example 3.5 stores 35.
                setRefO2ForGas(DataStructsFunctions.GetMeasTypeNormalizedType(MEAS_TYPE_ENUM.TYPE_NO), value);
            }
        }

        /// <summary>
        /// Gets gas code type
        /// </summary>
        /// <param name="gasIndexZeroBased">Zero-based index of the gas</param>
        /// <returns></returns>
        public override MEAS_TYPE_ENUM GetTypeGas(Int32 gasIndexZeroBased)
        {
            // Returns the stored type only when the array exists and the index is at least 0 and
            // below both the array length and K2AnalyzerData.SENSORS_COUNT; any other index yields
            // (MEAS_TYPE_ENUM)0xff instead of throwing.
            return (udValue.type_gas != null && gasIndexZeroBased >= 0 && gasIndexZeroBased < udValue.type_gas.Length && gasIndexZeroBased < K2AnalyzerData.SENSORS_COUNT) ? udValue.type_gas[gasIndexZeroBased] : (MEAS_TYPE_ENUM)0xff;
        }

        /// <summary>
        /// Checks gas type in analyzer
        /// </summary>
        /// <param name="gas">Gas to check</param>
        /// <returns>True if gas type is check is successful, otherwise false</returns>
        public override Boolean CheckTypeGas(MEAS_TYPE_ENUM gas)
        {
            // A null type array gives false.
            Boolean bRes = false;
            if (udValue.type_gas != null)
            {
                // Scans every array slot, not capped at SENSORS_COUNT, and stops at the first
                // match.
                for (Int32 i = 0; i < udValue.type_gas.Length; i++)
                {
                    if (udValue.type_gas[i] == gas)
                    {
                        bRes = true;
                        break;
                    }
                }
            }
            return bRes;
        }

        /// <summary>
        /// Gets reference oxygen
        /// </summary>
        /// <param name="gasIndex">Gas ordinal number</param>
        public override Decimal GetRefO2(Int32 gasIndex)
        {
            // Accepts indices from 1 up to SENSORS_COUNT - 1 only, so index 0 or any other index
            // outside that range returns 0 without a lookup. A valid index is resolved by
            // GetTypeGas, normalized, then read through getRefO2ForGas; for example, if slot 2
            // holds a CO sensor with RefO2CO 105, the result is 10.5.
            return (gasIndex > 0 && gasIndex < K2AnalyzerData.SENSORS_COUNT) ? getRefO2ForGas(DataStructsFunctions.GetMeasTypeNormalizedType(GetTypeGas(gasIndex))) : default(Decimal);
        }

        /// <summary>
        /// Sets reference oxygen for gas
        /// </summary>
        /// <param name="gasIndex"></param>
        /// <param name="value">Value to set in</param>
        public override void SetRefO2(Int32 gasIndex, Decimal value)
        {
            // Same index bounds as GetRefO2, with other indices ignored without error; the slot's
            // normalized type picks the field that setRefO2ForGas writes.
            if (gasIndex > 0 && gasIndex < K2AnalyzerData.SENSORS_COUNT) 
                setRefO2ForGas(DataStructsFunctions.GetMeasTypeNormalizedType(GetTypeGas(gasIndex)), value);
        }

        /// <summary>
        /// Gets gas measuring unit
        /// </summary>
        /// <param name="gasIndex">One-based index of the gas</param>
        /// <returns>Gas measuring unit</returns>
        public override UNIT_GAS_ENUM GetMUGas(Int32 gasIndex)
        {
            // An out-of-bounds index returns the enum default, while an in-range slot whose type
            // matches no case gets ppm.
            UNIT_GAS_ENUM uge = default(UNIT_GAS_ENUM);
            if (gasIndex > 0 && gasIndex < K2AnalyzerData.SENSORS_COUNT)
            {
                // The switch runs on the normalized type, so any raw type that normalizes to a
                // listed one uses that type's unit.
                switch (DataStructsFunctions.GetMeasTypeNormalizedType(GetTypeGas(gasIndex)))
                {
                    case MEAS_TYPE_ENUM.TYPE_CO:
                        uge = UnitCO;
                        break;
                    case MEAS_TYPE_ENUM.TYPE_NO:
                        uge = UnitNOx;
                        break;
                    case MEAS_TYPE_ENUM.TYPE_SO2:
                        uge = UnitSO2;
                        break;
                    case MEAS_TYPE_ENUM.TYPE_CxHy:
                    case MEAS_TYPE_ENUM.TYPE_CH4IR_PEL:
                        uge = UnitCxHy;
                        break;
                    case MEAS_TYPE_ENUM.TYPE_H2S:
                        uge = UnitH2S;
                        break;
                    case MEAS_TYPE_ENUM.TYPE_CO2IR_20:
                    case MEAS_TYPE_ENUM.TYPE_CO2IR_50:
                    case MEAS_TYPE_ENUM.TYPE_CO2IR_LUM:
                        uge = UnitCO2IR;
                        break;
                    case MEAS_TYPE_ENUM.TYPE_COIR:
                        uge = UnitCOIR;
                        break;
                    case MEAS_TYPE_ENUM.TYPE_HCIR:
                        uge = UnitHCIR;
                        break;
                    case MEAS_TYPE_ENUM.TYPE_NH3:
                        uge = UnitNH3;
                        break;
                    case MEAS_TYPE_ENUM.TYPE_H2:
                        uge = UnitH2;
                        break;
                    default:
                        uge = UNIT_GAS_ENUM.UNIT_ppm;
                        break;
                }
            }
            return uge;
        }

        /// <summary>
        /// Set measuring unit for gas
        /// </summary>
        /// <param name="gasIndexZeroBased">Zero-based index of the gas</param>
        /// <param name="uge">Measuring unit for gas</param>
        public override void SetMUGas(Int32 gasIndexZeroBased, UNIT_GAS_ENUM uge)
        {
            // Index 0 is rejected, as in GetMUGas, so only slots 1 through SENSORS_COUNT - 1 are
            // written; the index goes to GetTypeGas unchanged.
            if (gasIndexZeroBased > 0 && gasIndexZeroBased < K2AnalyzerData.SENSORS_COUNT)
            {
                // Because several types share one unit field, setting the unit for a CO2IR_20 slot
                // also changes what a CO2IR_50 or CO2IR_LUM slot reports.
                switch (DataStructsFunctions.GetMeasTypeNormalizedType(GetTypeGas(gasIndexZeroBased)))
                {
                    case MEAS_TYPE_ENUM.TYPE_CO:
                        UnitCO = uge;
                        break;
                    case MEAS_TYPE_ENUM.TYPE_NO:
                        UnitNOx = uge;
                        break;
                    case MEAS_TYPE_ENUM.TYPE_SO2:
                        UnitSO2 = uge;
                        break;
                    case MEAS_TYPE_ENUM.TYPE_CxHy:
                    case MEAS_TYPE_ENUM.TYPE_CH4IR_PEL:
                        UnitCxHy = uge;
                        break;
                    case MEAS_TYPE_ENUM.TYPE_H2S:
                        UnitH2S = uge;
                        break;
                    case MEAS_TYPE_ENUM.TYPE_CO2IR_20:
                    case MEAS_TYPE_ENUM.TYPE_CO2IR_50:
                    case MEAS_TYPE_ENUM.TYPE_CO2IR_LUM:
                        UnitCO2IR = uge;
                        break;
                    case MEAS_TYPE_ENUM.TYPE_COIR:
                        UnitCOIR = uge;
                        break;
                    case MEAS_TYPE_ENUM.TYPE_HCIR:
                        UnitHCIR = uge;
                        break;
                    case MEAS_TYPE_ENUM.TYPE_NH3:
                        UnitNH3 = uge;
                        break;
                    case MEAS_TYPE_ENUM.TYPE_H2:
                        UnitH2 = uge;
                        break;
                    default:
                        // Types with no case leave every unit unchanged.
                        break;
                }
            }
        }
        
        /// <summary>
        /// Copies object
        /// </summary>
        /// <returns>Copies of object</returns>
        public override Configuration5 Copy()
        {
            // Clones by encoding to bytes and decoding them through the raw-byte constructor, so
            // the copy carries exactly what the byte image holds.
            return new K2Configuration5(ToRawByte());
        }

        /// <summary>
        /// Converts to raw bytes
        /// </summary>
        /// <returns>Raw bytes</returns>
        public override byte[] ToRawByte()
        {
            // Encodes the current udValue with the base helper, so changes made through any setter
            // appear in the next result.
            return ToRawByte(udValue);
        }

        /// <summary>
        /// Gets reference oxygen for gas
        /// </summary>
        /// <param name="type">Gas type</param>
        /// <returns>Reference oxygen for gas</returns>
        protected override Decimal getRefO2ForGas(MEAS_TYPE_ENUM type)
        {
            Decimal dValue;
            // Expects an already normalized type; each caller in this class passes the result of
            // GetMeasTypeNormalizedType.
            switch (type)
            {
                case MEAS_TYPE_ENUM.TYPE_CO:
                    // Bytes hold tenths, so dividing by 10m gives one decimal place; a stored 105
                    // becomes 10.5 and the largest byte, 255, becomes 25.5.
                    dValue = Convert.ToDecimal(RefO2CO) / 10m;
                    break;
                case MEAS_TYPE_ENUM.TYPE_NO:
                    dValue = Convert.ToDecimal(RefO2NOx) / 10m;
                    break;
                case MEAS_TYPE_ENUM.TYPE_SO2:
                    dValue = Convert.ToDecimal(RefO2SO2) / 10m;
                    break;
                case MEAS_TYPE_ENUM.TYPE_CxHy:
                case MEAS_TYPE_ENUM.TYPE_CH4IR_PEL:
                    dValue = Convert.ToDecimal(RefO2CxHy) / 10m;
                    break;
                case MEAS_TYPE_ENUM.TYPE_H2S:
                    dValue = Convert.ToDecimal(RefO2H2S) / 10m;
                    break;
                case MEAS_TYPE_ENUM.TYPE_CO2IR_20:
                case MEAS_TYPE_ENUM.TYPE_CO2IR_50:
                case MEAS_TYPE_ENUM.TYPE_CO2IR_LUM:
                    dValue = Convert.ToDecimal(RefO2CO2IR) / 10m;
                    break;
                case MEAS_TYPE_ENUM.TYPE_COIR:
                    dValue = Convert.ToDecimal(RefO2COIR) / 10m;
                    break;
                case MEAS_TYPE_ENUM.TYPE_HCIR:
                    dValue = Convert.ToDecimal(RefO2HCIR) / 10m;
                    break;
                case MEAS_TYPE_ENUM.TYPE_NH3:
                    dValue = Convert.ToDecimal(RefO2NH3) / 10m;
                    break;
                case MEAS_TYPE_ENUM.TYPE_H2:
                    dValue = Convert.ToDecimal(RefO2H2) / 10m;
                    break;
                default:
                    // Types with no stored reference oxygen report 0.
                    dValue = 0m;
                    break;
            }
            return dValue;
        }

        /// <summary>
        /// Sets reference oxygen for gas
        /// </summary>
        /// <param name="type">Gas type</param>
        /// <param name="dValue">Value to set in</param>
        protected override void setRefO2ForGas(MEAS_TYPE_ENUM type, Decimal dValue)
        {
            // Scales to tenths before narrowing; the Decimal-to-Byte conversion drops the fraction
            // toward zero, so 3.75 becomes 37, and any value of 25.6 or more, or -0.1 or less,
            // throws OverflowException.
            Byte uValue = (Byte)(dValue * 10m);
            // The conversion runs before the switch, so an out-of-range value throws even for a
            // type with no matching field.
            switch (type)
            {
                case MEAS_TYPE_ENUM.TYPE_CO:
                    RefO2CO = uValue;
                    break;
                case MEAS_TYPE_ENUM.TYPE_NO:
                    RefO2NOx = uValue;
                    break;
                case MEAS_TYPE_ENUM.TYPE_SO2:
                    RefO2SO2 = uValue;
                    break;
                case MEAS_TYPE_ENUM.TYPE_CxHy:
                case MEAS_TYPE_ENUM.TYPE_CH4IR_PEL:
                    RefO2CxHy = uValue;
                    break;
                case MEAS_TYPE_ENUM.TYPE_H2S:
                    RefO2H2S = uValue;
                    break;
                case MEAS_TYPE_ENUM.TYPE_CO2IR_20:
                case MEAS_TYPE_ENUM.TYPE_CO2IR_50:
                case MEAS_TYPE_ENUM.TYPE_CO2IR_LUM:
                    // One write here serves all three CO2IR types, since they share refO2_CO2IR.
                    RefO2CO2IR = uValue;
                    break;
                case MEAS_TYPE_ENUM.TYPE_COIR:
                    RefO2COIR = uValue;
                    break;
                case MEAS_TYPE_ENUM.TYPE_HCIR:
                    RefO2HCIR = uValue;
                    break;
                case MEAS_TYPE_ENUM.TYPE_NH3:
                    RefO2NH3 = uValue;
                    break;
                case MEAS_TYPE_ENUM.TYPE_H2:
                    RefO2H2 = uValue;
                    break;
                default:
                    // Types with no case store nothing.
                    break;
            }
        }
    }
}
