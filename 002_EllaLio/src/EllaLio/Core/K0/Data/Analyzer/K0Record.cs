/*
 * Wraps one raw record buffer as a K0 record. The bytes are decoded into a K0DataStructs.RECORD on
 * construction, and each property reads or writes a field of that struct, mostly in its plant
 * part, so the struct is the only state and ToRawByte turns it back into bytes. Text fields go
 * through HexUtils in both directions. Copy rebuilds a record from those bytes and then copies its
 * samples, and the three comparison methods differ in which fields and which Record types they
 * accept.
 */
using EllaLio.Core.Data.Analyzer;
using static EllaLio.Core.Data.Analyzer.DataStructs;
using EllaLio.Core.Data.Utils;
namespace EllaLio.Core.K0.Data.Analyzer
{
    public class K0Record : EllaLio.Core.Data.Analyzer.Record
    {
        public static readonly int MAX_RECORD_NUMBER = 1000;
        /// <summary>
        /// Decoded record; every property below reads or writes it, so edits show up in the bytes
        /// from ToRawByte.
        /// </summary>
        private K0DataStructs.RECORD instance;
        /// <summary>
        /// Leaves instance unfilled from any buffer; only the byte-array constructor decodes one.
        /// </summary>
        private K0Record() : base(1)
        {

        }

        public K0Record(byte[] rawData) : base(1)
        {
            // The buffer must match the layout of K0DataStructs.RECORD for FromRawByte to decode
            // it.
            instance = FromRawByte<K0DataStructs.RECORD>(rawData);
        }

        public override ushort Number
        {
            get { return instance.plant.number; }
            // Written straight into the struct, so the new number appears in ToRawByte and is
            // compared by Equals but not by EqualsDB.
            set { instance.plant.number = value; }
        }

        public override string Client
        {
            get { return HexUtils.GetString4Class(instance.plant.client_name); }
            set { HexUtils.SetString4Class(value, instance.plant.client_name, 255); }
        }
        public override string Burner
        {
            get { return HexUtils.GetString4Class(instance.plant.burner_model); }
            set { HexUtils.SetString4Class(value, instance.plant.burner_model, 255); }
        }
        public override string Operator
        {
            get { return HexUtils.GetString4Class(instance.plant.operator_name); }
            set { HexUtils.SetString4Class(value, instance.plant.operator_name, 255); }
        }
        /// <summary>
        /// Write-only; read the stored value through AltitudeRaw. A value outside 0 to 65535, such
        /// as -1 or 70000, is dropped without error and the old altitude stays.
        /// </summary>
        public override int Altitude
        {
            set
            {
                if (value >= 0 && value <= ushort.MaxValue)
                {
                    instance.plant.altitude = (ushort)value;
                }
            }
        }
        public override ushort AltitudeRaw { get { return instance.plant.altitude; } }
        public override byte RHAir
        {
            get
            {
                // Anything above 100, such as 0xFF, reads as 0. The setter stores any byte
                // unchecked, so a written 150 reads back as 0 while ToRawByte still carries 150.
                if (instance.plant.rh_air <= 100)
                    return instance.plant.rh_air;
                return 0x00;
            }
            set
            {
                instance.plant.rh_air = value;
            }
        }
        public override string ClientAddr1
        {
            get { return HexUtils.GetString4Class(instance.plant.client_addr1); }
            set { HexUtils.SetString4Class(value, instance.plant.client_addr1, 255); }
        }
        public override string ClientAddr2
        { get { return HexUtils.GetString4Class(instance.plant.client_addr2); } set { HexUtils.SetString4Class(value, instance.plant.client_addr2, 255); } }
        public override string ClientAddr3
        { get { return HexUtils.GetString4Class(instance.plant.client_addr3); } set { HexUtils.SetString4Class(value, instance.plant.client_addr3, 255); } }
        public override string ClientTel
        { get { return HexUtils.GetString4Class(instance.plant.client_tel); } set { HexUtils.SetString4Class(value, instance.plant.client_tel, 255); } }
        public override string BurnerAddr1
        { get { return HexUtils.GetString4Class(instance.plant.burner_addr1); } set { HexUtils.SetString4Class(value, instance.plant.burner_addr1, 255); } }
        public override string BurnerAddr2
        { get { return HexUtils.GetString4Class(instance.plant.burner_addr2); } set { HexUtils.SetString4Class(value, instance.plant.burner_addr2, 255); } }
        public override string BurnerAddr3
        { get { return HexUtils.GetString4Class(instance.plant.burner_addr3); } set { HexUtils.SetString4Class(value, instance.plant.burner_addr3, 255); } }
        public override string BurnerTel
        { get { return HexUtils.GetString4Class(instance.plant.burner_tel); } set { HexUtils.SetString4Class(value, instance.plant.burner_tel, 255); } }

        /// <summary>
        /// Version of the record layout, kept apart from VersionPlant below; Compatible requires
        /// both to match.
        /// </summary>
        public override byte Version
        {
            get { return instance.version; }
            set
            {
                instance.version = value;
            }
        }

        public override byte VersionPlant
        {
            get { return instance.plant.version; }
            set
            {
                instance.plant.version = value;
            }
        }

