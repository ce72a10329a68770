/*
 * Decodes a byte frame into 49 EEREP measures when a K1DataOutput is built. The first 32 become
 * analysis measures and the last 17 become auxiliary ones, kept both as EERep wrappers and as raw
 * structs. The frame bytes are held privately and are only taken in or handed out as copies. Type,
 * version and average range are plain properties set apart from the frame.
 */
using EllaLio.Core.Data.Analyzer;
using static EllaLio.Core.Data.Analyzer.DataStructs;
using static EllaLio.Core.K1.K1DataStructs;
using System.Collections.Generic;

namespace EllaLio.Core.K1.Data.Analyzer
{
    public class K1DataOutput : DataOutput
    {
        DATA_LOGGER_SAMPLE _dataLoggerSample;
        private List<EERep> _analysisMeasures;
        private List<EERep> _auxiliaryMeasures;
        private K1DataStructs.EEREP[] _auxMeasures;
        // the K1 data output frame is the measures only: type, version and average range are kept as set
        private byte[] _rawData;
        private byte _type;
        private byte _version;
        private ANALYSIS_AVG_RANGE _analysisAVGRange;

        public override byte Type { get => _type; set => _type = value; }
        public override byte Version { get => _version; set => _version = value; }
        public override ANALYSIS_AVG_RANGE AnalysisAVGRange { get => _analysisAVGRange; set => _analysisAVGRange = value; }

        public override byte[] ToRawByte()
        {
            // Returning a clone keeps callers from changing the stored frame.
            return (byte[])_rawData.Clone();
        }

        public override DataOutput Copy()
        {
            // Type, version and average range are set again because the constructor reads only the
            // measures from the bytes.
            return new K1DataOutput(ToRawByte()) { Type = Type, Version = Version, AnalysisAVGRange = AnalysisAVGRange };
        }

        public List<EERep> AnalysisMeasures
        {
            get => _analysisMeasures;
            private set => _analysisMeasures = value;
        }
        public List<EERep> AuxiliaryMeasures
        {
            get => _auxiliaryMeasures;
            private set => _auxiliaryMeasures = value;
        }
        public K1DataStructs.EEREP[] AuxMeasures
        {
            get => _auxMeasures;
            private set => _auxMeasures = value;
        }

        public override DATA_LOGGER_SAMPLE DataLoggerSample
        {
            get => _dataLoggerSample;
            set => _dataLoggerSample = value;
        }

        public K1DataOutput(byte[] rawData)
        {
            // The caller's array is cloned, so later edits to it do not reach this object. Cloning
            // a null rawData throws.
            _rawData = (byte[])rawData.Clone();
            DataLoggerSample = new DATA_LOGGER_SAMPLE();
            AnalysisMeasures = new List<EERep>();
            AuxiliaryMeasures = new List<EERep>();
            AuxMeasures = new K1DataStructs.EEREP[17];

            const int ANYLIASIS_ARRAY_OFFSET = 32;
            // The loop runs 49 times: indices 0 to 31 are analysis measures and 32 to 48 are
            // auxiliary.
            for (int i = 0; i < (ANYLIASIS_ARRAY_OFFSET + 17); i++)
            {

                EEREP measure = FromRawByte<EEREP>(rawData, i, 8);

                if (i < ANYLIASIS_ARRAY_OFFSET)
                {
                    AnalysisMeasures.Add(new EERep(ref measure));
                }
                else
                {
                    AuxiliaryMeasures.Add(new EERep(ref measure));
                    // Subtracting the offset maps index 32 to slot 0 and index 48 to slot 16,
                    // which fills all 17 slots.
                    AuxMeasures[i - ANYLIASIS_ARRAY_OFFSET] = measure;
                }
            }
        }

    }

}
