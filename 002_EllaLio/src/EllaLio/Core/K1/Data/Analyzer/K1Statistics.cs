/*
 * Decodes a raw statistics block from a K1 device into a DataStats.EEpDataStats struct once, at
 * construction, through the inherited FromRawByte. Each property then reads one field of that
 * stored struct, so the values never change after the object is built.
 */
using EllaLio.Core.Data.Analyzer;
using System;

using DataStats = EllaLio.Core.K1.K1DataStructs;


namespace EllaLio.Core.K1.Data.Analyzer
{
    public class K1Statistics: VComBindable
    {
        public DataStats.EEpDataStats Instance { get; }

        public K1Statistics(byte[] rawData)
        {
            // The bytes are decoded only here; properties never read rawData again.
            this.Instance = this.FromRawByte<DataStats.EEpDataStats>(rawData);
        }

        
        public DateTime LastPowerup
        {
            get
            {
                // The stored timestamp is converted on every read and not cached.
                return Instance.last_powerup.ToDateTime();
            }
        }


        public uint WorkingDays
        {
            get
            {
                return Instance.working_days;
            }
        }

        public uint WorkingSeconds
        {
            get
            {
                return this.Instance.working_secs;
            }
        }

        public uint ChargeCycle
        {
            get
            {
                return this.Instance.charge_cycles;
            }
        }

        public uint ChargeSeconds
        {
            get
            {
                return this.Instance.charging_secs;
            }
        }

        /// <summary>
        /// The array reference from Instance is returned without a copy, so changing its elements
        /// changes the data every later read sees.
        /// </summary>
        public uint[] Analyses
        {
            get
            {
                return this.Instance.analysisNum;
            }
        }

        public uint Drafts
        {
            get
            {
                return this.Instance.draftNum;
            }
        }

        /// <summary>
        /// Returned without a copy, like Analyses.
        /// </summary>
        public uint[] Tightness
        {
            get
            {
                return this.Instance.tightnessNum;
            }
        }

        public DataStats.Measure[] Measures
        {
            get
            {
                return this.Instance.measures;
            }
        }


        public byte Version
        {
            get
            {
                return this.Instance.version;
            }
        }

    }
}
