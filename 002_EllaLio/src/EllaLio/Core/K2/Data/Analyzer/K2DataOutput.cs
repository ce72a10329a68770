/*
 * Wraps a K2 data output record around a struct decoded from raw bytes and exposes that struct's
 * fields through the DataOutput overrides. The byte-array constructor decodes the struct, then
 * builds analysis, calculation and fuel objects from its nested parts. ToRawByte encodes the
 * struct back to bytes, and Copy builds a new instance by encoding and then decoding again.
 */
using System;

using EllaLio.Core.Data.Analyzer;

namespace EllaLio.Core.K2.Data.Analyzer
{
    public class K2DataOutput : DataOutput
    {
        private K2DataStructs.DATA_OUTPUT rawData;

        public K2DataOutput() : base()
        {
        }

        public K2DataOutput(byte[] rawData)
        {
            // Decoding has to come first, because the three objects built below take nested fields
            // of the struct it fills.
            this.rawData = FromRawByte<K2DataStructs.DATA_OUTPUT>(rawData);

            analysis = new K2Analysis(ref this.rawData.analysis);
            calculation = new K2Calculation(ref this.rawData.calculation);
            fuel = new Fuel(ref this.rawData.combustible);
        }

        public override byte Type
        {
            get { return this.rawData.type; }
            set { this.rawData.type = value; }
        }

        public override byte Version
        {
            get { return this.rawData.version; }
            set { this.rawData.version = value; }
        }

        public override DataStructs.ANALYSIS_AVG_RANGE AnalysisAVGRange
        {
            get { return rawData.analysis_avg_range; }
            set { rawData.analysis_avg_range = value; }
        }

        public override DataStructs.DATA_LOGGER_SAMPLE DataLoggerSample
        {
            get { return rawData.datalogger_sample; }
            set { rawData.datalogger_sample = value; }
        }

        public override byte[] ToRawByte()
        {
            return base.ToRawByte<K2DataStructs.DATA_OUTPUT>(this.rawData);
        }

        public override DataOutput Copy()
        {
            return new K2DataOutput(this.ToRawByte());
        }
    }
}
