/*
 * Holds the version data reported by a connected device and checks it against the K2 build's
 * constants. Objects are built from raw bytes, or rebuilt during .NET serialization from the
 * "instance" byte array. Validation runs its checks in a fixed order and returns the first failure
 * category: protocol version, then manufacturer, then dealer, then structure versions. FamilyRoot
 * and Dealer cast single fields of the parsed data to their enums, and Copy makes a new object
 * from the serialized bytes.
 */
using System;
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.Data.Utils;
using MITEVEX.VCom;

namespace EllaLio.Core.K2.Data.Analyzer
{
    [Serializable]
    public class K2VComVersionDataT : VComVersionDataT, System.Runtime.Serialization.ISerializable
    {
        public static readonly string PRODUCT_CODE = "Ka";
        public K2VComVersionDataT(byte[] rawData) : base(rawData) { }

        /// <summary>
        /// The serialization constructor expects the SerializationInfo to hold the raw struct bytes
        /// under the key "instance".
        /// </summary>
        public K2VComVersionDataT(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
        {
            byte[] fieldValue = (byte[])info.GetValue("instance", typeof(byte[]));
            instance = FromRawByte<DataStructs.VCOM_VERSION_DATA_T>(fieldValue);
        }

        public override e_VersionDataValidation Validation
        {
            get
            {
                // NO_ERROR is returned only when every check below passes. Each failing check
                // returns at once, so a device with a wrong protocol version reports
                // PROTOCOL_VERSION even if its manufacturer data is also wrong.
                e_VersionDataValidation valid = e_VersionDataValidation.NO_ERROR;

                // Protocol version
                if (instance.vcom_protocol_version_major != Core.Communication.Commands.PROTOCOL_MAJOR || instance.vcom_protocol_version_minor != Core.Communication.Commands.PROTOCOL_MINOR)
                {
                    valid = e_VersionDataValidation.PROTOCOL_VERSION;
                    return valid;
                }

                // Manufacturing code
                if (System.Array.IndexOf(LibConstants.ACCEPTED_CONFS, instance.cfg_type_manuf) == -1)
                {
                    valid = e_VersionDataValidation.MANUFACTURER;
                    return valid;
                }
                else if (instance.cfg_manuf_pattern != K2Constants.PATTERN)
                {
                    valid = e_VersionDataValidation.MANUFACTURER;
                    return valid;
                }

                // Dealer code
                if (System.Array.IndexOf(LibConstants.ACCEPTED_CONFS, instance.cfg_type_deal) == -1)
                {
                    valid = e_VersionDataValidation.DEALER;
                    return valid;
                }
                else if (instance.cfg_deal_pattern != K2Constants.PATTERN)
                {
                    valid = e_VersionDataValidation.DEALER;
                    return valid;
                }

                // Struct versions
                if (instance.cfg_user_version != K2Constants.USER_CFG_VERSION ||
                    instance.alarm_version != K2Constants.ALARM_VERSION ||
                    instance.maintenance_version != K2Constants.MAINTENANCE_VERSION ||
                    instance.combustible_version != K2Constants.COMB_VERSION ||
                    instance.calibration_version != K2Constants.CALIB_VERSION ||
                    instance.plant_version != K2Constants.PLANT_VERSION ||
                    instance.analysis_version != K2Constants.ANALYSIS_VERSION ||
                    instance.calculation_version != K2Constants.CALCULATION_VERSION ||
                    instance.dataout_version != K2Constants.DATA_OUTPUT_VERSION ||
                    instance.record_version != K2Constants.RECORD_VERSION ||
                    instance.sample_version != K2Constants.SAMPLE_VERSION
                    )
                {
                    valid = e_VersionDataValidation.VERSION;
                    return valid;
                }
                return valid;
            }
        }

        public override PRODUCT_FAMILY_ENUM FamilyRoot
        {
            get
            {
                // The product-family field of the manufacturer configuration is cast straight to
                // the enum, with no range check.
                return (PRODUCT_FAMILY_ENUM)instance.cfg_type_manuf.product_family;
            }
        }

        public override DEALER_ENUM Dealer
        {
            get
            {
                return (DEALER_ENUM)instance.cfg_type_deal.dealer;
            }
        }

        public override VComVersionDataT Copy()
        {
            // The copy is made by serializing this object and parsing the bytes into a new one.
            VComVersionDataT copy = new K2VComVersionDataT(ToRawByte());
            return copy;
        }
    }
}
