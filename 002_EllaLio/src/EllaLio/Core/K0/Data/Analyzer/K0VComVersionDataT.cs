/*
 * Interprets a version block, decoded into VCOM_VERSION_DATA_T, and checks it against the protocol
 * and K0 constants. The object can be built from raw bytes or from serialization data holding the
 * same bytes under the key rawData. Validation reports the first check that fails, and Copy
 * rebuilds an equal object from the serialized bytes.
 */
using EllaLio.Core.Communication;
using EllaLio.Core.Data.Analyzer;
using static EllaLio.Core.Data.Analyzer.DataStructs;
using MITEVEX.Utility.Core;
using System;
using System.Runtime.Serialization;
namespace EllaLio.Core.K0.Data.Analyzer
{
    [Serializable()]
    public class K0VComVersionDataT : VComVersionDataT, ISerializable
    {

        public static readonly string PRODUCT_CODE = "K0";
        public K0VComVersionDataT(byte[] rawData) : base(rawData) { }

        public K0VComVersionDataT(SerializationInfo info, StreamingContext ctxt) : base()
        {
            // Expects the bytes under the name rawData; the parameterless base constructor leaves
            // instance to be filled here.
            byte[] rawData = (byte[])info.GetValue("rawData", typeof(byte[]));
            instance = FromRawByte<VCOM_VERSION_DATA_T>(rawData);
        }

        public override e_VersionDataValidation Validation
        {
            get
            {
                // Checks run in a fixed order and the first failure decides: protocol minor or
                // major, then manufacturer pattern and accepted configuration type, then dealer
                // pattern and type, then eleven section versions. For example, a correct protocol
                // with a wrong dealer pattern gives DEALER even if the versions are also wrong.
                if (instance.vcom_protocol_version_minor == Commands.PROTOCOL_MINOR)
                {
                    if (instance.vcom_protocol_version_major == Commands.PROTOCOL_MAJOR)
                    {
                        if (instance.cfg_manuf_pattern == K0Constants.PATTERN)
                        {
                            if (Array.IndexOf(LibConstants.ACCEPTED_CONFS, instance.cfg_type_manuf) != -1)
                            {
                                if (instance.cfg_deal_pattern == K0Constants.PATTERN)
                                {
                                    if (Array.IndexOf(LibConstants.ACCEPTED_CONFS, instance.cfg_type_deal) != -1)
                                    {
                                        // Any one of these eleven fields differing from its
                                        // K0Constants value yields VERSION.
                                        if (instance.cfg_user_version == K0Constants.USER_CFG_VERSION &&
                                            instance.alarm_version == K0Constants.ALARM_VERSION &&
                                            instance.maintenance_version == K0Constants.MAINTENANCE_VERSION &&
                                            instance.combustible_version == K0Constants.COMB_VERSION &&
                                            instance.calibration_version == K0Constants.CALIB_VERSION &&
                                            instance.plant_version == K0Constants.PLANT_VERSION &&
                                            instance.analysis_version == K0Constants.ANALYSIS_VERSION &&
                                            instance.calculation_version == K0Constants.CALCULATION_VERSION &&
                                            instance.dataout_version == K0Constants.DATA_OUTPUT_VERSION &&
                                            instance.record_version == K0Constants.RECORD_VERSION &&
                                            instance.sample_version == K0Constants.SAMPLE_VERSION)
                                        {
                                            return e_VersionDataValidation.NO_ERROR;
                                        }
                                        else
                                            return e_VersionDataValidation.VERSION;
                                    }
                                    else
                                        return e_VersionDataValidation.DEALER;
                                }
                                else
                                    return e_VersionDataValidation.DEALER;
                            }
                            else
                                return e_VersionDataValidation.MANUFACTURER;
                        }
                        else
                            return e_VersionDataValidation.MANUFACTURER;
                    }
                }
                // Reached only when the minor or major protocol number differs.
                return e_VersionDataValidation.PROTOCOL_VERSION;
            }
        }

        public override PRODUCT_FAMILY_ENUM FamilyRoot => instance.cfg_type_manuf.product_family;

        /// <summary>
        /// The raw dealer value is cast without a range check, so a number outside DEALER_ENUM
        /// gives an undefined enum value.
        /// </summary>
        public override DEALER_ENUM Dealer => (DEALER_ENUM)instance.cfg_type_deal.dealer;

        public override VComVersionDataT Copy()
        {
            // Round-trips through ToRawByte so the copy holds its own decoded struct.
            VComVersionDataT version = new K0VComVersionDataT(ToRawByte());
            return version;
        }
    }
}
