/*
 * Wraps one fixed-layout analyzer configuration record, held as a K6DataStructs.CONFIGURATION_5
 * struct, and exposes its oxygen-reference values, gas units, temperature and pressure units and
 * pitot settings as properties that read and write that struct directly. An instance is built from
 * a raw byte array, from serialization info carrying such an array, or by Copy. ToRawByte turns
 * the struct back into bytes, so every property edit changes what the next ToRawByte returns.
 * Per-sensor methods read the measurement type stored at a sensor slot, normalize it with
 * DataStructsFunctions.GetMeasTypeNormalizedType, and switch on it to pick which per-gas field to
 * read or write. Oxygen references are kept as bytes in tenths and converted to and from decimal
 * by getRefO2ForGas and setRefO2ForGas.
 */
using EllaLio.Core.Data.Analyzer;
using System;
using System.Runtime.Serialization;

namespace EllaLio.Core.K6.Data.Analyzer
{
    [Serializable()]
    public class K6Configuration5 : Configuration5, ISerializable
    {
        #region inner fields

        /// <summary>
        /// Sole state of the instance; every property reads or writes a field of this struct, and
        /// its contents are exactly what ToRawByte encodes.
        /// </summary>
        private K6DataStructs.CONFIGURATION_5 _configuration5;

        #endregion

        #region auxiliary offsets

        public static readonly byte GASNOx_INDEX = 6;

        #endregion
        #region constructors

        /// <summary>
        /// Builds an all-zero record with arrays of fixed lengths (16 gas types, 16 outputs, then
        /// 22, 22, 13 and 139 spare bytes) and the temperature unit set to UNIT_TEMP_oC. Fields not
        /// assigned here, such as refO2_NH3, refO2_H2, unit_NH3 and unit_H2, keep the struct
        /// default of zero. Being private, it can only be called from inside this class.
        /// </summary>
        private K6Configuration5()
        {
            _configuration5.type_gas = new MEAS_TYPE_ENUM[16];
            _configuration5.output_gas = new byte[16];
            _configuration5.refO2_CO =
                _configuration5.refO2_NOx =
                    _configuration5.refO2_SO2 =
                        _configuration5.refO2_CxHy = 0x00;
            _configuration5.refO2_H2S =
                _configuration5.refO2_CO2IR =
                    _configuration5.refO2_COIR =
                        _configuration5.refO2_CH4 = 0x00;
            _configuration5.refO2_free = new byte[22];
            _configuration5.unit_CO =
                _configuration5.unit_NOx =
                    _configuration5.unit_SO2 =
                        _configuration5.unit_CxHy = 0x00;
            _configuration5.unit_H2S =
                _configuration5.unit_CO2IR =
                    _configuration5.unit_COIR =
                        _configuration5.unit_CH4IR = 0x00;
            _configuration5.unit_gas_free = new byte[22];
            _configuration5.unit_T = UNIT_TEMP_ENUM.UNIT_TEMP_oC;
            _configuration5.unit_P =
                _configuration5.unit_Pdraft = 0x00;
            _configuration5.unit_free = new byte[13];
            _configuration5.pitot_K = 0x0000;
            _configuration5.pitot_gas =
                _configuration5.pitot_TcK =
                    _configuration5.pitot_unit = 0x00;
            _configuration5.free_5 = new byte[139];
        }

        /// <summary>
        /// Decodes the struct from the given bytes with FromRawByte; Copy relies on this
        /// constructor to rebuild an instance from ToRawByte output.
        /// </summary>
        public K6Configuration5(byte[] rawData)
        {
            _configuration5 = this.FromRawByte<K6DataStructs.CONFIGURATION_5>(rawData);
        }

        /// <summary>
        /// Deserialization path: reads a stored byte array from the info and decodes it exactly as
        /// the raw-data constructor does, so the serialized form is the raw record layout.
        /// </summary>
        public K6Configuration5(SerializationInfo info, StreamingContext ctxt) //deserializing constructor
        {
            byte[] rawData;
            rawData = (byte[])info.GetValue("", typeof(byte[]));
            _configuration5 = this.FromRawByte<K6DataStructs.CONFIGURATION_5>(rawData);
        }

