using EllaLio.Core.Data.Analyzer;
using static EllaLio.Core.Data.Analyzer.DataStructs;
using K1DataStructs;
using System.Collections.Generic;

namespace EllaLio.Core.K1.Data.Analyzer
{
    public class K1DataOutput : DataOutput
    {
        DATA_LOGGER_SAMPLE _dataLoggerSample;
        private List<EERep> _analysisMeasures;
        private List<EERep> _auxiliaryMeasures;
        private K1DataStructs.EEREP[] _auxMeasures;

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
            DataLoggerSample = new DATA_LOGGER_SAMPLE();
            AnalysisMeasures = new List<EERep>();
            AuxiliaryMeasures = new List<EERep>();
            AuxMeasures = new K1DataStructs.EEREP[17];

            const int ANYLIASIS_ARRAY_OFFSET = 32;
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
                    AuxMeasures[i - ANYLIASIS_ARRAY_OFFSET] = measure;
                }
            }
        }

    }

}
