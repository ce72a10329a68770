using EllaLio.Core.Data.Analyzer;

namespace EllaLio.Core.K0.Data.Analyzer
{
    public class K0DataOutput : DataOutput
    {
        private K0DataStructs.DATA_OUTPUT _data;

        /// <summary>
        /// Leaves _data at its default, so its byte-array fields are null until set.
        /// </summary>
        public K0DataOutput() : base()
        {
        }

        /// <summary>
        /// Parses the whole DATA_OUTPUT from rawData, then builds the analysis, calculation and
        /// fuel wrappers from its nested fields, so rawData must follow the
        /// K0DataStructs.DATA_OUTPUT layout.
        /// </summary>
        public K0DataOutput(byte[] rawData)
        {
            _data = FromRawByte<K0DataStructs.DATA_OUTPUT>(rawData);
            analysis = new K0Analysis(ref _data.analysis);
            calculation = new K0Calculation(ref _data.calculation);
            fuel = new EllaLio.Core.Data.Analyzer.Fuel(ref _data.combustible);
        }

        public override byte Type
        {
            get
            {
                return _data.type;
            }

            set
            {
                _data.type = value;
            }
        }

        public override byte Version
        {
            get
            {
                return _data.version;
            }

            set
            {
                _data.version = value;
            }
        }

        public override DataStructs.ANALYSIS_AVG_RANGE AnalysisAVGRange
        {
            get
            {
                return _data.analysis_avg_range;
            }

            set
            {
                _data.analysis_avg_range = value;
            }
        }

        public override DataStructs.DATA_LOGGER_SAMPLE DataLoggerSample
        {
            get
            {
                return _data.datalogger_sample;
            }

            set
            {
                _data.datalogger_sample = value;
            }
        }

        public override byte[] ToRawByte()
        {
            return ToRawByte<K0DataStructs.DATA_OUTPUT>(_data);
        }

        /// <summary>
        /// Copies by serializing the current _data and parsing it again.
        /// </summary>
        public override DataOutput Copy()
        {
            return new K0DataOutput(ToRawByte());
        }
    }
}
