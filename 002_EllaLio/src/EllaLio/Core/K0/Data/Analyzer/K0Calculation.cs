/*
 * Wraps one CALCULATION block of a K0 analyzer, decoded from raw bytes or taken from an existing
 * value, and exposes its computed results through the shared Calculation interface. Each result
 * field is turned into an m64 on every read, then either returned as such or formatted with
 * ToString. Nothing is cached, so a read always reflects the current field. Per-gas reference
 * values are reached by a zero-based slot index bounded by K0AnalyzerData.SENSORS_COUNT. ToRawByte
 * turns the block back into bytes, and Copy relies on that round trip for a separate instance.
 */
using EllaLio.Core.Data.Analyzer;
using static EllaLio.Core.K0.Data.Analyzer.K0DataStructs;
using System;

namespace EllaLio.Core.K0.Data.Analyzer
{
    public class K0Calculation : Calculation
    {
        /// <summary>
        /// Every property below reads from this field, and TagID and Version are the only
        /// properties that write to it.
        /// </summary>
        internal CALCULATION calculation;

        /// <summary>
        /// Decodes rawData with FromRawByte&lt;CALCULATION&gt;. Copy uses this constructor with the
        /// output of ToRawByte.
        /// </summary>
        public K0Calculation(byte[] rawData)
        {
            calculation = FromRawByte<CALCULATION>(rawData);
        }

        /// <summary>
        /// Assigns the given value directly, with no byte conversion.
        /// </summary>
        public K0Calculation(ref CALCULATION i)
        {
            calculation = i;
        }

        public override byte TagID
        {
            get => calculation.tag_id;
            set => calculation.tag_id = value;
        }

        public override byte Version
        {
            get => calculation.version;
            set => calculation.version = value;
        }

        /// <summary>
        /// Like every string property here, this builds a new m64 from the stored field and returns
        /// its ToString text, so the formatting is whatever m64.ToString produces.
        /// </summary>
        public override string GasO2
        {
            get => new m64(calculation.gasO2).ToString();
        }

        public override string GasNOx
        {
            get => new m64(calculation.gasNOx).ToString();
        }

        public override string GasNOxRef0
        {
            get => new m64(calculation.gasNOx_ref0).ToString();
        }

        public override string GasNOxRefO2
        {
            get => new m64(calculation.gasNOx_refO2).ToString();
        }

        public override string GasCO2
        {
            get => new m64(calculation.gasCO2).ToString();
        }

        public override string Lambda
        {
            get => new m64(calculation.lambda).ToString();
        }

        public override string ExcAir
        {
            get => new m64(calculation.exc_air).ToString();
        }

        public override string DT
        {
            get => new m64(calculation.dT).ToString();
        }

        public override string Qs
        {
            get => new m64(calculation.Qs).ToString();
        }

        public override string Es
        {
            get => new m64(calculation.Es).ToString();
        }

        public override string PAtm
        {
            get => new m64(calculation.Patm).ToString();
        }

        public override string MAir
        {
            get => new m64(calculation.m_air).ToString();
        }

        public override string MGas
        {
            get => new m64(calculation.m_gas).ToString();
        }

        public override string XAir
        {
            get => new m64(calculation.x_air).ToString();
        }

        public override string XGas
        {
            get => new m64(calculation.x_gas).ToString();
        }

        public override string XRes
        {
            get => new m64(calculation.x_res).ToString();
        }

        public override string Tdew
        {
            get => new m64(calculation.Tdew).ToString();
        }
        public override string RHGas
        {
            get => new m64(calculation.rh_gas).ToString();
        }

        public override string QLat
        {
            get => new m64(calculation.q_lat).ToString();
        }

        public override string Qc
        {
            get => new m64(calculation.Qc).ToString();
        }

        public override string Ec
        {
            get => new m64(calculation.Ec).ToString();
        }

        public override string Et
        {
            get => new m64(calculation.Et).ToString();
        }

        public override string QsHHV
        {
            get => new m64(calculation.Qs_HHV).ToString();
        }

        public override string QtHHV
        {
            get => new m64(calculation.Qt_HHV).ToString();
        }