        #endregion

        #region specialized properties
        public byte[] OutputGas
        {
            // Returns the struct's own array, so a caller that changes its elements changes the
            // record and any later ToRawByte output.
            get { return _configuration5.output_gas; }
            set { _configuration5.output_gas = value; }
        }
        #endregion

        #region overriden properties

        /// <summary>
        /// Each RefO2 property holds the raw byte in tenths; for example a stored 35 is reported as
        /// 3.5 by getRefO2ForGas.
        /// </summary>
        public override byte RefO2CO
        {
            get
            {
                return _configuration5.refO2_CO;
            }
            set
            {
                _configuration5.refO2_CO = value;
            }
        }
        public override byte RefO2NOx
        {
            get { return _configuration5.refO2_NOx; }
            set { _configuration5.refO2_NOx = value; }
        }
        public override byte RefO2SO2
        {
            get { return _configuration5.refO2_SO2; }
            set { _configuration5.refO2_SO2 = value; }
        }
        public override byte RefO2CxHy
        {
            get { return _configuration5.refO2_CxHy; }
            set { _configuration5.refO2_CxHy = value; }
        }
        public override byte RefO2H2S
        {
            get { return _configuration5.refO2_H2S; }
            set { _configuration5.refO2_H2S = value; }
        }
        public override byte RefO2CO2IR
        {
            get { return _configuration5.refO2_CO2IR; }
            set { _configuration5.refO2_CO2IR = value; }
        }
        public byte RefO2COIR
        {
            get { return _configuration5.refO2_COIR; }
            set { _configuration5.refO2_COIR = value; }
        }
        public byte RefO2CH4
        {
            get { return _configuration5.refO2_CH4; }
            set { _configuration5.refO2_CH4 = value; }
        }
        public override byte RefO2NH3
        {
            get { return _configuration5.refO2_NH3; }
            set { _configuration5.refO2_NH3 = value; }
        }
        public byte RefO2H2
        {
            get { return _configuration5.refO2_H2; }
            set { _configuration5.refO2_H2 = value; }
        }
        /// <summary>
        /// Unit properties pass the raw enum value through unchanged; GetMUGas and SetMUGas reach
        /// them by normalized gas type.
        /// </summary>
        public override UNIT_GAS_ENUM UnitCO
        {
            get { return _configuration5.unit_CO; }
            set { _configuration5.unit_CO = value; }
        }
        public override UNIT_GAS_ENUM UnitNOx
        {
            get { return _configuration5.unit_NOx; }
            set { _configuration5.unit_NOx = value; }
        }
        public override UNIT_GAS_ENUM UnitSO2
        {
            get { return _configuration5.unit_SO2; }
            set { _configuration5.unit_SO2 = value; }
        }
        public override UNIT_GAS_ENUM UnitCxHy
        {
            get { return _configuration5.unit_CxHy; }
            set { _configuration5.unit_CxHy = value; }
        }
        public override UNIT_GAS_ENUM UnitH2S
        {
            get { return _configuration5.unit_H2S; }
            set { _configuration5.unit_H2S = value; }
        }
        public override UNIT_GAS_ENUM UnitCO2IR
        {
            get { return _configuration5.unit_CO2IR; }
            set { _configuration5.unit_CO2IR = value; }
        }
        public UNIT_GAS_ENUM UnitCOIR
        {
            get { return _configuration5.unit_COIR; }
            set { _configuration5.unit_COIR = value; }
        }
        public UNIT_GAS_ENUM UnitCH4IR
        {
            get { return _configuration5.unit_CH4IR; }
            set { _configuration5.unit_CH4IR = value; }
        }
        public override UNIT_GAS_ENUM UnitNH3
        {
            get { return _configuration5.unit_NH3; }
            set { _configuration5.unit_NH3 = value; }
        }
        public override UNIT_GAS_ENUM UnitH2
        {
            get { return _configuration5.unit_H2; }
            set { _configuration5.unit_H2 = value; }
        }
        public override UNIT_TEMP_ENUM UnitT
        {
            get { return _configuration5.unit_T; }
            set { _configuration5.unit_T = value; }
        }
        public override UNIT_PRESS_ENUM UnitP
        {
            get { return _configuration5.unit_P; }
            set { _configuration5.unit_P = value; }
        }
        public override UNIT_PRESS_ENUM UnitPDraft
        {
            get { return _configuration5.unit_Pdraft; }
            set { _configuration5.unit_Pdraft = value; }
        }
        public override ushort PitotK
        {
            get { return _configuration5.pitot_K; }
            set { _configuration5.pitot_K = value; }
        }
        public override byte PitotGas
        {
            get { return _configuration5.pitot_gas; }
            set { _configuration5.pitot_gas = value; }
        }
        public override byte PitotTcK
        {
            get { return _configuration5.pitot_TcK; }
            set { _configuration5.pitot_TcK = value; }
        }
        public override byte PitotUnit
        {
            get { return _configuration5.pitot_unit; }
            set { _configuration5.pitot_unit = value; }
        }

