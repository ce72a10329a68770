using System;
using System.Collections.Generic;

using EllaLio.Core.Data.Analyzer;

namespace EllaLio.Core.K1.Data.Analyzer {
    public class K1Memory : MemorySlotLib {
        // 1. the number of memory slots
        public const int MAX_MEMORY_NUMBER = 5;
        
        // 2. samples cache
        private readonly List<MemorySlotSampleLib> samples;

        // 3. memory avg cache
        private K1MemorySample sampleAvg;

        // 4. memory number identifier
        private ushort memory;

        // 5. the memory conditions, analysis and auxiliaries
        private K1DataStructs.MEMORY mem;

        #region Abstraction implementation

        // 0. K1 memories carry no record or plant version
        public override bool Compatible(e_AnalyzerType family, byte recordVersion, byte plantVersion) {
            return family == e_AnalyzerType.K1;
        }

        // 1. get the list of samples
        public override List<MemorySlotSampleLib> Samples {
            get {
                return samples;
            }
        }

        // 2. get the analysis average
        public K1MemorySample SampleAvg {
            get {
                return sampleAvg;
            }

            set {
                sampleAvg = value;
            }
        }

        // 3. get the capture conditions
        public K1DataStructs.CONDITIONS Conditions {
            get {
                return mem.conditions;
            }
        }

        // 4. get the auxiliary measures
        public K1DataStructs.EEREP[] AuxiliaryMeasures {
            get {
                return mem.analysisAux;
            }
        }

        // 5. get the Memory structure instance
        public K1DataStructs.MEMORY Instance {
            get {
                return mem;
            }
        }

        // 6. get capture date and time
        public override DateTime Datetime {
            get {
                var cond = Conditions;
                return cond.timeDate.ToDateTime();
            }
        }

        // 7. get or set the memory identifier
        public override ushort Number {
            get {
                return memory;
            }

            set {
                memory = value;
            }
        }

        public override byte FuelIndex {
            get { return (byte)mem.conditions.combustible; }

            set { mem.conditions.combustible = (CombustibleEnum)value; }
        }

        public override MemorySlotLib Copy() {
            var copy = new K1Memory(ToRawByte(), Number);
            foreach (var sample in samples) {
                copy.samples.Add(sample.Copy());
            }
            copy.sampleAvg = (K1MemorySample)sampleAvg?.Copy();
            return copy;
        }
        #endregion

        #region K1 interface

        // 1. empty memory constructor
        internal K1Memory(ushort hz)
            : this(new Byte[1080], hz) {

            // 1.1 nothing to execute
        }

        // 2. initializing constructor
        public K1Memory(byte[] rawData, ushort number) {
            // 2.1. save the memory number identifier
            Number = number;

            // 2.2 create the samples cache
            samples = new List<MemorySlotSampleLib>();

            // 2.3. parse the raw data
            mem = FromRawByte<K1DataStructs.MEMORY>(rawData);
        }

        /// <summary>
        /// This method parses the instance
        /// </summary>
        /// <returns>The raw bytes of the data representation then can be transmitted</returns>
        public override byte[] ToRawByte() {
            return ToRawByte(mem);
        }

        /// <summary>
        /// This method sets a memory slot conditions.
        /// </summary>
        /// <param name="rawData">The raw byte of this rawdata</param>
        public void SetConditions(byte[] rawData) {
            mem.conditions = FromRawByte<K1DataStructs.CONDITIONS>(rawData);
        }

        /// <summary>
        /// This methods set the analysis and manage memory samples.
        /// </summary>
        /// <param name="zeroBasedIndex">Sample index</param>
        /// <param name="rawData">The raw bytes containing the analysis</param>
        public void SetAnalysis(int zeroBasedIndex, byte[] rawData) {
            // 1. initialize the memory instance analyis
            mem.analysis[zeroBasedIndex] = FromRawByte<K1DataStructs.ANALYSIS>(rawData);

            // 2. add the sample to the cache
            Samples.Add(new K1MemorySample(mem.analysis[zeroBasedIndex], (ushort)(zeroBasedIndex + 1)));
        }

        /// <summary>
        /// This method sets the analysis average.
        /// </summary>
        /// <param name="rawData">The raw data bytes</param>
        public void SetAnalysisAvg(byte[] rawData) {
            // 1. no analysis received
            if (rawData == null || rawData.Length == 0) {
                // 1.1 set the analysis average to null
                sampleAvg = null;

                // 1.2 return
                return;
            }

            // 2. in other case, set the analysis average
            sampleAvg = new K1MemorySample(FromRawByte<K1DataStructs.ANALYSIS>(rawData), MemorySlotSampleLib.ANALYSIS_AVG);
        }

        public void SetAuxMeasures(byte[] rawData) {
            // 1. not received
            if (rawData == null || rawData.Length == 0) {
                // 1.1 initialize the empty auxiliary measures
                mem.analysisAux = new K1DataStructs.EEREP[17];

                // 1.2 return
                return;
            }

            // 2. initialze the auxiliarmeasures
            mem.analysisAux = new K1DataStructs.EEREP[17];

            // 3. parse them
            for (int i = 0; i < 17; i++) {
                mem.analysisAux[i] = FromRawByte<K1DataStructs.EEREP>(rawData, i, (int)4 * 2);
            }
        }
        
        /// <summary>
        /// This method overrides the current conditions date.
        /// </summary>
        /// <param name="date">The new conditions date</param>
        public void SetDate(DateTime date) {
            // 1. just override it with infomration received
            mem.conditions.timeDate = K1DataStructs.TIMEDATE.FromDateTime(date);
        }
        #endregion
    }
}
