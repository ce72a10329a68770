/*
 * Wraps the version-data block read from a K1 instrument. The constructor parses the raw bytes
 * into a single K1DataStructs.VERSIONDATA value, and every property reads from that value.
 * Validation runs protocol, manufacturer, dealer, sensor and configuration checks in a fixed order
 * and returns the first category that fails. Serialization stores only the raw bytes, and
 * deserialization parses them again into the same struct.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

using EllaLio.Core.Communication;
using EllaLio.Core.Data.Analyzer;

namespace EllaLio.Core.K1.Data.Analyzer {
    /// <summary>
    /// ISerializable makes the formatter use GetObjectData and the deserialization constructor, so
    /// only the raw byte form is persisted.
    /// </summary>
    [Serializable]
    public class K1VComVersionDataT : VComBindable, ISerializable, IVersionData {
        #region K1 interface

        // 1. the instance holding the version data
        private K1DataStructs.VERSIONDATA _cti;

        /// <summary>
        /// This property returns the manufacturer configuration.
        /// </summary>
        private DataStructs.CONFIGURATION_TYPE MANUFACTURER_CONFIG {
            get {
                // A new value is built on every read from the three manufacturer fields, with
                // trademark and dealer cast to byte, so Validation compares the current struct
                // contents against LibConstants.ACCEPTED_CONFS.
                return new DataStructs.CONFIGURATION_TYPE(this._cti.manufSnFamily,
                                                          (byte)this._cti.manufTrademark,
                                                          (byte)this._cti.manufDealer);
            }
        }

        /// <summary>
        /// This property returns the dealer configuration.
        /// </summary>
        private DataStructs.CONFIGURATION_TYPE DEALER_CONFIG {
            get {
                return new DataStructs.CONFIGURATION_TYPE(this._cti.dealerSnFamily,
                                                          (byte)this._cti.dealerTrademark,
                                                          (byte)this._cti.dealerDealer);
            }
        }

        // 2. product code expected by the instrument
        public static readonly String PRODUCT_CODE = "AAB0CI-106-344-09";

        // 3. initializing ctor
        public K1VComVersionDataT(Byte[] rawData) {
            // 3.1. parse the raw data
            _cti = FromRawByte<K1DataStructs.VERSIONDATA>(rawData);
        }

        #endregion

        #region De-Serialization

        /// <summary>
        /// Deserialization ctor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="ctxt"></param>
        public K1VComVersionDataT(SerializationInfo info, StreamingContext ctxt) {
            // Reads the byte array that GetObjectData stored under the same name, then rebuilds
            // _cti by parsing it exactly as the raw-data constructor does.
            byte[] data = (byte[])info.GetValue(String.Empty, typeof(byte[]));
            _cti = FromRawByte<K1DataStructs.VERSIONDATA>(data);
        }

        public e_VersionDataValidation Validation {
            get {
                // 1. protocol control for the product version
                var protocol = _cti.vcomProtocol;
                // The expected protocol packs major into the high byte and minor into the low
                // byte, so major 2 and minor 5 give 0x0205, which is 517; the instrument's value
                // must match exactly.
                var current = (ushort)((Commands.PROTOCOL_MAJOR << 8)
                                         + Commands.PROTOCOL_MINOR);
                // The checks return on the first failure, so a protocol mismatch is reported even
                // when the later checks would also fail.
                if (protocol != current) {
                    return e_VersionDataValidation.PROTOCOL_VERSION;
                }

                // 2. manufacturer validation
                var manufacturerSupported = LibConstants.ACCEPTED_CONFS.Contains(MANUFACTURER_CONFIG);
                // Contains uses the default equality of CONFIGURATION_TYPE, so family, trademark
                // and dealer must all match one accepted entry.
                if (!manufacturerSupported) {
                    return e_VersionDataValidation.MANUFACTURER;
                }

                // 3. dealer validation
                var dealerSupported = LibConstants.ACCEPTED_CONFS.Contains(DEALER_CONFIG);
                if (!dealerSupported) {
                    return e_VersionDataValidation.DEALER;
                }

                // 4. sensor data version validation
                var sensorOk = _cti.calibSenId == K1Constants.K1_CALIB_SEN_ID
                            && _cti.calibSenCalOnSite == K1Constants.K1_CALIB_SEN_CALON;
                // Sensor mismatches and configuration mismatches both return VERSION, so a caller
                // cannot tell these two cases apart from the result.
                if (!sensorOk) {
                    return e_VersionDataValidation.VERSION;
                }

                // 5. software version validation
                var versionsOk = _cti.calibSenCalib == K1Constants.K1_CALIB_SEN_CALIB
                                 && _cti.cfgManuf == K1Constants.K1_CFG_MANUF
                                 && _cti.cfgDealer == K1Constants.K1_CFG_DEALER
                                 && _cti.cfgInstrument == K1Constants.K1_CFG_INSTRUMENT
                                 && _cti.cfgAnalysis == K1Constants.K1_CFG_ANALYSIS
                                 && _cti.cfgPrinter == K1Constants.K1_CFG_PRINTER
                                 && _cti.cfgTightness == K1Constants.K1_CFG_TIGHTNESS
                                 && _cti.cfgMemory == K1Constants.K1_CFG_MEMORY
                                 && _cti.cfgMaintenance == K1Constants.K1_CFG_MAINTENANCE
                                 && _cti.cfgInfoService == K1Constants.K1_CFG_INFO_SERVICE
                                 && _cti.cfgPitot == K1Constants.K1_CFG_PITOT
                                 && _cti.cfgBurnerPwr == K1Constants.K1_CFG_BURNER_PWR
                                 && _cti.cfgAlarm == K1Constants.K1_CFG_ALARM;
                if (!versionsOk) {
                    return e_VersionDataValidation.VERSION;
                }

                return e_VersionDataValidation.NO_ERROR;
            }
        }

        public String VComProtocolVersion {
            get {
                // The high byte becomes the major part and the low byte the minor part, so 0x0205
                // is shown as "2.5", with no zero padding on the minor part.
                return (_cti.vcomProtocol >> 8) + "." + (_cti.vcomProtocol & 0xFF);
            }
        }

        public Byte AnalysisVersion {
            get {
                return _cti.cfgAnalysis;
            }
        }

        // K1 records are kept in the memory configuration; K1 version data has no plant or calculation version
        public Byte RecordVersion {
            get {
                return _cti.cfgMemory;
            }
        }

        public Byte PlantVersion {
            get {
                return 0;
            }
        }

        public Byte CalculationVersion {
            get {
                return 0;
            }
        }

        public Byte[] ToRawByte() {
            return ToRawByte(_cti);
        }

        #endregion

        #region Serialization

        public void GetObjectData(SerializationInfo info, StreamingContext context) {
            // The byte array written here is the only data the deserialization constructor reads,
            // so the name used must stay the same on both sides.
            info.AddValue(String.Empty, ToRawByte());
        }
        #endregion

        // 1. get the product family root from the analyzer connected
        public PRODUCT_FAMILY_ENUM FamilyRoot {
            // Returns the same manufacturer family field that MANUFACTURER_CONFIG uses, while
            // Dealer reads the dealer-side dealer field.
            get { return this._cti.manufSnFamily; }
        }

        public DEALER_ENUM Dealer {
            get { return this._cti.dealerDealer; }
        }
    }
}
