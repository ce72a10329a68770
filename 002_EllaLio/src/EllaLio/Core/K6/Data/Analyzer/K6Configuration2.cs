/*
 * Wraps one K6DataStructs.CONFIGURATION_2 struct and exposes its fields as properties, most of
 * them overrides of Configuration02. The struct is filled in one of three ways: with fixed
 * defaults, from a byte array through FromRawByte, or from a serialization entry holding such an
 * array. Every property reads and writes the struct in place. ToRawByte turns the current struct
 * back into bytes, and Copy feeds those bytes to the byte-array constructor.
 */
using System;
using EllaLio.Core.Data.Utils;
using EllaLio.Core.Data.Analyzer;
using static EllaLio.Core.Data.Analyzer.DataStructs;
using MITEVEX.Utility.Core;
using System.Runtime.Serialization;

namespace EllaLio.Core.K6.Data.Analyzer
{
    [Serializable]
    public class K6Configuration2 : Configuration02, ISerializable
    {
        #region Fields

        /// <summary>
        /// The instance's only state. Because it is a struct stored in a field, property setters
        /// change it in place, and the next ToRawByte call sees those changes.
        /// </summary>
        K6DataStructs.CONFIGURATION_2 _configuration_2;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Builds a blank record: pattern 0xAA, product family ASW, and dealer and trademark 0xff.
        /// Each text array is a run of 0xff bytes closed by one zero byte. For example, each
        /// password array is five bytes (four 0xff then 0) and the serial number is nine (eight
        /// 0xff then 0). The fields from gas_position to ndir are zero, and free_2 is 169 zero
        /// bytes. int_printer_off is not set here and keeps the struct's default.
        /// </summary>
        public K6Configuration2()
        {
            _configuration_2.pattern = 0xAA;
            _configuration_2.type.product_family = PRODUCT_FAMILY_ENUM.ASW;
            _configuration_2.type.dealer = _configuration_2.type.trademark = 0xff;
            _configuration_2.password_calib_standard = new byte[] { 0xff, 0xff, 0xff, 0xff, 0 };
            _configuration_2.password_calib_gas = new byte[] { 0xff, 0xff, 0xff, 0xff, 0 };
            _configuration_2.sernum = new byte[] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0 };
            _configuration_2.model = new byte[] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0 };
            _configuration_2.gas_position = 0;
            _configuration_2.standard = _configuration_2.dilutor = _configuration_2.evalv_flue = _configuration_2.evalv_press = _configuration_2.bluetooth = 0;
            _configuration_2.PlowInt = _configuration_2.PlowExt = _configuration_2.Iion = _configuration_2.std_type = _configuration_2.pitot = _configuration_2.peltier = 0;
            _configuration_2.ndir = 0;
            _configuration_2.free_2 = new byte[169];
        }

        /// <summary>
        /// Decodes bytes such as ToRawByte returns. Copy depends on this, and both use
        /// CONFIGURATION_2 as the type argument, so a change to one needs the same change to the
        /// other.
        /// </summary>
        public K6Configuration2(byte[] rawData)
        {
            _configuration_2 = FromRawByte<K6DataStructs.CONFIGURATION_2>(rawData);
        }

        /// <summary>
        /// The entry named _configuration_2 must hold a byte[], since the explicit cast throws
        /// InvalidCastException for any other type. It is then decoded as in the byte-array
        /// constructor.
        /// </summary>
        public K6Configuration2(SerializationInfo info, StreamingContext ctxt)
        {
            byte[] rawData = (byte[])info.GetValue("_configuration_2", typeof(byte[]));
            _configuration_2 = FromRawByte<K6DataStructs.CONFIGURATION_2>(rawData);
        }

        #endregion Constructors

        #region Properties

        public override byte Pattern
        {
            get => _configuration_2.pattern;
            set => _configuration_2.pattern = value;
        }
        public override CONFIGURATION_TYPE Type
        {
            get => _configuration_2.type;
            set => _configuration_2.type = value;
        }

        /// <summary>
        /// The text properties go through HexUtils on the struct's byte arrays. The setters pass
        /// 0xff, the same byte the default constructor fills these arrays with.
        /// </summary>
        public override string PasswordCalibStandard
        {
            get => HexUtils.GetString4Class(_configuration_2.password_calib_standard);
            set => HexUtils.SetString4Class(value, _configuration_2.password_calib_standard, 0xff);
        }

        public override string PasswordCalibGas
        {
            get => HexUtils.GetString4Class(_configuration_2.password_calib_gas);
            set => HexUtils.SetString4Class(value, _configuration_2.password_calib_gas, 0xff);
        }

        public override string Sernum
        {
            get => HexUtils.GetString4Class(_configuration_2.sernum);
            set => HexUtils.SetString4Class(value, _configuration_2.sernum, 0xff);
        }

        public override string Model
        {
            get => HexUtils.GetString4Class(_configuration_2.model);
            set => HexUtils.SetString4Class(value, _configuration_2.model, 0xff);
        }

        public override ushort GasPosition
        {
            get => _configuration_2.gas_position;
            set => _configuration_2.gas_position = value;
        }

        public override byte Standard
        {
            get => _configuration_2.standard;
            set => _configuration_2.standard = value;
        }

        public override byte Dilutor
        {
            get => _configuration_2.dilutor;
            set => _configuration_2.dilutor = value;
        }

        public override byte EvalvFlue
        {
            get => _configuration_2.evalv_flue;
            set => _configuration_2.evalv_flue = value;
        }

        public override byte EvalvPress
        {
            get => _configuration_2.evalv_press;
            set => _configuration_2.evalv_press = value;
        }

        public override byte Bluetooth
        {
            get => _configuration_2.bluetooth;
            set => _configuration_2.bluetooth = value;
        }

        public override byte PlowInt
        {
            get => _configuration_2.PlowInt;
            set => _configuration_2.PlowInt = value;
        }

        public override byte PlowExt
        {
            get => _configuration_2.PlowExt;
            set => _configuration_2.PlowExt = value;
        }

        public override byte Iion
        {
            get => _configuration_2.Iion;
            set => _configuration_2.Iion = value;
        }

        public override byte StdType
        {
            get => _configuration_2.std_type;
            set => _configuration_2.std_type = value;
        }

        public override byte Pitot
        {
            get => _configuration_2.pitot;
            set => _configuration_2.pitot = value;
        }

        /// <summary>
        /// Peltier, NDIR and InternalPrinterOff are declared without override, so a call through a
        /// Configuration02 reference does not dispatch to them.
        /// </summary>
        public byte Peltier
        {
            get => _configuration_2.peltier;
            set => _configuration_2.peltier = value;
        }

        public byte NDIR
        {
            get => _configuration_2.ndir;
            set => _configuration_2.ndir = value;
        }

        public byte InternalPrinterOff
        {
            get => _configuration_2.int_printer_off;
            set => _configuration_2.int_printer_off = value;
        }

        #endregion Properties
        
        /// <summary>
        /// Encodes the struct as it stands now, including changes made through the setters.
        /// </summary>
        public override byte[] ToRawByte()
        {
            return ToRawByte<K6DataStructs.CONFIGURATION_2>(_configuration_2);
        }

        /// <summary>
        /// Round-trips through ToRawByte and the byte-array constructor, so the new object builds
        /// its own struct from bytes instead of sharing this instance.
        /// </summary>
        public override Configuration02 Copy()
        {
            return new K6Configuration2(ToRawByte());
        }
    }
}
