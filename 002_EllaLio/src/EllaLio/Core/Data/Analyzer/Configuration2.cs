/*
 * Declares the abstract settings of a configuration record whose storage and byte layout are left
 * to subclasses. It adds two properties that split the single StdType byte into nibbles: Tightness
 * in the low four bits and Analysis in the high four. Serialization stores whatever bytes the
 * subclass's ToRawByte returns under the key "data". The static Tightnesses and Analyses lists
 * pair enum values with display text, and most of that text is taken from LanguageManager.
 */
namespace EllaLio.Core.Data.Analyzer
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using MITEVEX.Lang;
    using MITEVEX.Lang.Core;

    /// <summary>
    /// ConfigurationData.
    /// </summary>
    [Serializable]
    public abstract class Configuration02 : VComBindable, ISerializable
    {
#pragma warning disable
        /// <summary>
        /// The two masks cover disjoint nibbles of StdType, so Tightness and Analysis can each be
        /// written without disturbing the other.
        /// </summary>
        private static int MASK_TIGHTNESS = 0x0f;
        private static int MASK_ANALYSIS = 0xf0;

        public abstract Byte Pattern { get; set; }
        public abstract DataStructs.CONFIGURATION_TYPE Type { get; set; }
        public abstract string PasswordCalibStandard { get; set; }
        public abstract string PasswordCalibGas { get; set; }
        public abstract string Sernum { get; set; }
        public abstract string Model { get; set; }
        public abstract UInt16 GasPosition { get; set; }
        public abstract Byte Standard { get; set; }
        public abstract Byte Dilutor { get; set; }
        public abstract Byte EvalvFlue { get; set; }
        public abstract Byte EvalvPress { get; set; }
        public abstract Byte Bluetooth { get; set; }
        public abstract Byte PlowInt { get; set; }
        public abstract Byte PlowExt { get; set; }
        public abstract Byte Iion { get; set; }
        public abstract Byte StdType { get; set; }
        public abstract Byte Pitot { get; set; }
#pragma warning restore

        public byte Tightness
        {
            get
            {
                return (byte)(this.StdType & MASK_TIGHTNESS);
            }

            set
            {
                // Clears the low nibble and ORs in the value as given, so only values 0 to 15
                // leave the Analysis bits unchanged. With StdType 0x21, Tightness reads 1.
                this.StdType = (byte)((this.StdType & ~MASK_TIGHTNESS) | (value));
            }
        }

        public ANALYSIS_AVAIL_ENUM Analysis
        {
            get
            {
                // The high nibble is shifted down, so StdType 0x21 reads as 2. Setting 3 gives
                // (0x21 & ~0xf0) | 0x30 = 0x31, which keeps Tightness at 1.
                return (ANALYSIS_AVAIL_ENUM)((this.StdType & MASK_ANALYSIS) >> 4);
            }
            set
            {
                this.StdType = (byte)((this.StdType & ~MASK_ANALYSIS) | (((byte)value) << 4));
            }
        }

        /// <summary>
        /// Subclasses define the byte layout, and GetObjectData below stores exactly these bytes.
        /// </summary>
        public abstract Byte[] ToRawByte();

        public abstract Configuration02 Copy();

        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("data", this.ToRawByte());
        }

        /// <summary>
        /// Expression-bodied, so every read builds a new list and queries the translation again.
        /// Only the first label is translated; the three standard names are fixed text.
        /// </summary>
        public static List<EnumTrans<TIGHTNESS_AVAIL_ENUM>> Tightnesses =>
            new List<EnumTrans<TIGHTNESS_AVAIL_ENUM>>
            {
                new EnumTrans<TIGHTNESS_AVAIL_ENUM>{Enum = TIGHTNESS_AVAIL_ENUM.TIGHTNESS_NOT_AVAILABLE, Trans = LanguageManager.Instance.GetTranslation("String_SWTightnessNotAvailable")},
                new EnumTrans<TIGHTNESS_AVAIL_ENUM>{Enum = TIGHTNESS_AVAIL_ENUM.TIGHTNESS_AVAIL_ITA, Trans = "CNST 051 × ITA"},
                new EnumTrans<TIGHTNESS_AVAIL_ENUM>{Enum = TIGHTNESS_AVAIL_ENUM.TIGHTNESS_AVAIL_GER, Trans = "G6A (DVGW)"},
                new EnumTrans<TIGHTNESS_AVAIL_ENUM>{Enum = TIGHTNESS_AVAIL_ENUM.TIGHTNESS_AVAIL_FRA, Trans = "TGBT"},
            };

        /// <summary>
        /// Follows the same pattern as Tightnesses, but every label here comes from LanguageManager
        /// and is looked up on each read.
        /// </summary>
        public static List<EnumTrans<ANALYSIS_AVAIL_ENUM>> Analyses =>
            new List<EnumTrans<ANALYSIS_AVAIL_ENUM>>
            {
                new EnumTrans<ANALYSIS_AVAIL_ENUM>{Enum = ANALYSIS_AVAIL_ENUM.ANALYSIS_STD_NONE, Trans = LanguageManager.Instance.GetTranslation("String_SWStdAnalysisNone")},
                new EnumTrans<ANALYSIS_AVAIL_ENUM>{Enum = ANALYSIS_AVAIL_ENUM.ANALYSIS_STD_EMISSION, Trans = LanguageManager.Instance.GetTranslation("String_SWStdAnalysisEmission")},
                new EnumTrans<ANALYSIS_AVAIL_ENUM>{Enum = ANALYSIS_AVAIL_ENUM.ANALYSIS_STD_EMI_PRESS, Trans = LanguageManager.Instance.GetTranslation("String_SWStdAnalysisEmissionAndPressure")},
                new EnumTrans<ANALYSIS_AVAIL_ENUM>{Enum = ANALYSIS_AVAIL_ENUM.ANALYSIS_AVAIL_FRA, Trans = LanguageManager.Instance.GetTranslation("String_SWStdAnalysisAtestation")},
            };
    }
}
