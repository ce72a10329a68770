using MITEVEX.VCom;
using MITEVEX.Lang;
using MITEVEX.Lang.Core;
using System;
using System.Collections.Generic;

namespace EllaLio.Core.Data.Analyzer
{
    /// <summary>
    /// This class describe the generic attributes and behaviors of a memory slots (a generic memory entry with multiple analysis and a datetime)
    /// </summary>
    public abstract class MemorySlotLib : VComBindable
    {
        /// <summary>
        /// Number of the memory slot
        /// </summary>
        public abstract ushort Number
        {
            get;
            set;
        }

        /// <summary>
        /// Date of the memory entry
        /// </summary>
        public string Date
        {
            get
            {
                return Datetime.ToShortDateString(LanguageManager.Instance.Culture.Name);
            }
        }

        /// <summary>
        /// Time of the memory entry
        /// </summary>
        public string Time
        {
            get
            {
                return Datetime.ToLongTimeString(LanguageManager.Instance.Culture.Name);
            }
        }

        /// <summary>
        /// Datetime of the memory entry
        /// </summary>
        public string DateAndTime
        {
            get
            {
                return Date + " " + Time;
            }
        }

        /// <summary>
        /// Datetime of the memory entry
        /// </summary>
        public abstract System.DateTime Datetime
        {
            get;
        }

        /// <summary>
        /// List of the samples for each fuel
        /// </summary>
        public abstract List<MemorySlotSampleLib> Samples
        {
            get;
        }

        /// <summary>
        /// Fuel selected
        /// </summary>
        public abstract byte FuelIndex
        {
            get;
            set;
        }

        /// <summary>
        /// Raw byte representation of the memory slot
        /// </summary>
        /// <returns></returns>
        public abstract byte[] ToRawByte();

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <returns></returns>
        public abstract MemorySlotLib Copy();

        /// <summary>
        /// Check if is a valid device for a MemorySlotLib
        /// </summary>
        /// <param name="recordVersion"></param>
        /// <param name="plantVersion"></param>
        /// <returns></returns>
        public abstract bool Compatible(e_AnalyzerType family, byte recordVersion, byte plantVersion);

        /// <summary>
        /// Check if the list of samples have a FRA measurementr
        /// </summary>
        /// <param name="samples"></param>
        /// <returns></returns>
        public static bool IsAdERecord(ANALYSIS_AVAIL_ENUM fraAnalysisAvailable, List<MemorySlotSampleLib> samples)
        {
            if (samples != null)
            {
                if (samples.Count > 0 && fraAnalysisAvailable == ANALYSIS_AVAIL_ENUM.ANALYSIS_AVAIL_FRA)
                {
                    foreach (var temp in samples)
                    {
                        Sample s = temp as Sample;
                        if (s == null)
                            break;
                        if (s.Analysis.Mode == DATA_LOGGER_MODE_ENUM.DATA_LOGGER_ATESTATION)
                            return true;
                    }
                }
            }

            return false;
        }

    }
}
