/*
 * Holds one tightness-test record as a fixed binary struct and exposes it as read-only values. An
 * instance is built either by parsing a byte array with FromRawByte or from an already decoded
 * struct, and rawData is assigned only in the constructors. Numeric properties return struct
 * fields directly, the M64 properties wrap stored measures in m64 objects, and the ...ToString
 * properties turn type, gas and result codes into display text, mostly through LanguageManager
 * translations. ToRawByte reverses FromRawByte, and both Copy and ISerializable round-trip through
 * it.
 */
using System;
using System.Runtime.Serialization;

namespace EllaLio.Core.Data.Analyzer
{
    /// <summary>
    /// GetObjectData and the SerializationInfo constructor replace default field serialization, so
    /// the struct is stored as a single byte array.
    /// </summary>
    [Serializable]
    public class Tightness : VComBindable, ISerializable
    {

        /// <summary>
        /// The array is parsed with the generic FromRawByte helper. Its length and layout must
        /// match DataStructs.TIGHTNESS, which is the layout ToRawByte produces.
        /// </summary>
        public Tightness(byte[] rawData)
        {
            this.rawData = this.FromRawByte<DataStructs.TIGHTNESS>(rawData);
        }

        /// <summary>
        /// Skips byte parsing and stores the given struct as the record.
        /// </summary>
        public Tightness(ref DataStructs.TIGHTNESS i)
        {
            this.rawData = i;
        }

        /// <summary>
        /// Constructor for Deserialization.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="ctxt"></param>
        public Tightness(SerializationInfo info, StreamingContext ctxt)
        {
            // The key "rawData" must match the one written in GetObjectData. Renaming either side
            // makes previously serialized data unreadable.
            byte[] a_ = (byte[])info.GetValue("rawData", typeof(byte[]));
            this.rawData = this.FromRawByte<DataStructs.TIGHTNESS>(a_);
        }

        #region Members

        /// <summary>
        /// The whole record. Every property below reads from it, and no member of this class
        /// assigns it outside the constructors.
        /// </summary>
        DataStructs.TIGHTNESS rawData;

        #endregion
        // ================





        #region Properties

