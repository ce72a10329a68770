/*
 * Parses a byte buffer once into a DataStructs.STATISTICS record and exposes its counters and
 * times as read-only properties. All properties read through Instance, so none of them changes the
 * record, and the record itself is set only in the constructor.
 */
using System;

namespace EllaLio.Core.Data.Analyzer
{
    public class Statistics : VComBindable
    {
        #region Members
        /// <summary>
        /// Readonly, so only the constructor sets the record; it is never replaced after that.
        /// </summary>
        readonly DataStructs.STATISTICS rawData;
        public DataStructs.STATISTICS Instance
        {
            get
            {
                return rawData;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public Statistics(byte[] rawData)
        {
            // Parses the buffer with the same FromRawByte helper that Sensor uses for its record.
            this.rawData = this.FromRawByte<DataStructs.STATISTICS>(rawData);
        }
        #endregion



        #region Properties

        /// <summary>
        /// 
        /// </summary>
        public DateTime LastPowerup
        {
            get
            {
                return Instance.LastPowerup;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public UInt32 WorkingDays
        {
            get
            {
                return Instance.working_days;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public UInt32 WorkingSeconds
        {
            get
            {
                return Instance.working_secs;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public UInt32 ChargeCycle
        {
            get
            {
                return Instance.charge_cycles;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public UInt32 ChargeSeconds
        {
            get
            {
                return Instance.charging_secs;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public UInt32[] Analyses
        {
            get
            {
                // Returns the record's array itself, so changing its elements changes the stored
                // counts; Tightness and Measures behave the same way.
                return Instance.analysisNum;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public UInt32 Drafts
        {
            get
            {
                return Instance.draftNum;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public UInt32[] Tightness
        {
            get
            {
                return Instance.tightnessNum;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public DataStructs.STATISTIC_MEASURE[] Measures
        {
            get
            {
                return Instance.measures;
            }
        }
        #endregion


    }
}
