/*
 * Wraps one K6 sample struct parsed from raw bytes together with a K6Analysis object built over
 * its analysis part. Number is kept in both places by its setter, while updatePlantMeasures writes
 * to the analysis object first and then re-serializes it into the struct so ToRawByte carries the
 * change. Copy duplicates the struct and copies analysis and calculation through their own Copy
 * methods.
 */
using EllaLio.Core.Data.Analyzer;

namespace EllaLio.Core.K6.Data.Analyzer
{
    public class K6Sample : Sample
    {
        K6DataStructs.SAMPLE data;

        /* No se permite usar el constructor sin parametros */
        private K6Sample() { }
        public K6Sample(byte[] rawData)
        {
            data = FromRawByte<K6DataStructs.SAMPLE>(rawData);
            // Builds the analysis wrapper from the struct's analysis field; the Number getter
            // reads from this object.
            analysis = new K6Analysis(ref data.analysis);
        }

        public override ushort Number
        {
            get { return analysis.Number; }
            set
            {
                // Sets the number in both the struct and the analysis object so ToRawByte and
                // Number agree.
                data.analysis.number = value;
                analysis.Number = value;
            }
        }

        public override byte Version
        {
            get { return data.version; }
        }

        /// <summary>
        /// Updates my internal measure (pressures, ionizations...) values with the refrence object ones.
        /// </summary>
        /// <param name="updated">Object whose values will be copied to me.</param>
        public override void updatePlantMeasures(Sample updated)
        {
            // Does nothing unless both the sample and its analysis are K6 types.
            if (updated is K6Sample && updated.Analysis is K6Analysis)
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
                // Writes the updated analysis back into the struct; without this, ToRawByte would
                // still return the old measures.
                data.analysis = FromRawByte<K6DataStructs.ANALYSIS>(Analysis.ToRawByte());
            }
        }

        public override MemorySlotSampleLib Copy()
        {
            return new K6Sample
            {
                data = this.data,
                Analysis = analysis.Copy(),
                Calculation = Calculation.Copy(),
            };
        }

        public override byte[] ToRawByte()
        {
            return ToRawByte<K6DataStructs.SAMPLE>(data);
        }
    }
}