        #endregion
        /// <summary>
        /// Passes the normalized NO type to the shared helpers, so the value is whichever reference
        /// field that type selects, converted from tenths: setting 4.5 stores 45 and a stored 45
        /// reads back as 4.5.
        /// </summary>
        public override decimal RefO2NOxDec
        {
            get
            {
                return getRefO2ForGas(DataStructsFunctions.GetMeasTypeNormalizedType(MEAS_TYPE_ENUM.TYPE_NO));
            }
            set
            {
                setRefO2ForGas(DataStructsFunctions.GetMeasTypeNormalizedType(MEAS_TYPE_ENUM.TYPE_NO), value);
            }
        }

        #region methods
        public override MEAS_TYPE_ENUM GetTypeGas(int gasIndexZeroBased)
        {
            // 0xFF is the not-found result, returned when the type array is null or the index is
            // negative, not below the array length, or not below SENSORS_COUNT; the smaller of
            // those two limits bounds the valid index.
            MEAS_TYPE_ENUM type = (MEAS_TYPE_ENUM)0xFF;

            if (_configuration5.type_gas != null)
            {
                if ((gasIndexZeroBased >= 0) &&
                    (gasIndexZeroBased < _configuration5.type_gas.Length) &&
                    (gasIndexZeroBased < K6AnalyzerData.SENSORS_COUNT))
                {
                    type = _configuration5.type_gas[gasIndexZeroBased];
                }
            }

            return type;
        }

        public override bool CheckTypeGas(MEAS_TYPE_ENUM gas)
        {
            bool bResult = false;

            if (_configuration5.type_gas != null)
            {
                // Scans every slot of the array, not only the first SENSORS_COUNT, and compares
                // the raw stored types without normalization, so a match must be the exact enum
                // value.
                for (int i = 0; i < _configuration5.type_gas.Length; i++)
                {
                    if (_configuration5.type_gas[i] == gas)
                    {
                        bResult = true;
                        break;
                    }
                }
            }

            return bResult;
        }

        public override decimal GetRefO2(int gasIndex)
        {
            decimal result = 0;

            // Only indices 1 through SENSORS_COUNT - 1 are looked up; index 0 and anything outside
            // that range return 0, as does a slot whose normalized type has no reference field.
            if ((0 < gasIndex) && (gasIndex < K6AnalyzerData.SENSORS_COUNT))
            {
                result = getRefO2ForGas(DataStructsFunctions.GetMeasTypeNormalizedType(GetTypeGas(gasIndex)));
            }

            return result;
        }

        public override void SetRefO2(int gasIndex, decimal value)
        {
            // Uses the same index range as GetRefO2; out-of-range indices and types without a
            // reference field leave the record unchanged.
            if ((0 < gasIndex) && (gasIndex < K6AnalyzerData.SENSORS_COUNT))
            {
                setRefO2ForGas(DataStructsFunctions.GetMeasTypeNormalizedType(GetTypeGas(gasIndex)), value);
            }
        }