        /// <summary>
        /// 
        /// </summary>
        public byte Type
        {
            get
            {
                return rawData.type;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public DataStructs.DATE Date
        {
            get
            {
                return rawData.date;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public byte Result
        {
            get
            {
                return rawData.result;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public byte GasComb 
        {
            get
            {
                return rawData.gas_comb;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public byte GasTest
        {
            get
            {
                return rawData.gas_test;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public UInt16 StabTime
        {
            get
            {
                return rawData.stab_time;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public UInt16 TestTime
        {
            get
            {
                return rawData.test_time;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public UInt16 StabCountdown
        {
            get
            {
                return rawData.stab_countdown;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public UInt16 TestCountdown
        {
            get
            {
                return rawData.test_countdown;
            }
        }


        /// <summary>
        /// 
        /// </summary>
        public byte VolType
        {
            get
            {
                return rawData.vol_type;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public m64 M64Pref
        {
            // Each read builds a fresh m64 from the stored field, and the other M64 properties
            // below work the same way.
            get
            {
                return new m64(rawData.Pref);
            }
        }


        /// <summary>
        /// 
        /// </summary>
        public m64 M64Pmin
        {
            get
            {
                return new m64(rawData.Pmin);
            }
        }


        /// <summary>
        /// 
        /// </summary>
        public m64 M64P1
        {
            get
            {
                return new m64(rawData.P1);
            }
        }


        /// <summary>
        /// 
        /// </summary>
        public m64 M64P2
        {
            get
            {
                return new m64(rawData.P2);
            }
        }


        /// <summary>
        /// 
        /// </summary>
        public m64 M64DP
        {
            get
            {
                return new m64(rawData.dP);
            }
        }


        /// <summary>
        /// 
        /// </summary>
        public m64 M64Volume
        {
            get
            {
                return new m64(rawData.volume);
            }
        }


        /// <summary>
        /// 
        /// </summary>
        public m64 M64Qtest
        {
            get
            {
                return new m64(rawData.Qtest);
            }
        }


        /// <summary>
        /// 
        /// </summary>
        public m64 M64QRef
        {
            get
            {
                return new m64(rawData.Qref);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public TIGHTNESS_PLANT_ENUM Plant
        {
            get
            {
                return rawData.plant;
            }
        }


        /// <summary>
        /// 
        /// </summary>
        public string VolumeToString
        {
            get
            {
                // Only the actuated MSC1155 test, and EN50104 in some cases, show the measured
                // volume. The other manual types return fixed strings exactly as written, with no
                // culture formatting, and any unlisted type gives an empty string.
                switch (rawData.type)
                {
                    case (byte)TIGHTNESS_TYPE_ENUM.TIGHTNESS_ACT_TEST_MSC1155: return M64Volume.ToString();
                    case (byte)TIGHTNESS_TYPE_ENUM.TIGHTNESS_MANUAL_TEST_MSC1155: return "1.2";
                    // Example: type EN50104 with vol_type equal to TIGHTNESS_MANUAL_VOLUME gives
                    // "0,35". Any other vol_type falls back to M64Volume.ToString().
                    case (byte)TIGHTNESS_TYPE_ENUM.TIGHTNESS_MANUAL_TEST_EN50104: return (rawData.vol_type == (byte)TIGHTNESS_VOLUME_TYPE_ENUM.TIGHTNESS_MANUAL_VOLUME) ? "0,35" : M64Volume.ToString();
                    case (byte)TIGHTNESS_TYPE_ENUM.TIGHTNESS_MANUAL_TEST_EN50485: return "0,35";
                    case (byte)TIGHTNESS_TYPE_ENUM.TIGHTNESS_MANUAL_TEST_ISO2680: return "0,02";
                    case (byte)TIGHTNESS_TYPE_ENUM.TIGHTNESS_MANUAL_TEST_GBT12556: return "0,18";
                    default:
                        {
                            return "";
                        }
                }
            }
        }


        /// <summary>
        /// 
        /// </summary>
        public string RegulationIsoName
        {
            get
            {
                // Maps the test type to the standard name shown with it. Both MSC1155 variants
                // give "NFPA720", and the EN50485, ISO2680 and GBT12556 cases fall through to the
                // same "EN50485" result.
                switch (rawData.type)
                {
                    case (byte)TIGHTNESS_TYPE_ENUM.TIGHTNESS_ACT_TEST_MSC1155: return "NFPA720";
                    case (byte)TIGHTNESS_TYPE_ENUM.TIGHTNESS_MANUAL_TEST_MSC1155: return "NFPA720";
                    case (byte)TIGHTNESS_TYPE_ENUM.TIGHTNESS_MANUAL_TEST_EN50104: return "EN50104";
                    case (byte)TIGHTNESS_TYPE_ENUM.TIGHTNESS_MANUAL_TEST_EN50485:
                    case (byte)TIGHTNESS_TYPE_ENUM.TIGHTNESS_MANUAL_TEST_ISO2680:
                    case (byte)TIGHTNESS_TYPE_ENUM.TIGHTNESS_MANUAL_TEST_GBT12556: return "EN50485";
                    // TIGHTNESS_MAX and unknown codes both yield an empty string.
                    case (byte)TIGHTNESS_TYPE_ENUM.TIGHTNESS_MAX: return "";
                    default:
                        {
                            return "";
                        }
                }
            }
        }


        /// <summary>
        /// 
        /// </summary>
        public string GasCombToString
        {
            get
            {
                // The translation keys are the fixed strings shown. Codes outside the three listed
                // give an empty, untranslated string.
                switch (rawData.gas_comb)
                {
                    case (byte)TIGHTNESS_GAS_COMBUSTIBLE.TIGHTNESS_NA: return MITEVEX.Lang.Core.LanguageManager.Instance.GetTranslation("N/A");
                    case (byte)TIGHTNESS_GAS_COMBUSTIBLE.TIGHTNESS_NO: return MITEVEX.Lang.Core.LanguageManager.Instance.GetTranslation("No");
                    case (byte)TIGHTNESS_GAS_COMBUSTIBLE.TIGHTNESS_YES: return MITEVEX.Lang.Core.LanguageManager.Instance.GetTranslation("Yes");
                    default:
                        {
                            return "";
                        }
                }
            }
        }


        /// <summary>
        /// 
        /// </summary>
        public string GasTestToString
        {
            get
            {
                // Only CO and H2 are mapped. Even the gas names are passed through GetTranslation
                // like the other labels.
                switch (rawData.gas_test)
                {
                    case (byte)TIGHTNESS_GAS_TYPE.TIGHTNESS_GAS_CO: return MITEVEX.Lang.Core.LanguageManager.Instance.GetTranslation("CO");
                    case (byte)TIGHTNESS_GAS_TYPE.TIGHTNESS_GAS_H2: return MITEVEX.Lang.Core.LanguageManager.Instance.GetTranslation("H2");
                    default:
                        {
                            return "";
                        }
                }
            }
        }


        /// <summary>
        /// 
        /// </summary>
        public string ResultToString
        {
            get
            {
                // The byte is cast to TIGHTNESS_RESULT_ENUM before matching, so a result code with
                // no listed case reaches the default branch and yields an empty string.
                switch ((TIGHTNESS_RESULT_ENUM)rawData.result)
                {
                    case TIGHTNESS_RESULT_ENUM.TIGHTNESS_ERROR: return MITEVEX.Lang.Core.LanguageManager.Instance.GetTranslation("Error");
                    case TIGHTNESS_RESULT_ENUM.TIGHTNESS_LOSS: return MITEVEX.Lang.Core.LanguageManager.Instance.GetTranslation("Loss");
                    case TIGHTNESS_RESULT_ENUM.TIGHTNESS_TIGHT: return MITEVEX.Lang.Core.LanguageManager.Instance.GetTranslation("Tight");
                    case TIGHTNESS_RESULT_ENUM.TIGHTNESS_COMPLIANT: return MITEVEX.Lang.Core.LanguageManager.Instance.GetTranslation("Compliant");
                    case TIGHTNESS_RESULT_ENUM.TIGHTNESS_COMPLIANT_30_DD: return MITEVEX.Lang.Core.LanguageManager.Instance.GetTranslation("Compliant_30_DD");
                    // This result alone is fetched through the LanguageManager indexer with a
                    // numeric id and a false flag, instead of GetTranslation with a text key.
                    case TIGHTNESS_RESULT_ENUM.TIGHTNESS_NOT_COMPLIANT: return MITEVEX.Lang.Core.LanguageManager.Instance[3334, false];
                    case TIGHTNESS_RESULT_ENUM.TIGHTNESS_OPERATOR: return MITEVEX.Lang.Core.LanguageManager.Instance.GetTranslation("OperatorChoice");
                    default:
                        {
                            return "";
                        }
                }
            }
        }


        #endregion
        // ================


        // ================

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public byte[] ToRawByte()
        {
            // Serializes the current struct back to bytes. The output is exactly what the
            // byte-array constructor and the deserialization constructor accept.
            return this.ToRawByte<DataStructs.TIGHTNESS>(this.rawData);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public Tightness Copy()
        {
            // Copies by a byte round trip, so the new instance is built the same way
            // deserialization builds one.
            Tightness tmp = new Tightness(this.ToRawByte());
            return tmp;
        }


        /// <summary>
        /// Required to implement ISerializable
        /// </summary>
        /// <param name="info"></param>
        /// <param name="ctxt"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            // Only the byte form is stored, under the key the deserialization constructor reads.
            info.AddValue("rawData", this.ToRawByte());
        }

    }
}
