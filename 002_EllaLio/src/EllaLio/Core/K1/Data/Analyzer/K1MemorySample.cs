using EllaLio.Core.Data.Analyzer;
using System;

namespace EllaLio.Core.K1.Data.Analyzer {
    public class K1MemorySample : MemorySlotSampleLib {
        // 1. identificaiton of the sample
        private ushort sample;

        // 2. the instance holding the market representation fields
        private readonly K1DataStructs.ANALYSIS analysis;

        /// <summary>
        /// Returns the instance structure holding the market representation fields
        /// </summary>
        public K1DataStructs.ANALYSIS Instance {
            get { return analysis; }
        }

        public K1DataStructs.EEREP[] Measures {
            get {
                return Instance.measures;
            }
        }

        public override ushort Number {
            get {
                return sample;
            }

            set {
                sample = value;
            }
        }

        public override byte Version {
            get {
                return 0x00;
            }
        }

        public override DateTime Datetime {
            get {
                var result = DateTime.Now;
                try {
                    result = new DateTime(
                                          Instance.timeDate.date.year,
                                          Instance.timeDate.date.month,
                                          Instance.timeDate.date.dayMonth,
                                          Instance.timeDate.time.hrs,
                                          Instance.timeDate.time.min,
                                          Instance.timeDate.time.sec
                                         );
                } catch (Exception) { }
                return result;
            }
        }

        #region K1 interface

        public K1MemorySample(K1DataStructs.ANALYSIS instance, ushort number) {
            analysis = instance;
            Number = number;
        }

        // 1. initializing ctor
        public K1MemorySample(Byte[] rawData, ushort number) {
            // 1.1 parse the raw data
            analysis = FromRawByte<K1DataStructs.ANALYSIS>(rawData);

            // 1.2 save the sample number
            Number = number;
        }

        /// <summary>
        /// This method parses the instance.
        /// </summary>
        /// <returns>The raw bytes of the data representation then can be transmitted</returns>
        public override byte[] ToRawByte() {
            return ToRawByte(Instance);
        }

        public override MemorySlotSampleLib Copy() {
            return new K1MemorySample(Instance, Number);
        }
        #endregion
    }
}
