using MITEVEX.Lang.Core;

namespace EllaLio.Core
{
    // Translation keys of the analyzer library: the numeric codes of the translation tables that
    // LanguageManager reads. A code that the K0/K6 report savers use for the same label is that code.

    /// <summary>Keys read with LanguageManager.GetTranslation (the code as text)</summary>
    public static class LangTable
    {
        public static class cTranslation
        {
            public const string L_187 = "187", L_460 = "460", L_492 = "492", L_501 = "501", L_502 = "502", L_552 = "552",
                L_5042 = "5042", L_5379 = "5379", L_5413 = "5413", L_5513 = "5513", L_5514 = "5514";
        }
    }

    /// <summary>Keys of the datalogging messages (the code as text)</summary>
    public static class LangMsg
    {
        public static class DataLoggingConstants
        {
            public const string ID_269 = "269", ID_273 = "273", ID_275 = "275", ID_279 = "279", ID_280 = "280", ID_281 = "281",
                ID_290 = "290", ID_292 = "292", ID_11062 = "11062", ID_11064 = "11064", ID_11066 = "11066", ID_11067 = "11067",
                ID_11068 = "11068", ID_11069 = "11069", ID_11070 = "11070", ID_11078 = "11078";
        }
    }

    /// <summary>Codes of the report labels</summary>
    public static class Strings
    {
        public const int SAMPLE_Number = 260, DATE = 261, Analyzer_Client = 262, Analyzer_Burner = 263, Analyzer_Fuel = 264,
            Analyzer_Operator = 265, Report_Altitude = 266, Report_AirHumidity = 267, CLIENT_ADDR1 = 268, CLIENT_TEL = 269,
            BURNER_ADDR1 = 270, BURNER_TEL = 271, TIME = 272, Report_AnalysisNumber = 273, Analyzer_SerialNumber = 123,
            Analyzer_Model = 487;
        public const string NotAva = "N/A", ANSWER_NOT_RECEIVED = "Answer not received. ", ACTUATOR_NOT_SUPPORTED = "Analyzer not supported: ";

        public static class _core
        {
            /// <summary>Texts of the sensor barcode decoder; GenericFormat: an 8 digit serial number ("21" + length)</summary>
            public static class BarcodeDecoder
            {
                /// <summary>
                /// The texts with {0} need one format argument. The others end in a space or ". "
                /// so that a value can be appended to them.
                /// </summary>
                public const string GenericFormat = "2108", FormatNotSupportedError = "Barcode formats not supported: {0}",
                    NoCompatibleFormatFoundError = "No barcode format fits {0}", NotCompatibleFormat = "Barcode not compatible: ",
                    ValidFormat = ". Valid formats: ", SerialNumberLabel = "Serial number ", SerialNumberValue = "read ",
                    SerialNumberYear = "year ", BatchError = "Batch not readable in {0}";
            }
        }
    }

    /// <summary>Codes of the K1 report labels</summary>
    public static class LanguagesEnums
    {
        /// <summary>
        /// These codes repeat the Strings codes for the same labels, so a change on one side must
        /// be made on the other. For example, 260 is SAMPLE_Number there and P_Reports_RecordNumb
        /// here, and 273 is Report_AnalysisNumber there and P_Gen_Sample here.
        /// </summary>
        public const int P_Reports_RecordNumb = 260, P_Gen_Date = 261, P_Gen_Fuel = 264, P_Reports_AltitudeM = 266,
            P_Reports_RH = 267, P_Gen_Time = 272, P_Gen_Sample = 273, P_Reports_AnalyserSN = 123, P_Reports_AnalyserModel = 487;
    }

