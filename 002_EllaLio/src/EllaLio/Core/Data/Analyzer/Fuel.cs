/*
 * Wraps a COMBUSTIBLE struct parsed from raw bytes and exposes its fields three ways: raw M64RAW
 * properties, m64 views, and display strings that go blank when the record counts as empty.
 * Setters for the name, phase and numeric fields call Update, which recomputes the struct's crc16
 * over the first 254 bytes of its raw image, so the checksum follows those edits. ISerializable
 * stores the whole struct as one byte array under "value", and the serialization constructor
 * parses it back through the same FromRawByte path as the byte-array constructor. FuelLib is the
 * abstract base: it looks fuels up by number in a list, marks numbers 32 and above as editable,
 * and requires Copy and ToRawByte.
 */
using EllaLio.Core.Communication;
using EllaLio.Core.Data.Utils;
using MITEVEX.Lang.Core;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using static EllaLio.Core.Data.Analyzer.DataStructs;
using MITEVEX.Lang;

namespace EllaLio.Core.Data.Analyzer
{
    /// <summary>
    /// Object-oriented interface for combustible data objects.
    /// CAVEAT:
    /// Deserialization constructor created so the serialization of propertygrid combo selected item (which is Fuel object) is set right during deserialization.
    /// </summary>
    [Serializable]
    public class Fuel : FuelLib, ISerializable
    {
        /// <summary>
        /// The only state of a Fuel; every property reads or writes this struct, and ToRawByte
        /// serializes it whole.
        /// </summary>
        private COMBUSTIBLE _combustible;

        public Fuel(byte[] rawData) => this._combustible = FromRawByte<COMBUSTIBLE>(rawData);
        /// <summary>
        /// Starts from a 256-byte zeroed buffer and sets only Number; Number's setter does not call
        /// Update, so crc16 keeps whatever the zero buffer parsed to.
        /// </summary>
        public static Fuel FromEmpty(byte number) => new Fuel(new byte[256]) { Number = number };
        public Fuel(ref COMBUSTIBLE i) => this._combustible = i;

        /// <summary>
        /// Counterpart of GetObjectData: the "value" key and byte layout must stay in step with it.
        /// </summary>
        public Fuel(SerializationInfo info, StreamingContext ctxt)
        {
            var bytes = (byte[])info.GetValue("value", typeof(byte[]));
            this._combustible = FromRawByte<COMBUSTIBLE>(bytes);
        }

        /// <summary>
        /// A record is treated as empty when its name is null or whitespace, or when Pattern is
        /// 0xFF; all the display strings below then return "".
        /// </summary>
        public bool IsEmpty => string.IsNullOrWhiteSpace(Name) || Pattern == 0xFF;
        public override byte Number { get => this._combustible.number; set => this._combustible.number = value; }
        /// <summary>
        /// The setter writes the text into the fixed name field through SetString4Class with a 255
        /// limit, then recomputes crc16.
        /// </summary>
        public override string Name { get => this._combustible.name.GetString4Class(); set { HexUtils.SetString4Class(value, this._combustible.name, 255); Update(); } }
        /// <summary>
        /// Display strings format through m64 only for non-empty records; A2 has no display
        /// counterpart.
        /// </summary>
        public string A1s => IsEmpty ? "" : new m64(this._combustible.A1).ToString();
        public string Bs => IsEmpty ? "":new m64(this._combustible.B).ToString();
        public string CO2ts => IsEmpty ? "" : new m64(this._combustible.CO2t).ToString();
        public string LHVs => IsEmpty ? "" : new m64(this._combustible.LHV).ToString();
        public string HHVs => IsEmpty ? "" : new m64(this._combustible.HHV).ToString();
        public string MAirs => IsEmpty ? "" : new m64(this._combustible.m_air).ToString();
        public string MH2Os => IsEmpty ? "" : new m64(this._combustible.m_H2O).ToString();
        public string VgasDrys => IsEmpty ? "" : new m64(this._combustible.Vgas_dry).ToString();
        public string Rhos => IsEmpty ? "" : new m64(this._combustible.rho).ToString();
        /// <summary>
        /// Linear search of Phases for the stored phase, returning its translated text, or "" when
        /// empty or when no entry matches.
        /// </summary>
        public string Phasei18
        {
            get
            {
                if (IsEmpty) return "";
                foreach(var phase in Phases)
                {
                    if (phase.Enum == this._combustible.phase) return phase.Trans;
                }
                return "";
            }
        }
        /// <summary>
        /// Pattern and Version, like Number, change the struct without calling Update, so crc16 is
        /// not refreshed by these setters.
        /// </summary>
        public byte Pattern { get => this._combustible.pattern; set => this._combustible.pattern = value; }
        public byte Version { get => this._combustible.version; set => this._combustible.version = value; }
        /// <summary>
        /// Each raw setter stores the value and then recomputes crc16 through Update.
        /// </summary>
        public M64RAW CO2t { get => this._combustible.CO2t; set { this._combustible.CO2t = value; Update(); } }
        public M64RAW A1 { get => this._combustible.A1; set { this._combustible.A1 = value; Update(); } }
        public M64RAW A2 { get => this._combustible.A2; set { this._combustible.A2 = value; Update(); } }
        public M64RAW B { get => this._combustible.B; set { this._combustible.B = value; Update(); } }
        public M64RAW LHV { get => this._combustible.LHV; set { this._combustible.LHV = value; Update(); } }
        public M64RAW HHV { get => this._combustible.HHV; set { this._combustible.HHV = value; Update(); } }
        public M64RAW MH2O { get => this._combustible.m_H2O; set { this._combustible.m_H2O = value; Update(); } }
        public M64RAW MAir { get => this._combustible.m_air; set { this._combustible.m_air = value; Update(); } }
        public M64RAW VgasDry { get => this._combustible.Vgas_dry; set { this._combustible.Vgas_dry = value; Update(); } }
        public M64RAW Rho { get => this._combustible.rho; set { this._combustible.rho = value; Update(); } }

