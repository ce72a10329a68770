using System;
using System.Collections.Generic;
using System.Data;
using EllaLio.Core.K0.Data.Analyzer;
using EllaLio.Core.K2.Data.Analyzer;
using EllaLio.Core.K6.Data.Analyzer;
using DBTables = EllaLio.Core.Data.Utils.DBTables;

namespace EllaLio.Core.Data.Analyzer
{
    public abstract class Record : MemorySlotLib
    {
        public static readonly int MEASURE_CO_ANOMALIE_L = 10;
        public static readonly int MEASURE_CO_ANOMALIE_H = 50; // CO ANOMALIE HIGH 50

        private readonly List<MemorySlotSampleLib> samples;

        public Record(int mandatory)
        {
            samples = new List<MemorySlotSampleLib>();
        }

        /// <summary>
        /// Samples of the record
        /// </summary>
        public override List<MemorySlotSampleLib> Samples
        {
            get { return samples; }
        }

        /// <summary>
        /// Static function that fetch the right analyzer object for a given DB row
        /// </summary>
        /// <param name="plantRow"></param>
        /// <returns></returns>
        public static Record FromDB(DataRow plantRow, DataTable measures)
        {
            var rec = default(Record);

            // Raw memory Slot
            var rawRec = Convert.FromBase64String(plantRow[DBTables.AnalyzerDB.RawByte].ToString());

            var f = (e_AnalyzerType)Enum.Parse(typeof(e_AnalyzerType), plantRow[DBTables.AnalyzerDB.Family].ToString());

            switch (f)
            {
                case e_AnalyzerType.K0:
                    rec = new K0Record(rawRec);
                    break;
                case e_AnalyzerType.K2:
                    rec = new K2Record(rawRec);
                    break;
                case e_AnalyzerType.K6:
                    rec = new K6Record(rawRec);
                    break;
            }

            // samples
            if (measures != null)
            {
                foreach (var row in measures.Rows)
                {
                    var e = (DataRow)row;
                    if (e[DBTables.Analysis.RawByte] is Sample)
                        rec.Samples.Add((Sample)((Sample)e[DBTables.Analysis.RawByte]));

                }
            }

            return rec;
        }

        /// <summary>
        /// Return the analyzer family of a record
        /// </summary>
        /// <param name="rec"></param>
        /// <returns></returns>
        public static e_AnalyzerType RecordFamily(Record rec)
        {
            var k6Rec = rec as K6Record;
            if (k6Rec != null) return e_AnalyzerType.K6;
            if (rec is K2Record) return e_AnalyzerType.K2;
            if(rec is K0Record)return e_AnalyzerType.K0;

            return e_AnalyzerType.UNKNOWN;
        }

        /// <summary>
        /// create new empty record with good type based on the analyzer family
        /// </summary>
        /// <param name="family"></param>
        /// <param name="number"></param>
        /// <returns>Record, the new created record</returns>
        public static Record FromEmpty(e_AnalyzerType family, ushort number = 0)
        {
            switch (family)
            {
                case e_AnalyzerType.K0:
                    return new K0Record(new byte[1024])
                    {
                        Version = K0Constants.RECORD_VERSION,
                        VersionPlant = K0Constants.PLANT_VERSION,
                        Number = number
                    };
                case e_AnalyzerType.K6:
                    return new K6Record(new byte[1024])
                    {
                        Version = K6Constants.RECORD_VERSION,
                        VersionPlant = K6Constants.PLANT_VERSION,
                        Number = number
                    };
                case e_AnalyzerType.K2:
                    return new K2Record(new byte[1024])
                    {
                        Version = K2Constants.RECORD_VERSION,
                        VersionPlant = K2Constants.PLANT_VERSION,
                        Number = number
                    };
                default:
                    return null;
            }
        }

        /// <summary>
        /// Return true only if the Partial Record is in the DB.
        /// </summary>
        /// <returns></returns>
        public abstract bool EqualsDB(Record rec);
        
