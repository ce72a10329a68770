/*
 * Wraps one K6 stored record, a plant header struct parsed from raw device bytes, and exposes its
 * fields as the typed properties of the shared Record base. Text fields go through HexUtils in
 * both directions, and ToRawByte serializes the struct back, so edits made through the setters are
 * what a later save or Copy sees. The record's samples live in the base Samples list, outside the
 * struct, which is why Copy handles them separately. Equals and EqualsDB compare different field
 * sets, and Compatible decides whether a record's struct versions match a given K6 layout.
 */
using System;
using EllaLio.Core.Data.Analyzer;
using static EllaLio.Core.Data.Analyzer.DataStructs;
using EllaLio.Core.Data.Utils;

namespace EllaLio.Core.K6.Data.Analyzer
{
    public class K6Record : Record
    {
        /// <summary>
        /// Backing struct that every property reads and writes; ToRawByte serializes exactly this
        /// value.
        /// </summary>
        K6DataStructs.RECORD data;
        /// <summary>
        /// Public limit exposed to callers; nothing in this class enforces it.
        /// </summary>
        public static readonly int MAX_RECORD_NUMBER = 2000;
        /// <summary>
        /// Private parameterless constructor, so instances can only be built from raw bytes.
        /// </summary>
        K6Record()
            : base(1) { }

        public K6Record(byte[] rawData)
            : base(1)
        {
            // Parses the raw byte array straight into the struct; the layout of the bytes must
            // match K6DataStructs.RECORD.
            this.data = FromRawByte<K6DataStructs.RECORD>(rawData);
        }

        public override ushort Number
        {
            get { return data.plant.number; }
            set { data.plant.number = value; }
        }

        public override string Client
        {
            get { return HexUtils.GetString4Class(data.plant.client_name); }
            // Writes the text into the existing fixed buffer of the struct rather than replacing
            // it, passing 255 as the limit argument.
            set { HexUtils.SetString4Class(value, data.plant.client_name, 255); }
        }

        public override string Burner
        {
            get { return HexUtils.GetString4Class(data.plant.burner_model); }
            set { HexUtils.SetString4Class(value, data.plant.burner_model, 255); }
        }

        public override string Operator
        {
            get { return HexUtils.GetString4Class(data.plant.operator_name); }
            set { HexUtils.SetString4Class(value, data.plant.operator_name, 255); }
        }

        public override int Altitude
        {
            set
            {
                // Values outside 0..65535 are silently dropped, so setting -5 or 70000 leaves the
                // stored altitude unchanged; there is no getter here, and the stored value is read
                // through AltitudeRaw.
                if (value >= 0 && value <= ushort.MaxValue)
                {
                    this.data.plant.altitude = (ushort)value;
                }
            }
        }

        public override ushort AltitudeRaw
        {
            get { return this.data.plant.altitude; }
        }

        public override byte RHAir
        {
            get
            {
                // Relative humidity above 100 is treated as invalid and read as 0, e.g. a stored
                // 150 returns 0; the setter stores any byte unchecked, so writing 150 reads back
                // as 0.
                if (this.data.plant.rh_air <= 100) { return this.data.plant.rh_air; }
                return 0;
            } 
            set { this.data.plant.rh_air = value; }
        }

        public override string ClientAddr1
        {
            get { return HexUtils.GetString4Class(data.plant.client_addr1); }
            set { HexUtils.SetString4Class(value, data.plant.client_addr1, 255); }
        }

        public override string ClientAddr2
        {
            get { return HexUtils.GetString4Class(data.plant.client_addr2); }
            set { HexUtils.SetString4Class(value, data.plant.client_addr2, 255); }
        }

        public override string ClientAddr3
        {
            get { return HexUtils.GetString4Class(data.plant.client_addr3); }
            set { HexUtils.SetString4Class(value, data.plant.client_addr3, 255); }
        }

        public override string ClientTel
        {
            get { return HexUtils.GetString4Class(data.plant.client_tel); }
            set { HexUtils.SetString4Class(value, data.plant.client_tel, 255); }
        }

        public override string BurnerAddr1
        {
            get { return HexUtils.GetString4Class(data.plant.burner_addr1); }
            set { HexUtils.SetString4Class(value, data.plant.burner_addr1, 255); }
        }

        public override string BurnerAddr2
        {
            get { return HexUtils.GetString4Class(data.plant.burner_addr2); }
            set { HexUtils.SetString4Class(value, data.plant.burner_addr2, 255); }
        }

        public override string BurnerAddr3
        {
            get { return HexUtils.GetString4Class(data.plant.burner_addr3); }
            set { HexUtils.SetString4Class(value, data.plant.burner_addr3, 255); }
        }

        public override string BurnerTel
        {
            get { return HexUtils.GetString4Class(data.plant.burner_tel); }
            set { HexUtils.SetString4Class(value, data.plant.burner_tel, 255); }
        }

        public override byte Version
        {
            get { return data.version; }
            set { data.version = value; }
        }

        public override byte VersionPlant
        {
            get { return data.plant.version; }
            set { data.plant.version = value; }
        }

        public override byte[] ToRawByte()
        {
            // Serializes the current struct, including any changes made through the setters.
            return ToRawByte<K6DataStructs.RECORD>(data);
        }