        public override COMB_PHASE_ENUM Phase { get => this._combustible.phase; set { this._combustible.phase = value; Update(); } }

        /// <summary>
        /// These m64 views are not guarded by IsEmpty and wrap the raw field even for empty
        /// records.
        /// </summary>
        public m64 M64A1 => new m64(this._combustible.A1);
        public m64 M64A2 => new m64(this._combustible.A2);
        public m64 M64B => new m64(this._combustible.B);
        public m64 M64CO2T => new m64(this._combustible.CO2t);
        public m64 M64LHV => new m64(this._combustible.LHV);
        public m64 M64HHV => new m64(this._combustible.HHV);
        public m64 M64MH20 => new m64(this._combustible.m_H2O);
        public m64 M64MAIR => new m64(this._combustible.m_air);
        public m64 M64VGasDry => new m64(this._combustible.Vgas_dry);
        public m64 M64Rho => new m64(this._combustible.rho);

        /// <summary>
        /// The bytes include the current crc16 as last set by Update or as parsed.
        /// </summary>
        public override byte[] ToRawByte() => ToRawByte(_combustible);

        /// <summary>
        /// The copy is a new Fuel parsed from this instance's raw bytes, so it has its own struct
        /// field.
        /// </summary>
        public override FuelLib Copy() => new Fuel(ToRawByte());

        public void GetObjectData(SerializationInfo info, StreamingContext ctxt) => info.AddValue("value", ToRawByte());

        /// <summary>
        /// Reads the raw image once, keeps its first 254 bytes and stores their CRC (CRC_FLASH_DATA
        /// variant) in crc16; Array.Copy throws if the raw image is shorter than 254 bytes.
        /// </summary>
        private void Update()
        {
            byte[] bytes = new byte[254];
            Array.Copy(ToRawByte(), bytes, bytes.Length);
            this._combustible.crc16 = CommunicationUtils.CalcCRC(bytes, CommunicationUtils.CRC_FLASH_DATA);
        }

        /// <summary>
        /// Builds a new three-entry list on each access, fetching translations at that moment, so
        /// callers see the current language.
        /// </summary>
        public static List<EnumTrans<COMB_PHASE_ENUM>> Phases
        {
            get
            {
                return new List<EnumTrans<COMB_PHASE_ENUM>>(){
                    new EnumTrans<COMB_PHASE_ENUM>(){ Enum = COMB_PHASE_ENUM.COMB_GAS, Trans = LanguageManager.Instance.GetTranslation("COMB_GAS")},
                    new EnumTrans<COMB_PHASE_ENUM>(){ Enum = COMB_PHASE_ENUM.COMB_LIQ, Trans = LanguageManager.Instance.GetTranslation("COMB_LIQ")},
                    new EnumTrans<COMB_PHASE_ENUM>(){ Enum = COMB_PHASE_ENUM.COMB_OIL, Trans = LanguageManager.Instance.GetTranslation("COMB_OIL")}
                };
            }
        }
    }

    /// <summary>
    /// Object-oriented base class interface for combustible data objects
    /// </summary>
    public abstract class FuelLib : VComBindable
    {
        /// <summary>
        /// Fuel implements these three over its COMBUSTIBLE struct.
        /// </summary>
        public abstract string Name { get; set; }
        public abstract byte Number { get; set; }
        public abstract COMB_PHASE_ENUM Phase { get; set; }

        /// <summary>
        /// Linear scan returning the first fuel whose Number matches, so with duplicates the
        /// earliest wins; a null list or no match gives null.
        /// </summary>
        public static FuelLib FuelByNumber(byte number0based, List<FuelLib> fuels)
        {
            if(fuels != null)
            {
                foreach(var fuel in fuels)
                {
                    if(fuel.Number == number0based)
                    {
                        return fuel;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null when no fuel has that number, through the null-conditional on the lookup.
        /// </summary>
        public static string FuelDescription(byte number0based, List<FuelLib> fuels) => FuelByNumber(number0based,fuels)?.Name;

        /// <summary>
        /// Numbers 0 to 31 are read-only; 32 to 255 are editable.
        /// </summary>
        public bool Editable => Number >= 32;

        /// <summary>
        /// Display text is the name, so a list or combo shows fuels by name.
        /// </summary>
        public override string ToString() => Name;

        public abstract FuelLib Copy();

        public abstract byte[] ToRawByte();

    }
}
