/*
 * Wraps one stored analyzer sample, holding its Analysis and Calculation objects alongside the
 * MemorySlotSampleLib base data. FromDB rebuilds a family-specific sample from base64 columns of a
 * database row, and RecordFamily maps a sample back to its family. To512BytesRaw serialises the
 * sample and hands it out in 512-byte halves padded with 0xFF. EqualsDB decides whether two
 * samples describe the same stored analysis.
 */
using System;
using EllaLio.Core.K0.Data.Analyzer;
using EllaLio.Core.K2.Data.Analyzer;
using EllaLio.Core.K6.Data.Analyzer;
using DBTables = EllaLio.Core.Data.Utils.DBTables;

namespace EllaLio.Core.Data.Analyzer
{
    public abstract class Sample : MemorySlotSampleLib
    {
        protected Analysis analysis;
        private Calculation calculation;

        public abstract void updatePlantMeasures(Sample updated);

        /// <summary>
        /// the date of the sample (from the analysis structure)
        /// </summary>
        public override DateTime Datetime
        {
            get
            {
                // Starts from the current time so a bad or missing analysis date still yields a
                // value; any exception from the DateTime constructor, such as month 0 or a null
                // analysis, leaves this fallback in place.
                var dt = DateTime.Now;
                try
                {
                    // The stored year is an offset from 2000, so yer 24 becomes 2024.
                    dt = new DateTime(analysis.Date.yer + 2000, analysis.Date.mth, analysis.Date.day, analysis.Date.hrs, analysis.Date.min, analysis.Date.sec);
                }
                catch
                {
                }
                return dt;
            }
        }

        public Analysis Analysis
        {
            get { return analysis; }
            set { analysis = value; }
        }

        public Calculation Calculation
        {
            get { return calculation; }
            set { calculation = value; }
        }

        /// <summary>
        /// Convert the raw array in two array of 512 bytes if the 
        /// Partial Record plant is longer than 511 bytes
        /// </summary>
        /// <param name="part">Which part of the byte Array do you want to receive</param>
        /// <returns></returns>
        public byte[] To512BytesRaw(int part)
        {
            byte[] rawPartialRecord = new byte[512];

            byte[] partialRaw = ToRawByte();
            int i;
            // Pre-fills the buffer with 0xFF so bytes beyond the serialised data read as 0xFF.
            for (i = 0; i < 512; i++)
                rawPartialRecord[i] = 0xFF;

            // Any part other than 1 or 2 returns a buffer that is all 0xFF.
            if (part == 1)
            { // First part
                if (partialRaw != null)
                {
                    // Copies at most 512 bytes: a 700-byte raw gives 512, a 300-byte raw gives 300
                    // and leaves the rest 0xFF.
                    var nbBytes = rawPartialRecord.Length <= partialRaw.Length ? rawPartialRecord.Length : partialRaw.Length;
                    Array.Copy(partialRaw, 0, rawPartialRecord, 0, nbBytes);
                }
            }
            else if (part == 2)
            { // Second part
                if (partialRaw != null)
                {
                    // Copies the bytes past offset 512: a 700-byte raw gives 188 bytes, while a
                    // raw of 512 bytes or fewer copies nothing.
                    var nbBytes = partialRaw.Length >= rawPartialRecord.Length ? partialRaw.Length - rawPartialRecord.Length : 0;
                    Array.Copy(partialRaw, rawPartialRecord.Length, rawPartialRecord, 0, nbBytes);
                }
            }

            // Do not send a reference
            Array.Resize(ref partialRaw, 0);

            return rawPartialRecord;
        }

        public bool EqualsDB(Sample compare)
        {
            // Same reference counts as equal before the null check is reached.
            if (this == compare)
                return true;
            if (compare == null)
                return false;

            // Only date, time, analysis mode and analysis status are compared; other fields may
            // differ.
            return Date.CompareTo(compare.Date) == 0 && Time.CompareTo(compare.Time) == 0 && Analysis.Mode == compare.Analysis.Mode && Analysis.AnalysisStatus == compare.Analysis.AnalysisStatus;
        }

        /// <summary>
        /// Static function that fetch the right sample object
        /// </summary>
        /// <param name="analysisRow"></param>
        /// <returns></returns>
        public static Sample FromDB(System.Data.DataRow analysisRow)
        {
            // Both byte columns are decoded before the family is read; Enum.Parse throws on a
            // family name the enum does not define.
            var a = Convert.FromBase64String(analysisRow[DBTables.Analysis.RawByte].ToString());
            var c = Convert.FromBase64String(analysisRow[DBTables.Analysis.RawByteCalculation].ToString());
            var f = (e_AnalyzerType)Enum.Parse(typeof(e_AnalyzerType), analysisRow[DBTables.AnalyzerDB.Family].ToString());

            switch (f)
            {
                case e_AnalyzerType.K0:
                    return new K0Sample(a)
                    {
                        Calculation = new K0Calculation(c)
                    };
                case e_AnalyzerType.K2:
                    return new K2Sample(a)
                    {
                       Calculation  = new K2Calculation(c)
                    };
                case e_AnalyzerType.K6:
                    return new K6Sample(a)
                    {
                        Calculation = new K6Calculation(c)
                    };

                // Defined families without a case, such as UNKNOWN, produce null rather than a
                // sample.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Return the analyzer family of a sample
        /// </summary>
        /// <param name="sample"></param>
        /// <returns></returns>
        public static e_AnalyzerType RecordFamily(Sample sample)
        {
            // A null sample fails every test and returns UNKNOWN.
            var k6Sample = sample as K6Sample;
            if (k6Sample != null) return e_AnalyzerType.K6;
            if (sample is K2Sample) return e_AnalyzerType.K2;
            if (sample is K0Sample) return e_AnalyzerType.K0;

            return e_AnalyzerType.UNKNOWN;
        }
    }
}