        public override string Meter0
        {
            get { return HexUtils.GetString4Class(instance.plant.meter_0); }
            set { HexUtils.SetString4Class(value, instance.plant.meter_0, 255); }
        }
        public override string Meter1
        {
            get { return HexUtils.GetString4Class(instance.plant.meter_1); }
            set { HexUtils.SetString4Class(value, instance.plant.meter_1, 255); }
        }
        public override string Meter2
        {
            get { return HexUtils.GetString4Class(instance.plant.meter_2); }
            set { HexUtils.SetString4Class(value, instance.plant.meter_2, 255); }
        }
        public override string Meter3
        {
            get { return HexUtils.GetString4Class(instance.plant.meter_3); }
            set { HexUtils.SetString4Class(value, instance.plant.meter_3, 255); }
        }
        public override byte FuelIndex
        {
            get { return instance.plant.combustible; }
            set
            {
                instance.plant.combustible = value;
            }
        }
        /// <summary>
        /// Derived from the stored DATE on each read; RecordingDate below gives the raw struct.
        /// </summary>
        public override System.DateTime Datetime => instance.plant.date.ToDateTime();

        public override DATE RecordingDate { get => instance.plant.date; set => this.instance.plant.date = value; }
        public override byte[] ToRawByte()
        {
            // Serializes the current struct state through the base class helper using the RECORD
            // layout.
            return base.ToRawByte<K0DataStructs.RECORD>(instance);
        }

        public override MemorySlotLib Copy()
        {
            // Round-tripping through the bytes gives the clone its own decoded struct. The samples
            // are then copied one by one with Sample.Copy, since the byte constructor rebuilds
            // only the struct.
            Record clon = new K0Record(ToRawByte());
            foreach (Sample it in Samples)
            {
                clon.Samples.Add(it.Copy());
            }
            return clon;
        }

        /// <summary>
        /// Equal only to another K0Record, so a different Record subclass returns false. It
        /// compares number, altitude, date, time, fuel index, Analyses and every text field, the
        /// text with string.CompareTo, which is culture-sensitive. Version, VersionPlant and RHAir
        /// are not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj != null)
            {
                Record temp = obj as Record;
                if (temp != null)
                {
                    K0Record compare = obj as K0Record;
                    if (compare == null)
                        return false;
                    return Number == compare.Number &&
                        AltitudeRaw == compare.AltitudeRaw && Date.CompareTo(compare.Date) == 0 && Time.CompareTo(compare.Time) == 0 &&
                        FuelIndex.CompareTo(compare.FuelIndex) == 0 && Analyses == compare.Analyses &&
                        Client.CompareTo(compare.Client) == 0 && ClientAddr1.CompareTo(compare.ClientAddr1) == 0 && ClientAddr2.CompareTo(compare.ClientAddr2) == 0 && ClientAddr3.CompareTo(compare.ClientAddr3) == 0 && ClientTel.CompareTo(compare.ClientTel) == 0 &&
                        Burner.CompareTo(compare.Burner) == 0 && BurnerAddr1.CompareTo(compare.BurnerAddr1) == 0 && BurnerAddr2.CompareTo(compare.BurnerAddr2) == 0 && BurnerAddr3.CompareTo(compare.BurnerAddr3) == 0 && BurnerTel.CompareTo(compare.BurnerTel) == 0 &&
                        Operator.CompareTo(compare.Operator) == 0 &&
                        Meter0.CompareTo(compare.Meter0) == 0 && Meter1.CompareTo(compare.Meter1) == 0 && Meter2.CompareTo(compare.Meter2) == 0 && Meter3.CompareTo(compare.Meter3) == 0;
                }
            }
            return false;
        }

        /// <summary>
        /// Accepts any Record type and leaves Number, Date, Time and Analyses out of the check, so
        /// two records with the same plant details match even when numbered or timed differently.
        /// </summary>
        public override bool EqualsDB(Record compare)
        {
            if (compare != null)
            {
                return AltitudeRaw == compare.AltitudeRaw &&
                        FuelIndex.CompareTo(compare.FuelIndex) == 0 &&
                        Client.CompareTo(compare.Client) == 0 && ClientAddr1.CompareTo(compare.ClientAddr1) == 0 && ClientAddr2.CompareTo(compare.ClientAddr2) == 0 && ClientAddr3.CompareTo(compare.ClientAddr3) == 0 && ClientTel.CompareTo(compare.ClientTel) == 0 &&
                        Burner.CompareTo(compare.Burner) == 0 && BurnerAddr1.CompareTo(compare.BurnerAddr1) == 0 && BurnerAddr2.CompareTo(compare.BurnerAddr2) == 0 && BurnerAddr3.CompareTo(compare.BurnerAddr3) == 0 && BurnerTel.CompareTo(compare.BurnerTel) == 0 &&
                        Operator.CompareTo(compare.Operator) == 0 &&
                        Meter0.CompareTo(compare.Meter0) == 0 && Meter1.CompareTo(compare.Meter1) == 0 && Meter2.CompareTo(compare.Meter2) == 0 && Meter3.CompareTo(compare.Meter3) == 0;
            }
            return false;
        }

        public override bool Compatible(e_AnalyzerType family, byte recordVersion, byte plantVersion)
        {
            // True only when family is K0 and both the record and plant versions match. For
            // example, K0 with a matching record version but another plant version gives false.
            if (family == e_AnalyzerType.K0)
            {
                if (Version == recordVersion)
                    return VersionPlant == plantVersion;
            }
            return false;
        }
    }
}
