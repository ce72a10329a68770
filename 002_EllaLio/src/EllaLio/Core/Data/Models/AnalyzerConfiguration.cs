/*
 * Carries one analyzer configuration as public fields and three pass-through properties, with no
 * validation, conversion or copying, so AnalysesList and ReportsList hand back the very arrays
 * that were assigned and a change made through them is seen by every holder.
 */
using MITEVEX.VCom;
using System;
using EllaLio.Core.Data.Analyzer;

namespace EllaLio.Core.Data.Models
{
    public class AnalyzerConfiguration
    {
        private byte[] _analysisList;
        private byte[] _reportsList;
        private byte _operator;

        public ushort MemorySlotNumber;
        public FuelLib Fuel;
        public ushort DataLoggerUNIInterval;
        public DATA_LOGGER_MODE_ENUM DataLoggerMode;
        public ushort DataLoggerSamples;
        public UNIT_TIME_ENUM DataLoggerTimeUnit;
        public ushort PeriodicCycleInterval;
        public UNIT_TIME_ENUM PeriodicCycleTimeUnit;
        public ushort PeriodicCycleSamples;
        public ushort PeriodicRepeats;
        public ushort PeriodicAutoZeroMin;
        public ushort PeriodicCleanMin;
        public bool PeriodicScheduled;
        public DateTime PeriodicScheduledTime;



        /// <summary>
        /// Nothing assigns these arrays at construction, so both read as null until a caller sets
        /// them.
        /// </summary>
        public byte[] AnalysesList
        {
            get => _analysisList;
            set => _analysisList = value;
        }

        public byte[] ReportsList
        {
            get => _reportsList;
            set => _reportsList = value;
        }

        public byte Operator
        {
            get => _operator;
            set => _operator = value;
        }


    }
}
