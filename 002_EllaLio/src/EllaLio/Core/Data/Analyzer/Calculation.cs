/*
 * Declares, for derived types to implement, a set of computed values exposed as display strings,
 * five of them also as m64 values, plus per-gas referenced values addressed by zero-based gas
 * index, raw byte export and copying. The two concrete helpers turn those per-gas m64 values into
 * text, with a placeholder when no value exists.
 */
using System;
using MITEVEX.Lang.Core;

namespace EllaLio.Core.Data.Analyzer
{
	public abstract class Calculation : VComBindable
    {
        public abstract byte TagID { get; set; }

        public abstract byte Version { get; set; }

        public abstract string GasO2 { get; }

        public abstract string GasNOx { get; }

        public abstract string GasNOxRef0 { get; }

        public abstract string GasNOxRefO2 { get; }

        public abstract string GasCO2 { get; }

        public abstract string Lambda { get; }

        public abstract string ExcAir { get; }

        public abstract string DT { get; }

        public abstract string Qs { get; }

        public abstract string Es { get; }

        public abstract string PAtm { get; }

        public abstract string MAir { get; }

        public abstract string MGas { get; }

        public abstract string XAir { get; }

        public abstract string XGas { get; }

        public abstract string XRes { get; }

        public abstract string Tdew { get; }

        public abstract string RHGas { get; }

        public abstract string QLat { get; }

        public abstract string Qc { get; }

        public abstract string Ec { get; }

        public abstract string Et { get; }

        public abstract string QsHHV { get; }

        public abstract string QtHHV { get; }

        public abstract string EsHHV { get; }

        public abstract string EcHHV { get; }

        public abstract string EtHHV { get; }

        public abstract string RhoGas { get; }

        public abstract string PI { get; }

        /// <summary>
        /// Only these five quantities also have m64 forms alongside their string properties.
        /// </summary>
        public abstract m64 M64DT { get; }

        public abstract m64 M64GasNOx { get; }

        public abstract m64 M64GasNOxRef0 { get; }

        public abstract m64 M64GasNOxRefO2 { get; }

        public abstract m64 M64PI { get; }

        /// <summary>
        /// Formats the derived type's m64 for this gas index. When that lookup returns null, the
        /// result is LangConsts.DEFAULT_VALUE rather than null, so callers get placeholder text
        /// instead of a null string.
        /// </summary>
        public string GetGasRef0(int gasIndexZeroBased)
        {
			string result = LangConsts.DEFAULT_VALUE;
            m64 m64Temp = GetM64GasRef0(gasIndexZeroBased);
            if (m64Temp != null)
            {
                result = m64Temp.ToString();
            }
			return result;
        }

        /// <summary>
        /// Same as GetGasRef0 but for the O2-referenced value: a null m64 becomes the DEFAULT_VALUE
        /// placeholder.
        /// </summary>
        public string GetRefO2(int gasIndexZeroBased)
        {
			string result = LangConsts.DEFAULT_VALUE;
            m64 m64Temp = GetM64GasRefO2(gasIndexZeroBased);
            if (m64Temp != null)
            {
                result = m64Temp.ToString();
            }
			return result;
        }

        /// <summary>
        /// Implementations return null when a gas has no value; the string helpers above depend on
        /// that to fall back to the placeholder.
        /// </summary>
        public abstract m64 GetM64GasRef0(int gasIndexZeroBased);

        public abstract m64 GetM64GasRefO2(int gasIndexZeroBased);

        public abstract byte[] ToRawByte();

        public abstract Calculation Copy();

    }
}
