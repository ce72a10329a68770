/*
 * Holds the version block a K6 device reports and checks it against the protocol version,
 * configuration patterns and struct versions this library expects. It is built from raw bytes, or
 * rebuilt during deserialization from a byte array stored under a fixed key, and both paths fill
 * the same parsed instance. Validation reports the first category of mismatch it finds, and Copy
 * produces an independent instance through a raw-byte round trip.
 */
using EllaLio.Core.Data.Analyzer;
using static EllaLio.Core.Data.Analyzer.DataStructs;
using System;
using System.Runtime.Serialization;

namespace EllaLio.Core.K6.Data.Analyzer
{
    [Serializable]
    public class K6VComVersionDataT : VComVersionDataT, ISerializable
    {
        /// <summary>
        /// Product code string tied to this device family.
        /// </summary>
        public static readonly String PRODUCT_CODE = "K6";

        /// <summary>
        /// The base class parses the raw bytes into the version struct.
        /// </summary>
        public K6VComVersionDataT(byte[] rawData) : base(rawData) { }

        // Constructor de la interfaz ISerializable
        public K6VComVersionDataT(SerializationInfo info, StreamingContext ctxt)
        {
            // Deserialization path: the version block is stored as one byte array under this key
            // and parsed again into the struct.
            byte[] rawData = (byte[])info.GetValue("DC_CONNECTION_INFO", typeof(byte[]));
            instance = FromRawByte<VCOM_VERSION_DATA_T>(rawData);
        }

        public override e_VersionDataValidation Validation
        {
            get
            {
                // Checks run in a fixed order and the first failure wins, e.g. a wrong protocol
                // major together with a wrong dealer pattern returns PROTOCOL_VERSION.
                if (instance.vcom_protocol_version_major != Communication.Commands.PROTOCOL_MAJOR)
                {
                    return e_VersionDataValidation.PROTOCOL_VERSION;
                }
                if (instance.vcom_protocol_version_minor != Communication.Commands.PROTOCOL_MINOR)
                {
                    return e_VersionDataValidation.PROTOCOL_VERSION;
                }
                if (instance.cfg_manuf_pattern != K6Constants.PATTERN)
                {
                    return e_VersionDataValidation.MANUFACTURER;
                }
                // The manufacturer configuration type must appear in the accepted list;
                // Array.IndexOf returns -1 when it is absent.
                if (Array.IndexOf(LibConstants.ACCEPTED_CONFS, instance.cfg_type_manuf) == -1)
                {
                    return e_VersionDataValidation.MANUFACTURER;
                }
                if (instance.cfg_deal_pattern != K6Constants.PATTERN)
                {
                    return e_VersionDataValidation.DEALER;
                }
                if (Array.IndexOf(LibConstants.ACCEPTED_CONFS, instance.cfg_type_deal) == -1)
                {
                    return e_VersionDataValidation.DEALER;
                }
                // A mismatch in any of these eleven struct versions returns VERSION, without
                // saying which one differs.
                if (instance.cfg_user_version != K6Constants.USER_CFG_VERSION ||
                    instance.alarm_version != K6Constants.ALARM_VERSION ||
                    instance.maintenance_version != K6Constants.MAINTENANCE_VERSION ||
                    instance.combustible_version != K6Constants.COMB_VERSION ||
                    instance.calibration_version != K6Constants.CALIB_VERSION ||
                    instance.plant_version != K6Constants.PLANT_VERSION ||
                    instance.analysis_version != K6Constants.ANALYSIS_VERSION ||
                    instance.calculation_version != K6Constants.CALCULATION_VERSION ||
                    instance.dataout_version != K6Constants.DATA_OUTPUT_VERSION ||
                    instance.record_version != K6Constants.RECORD_VERSION ||
                    instance.sample_version != K6Constants.SAMPLE_VERSION)
                {
                    return e_VersionDataValidation.VERSION;
                }
                return e_VersionDataValidation.NO_ERROR;
            }
        }

        public override PRODUCT_FAMILY_ENUM FamilyRoot
        {
            // The product family comes from the manufacturer configuration type.
            get { return instance.cfg_type_manuf.product_family; }
        }

        public override DEALER_ENUM Dealer
        {
            // The dealer comes from the dealer configuration type, cast to the dealer enum.
            get { return (DEALER_ENUM)instance.cfg_type_deal.dealer; }
        }

        public override VComVersionDataT Copy()
        {
            // Copies by re-parsing the serialized bytes, so the copy does not share state with
            // this instance.
            return new K6VComVersionDataT(ToRawByte());
        }
    } //Class
} //namespace
