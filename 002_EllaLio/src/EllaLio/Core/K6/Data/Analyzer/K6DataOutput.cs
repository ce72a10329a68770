/*
 * Wraps one DATA_OUTPUT struct parsed from raw bytes and exposes it through the DataOutput base.
 * The byte-array constructor fills data and builds the analysis, calculation and fuel wrappers
 * from its nested structs. The overridden properties then read and write data's header and
 * averaging fields, and ToRawByte serializes data back.
 */
using EllaLio.Core.Data.Analyzer;
using System;

namespace EllaLio.Core.K6.Data.Analyzer
{
    public class K6DataOutput : DataOutput
    {
        private K6DataStructs.DATA_OUTPUT data;

        public K6DataOutput() { }

        public K6DataOutput(byte[] rawData)
        {
            data = FromRawByte<K6DataStructs.DATA_OUTPUT>(rawData);
            this.analysis = new K6Analysis(ref data.analysis);
            this.calculation = new K6Calculation(ref data.calculation);
            this.fuel = new Fuel(ref data.combustible);
        }

        public override byte Type { get => data.type; set => data.type = value; }

        public override byte Version { get => data.version; set => data.version = value; }

        public override DataStructs.ANALYSIS_AVG_RANGE AnalysisAVGRange
        {
            get => data.analysis_avg_range;
            set => data.analysis_avg_range = value;
        }

        public override DataStructs.DATA_LOGGER_SAMPLE DataLoggerSample
        {
            get => data.datalogger_sample;
            set => data.datalogger_sample = value;
        }

        public override byte[] ToRawByte()
        {
            return ToRawByte<K6DataStructs.DATA_OUTPUT>(data);
        }

        public override DataOutput Copy()
        {
            // Copy round-trips through ToRawByte and the byte-array constructor, so the copy gets
            // its own parsed struct and newly built wrappers instead of sharing this instance's
            // data field.
            K6DataOutput o = new K6DataOutput(ToRawByte());
            return o;
        }
    }
}