        public byte ViewDetails
        {
            set { }
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Return the number of total Analysis taken
        /// </summary>
        public int Analyses
        {
            get
            {
                var analysesNb = 0;
                if (Samples == null) return analysesNb;

                foreach (var sample in Samples)
                {
                    var analaysisNB = sample.Number;
                    if (analaysisNB >= MemorySlotSampleLib.ANALYSIS_AVG)
                        continue;

                    analysesNb++;
                }

                return analysesNb;
            }
        }

        /// <summary>
        /// Return the tranformex altitude in /ft/50ft(ft or 50ft)
        /// </summary>
        /// <param name="altitudeMu"></param>
        /// <returns></returns>
        public ushort AltitudeGet(byte altitudeMu)
        {
            return DataStructsFunctions.UnitConv_Altitude(AltitudeRaw, altitudeMu);
        }

        /// <summary>
        /// Set the altitude in 1/50 Feet
        /// </summary>
        public abstract int Altitude { set; }

        /// <summary>
        /// Set and get altitude raw
        /// </summary>
        public abstract ushort AltitudeRaw { get; }

        /// <summary>
        /// Air rH
        /// </summary>
        public abstract byte RHAir { get; set; }

        /// <summary>
        /// Client name
        /// </summary>
        public abstract string Client { get; set; }

        /// <summary>
        /// Client L1 addess
        /// </summary>
        public abstract string ClientAddr1 { get; set; }

        /// <summary>
        /// Client L2 addess
        /// </summary>
        public abstract string ClientAddr2 { get; set; }

        /// <summary>
        /// Client L3 addess
        /// </summary>
        public abstract string ClientAddr3 { get; set; }

        /// <summary>
        /// Client telephone Nb
        /// </summary>
        public abstract string ClientTel { get; set; }

        /// <summary>
        /// Burner name
        /// </summary>
        public abstract string Burner { get; set; }

        /// <summary>
        /// Burner L1 addess
        /// </summary>
        public abstract string BurnerAddr1 { get; set; }

        /// <summary>
        /// Burner L2 addess
        /// </summary>
        public abstract string BurnerAddr2 { get; set; }

        /// <summary>
        /// Burner L3 addess
        /// </summary>
        public abstract string BurnerAddr3 { get; set; }

        /// <summary>
        /// Burner telephone Nb
        /// </summary>
        public abstract string BurnerTel { get; set; }

        /// <summary>
        /// Operator name
        /// </summary>
        public abstract string Operator { get; set; }

        /// <summary>
        /// Return the client full address
        /// </summary>
        public string Address
        {
            get { return ClientAddr1 + ", " + ClientAddr2 + ", " + ClientAddr3; }
        }

        public abstract byte Version { get; set; }

        public abstract byte VersionPlant { get; set; }

        /// <summary>
        /// Maintenance date, via SW
        /// </summary>
        public abstract DataStructs.DATE RecordingDate { get; set; }

        public abstract string Meter0 { get; set; }

        public abstract string Meter1 { get; set; }

        public abstract string Meter2 { get; set; }

        public abstract string Meter3 { get; set; }

        /// <summary>
        /// Convert the raw array in two array of 512 bytes if the 
        /// Partial Record plant is longer than 511 bytes
        /// </summary>
        /// <param name="part">Which part of the byte Array do you want to receive</param>
        /// <returns></returns>
        public byte[] to512BytesRaw(int part)
        {
            byte[] rawPartialRecord = new byte[512];
            byte[] partialRaw = this.ToRawByte();
            int i = 0;

            for (i = 0; i < 512; i++)
            {
                rawPartialRecord[i] = 0xFF;
            }

            // Return the first part
            if (part == 1)
            {
                if (partialRaw != null)
                {
                    var nbBytes = rawPartialRecord.Length <= partialRaw.Length ? rawPartialRecord.Length : partialRaw.Length;
                    Array.Copy(partialRaw, 0, rawPartialRecord, 0, nbBytes);
                }
            }
            else if (part == 2)
            {
                if (partialRaw == null) return rawPartialRecord;

                var nbBytes = partialRaw.Length >= rawPartialRecord.Length ? partialRaw.Length - rawPartialRecord.Length : 0;
                Array.Copy(partialRaw, rawPartialRecord.Length, rawPartialRecord, 0, nbBytes);
            }

            // Do not send a reference
            Array.Resize(ref partialRaw, 0);

            return rawPartialRecord;
        }

        /// <summary>
        /// Return the sample with the given analysis number
        /// </summary>
        /// <param name="number"></param>
        public Sample GetSampleByNumber(int number)
        {
            Sample sR = null;

            foreach (Sample item in Samples)
            {
                if (item.Analysis.Number != number) continue;
                sR = item;
                break;
            }

            return sR;
        }

        /// <summary>
        /// This function return the analysis number of the last non average sample
        /// </summary>
        public int GetNumberOfLastNonAVGSample()
        {
            var result = -1;
            if (Samples.Count <= 0) return result;

            foreach (Sample item in Samples)
            {
                if (item.Analysis.Number >= MemorySlotSampleLib.ANALYSIS_AVG) break;
                result = item.Analysis.Number;
            }

            return result;
        }

        /// <summary>
        /// AdE Warning message
        /// </summary>
        public string GetAdEResultID(m64 COMax, ANALYSIS_AVAIL_ENUM fraAnalysisAvailable)
        {
            var erreur_data = "";
                                    
            if (IsAdERecord(fraAnalysisAvailable, Samples))
            {
                try
                {
                    var currentCOMax = int.Parse(COMax.ToString());
                    if (COMax.Status != default(MEAS_STATUS_ENUM))
                        erreur_data = "Module CO HS";
                    else if (currentCOMax <= MEASURE_CO_ANOMALIE_L)
                        erreur_data = "Problème combustion";
                    else if (currentCOMax < MEASURE_CO_ANOMALIE_H)
                        erreur_data = "Fuite";
                    else
                        erreur_data = "Anomalie CO";
                }
                catch (Exception ex)
                {
                    erreur_data = "Problème capteur";
                }
            }

            return erreur_data;
        }
                        
        /// <summary>
        /// Returns record attributes overridden by Object
        /// for debugging purpose
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return "RECORD-" + Number.ToString() + " nb_analyses:" + Analyses.ToString() + " date:" + Datetime.ToString() + " client:" + Client + " : ";
        }
    }


    /// <summary>
    /// Little getter for analyzer RTC
    /// </summary>
    /// 
    public class RTC : VComBindable
    {
        private DataStructs.DATE _date;

        public RTC(byte[] rawData)
        {
            _date = FromRawByte<DataStructs.DATE>(rawData);
        }

        public byte Sec
        {
            get { return _date.sec; }
        }

        public byte Min
        {
            get { return _date.min; }
        }

        public byte Hrs
        {
            get { return _date.hrs; }
        }

        public byte Day
        {
            get { return _date.day; }
        }

        public byte Month
        {
            get { return _date.mth; }
        }

        public byte Year
        {
            get { return _date.yer; }
        }
    }
}
