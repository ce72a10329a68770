/*
 * Wraps one binary sample, a SAMPLE struct read from raw bytes, together with a K2Analysis object
 * built from that struct's analysis part. Number writes go to both the struct and the analysis so
 * the two stay in step. updatePlantMeasures copies measured values from another K2 sample into the
 * analysis and then rebuilds the struct's analysis bytes from it, so ToRawByte reflects the
 * change. The two probe-switch flags live only in this object; they are not part of the raw
 * struct.
 */
using System;
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.Data.Utils;

namespace EllaLio.Core.K2.Data.Analyzer
{
    public class K2Sample : Sample
    {
        private K2DataStructs.SAMPLE sample;
        /// <summary>
        /// These flags are not written by ToRawByte and not set by Copy, so a copy or a sample
        /// parsed from bytes starts with both false.
        /// </summary>
        private bool switchLine1;
        private bool switchLine2;

        #region IMPLEMENTATION
        public override ushort Number
        {
            get
            {
                // The getter reads the analysis object, while the setter below updates both the
                // struct field and the analysis so that serialization and the analysis agree.
                return analysis.Number;
            }
            set
            {                                
                sample.analysis.number = value;
                analysis.Number = value;
            }
        }
        
        public override byte Version
        {
            get
            {
                return sample.version;
            }
        }

        public bool ProbeSwitchLine1
        {
            get
            {
                return switchLine1;
            }
            set
            {  
                switchLine1 = value;
            }
        }

        public bool ProbeSwitchLine2
        {
            get
            {
                return switchLine2;
            }
            set
            {
                switchLine2 = value;
            }
        }

        #endregion IMPLEMENTATION
        #region CONSTRUCTORS
        /// <summary>
        /// The parameterless constructor is used only by Copy, which fills in the fields itself.
        /// </summary>
        private K2Sample() {}
        
        public K2Sample(byte[] rawData)
        {
            this.sample = FromRawByte<K2DataStructs.SAMPLE>(rawData);
            // The analysis is built from the struct's analysis field, passed by reference.
            this.analysis = new K2Analysis(ref sample.analysis);
        }  
        #endregion CONSTRUCTORS
        #region PUBLIC API

        public override void updatePlantMeasures(Sample updated)
        {
            // Only a K2Sample whose analysis is a K2Analysis is accepted; anything else leaves
            // this sample unchanged.
            if (updated is K2Sample && updated.Analysis is K2Analysis)
            {
                Analysis.Draft = updated.Analysis.Draft;
                Analysis.Smoke = updated.Analysis.Smoke;
                Analysis.AmbientGas = updated.Analysis.AmbientGas;
                Analysis.Temperature = updated.Analysis.Temperature;
                Analysis.Pressure = updated.Analysis.Pressure;
                Analysis.Ionization = updated.Analysis.Ionization;
                Analysis.Pitot = updated.Analysis.Pitot;
                Analysis.Tightness = updated.Analysis.Tightness;
                Analysis.ThermalPower = updated.Analysis.ThermalPower;
                ((K2Analysis)Analysis).HeatedProbe = ((K2Analysis)updated.Analysis).HeatedProbe;
                // The analysis is serialized and parsed back into the struct's analysis field so
                // the raw sample bytes include the copied measures.
                sample.analysis = FromRawByte<K2DataStructs.ANALYSIS>(Analysis.ToRawByte());
            }
        }

        public override MemorySlotSampleLib Copy()
        {
            K2Sample copy = new K2Sample();

            copy.sample = this.sample;
            // The analysis and calculation are copied through their own Copy methods, not shared
            // with the source.
            copy.Analysis = this.analysis.Copy();
            copy.Calculation = this.Calculation.Copy();            

            return copy;
        }

        public override byte[] ToRawByte()
        {
            return ToRawByte(sample);
        }

        #endregion PUBLIC API
    }
}