        //Meters for records
        public override string Meter0
        {
            get { return HexUtils.GetString4Class(this.data.plant.meter_0); }
            set { HexUtils.SetString4Class(value, this.data.plant.meter_0, 255); }
        }

        public override string Meter1
        {
            get { return HexUtils.GetString4Class(this.data.plant.meter_1); }
            set { HexUtils.SetString4Class(value, this.data.plant.meter_1, 255); }
        }

        public override string Meter2
        {
            get { return HexUtils.GetString4Class(this.data.plant.meter_2); }
            set { HexUtils.SetString4Class(value, this.data.plant.meter_2, 255); }
        }

        public override string Meter3
        {
            get { return HexUtils.GetString4Class(this.data.plant.meter_3); }
            set { HexUtils.SetString4Class(value, this.data.plant.meter_3, 255); }
        }

        public override byte FuelIndex
        {
            get { return this.data.plant.combustible; }
            set { this.data.plant.combustible = value; }
        }

        public override DateTime Datetime
        {
            // Converts the stored DATE struct on every read; setting RecordingDate changes this
            // value too.
            get { return this.data.plant.date.ToDateTime(); }
        }

        public override DATE RecordingDate
        {
            get
            {
                return this.data.plant.date;
            }
            set
            {
                this.data.plant.date = value;
            }
        }

        public override MemorySlotLib Copy()
        {
            // Copies the header by round-tripping through the raw bytes, giving a new record built
            // from the same struct contents.
            Record retObj = new K6Record(this.ToRawByte());
            // Samples are not part of the serialized struct, so each one is copied with its own
            // Copy and added to the new record's list.
            foreach (Sample sample in Samples)
            {
                retObj.Samples.Add(sample.Copy());
            }
            return retObj;
        }

        public override bool Equals(object obj)
        {
            if (this == null && obj == null) { return true; }
            if (this == null || obj == null) { return false; }
            // Only another K6Record can be equal; a Record of another family returns false even
            // with identical fields.
            if (!(obj is K6Record)) { return false; }
            K6Record other = (K6Record)obj;
            // Identity-style equality: number, raw altitude, date, time, fuel, analyses and all
            // client, burner and operator strings; the four meters are not compared here.
            // String.CompareTo uses culture-sensitive comparison.
            return Number == other.Number
            && AltitudeRaw == other.AltitudeRaw
            && Date.CompareTo(other.Date) == 0
            && Time.CompareTo(other.Time) == 0
            && FuelIndex.CompareTo(other.FuelIndex) == 0
            && Analyses == other.Analyses
            && Client.CompareTo(other.Client) == 0
            && ClientAddr1.CompareTo(other.ClientAddr1) == 0
            && ClientAddr2.CompareTo(other.ClientAddr2) == 0
            && ClientAddr3.CompareTo(other.ClientAddr3) == 0
            && ClientTel.CompareTo(other.ClientTel) == 0
            && Burner.CompareTo(other.Burner) == 0
            && BurnerAddr1.CompareTo(other.BurnerAddr1) == 0
            && BurnerAddr2.CompareTo(other.BurnerAddr2) == 0
            && BurnerAddr3.CompareTo(other.BurnerAddr3) == 0
            && BurnerTel.CompareTo(other.BurnerTel) == 0
            && Operator.CompareTo(other.Operator) == 0;
        }

        public override bool EqualsDB(Record compare)
        {
            if (this == null && compare == null) { return true; }
            if (this == null || compare == null) { return false; }
            // Content equality for database matching: leaves out number, date, time and analyses
            // but adds the four meters, and accepts any Record, so two records taken at different
            // times for the same plant details compare equal.
            return
            AltitudeRaw == compare.AltitudeRaw
            && FuelIndex.CompareTo(compare.FuelIndex) == 0
            && Client.CompareTo(compare.Client) == 0
            && ClientAddr1.CompareTo(compare.ClientAddr1) == 0
            && ClientAddr2.CompareTo(compare.ClientAddr2) == 0
            && ClientAddr3.CompareTo(compare.ClientAddr3) == 0
            && ClientTel.CompareTo(compare.ClientTel) == 0
            && Burner.CompareTo(compare.Burner) == 0
            && BurnerAddr1.CompareTo(compare.BurnerAddr1) == 0
            && BurnerAddr2.CompareTo(compare.BurnerAddr2) == 0
            && BurnerAddr3.CompareTo(compare.BurnerAddr3) == 0
            && BurnerTel.CompareTo(compare.BurnerTel) == 0
            && Operator.CompareTo(compare.Operator) == 0
            && Meter0.CompareTo(compare.Meter0) == 0
            && Meter1.CompareTo(compare.Meter1) == 0
            && Meter2.CompareTo(compare.Meter2) == 0
            && Meter3.CompareTo(compare.Meter3) == 0;
        }

        public override bool Compatible(e_AnalyzerType family, byte recordVersion, byte plantVersion)
        {
            // All three must match: the family must be K6 and both the record and plant struct
            // versions must equal the given ones, e.g. K6 with a matching record version but a
            // different plant version returns false.
            return (byte)family == (byte)e_AnalyzerType.K6 &&
                Version == recordVersion &&
                VersionPlant == plantVersion;
        }
    }
}