        public override UNIT_GAS_ENUM GetMUGas(int gasIndex)
        {
            // An index outside 1 to SENSORS_COUNT - 1 yields 0, while a valid index whose
            // normalized type is not listed yields ppm, so callers can see two different
            // fallbacks.
            UNIT_GAS_ENUM unit = 0;

            if ((0 < gasIndex) && (gasIndex < K6AnalyzerData.SENSORS_COUNT))
            {
                MEAS_TYPE_ENUM type = DataStructsFunctions.GetMeasTypeNormalizedType(GetTypeGas(gasIndex));
                // Matching is on the normalized type, so any stored type that normalizes to a
                // listed value shares that value's unit field.
                switch (type)
                {
                    case MEAS_TYPE_ENUM.TYPE_CO:
                        unit = UnitCO;
                        break;

                    case MEAS_TYPE_ENUM.TYPE_NO:
                        unit = UnitNOx;
                        break;

                    case MEAS_TYPE_ENUM.TYPE_SO2:
                        unit = UnitSO2;
                        break;

                    case MEAS_TYPE_ENUM.TYPE_CxHy:
                        unit = UnitCxHy;
                        break;

                    // The three CO2 infrared variants share the single CO2IR unit field.
                    case MEAS_TYPE_ENUM.TYPE_CO2IR_20:
                    case MEAS_TYPE_ENUM.TYPE_CO2IR_LUM:
                    case MEAS_TYPE_ENUM.TYPE_CO2IR_50:
                        unit = UnitCO2IR;
                        break;

                    case MEAS_TYPE_ENUM.TYPE_H2S:
                        unit = UnitH2S;
                        break;

                    case MEAS_TYPE_ENUM.TYPE_COIR:
                        unit = UnitCOIR;
                        break;

                    case MEAS_TYPE_ENUM.TYPE_HCIR:
                        unit = UnitCH4IR;
                        break;

                    case MEAS_TYPE_ENUM.TYPE_NH3:
                        unit = UnitNH3;
                        break;

                    case MEAS_TYPE_ENUM.TYPE_H2:
                        unit = UnitH2;
                        break;

                    default: unit = UNIT_GAS_ENUM.UNIT_ppm; break;
                }
            }

            return unit;
        }

        public override void SetMUGas(int gasIndexZeroBased, UNIT_GAS_ENUM uge)
        {
            // Uses the same 1 to SENSORS_COUNT - 1 range as GetMUGas, so index 0 is never written;
            // a slot whose normalized type matches no case is ignored without error.
            if ((0 < gasIndexZeroBased) && (gasIndexZeroBased < K6AnalyzerData.SENSORS_COUNT))
            {
                MEAS_TYPE_ENUM type = DataStructsFunctions.GetMeasTypeNormalizedType(GetTypeGas(gasIndexZeroBased));
                switch (type)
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
                        UnitCxHy = uge;
                        break;

                    case MEAS_TYPE_ENUM.TYPE_CO2IR_20:
                    case MEAS_TYPE_ENUM.TYPE_CO2IR_LUM:
                    case MEAS_TYPE_ENUM.TYPE_CO2IR_50:
                        UnitCO2IR = uge;
                        break;

                    case MEAS_TYPE_ENUM.TYPE_H2S:
                        UnitH2S = uge;
                        break;

                    case MEAS_TYPE_ENUM.TYPE_COIR:
                        UnitCOIR = uge;
                        break;

                    case MEAS_TYPE_ENUM.TYPE_HCIR:
                        UnitCH4IR = uge;
                        break;

                    case MEAS_TYPE_ENUM.TYPE_NH3:
                        UnitNH3 = uge;
                        break;

                    case MEAS_TYPE_ENUM.TYPE_H2:
                        UnitH2 = uge;
                        break;

                    default: break;
                }
            }
        }

        /// <summary>
        /// Builds the copy by encoding this record to bytes and decoding them through the raw-data
        /// constructor, so the copy reflects the current property values.
        /// </summary>
        public override Configuration5 Copy()
        {
            return new K6Configuration5(ToRawByte());
        }

