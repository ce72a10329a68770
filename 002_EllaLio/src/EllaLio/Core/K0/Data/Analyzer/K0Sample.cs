/*
 * Wraps a raw K0 sample record. The constructor parses the byte array into a K0DataStructs.SAMPLE
 * and hands the record's analysis part by reference to a K0Analysis, which becomes the base
 * class's analysis. Number and updatePlantMeasures write to both the struct and the analysis
 * object, because ToRawByte serialises only the struct.
 */
using EllaLio.Core.Data.Analyzer;
using static EllaLio.Core.Data.Analyzer.DataStructs;
namespace EllaLio.Core.K0.Data.Analyzer
{
    public class K0Sample : EllaLio.Core.Data.Analyzer.Sample
    {
        /// <summary>
        /// Parsed record that ToRawByte writes back out. The Number setter and updatePlantMeasures
        /// copy new values into it, so those values appear in the serialised bytes.
        /// </summary>
        private K0DataStructs.SAMPLE instance;
        public override ushort Number
        {
            get { return analysis.Number; }
            set
            {
                instance.analysis.number = value;
                analysis.Number = value;
            }
        }
        public override byte Version => instance.version;

        /// <summary>
        /// Used only by Copy, which fills every field itself.
        /// </summary>
        private K0Sample() : base() { }

        public K0Sample(byte[] rawData) : base()
        {
            instance = FromRawByte<K0DataStructs.SAMPLE>(rawData);
            analysis = new K0Analysis(ref instance.analysis);
        }

        /// <summary>
        /// Copies the plant measures, Draft through ThermalPower, only when updated is a K0Sample
        /// whose analysis is a K0Analysis. Any other input, including null, changes nothing.
        /// Afterwards the record's analysis is re-parsed from Analysis.ToRawByte so the copied
        /// values reach ToRawByte.
        /// </summary>
        public override void updatePlantMeasures(Sample updated)
        {
            if (updated != null)
            {
                K0Sample qdetailsample = updated as K0Sample;
                if (qdetailsample != null)
                {
                    Analysis ana = updated.Analysis;
                    if (ana != null)
                    {
                        K0Analysis newana = updated.Analysis as K0Analysis;
                        if (newana != null)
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
                            instance.analysis = FromRawByte<K0DataStructs.ANALYSIS>(Analysis.ToRawByte());
                        }
                    }
                }
            }
        }

        public override MemorySlotSampleLib Copy()
        {
            // The record is assigned directly, while the analysis and the calculation are
            // duplicated through their own Copy methods.
            K0Sample clon = new K0Sample()
            {
                instance = instance,
                Analysis = analysis.Copy(),
                Calculation = Calculation.Copy()
            };
            return clon;
        }

        public override byte[] ToRawByte()
        {
            return base.ToRawByte<K0DataStructs.SAMPLE>(instance);
        }
    }
}
