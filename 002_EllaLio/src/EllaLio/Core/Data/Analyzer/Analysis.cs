/*
 * Defines the common shape of one stored analysis record. Derived classes supply every measurement
 * field, gas access by index, the raw byte image, copying, and copying of auxiliary measures. Only
 * IsAdEValid is implemented here, and it is derived from AnalysisStatus.
 */
using System;

namespace EllaLio.Core.Data.Analyzer
{
    public abstract class Analysis : VComBindable
    {
        protected Analysis()
        {
        }

        /// <summary>
        /// Only a status of 0 or 255 counts as valid; any other status value makes this false.
        /// </summary>
        public bool IsAdEValid {
            get {
               return this.AnalysisStatus == 0 || this.AnalysisStatus == 255;
            }
        }

        public abstract UInt16 Number { get; set; }
        public abstract byte Version { get; set; }
        public abstract DataStructs.DATE Date { get; set; }
        public abstract DATA_LOGGER_MODE_ENUM Mode { get; set; }
        public abstract byte AnalysisStatus { get; set; }
        public abstract DataStructs.M64RAW Tair { get; set; }
        public abstract DataStructs.M64RAW Tflue { get; set; }
        public abstract DataStructs.M64RAW Pdraft { get; set; }
        public abstract DataStructs.M64RAW Pgas { get; set; }
        public abstract DataStructs.M64RAW GasCOAuto { get; set; }
        public abstract DataStructs.DRAFT Draft { get; set; }
        public abstract DataStructs.SMOKE Smoke { get; set; }
        public abstract String SmokeToString { get; }
        public abstract DataStructs.AMBIENT_GAS AmbientGas { get; set; }
        public abstract DataStructs.TEMPERATURE Temperature { get; set; }
        public abstract DataStructs.PRESSURE Pressure { get; set; }
        public abstract DataStructs.IONIZATION Ionization { get; set; }
        public abstract DataStructs.PITOT Pitot { get; set; }
        public abstract DataStructs.TIGHTNESS Tightness { get; set; }
        public abstract DataStructs.THERMAL_POWER ThermalPower { get; set; }
        /// <summary>
        /// Gas readings are reached by index, either as the raw record form or as m64, and the
        /// index meaning is left to each derived record.
        /// </summary>
        public abstract DataStructs.M64RAW GetGasValue(int gasIndex);
        public abstract void SetGasValue(int gasIndex, DataStructs.M64RAW value);
        public abstract m64 GetM64Gas(int gasIndex);
        public abstract byte[] ToRawByte();
        public abstract Analysis Copy();
        public abstract void CopyAuxiliaryMeasures(Analysis analysis);
    }
}
