/*
 * Wraps one binary analyzer record, a RECORD struct read from raw bytes, and exposes its plant
 * fields as properties. String fields go through HexUtils to read and write the fixed byte fields
 * inside record.plant. Numeric fields are read from or written to the struct directly. ToRawByte
 * turns the struct back into bytes, and Copy uses those bytes to build a new record before copying
 * each sample into it. Equals, EqualsDB and Compatible decide when two records are the same, when
 * they share database-relevant plant data, and whether a record fits a given family and version
 * pair.
 */
using System;
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.Data.Utils;

namespace EllaLio.Core.K2.Data.Analyzer
{
    public class K2Record : Record
    {
        /// <summary>
        /// This cap on record numbers is a public constant for callers; nothing in this class
        /// checks against it.
        /// </summary>
        public static readonly int MAX_RECORD_NUMBER = 8000;
        /// <summary>
        /// All property reads and writes go to this struct, and ToRawByte serializes it, so changes
        /// made through the setters show up in the raw bytes.
        /// </summary>
        private K2DataStructs.RECORD record;

        #region CONSTRUCTORS
        /// <summary>
        /// The private constructor leaves record at its default value.
        /// </summary>
        private K2Record() : base(1)
        {
        }

        public K2Record(byte[] rawData) : base(1)
        {
            // rawData is parsed with the base FromRawByte helper into the K2 RECORD layout.
            record = FromRawByte<K2DataStructs.RECORD>(rawData);
        }
        #endregion CONSTRUCTORS

        #region IMPLEMENTATION
        public override ushort Number
        {
            get
            {
                return record.plant.number;
            }
            set
            {
                record.plant.number = value;
            }
        }

        public override string Client
        {
            get
            {
                // The string getters and setters below all follow this pattern: HexUtils converts
                // between a .NET string and the byte field in record.plant.
                return HexUtils.GetString4Class(record.plant.client_name);
            }
            set
            {
                HexUtils.SetString4Class(value, record.plant.client_name);
            }
        }

        public override string Burner
        {
            get
            {
                return HexUtils.GetString4Class(record.plant.burner_model);
            }
            set
            {
                HexUtils.SetString4Class(value, record.plant.burner_model);
            }
        }


        public override string Operator
        {
            get
            {
                return HexUtils.GetString4Class(record.plant.operator_name);
            }
            set
            {
                HexUtils.SetString4Class(value, record.plant.operator_name);
            }
        }

        public override int Altitude
        {
            set
            {
                // A value outside 0..65535 is ignored, so the stored altitude stays as it was
                // instead of wrapping when cast to ushort; for example, 70000 leaves the field
                // unchanged.
                if (value <= ushort.MaxValue && value >= ushort.MinValue)
                    record.plant.altitude = (ushort)value;
            }
        }

        /// <summary>
        /// This is the raw ushort as stored; Equals and EqualsDB compare on it.
        /// </summary>
        public override ushort AltitudeRaw
        {
            get
            {
                return record.plant.altitude;
            }
        }

        public override byte RHAir
        {
            get
            {
                // A stored humidity above 100 reads back as 0; for example, a raw 150 gives 0 and
                // a raw 45 gives 45. The setter stores any byte unchecked, so the check happens
                // only on read.
                if (record.plant.rh_air <= 100 && record.plant.rh_air >= 0)
                    return record.plant.rh_air;
                else
                    return 0;
            }
            set
            {
                record.plant.rh_air = value;
            }
        }
        
        public override string ClientAddr1
        {
            get
            {
                return HexUtils.GetString4Class(record.plant.client_addr1);
            }
            set
            {
                HexUtils.SetString4Class(value, record.plant.client_addr1);
            }
        }
        
        public override string ClientAddr2
        {
            get
            {
                return HexUtils.GetString4Class(record.plant.client_addr2);
            }
            set
            {
                HexUtils.SetString4Class(value, record.plant.client_addr2);
            }
        }
        
        public override string ClientAddr3
        {
            get
            {
                return HexUtils.GetString4Class(record.plant.client_addr3);
            }
            set
            {
                HexUtils.SetString4Class(value, record.plant.client_addr3);
            }
        }
        
        public override string ClientTel
        {
            get
            {
                return HexUtils.GetString4Class(record.plant.client_tel);
            }
            set
            {
                HexUtils.SetString4Class(value, record.plant.client_tel);
            }
        }
        
        public override string BurnerAddr1
        {
            get
            {
                return HexUtils.GetString4Class(record.plant.burner_addr1);
            }
            set
            {
                HexUtils.SetString4Class(value, record.plant.burner_addr1);
            }
        }
        
        public override string BurnerAddr2
        {
            get
            {
                return HexUtils.GetString4Class(record.plant.burner_addr2);
            }
            set
            {
                HexUtils.SetString4Class(value, record.plant.burner_addr2);
            }
        }
        
        public override string BurnerAddr3
        {
            get
            {
                return HexUtils.GetString4Class(record.plant.burner_addr3);
            }
            set
            {
                HexUtils.SetString4Class(value, record.plant.burner_addr3);
            }
        }

        public override string BurnerTel
        {
            get
            {
                return HexUtils.GetString4Class(record.plant.burner_tel);
            }
            set
            {
                HexUtils.SetString4Class(value, record.plant.burner_tel);
            }
        }

        public override byte Version
        {
            get
            {
                // Version is the record-level version byte. VersionPlant below is the plant
                // block's own version, and Compatible checks both.
                return record.version;
            }
            set
            {
                record.version = value;
            }
        }

        public override byte VersionPlant
        {
            get
            {
                return record.plant.version;
            }
            set
            {
                record.plant.version = value;
            }
        }

