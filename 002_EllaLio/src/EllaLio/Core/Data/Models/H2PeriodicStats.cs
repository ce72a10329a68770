/*
 * Holds a snapshot of an H2 periodic run: the current step, cycle counters, elapsed time as
 * separate minute and second strings, sample count, the autozero, clean, L1 and L2 flags, and a
 * CSV path. GetIdle and GetSnapDefault each return a new instance with zeroed counters, empty
 * strings and false flags, differing only in the step. StopRequest and SaveToCSV are not
 * constructor parameters, so they start false and change only through their setters. Time and
 * AutoZeroFailed are recomputed from the stored values on every read.
 */
using EllaLio.Core.K2.Data.Analyzer;
using MITEVEX.Lang;

namespace EllaLio.Core.Data.Models
{
    public class H2PeriodicStats
    {
        private bool _stopRequest;
        private K2LibSessionManager.H2Steps _currentStep;
        private int _cycleNumber;
        private int _totalCycle;
        private string _minutes;
        private string _seconds;
        private int _samples;
        private bool _autoZeroDone;
        private bool _cleanDone;
        private bool _l1;
        private bool _l2;
        private string _csvPath;
        private bool _saveToCSV;

        public static H2PeriodicStats GetIdle()
        {
            return new H2PeriodicStats(K2LibSessionManager.H2Steps.Idle, 0, 0, "", "", 0, false, false, false, false, "");
        }

        public static H2PeriodicStats GetSnapDefault()
        {
            return new H2PeriodicStats(K2LibSessionManager.H2Steps.Datalogger, 0, 0, "", "", 0, false, false, false, false, "");
        }

        public H2PeriodicStats(K2LibSessionManager.H2Steps currentStep, int currentCycle, int totalCycles, string minutes, string seconds, int samples, bool autoZeroDone, bool cleanDone, bool l1, bool l2, string csvPath)
        {
            CurrentStep = currentStep;
            CurrentCycle = currentCycle;
            TotalCycles = totalCycles;
            Minutes = minutes;
            Seconds = seconds;
            Samples = samples;
            AutoZeroDone = autoZeroDone;
            CleanDone = cleanDone;
            L1 = l1;
            L2 = l2;
            CsvPath = csvPath;
        }

        public bool StopRequest
        {
            get => _stopRequest;
            set => _stopRequest = value;
        }

        public K2LibSessionManager.H2Steps CurrentStep
        {
            get => _currentStep;
            set => _currentStep = value;
        }

        /// <summary>
        /// CurrentCycle is backed by _cycleNumber and TotalCycles by _totalCycle.
        /// </summary>
        public int CurrentCycle
        {
            get => _cycleNumber;
            set => _cycleNumber = value;
        }

        public int TotalCycles
        {
            get => _totalCycle;
            set => _totalCycle = value;
        }

        public string Minutes
        {
            get => _minutes;
            set => _minutes = value;
        }

        public string Seconds
        {
            get => _seconds;
            set => _seconds = value;
        }

        public int Samples
        {
            get => _samples;
            set => _samples = value;
        }

        public bool AutoZeroDone
        {
            get => _autoZeroDone;
            set => _autoZeroDone = value;
        }

        public bool CleanDone
        {
            get => _cleanDone;
            set => _cleanDone = value;
        }

        public bool L1
        {
            get => _l1;
            set => _l1 = value;
        }

        public bool L2
        {
            get => _l2;
            set => _l2 = value;
        }

        public string CsvPath
        {
            get => _csvPath;
            set => _csvPath = value;
        }

        public bool SaveToCSV
        {
            get => _saveToCSV;
            set => _saveToCSV = value;
        }

        /// <summary>
        /// Plain concatenation with no padding: "05" and "30" give "05:30", "5" and "3" give "5:3",
        /// and the empty strings from GetIdle give ":".
        /// </summary>
        public string Time => Minutes + ":" + Seconds;
        /// <summary>
        /// True when the step is none of autozero2, autozero3 or autozeroretry and AutoZeroDone is
        /// false. An instance from GetIdle therefore reports true, since Idle is not one of those
        /// steps and AutoZeroDone starts false.
        /// </summary>
        public bool AutoZeroFailed => !(CurrentStep == K2LibSessionManager.H2Steps.autozero2 || CurrentStep == K2LibSessionManager.H2Steps.autozero3 ||
                                      CurrentStep == K2LibSessionManager.H2Steps.autozeroretry) && !AutoZeroDone;
    }
}