    /// <summary>Names of the analyzer's own languages, in the order of its language setting</summary>
    public static class LangAASW
    {
        /// <summary>
        /// The names hold non-ASCII letters, so the file must keep an encoding such as UTF-8.
        /// </summary>
        public const string lng_E_LANGUAGE_ENUM_ENGLISH = "English", lng_E_LANGUAGE_ENUM_GERMAN = "Deutsch",
            lng_E_LANGUAGE_ENUM_SWEDISH = "Svenska", lng_E_LANGUAGE_ENUM_FRENCH = "Français", lng_E_LANGUAGE_ENUM_DUTCH = "Nederlands",
            lng_E_LANGUAGE_ENUM_ITALIAN = "Italiano", lng_E_LANGUAGE_ENUM_SPANISH = "Español", lng_E_LANGUAGE_ENUM_NORWEGIAN = "Norsk",
            lng_E_LANGUAGE_ENUM_PORTUGUESE = "Português", lng_E_LANGUAGE_ENUM_POLISH = "Polski", lng_E_LANGUAGE_ENUM_DANISH = "Dansk",
            lng_E_LANGUAGE_ENUM_RUSSIAN = "Русский", lng_E_LANGUAGE_ENUM_HUNGARIAN = "Magyar", lng_E_LANGUAGE_ENUM_TURKISH = "Türkçe",
            lng_E_LANGUAGE_ENUM_CZECH = "Čeština", lng_E_LANGUAGE_ENUM_ROMANIAN = "Română", lng_E_LANGUAGE_ENUM_KOREAN = "한국어";
    }

    /// <summary>Keys of the measure states (read with GetTranslation)</summary>
    public static class SA
    {
        /// <summary>
        /// Each key is the text itself, so editing a text changes the key that GetTranslation looks
        /// up.
        /// </summary>
        public const string m64_ERROR = "Error", ERROR_SENSOR = "Sensor error", ERROR_AZ = "Autozero error",
            STRING_AUTOZERO = "Autozero", UL_M64_LIMIT_INF = "<<<", UL_M64_LIMIT_SUP = ">>>";
    }

    /// <summary>Codes of the special values</summary>
    public enum SV
    {
        NO_VALUE_SEVAL_LONG = 5140
    }

    /// <summary>Special byte values of the measures (not available, not allowed)</summary>
    public enum SpecialDataEnum : byte
    {
        /// <summary>
        /// The enum is byte-based, so each marker fits in one measure byte. A raw 0xFE or 0xFF
        /// therefore reads as a marker, not as a value.
        /// </summary>
        FORBIDDEN = 0xFE,
        NA = 0xFF
    }

    /// <summary>Codes of the K2 gas line selector and plant type</summary>
    public enum TranslationKeyEnum
    {
        /// <summary>
        /// The members after this one are numbered implicitly as 5101, 5102 and 5103, so inserting
        /// or reordering a member shifts every code that follows it.
        /// </summary>
        PLANT_TYPE_FREE = 5100,
        LINE_SELECTOR_MODE_SMOKE,
        LINE_SELECTOR_MODE_GAS_1,
        LINE_SELECTOR_MODE_GAS_2
    }

    /// <summary>Codes of the temperature units</summary>
    public static class LangResource
    {
        /// <summary>
        /// The code blocks are 5100 to 5103, 5110, 5120, 5130 and 5140, and they must not overlap.
        /// </summary>
        public const int DEGREE_CELCIUS_TEMPERATURE = 5110, DEGREE_FAHRENHEIT_TEMPERATURE = 5111;
    }

    /// <summary>Codes of the K1 utility strings</summary>
    public static class LanguageId
    {
        public const int INVALID = 5120;
        public const string UTIL_STR_NA = "N/A", UTIL_STR_AVG = "AVG";
    }

    /// <summary>Codes of the ventilation results</summary>
    public static class string_id
    {
        public const int STR_OK = 5130, STR_DIAGTERINI_FAILED = 5131, STR_ALARM = 5132;
    }

    /// <summary>Serialization names and translation helper</summary>
    public static class L
    {
        public const string n_RAW = "raw";

        public static string R(int code, int key)
        {
            // Only code selects the text, and the second indexer argument is always false.
            return LanguageManager.Instance[code, false];
        }
    }

    /// <summary>Element names of the K1 board data</summary>
    public static class MyStrings
    {
        public const string BOARDDATA_STRING = "BOARDDATA";
    }
}
