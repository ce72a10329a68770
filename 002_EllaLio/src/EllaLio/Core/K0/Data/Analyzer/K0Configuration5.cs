/*
 * Wraps one K0 analyzer configuration block, parsed from raw bytes into a
 * K0DataStructs.CONFIGURATION_5 value, and exposes its fields through the Configuration5 contract.
 * Every property reads or writes that single parsed value, and ToRawByte turns it back into bytes,
 * so edits show up only in bytes produced after them. Per-gas lookups take a sensor slot index,
 * read the gas type stored in that slot, normalize it, and then pick the matching reference-O₂ or
 * unit field. Reference-O₂ values are kept as bytes holding ten times the decimal value, and
 * getRefO2ForGas and setRefO2ForGas do the scaling in both directions.
 */
using EllaLio.Core.Data.Analyzer;
using System.Runtime.Serialization;
using System;

using UNIT_GAS_ENUM = EllaLio.Core.Data.Analyzer.UNIT_GAS_ENUM;
using MEAS_TYPE_ENUM = EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM; // для приведения системы обозначений

namespace EllaLio.Core.K0.Data.Analyzer
{
    [Serializable]
    public class K0Configuration5 : Configuration5, ISerializable
    {
        /// <summary>
        /// The only state of the instance; every property, the slot lookups, ToRawByte and Copy all
        /// go through this one value.
        /// </summary>
        private K0DataStructs.CONFIGURATION_5 m_Conf_5;

        /// <summary>
        /// The bytes are handed unchanged to FromRawByte, so any length or layout rule comes from
        /// there and not from this constructor.
        /// </summary>
        public K0Configuration5(byte[] rawData)
        {
            m_Conf_5 = FromRawByte<K0DataStructs.CONFIGURATION_5>(rawData);
        }

        /// <summary>
        /// Serialization path: the info must hold an entry named "rawData" with the byte image, and
        /// it is parsed the same way as in the public constructor.
        /// </summary>
        protected K0Configuration5(SerializationInfo info, StreamingContext ctxt)
        {
            byte[] rawData = (byte[])info.GetValue(nameof(rawData), typeof(byte[]));
            m_Conf_5 = FromRawByte<K0DataStructs.CONFIGURATION_5>(rawData);
        }

        #region Характеристики
        /// <summary>
        /// Усиление выхода газа
        /// </summary>
        public byte OutputGas1
        {
            // Writes change only the parsed value and appear in the output of the next ToRawByte
            // call.
            get { return m_Conf_5.output_gas1; }
            set { m_Conf_5.output_gas1 = value; }
        }

        /// <summary>
        /// Усиление выхода газа
        /// </summary>
        public byte OutputGas2
        {
            get { return m_Conf_5.output_gas2; }
            set { m_Conf_5.output_gas2 = value; }
        }

        /// <summary>
        /// Усиление выхода газа
        /// </summary>
        public byte OutputGas3
        {
            get { return m_Conf_5.output_gas3; }
            set { m_Conf_5.output_gas3 = value; }
        }

        /// <summary>
        /// Усиление выхода газа
        /// </summary>
        public byte OutputGas4
        {
            get { return m_Conf_5.output_gas4; }
            set { m_Conf_5.output_gas4 = value; }
        }

        /// <summary>
        /// контрольное значение O₂, при котором определены концетрации NOx и CO
        /// </summary>
        public override byte RefO2CO
        {
            // The byte holds the reference value times ten, so 210 here reads back as 21.0 through
            // getRefO2ForGas.
            get => m_Conf_5.refO2_CO;
            set => m_Conf_5.refO2_CO = value;
        }

        /// <summary>
        /// контрольное значение O₂, при котором определены концетрации NOx и CO
        /// </summary>
        public override byte RefO2NOx
        {
            get => m_Conf_5.refO2_NOx;
            set => m_Conf_5.refO2_NOx = value;
        }

        public override byte RefO2SO2
        {
            get => m_Conf_5.refO2_SO2;
            set => m_Conf_5.refO2_SO2 = value;
        }

        public override byte RefO2CxHy
        {
            get => m_Conf_5.refO2_CxHy;
            set => m_Conf_5.refO2_CxHy = value;
        }

        public override byte RefO2H2S
        {
            get => m_Conf_5.refO2_H2S;
            set => m_Conf_5.refO2_H2S = value;
        }

        public override byte RefO2CO2IR
        {
            get => m_Conf_5.refO2_CO2IR;
            set => m_Conf_5.refO2_CO2IR = value;
        }

        public override byte RefO2NH3
        {
            get => m_Conf_5.refO2_NH3;
            set => m_Conf_5.refO2_NH3 = value;
        }

