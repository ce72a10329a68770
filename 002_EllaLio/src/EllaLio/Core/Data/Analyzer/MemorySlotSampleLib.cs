using MITEVEX.VCom;
using MITEVEX.Lang;
using MITEVEX.Lang.Core;
using System;

namespace EllaLio.Core.Data.Analyzer
{
    /// <summary>
    /// This class describe the generic attributes and behaviors of a sample for an entry
    /// </summary>
    public abstract class MemorySlotSampleLib : VComBindable
    {
        private string notes;

        /// <summary>
        /// SVAL_AVG as value of Number indicates this sample is an average
        /// </summary>
        public static readonly ushort ANALYSIS_AVG = 0xFFFF;

        /// <summary>
        /// Number of measurement this sample is (used to order the sample in a list and detect the average sample number 0xFFFF)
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
        /// Datetime of the sample
        /// </summary>
        public abstract System.DateTime Datetime
        {
            get;
        }

        /// <summary>
        /// Raw byte representation of the sample
        /// </summary>
        /// <returns></returns>
        public abstract byte[] ToRawByte();

        /// <summary>
        /// Version of the internal data format
        /// </summary>
        public abstract byte Version
        {
            get;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <returns></returns>
        public abstract MemorySlotSampleLib Copy();


        /// <summary>
        /// User notes to information about the analysis
        /// </summary>
        public string Notes
        {
            get
            {
                return notes;
            }
            internal set
            {
                notes = value;
            }
        }


    }

}
