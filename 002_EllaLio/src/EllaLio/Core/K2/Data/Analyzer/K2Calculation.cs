/*
 * Wraps one K2 calculation record, kept in Raw, and exposes its fields through the Calculation
 * base. Raw comes either from bytes parsed by the inherited FromRawByte or from a record passed
 * in. Every property reads Raw on each call, so a later change to Raw shows up at once. Readings
 * are returned as strings built with m64 and ToString, and some are also returned as the m64 value
 * itself. ToRawByte turns Raw back into bytes.
 */
namespace EllaLio.Core.K2.Data.Analyzer
{
    using EllaLio.Core.Data.Analyzer;

    public class K2Calculation : Calculation
    {
        /// <summary>
        /// Internal rather than private, so other code in the assembly can read or overwrite the
        /// record directly, and every property reads through it.
        /// </summary>
        internal K2DataStructs.CALCULATION Raw;

        public K2Calculation(byte[] rawData)
        {
            // Parsing is left to the inherited FromRawByte, so the bytes must follow the
            // CALCULATION layout.
            this.Raw = this.FromRawByte<K2DataStructs.CALCULATION>(rawData);
        }

        public K2Calculation(ref K2DataStructs.CALCULATION data)
        {
            this.Raw = data;
        }

        public override byte TagID { get => this.Raw.tag_id; set => this.Raw.tag_id = value; }
        
        public override byte Version { get => this.Raw.version; set => this.Raw.version = value; }

        public override string GasO2 => new m64(this.Raw.gasO2).ToString();

        public override string GasNOx => new m64(this.Raw.gasNOx).ToString();

        public override string GasNOxRef0 => new m64(this.Raw.gasNOx_ref0).ToString();

        public override string GasNOxRefO2 => new m64(this.Raw.gasNOx_refO2).ToString();

        public override string GasCO2 => new m64(this.Raw.gasCO2).ToString();

        public override string Lambda => new m64(this.Raw.lambda).ToString();

        public override string ExcAir => new m64(this.Raw.exc_air).ToString();

        public override string DT => new m64(this.Raw.dT).ToString();

        public override string Qs => new m64(this.Raw.Qs).ToString();

        public override string Es => new m64(this.Raw.Es).ToString();

        public override string PAtm => new m64(this.Raw.Patm).ToString();

        public override string MAir => new m64(this.Raw.m_air).ToString();

        public override string MGas => new m64(this.Raw.m_gas).ToString();

        public override string XAir => new m64(this.Raw.x_air).ToString();

        public override string XGas => new m64(this.Raw.x_gas).ToString();

        public override string XRes => new m64(this.Raw.x_res).ToString();

        public override string Tdew => new m64(this.Raw.Tdew).ToString();

        public override string RHGas => new m64(this.Raw.rh_gas).ToString();

        public override string QLat => new m64(this.Raw.q_lat).ToString();

        public override string Qc => new m64(this.Raw.Qc).ToString();

        public override string Ec => new m64(this.Raw.Ec).ToString();

        public override string Et => new m64(this.Raw.Et).ToString();

        public override string QsHHV => new m64(this.Raw.Qs_HHV).ToString();

        public override string QtHHV => new m64(this.Raw.Qt_HHV).ToString();

        public override string EsHHV => new m64(this.Raw.Es_HHV).ToString();

        public override string EcHHV => new m64(this.Raw.Ec_HHV).ToString();

        public override string EtHHV => new m64(this.Raw.Et_HHV).ToString();

        public override string RhoGas => new m64(this.Raw.Rho_gas).ToString();

        /// <summary>
        /// These are not overrides, so the CO auto reference values can be reached only through a
        /// K2Calculation reference and not through a Calculation one.
        /// </summary>
        public string GasCOAuto_ref0 => new m64(this.Raw.gasCOAuto_ref0).ToString();

        public string GasCOAuto_refO2 => new m64(this.Raw.gasCOAuto_refO2).ToString();

        public override string PI => new m64(this.Raw.PI).ToString();

        public override m64 M64DT => new m64(this.Raw.dT);

        public override m64 M64GasNOx => new m64(this.Raw.gasNOx);

        public override m64 M64GasNOxRef0 => new m64(this.Raw.gasNOx_ref0);

        public override m64 M64GasNOxRefO2 => new m64(this.Raw.gasNOx_refO2);

        public m64 M64GasCOAutoRef0 => new m64(this.Raw.gasCOAuto_ref0);

        public m64 M64GasCOAutoRefO2 => new m64(this.Raw.gasCOAuto_refO2);
        
        public override m64 M64PI => new m64(this.Raw.PI);

        public override m64 GetM64GasRef0(int gasIndex)
        {
            // Starts from m64(false), which is returned unchanged when the array is null or the
            // index is out of range. For example, index -1 or an index equal to gas_ref0.Length
            // gives this value instead of throwing.
            var value = new m64(false);
            // The index must be below both the array length and SENSORS_COUNT, so a longer array
            // still exposes only its first SENSORS_COUNT entries.
            if (this.Raw.gas_ref0 != null && gasIndex >= 0 && gasIndex < this.Raw.gas_ref0.Length && gasIndex < K2AnalyzerData.SENSORS_COUNT)
            {
                value = new m64(this.Raw.gas_ref0[gasIndex]);
            }

            return value;
        }

        public override m64 GetM64GasRefO2(int gasIndex)
        {
            // Uses the same guard and default as GetM64GasRef0, but checks gas_refO2.
            var value = new m64(false);
            if (this.Raw.gas_refO2 != null && gasIndex >= 0 && gasIndex < this.Raw.gas_refO2.Length && gasIndex < K2AnalyzerData.SENSORS_COUNT)
            {
                value = new m64(this.Raw.gas_refO2[gasIndex]);
            }

            return value;
        }
        
        public override byte[] ToRawByte() => this.ToRawByte(this.Raw);

        /// <summary>
        /// Copies by serializing Raw to bytes and parsing them into a new instance, so the copy is
        /// built from the byte form and not by assigning this object's Raw.
        /// </summary>
        public override Calculation Copy() => new K2Calculation(this.ToRawByte());
    }
}