        /// <summary>
        /// Not part of the base contract, but getRefO2ForGas and setRefO2ForGas still reach it for
        /// TYPE_H2.
        /// </summary>
        public byte RefO2H2
        {
            get => m_Conf_5.refO2_H2;
            set => m_Conf_5.refO2_H2 = value;
        }

        /// <summary>
        /// Единица измерения CO
        /// </summary>
        public override UNIT_GAS_ENUM UnitCO
        {
            // Read and written by GetMUGas and SetMUGas when a slot's normalized gas type is CO.
            get => m_Conf_5.unit_CO;
            set => m_Conf_5.unit_CO = value;
        }

        /// <summary>
        /// Единица измерения NOx
        /// </summary>
        public override UNIT_GAS_ENUM UnitNOx
        {
            get => m_Conf_5.unit_NOx;
            set => m_Conf_5.unit_NOx = value;
        }

        /// <summary>
        /// Единица измерения SO2
        /// </summary>
        public override UNIT_GAS_ENUM UnitSO2
        {
            get => m_Conf_5.unit_SO2;
            set => m_Conf_5.unit_SO2 = value;
        }

        /// <summary>
        /// Единица измерения CxHy
        /// </summary>
        public override UNIT_GAS_ENUM UnitCxHy
        {
            get => m_Conf_5.unit_CxHy;
            set => m_Conf_5.unit_CxHy = value;
        }

        /// <summary>
        /// Единица измерения H2S
        /// </summary>
        public override UNIT_GAS_ENUM UnitH2S
        {
            get => m_Conf_5.unit_H2S;
            set => m_Conf_5.unit_H2S = value;
        }

        /// <summary>
        /// Единица измерения CO2IR
        /// </summary>
        public override UNIT_GAS_ENUM UnitCO2IR
        {
            // Both CO2IR_20 and CO2IR_50 slots share this one unit field.
            get => m_Conf_5.unit_CO2IR;
            set => m_Conf_5.unit_CO2IR = value;
        }

        /// <summary>
        /// Единица измерения NH3
        /// </summary>
        public override UNIT_GAS_ENUM UnitNH3
        {
            get => m_Conf_5.unit_NH3;
            set => m_Conf_5.unit_NH3 = value;
        }

        /// <summary>
        /// Единица измерения H2
        /// </summary>
        public override UNIT_GAS_ENUM UnitH2
        {
            get => m_Conf_5.unit_H2;
            set => m_Conf_5.unit_H2 = value;
        }

        public override UNIT_TEMP_ENUM UnitT
        {
            get => m_Conf_5.unit_T;
            set => m_Conf_5.unit_T = value;
        }

        public override UNIT_PRESS_ENUM UnitP
        {
            get => m_Conf_5.unit_P;
            set => m_Conf_5.unit_P = value;
        }

        public override UNIT_PRESS_ENUM UnitPDraft
        {
            get => m_Conf_5.unit_Pdraft;
            set => m_Conf_5.unit_Pdraft = value;
        }

        /// <summary>
        /// The Pitot fields are plain pass-throughs with no scaling, unlike the reference-O₂ bytes.
        /// </summary>
        public override ushort PitotK
        {
            get => m_Conf_5.pitot_K;
            set => m_Conf_5.pitot_K = value;
        }

        public override byte PitotGas
        {
            get => m_Conf_5.pitot_gas;
            set => m_Conf_5.pitot_gas = value;
        }

        public override byte PitotTcK
        {
            get => m_Conf_5.pitot_TcK;
            set => m_Conf_5.pitot_TcK = value;
        }

        public override byte PitotUnit
        {
            get => m_Conf_5.pitot_unit;
            set => m_Conf_5.pitot_unit = value;
        }

        public override decimal RefO2NOxDec
        {
            // Goes through the normalized NO type, so it uses the same tenths-scaled storage as
            // RefO2NOx: a raw 60 reads as 6.0.
            get { return getRefO2ForGas(MEAS_TYPE_ENUM.TYPE_NO.GetMeasTypeNormalizedType()); }
            set { setRefO2ForGas(MEAS_TYPE_ENUM.TYPE_NO.GetMeasTypeNormalizedType(), value); }
        }


        /// <summary>
        /// номер шлюза для NOx
        /// </summary>
        public static readonly byte GASNOx_INDEX = 4;