        public override string EsHHV
        {
            get => new m64(calculation.Es_HHV).ToString();
        }

        public override string EcHHV
        {
            get => new m64(calculation.Ec_HHV).ToString();
        }

        public override string EtHHV
        {
            get => new m64(calculation.Et_HHV).ToString();
        }

        public override string RhoGas
        {
            get => new m64(calculation.Rho_gas).ToString();
        }

        /// <summary>
        /// GasCOAuto_ref0 and GasCOAuto_refO2, and their m64 forms below, are not overrides. They
        /// can only be reached through a K0Calculation reference, not through Calculation.
        /// </summary>
        public string GasCOAuto_ref0
        {
            get => new m64(calculation.gasCOAuto_ref0).ToString();
        }

        public string GasCOAuto_refO2
        {
            get => new m64(calculation.gasCOAuto_refO2).ToString();
        }

        public override string PI
        {
            get => new m64(calculation.PI).ToString();
        }

        /// <summary>
        /// The m64 forms give the same fields as the string properties, but as values for further
        /// computation instead of text.
        /// </summary>
        public override m64 M64DT => new m64(calculation.dT);

        public override m64 M64GasNOx => new m64(calculation.gasNOx);

        public override m64 M64GasNOxRef0 => new m64(calculation.gasNOx_ref0);

        public override m64 M64GasNOxRefO2 => new m64(calculation.gasNOx_refO2);

        public m64 M64GasCOAutoRef0 => new m64(calculation.gasCOAuto_ref0);

        public m64 M64GasCOAutoRefO2 => new m64(calculation.gasCOAuto_refO2);

        public override m64 M64PI => new m64(calculation.PI);

        /// <summary>
        /// Maps slots 0 to 3 onto gas1_ref0 to gas4_ref0. An index below 0, or not below
        /// SENSORS_COUNT (initialized to 4), returns new m64(false). For example, 2 gives gas3_ref0
        /// and 4 gives the m64(false) value. If SENSORS_COUNT were raised, indices without a case
        /// would also fall back to m64(false).
        /// </summary>
        public override m64 GetM64GasRef0(int gasIndexZeroBased)
        {
            m64 gasRef0 = new m64(false);
            int min = 0;
            if ((gasIndexZeroBased >= min && gasIndexZeroBased < K0AnalyzerData.SENSORS_COUNT))
            {
                switch (gasIndexZeroBased)
                {
                    case 0:
                        gasRef0 = new m64(calculation.gas1_ref0);
                        break;
                    case 1:
                        gasRef0 = new m64(calculation.gas2_ref0);
                        break;
                    case 2:
                        gasRef0 = new m64(calculation.gas3_ref0);
                        break;
                    case 3:
                        gasRef0 = new m64(calculation.gas4_ref0);
                        break;
                }

            }
            return gasRef0;
        }

        /// <summary>
        /// Same bounds and fallback as GetM64GasRef0, reading gas1_refO2 to gas4_refO2.
        /// </summary>
        public override m64 GetM64GasRefO2(int gasIndexZeroBased)
        {
            m64 gasREfO2 = new m64(false);
            int min = 0;
            if ((gasIndexZeroBased >= min && gasIndexZeroBased < K0AnalyzerData.SENSORS_COUNT))
            {
                switch (gasIndexZeroBased)
                {
                    case 0:
                        gasREfO2 = new m64(calculation.gas1_refO2);
                        break;
                    case 1:
                        gasREfO2 = new m64(calculation.gas2_refO2);
                        break;
                    case 2:
                        gasREfO2 = new m64(calculation.gas3_refO2);
                        break;
                    case 3:
                        gasREfO2 = new m64(calculation.gas4_refO2);
                        break;
                }

            }
            return gasREfO2;
        }

        /// <summary>
        /// Serializes the current block, including any TagID or Version changes made through the
        /// setters.
        /// </summary>
        public override byte[] ToRawByte()
        {
            return ToRawByte(calculation);
        }

        /// <summary>
        /// Round-trips through bytes, so the new instance holds a freshly decoded calculation
        /// rather than this object's field.
        /// </summary>
        public override Calculation Copy()
        {
            return new K0Calculation(ToRawByte());
        }
    }
}
