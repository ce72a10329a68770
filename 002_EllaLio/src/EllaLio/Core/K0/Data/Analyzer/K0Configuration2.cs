/*
 * Wraps the CONFIGURATION_2 binary record behind the Configuration02 property set. Its fields and
 * defaults match the CONFIGURATION_0 wrapper, except that the reserved array is free_2. An
 * instance is built blank, parsed from bytes, or restored from serialization data. Properties then
 * map one to one onto record fields, and ToRawByte emits the whole record, which Copy feeds back
 * through the byte-array constructor.
 */
using System;
using EllaLio.Core.Data;
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.Data.Utils;
using System.Runtime.Serialization;
using static EllaLio.Core.Data.Analyzer.DataStructs;
using static EllaLio.Core.K0.Data.Analyzer.K0DataStructs;

namespace EllaLio.Core.K0.Data.Analyzer
{

    [Serializable]
    public class K0Configuration2 : Configuration02, ISerializable
    {

        /// <summary>
        /// Holds all state. Properties write straight into it, so ToRawByte always reflects the
        /// latest sets.
        /// </summary>
        CONFIGURATION_2 config;

        /// <summary>
        /// Blank record: the 0xFF-filled text buffers of 5, 5, 9 and 25 bytes each end in a 0x00
        /// byte, numeric settings are zero, and free_2 gets 171 bytes. These lengths bound what the
        /// string setters can store, because those setters fill these same arrays.
        /// </summary>
        public K0Configuration2()
        {
            config.pattern = (byte)0xAA;
            config.password_calib_standard = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0x00 };
            config.password_calib_gas = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0x00 };
            config.sernum = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0x00 };
            config.model = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0x00 };
            config.standard = config.dilutor = config.evalv_flue = config.evalv_press = config.bluetooth = 0;
            config.gas_position = 0;
            config.PlowInt = config.PlowExt = config.Iion = config.std_type = config.pitot = 0;
            config.free_2 = new byte[171];
        }

        /// <summary>
        /// Expects bytes laid out as CONFIGURATION_2; passing a CONFIGURATION_0 image here depends
        /// on FromRawByte accepting that layout.
        /// </summary>
        public K0Configuration2(byte[] rawData)
        {
            config = FromRawByte<CONFIGURATION_2>(rawData);
        }

        public K0Configuration2(SerializationInfo info, StreamingContext ctxt)
        {
            // Restores from a single byte array under SERIALIZATION_KEY; a different key or stored
            // type makes GetValue fail.
            byte[] dataBuffer = (byte[])info.GetValue("SERIALIZATION_KEY", typeof(byte[]));
            config = FromRawByte<CONFIGURATION_2>(dataBuffer);
        }

        public override byte Pattern
        {
            get => config.pattern;
            set => config.pattern = value;
        }

        public override CONFIGURATION_TYPE Type
        {
            get => config.type;
            set => config.type = value;
        }

        /// <summary>
        /// Strings are converted by HexUtils in both directions. The setter reuses the current
        /// array, so its size stays as set at construction or parsing.
        /// </summary>
        public override string PasswordCalibStandard
        {
            get => HexUtils.GetString4Class(config.password_calib_standard);
            set => HexUtils.SetString4Class(value, config.password_calib_standard, 255);
        }

        public override string PasswordCalibGas
        {
            get => HexUtils.GetString4Class(config.password_calib_gas);
            set => HexUtils.SetString4Class(value, config.password_calib_gas, 255);
        }

        public override string Sernum
        {
            get => HexUtils.GetString4Class(config.sernum);
            set => HexUtils.SetString4Class(value, config.sernum, 255);
        }

        public override string Model
        {
            get => HexUtils.GetString4Class(config.model);
            set => HexUtils.SetString4Class(value, config.model, 255);
        }

        /// <summary>
        /// The one ushort among these settings; the other numeric properties are single bytes.
        /// </summary>
        public override ushort GasPosition
        {
            get => config.gas_position;
            set => config.gas_position = value;
        }

        public override byte Standard
        {
            get => config.standard;
            set => config.standard = value;
        }

        public override byte Dilutor
        {
            get => config.dilutor;
            set => config.dilutor = value;
        }

        public override byte EvalvFlue
        {
            get => config.evalv_flue;
            set => config.evalv_flue = value;
        }

        public override byte EvalvPress
        {
            get => config.evalv_press;
            set => config.evalv_press = value;
        }

        public override byte Bluetooth
        {
            get => config.bluetooth;
            set => config.bluetooth = value;
        }

        public override byte PlowInt
        {
            get => config.PlowInt;
            set => config.PlowInt = value;
        }

        public override byte PlowExt
        {
            get => config.PlowExt;
            set => config.PlowExt = value;
        }

        public override byte Iion
        {
            get => config.Iion;
            set => config.Iion = value;
        }

        public override byte StdType
        {
            get => config.std_type;
            set => config.std_type = value;
        }

        public override byte Pitot
        {
            get => config.pitot;
            set => config.pitot = value;
        }

        /// <summary>
        /// Declared without override, so only code holding a K0Configuration2 reference sees it.
        /// </summary>
        public byte InternalPrinterOff
        {
            get => config.int_printer_off;
            set => config.int_printer_off = value;
        }

        public override byte[] ToRawByte()
        {
            return ToRawByte(config);
        }

        /// <summary>
        /// Builds the copy from ToRawByte output rather than from field-by-field assignment.
        /// </summary>
        public override Configuration02 Copy()
        {
            return new K0Configuration2(ToRawByte());
        }

    }

}