        /// <summary>
        /// Метод возвращает тип газа по его номеру в массиве.
        /// 
        /// В классическом конфигурационном файле индексация газов начинается с 1.
        /// </summary>
        /// <param name="gasIndexZeroBased">Номер газа в массиве газов</param>
        /// <returns>Тип газа</returns>
        public override MEAS_TYPE_ENUM GetTypeGas(int gasIndexZeroBased)
        {
            // Only the first four indexes have slot fields; an index that passes this range check
            // but is 4 or more falls through the switch to the same fallback.
            if (gasIndexZeroBased >= 0 && gasIndexZeroBased < K0AnalyzerData.SENSORS_COUNT)
            {
                switch (gasIndexZeroBased)
                {
                    case 0:
                        return m_Conf_5.type_gas1;
                    case 1:
                        return m_Conf_5.type_gas2;
                    case 2:
                        return m_Conf_5.type_gas3;
                    case 3:
                        return m_Conf_5.type_gas4;
                }
            }
            // Returned for negative and unmapped indexes. Since no case in getRefO2ForGas or
            // GetMUGas matches it unless normalization maps it there, those callers end in their
            // defaults.
            return (MEAS_TYPE_ENUM)0xff;
        }

        /// <summary>
        /// проверяет наличие газа в приборе, по его типу
        /// </summary>
        /// <param name="gas">тип газа</param>
        /// <returns>true - если газ в приборе есть</returns>
        public override bool CheckTypeGas(MEAS_TYPE_ENUM gas)
        {
            // Compares the stored types as they are, without normalization, so a gas stored under
            // a variant type only matches when that exact variant is passed in.
            return ((m_Conf_5.type_gas1 == gas) || (m_Conf_5.type_gas2 == gas) ||
                (m_Conf_5.type_gas3 == gas) || (m_Conf_5.type_gas4 == gas));
        }

        /// <summary>
        /// На входе номер шлюза
        /// </summary>
        public override decimal GetRefO2(int gasIndex)										
        {
            // Index 0 fails this check and yields 0. Other indexes are passed as they are to
            // GetTypeGas, which reads them as zero-based slots.
            if (gasIndex > 0 && gasIndex < K0AnalyzerData.SENSORS_COUNT)
            {
                // For example, if slot 1 holds CO and its raw reference byte is 30, this returns
                // 3.0.
                return getRefO2ForGas(GetTypeGas(gasIndex).GetMeasTypeNormalizedType());
            }
            // 0 is also what getRefO2ForGas returns for a gas with no reference field, so callers
            // cannot tell the two cases apart.
            return 0;
        }
        /// <summary>
        /// На входе номер шлюза
        /// </summary>
        public override void SetRefO2(int gasIndex, decimal value)                              
        {
            // Uses the same index range as GetRefO2; an index outside it is ignored without any
            // error.
            if (gasIndex > 0 && gasIndex < K0AnalyzerData.SENSORS_COUNT)
            {
                setRefO2ForGas(GetTypeGas(gasIndex).GetMeasTypeNormalizedType(), value);
            }
        }

        public override UNIT_GAS_ENUM GetMUGas(int gasIndexZeroBased)												// На входе номер шлюза
        {
            // Index 0 and indexes from SENSORS_COUNT upward skip the lookup and return the enum's
            // zero value.
            if (gasIndexZeroBased > 0 && gasIndexZeroBased < K0AnalyzerData.SENSORS_COUNT)
            {
                // Normalization lets several variant types share one unit field, for example both
                // CO2IR ranges using UnitCO2IR.
                MEAS_TYPE_ENUM mTypeEnum = GetTypeGas(gasIndexZeroBased).GetMeasTypeNormalizedType();
                switch (mTypeEnum)
                {
                    case MEAS_TYPE_ENUM.TYPE_NO:
                        return UnitNOx;

                    case MEAS_TYPE_ENUM.TYPE_CO:
                        return UnitCO;

                    case MEAS_TYPE_ENUM.TYPE_SO2:
                        return UnitSO2;

                    case MEAS_TYPE_ENUM.TYPE_CxHy:
                        return UnitCxHy;

                    case MEAS_TYPE_ENUM.TYPE_H2S_LOW:
                        return UnitH2S;

                    case MEAS_TYPE_ENUM.TYPE_CO2IR_20:
                    case MEAS_TYPE_ENUM.TYPE_CO2IR_50:
                        return UnitCO2IR;
                    case MEAS_TYPE_ENUM.TYPE_NH3:
                        return UnitNH3;
                    case MEAS_TYPE_ENUM.TYPE_H2:
                        return UnitH2;

                    default:
                        break;
                }
                // Reached for valid slots whose gas has no unit field of its own, so they report
                // ppm.
                return UNIT_GAS_ENUM.UNIT_ppm;
            }
            // Out-of-range indexes get the enum's zero value, which differs from the ppm fallback
            // above unless ppm happens to be zero.
            return default(UNIT_GAS_ENUM);

        }

