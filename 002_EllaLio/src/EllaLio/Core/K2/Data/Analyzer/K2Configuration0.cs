/*
 * Holds a K2 configuration record of type CONFIGURATION_0 and maps its fields onto the
 * Configuration02 base. The parameterless constructor fills the record with defaults. The record
 * can also be parsed from bytes, or from a byte array stored under the key data in serialization
 * info. Text fields are fixed byte arrays read and written through HexUtils, and other fields pass
 * straight through. ToRawByte serializes the record for writing or copying.
 */
namespace EllaLio.Core.K2.Data.Analyzer
{
    using EllaLio.Core.Data.Analyzer;
    using EllaLio.Core.Data.Utils;
    using System;
    using System.Runtime.Serialization;

    [Serializable()]
    public class K2Configuration0 : Configuration02, ISerializable
    {
        private K2DataStructs.CONFIGURATION_0 raw;

        public K2Configuration0()
        {
            // Defaults for a blank K2 record: pattern 0xAA, the K2 family, 0xFF for trademark and
            // dealer, and zero for every option flag set below.
            this.raw.pattern = 0xAA;
            this.raw.type.product_family = PRODUCT_FAMILY_ENUM.K2;
            this.raw.type.trademark = this.raw.type.dealer = 0xFF;
            // Each text buffer is filled with 0xFF and ends in one zero byte. The sizes are 5
            // bytes for each password, 9 for the serial number and 25 for the model, and these are
            // the lengths the string setters later write into.
            this.raw.password_calib_standard = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0x00 };
            this.raw.password_calib_gas = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0x00 };
            this.raw.sernum = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0x00 };
            this.raw.model = new byte[]
            {
                0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF,
                0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0x00
            };
            this.raw.gas_position = 0;
            this.raw.standard = this.raw.dilutor = this.raw.evalv_flue = this.raw.evalv_press = this.raw.bluetooth = 0x00;
            this.raw.PlowInt = this.raw.PlowExt = this.raw.Iion = this.raw.std_type = this.raw.pitot = this.raw.peltier = 0x00;
            this.raw.ndir = this.raw.manufactured = 0x00;
            // The spare area gets 169 zero bytes, so no array field of the default record is left
            // null.
            this.raw.free_0 = new byte[169];
        }

        public K2Configuration0(byte[] rawData)
        {
            this.raw = this.FromRawByte<K2DataStructs.CONFIGURATION_0>(rawData);
        }

        public K2Configuration0(SerializationInfo info, StreamingContext ctxt)
        {
            // The serialized form must hold the record's bytes as a byte array under the key data
            // for this cast to succeed.
            var rawData = (byte[])info.GetValue("data", typeof(byte[]));
            this.raw = this.FromRawByte<K2DataStructs.CONFIGURATION_0>(rawData);
        }

        public override byte Pattern { get => this.raw.pattern; set => this.raw.pattern = value; }
        
        public override DataStructs.CONFIGURATION_TYPE Type { get => this.raw.type; set => this.raw.type = value; }

        /// <summary>
        /// The setter gets the existing array and cannot replace it, so the buffer keeps the length
        /// set when the record was built. It passes 0xFF as the fill byte, the same byte used for
        /// the defaults.
        /// </summary>
        public override string PasswordCalibStandard { get => HexUtils.GetString4Class(this.raw.password_calib_standard); set => HexUtils.SetString4Class(value, this.raw.password_calib_standard, 0xFF); }

        public override string PasswordCalibGas { get => HexUtils.GetString4Class(this.raw.password_calib_gas); set => HexUtils.SetString4Class(value, this.raw.password_calib_gas, 0xFF); }

        public override string Sernum { get => HexUtils.GetString4Class(this.raw.sernum); set => HexUtils.SetString4Class(value, this.raw.sernum, 0xFF); }

        public override string Model { get => HexUtils.GetString4Class(this.raw.model); set => HexUtils.SetString4Class(value, this.raw.model, 0xFF); }

        public override ushort GasPosition { get => this.raw.gas_position; set => this.raw.gas_position = value; }

        public override byte Standard { get => this.raw.standard; set => this.raw.standard = value; }

        public override byte Dilutor { get => this.raw.dilutor; set => this.raw.dilutor = value; }

        public override byte EvalvFlue { get => this.raw.evalv_flue; set => this.raw.evalv_flue = value; }
       
        public override byte EvalvPress { get => this.raw.evalv_press; set => this.raw.evalv_press = value; }

        public override byte Bluetooth { get => this.raw.bluetooth; set => this.raw.bluetooth = value; }

        public override byte PlowInt { get => this.raw.PlowInt; set => this.raw.PlowInt = value; }

        public override byte PlowExt { get => this.raw.PlowExt; set => this.raw.PlowExt = value; }

        public override byte Iion { get => this.raw.Iion; set => this.raw.Iion = value; }

        public override byte StdType { get => this.raw.std_type; set => this.raw.std_type = value; }

        public override byte Pitot { get => this.raw.pitot; set => this.raw.pitot = value; }

        /// <summary>
        /// Peltier, NDIR and Manufactured are not overrides, so they can be reached only through a
        /// K2Configuration0 reference.
        /// </summary>
        public byte Peltier { get => this.raw.peltier; set => this.raw.peltier = value; }

        public byte NDIR { get => this.raw.ndir; set => this.raw.ndir = value; }

        public byte Manufactured { get => this.raw.manufactured; set => this.raw.manufactured = value; }

        public override byte[] ToRawByte() => this.ToRawByte(this.raw);

        /// <summary>
        /// Copies through the byte form: ToRawByte runs first, then a fresh parse fills a new
        /// K2Configuration0.
        /// </summary>
        public override Configuration02 Copy() => new K2Configuration0(this.ToRawByte());
    }
}
