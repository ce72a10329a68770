/*
 * Wraps one stored K6 analysis record, an ANALYSIS value, behind the generic Analysis interface.
 * Each property reads or writes a field of that record. The record comes from a default value, a
 * caller's value or decoded raw bytes, and ToRawByte encodes it back. Gas readings are reached by
 * index and checked against the array length and K6AnalyzerData.SENSORS_COUNT. Copy rebuilds an
 * analysis from its own bytes, and CopyAuxiliaryMeasures moves the non-gas measurement groups from
 * another K6 analysis.
 */
using MITEVEX.Lang.Core;
using MITEVEX.Utility.Core;

using System;

using EllaLio.Core.Data.Analyzer;

using static EllaLio.Core.K6.Data.Analyzer.K6DataStructs;
using static EllaLio.Core.Data.Analyzer.DataStructs;

namespace EllaLio.Core.K6.Data.Analyzer
{
    /// <summary>
    /// Every override below works only on the private analysis record, so the raw bytes and the
    /// properties always describe the same data.
    /// </summary>
    public class K6Analysis : Core.Data.Analyzer.Analysis
    {
        private ANALYSIS analysis;

        public K6Analysis()
        {
            this.analysis = new ANALYSIS();
        }

        /// <summary>
        /// Stores the caller's record as it is, with no decoding or checks.
        /// </summary>
        public K6Analysis(ref ANALYSIS analysis)
        {
            this.analysis = analysis;
        }

        /// <summary>
        /// Decodes rawData into the record with FromRawByte; ToRawByte is the reverse step.
        /// </summary>
        public K6Analysis(byte[] rawData)
        {
            this.analysis = this.FromRawByte<ANALYSIS>(rawData);
        }

        public override ushort Number { get => analysis.number; set => analysis.number = value; }
        public override byte Version { get => analysis.version; set => analysis.version = value; }
        public override DATE Date { get => analysis.date; set => analysis.date = value; }
        public override Core.Data.Analyzer.DATA_LOGGER_MODE_ENUM Mode { get => analysis.mode; set => analysis.mode = value; }
        public override byte AnalysisStatus { get => analysis.analysisStatus; set => analysis.analysisStatus = value; }
        public override M64RAW Tair { get => analysis.Tair; set => analysis.Tair = value; }
        public override M64RAW Tflue { get => analysis.Tflue; set => analysis.Tflue = value; }
        public override M64RAW Pdraft { get => analysis.Pdraft; set => analysis.Pdraft = value; }
        public override M64RAW Pgas { get => analysis.Pgas; set => analysis.Pgas = value; }
        public override M64RAW GasCOAuto { get => analysis.gasCOAuto; set => analysis.gasCOAuto = value; }
        public M64RAW GasCOExt { get => analysis.gasCOExt; set => analysis.gasCOExt = value; }
        public M64RAW TAux { get => analysis.Taux; set => analysis.Taux = value; }
        public override DRAFT Draft { get => analysis.draft; set => analysis.draft = value; }
        public override SMOKE Smoke { get => analysis.smoke; set => analysis.smoke = value; }
        public override string SmokeToString
        {
            get
            {
                // A smoke average of 0 or 255 is treated as no reading and shown as
                // LangConsts.DEFAULT_VALUE; any other value is shown as its number.
                if((analysis.smoke.smokeAVG == 255) || (analysis.smoke.smokeAVG == 0))
                {
                    return LangConsts.DEFAULT_VALUE;
                }
                return analysis.smoke.smokeAVG.ToString();
            }
        }
        public override AMBIENT_GAS AmbientGas { get => analysis.ambient_gas; set => analysis.ambient_gas = value; }
        public override TEMPERATURE Temperature { get => analysis.temperature; set => analysis.temperature = value; }
        public override PRESSURE Pressure { get => analysis.pressure; set => analysis.pressure = value; }
        public override IONIZATION Ionization { get => analysis.ionization; set => analysis.ionization = value; }
        public override PITOT Pitot { get => analysis.pitot; set => analysis.pitot = value; }
        public override TIGHTNESS Tightness { get => analysis.tightness; set => analysis.tightness = value; }
        public override THERMAL_POWER ThermalPower { get => analysis.thermal_power; set => analysis.thermal_power = value; }

        public override M64RAW GetGasValue(int gasIndex)
        {
            M64RAW value = new M64RAW();

            // The index must fit both the stored gas array and SENSORS_COUNT. An index that fails
            // either check, or a null array, returns a default M64RAW instead of throwing.
            // SetGasValue and GetM64Gas use the same test, and SetGasValue simply ignores a bad
            // index.
            if ((analysis.gas!=null) && (gasIndex>=0) && (gasIndex< analysis.gas.Length) && (gasIndex< K6AnalyzerData.SENSORS_COUNT))
            {
                value = analysis.gas[gasIndex];

            }
            return value;
        }

        public override void SetGasValue(int gasIndex, M64RAW value)
        {
            
            if ((analysis.gas!=null) && (gasIndex>=0) && (gasIndex < analysis.gas.Length) && (gasIndex < K6AnalyzerData.SENSORS_COUNT))
            {
                analysis.gas[gasIndex] = value;
            }
        }

        public override m64 GetM64Gas(int gasIndex)
        {
            // When the index is invalid, the result is an m64 built with false rather than one
            // built from a reading.
            m64 m64Gas = new m64(false);

            if ((analysis.gas != null) && (gasIndex >= 0) && (gasIndex < analysis.gas.Length) && (gasIndex < K6AnalyzerData.SENSORS_COUNT))
            {
                m64Gas = new m64(analysis.gas[gasIndex]);
            }

            return m64Gas;
        }

        public override byte[] ToRawByte()
        {
            return this.ToRawByte<ANALYSIS>(this.analysis);
        }

        public override Analysis Copy()
        {
            // The copy is built from this record's encoded bytes through the byte-array
            // constructor, so the new object gets its own decoded record.
            return new K6Analysis(ToRawByte());
        }

        public override void CopyAuxiliaryMeasures(Analysis analysis)
        {
            // Only another K6Analysis is accepted; for any other Analysis nothing changes. The
            // nine auxiliary groups are copied through the setters. Gas readings, Tair, Tflue, the
            // pressures and header fields such as Number and Date keep this object's values.
            if(analysis is K6Analysis k6Analysis)
            {
                Draft = ((K6Analysis)analysis).Draft;
                Smoke = ((K6Analysis)analysis).Smoke;
                AmbientGas = ((K6Analysis)analysis).AmbientGas;
                Temperature = ((K6Analysis)analysis).Temperature;
                Pressure = ((K6Analysis)analysis).Pressure;
                Ionization = ((K6Analysis)analysis).Ionization;
                Pitot = ((K6Analysis)analysis).Pitot;
                Tightness = ((K6Analysis)analysis).Tightness;
                ThermalPower = ((K6Analysis)analysis).ThermalPower;
            }
        }
    }
}