        public override void SetMUGas(int gasIndexZeroBased, UNIT_GAS_ENUM index)												// На входе номер шлюза
        {
            // Same index range as GetMUGas; writes outside it are dropped.
            if (gasIndexZeroBased > 0 && gasIndexZeroBased < K0AnalyzerData.SENSORS_COUNT)
            {
                MEAS_TYPE_ENUM mTypeEnum = GetTypeGas(gasIndexZeroBased).GetMeasTypeNormalizedType();
                switch (mTypeEnum)
                {
                    case MEAS_TYPE_ENUM.TYPE_NO:
                        UnitNOx = index;
                        break;

                    case MEAS_TYPE_ENUM.TYPE_CO:
                        UnitCO = index;
                        break;

                    case MEAS_TYPE_ENUM.TYPE_SO2:
                        UnitSO2 = index;
                        break;

                    case MEAS_TYPE_ENUM.TYPE_CxHy:
                        UnitCxHy = index;
                        break;

                    case MEAS_TYPE_ENUM.TYPE_H2S_LOW:
                        UnitH2S = index;
                        break;

                    case MEAS_TYPE_ENUM.TYPE_CO2IR_20:
                    case MEAS_TYPE_ENUM.TYPE_CO2IR_50:
                        UnitCO2IR = index;
                        break;
                    case MEAS_TYPE_ENUM.TYPE_NH3:
                        UnitNH3 = index;
                        break;
                    case MEAS_TYPE_ENUM.TYPE_H2:
                        UnitH2 = index;
                        break;

                    // A slot whose gas has no unit field keeps nothing, so a later GetMUGas for it
                    // still reports ppm.
                    default:
                        break;
                }
            }
        }
        #endregion //Характеристики

        public override Configuration5 Copy()
        {
            // Round-trips through the byte image, so the new instance is parsed on its own rather
            // than sharing this instance's field.
            return new K0Configuration5(ToRawByte());
        }

        /// <summary>
        /// Serializes the current parsed value, including every change made through the setters.
        /// </summary>
        public override byte[] ToRawByte() => ToRawByte(m_Conf_5);

        protected override decimal getRefO2ForGas(MEAS_TYPE_ENUM type)
        {
            // Expects a type that is already normalized, as its callers pass it. Any type not
            // listed gives 0.
            switch (type)
            {
                case MEAS_TYPE_ENUM.TYPE_CO:
                    // The byte is divided as a double and then converted, so a raw 205 becomes
                    // 20.5m.
                    return (decimal)(RefO2CO / 10.0);
                case MEAS_TYPE_ENUM.TYPE_NO:
                    return (decimal)(RefO2NOx / 10.0);
                case MEAS_TYPE_ENUM.TYPE_SO2:
                    return (decimal)(RefO2SO2 / 10.0);
                case MEAS_TYPE_ENUM.TYPE_CxHy:
                    return (decimal)(RefO2CxHy / 10.0);
                case MEAS_TYPE_ENUM.TYPE_H2S_LOW:
                    return (decimal)(RefO2H2S / 10.0);
                case MEAS_TYPE_ENUM.TYPE_CO2IR_20:
                case MEAS_TYPE_ENUM.TYPE_CO2IR_50:
                    return (decimal)(RefO2CO2IR / 10.0);
                case MEAS_TYPE_ENUM.TYPE_NH3:
                    return (decimal)(RefO2NH3 / 10.0);
                case MEAS_TYPE_ENUM.TYPE_H2:
                    return (decimal)(RefO2H2 / 10.0);
            }
            // Also the result for the 0xff fallback type that GetTypeGas returns.
            return 0m;
        }

        protected override void setRefO2ForGas(MEAS_TYPE_ENUM type, decimal dValue)          // значение в формате выходных данных (10.0m)
        {
            // Scales by ten, and the decimal-to-byte conversion cuts toward zero: 20.57m gives
            // 205. A value whose scaled result falls outside 0–255, such as 25.6m giving 256,
            // throws OverflowException before any field changes.
            byte value = (byte)(dValue * 10);
            switch (type)
            {
                case MEAS_TYPE_ENUM.TYPE_CO:
                    RefO2CO = value;
                    break;
                case MEAS_TYPE_ENUM.TYPE_NO:
                    RefO2NOx = value;
                    break;
                case MEAS_TYPE_ENUM.TYPE_SO2:
                    RefO2SO2 = value;
                    break;
                case MEAS_TYPE_ENUM.TYPE_CxHy:
                    RefO2CxHy = value;
                    break;
                case MEAS_TYPE_ENUM.TYPE_H2S_LOW:
                    RefO2H2S = value;
                    break;
                case MEAS_TYPE_ENUM.TYPE_CO2IR_20:
                case MEAS_TYPE_ENUM.TYPE_CO2IR_50:
                    RefO2CO2IR = value;
                    break;
                case MEAS_TYPE_ENUM.TYPE_NH3:
                    RefO2NH3 = value;
                    break;
                case MEAS_TYPE_ENUM.TYPE_H2:
                    RefO2H2 = value;
                    break;
                // Types with no reference field are dropped without an error, after the scaling
                // above has already run.
                default:
                    break;
            }
        }
    }
}