        public override string Meter0
        {
            get
            {
                return HexUtils.GetString4Class(record.plant.meter_0);
            }
            set
            {
                HexUtils.SetString4Class(value, record.plant.meter_0);
            }
        }
        public override string Meter1
        {
            get
            {
                return HexUtils.GetString4Class(record.plant.meter_1);
            }
            set
            {
                HexUtils.SetString4Class(value, record.plant.meter_1);
            }
        }
        public override string Meter2
        {
            get
            {
                return HexUtils.GetString4Class(record.plant.meter_2);
            }
            set
            {
                HexUtils.SetString4Class(value, record.plant.meter_2);
            }
        }
        public override string Meter3
        {
            get
            {
                return HexUtils.GetString4Class(record.plant.meter_3);
            }
            set
            {
                HexUtils.SetString4Class(value, record.plant.meter_3);
            }
        }

        public override byte FuelIndex
        {
            get
            {
                // FuelIndex maps straight onto the plant field named combustible.
                return record.plant.combustible;
            }
            set
            {
                record.plant.combustible = value;
            }
        }


        public override DateTime Datetime
        {
            get
            {
                // The converted value is built from record.plant.date on each read; there is no
                // setter, and RecordingDate below writes the underlying DATE.
                return record.plant.date.ToDateTime();
            }
        }

        public override DataStructs.DATE RecordingDate
        {
            get
            {
                return record.plant.date;
            }
            set
            {
                record.plant.date = value;
            }
        }

        public override byte[] ToRawByte()
        {
            return ToRawByte(record);
        }

        public override Core.Data.Analyzer.MemorySlotLib Copy()
        {
            // The header and plant data are copied by serializing this record and parsing the
            // bytes into a new K2Record. Samples are not part of those bytes, so each one is
            // copied on its own into the new list.
            Record copy = new K2Record(ToRawByte());

            foreach (Sample sample in this.Samples)
            {                
                copy.Samples.Add(sample.Copy());
            }

            return copy;
        }

        public override bool Equals(object obj)
        {
            if (obj != null)
            {
                var isRecord = obj is K2Record;
                if (isRecord)
                {
                    K2Record recordInfo = (K2Record)obj;
                    // Two K2Records are equal when their number, raw altitude, date, time, fuel
                    // index, analyses and every client, burner and operator string match. The
                    // meter strings are left out of this check.
                    if (this.Number != recordInfo.Number || this.AltitudeRaw != recordInfo.AltitudeRaw ||
                            this.Date.CompareTo(recordInfo.Date) != 0 || this.Time.CompareTo(recordInfo.Time) != 0 ||
                            this.FuelIndex.CompareTo(recordInfo.FuelIndex) != 0 || this.Analyses != recordInfo.Analyses ||
                            this.Client.CompareTo(recordInfo.Client) != 0 || this.ClientAddr1.CompareTo(recordInfo.ClientAddr1) != 0 ||
                            this.ClientAddr2.CompareTo(recordInfo.ClientAddr2) != 0 || this.ClientAddr3.CompareTo(recordInfo.ClientAddr3) != 0 ||
                            this.ClientTel.CompareTo(recordInfo.ClientTel) != 0 || this.Burner.CompareTo(recordInfo.Burner) != 0 ||
                            this.BurnerAddr1.CompareTo(recordInfo.BurnerAddr1) != 0 || this.BurnerAddr2.CompareTo(recordInfo.BurnerAddr2) != 0 ||
                            this.BurnerAddr3.CompareTo(recordInfo.BurnerAddr3) != 0 || this.BurnerTel.CompareTo(recordInfo.BurnerTel) != 0 ||
                            this.Operator.CompareTo(recordInfo.Operator) != 0)
                        return false;
                    else
                        return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        public override bool EqualsDB(Record compare)
        {
            if (compare != null)
            {
                // Unlike Equals, this check leaves out Number, date, time and analyses and adds
                // the four meter strings. Two records of the same plant taken at different times
                // can therefore compare equal here.
                if (this.AltitudeRaw != compare.AltitudeRaw ||
                    this.FuelIndex.CompareTo(compare.FuelIndex) != 0 || this.Client.CompareTo(compare.Client) != 0 ||
                    this.ClientAddr1.CompareTo(compare.ClientAddr1) != 0 || this.ClientAddr2.CompareTo(compare.ClientAddr2) != 0 ||
                    this.ClientAddr3.CompareTo(compare.ClientAddr3) != 0 || this.ClientTel.CompareTo(compare.ClientTel) != 0 ||
                    this.Burner.CompareTo(compare.Burner) != 0 || this.BurnerAddr1.CompareTo(compare.BurnerAddr1) != 0 ||
                    this.BurnerAddr2.CompareTo(compare.BurnerAddr2) != 0 || this.BurnerAddr3.CompareTo(compare.BurnerAddr3) != 0 ||
                    this.BurnerTel.CompareTo(compare.BurnerTel) != 0 || this.Operator.CompareTo(compare.Operator) != 0 ||
                    this.Meter0.CompareTo(compare.Meter0) != 0 || this.Meter1.CompareTo(compare.Meter1) != 0 || 
                    this.Meter2.CompareTo(compare.Meter2) != 0 || this.Meter3.CompareTo(compare.Meter3) != 0)
                    return false;
                else
                    return true;
            }
            else
                return false;
        }

        public override bool Compatible(e_AnalyzerType family, byte recordVersion, byte plantVersion)
        {
            // Only the K2 family can be compatible, and only when both the record version and the
            // plant version match exactly; any mismatch gives false.
            if (family == e_AnalyzerType.K2)
            {
                if (this.Version == recordVersion)
                    return VersionPlant == plantVersion;
            }

            return false;
        }
       
        #endregion IMPLEMENTATION
    }
}