        /// <summary>
        /// Encodes the current struct with the generic ToRawByte overload, the inverse of the
        /// FromRawByte call used by the constructors.
        /// </summary>
        public override byte[] ToRawByte()
        {
            return this.ToRawByte(_configuration5);
        }

        #endregion

        #region auxiliary methods

        /// <summary>
        /// Maps a normalized measurement type to its oxygen-reference byte; GetRefO2 and
        /// RefO2NOxDec both read through here.
        /// </summary>
        protected override decimal getRefO2ForGas(MEAS_TYPE_ENUM type)
        {
            decimal result = 0;

            switch (type)
            {
                // Each case divides the stored byte by 10 as a double and converts the result to
                // decimal, so the byte range 0 to 255 maps to 0.0 to 25.5; an unlisted type yields
                // 0.
                case MEAS_TYPE_ENUM.TYPE_CO: result = (decimal)(RefO2CO / 10d); break;
                case MEAS_TYPE_ENUM.TYPE_NO: result = (decimal)(RefO2NOx / 10d); break;
                case MEAS_TYPE_ENUM.TYPE_SO2: result = (decimal)(RefO2SO2 / 10d); break;
                case MEAS_TYPE_ENUM.TYPE_CxHy: result = (decimal)(RefO2CxHy / 10d); break;
                case MEAS_TYPE_ENUM.TYPE_H2S: result = (decimal)(RefO2H2S / 10d); break;
                case MEAS_TYPE_ENUM.TYPE_CO2IR_20:
                case MEAS_TYPE_ENUM.TYPE_CO2IR_LUM:
                case MEAS_TYPE_ENUM.TYPE_CO2IR_50: result = (decimal)(RefO2CO2IR / 10d); break;
                case MEAS_TYPE_ENUM.TYPE_COIR: result = (decimal)(RefO2COIR / 10d); break;
                case MEAS_TYPE_ENUM.TYPE_HCIR: result = (decimal)(RefO2CH4 / 10d); break;
                case MEAS_TYPE_ENUM.TYPE_NH3: result = (decimal)(RefO2NH3 / 10d); break;
                case MEAS_TYPE_ENUM.TYPE_H2: result = (decimal)(RefO2H2 / 10d); break;
                default: result = 0; break;
            }

            return result;
        }

        protected override void setRefO2ForGas(MEAS_TYPE_ENUM type, decimal dValue)
        {
            // Scales to tenths and converts to byte: the decimal-to-byte cast drops the fraction,
            // so 3.55 becomes 35, and throws OverflowException when the result is above 255, such
            // as 26.0 giving 260. The cast runs before the switch, so it throws even when the type
            // is unlisted.
            byte refO2 = (byte)(dValue * 10);

            switch (type)
            {
                case MEAS_TYPE_ENUM.TYPE_CO: RefO2CO = refO2; break;
                case MEAS_TYPE_ENUM.TYPE_NO: RefO2NOx = refO2; break;
                case MEAS_TYPE_ENUM.TYPE_SO2: RefO2SO2 = refO2; break;
                case MEAS_TYPE_ENUM.TYPE_CxHy: RefO2CxHy = refO2; break;
                case MEAS_TYPE_ENUM.TYPE_H2S: RefO2H2S = refO2; break;
                case MEAS_TYPE_ENUM.TYPE_CO2IR_20:
                case MEAS_TYPE_ENUM.TYPE_CO2IR_LUM:
                case MEAS_TYPE_ENUM.TYPE_CO2IR_50: RefO2CO2IR = refO2; break;
                case MEAS_TYPE_ENUM.TYPE_COIR: RefO2COIR = refO2; break;
                case MEAS_TYPE_ENUM.TYPE_HCIR: RefO2CH4 = refO2; break;
                case MEAS_TYPE_ENUM.TYPE_NH3: RefO2NH3 = refO2; break;
                case MEAS_TYPE_ENUM.TYPE_H2: RefO2H2 = refO2; break;
                // Unlisted types store nothing, matching the 0 that getRefO2ForGas returns for
                // them.
                default: break;
            }
        }

        #endregion
    }
}
