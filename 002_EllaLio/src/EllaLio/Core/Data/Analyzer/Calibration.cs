/*
 * Declares the calibration fields as abstract get/set properties that each derived analyzer family
 * backs with its own storage; AnalyzerData holds one instance, and Reset drops it.
 */
using System;

namespace EllaLio.Core.Data.Analyzer
{
    public abstract class Calibration
    {
        public abstract byte Pattern { get; set; }

        public abstract byte Version { get; set; }

        public abstract ushort Status { get; set; }

        public abstract int DilutorPwmTon { get; set; }

        public abstract int FlowRateSpan { get; set; }

        public abstract int[] PdiffInt { get; set; }

        public abstract ushort Crc16 { get; set; }
        
    }
}
