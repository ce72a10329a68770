/*
 * Wraps a VCOM_VERSION_SYSTEM_T struct holding hardware, firmware, bootloader and product-code
 * data. The struct is built from zeroed defaults, from raw bytes through VComBindable, or from
 * serialized data. Struct-valued properties read and write the fields directly, and the S-suffixed
 * properties turn byte arrays into strings through HexUtils. Serialization and Copy both pass
 * through the marshalled byte form.
 */
using System;
using System.Runtime.Serialization;
using EllaLio.Core.Data.Utils;
using static EllaLio.Core.Data.Analyzer.DataStructs;


namespace EllaLio.Core.Data.Analyzer
{
    [Serializable]
    public class VComVersionSystemT : VComBindable, ISerializable
    {
        private DataStructs.VCOM_VERSION_SYSTEM_T _instance;

        /// <summary>
        /// Gives every array field a zero-filled array of fixed size instead of null: 2 spare
        /// bytes, 5 version and 7 protocol bytes for both firmware and bootloader, and a 12-byte
        /// product code.
        /// </summary>
        public VComVersionSystemT()
        {
            _instance = new VCOM_VERSION_SYSTEM_T()
            {
                hardware = new VERSION_HW
                {
                    mother_board = 0,
                    cpu_board = 0
                },

                free_0 = new byte[2],

                firmware = new VERSION_FW
                {
                    version = new byte[5],
                    protocol = new byte[7],
                    crc = 0
                },
                bootloader = new VERSION_FW
                {
                    version = new byte[5],
                    protocol = new byte[7],
                    crc = 0
                },
                product_code = new byte[12]
            };
        }

        /// <summary>
        /// Null or empty rawData yields a default struct.
        /// </summary>
        public VComVersionSystemT(byte[] rawData) => _instance = FromRawByte<VCOM_VERSION_SYSTEM_T>(rawData);

        /// <summary>
        /// Reads back the byte array that GetObjectData stored under the field's name.
        /// </summary>
        public VComVersionSystemT(SerializationInfo info, StreamingContext ctxt)
            => _instance = FromRawByte<VCOM_VERSION_SYSTEM_T>(
                (byte[])info.GetValue(nameof(_instance), typeof(byte[])));

        public DataStructs.VERSION_HW Hardware
        {
            get => _instance.hardware;
            set => _instance.hardware = value;
        }

        public DataStructs.VERSION_FW Firmware
        {
            get => _instance.firmware;
            set => _instance.firmware = value;
        }

        public DataStructs.VERSION_FW Bootloader
        {
            get => _instance.bootloader;
            set => _instance.bootloader = value;
        }

        public string FirmwareS => HexUtils.GetString4Class(_instance.firmware.version);

        public string FirmwareProtoS => HexUtils.GetString4Class(_instance.firmware.protocol);

        public string BootloaderS => HexUtils.GetString4Class(_instance.bootloader.version);
        public string BootloaderProtoS => HexUtils.GetString4Class(_instance.bootloader.protocol);

        public string ProductCodeS => HexUtils.GetString4Class(_instance.product_code);

        /// <summary>
        /// The getter returns the array held inside the struct, so writing to its elements changes
        /// this object.
        /// </summary>
        public byte[] ProductCode
        {
            get => _instance.product_code;
            set => _instance.product_code = value;
        }

        public byte[] ToRawByte()
            => ToRawByte(_instance);

        /// <summary>
        /// Round-trips through marshalled bytes, so the copy gets its own arrays and later changes
        /// to either object do not reach the other.
        /// </summary>
        public VComVersionSystemT Copy() => new VComVersionSystemT(ToRawByte());


        /// <summary>
        /// The key comes from nameof, matching the deserializing constructor, so renaming the field
        /// changes the stored key.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
            => info.AddValue(nameof(_instance), ToRawByte());
    }
}
